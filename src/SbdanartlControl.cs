/*
 * Backs a list of rows keyed by unit, account and stage, each with a code, a name and an amount.
 * SetFilterKey takes the unit, account and stage keys from a parent RaskrtlControl or
 * DaskrtlControl. GetProperties chooses the grid and page modes from the session stage and two
 * approval checks. Update saves a row and then runs ValidateTotal, which calls a stored procedure
 * that returns the account amount, the row total and a difference. When that check fails, the
 * amount held by the session's current object is written back and the error is thrown. Super users
 * skip the check entirely.
 */
using System;
using System.Collections.Generic;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using System.Collections;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SbdanartlControl : BaseDataControlUI
    {

        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }
        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        public decimal Nilaipls1
        {
            get { return _Nilaipls1; }
            set { _Nilaipls1 = value; }
        }
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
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
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        public string Dok
        {
            get { return _Dok; }
            set { _Dok = value; }
        }

        /// <summary>
        /// new DateTime() is DateTime.MinValue, so Tglvalid holds that value until something
        /// assigns it.
        /// </summary>
        DateTime _Tglvalid = new DateTime();

        private string _Unitkey;// nchar(22)
        private string _Mtgkey;// nchar(25)
        private string _Kdtahap;// nchar(1)
        private string _Kddana;// nchar(7)
        private string _Nmdana;// nchar(255)
        private decimal _Nilai;// numeric(17, 2)
        private string _Kdunit;// nchar(10)
        private string _Nmunit;// nchar(255)
        private string _Kdper;// nchar(17)
        private string _Nmper;// nchar(255)
        private decimal _Nilaipls1;// numeric(17, 2)
        private string _Dok;// nchar(255)

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Compares exact runtime types, so a subclass of either parent matches neither branch.
            // Any other parent leaves the three keys as they were after base.SetFilterKey.
            if (bo.GetType()==typeof(RaskrtlControl))
            {
                this.Unitkey = ((RaskrtlControl)bo).Unitkey;
                this.Mtgkey = ((RaskrtlControl)bo).Mtgkey;
                this.Kdtahap = ((RaskrtlControl)bo).Kdtahap;
            }
            else if (bo.GetType() == typeof(DaskrtlControl))
            {
                this.Unitkey = ((DaskrtlControl)bo).Unitkey;
                this.Mtgkey = ((DaskrtlControl)bo).Mtgkey;
                this.Kdtahap = ((DaskrtlControl)bo).Kdtahap;
            }
        }

        #region IDataControl Members

        public CoreNET.Common.UI.IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitlePage = "Sumber Dana Belanja Tidak langsung";
            properties.TitleList = "Sumber Dana";
            properties.TitleFilter = "";

            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new string[] { "Unitkey", "Mtgkey", "Kdtahap", "Kddana", "Nmdana"};
            properties.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas", "Sumber Dana" };
            properties.WidthForm = "80%";
            properties.Footers = new int[] { 0, 2, 1 };

            // Stages "2" and "4" in the session force grid mode 0 and page mode 26. Other stages
            // use that same pair only when IsAPBDPerda or RkasahControl.IsSah for this unit is
            // true, and 6 and 23 otherwise. Both checks are evaluated once for each of the two
            // properties.
            if (GetAdapter().Session["KDTAHAP"].Equals("2") || (GetAdapter().Session["KDTAHAP"].Equals("4")))
            {
                properties.ModeGrid = 0;
                properties.ModePage = 26;
            } else {
                properties.ModeGrid = TahapsahControl.IsAPBDPerda(this.GetAdapter()) || RkasahControl.IsSah(this.Unitkey, this.GetAdapter()) ? 0 : 6;
                properties.ModePage = TahapsahControl.IsAPBDPerda(this.GetAdapter()) || RkasahControl.IsSah(this.Unitkey, this.GetAdapter()) ? 26 : 23;
            }

            properties.EntryStyle = 2;

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));

            return columns;
        }

        public Exception ValidateTotal(System.Web.HttpContext page,int n)
        {
            // A count of -1 skips the check and reports no error; the page argument is not used.
            if (n==-1)
                return null;

            Exception ex = null;
            // A new object carries only the unit, stage and account keys into the stored procedure
            // call.
            SbdanartlControl bo=new SbdanartlControl();
            bo.Unitkey = this.Unitkey;
            bo.Kdtahap = this.Kdtahap;
            bo.Mtgkey = this.Mtgkey;
            IList al = bo.ExecSP("ValidateSbdanaRekTL");
            // Reads the first returned row as three decimals. The message shows the first as the
            // account amount and the second as the row total. The casts require non-null decimal
            // values in that order.
            object[] vals = (object[])al[0];
            decimal nilaiRek = (decimal)vals[0];
            decimal nilaiSbdana = (decimal)vals[1];
            decimal selisih = (decimal)vals[2];
                        
            // Only a negative third value fails. For example, values 1000, 1200 and -200 produce a
            // message showing 1,200.00 and 1,000.00 in "#,##0.00" format, while a difference of
            // zero passes.
            if (selisih < 0)
                ex = new Exception("Nilai Sumber Dana (" + nilaiSbdana.ToString("#,##0.00") + ") melebihi Rekening SKPD (" + nilaiRek.ToString("#,##0.00") + ") !");

            return ex;
        }

        public int Update(string label)
        {
            // The row is saved before ValidateTotal runs, so a failing amount is stored at first
            // and then undone below.
            int n = base.Update(label);
            
            // Super users keep whatever amount they saved, with no total check.
            if (AllowSuperUser)
                return n;

            if (n > 0)
            {
                // Validation runs only when base.Update reports a positive count; 1 is passed so
                // the -1 shortcut in ValidateTotal is not taken.
                Exception ex = ValidateTotal(this.GetAdapter(),1);
                if (ex != null)
                {
                    // Nilai is reset from the object held in the session under
                    // SESSION_CURRENT_OBJECT and saved again before the error is thrown. The
                    // caller sees the exception, and the row goes back to that amount; the count
                    // from this second update is discarded.
                    SbdanartlControl curBO = (SbdanartlControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = curBO.Nilai;
                    n = base.Update(label);
                    throw ex;
                }
            }

            return n;
        }

        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow hashtable = new HashTableofParameterRow();
            // The only filter is the unit lookup row built by the shared Valid49 helper.
            hashtable.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);
            return hashtable;
        }

        #endregion
    }
}
