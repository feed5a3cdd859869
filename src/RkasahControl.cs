/*
 * Stores, for each unit and budget stage, the date its RKA was approved, and answers through the
 * static IsSah whether the current stage has an approval row for a given unit. IsSah builds a
 * throwaway RkasahControl as a query filter, fills its unit and stage, and reads the first
 * matching row. Building any instance also clears the static Sahs cache shared by the whole
 * application domain. UjilkpControl is a separate entry object for the people who check SP2D
 * completeness. Its rows are keyed by document number and NIP, and a parent object supplies the
 * document number through SetFilterKey.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
    [Serializable]
    public class RkasahControl : BaseDataControlUIEntry {
        #region Entry Area
        #region Instance Property Area
        private string _Unitkey;
        private string _Kdunit;
        private string _Nmunit;
        private DateTime _Tglsah = System.DateTime.Today;
        private string _Kdtahap;
        private string _Uraian;
        public string Unitkey {
            get {
                return _Unitkey;
            }
            set {
                _Unitkey = value;
            }
        }
        public string Kdunit {
            get {
                return _Kdunit;
            }
            set {
                _Kdunit = value;
            }
        }
        public string Nmunit {
            get {
                return _Nmunit;
            }
            set {
                _Nmunit = value;
            }
        }
        public DateTime Tglsah {
            get {
                return _Tglsah;
            }
            set {
                _Tglsah = value;
            }
        }
        public string Kdtahap {
            get {
                return _Kdtahap;
            }
            set {
                _Kdtahap = value;
            }
        }
        public string Uraian {
            get {
                return _Uraian;
            }
            set {
                _Uraian = value;
            }
        }
        #endregion Instance Property Area

        #region Instance Constructor Area
        /// <summary>
        /// Every instance clears the shared cache, including the filter instances that IsSah
        /// creates.
        /// </summary>
        public RkasahControl() {
            RkasahControl.SetSahNull();
        }
        static RkasahControl() {
        }
        #endregion Instance Constructor Area

        #region Instance Method Area
        #region ModifedCodeForShortCoding
        /// <summary>
        /// The cache is static, so it is shared by every request and user of the application
        /// domain. IsSah queries on each call and does not read it.
        /// </summary>
        static IList Sahs;
        /// <summary>
        /// Only sets the shared Sahs reference to null.
        /// </summary>
        public static void SetSahNull() { Sahs = null; }
        /// <summary>
        /// Only the first cached row is compared, and true means that row belongs to ukey. An empty
        /// list returns false. Each call queries the rows for its own unit and stage.
        /// </summary>
        public static bool IsSah(string ukey, HttpContext page) {
            bool ret = false;
            // A new instance serves only as the filter; building it also clears the shared cache.
            RkasahControl rekening = new RkasahControl();
            rekening.Unitkey = ukey;
            // The stage comes from the page through TahapControl, so the answer depends on the
            // stage currently selected.
            rekening.Kdtahap = (TahapControl.GetTahapan(page));
            IList sahs = rekening.View("All");
            foreach (RkasahControl rkas in sahs) {
                // Units are compared after trimming, so " 101 " matches a stored "101". A null
                // ukey matches only a row whose Unitkey is null. A non-null ukey against a row
                // with a null Unitkey throws on Trim.
                return (ukey == null ? rkas.Unitkey == null : rkas.Unitkey.Trim() == ukey.Trim());
            }
            return ret;
        }
        #endregion ModifedCodeForShortCoding

        #region UnModifedCodeAsDefault

        #region UnModified Area GetProperties
        /// <summary>
        /// Unitkey is the only primary key, so one unit has at most one approval row per filtered
        /// view; Tglsah is listed as the date field that is not validated.
        /// </summary>
        public IProperties GetProperties() {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "RKA - Tahap Pengesahan";
            properties.TitleList = "Tahap Pengesahan";
            properties.TitleFilter = "Tahap Pengesahan";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new String[] { "Unitkey"};
            properties.WidthForm = "80%";
            properties.ReadOnlyFields = new string[] { };
            properties.TglNotValidFields = new string[] { "Tglsah" };
            properties.ModeGrid = 6;
            properties.ModePage = 27;
            return properties;
        }
        #endregion UnModified Area

        #region UnModified Area GetColumns
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns() {
            System.Web.UI.WebControls.DataControlFieldCollection list
                = new System.Web.UI.WebControls.DataControlFieldCollection();
            list.Add(Fields.GetTextBoundField("Kdunit=Kode", typeof(string),15));
            list.Add(Fields.GetTextBoundField("Nmunit=Uraian", typeof(string)));
            list.Add(Fields.GetTextBoundField("Tglsah=Tanggal", typeof(DateTime), 12));
            return list;
        }
        #endregion UnModifed Area

        #region UnModified Area GetEntries Set tahap
        /// <summary>
        /// Sets the stage from the page; GetEntries shows this value in a locked drop-down.
        /// </summary>
        public void SetPageKey(HttpContext page) {
            this.Kdtahap = TahapControl.GetTahapan(page);
        }
        public override HashTableofParameterRow GetEntries(HttpContext page) {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            // The stage list comes from TahapControl's "Sah" statement, is preset to Kdtahap and
            // is disabled, so the stage cannot be changed here; SetPageKey must run first, or the
            // box shows no selection.
            entries.Add(new ParameterRow("Kdtahap=Tahapan", 12, BaseDataControl.GetList(new TahapControl(), "Sah"), "Kdtahap=Uraian", 0)
                .SetValue(Kdtahap).SetEnable(false));            
            // The unit lookup refreshes the page on change and is added at position 1.
            entries.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true),1);
            entries.Add(new ParameterRowDate("Tglsah=Tanggal Pengesahaan", this));
            return entries;
        }
        #endregion UnModifed Area

        #endregion UnModifedCodeAsDefault
        #endregion IDataControlUIPrimary Members
        #endregion Entry Area
    }

    /// <summary>
    /// Both dates default to the day the object is built, so a new entry shows today's date until
    /// it is edited.
    /// </summary>
    [Serializable]
    public class UjilkpControl : BaseDataControlUIEntry {
        #region Entry Area
        #region Instance Property Area
        private string _Nodoklkp;
        private string _Nip;
        private string _Nama;
        private DateTime _Tglperiksa = System.DateTime.Today;
        private DateTime _Tglditeruskan = System.DateTime.Today;
        private string _Uraian;

        public string Nodoklkp {
            get {
                return _Nodoklkp;
            }
            set {
                _Nodoklkp = value;
            }
        }
        public string Nip {
            get {
                return _Nip;
            }
            set {
                _Nip = value;
            }
        }
        public string Nama {
            get {
                return _Nama;
            }
            set {
                _Nama = value;
            }
        }
        public DateTime Tglperiksa {
            get {
                return _Tglperiksa;
            }
            set {
                _Tglperiksa = value;
            }
        }
        public DateTime Tglditeruskan {
            get {
                return _Tglditeruskan;
            }
            set {
                _Tglditeruskan = value;
            }
        }
        public string Uraian {
            get {
                return _Uraian;
            }
            set {
                _Uraian = value;
            }
        }
        #endregion Instance Property Area

        #region Instance Constructor Area
        public UjilkpControl() {
        }
        #endregion Instance Constructor Area

        #region Instance Method Area
        #region IDataControlUIEntry Members
        #region ModifedCodeForShortCoding

        /// <summary>
        /// Insert and Delete only pass straight through to the base class.
        /// </summary>
        public void Insert(string label) {
            base.Insert(label);
        }
        public int Delete(string label) {
            return base.Delete(label);
        }

        public IProperties GetProperties() {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Penatausahaan BUD - Penguji Kelengkapan SP2D";
            properties.TitleList = "Penguji Kelengkapan SP2D";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Nip", "Nama", 
                                                   "Tgl. Periksa", "Tgl. Diteruskan" };
            // Rows are identified by the document number plus NIP; the document number is
            // read-only because SetFilterKey copies it from the parent.
            properties.PrimaryKeys = new String[] { "Nodoklkp", "Nip" };
    
            properties.ReadOnlyFields = new String[] { "Nodoklkp" };
            properties.WidthForm = "95%";
            properties.TitleLinks = new string[] { "Rincian Kelengkapan Dokumen", 
                                                   "Penguji Kelengkapan"
                                                 };
            properties.EntryStyle = 1;
            properties.ModeGrid = 6;
            properties.ModePage = 23;
            return properties;
        }
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns() {
            System.Web.UI.WebControls.DataControlFieldCollection list
                = new System.Web.UI.WebControls.DataControlFieldCollection();
            list.Add(Fields.GetTextBoundField("Nip=Nip", typeof(string), 20, System.Web.UI.WebControls.HorizontalAlign.Center));
            list.Add(Fields.GetTextBoundField("Nama=Nama",typeof(string),30));
            list.Add(Fields.GetTextBoundField("Tglperiksa=Tanggal Periksa", typeof(DateTime), 15));
            list.Add(Fields.GetTextBoundField("Tglditeruskan=Tanggal Diteruskan", typeof(DateTime), 15));
            return list;
        }

        /// <summary>
        /// Unlike DaskrtlControl.SetFilterKey, this has no null check: bo must be non-null and
        /// expose a string Nodoklkp property, or the reflection call after the base call throws.
        /// </summary>
        public void SetFilterKey(BaseBO bo) {
            base.SetFilterKey(bo);
            this.Nodoklkp = (String)bo.GetType().GetProperty("Nodoklkp").GetValue(bo, null);
        }
        public void SetPrimaryKey() {
        }
        public override HashTableofParameterRow GetEntries(HttpContext page) {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            // The NIP lookup is added with its flag set to true, unlike the other lookups in these
            // files, and the two date pickers are editable.
            entries.Add(ParameterRowValid49.GetRowLookupNipUjilkp(page, this, true));
            entries.Add(new ParameterRowDate("Tglperiksa=Tanggal Periksa", this).SetEditable(true));
            entries.Add(new ParameterRowDate("Tglditeruskan=Tanggal Diteruskan", this).SetEditable(true));
            return entries;
        }
        #endregion ModifedCodeForShortCoding

        #region UnModifedCodeAsDefault
        #endregion UnModifedCodeAsDefault

        #endregion IDataControlUIEntry Members
        #endregion Instance Method Area
        #endregion Entry Area
    }
}
