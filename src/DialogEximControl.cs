/*
 * Collects the parameters for a report dialog page and turns a per-report parameter list into the
 * filter rows shown to the user. SetPageKey seeds state from the session and query string.
 * GetFilters reads the list named by the request's "name" value and builds one input row per
 * visible entry, each bound by name to a property of this object. SetParamKey passes user and unit
 * values into Kegunit lookups, and FilterClick clears dependent selections when a parent lookup
 * changes. The many properties hold the values the rows edit, and several are aliases over one
 * backing field.
 */
#region using

using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

#endregion using



namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Report parameter dialog
    /// </summary>
    [Serializable]
    public class DialogEximControl : BaseDataControlUI
    {
        // 1.  First Section : Definition Class Instance ( Constructor ), 
        // and Declaration Parameter for Data
        #region 1. Main Section

        protected BendControl _cBend = new BendControl();
        /// <summary>
        /// Instance used as the list source for the Norekb account row built in GetFilters.
        /// </summary>
        protected BkbkasControl _cBkbkas = new BkbkasControl();

        /// <summary>
        /// Starts at "PDF", which is also the first entry of the report type dropdown, so the
        /// default matches the first choice.
        /// </summary>
        private String _ReportType = "PDF";
        private String _ReportName;
        private Object _Par1;
        private Object _Par2;
        private Object _Par3;
        private Object _Par4;
        private String _Idxsko;
        private String _Nosko;
        private String _Tglsko;
        private String _Unit;
        private String _Unitkey;
        private String _Kdunit;
        private String _Nmunit;
        private String _Uraian;
        private String _Nosah;
        /// <summary>
        /// DateTime fields with no initializer start at DateTime.MinValue until a row or caller
        /// sets them. The document dates further down start at DateTime.Today instead.
        /// </summary>
        private DateTime _Tanggal;
        private DateTime _Tgl;
        private DateTime _Tgl1;
        private DateTime _Tgl2;
        private String _Kdtahun;
        private String _Nmtahun;
        private String _Uruskey;
        private String _Kdurus;
        private String _Nmurus;
        private String _Kdtahap;
        private String _Kdkhusus;
        private String _Nmkhusus;
        private String _Kdstatus;
        private String _Lblstatus;
        private String _Jnsrek;
        private String _Jnsdp;
        private String _Kddok;
        private String _Nmdok;
        private DateTime _Tglakas;
        private String _Mtglevel;
        private String _Levunit;
        private String _Nmlevel;
        private String _Blkprgrm;
        private String _Idprgrm;
        private String _Nuprgrm;
        private String _Nmprgrm;
        private String _Pgrmunit;
        private String _Kdkegunit;
        private String _Nmkegunit;
        private String _Nukeg;
        private string _Idxdask;
        private String _Nodask;
        private DateTime _Tgldask;
        private String _Idxdaskb;
        private String _Idxdaskd;
        private String _Idxdaskr;
        private String _Idxdaskrtl;
        private int _Idxkode;
        private String _Par;
        private String _Pptk;
        private String _Notbp;
        /// <summary>
        /// The document-date fields from here on start at the day the object is created, so a date
        /// row bound to them opens on today rather than on DateTime.MinValue.
        /// </summary>
        private DateTime _Tgltbp = DateTime.Today;
        private String _Uraitbp;
        private String _Nosts;
        private DateTime _Tglsts = DateTime.Today;
        private String _Nobpk;
        private DateTime _Tglbpk = DateTime.Today;
        private String _Nospp;
        private DateTime _Tgspp = DateTime.Today;
        private String _Kdspmu;
        private String _Nospm;
        private DateTime _Tglspm = DateTime.Today;
        private String _Nobuku;
        private DateTime _Tglbuku = DateTime.Today;
        private String _Nopanjar;
        private DateTime _Tglpanjar = DateTime.Today;
        private String _Nobkpajak;
        private DateTime _Tglbkpajak = DateTime.Today;
        private String _Nodp;
        private DateTime _Tgldp = DateTime.Today;
        private String _Nosp2d;
        private DateTime _Tglsp2d = DateTime.Today;
        private String _Nobukas;
        private String _Nospj;
        private String _Keybend;
        private String _Jnsbend;
        private int _Kd_bulan;
        private int _Kd_bulan0;
        private String _Nmperiode;
        private int _Kdperiode;
        private String _Ket_bulan;
        private String _Norekb;
        private DateTime _Tglkas;
        private DateTime _Awal;
        private DateTime _Akhir;
        private String _Kode;
        private String _Nip;
        private String _Nama;
        private DateTime _Tglawal;
        private DateTime _Tglakhir;
        private String _Jkas;
        private string _Mtgkey;
        private String _Kdper;
        private String _Nmper;
        private String _Norekbkas;
        private int _Zkode;

        public String ReportType
        {
            get { return this._ReportType; }
            set { this._ReportType = value; }
        }

        public String ReportName
        {
            get { return this._ReportName; }
            set { this._ReportName = value; }
        }

        public Object Par1
        {
            get { return this._Par1; }
            set { this._Par1 = value; }
        }
        public Object Par2
        {
            get { return this._Par2; }
            set { this._Par2 = value; }
        }
        public Object Par3
        {
            get { return this._Par3; }
            set { this._Par3 = value; }
        }
        public Object Par4
        {
            get { return this._Par4; }
            set { this._Par4 = value; }
        }

        public String Idxsko
        {
            get { return this._Idxsko; }
            set { this._Idxsko = value; }
        }

        public String Nosko
        {
            get { return this._Nosko; }
            set { this._Nosko = value; }
        }

        public String Tglsko
        {
            get { return this._Tglsko; }
            set { this._Tglsko = value; }
        }

        public String Unit
        {
            get { return this._Unit; }
            set { this._Unit = value; }
        }

        public String Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }

        public String Kdunit
        {
            get { return this._Kdunit; }
            set { this._Kdunit = value; }
        }

        public String Nmunit
        {
            get { return this._Nmunit; }
            set { this._Nmunit = value; }
        }

        public String Uraian
        {
            get { return this._Uraian; }
            set { this._Uraian = value; }
        }

        public String Nosah
        {
            get { return this._Nosah; }
            set { this._Nosah = value; }
        }

        public DateTime Tanggal
        {
            get { return this._Tanggal; }
            set { this._Tanggal = value; }
        }
        public DateTime Tgl
        {
            get { return this._Tgl; }
            set { this._Tgl = value; }
        }
        public DateTime Tgl1
        {
            get { return this._Tgl1; }
            set { this._Tgl1 = value; }
        }
        public DateTime Tgl2
        {
            get { return this._Tgl2; }
            set { this._Tgl2 = value; }
        }

        public String Kdtahun
        {
            get { return this._Kdtahun; }
            set { this._Kdtahun = value; }
        }

        public String Nmtahun
        {
            get { return this._Nmtahun; }
            set { this._Nmtahun = value; }
        }

        public String Uruskey
        {
            get { return this._Uruskey; }
            set { this._Uruskey = value; }
        }

        public String Kdurus
        {
            get { return this._Kdurus; }
            set { this._Kdurus = value; }
        }

        public String Nmurus
        {
            get { return this._Nmurus; }
            set { this._Nmurus = value; }
        }

        public String Kdtahap
        {
            get { return this._Kdtahap; }
            set { this._Kdtahap = value; }
        }
        /// <summary>
        /// Alias of Kdtahap. A parameter list may name either one, and both read and write the same
        /// field.
        /// </summary>
        public String Tahap
        {
            get { return Kdtahap; }
            set { Kdtahap = value; }
        }
        public String Kdkhusus
        {
            get { return this._Kdkhusus; }
            set { this._Kdkhusus = value; }
        }

        public String Nmkhusus
        {
            get { return this._Nmkhusus; }
            set { this._Nmkhusus = value; }
        }

        public String Kdstatus
        {
            get { return this._Kdstatus; }
            set { this._Kdstatus = value; }
        }

        public String Lblstatus
        {
            get { return this._Lblstatus; }
            set { this._Lblstatus = value; }
        }

        public String Jnsrek
        {
            get { return this._Jnsrek; }
            set { this._Jnsrek = value; }
        }

        public String Jnsdp
        {
            get { return this._Jnsdp; }
            set { this._Jnsdp = value; }
        }

        public String Kddok
        {
            get { return this._Kddok; }
            set { this._Kddok = value; }
        }

        public String Nmdok
        {
            get { return this._Nmdok; }
            set { this._Nmdok = value; }
        }

        public DateTime Tglakas
        {
            get { return this._Tglakas; }
            set { this._Tglakas = value; }
        }

        public String Mtglevel
        {
            get { return this._Mtglevel; }
            set { this._Mtglevel = value; }
        }
        /// <summary>
        /// Kdlevel and Level are aliases of Mtglevel. GetFilters maps all three names to the same
        /// level dropdown, bound to Mtglevel.
        /// </summary>
        public String Kdlevel
        {
            get { return Mtglevel; }
            set { Mtglevel = value; }
        }
        public String Level
        {
            get { return Mtglevel; }
            set { Mtglevel = value; }
        }
        public String Levunit
        {
            get { return this._Levunit; }
            set { this._Levunit = value; }
        }
        public String Nmlevel
        {
            get { return this._Nmlevel; }
            set { this._Nmlevel = value; }
        }

        public String Blkprgrm
        {
            get { return this._Blkprgrm; }
            set { this._Blkprgrm = value; }
        }

        public String Idprgrm
        {
            get { return this._Idprgrm; }
            set { this._Idprgrm = value; }
        }

        public String Nuprgrm
        {
            get { return this._Nuprgrm; }
            set { this._Nuprgrm = value; }
        }

        public String Nmprgrm
        {
            get { return this._Nmprgrm; }
            set { this._Nmprgrm = value; }
        }

        public String Pgrmunit
        {
            get { return this._Pgrmunit; }
            set { this._Pgrmunit = value; }
        }

        public String Kdkegunit
        {
            get { return this._Kdkegunit; }
            set { this._Kdkegunit = value; }
        }

        public String Nmkegunit
        {
            get { return this._Nmkegunit; }
            set { this._Nmkegunit = value; }
        }

        public String Nukeg
        {
            get { return this._Nukeg; }
            set { this._Nukeg = value; }
        }

        public string Idxdask
        {
            get { return this._Idxdask; }
            set { this._Idxdask = value; }
        }

        public String Nodask
        {
            get { return this._Nodask; }
            set { this._Nodask = value; }
        }

        public DateTime Tgldask
        {
            get { return this._Tgldask; }
            set { this._Tgldask = value; }
        }

        public String Idxdaskb
        {
            get { return this._Idxdaskb; }
            set { this._Idxdaskb = value; }
        }

        public String Idxdaskd
        {
            get { return this._Idxdaskd; }
            set { this._Idxdaskd = value; }
        }

        public String Idxdaskr
        {
            get { return this._Idxdaskr; }
            set { this._Idxdaskr = value; }
        }

        public String Idxdaskrtl
        {
            get { return this._Idxdaskrtl; }
            set { this._Idxdaskrtl = value; }
        }

        public int Idxkode
        {
            get { return this._Idxkode; }
            set { this._Idxkode = value; }
        }

        public String Par
        {
            get { return this._Par; }
            set { this._Par = value; }
        }

        public String Pptk
        {
            get { return this._Pptk; }
            set { this._Pptk = value; }
        }

        public String Notbp
        {
            get { return this._Notbp; }
            set { this._Notbp = value; }
        }

        public DateTime Tgltbp
        {
            get { return this._Tgltbp; }
            set { this._Tgltbp = value; }
        }

        public String Uraitbp
        {
            get { return this._Uraitbp; }
            set { this._Uraitbp = value; }
        }

        public String Nosts
        {
            get { return this._Nosts; }
            set { this._Nosts = value; }
        }

        public DateTime Tglsts
        {
            get { return this._Tglsts; }
            set { this._Tglsts = value; }
        }

        public String Nobpk
        {
            get { return this._Nobpk; }
            set { this._Nobpk = value; }
        }

        public DateTime Tglbpk
        {
            get { return this._Tglbpk; }
            set { this._Tglbpk = value; }
        }

        public String Nospp
        {
            get { return this._Nospp; }
            set { this._Nospp = value; }
        }

        public DateTime Tgspp
        {
            get { return this._Tgspp; }
            set { this._Tgspp = value; }
        }

        public String Kdspmu
        {
            get { return this._Kdspmu; }
            set { this._Kdspmu = value; }
        }

        public String Nospm
        {
            get { return this._Nospm; }
            set { this._Nospm = value; }
        }

        public DateTime Tglspm
        {
            get { return this._Tglspm; }
            set { this._Tglspm = value; }
        }

        public String Nobuku
        {
            get { return this._Nobuku; }
            set { this._Nobuku = value; }
        }

        public DateTime Tglbuku
        {
            get { return this._Tglbuku; }
            set { this._Tglbuku = value; }
        }

        public String Nopanjar
        {
            get { return this._Nopanjar; }
            set { this._Nopanjar = value; }
        }

        public DateTime Tglpanjar
        {
            get { return this._Tglpanjar; }
            set { this._Tglpanjar = value; }
        }

        public String Nobkpajak
        {
            get { return this._Nobkpajak; }
            set { this._Nobkpajak = value; }
        }

        public DateTime Tglbkpajak
        {
            get { return this._Tglbkpajak; }
            set { this._Tglbkpajak = value; }
        }

        public String Nodp
        {
            get { return this._Nodp; }
            set { this._Nodp = value; }
        }

        public DateTime Tgldp
        {
            get { return this._Tgldp; }
            set { this._Tgldp = value; }
        }

        public String Nosp2d
        {
            get { return this._Nosp2d; }
            set { this._Nosp2d = value; }
        }

        public DateTime Tglsp2d
        {
            get { return this._Tglsp2d; }
            set { this._Tglsp2d = value; }
        }

        public String Nobukas
        {
            get { return this._Nobukas; }
            set { this._Nobukas = value; }
        }

        public String Nospj
        {
            get { return this._Nospj; }
            set { this._Nospj = value; }
        }

        public String Keybend
        {
            get { return this._Keybend; }
            set { this._Keybend = value; }
        }
        /// <summary>
        /// Alias of Keybend. GetFilters treats "Bend" and "Keybend" alike and binds the row to
        /// Keybend.
        /// </summary>
        public String Bend
        {
            get { return Keybend; }
            set { Keybend = value; }
        }
        public String Jnsbend
        {
            get { return this._Jnsbend; }
            set { this._Jnsbend = value; }
        }

        public int Kd_bulan
        {
            get { return this._Kd_bulan; }
            set { this._Kd_bulan = value; }
        }
        public int Kd_bulan0
        {
            get { return this._Kd_bulan0; }
            set { this._Kd_bulan0 = value; }
        }
        public String Nmperiode
        {
            get { return this._Nmperiode; }
            set { this._Nmperiode = value; }
        }
        public int Kdperiode
        {
            get { return this._Kdperiode; }
            set { this._Kdperiode = value; }
        }
        /// <summary>
        /// Alias of Kdperiode. The "Periode" entry in a parameter list builds a row bound to
        /// Kdperiode, and this property lets the name also resolve by reflection.
        /// </summary>
        public int Periode
        {
            get { return Kdperiode; }
            set { Kdperiode = value; }
        }
        /// <summary>
        /// Blnawal, Bln and Bulan all read and write Kd_bulan, so a report can use any of these
        /// names for its start or single month. Blnakhir maps to Kd_bulan0 for the end month.
        /// </summary>
        public int Blnawal
        {
            get { return Kd_bulan; }
            set { Kd_bulan = value; }
        }
        public int Blnakhir
        {
            get { return Kd_bulan0; }
            set { Kd_bulan0 = value; }
        }
        public String Ket_bulan
        {
            get { return this._Ket_bulan; }
            set { this._Ket_bulan = value; }
        }
        public int Bln
        {
            get { return Kd_bulan; }
            set { Kd_bulan = value; }
        }
        public int Bulan
        {
            get { return Kd_bulan; }
            set { Kd_bulan = value; }
        }
        public String Norekb
        {
            get { return this._Norekb; }
            set { this._Norekb = value; }
        }

        public DateTime Tglkas
        {
            get { return this._Tglkas; }
            set { this._Tglkas = value; }
        }

        public DateTime Awal
        {
            get { return this._Awal; }
            set { this._Awal = value; }
        }

        public DateTime Akhir
        {
            get { return this._Akhir; }
            set { this._Akhir = value; }
        }

        public String Kode
        {
            get { return this._Kode; }
            set { this._Kode = value; }
        }

        public String Nip
        {
            get { return this._Nip; }
            set { this._Nip = value; }
        }

        public String Nama
        {
            get { return this._Nama; }
            set { this._Nama = value; }
        }

        public DateTime Tglawal
        {
            get { return this._Tglawal; }
            set { this._Tglawal = value; }
        }

        public DateTime Tglakhir
        {
            get { return this._Tglakhir; }
            set { this._Tglakhir = value; }
        }

        public String Jkas
        {
            get { return this._Jkas; }
            set { this._Jkas = value; }
        }

        public string Mtgkey
        {
            get { return this._Mtgkey; }
            set { this._Mtgkey = value; }
        }

        public String Kdper
        {
            get { return this._Kdper; }
            set { this._Kdper = value; }
        }

        public String Nmper
        {
            get { return this._Nmper; }
            set { this._Nmper = value; }
        }

        public String Norekbkas
        {
            get { return this._Norekbkas; }
            set { this._Norekbkas = value; }
        }
        public int Zkode
        {
            get { return this._Zkode; }
            set { this._Zkode = value; }
        }
        #endregion 1. main

        #region IDataControlUI methods

        /// <summary>
        /// Gets the IProperties interface containing information on page layout and filter.
        /// </summary>
        /// <returns></returns>
        public IProperties GetProperties()
        {
            // Each call builds a new ViewListProperties with the page title, the filter title, the
            // TANPASHAL mode and a 75% page width. Nothing is cached between calls.
            ViewListProperties properti = null;
            if (properti == null)
            {
                properti = new ViewListProperties();
                properti.TitlePage = "Laporan";
                properti.TitleFilter = "Parameter Laporan";
                properti.ModePage = PropertiesMode.TANPASHAL;
                properti.WidthPage = "75%";
            }
            return properti;
        }

        /// <summary>
        /// Gets the GridView data control fields.
        /// </summary>
        /// <returns></returns>
        public override DataControlFieldCollection GetColumns()
        {
            // The dialog shows no grid, so an empty column collection is returned.
            DataControlFieldCollection coll = new DataControlFieldCollection();
            return coll;
        }

        #endregion

        #region Set Parameter dan Values
        /// <summary>
        /// Acts only when the runtime type name of dc contains "Kegunit". Properties are set by
        /// name through reflection. If dc lacks one of them, GetProperty yields null and the call
        /// throws, and the empty catch then ends the method silently. Properties after the failing
        /// one stay unset.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    // Reads the logged-in user from the "DataUser" session entry. The
                    // UserkegControl is loaded by primary key for that user to find the unit tied
                    // to the user.
                    WebuserControl webuser = (WebuserControl)base.GetAdapter().Session["DataUser"];
                    UserkegControl xku = new UserkegControl();
                    xku.Userid = webuser.Userid.Trim();
                    xku.Load("PK");

                    string xuserid = webuser.Userid.Trim();
                    string xkeyunit = xku.Unituserid;
                    // A user with no linked unit gets an empty string, so the lookup receives ""
                    // rather than null.
                    if (xkeyunit == null) xkeyunit = "";
                    // The lookup is restricted to the user's id and unit only when the "userkeg"
                    // setting is "Y" and the user's group is not "1". In every other case both
                    // filters are blanked, so the lookup is unrestricted.
                    if (WebsetControl.GetValset(base.GetAdapter(), "userkeg").Equals("Y")  &&
                        webuser.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, xuserid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, xkeyunit, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }
                    // Passes on the unit and stage chosen in this dialog, so the activity lookup
                    // lists entries for that unit and stage.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Seeds state before GetFilters runs. The page number is set to 1, the level defaults to
        /// "5", the stage comes from the "KDTAHAP" session entry, and Jkas and Jnsbend come from
        /// the "kode" and "bend" query values.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            this.Hal = 1;
            Mtglevel = "5";
            Kdtahap = (String)page.Session["KDTAHAP"];
            Jkas = page.Request["kode"];
            Jnsbend = page.Request["bend"];
            if (page.Request["kode"] != null && page.Request["kode"] != "" )
            {
                try
                {
                    // A numeric "kode" sets Idxkode. For example, kode=52 gives Idxkode 52, and in
                    // GetFilters 52/10 == 5 selects the extended unit lookup. A non-numeric value
                    // leaves Idxkode unchanged (0 by default) because the parse exception is
                    // swallowed.
                    Idxkode = int.Parse(base.GetAdapter().Request["kode"]);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
        #region Set Filter Parameter

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            // The report-type choices carry the same text and value, so the chosen entry is stored
            // in ReportType exactly as "PDF", "XLS" or "DOC".
            ListItemCollection rptcoll = new ListItemCollection();
            rptcoll.Add(new ListItem("PDF", "PDF"));
            rptcoll.Add(new ListItem("XLS", "XLS"));
            rptcoll.Add(new ListItem("DOC", "DOC"));
            
            ParameterRow rtype = new ParameterRow("ReportType=Tipe Report", rptcoll);
            // The report name is the request's "name" plus ".rpt", and it is shown read-only. It
            // joins the list as the second row only when the VISRPTNAME setting equals "1".
            ParameterRow rname = new ParameterRow("ReportName=Nama Report", page.Request["name"] + ".rpt");
            rtype.Width = 30;
            rname.Width = 30;
            rname.Editable = false;
            
            HashTableofParameterRow list = new HashTableofParameterRow();
            list.Add(rtype, 1);	// pertama
            if (WebsetControl.GetValset(page, "VISRPTNAME") == "1")
                list.Add(rname, 2);

            // Loads the parameter entries for the report named in the request from the App_Data
            // Par folder. Entry 0 must have the form "key=title", and the text after '=' becomes
            // the filter panel title. A title entry with nothing after '=' leaves split with one
            // element, so split[1] throws.
            ArrayList arpar = UtilityUI.LoadParameter(page.CurrentHandler as Page, @"~\App_Data\Par\", page.Request["name"]);
            // ngisi judul
            String s1, s2;
            String[] split;
            s1 = ((String)arpar[0]);
            split = s1.Split(new Char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
            s1 = split[0];

            Label judul = (Label)UtilityUI.SearchControl(page.CurrentHandler as Page, "ulbl_title_filter");
            if (judul != null) judul.Text = split[1];

            string path = (page.CurrentHandler as Page).MapPath(@"~\bin\CoreNET.Common.UI.dll");

            System.Reflection.Assembly.LoadFile(path);

            // Records each parameter name that produced a row, so a repeated visible name yields
            // only its first row. Names are recorded only when visible, so a hidden name that
            // appears again is processed again.
            ArrayList collText = new ArrayList();
            // Starts at 1 because entry 0 is the title. Blank entries are skipped.
            for (int ii = 1; ii < arpar.Count; ii++)
            {
                if (((String)arpar[ii]).Trim() != "")
                {
                    s1 = ((String)arpar[ii]);
                    // RemoveEmptyEntries also drops text after a second '=', so a descriptor must
                    // not itself contain '='.
                    split = s1.Split(new Char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    s1 = split[0];

                    if (!collText.Contains(s1))
                    {
                        s2 = split[1];
                        // The descriptor after '=' is split on ';' keeping empty fields, so
                        // positions stay fixed: [0] type, [1] label, [2] length, [4] "-1" to hide,
                        // [5] default value. For example, "Uraian=string;Keterangan;60" gives a
                        // visible text row labelled Keterangan with no default.
                        string[] s8 = s2.Split(new Char[] { ';' }, StringSplitOptions.None);
						Boolean vis = true;
						if (s8.Length > 4) vis = s8[4] != "-1";
                        // The default is written before the row is built, so the row shows it. It
                        // is also written for hidden entries, which lets a report pass a fixed
                        // value without showing a row. The value is assigned as a string, so it
                        // fits only string-typed properties, and the name must match an existing
                        // property.
                        if (s8.Length > 5 && s8[5] != "") GetType().GetProperty(s1).SetValue(this, s8[5], null);

						// Visible names with a special lookup or dropdown are matched first.
						// "Kdtahap", "Tahap" and "Kdkhusus" are recorded but get no row, because
						// the stage already comes from the session in SetPageKey. Unmatched names
						// fall through to the generic type-based rows at the end.
						if (vis) {
							collText.Add(s1);
							if (s1.Equals("Unitkey") || s1.Equals("Unit")) {
								// Idxkode 5, or any value from 50 to 59 through integer division
								// (e.g. 53/10 = 5), selects the unit lookup with the extra flags
								// set. Every other code uses the plain unit lookup.
								if (this.Idxkode == 5 || this.Idxkode / 10 == 5) {
									list.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, true, false, true).SetAllowRefresh(true));
								} else {
									list.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
								}
							} else if (s1.Equals("Idprgrm")) {
								// Most lookup rows are marked SetAllowRefresh(true), and
								// FilterClick clears dependent fields when such a row's button is
								// pressed. Choosing a program empties the activity chosen under
								// the previous program.
								list.Add(ParameterRowValid49.GetRowLookupPgrmunit(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Kdkegunit")) {
								list.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Uruskey")) {
								list.Add(ParameterRowValid49.GetRowLookupUrusan(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Kdtahap") || s1.Equals("Tahap") || s1.Equals("Kdkhusus")) {
							} else if (s1.Equals("Kddok")) {
								list.Add(ParameterRowValid49.GetRowLookupKddok(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Idxdask")) {
								list.Add(ParameterRowValid49.GetRowLookupDPArpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Idxsko")) {
								list.Add(ParameterRowValid49.GetRowLookupSpdrpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Idxsko2")) {
								list.Add(ParameterRowValid49.GetRowLookupSpdskpdRpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Notbp")) {
								list.Add(ParameterRowValid49.GetRowLookupTbp(page, this, false));
							} else if (s1.Equals("Nobpk")) {
								list.Add(ParameterRowValid49.GetRowLookupBpkrpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Nosts")) {
								list.Add(ParameterRowValid49.GetRowLookupStsRpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Nospp")) {
								list.Add(ParameterRowValid49.GetRowLookupSpprpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Nospm")) {
								list.Add(ParameterRowValid49.GetRowLookupSpmrpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Nosp2d")) {
								list.Add(ParameterRowValid49.GetRowLookupSp2drpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Nobkpajak")) {
								list.Add(ParameterRowValid49.GetRowLookupBkpajakRpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Nopanjar")) {
								list.Add(ParameterRowValid49.GetRowLookupPanjarRpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Nobuku")) {
								list.Add(ParameterRowValid49.GetRowLookupBkbankRpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Nodp")) {
								list.Add(ParameterRowValid49.GetRowLookupDp(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Mtgkey")) {
								list.Add(ParameterRowValid49.GetRowLookupMatangRpt(page, this, false).SetAllowRefresh(true));
							} else if (s1.Equals("Kdstatus")) {
								// The bukti type dropdown accepts an empty selection. It stores
								// the code in Kdstatus and the visible label in Lblstatus.
								list.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Rpt"),
									"Kdstatus=Lblstatus", 25).SetAllowEmpty(true).SetAllowRefresh(true));
							} else if (s1.Equals("Idxkode")) {
								// Both the "Idxkode" entry and the "Zkode" entry further down bind
								// to Idxkode, not to Zkode. Only their lists differ: all kode
								// entries here, and the "Blj" list there with empty allowed.
								list.Add(new ParameterRow("Idxkode=Jenis Rekening", 12, BaseDataControl.GetList(new ZkodeControl()), 
									"Idxkode=Uraian", 35).SetAllowRefresh(true));
							} else if (s1.Equals("Nip")) {
								// The employee list is filtered by Unitkey as it stands when the
								// rows are built, so it reflects the unit chosen before this call.
								list.Add(new ParameterRow("Nip=Nama", 12, PegawaiControl.GetList(Unitkey), "Nip=Nama", 50));
							} else if (s1.Equals("Keybend")  || s1.Equals("Bend") ) {
								int xint = 0; 
								// Jnsbend comes from the "bend" query value. A numeric value
								// narrows the treasurer list by unit and type, and it is passed
								// back as a plain number: "02" parses to 2 and is sent as "2". A
								// missing or non-numeric value lists all treasurers of the unit.
								if (int.TryParse(Jnsbend, out xint)) {
                                    list.Add(new ParameterRow("Keybend=Bendahara", 12, _cBend.GetList(Unitkey, xint.ToString()), 
									    "Keybend=Nipnama", 50).SetEditable(true));
								} else {
                                    list.Add(new ParameterRow("Keybend=Bendahara", 12, _cBend.GetList(Unitkey),
									    "Keybend=Nipnama", 50).SetEditable(true));
								}
							} else if (s1.Equals("Bulan") || s1.Equals("Bln") || s1.Equals("Blnawal")) {
								// The month dropdown writes Kd_bulan for the single or start
								// month, and the "Blnakhir" row writes Kd_bulan0. A report with a
								// month range needs both entries.
								list.Add(new ParameterRow("Kd_bulan=Bulan", 12,
									BaseDataControl.GetList(new BulanControl()), "Kd_bulan=Ket_bulan", 25)
										.SetAllowRefresh(true));
							} else if (s1.Equals("Blnakhir")) {
								list.Add(new ParameterRow("Kd_bulan0=Bulan", 12,
									BaseDataControl.GetList(new BulanControl()), "Kd_bulan0=Ket_bulan", 25)
										.SetAllowRefresh(true));
							} else if (s1.Equals("Periode")) {
								list.Add(new ParameterRow("Kdperiode=Periode", 12,
									BaseDataControl.GetList(new PeriodeControl()), "Kdperiode=Nmperiode", 25)
										.SetAllowRefresh(true));
							} else if (s1.Equals("Mtglevel") || s1.Equals("Kdlevel") || s1.Equals("Level")) {
								// The level dropdown writes Mtglevel, which SetPageKey presets to
								// "5", and it does not trigger a refresh.
								list.Add(new ParameterRow("Mtglevel=Level", 12,
									BaseDataControl.GetList(new StrurekControl()), "Mtglevel=Nmlevel", 25)
										.SetAllowRefresh(false));
							} else if (s1.Equals("Norekb")) {
								list.Add(new ParameterRow("Norekb=Rekening", 12,
                                    BaseDataControl.GetList(_cBkbkas), "Norekb=Norekbkas", 25)
										.SetAllowRefresh(true));
							} else if (s1.Equals("Hal")) {
								// Page number text box bound to Hal, which SetPageKey sets to 1.
								list.Add(new ParameterRowTextBox(page, this, "Hal=Halaman", true, 10));
							} else if (s1.Equals("Zkode")) {
								list.Add(new ParameterRow("Idxkode=Jenis Rekening", 12, 
									ZkodeControl.GetList("Blj"), 
									"Idxkode=Uraian", 25).SetAllowEmpty(true).SetAllowRefresh(true));
							} else if (s1.Equals("Jnsrek")) {
								// Fixed choices are built as BaseParameter(text, value) pairs, and
								// the row maps "Value=Field". The stored property receives the
								// code string ("1", "2", "3") while the text is what the user
								// sees.
								ArrayList cbjnsrek = new ArrayList();
								cbjnsrek.Add(new BaseParameter("Rekening", "1"));
								cbjnsrek.Add(new BaseParameter("Jenis", "2"));
								cbjnsrek.Add(new BaseParameter("Kegiatan", "3"));
								list.Add(new ParameterRow("Jnsrek=Tampilan Pembebanan", 12,
									cbjnsrek, "Value=Field", 25).SetAllowRefresh(false));
							} else if (s1.Equals("Blkprgrm")) {
								ArrayList cbjnsPgrm = new ArrayList();
								cbjnsPgrm.Add(new BaseParameter("--ALL--", "0"));
								cbjnsPgrm.Add(new BaseParameter("Non Urusan", "1"));
								cbjnsPgrm.Add(new BaseParameter("Urusan SKPD", "2"));
								list.Add(new ParameterRow("Blkprgrm=Urusan", 12,
									cbjnsPgrm, "Value=Field", 25).SetAllowRefresh(false));
							} else if (s1.Equals("Levunit")) {
								ArrayList cblvunit = new ArrayList();
								cblvunit.Add(new BaseParameter("Jenis Urusan", "1"));
								cblvunit.Add(new BaseParameter("Urusan", "2"));
								cblvunit.Add(new BaseParameter("Dinas/Unit/Satuan Kerja", "3"));
								cblvunit.Add(new BaseParameter("Sub Satuan Kerja", "4"));
								list.Add(new ParameterRow("Levunit=Level", 12,
									cblvunit, "Value=Field", 25).SetAllowRefresh(false));
							} else {
								// Generic row chosen from the type column. "int", "decimal" and
								// "double" give a numeric row of the parsed length (default 95).
								// "datetime" gives a date row starting at the current time, "bool"
								// gives a row starting at false, and any other type gives a text
								// box. The label falls back to the property name.
								string type = s8[0];
								string label = s1;
								int length = 95;

								if (s8.Length > 1) {
									label = s8[1];
									// When a third field is present it must be an integer, an
									// empty one included, or int.Parse throws and no rows are
									// returned.
									if (s8.Length > 2)
										length = int.Parse(s8[2]);
								}

								if (type.Equals("int")
									 || type.Equals("decimal")
									 || type.Equals("double"))
									list.Add(new ParameterRowNumeric(page, this, s1 + "=" + label, length));
								else if (type.Equals("datetime"))
									list.Add(new ParameterRow(s1 + "=" + label, DateTime.Now, 19, 15));
								else if (type.Equals("bool"))
									list.Add(new ParameterRow(s1 + "=" + label, false, 20, 30));
								else
									list.Add(new ParameterRowTextBox(page, this, s1 + "=" + label, true, 95));
							}
						}
                    }
                }
			}
            // Only the report-type and report-name rows get explicit order keys (1 and 2). The
            // other rows are added in the order their entries appear in the parameter list.
            return list;
        }
        /// <summary>
        /// The sender must be an ImageButton, or the cast throws. The command argument is matched
        /// by substring, and the "Kdunit" test runs first, so an argument containing both names
        /// takes the unit branch.
        /// </summary>
        public void FilterClick(Object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit")) { 
                // A new unit makes the earlier program, activity and document numbers invalid, so
                // they are all emptied before the rows are rebuilt.
                Idprgrm = "";	Nuprgrm = "";	Nmprgrm = "";	
                Kdkegunit = "";	Nukeg = "";	Nmkegunit = "";
                Nosko = "";	Nosah = "";	Nosp2d = "";
                Nospj = "";	Nospm = "";	Nospp = "";
                Nosts = "";	Notbp = "";
            } else if (((ImageButton)sender).CommandArgument.Contains("Idprgrm")) { 
                // A new program keeps the unit and the document numbers and empties only the
                // activity chosen under the old program.
                Kdkegunit = "";	Nukeg = "";	Nmkegunit = "";
            }
        }
        #endregion
    }
}
