/*
 * Holds one payment-evidence record keyed by Unitkey and Nobpk, and drives its list page, filter
 * row and entry form through the base data-control class. When the "frmtbpk" setting is non-empty,
 * Nobpk is rebuilt from that format and Tglbpk on insert, on key setup, on date change and on some
 * filter clicks; when it is empty, the number is typed by hand. Insert, Update and Delete work on
 * linked records by calling base methods with other statement labels before or after the main row.
 * ValidateValue passes header values down to the detail rows chosen by Idxkode. The two subclasses
 * set XMLName to "Bpk" and change the filters, the list query and the detail row written on
 * insert.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[ Serializable() ]
	public class BpkControl : BaseDataControlUIEntry
	{
		public BpkControl() {}		
		/// <summary>
		/// Plain backing fields; most are bound by name from the entry form, the list columns and
		/// the lookups.
		/// </summary>
		private string _Nip;
		public string Nip
		{
			get{ return _Nip;}
			set{ _Nip=value;} 
		}
		private string _Nama;
		public string Nama
		{
			get{ return _Nama;}
			set{ _Nama=value;} 
		}
		private string _Nipnama;
		public string Nipnama
		{
			get{ return _Nipnama;}
			set{ _Nipnama=value;} 
		}
		private string _Uraistatus;
		public string Uraistatus
		{
			get{ return _Uraistatus;}
			set{ _Uraistatus=value;} 
		}
		private string _Lblstatus;
		public string Lblstatus
		{
			get{ return _Lblstatus;}
			set{ _Lblstatus=value;} 
		}
		private string _Kdunit;
		public string Kdunit
		{
			get{ return _Kdunit;}
			set{ _Kdunit=value;} 
		}
		private string _Nmunit;
		public string Nmunit
		{
			get{ return _Nmunit;}
			set{ _Nmunit=value;} 
		}
		private string _Unitkey;
		public string Unitkey
		{
			get{ return _Unitkey;}
			set{ _Unitkey=value;} 
		}
		private string _Kdkegunit;
		public string Kdkegunit
		{
			get{ return _Kdkegunit;}
			set{ _Kdkegunit=value;} 
		}
		private string _Nukeg;
		public string Nukeg
		{
			get{ return _Nukeg;}
			set{ _Nukeg=value;} 
		}
		private string _Nmkegunit;
		public string Nmkegunit
		{
			get{ return _Nmkegunit;}
			set{ _Nmkegunit=value;} 
		}
		private string _Kdtahap;
		public string Kdtahap
		{
			get{ return _Kdtahap;}
			set{ _Kdtahap=value;} 
		}
		private int _Idxkode;
		public int Idxkode
		{
			get{ return _Idxkode;}
			set{ _Idxkode=value;} 
		}
		private string _Bend;
		public string Bend
		{
			get{ return _Bend;}
			set{ _Bend=value;} 
		}
		private string _Jns_bend;
		public string Jns_bend
		{
			get{ return _Jns_bend;}
			set{ _Jns_bend=value;} 
		}
		private string _Kdstatus;
		public string Kdstatus
		{
			get{ return _Kdstatus;}
			set{ _Kdstatus=value;} 
		}
		/// <summary>
		/// Reports the first flag that is set, in the order cash, bank, advance, so if several
		/// flags are true the getter returns "1". Returns "0" when none is set.
		/// </summary>
		public string Status
		{
			get
			{
				if (this.Sttunai)
				  return "1";
				if (this.Stbank)
				  return "2";
				if (this.Stpanjar)
				  return "3";
				return "0";
			}
			set
			{
				string kdstatus;
				// A null or empty value becomes "0", which matches no case, so the three flags
				// keep their old values. A non-numeric value makes int.Parse throw.
				if (value==null || value=="") kdstatus="0"; else kdstatus=value; 
                switch (int.Parse(kdstatus))
				{
				    case 1: // tunai
				        Sttunai    = true;
				        Stbank     = false;
				        Stpanjar   = false;
				    break;
				    case 2: // bank
				        Sttunai    = false;
				        Stbank     = true;
				        Stpanjar   = false;
				    break;
				    case 3:	// panjar
				        Sttunai    = false;
				        Stbank     = false;
				        Stpanjar   = true;
				   break;
				}
			}
		}
		private bool _Stbank;
		public bool Stbank
		{
			get{ return _Stbank;}
			set{ _Stbank=value;} 
		}
		private bool _Sttunai;
		public bool Sttunai
		{
			get{ return _Sttunai;}
			set{ _Sttunai=value;} 
		}
		private bool _Stpanjar;
		public bool Stpanjar
		{
			get{ return _Stpanjar;}
			set{ _Stpanjar=value;} 
		}
		private string _Keybend;
		public string Keybend
		{
			get{ return _Keybend;}
			set{ _Keybend=value;} 
		}
		private string _Penerima;
		public string Penerima
		{
			get{ return _Penerima;}
			set{ _Penerima=value;} 
		}
		private string _Nobpk;
		public string Nobpk
		{
			get{ return _Nobpk;}
			set{ _Nobpk=value;} 
		}
		/// <summary>
		/// Tglbpk, Tglsp2d and Tglba start at today's date. Tglvalid starts at default(DateTime),
		/// which IsSah and GetEntries treat as not yet validated.
		/// </summary>
		private System.DateTime _Tglbpk=System.DateTime.Today;
		public System.DateTime Tglbpk
		{
			get{ return _Tglbpk;}
			set{ _Tglbpk=value;} 
		}
		private string _Uraibpk;
		public string Uraibpk
		{
			get{ return _Uraibpk;}
			set{ _Uraibpk=value;} 
		}
		private System.DateTime _Tglvalid;
		public System.DateTime Tglvalid
		{
			get{ return _Tglvalid;}
			set{ _Tglvalid=value;} 
		}
		private int _Position;
		public int Position
		{
			get{ return _Position;}
			set{ _Position=value;} 
		}
		/// <summary>
		/// Built from the current request when the object is created, so every instance, including
		/// those created inside methods below, needs a live HttpContext.
		/// </summary>
		private string _UrlRpt=@"PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=&name=bpk&bend=&suffix="; 
		public string UrlRpt
		{
			get{ return _UrlRpt;}
			set{ _UrlRpt=value;} 
		}
		private string _Nosp2d;
		public string Nosp2d
		{
			get{ return _Nosp2d;}
			set{ _Nosp2d=value;} 
		}
		private System.DateTime _Tglsp2d=System.DateTime.Today;
		public System.DateTime Tglsp2d
		{
			get{ return _Tglsp2d;}
			set{ _Tglsp2d=value;} 
		}
		private string _Noba;
		public string Noba
		{
			get{ return _Noba;}
			set{ _Noba=value;} 
		}
		private System.DateTime _Tglba=System.DateTime.Today;
		public System.DateTime Tglba
		{
			get{ return _Tglba;}
			set{ _Tglba=value;} 
		}
		/// <summary>
		/// Reads the page's "id" request value. A missing id makes StartsWith throw. Delete and
		/// GetProperties use this to pick their behaviour.
		/// </summary>
		public static bool ModeDraft(BaseDataControlUI dc)
		{
		    HttpContext page=dc.GetAdapter();
			return page.Request["id"].StartsWith(@"41701") || page.Request["id"].StartsWith(@"40701");
		}
		public static bool ModeKoreksi(BaseDataControlUI dc)
		{
		    HttpContext page=dc.GetAdapter();
			return page.Request["id"].StartsWith(@"4130901");
		}

		public IList View(string label)
		{
			IList details=null;
			details = base.View(label);
			return details;
		}
		/// <summary>
		/// True once any validation date other than default(DateTime) has been stored.
		/// </summary>
		public static bool IsSah(DateTime tglvalid)
		{
			return (tglvalid != default(System.DateTime));
		}
	    /// <summary>
	    /// Order matters: the Nobpk number is fixed first, then the "Sp2dbpk" link row is written
	    /// with it, and the main row is inserted last.
	    /// </summary>
	    public void Insert(string label)
        {
            string pFormatkeg = this.GetFormatNoBPK();
            if (pFormatkeg != String.Empty)
                this.Nobpk = Utility49.SetFormatNomor(pFormatkeg, "Nobpk", this, this.Tglbpk);
            // Status "23" links this record to an SP2D. The link goes through a new instance, so
            // only Unitkey, Nobpk and Nosp2d are sent with that statement.
            if (this.Kdstatus == "23" && this.Nosp2d != "")
            {
                BpkControl s = new BpkControl();
                s.Unitkey = this.Unitkey;
                s.Nobpk = this.Nobpk;
                s.Nosp2d = this.Nosp2d;
                s.Insert("Sp2dbpk");
            }
            // The transfer runs only after base.Insert has stored the main row, so the stored
            // procedure can find it by Nobpk.
            if (this.Noba != null && this.Noba != "")
            {
                base.Insert(label);
                TransferBA();
            }
            else
            {
                base.Insert(label);
            }
        }
        /// <summary>
        /// Sends trimmed Kdtahap, Noba and Nobpk, plus Unitkey, to the "TransferBA_BPK" procedure
        /// through a fresh instance. Any failure, including Trim on a null field, is replaced by
        /// one generic message, and the inner exception is not kept.
        /// </summary>
        protected void TransferBA()
        {
            try
            {
                BpkControl bpk = new BpkControl();
                bpk.Kdtahap = this.Kdtahap.Trim();
                bpk.Noba = this.Noba.Trim();
                bpk.Nobpk = this.Nobpk.Trim();
                bpk.Unitkey = this.Unitkey;
                bpk.ExecSP("TransferBA_BPK");
            }
            catch (Exception)
            {
                throw new Exception("Transfer Berita Acara Gagal!");
            }
        }
		public BaseBO Load(string label)
		{
			BaseBO ret=base.Load(label);
			return ret;
		}
	    /// <summary>
	    /// For status "23" the SP2D link is updated first. If no row was changed, it is inserted
	    /// instead, so the link exists afterward either way. The returned count comes only from the
	    /// final update of the main row.
	    /// </summary>
	    public int Update(string label)
		{
			string pLabel=label;
			int ret=0;
			if (this.Kdstatus=="23")
			{
				ret=base.Update(@"Sp2d");
				if (ret==0)
				{
					base.Insert(@"Sp2dbpk");
				}
			}
			ret=base.Update(pLabel);
			return ret;
		}
		/// <summary>
		/// Chooses the detail type by Idxkode: 1 detd, 2 detr, 3 or 4 detrtl, 5 detb. Any other
		/// value leaves items null and the method returns null without checking anything.
		/// </summary>
		public Exception ValidateValue(HttpContext page)
		{
			IList items=null;
			switch (this.Idxkode)
			{
				case 1 :
				{
					BpkdetdControl detd=new BpkdetdControl();
					detd.Unitkey=this.Unitkey;
					detd.Nobpk=this.Nobpk;
					items=detd.View(@"All");
					break ;
				}
				case 3 :
				case 4 :
				{
					BpkdetrtlControl detrtl=new BpkdetrtlControl();
					detrtl.Unitkey=this.Unitkey;
					detrtl.Nobpk=this.Nobpk;
					items=detrtl.View(@"All");
					break ;
				}
				case 2 :
				{
					BpkdetrControl detr=new BpkdetrControl();
					detr.Unitkey=this.Unitkey;
					detr.Nobpk=this.Nobpk;
					items=detr.View(@"All");
					break ;
				}
				case 5 :
				{
					BpkdetbControl detb=new BpkdetbControl();
					detb.Unitkey=this.Unitkey;
					detb.Nobpk=this.Nobpk;
					items=detb.View(@"All");
					break ;
				}
			}
			if (items!=null)
			{
				for (int i = 0; i < items.Count; i++)
				{
					// Copies header values into each detail by reflection, so every detail type
					// must expose Tglbpk, Kdtahap and Idxkode. A missing property makes
					// GetProperty return null and the SetValue call throw.
					items[i].GetType().GetProperty("Tglbpk").SetValue(items[i],this.Tglbpk,null);
					items[i].GetType().GetProperty("Kdtahap").SetValue(items[i],this.Kdtahap,null);
					items[i].GetType().GetProperty("Idxkode").SetValue(items[i],this.Idxkode,null);
					// Stops at the first detail that reports an error and returns that error.
					// Later details are not checked.
					Exception exc = (items[i] as IDataControlUI).ValidateValue  (page);
					if (exc!=null)
					    return exc;
				}	
			}
			return null;
		}
		/// <summary>
		/// Deletion is allowed only in draft or correction mode, and only when the number is
		/// neither posted in the BKU lookup nor used in an SPJ. Each refusal throws with its own
		/// message.
		/// </summary>
		public int Delete(string label)
		{
		    if (ModeDraft(this) || ModeKoreksi(this))
		    {
			    BkubpkControl bkubpk=new BkubpkControl();
			    bkubpk.Unitkey=this.Unitkey;
			    bkubpk.Nobukti=this.Nobpk;
			    IList items=bkubpk.View("Nobpk",bkubpk);
				if (items.Count == 0)
				{
				    BpkspjControl bpkspj=new BpkspjControl();
				    bpkspj.Unitkey=this.Unitkey;
				    bpkspj.Nobpk=this.Nobpk;
				    items=bpkspj.View("Nobpk");
				    if (items.Count == 0)
				    {    if (this.Kdstatus=="23")
				            base.Delete(@"Sp2d");
				        return base.Delete(label);
				    }
				    else
				        throw new Exception("TBP sudah digunakan di SPJ!");
				}
				else
					throw new Exception("TBP sudah dicatat di BKU!");
			}
			else
			    throw new Exception("TBP ini sudah di SPJ kan");
		}
		public IProperties GetProperties()
		{
			// The cast assumes the base class returns ViewListProperties, otherwise it throws.
			// Primary keys Unitkey and Nobpk match the "PK" load label.
			ViewListProperties properties=(ViewListProperties)base.GetProperties();
			properties.TitlePage=@"Tanda Bukti Pengeluaran - TBP";
			if (ModeDraft(this))
			    properties.TitleList=@"TBP Pengajuan";
			else
			    properties.TitleList=@"Koreksi BPK";
			properties.TitleFilter=@"Unit Organisasi";
			properties.StatementLabelForDeleteList=@"";
			properties.StatementLabelForLoadList=@"PK";
			properties.StatementLabelForSaveList=@"";
			properties.StatementLabelForViewList=@"All";
			properties.PrimaryKeys=new String[]
			                   {
								 @"Unitkey",
								 @"Nobpk"
								};
			properties.FindFields=new String[]{@"Nomor",@"Tanggal",@"Tanggal Sah",@"Penerima",@"Uraian",@"Bend"}; 
			properties.ReadOnlyFields=new String[]{@"Unitkey",@"Keybend",@"Idxkode",@"Nukeg",@"Nmkegunit",@"Nip",@"Nama",@"Bend",@"Jns_bend",@"Idxkode",@"Kdkegunit"};
			properties.WidthForm=@"80%";
			properties.ModeGrid=14;
			properties.ModePage=21;
			properties.EntryStyle=1;
			// Only Idxkode 2 has the activity filter, so only that mode refreshes the list when a
			// filter changes.
			properties.RefreshFilter=(Idxkode==2);
			// The superuser flag is also copied onto this instance, so later checks on the control
			// see the same value as the page properties.
			properties.ForceOtentikasi=WebsetControl.GetValset(GetAdapter(), @"superuser").Equals("Y");
			this.ForceOtentikasi=properties.ForceOtentikasi;
			return properties;
		}
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection arrayofdatacolumns=new DataControlFieldCollection();
			arrayofdatacolumns.Add(Fields.GetLinkBoundField("Nobpk=Nomor",typeof(String),20));
			arrayofdatacolumns.Add(Fields.GetTextBoundField("Tglbpk=Tgl.BPK",typeof(System.DateTime),12));
			arrayofdatacolumns.Add(Fields.GetTextBoundField("Tglvalid=Tgl.Valid",typeof(System.DateTime),12));
			arrayofdatacolumns.Add(Fields.GetTextBoundField("Penerima",typeof(String)));
			arrayofdatacolumns.Add(Fields.GetTextBoundField("Uraibpk=Uraian",typeof(String)));
			return arrayofdatacolumns;
		}
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow inputs=new HashTableofParameterRow();
			// Idxkode 2 gets a unit lookup and an activity tree lookup. Every other value gets
			// only a refreshing unit lookup. All modes then add the treasurer lookup.
			if (Idxkode==2)
			{
				inputs.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
				inputs.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh (true));
			}
			else if (Idxkode==5 || Idxkode==3)
			    inputs.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh (true), 1);
			else
			    inputs.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh (true), 1);
			inputs.Add(ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh( true), 1);
			return inputs;
		}
		public string GetFormatNoBPK()
		{
		    // An empty result means no automatic numbering, and callers then leave Nobpk alone.
		    return WebsetControl.GetValset(GetAdapter(), @"frmtbpk");
		}
        public void SetParamReport()
        {
            // Expects the report dialog object to be in session already; the cast fails or the
            // first assignment throws otherwise. Jnsrek is always set to "1".
            DialogReportControl pRptFormBKU = (DialogReportControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
            pRptFormBKU.Unitkey  = this.Unitkey;
            pRptFormBKU.Kdunit   = this.Kdunit;
            pRptFormBKU.Nmunit   = this.Nmunit;
            pRptFormBKU.Kdstatus = this.Kdstatus;
            pRptFormBKU.Nobpk    = this.Nobpk;
            pRptFormBKU.Tglbpk   = this.Tglbpk;
            pRptFormBKU.Jnsrek   = "1";
            pRptFormBKU.Idxkode  = this.Idxkode;
            pRptFormBKU.Kdtahap  = this.Kdtahap;
            pRptFormBKU.Nip      = this.Nip;
            pRptFormBKU.Jns_bend = this.Jns_bend;
        }
        public void SetPrimaryKey()
        {
            // A new record starts as status "21" before its number is built.
            this.Kdstatus = "21";
            string pFormatkeg = GetFormatNoBPK();
            if (pFormatkeg != string.Empty)
                this.Nobpk = Utility49.SetFormatNomor(pFormatkeg, "Nobpk", this, this.Tglbpk);
        }
        public void SetPageKey(HttpContext page)
        {
            // "kode" must be present and numeric, or int.Parse throws. Bend and Jns_bend both take
            // the same "bend" value.
            this.Idxkode = int.Parse(page.Request["kode"]);
            this.Bend = page.Request["bend"];
            this.Jns_bend = page.Request["bend"];
            this.Kdtahap = (string)page.Session["KDTAHAP"];
        }
        /// <summary>
        /// Rebuilds the number after the date changes, because the format is applied with Tglbpk.
        /// The false argument is passed here, in SetFormKey and in FilterClick, but not in Insert
        /// or SetPrimaryKey.
        /// </summary>
        public void DateChanged(object sender)
		{
			string pFormatkeg=GetFormatNoBPK();
			if (pFormatkeg != String.Empty)
				this.Nobpk=Utility49.SetFormatNomor(pFormatkeg,"Nobpk",this,this.Tglbpk, false);
		}
		public void SetFormKey(HttpContext page, object sender)
		{
			string pFormatkeg=GetFormatNoBPK();
			if (pFormatkeg != String.Empty)
				this.Nobpk=Utility49.SetFormatNomor(pFormatkeg,"Nobpk",this,this.Tglbpk, false);
		}
		/// <summary>
		/// The sender must be an ImageButton. Only the first matching CommandArgument branch runs,
		/// and every path ends by reloading the page keys.
		/// </summary>
		public void FilterClick(object sender)
		{
			if ((sender as ImageButton).CommandArgument.Contains(@"Unitkey"))
			{
				// A new unit clears the treasurer picked for the previous unit.
				this.Keybend = @"";
				this.Nip = @"";
				this.Nama = @"";
			}
			else if ((sender as ImageButton).CommandArgument.Contains(@"Kdstatus"))
			{
				string pFormatkeg=GetFormatNoBPK();
				if (pFormatkeg != String.Empty)
					this.Nobpk=Utility49.SetFormatNomor(pFormatkeg,"Nobpk",this,this.Tglbpk, false);
			}
			else if ((sender as ImageButton).CommandArgument.Contains(@"Noba"))
			{
				// Fills Uraibpk from the record loaded by Unitkey and Noba, then loads the
				// contract named there by Unitkey and Nokon and takes its Nminst as Penerima. A
				// null Uraiba makes Trim throw.
				BeritaControl ba=new BeritaControl();
				ba.Unitkey=this.Unitkey;
				ba.Noba=this.Noba;
				ba.Load(@"PK");
				this.Uraibpk = ba.Uraiba.Trim();
				KontrakControl kontrak=new KontrakControl();
				kontrak.Unitkey=ba.Unitkey;
				kontrak.Nokon=ba.Nokon;
				kontrak.Load(@"PK");
				KontrakControl kontrak1=new KontrakControl();
				kontrak1.Kdp3=kontrak.Kdp3;
				kontrak.Load(@"PK");
				this.Penerima = kontrak.Nminst;
			}
			SetPageKey (GetAdapter());
		}
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
		    // Dates and most fields stay editable until a validation date is stored, unless the
		    // user is a superuser.
		    bool isEditTgl=Tglvalid==default(DateTime) || AllowSuperUser;
		    // The number box is enabled only when no number format is set, because otherwise the
		    // number is generated.
		    bool isno=GetFormatNoBPK().Equals("");
			HashTableofParameterRow inputs=new HashTableofParameterRow();
			inputs.Add(new ParameterRow(@"Kdstatus=Jenis Bukti",12,StattrsControl.GetList(@"Bpk",this.Idxkode, this.Bend),@"Kdstatus=Lblstatus").SetEditable(false).SetAllowRefresh(true));
			inputs.Add(new ParameterRowTextBox (page, this, @"Nobpk=Nomor",false).SetEnable(isno));
			// Only mode 1 refreshes the form when the date changes, which lets DateChanged rebuild
			// the number.
			if (this.Mode==1)
			    inputs.Add(new ParameterRowDate(@"Tglbpk=Tanggal TBP", this).SetEditable(isEditTgl).SetAllowRefresh(true));
			else
				inputs.Add(new ParameterRowDate(@"Tglbpk=Tanggal TBP", this).SetEditable(isEditTgl));
			// The SP2D lookup is shown only for status "23", the same status that Insert, Update
			// and Delete treat as SP2D-linked.
			if (Kdstatus == @"23")
			    inputs.Add(ParameterRowValid49.GetRowLookupSp2dnoval(page, this, false).SetEditable(isEditTgl).SetAllowRefresh(false).SetAllowEmpty(true));
			inputs.Add(ParameterRowValid49.GetRowLookupBabpk(page, this, false).SetEnable(isEditTgl).SetAllowEmpty(true).SetAllowRefresh(true));
			inputs.Add(new ParameterRowTextBox (page, this, @"Penerima", isEditTgl));
			inputs.Add(new ParameterRowMemo (page, this, @"Uraibpk=Uraian",isEditTgl).SetAllowEmpty(true));
			// The values 1, 2 and 3 here match the cases of the Status setter. The row starts from
			// the Status getter.
			IList items = new System.Collections.ArrayList();
			items.Add(new BaseParameter(@"Tunai",@"1"));
			items.Add(new BaseParameter(@"Bank",@"2"));
			items.Add(new BaseParameter(@"Panjar",@"3"));
			inputs.Add(new ParameterRow(@"Status=Sumber",14,items,@"Value=Field").SetAllowRefresh(true).SetValue(this.Status).SetEditable(false));
			return inputs;
		}
	}

      [Serializable()]
	public class BpkrControl:BpkControl
	{
		#region constructor
		public BpkrControl()
		{
		   // Makes the subclass use the same "Bpk" statement set as the parent.
		   base.XMLName =  "Bpk";
		}
		#endregion


		#region extended function of XML method
     /// <summary>
     /// Because this is declared with new, it only hides the parent method. Code holding a
     /// BpkControl reference still runs the parent View. Idxkode 2 uses the "ViewBpk" procedure;
     /// other values use the XML label query.
     /// </summary>
     public new IList View(string label)
        {
            IList items = null;    
            if (Idxkode == 2)
                items = base.ExecSP("ViewBpk");  
            else        
                items = base.View(XMLName, label, this);
            return items;
        }
		#endregion
		#region business function
		/// <summary>
		/// Always shows the unit, activity tree and treasurer lookups, whatever Idxkode is.
		/// </summary>
		public new HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow inputs=new HashTableofParameterRow();
			inputs.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
			inputs.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh (true));
			inputs.Add(ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh( true), 1);
			return inputs;
		}
		public new void FilterClick(object sender)
		{
			// The parent handler runs first, including SetPageKey, and then a unit change clears
			// the selected activity.
			base.FilterClick (sender);
			if ((sender as ImageButton).CommandArgument.Contains(@"Kdunit"))
			{
				this.Kdkegunit=@"";
				this.Nukeg=@"";
				this.Nmkegunit=@"";
			}
		}
		#endregion

		#region overriden_function 
		/// <summary>
		/// Only acts on lookups whose type name contains "Kegunit", and sets their properties by
		/// reflection. The user is read from the "DataUser" session entry.
		/// </summary>
		public new void SetParamKey(IDataControl dc)
		{
			try
			{
			    if (dc.GetType().Name.Contains(@"Kegunit"))
			    {
			        WebuserControl lUser=(WebuserControl)GetAdapter().Session["DataUser"];
				    UserkegControl lUserkeg=new UserkegControl();
				    lUserkeg.Userid=lUser.Userid.Trim();
				    lUserkeg.Load("PK");
				    string pUserid=lUser.Userid.Trim();
				    string pUnituserid=lUserkeg.Unituserid==null ? "" : lUserkeg.Unituserid;
					// User filtering applies only when the "userkeg" setting is "Y" and the user
					// is not in group "1". Otherwise both ids are blanked so the lookup is not
					// limited by user.
					if ((WebsetControl.GetValset(GetAdapter(), @"userkeg").Equals("Y") && (lUser.Groupid.Trim() != "1")))
					{    
						dc.GetType().GetProperty("Userid").SetValue(dc,pUserid,null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc,pUnituserid,null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc,"",null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc,"",null);
					}	
					dc.GetType().GetProperty("Unitkey").SetValue(dc,this.Unitkey,null);
					dc.GetType().GetProperty("Kdunit").SetValue(dc,this.Kdunit,null);
					dc.GetType().GetProperty("Kdtahap").SetValue(dc,this.Kdtahap,null);
			    }
			}
			catch (Exception)
			{    
			    // abaikan errornya bahwa parameternya tidak bisa di set
			}
		}
		public new IProperties GetProperties()
		{
			ViewListProperties properties=(ViewListProperties)base.GetProperties();
            // The list refreshes on filter change in every mode.
            properties.RefreshFilter = true;
			return properties;
		}
		#endregion
	}

	[Serializable()]
	public class BpkbtlControl:BpkControl
	{
		#region constructor
		public BpkbtlControl()
		{
		   base.XMLName =  "Bpk";
		}
		#endregion

		#region business function
		public new HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow inputs=new HashTableofParameterRow();
			inputs.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
			inputs.Add(ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh( true), 1);
			return inputs;
		}
		#endregion
		public new IProperties GetProperties()
		{
			ViewListProperties properties=(ViewListProperties)base.GetProperties();
			// One entry per list column; only the last two are nonzero.
			properties.Footers = new int[]{0,0,0,0,2,1};
			return properties;
		}
		public new void Insert(string label)
		{
			// The header row is stored before the detail block below, so an error in that block
			// leaves the header in place.
			base.Insert(label);

			//karna validate value terjadi modal di antara proses simpan Bpk.
			//maka item detail Bpk harus diinsert disini.
			try
			{	
				BpkdetbtlControl bpkdetbtl=new BpkdetbtlControl();
				bpkdetbtl.Unitkey=this.Unitkey;
				bpkdetbtl.Nobpk=this.Nobpk;
				// The account key comes from the "rekbtl" configuration value. The account is
				// loaded by it and saved again before its key is copied to the detail.
				string pRekbtl = PemdaControl.GetConfigVal("rekbtl");
				MatangrControl matang = new MatangrControl();
				matang.Mtgkey = pRekbtl;
				matang = (MatangrControl)matang.Load("PK");
				matang.Update("");
				bpkdetbtl.Mtgkey=matang.Mtgkey;
				bpkdetbtl.Parameter.Key=matang.Mtgkey;			
				// The detail row starts with entry type "21" and a value of zero.
				bpkdetbtl.Nojetra="21";
				bpkdetbtl.Nilai=(decimal)0;
				bpkdetbtl.Idxkode=this.Idxkode;
				bpkdetbtl.Insert("");
			}
			catch (Exception ex)
			{
				string pesan = ex.Message;
				// Every failure in the block gets this one message about the missing account
				// setting, whatever the real cause.
				throw new Exception("Rekening BTL belum di tentukan di Utility>Pemda");
			}
		}

	}
}
