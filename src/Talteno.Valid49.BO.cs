/*
 * Data-control classes for web list and entry pages over detail rows. Each class sets its page
 * titles, keys, read-only fields and grid mode on the ViewListProperties object from its base, and
 * some also override saving. Saves that check an amount follow one order. First the row is written
 * through the base Update or a stored procedure. Then a stored procedure returns a row of three
 * decimals, and a negative third value rejects the save. On rejection Nilai is put back from the
 * object in session under SESSION_CURRENT_OBJECT, the row is saved again, and the exception is
 * thrown. Child grids copy their key fields from a parent record in SetFilterKey.
 */
namespace Talteno.Valid49.BO
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Data;
	using System.Data.SqlClient;
	using System.Reflection;
	using System.Collections;
	using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	using Talteno.Valid49.Util;

#line 2722 "Talteno.Valid49.BO.cs.nustache"
	 /// <summary>
	 /// Reuses RkmdetrControl's fields and XML definition. It adds an amount check after each save,
	 /// and page settings that depend on the request id and a site setting.
	 /// </summary>
	 [ Serializable]
	public class RkmdetrkegControl : RkmdetrControl, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{
		public RkmdetrkegControl() : base()
		{
			// XMLName is passed to base View below, so this subclass lists rows through the
			// "Rkmdetr" definition.
			XMLName = "Rkmdetr";
		}

		public new IList View (string label)
		{
			return base.View(XMLName, label, this);
		}

		public new int Update ( string label)
		{
			string s = Kdper.Substring(0,1);

			// The row is written before any check, and checks run only when base Update reports at
			// least one affected row. A save that touches nothing returns its count with no
			// validation.
			int i=base.Update(label);
					
			if(i>0)
			{
				// Passing 1 here is what distinguishes the save path from the one-argument
				// overloads, which pass 0.
				Exception e = ValidateValue(GetAdapter(),1);
				if(e != null)
				{	
					// Nilai is taken from the object held in session and saved again before the
					// throw, so the stored row keeps that session value rather than the rejected
					// one. Callers get the exception, not a count.
					RkmdetrControl o= (RkmdetrControl) GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					this.Nilai = o.Nilai;
					i=base.Update(label);	
					throw e;
				}	
				e = ValidateTotal(GetAdapter(),1);
				if(e != null)
				{	
					RkmdetrControl o= (RkmdetrControl) GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					this.Nilai = o.Nilai;
					i=base.Update(label);
					throw e;
				}	
			}
			return i;
		}

		public Exception ValidateTotal(System.Web.HttpContext page)
		{
			return ValidateTotal(page, 0);
		}

		/// <summary>
		/// Returns null for every page and n, so the total check in Update always passes.
		/// </summary>
		public Exception ValidateTotal ( System.Web.HttpContext page ,  int n)
		{
			Exception e = null;
			return e;
		}

		public Exception ValidateValue(System.Web.HttpContext page)
		{
			return ValidateValue(page, 0);
		}

		/// <summary>
		/// Builds a fresh RkmdetrControl from this row's trimmed key fields and runs
		/// VALIDATIONSTS_TU through it. A null result list means no error. Otherwise the first row
		/// is read as total, realised amount and status, and a negative status rejects the save.
		/// For example, status -5000 yields an error that quotes all three values and this row's
		/// Nilai.
		/// </summary>
		public Exception ValidateValue ( System.Web.HttpContext page ,  int n)
		{
			RkmdetrControl o = new RkmdetrControl();
			o.Unitkey = this.Unitkey.Trim();
			o.Tglsts = this.Tglsts;
			o.Nosts = this.Nosts.Trim();
			o.Kdkegunit = this.Kdkegunit.Trim();
			o.Mtgkey = this.Mtgkey.Trim();
			o.Kdper = this.Kdper.Trim();
			o.Kdstatus = this.Kdstatus.Trim();
			IList intVal = null;

			intVal = o.ExecSP("VALIDATIONSTS_TU");
								
			if (intVal==null)
			{
				return null;
			}
						
			// Expects the first item to be an object array whose first three entries are boxed
			// decimals; any other numeric type fails these casts.
			object[] values = (object[]) intVal[0];
			decimal total = (decimal) values[0];
			decimal real = (decimal) values[1];
			decimal status = (decimal) values[2];
		
			if (status < 0)
			{
				// The "###,##0.00" format prints 1234567.5 as 1,234,567.50, with separators from
				// the current culture. The inner exception carries the message "-1".
				return new Exception("Nilai SP2D TU = " + total.ToString("###,##0.00") 
									+ ". Realisasi SP2D TU = " + real.ToString("###,##0.00") 
									+ ". Nilai rekening " + this.Kdper + " (" + this.Nilai.ToString("###,##0.00") + ") melebihi sisa SP2D TU yang belum direalisasikan (" + status.ToString("###,##0.00") + ")!", new Exception("-1"));
			}

			return null;
		}

		public new IProperties GetProperties ()
		{
			ViewListProperties vlp;
			vlp = (ViewListProperties)base.GetProperties();
			// Request["id"] must parse as a long here, or long.Parse throws; only the two listed
			// ids change the list title.
			if(long.Parse(GetAdapter().Request["id"])==40309020105 || long.Parse(GetAdapter().Request["id"])==41309020105)
			{
				vlp.TitleList = "Rincian Kegiatan";
			}

			// Entry mode is used only when ModePBB holds for this row and the "tglstskbl" setting
			// is exactly "Y". Otherwise keys and read-only fields are set and the page opens in
			// view mode.
			if(StsControl.ModePBB(this) && WebsetControl.GetValset(GetAdapter(), "tglstskbl").Equals("Y"))
			{
				vlp.ModePage = PageModeType.PAGEMODE_ENTRY;
				vlp.ModeGrid = GridModeType.GRIDMODE_ENTRY_INPUTVIEW;
	
			}
			else
			{	
				vlp.PrimaryKeys = new string[]{"Unitkey", "Nosts", "Kdkegunit", "Mtgkey", "Nojetra"}; 
				vlp.ReadOnlyFields = new string[]{"Unitkey", "Nospp", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tgspp","Kdtahap"}; 
				vlp.ModePage = PageModeType.PAGEMODE_VIEW;
				// The grid becomes view-only when Tglvalid passes IsSah or the id starts with any
				// of the four prefixes; otherwise rows stay editable inline.
				vlp.ModeGrid = ((Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) || GetAdapter().Request["id"].StartsWith("41309020203") || GetAdapter().Request["id"].StartsWith("40309020203") || GetAdapter().Request["id"].StartsWith("41309020205") || GetAdapter().Request["id"].StartsWith("40309020205")) ? GridModeType.GRIDMODE_VIEW : GridModeType.GRIDMODE_ENTRY_INPUTVIEW);
			}
			vlp.RefreshParent = true;
			return vlp;

		}

	}



