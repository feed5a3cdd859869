/*
 * Defines a funding-source sub-list for one SPM row. Each row is keyed by Kddana, Mtgkey, Unitkey
 * and Nospm. SetFilterKey copies three of those keys from the parent object, SetPageKey sets
 * Kdtahap, and Insert takes Kddana from the selected parameter key. Update checks the remaining
 * funding balance through a stored procedure. If the balance goes negative, it writes back the
 * previous Nilai and then throws. Both a successful Update and every Delete then run the
 * "UPsbdana" update.
 */
using System;
using System.Collections.Generic;
using System.Web;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using System.Data;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpmdetrtldanaControl : BaseDataControlUI
    {
        #region IDataControlUI Members
        private string _Kddana;
        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        private string _Nmdana;
        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }
        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        private string _Nospm;
        public string Nospm
        {
            get { return _Nospm; }
            set { _Nospm = value; }
        }
        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private decimal _Nilai;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public new IProperties GetProperties()
        {
            // The cast assumes a ViewListProperties base; RefreshParent is set so the parent
            // screen is told to refresh after changes here.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitlePage = "Rincian SPM- Sumber Dana";
            properties.TitleList = "Rincian SPM- Sumber Dana";
            properties.TitleFilter = "Pilih parameter di bawah ini ";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "Kode", "Uraian" };
            // All four key fields are also read-only, so only Nilai is left to edit.
            properties.PrimaryKeys = new string[] { "Kddana", "Mtgkey", "Unitkey",
                "Nospm"  };
            properties.ReadOnlyFields = new string[] {  "Mtgkey", "Nospm", 
                "Unitkey", "Kddana", "Nmdana", "Kdtahap"};

            properties.WidthForm = "75%";
            properties.PageSize = 5;
            properties.EntryStyle = 2; // horisontal
            properties.ModePage = 26;
            properties.ModeGrid = 0;
            properties.Footers = new int[] { 0, 2, 1 };
            properties.RefreshParent = true;

            return properties;
        }

        public new void SetPageKey(HttpContext page)
        {
            // The stage code comes from TahapControl for the current page and is later passed into
            // ValidateTotal.
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public new void SetPrimaryKey()
        {
        }

        /// <summary>
        /// Unlike the other screens' versions, this one has no catch, so a parent without a Mtgkey,
        /// Nospm or Unitkey property throws here.
        /// </summary>
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            Nospm = (string)bo.GetType().GetProperty("Nospm").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));

            return columns;
        }

        public new void Insert(string label)
        {
            // For example, a key of "01 - Dana" splits into "01 " and " Dana", so Kddana becomes
            // "01". A key holding only dashes gives an empty array, and arr[0] throws.
            string[] arr = Parameter.Key.Split(new string[] { "-" },
                StringSplitOptions.RemoveEmptyEntries);
            Kddana = arr[0].Trim();
            base.Insert(label);
        }

        #endregion

        /// <summary>
        /// Returns the error instead of throwing it. An n of -1 skips the check and returns null
        /// without querying.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == -1) return null;
            Exception exception = null;
            // The check object gets the same four keys as this row, with Dok fixed to "SPM", and
            // runs "Val_dpartldana".
            SbdanartlControl bo1 = new SbdanartlControl();
            bo1.Unitkey = this.Unitkey;
            bo1.Kdtahap = this.Kdtahap;
            bo1.Mtgkey = this.Mtgkey;
            bo1.Kddana = this.Kddana;
            bo1.Dok = "SPM";
            System.Collections.IList list = bo1.ExecSP("Val_dpartldana");
            // Only the first row is read, with its columns taken in order as the DPA amount, the
            // entered amount and the remainder; an empty result throws.
            object[] row = (object[])list[0];
            decimal dpa = (decimal)row[0];
            decimal nilai = (decimal)row[1];
            decimal sisa = (decimal)row[2];
            // Amounts in the message use the "#,##0.00" pattern with the current culture's
            // separators, so 1234567.5 prints as 1,234,567.50 under a culture using comma
            // grouping.
            if (sisa < 0)
                exception = new Exception("Nilai Sumber Dana (" +
                    nilai.ToString("#,##0.00") + ") melebihi Sisa Sumber Dana Rekening DPA (" +
                    dpa.ToString("#,##0.00") + ") !");
            return exception;
        }

        public new int Delete(string label)
        {
            // "UPsbdana" runs after every delete, even when no row was removed.
            int i = base.Delete(label);
            base.Update("UPsbdana");
            return i;
        }

        public new int Update(String label)
        {
            int i = base.Update(label);
            // For superusers the balance check is skipped, and "UPsbdana" runs whenever at least
            // one row changed.
            if (AllowSuperUser)
            {
                if (i > 0) base.Update("UPsbdana");
                return i;
            }
            if (i > 0)
            {
                // Runs only after a save that changed at least one row, so the stored procedure
                // sees the new Nilai.
                Exception exception = ValidateTotal(GetAdapter(), 1);
                if (exception != null)
                {
                    // The copy kept in session is assumed to hold the value from before the edit.
                    // Its Nilai is saved back before throwing, so the stored row returns to its
                    // previous amount and "UPsbdana" is skipped.
                    SpmdetrtldanaControl current =
                        (SpmdetrtldanaControl)GetAdapter().
                        Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = current.Nilai;
                    i = base.Update(label);
                    throw exception;
                }
                else
                    base.Update("UPsbdana");
            }
            return i;
        }
    }
}
