/*
 * Handles rows titled "RKA - Pendapatan", keyed by Unitkey, Kdtahap and Mtgkey. View loads the
 * rows, fills Listdaft when a setting asks for it, and at stages 3 and 4 copies each row's stage 2
 * Nilai into Nilailalu. GetProperties uses Listdaft, settings and the stage to choose between
 * editable and read-only modes. Insert, Update and Delete keep the monthly rows of RaskblndControl
 * in step with Nilai, and Update can also rewrite a cash total. ValidateValue compares Nilai
 * against Totdet and Totbln and applies an optional thousand rule. GetHint takes its texts from
 * Hints with the RKA menu id.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{       
	/// <summary>
	/// BO CLASS FOR TABLE RASKD
	/// </summary>
	[Serializable]
	public class RaskdControl : CoreNET.Common.Base.BaseDataControlUI, IDataControlUI
	{
		#region Attributes

		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;
		private string _Kdkegunit;
		private string _Kdtahap;
		private string _Noperda;
		private string _Noppas;
		private string _Uraian;
		private string _Mtgkey;
		private string _Mtglevel;
		private string _Kdper;
		private string _Nmper;
		private decimal _Nilailalu;
		private decimal _Nilai;
		private int _Idxkode;
		private string _Opsi;
        /// <summary>
        /// The initializer reads HttpContext.Current.Request, so an instance can only be built
        /// while an HTTP request is current.
        /// </summary>
        private string _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=1&name=rka1&bend=&suffix=";        
        private int _Reff;
        private decimal _Totdet;
        private decimal _Totbln;

		#endregion

		#region Properties

		/// <summary>
		/// KDUNIT FOR TABLE RASKD.
		/// </summary>
		public string Kdunit
		{
			get { return _Kdunit;}
			set { _Kdunit = value; }
		}
		/// <summary>
		/// NMUNIT FOR TABLE RASKD.
		/// </summary>
		public string Nmunit
		{
			get { return _Nmunit;}
			set { _Nmunit = value; }
		}
		/// <summary>
		/// UNITKEY FOR TABLE RASKD.
		/// </summary>
		public string Unitkey
		{
			get { return _Unitkey;}
			set { _Unitkey = value; }
		}
		/// <summary>
		/// KDKEGUNIT FOR TABLE RASKD.
		/// </summary>
		public string Kdkegunit
		{
			get { return _Kdkegunit;}
			set { _Kdkegunit = value; }
		}
		/// <summary>
		/// KDTAHAP FOR TABLE RASKD.
		/// </summary>
		public string Kdtahap
		{
			get { return _Kdtahap;}
			set { _Kdtahap = value; }
		}
		/// <summary>
		/// NOPERDA FOR TABLE RASKD.
		/// </summary>
		public string Noperda
		{
			get { return _Noperda;}
			set { _Noperda = value; }
		}
		/// <summary>
		/// NOPPAS FOR TABLE RASKD.
		/// </summary>
		public string Noppas
		{
			get { return _Noppas;}
			set { _Noppas = value; }
		}
		/// <summary>
		/// URAIAN FOR TABLE RASKD.
		/// </summary>
		public string Uraian
		{
			get { return _Uraian;}
			set { _Uraian = value; }
		}
		/// <summary>
		/// MTGKEY FOR TABLE RASKD.
		/// </summary>
		public string Mtgkey
		{
			get { return _Mtgkey;}
			set { _Mtgkey = value; }
		}
		/// <summary>
		/// MTGLEVEL FOR TABLE RASKD.
		/// </summary>
		public string Mtglevel
		{
			get { return _Mtglevel;}
			set { _Mtglevel = value; }
		}
		/// <summary>
		/// KDPER FOR TABLE RASKD.
		/// </summary>
		public string Kdper
		{
			get { return _Kdper;}
			set { _Kdper = value; }
		}
		/// <summary>
		/// NMPER FOR TABLE RASKD.
		/// </summary>
		public string Nmper
		{
			get { return _Nmper;}
			set { _Nmper = value; }
		}
		/// <summary>
		/// NILAILALU FOR TABLE RASKD.
		/// </summary>
		public decimal Nilailalu
		{
			get { return _Nilailalu;}
			set { _Nilailalu = value; }
		}
		/// <summary>
		/// NILAI FOR TABLE RASKD.
		/// </summary>
		public decimal Nilai
		{
			get { return _Nilai;}
			set { _Nilai = value; }
		}
		/// <summary>
		/// IDXKODE FOR TABLE RASKD.
		/// </summary>
		public int Idxkode
		{
			get { return _Idxkode;}
			set { _Idxkode = value; }
		}
		/// <summary>
		/// OPSI FOR TABLE RASKD.
		/// </summary>
		public string Opsi
		{
			get { return _Opsi;}
			set { _Opsi = value; }
        }
        public string UrlRpt
        {
            get { 
                // The URL is built from Kdtahap on each read: stages "1" and "2" use report name
                // rka1, and every other stage uses rka1p. Kdtahap must be set, because Trim is
                // called on it.
                if (Kdtahap.Trim() == "1" || Kdtahap.Trim() == "2")
                    return "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=1&name=rka1&bend=&suffix=";
                else
                    return "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=1&name=rka1p&bend=&suffix="; 
            }
            set { _UrlRpt = value; }
        }
        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }
        public decimal Totdet
        {
            get { return _Totdet; }
            set { _Totdet = value; }
        }
        public decimal Totbln
        {
            get { return _Totbln; }
            set { _Totbln = value; }
        }
		#endregion

		#region Methods

		/// <summary>
		/// When the "ukpendptn" setting is "Y", Listdaft receives the unit's "Unitkerja" rows,
		/// which GetProperties later uses to pick the grid mode. Any exception from this lookup is
		/// caught, and the list is then simply not filled.
		/// </summary>
		public System.Collections.IList View(string label)
		{
            try
            {
                if (WebsetControl.GetValset(GetAdapter(), "ukpendptn").Equals("Y"))
                {
                    DaftunitControl daftunit = new DaftunitControl();
                    daftunit.Kdunit = Kdunit;
                    this.Listdaft = daftunit.View("Unitkerja");
                }
            }
            catch (Exception ex)
            {
            }
            System.Collections.IList list = null;

            // Both branches end in base.View(label). With SESSION_EXP set, a "Unitkerja" view for
            // the unit runs first, but its list is not kept.
            if (Utility49.SESSION_EXP)
            {
                DaftunitControl daftunit = new DaftunitControl();
                daftunit.Kdunit = Kdunit;
                daftunit.View("Unitkerja");
                list = base.View(label);
            }
            else
            {
                list = base.View(label);
            }

            // For "All" at stage 3 or 4, each row loads its stage "2" twin by Unitkey and Mtgkey
            // through "PK", issuing one load per row. For example, a stage 3 row with Nilai 500
            // whose stage 2 row holds 400 gets Nilailalu 400.
            if (label.Equals("All"))
            {
                if (this.Kdtahap.Equals("3") || this.Kdtahap.Equals("4"))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        RaskdControl rkpd = (RaskdControl)list[i];
                        RaskdControl rkpdlalu = new RaskdControl();
                        rkpdlalu.Unitkey = rkpd.Unitkey;
                        rkpdlalu.Kdtahap = "2";
                        rkpdlalu.Mtgkey = rkpd.Mtgkey;
                        rkpdlalu.Load("PK");
                        rkpd.Nilailalu = rkpdlalu.Nilai;
                    }
                }
            }
            return list;
		}
        /// <summary>
        /// Copies this row's unit, index and stage onto the report object stored in session, and
        /// sets its Hal to 1. That object must exist and expose each named property.
        /// </summary>
        public void SetParamReport()
        {
            IDataControl dc = (IDataControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
            dc.GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
            dc.GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
            dc.GetProperty("Nmunit").SetValue(dc, this.Nmunit, null);
            dc.GetProperty("Idxkode").SetValue(dc, this.Idxkode, null);
            dc.GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
            dc.GetProperty("Hal").SetValue(dc, 1, null);
        }
        /// <summary>
        /// Idxkode is fixed at 1, matching the kode=1 in the report URL.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Idxkode = 1;
        }
        /// <summary>
        /// Checks run in order, and the first failure is returned as an Exception object rather
        /// than thrown. The order is Totdet, then the thousand rule when "validreceh" is "Y", then
        /// Totbln. For example, with Totdet equal, Nilai 1500500 fails the second check because
        /// 1500500 % 1000 = 500.
        /// </summary>
        public Exception ValidateValue(System.Web.HttpContext page)
        {
            Exception e = null;
            try
            {
                if (Nilai != this.Totdet)
                {
                    return new Exception("Nilai RKA tidak sama dengan nilai penjabarannya!");
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                if (WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                {
                    if (Nilai % 1000 > 0)
                    {
                        return new Exception("Nilai tidak boleh mengandung receh (angka kurang dari 1000)");
                    }
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                if (Nilai != Totbln)
                {
                    return new Exception("Nilai RKA tidak sama dengan nilai anggaran kasnya!");
                }
            }
            catch (Exception ex)
            {
            }
            return e;
        }
        public void Insert(string label)
        {
            // Parameter.Key must have the form "<Mtgkey>-<flag>" with a dash, or s[1] throws. A
            // key such as "X-D" sets Mtgkey to "X", inserts the row, then inserts its "Bulan"
            // rows; any other flag throws.
            string[] s = Parameter.Key.Split(new string[1] { "-"}, StringSplitOptions.RemoveEmptyEntries);
            if (s[1].Trim().Equals("D"))
            {
                Mtgkey = s[0];
                base.Insert(label);
                base.Insert("Bulan");
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
        }
        public int Update(string label)
        {
            int i = 0;

            // The monthly helper is keyed by the same Unitkey, Kdtahap and Mtgkey as this row.
            RaskblndControl rkpdbln = new RaskblndControl();
            rkpdbln.Parameter = new BaseParameter();
            rkpdbln.Unitkey = this.Unitkey;
            rkpdbln.Kdtahap = this.Kdtahap;
            rkpdbln.Mtgkey = this.Mtgkey;
            if (WebsetControl.GetValset(GetAdapter(), "malokas") == "B" || this.Kdtahap == "3" || this.Kdtahap == "4")
            {
                // The session's current object holds this row as it was before editing, so its
                // Nilai is the old value.
                RaskdControl rkpdBefore = (RaskdControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                if (rkpdBefore.Nilai == 0 || this.Nilai == 0)
                {
                    // When the old or the new value is zero, the new Nilai is spread as 1/12 to
                    // each of the 12 months.
                    i = base.Update(label);
                    rkpdbln.UpdateBulan(this.Nilai, new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12),
                        new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12),
                        new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12), new Pecahan(1, 12));
                }
                else
                {
                    // Otherwise the difference goes entirely to month 12. For example, old 1200
                    // and new 1000 give a difference of -200. If month 12 holds 100 it would
                    // become -100, so the code throws and nothing is saved. If month 12 holds 300
                    // it becomes 100, and both rows are saved.
                    decimal selisih = this.Nilai - rkpdBefore.Nilai;
                    rkpdbln.Kd_bulan = 12;
                    rkpdbln.Load("PK");
                    rkpdbln.Nilai = rkpdbln.Nilai + selisih;
                    if (rkpdbln.Nilai >= 0)
                    {
                        i = base.Update(label);
                        rkpdbln.Update("");

                        decimal totbln = new decimal(0);
                        // Totals the months under the "Kas" label and writes that sum to month 12
                        // of KasdControl for the unit, using the stage from TahapControl rather
                        // than this.Kdtahap.
                        totbln = UtilityBO.GetTotal("Kas", rkpdbln, "Nilai");
                        KasdControl kas = new KasdControl();
                        kas.Unitkey = this.Unitkey;
                        kas.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
                        kas.Kd_bulan = 12;
                        kas.Nilai = totbln;
                        kas.Update("");
                    }
                    else
                    {
                        throw new Exception("Pertambahan/pengurangan akan dimasukkan pada anggaran kas periode terakhir. Sesuaikan terlebih dahulu anggaran kas periode terakhir agar memenuhi pengurangan!");
                    }
                }
            }
            else if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
            {
                // With "malokas" set to "T", the code makes sure exactly 12 monthly rows exist,
                // deleting them all and reinserting "Bulan" when the count differs, and then
                // redistributes Nilai.
                i = base.Update(label);
                IList list = rkpdbln.View("All");
                if (list.Count != 12)
                {
                    rkpdbln.Delete("All");
                    base.Insert("Bulan");                    
                }
                rkpdbln.UpdateBulan(this.Nilai, null);
            }
            else
            {
                // The row is already saved when this exception propagates, so the caller sees only
                // the message about editing the cash plan manually.
                i = base.Update(label);
                throw new Exception("Update RKA berhasil, tetapi rencana anggaran kas harus diedit secara manual karena setingan Update Tidak Otomatis!");
            }
            return i;
        }
        public int Delete(string label)
        {
            bool a = true;
            try
            {
                // Deleting requires no detail rows with Reff 4 under this key. When detail rows
                // exist, a stays false and the final message is thrown.
                RaskdetdControl rkpdet = new RaskdetdControl();
                rkpdet.Unitkey = this.Unitkey;
                rkpdet.Kdtahap = this.Kdtahap;
                rkpdet.Mtgkey = this.Mtgkey;
                rkpdet.Reff = 4;
                IList li = rkpdet.View("All");
                if (li.Count == 0)
                {
                    RaskblndControl bln = new RaskblndControl();
                    bln.Unitkey = this.Unitkey;
                    bln.Kdtahap = this.Kdtahap;
                    bln.Mtgkey = this.Mtgkey;

                    ///tambahan untuk validasi rekening realisasinya
                    RaskrControl raskr = new RaskrControl();
                    raskr.Unitkey = Unitkey.Trim();
                    raskr.Kdper = Kdper == null ? null : Kdper.Trim();
                    raskr.Kdkegunit = Kdkegunit == null ? null : Kdkegunit.Trim();
                    raskr.Kdtahap = Kdtahap.Trim();
                    // The first result row must hold decimals: the budget at index 0 and the
                    // realisation at index 1. A realisation above 0 throws before anything is
                    // deleted.
                    IList ar = this.ExecSP("VALIDATIONRKAREALIASASI_REK");
                    if (ar.Count > 0)
                    {
                        decimal anggaran = 0;
                        object[] o = (object[])ar[0];
                        anggaran = (decimal)o[0];
                        decimal realisasi = (decimal)o[1];
                        if (realisasi > 0)
                        {
                            a = false;
                            throw new Exception("Rekening ini sudah direalisasikan!");
                        }
                    }
                    // The monthly rows are removed before the row itself, which is deleted only
                    // once a is still true.
                    bln.Delete("All");
                }
                else
                {
                    a = false;
                }

            }
            catch (Exception)
            {
                throw;
            }
            if (a)
            {
                return base.Delete(label);
            }
            else
            {
                throw new Exception("RKA Penjabaran tidak kosong. Hapus dibatalkan!");
            }
        }
        #region FILTER
        /// <summary>
        /// Only a filter image whose CommandArgument contains "Kdunit" sets Reff to 3; other
        /// buttons leave it unchanged.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                Reff = 3;
            }
        }
        #endregion
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitlePage = "RKA - Pendapatan";
            prop.TitleList = "Pendapatan";
            prop.TitleFilter = "Unit Organisasi";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.PrimaryKeys = new string[] { "Kdtahap", "Mtgkey", "Unitkey" };
            prop.ReadOnlyFields = new string[] { "Kdtahap","Mtgkey","Unitkey" ,"Kdper","Nmper","Nilailalu"};
            prop.WidthForm = "80%";

            prop.ModePageReport = true;
            // With "kncrka" set to "T", the page is read-only when IsAPBDSK holds or the unit is
            // marked by IsSah. Otherwise Listdaft decides: a non-empty list means read-only, while
            // an empty or unloaded list means CRUD. Without that setting, session stages "2" and
            // "4" are read-only before the same rules apply.
            if (WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
            {
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))
                {                    
                    prop.ModeGrid = (int)ViewListProperties.Mode.None;
                    prop.ModePage = (int)ViewListProperties.Page.Standart;                    
                }
                else if (Listdaft != null)
                {
                    if (Listdaft.Count == 0)
                    {
                        prop.ModeGrid = (int)ViewListProperties.Mode.CRUD;
                        prop.ModePage = (int)ViewListProperties.Page.Edit;
                    }
                    else
                    {
                        prop.ModeGrid = (int)ViewListProperties.Mode.None;
                        prop.ModePage = (int)ViewListProperties.Page.Standart;
                    }
                }
                else
                {
                    prop.ModeGrid = (int)ViewListProperties.Mode.CRUD;
                    prop.ModePage = (int)ViewListProperties.Page.Edit;
                }            
            }
            else if (this.GetAdapter().Session["KDTAHAP"].Equals("2") || this.GetAdapter().Session["KDTAHAP"].Equals("4"))
            {
                prop.ModeGrid = (int)ViewListProperties.Mode.None;
                prop.ModePage = (int)ViewListProperties.Page.Standart;
            }
            else if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))
            {                
                prop.ModeGrid = (int)ViewListProperties.Mode.None;
                prop.ModePage = (int)ViewListProperties.Page.Standart;
            }
            else if (Listdaft != null)
            {
                if (Listdaft.Count == 0)
                {
                    prop.ModeGrid = (int)ViewListProperties.Mode.CRUD;
                    prop.ModePage = (int)ViewListProperties.Page.Edit;
                }
                else
                {
                    prop.ModeGrid = (int)ViewListProperties.Mode.None;
                    prop.ModePage = (int)ViewListProperties.Page.Standart;
                }
            }
            else
            {
                prop.ModeGrid = (int)ViewListProperties.Mode.CRUD;
                prop.ModePage = (int)ViewListProperties.Page.Edit;
            }
            
            string tahap = TahapControl.GetTahapan(this.GetAdapter()).Trim();
            // Moves up by one at stages 3 and 4, as GetColumns adds the "Jumlah Sebelumnya" column
            // when the session stage is 3 or 4.
            prop.ValidatedCol = tahap == "3" || tahap == "4" ? 4 : 3;

            prop.Footers = new int[] { 0, 2, 1, 1 };

            // GetProperties also sets Opsi as a side effect: "H" with column entry when "treerek"
            // is "Y", and "D" with horizontal entry otherwise.
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                prop.EntryStyle = (int)ViewListProperties.Entry.Columns;
            }
            else
            {
                this.Opsi = "D";
                prop.EntryStyle = (int)ViewListProperties.Entry.Horizontal;
            }
            return prop;
        }		

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetLinkBoundField("Kdper=Kode"));
            cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));            
            // The previous amount column appears only for session stages "3" and "4", where View
            // fills Nilailalu.
            if (this.GetAdapter().Session["KDTAHAP"].Equals("3") || this.GetAdapter().Session["KDTAHAP"].Equals("4"))
            {
                cols.Add(Fields.GetTextBoundField("Nilailalu=Jumlah Sebelumnya", typeof(decimal), 15));
            }
            cols.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
		    return cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow arRow=new HashTableofParameterRow();
            // Request "kode" must be present. "1" uses the basic unit lookup, and any other value
            // passes two extra flags.
            if (page.Request["kode"].Equals("1"))
            {
                arRow.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);
            }
            else
            {
                arRow.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true), 1);
            }
            return arRow;            
        }

        #endregion
        public string GetHint(string id)
        {
            // Passing RKA adds the account label and total hints to the common ones.
            return Hints.GetHint(this, id, Hints.RKA);
        }
    }
}
