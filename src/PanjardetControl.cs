/*
 * Holds one detail row of a panjar record and sets up its grid. The parent PanjarControl passes
 * its keys in through SetFilterKey, SetPageKey derives Nojetra and Userid, and View copies the
 * header's flags onto every loaded row. Inserts happen only when the parameter key's second piece
 * is "D". Updates are checked twice: by ValidateValue before saving, and by ValidateTotal after
 * it. If one of four stored procedures then reports a negative balance, Nilai is written back from
 * the session copy. GetProperties sets grid and page modes to NONE once Tglvalid passes
 * CommonMethods.IsSah.
 */
using System;
using System.Collections;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class PanjardetControl : BaseDataControlUI, IDataControlUI
    {
        private int _Idxkode;
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        private string _Kdstatus;
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        private string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        private string _Keybend;
        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }
        private string _Nip;
        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }
        private string _Nopanjar;
        public string Nopanjar
        {
            get { return _Nopanjar; }
            set { _Nopanjar = value; }
        }
        private string _Reff;
        public string Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }
        /// <summary>
        /// Starts at the current date, so a new row is dated today until it is set otherwise.
        /// </summary>
        private DateTime _Tglpanjar = DateTime.Today;
        public DateTime Tglpanjar
        {
            get { return _Tglpanjar; }
            set { _Tglpanjar = value; }
        }
        /// <summary>
        /// Starts at DateTime's default value and is overwritten by SetFilterKey from the parent.
        /// GetProperties passes it to CommonMethods.IsSah to choose between the NONE modes and the
        /// editable ones.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private string _Uraian;
        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }
        private string _Kdkegunit;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        private string _Idprgrm;
        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }
        private string _Nmkegunit;
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }
        private string _Nukeg;
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }
        private string _Kdpers;
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }
        private string _Nmjetra;
        public string Nmjetra
        {
            get { return _Nmjetra; }
            set { _Nmjetra = value; }
        }
        private string _Nojetra;
        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }
        private decimal _Nilai;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        private int _Position;
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        private bool _Stbank;
        public bool Stbank
        {
            get { return _Stbank; }
            set { _Stbank = value; }
        }
        private bool _Sttunai;
        public bool Sttunai
        {
            get { return _Sttunai; }
            set { _Sttunai = value; }
        }

        
        /// <summary>
        /// Loads rows through the base view, then uses reflection to copy Keybend, Kdstatus,
        /// Sttunai and Stbank from this control onto each row. Every row therefore carries the
        /// header's values whatever was loaded, and each row's type must expose those four public
        /// properties.
        /// </summary>
        public IList View(string label)
        {
            IList list = base.View(label);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("Keybend").SetValue(list[i], this.Keybend , null);
                list[i].GetType().GetProperty("Kdstatus").SetValue(list[i], this.Kdstatus , null);
                list[i].GetType().GetProperty("Sttunai").SetValue(list[i], this.Sttunai , null);
                list[i].GetType().GetProperty("Stbank").SetValue(list[i], this.Stbank , null);
            }
            return (list);
        }

        /// <summary>
        /// The parameter key is split on "-" with empty pieces dropped, and the row is inserted
        /// only when the second piece is "D"; the first piece then becomes Kdkegunit. For "12-D"
        /// the row is saved with Kdkegunit "12". For "12", "12-X" or "-D" (which leaves only "D")
        /// nothing is saved and no error is raised.
        /// </summary>
        public void Insert(string label)
        {
            string posisi = this.Parameter.Key;
            string[] tokens = posisi.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length > 1 && tokens[1] == "D")
            {
                this.Kdkegunit = tokens[0];
                base.Insert(label);
            }
        }

        /// <summary>
        /// Throws ValidateValue's exception before anything is written. After a save, ValidateTotal
        /// with n = 1 checks the balance. If that fails, Nilai is replaced by the value in the
        /// session's current object and saved again, then the check's exception is thrown, so the
        /// stored amount is the session value.
        /// </summary>
        public int Update(string label)
        {
            int i = 0;
            Exception ex = ValidateValue(GetAdapter());
            if (ex == null)
            {
                i = base.Update(label);
                ex = ValidateTotal(GetAdapter(), 1);
                if (ex != null)
                {
                    PanjardetControl cbo = (PanjardetControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = cbo.Nilai;
                    i = base.Update(label);
                    throw ex;
                }
            }
            else
            {
                throw ex;
            }
            return (i);
        }
        /// <summary>
        /// Rows are keyed by Unitkey, Nopanjar, Kdkegunit and Nojetra, and every field copied from
        /// the header is read-only.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Buku Kas Khusus - Panjar";
            prop.TitleList = "Rincian Panjar";
            prop.TitleFilter = "";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "No", "Kegiatan" };
            prop.PrimaryKeys = new string[]{"Unitkey", "Nopanjar", "Kdkegunit", "Nojetra"};
            prop.ReadOnlyFields = new string[] { "Nopanjar", "Kdkegunit", "Nukeg", "Nmkegunit", "Unitkey", "Nojetra","Kdtahap","Sttunai","Stbank", "Keybend", "Kdstatus" };
            prop.WidthForm = "80%";
            // When CommonMethods.IsSah(Tglvalid) is true, both grid and page modes become NONE;
            // otherwise the grid is editable and rows can be added and deleted.
            prop.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ? ModeGrid.NONE : ModeGrid.ISEDITED;
            prop.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ? ModePage.NONE : ModePage.ADDANDDELETE;
            prop.Footers = new int[] { 0, 2, 1 };
            // Kdstatus "31" shows the "Kas Masuk" link; any other value, including null, shows
            // "Kas Keluar".
            if (this.Kdstatus == "31")
            {
                prop.TitleLinks = new string[] { "Kas Masuk" };
            }
            else
            {
                prop.TitleLinks = new string[] { "Kas Keluar" };
            }
            prop.PageEntry = 10;
            prop.EntryStyle = EntryStyle.GRID;
            return (prop);
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            dcf.Add(Fields.GetTextBoundField("Nukeg=No", typeof(string), 10, HorizontalAlign.Center));
            dcf.Add(Fields.GetTextBoundField("Nmkegunit=Kegiatan", typeof(string)));
            dcf.Add(Fields.GetTextBoundField("Nilai", typeof(decimal)));
            return (dcf);
        }
        /// <summary>
        /// Copies the header keys and flags from the parent, which must be a PanjarControl or the
        /// casts throw. Kdtahap alone comes from TahapControl.GetTahapan instead of the parent.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Unitkey = ((PanjarControl)bo).Unitkey;
            this.Nopanjar = ((PanjarControl)bo).Nopanjar;
            this.Kdstatus = ((PanjarControl)bo).Kdstatus;
            this.Kdtahap = TahapControl.GetTahapan(GetAdapter());
            this.Stbank = ((PanjarControl)bo).Stbank;
            this.Sttunai = ((PanjarControl)bo).Sttunai;
            this.Keybend = ((PanjarControl)bo).Keybend;
            this.Tglvalid = ((PanjarControl)bo).Tglvalid;
        }
        /// <summary>
        /// Maps Kdstatus 31 to Nojetra "32" and 32 to "31". Any other number leaves Nojetra
        /// unchanged, and so does a null or non-numeric Kdstatus, whose int.Parse exception the
        /// empty catch absorbs.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                switch (int.Parse(this.Kdstatus))
                {
                    case 31: //kas masuk
                        this.Nojetra = "32";
                        break;
                    case 32://kas keluar
                        this.Nojetra = "31";
                        break;
                }
            }
            catch (Exception e)
            {
            }
            // The session key "DataUser" must hold a WebuserControl. Userid gets its trimmed id
            // only when the "bendkeg" setting is "Y", and an empty string otherwise.
            WebuserControl wbc = (WebuserControl)GetAdapter().Session["DataUser"];
            string uid = wbc.Userid.Trim();
            
            if (WebsetControl.GetValset(GetAdapter(), "bendkeg").Equals("Y"))
            {
                this.Userid = uid;
            }
            else
            {
                this.Userid = "";
            }
        }
        /// <summary>
        /// Passes n = 0, so this overload always returns null without querying.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            return ValidateTotal(page, 0);
        }
        /// <summary>
        /// Returns null when n is 0 or AllowSuperUser is set. Otherwise it returns an exception for
        /// a negative balance, or null when the balance is zero or more.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == 0 || this.AllowSuperUser)
            {
                return (null);
            }
            Exception ex = null;
            // The query object carries only Unitkey, Keybend, Kdkegunit and Nopanjar plus a new
            // BaseParameter, so the stored procedure and GetTotal see just these values from this
            // control.
            PanjardetControl pay = new PanjardetControl();
            pay.Unitkey = this.Unitkey;
            pay.Keybend = this.Keybend;
            pay.Kdkegunit = this.Kdkegunit;
            pay.Nopanjar = this.Nopanjar;
            pay.Parameter = new BaseParameter();
            
            IList list = null;
            // Kdstatus "31" picks the _31 procedures and any other value the _32 ones; Sttunai
            // then picks TUNAI over BANK.
            if (this.Kdstatus == "31")
            {
                if (this.Sttunai)
                {
                    list = pay.ExecSP("VALIDATE_PANJARTUNAI_31");
                }else
                {
                    list = pay.ExecSP("VALIDATE_PANJARBANK_31");
                }
            }else
            {
                if (this.Sttunai)
                {
                    list = pay.ExecSP("VALIDATE_PANJARTUNAI_32");
                }else{
                   list = pay.ExecSP("VALIDATE_PANJARBANK_32"); 
                }
            }

            // The first result row must exist and hold three decimals; only the third, Saldo,
            // decides the outcome.
            object[] item = (object[])list[0];
            decimal Anggaran = (decimal)item[0];
            decimal Jetra = (decimal)item[1];
            decimal Saldo = (decimal)item[2];

            // TotalForm is the sum of Nilai over the "All" view of the query object and appears
            // only in the error text.
            decimal TotalForm = UtilityBO.GetTotal("All", pay, "Nilai");

            // Only a strictly negative Saldo fails; zero passes. For Saldo -150.5 the message
            // shows "-150.50", and for Kdstatus "31" it names Tunai or Bank according to Sttunai.
            if (Saldo < 0)
            {
                string bank = "";
                if (this.Sttunai)
                {
                    bank = "Tunai";
                }
                else
                {
                    bank = "Bank";
                }
                if (this.Kdstatus == "31")
                {
                    ex = new Exception("Total Nilai Penarikan (" + TotalForm.ToString("#,##0.00") + ") melebihi Total Saldo Kas " + bank + " yang bisa dibelanjakan (" + Saldo.ToString("#,##0.00") + ")!");
                }
                else
                {
                    ex = new Exception("Total Nilai Pengembalian (" + TotalForm.ToString("#,##0.00") + ") melebihi Total Penarikan (" + Saldo.ToString("#,##0.00") + ")!");
                }
            }
            return (ex);
        }
    }
}
