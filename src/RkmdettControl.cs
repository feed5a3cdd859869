/*
 * Holds one transfer row beneath a parent record keyed by Unitkey and Nosts, and exposes it to the
 * CoreNET list and entry UI. SetFilterKey copies the parent's keys by reflection, and
 * SetPrimaryKey fixes Nojetra at "31" for every new row. View records in Exist whether the last
 * query returned rows. GetProperties switches grid and page modes on the request id prefix
 * "41201". GetEntries offers two lookups and a description memo.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
	[Serializable]
	public class RkmdettControl : BaseDataControlUIEntry, IDataControlUIEntry{
		#region Attribute
		private Decimal _Nilai;
		private String _Nobbantu;
		private String _Nojetra;
		private String _Nosts;
		private String _Unitkey;
		/// <summary>
		/// Defaults to today's date when the control is constructed, until a loaded value replaces
		/// it.
		/// </summary>
		private DateTime _Tglsts = DateTime.Today;
		private String _Uraian;
		private String _Nmbkas;
		private String _Norekb;
		private String _Kdpers;
		private String _Kdunit;
		private String _Nmunit;
		/// <summary>
		/// Set by View: true when the most recent view returned at least one row, false otherwise.
		/// </summary>
		private bool _Exist;
		private string _Kdper;
		private string _Nmper;
		#endregion
		#region Property
		public Decimal Nilai {
			set { _Nilai = value; }
			get { return _Nilai; }
		}
		public String Nobbantu {
			set { _Nobbantu = value; }
			get { return _Nobbantu; }
		}
		public String Nojetra {
			set { _Nojetra = value; }
			get { return _Nojetra; }
		}
		public String Nosts {
			set { _Nosts = value; }
			get { return _Nosts; }
		}
		public String Unitkey {
			set { _Unitkey = value; }
			get { return _Unitkey; }
		}
		public DateTime Tglsts {
			set { _Tglsts = value; }
			get { return _Tglsts; }
		}
		public String Uraian {
			set { _Uraian = value; }
			get { return _Uraian; }
		}
		public String Nmbkas {
			set { _Nmbkas = value; }
			get { return _Nmbkas; }
		}
		public String Norekb {
			set { _Norekb = value; }
			get { return _Norekb; }
		}
		public String Kdpers {
			set { _Kdpers = value; }
			get { return _Kdpers; }
		}
		public String Kdunit {
			set { _Kdunit = value; }
			get { return _Kdunit; }
		}
		public String Nmunit {
			set { _Nmunit = value; }
			get { return _Nmunit; }
		}
		public bool Exist {
			set { _Exist = value; }
			get { return _Exist; }
		}
		public String Kdper {
			set { _Kdper = value; }
			get { return _Kdper; }
		}
		public String Nmper {
			set { _Nmper = value; }
			get { return _Nmper; }
		}
		#endregion
		#region Methods

		public IList View(String label) {
			IList lRows = base.View(label);
			// Refreshed on every call, so it reflects only the last label viewed; an empty result
			// sets it to false.
			Exist = (bool)(lRows.Count > 0);
			return lRows;
		}

		public IProperties GetProperties() {
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			prop.TitlePage = "Transfer Antar Rekening";
			prop.TitleList = "Rekening";
			prop.TitleFilter = "Transfer";
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = Session.STATEMENT_FOR_LOAD_PK;
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = Session.STATEMENT_FOR_VIEW_ALL;
			prop.FindFields = new string[] {"Kode", "Uraian"};
			prop.ReadOnlyFields = new string[] { "Unitkey", "Nosts", "Kdper", "Nmper", "Norekb", "Nmbkas" };
			prop.WidthForm = "80%";
            // Id prefix "41201" selects grid mode 6 and page mode 23, and any other id gets no
            // grid and page mode 26. Request["id"] must be present, or StartsWith throws a
            // NullReferenceException.
            prop.ModeGrid = base.GetAdapter().Request["id"].StartsWith("41201") ? 6 : ViewListProperties.GRIDMODE_NONE;
            prop.ModePage = base.GetAdapter().Request["id"].StartsWith("41201") ? 23 : 26;
			prop.Footers = new int[] { 0, 2, 1 };
			prop.EntryStyle = 2;
			return prop;
		}

		public override DataControlFieldCollection GetColumns() {
			DataControlFieldCollection lstColumns = new DataControlFieldCollection();
			// Text before '=' names the bound property and text after it is the caption, so Norekb
			// is shown as "Rekening".
			lstColumns.Add(Fields.GetTextBoundField("Norekb=Rekening", typeof(String), 15));
			lstColumns.Add(Fields.GetTextBoundField("Nmbkas=Uraian", typeof(String)));
			lstColumns.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal)));
			return lstColumns;
		}
		public HashTableofParameterRow GetFilters(System.Web.HttpContext page) {
			HashTableofParameterRow lstRows = new HashTableofParameterRow();
			lstRows.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
			return lstRows;
		}
		public void SetFilterKey(BaseBO bo) {
			base.SetFilterKey(bo);
			// GetProperty returns null when the parent type has no such property, and the call
			// then throws. The cast also throws if the value is not a string.
			Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
			Nosts = (string)bo.GetType().GetProperty("Nosts").GetValue(bo, null);
		}
		public void SetPrimaryKey() {
			// Whatever the input, every new row gets transaction code "31".
			Nojetra = "31";
		}
		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page) {
            HashTableofParameterRow lstRows = new HashTableofParameterRow();
            lstRows.Add(ParameterRowValid49.GetRowLookupSts(page, this, false));
			lstRows.Add(ParameterRowValid49.GetRowLookupNobbantu(page, this, false));
			lstRows.Add(new ParameterRowMemo(page, this, "Uraian", true, 0), 3);
			return lstRows;
		}
		#endregion
    }
}
