/*
 * Backs a report parameter dialog. Its properties hold every value a report's filters can bind,
 * and GetFilters turns the report's parameter list, loaded by the request "name", into a
 * HashTableofParameterRow with one lookup, combo, date, numeric or text row per listed field. Rows
 * find their property by name through reflection, so several alias properties share one backing
 * field. SetPageKey fills the user and, for ppkd reports, the unit, while SetFormKey and
 * FilterClick blank dependent document numbers when a unit, status or code selection changes.
 * SetParamKey copies user, unit and stage values into Kegunit lookup controls, and a few getters
 * fill themselves lazily from the session or request.
 */
#pragma warning disable 1591

namespace Talteno.Valid49.BO
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Reflection;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	
	using CoreNET.Common;
	using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	using CoreNET.Common.DataAccess;

	/// <summary>
	/// Each value a report filter can set lives in a property here. GetFilters and the
	/// value-defaulting step read and write properties by the field name found in the report's
	/// parameter list, so a property must carry exactly that name for its row to bind and for a
	/// default to be applied.
	/// </summary>
	[Serializable()]
    public class DialogReportControl : CoreNET.Common.Base.BaseDataControlUI, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{
		/// <summary>
		/// Shared helpers for building lists: _cBend supplies the Keybend/Bend combo in GetFilters,
		/// filtered by unit and optionally by Jnsbend, and _cBkbkas is passed to
		/// BaseDataControl.GetList to fill the Norekb combo.
		/// </summary>
		protected BendControl _cBend = new BendControl();
		protected BkbkasControl _cBkbkas = new BkbkasControl();

#region 1. properties declarations

	    #region ReportType property
	    // Declaration
	    private string _ReportType = "PDF";
	    /// <summary>
	    /// These fields are plain storage with no logic of their own; each is exposed through a
	    /// same-named property so that a parameter row whose field name matches can bind to it by
	    /// reflection.
	    /// </summary>
	    private string _ReportName;
	    private object _Par1;
	    private object _Par2;
	    private object _Par3;
	    private object _Par4;
	    private int _Hal;
	    private string _User;
	    private string _Idxsko;
	    private string _Nosko;
	    private string _Tglsko;
	    private string _Unit;
	    private string _Unitkey;
	    private string _Kdunit;
	    private string _Nmunit;
	    private string _Unitkeyskpd;
	    private string _Kdunitskpd;
	    private string _Nmunitskpd;
	    private string _Uraian;
	    private string _Sufix;
	    private string _Kota;

	    /// <summary>
        /// Tipe report (PDF, XLS dan lainnya)
	    /// </summary>
	    public string ReportType
	    {
	        get
	        {
	            return _ReportType;
	        }
	        set { _ReportType = value; }
	    }

	    /// <summary>
	    /// Properti untuk menampung nama report, report name dilarang diubah dalam proses ini karena fungsi report ditentukan secara spesifik dalam 1 file report name
	    /// </summary>
	    public string ReportName
	    {
	        get
	        {
	            return _ReportName;
	        }
	        set { _ReportName = value; }
	    }
	    /// <summary>
	    /// Obyek untuk menampung nilai parameter 1
	    /// </summary>
	    public object Par1
	    {
	        get { return _Par1; }
	        set { _Par1 = value; }
	    }
	    /// <summary>
	    /// Obyek untuk menampung nilai parameter 2
	    /// </summary>
	    public object Par2
	    {
	        get { return _Par2; }
	        set { _Par2 = value; }
	    }
	    /// <summary>
	    /// Obyek untuk menampung nilai parameter 3
	    /// </summary>
	    public object Par3
	    {
	        get { return _Par3; }
	        set { _Par3 = value; }
	    }
	    /// <summary>
	    /// Obyek untuk menampung nilai parameter 4
	    /// </summary>
	    public object Par4
	    {
	        get { return _Par4; }
	        set { _Par4 = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Halaman
	    /// </summary>
	    public int Hal
	    {
	        get
	        {
	            // A stored 0 counts as "not set": the first read replaces it with 1 and keeps it,
	            // so Hal is never read back as 0. Assigning 0 again just resets it to 1 on the
	            // next read, while any other number, negative ones included, is returned
	            // unchanged.
	            if (_Hal == 0)
	            {
	                try
	                {
                        _Hal = 1;
	                }
	                catch (Exception) { }
	            }
	            return _Hal;
	        }
	        set { _Hal = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari User
	    /// </summary>
	    public string User
	    {
	        get
	        {
	            return _User;
	        }
	        set { _User = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Idxsko
	    /// </summary>
	    public string Idxsko
	    {
	        get
	        {
	            return _Idxsko;
	        }
	        set { _Idxsko = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Nosko
	    /// </summary>
	    public string Nosko
	    {
	        get
	        {
	            return _Nosko;
	        }
	        set { _Nosko = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Tglsko
	    /// </summary>
	    public string Tglsko
	    {
	        get
	        {
	            return _Tglsko;
	        }
	        set { _Tglsko = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Unit
	    /// </summary>
	    public string Unit
	    {
	        get
	        {
	            return _Unit;
	        }
	        set { _Unit = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Unitkey
	    /// </summary>
	    public string Unitkey
	    {
	        get
	        {
	            return _Unitkey;
	        }
	        set { _Unitkey = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Kdunit
	    /// </summary>
	    public string Kdunit
	    {
	        get
	        {
	            return _Kdunit;
	        }
	        set { _Kdunit = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Nmunit
	    /// </summary>
	    public string Nmunit
	    {
	        get
	        {
	            return _Nmunit;
	        }
	        set { _Nmunit = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Unitkeyskpd
	    /// </summary>
	    public string Unitkeyskpd
	    {
	        get
	        {
	            return _Unitkeyskpd;
	        }
	        set { _Unitkeyskpd = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Kdunitskpd
	    /// </summary>
	    public string Kdunitskpd
	    {
	        get
	        {
	            return _Kdunitskpd;
	        }
	        set { _Kdunitskpd = value; }
	    }
	    /// <summary>
	    /// Untuk menampung value dari Nmunitskpd
	    /// </summary>
	    public string Nmunitskpd
	    {
	        get
	        {
	            return _Nmunitskpd;
	        }
	        set { _Nmunitskpd = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Uraian
	    /// </summary>
	    public string Uraian
	    {
	        get
	        {
	            return _Uraian;
	        }
	        set { _Uraian = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Sufix
	    /// </summary>
	    public string Sufix
	    {
	        get
	        {
	            return _Sufix;
	        }
	        set { _Sufix = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kota
	    /// </summary>
	    public string Kota
	    {
	        get
	        {
	            return _Kota;
	        }
	        set { _Kota = value; }
	    }

	    #endregion

	    #region Nosah property

	    private string _Nosah;

	    /// <summary>
	    /// Untuk menampung value dari Nosah
	    /// </summary>
	    public string Nosah
	    {
	        get { return _Nosah; }
	        set { _Nosah = value; }
	    }
	    #endregion

	    #region Tanggal property

	    private DateTime _Tanggal;
	    private DateTime _Tgl;
	    private DateTime _Tgl1;
	    private DateTime _Tgl2;
	    private DateTime _Tglspj;
	    private DateTime _Tglpostnrc;

	    /// <summary>
	    /// Untuk menampung value dari Tanggal
	    /// </summary>
	    public DateTime Tanggal
	    {
	        get { return _Tanggal; }
	        set { _Tanggal = value; }
	    }

	    public DateTime Tgl
	    {
	        get { return _Tgl; }
	        set { _Tgl = value; }
	    }

	    public DateTime Tgl1
	    {
	        get { return _Tgl1; }
	        set { _Tgl1 = value; }
	    }

	    public DateTime Tgl2
	    {
	        get { return _Tgl2; }
	        set { _Tgl2 = value; }
	    }

	    public DateTime Tglspj
	    {
	        get { return _Tglspj; }
	        set { _Tglspj = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglpostnrc
	    /// </summary>
	    public DateTime Tglpostnrc
	    {
	        get { return _Tglpostnrc; }
	        set { _Tglpostnrc = value; }
	    }

	    #endregion

	    #region Kdtahun property
	    private string _Kdtahun;

	    /// <summary>
	    /// Untuk menampung value dari Kdtahun
	    /// </summary>
	    public string Kdtahun
	    {
	        get { return _Kdtahun; }
	        set { _Kdtahun = value; }
	    }
	    #endregion

	    #region Nmtahun property
	    private string _Nmtahun;

	    /// <summary>
	    /// Untuk menampung value dari Nmtahun
	    /// </summary>
	    public string Nmtahun
	    {
	        get { return _Nmtahun; }
	        set { _Nmtahun = value; }
	    }
	    #endregion

	    #region Uruskerja property
	    private string _Uruskey;
	    private string _Kdurus;
	    private string _Nmurus;

	    /// <summary>
	    /// Untuk menampung value dari Uruskerja
	    /// </summary>
	    public string Uruskey
	    {
	        get { return _Uruskey; }
	        set { _Uruskey = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kdurus
	    /// </summary>
	    public string Kdurus
	    {
	        get { return _Kdurus; }
	        set { _Kdurus = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nmurus
	    /// </summary>
	    public string Nmurus
	    {
	        get { return _Nmurus; }
	        set { _Nmurus = value; }
	    }
	    #endregion

	    #region Kdtahap property

	    private string _Kdtahap;

	    /// <summary>
	    /// Untuk menampung value dari Kdtahap
	    /// </summary>
	    public string Kdtahap
	    {
	        get
	        {
	            // Read lazily: while the field is null, each read tries the session key "KDTAHAP".
	            // If there is no current HTTP context, or the session value is not a string, the
	            // exception is swallowed, the field stays null and the next read tries again. An
	            // explicit set, even to an empty string, stops the session lookup.
	            if (_Kdtahap == null)
	            {
	                try
	                {
	                    _Kdtahap = (string) HttpContext.Current.Session["KDTAHAP"];
	                }
	                catch (Exception){}
	            }
	            return _Kdtahap;
	        }
	        set { _Kdtahap = value; }
	    }

	    /// <summary>
	    /// Alias of Kdtahap, so a report listing either "Tahap" or "Kdtahap" reaches the same
	    /// value, including the session fallback. GetFilters adds no row for either name, so this
	    /// value comes only from the session or from code.
	    /// </summary>
	    public string Tahap
	    {
	        get { return Kdtahap; }
	        set { Kdtahap = value; }
	    }
	    #endregion

	    #region Kdkhusus property

	    private string _Kdkhusus;
	    private string _Nmkhusus;
	    private string _Kdstatus;
	    private string _Kodestatus;
	    private string _Lblstatus;
	    private string _Jnsrek;

	    /// <summary>
	    /// Untuk menampung value dari Kdkhusus
	    /// </summary>
	    public string Kdkhusus
	    {
	        get { return _Kdkhusus; }
	        set { _Kdkhusus = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nmkhusus
	    /// </summary>
	    public string Nmkhusus
	    {
	        get { return _Nmkhusus; }
	        set { _Nmkhusus = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kdstatus
	    /// </summary>
	    public string Kdstatus
	    {
	        get { return _Kdstatus; }
	        set { _Kdstatus = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kodestatus
	    /// </summary>
	    public string Kodestatus
	    {
	        get { return _Kodestatus; }
	        set { _Kodestatus = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Lblstatus
	    /// </summary>
	    public string Lblstatus
	    {
	        get { return _Lblstatus; }
	        set { _Lblstatus = value; }
	    }

	    public string Jnsrek
	    {
	        get { return _Jnsrek; }
	        set { _Jnsrek = value; }
	    }

        private string _Jnsdp;

	    public string Jnsdp
	    {
	        get { return _Jnsdp; }
	        set { _Jnsdp = value; }
	    }
	    #endregion

	    #region Tgldok property

	    private string _Kddok;
	    private string _Nmdok;
	    private DateTime _Tglakas;

	    /// <summary>
	    /// Untuk menampung value dari Kddok
	    /// </summary>
	    public string Kddok
	    {
	        get { return _Kddok; }
	        set { _Kddok = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nmdok
	    /// </summary>
	    public string Nmdok
	    {
	        get { return _Nmdok; }
	        set { _Nmdok = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglakas
	    /// </summary>
	    public DateTime Tglakas
	    {
	        get { return _Tglakas; }
	        set { _Tglakas = value; }
	    }
	    #endregion

	    #region Mtglevel property

	    /// <summary>
	    /// Starts at "5". Kdlevel and Level below read and write this same field, so all three
	    /// names see one value, and the level combo built in GetFilters for any of them binds to
	    /// Mtglevel.
	    /// </summary>
	    private string _Mtglevel = "5";
	    private string _Levunit;
	    private string _Nmlevel;

	    /// <summary>
	    /// Untuk menampung value dari Mtglevel
	    /// </summary>
	    public string Mtglevel
	    {
	        get { return _Mtglevel; }
	        set { _Mtglevel = value; }
	    }
	    public string Kdlevel
	    {
	        get { return Mtglevel; }
	        set { Mtglevel = value; }
	    }
	    public string Level
	    {
	        get { return Mtglevel; }
	        set { Mtglevel = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Levunit
	    /// </summary>
	    public string Levunit
	    {
	        get { return _Levunit; }
	        set { _Levunit = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nmlevel
	    /// </summary>
	    public string Nmlevel
	    {
	        get { return _Nmlevel; }
	        set { _Nmlevel = value; }
	    }
	    #endregion

	    #region Kode program kegiatan unit
	    private string _Blkprgrm;
	    private string _Idprgrm;
	    private string _Nuprgrm;
	    private string _Nmprgrm;
	    private string _Pgrmunit;
	    private string _Kdkegunit;
	    private string _Nmkegunit;
	    private string _Nukeg;

	    /// <summary>
	    /// Untuk menampung value dari Blkprgrm
	    /// </summary>
	    public string Blkprgrm
	    {
	        get { return _Blkprgrm; }
	        set { _Blkprgrm = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Idprgrm
	    /// </summary>
	    public string Idprgrm
	    {
	        get { return _Idprgrm; }
            set { _Idprgrm = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nuprgrm
	    /// </summary>
	    public string Nuprgrm
	    {
	        get { return _Nuprgrm; }
	        set { _Nuprgrm = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nmprgrm
	    /// </summary>
	    public string Nmprgrm
	    {
	        get { return _Nmprgrm; }
	        set { _Nmprgrm = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Pgrmunit
	    /// </summary>
	    public string Pgrmunit
	    {
	        get { return _Pgrmunit; }
	        set { _Pgrmunit = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kdkegunit
	    /// </summary>
	    public string Kdkegunit
	    {
	        get { return _Kdkegunit; }
	        set { _Kdkegunit = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nmkegunit
	    /// </summary>
	    public string Nmkegunit
	    {
	        get { return _Nmkegunit; }
	        set { _Nmkegunit = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nukeg
	    /// </summary>
	    public string Nukeg
	    {
	        get { return _Nukeg; }
	        set { _Nukeg = value; }
	    }
	    #endregion

	    #region Kode dokumen DPA
	    private string _Idxdask;
	    private string _Nodask;
	    private DateTime _Tgldask;

	    /// <summary>
	    /// Untuk menampung value dari Idxdask
	    /// </summary>
	    public string Idxdask
	    {
	        get { return _Idxdask; }
	        set { _Idxdask = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nodask
	    /// </summary>
	    public string Nodask
	    {
	        get { return _Nodask; }
	        set { _Nodask = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tgldask
	    /// </summary>
	    public DateTime Tgldask
	    {
	        get { return _Tgldask; }
	        set { _Tgldask = value; }
	    }
	    #endregion

	    #region Kode dokumen DPA Lanjutan
	    private string _Idxdaskl;
	    private DateTime _Tglskdpa;

	    /// <summary>
	    /// Untuk menampung value dari Idxdaskl
	    /// </summary>
	    public string Idxdaskl
	    {
	        get { return _Idxdaskl; }
	        set { _Idxdaskl = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglskdpa
	    /// </summary>
	    public DateTime Tglskdpa
	    {
	        get { return _Tglskdpa; }
	        set { _Tglskdpa = value; }
	    }
	    #endregion

	    #region Idxdaskb property

	    private string _Idxdaskb;

	    /// <summary>
	    /// Untuk menampung value dari Idxdaskb
	    /// </summary>
	    public string Idxdaskb
	    {
	        get { return _Idxdaskb; }
	        set { _Idxdaskb = value; }
	    }
	    #endregion

	    #region Idxdaskd property

	    private string _Idxdaskd;

	    /// <summary>
	    /// Untuk menampung value dari Idxdaskd
	    /// </summary>
	    public string Idxdaskd
	    {
	        get { return _Idxdaskd; }
	        set { _Idxdaskd = value; }
	    }
	    #endregion

	    #region Idxdaskr property

	    private string _Idxdaskr;

	    /// <summary>
	    /// Untuk menampung value dari Idxdaskr
	    /// </summary>
	    public string Idxdaskr
	    {
	        get { return _Idxdaskr; }
	        set { _Idxdaskr = value; }
	    }
	    #endregion

	    #region Idxdaskrtl property

	    private string _Idxdaskrtl;

	    /// <summary>
	    /// Untuk menampung value dari Idxdaskrtl
	    /// </summary>
	    public string Idxdaskrtl
	    {
	        get { return _Idxdaskrtl; }
	        set { _Idxdaskrtl = value; }
	    }
	    #endregion

	    #region Data Kode Transaksi

	    private int _Idxkode;

	    /// <summary>
	    /// Untuk menampung value dari Idxkode
	    /// </summary>
	    public int Idxkode
	    {
	        get
	        {
	            // Read lazily: while the value is 0, each read tries to parse the request
	            // parameter "kode" as an int. A missing or non-numeric "kode" throws inside the
	            // try, leaves 0 and is retried on the next read. Jkas reads the same "kode"
	            // parameter, but as a raw string.
	            if (_Idxkode == 0)
	            {
	                try
	                {
	                    _Idxkode = int.Parse(HttpContext.Current.Request["kode"]);
	                }
	                catch (Exception) { }
	            }
	            return _Idxkode;
	        }
	        set { _Idxkode = value; }
	    }

	    #endregion

	    #region Kdbelanja property

	    private int _Kdbelanja;

	    /// <summary>
	    /// Untuk menampung value dari Kdbelanja
	    /// </summary>
	    public int Kdbelanja
	    {
	        get { return _Kdbelanja; }
	        set { _Kdbelanja = value; }
	    }
	    #endregion

	    #region Par property

	    private string _Par;

	    /// <summary>
	    /// Untuk menampung value dari Par
	    /// </summary>
	    public string Par
	    {
	        get { return _Par; }
	        set { _Par = value; }
	    }
	    #endregion

	    #region Pptk property

	    private string _Pptk;

	    /// <summary>
	    /// Untuk menampung value dari Pptk
	    /// </summary>
	    public string Pptk
	    {
	        get { return _Pptk; }
	        set { _Pptk = value; }
	    }
	    #endregion

	    #region Notbp property

	    private string _Notbp;

	    /// <summary>
	    /// Unlike the other DateTime fields, which start at DateTime.MinValue, these document dates
	    /// start at today's date. The datetime branch in GetFilters swaps in GetDate() only for
	    /// default(DateTime), so these fields skip that swap and show the real current date,
	    /// including the current calendar year.
	    /// </summary>
	    private DateTime _Tgltbp = DateTime.Today;
	    private string _Uraitbp;
	    private string _Nosts;
	    private DateTime _Tglsts = DateTime.Today;
	    private string _Nobpk;
	    private DateTime _Tglbpk = DateTime.Today;
	    private string _Nospp;
	    private string _Nospps;
	    private DateTime _Tgspp = DateTime.Today;
	    private string _Kdspmu;
	    private string _Nospm;
	    private DateTime _Tglspm = DateTime.Today;
	    private string _Nobuku;
	    private DateTime _Tglbuku = DateTime.Today;
	    private string _Nopanjar;
	    private DateTime _Tglpanjar = DateTime.Today;
	    private string _Nobkpajak;
	    private DateTime _Tglbkpajak = DateTime.Today;
	    private string _Nodp;
	    private DateTime _Tgldp = DateTime.Today;
	    private string _Nosalur;
	    private string _Nosp2d;
	    private string _Nosp2ds;
	    private DateTime _Tglsp2d = DateTime.Today;
	    private string _Nobukas;
	    private string _Nospj;
	    private string _Spj;
	    private string _Keybend;
	    private string _Jnsbend;
	    private int _Kd_bulan;
	    private int _Kd_bulan0;
	    private string _Nmperiode;
	    private int _Kdperiode;
	    private string _Ket_bulan;


	    /// <summary>
	    /// Untuk menampung value dari Notbp
	    /// </summary>
	    public string Notbp
	    {
	        get { return _Notbp; }
	        set { _Notbp = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tgltbp
	    /// </summary>
	    public DateTime Tgltbp
	    {
	        get { return _Tgltbp; }
	        set { _Tgltbp = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Uraitbp
	    /// </summary>
	    public string Uraitbp
	    {
	        get { return _Uraitbp; }
	        set { _Uraitbp = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nosts
	    /// </summary>
	    public string Nosts
	    {
	        get { return _Nosts; }
	        set { _Nosts = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglsts
	    /// </summary>
	    public DateTime Tglsts
	    {
	        get { return _Tglsts; }
	        set { _Tglsts = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nobpk
	    /// </summary>
	    public string Nobpk
	    {
	        get { return _Nobpk; }
	        set { _Nobpk = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglbpk
	    /// </summary>
	    public DateTime Tglbpk
	    {
	        get { return _Tglbpk; }
	        set { _Tglbpk = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nospp
	    /// </summary>
	    public string Nospp
	    {
	        get { return _Nospp; }
	        set { _Nospp = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nospps
	    /// </summary>
	    public string Nospps
	    {
	        get { return _Nospps; }
	        set { _Nospps = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tgspp
	    /// </summary>
	    public DateTime Tgspp
	    {
	        get { return _Tgspp; }
	        set { _Tgspp = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kdspmu
	    /// </summary>
	    public string Kdspmu
	    {
	        get { return _Kdspmu; }
	        set { _Kdspmu = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nospm
	    /// </summary>
	    public string Nospm
	    {
	        get { return _Nospm; }
	        set { _Nospm = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglspm
	    /// </summary>
	    public DateTime Tglspm
	    {
	        get { return _Tglspm; }
	        set { _Tglspm = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nobuku
	    /// </summary>
	    public string Nobuku
	    {
	        get { return _Nobuku; }
	        set { _Nobuku = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglbuku
	    /// </summary>
	    public DateTime Tglbuku
	    {
	        get { return _Tglbuku; }
	        set { _Tglbuku = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nopanjar
	    /// </summary>
	    public string Nopanjar
	    {
	        get { return _Nopanjar; }
	        set { _Nopanjar = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglpanjar
	    /// </summary>
	    public DateTime Tglpanjar
	    {
	        get { return _Tglpanjar; }
	        set { _Tglpanjar = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nobkpajak
	    /// </summary>
	    public string Nobkpajak
	    {
	        get { return _Nobkpajak; }
	        set { _Nobkpajak = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglbkpajak
	    /// </summary>
	    public DateTime Tglbkpajak
	    {
	        get { return _Tglbkpajak; }
	        set { _Tglbkpajak = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nodp
	    /// </summary>
	    public string Nodp
	    {
	        get { return _Nodp; }
	        set { _Nodp = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tgldp
	    /// </summary>
	    public DateTime Tgldp
	    {
	        get { return _Tgldp; }
	        set { _Tgldp = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nosalur
	    /// </summary>
	    public string Nosalur
	    {
	        get { return _Nosalur; }
	        set { _Nosalur = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nosp2d
	    /// </summary>
	    public string Nosp2d
	    {
	        get { return _Nosp2d; }
	        set { _Nosp2d = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nosp2ds
	    /// </summary>
	    public string Nosp2ds
	    {
	        get { return _Nosp2ds; }
	        set { _Nosp2ds = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglsp2d
	    /// </summary>
	    public DateTime Tglsp2d
	    {
	        get { return _Tglsp2d; }
	        set { _Tglsp2d = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nobukas
	    /// </summary>
	    public string Nobukas
	    {
	        get { return _Nobukas; }
	        set { _Nobukas = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nospj
	    /// </summary>
	    public string Nospj
	    {
	        get { return _Nospj; }
	        set { _Nospj = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Spj
	    /// </summary>
	    public string Spj
	    {
	        get { return _Spj; }
	        set { _Spj = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Keybend
	    /// </summary>
	    public string Keybend
	    {
	        get { return _Keybend; }
	        set { _Keybend = value; }
	    }
	    /// <summary>
	    /// Alias of Keybend. GetFilters builds the same "Keybend=Bendahara" row for either name, so
	    /// the selection always lands in Keybend.
	    /// </summary>
	    public string Bend
	    {
	        get { return Keybend; }
	        set { Keybend = value; }
	    }


	    /// <summary>
	    /// Untuk menampung value dari Jnsbend
	    /// </summary>
	    public string Jnsbend
	    {
	        get
	        {
	            // Read lazily from the request parameter "bend" while the field is null. When the
	            // parameter is absent the field stays null and the request is read again next
	            // time. GetFilters passes this value to int.TryParse to decide whether to filter
	            // the bendahara list.
	            if (_Jnsbend == null)
	            {
	                try
	                {
	                    _Jnsbend = HttpContext.Current.Request["bend"];
	                }
	                catch (Exception) { }
	            }
	            return _Jnsbend;
	        }
	        set { _Jnsbend = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kd_bulan
	    /// </summary>
	    public int Kd_bulan
	    {
	        get { return _Kd_bulan; }
	        set { _Kd_bulan = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kd_bulan0
	    /// </summary>
	    public int Kd_bulan0
	    {
	        get { return _Kd_bulan0; }
	        set { _Kd_bulan0 = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nmperiode
	    /// </summary>
	    public string Nmperiode
	    {
	        get { return _Nmperiode; }
	        set { _Nmperiode = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Kdperiode
	    /// </summary>
	    public int Kdperiode
	    {
	        get { return _Kdperiode; }
	        set { _Kdperiode = value; }
	    }

	    /// <summary>
	    /// Periode and Triwulan below both read and write Kdperiode, so the single Kdperiode combo
	    /// in GetFilters serves reports that list any of the three names.
	    /// </summary>
	    public int Periode
	    {
	        get { return Kdperiode; }
	        set { Kdperiode = value; }
	    }

	    public int Triwulan
	    {
	        get { return Kdperiode; }
	        set { Kdperiode = value; }
	    }

		/// <summary>
		/// Blnawal and Blnakhir, like Bln and Bulan further down, all read and write Kd_bulan. The
		/// row GetFilters builds for the field name "Blnakhir", however, binds Kd_bulan0, so the
		/// property Blnakhir and the Blnakhir filter row hold different values.
		/// </summary>
		public int Blnawal { get { return Kd_bulan; } set { Kd_bulan = value; } }
		public int Blnakhir { get { return Kd_bulan; } set { Kd_bulan = value; } }

	    /// <summary>
	    /// Untuk menampung value dari Ket_bulan
	    /// </summary>
	    public string Ket_bulan
	    {
	        get { return _Ket_bulan; }
	        set { _Ket_bulan = value; }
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
	    #endregion

	    #region Norekb property
	    private string _Norekb;

	    /// <summary>
	    /// Untuk menampung value dari Norekb
	    /// </summary>
	    public string Norekb
	    {
	        get { return _Norekb; }
	        set { _Norekb = value; }
	    }
	    #endregion

	    #region Tglkas property
	    private DateTime _Tglkas;

	    /// <summary>
	    /// Untuk menampung value dari Tglkas
	    /// </summary>
	    public DateTime Tglkas
	    {
	        get { return _Tglkas; }
	        set { _Tglkas = value; }
	    }
	    #endregion

	    #region Awal property
	    /// <summary>
	    /// Awal and Akhir start at DateTime.MinValue. If a report lists them as datetime fields and
	    /// they were never set, GetFilters displays GetDate() in their place.
	    /// </summary>
	    private DateTime _Awal;

	    public DateTime Awal
	    {
	        get { return _Awal; }
	        set { _Awal = value; }
	    }
	    #endregion

	    #region Akhir property
	    private DateTime _Akhir;

	    public DateTime Akhir
	    {
	        get { return _Akhir; }
	        set { _Akhir = value; }
	    }
	    #endregion

	    #region Kode proper
	    private string _Kode;

	    /// <summary>
	    /// Untuk menampung value dari Kode
	    /// </summary>
	    public string Kode
	    {
	        get { return _Kode; }
	        set { _Kode = value; }
	    }
	    #endregion

	    #region Nip property
	    private string _Nip;
	    private string _Nip2;
	    private string _Nama;

	    /// <summary>
	    /// Untuk menampung value dari Nip
	    /// </summary>
	    public string Nip
	    {
	        get { return _Nip; }
	        set { _Nip = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nip2
	    /// </summary>
	    public string Nip2
	    {
	        get { return _Nip2; }
	        set { _Nip2 = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Nama
	    /// </summary>
	    public string Nama
	    {
	        get { return _Nama; }
	        set { _Nama = value; }
	    }
	    #endregion

	    #region Tglawal property
	    private DateTime _Tglawal;
	    private DateTime _Tglakhir;

	    /// <summary>
	    /// Untuk menampung value dari Tglawal
	    /// </summary>
	    public DateTime Tglawal
	    {
	        get { return _Tglawal; }
	        set { _Tglawal = value; }
	    }

	    /// <summary>
	    /// Untuk menampung value dari Tglakhir
	    /// </summary>
	    public DateTime Tglakhir
	    {
	        get { return _Tglakhir; }
	        set { _Tglakhir = value; }
	    }
	    #endregion

	    #region Jkas property
	    private string _Jkas;

	    public string Jkas
	    {
	        get
	        {
	            // Filled from the same request parameter "kode" as Idxkode, but kept as a string
	            // with no parsing, so a non-numeric "kode" still reaches this property.
	            if (_Jkas == null)
	            {
	                try
	                {
	                    _Jkas = HttpContext.Current.Request["kode"];
	                }
	                catch (Exception) { }
	            }
	            return _Jkas;
	        }
	        set { _Jkas = value; }
	    }
	    #endregion

        #region Kode Matang Buku
        private string _Mtgkey;

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        #endregion

        #region Kode Perundangan D
        private string _Kdper;
        private string _KdperdObjek;

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }        
        public string KdperdObjek
        {
            get { return _KdperdObjek; }
            set { _KdperdObjek = value; }
        }
        #endregion

        #region Nmper property
        private string _Nmper;

	    /// <summary>
	    /// Untuk menampung value dari Nmper
	    /// </summary>
	    public string Nmper
	    {
	        get { return _Nmper; }
	        set { _Nmper = value; }
	    }
	    #endregion

	    #region Norekbkas property
	    private string _Norekbkas;

	    /// <summary>
	    /// Untuk menampung value dari Norekbkas
	    /// </summary>
	    public string Norekbkas
	    {
	        get { return _Norekbkas; }
	        set { _Norekbkas = value; }
	    }
	    #endregion

	    #region Zkode property
	    /// <summary>
	    /// The Zkode filter row built in GetFilters binds Idxkode, not this property, so selecting
	    /// from that combo changes Idxkode and leaves Zkode as it was.
	    /// </summary>
	    private int _Zkode;

	    /// <summary>
	    /// Untuk menampung value dari Zkode
	    /// </summary>
	    public int Zkode
	    {
	        get { return _Zkode; }
	        set { _Zkode = value; }
	    }
	    #endregion

	    #region Kodespd property
	    /// <summary>
	    /// The row GetFilters builds for the field name "Kodespd" binds Idxkode, with the codes 2
	    /// to 5, so this property is not what that combo fills.
	    /// </summary>
	    private string _Kodespd;

	    /// <summary>
	    /// Untuk menampung value dari Kodespd
	    /// </summary>
	    public string Kodespd
	    {
	        get { return _Kodespd; }
	        set { _Kodespd = value; }
	    }
	    #endregion

	    #region Kddana property

	    private string _Kddana;
        private string _Nmdana;

	    /// <summary>
	    /// Untuk menampung value dari Kddana
	    /// </summary>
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
	    #endregion

	    #region Kdbank property
	    private string _Kdbank;

	    /// <summary>
	    /// Untuk menampung value dari Kdbank
	    /// </summary>
	    public string Kdbank
	    {
	        get { return _Kdbank; }
	        set { _Kdbank = value; }
	    }
	    #endregion

	    #region Nmbank property
	    private string _Nmbank;

	    /// <summary>
	    /// Untuk menampung value dari Nmbank
	    /// </summary>
	    public string Nmbank
	    {
	        get { return _Nmbank; }
	        set { _Nmbank = value; }
	    }
	    #endregion

	    #region Cabang property
	    private string _Cabang;

	    /// <summary>
	    /// Untuk menampung value dari Cabang
	    /// </summary>
	    public string Cabang
	    {
	        get { return _Cabang; }
	        set { _Cabang = value; }
	    }
	    #endregion

	    #region Jns_bend property
	    /// <summary>
	    /// Separate from Jnsbend: this field has no request fallback, and GetFilters never reads it
	    /// when building the bendahara list.
	    /// </summary>
	    private string _Jns_bend;

	    /// <summary>
	    /// Untuk menampung value dari Jns_bend
	    /// </summary>
	    public string Jns_bend
	    {
	        get { return _Jns_bend; }
	        set { _Jns_bend = value; }
	    }
	    #endregion

#endregion properties declarations
        /// <summary>
        /// Dapatkan tanggal berdasarkan tahun anggaran, default tanggal adalah tanggal sekarang,
        /// hanya tahunnya yg diganti dengan tahun anggaran.
        /// Jika tanggal hari ini tidak ada di tahun anggaran, maka dipakai tanggal sehari sebelumnya.
        /// </summary>
        /// <returns></returns>
        public  DateTime GetDate()
        {
            // The year comes from the configuration value "cur_thang" and is parsed outside the
            // try, so a missing or non-numeric setting throws to the caller. Month and day come
            // from the current date, so only the year changes.
            int Thang = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
            try
            {
                DateTime DateNow = DateTime.Now;
                int Bulan = DateNow.Month;
                int Hari = DateNow.Day;
                return new DateTime(Thang, Bulan, Hari);

            }
            catch (Exception)
            {
                // Reached when today's month and day do not exist in the configured year. For
                // example, on the leap day with a non-leap budget year the constructor throws, and
                // this retry uses the 28th of the same month.
                DateTime DateNow = DateTime.Now;
                int Bulan = DateNow.Month;
                int Hari = DateNow.Day - 1;  //kemarin
                return new DateTime(Thang, Bulan, Hari);
            }
        }

#region GetProperties methods
		/// <summary>
        /// GetProperties, mendapatkan konfigurasi view halaman bisa seperti text title, text title filter
        /// </summary>
        /// <returns></returns>
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            ViewListProperties pros = null;

            if (pros == null)
            {
                // A fresh properties object is built on each call. It sets the page and filter
                // titles, list mode and a 75% width.
                pros = new ViewListProperties();
				pros.TitlePage = "Laporan";
				pros.TitleFilter = "Parameter Laporan";
				pros.ModePage = ModesOFPage.List;
				pros.WidthPage = "75%";
				// Marks the Tanggal field as read-only in the dialog view.
				pros.ReadOnlyFields = new string[]{"Tanggal"};
			}
            return pros;
        }
#endregion GetProperties methods
#region Colomn methods
        /// <summary>
        /// Untuk generate header colomns pada gridview nanti berdasarkan tabel yg dipasang, juga berfungsi untuk mendefinisikan sort nya
        /// </summary>
        /// <returns></returns>
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
			// The dialog shows no grid, so an empty column collection is returned, and a new one
			// is built on each call.
			System.Web.UI.WebControls.DataControlFieldCollection dcfc = new System.Web.UI.WebControls.DataControlFieldCollection();
            return dcfc;
        }
#endregion Colomn methods
#region SetKey methods
		/// <summary>
		/// Fungsi sebelum kunci di set pada dao, bisa untuk memanipulasi kunci tsb sebelum digunakan
		/// </summary>
		/// <param name="page"></param>
		/// <param name="sender"></param>
        public void SetFormKey(System.Web.HttpContext page, Object sender)
        {
			// With suffix "akhir" the month is forced to 12, matching the month combo that
			// GetFilters locks to "12" in that case. Because Bln, Bulan, Blnawal and Blnakhir all
			// alias Kd_bulan, they read 12 as well.
			if(this.Sufix == "akhir" )
			{
				Kd_bulan = 12;
			}
            // The sender must be a DropDownList, or the cast throws. When the list's
            // DataValueField mentions Idxkode or Kdstatus, the single-document numbers are blanked
            // so a number picked under the previous type is not sent with the new one. The
            // multi-select Nosp2ds and Nospps are left as they are here, unlike in FilterClick.
            if (((System.Web.UI.WebControls.DropDownList)sender).DataValueField.Contains("Idxkode") || ((System.Web.UI.WebControls.DropDownList)sender).DataValueField.Contains("Kdstatus"))
            {
                Nosko = "";
                Nosah = "";
                Nosp2d = "";
                Nospj = "";
                Nospm = "";
                Nospp = "";
                Nosts = "";
                Notbp = "";
            }
        }
#endregion SetKey methods
    /// <summary>
    /// Fungsi sebelum parameter Key di set pada dao, bisa untuk memanipulasi Parameter Key tsb sebelum digunakan
    /// </summary>
    /// <param name="dc"></param>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // Acts only when the target control's runtime type name contains "Kegunit". Any
                // failure is swallowed by the catch below: no user in the session, or a missing
                // target property (GetProperty returns null). Values already copied before the
                // failure stay set and the rest are skipped.
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    // The logged-in user's Userkeg record is loaded by primary key. A null
                    // Unituserid becomes "", so the target receives a string either way.
                    var dataUser = (WebuserControl)GetAdapter().Session["DataUser"];
                    var userkeg = new UserkegControl();
                    userkeg.Userid = dataUser.Userid.Trim();
                    userkeg.Load("PK");
                    string userid = dataUser.Userid.Trim();
                    string unituser = (userkeg.Unituserid == null) ? "" : userkeg.Unituserid;
                    // Filtering by user applies only when the web setting "userkeg" is "Y" and the
                    // user's trimmed group id is not "1". Otherwise both user fields are set to
                    // empty strings, which leaves the lookup without a user restriction.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && dataUser.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unituser, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }
                    // Unit and stage are copied for every Kegunit control. Kdtahap may pull from
                    // the session "KDTAHAP" on this read.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
                else
                {
                    var dataUser = (WebuserControl)GetAdapter().Session["DataUser"];
                }
            }
            catch(Exception){}
        }
#region SetPage methods
        public void SetPageKey(System.Web.HttpContext page)
        {
            // User is always taken from the session's DataUser, trimmed, before any other check,
            // so it is set even for requests with form=1.
            var dataUser = (WebuserControl)GetAdapter().Session["DataUser"];
            User = dataUser.Userid.Trim();

            // When the request has form=1 the method stops here and skips the ppkd unit
            // assignment. GetFilters uses the same flag to disable most rows.
            if (page.Request["form"] == "1") 
            {
                return;
            }

            // The request must carry "name". For report names containing "ppkd" the unit is
            // replaced by the SKPKD unit from PemdaControl, and GetFilters then builds the
            // matching ppkd unit lookup for the Unitkey or Unit field.
            if(page.Request["name"].Contains("ppkd"))
            {
                DaftunitControl units = PemdaControl.GetSKPKD(GetAdapter());
                Unitkey = units.Unitkey;
                Kdunit = units.Kdunit;
                Nmunit = units.Nmunit;
            }
        }
#endregion SetPage methods
#region GeSfilters methods

        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
			// visible is false only when form is "1". It is passed to SetEnable on most rows, but
			// the Kdkegunit, Kdbelanja, Nip, Jnsrek, Kddok-free datetime and bool rows set their
			// own enablement or none at all.
			bool visible = page.Request["form"] != "1" ? true : false;

			ListItemCollection listKode = new ListItemCollection();
			listKode.Add(new ListItem("ALL", "ALL"));
			listKode.Add(new ListItem("PDF", "PDF"));
			listKode.Add(new ListItem("XLS", "XLS"));
			listKode.Add(new ListItem("DOC", "DOC"));

            // The format combo is always the first row and binds ReportType, with ALL, PDF, XLS
            // and DOC as both text and value.
            ParameterRow pr = new ParameterRow("ReportType=Tipe Report", listKode);
			pr.Width = 30;

			// The report file name is the request "name" plus ".rpt", so "abc" becomes "abc.rpt".
			// The row is read-only and is added only when the web setting VISRPTNAME is "1".
			ParameterRow pr1 = new ParameterRow("ReportName=Nama Report", page.Request["name"] + ".rpt");
			pr1.Width = 30;
			pr1.Editable = false;
			
			HashTableofParameterRow htp = new HashTableofParameterRow();
			htp.Add(pr, 1);
			if(WebsetControl.GetValset(page, "VISRPTNAME") == "1"){
				htp.Add(pr1, 2);
			}
			// mendapatkan nilai suffix
			string szSuffix = page.Request["suffix"];
			// The optional "suffix" parameter is split on commas into a Sufix combo in which each
			// part is both label and value; "awal,akhir" gives two options.
			// StringSplitOptions.None keeps empty parts, so "a,,b" adds an empty option. Picking
			// "akhir" locks the month row to 12 here and in SetFormKey.
			if(szSuffix != null && szSuffix != "")
			{
				string[] szSuffices = szSuffix.Split(new string[]{","}, StringSplitOptions.None);

				IList espuffices = new ArrayList();
				for(int k=0; k<szSuffices.Length; ++k)
				{
					espuffices.Add(new BaseParameter(szSuffices[k], szSuffices[k]));
				}
				htp.Add(new ParameterRow("Sufix", (int)CoreNET.Common.Base.ModeValue.COMBOBOX, espuffices, "Value=Field", 25).SetAllowRefresh());
			}

			// LoadParameter returns the report's parameter lines as "field=spec" strings. The
			// first line is a header whose text after "=" becomes the filter title when the label
			// ulbl_title_filter is found, so that line must exist and contain "=" followed by
			// text, or the indexing below throws.
			ArrayList ar = UtilityUI.LoadParameter((Page)page.CurrentHandler, page.Request["name"]);

			string[] temp = ar[0].ToString().Split(new string[]{"="}, StringSplitOptions.RemoveEmptyEntries);
			string field = temp[0];
            Label lbl_filter = (Label)UtilityUI.SearchControl((Control)page.CurrentHandler, "ulbl_title_filter");
            if (lbl_filter != null)
            {
                lbl_filter.Text = temp[1];
			}

			// The UI library is loaded from the application's bin folder by physical path before
			// any rows are built, and a missing file throws here.
			string path = ((Page)page.CurrentHandler).MapPath("~\\bin\\CoreNET.Common.UI.dll");
			Assembly.LoadFile(path);
			// Records the names that already have a row so that a repeated field yields one row
			// and the first spec wins. Hidden fields are not recorded, so a repeat that follows a
			// hidden entry can still add a row.
			ArrayList fields = new ArrayList();
			for(int k=1; k<ar.Count; k++)
			{
				if(ar[k].ToString().Trim() != "")
				{	
					// A spec reads "Field=type;label;width;x;visibility;default", split with empty
					// entries removed, so only the text between the first and second "=" is used.
					// For example, "Kota=string;City;40;;0;Jakarta" gives a visible text row
					// labelled City and sets Kota to "Jakarta" while it is null. Index 3 is not
					// read here.
					temp = ar[k].ToString().Split(new string[]{"="}, StringSplitOptions.RemoveEmptyEntries);
					field = temp[0];
					if(fields.Contains(field) == false)
					{
						string str = temp[1];
						string[] properties = str.Split(new string[]{";"}, StringSplitOptions.None);
						bool visiblePropertyField = true;
						// A fifth part equal to "-1" hides the field, and any other value or a
						// shorter spec keeps it visible.
						if(properties.Length > 4)
						{
							visiblePropertyField = (properties[4] != "-1" ? true : false);							
						}
						// The default in the sixth part is applied before the visibility check, so
						// hidden fields get it too. It is set only when the property currently
						// reads null, so int and DateTime properties never take it. A missing
						// property, or a string assigned to a non-string property, throws and is
						// swallowed.
						if(properties.Length > 5){
							try{
								object defvalue = this.GetType().GetProperty(field).GetValue(this, null);
								if(properties[5] != "" && defvalue == null){
									this.GetType().GetProperty(field).SetValue(this, properties[5], null);
								}
							}catch(Exception){}
						}
						if(visiblePropertyField)
						{							
							fields.Add(field);
							// Runs for each visible field, so the request "id" must be present and
							// parse as a long or GetFilters throws. Later branches also test this
							// "id" by its text prefix.
							long UnitId = long.Parse(page.Request["id"]);
							// The unit lookup is chosen by the first matching case. A report name
							// containing "ppkd" comes first, then names ending in "_uk", then ids
							// starting "1500307". Next comes an Idxkode equal to DPA, or from
							// DPA*10 to DPA*10+9, because integer division drops the last digit.
							// Any other report gets the plain unit lookup. Idxkode may be read
							// from the request "kode" at this point.
							if(field.Equals("Unitkey") || field.Equals("Unit"))
							{
                                if (page.Request["name"].Contains("ppkd"))
								{
                                    htp.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, true, false, true).SetAllowRefresh().SetEnable(visible));                                    
								}
								else if(page.Request["name"].Trim().EndsWith("_uk")){
									htp.Add(Util.ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this).SetAllowRefresh().SetEnable(visible));	// dokumen ~ DPAL
								}
								else if (page.Request["id"].StartsWith("1500307"))
								{
                                    htp.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this).SetAllowEmpty().SetAllowRefresh().SetEnable(visible));
								}
								else if(this.Idxkode == (int)TransaksiKode.DPA || this.Idxkode / 10 == (int)TransaksiKode.DPA)
								{
                                    htp.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, true, false, true).SetAllowRefresh().SetEnable(visible));
								}
								else
								{
                                    htp.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this).SetAllowRefresh().SetEnable(visible));
								}
							}
							else if(field.Equals("Unitkeysub"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupUnitkeySUB(page, this).SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("Unitkeyskpd"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupUnitkeyUk(page, this).SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("Idprgrm"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupPgrmunit(page, this).SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("Kdkegunit"))
							{
                                // This row gets no SetEnable call, so the form=1 flag does not
                                // disable it the way it does the other lookups.
                                htp.Add(Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this).SetAllowRefresh());
							}
							else if(field.Equals("Uruskey"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupUrusan(page, this).SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("Kdtahap") || field.Equals("Tahap") || field.Equals("Kdkhusus"))
							{
							}
							else if(field.Equals("Kddok") )
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupKddok(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Idxdask"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupDPArpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Idxdaskl"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupDPALrpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Idxsko"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupSpdrpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Idxsko2"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupSpdskpdRpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Notbp"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupTbp(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nobpk"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupBpkrpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nosts"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupStsRpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nospps"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupSppMulti(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nospp"))
							{
								// Reports whose id starts "4500605" get the second SPP lookup, and
								// all others get the standard one.
								if(page.Request["id"].StartsWith("4500605"))
								{                                    
                                    htp.Add(Util.ParameterRowValid49.GetRowLookupSpprpt2(page, this).SetAllowRefresh(false).SetEnable(visible));
								}
								else
								{
                                    htp.Add(Util.ParameterRowValid49.GetRowLookupSpprpt(page, this).SetAllowRefresh(false).SetEnable(visible));
								}
							}
							else if(field.Equals("Nospm"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupSpmrpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nosp2ds"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupSp2dMulti(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nosp2d"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupSp2drpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nobkpajak"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupBkpajakRpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nopanjar"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupPanjarRpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nobuku"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupBkbankRpt(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Kdbank"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupKdbank(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nodp"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupDp(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Nosalur"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupSalur(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Mtgkey"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupMatangRpt(page, this).SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("KdperdObjek"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupKdperdObjekRpt(page, this).SetAllowRefresh().SetEnable(visible));
							}							
							else if(field.Equals("Nospj"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupNospj(page, this).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Spj"))
							{
                                htp.Add(Util.ParameterRowValid49.GetRowLookupNospjrpt(page, this).SetAllowEmpty().SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Kdstatus"))
							{
                                // The Kdstatus combo is filled from StattrsControl.GetList("Rpt")
                                // and allows an empty choice. It is preselected to the current
                                // Kdstatus, and a change to it is one of the triggers that blank
                                // the document numbers in SetFormKey and FilterClick.
                                htp.Add(new ParameterRow("Kdstatus=Jenis Bukti", (int)ModeValue.COMBOBOX, StattrsControl.GetList("Rpt"), "Kdstatus=Lblstatus", 25).SetAllowEmpty().SetAllowRefresh().SetEnable(visible).SetValue(this.Kdstatus));
							}
							else if(field.Equals("Kdbelanja"))
							{
								// A fixed list of display text and code pairs. Code "1" has an
								// empty label, and the row is not refreshed on change.
								System.Collections.IList klist = new System.Collections.ArrayList();
								klist.Add(new BaseParameter("", "1"));
								klist.Add(new BaseParameter("Belanja langsung dan Tidak langsung", "2"));
								klist.Add(new BaseParameter("Gaji", "3"));
								htp.Add(new ParameterRow("Kdbelanja=Kode Belanja", (int)ModeValue.COMBOBOX, klist, "Value=Field", 25).SetAllowRefresh(false));
							}
							else if(field.Equals("Idxkode"))
							{
								// Reports whose id starts "45007" list only
								// ZkodeControl.GetList("Dp"). Every other report lists all Zkode
								// records, and both rows bind Idxkode.
								if(page.Request["id"].StartsWith("45007"))
								{
									htp.Add(new ParameterRow("Idxkode=Jenis Rekening", (int)ModeValue.COMBOBOX, ZkodeControl.GetList("Dp"), "Idxkode=Uraian", 35).SetAllowRefresh().SetEnable(visible));
								}
								else
								{
									IList zkodeList = BaseDataControl.GetList(new ZkodeControl());
									htp.Add(new ParameterRow("Idxkode=Jenis Rekening", (int)ModeValue.COMBOBOX, zkodeList, "Idxkode=Uraian", 35).SetAllowRefresh().SetEnable(visible));
								}
							}
							else if(field.Equals("Nip"))   //Nama Penandatangan
							{
								// The signer list is loaded for the Unitkey held when the row is
								// built, so it reflects whatever unit was set before GetFilters
								// ran.
								htp.Add(new ParameterRow("Nip=Nama", (int)ModeValue.COMBOBOX, PegawaiControl.GetList(this.Unitkey), "Nip=Nama", 50).SetAllowRefresh());
							} 
							else if(field.Equals("Keybend") || field.Equals("Bend"))
							{
								// When Jnsbend, taken from the request "bend", parses as an int,
								// the bendahara list is filtered by that number rewritten through
								// ToString, so "02" is passed as "2". A missing or non-numeric
								// value lists every bendahara of the unit. Either way the row
								// binds Keybend.
								int jns = 0;
								if( int.TryParse(Jnsbend, out jns) ){
									htp.Add(new ParameterRow("Keybend=Bendahara", (int)ModeValue.COMBOBOX, _cBend.GetList(this.Unitkey, jns.ToString()), "Keybend=Nipnama", 50).SetEditable(true).SetAllowRefresh().SetEnable(visible));
								}else{
									htp.Add(new ParameterRow("Keybend=Bendahara", (int)ModeValue.COMBOBOX, _cBend.GetList(this.Unitkey), "Keybend=Nipnama", 50).SetEditable(true).SetAllowRefresh().SetEnable(visible));
								}
							}
							else if(field.Equals("Bulan") || field.Equals("Bln") || field.Equals("Blnawal"))
							{

								// With suffix "akhir" the month combo is preset to "12" and
								// disabled, matching SetFormKey, which forces Kd_bulan to 12.
								// Otherwise the combo is editable and follows the form=1 flag.
								if(Sufix == "akhir")
								{
									htp.Add(new ParameterRow("Kd_bulan=Bulan", (int)ModeValue.COMBOBOX, BaseDataControl.GetList(new BulanControl()), "Kd_bulan=Ket_bulan", 25).SetAllowRefresh().SetValue("12").SetEnable(false));									
								}else
                                {
                                    htp.Add(new ParameterRow("Kd_bulan=Bulan", (int)ModeValue.COMBOBOX, BaseDataControl.GetList(new BulanControl()), "Kd_bulan=Ket_bulan", 25).SetAllowRefresh().SetEnable(visible));
								}
							}
							else if(field.Equals("Blnakhir"))
							{
								// This row binds Kd_bulan0, a field that no other row or alias
								// touches, so an end month can differ from Kd_bulan.
								htp.Add(new ParameterRow("Kd_bulan0=Bulan", (int)ModeValue.COMBOBOX, BaseDataControl.GetList(new BulanControl()), "Kd_bulan0=Ket_bulan", 25).SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("Periode") || field.Equals("Triwulan"))
							{								
								// Both names bind Kdperiode through the PeriodeControl list, the
								// same field the Periode and Triwulan properties alias.
								htp.Add(new ParameterRow("Kdperiode=Periode", (int)ModeValue.COMBOBOX, BaseDataControl.GetList(new PeriodeControl()), "Kdperiode=Nmperiode", 25).SetAllowRefresh().SetEnable(visible));
							}

							else if(field.Equals("Mtglevel") || field.Equals("Kdlevel") || field.Equals("Level"))
							{
								// All three level names bind Mtglevel, which starts at "5" when
								// nothing else sets it.
								htp.Add(new ParameterRow("Mtglevel=Level", (int)ModeValue.COMBOBOX, BaseDataControl.GetList(new StrurekControl()), "Mtglevel=Nmlevel", 25).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Norekb"))
							{
								htp.Add(new ParameterRow("Norekb=Rekening", (int)ModeValue.COMBOBOX, BaseDataControl.GetList(_cBkbkas), "Norekb=Norekbkas", 25).SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("Hal")){
								// Page number box limited to four characters. Its property reads 1
								// whenever it holds 0.
								htp.Add( new ParameterRowTextBox(page, this, "Hal=Halaman", true, 10 ).SetEnable(visible).SetLength(4) );
							}
							else if(field.Equals("Zkode"))
							{
								// The Zkode field name produces a row bound to Idxkode, filled
								// from ZkodeControl.GetList("Blj"), which allows an empty choice.
								htp.Add(new ParameterRow("Idxkode=Jenis Rekening", (int)ModeValue.COMBOBOX, ZkodeControl.GetList("Blj"), "Idxkode=Uraian", 25).SetAllowEmpty().SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("Jnsrek")){
								// Fixed three-way choice stored in Jnsrek as "1", "2" or "3". It
								// gets no SetEnable call.
								System.Collections.IList klist = new System.Collections.ArrayList();
								klist.Add(new BaseParameter("Rekening", "1"));
								klist.Add(new BaseParameter("Jenis", "2"));
								klist.Add(new BaseParameter("Kegiatan", "3"));
								htp.Add(new ParameterRow("Jnsrek=Tampilan Pembebanan", (int)ModeValue.COMBOBOX, klist, "Value=Field", 25).SetAllowRefresh(false));
							}
							else if (field.Equals("Blkprgrm"))
							{
								System.Collections.IList klist = new System.Collections.ArrayList();
								klist.Add(new BaseParameter("--ALL--", "0"));
								klist.Add(new BaseParameter("Non Urusan", "1"));
								klist.Add(new BaseParameter("Urusan SKPD", "2"));
								htp.Add(new ParameterRow("Blkprgrm=Urusan", (int)ModeValue.COMBOBOX, klist, "Value=Field", 25).SetAllowRefresh(false).SetEnable(visible));
							}
							else if (field.Equals("Levunit"))
							{
								System.Collections.IList klist = new System.Collections.ArrayList();
								klist.Add(new BaseParameter("Jenis Urusan", "1"));
								klist.Add(new BaseParameter("Urusan", "2"));
								klist.Add(new BaseParameter("Dinas/Unit/Satuan Kerja", "3"));
								klist.Add(new BaseParameter("Sub Satuan Kerja", "4"));
								htp.Add(new ParameterRow("Levunit=Level", (int)ModeValue.COMBOBOX, klist, "Value=Field", 25).SetAllowRefresh(false).SetEnable(visible));
							}
							else if(field.Equals("Kodespd"))
							{
								System.Collections.IList klist = new System.Collections.ArrayList();
								klist.Add(new BaseParameter("Belanja Langsung", "2"));
								klist.Add(new BaseParameter("Belanja Tidak Langsung Non Gaji", "3"));
								klist.Add(new BaseParameter("Belanja Tidak Langsung Gaji", "4"));
								klist.Add(new BaseParameter("Pembiayaan", "5"));
								// The Kodespd field name produces a row bound to Idxkode with the
								// codes 2 to 5, so it shares its target with the Idxkode and Zkode
								// rows.
								htp.Add(new ParameterRow("Idxkode=Kelompok", (int)ModeValue.COMBOBOX, klist, "Value=Field", 25).SetAllowRefresh().SetEnable(visible));
							}
							else if (field.Equals("Kddana"))
							{
								// Fixed code list in which "301" has an empty label and "304" is
								// labelled "--ALL--".
								System.Collections.IList klist = new System.Collections.ArrayList();
								klist.Add(new BaseParameter("", "301"));
								klist.Add(new BaseParameter("DAK", "303"));
								klist.Add(new BaseParameter("Pendamping DAK", "302"));
								klist.Add(new BaseParameter("--ALL--", "304"));
								htp.Add(new ParameterRow("Kddana=Kode Dana", (int)ModeValue.COMBOBOX, klist, "Value=Field", 25).SetAllowRefresh().SetEnable(visible));
							}
							else if(field.Equals("Kodestatus"))
							{
								// The Kodestatus field name binds Kdstatus with the codes 21 to
								// 24, plus 20 for "--ALL--", instead of the StattrsControl list
								// used for the Kdstatus name.
								System.Collections.IList klist = new System.Collections.ArrayList();
								klist.Add(new BaseParameter("UP", "21"));
								klist.Add(new BaseParameter("GU", "22"));
								klist.Add(new BaseParameter("TU", "23"));
								klist.Add(new BaseParameter("LS", "24"));
								klist.Add(new BaseParameter("--ALL--", "20"));
								htp.Add(new ParameterRow("Kdstatus=Jenis Bukti", (int)ModeValue.COMBOBOX, klist, "Value=Field", 25).SetAllowRefresh().SetEnable(visible));
							}
							else 
							{
								// The generic row takes its type from the first part of the spec.
								// The label defaults to the field name and the width to 95 unless
								// the spec provides them, and a non-numeric third part makes
								// int.Parse throw. For example, "Ket=int;Note;12" gives a numeric
								// row labelled Note, 12 wide.
								string str0 = properties[0];
								string label = field;
								int columnlength = 95;
								if(properties.Length > 1)
								{
									label = properties[1];
									if(properties.Length > 2)
									{
										columnlength = int.Parse(properties[2]);
									}
								}								
                                
								// Numeric types are matched case-sensitively ("int", "decimal",
								// "double"), while "datetime" is matched ignoring case. An "Int"
								// spec therefore falls through to a text row.
								if(str0.Equals("int")
									|| str0.Equals("decimal")
									|| str0.Equals("double"))
								{
									htp.Add(new ParameterRowNumeric(page, this, field+"="+label, columnlength).SetEnable(visible));
								}
								else if( str0.ToLower().Equals("datetime") ){
                                    // The Tglpostnrc field shows the posting date stored for the
                                    // current Unitkey with Kdposting "13", loaded by the Unitkey
                                    // column, and the row is read-only.
                                    if (field.Equals("Tglpostnrc"))
									{
										TglpostingControl gltpost = new TglpostingControl();
										gltpost.Unitkey = this.Unitkey;
										gltpost.Kdposting = "13";
										gltpost.Load(new string[]{"Unitkey"});
										htp.Add( new ParameterRow(field+"="+label, gltpost.Tglposting, 19,15).SetEnable(false) );
									}
									else
									{
										// The property must be a DateTime, or this unboxing
										// throws, since it is outside any try. A never-set value
										// (DateTime.MinValue) is shown as GetDate(), and date rows
										// are always enabled whatever the form=1 flag says.
										DateTime date1 = (DateTime)this.GetType().GetProperty(field).GetValue(this, null);
										date1 = (date1 == default(DateTime)) ? GetDate() : date1;
										htp.Add( new ParameterRow(field+"="+label, date1, 19,15).SetEnable(true) );
									}									
								}else if( str0.Equals("bool") ){
									// Bool rows always start unchecked, whatever the property
									// currently holds.
									htp.Add( new ParameterRow(field+"="+label, false, 20,30).SetEnable(visible) );
								}
								else
								{
									// Text rows always get width 95; the width parsed from the
									// spec is used only by numeric rows.
									htp.Add(new ParameterRowTextBox(page, this, field+"="+label, true, 95).SetEnable(visible));
								}
							}
						}
					}
				}
			}
			return htp;
        }
		
#endregion GetFilter methods
        /// <summary>
        /// Apa yg terjadi ketika tombol filter diklik
        /// </summary>
        /// <param name="sender"></param>
        public void FilterClick(object sender)
        {
			// The sender must be an ImageButton. Its CommandArgument is matched by substring, and
			// the first matching case wins, so an argument such as "Kdunitskpd" also counts as a
			// unit change. A unit change blanks the program and kegiatan fields plus every
			// document number, including the multi-select Nosp2ds and Nospps.
			if( ((ImageButton)sender).CommandArgument.Contains("Kdunit") ) {
				this.Idprgrm = "";
				this.Nuprgrm = "";
				this.Nmprgrm = "";
				this.Kdkegunit = "";
				this.Nukeg = "";
				this.Nmkegunit = "";

                this.Nosko = "";
                this.Nosah = "";
                this.Nosp2d = "";
                this.Nosp2ds = "";
                this.Nospj = "";
                this.Nospm = "";
                this.Nospp = "";
                this.Nospps = "";
                this.Nosts = "";
                this.Notbp = "";

            } else if (((ImageButton)sender).CommandArgument.Contains("Kdstatus") || ((ImageButton)sender).CommandArgument.Contains("Idxkode")) {
                // A change of status or transaction code keeps the program and kegiatan but blanks
                // all document numbers, since numbers picked for the old type would not match the
                // new one.
                this.Nosko = "";
                this.Nosah = "";
                this.Nosp2d = "";
                this.Nosp2ds = "";
                this.Nospj = "";
                this.Nospm = "";
                this.Nospp = "";
                this.Nospps = "";
                this.Nosts = "";
                this.Notbp = "";

            } else if (((ImageButton)sender).CommandArgument.Contains("Idprgrm"))
            {
                // A program change clears only the kegiatan fields, which depend on the chosen
                // program.
                this.Kdkegunit = "";
                this.Nukeg = "";
                this.Nmkegunit = "";
            }

        }

	}
}
#pragma warning restore 1591