#line default
#line 2974 "Talteno.Valid49.BO.cs.nustache"
	 /// <summary>
	 /// Per-month (Kd_bulan) rows under one contract detail parent, which supplies the keys and
	 /// NilaiRKA. Each save runs UpdateDetilKontrak and then a ValidateKontrakDPA check.
	 /// </summary>
	 [ Serializable]
	public class KontrakdetblnrControl : CoreNET.Common.Base.BaseDataControlUI, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{
		private string _Kdtahap;

		public string Kdtahap
		{
			get { return this._Kdtahap;}
			set	{ this._Kdtahap = value;}
		}

		private string _Kdkegunit;

		public string Kdkegunit
		{
			get { return this._Kdkegunit;}
			set	{ this._Kdkegunit = value;}
		}

		private string _Mtgkey;

		public string Mtgkey
		{
			get { return this._Mtgkey;}
			set	{ this._Mtgkey = value;}
		}

		private string _Kdper;

		public string Kdper
		{
			get { return this._Kdper;}
			set	{ this._Kdper = value;}
		}

		private string _Nmper;

		public string Nmper
		{
			get { return this._Nmper;}
			set	{ this._Nmper = value;}
		}

		private int _Kd_bulan;

		public int Kd_bulan
		{
			get { return this._Kd_bulan;}
			set	{ this._Kd_bulan = value;}
		}

		private string _Ket_bulan;

		public string Ket_bulan
		{
			get { return this._Ket_bulan;}
			set	{ this._Ket_bulan = value;}
		}

		private decimal _Nilai;

		public decimal Nilai
		{
			get { return this._Nilai;}
			set	{ this._Nilai = value;}
		}

		private decimal _NilaiRKA;

		public decimal NilaiRKA
		{
			get { return this._NilaiRKA;}
			set	{ this._NilaiRKA = value;}
		}

		private string _Nokon;

		public string Nokon
		{
			get { return this._Nokon;}
			set	{ this._Nokon = value;}
		}

		private string _Unitkey;

		public string Unitkey
		{
			get { return this._Unitkey;}
			set	{ this._Unitkey = value;}
		}

 		/// <summary>
 		/// NilaiRKA is not read per row. Every returned item gets this control's NilaiRKA, copied
 		/// from the parent in SetFilterKey, set through reflection on a property of that name.
 		/// </summary>
 		public new IList View ( string label)
 		{
			IList il = base.View(label);
			for (int i=0; i<il.Count; i++)
			{
				 il[i].GetType().GetProperty("NilaiRKA").SetValue(il[i], this.NilaiRKA, null);
			}
			return il;	
		}
	
 		/// <summary>
 		/// Returns 1 on every path that does not throw; the stored procedure's own result is not
 		/// used.
 		/// </summary>
 		public int Update ( string label)
		{
			int i=1;
			Exception e = null;
#line 3037 "Talteno.Valid49.BO.cs.nustache"
			if(e == null || this.AllowSuperUser)
			{
				base.ExecSP("UpdateDetilKontrak");
				// Saving comes before validation, so the check sees the new Nilai. Super users
				// keep the new value even when the check fails. Others get Nilai restored from
				// session, saved again, and then the exception.
				e = ValidateTotal(GetAdapter(), 1);
				if(e != null)
				{	
					if(!this.AllowSuperUser)
					{
						KontrakdetblnrControl o= (KontrakdetblnrControl) GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
						this.Nilai = o.Nilai;
						base.ExecSP("UpdateDetilKontrak");
						throw e;
					}
				}	
			}
			else
			{
				throw e;
			}
		
			return i;
	
		}

		/// <summary>
		/// n = 0 skips the check; Update passes 1. A probe control carries the contract keys and
		/// the current stage from TahapControl.GetTahapan into ValidateKontrakDPA. A negative third
		/// value yields a message quoting the realised and total amounts.
		/// </summary>
		public Exception ValidateTotal(System.Web.HttpContext page, int n)
		{
			if(n==0) return null;

			KontrakdetblnrControl rka_detr = new KontrakdetblnrControl();
			rka_detr.Unitkey = this.Unitkey;
			rka_detr.Kdkegunit = this.Kdkegunit;
			rka_detr.Kdtahap = TahapControl.GetTahapan(page);
			rka_detr.Kdper = this.Kdper;
			rka_detr.Nokon = this.Nokon;
			
			IList intVal = rka_detr.ExecSP("ValidateKontrakDPA");
		
			object[] values = (object[]) intVal[0];
			decimal total = (decimal) values[0];
			decimal real = (decimal) values[1];
			decimal status = (decimal) values[2];
		
			if (status < 0)
			{
				return new Exception("Realisasi DPA = " + real.ToString("###,##0.00") + " melebihi Nilai DPA = " + total.ToString("###,##0.00")); 
			}
			return null;
		}

		public new IProperties GetProperties ()
		{
			ViewListProperties vlp;
			vlp = (ViewListProperties) base.GetProperties();
			vlp.TitlePage = "Kontrak";
			vlp.TitleList = "Detil Kontrak";
			vlp.TitleFilter = "Kontrak";
			vlp.FindFields = new string[]{"Kode", "Uraian"};
			vlp.PrimaryKeys = new string[]{"Kd_bulan", "Unitkey", "Nokon", "Mtgkey"};
			// Every key column, plus Ket_bulan, is read-only, so in the grid only Nilai can be
			// changed.
			vlp.ReadOnlyFields = new string[]{"Unitkey", "Nokon", "Mtgkey", "Kd_bulan", "Ket_bulan"};
			vlp.WidthForm = "80%";
			vlp.ModeGrid = GridModeType.GRIDMODE_ENTRY_INPUT;
			vlp.ModePage = PageModeType.PAGEMODE_HIERARCHY;
			vlp.EntryStyle = EntryStyleType.ENTRY_ADDITION;
			vlp.Footers = new int[] {0, 2, 1};
			vlp.RefreshParent = true;
			return vlp;
		}

		/// <summary>
		/// Casts bo to KontrakdetrControl, so this grid works only under that parent type; any
		/// other type throws InvalidCastException.
		/// </summary>
		public new void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			this.Unitkey = ((KontrakdetrControl)bo).Unitkey;
			this.Nokon = ((KontrakdetrControl)bo).Nokon;
			this.Kdkegunit = ((KontrakdetrControl)bo).Kdkegunit;
			this.Mtgkey = ((KontrakdetrControl)bo).Mtgkey;
			this.Kdper = ((KontrakdetrControl)bo).Kdper;
			this.NilaiRKA = ((KontrakdetrControl)bo).NilaiRKA;
		}	


		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns;
			columns = new DataControlFieldCollection();
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kd_bulan=Termin", typeof(string), 10));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return columns;
		}
	}



