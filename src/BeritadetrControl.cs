/*
 * Holds one detail row, keyed by Mtgkey, Unitkey and Noba, with header values copied from a parent
 * BeritaControl, and drives its list and entry pages through the CoreNET base control.
 * SetFilterKey copies the parent fields, SetPageKey reads Kdtahap from the session, and Insert
 * takes Mtgkey from the page parameter key before saving. Update saves first and then runs two
 * stored-procedure checks. If either reports a negative remainder, Update writes back the amount
 * held in the session object and throws. GetProperties picks the page and grid modes by comparing
 * Tglvalid with Tglba, and adds a second link for status 74.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BeritadetrControl : CoreNET.Common.Base.BaseDataControlUI, CoreNET.Common.Base.IDataControlUI
    {
        private string _Noba;
        private string _Unitkey;
        private string _Mtgkey;
        private string _Kdper;
        private string _Nmper;
        private string _Type;
        private string _Kdkegunit;
        private decimal _Nilai;
        /// <summary>
        /// Starts at DateTime.MinValue, so until a parent sets it, Tglvalid &lt; Tglba holds and
        /// GetProperties picks modes 21 and 6.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        /// <summary>
        /// Defaults to the current date, and SetFilterKey replaces it with the parent's value.
        /// </summary>
        private DateTime _Tglba = DateTime.Today;
        private string _Nokon;
        private decimal _Tot;
        private decimal _Totrek;
        /// <summary>
        /// BeritaLOControl sets this to 2 before its view runs.
        /// </summary>
        private int _Kjenis;
        private decimal _Nilaik;
        private decimal _Nilnol;
        private string _Nobukti;
        private string _Kdtahap;
        private decimal _Nilaiprev;
        private string _Kdstatus;
        private string _Mtgkeynrc;
        private string _Reknrc;

        private string _Rekbm;

        private string _Kdperbm;

        private string _Nmperbm;

        private string _Kdpernrc;

        private string _Nmpernrc;

        private string _Kdunit;
        private string _Nmunit;

        public string Noba
        {
            get { return this._Noba; }
            set { this._Noba = value; }
        }

        public string Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }

        public string Mtgkey
        {
            get { return this._Mtgkey; }
            set { this._Mtgkey = value; }
        }

        public string Kdper
        {
            get { return this._Kdper; }
            set { this._Kdper = value; }
        }

        public string Nmper
        {
            get { return this._Nmper; }
            set { this._Nmper = value; }
        }

        public string Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        public string Kdkegunit
        {
            get { return this._Kdkegunit; }
            set { this._Kdkegunit = value; }
        }

        public decimal Nilai
        {
            get { return this._Nilai; }
            set { this._Nilai = value; }
        }

        public DateTime Tglvalid
        {
            get { return this._Tglvalid; }
            set { this._Tglvalid = value; }
        }

        public DateTime Tglba
        {
            get { return this._Tglba; }
            set { this._Tglba = value; }
        }


        public string Nokon
        {
            get { return this._Nokon; }
            set { this._Nokon = value; }
        }

        public decimal Tot
        {
            get { return this._Tot; }
            set { this._Tot = value; }
        }

        public decimal Totrek
        {
            get { return this._Totrek; }
            set { this._Totrek = value; }
        }

        public int Kjenis
        {
            get { return this._Kjenis; }
            set { this._Kjenis = value; }
        }

        public decimal Nilaik
        {
            get { return this._Nilaik; }
            set { this._Nilaik = value; }
        }

        public decimal Nilnol
        {
            get { return this._Nilnol; }
            set { this._Nilnol = value; }
        }

        public string Nobukti
        {
            get { return this._Nobukti; }
            set { this._Nobukti = value; }
        }

        public string Kdtahap
        {
            get { return this._Kdtahap; }
            set { this._Kdtahap = value; }
        }

        public decimal Nilaiprev
        {
            get { return this._Nilaiprev; }
            set { this._Nilaiprev = value; }
        }

        public string Kdstatus
        {
            get { return this._Kdstatus; }
            set { this._Kdstatus = value; }
        }

        public string Mtgkeynrc
        {
            get { return this._Mtgkeynrc; }
            set { this._Mtgkeynrc = value; }
        }

        public string Reknrc
        {
            get { return this._Reknrc; }
            set { this._Reknrc = value; }
        }

        public string Rekbm
        {
            get { return this._Rekbm; }
            set { this._Rekbm = value; }
        }

        public string Kdperbm
        {
            get { return this._Kdperbm; }
            set { this._Kdperbm = value; }
        }

        public string Nmperbm
        {
            get { return this._Nmperbm; }
            set { this._Nmperbm = value; }
        }

        public string Kdpernrc
        {
            get { return this._Kdpernrc; }
            set { this._Kdpernrc = value; }
        }

        public string Nmpernrc
        {
            get { return this._Nmpernrc; }
            set { this._Nmpernrc = value; }
        }

        public string Kdunit
        {
            get { return this._Kdunit; }
            set { this._Kdunit = value; }
        }

        public string Nmunit
        {
            get { return this._Nmunit; }
            set { this._Nmunit = value; }
        }

        public IProperties GetProperties()
        {
            ViewListProperties itemProperties = (ViewListProperties)base.GetProperties();
            itemProperties.TitlePage = "Berita Acara";
            itemProperties.TitleList = "Rincian Berita Acara";
            itemProperties.TitleFilter = "Berita Acara";
            itemProperties.FindFields = new string[] { "Kode", "Uraian" };
            itemProperties.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Noba" };
            itemProperties.ReadOnlyFields = new string[] { "Unitkey", "Noba", "Nokon", "Kdper", "Nmper", "Mgkey", "Kdkegunit", "Kdstatus", "Tglvalid" };
            itemProperties.WidthForm = "80%";
            itemProperties.RefreshParent = true;
            itemProperties.RefreshFilter = true;
            // When Tglvalid is earlier than Tglba, including the default MinValue, modes 21 and 6
            // apply. An equal or later Tglvalid gives 0 and 0.
            if (this.Tglvalid < this.Tglba)
            {
                itemProperties.ModePage = 21;
                itemProperties.ModeGrid = 6;
            }
            else
            {
                itemProperties.ModePage = 0;
                itemProperties.ModeGrid = 0;
            }

            // The code is compared exactly against "74" after the Trim in SetFilterKey, and a null
            // Kdstatus falls to the single-link case.
            if (this.Kdstatus == "74")
                itemProperties.TitleLinks = new string[] { "Rincian Berita Acara", "Potongan" };
            else
                itemProperties.TitleLinks = new string[] { "Rincian Berita Acara" };

            itemProperties.EntryStyle = 2;
            itemProperties.Footers = new int[] { 0, 2, 1 };

            return itemProperties;
        }

        public void Insert(string label)
        {
            // The key is split on "-" with empty parts dropped, and its first part becomes Mtgkey,
            // so a key of "K1-U2" gives Mtgkey "K1". A key with no non-empty part leaves keys
            // empty, and keys[0] throws before anything is saved.
            string key = base.Parameter.Key;
            string[] keys = key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            this.Mtgkey = keys[0];

            base.Insert(label);
        }

        public int Update(string label)
        {
            // The row is written first, and validation runs only when that write affected at least
            // one row.
            int result=base.Update(label);

            // Super users skip both checks.
            if (base.AllowSuperUser)
            {
                return result;
            }

            if (result > 0)
            {
                // n = 1 is required here, because the overloads without n pass 0, which returns
                // null without checking.
                Exception ex = ValidateValue(base.GetAdapter(), 1);
                if (ex != null)
                {
                    // On failure, the Nilai of the object stored in the session under
                    // SESSION_CURRENT_OBJECT is written back with a second update. The validation
                    // exception is then thrown, so the caller sees the error while the earlier
                    // amount is saved again.
                    BeritadetrControl vo = (BeritadetrControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = vo.Nilai;
                    result = base.Update(label);
                    throw ex;
                }

                // This runs only after the first check passed, so at most one exception is thrown
                // per update.
                ex = ValidateTotal(base.GetAdapter(), 1);
                if (ex != null)
                {
                    BeritadetrControl vo = (BeritadetrControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = vo.Nilai;
                    result = base.Update(label);
                    throw ex;
                }
            }

            return result;
        }

        public Exception ValidateValue(HttpContext page)
        {
            // Passing 0 makes this overload always return null.
            return ValidateValue(page, 0);
        }

        public Exception ValidateValue(HttpContext page, int n)
        {
            if (n == 0)
                return null;

            if (base.AllowSuperUser)
                return null;

            // vo gets trimmed copies of the key fields, and a null Unitkey, Nokon, Kdtahap or
            // Mtgkey throws NullReferenceException here.
            IList results = null;
            BeritadetrControl vo = new BeritadetrControl();
            vo.Unitkey = this.Unitkey.Trim();
            vo.Nokon = this.Nokon.Trim();
            vo.Kdtahap = this.Kdtahap.Trim();
            vo.Mtgkey = this.Mtgkey.Trim();
            results = base.ExecSP("ValBRT_DPA");

            // Only the first result row is read. Its three columns are cast to decimal, and the
            // third is the remaining amount. For example, a remainder of -1500 gives a message
            // showing -1,500.00 with an inner exception whose message is "-1". An empty result
            // means no error.
            if (results.Count > 0)
            {
                Object[] obj = (Object[])results[0];
                decimal nilaik = (Decimal)obj[0];
                decimal nilaid = (Decimal)obj[1];
                decimal sisa = (Decimal)obj[2];
                if (sisa < 0)
                    return new Exception("Nilai Berita = " + this.Nilai.ToString("###,##0.00") + ") Melebihi Rekening (" + sisa.ToString("###,##0.00") + ")!", new Exception("-1"));
            }

            return null;
        }

        public Exception ValidateTotal(HttpContext page)
        {
            return ValidateTotal(page, 0);
        }

        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == 0)
                return null;

            if (base.AllowSuperUser)
                return null;

            Exception ex = null;

            
            IList results = null;
            BeritadetrControl vo = new BeritadetrControl();
            vo.Unitkey = this.Unitkey.Trim();
            vo.Nokon = this.Nokon.Trim();

            // Same shape as ValBRT_DPA: the first row is read, its third column is the remainder,
            // and a negative value means failure. Only Unitkey and Nokon are copied here.
            results = base.ExecSP("ValBRT_KONTRAK");
            if (results.Count > 0)
            {
                Object[] obj = (Object[])results[0];
                decimal nilaik = (Decimal)obj[0];
                decimal nilaid = (Decimal)obj[1];
                decimal sisa = (Decimal)obj[2];
                if (sisa < 0)
                    return new Exception("Nilai Berita = " + this.Nilai.ToString("###,##0.00") + ") Melebihi Nilai Kontrak (" + sisa.ToString("###,##0.00") + ")!", new Exception("-1"));
            }

            // ex is still null on every path that reaches here.
            return ex;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // Any exception is swallowed, including a failed cast of bo to BeritaControl or a null
            // field before Trim. Fields after the failing line keep their earlier values.
            try
            {
                base.SetFilterKey(bo);
                this.Unitkey = ((BeritaControl)bo).Unitkey.Trim();
                this.Noba = ((BeritaControl)bo).Noba.Trim();
                this.Nokon = ((BeritaControl)bo).Nokon.Trim();
                this.Tglvalid = ((BeritaControl)bo).Tglvalid;
                this.Tglba = ((BeritaControl)bo).Tglba;
                this.Kdkegunit = ((BeritaControl)bo).Kdkegunit.Trim();
                // Nobukti takes the parent's Noba.
                this.Nobukti = ((BeritaControl)bo).Noba.Trim();
                this.Kdstatus = ((BeritaControl)bo).Kdstatus.Trim();
            }
            catch (Exception) { }
        }

        public void SetPageKey(HttpContext page)
        {
            // Reads KDTAHAP from the session. ValidateValue later trims Kdtahap, so it must be set
            // before a validated update.
            this.Kdtahap = (string)page.Session["KDTAHAP"];
        }

        /// <summary>
        /// BeritabuControl and BeritaLOControl replace this column list, while BeritadetbmControl
        /// uses it as is.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            
            return columns;
        }

    }
}
