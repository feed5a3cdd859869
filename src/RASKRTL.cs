/*
 * Business-object controls for a budget grid and its detail rows. RaskrtlControl reads, validates,
 * inserts, updates and deletes rows keyed by Unitkey, Kdtahap and Mtgkey. Its writes also update
 * the monthly rows held by RaskblnrtlControl and, in one path, KasrtlControl. It chooses grid
 * modes, columns and filters from site settings read through WebsetControl.GetValset and from the
 * session value KDTAHAP. RaskrtlukControl reuses it with its own filters, and RkmdetrControl and
 * RkmdetkegControl handle detail rows whose keys are copied from a parent object. Some calls
 * depend on earlier state: SetPageKey fills Kdtahap and Idxkode, View fills Listdaft for
 * GetProperties, and Update reads the pre-edit object from session under SESSION_CURRENT_OBJECT.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Collections;
using System.Web.UI.WebControls;

using Talteno.Valid49.Util;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Storage works through base-class View, Insert, Update and Delete, selected by statement
    /// label; this class wraps them with checks and follow-up writes to related monthly and cash
    /// rows.
    /// </summary>
    [Serializable()]
    public class RaskrtlControl : BaseDataControlUI
    {
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Kdkegunit;
        private string _Kdtahap;
        private string _Noperda;
        private string _Noppas;
        private string _Uraian;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtglevel;
        private string _Nmper;
        /// <summary>
        /// Filled only by View("All") when Kdtahap is "3" or "4", from the Nilai of the matching
        /// row at Kdtahap "2"; otherwise it keeps whatever was loaded.
        /// </summary>
        private Decimal _Nilailalu;
        private Decimal _Nilai;
        /// <summary>
        /// Set from the request value "kode" in SetPageKey; GetFilters chooses its unit lookup by
        /// whether this equals 4.
        /// </summary>
        private int _Idxkode;
        /// <summary>
        /// Written as a side effect of GetProperties: "H" when the "treerek" setting is "Y",
        /// otherwise "D".
        /// </summary>
        private string _Opsi;

        private string _Kdunitskpd;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;

        /// <summary>
        /// FilterClick sets this to 3 when the clicked filter button's argument mentions Kdunit.
        /// </summary>
        private int _Reff;

        /// <summary>
        /// Compared with Nilai in ValidateValue; a mismatch gives the first validation error.
        /// </summary>
        private Decimal _Totdet;
        /// <summary>
        /// Compared with Nilai in ValidateValue as the last check, after the Totdet and
        /// multiple-of-1000 checks.
        /// </summary>
        private Decimal _Totbln;

        public string Kdunit
        {
            get
            {
                return this._Kdunit;
            }
            set
            {
                this._Kdunit = value;
            }
        }
        public string Nmunit
        {
            get
            {
                return this._Nmunit;
            }
            set
            {
                this._Nmunit = value;
            }
        }
        public string Unitkey
        {
            get
            {
                return this._Unitkey;
            }
            set
            {
                this._Unitkey = value;
            }
        }
        public string Kdkegunit
        {
            get
            {
                return this._Kdkegunit;
            }
            set
            {
                this._Kdkegunit = value;
            }
        }
        public string Kdtahap
        {
            get
            {
                return this._Kdtahap;
            }
            set
            {
                this._Kdtahap = value;
            }
        }
        public string Noperda
        {
            get
            {
                return this._Noperda;
            }
            set
            {
                this._Noperda = value;
            }
        }
        public string Noppas
        {
            get
            {
                return this._Noppas;
            }
            set
            {
                this._Noppas = value;
            }
        }
        public string Uraian
        {
            get
            {
                return this._Uraian;
            }
            set
            {
                this._Uraian = value;
            }
        }
        public string Kdper
        {
            get
            {
                return this._Kdper;
            }
            set
            {
                this._Kdper = value;
            }
        }
        public string Mtgkey
        {
            get
            {
                return this._Mtgkey;
            }
            set
            {
                this._Mtgkey = value;
            }
        }
        public string Mtglevel
        {
            get
            {
                return this._Mtglevel;
            }
            set
            {
                this._Mtglevel = value;
            }
        }
        public string Nmper
        {
            get
            {
                return this._Nmper;
            }
            set
            {
                this._Nmper = value;
            }
        }
        public Decimal Nilailalu
        {
            get
            {
                return this._Nilailalu;
            }
            set
            {
                this._Nilailalu = value;
            }
        }
        public Decimal Nilai
        {
            get
            {
                return this._Nilai;
            }
            set
            {
                this._Nilai = value;
            }
        }

        public int Idxkode
        {
            get
            {
                return _Idxkode;
            }
            set
            {
                _Idxkode = value;
            }
        }

        public string Opsi
        {
            get
            {
                return _Opsi;
            }
            set
            {
                _Opsi = value;
            }
        }

        /// <summary>
        /// This initializer runs whenever a control is constructed and reads
        /// HttpContext.Current.Request, so construction needs an active HTTP request.
        /// </summary>
        private string _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] +
            "&kode=3&name=rka21&bend=&suffix=";
        /// <summary>
        /// The getter builds the report link from the current request "id" and Kdtahap: "1" or "2"
        /// select report rka21, any other value selects rka21p. Kdtahap must be non-null because it
        /// is trimmed.
        /// </summary>
        public string UrlRpt
        {
            get
            {
                if (Kdtahap.Trim()=="1" || Kdtahap.Trim()=="2")
                    return "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] +
                    "&kode=3&name=rka21&bend=&suffix=";
                else
                    return "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] +
                    "&kode=3&name=rka21p&bend=&suffix=";
            }
            set { _UrlRpt = value; }
        }

        public string Kdunitskpd
        {
            get
            {
                return _Kdunitskpd;
            }
            set
            {
                _Kdunitskpd = value;
            }
        }

        public string Nmunitskpd
        {
            get
            {
                return _Nmunitskpd;
            }
            set
            {
                _Nmunitskpd = value;
            }
        }

        public string Unitkeyskpd
        {
            get
            {
                return _Unitkeyskpd;
            }
            set
            {
                _Unitkeyskpd = value;
            }
        }

        public int Reff
        {
            get
            {
                return _Reff;
            }
            set
            {
                _Reff = value;
            }
        }

        public Decimal Totdet
        {
            get
            {
                return _Totdet;
            }
            set
            {
                _Totdet = value;
            }
        }

        public Decimal Totbln
        {
            get
            {
                return _Totbln;
            }
            set
            {
                _Totbln = value;
            }
        }

        #region Member Function
        /// <summary>
        /// Returns the rows from base.View(label); for label "All" at Kdtahap "3" or "4" it also
        /// fills each row's Nilailalu from the matching Kdtahap "2" row.
        /// </summary>
        public IList View(string label)
        {
            try
            {
                // When "ukrtl" is "Y", the work-unit list for this Kdunit is stored in Listdaft,
                // which GetProperties uses to choose the grid mode. Any exception here is
                // swallowed, so Listdaft keeps its earlier value.
                if (WebsetControl.GetValset(this.GetAdapter(), "ukrtl").Equals("Y"))
                {
                    DaftunitControl dmc = new DaftunitControl();
                    dmc.Kdunit = Kdunit;
                    Listdaft = dmc.View("Unitkerja");
                }
            }catch(Exception ){}
         
            IList rows = null;
            // Both branches read rows with base.View(label); when Utility49.SESSION_EXP is set, a
            // Unitkerja view for the same Kdunit runs first.
            if (Utility49.SESSION_EXP)
            {
                DaftunitControl daftunit = new DaftunitControl();
                daftunit.Kdunit = Kdunit;
                daftunit.View("Unitkerja");
                
                rows = base.View(label);
            }
            else
            {
               
                rows = base.View(label);
            }
            if (label.Equals("All"))
            {
                // Kdtahap must be non-null here whenever the label is "All", because Equals is
                // called on it.
                if (Kdtahap.Equals("3") || Kdtahap.Equals("4"))
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        RaskrtlControl acAPBD = (RaskrtlControl)rows[i];

                        // One extra primary-key load per row. For example, a Kdtahap "3" row with
                        // Nilai 500 whose Kdtahap "2" counterpart holds 400 ends up with Nilailalu
                        // 400.
                        RaskrtlControl DacParent = new RaskrtlControl();
                        DacParent.Unitkey = acAPBD.Unitkey;
                        DacParent.Kdtahap = "2";
                        DacParent.Mtgkey = acAPBD.Mtgkey;
                        DacParent.Load("PK");
                        acAPBD.Nilailalu = DacParent.Nilai;
                    }
                }
            }
            return rows;
        }
        /// <summary>
        /// Copies the current key fields into the report object kept in session under
        /// SESSION_OBJECT_FOR_REPORT, and resets its Hal property to 1. That session entry must
        /// exist and expose each named property, or the calls fail with an exception.
        /// </summary>
        public void SetParamReport()
        {
            IDataControl bo = (IDataControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
            bo.GetProperty("Unitkey").SetValue(bo, Unitkey, null);
            bo.GetProperty("Kdunit").SetValue(bo, Kdunit, null);
            bo.GetProperty("Nmunit").SetValue(bo, Nmunit, null);
            bo.GetProperty("Idxkode").SetValue(bo, Idxkode, null);
            bo.GetProperty("Kdtahap").SetValue(bo, Kdtahap, null);

            bo.GetProperty("Hal").SetValue(bo, 1, null);
        }

        /// <summary>
        /// Must run before GetFilters and UrlRpt, which read Idxkode and Kdtahap. A missing or
        /// non-numeric "kode" makes int.Parse throw.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Idxkode = int.Parse(page.Request["kode"]);
        }

        /// <summary>
        /// Returns, without throwing, the first failing check as an Exception, or null when all
        /// pass. The checks run in order: Totdet, then no amount below 1000, then Totbln. Each
        /// check sits in its own try, so an error while evaluating a check skips only that check.
        /// </summary>
        public System.Exception ValidateValue(HttpContext page)
        {
            System.Exception exc = null;
           
            try
            {
                if (Nilai != Totdet)
                    return new System.Exception("Nilai RKA tidak sama dengan nilai penjabarannya!");
            }
            catch (Exception ) { }
            try { 
            // When "validreceh" is "Y", Nilai must be a whole multiple of 1000. For example,
            // 1,250,500 leaves 500 and is rejected, while 1,250,000 passes. Decimal % keeps the
            // dividend's sign, so a negative remainder is not greater than zero and passes.
            if (WebsetControl.GetValset(this.GetAdapter(), "validreceh").Equals("Y"))
                if ((Nilai % (decimal)1000) > (decimal)0)
                    return new System.Exception("Nilai tidak boleh mengandung receh (angka kurang dari 1000)");
            }
            catch (Exception ) { }
            try
            {
                if (Nilai != Totbln)
                    return new System.Exception("Nilai RKA tidak sama dengan nilai anggaran kasnya!");
            }
            catch (Exception ) { }

            return exc;
        }
        /// <summary>
        /// Parameter.Key must look like "&lt;Mtgkey&gt;-D". Splitting on "-" drops empty pieces,
        /// and the second piece, trimmed, must be "D", so "123-D" inserts with Mtgkey "123". A key
        /// with no second piece throws an index error before the message below.
        /// </summary>
        public void Insert(string label)
        {
            string key = base.Parameter.Key;
            string[] vals = key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (vals[1].Trim().Equals("D"))
            {
                this.Mtgkey = vals[0];

                // The main row is written first; then the "Bulan" statement creates its monthly
                // rows.
                base.Insert(label);

                base.Insert("Bulan");
            }
            else
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }

        /// <summary>
        /// Saves Nilai and then brings the monthly cash plan in line, following the "malokas"
        /// setting and Kdtahap. A checked path that fails throws; where a write already happened,
        /// it first writes old.Nilai back. The last branch throws even though the main update
        /// succeeded.
        /// </summary>
        public int Update(string label)
        {
            int rows = 0;

            #region validasi apakah sudah ada SPD
            // At Kdtahap "3", users other than super users cannot lower Nilai below the amount a
            // stored procedure reports as already issued. "rkalra" "2" and "3" choose the
            // procedure, and any other value skips the check.
            if (Kdtahap == "3" && !AllowSuperUser)
            {

                    #region setting_user_
                    if (WebsetControl.GetValset(this.GetAdapter(), "rkalra").Equals("2"))
                   
                {

                    IList spds = ExecSP("ValidateRaskRtlFromSPD");
                    if (spds.Count > 0)
                    {
                        // The first result row is cast directly to decimal, so the procedure must
                        // return a scalar amount in that position.
                        Decimal spdLama = (decimal)spds[0];
                        if (Nilai < spdLama)
                            throw new System.Exception("Nilai RKA kurang dari SPD yang sudah diterbitkan (" + spdLama.ToString("#,##0.00") + ")");
                    }
                }
                else
                    if (WebsetControl.GetValset(this.GetAdapter(), "rkalra").Equals("3"))
                    {

                        IList sp2ds = ExecSP("ValidateRaskRtlBySP2D");
                        if (sp2ds.Count > 0)
                        {
                            Decimal sp2dLama = (decimal)sp2ds[0];
                            if (Nilai < sp2dLama)
                                throw new System.Exception("Nilai RKA kurang dari SP2D yang sudah diterbitkan (" + sp2dLama.ToString("#,##0.00") + ")");
                        }
                    }

                    #endregion

            
            }
            #endregion

            // The monthly-row control shares this row's Unitkey, Kdtahap and Mtgkey; every branch
            // below that adjusts the cash plan writes through it.
            RaskblnrtlControl bln = new RaskblnrtlControl();
            bln.Parameter = new BaseParameter();
            bln.Unitkey = this.Unitkey;
            bln.Kdtahap = this.Kdtahap;
            bln.Mtgkey = this.Mtgkey;

            // Kdtahap "3" or "4" always takes this branch, whatever "malokas" holds; the "T"
            // branch below is reached only for other stages.
            if (WebsetControl.GetValset(this.GetAdapter(), "malokas") == "B"||Kdtahap=="3"||Kdtahap=="4")
            {
                // The pre-edit copy must already be in session under SESSION_CURRENT_OBJECT; its
                // Nilai is the old value used for the difference and for the write-back.
                RaskrtlControl old = (RaskrtlControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];

                // When the old or new amount is zero, nothing can be adjusted proportionally, so
                // the whole Nilai is respread as twelve equal 1/12 shares.
                if ((old.Nilai == 0) || (Nilai == 0))
                {

                    rows = base.Update(label);

                    bln.UpdateBulan(Nilai, new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12),
                        new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12), 
                        new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12));
                }
                else
                {
                    // Only the difference goes to month 12. For example, old 1,200,000 and new
                    // 1,000,000 give -200,000. A month-12 amount of 300,000 becomes 100,000 and
                    // the update proceeds; 100,000 would become -100,000 and fail before anything
                    // is written.
                    Decimal bed = Nilai - old.Nilai;
                    bln.Kd_bulan = 12;
                    bln.Load("PK");
                    bln.Nilai += bed;

                    if (bln.Nilai >= 0)
                    {
                        rows = base.Update(label);

                        bool valid = true;
                        System.Exception excTot = ValidateTotal(this.GetAdapter(), 1);
                        // Only an exception whose message contains "melebihi pagu" counts as
                        // invalid; any other message from ValidateTotal is ignored.
                        if (excTot != null) valid= !excTot.Message.Contains("melebihi pagu");
                        if ((excTot != null)&&!valid)
                        {
                            // The main row has already been saved, so the old amount is written
                            // back before the ceiling error is thrown; the monthly rows are not
                            // touched on this path.
                            Nilai = old.Nilai;
                            rows = base.Update(label);
                            throw excTot;
                        }

                        bln.Update("");

                        // Sums all monthly rows after the month-12 change and stores the result in
                        // the KasrtlControl row for month 12. Its Kdtahap comes from
                        // TahapControl.GetTahapan, not from this row.
                        Decimal nilaibln = 0;
                        nilaibln = UtilityBO.GetTotal("Kas", bln, "Nilai");

                        /* update kasrtl */
                        KasrtlControl kas = new KasrtlControl();
                        kas.Unitkey = this.Unitkey;
                        kas.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
                        kas.Kd_bulan = 12;
                        kas.Nilai = nilaibln;
                        kas.Update("");
                    }
                    else
                        throw new Exception("Pertambahan/pengurangan akan dimasukkan pada anggaran kas periode terakhir. Sesuaikan terlebih dahulu anggaran kas periode terakhir agar memenuhi pengurangan!");

                }
            }
            else if(WebsetControl.GetValset(this.GetAdapter(), "malokas") == "T"){
                rows = base.Update(label);

                bool valid = true;
                System.Exception excTot = ValidateTotal(this.GetAdapter(), 1);
                if (excTot != null) valid= !excTot.Message.Contains("melebihi pagu");
                if ((excTot != null)&&!valid)
                {
                    RaskrtlControl old = (RaskrtlControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = old.Nilai;
                    rows = base.Update(label);
                    throw excTot;
                }

                // Unless exactly twelve monthly rows exist, all of them are deleted and
                // regenerated through the "Bulan" statement before Nilai is respread.
                IList bulans = bln.View("All");
                if (bulans.Count != 12)
                {
                    bln.Delete("All");
                    base.Insert("Bulan");
                }
                
                bln.UpdateBulan(Nilai, null);
            }
            else
            {
                // Saves the main row, then throws an exception whose message says the save
                // succeeded and the cash plan must be edited by hand; callers see this as an
                // error.
                rows = base.Update(label);
                throw new Exception("Update RKA berhasil, tetapi rencana anggaran kas harus diedit secara manual karena setingan Update Tidak Otomatis!");
            }
            return rows;
        }

        /// <summary>
        /// Deletion is refused when any detail row with Reff 4 exists for this key or when the
        /// account already has realised spending. Otherwise the monthly rows are deleted first,
        /// then the main row through base.Delete.
        /// </summary>
        public int Delete(string label)
        {
            bool allowDelete = true;

            try
            {
                RaskdetrtlControl raskdetrtl = new RaskdetrtlControl();
                raskdetrtl.Unitkey = this.Unitkey;
                raskdetrtl.Kdtahap = this.Kdtahap;
                raskdetrtl.Mtgkey = this.Mtgkey;
                raskdetrtl.Reff = 4;
                // A non-empty detail list makes allowDelete false, which leads to the exception
                // thrown after the try block.
                IList rows = raskdetrtl.View("All");
                if (rows.Count == 0)
                {
                    #region validasi rekening sudah direalisasi
                    RaskrControl raskr = new RaskrControl();
                    raskr.Unitkey = Unitkey.Trim();
                    raskr.Kdper = Kdper == null ? null : Kdper.Trim();
                    raskr.Kdkegunit = Kdkegunit == null ? null : Kdkegunit.Trim();
                    raskr.Kdtahap = Kdtahap.Trim();

                    // The first result row must be an object[] holding the planned total and then
                    // the realised total. Only a realised total above zero blocks the delete, and
                    // its own exception propagates unchanged through the rethrow.
                    IList spmS = ExecSP("VALIDATIONRKAREALIASASI_REK");
                    if (spmS.Count > 0)
                    {
                        object[] spm = (object[])spmS[0];
                        Decimal nTotalRencana = (decimal)spm[0];
                        Decimal nTotalRealisasi = (decimal)spm[1];
                        if (nTotalRealisasi > 0)
                        {
                            allowDelete = false;
                            throw new Exception("Rekening ini sudah direalisasikan!");
                        }
                    }
                    /* DELETE BLNRTL -BEGIN */
                    RaskblnrtlControl tResult1 = new RaskblnrtlControl();
                    tResult1.Unitkey = this.Unitkey;
                    tResult1.Kdtahap = this.Kdtahap;
                    tResult1.Mtgkey = this.Mtgkey;

                    tResult1.Delete("All");
                    /* DELETE BLNRTL -END */
                }
                else
                {
                    allowDelete = false;
                }
            }
            catch (System.Exception) { throw; }
            if (allowDelete)
                return base.Delete(label);
            else
                throw new Exception("RKA Penjabaran tidak kosong. Hapus dibatalkan!");
            #endregion
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// Memasukkan judul halaman, judul daftar fasilitas daftar yang ada di dalam suatu fitur
        /// terutama di dalam Ekspresi Select Record Single atau Multiple.
        /// Daftar Kolom, Daftar Filter, Daftar Kolom Primary Key, Daftar Kolom hanya bisa dibaca,
        /// dan konstanta label untuk operasi-operasi SQL
        /// </summary>
        /// <returns>Object properties (yang turunan dari interface IProperties, definisi ada di CoreNET.Common.UI)</returns>
        /// 
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitlePage = "RKA - Belanja Tidak Langsung";
            properties.TitleList = "Belanja Tidak Langsung";
            properties.TitleFilter = "Unit Organisasi";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new string[] { "Kdtahap", "Mtgkey", "Unitkey" };
            properties.ReadOnlyFields = new string[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Nilailalu" };
            properties.WidthForm = "80%";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            

            properties.ModePageReport = true;
            {
                // With "kncrka" "T", an IsAPBDSK stage or an IsSah unit gives mode 22. Otherwise
                // Listdaft decides: a non-empty list gives 22, and an empty or null list gives 21.
                if (WebsetControl.GetValset(this.GetAdapter(), "kncrka").Equals("T"))
                {
                    if (TahapsahControl.IsAPBDSK(this.GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))
                    {
                        properties.ModeGrid = ConstantApp.PageModeGrid.ProperyWithTemplateAndPaging; // tampilkan properti, tanpa update
                        properties.ModePage = 22;
                    }
                    else
                        if (this.Listdaft != null)
                        {
                            if (this.Listdaft.Count == 0)
                            {
                                properties.ModeGrid = ConstantApp.PageModeGrid.ListDataWithDetailEntryPaging;
                                properties.ModePage = 21;
                            }
                            else
                            {
                                properties.ModeGrid = ConstantApp.PageModeGrid.ProperyWithTemplateAndPaging;
                                properties.ModePage = 22;
                            }
                        }
                        else
                        {
                            properties.ModeGrid = ConstantApp.PageModeGrid.ListDataWithDetailEntryPaging;
                            properties.ModePage = 21;
                        }
                }
                else
                {
                    // Without "kncrka" "T", the session stage is checked first and
                    // Session["KDTAHAP"] must be non-null; after that the same IsAPBDSK/IsSah and
                    // Listdaft rules apply.
                    if (this.GetAdapter().Session["KDTAHAP"].Equals("2") || this.GetAdapter().Session["KDTAHAP"].Equals("4")) // murni, perubahan - readonly by session
                    {
                        properties.ModeGrid = ConstantApp.PageModeGrid.ProperyWithTemplateAndPaging; // tampilkan properti, tanpa update
                        properties.ModePage = 22;
                    }
                    else
                        if (TahapsahControl.IsAPBDSK(this.GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))
                        {
                            properties.ModeGrid = ConstantApp.PageModeGrid.ProperyWithTemplateAndPaging; // tampilkan properti, tanpa update
                            properties.ModePage = 22;
                        }
                        else
                            if (this.Listdaft != null)
                            {
                                if (this.Listdaft.Count == 0)
                                {
                                    properties.ModeGrid = ConstantApp.PageModeGrid.ListDataWithDetailEntryPaging;
                                    properties.ModePage = 21;
                                }
                                else
                                {
                                    properties.ModeGrid = ConstantApp.PageModeGrid.ProperyWithTemplateAndPaging;
                                    properties.ModePage = 22;
                                }
                            }
                            else
                            {
                                properties.ModeGrid = ConstantApp.PageModeGrid.ListDataWithDetailEntryPaging;
                                properties.ModePage = 21;
                            }
                }
            }

            string tahap = TahapControl.GetTahapan(this.GetAdapter()).Trim();
            // ValidatedCol is 4 for tahap "3" or "4" and 3 otherwise; GetColumns adds the
            // Nilailalu column before Nilai when the session KDTAHAP holds those values.
            properties.ValidatedCol = (tahap == "3" || tahap == "4") ? 4 : 3;

            properties.Footers = new int[] { 0, 2, 1, 1 };
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                properties.EntryStyle = EntryStyleType.UsingEntryAndSubmitButtonSingle;
            }
            else
            {
                this.Opsi = "D";
                properties.EntryStyle = EntryStyleType.UsingEntryAndSubmitButtonDetail;
            }

            return properties;
        }
        #endregion

        #region Class Fields
        /// <summary>
        /// Memasukkan field yang akan ditampilkan pada list data
        /// </summary>
        /// <returns>Object collection column (tipe DataControlFieldCollection, dari namespace System.Web.UI.WebControls)</returns>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetLinkBoundField("Kdper=Kode"));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            if (GetAdapter().Session["KDTAHAP"].Equals("3") || GetAdapter().Session["KDTAHAP"].Equals("4"))
                columns.Add(Fields.GetTextBoundField("Nilailalu=Jumlah Sebelumnya", typeof(decimal), 15));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return columns;
        }
        #endregion

        /// <summary>
        /// Idxkode 4 uses the three-argument unit lookup; any other value passes the extra flags
        /// false and true. Both are added under key 1.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow rows = new HashTableofParameterRow();
            if (Idxkode == 4)
                rows.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);
            else
                rows.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true), 1);
            return rows;
        }


        /// <summary>
        /// The sender must be an ImageButton, because the cast throws otherwise; Reff is left
        /// unchanged when the argument lacks "Kdunit".
        /// </summary>
        public void FilterClick(Object sender)
        {

            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
                Reff = 3;
        }

        /// <summary>
        /// n of -1 skips the check and returns null. Otherwise, only when "paguskpd" is "Y", a
        /// stored procedure run for this Unitkey and Kdtahap must return at least one row holding
        /// the ceiling, the total and their difference. A negative difference returns an exception
        /// with both amounts, for example ceiling 10,000,000 and total 10,500,000 giving -500,000.
        /// </summary>
        public System.Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == -1) return null;

            System.Exception exc = null;
            if ((exc == null))
                if (WebsetControl.GetValset(this.GetAdapter(), "paguskpd").Equals("Y"))
                {
                    // The query control carries only Unitkey and Kdtahap, so the total covers the
                    // unit's whole stage rather than this Mtgkey.
                    RaskrtlControl raskrtl = new RaskrtlControl();
                    raskrtl.Unitkey = Unitkey;
                    raskrtl.Kdtahap = Kdtahap;
                    IList rows1 = raskrtl.ExecSP("ValidatePaguSkpdRask");
                    object[] objs1 = (object[])rows1[0];
                    Decimal nPaguSKPD = (decimal)objs1[0];
                    Decimal nTotal = (decimal)objs1[1];
                    Decimal nBeda = (decimal)objs1[2];
                    if (nBeda < 0)
                        exc =
                        new System.Exception("Nilai total RKA (" +
                        nTotal.ToString("#,##0.00") + ") melebihi pagu SKPD (" +
                        nPaguSKPD.ToString("#,##0.00") + ") !"
                    );
                }

            return exc;
        }

    }

    /// <summary>
    /// Reuses all of RaskrtlControl's logic with XMLName set to "Raskrtl".
    /// </summary>
    [Serializable()]
    public class RaskrtlukControl : RaskrtlControl
    {
        public RaskrtlukControl()
            : base()
        {
            this.XMLName = "Raskrtl";
        }

        /// <summary>
        /// Adds two lookups with refresh enabled and no explicit key. The base GetFilters is not
        /// virtual, so which version runs depends on the static type of the reference.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow rows = new HashTableofParameterRow();
            rows.Add(ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false).SetAllowRefresh(true));
            rows.Add(ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false).SetAllowRefresh(true));

            return rows;
        }

        /// <summary>
        /// Returns the base properties unchanged; it hides the base method, so a call through a
        /// RaskrtlControl reference reaches the base directly.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            return properties;
        }
    }

    /// <summary>
    /// Detail rows bound to a parent record; their keys are copied in by SetFilterKey and their
    /// entries come from Parameter.Key.
    /// </summary>
    [Serializable()]
    public class RkmdetrControl : RkmdetControl
    {


        /// <summary>
        /// Returns the constant "0", so GetProperties in this class sets Footers to four entries.
        /// </summary>
        public string GetMode()
        {
            return "0";
        }

        #region member function
        public IList View(string label)
        {
            return base.View(label, this);
        }

        /// <summary>
        /// Splits Parameter.Key into at most two pieces: "M7-D" gives Mtgkey "M7" and Type "D",
        /// while "M7-D-X" gives Type "D-X", which is rejected. A key with no "-" ends in the
        /// generic error rethrown from the catch. Type is compared without trimming.
        /// </summary>
        public void Insert(string label)
        {
            string key = base.Parameter.Key;
            string[] vals = key.Split(new char[] { '-' }, 2);
            try
            {
                Mtgkey = vals[0];
                Type = vals[1];
            }
            catch (System.Exception) { throw new Exception("Error di Rkmdetr.Insert(label) line 282 !"); }
            if (Type.Equals("D"))
            {
                base.Insert(label);
            }
            else
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }

        /// <summary>
        /// After the base copy, fields are read by reflection from the parent bo. The request "id"
        /// must parse as a long and chooses the source of Nosts: 50501 uses Nobuktikas, 40204 or
        /// 50401 use Nobukti and also copy Jenis, and any other id uses Nosts. A missing property
        /// throws, and the DateTime casts need non-null values.
        /// </summary>
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            if (long.Parse(GetAdapter().Request["id"]) == 50501)
                Nosts = (string)bo.GetType().GetProperty("Nobuktikas").GetValue(bo, null);
            else
                if (long.Parse(GetAdapter().Request["id"]) == 40204 || long.Parse(GetAdapter().Request["id"]) == 50401)
                {
                    Nosts = (string)bo.GetType().GetProperty("Nobukti").GetValue(bo, null);
                    Jenis = (string)bo.GetType().GetProperty("Jenis").GetValue(bo, null);
                }
                else
                    Nosts = (string)bo.GetType().GetProperty("Nosts").GetValue(bo, null);

            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            // Kdtahap comes from TahapControl.GetTahapan rather than from the parent object.
            Kdtahap = TahapControl.GetTahapan(this.GetAdapter());

            Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Tglsts = (DateTime)bo.GetType().GetProperty("Tglsts").GetValue(bo, null);
        }
        #endregion

        #region Static Class Properties

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitlePage = "STS - Belanja Langsung";
            properties.TitleList = "Rincian STS Belanja Langsung";
            properties.PrimaryKeys = new string[] { "Unitkey", "Nosts", "Kdkegunit", "Mtgkey","Nojetra" };
            properties.ReadOnlyFields = new string[] { "Unitkey", "Nosts", "Kdper", "Nmper", "Kddana", "Nojetra", "Kdkegunit", "Tglsts" };
            if (GetMode() == "1")
                properties.TreeKeys = new string[] { "Kdkegunit", "Kdper", "Nmper", "Type" };
            if (GetMode() == "0") properties.Footers = new int[] { 0, 2, 1, 1 };
            return properties;
        }

        /// <summary>
        /// Pushes Unitkey and Kdtahap into bo; any failure is swallowed, so a bo without these
        /// properties is left unchanged.
        /// </summary>
        public void SetParamKey(IDataControl bo)
        {
            try
            {
                bo.GetType().GetProperty("Unitkey").SetValue(bo, Unitkey, null);
                bo.GetType().GetProperty("Kdtahap").SetValue(bo, Kdtahap, null);
            }
            catch (System.Exception) { }
        }
        #endregion
    }

    /// <summary>
    /// Kegiatan-level variant of the detail control that works under XMLName "Rkmdetr".
    /// </summary>
    [Serializable()]
    public class RkmdetkegControl : RkmdetrControl
    {
        public RkmdetkegControl() : base()
        {
            this.XMLName = "Rkmdetr";
        }

        /// <summary>
        /// The label argument is ignored; every call deletes with the "All" statement.
        /// </summary>
        new public int Delete(string label)
        {
            int rows = base.Delete("All");
            return rows;
        }
        
        /// <summary>
        /// Loads rows through the "Filter" statement and keeps only Type "D". Each kept row gets
        /// this object's Tglvalid and a Nilai from UtilityBO.GetTotal, label "All", on a control
        /// that has only Unitkey, Nosts and Kdkegunit set, with no Mtgkey. Every loaded object must
        /// be an RkmdetrControl, because the foreach cast throws otherwise.
        /// </summary>
        new public IList View(string label)
        {
            IList objs = base.View(this.XMLName, "Filter", this);
            System.Collections.ArrayList rows = new System.Collections.ArrayList();
            foreach (RkmdetrControl dc in objs)
            {
                if ((string)dc.GetType().GetProperty("Type").GetValue(dc, null) == "D")
                {
                    dc.Tglvalid = Tglvalid;
                    RkmdetrControl dc1 = new RkmdetrControl();
                    dc1.Unitkey = dc.Unitkey;
                    dc1.Nosts = dc.Nosts;
                    dc1.Kdkegunit = dc.Kdkegunit;
                    decimal total = UtilityBO.GetTotal("All", dc1, "Nilai");
                    dc.Nilai = total;

                    rows.Add(dc);
                }
            }

            return rows;
        }



        /// <summary>
        /// Returns null on every call, so no total check blocks this control.
        /// </summary>
        public System.Exception ValidateTotal(HttpContext page)
        {
            System.Exception exc = null;
            return exc;
        }
        /// <summary>
        /// Returns null on every call, so no value check blocks this control.
        /// </summary>
        public System.Exception ValidateValue(HttpContext page)
        {
            System.Exception exc = null;
            
            return exc;
        }

        /// <summary>
        /// Parameter.Key must split into at least three non-empty pieces, Kdkegunit, Mtgkey and
        /// Type, so "K1-M7-D" passes. Empty pieces are dropped, so "K1--M7-D" also yields three
        /// pieces. Fewer pieces throw an index error.
        /// </summary>
        new public void Insert(string label)
        {
            string key = base.Parameter.Key;
            string[] vals = key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Kdkegunit = vals[0];
            Mtgkey = vals[1];
            Type = vals[2];
            if (Type == "D")
            {
                Exception exc = null;
                if (exc == null)
                {
                    base.Insert(label);
                }
                else throw exc;
            }
            else
                throw new Exception("Data yang anda pilih bukan rincian obyek!");
            
        }

        /// <summary>
        /// The base call receives HttpContext.Current, not page. Any failure is swallowed partway,
        /// so the assignments made before the failing line stay and the later ones keep their old
        /// values. Position comes from session SESSION_LINK3 parsed as an int.
        /// </summary>
        new public void SetPageKey(HttpContext page)
        {

            try
            {
                base.SetPageKey(HttpContext.Current);
                this.Idxkode = int.Parse(page.Request["kode"]);
                this.Kdtahap = (string)page.Session["KDTAHAP"];
                int bk = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
                this.Position = bk;
            }
            catch (Exception ) { }

        }

        #region class properties

        /// <summary>
        /// The request "id" must parse as a long. StsControl.ModePBB combined with "tglstskbl" "Y"
        /// forces mode 21 with paging. Otherwise a Tglvalid that CommonMethods.IsSah accepts, or an
        /// id starting with any of the listed prefixes, gives mode 22 with
        /// ProperyWithTemplateAndPaging, and anything else gives mode 21 with
        /// ListDataWithDetailEntry, which has no paging.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            long id = long.Parse(GetAdapter().Request["id"]);
            if (id == 40309020105 || id == 41309020105)
                properties.TitleList = "Rincian Kegiatan";
            else
                properties.TitleList = "Rincian Kegiatan STS Belanja Langsung";
            if (StsControl.ModePBB(this) && WebsetControl.GetValset(this.GetAdapter(), "tglstskbl").Equals("Y"))
            {
                properties.ModePage = 21;
                properties.ModeGrid = ConstantApp.PageModeGrid.ListDataWithDetailEntryPaging;
            }
            else
            {
                properties.ModePage = CommonMethods.IsSah(this.Tglvalid)
                    || GetAdapter().Request["id"].StartsWith("41309020203")
                    || GetAdapter().Request["id"].StartsWith("40309020203")
                    || GetAdapter().Request["id"].StartsWith("41309020205")
                    || GetAdapter().Request["id"].StartsWith("40309020205") ? 22 : 21;
                properties.ModeGrid = CommonMethods.IsSah(this.Tglvalid)
                    || GetAdapter().Request["id"].StartsWith("41309020203")
                    || GetAdapter().Request["id"].StartsWith("40309020203")
                    || GetAdapter().Request["id"].StartsWith("41309020205")
                    || GetAdapter().Request["id"].StartsWith("40309020205")? ConstantApp.PageModeGrid.ProperyWithTemplateAndPaging :
                    ConstantApp.PageModeGrid.ListDataWithDetailEntry;
            }
            properties.EntryStyle = EntryStyleType.UsingEntryAndSubmitButtonSingle;
            // Unlike the parent's key list, Mtgkey is left out, and there are three footers to
            // match the three columns from GetColumns.
            properties.PrimaryKeys = new string[] { "Unitkey", "Nosts", "Kdkegunit", "Nojetra" };
            properties.Footers = new int[] { 0/*no*/, 2, 1 };
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return columns;
        }
        #endregion
    }
}