#line default
#line 3210 "Talteno.Valid49.BO.cs.nustache"
	 /// <summary>
	 /// Per-source (Kddana) amounts for one detail row of an SP2D document. Keys come from the
	 /// parent by reflection, the stage comes from the page, and each accepted save is followed by
	 /// the "UPsbdana" update.
	 /// </summary>
	 [ Serializable]
	public class Sp2ddetrdanaControl : CoreNET.Common.Base.BaseDataControlUI, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{

		private string _Kdkegunit;

		public string Kdkegunit
		{
			get { return this._Kdkegunit;}
			set	{ this._Kdkegunit = value;}
		}

		private string _Kddana;

		public string Kddana
		{
			get { return this._Kddana;}
			set	{ this._Kddana = value;}
		}

		private string _Nmdana;

		public string Nmdana
		{
			get { return this._Nmdana;}
			set	{ this._Nmdana = value;}
		}

		private string _Mtgkey;

		public string Mtgkey
		{
			get { return this._Mtgkey;}
			set	{ this._Mtgkey = value;}
		}

		private string _Nosp2d;

		public string Nosp2d
		{
			get { return this._Nosp2d;}
			set	{ this._Nosp2d = value;}
		}

		private string _Unitkey;

		public string Unitkey
		{
			get { return this._Unitkey;}
			set	{ this._Unitkey = value;}
		}

		private string _Kdtahap;

		public string Kdtahap
		{
			get { return this._Kdtahap;}
			set	{ this._Kdtahap = value;}
		}

		private decimal _Nilai;

		public decimal Nilai
		{
			get { return this._Nilai;}
			set	{ this._Nilai = value;}
		}

		public new IProperties GetProperties ()
		{
			ViewListProperties vlp;
			vlp = (ViewListProperties) base.GetProperties();

			vlp.TitlePage = "Rincian SP2D- Sumber Dana";
			vlp.TitleList = "Rincian SP2D- Sumber Dana";
			vlp.TitleFilter = "Pilih parameter di bawah ini ";

			vlp.StatementLabelForDeleteList = "";
			vlp.StatementLabelForLoadList = "PK";
			vlp.StatementLabelForSaveList = "";
			vlp.StatementLabelForViewList = "All";
		
			vlp.FindFields = new string[]{"Kode", "Uraian"};
			vlp.PrimaryKeys = new string[]{"Kddana", "Mtgkey", "Unitkey", "Nosp2d", "Kdkegunit" };
			vlp.ReadOnlyFields = new string[]{"Mtgkey", "Nosp2d", "Unitkey", "Kddana", "Nmdana", "Kdtahap", "Kdkegunit" };
			vlp.WidthForm = "75%";
			vlp.PageSize = 5;
			vlp.EntryStyle = EntryStyleType.ENTRY_ADDITION;
			vlp.ModeGrid = GridModeType.GRIDMODE_ENTRY_INPUTVIEW;
			vlp.ModePage = PageModeType.PAGEMODE_ENTRY;	
			vlp.Footers = new int[] {0, 2, 1};
			vlp.RefreshParent = true;
			return vlp;

		}

		/// <summary>
		/// Kdtahap comes from the page rather than the parent; ValidateTotal passes it on to the
		/// check.
		/// </summary>
		public new void SetPageKey ( System.Web.HttpContext page)
		{
			this.Kdtahap  = TahapControl.GetTahapan(page);
		}

		/// <summary>
		/// Left empty, so no key values are set here beyond those SetFilterKey and SetPageKey
		/// provide.
		/// </summary>
		public new void SetPrimaryKey()
		{

		}

		/// <summary>
		/// Reads the four keys by property name, so any parent type with string properties Mtgkey,
		/// Nosp2d, Unitkey and Kdkegunit works here.
		/// </summary>
		public new void SetFilterKey ( BaseBO bo)
		{
			base.SetFilterKey(bo);
		
			this.Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
			this.Nosp2d = (string)bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
			this.Unitkey  = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
			this.Kdkegunit  = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
		}
		
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns;
			columns = new DataControlFieldCollection();
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return columns;
		}
		

		/// <summary>
		/// Kddana is the first non-empty piece of Parameter.Key split on "-", trimmed. For example,
		/// "03 - Dana" gives "03", and a key starting with "-" uses the piece after it.
		/// </summary>
		public void Insert(string label)
		{
			string[] split = Parameter.Key.Split(new string [] {"-"}, System.StringSplitOptions.RemoveEmptyEntries);
			this.Kddana = split[0].Trim();
			base.Insert(label);
		}

		/// <summary>
		/// n = -1 skips the check. The keys, Dok "SP2D" and the trimmed Nosp2d go to Val_dpardana.
		/// A negative third value rejects, and the message quotes values[1] against values[0]. For
		/// example, 12000 against 10000 prints "(12,000.00) ... (10,000.00)".
		/// </summary>
		public Exception ValidateTotal ( System.Web.HttpContext page ,  int n)
		{
			Exception e = null;
			if(n==-1) return null;
			SbdanarControl sbdana_rkm = new SbdanarControl();
			sbdana_rkm.Unitkey = this.Unitkey;
			sbdana_rkm.Kdtahap = this.Kdtahap;
			sbdana_rkm.Mtgkey = this.Mtgkey;
			sbdana_rkm.Kdkegunit = this.Kdkegunit;
			sbdana_rkm.Kddana = this.Kddana;
			sbdana_rkm.Dok = "SP2D";
			sbdana_rkm.Nomorx = this.Nosp2d.Trim();
			IList intVal = sbdana_rkm.ExecSP("Val_dpardana");
			object[] values = (object[]) intVal[0];
			decimal valpdpa = (decimal) values[0];
			decimal val = (decimal) values[1];
			decimal val1 = (decimal) values[2];

			if (val1<0)
			{
				e = new Exception("Nilai Sumber Dana (" + val.ToString("#,##0.00") + ") melebihi sisa Sumber Dana Rekening DPA (" + valpdpa.ToString("#,##0.00") + ") !");
			}
			return e;
		}	
		
		public int Delete ( string label)
		{
			// The returned count is the delete's own; UPsbdana runs whatever that count is.
			int i = base.Delete(label);
			// After a delete the "UPsbdana" update runs.
			base.Update("UPsbdana");
			return i;
		}
		public int Update ( string label)
		{
			// Outside the super-user path, UPsbdana runs only after a passing check on a save that
			// changed rows. A rejected save restores Nilai from session, saves again and throws
			// before it.
			int i = base.Update(label);
			
			// Super users skip the validation; the "UPsbdana" update still runs.
			if(this.AllowSuperUser) { if (i > 0) base.Update("UPsbdana"); return i; }
						
			if(i>0)
			{
				Exception e = ValidateTotal(GetAdapter(), 1);

				if(e!=null)
				{
					Sp2ddetrdanaControl o= (Sp2ddetrdanaControl) GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					this.Nilai = o.Nilai;
					i=base.Update(label);
					throw e;
				}
				base.Update("UPsbdana");
			}
			return i;
		}
	}



