/*
 * Maintains a tree of detail lines under one unit, stage (Kdtahap) and Mtgkey. Rows of Type "D"
 * carry Subtotal = Jumbyek × Tarif, with Jumbyek parsed from Ekspresi; rows of Type "H" are
 * headers matched by Kdjabar prefix. Insert, Update("") and Delete("") write the row, then re-run
 * the "Header" update for each header whose Kdjabar is a prefix of this row's code. When UpdHeader
 * is set, they also write the sum of all "D" subtotals into the matching SaldolrabControl as
 * Soman. On update that push is first checked by ValidateParent, and a failed check rewrites the
 * row with earlier values before rethrowing. The tree-view methods prepare child or sibling codes
 * ending in "XX.".
 */
using System;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using System.Web;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class SaldodetbControl : BaseDataControlUIUniqueFieldEntry , IDataControlTreeView
	{
		#region "-----------field variable-----------"
		private int _Idxkode;
		private string _Kdkegunit;
		private string _Kdtahap;
		private string _Mtgkey;
		private decimal _Nilai;
		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;
		private string _Ekspresi;
		private bool _Inclsubtotal;
		private decimal _Jumbyek;
		private string _Kdjabar;
		private string _Idstdharga;
		private string _Kdnilai;
		private string _Satuan;
		private decimal _Subtotal;
		private decimal _Tarif;
        /// <summary>
        /// Defaults to "D", so a freshly built instance counts as a detail row in every Subtotal
        /// sum until something sets it otherwise.
        /// </summary>
        private string _Type = "D";
		private string _Uraian;
		private string _Kdper;
		private string _Nmstd;
		private string _Hrgsat;
		private string _Flag;
		private bool _UpdHeader;
		private string _Nmdana;
		private string _Kddana;
		private int _Kd_bulan;
		#endregion

		#region "------------- properties -------------"
		public int Idxkode
		{
			get {return _Idxkode;}
			set {_Idxkode = value;}
		}
		public string Kdkegunit
		{
			get {return _Kdkegunit;}
			set {_Kdkegunit = value;}
		}
		public string Kdtahap
		{
			get {return _Kdtahap;}
			set {_Kdtahap = value;}
		}
		public string Mtgkey
		{
			get {return _Mtgkey;}
			set {_Mtgkey = value;}
		}
		public decimal Nilai
		{
			get {return _Nilai;}
			set {_Nilai = value;}
		}
		public string Kdunit
		{
			get {return _Kdunit;}
			set {_Kdunit = value;}
		}
		public string Nmunit
		{
			get {return _Nmunit;}
			set {_Nmunit = value;}
		}
		public string Unitkey
		{
			get {return _Unitkey;}
			set {_Unitkey = value;}
		}
		public string Ekspresi
		{
			get {return _Ekspresi;}
			set {_Ekspresi = value;}
		}
		public bool Inclsubtotal
		{
			get {return _Inclsubtotal;}
			set {_Inclsubtotal = value;}
		}
		public decimal Jumbyek
		{
			get {return _Jumbyek;}
			set {_Jumbyek = value;}
		}
		public string Kdjabar
		{
			get {return _Kdjabar;}
			set {_Kdjabar = value;}
		}
		public string Idstdharga
		{
			get {return _Idstdharga;}
			set {_Idstdharga = value;}
		}
		public string Kdnilai
		{
			get {return _Kdnilai;}
			set {_Kdnilai = value;}
		}
		public string Satuan
		{
			get {return _Satuan;}
			set {_Satuan = value;}
		}
		public decimal Subtotal
		{
			get {return _Subtotal;}
			set {_Subtotal = value;}
		}
		public decimal Tarif
		{
			get {return _Tarif;}
			set {_Tarif = value;}
		}
		public string Type
		{
			get {return _Type;}
			set {_Type = value;}
		}
		public string Uraian
		{
			get {return _Uraian;}
			set {_Uraian = value;}
		}
		public string Kdper
		{
			get {return _Kdper;}
			set {_Kdper = value;}
		}
		public string Nmstd
		{
			get {return _Nmstd;}
			set 
			{
				_Nmstd = value;
				// Uraian takes the new Nmstd only when it is non-empty; setting Nmstd to "" or
				// null keeps the current Uraian.
				Uraian = (Nmstd==null||Nmstd=="")?Uraian:Nmstd;
			}
		}
		public string Hrgsat
		{
			get {return _Hrgsat;}
			set 
			{
				_Hrgsat = value;
				try
				{
					// Expects "tarif/satuan", e.g. "1.500/kg" gives Satuan "kg". Dots are turned
					// into commas before decimal.Parse runs under the current culture, so the
					// resulting Tarif depends on that culture's separators. Any exception is
					// swallowed. With no "/" present, Tarif may already be set while Satuan keeps
					// its old value.
					string[] temp = _Hrgsat.Split('/');
					Tarif = decimal.Parse(temp[0].Replace(".", ","));
					Satuan = (temp[1]=="")?Satuan:temp[1];
				}
				catch(Exception)
				{
				}
			}
		}
		public string Flag
		{
			get {return _Flag;}
			set {_Flag = value;}
		}
		public bool UpdHeader
		{
			get { return _UpdHeader; }
			set { _UpdHeader = value; }
		}
		public string Nmdana
		{
			get {return _Nmdana;}
			set {_Nmdana = value;}
		}
		public string Kddana
		{
			get {return _Kddana;}
			set {_Kddana = value;}
		}
		public int Kd_bulan
		{
			get {return _Kd_bulan;}
			set {_Kd_bulan = value;}
		}
		#endregion

		#region IDataControl Members

		public Exception ValidateParent(HttpContext page, IDataControl dc)
		{
			Exception e = null;
			// Only "D" rows are summed; header rows are skipped. Their Subtotal values therefore
			// never add into the total that is compared below.
			IList List1 = this.View("All");
			decimal TotalBelanja = 0;
			foreach (SaldodetbControl c in List1)
			{
				if (c.Type.Trim().Equals("D"))
					TotalBelanja += c.Subtotal;
			}
			#region // Validasi SALDOLRA
			// The check runs only at Kdtahap "3" and for users without AllowSuperUser. The
			// "rkalra" setting picks what the total is compared with: "1" the loaded
			// SaldolrabControl Soakhir, "2" the first value of ValidateRKAbFromSPD, "3" the first
			// value of ValidateRKAbBySP2D. Any other setting skips the check. The exception is
			// returned, not thrown, so the caller decides what to do.
			if (this.Kdtahap == "3" && !this.AllowSuperUser)
			{
				string vrkalra = WebsetControl.GetValset(GetAdapter(), "rkalra");
				if (vrkalra.Equals("1"))
				{
					SaldolrabControl cLra = new SaldolrabControl();
					cLra.Unitkey = this.Unitkey;
					cLra.Kdkegunit = this.Kdkegunit;
					cLra.Mtgkey = this.Mtgkey;
					cLra.Load("Rek");
					if (TotalBelanja < cLra.Soakhir)
						e = new Exception("Nilai Rekening RKA kurang dari yang sudah direalisasikan/LRA (" + cLra.Soakhir.ToString("#,##0.00") + "); Prognosis = " + cLra.Nprognosis.ToString("#,##0.00"));
				}
				else if (vrkalra.Equals("2"))
				{
					IList temp = ExecSP("ValidateRKAbFromSPD");
					if (temp.Count > 0)
					{
						// The cast requires the procedure's first item to be a boxed decimal; any
						// other type throws InvalidCastException.
						decimal spd = (decimal)temp[0];
						if (TotalBelanja < spd)
							e = new Exception("Nilai Rekening RKA kurang dari SPD yang sudah diterbitkan (" + spd.ToString("#,##0.00") + ")");
					}
				}
				else if (vrkalra.Equals("3"))
				{
					IList temp = ExecSP("ValidateRKAbBySP2D");
					if (temp.Count > 0)
					{
						decimal nsp2d = (decimal)temp[0];
						if (TotalBelanja < nsp2d)
							e = new Exception("Nilai Rekening RKA kurang dari SP2D yang sudah diterbitkan (" + nsp2d.ToString("#,##0.00") + ")");
					}
				}
			}

			return e;
			#endregion
		}

		public override bool ValidateField(int field)
		{
			// The field index is ignored: every call checks only that Kdjabar is unique.
			if (!((IDataControl)this).isUnikField("Kdjabar", "Kode penjabaran harus unik!"))
				return false;
			else
				return true;
		}
		public override string[] GetFieldValidate()
		{
			return new string[] { "Kdjabar" };
		}

		/// <summary>
		/// Gives the same "D"-row sum as ValidateParent, but for the keys of another record. A
		/// fresh instance takes Unitkey, Kdtahap and Mtgkey from cSaldo; Kdkegunit is not copied.
		/// </summary>
		public decimal GetTotal(SaldolrabControl cSaldo)
		{
			SaldodetbControl c = new SaldodetbControl();
			c.Unitkey = cSaldo.Unitkey;
			c.Kdtahap = cSaldo.Kdtahap;
			c.Mtgkey = cSaldo.Mtgkey;
			IList List1 = c.View("All");
			decimal TotalBelanja = 0;
			foreach (SaldodetbControl c1 in List1)
			{
				if (c1.Type.Trim().Equals("D"))
					TotalBelanja += c1.Subtotal;
			}
			return TotalBelanja;
		}
		private void UpdateHeader()
		{
			try
			{
				// A fresh ParamaterBO is assigned before View("All"), so the listing does not run
				// with the parameter the caller left on this instance.
				this.Parameter = new ParamaterBO();
				IList temp1 = View("All");
				foreach (SaldodetbControl c in temp1)
				{
					// Prefix match example: a row coded "1.2.3." selects headers "1." and "1.2.".
					// Each gets a new instance carrying only key fields and Kdjabar, sent through
					// Update("Header"), which goes to the base class because the label is not
					// empty.
					if (c.Type.Trim().Equals("H")
						&& this.Kdjabar.StartsWith(c.Kdjabar))
					{
						try
						{
							SaldodetbControl c1 = new SaldodetbControl();
							c1.Unitkey = this.Unitkey;
							c1.Kdtahap = this.Kdtahap;
							c1.Mtgkey = this.Mtgkey;
							c1.Kdnilai = c.Kdnilai;
							c1.Kdjabar = c.Kdjabar;
							c1.Jumbyek = 0;
							c1.Update("Header");
						}
						catch (Exception e)
						{
							throw e;
						}
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		private void UpdateParent()
		{
			try
			{
				this.Parameter = new ParamaterBO();
				IList temp1 = View("All");
				decimal vTotal = 0;
				foreach (SaldodetbControl c in temp1)
				{
					if (c.Type.Trim().Equals("D"))
						vTotal += c.Subtotal;
				}
				SaldolrabControl lra = new SaldolrabControl();
				lra.Unitkey = this.Unitkey;
				lra.Kdtahap = this.Kdtahap;
				lra.Mtgkey = this.Mtgkey;
				lra.Load("PK");
				// A clone of the loaded record is put in the session as the current object before
				// Soman is overwritten, so the values before the change stay available there.
				this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = lra.Clone();
				lra.Soman = vTotal;
				lra.Update("");
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		private void HitEkspresi()
		{
			// Jumbyek is whatever ParseEkspresi returns, cast to decimal. For example, Jumbyek 6
			// and Tarif 1500 give Subtotal 9000.
			this.Jumbyek = (decimal)UtilityUI.ParseEkspresi(this.Ekspresi);
			this.Subtotal = this.Jumbyek * this.Tarif;
		}
		public void Insert(string label)
		{
			// Recalculating first makes the stored Jumbyek and Subtotal match Ekspresi and Tarif.
			// Headers are refreshed only after the row exists, so they see it.
			this.HitEkspresi();
			base.Insert(label);
			UpdateHeader();
			if (UpdHeader) UpdateParent();
		}

		public int Update(string label)
		{
			int ret = -1;
			// Only the empty label recalculates and cascades. Other labels, such as "Header" from
			// UpdateHeader, go straight to the base class, which keeps that call from recursing
			// into this logic.
			if (label.Equals(""))
			{
				this.HitEkspresi();
				ret = base.Update(label);
				UpdateHeader();
				if (UpdHeader)
				{
					// Validation happens after the row is already written. On failure, the row is
					// written again with the Ekspresi and Tarif of the session's current object,
					// the headers are refreshed, and the exception is then thrown.
					Exception e = ValidateParent(GetAdapter(), this);
					if (e == null)
						UpdateParent();
					else
					{
						// The session's current object must be a SaldodetbControl here, or the
						// cast throws InvalidCastException.
						SaldodetbControl dt = (SaldodetbControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
						this.Ekspresi = dt.Ekspresi;
						this.Tarif = dt.Tarif;
						this.HitEkspresi();
						ret = base.Update(label);
						UpdateHeader();

						throw e;
					}
				}
			}
			else
				ret = base.Update(label);

			return ret;
		}

		public int Delete(string label)
		{
            int ret = -1;
			if (label.Equals(""))
			{
				// At stages "3" and "4" for non-superusers with "lockkdjbr" set to "Y", the row is
				// not removed but blanked. A clone goes to the session, the text and numeric
				// fields are cleared, and base.Update("") keeps Kdjabar and the keys. That base
				// call skips HitEkspresi.
				if (this.Kdtahap == "3" || this.Kdtahap == "4")
				{
					if (!this.AllowSuperUser)
					{
						string lockkdjob = WebsetControl.GetValset(System.Web.HttpContext.Current, "lockkdjbr");
						if (lockkdjob.Equals("Y"))
						{
							GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();
							this.Uraian = "";
							this.Jumbyek = 0;
							this.Satuan = "";
							this.Tarif = 0;
							this.Subtotal = 0;
							this.Ekspresi = "";
							this.Idstdharga = "";
							ret = (int)base.Update("");
						}
						else
							ret = base.Delete(label);
					}
					else
					{
						ret = base.Delete(label);
					}
				}
				else
				{
					ret = base.Delete(label);
				}
				// Headers and the parent total are refreshed after every empty-label delete,
				// whether the row was removed or blanked.
				UpdateHeader();
				if (UpdHeader) UpdateParent();
			}
			else
				ret = base.Delete(label);

			return ret;
		}
		#endregion

        #region IDataControlUI Members

        public IProperties GetProperties()
        {
			ViewListProperties Prop = (ViewListProperties)base.GetProperties();
			Prop.TitlePage = "Penjabaran LRA - Pembiayaan";
			Prop.TitleList = "Penjabaran LRA Pembiayaan";
			Prop.TitleFilter = "";
            Prop.StatementLabelForDeleteList = "";
			Prop.StatementLabelForLoadList = "PK";
			Prop.StatementLabelForSaveList = "";
			Prop.StatementLabelForViewList = "All";
			Prop.FindFields = new string[]{"Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type"};
			Prop.PrimaryKeys = new string[]{"Kdtahap", "Mtgkey", "Unitkey", "Kdnilai"};
			Prop.ReadOnlyFields = new string[]{"Kd_bulan","Mtgkey", "Unitkey"};
			Prop.WidthForm = "80%";
			if(UpdHeader) Prop.RefreshParent = true;
			Prop.ModePage = 21;
			Prop.ModeGrid = 6;
			Prop.Footers = new int[]{0,0,0,0,0,0,2,1};
			if(UpdHeader) Prop.RefreshParent = true;
			Prop.PageEntry = 10;

			return Prop;
        }
    	public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
			DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdjabar=Kode", typeof(string), 10));
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Uraian", typeof(string)));
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(string), 5));
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Ekspresi", typeof(string), 10));
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal), 5));
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Satuan", typeof(string), 5));
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tarif", typeof(decimal), 10));
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal), 15));
            fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Type", typeof(string), 5,HorizontalAlign.Center));
			return fields;
        }
        #endregion

        #region IDataControlUIEntry Members
		public void SetFilterKey(BaseBO bo)
		{
            // Keys are read by reflection from the parent object. A missing property gives a null
            // PropertyInfo and throws; Kd_bulan must be a boxed int.
            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            this.Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
		}

		public void SetPageKey(HttpContext page)
		{
			this.Kdtahap = TahapControl.GetTahapan(page);
			this.Flag = "1";
            // UpdHeader starts false, so by default edits refresh the headers but leave the
            // SaldolrabControl total untouched.
            this.UpdHeader = false;
		}

		public void SetPrimaryKey()
		{
			// Each new row gets its Kdnilai from NextkeyControl and starts as a "D" row.
			this.Kdnilai = NextkeyControl.GetNextkey(this);
			this.Type = "D";
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			bool editable = true;
			HashTableofParameterRow hTable = new HashTableofParameterRow();
			hTable.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25)).SetEditable(editable));
			hTable.Add(((ParameterRow)new ParameterRowMemo(page, this, "Uraian=Uraian", true, 0)).SetEditable(editable));
			hTable.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Ekspresi", true, 0)).SetEditable(editable));
			hTable.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25)).SetEditable(editable));
			hTable.Add(((ParameterRow)new ParameterRowNumeric(page, this, "Tarif=Tarif", 50)).SetEditable(editable));
			hTable.Add(((ParameterRow) new ParameterRow("Type=Tipe", this.Type,
							14, 0)).SetEditable(editable));

			return hTable;
    	}

    	public IList GetListSumberDana()
        {
            SbdanabControl dc = new SbdanabControl();
    		dc.Unitkey = Unitkey;
    		// The stage comes from TahapControl for the current request, not from this instance's
    		// Kdtahap.
    		dc.Kdtahap = TahapControl.GetTahapan(GetAdapter());
    		dc.Mtgkey = Mtgkey;
    		IList List = dc.View("All");
    		return List;
    	}
    	#endregion

		#region IDataControlTreeView Members

		public bool AllowChildren()
		{
			return true;
		}

		private void ClearEntry()
		{
			this.Uraian = "";
			this.Ekspresi = "";
			this.Jumbyek = 0;
			this.Satuan = "";
			this.Tarif = 0;
			this.Subtotal = 0;
            this.Nmstd = "";
            this.Type = "D";
		}
		public void LoadAddChild(HttpContext page)
		{
			// AllowChildren always returns true here, so the else branch is not reached in this
			// class. Example: "1.2." becomes "1.2.XX.".
			ClearEntry();
			this.Kdnilai = NextkeyControl.GetNextkey(this);
			if (this.AllowChildren())
				this.Kdjabar = this.Kdjabar + "XX.";
			else
				throw new Exception("Tambah anak tidak diperbolehkan!");
		}

		public void LoadAddNode(HttpContext page)
		{
			ClearEntry();
			this.Kdnilai = NextkeyControl.GetNextkey(this);
			string temp;
			// Builds a sibling code. For "1.2.3." the trailing character is dropped to give
			// "1.2.3", its last dot is at index 3, and the result is "1.2." + "XX." = "1.2.XX.".
			// For "1." no dot remains, endIndex is -1, and the result is "XX.".
			temp = this.Kdjabar.Substring(0, this.Kdjabar.Trim().Length - 1);
			int endIndex = temp.LastIndexOf(".");
			this.Kdjabar = this.Kdjabar.Substring(0, endIndex + 1) + "XX.";
		}
		#endregion
		/// <summary>
		/// Marks the session's "PARENT" row as a header with Ekspresi "-", Satuan "-" and Tarif 0.
		/// Update here is declared without override, so calling it through the BaseDataControlUI
		/// cast runs the base version. That skips HitEkspresi and the header and parent cascade.
		/// </summary>
		public void UpdateParent(HttpContext page)
		{
			SaldodetbControl c = (SaldodetbControl)page.Session["PARENT"];
			c.Type = "H";
			c.Ekspresi = "-";
			c.Satuan = "-";
			c.Tarif = 0;
			((BaseDataControlUI)c).Update("");
		}
	}
}
