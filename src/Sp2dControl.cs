/*
 * Holds one SP2D record as settable properties and acts as its list-and-entry UI control, with
 * form rows, filters, columns and page titles. It also guards insert, update and delete with date
 * rules, settings read through WebsetControl, and lookups in the BKU controls. Static helpers sum
 * four detail controls into Afektasi, Potongan and Dibayar, and read single totals through named
 * Load statements. The request "id" decides draft or final mode, GU, UP and several title or
 * statement branches. SetPageKey copies the request "kode" and "bend" values and the session
 * "KDTAHAP" value into Idxkode, Jns_bend and Kdtahap, and most other methods branch on those three
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Serializable, so every field below, including the two helper controls and the prebuilt
    /// report URL, travels with the instance wherever the framework serializes it.
    /// </summary>
    [Serializable]
	public class Sp2dControl : BaseDataControlUIUniqueFieldEntry {
		/// <summary>
		/// Helper used only to build the Keybend combo list in GetEntries, from this record's
		/// Unitkey and Bend.
		/// </summary>
		protected	BendControl			_cBend          = new BendControl      ();
		/// <summary>
		/// Reused by FilterClick: its Kdp3 is set from a loaded contract, it is loaded by "PK", and
		/// its Kdp3, Nmp3 and Nminst are copied onto this record.
		/// </summary>
		protected	Daftphk3Control		_cDaftphk3      = new Daftphk3Control  ();

        private		int					_Kd_bulan;
        private		bool				_DetGaji;
        private		string				_Nokon;
        private		System.DateTime		_Tglkon         = System.DateTime.Today;
        private		System.DateTime		_Tglslskonk     = System.DateTime.Today;
        private		bool				_AllowEmptyKDP3 = true;
        private		string				_Kdunit;
        private		string				_Nmunit;
        private		string				_Unitkey;
        private		string				_Idprgrm;
        private		string				_Nuprgrm;
        private		string				_Nmprgrm;
        private		string				_Kdkegunit;
        private		string				_Nukeg;
        private		string				_Nukegunit;
        private		string				_Nmkegunit;
        private		string				_Kdtahap;
        private		int					_Idxkode;
        private		string				_Jns_bend;
        private		string				_Nmbkas;
        private		string				_Nobbantu;
        private		string				_Idxsko;
        private		string				_Nosko;
        private		System.DateTime		_Tglsko         = System.DateTime.Today;
        private		string				_Idxttd;
        private		string				_Kdp3;
        private		string				_Nmp3;
        private		string				_Nminst;
        private		string				_Kdstatus;
        private		string				_Keperluan;
        private		string				_Ketotor;
        private		string				_Keybend;
        private		string				_Nokontrak;
        private		string				_Noreg;
        private		string				_Nospm;
        private		string				_Penolakan;
        private		System.DateTime		_Tglspm         = System.DateTime.Today;
        /// <summary>
        /// Starts at DateTime's default value rather than today. Update, Delete and GetEntries test
        /// for exactly that value to tell whether a validation date has been set.
        /// </summary>
        private		System.DateTime		_Tglvalid       = new DateTime();
        private		string				_Nip;
        private		string				_Nosp2d;
        private		System.DateTime		_Tglsp2d        = System.DateTime.Today;
        private		string				_Uraistatus;
        private		string				_Lblstatus;
        private		string				_Uraian;
        private		decimal				_Nilai;
        private		string				_Mtgkey;
        private		decimal				_Afektasi;
        private		decimal				_Potongan;
        private		decimal				_Dibayar;
        /// <summary>
        /// Built in the field initializer from the current request's "id", so creating any
        /// instance, including the probe instances in the static helpers, needs a live
        /// HttpContext.Current. For an id of 123 the value is
        /// "PageReport1x0.aspx?id=123&amp;kode=&amp;name=SP2D&amp;bend=&amp;suffix=".
        /// </summary>
        private		string				_UrlRpt         = 
									"PageReport1x0.aspx?id=" + 
                                    System.Web.HttpContext.Current.Request["id"] + 
                                    "&kode=&name=SP2D&bend=&suffix=";
        private		System.DateTime		_Tglbilling     = System.DateTime.Today;

 	 	///<summary>
		/// COREATTR:Type=System.Int32 length=4 notnull=false  
		///</summary>
		public int Kd_bulan
		{
			get { return _Kd_bulan;  }
			set { _Kd_bulan = value; }
		}

		///<summary>
		/// COREATTR:Type=System.Boolean length=1 notnull=false  
		///</summary>
		public bool DetGaji
		{
			get { return _DetGaji;  }
			set { _DetGaji = value; }
		}
		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Nokon
		{
			get { return _Nokon;  }
			set { _Nokon = value; }
		}

		///<summary>
		/// COREATTR:Type=System.DateTime length=10 notnull=false  
		///</summary>
		public System.DateTime Tglkon
		{
			get { return _Tglkon;  }
			set { _Tglkon = value; }
		}

		///<summary>
		/// COREATTR:Type=System.DateTime length=10 notnull=false  
		///</summary>
		public System.DateTime Tglslskonk
		{
			get { return _Tglslskonk;  }
			set { _Tglslskonk = value; }
		}
		///<summary>
		/// COREATTR:Type=System.Boolean length=1 notnull=false  
		///</summary>
		public bool AllowEmptyKDP3
		{
			get { return _AllowEmptyKDP3;  }
			set { _AllowEmptyKDP3 = value; }
		}
		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=6 notnull=false  
		///</summary>
		public string Kdunit
		{
			get { return _Kdunit;  }
			set { _Kdunit = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=200 notnull=false  
		///</summary>
		public string Nmunit
		{
			get { return _Nmunit;  }
			set { _Nmunit = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Unitkey
		{
			get { return _Unitkey;  }
			set { _Unitkey = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=35 notnull=false  
		///</summary>
		public string Idprgrm
		{
			get { return _Idprgrm;  }
			set { _Idprgrm = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=200 notnull=false  
		///</summary>
		public string Nuprgrm
		{
			get { return _Nuprgrm;  }
			set { _Nuprgrm = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=200 notnull=false  
		///</summary>
		public string Nmprgrm
		{
			get { return _Nmprgrm;  }
			set { _Nmprgrm = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=35 notnull=false  
		///</summary>
		public string Kdkegunit
		{
			get { return _Kdkegunit;  }
			set { _Kdkegunit = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=150 notnull=false  
		///</summary>
		public string Nukeg
		{
			get { return _Nukeg;  }
			set { _Nukeg = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=200 notnull=false  
		///</summary>
		public string Nukegunit
		{
			get { return _Nukegunit;  }
			set { _Nukegunit = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=250 notnull=false  
		///</summary>
		public string Nmkegunit
		{
			get { return _Nmkegunit;  }
			set { _Nmkegunit = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=2 notnull=false  
		///</summary>
		public string Kdtahap
		{
			get { return _Kdtahap;  }
			set { _Kdtahap = value; }
		}

		///<summary>
		/// COREATTR:Type=System.Int32 length=4 notnull=false  
		///</summary>
		public int Idxkode
		{
			get { return _Idxkode;  }
			set { _Idxkode = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=1 notnull=false  
		///</summary>
		public string Jns_bend
		{
			get { return _Jns_bend;  }
			set { _Jns_bend = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=1 notnull=false  
		///</summary>
		public string Bend
		{
			// Bend reads the same backing field as Jns_bend, and its setter discards the value. To
			// change Bend, assign Jns_bend.
			get { return _Jns_bend;  }
            set { }
		}

		///<summary>
		/// COREATTR:Type=System.String length=200 notnull=false  
		///</summary>
		public string Nmbkas
		{
			get { return _Nmbkas;  }
			set { _Nmbkas = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Nobbantu
		{
			get { return _Nobbantu;  }
			set { _Nobbantu = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Idxsko
		{
			get { return _Idxsko;  }
			set { _Idxsko = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=50 notnull=false  
		///</summary>
		public string Nosko
		{
			get { return _Nosko;  }
			set { _Nosko = value; }
		}

		///<summary>
		/// COREATTR:Type=System.DateTime length=10 notnull=false  
		///</summary>
		public System.DateTime Tglsko
		{
			get { return _Tglsko;  }
			set { _Tglsko = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Idxttd
		{
			get { return _Idxttd;  }
			set { _Idxttd = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Kdp3
		{
			get { return _Kdp3;  }
			set { _Kdp3 = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=200 notnull=false  
		///</summary>
		public string Nmp3
		{
			get { return _Nmp3;  }
			set { _Nmp3 = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=100 notnull=false  
		///</summary>
		public string Nminst
		{
			get { return _Nminst;  }
			set { _Nminst = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=2 notnull=false  
		///</summary>
		public string Kdstatus
		{
			get { return _Kdstatus;  }
			set { _Kdstatus = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=500 notnull=false  
		///</summary>
		public string Keperluan
		{
			get { return _Keperluan;  }
			set { _Keperluan = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=150 notnull=false  
		///</summary>
		public string Ketotor
		{
			get { return _Ketotor;  }
			set { _Ketotor = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Keybend
		{
			get { return _Keybend;  }
			set { _Keybend = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Nokontrak
		{
			get { return _Nokontrak;  }
			set { _Nokontrak = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=10 notnull=false  
		///</summary>
		public string Noreg
		{
			get { return _Noreg;  }
			set { _Noreg = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Nospm
		{
			get { return _Nospm;  }
			set { _Nospm = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=1 notnull=false  
		///</summary>
		public string Penolakan
		{
			get { return _Penolakan;  }
			set { _Penolakan = value; }
		}

		///<summary>
		/// COREATTR:Type=System.DateTime length=10 notnull=false  
		///</summary>
		public System.DateTime Tglspm
		{
			get { return _Tglspm;  }
			set { _Tglspm = value; }
		}

		///<summary>
		/// COREATTR:Type=System.DateTime length=10 notnull=false  
		///</summary>
		public System.DateTime Tglvalid
		{
			get { return _Tglvalid;  }
			set { _Tglvalid = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Nip
		{
			get { return _Nip;  }
			set { _Nip = value; }
		}

		///<summary>
		/// COREATTR:Type=CoreNET.Common.Base.BaseParameter length=50 notnull=false  
		///</summary>
		public string Nosp2d
		{
			get { return _Nosp2d;  }
			set { _Nosp2d = value; }
		}

		///<summary>
		/// COREATTR:Type=System.DateTime length=10 notnull=false  
		///</summary>
		public System.DateTime Tglsp2d
		{
			get { return _Tglsp2d;  }
			set { _Tglsp2d = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=50 notnull=false  
		///</summary>
		public string Uraistatus
		{
			get { return _Uraistatus;  }
			set { _Uraistatus = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String notnull=false  
		///</summary>
		public string Lblstatus
		{
			get { return _Lblstatus;  }
            set { _Lblstatus = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String notnull=false  
		///</summary>
		public string Uraian
		{
			get { return _Uraian;  }
			set { _Uraian = value; }
		}

		///<summary>
		/// COREATTR:Type=System.Decimal length=15 notnull=false  
		///</summary>
		public decimal Nilai
		{
			// Besides user entry, the static GetSP2D* helpers read this field from the instance
			// that their named Load statement returns.
			get { return _Nilai;  }
			set { _Nilai = value; }
		}

		///<summary>
		/// COREATTR:Type=System.String length=20 notnull=false  
		///</summary>
		public string Mtgkey
		{
			get { return _Mtgkey;  }
			set { _Mtgkey = value; }
		}

		///<summary>
		/// COREATTR:Type=System.Decimal length=18 notnull=false  
		///</summary>
		public decimal Afektasi
		{
			// Filled by SetJumlahSP2D, from the first pass with Nojetra "21", and shown read-only
			// in edit mode by GetEntries.
			get { return _Afektasi;  }
			set { _Afektasi = value; }
		}

		///<summary>
		/// COREATTR:Type=System.Decimal length=18 notnull=false  
		///</summary>
		public decimal Potongan
		{
			// Filled by SetJumlahSP2D, from the second pass with Nojetra "23".
			get { return _Potongan;  }
			set { _Potongan = value; }
		}

		///<summary>
		/// COREATTR:Type=System.Decimal length=18 notnull=false  
		///</summary>
		public decimal Dibayar
		{
			// Derived as Afektasi minus Potongan in SetJumlahSP2D. It is negative when the
			// deductions exceed the first-pass total.
			get { return _Dibayar;  }
			set { _Dibayar = value; }
		}
		///<summary>
		/// COREATTR:Type=System.String notnull=false  
		///</summary>
		public string UrlRpt
		{
			get { return _UrlRpt;  }
			set { _UrlRpt = value; }
		}

		///<summary>
		/// COREATTR:Type=System.DateTime length=10 notnull=false  
		///</summary>
		public System.DateTime Tglbilling
		{
			get { return _Tglbilling;  }
			set { _Tglbilling = value; }
		}

        /// <summary>
        /// Fills a probe instance with the unit key, an empty Kdkegunit, the date and the SP2D
        /// number, then runs the "SP2DSKPD" load statement and returns the loaded Nilai. It returns
        /// 0 when Load gives back null.
        /// </summary>
        public static decimal GetSP2DSKPD(string ukey, DateTime tgl, string nosp2d) {
            Sp2dControl c = new Sp2dControl();
            c.Unitkey = ukey;
            c.Kdkegunit = "";
            // The date goes into Tglsko, not Tglsp2d, so the "SP2DSKPD" statement receives it as
            // that parameter.
            c.Tglsko = tgl;
            c.Nosp2d = nosp2d;
            c = (Sp2dControl)c.Load("SP2DSKPD");
            if (c != null) {
                return c.Nilai;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Passes an empty kdkegunit, so for idxkode 2 the general "Untilnow" total is used rather
        /// than the per-activity one.
        /// </summary>
        public static decimal GetSP2DKelompok(string ukey, int idxkode, System.DateTime tgl, string nospp) {
            return Sp2dControl.GetSP2DKelompokKeg(ukey, idxkode, "", tgl, nospp);
        }

        /// <summary>
        /// Fixes idxkode at 2, so the total always comes from Sp2ddetrControl and uses
        /// "UntilnowKeg" whenever kdkegunit is not empty.
        /// </summary>
        public static decimal GetSP2DKeg(string ukey, string kdkegunit, System.DateTime tgl, string nospp) {
            return Sp2dControl.GetSP2DKelompokKeg(ukey, 2, kdkegunit, tgl, nospp);
        }

        /// <summary>
        /// Chooses a detail control by idxkode: 1 uses Sp2ddetdControl, 2 uses Sp2ddetrControl, 3
        /// and 4 both use Sp2ddetrtlControl, and 5 uses Sp2ddetbControl. It sets the keys by
        /// reflection and sums "Nilai" through UtilityBO.GetTotal. Any other idxkode, for example 6
        /// or 7, matches no case and returns 0.
        /// </summary>
        private static decimal GetSP2DKelompokKeg(string ukey, int idxkode, string kdkegunit, System.DateTime tgl, string nosp2d) {
            IDataControl dc = null;
            decimal totSPD = 0;
            switch (idxkode) {
                case 1:
                    dc = new Sp2ddetdControl();
                    // Keys are set through reflection by property name, so each detail control
                    // must expose Unitkey, Tglsp2d and Nosp2d. GetProperty returns null for a
                    // missing name, and the following SetValue then throws NullReferenceException.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, ukey, null);
                    dc.GetType().GetProperty("Tglsp2d").SetValue(dc, tgl, null);
                    dc.GetType().GetProperty("Nosp2d").SetValue(dc, nosp2d, null);
                    totSPD = UtilityBO.GetTotal("Untilnow", dc, "Nilai");
                    break;
                case 2:
                    dc = new Sp2ddetrControl();
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, ukey, null);
                    dc.GetType().GetProperty("Tglsp2d").SetValue(dc, tgl, null);
                    dc.GetType().GetProperty("Kdkegunit").SetValue(dc, kdkegunit, null);
                    dc.GetType().GetProperty("Nosp2d").SetValue(dc, nosp2d, null);
                    // Selects the statement: an empty kdkegunit sums with "Untilnow", and any
                    // other value sums with "UntilnowKeg", which also takes the Kdkegunit just
                    // set.
                    if (kdkegunit == "") {
                        totSPD = UtilityBO.GetTotal("Untilnow", dc, "Nilai");
                    } else {
                        totSPD = UtilityBO.GetTotal("UntilnowKeg", dc, "Nilai");
                    }
                    break;
                case 3:
                case 4:
                    dc = new Sp2ddetrtlControl();
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, ukey, null);
                    dc.GetType().GetProperty("Tglsp2d").SetValue(dc, tgl, null);
                    dc.GetType().GetProperty("Nosp2d").SetValue(dc, nosp2d, null);
                    totSPD = UtilityBO.GetTotal("Untilnow", dc, "Nilai");
                    break;
                case 5:
                    dc = new Sp2ddetbControl();
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, ukey, null);
                    dc.GetType().GetProperty("Tglsp2d").SetValue(dc, tgl, null);
                    dc.GetType().GetProperty("Nosp2d").SetValue(dc, nosp2d, null);
                    totSPD = UtilityBO.GetTotal("Untilnow", dc, "Nilai");
                    break;
            }
            return totSPD;
        }

        /// <summary>
        /// Like GetSP2DSKPD, but it also sets the account key Mtgkey and loads through "SP2DRek".
        /// Kdkegunit stays empty.
        /// </summary>
        public static decimal GetSP2DRek(string ukey, string mtgkey, DateTime tgl, string nosp2d) {
            Sp2dControl c = new Sp2dControl();
            c.Unitkey = ukey;
            c.Kdkegunit = "";
            c.Mtgkey = mtgkey;
            c.Tglsko = tgl;
            c.Nosp2d = nosp2d;
            c = (Sp2dControl)c.Load("SP2DRek");
            if (c != null) {
                return c.Nilai;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Same pattern as GetSP2DRek, but it keeps the given kdkegunit and uses the "SP2DRekR"
        /// statement.
        /// </summary>
        public static decimal GetSP2DRekR(string ukey, string kdkegunit, string mtgkey, DateTime tgl, string nosp2d) {
            Sp2dControl c = new Sp2dControl();
            c.Unitkey = ukey;
            c.Kdkegunit = kdkegunit;
            c.Mtgkey = mtgkey;
            c.Tglsko = tgl;
            c.Nosp2d = nosp2d;
            c = (Sp2dControl)c.Load("SP2DRekR");
            if (c != null) {
                return c.Nilai;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Computes the three amount fields on any BaseBO that exposes Nosp2d, Unitkey, Afektasi,
        /// Potongan and Dibayar properties. The first pass sums "Nilai" over the four detail
        /// controls with Nojetra "21" into Afektasi. The second pass does the same with Nojetra
        /// "23" into Potongan, and Dibayar is the difference. For example, 1,000,000 then 150,000
        /// gives Dibayar 850,000. A null bo returns with nothing changed.
        /// </summary>
        public static void SetJumlahSP2D(BaseBO bo) {
            if (bo == null) return;
            IDataControl[] IDCs = new IDataControl[4];
            IDCs[0] = new Sp2ddetdControl();
            IDCs[1] = new Sp2ddetrControl();
            IDCs[2] = new Sp2ddetrtlControl();
            IDCs[3] = new Sp2ddetbControl();
            decimal jumlah = 0;
            foreach (IDataControl IDC in IDCs) {
                // Keys are copied from bo to each detail control by reflection. The second loop
                // relies on these values still being set, because it only changes Nojetra.
                IDC.GetType().GetProperty("Nosp2d").SetValue(IDC, bo.GetType().GetProperty("Nosp2d").GetValue(bo, null), null);
                IDC.GetType().GetProperty("Unitkey").SetValue(IDC, bo.GetType().GetProperty("Unitkey").GetValue(bo, null), null);
                // Each control gets a fresh BaseParameter before totalling.
                IDC.GetType().GetProperty("Parameter").SetValue(IDC, new BaseParameter(), null);
                if (IDC.GetType() != typeof(Sp2dpjkControl)) {
                    IDC.GetType().GetProperty("Nojetra").SetValue(IDC, "21", null);
                    decimal jumlah1 = UtilityBO.GetTotal("Total", IDC, "Nilai");
                    jumlah += jumlah1;
                }
            }
            decimal afekta = jumlah;
            bo.GetType().GetProperty("Afektasi").SetValue(bo, afekta, null);
            // The accumulator is reset so the deduction pass starts from zero instead of adding
            // onto the first-pass total.
            jumlah = 0;
            foreach (IDataControl IDC in IDCs) {
                if (IDC.GetType() != typeof(Sp2dpjkControl)) {
                    IDC.GetType().GetProperty("Nojetra").SetValue(IDC, "23", null);
                }
                decimal jumlah2 = UtilityBO.GetTotal("Total", IDC, "Nilai");
                jumlah += jumlah2;
            }
            decimal potong = jumlah;
            bo.GetType().GetProperty("Potongan").SetValue(bo, potong, null);
            decimal dibayar = afekta - potong;
            bo.GetType().GetProperty("Dibayar").SetValue(bo, dibayar, null);
        }

        /// <summary>
        /// Draft mode holds when the request "id" starts with "41001" or ends with "4100110". A
        /// missing "id" makes the string call throw NullReferenceException.
        /// </summary>
        public static bool ModeDraft(BaseDataControlUI dc) {
            HttpContext page = dc.GetAdapter();
            return (page.Request["id"].StartsWith("41001") || page.Request["id"].EndsWith("4100110"));
        }

        /// <summary>
        /// Final mode holds when the request "id" starts with "41002" or ends with "4100210". It
        /// has the same requirement for an "id" value.
        /// </summary>
        public static bool ModeFinal(BaseDataControlUI dc) {
            HttpContext page = dc.GetAdapter();
            return (page.Request["id"].StartsWith("41002") || page.Request["id"].EndsWith("4100210"));
        }

        /// <summary>
        /// GU mode holds when the request "id" ends in "07" or "10". For example, "4100107" and
        /// "4100210" both qualify.
        /// </summary>
        public static bool IsModeGU(BaseDataControlUI dc) {
            HttpContext page = dc.GetAdapter();
            return (page.Request["id"].EndsWith("07") || page.Request["id"].EndsWith("10"));
        }

        /// <summary>
        /// UP mode holds only when the request "id" ends in "06".
        /// </summary>
        public static bool IsModeUP(BaseDataControlUI dc) {
            HttpContext page = dc.GetAdapter();
            return (page.Request["id"].EndsWith("06"));
        }

        #region "Button method"

        #region IDataControlUIUniqueFieldEntry Members

        /// <summary>
        /// Only Nosp2d is declared as a field that must be unique.
        /// </summary>
        public override string[] GetFieldValidate()
        {
            string[] retVal = { "Nosp2d" };
            return retVal;
        }

        /// <summary>
        /// The index n is not used: every call checks that Nosp2d is unique, through isUnikField,
        /// with the given message.
        /// </summary>
        public override bool ValidateField(int n)
        {
            bool bRetval = true;
            bRetval = isUnikField(this, "Nosp2d", "Nomor SP2D harus unik!");
            return bRetval;

        }

        #endregion

        /// <summary>
        /// Assigns the next Noreg through GetNoUrut, then picks a list statement. Idxkode 2 uses
        /// label with this as parameters, and 5 uses "All" plus Bend, for example "All2". Request
        /// id 4100110 or 4100210 uses "AllGUPPKD", Idxkode 3 or 4 uses "AllGUPPKDa", and everything
        /// else uses label. The order matters: Idxkode 3 on id 4100110 gets "AllGUPPKD". long.Parse
        /// on the id runs only when Idxkode is neither 2 nor 5, and throws for a non-numeric id.
        /// </summary>
        public IList View(string label) {
            BaseDataControlUIEntry.GetNoUrut(this, "Noreg", 5, "OrderByNoreg");

            IList l = null;
            if (this.Idxkode == 2) {
                l = base.View(label, this);
            } else if (this.Idxkode == 5) {
                l = base.View("All" + this.Bend);
            } else if (long.Parse(base.GetAdapter().Request["id"]) == 4100110 ||
                long.Parse(base.GetAdapter().Request["id"]) == 4100210) {
                l = base.View("AllGUPPKD");
            } else if (this.Idxkode == 3 || this.Idxkode == 4) {
                // This branch returns straight away, so its rows do not get AllowSuperUser copied
                // by the loop below.
                return base.View("AllGUPPKDa");
            } else {
                l = base.View(label, this);
            }
            // Each row in the list is cast to Sp2dControl and inherits this control's
            // AllowSuperUser flag. A row of any other type raises InvalidCastException.
            foreach (Sp2dControl o in l) {
                o.AllowSuperUser = this.AllowSuperUser;
            }

            return l;
        }

        /// <summary>
        /// Applies the checks, numbers the record, inserts it, and then, when the "online" setting
        /// is "Y", runs a transfer. Idxkode 4 with DetGaji uses the "TransferGajiSp2d" procedure,
        /// and any other combination uses TransferSPM. The transfer runs after base.Insert, so a
        /// transfer failure throws after the insert call has already been made.
        /// </summary>
        public void Insert(string label) {
            // For Idxkode 7 the SPM date is forced to the SP2D date, so the ordering check below
            // always passes for that kind.
            if (this.Idxkode == 7) {
                this.Tglspm = this.Tglsp2d;
            }
            if (this.Tglsp2d < this.Tglspm) {
                throw new Exception("Tanggal SP2D tidak boleh mendahului tanggal SPM!");
            }

            if (WebsetControl.GetValset(base.GetAdapter(), "idbilling").Equals("Y")) {
                // This check applies only when the "idbilling" setting is "Y" and Kdstatus is
                // "24". With Tglbilling as day 0, an SP2D on day 30 passes and one on day 31
                // throws, because the comparison is strictly after Tglbilling plus 30 days.
                if (this.Tglsp2d > Tglbilling.AddDays(30) && this.Kdstatus == "24") {
                    throw new Exception("Tanggal Aktif Billing Terhadap Tanggal Sp2D Sudah lebih dari 30 hari");
                }
            }

            // A non-empty "frmtsp2d" setting replaces any typed Nosp2d with a generated one. An
            // empty setting keeps the user's number.
            string teks = GetFormatNoSP2D();
            if (teks != "") {
                Nosp2d = Utility49.SetFormatNomor(teks, "Nosp2d", this, this.Tglsp2d);
            }

            base.Insert(label);

            bool isOnline = WebsetControl.GetValset(base.GetAdapter(), "online").Trim().Equals("Y");
            if (isOnline) {
                if (this.Idxkode == 4 && this.DetGaji) {
                    base.ExecSP("TransferGajiSp2d");
                } else {
                    this.TransferSPM();
                }
            }
        }

        /// <summary>
        /// In final mode it can renumber Noreg when the "noreg" setting is "Y", rejects a Tglvalid
        /// earlier than Tglsp2d, and saves with the "Sah" statement. Otherwise it saves with the
        /// given label, after running the same transfer as Insert when online and Tglvalid is still
        /// unset. The statement goes to base.Update with "Sp2d", and its result is returned.
        /// </summary>
        public int Update(string label) {

            Exception ex = null;
            int retVal = 0;
            string statement = label;
            if (ModeFinal(this)) {
                if (WebsetControl.GetValset(base.GetAdapter(), "noreg").Equals("Y")) {
                    BaseDataControlUIEntry.GetNoUrut(this, "Noreg", 5, "OrderByNoreg");
                }

                // The check is strict: a Tglvalid equal to Tglsp2d passes, and one day earlier
                // throws.
                if (this.Tglvalid < this.Tglsp2d) {
                    throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal SP2D!");
                }
                statement = "Sah";

            } else {
                bool isOnline = WebsetControl.GetValset(base.GetAdapter(), "online").Trim().Equals("Y");
                if (isOnline) {
                    // A Tglvalid still at its default value counts as not validated, and only then
                    // is the transfer repeated on update.
                    if (this.Tglvalid == default(DateTime)) {
                        if (this.Idxkode == 4 && this.DetGaji) {
                            base.ExecSP("TransferGajiSp2d");
                        } else {
                            this.TransferSPM();
                        }
                    }
                }
            }

            if (ex == null) {
                retVal = base.Update("Sp2d", statement);
            }
            return retVal;
        }

        /// <summary>
        /// No extra value checks: the method returns null.
        /// </summary>
        public Exception ValidateValue(HttpContext page) {
            return null;
        }

        /// <summary>
        /// In draft mode a record can be removed only while Tglvalid is unset, or whenever the
        /// "tglsp2d" setting is "Y". With that setting it must also be absent from BkukControl
        /// ("Nosp2d1") and Bkusp2dControl ("Nosp2d"). Outside draft mode nothing is deleted: the
        /// record is saved back with the "Draft" statement, provided no BKU row uses it.
        /// </summary>
        public int Delete(string label) {
            if (ModeDraft(this)) {
                // When "tglsp2d" is "Y", a record that already has a Tglvalid still passes this
                // gate, and the BKU lookups below decide instead.
                if (this.Tglvalid == default(DateTime) || WebsetControl.GetValset(base.GetAdapter(), "tglsp2d").Equals("Y")) {
                    if (WebsetControl.GetValset(base.GetAdapter(), "tglsp2d").Equals("Y")) {
                        BkukControl c = new BkukControl();
                        c.Nosp2d = this.Nosp2d;
                        c.Unitkey = this.Unitkey;
                        IList l = c.View("Nosp2d1", c);
                        if (l.Count == 0) {
                            Bkusp2dControl c1 = new Bkusp2dControl();
                            c1.Nobukti = this.Nosp2d;
                            c1.Unitkey = this.Unitkey;
                            l = c1.View("Nosp2d", c1);
                            if (l.Count == 0) {
                                return base.Delete(label);
                            } else {
                                throw new Exception("SP2D ini sudah digunakan di BKU SKPD!");
                            }
                        } else {
                            throw new Exception("SP2D ini sudah digunakan di BKU BUD!");
                        }
                    } else {
                        return base.Delete(label);
                    }
                } else {
                    throw new Exception("SP2D sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
                }
            } else {
                // The non-draft lookup also passes Tglvalid and uses the "Nosp2d" statement, not
                // "Nosp2d1" as in the draft branch.
                BkukControl c = new BkukControl();
                c.Nosp2d = this.Nosp2d;
                c.Unitkey = this.Unitkey;
                c.Tglvalid = this.Tglvalid;
                IList l = c.View("Nosp2d", c);
                if (l.Count == 0) {
                    Bkusp2dControl c1 = new Bkusp2dControl();
                    c1.Nobukti = this.Nosp2d;
                    c1.Unitkey = this.Unitkey;
                    l = c1.View("Nosp2d", c1);
                    // AllowSuperUser overrides only the Bkusp2dControl usage. A row found through
                    // BkukControl always blocks the change back to draft.
                    if (l.Count == 0 || base.AllowSuperUser) {
                        return base.Update("Draft");
                    } else {
                        throw new Exception("SP2D ini sudah digunakan di BKU SKPD!");
                    }
                } else {
                    throw new Exception("SP2D ini sudah digunakan di BKU BUD!"); ;
                }
            }
        }

        /// <summary>
        /// The parameterless Load reads nothing into the other fields. It recomputes Afektasi,
        /// Potongan and Dibayar on this instance and returns the same instance.
        /// </summary>
        public BaseBO Load() {
            SetJumlahSP2D(this);
            return this;
        }

        /// <summary>
        /// Starts from the base properties and sets ModePage 21 in draft mode or 22 in final mode,
        /// along with titles. Ids 4100107/4100110 (draft) or 4100207/4100210 (final) get GU/TU
        /// titles, and others get titles from ZkodeControl.GetKode of Idxkode. Records are keyed by
        /// Unitkey plus Nosp2d. The export, find and read-only field lists and several layout
        /// values are fixed.
        /// </summary>
        public IProperties GetProperties() {

            IProperties retVal = base.GetProperties();

            ((ViewListProperties)retVal).TitleFilter = "Unit Organisasi";
            if (ModeDraft(this)) {
                ((ViewListProperties)retVal).ModePage = 21;
                // long.Parse throws FormatException for a non-numeric "id". The final-mode branch
                // below compares strings instead, and its single "|" evaluates both sides, with
                // the same result as "||".
                if (long.Parse(base.GetAdapter().Request["id"]) == 4100107 ||
                    long.Parse(base.GetAdapter().Request["id"]) == 4100110) {
                    ((ViewListProperties)retVal).TitlePage = "Pengajuan SP2D GU/TU";
                    ((ViewListProperties)retVal).TitleList = "Pengajuan SP2D GU/TU";
                } else {
                    ((ViewListProperties)retVal).TitlePage = "Pengajuan SP2D " + ZkodeControl.GetKode(this.Idxkode);
                    ((ViewListProperties)retVal).TitleList = "Pengajuan SP2D " + ZkodeControl.GetKode(this.Idxkode);
                }
            } else if (ModeFinal(this)) {
                ((ViewListProperties)retVal).ModePage = 22;
                if (base.GetAdapter().Request["id"].Equals("4100207") |
                    base.GetAdapter().Request["id"].Equals("4100210")) {
                    ((ViewListProperties)retVal).TitlePage = "Persetujuan SP2D GU/TU";
                    ((ViewListProperties)retVal).TitleList = "Persetujuan SP2D GU/TU";
                } else {
                    ((ViewListProperties)retVal).TitlePage = "Persetujuan SP2D " + ZkodeControl.GetKode(this.Idxkode);
                    ((ViewListProperties)retVal).TitleList = "Persetujuan SP2D " + ZkodeControl.GetKode(this.Idxkode);
                }
            }

            ((ViewListProperties)retVal).StatementLabelForDeleteList = "";
            ((ViewListProperties)retVal).StatementLabelForLoadList = "PK";
            ((ViewListProperties)retVal).StatementLabelForSaveList = "";
            ((ViewListProperties)retVal).StatementLabelForViewList = "All";

            ((ViewListProperties)retVal).PrimaryKeys = new string[] {
                "Unitkey"
                ,"Nosp2d"
            };
            ((ViewListProperties)retVal).ExportFields = new string[] { 
                "Noreg=No Reg SP2D"
                , "Nosp2d=No.SP2D"
                , "Tglsp2d=Tanggal SP2D"
                , "Nosko=No.SPD"
                , "Nospm=No.SPM"
                , "Keperluan"
            };
            ((ViewListProperties)retVal).FindFields = new string[] {
                 "No SP2D"
                ,"Tanggal SP2D"
                ,"Tanggal Valid"
                ,"No.SPD"
                ,"No.SPM"
                ,"No Reg SP2D"
                ,"No Kontrak"
                ,"Untuk"
            };
            ((ViewListProperties)retVal).ReadOnlyFields = new string[] {
                "Unitkey"
                , "Kdunit"
                , "Bend"
                , "Jns_bend"
                , "ForceOtentikasi"
                , "AllowSuperUser"
                , "Idxkode"
                , "Idprgrm"
                , "Kdkegunit"
            };
            ((ViewListProperties)retVal).ForceOtentikasi = WebsetControl.GetValset(base.GetAdapter(), "superuser").Equals("Y");
            // The flag from the "superuser" setting is copied onto this instance as well, so the
            // control and its list properties agree.
            this.ForceOtentikasi = ((ViewListProperties)retVal).ForceOtentikasi;
            ((ViewListProperties)retVal).WidthForm = "80%";
            ((ViewListProperties)retVal).ModeGrid = 14;
            ((ViewListProperties)retVal).EntryStyle = 1;
            ((ViewListProperties)retVal).PageEntry = 20;

            return retVal;
        }

        /// <summary>
        /// Six list columns. Nosp2d is the link column, and the Ketotor field is shown under the
        /// "No SPD" header. Keperluan is given no width.
        /// </summary>
        public override DataControlFieldCollection GetColumns() {

            DataControlFieldCollection retVal = new DataControlFieldCollection();
            retVal.Add(Fields.GetLinkBoundField("Nosp2d=No. SP2D", typeof(string), 20));
            retVal.Add(Fields.GetTextBoundField("Tglsp2d=Tanggal", typeof(DateTime), 10));
            retVal.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Sah", typeof(DateTime), 10));
            retVal.Add(Fields.GetTextBoundField("Ketotor=No SPD", typeof(string), 15));
            retVal.Add(Fields.GetTextBoundField("Noreg=No Reg SP2D", typeof(string), 10));
            retVal.Add(Fields.GetTextBoundField("Keperluan=Untuk", typeof(string)));
            return retVal;
        }

        /// <summary>
        /// Always adds one unit lookup row under key 1. For Idxkode 5 or 3, or 7 when bit 2 of
        /// Util.Option.Mode is clear, a non-GU page gets the variant with extra arguments. For
        /// example, Mode 3 has bit 2 set, so Idxkode 7 falls to the plain row, while Mode 1 does
        /// not.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page) {
            HashTableofParameterRow retVal = new HashTableofParameterRow();
            if (this.Idxkode == 5 || this.Idxkode == 3 || (this.Idxkode == 7 && (Util.Option.Mode & 2) != 2)) {
                if (IsModeGU(this)) {
                    retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false)).SetAllowRefresh(true), 1);
                } else {
                    retVal.Add(
                        ((ParameterRow)Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true))
                            .SetAllowRefresh(true), 
                        1);
                }
            } else {
                retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false)).SetAllowRefresh(true), 1);
            }

            // A program-tree row is added only on UP pages when "bendkeg" is "T" and "strictup" is
            // "Y". That row may be left empty.
            if (IsModeUP(this) && WebsetControl.GetValset(base.GetAdapter(), "bendkeg").Equals("T") &&
                WebsetControl.GetValset(base.GetAdapter(), "strictup").Equals("Y")) {
                retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupPgrmunitTree(page, this, false)).SetAllowRefresh(true).SetAllowEmpty(true));
            }

            return retVal;
        }

        /// <summary>
        /// Regenerates Nosp2d from the Tglsp2d now on the form whenever a number format is
        /// configured. It passes false as the last argument, unlike Insert and SetPrimaryKey.
        /// </summary>
        public void DateChanged(object sender) {
            string teks = GetFormatNoSP2D();
            if (teks != "") {
                Nosp2d = Utility49.SetFormatNomor(teks, "Nosp2d", this, this.Tglsp2d, false);
            }
        }

        /// <summary>
        /// sender must be a DropDownList, or the cast throws. When its DataValueField mentions
        /// Kdstatus, the listed entries are cleared first, and then the number and the Keperluan
        /// text are refreshed.
        /// </summary>
        public void SetFormKey(HttpContext page, object sender) {
            if (((DropDownList)sender).DataValueField.Contains("Kdstatus")) {
                string[] x = { "Nosp2d", "Noreg", "Tglvalid", "Kdkegunit", "Jns_bend", "Kdstatus", "Kdunit" };
                base.ResetFormEntries(x);
            }

            string teks = GetFormatNoSP2D();
            if (teks != "") {
                Nosp2d = Utility49.SetFormatNomor(teks, "Nosp2d", this, this.Tglsp2d, false);
            }

            string tgl = "";
            // Kdstatus "21", "22" and "23" read the "uraisp2dup", "uraisp2dgu" and "uraisp2dtu"
            // settings. Any other status leaves tgl empty.
            if (this.Kdstatus == "21") {
                tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dup");
            } else if (this.Kdstatus == "22") {
                tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dgu");
            } else if (this.Kdstatus == "23") {
                tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dtu");
            }
            // A non-empty setting overwrites whatever Keperluan holds. FilterClick fills it only
            // when Keperluan is empty.
            if (tgl != "") { Keperluan = tgl; }
        }

        /// <summary>
        /// sender must be an ImageButton. Its CommandArgument is tested in order for "Idxsko",
        /// "Nokon", "Nospm" and "Kdstatus", so an argument containing more than one takes the first
        /// match. Every path ends with SetPageKey, which rereads Idxkode, Kdtahap and Jns_bend from
        /// the request and session.
        /// </summary>
        public void FilterClick(object sender) {
            if (((ImageButton)sender).CommandArgument.Contains("Idxsko")) {
                Ketotor = Nosko;
            } else if (((ImageButton)sender).CommandArgument.Contains("Nokon")) {
                KontrakControl c = new KontrakControl();
                c.Unitkey = this.Unitkey;
                c.Nokon = this.Nokon;
                // Loads the contract, keyed by Unitkey and Nokon, so that its Kdp3 can fetch the
                // matching Daftphk3 record whose names are copied below.
                c.Load("PK");
                this.Nokontrak = this.Nokon;
                this._cDaftphk3.Kdp3 = c.Kdp3;
                this._cDaftphk3.Load("PK");
                this.Kdp3 = this._cDaftphk3.Kdp3;
                this.Nmp3 = this._cDaftphk3.Nmp3;
                this.Nminst = this._cDaftphk3.Nminst;
            } else if (((ImageButton)sender).CommandArgument.Contains("Nospm")) {
                AntarbyrControl c = new AntarbyrControl();
                c.Unitkey = this.Unitkey;
                c.Nospm = this.Nospm;
                c = (AntarbyrControl)c.Load("PK");
                string[] fieldsForClear = {
                    "Noreg", "Tglvalid", "Kdkegunit", "Kdunit"
                };
                // Copies every field that AntarbyrControl reports onto the same-named property
                // here, except the four in fieldsForClear, which keep this SP2D's own values.
                string[] fields = c.GetFields();
                for (int l = 0; l < fields.Length; l++) {
                    if (Array.IndexOf(fieldsForClear, fields[l]) == -1) {
                        object value = c.GetType().GetProperty(fields[l]).GetValue(c, null);
                        // A field this class lacks, or whose type does not fit, is skipped
                        // silently. A missing property gives a null from GetProperty and a
                        // NullReferenceException on SetValue, and the catch swallows it.
                        try {
                            this.GetType().GetProperty(fields[l]).SetValue(this, value, null);
                        } catch (Exception ) { }
                    }
                }
            } else if (((ImageButton)sender).CommandArgument.Contains("Kdstatus")) {
                string teks = GetFormatNoSP2D();
                if (teks != "") {
                    Nosp2d = Utility49.SetFormatNomor(teks, "Nosp2d", this, this.Tglsp2d, false);
                }

                string tgl = "";
                if (this.Kdstatus == "21") {
                    tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dup");
                } else if (this.Kdstatus == "22") {
                    tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dgu");
                } else if (this.Kdstatus == "23") {
                    tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dtu");
                }
                // Here the configured text is used only when Keperluan is exactly the empty
                // string. A null Keperluan stays null.
                this.Keperluan = (this.Keperluan=="")?tgl:this.Keperluan;
            }
            // Called last, so any Idxkode, Kdtahap or Jns_bend value copied from the SPM above is
            // replaced by the request and session values.
            SetPageKey(base.GetAdapter());
        }

        /// <summary>
        /// Runs the "TransferSPMkeSP2D" stored procedure on a fresh instance that carries only
        /// Nosp2d, Nospm, Unitkey and Idxkode. Any failure is rethrown as a plain "Transfer SPM
        /// gagal!" exception, without the original attached.
        /// </summary>
        protected void TransferSPM() {
            try {
                Sp2dControl c = new Sp2dControl();
                c.Nosp2d = this.Nosp2d;
                c.Nospm = this.Nospm;
                c.Unitkey = this.Unitkey;
                c.Idxkode = this.Idxkode;
                c.ExecSP("TransferSPMkeSP2D");
            } catch (Exception ) {
                throw new Exception("Transfer SPM gagal!");
            }
        }

        /// <summary>
        /// Returns the "frmtsp2d" setting. An empty result means numbers are entered by hand, and
        /// GetEntries enables the Nosp2d text box only in that case.
        /// </summary>
        public string GetFormatNoSP2D() {
            return WebsetControl.GetValset(base.GetAdapter(), "frmtsp2d");
        }

        /// <summary>
        /// Prepares a new record: it numbers Noreg, picks Kdstatus and the default Keperluan text
        /// from Idxkode, then generates Nosp2d if a format is set. Idxkode 1, 3, 4 or 5 gets "22"
        /// with the GU text on GU pages, otherwise "24". Idxkode 6 gets "21" with the UP text. Any
        /// other kind gets "22" only for request id 4100107, otherwise "24".
        /// </summary>
        public void SetPrimaryKey() {
            string tgl = "";
            BaseDataControlUIEntry.GetNoUrut(this, "Noreg", 5, "OrderByNoreg");
            if (this.Idxkode == 4 || this.Idxkode == 1 || this.Idxkode == 5 || this.Idxkode == 3) {
                if (IsModeGU(this)) {
                    this.Kdstatus = "22";
                    tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dgu");
                } else {
                    this.Kdstatus = "24";
                    tgl = "";
                }
            } else if (this.Idxkode == 6) {
                this.Kdstatus = "21";
                tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dup");
            } else {
                // long.Parse throws for a non-numeric "id". For example, Idxkode 2 on id 4100101
                // ends with Kdstatus "24".
                if (long.Parse(base.GetAdapter().Request["id"]) == 4100107) {
                    this.Kdstatus = "22";
                    tgl = WebsetControl.GetValset(base.GetAdapter(), "uraisp2dgu");
                } else { 
                    this.Kdstatus = "24";
                    tgl = "";
                }
            }
            string teks = GetFormatNoSP2D();
            if (teks != "") {
                Nosp2d = Utility49.SetFormatNomor(teks, "Nosp2d", this, this.Tglsp2d);
            }
            // Keperluan is always overwritten, with an empty string when status "24" was chosen.
            this.Keperluan = tgl;
        }

        /// <summary>
        /// Fills lookup parameters by the lookup type's name. Types named with "Daftunit" get the
        /// current user's Userid when "userskpd" is "Y" and the group is not "1", or an empty
        /// Userid otherwise. Types named with "Pgrmunit" get this record's Unitkey and Kdtahap. Any
        /// exception, such as a missing "DataUser" session entry or property, stops the method
        /// silently.
        /// </summary>
        public void SetParamKey(IDataControl dc) {
            try {
                if (dc.GetType().Name.Contains("Daftunit")) {
                    WebuserControl usr = (WebuserControl)base.GetAdapter().Session["DataUser"];
                    string teks = usr.Userid.Trim();
                    if (WebsetControl.GetValset(base.GetAdapter(), "userskpd").Equals("Y") &&
                        usr.Groupid.Trim() != "1") {
                        dc.GetType().GetProperty("Userid").SetValue(dc, teks, null);
                    } else {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                    }
                } else if (dc.GetType().Name.Contains("Pgrmunit")) {
                    try {
                        dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                        dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
                    } catch (Exception ) { }
                }
            } catch ( Exception ) {}
        }

        /// <summary>
        /// Needs a numeric "kode" in the request, or int.Parse throws. Kdtahap becomes null when
        /// the session has no "KDTAHAP", and Jns_bend becomes null when there is no "bend", which
        /// later makes Bend.EndsWith in GetEntries throw.
        /// </summary>
        public void SetPageKey(HttpContext page) {
            this.Idxkode = int.Parse(page.Request["kode"]);
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Jns_bend = page.Request["bend"];
        }

        /// <summary>
        /// The report dialog object must already be in the session under SESSION_OBJECT_FOR_REPORT,
        /// or the first assignment throws. Jnsrek is always set to "1".
        /// </summary>
        public void SetParamReport() {
            DialogReportControl dlgReport = (DialogReportControl)base.GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
            dlgReport.Unitkey = this.Unitkey;
            dlgReport.Kdunit = this.Kdunit;
            dlgReport.Nmunit = this.Nmunit;
            dlgReport.Kdstatus = this.Kdstatus;
            dlgReport.Nosp2d = this.Nosp2d;
            dlgReport.Tglsp2d = this.Tglsp2d;
            dlgReport.Jnsrek = "1";
            dlgReport.Idxkode = this.Idxkode;
            dlgReport.Kdtahap = this.Kdtahap;
            dlgReport.Nip = this.Nip;
        }

        /// <summary>
        /// The page and i arguments are not used for the key refresh, because SetPageKey reads
        /// HttpContext.Current. Only Kdstatus "22" or "23" registers session objects. Idxkode 3 on
        /// request id 4100110 or 4100210 stores three objects and returns, and every other case
        /// stores the full set with detail, tax and nested lookups. Any other status leaves the
        /// session untouched.
        /// </summary>
        public void SetLinkKey(HttpContext page, int i) {
            SetPageKey(HttpContext.Current);
            if (this.Kdstatus == "22" || this.Kdstatus == "23") {
                if (this.Idxkode == 3) {
                    if (long.Parse(base.GetAdapter().Request["id"]) == 4100110 || 
                        long.Parse(base.GetAdapter().Request["id"]) == 4100210) {

                        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new Sp2dControl();
                        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new Sp2ddetrtlControl();
                        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrtlControl();
                        return;
                    }
                }
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new Sp2dControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new Sp2ddetkegControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL2] = new BkpajakdetControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP2] = new JpajakControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a] = new Sp2ddetrkegControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1b] = new Sp2ddetrkegControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP1a] = new DaskrControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP1b] = new DaskrControl();
            }
        }

        /// <summary>
        /// Builds the entry form rows in display order. Which rows appear, and whether they can be
        /// edited, depends on draft or final mode, Tglvalid, AllowSuperUser, the "online" and
        /// "tglspm" settings, Idxkode, Kdstatus, Bend and the suffix of the request id.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page) {
            bool isEnableNmp3 = false;
            if (this.Kdstatus == "24") { 
                isEnableNmp3 = true;
            }

            // By operator precedence this reads as (draft and not IsSah(Tglvalid)) or
            // AllowSuperUser, so a super user can edit even a final or validated record.
            bool isEditable = (ModeDraft(this) && (!Util.CommonMethods.IsSah(this.Tglvalid)) || this.AllowSuperUser);
            DaftunitControl unit = PemdaControl.GetSKPKD(base.GetAdapter());

            bool isTglSp2dEnable = this.GetFormatNoSP2D().Equals("");
            HashTableofParameterRow retVal = new HashTableofParameterRow();
            retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Nosp2d=No.SP2D", false))
                .SetEnable(isTglSp2dEnable));

            // Only in NEW mode does a change to the SP2D date post back, which lets the number be
            // regenerated from the new date.
            if (base.Mode == (int)ControlModel.NEW) {
                retVal.Add(((ParameterRow)new ParameterRowDate("Tglsp2d=Tanggal SP2D", this))
                    .SetEditable(isEditable).SetAllowRefresh(true));
            } else {
                retVal.Add(((ParameterRow)new ParameterRowDate("Tglsp2d=Tanggal SP2D", this))
                    .SetEditable(isEditable));
            }

            // The last two characters of "id" select the status list: "07" or "10" give "GuTu",
            // "04" gives "Ls", and any other suffix gives "Spp" filtered by Idxkode and Jns_bend.
            // An id shorter than two characters makes Substring throw.
            if (page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("07") || 
                page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("10")) {
                retVal.Add(
                    new ParameterRow(
                        "Kdstatus=Jenis Bukti",
                        HtmlType.CUSTOM_COMBO_BOX_VALUE_TEXT, StattrsControl.GetList("GuTu"), "Kdstatus=Lblstatus"
                    )
                    .SetValue(this.Kdstatus).SetEditable(isEditable).SetAllowRefresh(true)
                );
            } else if (page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("04")) {
                retVal.Add(
                    new ParameterRow(
                        "Kdstatus=Jenis Bukti",
                        HtmlType.CUSTOM_COMBO_BOX_VALUE_TEXT, StattrsControl.GetList("Ls"), "Kdstatus=Lblstatus"
                    )
                    .SetValue(this.Kdstatus).SetEditable(isEditable).SetAllowRefresh(true)
                );
            } else {
                retVal.Add(
                    new ParameterRow(
                        "Kdstatus=Jenis Bukti",
                        HtmlType.CUSTOM_COMBO_BOX_VALUE_TEXT, StattrsControl.GetList("Spp", this.Idxkode, this.Jns_bend), "Kdstatus=Lblstatus"
                    )
                    .SetValue(this.Kdstatus).SetEditable(isEditable).SetAllowRefresh(true)
                );
            }

            bool isOnline = WebsetControl.GetValset(base.GetAdapter(), "online").Trim().Equals("Y");
            if (isOnline) {
                if (this.Idxkode != 7) {
                    // With "tglspm" set to "T", the SPM lookup is passed true (read-only) once
                    // Tglvalid has been set. Otherwise the lookup variant without validation is
                    // used.
                    if (WebsetControl.GetValset(base.GetAdapter(), "tglspm").Equals("T")) {
                        if (Tglvalid == default(DateTime)) {
                            retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupSpm(page, this, false)).SetAllowRefresh(true));
                        } else {
                            retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupSpm(page, this, true)).SetAllowRefresh(true));
                        }
                    } else {
                        retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupSpmnoval(page, this, false)).SetAllowRefresh(true));
                    }
				}
                // Bend is Jns_bend, so a null Jns_bend throws here. Only a Bend ending in "2" gets
                // the SPD lookup.
                if (this.Bend.EndsWith("2")) {
                    if (this.Idxkode == 7) {
                        // Building the form clears Kdp3 for Idxkode 7 as a side effect.
                        this.Kdp3 = null;
                        retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupSpd(page, this, !isEditable)).SetAllowRefresh(true).SetEnable(true));
                    } else {
                        retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupSpd(page, this, !isEditable)).SetAllowRefresh(true).SetEnable(false));
                    }
                }
                // Idxkode 2 with status "24" shows the contract number and read-only Rekanan rows,
                // both visible because isEnableNmp3 is true for "24". Status "25" shows only the
                // contract number.
                if (this.Idxkode == 2 && (this.Kdstatus == "24")) {
                    retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Nokontrak=No.Kontrak", isEditable))
                        .SetVisible(isEnableNmp3)
                    );
                    retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Nmp3=Rekanan", isEditable))
                        .SetEnable(false)
                        .SetVisible(isEnableNmp3)
                        .SetAllowEmpty(true)
                    );
                } else if (this.Idxkode == 2 && (this.Kdstatus == "25")) {
                    retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Nokontrak=No.Kontrak", isEditable))
                    );
                
                } else if (this.Idxkode == 3 || this.Idxkode == 4 || this.Idxkode == 5) {
                    retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Nmp3=Rekanan", isEditable))
                        .SetEnable(false)
                        .SetVisible(isEnableNmp3)
                        .SetAllowEmpty(true)
                    );
                } else {
                    // Other kinds get a Kdp3 lookup, which may be left empty, only on request ids
                    // 4100101 and 4100201.
                    if (long.Parse(base.GetAdapter().Request["id"]) == 4100101 ||
                        long.Parse(base.GetAdapter().Request["id"]) == 4100201) {
                        retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupKdp3(page, this, false)).SetAllowEmpty(true));
                    }
                }
            } else {
                // Offline the SPM number and date are typed in directly instead of picked from a
                // lookup, except for Idxkode 7.
                if (this.Idxkode != 7) {
                    retVal.Add(new ParameterRowTextBox(page, this, "Nospm=No.SPM", isEditable, 50));
                    retVal.Add(((ParameterRow)new ParameterRowDate("Tglspm=Tanggal SPM", this))
                        .SetEditable(isEditable)
                    );
                }
                if (this.Bend.EndsWith("2")) {
                    retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupSpd(page, this, !isEditable)).SetAllowRefresh(true).SetEnable(true));
                }
                if (this.Idxkode == 2 && (this.Kdstatus == "24")) {
                    // Offline, Idxkode 2 with status "24" also gets a contract lookup. FilterClick
                    // handles its "Nokon" button to fill the rekanan fields.
                    retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupKontrak(page, this, false)).SetAllowEmpty(true).SetAllowRefresh(true));
                    retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Nokontrak=No.Kontrak", isEditable))
                        .SetVisible(isEnableNmp3)
                    );
                    retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Nmp3=Rekanan", isEditable))
                        .SetEnable(false)
                        .SetVisible(isEnableNmp3)
                        .SetAllowEmpty(true)
                    );
                } else if (this.Idxkode == 3 || this.Idxkode == 4 || this.Idxkode == 5) {
                    retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Nmp3=Rekanan", isEditable))
                        .SetEnable(false)
                        .SetVisible(isEnableNmp3)
                        .SetAllowEmpty(true)
                    );
                }
            }

            retVal.Add(((ParameterRow)Util.ParameterRowValid49.GetRowLookupNobbantu(page, this, !isEditable)).SetAllowRefresh(false));
            retVal.Add(new ParameterRowMemo(page, this, "Ketotor=Dasar Pembayaran", isEditable));
            
            // Keperluan and Noreg are left off the form in final mode.
            if (!ModeFinal(this)) {
                retVal.Add(new ParameterRowMemo(page, this, "Keperluan=Untuk", isEditable));
                retVal.Add(new ParameterRowTextBox(page, this, "Noreg=No. Reg SP2D", isEditable, 10));
            }

            // The Bendahara list comes from _cBend for this record's Unitkey and Bend. It is
            // disabled whenever the system is online.
            retVal.Add(
                new ParameterRow(
                    "Keybend=Bendahara",
                    HtmlType.CUSTOM_COMBO_BOX_VALUE_TEXT, _cBend.GetList(this.Unitkey, this.Bend), "Keybend=Nipnama"
                )
                .SetEditable(isEditable).SetValue(this.Keybend).SetEnable(!isOnline)
            );
            // The signer list is built from the SKPKD unit that PemdaControl returns, not from
            // this record's Unitkey.
            retVal.Add(
                new ParameterRow(
                    "Idxttd=Penandatangan",
                    HtmlType.CUSTOM_COMBO_BOX_VALUE_TEXT, JabttdControl.GetList("04.301", unit.Unitkey), "Idxttd=Nipnama"
                )
                .SetEditable(isEditable)
            );
            // The amount rows show Afektasi, Potongan and Dibayar read-only in EDIT mode, as
            // computed by SetJumlahSP2D. With the "#,##0.00" format, 1234567.5 shows as
            // 1,234,567.50, with separators following the current culture.
            if (base.Mode == (int)ControlModel.EDIT) {
                retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Afektasi", false))
                    .SetEnable(false).SetValue(this.Afektasi.ToString("#,##0.00")));
                retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Potongan", false))
                    .SetEnable(false).SetValue(this.Potongan.ToString("#,##0.00")));
                retVal.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Dibayar", false))
                    .SetEnable(false).SetValue(this.Dibayar.ToString("#,##0.00")));
            }
            IList l = new ArrayList();
            l.Add(new BaseParameter("Diterima", "1"));
            l.Add(new BaseParameter("Ditolak", "2"));
            // The Penolakan combo is always editable, whatever isEditable says.
            retVal.Add(new ParameterRow("Penolakan", HtmlType.CUSTOM_COMBO_BOX_VALUE_TEXT, l, "Value=Field").SetEditable(true));
            // The Tglvalid date row appears only in final mode. Update then checks it against
            // Tglsp2d.
            if (ModeFinal(this)) {
                retVal.Add(((ParameterRow)new ParameterRowDate("Tglvalid=Tgl Valid", this)));
            }

            return retVal;
        }
        #endregion
    }
}
