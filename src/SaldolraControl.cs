/*
 * Holds one row of the amounts Soawal, Soakhir and Soman with a prognosis value Nprognosis and its
 * percentage Prosentase of the gap Soawal − Soakhir. Jenis chooses which of the two is entered.
 * With "1", the percentage drives Nprognosis on Update and Insert; otherwise the value is entered,
 * and Load and View derive the percentage. SetLinkKey sets Idxkode and Jenisrek and fills session
 * slots for the chosen link, and Idxkode then decides which lookups GetFilters builds. The
 * "progman" web setting switches the grid and page modes, adds a lookup in GetEntries and gates
 * the base insert in Insert.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;

using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// The record class of SaldolraControl. 
	/// </summary>
	[Serializable()]
	public class SaldolraControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		#region Fields (14) 

		/// <summary>
		/// View copies this value onto every listed row, and SetLinkKey sets it per link.
		/// GetFilters branches on 2, on 5 or on any other value.
		/// </summary>
		private int _Idxkode;
		private decimal _Prosentase;
		private string _Kdtahap;
		private string _Kdkhusus;
		private string _Kdper;
		private string _Mtgkey;
		private string _Mtglevel;
		private string _Nmper;
		private string _Type;

		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;

		private int _Kd_bulan;

		private string _Kdkegunit;
		private string _Nuprgrm;
		private string _Nmkegunit;
		private string _Nukeg;

		private int _Kdperiode;
		private string _Ket_bulan;
		private decimal _Nprognosis;

		private decimal _Soawal;
		private decimal _Soakhir;
		private decimal _Soman;

		private string _Uraian;
		
		/// <summary>
		/// "1" means Nprognosis is derived from Prosentase. Any other value, such as the "2"
		/// offered by GetEntries, keeps Nprognosis as entered.
		/// </summary>
		private string _Jenis = "1";
		private string _Jenisrek = "1";

		#endregion Fields 

		#region Properties (27) 

		public int Idxkode
		{
			set { this._Idxkode = value; }
			get { return this._Idxkode; }
		}

		public decimal Prosentase
		{
			set { this._Prosentase = value; }
			get { return this._Prosentase; }
		}

		public string Jenis
		{
			set { this._Jenis = value; }
			get { return this._Jenis; }
		}

		public string Jenisrek
		{
			set { this._Jenisrek = value; }
			get { return this._Jenisrek; }
		}

		public string Kdtahap
		{
			set { this._Kdtahap = value; }
			get { return this._Kdtahap; }
		}

		public string Kdkhusus
		{
			set { this._Kdkhusus = value; }
			get { return this._Kdkhusus; }
		}

		public string Kdper
		{
			set{ this._Kdper = value; }
			get{ return this._Kdper; }
		}
		
		public string Mtgkey
		{
			set{ this._Mtgkey = value; }
			get{ return this._Mtgkey; }
		}
		
		public string Mtglevel
		{
			set{ this._Mtglevel = value; }
			get{ return this._Mtglevel; }
		}
		
		public string Nmper
		{
			set{ this._Nmper = value; }
			get{ return this._Nmper; }
		}
		
		public string Type
		{
			set{ this._Type = value; }
			get{ return this._Type; }
		}
		
		#region Data Unitkey
		public string Kdunit
		{
			set{ this._Kdunit = value; }
			get{ return this._Kdunit; }
		}
		
		public string Nmunit
		{
			set{ this._Nmunit = value; }
			get{ return this._Nmunit; }
		}
		
		public string Unitkey
		{
			set{ this._Unitkey = value; }
			get{ return this._Unitkey; }
		}
		#endregion

		#region Data Kd_bulan
		public int Kd_bulan
		{
			set{ this._Kd_bulan = value; }
			get{ return this._Kd_bulan; }
		}
		#endregion
		
		#region Data Kdkegunit
		public string Kdkegunit
		{
			set{ this._Kdkegunit = value; }
			get{ return this._Kdkegunit; }
		}
		
		public string Nuprgrm
		{
			set{ this._Nuprgrm = value; }
			get{ return this._Nuprgrm; }
		}
		
		public string Nmkegunit
		{
			set{ this._Nmkegunit = value; }
			get{ return this._Nmkegunit; }
		}
		public string Nukeg
		{
			set{ this._Nukeg = value; }
			get{ return this._Nukeg; }
		}
		#endregion

		#region Data Kdperiode
		public int Kdperiode
		{
			set{ this._Kdperiode = value; }
			get{ return this._Kdperiode; }
		}
		
		public string Ket_bulan
		{
			set{ this._Ket_bulan = value; }
			get{ return this._Ket_bulan; }
		}
		
		public decimal Nprognosis
		{
			set{ this._Nprognosis = value; }
			get{ return this._Nprognosis; }
		}
		#endregion

		#region Data Soawal
		public decimal Soawal
		{
			set{ this._Soawal = value; }
			get{ return this._Soawal; }
		}
		
		public decimal Soakhir
		{
			set{ this._Soakhir = value; }
			get{ return this._Soakhir; }
		}
		
		public decimal Soman
		{
			set{ this._Soman = value; }
			get{ return this._Soman; }
		}
		#endregion

		#region Data Uraian
		public string Uraian
		{
			set{ this._Uraian = value; }
			get{ return this._Uraian; }
		}
		#endregion

		#endregion Properties 

		#region Methods (23) 

		#region CRUD & LOAD 

		/// <summary>
		/// Each listed row gets this object's Idxkode and a Prosentase worked out as Nprognosis ×
		/// 100 / (Soawal − Soakhir); for example 200 × 100 / (1000 − 600) = 50.
		/// </summary>
		public IList View(string label)
		{
			IList list = base.View(label);

			foreach (SaldolraControl record in list) 
			{
				// When Soawal equals Soakhir, the decimal division throws DivideByZeroException
				// and the empty catch swallows it. That row has already received Idxkode but keeps
				// its previous Prosentase.
				try
				{
					record.Idxkode = Idxkode;
					record.Prosentase = record.Nprognosis * 100 / (record.Soawal - record.Soakhir);
				}
				catch (Exception)
				{
				}
			}

			return list;
		}
		
		/// <summary>
		/// Saves each row held in the session under "listrows1" rather than this object. Each row
		/// goes through BaseDataControlUI's Update, which does not reach the new Update declared
		/// below, so the Nprognosis recalculation is done inline first.
		/// </summary>
		public void Insert(string label)
		{
			IList ilist = (IList)this.GetAdapter().Session["listrows1"];
			foreach (SaldolraControl o in ilist) 
			{
				//Update Nilai Berdasarkan Persentase
				if (Jenis == "1")
				{
					// The test reads this object's Jenis and Prosentase, not the row's, so one
					// percentage is applied to every row: Prosentase 50 on a row with Soawal 1000
					// and Soakhir 600 gives Nprognosis 200.
					o.Nprognosis = Prosentase * (o.Soawal - o.Soakhir) / 100;
				}
				
				((BaseDataControlUI)o).Update("");
			}
			
			//INSERT PROGRAM MATANG
			if (WebsetControl.GetValset(this.GetAdapter(), "progman").Equals("Y"))
			{
				SaldolraControl b = new SaldolraControl();
				b.Mtgkey = Mtgkey;
				// This object itself is inserted only when the "progman" setting is "Y"; otherwise
				// Insert only updates the listed rows.
				base.Insert(label);
			}
		}
		
		/// <summary>
		/// Hides the base Update. With Jenis "1", Nprognosis is rebuilt from Prosentase before
		/// saving: Prosentase 50 with Soawal 1000 and Soakhir 600 gives 50 × 400 / 100 = 200. Equal
		/// Soawal and Soakhir give 0.
		/// </summary>
		public new int Update(string label)
		{
			//Update Nprognosis Berdasarkan Prosentase
			if (Jenis == "1")
			{
				Nprognosis = Prosentase * (Soawal - Soakhir) / 100;
			}
			
			return base.Update(label);
		}
		
		/// <summary>
		/// After loading, Prosentase is worked back from Nprognosis, the inverse of Update: 200 ×
		/// 100 / 400 = 50. The guard skips the division when Soawal equals Soakhir, leaving
		/// Prosentase as it was.
		/// </summary>
		public new BaseBO Load(string label)
		{
			base.Load(label);
			if (Soawal - Soakhir != 0)
				Prosentase = Nprognosis * 100 / (Soawal - Soakhir);
			
			return this;
		}

		#endregion CRUD & LOAD 
		
		#region INTERFACE 

		/// <summary>
		/// sender must be an ImageButton or the cast throws. A command argument containing "Kdunit"
		/// clears the three Kegunit fields. One containing "Nukeg" clears them only when Kdkegunit
		/// is already the empty string, not when it is null.
		/// </summary>
		public void FilterClick(object sender)
		{
			if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
			{
				Kdkegunit = "";
				Nukeg = "";
				Nmkegunit = "";
			}
			else if (((ImageButton)sender).CommandArgument.Contains("Nukeg") && Kdkegunit == "")
			{
				Kdkegunit = "";
				Nukeg = "";
				Nmkegunit = "";
			}
		}

		/// <summary>
		/// Declared without new or override, it hides the base GetProperties, so only calls made
		/// through this type get these settings.
		/// </summary>
		public IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "Prognosis";
			properties.TitleList = "Prognosis";
			properties.TitleFilter = "Unit Organisasi";
			
			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";
			
			properties.FindFields = new string[]{ "Kode", "Uraian" };
			properties.PrimaryKeys = new string[]{ "Unitkey", "Kd_bulan", "Mtgkey", "Kdkegunit" };
			
			properties.ReadOnlyFields = new string[]{
				"Kd_bulan", "Unitkey", "Idxkode", "Jenisrek",
				"Kdunit", "Nmunit", "Kdkegunit"
			};
			
			// The third link title depends on whether this row's Unitkey equals the key returned
			// by PemdaControl.GetSKPKD. Case 3 of SetLinkKey makes the same test to pick which
			// object it stores.
			if (Unitkey == PemdaControl.GetSKPKD(GetAdapter()).Unitkey)
				properties.TitleLinks = new string[]{ "Pendapatan", "Belanja Tidak Langsung", "Pembiayaan" };
			else
				properties.TitleLinks = new string[]{ "Pendapatan", "Belanja Tidak Langsung", "Belanja Langsung" };
			
			properties.WidthForm = "80%";

			// The same "progman" setting adds the GetRowLookupMatangProg row in GetEntries and
			// gates base.Insert in Insert, so these modes go together with those steps.
			if (WebsetControl.GetValset(this.GetAdapter(), "progman").Equals("Y"))
			{
				properties.ModeGrid = 6;
				properties.ModePage = 21;
			}
			else
			{
				properties.ModeGrid = 4;
				properties.ModePage = 22;
			}
			
			properties.EntryStyle = 1;
			
			return properties;
		}

		/// <summary>
		/// Accessing fields for BaseGridWebIUD, AuditIUD
		/// </summary>
		/// <returns></returns>
		public override DataControlFieldCollection GetColumns()
		{
			// The four amount columns are bound as decimal, and Kdper is the only column built
			// with GetLinkBoundField.
			DataControlFieldCollection cols = new DataControlFieldCollection();
			
			cols.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
			cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			cols.Add(Fields.GetTextBoundField("Soawal=Anggaran", typeof(decimal), 15));
			cols.Add(Fields.GetTextBoundField("Soakhir=Realisasi (Perhitungan)", typeof(decimal), 15));
			cols.Add(Fields.GetTextBoundField("Soman=Realisasi (Manual)", typeof(decimal), 15));
			cols.Add(Fields.GetTextBoundField("Nprognosis=Nilai Prognosis", typeof(decimal), 15));
			cols.Add(Fields.GetTextBoundField("Uraian=Keterangan", typeof(string)));
			
			return cols;
		}

		/// <summary>
		/// Saving and loading the primary keys to Session for ListGridForm
		/// This method be being called at the initial of the SourcePage (ListGridForm2)
		/// </summary>
		public void SetPageKey(HttpContext page)
		{
			// Only Kdtahap is set here. SetLinkKey calls this first, so every link click refreshes
			// Kdtahap from TahapControl.GetTahapan.
			Kdtahap = TahapControl.GetTahapan(page);
		}
		
		/// <summary>
		/// Saving and loading the primary filters to Session for ListGridForm from the FilterBO
		/// This method be being called at the initial of the SourcePage for SetPageKey and SetLinkKey
		/// Overridden by sub classes
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			// Reads four properties by reflection from any filter object. A missing property, a
			// null Kdunit or Nmunit reaching Trim, or a Kd_bulan not boxed as int throws, and the
			// empty catch ends the copy. Fields set before that point keep their new values; with
			// a null Kdunit, only Unitkey changes.
			try
			{
				this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
				this.Kdunit = ((string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null)).Trim();
				this.Nmunit = ((string)bo.GetType().GetProperty("Nmunit").GetValue(bo, null)).Trim();
				this.Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Saving and loading the primary keys to Session for the particular ListGridForm
		/// when clicking the hyperlinks at the FORM
		/// </summary>
		public void SetLinkKey(HttpContext page, int i)
		{
			// SetPageKey receives HttpContext.Current, not the page argument.
			SetPageKey(HttpContext.Current);
			
			// Cases 1, 2 and 4 set Idxkode to 1, 3 and 5, which GetFilters handles through its
			// final else and its 5 branch. Case 3 leaves Idxkode unchanged, and any other i
			// changes nothing after SetPageKey.
			switch (i)
			{
				// PENDAPATAN
				case 1:
					this.Idxkode = 1;
					this.Jenisrek = "1";
					
					// Cases 1 to 3 copy a prepared session object into the shared DETIL slot; case
					// 4 leaves that slot as it was.
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1];
					break;
				
				// BELANJA
				case 2:
					this.Idxkode = 3;
					this.Jenisrek = "2";
					
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL2];
					break;
				
				// BELANJA TTL / BTL
				case 3:
					// Builds a SaldolrabControl with Idxkode 5 or a SaldolrarControl with Idxkode
					// 2 for the LIST3 slot, each carrying this Unitkey, and pairs it with DETIL3
					// or DETIL4 respectively.
					if (Unitkey == PemdaControl.GetSKPKD(GetAdapter()).Unitkey)
					{
						SaldolrabControl o1 = new SaldolrabControl();
						o1.Unitkey = Unitkey;
						o1.Idxkode = 5;
						
						page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST3] = o1;
						page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3];
					}
					else
					{
						SaldolrarControl o1 = new SaldolrarControl();
						o1.Unitkey = Unitkey;
						o1.Idxkode = 2;
						
						page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST3] = o1;
						page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL4];
					}
					
					this.Jenisrek = "3";
					break;
				
				// PEMBIAYAAN
				case 4:
					this.Idxkode = 5;
					this.Jenisrek = "4";
					break;
			}
		}
		
		/// <summary>
		/// Get filters parameters to be applied for views
		/// </summary>
		/// <returns>object</returns>
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			// Idxkode 2 adds a Kegunit tree lookup after the unit lookup, and 5 uses the unit
			// lookup overload with two extra true flags. Any other value, including the 1 and 3
			// that SetLinkKey sets, gets only the plain unit lookup. The month row is added in
			// every case.
			HashTableofParameterRow reps = new HashTableofParameterRow();
			if (this.Idxkode == 2)
			{
				reps.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
				reps.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
			}
			else if (this.Idxkode == 5)
			{
				reps.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true, true).SetAllowRefresh(true).SetAllowEmpty(true));
			}
			else
			{
				reps.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
			}
			reps.Add(new ParameterRow("Kd_bulan=Bulan", 12, BaseDataControl.GetList(new BulanControl()), "Kd_bulan=Ket_bulan", 25).SetAllowRefresh(true));
			
			return reps;
		}
		
		/// <summary>
		/// Memberikan nilai dari filter ke dalam nilai2 dc sebelum melakukan entry atau load data
		/// </summary>
		/// <param name="dc">object</param>
		public void SetParamKey(IDataControl dc)
		{
			try
			{
				// Acts only when dc's runtime type name contains "Kegunit"; other types pass
				// through untouched.
				if (dc.GetType().Name.Contains("Kegunit"))
				{
					// The session must hold a WebuserControl under "DataUser". If it is missing,
					// the Trim throws and the empty catch skips every assignment below.
					WebuserControl userBo = (WebuserControl)GetAdapter().Session["DataUser"];
					UserkegControl dcUserkeg = new UserkegControl();
					dcUserkeg.Userid = userBo.Userid.Trim();
					dcUserkeg.Load("PK");
					
					string userid = userBo.Userid.Trim();
					// A Userkeg row without Unituserid yields the empty string here instead of
					// null.
					string unituserid = dcUserkeg.Unituserid ?? "";
					// User scoping applies only when the "userkeg" setting is "Y" and the trimmed
					// Groupid is not "1"; otherwise both values are cleared to empty strings.
					if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && userBo.Groupid.Trim() != "1")
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
					}
					
					// These copies run after either branch. dc must declare Unitkey, Kdunit and
					// Kdtahap, or GetProperty returns null and SetValue throws into the empty
					// catch.
					dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
					dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
					dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Set all primary key that want not to show or disable
		/// </summary>
		public void SetPrimaryKey()
		{
			// Defaults to percentage mode at 100, so a later Update sets Nprognosis to Soawal −
			// Soakhir: 100 × (1000 − 600) / 100 = 400.
			Jenis = "1";
			Prosentase = 100;
		}
		
		/// <summary>
		/// Get fields parameters for insert and update
		/// </summary>
		/// <returns>object</returns>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow reps = new HashTableofParameterRow();
			
			// Mode 1 hides the Soawal and Soakhir boxes and, further down, disables the Jenis
			// selector.
			if (this.Mode != 1)
			{
				reps.Add(new ParameterRowTextBox(page, this, "Soawal=Anggaran", false, 50));
				reps.Add(new ParameterRowTextBox(page, this, "Soakhir=Realisasi (Perhitungan)", false, 50));
			}
			reps.Add(new ParameterRowTextBox(page, this, "Soman=Realisasi (Manual)", true, 50));
			
			if (WebsetControl.GetValset(this.GetAdapter(), "progman").Equals("Y"))
			{
				reps.Add(ParameterRowValid49.GetRowLookupMatangProg(page, this, false).SetEditable(false));
			}
			
			// The selector maps "Prosen" to "1" and "Nilai" to "2", the two Jenis values the
			// calculations test, and is preset to the current Jenis.
			IList distinctValues = new ArrayList();
			distinctValues.Add(new BaseParameter("Prosen", "1"));
			distinctValues.Add(new BaseParameter("Nilai", "2"));
			reps.Add(new ParameterRow("Jenis=Perhitungan Prognosis", 12, distinctValues, "Value=Field", 0).SetAllowRefresh(true).SetEnable(Mode != 1).SetValue(Jenis).SetAllowRefresh(true));
			
			// Only the driving field is editable. With "1", Prosentase is entered and Nprognosis
			// is locked, since Update recalculates it. Otherwise Nprognosis is entered and
			// Prosentase is locked, to be derived by Load.
			if (Jenis == "1")
			{
				reps.Add(new ParameterRowNumeric(page, this, "Prosentase", 50));
				reps.Add(new ParameterRowNumeric(page, this, "Nprognosis=Nilai", 50).SetEnable(false).SetEditable(false));
			}
			else
			{
				reps.Add(new ParameterRowNumeric(page, this, "Prosentase", 50).SetEnable(false).SetEditable(false));
				reps.Add(new ParameterRowNumeric(page, this, "Nprognosis=Nilai", 50));
			}
			
			reps.Add(new ParameterRowMemo(page, this, "Uraian=Keterangan", true, 2).SetAllowEmpty(true));
			
			return reps;
		}

		#endregion INTERFACE 

		#endregion Methods 
	}
}
