/*
 * Edits grid rows titled Kapitalisasi under a Nobpk record, each pairing a Kode Belanja account
 * (Kdper) with a Kode Aset account (Kdpernrc) and an amount. SetFilterKey copies the parent's
 * keys, and rows are edited through AJAX entry. Each non-super-user Update is checked by
 * ValidateTotal against totals from the Val_bpkrbu stored procedure. A failing row gets its amount
 * put back from the session's current object before the error is raised.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml.Serialization;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BuControl : BaseDataControlUI, IDataControlUI
    {
        #region Fields
        private string _Nobu;
        private string _Nobpk;
        private string _Unitkey;
        private string _Mtgkey;
        private string _Mtgkeynrc;
        private string _Kdper;
        private string _Nmper;
        private string _Kdpernrc;
        private string _Nmpernrc;
        private string _Type;
        private string _Kdkegunit;
        private decimal _Nilai;
        #endregion

        #region Properties
        public string Nobu
        {
            get { return _Nobu; }
            set { _Nobu = value; }
        }

        public string Nobpk
        {
            get { return _Nobpk; }
            set { _Nobpk = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public string Mtgkeynrc
        {
            get { return _Mtgkeynrc; }
            set { _Mtgkeynrc = value; }
        }

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public string Kdpernrc
        {
            get { return _Kdpernrc; }
            set { _Kdpernrc = value; }
        }

        public string Nmpernrc
        {
            get { return _Nmpernrc; }
            set { _Nmpernrc = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        #endregion

        #region Methods
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            #region TITLE
            p.TitlePage = "Kapitalisasi";
            p.TitleList = "Kapitalisasi";
            p.TitleFilter = "Kapitalisasi";
            #endregion

            #region GRID
            p.FindFields = new[] { "Kode", "Uraian" };
            // The grid keys use the property names of this class.
            p.PrimaryKeys = new[] { "Mtgkey", "Mtgkeynrc", "Nobu", "Nobpk" };
            p.ReadOnlyFields = new[] { "Unitkey", "Nobpk", "Nokon", "Kdper", "Nmper", "Kdpernrc", "Nmpernrc", "Mgkey", "Mtgkeynrc", "Kdkegunit" };
            #endregion

            #region PAGE
            p.WidthForm = "80%";
            // Rows are added and edited in place through AJAX, with a refresh of the parent after
            // changes.
            p.ModeGrid = MGrid.AJAXNew;
            p.ModePage = MPage.AJAXEntryList;
            p.EntryStyle = EntryStyle.Horizontal;
            p.Footers = new[] { 0, 0, 0, 2, 1 };
            p.RefreshParent = true;
            #endregion

            return p;
        }

        // Validate Total
        public Exception ValidateTotal(HttpContext page, int n)
        {
            // An n of -1 skips the check and returns null; Update always passes 1.
            if (n == -1) { return null; }

            //-----------
            // Validate
            //-----------
            Exception ex = null;

            // Create BpkdetrControl
            BpkdetrControl r = new BpkdetrControl();
            // The four keys passed to the procedure are trimmed, so Unitkey, Mtgkey, Kdkegunit and
            // Nobpk must all be non-null.
            r.Unitkey = this.Unitkey.Trim();
            r.Mtgkey = this.Mtgkey.Trim();
            r.Kdkegunit = this.Kdkegunit.Trim();
            r.Nobpk = this.Nobpk.Trim();

            // Get total
            IList list = r.ExecSP("Val_bpkrbu");
            // Only the first returned row is read, as three decimals in order: nilaibp, nilaibu
            // and sisabp.
            object[] obj = (object[])list[0];
            decimal nilaibp = (decimal)obj[0];
            decimal nilaibu = (decimal)obj[1];
            decimal sisabp = (decimal)obj[2];

            // Only a negative sisabp fails, and zero passes. For example, nilaibp 1,000,000.00,
            // nilaibu 1,200,000.00 and sisabp -200,000.00 give "Nilai Kapitasi (1,200,000.00)
            // melebihi Rekening (1,000,000.00) !" under a culture that groups digits with commas.
            if (sisabp < 0)
            {
                ex = new Exception("Nilai Kapitasi (" + nilaibu.ToString("#,##0.00") + ") melebihi Rekening (" + nilaibp.ToString("#,##0.00") + ") !");
            }

            //-----------
            return ex;
        }

        // UPDATE
        //-----------------------
        public int Update(string label)
        {
            int n = base.Update(label);
            // For super users, whatever the first update wrote stands, with no total check.
            if (base.AllowSuperUser) { return n; }

            // Validate
            //---------
            if (n > 0)
            {
                // The check runs only when the first update wrote at least one row.
                Exception ex = this.ValidateTotal(base.GetAdapter(), 1);
                if (ex != null)
                {
                    // The session's current object must be a BuControl; its Nilai replaces the
                    // amount that failed the check.
                    BuControl cHeader = (BuControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = cHeader.Nilai;
                    // This second update writes that amount back. Its count is discarded because
                    // the exception follows, so callers get the error, not a row count.
                    n = base.Update(label);
                    throw ex;
                }
            }

            return n;
        }

        // SetFilterKey
        //----------------
        public void SetFilterKey(BaseBO bo)
        {
            // Process 
            base.SetFilterKey(bo);
            // base.SetFilterKey runs first; then these four keys are copied by reflection, and the
            // parent must expose each of them as a string property.
            this.Nobu = (string)bo.GetType().GetProperty("Nobu").GetValue(bo, null);
            this.Nobpk = (string)bo.GetType().GetProperty("Nobpk").GetValue(bo, null);
            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
        }

        // Set Primary keys
        public void SetPageKey(HttpContext page)
        {
        }

        // Columns
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdper=Kode Belanja", typeof(string), 10));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian Belanja", typeof(string), 30));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdpernrc=Kode Aset", typeof(string), 15));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmpernrc=Uraian Aset", typeof(string), 30));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal), 15));

            return columns;
        }
        #endregion
    }
}
