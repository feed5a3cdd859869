/*
 * Edits the Kddana amount rows that belong to one parent line, identified by Mtgkey, Nospp and
 * Unitkey. SetFilterKey copies these from the parent together with Tglvalid. Insert takes Kddana
 * from the selected parameter key before saving. Update saves and then, except for super users,
 * checks the remaining allowance through the "Val_dpabdana" procedure. On an overrun, the previous
 * Nilai from the session's current object is saved back and the error is thrown; successful saves
 * run the "UPsbdana" update.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Reflection;
using System.Web;
using Talteno.Valid49.Util;



namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class SppdetbdanaControl : BaseDataControlUI
	{

        #region implemented properti
        /// <summary>
        /// Copied from the parent in SetFilterKey; GetProperties switches the grid and page modes
        /// on CommonMethods.IsSah of this value.
        /// </summary>
        private DateTime _Tglvalid;
        private String _Kddana; 
		private String _Nmdana; 
		private String _Mtgkey; 
		private String _Nospp; 
		private String _Unitkey; 
		private String _Kdtahap; 
		private decimal _Nilai;

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public String Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        public String Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public String Nospp
        {
            get { return _Nospp; }
            set { _Nospp = value; }
        }

        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        #endregion


        public IProperties GetProperties()
        {
           
            ViewListProperties p =(ViewListProperties) base.GetProperties();
          
            p.TitlePage = "Rincian SPP- Sumber Dana";
            p.TitleList = "Rincian SPM- Sumber Dana";
            p.TitleFilter = "Pilih parameter di bawah ini ";
            p.FindFields = new String[] { "Kode", "Uraian" };
            p.StatementLabelForDeleteList = "";
            // Single rows load with the "PK" statement, and the list reads with "All".
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.PrimaryKeys = new String[] { "Kddana", "Mtgkey", "Unitkey", "Nospp" };

            // Every key and name column is read-only, which leaves Nilai as the only editable
            // value among the shown columns.
            p.ReadOnlyFields = new String[] { "Mtgkey","Nospp" ,"Unitkey","Kddana","Nmdana" ,"Kdtahap"};
            p.WidthForm = "75%";

            p.PageSize = 5;
            p.EntryStyle = 2;
            // Both modes depend on Tglvalid, so SetFilterKey must run before the properties are
            // read: they are 0 when IsSah is true, and otherwise 6 and 27.
            p.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 6;
            p.ModePage = CommonMethods.IsSah(Tglvalid) ? 0 : 27;

            p.Footers = new int[] { 0, 2, 1 };
            p.RefreshParent = true;

            return p;
        }


        public void SetPageKey(HttpContext page)
        {
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public void SetPrimaryKey()
        {
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            // The parent must expose Mtgkey, Nospp and Unitkey as strings and Tglvalid as a
            // DateTime; the unboxing cast throws when Tglvalid is null.
            Mtgkey  = (String) bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            Nospp  = (String) bo.GetType().GetProperty("Nospp").GetValue(bo, null);
            Unitkey  = (String) bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Tglvalid = (System.DateTime) bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }

        public override DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection columns = new System.Web.UI.WebControls.DataControlFieldCollection();

            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal), 15));

            return columns;

        }

        public void Insert(String label)
        {

            String key = Parameter.Key;


            // The first "-"-separated token, trimmed, becomes Kddana; for example, a key of "01 -
            // Name" gives "01". An empty key yields no tokens, and Tokens[0] then throws.
            String[] Tokens = key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            Kddana = Tokens[0].Trim();
           
            base.Insert(label);

        }



        public Exception ValidateTotal(HttpContext page, int rowno)
        {
            // A rowno of -1 skips the check and returns no error.
            if (rowno == -1) return null;
            Exception exception = null;

            SbdanabControl bo = new SbdanabControl();

            bo.Unitkey = Unitkey;
            bo.Kdtahap = Kdtahap;
            bo.Mtgkey = Mtgkey;
            bo.Kddana = Kddana;
            bo.Dok = "SPP";

            System.Collections.IList lbo = bo.ExecSP("Val_dpabdana");

            // The first result row holds the DPA amount, the document total and the remaining
            // value, in that order. Only a negative remaining value, such as -200, produces an
            // exception; zero passes.
            object[] values = (object[])lbo[0];

            decimal nilaidpa = (decimal)values[0];
            decimal totalDok = (decimal)values[1];
            decimal nilai = (decimal)values[2];

            if (nilai < 0)
                exception = new Exception("Nilai Sumber Dana (" + totalDok.ToString("#,##0.00") + ") melebihi sisa Sumber Dana Rekening DPA (" + nilaidpa.ToString("#,##0.00") + ") !");


            return exception;
        }

        public int Delete(String label)
        {
            int ret = base.Delete(label);
            // After deleting, this class's Update runs with "UPsbdana", so the delete also passes
            // through the allowance check.
            this.Update("UPsbdana");
            return ret;
        }



        public int Update(String label)
        {

            int ret = base.Update(label);
            // Super users save without the limit check; the "UPsbdana" refresh still runs.
            if (base.AllowSuperUser)
            {
                // "UPsbdana" runs only when the save affected at least one row.
                if (ret > 0) base.Update("UPsbdana");
                return ret;
            }

            if (ret > 0)
            {
                // Validation runs only after a save that changed rows, and rowno 1 ensures the
                // check is not skipped.
                Exception ex = ValidateTotal(GetAdapter(), 1);
                if (ex != null)
                {
                    // On failure, the Nilai from the session's current object is saved back with
                    // the same label before the exception is thrown, so "UPsbdana" is not run.
                    SppdetbdanaControl bo = (SppdetbdanaControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = bo.Nilai;
                    ret = base.Update(label);

                    throw ex;
                }
                base.Update("UPsbdana");
            }

            return ret;
        }

	}
}
