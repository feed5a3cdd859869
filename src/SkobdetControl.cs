/*
 * Holds the detail lines of an SPD financing document and validates line amounts before saving.
 * SetFilterKey copies header values from a SkoControl and sets Reff to 4. View returns rows only
 * when Reff is 4, and it stamps the header's Tglvalid and month range onto each row. Insert
 * derives Mtgkey from Parameter.Key and checks the account type marker. Update runs ValidateValue
 * (stored procedure "ValidateSPDB") and then ValidateTotal before saving. SkobdetglobalControl
 * reuses this with XMLName "Skobdet" and picks grid modes from the request id and the header's
 * validation date.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class SkobdetControl : CoreNET.Common.Base.BaseDataControlUIEntry, CoreNET.Common.Base.IDataControlUIEntry
	{
		private string _Idxdask;
		private int _Idxkode;
		private string _Idxsko;
		private string _Idxttd;
		private int _Kd_bulan1;
		private int _Kd_bulan2;
		private string _Kddsr;
		private string _Keybend;
		private string _Noskdpa;
		private string _Nosko;
		/// <summary>
		/// Both document dates start as today's date when an instance is created. Tglvalid starts
		/// at DateTime.MinValue until SetFilterKey fills it.
		/// </summary>
		private System.DateTime _Tglskdpa = System.DateTime.Today;
		private System.DateTime _Tglsko= System.DateTime.Today;
		private System.DateTime _Tglvalid;
		private string _Unitkey;
		private string _Kdunit;
		private string _Nmunit;
		private string _Kdper;
		private string _Mtgkey;
		private string _Mtglevel;
		private string _Nmper;
		private string _Statusrek;
		private decimal _Nilaidpa;
		private decimal _Nilaispdlalu;
		private decimal _Nilai;
		private string _Kdtahap;
		private string _Type;
		private string _Kdkegunit;
		private int _Reff;

		public string Idxdask
		{
			get { return _Idxdask; }
			set { _Idxdask = value; }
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

		public string Idxttd
		{
			get { return _Idxttd; }
			set { _Idxttd = value; }
		}

		public int Kd_bulan1
		{
			get { return _Kd_bulan1; }
			set { _Kd_bulan1 = value; }
		}

		public int Kd_bulan2
		{
			get { return _Kd_bulan2; }
			set { _Kd_bulan2 = value; }
		}

		public string Kddsr
		{
			get { return _Kddsr; }
			set { _Kddsr = value; }
		}

		public string Keybend
		{
			get { return _Keybend; }
			set { _Keybend = value; }
		}

		public string Noskdpa
		{
			get { return _Noskdpa; }
			set { _Noskdpa = value; }
		}

		public string Nosko
		{
			get { return _Nosko; }
			set { _Nosko = value; }
		}

		public DateTime Tglskdpa
		{
			get { return _Tglskdpa; }
			set { _Tglskdpa = value; }
		}

		public DateTime Tglsko
		{
			get { return _Tglsko; }
			set { _Tglsko = value; }
		}

		public DateTime Tglvalid
		{
			get { return _Tglvalid; }
			set { _Tglvalid = value; }
		}

		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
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

		public string Kdper
		{
			get { return _Kdper; }
			set { _Kdper = value; }
		}

		public string Mtgkey
		{
			get { return _Mtgkey; }
			set { _Mtgkey = value; }
		}
	
		public string Mtglevel
		{
			get { return _Mtglevel; }
			set { _Mtglevel = value; }
		}

		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value; }
		}

		public string Statusrek
		{
			get { return _Statusrek; }
			set { _Statusrek = value; }
		}

		public decimal Nilaidpa
		{
			get { return _Nilaidpa; }
			set { _Nilaidpa = value; }
		}

		public decimal Nilaispdlalu
		{
			get { return _Nilaispdlalu; }
			set { _Nilaispdlalu = value; }
		}

		public decimal Nilai
		{
			get { return _Nilai; }
			set { _Nilai = value; }
		}

		/// <summary>
		/// The total is computed, never stored, and the setter discards any value. For example,
		/// Nilaispdlalu 1,000 plus Nilai 250 gives 1,250.
		/// </summary>
		public decimal Nilaispdtot
		{
			get { return Nilaispdlalu + Nilai; }
			set { /* This is just a validation control. It will not be updateable */ }
		}

		public string Kdtahap
		{
			get { return _Kdtahap; }
			set { _Kdtahap = value; }
		}

		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		public string Kdkegunit
		{
			get { return _Kdkegunit; }
			set { _Kdkegunit = value; }
		}

		public int Reff
		{
			get { return _Reff; }
			set { _Reff = value; }
		}

		#region IDataControlUIEntry Members

		/// <summary>
		/// Returns null unless Reff is 4, the value SetFilterKey sets, so callers must handle a
		/// null list. Each row returned by the base view gets the header's Tglvalid, Kd_bulan1 and
		/// Kd_bulan2 copied in by reflection.
		/// </summary>
		public new IList View(string label)
		{
			IList list = null;
			if (Reff == 4)
			{
				list = base.View(label);
				for (int i = 0; i < list.Count; i++)
				{
					list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], Tglvalid, null);
					list[i].GetType().GetProperty("Kd_bulan1").SetValue(list[i], Kd_bulan1, null);
					list[i].GetType().GetProperty("Kd_bulan2").SetValue(list[i], Kd_bulan2, null);
				}
			}
			return list;
		}

		/// <summary>
		/// Parameter.Key is split on "-" with empty parts dropped. For example, "ABC-D" gives
		/// Mtgkey "ABC" and inserts, "ABC-R" throws, and "ABC" inserts without a type check. A key
		/// that is empty or made only of dashes gives an empty array, and key[0] then throws
		/// IndexOutOfRangeException.
		/// </summary>
		public new void Insert(string label)
		{
			// kunci untuk Rincian SKO BELANJA
			string[] key = Parameter.Key.Split(new string[] {"-"}, StringSplitOptions.RemoveEmptyEntries);
			if (key.Length > 1)
			{
				// Memastikan field "Type" dari jenis rekening (key[0]) adalah "D" (RO)
				if (key[1].Trim().Equals("D"))
				{
					this.Mtgkey = key[0];
					base.Insert(label);
				}
				else
					throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
			}
			else
			{
				this.Mtgkey = key[0];
				base.Insert(label);
			}
		}

		/// <summary>
		/// Passes n = 1 so the value check actually runs. ValidateTotal runs only after
		/// ValidateValue returns null, a non-null result is thrown rather than returned, and
		/// base.Update runs only when both checks return null.
		/// </summary>
		public new int Update(string label)
		{
			Exception ex = this.ValidateValue(this.GetAdapter(), 1);
			if (ex == null)
			{
				ex = this.ValidateTotal(this.GetAdapter());
				if (ex == null)
				{
					return base.Update(label);
				}
				else
					throw ex;
			}
			else
				throw ex;
		}

		/// <summary>
		/// Passes n = 0, which makes the two-argument overload return null at once, so this
		/// overload never checks anything.
		/// </summary>
		public Exception ValidateValue(HttpContext page)
		{
			return ValidateValue(page, 0);
		}

		/// <summary>
		/// Skipped for n = 0 or a super user. Otherwise it copies the key fields into a fresh
		/// instance and runs "ValidateSPDB", reading the DPA value, the prior amount and the
		/// remaining amount from the first row. For example, a remaining amount of 500 with Nilai
		/// 600 gives an error that carries an inner "-1" exception, while Nilai 500 passes because
		/// equal values are allowed.
		/// </summary>
		public Exception ValidateValue(HttpContext page, int n)
		{
			if ((n == 0)||(this.AllowSuperUser)) return null;
			SkobdetControl rb = new SkobdetControl();
			rb.Unitkey = this.Unitkey;
			rb.Kdtahap = this.Kdtahap;
			rb.Kdkegunit = this.Kdkegunit;
			rb.Mtgkey = this.Mtgkey;
			rb.Kdper = this.Kdper;
			rb.Kd_bulan1 = this.Kd_bulan1;
			rb.Kd_bulan2 = this.Kd_bulan2;
			IList list = rb.ExecSP("ValidateSPDB");
			// The procedure must return at least one row shaped as an object array whose first
			// three items are decimals; otherwise the indexing or the casts throw.
			object[] o = (object[])list[0];
			decimal dpa = (decimal)o[0];
			decimal lalu = (decimal)o[1];
			decimal sisa = (decimal)o[2];
			if (this.Nilai > sisa)
			{
				return new Exception("Nilai DPA = " + dpa.ToString("###,##0.00") + ". Realisasi SPD = " + lalu.ToString("###,##0.00") + ") melebihi sisa DPA yang belum direalisasikan (" + sisa.ToString("###,##0.00") + ")!", new Exception("-1"));
			}
			else
			{
				return null;
			}
		}

		#endregion

		#region IDataControlUI Members

		public new CoreNET.Common.UI.IProperties GetProperties()
		{
			CoreNET.Common.UI.ViewListProperties prop = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
			prop.TitlePage = "SPD - Pembiayaan ";
			prop.TitleList = "Rincian SPD Pembiayaan";
			prop.TitleFilter = "Rincian SPD Pembiayaan";
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";
			prop.PrimaryKeys = new string[] {"Idxsko", "Unitkey", "Mtgkey"};
			prop.FindFields = new string[] {"Kode", "Uraian"};
			prop.ReadOnlyFields = new string[] {"Idxsko", "Unitkey", "Kdper", "Nmper", "Nilaidpa", "Nilaispdlalu", "Nilaispdtot", "Idxkode", "Kdtahap", "Kd_bulan1", "Kd_bulan2", "Reff"};
			prop.WidthForm = "80%";
			// The request id "3050101" selects grid mode 6; every other page uses 0.
			if (this.GetAdapter().Request["id"] == "3050101")
				prop.ModeGrid = 6;
			else
				prop.ModeGrid = 0;
			prop.ModePage = 26;
			prop.Footers = new int[] {0,2,1,1,1,1};
			prop.EntryStyle = 4;
			prop.ValidatedCol = 4;
			return prop;
		}

		public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns = new DataControlFieldCollection();
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));
			return columns;
		}

		#endregion

		/// <summary>
		/// bo must be a SkoControl, or the casts throw, and it must expose a readable Tglvalid
		/// property. Setting Reff to 4 last is what lets View return rows afterwards.
		/// </summary>
		public void SetFilterKey(CoreNET.Common.Base.BaseBO bo)
		{
			base.SetFilterKey(bo);
			this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
			this.Unitkey = ((SkoControl)bo).Unitkey;
			this.Idxsko = ((SkoControl)bo).Idxsko;
			this.Tglsko = ((SkoControl)bo).Tglsko;
			this.Kdkegunit = ((SkoControl)bo).Kdkegunit;
			this.Kdtahap = ((SkoControl)bo).Kdtahap;
			this.Kd_bulan1 = ((SkoControl)bo).Kd_bulan1;
			this.Kd_bulan2 = ((SkoControl)bo).Kd_bulan2;
			this.Reff = 4;
		}

		/// <summary>
		/// Kdtahap is cast from the session value KDTAHAP, and Idxkode is fixed at 5.
		/// </summary>
		public void SetPageKey(HttpContext page)
		{
			this.Kdtahap = (string)page.Session["KDTAHAP"];
			this.Idxkode = 5;
		}

		public override CoreNET.Common.UI.HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
			CoreNET.Common.UI.HashTableofParameterRow entries = new CoreNET.Common.UI.HashTableofParameterRow();
			// Each row is added with an explicit index from 1 to 4, which sets their order in the
			// collection.
			entries.Add(new CoreNET.Common.UI.ParameterRowTextBox(page, this, "Idxsko", true, 0), 1);
			entries.Add(new CoreNET.Common.UI.ParameterRowTextBox(page, this, "Mtgkey", true, 0), 2);
			entries.Add(new CoreNET.Common.UI.ParameterRowTextBox(page, this, "Nilai", true, 0), 3);
			entries.Add(new CoreNET.Common.UI.ParameterRowTextBox(page, this, "Unitkey", true, 0), 4);
			return entries;
		}
	}

	[Serializable]
	public class SkobdetglobalControl : SkobdetControl, CoreNET.Common.Base.IDataControlUI
	{
		public SkobdetglobalControl()
		{
			this.XMLName = "Skobdet";
		}

		#region IDataControlUI Members

		/// <summary>
		/// base.GetProperties binds to SkobdetControl's hiding method, so its keys and fields carry
		/// over before these overrides. For request id "3050101", a Tglvalid for which IsSah is
		/// true gives modes 0 and 0 for a non-super user, while a super user or an unvalidated date
		/// gives grid 6 and page 23.
		/// </summary>
		public new CoreNET.Common.UI.IProperties GetProperties()
		{
			CoreNET.Common.UI.ViewListProperties prop = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
			prop.TitleList = "Kegiatan SPD";
			prop.TitleLinks = new string[] {"Belanja"};
			if (this.GetAdapter().Request["id"] == "3050101")
			{
				prop.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ? 0 : 6;
				prop.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ? 0 : 23;
			}
			else
			{
				prop.ModeGrid = 0;
				prop.ModePage = 26;
			}
			prop.EntryStyle = 2;
			return prop;
		}

		#endregion
	}

}
