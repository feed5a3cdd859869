/*
 * Defines a serializable entry control for the detail rows of a memorial/general journal. Each row
 * holds an account, a position code and one amount, which shows as either a debit or a credit.
 * Rows are scoped to a parent record by SetFilterKey, which copies Unitkey and Nobk from a
 * BkbmControl. ViewAll and ValidateTotal read rows through the "All" view statement. The "id"
 * request value chooses the grid and page modes in GetProperties and is also passed to the balance
 * check in ValidateTotal.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
    [Serializable]
	public class BkbmdetControl : BaseDataControlUIEntry, IDataControlUI {	
        private string _Kdkhusus;
        public string Kdkhusus { get => _Kdkhusus; set => _Kdkhusus = value; }
        private string _Kdper;
        public string Kdper { get => _Kdper; set => _Kdper = value; }
        private string _Mtgkey;
        public string Mtgkey { get => _Mtgkey; set => _Mtgkey = value; }
        private string _Mtglevel;
        public string Mtglevel { get => _Mtglevel; set => _Mtglevel = value; }
        private string _Nmper;
        public string Nmper { get => _Nmper; set => _Nmper = value; }
        private string _Type;
        public string Type { get => _Type; set => _Type = value; }
        private string _Kdpers;
        public string Kdpers { get => _Kdpers; set => _Kdpers = value; }
        private string _Nmpers;
        public string Nmpers { get => _Nmpers; set => _Nmpers = value; }
        private string _Nobk;
        public string Nobk { get => _Nobk; set => _Nobk = value; }
        private string _Nobm;
        public string Nobm { get => _Nobm; set => _Nobm = value; }
        /// <summary>
        /// Tglbk starts as today's date, while Tglvalid starts as DateTime.MinValue because it uses
        /// the parameterless DateTime constructor.
        /// </summary>
        private DateTime _Tglbk = DateTime.Today;
        public DateTime Tglbk { get => _Tglbk; set => _Tglbk = value; }
        private DateTime _Tglvalid = new DateTime();
        public DateTime Tglvalid { get => _Tglvalid; set => _Tglvalid = value; }
        private string _Unitkey;
        public string Unitkey { get => _Unitkey; set => _Unitkey = value; }
        private string _Uraian;
        public string Uraian { get => _Uraian; set => _Uraian = value; }
        private decimal _Nilai;
        public decimal Nilai { get => _Nilai; set => _Nilai = value; }
        /// <summary>
        /// Jenis starts as "0", and SetPageKey sets it back to "0" for each page.
        /// </summary>
        private string _Jenis = "0";
        public string Jenis { get => _Jenis; set => _Jenis = value; }
        /// <summary>
        /// Debet and Kredit split the single Nilai by position: with Kdpers "D" and Nilai 100,
        /// Debet is 100 and Kredit is 0, and with "K" it is the reverse. Setting the column that
        /// does not match the position is ignored. Any other Kdpers, including null, gives 0 for
        /// both.
        /// </summary>
        public decimal Debet { get { return Kdpers == "D" ? _Nilai : 0; } set { if (Kdpers == "D") _Nilai = value; } }
        public decimal Kredit { get { return Kdpers == "K" ? _Nilai : 0; } set { if (Kdpers == "K") _Nilai = value; } }

        /// <summary>
        /// ViewAll uses a new control with Unitkey and Nobk set to empty strings, so the "All" view
        /// it runs is not tied to the parent of the current page.
        /// </summary>
        public static System.Collections.IList ViewAll() {
            BkbmdetControl c = new BkbmdetControl(); c.Unitkey = ""; c.Nobk = "";
            var v = c.View("All"); return v;
        }
        /// <summary>
        /// ValidateTotal reads the rows for the current Unitkey and Nobk and passes them, with the
        /// numeric page id, to Utility49.CekBalance. It returns that result instead of throwing it.
        /// long.Parse throws if "id" is missing or not a number.
        /// </summary>
        public Exception ValidateTotal(HttpContext page) {
            var array = View("All");
            return Utility49.CekBalance(page, long.Parse(page.Request["id"]), array);
        }
        
        public IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "KOROLARI - MEMORIAL/UMUM";
            p.TitleList = "RINCIAN MEMORIAL/UMUM";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new String[] { "Kode", "Uraian", "Persamaan" };
            p.ReadOnlyFields = new String[] { "Kdper", "Nmper", "Unitkey", "Nobk" };
            p.WidthForm = "80%";
            // Ids starting with "50302" get grid mode 6 and page mode 23, and every other id gets
            // 0 and 26. A request with no "id" makes name null, so StartsWith throws.
            string name = GetAdapter().Request["id"];
            p.ModeGrid = name.StartsWith("50302") ? 6 : 0; 
            p.ModePage = name.StartsWith("50302") ? 23 : 26;
            p.Footers = new int[] { 0, 2, 1, 1 };
            p.EntryStyle = 1;
            return p;
        }
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns() {
            DataControlFieldCollection attrs = new DataControlFieldCollection();
            attrs.Add (Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            attrs.Add (Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            // Debet and Kredit are computed properties, so one Nilai fills only the column that
            // matches its position.
            attrs.Add (Fields.GetTextBoundField("Debet", typeof(decimal), 15));
            attrs.Add (Fields.GetTextBoundField("Kredit", typeof(decimal), 15));
            return attrs;
        }
        /// <summary>
        /// The cast throws if the parent is not a BkbmControl. Copying Unitkey and Nobk ties the
        /// detail rows to that parent.
        /// </summary>
        public void SetFilterKey(BaseBO bo) {
            base.SetFilterKey(bo);
            Unitkey = ((BkbmControl)bo).Unitkey;
            Nobk = ((BkbmControl)bo).Nobk;
        }
        public void SetPageKey(HttpContext page) {
            Jenis = 0.ToString();
        }
        /// <summary>
        /// New rows start with position "D", so a newly entered Nilai counts as a debit until
        /// Kdpers is changed.
        /// </summary>
        public void SetPrimaryKey() {
            Kdpers = "D";
        }
        public override HashTableofParameterRow GetEntries(HttpContext page) {
            var attrs = new HashTableofParameterRow();
            attrs.Add (ParameterRowValid49.GetRowLookupMatang(page, this, false));
            // The position drop-down is filled from the PersaccControl list and pairs Kdpers with
            // its name Nmpers.
            attrs.Add (new ParameterRow("Kdpers=Posisi", 14, GetList(new PersaccControl()), "Kdpers=Nmpers", 95));
            attrs.Add (new ParameterRowNumeric(page, this, "Nilai", 50));
            return attrs;
        }
    }
}
