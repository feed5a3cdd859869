/*
 * Manages rows that attach SKP entries (keyed by Noskp) to a parent STS keyed by Unitkey and
 * Nosts. After each insert, save and delete it calls ExecSP with "TransferSKPkeSTS". SetFilterKey
 * must run before Insert, because it supplies Unitkey, Tglsts and the other parent values by
 * reflection. Insert loads the chosen SKP and checks its date against Tglsts before anything is
 * written. GetProperties allows grid editing only in draft mode while the parent's Tglvalid is
 * still unset.
 */
using System;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class SkpstsControl : BaseDataControlUI, IDataControlUI{
		#region Attribute
		private Decimal _Nilai;
		private String _Nosts;
		private string _Noskp;
		private String _Unitkey;
		private DateTime _Tglsts = DateTime.Today;
		private String _Kdunit;
		private int _Idxkode = 0;
		private DateTime _Tglskp = DateTime.Today;
		/// <summary>
		/// default(DateTime) means the parent has no validation date yet, and GetProperties tests
		/// for exactly that value.
		/// </summary>
		private DateTime _Tglvalid = default(DateTime);
		private String _Uraiskp;
		private String _Kdstatus;
		private string _Keybend;
		#endregion
		#region Property
		public Decimal Nilai {
			set { _Nilai = value; }
			get { return _Nilai; }
		}
		public String Nosts {
			set { _Nosts = value; }
			get { return _Nosts; }
		}
		public string Noskp {
			set { _Noskp = value; }
			get { return _Noskp; }
		}
		public String Unitkey {
			set { _Unitkey = value; }
			get { return _Unitkey; }
		}
		public String Kdunit {
			set { _Kdunit = value; }
			get { return _Kdunit; }
		}
		public int Idxkode {
			set { _Idxkode = value; }
			get { return _Idxkode; }
		}
		public DateTime Tglskp {
			set { _Tglskp = value; }
			get { return _Tglskp; }
		}
		public DateTime Tglvalid {
			set { _Tglvalid = value; }
			get { return _Tglvalid; }
		}
		public String Uraiskp {
			set { _Uraiskp = value; }
			get { return _Uraiskp; }
		}
		public String Kdstatus {
			set { _Kdstatus = value; }
			get { return _Kdstatus; }
		}
		public string Keybend {
			set { _Keybend = value; }
			get { return _Keybend; }
		}
		public DateTime Tglsts {
			set { _Tglsts = value; }
			get { return _Tglsts; }
		}
		#endregion
		#region Methods
		public void Insert(string label) {
			// The selected SKP number comes from the UI parameter key, not from a bound field.
			Noskp = base.Parameter.Key;
			SkpControl skp = new SkpControl();
			skp.Unitkey = Unitkey.Trim();
			skp.Noskp = Noskp.Trim();
			// Loads the SKP by Unitkey and Noskp to get its date. Both are trimmed first, so a
			// null Unitkey or key throws before the load.
			skp.Load(Session.STATEMENT_FOR_LOAD_PK);
			Tglskp = skp.Tglskp;
			// Only the date part of Tglsts is compared. An SKP dated 10 March with an STS dated 9
			// March is rejected, and the same day passes when Tglskp carries no time.
			if (Tglskp > Tglsts.Date) {
				throw new Exception("Tanggal STS tidak boleh mendahului tanggal SKP!");
			}
			base.Insert(label);
			// Runs after the base insert, so the call happens only once the new row has been
			// written.
			this.ExecSP("TransferSKPkeSTS");
		}
		/// <summary>
		/// Save and delete make the same ExecSP call as Insert, so every change to these rows is
		/// followed by it.
		/// </summary>
		public void AfterSave(){
			this.ExecSP("TransferSKPkeSTS");
		}
		public void AfterDelete(){
			this.ExecSP("TransferSKPkeSTS");
		}
		/// <summary>
		/// Returns null, which reports no total error.
		/// </summary>
		public Exception ValidateTotal(System.Web.HttpContext page) {
			Exception exc = null;
			return exc;
		}
		
		public IProperties GetProperties(){
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			prop.TitlePage = "Rincian STS Pendapatan";
			prop.TitleList = "Rincian STS Pendapatan";
			prop.TitleFilter = "Rincian STS Pendapatan";
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = Session.STATEMENT_FOR_LOAD_PK;
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = Session.STATEMENT_FOR_VIEW_ALL;
			prop.FindFields = new string[] {"Kode", "Uraian"};
			prop.ReadOnlyFields = new string[]{"Nosts", "Unitkey", "Idxkode", "Keybend", "Kdstatus", "Tglsts", "Tglskp", "Noskp", "Uraiskp"};
			prop.TitleLinks = new string[] {"SKP", "Penerimaan"};	
			prop.PageEntry = 10;
			prop.WidthForm = "80%";
			// Editing requires both draft mode and an unset parent Tglvalid. A validated parent or
			// a non-draft mode gives a view-only page with no grid.
			if (StsControl.ModeDraft(this)) {
				if (Tglvalid != default(DateTime)) {
					prop.ModePage = PageControl.MODE_SPAN_VIEW;
					prop.ModeGrid = ViewListProperties.GRIDMODE_NONE;
				} else {
					prop.ModePage = PageControl.MODE_SPAN;
                    prop.ModeGrid = ViewListProperties.GRIDMODE_WITH_EDIT;
				}
			} else {
				prop.ModePage = PageControl.MODE_SPAN_VIEW;
				prop.ModeGrid = ViewListProperties.GRIDMODE_NONE;
			}
			prop.EntryStyle = 2;
			prop.DefaultTabListDetil = 2;
			return prop;
		}
		public override DataControlFieldCollection GetColumns(){
			DataControlFieldCollection lstColumns = new DataControlFieldCollection();
			lstColumns.Add(Fields.GetTextBoundField("Noskp=No.TBP", typeof(String)));
			lstColumns.Add(Fields.GetTextBoundField("Tglskp=Tanggal", typeof(DateTime), 10));
			lstColumns.Add(Fields.GetTextBoundField("Uraiskp=Uraian"));
			lstColumns.Add(Fields.GetTextBoundField("Nilai=Nilai SKP", typeof(Decimal), 15));
			return lstColumns;
		}
		/// <summary>
		/// No filter rows are offered; the rows depend on the keys copied in SetFilterKey.
		/// </summary>
		public HashTableofParameterRow GetFilters(System.Web.HttpContext page) {
			HashTableofParameterRow lstRows = new HashTableofParameterRow();
			return lstRows;
		}
		public void SetFilterKey(BaseBO bo){
			base.SetFilterKey(bo);
			Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
			Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
			Nosts = (string)bo.GetType().GetProperty("Nosts").GetValue(bo, null);
			// Idxkode and the DateTime values are unboxed with direct casts. The parent must
			// expose them as int and DateTime exactly, and a null value throws.
			Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
			Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
			Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
			Keybend = (string)bo.GetType().GetProperty("Keybend").GetValue(bo, null);
			Tglsts = (DateTime)bo.GetType().GetProperty("Tglsts").GetValue(bo, null);
		}
		#endregion
	}
}
