/*
 * Describes staff records keyed by Nip to the CoreNET list-and-entry pages, and offers a static
 * helper that loads them for one Unitkey. GetProperties sets the titles, the search fields, the
 * Nip key, and which fields are read-only or may be null. GetColumns builds a three-column grid,
 * GetFilters filters by unit, and GetEntries builds the form, starting with the unit lookup and
 * ending with the Alamat memo. SetPageKey sets Idxkode to 2 whatever page is passed.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [System.Serializable]
    public class PegawaiControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region GetDataForEntry
        /// <summary>
        /// Nipnama, Kdunit and Nmunit have properties here but no grid column or entry row.
        /// Golpangkat appears only as the second name in the Kdgol lookup row.
        /// </summary>
        private string _Nipnama;
        private string _Golpangkat;
        private string _Alamat;
        private string _Jabatan;
        private string _Kdgol;
        private string _Nama;
        private string _Nip;
        private string _Pddk;
        private string _Unitkey;
        private string _Kdunit;
        private string _Nmunit;
        /// <summary>
        /// Idxkode is an int, so it is 0 until SetPageKey sets it to 2.
        /// </summary>
        private int _Idxkode;

        #endregion

        #region Properties
        public string Nipnama
        {
            get { return _Nipnama; }
            set { _Nipnama = value; }
        }

        public string Golpangkat
        {
            get { return _Golpangkat; }
            set { _Golpangkat = value; }
        }

        public string Alamat
        {
            get { return _Alamat; }
            set { _Alamat = value; }
        }

        public string Jabatan
        {
            get { return _Jabatan; }
            set { _Jabatan = value; }
        }

        public string Kdgol
        {
            get { return _Kdgol; }
            set { _Kdgol = value; }
        }

        public string Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
        }

        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }

        public string Pddk
        {
            get { return _Pddk; }
            set { _Pddk = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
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

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        #endregion

        #region Methods
        public static System.Collections.IList GetList(string unitkey)
        {
            // Only Unitkey is set on the new instance before View runs with "All", the same label
            // used for StatementLabelForViewList.
            PegawaiControl c = new PegawaiControl();
            System.Collections.IList l = null;
            // Any exception from the assignment or from View is caught and discarded, so the
            // method returns null on failure. Callers cannot tell a failure apart from a View that
            // itself returned null.
            try
            {
                c.Unitkey = unitkey;
                l = c.View("All");
            }
            catch (Exception) { }

            return l;
        }

        #endregion

        #region Data Methods

        public void SetPageKey(HttpContext page)
        {
            // The page argument is not read, and every call sets the same value.
            Idxkode = 2;
        }

        public IProperties GetProperties()
        {
            ViewListProperties dp = (ViewListProperties)base.GetProperties();
            dp.TitlePage = "Pengaturan - Pegawai";
            dp.TitleList = "Pegawai";
            dp.TitleFilter = "Unit Organisasi";
            dp.StatementLabelForDeleteList = "";
            dp.StatementLabelForLoadList = "PK";
            dp.StatementLabelForSaveList = "";
            dp.StatementLabelForViewList = "All";
            dp.FindFields = new string[] { "NIP", "Nama", "Jabatan", "Unit" };
            dp.PrimaryKeys = new string[] { "Nip" };
            // Unitkey is both read-only and allowed to be null. Pddk and Alamat may also be null,
            // and Nip is the only key.
            dp.ReadOnlyFields = new string[] { "Unitkey" };
            dp.ModeGrid = EUIGridMode.FormSearchQuery;
            dp.ModePage = EUIPageMode.noEditableFromList;
            dp.WidthForm = "95%";
            dp.AllowNulls = new string[] { "Pddk", "Alamat", "Unitkey" };
            return dp;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection Hasil = new DataControlFieldCollection();
            // Nip is the link column, at width 20, matching the single primary key. Nama and
            // Jabatan are plain text columns, each at width 25.
            Hasil.Add(Fields.GetLinkBoundField("Nip=NIP", typeof(String), 20));
            Hasil.Add(Fields.GetTextBoundField("Nama=Nama", typeof(String), 25));
            Hasil.Add(Fields.GetTextBoundField("Jabatan=Jabatan", typeof(String), 25));
            return Hasil;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow Hasil = new HashTableofParameterRow();
            // The filter calls the unit lookup with false as its first flag. The entry form calls
            // it with true and also enables the row explicitly.
            Hasil.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true));
            return Hasil;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow Hasil = new HashTableofParameterRow();
            Hasil.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, true, true).SetEnable(true));
            // Nip is a text box with false as its flag and width 50.
            Hasil.Add(new ParameterRowTextBox(page, this, "Nip=NIP", false, 50));
            Hasil.Add(new ParameterRowTextBox(page, this, "Nama=Nama"));
            // The Golongan choices come from GolonganControl's list, pairing Kdgol with
            // Golpangkat, at width 50.
            Hasil.Add(new ParameterRow("Kdgol=Golongan", BaseDataControl.LookupType.DropDownList, BaseDataControl.GetList(new GolonganControl()), "Kdgol=Golpangkat", 50));
            Hasil.Add(new ParameterRowTextBox(page, this, "Jabatan=Jabatan"));
            Hasil.Add(new ParameterRowTextBox(page, this, "Pddk=Pendidikan"));
            // Alamat is the only field entered through a memo row; the other free-text fields use
            // ParameterRowTextBox rows.
            Hasil.Add(new ParameterRowMemo(page, this, "Alamat=Alamat"));
            return Hasil;
        }
        #endregion
    }
}
