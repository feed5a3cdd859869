/*
 * Stores and checks the detail lines of a spending-proof document (TBP) in a generic data-entry
 * grid. Each line carries a code, a name and an amount under a header keyed by unit, document
 * number and activity. The header fills the line's keys through SetFilterKey, and the page
 * supplies stage, code and position through SetPageKey. GetProperties and GetColumns shape the
 * list. On Update the row is written first; then, when validation is switched on and the user is
 * not a superuser, stored procedures return a ceiling, the amount spent and the remainder, and a
 * negative remainder restores the earlier amount, rewrites it and throws. A correction subclass
 * reuses this with its own type key, titles and only the total check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
    /// <summary>
    /// Most members are plain properties that are filled from the header, the page or the session.
    /// Status picks the validation procedure, Tglvalid switches the grid between modes, and Mtgkey,
    /// Nobpk, Unitkey and Kdkegunit form the key used for every lookup.
    /// </summary>
    [Serializable()]
    public class BpkdetrControl : BaseDataControlUI, IDataControlUI {

        #region Constructor

        public BpkdetrControl() {

        }

        #endregion Constructor

        #region Implement Abstract Properties

        string _Kdtahap;
        public string Kdtahap {
            set { _Kdtahap = value; }
            get { return _Kdtahap; }
        }

        string _Kdpers;
        public string Kdpers {
            set { _Kdpers = value; }
            get { return _Kdpers; }
        }

        int _Idxkode;
        public int Idxkode {
            set { _Idxkode = value; }
            get { return _Idxkode; }
        }

        DateTime _Tglvalid;
        public DateTime Tglvalid {
            set { _Tglvalid = value; }
            get { return _Tglvalid; }
        }

        string _Uraibpk;
        public string Uraibpk {
            set { _Uraibpk = value; }
            get { return _Uraibpk; }
        }

        string _Nmper;
        public string Nmper {
            set { _Nmper = value; }
            get { return _Nmper; }
        }

        string _Kdper;
        public string Kdper {
            set { _Kdper = value; }
            get { return _Kdper; }
        }

        string _Nmjetra;
        public string Nmjetra {
            set { _Nmjetra = value; }
            get { return _Nmjetra; }
        }

        string _Penerima;
        public string Penerima {
            set { _Penerima = value; }
            get { return _Penerima; }
        }

        /// <summary>
        /// This default means a new object starts with today's date until something overwrites it.
        /// </summary>
        DateTime _Tglbpk = DateTime.Today;
        public DateTime Tglbpk {
            set { _Tglbpk = value; }
            get { return _Tglbpk; }
        }

        string _Kdkegunit;
        public string Kdkegunit {
            set { _Kdkegunit = value; }
            get { return _Kdkegunit; }
        }

        string _Mtgkey;
        public string Mtgkey {
            set { _Mtgkey = value; }
            get { return _Mtgkey; }
        }

        decimal _Nilai;
        public decimal Nilai {
            set { _Nilai = value; }
            get { return _Nilai; }
        }

        string _Nobpk;
        public string Nobpk {
            set { _Nobpk = value; }
            get { return _Nobpk; }
        }

        string _Nojetra;
        public string Nojetra {
            set { _Nojetra = value; }
            get { return _Nojetra; }
        }

        string _Unitkey;
        public string Unitkey {
            set { _Unitkey = value; }
            get { return _Unitkey; }
        }

        string _Kdunit;
        public string Kdunit {
            set { _Kdunit = value; }
            get { return _Kdunit; }
        }

        string _Type;
        public string Type {
            set { _Type = value; }
            get { return _Type; }
        }

        int _Position;
        public int Position {
            set { _Position = value; }
            get { return _Position; }
        }

        string _Kdstatus;
        public string Kdstatus {
            set { _Kdstatus = value; }
            get { return _Kdstatus; }
        }

        string _Keybend;
        public string Keybend {
            set { _Keybend = value; }
            get { return _Keybend; }
        }

        string _Status;
        public string Status {
            set { _Status = value; }
            get { return _Status; }
        }

        string _Nobkpajak;
        public string Nobkpajak {
            set { _Nobkpajak = value; }
            get { return _Nobkpajak; }
        }

        string _Kdkeg;
        public string Kdkeg {
            set { _Kdkeg = value; }
            get { return _Kdkeg; }
        }

        decimal _Totalup;
        public decimal Totalup {
            set { _Totalup = value; }
            get { return _Totalup; }
        }

        decimal _Totalbpk;
        public decimal Totalbpk {
            set { _Totalbpk = value; }
            get { return _Totalbpk; }
        }

        decimal _Debet;
        public decimal Debet {
            set { _Debet = value; }
            get { return _Debet; }
        }

        decimal _Kredit;
        public decimal Kredit {
            set { _Kredit = value; }
            get { return _Kredit; }
        }

        string _Nosp2d;
        public string Nosp2d {
            set { _Nosp2d = value; }
            get { return _Nosp2d; }
        }

        int _Partahun = 0;
        public int Partahun {
            set { _Partahun = value; }
            get { return _Partahun; }
        }

        string _Noba;
        public string Noba {
            set { _Noba = value; }
            get { return _Noba; }
        }

        #endregion Implement Abstract Properties

        /// <summary>
        /// GetMode returns "0" in every case. Because of that, the TreeKeys branches in both
        /// GetProperties methods are never taken.
        /// </summary>
        public string GetMode(){
            return "0";
        }

        /// <summary>
        /// Mtgkey is part of PrimaryKeys, so Parameter.Key is copied into it before the base insert
        /// writes the row.
        /// </summary>
        public override void Insert(string label) {
            Mtgkey = Parameter.Key;
            base.Insert(label);
        }

        /// <summary>
        /// The row is written before it is checked, and x &lt;= 0 returns at once with nothing to
        /// validate. Passing n = 1 makes both checks actually run. If a check fails, Nilai is taken
        /// back from the object held in the session under SESSION_CURRENT_OBJECT, written again,
        /// and the error is thrown. Example: the stored amount is 100 and the user enters 150,
        /// leaving a remainder of -20. The row is saved with 150, then rewritten with 100, and the
        /// message reaches the caller.
        /// </summary>
        public override int Update(string label) {
            int x = base.Update(label);

            if (AllowSuperUser || x <= 0)
                return x;

            Exception v = ValidateValue((HttpContext)GetAdapter(), 1);
            if (v != null) {
                BpkdetrControl u = (BpkdetrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                Nilai = u.Nilai;
                x = base.Update(label);
                throw v;
            }

            v = ValidateTotal((HttpContext)GetAdapter(), 1);
            if (v != null) {
                BpkdetrControl u = (BpkdetrControl) GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                Nilai = u.Nilai;
                x = base.Update(label);
                throw v;
            }

            return x;
        }

        /// <summary>
        /// Passing n = 0 makes the check return null. The request id is still parsed first, so even
        /// this overload needs a numeric "id" in the request.
        /// </summary>
        public Exception ValidateValue(HttpContext page) {
            return ValidateValue(page, 0);
        }

        public Exception ValidateValue(HttpContext page, int n) {
            if (Int64.Parse(GetAdapter().Request["id"]) == 4130901)  //form Id Koreksi BPK
                return null;

            // Checks run only when the "validbpk" setting is exactly "Y".
            bool v = WebsetControl.GetValset(page, "validbpk").Equals("Y"); //from UI
            if (n == 0 || AllowSuperUser || !v)
                return null;

            // Rows with Idxkode 6, or whose Kdper starts with "7", are exempt. Kdper must be
            // non-empty for Substring to succeed.
            if (Idxkode == 6 || Kdper.Substring(0, 1) == "7")
                return null;

            // The entered amount is kept here so the error message can show it.
            decimal totalNilai = Nilai;

            // The procedure runs on a fresh object that carries only the trimmed keys. Every key
            // field used here must therefore be non-null, or Trim throws.
            BpkdetrControl bpk = new BpkdetrControl();
            bpk.Unitkey = Unitkey.Trim();
            bpk.Kdkegunit = Kdkegunit.Trim();
            bpk.Kdtahap = Kdtahap.Trim();
            bpk.Mtgkey = Mtgkey.Trim();
            bpk.Nobpk = Nobpk.Trim();

            IList x;
            int modespd = 0;
            // The "vldspddpa" setting "1" checks against the DPA procedure, and any other value
            // checks against the SPD procedure. modespd remembers which one ran so the message
            // names the right ceiling.
            if (WebsetControl.GetValset(page, "vldspddpa").Equals("1")) {
                x = bpk.ExecSP("VALIDATE_BPKREK_DPA");
                modespd = 1;
            }
            else {
                x = bpk.ExecSP("VALIDATE_BPKREK_SPD");
                modespd = 2;
            }
                
            object[] o;
            decimal n_spd, n_blj, n_sisa;

            // The first result row must hold decimals in the order ceiling, spent, remaining. Any
            // other type makes these casts throw.
            o = (object[])x[0];
            n_spd = (decimal)o[0];
            n_blj = (decimal)o[1];
            n_sisa = (decimal)o[2];

            // Only a negative remainder fails the check. Example: a ceiling of 1,000 with 1,200
            // spent gives -200, which produces the DPA or SPD message with "-1" attached as its
            // InnerException.
            if (n_sisa < 0){
                if (modespd == 1)
                    return new Exception("Nilai DPA = " + n_spd.ToString("###,##0.00") + ". Realisasi DPA = " + n_blj.ToString("###,##0.00") + ". Nilai rekening " + Kdper + " (" + totalNilai.ToString("###,##0.00") + ") melebihi sisa DPA yang belum direalisasikan (" + n_sisa.ToString("###,##0.00") + ")!", new Exception("-1"));
                else
                    return new Exception("Nilai SPD = " + n_spd.ToString("###,##0.00") + ". Realisasi SPD = " + n_blj.ToString("###,##0.00") + ". Nilai rekening " + Kdper + " (" + totalNilai.ToString("###,##0.00") + ") melebihi sisa SPD yang belum direalisasikan (" + n_sisa.ToString("###,##0.00") + ")!", new Exception("-1"));
            }

            return null;
        }

        /// <summary>
        /// Passing n = 0 makes the total check return null without calling any procedure.
        /// </summary>
        public Exception ValidateTotal(HttpContext page) {
            return ValidateTotal(page, 0);
        }

        /// <summary>
        /// This check differs from ValidateValue in three ways: it adds Keybend to the keys, takes
        /// the stage from TahapControl rather than from this object, and picks its procedure by
        /// form id or Status.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n){
            string sValidTotal = ""; //empty = BPKtunai/BPKpanjar, not empty = BPK Bank

            bool v = WebsetControl.GetValset(page, "validbpk").Equals("Y"); //from UI
            if (n == 0 || AllowSuperUser || !v)
                return null;

            Exception ooo = null;
            try {
                BpkdetrControl bpk = new BpkdetrControl();
                bpk.Unitkey = Unitkey.Trim();
                bpk.Kdkegunit = Kdkegunit.Trim();
                bpk.Mtgkey = Mtgkey.Trim();
                bpk.Nobpk = Nobpk.Trim();
                bpk.Keybend = Keybend.Trim();
                bpk.Kdtahap = TahapControl.GetTahapan(page);
                
                IList xx=null;
                string sLabel = "";
                // The correction form has its own procedure and leaves sLabel empty. Otherwise
                // Status "1", "2" or "3" picks cash, bank or advance. Any other Status leaves xx
                // null, so reading xx[0] throws, the outer catch runs, and null is returned.
                if (Int64.Parse(GetAdapter().Request["id"]) == 4130901) {//Rincian Koreksi BPKkoreksi
                    xx = bpk.ExecSP("VALIDATE_BPK_KOREKSI");
                }
                else {
                    switch (this.Status) {
                        case "1":
                            xx = bpk.ExecSP("VALIDATE_BPKTUNAI");
                            sLabel = "Kas Tunai";
                            break;
                        case "2":
                            xx = bpk.ExecSP("VALIDATE_BPKBANK");
                            sLabel = "Kas Bank";
                            break;
                        case "3":
                            xx = bpk.ExecSP("VALIDATE_BPKPANJAR");
                            sLabel = "Nilai Panjar";
                            break;
                        default:
                            break;
                    }
                }

                // The procedure returns the same three leading decimal columns as the per-line
                // check.
                object[] o = (object[])xx[0];
                decimal n_spd = (decimal)o[0];
                decimal n_blj = (decimal)o[1];
                decimal n_sisa = (decimal)o[2];

                // A fourth column is optional. If it is missing or is not a string, sValidTotal
                // stays "" and the cash/bank/advance wording is used.
                try {
                    sValidTotal = (string)o[3];
                }
                catch (Exception k1) { }

                // nn_blj is the total that UtilityBO.GetTotal returns for the "All" label and the
                // "Nilai" field on the key-filled object. It is only shown in the message.
                decimal nn_blj = UtilityBO.GetTotal("All", bpk, "Nilai");

                // The limit shown is nn_blj + n_sisa. Example: a total of 5,000 with a remainder
                // of -300 reports a spendable limit of 4,700.
                if (sValidTotal == "") {
                    if (n_sisa < 0)
                        ooo = new Exception("Total Nilai BPK (" + nn_blj.ToString("#,##0.00") + ") melebihi Total " + sLabel + " yang bisa dibelanjakan (" + (nn_blj + n_sisa).ToString("#,##0.00") + ")!");
                }
                else {
                    if (n_sisa < 0)
                        ooo = new Exception("Total Nilai BPK (" + nn_blj.ToString("#,##0.00") + ") melebihi Total Total SP2D TU yang bisa dibelanjakan (" + (nn_blj + n_sisa).ToString("#,##0.00") + ")!");
                }

            }
            catch (Exception k) {
                
            }

            // The result is null when the check passes and also when anything inside the try
            // threw.
            return ooo;
        }

        #region Implement Abstract Methods

        /// <summary>
        /// The title, labels, key list and read-only list set here are taken from the base
        /// properties object. "PK" loads a single row and "All" fills the list.
        /// </summary>
        public IProperties GetProperties() {
            ViewListProperties xl = (ViewListProperties)base.GetProperties();

            xl.TitlePage = "Tanda Bukti Pengeluaran - TBP";
            xl.TitleList = "Rincian TBP";
            xl.TitleFilter = "";

            xl.StatementLabelForDeleteList = "";
            xl.StatementLabelForLoadList = "PK";
            xl.StatementLabelForSaveList = "";
            xl.StatementLabelForViewList = "All";
                  
            //#####################################################################################

            xl.FindFields = new String[] { "Kode", "Uraian" };

            // These five fields identify one detail row. Delete and the validation copies use the
            // same key fields.
            xl.PrimaryKeys = new string[] { "Unitkey", "Nobpk", "Nojetra", "Kdkegunit","Mtgkey"};
            xl.ReadOnlyFields = new string[] { 
                "Unitkey", "Kdunit", "Nobpk", "Kdper", "Nmper", "Nojetra", "Kdkegunit", "Idxkode", "Keybend", "Status", "Tglvalid"
                };

            xl.WidthForm = "80%";

            // When CommonMethods.IsSah(Tglvalid) is true, the grid uses mode 0 and page mode 22;
            // otherwise it uses 2 and 21. Tglvalid is read-only here, so only SetFilterKey changes
            // it.
            xl.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 2;
            xl.ModePage = CommonMethods.IsSah(Tglvalid) ? 22 : 21;
            xl.TitleLinks = new String[] { "Rincian TBP" };
            xl.EntryStyle = 2;

            if (GetMode().Equals("1")) {
                xl.TreeKeys = new string[] { "Kdkegunit", "Kdper", "Nmper", "Type" };//---->> daftar urutan key group in tree
            }
           
            xl.Footers = new int[] { 0, 2, 1, 1 };

            //##########################################################################################
            return xl;
        }

        /// <summary>
        /// The three columns are captioned Kode, Uraian and Jumlah, which are the captions that
        /// FindFields searches. Only the code column is a link, 15 wide.
        /// </summary>
        public override DataControlFieldCollection GetColumns() {
            DataControlFieldCollection c = new DataControlFieldCollection();

            c.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            c.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            c.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
           
            return c;
        }

        /// <summary>
        /// Before removing the row, a "Mtgbpk" view is read with the four trimmed keys. The row is
        /// removed through base.Update with the "Delsbdana" label only when that view is empty;
        /// otherwise the user must first delete the funding-source rows.
        /// </summary>
        public int Delete(string label) {
            int x=0;

            BpkdetrControl f = new BpkdetrControl();
            f.Nobpk = Nobpk.Trim();
            f.Unitkey = Unitkey.Trim();
            f.Mtgkey = Mtgkey.Trim();
            f.Kdkegunit = Kdkegunit.Trim();
            IList y = f.View("Mtgbpk", f);

            if (y.Count==0) {
                x = base.Update("Delsbdana");
            }
            else{
                throw new Exception ("Hapus Sumber Dana terlebih dahulu!");
            }

            return x;
        }

        /// <summary>
        /// The session gets a fresh detail object and a DaskrControl lookup, which the next linked
        /// list level reads.
        /// </summary>
        public void SetLinkKey(HttpContext page, int i){
            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new BpkdetrControl();
            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrControl();
        }

        /// <summary>
        /// Unitkey and Kdtahap are copied by reflection into the target. If the target lacks the
        /// first property, the exception is caught and the second copy is also skipped.
        /// </summary>
        public void SetParamKey(IDataControl bo) {
            try {
                bo.GetType().GetProperty("Unitkey").SetValue(bo, Unitkey, null);
                bo.GetType().GetProperty("Kdtahap").SetValue(bo, Kdtahap, null);
            }
            catch (Exception u) { }
        }


        /// <summary>
        /// Each step runs in order, and a failure stops the rest. Example: a missing "kode"
        /// parameter leaves Idxkode, Position and Nojetra unchanged while Partahun and Kdtahap are
        /// already set. Nojetra is fixed to "21" for this class.
        /// </summary>
        public void SetPageKey(HttpContext page) {
            try {
                Partahun = Int32.Parse(PemdaControl.GetConfigVal("cur_thang"));
                Kdtahap = TahapControl.GetTahapan(page);   
                Idxkode = Int32.Parse(page.Request["kode"]);

                int pos = Int32.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                Position = pos;
                Nojetra = "21";
            }
            catch (Exception t) {
                
            }
        }

        /// <summary>
        /// The first seven values are read by reflection. The last four need bo to be a BpkControl,
        /// so any other header type throws at the first cast.
        /// </summary>
        public void SetFilterKey(BaseBO bo) {
            base.SetFilterKey(bo);
            Unitkey = ((string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null));
            Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            Nobpk = (string)bo.GetType().GetProperty("Nobpk").GetValue(bo, null);
            Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Status = (string)bo.GetType().GetProperty("Status").GetValue(bo, null);
            Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
            Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            Tglvalid = ((BpkControl)bo).Tglvalid;
            Idxkode = ((BpkControl)bo).Idxkode;
            Keybend = ((BpkControl)bo).Keybend;
            Nosp2d = ((BpkControl)bo).Nosp2d;
  
        }

        #endregion Implement Abstract Methods

    }

    /// <summary>
    /// Correction lines use the same data but are written with Nojetra "22", and only the total
    /// check runs on save.
    /// </summary>
    [Serializable()]
    public class BpkdetrkoreksiControl : BpkdetrControl, IDataControlUI {

        #region Constructor

        public BpkdetrkoreksiControl() {
            XMLName = "Bpkdetr";
        }

        #endregion Constructor
        
        #region Implement Abstract Methods

        /// <summary>
        /// Because this method hides rather than overrides, calls through a BpkdetrControl
        /// reference run the parent version. The parent version runs first here as well, so bo must
        /// pass both its BpkControl cast and the BpkkoreksiControl casts.
        /// </summary>
        public new void SetFilterKey(BaseBO bo) {
            base.SetFilterKey(bo);
            Unitkey = ((BpkkoreksiControl)bo).Unitkey;
            Kdunit = ((BpkkoreksiControl)bo).Kdunit;
            Nobpk = ((BpkkoreksiControl)bo).Nobpk;
            Kdstatus = ((BpkkoreksiControl)bo).Kdstatus;
            Status = ((BpkkoreksiControl)bo).Status;
            Kdtahap = ((BpkkoreksiControl)bo).Kdtahap;
            Kdkegunit = ((BpkkoreksiControl)bo).Kdkegunit;
            Tglvalid = ((BpkkoreksiControl)bo).Tglvalid;
            Idxkode = ((BpkkoreksiControl)bo).Idxkode;
            Keybend = ((BpkkoreksiControl)bo).Keybend;
            Nosp2d = ((BpkkoreksiControl)bo).Nosp2d;
        }

        public new void SetLinkKey(HttpContext page, int i){
            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new BpkdetrkoreksiControl();
            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrControl();
        }

        /// <summary>
        /// This starts from the parent's settings and repeats them. The differences are that
        /// Tglvalid stays editable, TitleLinks reads "Rincian BPK", and lookups use the
        /// "Bpkdetrkoreksi" label.
        /// </summary>
        public new IProperties GetProperties() {
            ViewListProperties xl = (ViewListProperties)base.GetProperties();

            xl.TitlePage = "Tanda Bukti Pengeluaran (TBP)";
            xl.TitleList = "Rincian TBP";
            xl.TitleFilter = "";

            xl.StatementLabelForDeleteList = "";
            xl.StatementLabelForLoadList = "PK";
            xl.StatementLabelForSaveList = "";
            xl.StatementLabelForViewList = "All";

            //#####################################################################################

            xl.FindFields = new String[] { "Kode", "Uraian" };

            xl.PrimaryKeys = new string[] { "Unitkey", "Nobpk", "Nojetra", "Kdkegunit", "Mtgkey" };
            xl.ReadOnlyFields = new string[] { 
                "Unitkey", "Kdunit", "Nobpk", "Kdper", "Nmper", "Nojetra", "Kdkegunit", "Idxkode", "Keybend", "Status"
                };

            xl.WidthForm = "80%";

            xl.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 2;
            xl.ModePage = CommonMethods.IsSah(Tglvalid) ? 22 : 21;
            xl.TitleLinks = new String[] { "Rincian BPK" };
            xl.EntryStyle = 2;

            if (GetMode().Equals("1")) {
                xl.TreeKeys = new string[] { "Kdkegunit", "Kdper", "Nmper", "Type" };//---->> daftar urutan key group in tree
            }

            xl.Footers = new int[] { 0, 2, 1, 1 };

            xl.LookupLabelQuery = "Bpkdetrkoreksi";
            //##########################################################################################

            return xl;
        }

        /// <summary>
        /// Unlike the parent, this sets no Partahun and writes Nojetra "22". As in the parent, a
        /// failed parse stops the remaining assignments.
        /// </summary>
        public new void SetPageKey(HttpContext page) {
            try {
                Kdtahap = TahapControl.GetTahapan(page);
                Idxkode = Int32.Parse(page.Request["kode"]);

                int pos = Int32.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                Position = pos;
                Nojetra = "22";
            }
            catch (Exception t) {

            }
        }

        /// <summary>
        /// Nojetra is forced to "22" before base.Insert, which is the parent Insert. The parent
        /// Insert fills Mtgkey from Parameter.Key and writes the row.
        /// </summary>
        public override void Insert(string label) {
            Nojetra = "22";
            Mtgkey = Parameter.Key;
            base.Insert(label);
        }

        /// <summary>
        /// base.Update here is the parent Update, which writes the row and runs the parent checks.
        /// For the correction form id, ValidateValue returns null, and the parent's total check can
        /// already throw. The total check then runs again here. On failure, Nilai is restored from
        /// the session object, which must be a BpkdetrkoreksiControl, the row is rewritten, and the
        /// error is thrown.
        /// </summary>
        public override int Update(string label) {
            int x = base.Update(label);

            if (AllowSuperUser || x <= 0)
                return x;

            Exception v = ValidateTotal((HttpContext)GetAdapter(), 1);
            if (v != null) {
                BpkdetrkoreksiControl u = (BpkdetrkoreksiControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                Nilai = u.Nilai;
                x = base.Update(label);
                throw v;
            }

            return x;
        }

        #endregion Implement Abstract Methods

    }

}
