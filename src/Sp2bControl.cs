/*
 * Handles SP2B records whose mode comes from the request id prefix. "410011101" is draft
 * (submission), "410011102" is final (approval), and "50408" or "50709" select a journal-date
 * flow. GetProperties, GetColumns and GetEntries set titles, columns and editable fields for the
 * mode. Update and Delete choose their statement label by the same tests. In GetColumns,
 * GetEntries, Update and Delete the journal prefixes are checked first, so they take precedence
 * over draft or final. SetPageKey takes Unitkey from the "dinkes" configuration value.
 */
using System;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
	[Serializable]
	public class Sp2bControl : BaseDataControlUIEntry, IDataControlUIEntry{
		#region Attribute
		private String _Nosp2b;
		private DateTime _Tglsp2b;
		private DateTime _Tglvalid;
		private String _Unitkey;
		private String _Kdunit;
		private String _Nmunit;
		private String _Uraisp2b;
		private bool _Stkirim;
		/// <summary>
		/// New records start with Jenis "SP2B" and Kdstatus "44" unless a caller overwrites them.
		/// </summary>
		private String _Jenis = "SP2B";
		private String _Nobukti;
		private String _Kdstatus = "44";
		/// <summary>
		/// Journal date, kept apart from Tglvalid (approval date); only the journal-prefix paths
		/// show or edit it.
		/// </summary>
		private DateTime _Tgl_valid;
		#endregion
		#region Property
		public String Nosp2b {
			set { _Nosp2b = value; }
			get { return _Nosp2b; }
		}
		public DateTime Tglsp2b {
			set { _Tglsp2b = value; }
			get { return _Tglsp2b; }
		}
		public DateTime Tglvalid {
			set { _Tglvalid = value; }
			get { return _Tglvalid; }
		}
		public String Unitkey {
			set { _Unitkey = value; }
			get { return _Unitkey; }
		}
		public String Kdunit {
			set { _Kdunit = value; }
			get { return _Kdunit; }
		}
		public String Nmunit {
			set { _Nmunit = value; }
			get { return _Nmunit; }
		}
		public String Uraisp2b {
			set { _Uraisp2b = value; }
			get { return _Uraisp2b; }
		}
		public bool Stkirim {
			set { _Stkirim = value; }
			get { return _Stkirim; }
		}
		public String Jenis {
			set { _Jenis = value; }
			get { return _Jenis; }
		}
		public String Nobukti {
			set { _Nobukti = value; }
			get { return _Nobukti; }
		}
		public String Kdstatus {
			set { _Kdstatus = value; }
			get { return _Kdstatus; }
		}
		public DateTime Tgl_valid {
			set { _Tgl_valid = value; }
			get { return _Tgl_valid; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// Tests the id of the request bound to dc, so a missing id throws.
		/// </summary>
		public static bool ModeDraft(BaseDataControlUI dc) {
			System.Web.HttpContext p = dc.GetAdapter();
			return p.Request["id"].StartsWith("410011101");
		}
		public static bool ModeFinal(BaseDataControlUI dc) {
			System.Web.HttpContext p = dc.GetAdapter();
			return p.Request["id"].StartsWith("410011102");
		}
		public IProperties GetProperties() {
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			// Every non-draft id, journal ids included, gets the approval titles and a view-only
			// page.
			if (ModeDraft(this)) {
				prop.TitlePage = "Pengajuan SP2B";
				prop.TitleList = "Pengajuan SP2B";
				prop.ModePage = PageControl.MODE_SPAN;
			} else {
				prop.TitlePage = "Pengesahan SP2B";
				prop.TitleList = "Pengesahan SP2B";
				prop.ModePage = PageControl.MODE_SPAN_VIEW;
			}
			prop.ModeGrid = 6;
			prop.TitleFilter = "Pilih parameter di bawah ini ";
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = Session.STATEMENT_FOR_LOAD_PK;
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = Session.STATEMENT_FOR_VIEW_ALL;
			prop.FindFields = new String[] {"Kode", "Uraian"};
			prop.PrimaryKeys = new String[] {"Nosp2b", "Unitkey"};
			prop.ReadOnlyFields = new String[] {"Nosp2b", "Unitkey"};
			prop.WidthForm = "75%";
			prop.PageSize = 20;
			prop.EntryStyle = 1;
			return prop;
		}
		public void SetPageKey(System.Web.HttpContext page) {
			// Every page uses the unit configured under "dinkes", and the page argument is not
			// read.
			Unitkey = PemdaControl.GetConfigVal("dinkes");
		}
		public override DataControlFieldCollection GetColumns() {
			DataControlFieldCollection lstColumns = new DataControlFieldCollection();
			lstColumns.Add(Fields.GetLinkBoundField("Nosp2b=Nomor SP2B", typeof(String), 10, HorizontalAlign.Left));
			lstColumns.Add(Fields.GetTextBoundField("Tglsp2b=Tanggal Sp2b", typeof(DateTime), 12));
			lstColumns.Add(Fields.GetTextBoundField("Uraisp2b=Uraian", typeof(String)));
            // Journal ids show the journal date instead of the approval date. For example, id
            // "5040801" starts with "50408", so Tgl_valid is listed.
            if (base.GetAdapter().Request["id"].StartsWith("50408") || base.GetAdapter().Request["id"].StartsWith("50709")) {
				lstColumns.Add(Fields.GetTextBoundField("Tgl_valid=Tanggal Jurnal", typeof(DateTime), 12));
			} else {
				lstColumns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 12));
			}
			return lstColumns;
		}
		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page) {
			HashTableofParameterRow lstRows = new HashTableofParameterRow();
			// Date and description are enabled only in draft mode.
			bool isModeDraft = ModeDraft(this);
			lstRows.Add(new ParameterRowTextBox(page, this, "Nosp2b=Nomor", false, 50).SetEditable(true));
			lstRows.Add(new ParameterRowDate("Tglsp2b=Tanggal Sp2b", this).SetEnable(isModeDraft));
			lstRows.Add(new ParameterRowMemo(page, this, "Uraisp2b=Uraian", true, 0).SetEnable(isModeDraft).SetAllowEmpty(true));
			// Journal ids get a journal-date entry and final ids get an approval-date entry; draft
			// and other ids get neither.
			if (base.GetAdapter().Request["id"].StartsWith("50408") || base.GetAdapter().Request["id"].StartsWith("50709")) {
				lstRows.Add(new ParameterRowDate("Tgl_valid=Tanggal Jurnal", this).SetEditable(true));
            } else if (ModeFinal(this)) {
				lstRows.Add(new ParameterRowDate("Tglvalid=Tanggal Sah", this).SetEditable(true));
			}
			return lstRows;
		}
		public void SetPrimaryKey() {
		}
		/// <summary>
		/// Journal ids save with label "Valid" and final ids with "Sah", each passing "Sp2b" first.
		/// Other ids pass the caller's label through unchanged.
		/// </summary>
		public int Update(String label) {
			int result = 0;
			string label2 = label;
            if (base.GetAdapter().Request["id"].StartsWith("50408") || base.GetAdapter().Request["id"].StartsWith("50709")) {
				label2 = "Valid";
				result = base.Update("Sp2b", label2);
			} else if (ModeFinal(this)) {
				// Rejects an approval date earlier than the submission date, while equal dates
				// pass. With Tglsp2b of 5 May and Tglvalid of 4 May, this throws.
				if (Tglvalid < Tglsp2b)
					throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal pengajuan SP2B!");
				label2 = "Sah";
				result = base.Update("Sp2b", label2);
			} else
				result = base.Update("Sp2b", label2);
			return result;
		}
		/// <summary>
		/// Only a draft whose Tglvalid is unset is actually deleted. Journal ids call Update with
		/// "Drafvalid" and other non-draft ids call Update with "Draft" instead of deleting.
		/// </summary>
		public int Delete(String label) {
            if (base.GetAdapter().Request["id"].StartsWith("50408") || base.GetAdapter().Request["id"].StartsWith("50709")) {
				return base.Update("Drafvalid");
			} else if (ModeDraft(this)) {
				// A draft that already has Tglvalid cannot be deleted until its finalisation is
				// cancelled.
				if (Tglvalid == default(DateTime)) {
					return base.Delete(label);
				} else
					throw new Exception("SP2B sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
			} else
				return base.Update("Draft");
		}
		#endregion
	}
}
