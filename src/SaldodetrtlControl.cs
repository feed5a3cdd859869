/*
 * Maintains detail and header rows of a coded tree that are keyed by Unitkey, Kdtahap, Mtgkey and
 * Kdnilai, and describes how a tree and grid UI shows and edits them. Rows with Type "D" carry
 * amounts and rows with Type "H" group the rows whose Kdjabar starts with their own code. Insert,
 * Update("") and Delete("") follow the same order: recompute the amounts, persist the row, then
 * rewrite each matching header row, and only when UpdHeader is set, write the sum of all "D"
 * subtotals into Soman on the linked SaldolrartlControl record.
 */
using System;
using System.Data;
using CoreNET.Common.BO;
using System.Data.Common;
using System.Collections;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using System.Web;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{	
	[System.Serializable]
	public class SaldodetrtlControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
	{		
		#region Public Property

		//attribut
		private int _Idxkode;
		public int Idxkode
		{
			set { _Idxkode = value; }
			get { return _Idxkode; }
		}

		//attribut
		private string _Kdkegunit;
		public string Kdkegunit
		{
			set { _Kdkegunit = value; }
			get { return _Kdkegunit; }
		}

		//attribut
		private string _Kdtahap;
		public string Kdtahap
		{
			set { _Kdtahap = value; }
			get { return _Kdtahap; }
		}

		//attribut
		private string _Mtgkey;
		public string Mtgkey
		{
			set { _Mtgkey = value; }
			get { return _Mtgkey; }
		}

		//attribut
		private decimal _Nilai;
		public decimal Nilai
		{
			set { _Nilai = value; }
			get { return _Nilai; }
		}

		//attribut
		private string _Kdunit;
		public string Kdunit
		{
			set { _Kdunit = value; }
			get { return _Kdunit; }
		}

		//attribut
		private string _Nmunit;
		public string Nmunit
		{
			set { _Nmunit = value; }
			get { return _Nmunit; }
		}

		//attribut
		private string _Unitkey;
		public string Unitkey
		{
			set { _Unitkey = value; }
			get { return _Unitkey; }
		}

		//attribut
		private string _Ekspresi;
		public string Ekspresi
		{
			set { _Ekspresi = value; }
			get { return _Ekspresi; }
		}

		//attribut
		private bool _Inclsubtotal;
		public bool Inclsubtotal
		{
			set { _Inclsubtotal = value; }
			get { return _Inclsubtotal; }
		}

		//attribut
		private decimal _Jumbyek;
		public decimal Jumbyek
		{
			set { _Jumbyek = value; }
			get { return _Jumbyek; }
		}

		//attribut
		private string _Kdjabar;
		public string Kdjabar
		{
			set { _Kdjabar = value; }
			get { return _Kdjabar; }
		}

		//attribut
		private string _Idstdharga;
		public string Idstdharga
		{
			set { _Idstdharga = value; }
			get { return _Idstdharga; }
		}

		//attribut
		private string _Kdnilai;
		public string Kdnilai
		{
			set { _Kdnilai = value; }
			get { return _Kdnilai; }
		}

		//attribut
		private string _Satuan;
		public string Satuan
		{
			set { _Satuan = value; }
			get { return _Satuan; }
		}

		//attribut
		private decimal _Subtotal;
		public decimal Subtotal
		{
			set { _Subtotal = value; }
			get { return _Subtotal; }
		}

		//attribut
		private decimal _Tarif;
		public decimal Tarif
		{
			set { _Tarif = value; }
			get { return _Tarif; }
		}

		/// <summary>
		/// New rows start as detail rows, so only they are summed by GetTotal and UpdateParent
		/// until something sets the type to "H".
		/// </summary>
		private string _Type = "D";
		public string Type
		{
			set { _Type = value; }
			get { return _Type; }
		}

		//attribut
		private string _Uraian;
		public string Uraian
		{
			set { _Uraian = value; }
			get { return _Uraian; }
		}

		//attribut
		private string _Kdper;
		public string Kdper
		{
			set { _Kdper = value; }
			get { return _Kdper; }
		}

		//attribut
		private string _Nmstd;
		public string Nmstd
		{
			// The setter reads the new value back, so a non-empty Nmstd also overwrites Uraian,
			// while null or "" keeps the current Uraian.
			set { _Nmstd = value; Uraian = (Nmstd == null || Nmstd == "" ? Uraian : Nmstd); }
			get { return _Nmstd; }
		}

		//attribut
		private string _Hrgsat;
		public string Hrgsat
		{
			// The value splits on '/': "2500/unit" sets Tarif 2500 and Satuan "unit", and "2500/"
			// keeps Satuan. "2500" sets Tarif, then the missing second part throws, and the
			// exception is swallowed, leaving Satuan unchanged. Dots become commas before parsing,
			// so the number read depends on the current culture; a failed parse leaves both Tarif
			// and Satuan as they were.
			set { _Hrgsat = value; 
				try {
					string[] sa = _Hrgsat.Split('/');
					Tarif = decimal.Parse(sa[0].Replace(".", ","));
					Satuan = (sa[1] == ""? Satuan : sa[1]);
				}
				catch(Exception)
				{}
			}
			get { return _Hrgsat; }
		}

		//attribut
		private string _Flag;
		public string Flag
		{
			set { _Flag = value; }
			get { return _Flag; }
		}

		//attribut
		private string _Kddana;
		public string Kddana
		{
			set { _Kddana = value; }
			get { return _Kddana; }
		}

		//attribut
		private string _Nmdana;
		public string Nmdana
		{
			set { _Nmdana = value; }
			get { return _Nmdana; }
		}

		//attribut
		private bool _UpdHeader;
		public bool UpdHeader
		{
			set { _UpdHeader = value; }
			get { return _UpdHeader; }
		}

		//attribut
		private int _Kd_bulan;
		public int Kd_bulan
		{
			set { _Kd_bulan = value; }
			get { return _Kd_bulan; }
		}
		#endregion

		#region NClass
		/// <summary>
		/// The argument is ignored, and the one rule is that Kdjabar must be unique.
		/// </summary>
		public override bool ValidateField(int i)
		{
			return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
		}		

		public override string[] GetFieldValidate()
		{
			return new string[] {"Kdjabar"};
		}		

		/// <summary>
		/// A separate instance is queried, so this object's keys are left untouched, and only "D"
		/// rows count, because header rows would add their children's amounts twice.
		/// </summary>
		public decimal GetTotal(SaldolrartlControl cSaldo)
		{
			SaldodetrtlControl c = new SaldodetrtlControl();
			c.Unitkey = cSaldo.Unitkey;
			c.Kdtahap = cSaldo.Kdtahap;
			c.Mtgkey = cSaldo.Mtgkey;
			IList list = c.View("All");
			decimal total = 0m;
			foreach(SaldodetrtlControl o in list)
			{
				if (o.Type.Trim().Equals("D"))
				{
					total += o.Subtotal;
				}
			}
			return total;
		}

		/// <summary>
		/// A header matches by prefix: a row coded "5.1.02." matches headers "5." and "5.1.". Each
		/// match is saved through Update("Header"), which takes the non-empty-label branch and so
		/// never recurses into this method. Jumbyek is sent as 0 for each match.
		/// </summary>
		private void UpdateHeader()
		{
			try
			{
				Parameter = new ParamaterBO();
				IList list = this.View("All");
				foreach(SaldodetrtlControl o in list)
				{
					if (o.Type.Trim().Equals("H") && Kdjabar.StartsWith(o.Kdjabar))
					{					
						try
						{
							SaldodetrtlControl child = new SaldodetrtlControl();
							child.Unitkey = Unitkey;
							child.Kdtahap = Kdtahap;
							child.Mtgkey = Mtgkey;
							child.Kdnilai = o.Kdnilai;
							child.Kdjabar = o.Kdjabar;
							child.Jumbyek = 0;
							child.Update("Header");
						}
						catch(Exception e)
						{
							throw e;
						}
					}
				}			
			}			
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Totals every "D" Subtotal returned by View("All") for this object's keys. The loaded
		/// record is cloned into the session under SESSION_CURRENT_OBJECT before Soman is
		/// overwritten and saved.
		/// </summary>
		private void UpdateParent()
		{
			try
			{
				Parameter = new ParamaterBO();
				IList list = this.View("All");
				decimal total = 0m;
				foreach(SaldodetrtlControl o in list)
				{
					if (o.Type.Trim().Equals("D"))
					{
						total += o.Subtotal;
					}
				}
				SaldolrartlControl p = new SaldolrartlControl();
				p.Unitkey = Unitkey;
				p.Kdtahap = Kdtahap;
				p.Mtgkey = Mtgkey;
				p.Load("PK");
				GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = p.Clone();
				p.Soman = total;
				p.Update("");
			}			
			catch(Exception ex)
			{
				throw ex;
			}			
		}

		/// <summary>
		/// Subtotal is always Jumbyek times Tarif, for example Jumbyek 6 and Tarif 1500 give 9000,
		/// so Tarif must be set before this runs.
		/// </summary>
		private void HitEkspresi()
		{
			Jumbyek = (decimal)(double)UtilityUI.ParseEkspresi(Ekspresi);
			Subtotal = Jumbyek * Tarif;
		}

		/// <summary>
		/// The amounts must be computed before base.Insert so the stored row and the following
		/// header and parent updates see the new Subtotal.
		/// </summary>
		public void Insert(string label)
		{
			HitEkspresi();
			base.Insert(label);
			UpdateHeader();
			if (UpdHeader)
			{
				UpdateParent();
			}
		}
		
		/// <summary>
		/// Declared with new, so a call through a base-class reference skips the recalculation and
		/// the header and parent refresh. Any non-empty label, such as "Header", only persists the
		/// row.
		/// </summary>
		public new int Update(string label)
		{
			int rc = -1;
			if (label.Equals(""))
			{
				HitEkspresi();
				rc = base.Update(label);
				UpdateHeader();
				if (UpdHeader)
				{
					UpdateParent();
				}				
			}
			else 
			{
				rc = base.Update(label);
			}
			return rc;
		}

		public int Delete(string label)
		{	
			int rc = -1;
			// For stages "3" and "4", a non-superuser with the "lockkdjbr" setting "Y" cannot
			// remove the row. Instead its values are blanked and saved through base.Update, which
			// skips HitEkspresi, so Subtotal is zeroed explicitly, and the pre-blank copy goes
			// into the session first.
			if (label.Equals(""))
			{			
				if (Kdtahap == "3" || Kdtahap == "4")
				{
					if (!AllowSuperUser)
					{
						if (WebsetControl.GetValset(HttpContext.Current, "lockkdjbr").Equals("Y"))
						{
							GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();
							Uraian = "";
							Jumbyek = 0;
							Satuan = "";
							Tarif = 0;
							Subtotal = 0;
							Ekspresi = "";
							Idstdharga = "";
							rc = base.Update("");
						}
						else
						{
							rc = base.Delete(label);
						}			
					}
					else
					{
						rc = base.Delete(label);
					}					
				}
				else
				{
					rc = base.Delete(label);
				}
				
				// Runs after both the real delete and the blanking, so headers and the parent
				// total drop the removed amount.
				UpdateHeader();
				if (UpdHeader)
				{
					UpdateParent();
				}
			}
			else
			{
				rc = base.Delete(label);
			}
			return rc;
		}
		
		public IProperties GetProperties()
		{
			ViewListProperties props = (ViewListProperties) base.GetProperties();
			props.TitlePage = "Penjabaran LRA - Belanja Tidak Langsung";
			props.TitleList = "Penjabaran LRA Belanja Tidak Langsung";
			props.TitleFilter = "";
			props.StatementLabelForDeleteList = "";
			props.StatementLabelForLoadList = "PK";
			props.StatementLabelForSaveList = "";
			props.StatementLabelForViewList = "All";
			props.FindFields = new string[] {"Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type", "Idxkode"};
			// Kdjabar is not part of the key; its uniqueness is checked separately by
			// ValidateField.
			props.PrimaryKeys = new string[] {"Kdtahap", "Mtgkey", "Unitkey", "Kdnilai"};
			props.ReadOnlyFields = new string[] {"Kd_bulan", "Mtgkey", "Unitkey"};
			props.WidthForm = "80%";
			// The same RefreshParent assignment appears again below; either one alone sets it when
			// UpdHeader is true.
			if (UpdHeader)
			{
				props.RefreshParent = true;
			}					
			props.ModePage = 21;
			props.ModeGrid = 6;
			props.PageEntry = 10;
			props.EntryStyle = 1;
			props.Footers = new int[]{0,0,0,0,0,0, 2, 1};
			if (UpdHeader)
			{
				props.RefreshParent = true;
			}					
			return props;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection coll = new DataControlFieldCollection();
			// The "Property=Label" form binds a property and gives its column heading.
			coll.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof (string), 10));
			coll.Add(Fields.GetTextBoundField("Uraian", typeof (string)));
			coll.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof (string), 5));
			coll.Add(Fields.GetTextBoundField("Ekspresi", typeof (string), 10));
			coll.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof (decimal), 5));
			coll.Add(Fields.GetTextBoundField("Satuan", typeof (string), 5));
			coll.Add(Fields.GetTextBoundField("Tarif", typeof (decimal), 10));
			coll.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof (decimal), 15));
			coll.Add(Fields.GetTextBoundField("Type", typeof (string), 5,HorizontalAlign.Center));
			return coll;
		}

		/// <summary>
		/// Reads the keys by reflection, so the BO passed in must expose Unitkey and Mtgkey as
		/// strings and Kd_bulan as an int. A missing property makes GetProperty return null and the
		/// call throws.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			Unitkey = (string) bo.GetType().GetProperty("Unitkey").GetValue(bo,null);
			Mtgkey = (string) bo.GetType().GetProperty("Mtgkey").GetValue(bo,null);
			Kd_bulan = (int) bo.GetType().GetProperty("Kd_bulan").GetValue(bo,null);
		}

		/// <summary>
		/// UpdHeader is set to false here, so edits made in this page context do not rewrite Soman
		/// on the parent record.
		/// </summary>
		public void SetPageKey(System.Web.HttpContext page)
		{
			Kdtahap = TahapControl.GetTahapan(page);			
			Flag = "1";
			UpdHeader = false;
		}

		public void SetPrimaryKey() 
		{	
			Kdnilai = NextkeyControl.GetNextkey(this);
			Type = "D";
		}

		/// <summary>
		/// The Type row is built from the current value rather than bound to a property like the
		/// other entries.
		/// </summary>
		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
			bool editable = true;
			HashTableofParameterRow HT = new HashTableofParameterRow();
			HT.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(editable));
			HT.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", true, 0).SetEditable(editable));
			HT.Add(new ParameterRowTextBox(page, this, "Ekspresi", true, 0).SetEditable(editable));
			HT.Add(new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25).SetEditable(editable));
			HT.Add(new ParameterRowNumeric(page, this, "Tarif=Tarif", 50).SetEditable(editable));
			HT.Add(new ParameterRow("Type=Tipe", Type, 14, 0).SetEditable(editable));
			return HT;
		}
		
		/// <summary>
		/// The stage comes from the adapter's context, not from this object's Kdtahap.
		/// </summary>
		public IList GetListSumberDana()
		{
			SbdanartlControl c = new SbdanartlControl();
			c.Unitkey = Unitkey;
			c.Kdtahap = TahapControl.GetTahapan(GetAdapter());
			c.Mtgkey = Mtgkey;
			IList list = c.View("All");
			return list;
		}
		
		public bool AllowChildren()
		{
			return true;
		}
		
		private void ClearEntry()
		{
			Uraian = "";
			Ekspresi = "";
			Jumbyek = 0;
			Satuan = "";
			Tarif = 0;
			Subtotal = 0;
			Nmstd = "";
			Type = "D";
		}
		
		/// <summary>
		/// A child code adds a level: "5.1." becomes "5.1.XX.", a placeholder for the user to
		/// replace.
		/// </summary>
		public void LoadAddChild(HttpContext page)
		{
			ClearEntry();
			Kdnilai = NextkeyControl.GetNextkey(this);
			if (AllowChildren())
			{
				Kdjabar = Kdjabar + "XX.";
			}
			else
			{
				throw new Exception("Tambah anak tidak diperbolehkan!");
			}
		}
		
		/// <summary>
		/// A sibling code replaces the last level. "5.1.02." trims its last character to "5.1.02",
		/// whose last dot is at index 3, giving "5.1.XX.". Kdjabar must be non-empty or Substring
		/// throws, and a code with no inner dot becomes "XX.".
		/// </summary>
		public void LoadAddNode(HttpContext page)
		{
			ClearEntry();
			Kdnilai = NextkeyControl.GetNextkey(this);
			string kddetil = Kdjabar.Substring(0,Kdjabar.Trim().Length - 1); 
			int i = kddetil.LastIndexOf(".");
			Kdjabar = Kdjabar.Substring(0,i + 1) + "XX.";
		}
		
		/// <summary>
		/// Turns the session's "PARENT" row into a header with "-" placeholders. It goes through
		/// the full Update("") path, so its amounts are recomputed and its headers and the parent
		/// total are refreshed.
		/// </summary>
		public void UpdateParent(System.Web.HttpContext page)
		{
			SaldodetrtlControl s = (SaldodetrtlControl) page.Session["PARENT"];
			s.Type = "H";
			s.Ekspresi = "-";
			s.Satuan = "-";
			s.Tarif = 0;
			s.Update("");
		}

		#endregion
	}
}
