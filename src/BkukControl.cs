/*
 * Holds one cash-book entry together with its list filter values, and drives the list, filter and
 * entry screens through the BaseDataControlUIEntry base class. The request's "id" value and the
 * WebsetControl settings "tglsp2d", "nobku", "bkuperrek" and "filterbku" pick titles, editable
 * rows, numbering and the stored procedure flags. SetDefaultKey and GetFilters set the Tgl1/Tgl2
 * range, View runs Wspi_bkuk for the grid, and GetEntries builds the form. FilterClick copies a
 * looked-up SP2D record onto this entity by reflection. Insert, Update and Delete check the dates
 * and status before calling the base methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using Talteno.Valid49.Util;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Serializable means every field declared below must itself be serializable for an instance to
    /// be serialized.
    /// </summary>
    [System.Serializable]
    public class BkukControl : BaseDataControlUIEntry
    {
        #region member
        private int _Position;
        private int _Nmr;
        /// <summary>
        /// Tgl1 and Tgl2 start as DateTime.MinValue until SetDefaultKey replaces them with the
        /// configured range.
        /// </summary>
        private DateTime _Tgl1 = new DateTime();
        private DateTime _Tgl2 = new DateTime();
        private string _Jenis = "SP2D";
        private string _Kdbukti;
        private string _Nmbukti;
        private string _Kdbank;
        private string _Mtgkey;
        private string _Nmbkas;
        private string _Nobbantu;
        private string _Norekb;
        private decimal _Sladorekb;
        private string _Unitkey;
        private string _Idxttd;
        private string _Jabatan;
 	    private string _Kddok;
	    private string _Nip;
        private string _Noskpttd;
        private string _Noskstopttd;
        /// <summary>
        /// The signer decree dates default to the day the instance is constructed.
        /// </summary>
        private DateTime _Tglskpttd = DateTime.Today;
        private DateTime _Tglskstopttd = DateTime.Today;
        private int _Idxkode;
        private string _Idxsko;
        private string _Kdp3;
        private string _Kdstatus;
        private string _Keperluan;
        private string _Ketotor;
        private string _Nokontrak;
        private string _Noreg;
        private string _Nosp2d;
        private string _Nospm;
        private string _Penolakan;
        private DateTime _Tglsp2d = DateTime.Today;
        private DateTime _Tglspm = DateTime.Today;
        /// <summary>
        /// Tglvalid starts as DateTime.MinValue, and Delete treats exactly that value as "not yet
        /// journalled".
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private string _Nobukas;
        private string _Nobuktikas;
        /// <summary>
        /// Tglkas has no initializer, so it is DateTime.MinValue unless set; Insert compares it
        /// against Tglsp2d, which defaults to today.
        /// </summary>
        private DateTime _Tglkas;
        private string _Uraian;
        private string _Kdunit;
        private string _Nmunit;
        //view_filter
        private string _Keybend1;
        private string _Keybend2;
        private string _Nosts;
        private DateTime _Tglsts = DateTime.Today;
        private decimal _Afektasi;
        private decimal _Potongan;
        private decimal _Pajak;
        private decimal _Dibayar;
        //transient
        private string _KodePrefix;
        /// <summary>
        /// Jur and Flgtgl are set by View just before the Wspi_bkuk stored procedure runs.
        /// </summary>
        private int _Jur = 0;
        private int _Flgtgl = 0;
        #endregion
        #region public properties
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        public int Nmr
        {
            get { return _Nmr; }
            set { _Nmr = value; }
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

        /// <summary>
        /// Nobukti reads and writes the same field as Nosp2d.
        /// </summary>
        public string Nobukti
        {
            get { return Nosp2d; }
            set { Nosp2d = value; }
        }

        public string Jenis
        {
            get { return _Jenis; }
            set { _Jenis = value; }
        }

        public string Kdbukti
        {
            get { return _Kdbukti; }
            set { _Kdbukti = value; }
        }

        public string Nmbukti
        {
            get { return _Nmbukti;  }
            set { _Nmbukti = value;  }
        }

        public string Kdbank
        {
            get { return _Kdbank; }
            set { _Kdbank = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public string Nmbkas
        {
            get { return _Nmbkas; }
            set { _Nmbkas = value; }
        }

        public string Nobbantu
        {
            get { return _Nobbantu; }
            set { _Nobbantu = value; }
        }

        public string Norekb
        {
            get { return _Norekb; }
            set { _Norekb = value; }
        }

        public decimal Sladorekb
        {
            get { return _Sladorekb; }
            set { _Sladorekb = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Idxttd
        {
            get { return _Idxttd; }
            set { _Idxttd = value; }
        }

        public string Jabatan
        {
            get { return _Jabatan; }
            set { _Jabatan = value; }
        }

        public string Kddok
        {
            get { return _Kddok;  }
            set { _Kddok = value; }
        }

        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }

        public string Noskpttd
        {
            get { return _Noskpttd; }
            set { _Noskpttd = value; }
        }

        public string Noskstopttd
        {
            get { return _Noskstopttd; }
            set { _Noskstopttd = value; }
        }

        public DateTime Tglskpttd
        {
            get { return _Tglskpttd; }
            set { _Tglskpttd = value; }
        }

        public DateTime Tglskstopttd
        {
            get { return _Tglskstopttd; }
            set { _Tglskstopttd = value; }
        }

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public string Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }

        public string Kdp3
        {
            get { return _Kdp3; }
            set { _Kdp3 = value; }
        }

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        public string Keperluan
        {
            get { return _Keperluan; }
            set { _Keperluan = value; }
        }

        public string Ketotor
        {
            get { return _Ketotor; }
            set { _Ketotor = value; }
        }

        public string Nokontrak
        {
            get { return _Nokontrak; }
            set { _Nokontrak = value; }
        }

        public string Noreg
        {
            get { return _Noreg; }
            set { _Noreg = value; }
        }

        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }

        public string Nospm
        {
            get { return _Nospm; }
            set { _Nospm = value; }
        }

        public string Penolakan
        {
            get { return _Penolakan; }
            set { _Penolakan = value; }
        }

        public DateTime Tglsp2d
        {
            get { return _Tglsp2d; }
            set { _Tglsp2d = value; }
        }

        public DateTime Tglspm
        {
            get { return _Tglspm; }
            set { _Tglspm = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Nobukas
        {
            get { return _Nobukas; }
            set { _Nobukas = value; }
        }

        public string Nobuktikas
        {
            get { return _Nobuktikas; }
            set { _Nobuktikas = value; }
        }

        public DateTime Tglkas
        {
            get { return _Tglkas; }
            set { _Tglkas = value; }
        }

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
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

        /// <summary>
        /// Keybend and Keybend1 share one field, so setting either one changes what both return.
        /// </summary>
        public string Keybend
        {
            get { return _Keybend1; }
            set { _Keybend1 = value; }
        }

        public string Keybend1
        {
            get { return _Keybend1; }
            set { _Keybend1 = value; }
        }

        public string Keybend2
        {
            get { return _Keybend2; }
            set { _Keybend2 = value; }
        }

        public string Nosts
        {
            get { return _Nosts; }
            set { _Nosts = value; }
        }

        public DateTime Tglsts
        {
            get { return _Tglsts; }
            set { _Tglsts = value; }
        }

        public decimal Afektasi
        {
            get { return _Afektasi; }
            set { _Afektasi = value; }
        }

        public decimal Potongan
        {
            get { return _Potongan; }
            set { _Potongan = value; }
        }

        public decimal Pajak
        {
            get { return _Pajak; }
            set { _Pajak = value; }
        }

        public decimal Dibayar
        {
            get { return _Dibayar; }
            set { _Dibayar = value; }
        }

        public string KodePrefix
        {
            // The value is always "B" followed by Nobbantu: Nobbantu "01" gives "B01", and a null
            // Nobbantu gives "B".
            get { return "B" + this.Nobbantu; }
            set { _KodePrefix = value; }
        }

        /// <summary>
        /// The stored number in _Nobukas may carry a "-" suffix, and Nobku exposes only the part
        /// before it.
        /// </summary>
        public string Nobku
        {
            get
            {
                string[] strings;
                string str;
                try
                {
                    // "00012-B01" splits into ["00012", "B01"] and yields "00012". With
                    // RemoveEmptyEntries, "-B01" yields "B01". A null _Nobukas throws inside the
                    // try, and the catch makes the getter return null. "-" alone splits into an
                    // empty array, so strings[0] throws and "-" is returned.
                    if (_Nobukas.Contains("-"))
                    {
                        strings = _Nobukas.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                        str = strings[0];
                        return str;
                    }
                }
                catch (Exception) { }
                return _Nobukas;
            }
            set
            {
                // KodePrefix always starts with "B", so the setter appends a suffix. For example,
                // value "00012" with Nobbantu "01" is stored as "00012-B01".
                if (KodePrefix != null && KodePrefix != "")
                {
                    _Nobukas = value + "-" + KodePrefix;
                }
                else
                {
                    _Nobukas = value;
                }
            }
        }

        public int Jur
        {
            get { return _Jur; }
            set { _Jur = value; }
        }

        public int Flgtgl
        {
            get { return _Flgtgl; }
            set { _Flgtgl = value; }
        }

        #endregion
        #region constructor
        // constructor
        public BkukControl() { }
        #endregion
        #region Data Control
        /// <summary>
        /// INSERT:
        /// </summary>
        public void Insert(string label)
        {
            // When setting "tglsp2d" is "Y", the Wspi_tglvalid procedure runs first, ahead of the
            // date check below.
            if (WebsetControl.GetValset(this.GetAdapter(), "tglsp2d").Equals("Y"))
            {
                ExecSP("Wspi_tglvalid");
            }
            // Rejects a cash-book date earlier than the SP2D date. Tglkas 1 March with Tglsp2d 5
            // March throws, while equal dates pass.
            if (Tglkas < Tglsp2d)
            {
                throw new Exception("Tanggal BKU tidak boleh mendahului tanggal SP2D!");
            }
            // With automatic numbering on, a BkudControl for the same Nobbantu is passed to
            // GetNoUrut for field Nobukas with length 5. The result is copied straight into
            // Nobukas, so the Nobku setter's suffix is not added here.
            if (WebsetControl.GetValset(this.GetAdapter(), "nobku").Equals("Y"))
            {
                BkudControl bk = new BkudControl();
                bk.Nobbantu = this.Nobbantu;
                GetNoUrut(bk, "Nobukas", 5, "Nobukas");
                this.Nobukas = bk.Nobukas;
            }
            base.Insert(label);
        }

        /// <summary>
        /// LOAD FILTER :cek apakah tabel filter sudah mengandung data atau belum 
        /// </summary>
        /// <returns>int</returns>
        /// <exception cref="Exception">throws Exception</exception>
        public int LoadFilter(System.Web.HttpContext page)
        {
            // Returns 1 unless Load("PK") returns null, which gives 0. An exception from Load is
            // swallowed and leaves the result at 1.
            int result = 1;
            try
            {
                BaseBO k = Load("PK");
                if (k == null)
                {
                    result = 0;
                }
            }
            catch (Exception) { }
            return result;
        }

        /// <summary>
        /// UPDATE:
        /// </summary>
        /// <returns>int</returns>
        /// <exception cref="Exception">throws Exception</exception>
        public int Update(string label)
        {
            string noup;
            // The "id" request value decides the rule. Ids starting with "40404" pass an empty
            // label to base.Update. Other ids must have Tglvalid on or after Tglkas and pass
            // "Tglvalid" as the label. A missing "id" throws NullReferenceException here.
            if (GetAdapter().Request["id"].StartsWith("40404"))
            {
                noup = "";// null field
            }
            else
            {
                if (Tglvalid < Tglkas)
                {
                    throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal BKU!");
                }
                noup = "Tglvalid";
            }
            return base.Update(noup);
        }
        /// <summary>
        /// DELETE:
        /// </summary>
        /// <returns>int</returns>
        /// <exception cref="Exception">throws Exception</exception>
        public int Delete(string label)
        {
            // Wspi_hpstglvalid runs before the status checks below, whichever branch follows.
            if (WebsetControl.GetValset(this.GetAdapter(), "tglsp2d").Equals("Y"))
            {
                ExecSP("Wspi_hpstglvalid");
            }
            // For ids starting with "40404", the row is deleted only while Tglvalid is still
            // DateTime.MinValue, otherwise this throws. Any other id does not delete; it calls
            // base.Update with the "Draft" label.
            if (GetAdapter().Request["id"].StartsWith("40404"))
            {
                if (Tglvalid == new DateTime())
                    return base.Delete(label);
                else
                    throw new Exception("BKU sudah dijurnal! Batalkan jurnal terlebih dahulu sebelum menghapus!");
            }
            else
                return base.Update("Draft");
        }
        /// <summary>
        /// VIEW GRID:
        /// </summary>
        public IList View(string label)
        {
            // A null Nobbantu becomes "", and setting "bkuperrek" = "T" clears it, so the
            // procedure then gets no account number.
            this.Nobbantu = this.Nobbantu == null ? "" : this.Nobbantu;
            if (WebsetControl.GetValset(this.GetAdapter(), "bkuperrek").Equals("T"))
            {
                this.Nobbantu = "";
            }
            IList l = null;
            // With "filterbku" = "1", Jur is 1 for ids starting with "505" and 0 otherwise, and
            // Flgtgl is 0. Any other setting sets Flgtgl to 1 and leaves Jur unchanged.
            if (WebsetControl.GetValset(this.GetAdapter(), "filterbku").Equals("1"))
            {
                if (this.GetAdapter().Request["id"].StartsWith("505"))
                {
                    this.Jur = 1;
                }
                else
                {
                    this.Jur = 0;
                }
                this.Flgtgl = 0;
            }
            else
            {
                this.Flgtgl = 1;
            }
            // Exceptions from the procedure are swallowed, so callers can receive null instead of
            // a list.
            try
            {
                l = ExecSP("Wspi_bkuk");
            }
            catch (Exception) { }
            return l;
        }
        #endregion
        #region BaseDataControl
        /// <summary>
        /// Copies five values from the selected filter object by reflection. If bo lacks one of
        /// these properties, GetProperty returns null and GetValue throws. A non-string value makes
        /// the cast throw.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Nobbantu = (string)bo.GetType().GetProperty("Nobbantu").GetValue(bo, null);
            Nmbkas = (string)bo.GetType().GetProperty("Nmbkas").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            Nmunit = (string)bo.GetType().GetProperty("Nmunit").GetValue(bo, null);
        }

        public void SetPageKey(System.Web.HttpContext page)
        {
        }

        /// <summary>
        /// Generates the next Nobukas the same way Insert does, but without checking the "nobku"
        /// setting.
        /// </summary>
        public void SetPrimaryKey()
        {
            BkudControl bk = new BkudControl();
            bk.Nobbantu = this.Nobbantu;
            GetNoUrut(bk, "Nobukas", 5, "Nobukas");
            this.Nobukas = bk.Nobukas;
        }

        /// <summary>
        /// Starts at page 1 and derives Tgl1/Tgl2 from the "rangetgl" setting and the "cur_thang"
        /// year via UtilityUI.SetDate. int.Parse throws FormatException if either value is not
        /// numeric.
        /// </summary>
        public void SetDefaultKey()
        {
            this.Hal = 1;
            int i = int.Parse(WebsetControl.GetValset(GetAdapter(), "rangetgl"));
            System.DateTime t1, t2;
            int thang = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
            UtilityUI.SetDate(thang, i, out t1, out t2);
            this.Tgl1 = t1;
            this.Tgl2 = t2;
        }

        #endregion

        #region DataControlUI
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            // Titles use a prefix test, while ModePage and TitleLinks below test for exactly
            // 40404. So id "404041" gets the BKU BUD titles but ModePage 26 and the single
            // "Pengeluaran" link.
            if (GetAdapter().Request["id"].StartsWith("40404"))
            {
                prop.TitlePage = "BKU BUD";
                prop.TitleList = "BKU BUD";
            }
            else
            {
                prop.TitlePage = "JURNAL SKPKD - SP2D";
                prop.TitleList = "JURNAL SKPKD - SP2D";
            }
            prop.TitleFilter = "Unit Organisasi";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.PrimaryKeys = new string[] {
                "Nobukas"
            };
            prop.FindFields = new string[] { 
                "Nomor",
                "Tanggal Kas",
                "No SP2D",
                "Tanggal Valid"
            };//can be filtered
            // Per-account mode also locks Nobbantu, Position, Idxkode and KodePrefix on the form.
            if (WebsetControl.GetValset(this.GetAdapter(), "bkuperrek").Equals("Y"))
            {
                prop.ReadOnlyFields = new string[] { 
                    "Nobbantu",
                    "Tgl1",
                    "Tgl2",
                    "Hal",
                    "Position",
                    "Idxkode",
                    "KodePrefix"
                };//readonly true
            }
            else
            {
                prop.ReadOnlyFields = new string[] { 
                    "Tgl1",
                    "Tgl2",
                    "Hal"
                };//readonly true
            }

            prop.AllowNulls = new string[] { "Uraian" };
            prop.WidthForm = "80%";
            prop.ModeGrid = 6;
            // long.Parse throws if the "id" request value is missing or not numeric.
            prop.ModePage = long.Parse(this.GetAdapter().Request["id"]) == 40404L ? 23 : 26;
            prop.TitleLinks = long.Parse(this.GetAdapter().Request["id"]) != 40404L ? new string[] { "Pengeluaran" } : new string[] { "Penerimaan", "Pengeluaran", "Transfer" };
            // The superuser setting is copied onto this instance as well as the returned
            // properties.
            prop.ForceOtentikasi = WebsetControl.GetValset(this.GetAdapter(), "superuser").Equals("Y") ? true : false;
            this.ForceOtentikasi = prop.ForceOtentikasi;
            prop.RefreshFilter = true;
            return prop;
        }
        /// <summary>
        /// Each field string pairs a property with a header, such as "Nobku=Nomor". The grid shows
        /// Nobku, the number without its suffix, and "Nomor" matches the FindFields entry above.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetLinkBoundField("Nobku=Nomor", typeof(string), 16));
            fields.Add(Fields.GetTextBoundField("Tglkas=Tanggal Kas", typeof(DateTime), 10, HorizontalAlign.Center));
            fields.Add(Fields.GetTextBoundField("Nosp2d=No SP2D", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 10, HorizontalAlign.Center));
            fields.Add(Fields.GetTextBoundField("Afektasi", typeof(decimal), 12));
            fields.Add(Fields.GetTextBoundField("Potongan=Potongan", typeof(decimal), 12));
            fields.Add(Fields.GetTextBoundField("Pajak=Pajak", typeof(decimal), 12));
            fields.Add(Fields.GetTextBoundField("Dibayar", typeof(decimal), 15));
            return fields;
        }

        /// <summary>
        /// Stores the clicked row index i in Position.
        /// </summary>
        public void SetLinkKey(System.Web.HttpContext page, Int32 i)
        {
            this.Position = i;
        }

        /// <summary>
        /// The account lookup is offered only in per-account mode, while the two date bounds are
        /// always offered. The lookup reads the setting from the passed page rather than
        /// GetAdapter.
        /// </summary>
        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow pfilter = new HashTableofParameterRow();
            if (WebsetControl.GetValset(page, "bkuperrek").Equals("Y"))
            {
                pfilter.Add(ParameterRowValid49.GetRowLookupNobbantu(page, this, false).SetAllowRefresh(true));
            }
            pfilter.Add(new ParameterRowDate("Tgl1=Dari Tanggal", this).SetAllowRefresh(true));
            pfilter.Add(new ParameterRowDate("Tgl2=Sampai Tanggal", this).SetAllowRefresh(true));
            BkukControl filter = new BkukControl();
            filter.Nobbantu = this.Nobbantu;
            filter.Load("Npage");//load total nomor bku
            return pfilter;
        }

        public void FilterClick(object sender)
        {
            // Only a click whose CommandArgument contains "Nosp2d" copies SP2D data. The SP2D
            // record is loaded by Unitkey and Nosp2d with the "No" statement.
            if (((ImageButton)sender).CommandArgument.Contains("Nosp2d"))
            {
                # region Sp2d
                if (Nosp2d != "")
                {
                    Sp2dControl d = new Sp2dControl();
                    d.Unitkey = this.Unitkey;
                    d.Nosp2d = this.Nosp2d;
                    d = (Sp2dControl)d.Load("No");
                    string[] ar;
                    // The array lists fields that are not copied. In per-account mode Nobbantu and
                    // Nmbkas are added, so the chosen account survives the copy.
                    if (WebsetControl.GetValset(this.GetAdapter(), "bkuperrek").Equals("Y"))
                    {
                        ar = new string[] {
                            "Noreg",
                            "Tglvalid",
                            "Nobbantu",
                            "Nmbkas",
                            "Position",
                            "Kode",
                            "Idxkode",
                            "Tgl1",
                            "Tgl2",
                            "Hal"
                        };//field untuk tidak diambil
                    }
                    else
                    {
                        ar = new string[] {
                            "Noreg",
                            "Tglvalid",
                            "Position",
                            "Kode",
                            "Idxkode",
                            "Tgl1",
                            "Tgl2",
                            "Hal"
                        };//field untuk tidak diambil
                    }
                    string[] fs = d.GetFields();
                    // Every field that Sp2dControl reports and is not excluded is read from d and
                    // written to the property of the same name here. When this class has no such
                    // property, GetProperty returns null and SetValue throws, and the catch skips
                    // that field.
                    for (int i = 0; i < fs.Length; i++)
                    {
                        if (Array.IndexOf(ar, fs[i]) == -1)
                        {
                            object obj = d.GetType().GetProperty(fs[i]).GetValue(d, null);
                            try
                            {
                                this.GetType().GetProperty(fs[i]).SetValue(this, obj, null);
                            }
                            catch (Exception) { }
                        }
                    }
                    // Uraian is filled from the SP2D's Keperluan after the copy, so it overrides
                    // any Uraian value copied above.
                    this.Uraian = d.Keperluan;
                    #endregion Sp2d
                }
                else if (((ImageButton)sender).CommandArgument.Contains("Nobbantu"))
                {
                    this.Hal = 0;
                }
            }
            SetPageKey(GetAdapter());
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            // bolValid is true for id exactly 40404 when CommonMethods.IsSah rejects Tglvalid, or
            // for any id when AllowSuperUser is set. It controls which rows below are editable.
            bool bolValid = (long.Parse(page.Request["id"]) == 40404L && !CommonMethods.IsSah(this.Tglvalid)) || this.AllowSuperUser;
            bool bolNobku = WebsetControl.GetValset(this.GetAdapter(), "nobku").Equals("Y");
            HashTableofParameterRow pentry = new HashTableofParameterRow();
            // The number box is disabled when numbering is automatic ("nobku" = "Y").
            pentry.Add(new ParameterRowTextBox(page, this, "Nobku=Nomor", false, 50).SetEnable(!bolNobku));
            pentry.Add(new ParameterRowDate("Tglkas=Tanggal Kas", this).SetEditable(bolValid));
            pentry.Add(ParameterRowValid49.GetRowLookupNobbantu(page, this, false).SetEnable(false));
            // The setting "tglsp2d" = "T" selects the Sp2dbud lookup; any other value selects
            // Sp2dbudnoval.
            if (WebsetControl.GetValset(this.GetAdapter(), "tglsp2d").Equals("T"))
            {
                pentry.Add(ParameterRowValid49.GetRowLookupSp2dbud(page, this, false).SetEditable(bolValid).SetAllowRefresh(true));
            }
            else
            {
                pentry.Add(ParameterRowValid49.GetRowLookupSp2dbudnoval(page, this, false).SetEditable(bolValid).SetAllowRefresh(true));
            }
            pentry.Add(ParameterRowValid49.GetRowLookupKdbukti(page, this, false).SetEditable(bolValid));
            pentry.Add(new ParameterRowTextBox(page, this, "Nobuktikas=No Bukti", bolValid, 50));
            pentry.Add(new ParameterRowMemo(page, this, "Uraian", true, 0));
            // The signer dropdown lists JabttdControl.GetList("04.501") and shows each entry's
            // Nipnama.
            pentry.Add(new ParameterRow(
                "Idxttd=Penandatangan",
                12,
                JabttdControl.GetList("04.501"),
                "Idxttd=Nipnama",
                0
            ).SetEditable(bolValid));
            // The Tanggal Valid row is added only when bolValid is false.
            if (!bolValid)
            {
                pentry.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this));
            }
            return pentry;
        }
        #endregion
    }
}