#line default
	/// <summary>
	/// Uses SaldolraControl unchanged except that XMLName points at the "Saldolrad" definition.
	/// </summary>
	[ Serializable]
	public class SaldolradControl : SaldolraControl, CoreNET.Common.Base.IDataControlUIEntry, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{
		public SaldolradControl() : base()
		{
			XMLName = "Saldolrad";
		}
	}



#line default
#line 3762 "Talteno.Valid49.BO.cs.nustache"
	/// <summary>
	/// List and entry page for records keyed by Nobukti, Kdper and Unitkey and filtered by unit.
	/// Only Tglvalid can be edited, and both Update and Delete go through base Update under fixed
	/// statement labels.
	/// </summary>
	[Serializable]
	public class Real_bludControl : CoreNET.Common.Base.BaseDataControlUIEntry, CoreNET.Common.Base.IDataControlUIEntry , CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{
		private string _Nobukti;
		public string Nobukti
		{
			get { return this._Nobukti;}
			set	{ this._Nobukti = value;}
		}
		private int _Bulan;
		public int Bulan
		{
			get { return this._Bulan;}
			set	{ this._Bulan = value;}
		}
		private int _Idxkode;
		public int Idxkode
		{
			get { return this._Idxkode;}
			set	{ this._Idxkode = value;}
		}
		private string _Kdkeg;
		public string Kdkeg
		{
			get { return this._Kdkeg;}
			set	{ this._Kdkeg = value;}
		}
		private string _Kdper;
		public string Kdper
		{
			get { return this._Kdper;}
			set	{ this._Kdper = value;}
		}
		private string _Kdprgrm;
		public string Kdprgrm
		{
			get { return this._Kdprgrm;}
			set	{ this._Kdprgrm = value;}
		}

		private string _Kdstatus;
		public string Kdstatus
		{
			get { return this._Kdstatus;}
			set	{ this._Kdstatus = value;}
		}
		private string _Unitkey;
		public string Unitkey
		{
			get { return this._Unitkey;}
			set	{ this._Unitkey = value;}
		}
		private string _Nmunit;
		public string Nmunit
		{
			get { return this._Nmunit;}
			set	{ this._Nmunit = value;}
		}
		private string _Kdunit;
		public string Kdunit
		{
			get { return this._Kdunit;}
			set	{ this._Kdunit = value;}
		}
		

		private string _Keybend;
		/// <summary>
		/// Keybend
		/// </summary>
		public string Keybend
		{
			get { return this._Keybend;}
			set	{ this._Keybend = value;}
		}
		private decimal _Nilai;
		public decimal Nilai
		{
			get { return this._Nilai;}
			set	{ this._Nilai = value;}
		}
		private string _Nmper;
		public string Nmper
		{
			get { return this._Nmper;}
			set	{ this._Nmper = value;}
		}
		private string _Nobkuskpd;
		public string Nobkuskpd
		{
			get { return this._Nobkuskpd;}
			set	{ this._Nobkuskpd = value;}
		}
		private DateTime _Tglbukti;
		public DateTime Tglbukti
		{
			get { return this._Tglbukti;}
			set	{ this._Tglbukti = value;}
		}
		private DateTime _Tglvalid;
		public DateTime Tglvalid
		{
			get { return this._Tglvalid;}
			set	{ this._Tglvalid = value;}
		}
		private string _Uraian;
		public string Uraian
		{
			get { return this._Uraian;}
			set	{ this._Uraian = value;}
		}

 		public new IProperties GetProperties()
		{
			ViewListProperties vlp;
       vlp = (ViewListProperties)base.GetProperties();
			
       vlp.TitlePage = "Realisasi BLUD";
       vlp.TitleList = "Realisasi BLUD";
       vlp.TitleFilter = "Pilih parameter di bawah ini ";
       vlp.StatementLabelForDeleteList = "";
       vlp.StatementLabelForLoadList = "PK";
       vlp.StatementLabelForSaveList = "";
       vlp.StatementLabelForViewList = "All";
       vlp.FindFields = new string[] {"Nomor", "Uraian"};
       vlp.PrimaryKeys = new string[] {"Nobukti", "Kdper", "Unitkey"};
       // No read-only fields are set here; the form limits editing itself in GetEntries.
       vlp.ReadOnlyFields = new string[0];
       vlp.WidthForm = "75%";
       vlp.PageSize = 20;
       vlp.EntryStyle = EntryStyleType.ENTRY_NORMAL;
       vlp.ModeGrid = GridModeType.GRIDMODE_ENTRY_INPUTVIEW;
       vlp.ModePage = PageModeType.PAGEMODE_VIEW;

       return vlp;
			
		}

 		public new HashTableofParameterRow GetFilters(System.Web.HttpContext page)
 		{
			CoreNET.Common.UI.HashTableofParameterRow entries = new CoreNET.Common.UI.HashTableofParameterRow();
						
			// A single filter, the unit lookup, with refresh allowed when it changes.
			entries.Add(((CoreNET.Common.UI.ParameterRow)Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false)).SetAllowRefresh(true));

			return entries;
        		}

		public new void SetPageKey ( System.Web.HttpContext page)
		{

		}


		public new void SetPrimaryKey()
		{

		}

		public new int Update ( string label)
		{
			// The label argument is ignored; every save uses the "Tglvalid" statement.
			return  base.Update("Tglvalid");
		}


		public new int Delete ( string label)
		{
			// Does not call base Delete. It runs the update statement labelled "Draft", so what a
			// delete does depends on that statement.
			return base.Update("Draft");
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns;
       columns = new DataControlFieldCollection();
       // Nobukti is shown as a link field; the other columns are plain text fields.
       columns.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Nobukti=Nomor", typeof(string), 16));
       columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglbukti=Tanggal Bukti", typeof(DateTime), 10, HorizontalAlign.Center));
       columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
       columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 10, HorizontalAlign.Center));
       columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal), 12));
			return columns;
		}
		
		public override CoreNET.Common.UI.HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
			CoreNET.Common.UI.HashTableofParameterRow entries;
			entries = new CoreNET.Common.UI.HashTableofParameterRow();
			// Only Tglvalid is left editable; the other three entries are shown with
			// SetEditable(false).
			entries.Add(((CoreNET.Common.UI.ParameterRow)new CoreNET.Common.UI.ParameterRowTextBox(page, this, "Nobukti=Nomor", false, 50)).SetEditable(false));
			entries.Add(((CoreNET.Common.UI.ParameterRow)new CoreNET.Common.UI.ParameterRowDate("Tglbukti=Tanggal Kas", this)).SetEditable(false));
			entries.Add(((CoreNET.Common.UI.ParameterRow)new CoreNET.Common.UI.ParameterRowTextBox(page, this, "Nmper=Uraian", false, 50)).SetEditable(false));
			entries.Add(((CoreNET.Common.UI.ParameterRow)new CoreNET.Common.UI.ParameterRowDate("Tglvalid=Tanggal Valid", this)));
			return entries;
		}
				
	}



