/*
 * Serves as the data-entry object for DPA rows of indirect spending: an account (Mtgkey) under a
 * unit, a stage and a DPA index (Idxdask), with its value in Nilai. A parent screen first calls
 * SetFilterKey, which copies Idxdask, Tglvalid and the unit fields from the selected parent and
 * sets Reff to 4; View returns rows only after that. Insert writes the row and then its "Bulan"
 * statement. Update carries the change in Nilai into the month-12 row and then rewrites the
 * month-12 cash total. Delete refuses while detail rows remain. DaskrtlGeserControl reuses all of
 * this for shifts between accounts: it sets Pergeseran and records the previous account.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
    [Serializable]
    public class DaskrtlControl : BaseDataControlUIEntry {
        #region Entry Area
        #region Instance Property Area
        private string _Kdunitskpd;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;

        private int _Position;
        private string _Kdkegunit;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtgkeyprev;
        private string _Mtglevel;
        private string _Statusrek;
        private string _Nmper;
        private string _Opsi;
        private string _Idxdask;
        private decimal _Nilai;
        private string _Kdunit;
        private string _Nmunit;
        private string _Nodask;
        private string _Nosah;
        private string _Unitkey;
        /// <summary>
        /// Defaults to the day the object is built.
        /// </summary>
        private DateTime _Tgldask = System.DateTime.Today;
        /// <summary>
        /// Defaults to DateTime.MinValue until SetFilterKey copies the parent's date; GetProperties
        /// passes it to CommonMethods.IsSah to choose the page and grid modes.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private string _Ketdask;
        private string _Uraian;
        private string _Kdtahap;
        private int _Idxkode;

        /// <summary>
        /// When true, the single-argument ValidateValue overload skips the check that Nilai stays
        /// at or below the RKA value; DaskrtlGeserControl.Update sets it.
        /// </summary>
        private bool _Pergeseran = false;
        private string _Jenis;
        /// <summary>
        /// View returns rows only when this is 4, which SetFilterKey sets; Delete sets 5 on the
        /// detail object it queries.
        /// </summary>
        private int _Reff;

        public string Kdunitskpd {
            get {
                return this._Kdunitskpd;
            }
            set {
                this._Kdunitskpd = value;
            }
        }
        public string Nmunitskpd {
            get {
                return this._Nmunitskpd;
            }
            set {
                this._Nmunitskpd = value;
            }
        }
        public string Unitkeyskpd {
            get {
                return this._Unitkeyskpd;
            }
            set {
                this._Unitkeyskpd = value;
            }
        }

        #region Property for Info Mata Anggaran
        public int Position {
            get {
                return _Position;
            }
            set {
                _Position = value;
            }
        }
        public string Kdkegunit {
            get {
                return _Kdkegunit;
            }
            set {
                _Kdkegunit = value;
            }
        }
        public string Kdper {
            get {
                return _Kdper;
            }
            set {
                _Kdper = value;
            }
        }
        public string Mtgkey {
            get {
                return _Mtgkey;
            }
            set {
                _Mtgkey = value;
            }
        }
        public string Mtgkeyprev {
            get {
                return _Mtgkeyprev;
            }
            set {
                _Mtgkeyprev = value;
            }
        }
        public string Mtglevel {
            get {
                return _Mtglevel;
            }
            set {
                _Mtglevel = value;
            }
        }
        public string Statusrek {
            get {
                return _Statusrek;
            }
            set {
                _Statusrek = value;
            }
        }
        public string Nmper {
            get {
                return _Nmper;
            }
            set {
                _Nmper = value;
            }
        }
        public string Opsi {
            get {
                return _Opsi;
            }
            set {
                _Opsi = value;
            }
        }
        #endregion

        #region Property for Info DASKA
        public string Idxdask {
            get {
                return _Idxdask;
            }
            set {
                _Idxdask = value;
            }
        }
        public decimal Nilai {
            get {
                return _Nilai;
            }
            set {
                _Nilai = value;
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
        public string Nodask {
            get {
                return _Nodask;
            }
            set {
                _Nodask = value;
            }
        }
        public string Nosah {
            get {
                return _Nosah;
            }
            set {
                _Nosah = value;
            }
        }
        public string Unitkey {
            get {
                return _Unitkey;
            }
            set {
                _Unitkey = value;
            }
        }
        public DateTime Tgldask {
            get {
                return _Tgldask;
            }
            set {
                _Tgldask = value;
            }
        }
        public string Ketdask {
            get {
                return _Ketdask;
            }
            set {
                _Ketdask = value;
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
        public string Kdtahap {
            get {
                return _Kdtahap;
            }
            set {
                _Kdtahap = value;
            }
        }
        public int Idxkode {
            get {
                return _Idxkode;
            }
            set {
                _Idxkode = value;
            }
        }
        #endregion

        #region Others
        public DateTime Tglvalid {
            get {
                return _Tglvalid;
            }
            set {
                _Tglvalid = value;
            }
        }
        public bool Pergeseran {
            get {
                return _Pergeseran;
            }
            set {
                _Pergeseran = value;
            }
        }
        public string Jenis {
            get {
                return _Jenis;
            }
            set {
                _Jenis = value;
            }
        }
        #endregion

        #region Additional Reff
        public int Reff {
            get {
                return _Reff;
            }
            set {
                _Reff = value;
            }
        }
        #endregion Additional Reff
        #endregion Instance Property Area

        #region Instance Constructor Area
        public DaskrtlControl() {
        }
        #endregion Instance Constructor Area

        #region Instance Method Area  
        /// <summary>
        /// Without Reff 4 this returns null, not an empty list, so callers must expect null. With
        /// Reff 4 it runs the base view and then uses reflection to copy this object's
        /// AllowSuperUser and Tglvalid onto every returned row, so each row carries the parent's
        /// validation state; a row type lacking either property makes GetProperty return null and
        /// the SetValue call throw.
        /// </summary>
        public IList View(String label) {
            IList list = null;
            if (Reff == 4) {
                list = base.View(label);
                for (int i = 0; i < list.Count;i++ ) {
                    list[i].GetType().GetProperty("AllowSuperUser").SetValue(list[i], this.AllowSuperUser, null);
                    list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], this.Tglvalid, null);
                }
            }
            return list;
        }
        #region IDataControlUIEntry Members
        #region ModifedCodeForShortCoding

        /// <summary>
        /// Method Area ini dapat di modifikasi
        /// </summary>

        #region Modified Area SetPageKey
        public void SetPageKey(HttpContext page) {
            // Reads the stage from the session; a missing key gives null, and a non-string value
            // makes the cast throw. Idxkode is reset to 3 on every call, so SetLinkKey, which
            // calls this first, starts from 3.
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Idxkode = 3;
        }
        #endregion Modified Area

        #region Modified Area ValidateValue
        /// <summary>
        /// Runs two checks in order, each comparing values rounded to two decimals, and returns the
        /// first failure as an Exception, or null when both pass. For example, a monthly total of
        /// 1000.004 against Nilai 1000.00 rounds to 1000.00 on both sides and passes. An exception
        /// thrown inside either try block is discarded, so that check counts as passed.
        /// </summary>
        public Exception ValidateValue(HttpContext page) {
            Exception ex = null;
            bool valid = true;
            try {
                //validasi terhadap nilai anggaran kas
                DaskblnrtlControl bdaskrtl = new DaskblnrtlControl();
                bdaskrtl.Unitkey = this.Unitkey;
                bdaskrtl.Kdtahap = this.Kdtahap;
                bdaskrtl.Mtgkey = this.Mtgkey;
                bdaskrtl.Idxdask = this.Idxdask;

                // Sums Nilai over every monthly row that shares this row's unit, stage, account
                // and DPA index.
                decimal nsdbbaskrtl = UtilityBO.GetTotal("All", bdaskrtl, "Nilai");
                valid = (Math.Round(nsdbbaskrtl, 2).Equals(Math.Round(this.Nilai, 2)));
                if (!valid) {
                    return new Exception("Nilai DPA tidak sama dengan nilai anggaran kasnya!");
                }
            } catch (Exception) { }

            //validasi terhadap nilai penjabaran
            try {
                // The detail total is computed from this object's own keys through
                // DaskdetrtlControl.GetTotal.
                DaskdetrtlControl bdaskdetrtl = new DaskdetrtlControl();
                decimal total = bdaskdetrtl.GetTotal(this);

                valid = (valid && Math.Round(total,2).Equals(Math.Round(this.Nilai,2)));
                if (!valid) {
                    return new Exception("Nilai DPA tidak sama dengan penjabarannya");
                }
            } catch (Exception) { }
            return ex;
        }
        /// <summary>
        /// The ikey argument is not read. The row's value is compared with the RKA value loaded by
        /// primary key for the same unit, stage and account. For example, Nilai 1500 against an RKA
        /// value of 1000 returns the error unless Pergeseran is true. Any exception during the load
        /// is discarded, and the method then returns null.
        /// </summary>
        public Exception ValidateValue(HttpContext page, int ikey) {
            Exception ex = null;
            try {
                //validasi terhadap nilai rka
                RaskrtlControl rrekening = new RaskrtlControl();
                rrekening.Unitkey = this.Unitkey;
                rrekening.Kdtahap = this.Kdtahap;
                rrekening.Mtgkey = this.Mtgkey;
                rrekening.Load("PK");
                decimal nrkarekening = (rrekening == null) ? 0 : rrekening.Nilai;

                if (this.Nilai > nrkarekening && !this.Pergeseran) 
                    // tidak boleh melebihi
                    return new Exception("Nilai DPA tidak boleh melebihi nilai RKA-nya");

            } catch (Exception) { }
            return ex;
        }
        #endregion Modified Area

        #region ExecuteTransaction
        /// <summary>
        /// Parameter.Key must hold at least two dash-separated parts, and the second, after
        /// trimming, must be "D". For example, "5.1.1-D" sets Mtgkey to "5.1.1" and inserts. A key
        /// with fewer parts throws IndexOutOfRangeException, and any other second part throws the
        /// message about detail accounts.
        /// </summary>
        public void Insert(string label) {
            String[] parts = base.Parameter.Key.Split(new String[] { "-" }, 
                               StringSplitOptions.RemoveEmptyEntries);
            if (parts[1].Trim().Equals("D")) {
                this.Mtgkey = parts[0];
                // The main row is inserted first, then the statement labelled "Bulan" runs with
                // the same object.
                base.Insert(label);
                base.Insert("Bulan");
            } else
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }
        /// <summary>
        /// Requires the pre-edit copy of this row in the adapter session under
        /// SESSION_CURRENT_OBJECT; if it is missing, reading ocurr.Nilai throws. The difference is
        /// applied only to the month-12 row. For example, an old value of 1000 and a new value of
        /// 1200 add 200 to month 12 and leave the other months unchanged.
        /// </summary>
        public int Update(string label) {
            int ret = -1;
            Exception ex = null;
            if (ex == null) {
                if (ex == null) {
                    DaskrtlControl ocurr = 
                          (DaskrtlControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    decimal nselisih = this.Nilai - ocurr.Nilai;
                    DaskblnrtlControl bdaskblnrtl = new DaskblnrtlControl();
                    bdaskblnrtl.Parameter = new BaseParameter();
                    bdaskblnrtl.Unitkey = this.Unitkey;
                    bdaskblnrtl.Idxdask = this.Idxdask;
                    bdaskblnrtl.Kdtahap = this.Kdtahap;
                    bdaskblnrtl.Mtgkey = this.Mtgkey;
                    bdaskblnrtl.Kd_bulan = 12;
                    // Loads the month-12 row by primary key so the difference is added to its
                    // stored value, not to zero.
                    bdaskblnrtl.Load("PK");
                    bdaskblnrtl.Nilai += nselisih;

                    // The main row is written before the month-12 row and the cash total, so an
                    // exception in the later updates leaves the main row already saved.
                    ret = base.Update(label);

                    bdaskblnrtl.Update("");

                    //update aggaran kas
                    decimal total = new decimal();
                    // Totals the "Kas" statement with the month-12 object's keys. The result
                    // replaces the month-12 cash figure below instead of adding to it.
                    total = UtilityBO.GetTotal("Kas", bdaskblnrtl, "Nilai");

                    KasrtlControl kasrtl = new KasrtlControl();
                    kasrtl.Unitkey = this.Unitkey;
                    // The stage here comes from TahapControl through the adapter, not from this
                    // row's Kdtahap.
                    kasrtl.Kdtahap = TahapControl.GetTahapan(base.GetAdapter());
                    kasrtl.Kd_bulan = 12;
                    kasrtl.Nilai = total;
                    kasrtl.Update("");
                } else
                    throw ex;
            } else
                throw ex;
            return ret;
        }
        /// <summary>
        /// Looks up detail rows (Reff 5) with the same DPA index, unit, stage and account. If any
        /// exist, nothing is deleted and the message about a non-empty breakdown is thrown.
        /// Otherwise the monthly rows matched by unit, DPA index and account are deleted first, and
        /// then the row itself.
        /// </summary>
        public int Delete(string label) {
            bool ok = true;
            try {
                DaskdetrtlControl det = new DaskdetrtlControl();
                det.Idxdask = this.Idxdask;
                det.Unitkey = this.Unitkey;
                det.Kdtahap = this.Kdtahap;
                det.Mtgkey = this.Mtgkey;
                det.Reff = 5;
                IList list = det.View("All");
                if (list.Count.Equals(0)) {
                    DaskblnrtlControl daskblnrtl = new DaskblnrtlControl();
                    daskblnrtl.Unitkey = this.Unitkey;
                    daskblnrtl.Idxdask = this.Idxdask;
                    daskblnrtl.Mtgkey = this.Mtgkey;
                    daskblnrtl.Delete("All");
                } else {
                    ok = false;
                }
            } catch (Exception) { throw; }
            if (ok) { return base.Delete(label); }
            else { throw new Exception("DPA Penjabaran tidak kosong. Hapus dibatalkan!"); }
        }
        #endregion ExecuteTransaction
        #endregion ModifedCodeForShortCoding

        #region UnModifedCodeAsDefault

        #region UnModified Area GetProperties
        /// <summary>
        /// Calling this also sets Opsi on this object as a side effect, from the "treerek" setting:
        /// "Y" gives "H" with entry style 4, and anything else gives "D" with entry style 2. The
        /// page and grid modes are 21 and 6 only when the unit is in draft mode, "dpastrict" is
        /// "T", and either IsSah(Tglvalid) is false or the user is a super user; every other case
        /// gives 22 and 0.
        /// </summary>
        public IProperties GetProperties() {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "DPA - Belanja Tidak Langsung";
            properties.TitleList = "Rekening DPA Belanja Tidak Langsung";
            properties.TitleFilter = "SK DPA";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            // Mtgkey, Unitkey and Idxdask together identify a row; the same three, with Kdtahap,
            // are the filter used for the monthly, detail and RKA lookups.
            properties.PrimaryKeys = new String[] { "Mtgkey", "Unitkey", "Idxdask" };
            properties.ReadOnlyFields = new String[] { "Idxdask", "Mtgkey", "Unitkey",
                                                       "Kdper", "Nmper", "Tglvalid", 
                                                       "AllowSuperUser", "Reff" };
            properties.WidthForm = "80%";

            #region ModeGrid ModePage
            if (SkdaskControl.ModeDraft(this) 
                && (WebsetControl.GetValset(base.GetAdapter(), "dpastrict")).Equals("T")) 
            {
                properties.ModePage = (CommonMethods.IsSah(this.Tglvalid) 
                                    && !this.AllowSuperUser) 
                                    ? 22
                                    : 21;
                properties.ModeGrid = (CommonMethods.IsSah(this.Tglvalid) 
                                    && !this.AllowSuperUser) 
                                    ? 0
                                    : 6;
            } else {
                properties.ModePage = 22;
                properties.ModeGrid = 0;
            }
            #endregion ModeGrid ModePage

            properties.Footers = new int[] { 0, 2, 1 };

            #region Mode Pohon
            if ((WebsetControl.GetValset(base.GetAdapter(), "treerek")).Equals("Y")) {
                this.Opsi = "H";
                properties.EntryStyle = 4;
            } else {
                this.Opsi = "D";
                properties.EntryStyle = 2;
            }
            #endregion Mode Pohon
            return properties;
        }
        #endregion UnModified Area

        #region UnModified Area GetColumns
        /// <summary>
        /// Kode is a link column; DaskrtlGeserControl shows it as plain text instead.
        /// </summary>
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns() {
            System.Web.UI.WebControls.DataControlFieldCollection list
                = new System.Web.UI.WebControls.DataControlFieldCollection();

            list.Add(Fields.GetLinkBoundField("Kdper=Kode"));
            list.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            list.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal),20));
            return list;
        }
        #endregion UnModifed Area

        #region GetFilters, GetEntries, SetLinkKey, SetFilterKey
        #region UnModified Area GetFilters
        /// <summary>
        /// The unit lookup is added first with position 1, then the DPA lookup; both refresh the
        /// page when changed.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page) {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            entries.Add(ParameterRowValid49.GetRowLookupUnitkey(page, (IDataControl)this, false).SetAllowRefresh(true),1);
            entries.Add(ParameterRowValid49.GetRowLookupDPA(page, 
                            this, false
                        ).SetAllowRefresh(true));
            return entries;
        }
        #endregion UnModified Area

        #region Modified UnDo SetLinkKey
        /// <summary>
        /// SetPageKey is called with HttpContext.Current, not the page argument, and resets Idxkode
        /// to 3 before the switch. Link 1 sets 1, link 2 keeps 3, link 4 sets 5, and any other
        /// index keeps 3. Link 3 compares this unit with the SKPKD unit by exact string equality,
        /// with no trimming: a match sets 5 and puts a DaskbControl into the session slot for the
        /// third detail list, and any other unit sets 2 with a DaskrControl.
        /// </summary>
        public void SetLinkKey(HttpContext page, int i) {
            this.SetPageKey(HttpContext.Current);
            switch (i) {
                default:
                    break;
                case 1:
                    this.Idxkode = 1;
                    break;
                case 2:
                    this.Idxkode = 3;
                    break;
                case 3:
                    if (this.Unitkey == PemdaControl.GetSKPKD(base.GetAdapter()).Unitkey) {
                        this.Idxkode = 5;
                        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskbControl();
                        return;
                    }
                    this.Idxkode = 2;
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskrControl();
                    break;
                case 4:
                    this.Idxkode = 5;
                    break;
            }
        }
        #endregion UnModified Area

        #region Modified UnDo SetFilterKey
        /// <summary>
        /// A null bo leaves the object unchanged. Reff is set to 4 before the base call so that
        /// View will return rows. Idxdask and Tglvalid are read outside the try block, so a missing
        /// property, or a null Tglvalid being unboxed to DateTime, throws. Inside the try, the
        /// first failure stops the remaining unit fields from being set but keeps those already
        /// assigned. For example, a null Kdunit throws on Trim, and Nmunit is then never copied.
        /// </summary>
        public void SetFilterKey(BaseBO bo) {
            if (bo != null) {
                this.Reff = 4;
                base.SetFilterKey(bo);
                this.Idxdask = (String)bo.GetType().GetProperty("Idxdask").GetValue(bo, null);
                this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
                try {
                    this.Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                    this.Kdunit = (String)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
                    this.Kdunit = this.Kdunit.Trim();
                    this.Nmunit = (String)bo.GetType().GetProperty("Nmunit").GetValue(bo, null);
                    this.Nmunit = this.Nmunit.Trim();
                } catch (Exception ex) { }
            }
        }
        #endregion UnModified Area

        #region UnModified Area GetEntries
        /// <summary>
        /// Only the account key and the value are entered here; the unit, stage and DPA index come
        /// from SetFilterKey and SetPageKey.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page) {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            entries.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0),1);
            entries.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0),2);
            return entries;
        }
        #endregion UnModifed Area

        #endregion GetFilters, GetEntries, SetLinkKey, SetFilterKey
        #endregion UnModifedCodeAsDefault
        #endregion IDataControlUIEntry Members
        #endregion Instance Method Area
        #endregion Entry Area

    }

    /// <summary>
    /// Inherits every behavior of DaskrtlControl unchanged and only adds its own type name.
    /// </summary>
    [Serializable]
    public class DaskrtlpotControl : DaskrtlControl {
        #region Instance Constructor Area
        public DaskrtlpotControl() {
        }
        #endregion Instance Constructor Area
    }

    /// <summary>
    /// Because its methods hide DaskrtlControl's with new instead of overriding them, which version
    /// runs depends on the static type of the reference used to call it.
    /// </summary>
    [Serializable]
    public class DaskrtlGeserControl : DaskrtlControl {
        #region Instance Constructor Area
        public DaskrtlGeserControl() {
            // Sets XMLName to "Daskrtl" in the constructor.
            XMLName = "Daskrtl";
        }
        #endregion Instance Constructor Area

        #region Instance Method Area
        /// <summary>
        /// Requires the session's current object to be a DaskrtlGeserControl; any other type makes
        /// the cast throw. Its Mtgkey, the account before the edit, is kept in Mtgkeyprev.
        /// base.Update then runs DaskrtlControl.Update with the label "Geser", so the month-12 and
        /// cash-total adjustments still apply.
        /// </summary>
        public int Update(String lanel) {
            Pergeseran = true;
            IDataControl origin = (IDataControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
            Mtgkeyprev = ((DaskrtlGeserControl)origin).Mtgkey;
            return base.Update("Geser");
        }
        /// <summary>
        /// The link index is not read: every link only sets the stage, resets Idxkode to 3 and
        /// clears Nodask.
        /// </summary>
        public void SetLinkKey(HttpContext page, int i) {            
            this.SetPageKey(HttpContext.Current);
            this.Nodask = "";
        }
        #region UnModifiedArea
        /// <summary>
        /// Starts from DaskrtlControl.GetProperties, which still sets the titles and Opsi, and then
        /// replaces the entry style, the modes and the read-only fields with fixed values.
        /// </summary>
        public new IProperties GetProperties() {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.EntryStyle = 1;
            properties.ModePage = 0;
            properties.ModeGrid = 4;
            properties.ReadOnlyFields = new String[] { "Idxdask", "Unitkey", "Tglvalid", 
                                                       "Position", "Idxkode", "Reff" };
            properties.ValidatedCol = 4;
            properties.TitleLinks = new string[] {"Pendapatan"
                                                ,"Belanja Tidak Langsung"
                                                ,"Belanja Langsung"
                                                ,"Pembiayaan"};
            return properties;
        }
        public new HashTableofParameterRow GetFilters(HttpContext page) {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            // Requires an "id" request value that parses as a long; a missing value makes
            // long.Parse throw. Id 30402 gets the unit and DPA lookups, and any other id gets
            // three lookups that include a work-unit lookup.
            if (long.Parse(page.Request["id"]) == 30402) {
                entries.Add(ParameterRowValid49.GetRowLookupUnitkey(page, (IDataControl)this, false).SetAllowRefresh(true),1);
                entries.Add(ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            } else {
                entries.Add(ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false).SetAllowRefresh(true));
                entries.Add(ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false).SetAllowRefresh(true));
                entries.Add(ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            }
            return entries;
        }
        public new HashTableofParameterRow GetEntries(HttpContext page) {
            // Jenis is set to "8" just before the test, and both branches add the same lookup
            // anyway, so the entries are always the account lookup plus an optional Nilai box.
            this.Jenis = "8";
            HashTableofParameterRow entries = new HashTableofParameterRow();
            if (this.Jenis == "2") {
                entries.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            } else {
                entries.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            }
            entries.Add(new ParameterRowTextBox(page, this, "Nilai", false, 50));
            return entries;
        }
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns() {
            System.Web.UI.WebControls.DataControlFieldCollection list
                = new System.Web.UI.WebControls.DataControlFieldCollection();

            list.Add(Fields.GetTextBoundField("Kdper=Kode"));
            list.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            list.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));
            return list;
        }
        #endregion UnModifiedArea
        #endregion Instance Method Area
    }
}
