/*
 * Routes a cash-plan screen for one unit to one of three controls picked by the session link value
 * ("1" KasdControl, "2" KasrtlControl, "3" KasbControl). Before View, Update or ValidateValue runs
 * on that control, it copies over the unit, the code, the current stage and, where needed, the
 * month and amount. View also records the first row's Tglvalid. GetProperties later uses that
 * date, together with the "malokas" setting, to choose grid and page modes. The subclasses hide
 * these members with new and list IDataControlUI again, so calls made through the interface reach
 * the subclass versions.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web;
using System.Collections;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using  Talteno.Valid49.Util;

namespace  Talteno.Valid49.BO{
	[Serializable()]
	public class KasControl : BaseDataControlUI,IDataControlUI{
		private String _Kode = "61";
		public String Kode { get { return _Kode; } set { _Kode = value; } }

		private int _Kd_bulan;
		public int Kd_bulan { get { return _Kd_bulan; } set { _Kd_bulan = value; } }

		private String _Kdtahap;
		public String Kdtahap { get { return _Kdtahap; } set { _Kdtahap = value; } }

		private decimal _Nilai;
		public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }

		private String _Unitkey;
		public String Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }

		private String _Ket_bulan;
		public String Ket_bulan { get { return _Ket_bulan; } set { _Ket_bulan = value; } }

		private int _Kdperiode;
		public int Kdperiode { get { return _Kdperiode; } set { _Kdperiode = value; } }

		private String _Uraian;
		public String Uraian { get { return _Uraian; } set { _Uraian = value; } }

		private String _Kdperspektif;
		public String Kdperspektif { get { return _Kdperspektif; } set { _Kdperspektif = value; } }

		private String _Kdunit;
		public String Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }

		private String _Nmunit;
		public String Nmunit { get { return _Nmunit; } set { _Nmunit = value; } }

		private String _Type;
		public String Type { get { return _Type; } set { _Type = value; } }

		private int _Idxkode;
		public int Idxkode { get { return _Idxkode; } set { _Idxkode = value; } }

		/// <summary>
		/// Starts as default(DateTime). GetProperties treats any other value, copied in by View, as
		/// grounds for grid mode 0 and page mode 25.
		/// </summary>
		private DateTime _Tglvalid = new DateTime();
		public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }

		/// <summary>
		/// Passes the call to the control chosen by the session link and returns its rows. The
		/// stage comes from TahapControl for the request, not from this.Kdtahap. Tglvalid is read
		/// by reflection, so each row type must expose a DateTime Tglvalid. Any failure is
		/// swallowed, including an empty result where a[0] does not exist. The list already
		/// fetched, or an empty one, is returned and Tglvalid keeps its old value.
		/// </summary>
		public System.Collections.IList View(String label){
			System.Collections.IList a = new ArrayList();
			IDataControlUI dc = null;
			try{
				if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "1") {
					dc = new KasdControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "2") {
					if (MenuID.LONG_RENC_ANG_KAS_UK.ToString().Equals(GetAdapter().Request["id"]))
                    {
						dc = new KasrtlControl();
					}
					else {
						dc = new KasrtlControl();
					}
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "3") {
					dc = new KasbControl();
				}
				((KasControl)dc).Unitkey = this.Unitkey;
				((KasControl)dc).Kode = this.Kode;
				((KasControl)dc).Kdtahap = TahapControl.GetTahapan(GetAdapter());
				a = dc.View(label);
				this.Tglvalid = (DateTime)a[0].GetType().GetProperty("Tglvalid").GetValue(a[0], null);
			}
			catch (Exception) {
			}
			return a;
		}		

		/// <summary>
		/// Uses the same routing as View but also copies month and amount, and it rethrows any
		/// exception to the caller instead of dropping it.
		/// </summary>
		public int Update(String label){
			int a = 0;
			IDataControlUI dc = null;
			try{
				if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "1") {
					dc = new KasdControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "2") {
					dc = new KasrtlControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "3") {
					dc = new KasbControl();
				}
				((KasControl)dc).Unitkey = this.Unitkey;
				((KasControl)dc).Kdtahap = TahapControl.GetTahapan(GetAdapter());
				((KasControl)dc).Kd_bulan = this.Kd_bulan;
				((KasControl)dc).Kode = this.Kode;
				((KasControl)dc).Nilai = this.Nilai;
				a = dc.Update(label);
			}
			catch (Exception) {
				throw;
			}
			return a;
		}

		/// <summary>
		/// Only the setup of the chosen control sits inside the try. The validation call runs after
		/// it, so its result and its exceptions reach the caller.
		/// </summary>
		public Exception ValidateValue(HttpContext page) {
			Exception o = null;
			IDataControlUI dc = null;
			try {
				if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "1") {
					dc = new KasdControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "2") {
					dc = new KasrtlControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "3") {
					dc = new KasbControl();
				}
				((KasControl)dc).Unitkey = this.Unitkey;
				((KasControl)dc).Kdtahap = TahapControl.GetTahapan(GetAdapter());
				((KasControl)dc).Kd_bulan = this.Kd_bulan;
				((KasControl)dc).Kode = this.Kode;
				((KasControl)dc).Nilai = this.Nilai;
			}
			catch (Exception) {
			}
			o = dc.ValidateValue(page);
			return o;
		}
		public IProperties GetProperties(){
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			p.TitlePage = "Rencana Anggaran Kas";
			p.TitleFilter = "Unit Organisasi";
			p.TitleList = "Rencana Anggaran Kas";
			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";
			p.FindFields = new String[] { "Kode", "Uraian" };
			p.ReadOnlyFields = new String[] { "Kd_bulan", "Kdtahap", "Unitkey", "Ket_bulan", "Kode", "Tglvalid" };
			// The SKPKD unit gets three link tabs, including Pembiayaan. Other units get one tab
			// on the LONG_RENC_ANG_KAS_UK menu and two tabs elsewhere.
			if (Unitkey == PemdaControl.GetSKPKD(GetAdapter()).Unitkey) {
				p.TitleLinks = new String[] { "Pendapatan", "Belanja Tidak Langsung", "Pembiayaan" };
			}
			else {
				if (MenuID.LONG_RENC_ANG_KAS_UK.ToString().Equals(GetAdapter().Request["id"])) {
					p.TitleLinks = new String[] { "Belanja Tidak Langsung" };
				}
				else {
					p.TitleLinks = new String[] { "Pendapatan", "Belanja Tidak Langsung" };
				}

			}
			p.WidthForm = "80%";
			// With malokas "T" and a Tglvalid set, the modes are 0/25. With no Tglvalid, an odd
			// Perda stage without super-user rights gives 0/22 and anything else gives 4/25.
			// Without "T", both modes are 0. Example: Kdtahap "3", Perda true, no super user gives
			// grid 0 and page 22.
			if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T") {
				if (this.Tglvalid != new DateTime()) {
					p.ModeGrid = 0;
					p.ModePage = 25;
				}
				else {
					// The short-circuit && runs Int32.Parse only when IsAPBDPerda is true, and
					// Kdtahap must then hold an integer string.
					p.ModeGrid = TahapsahControl.IsAPBDPerda(GetAdapter()) && Int32.Parse(Kdtahap) % 2 != 0 && !AllowSuperUser ? 0 : 4;
					p.ModePage = TahapsahControl.IsAPBDPerda(GetAdapter()) && Int32.Parse(Kdtahap) % 2 != 0 && !AllowSuperUser ? 22 : 25;
				}
			}
			else {
				p.ModeGrid = 0;
				p.ModePage = 0;
			}
			p.PageSize = 12;
			p.ForcePageSize = true;
			p.ValidatedCol = 3;
			p.EntryStyle = 2;
			p.Footers = new int[] { 0, 2, 1 };
			return p;
		}
		public override DataControlFieldCollection GetColumns(){
			DataControlFieldCollection a = new DataControlFieldCollection();
			a.Add(Fields.GetLinkBoundField("Kd_bulan=Bulan", typeof(String), 10));
			a.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
			a.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return a;
		}
		/// <summary>
		/// Copies the unit and stage keys by reflection, so it works on any type with public
		/// Unitkey, Kdunit and Kdtahap properties. A missing property stops the remaining copies
		/// without error.
		/// </summary>
		public void SetParamKey(IDataControl dc){
			try {
                dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc,this.Kdtahap,null);
			}
			catch (Exception) {
			}
		}
		/// <summary>
		/// The Kode list is added only when Idxkode is 5, which SetPageKey sets for link "3". Links
		/// "1" and "2" show only the unit lookup.
		/// </summary>
		public HashTableofParameterRow GetFilters(HttpContext page){
			HashTableofParameterRow o = new HashTableofParameterRow();
			o.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
			if (Idxkode == 5) {
				o.Add(SkdaskControl.GetList(Idxkode, Mode).SetValue(Kode).SetEditable(true).SetAllowRefresh(true));
			}
			return o;
		}
		/// <summary>
		/// Maps session link "1", "2" and "3" to Idxkode 1, 3 and 5. Any other link value leaves
		/// Idxkode unchanged.
		/// </summary>
		public void SetPageKey(HttpContext page)
        {
			try{
				this.Kdtahap = TahapControl.GetTahapan(page);
				if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "1") {
					this.Idxkode = 1;
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "2") {
					this.Idxkode = 3;
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "3") {
					this.Idxkode = 5;
				}
			}
			catch (Exception) {
			}
		}
		public void SetFilterKey(BaseBO bo){
		}
		public void SetPrimaryKey(){
		}
		public HashTableofParameterRow GetEntries(HttpContext page){
			HashTableofParameterRow o = new HashTableofParameterRow();
			// The month picker is filled from BulanControl and also fills Ket_bulan.
			ParameterRow ul = new ParameterRow("Kd_bulan=Bulan", 12, BaseDataControl.GetList(new BulanControl()), "Kd_bulan=Ket_bulan", ROW_25);
			o.Add(ul.SetAllowRefresh(true));
			o.Add(new ParameterRowTextBox(page, this, "Nilai", true, ROW_25));

			return o;
		}
		/// <summary>
		/// Copies this unit's key, code and name onto the three list controls held in session, then
		/// installs the detail controls for lists 1 and 2. A missing or mismatched session entry
		/// ends the method at that point without error, so the later assignments are skipped.
		/// </summary>
		public void SetLinkKey(HttpContext page, int i){
			try {
				KasdControl aDD = (KasdControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
				KasrtlControl arTL = (KasrtlControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST2];
				KasbControl aBL = (KasbControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST3];
				aDD.Unitkey = Unitkey;
				aDD.Kdunit = Kdunit;
				aDD.Nmunit = Nmunit;
				arTL.Unitkey = Unitkey;
				arTL.Kdunit = Kdunit;
				arTL.Nmunit = Nmunit;
				aBL.Unitkey = Unitkey;
				aBL.Kdunit = Kdunit;
				aBL.Nmunit = Nmunit;
				// Set AD Detil
				page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new RaskdKasControl();
				// Set ARTL Detil
				page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL2] = new DaskdKasControl();
			}
			catch (Exception) {
			}
		}
	}
}