#line default
	/// <summary>
	/// A SetrlraControl with its own titles and keys. Deletes always use the "Del" statement,
	/// whatever label is passed.
	/// </summary>
	[ Serializable]
	public class SetrlraloControl : SetrlraControl, CoreNET.Common.Base.IDataControlUIEntry, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{
		public new int Delete ( string label)
		{
			return base.Delete("Del");
		}

		public new IProperties GetProperties ()
		{
			ViewListProperties vlp;
			vlp = (ViewListProperties) base.GetProperties();

			vlp.TitlePage = "PENGATURAN - Set Rekening LRA";
			vlp.TitleList = "Rekening Belanja LRA";
			vlp.TitleFilter = "Set Rekening LRA";
			vlp.PrimaryKeys = new string[]{"Mtgkey", "Mtgkeylra"};
			vlp.ReadOnlyFields = new string[]{"Mtgkey", "Mtgkeylra", "Typeparent" };
			return vlp;
		}
	}



#line default
	/// <summary>
	/// Same keys and read-only fields as SetrlraloControl, with different titles. Delete is
	/// inherited from SetrlraControl unchanged, not remapped to "Del".
	/// </summary>
	[ Serializable]
	public class Setrlra64Control : SetrlraControl, CoreNET.Common.Base.IDataControlUIEntry, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{
		public new IProperties GetProperties ()
		{
			ViewListProperties vlp;
			vlp = (ViewListProperties) base.GetProperties();

			vlp.TitlePage = "POKOK - BAS Pemendagri No 64/2013";
			vlp.TitleList = "BAS APBD";
			vlp.TitleFilter = "BAS APBD";
			vlp.PrimaryKeys = new string[]{"Mtgkey", "Mtgkeylra"};
			vlp.ReadOnlyFields = new string[]{"Mtgkey", "Mtgkeylra", "Typeparent" };
			return vlp;
		}
	}



#line default
#line 4302 "Talteno.Valid49.BO.cs.nustache"
}
#line default
