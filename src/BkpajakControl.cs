/*
 * Base control for tax book records keyed by Unitkey and Nobkpajak, which subclasses narrow to one
 * status. SetPageKey reads the treasurer type from the "bend" request value, SetFilterKey copies
 * Unitkey and Keybend from the parent record, and SetParamKey passes Unitkey, Kdunit and the
 * current stage down to a child control. When the "nopjk" setting is "Y", SetPrimaryKey builds the
 * number from the "frmtpjk" format and Tglbkpajak. GetProperties copies the "superuser" setting
 * into ForceOtentikasi on both the properties and this control.
 */
namespace Talteno.Valid49.BO 
{
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	using CoreNET;
	
	using Talteno.Valid49.Util;
	
	[Serializable]
	public class BkpajakControl : BaseDataControlUIEntry
	{
		#region Constructors
		public BkpajakControl()
		{
		}
		#endregion

		#region Properties List
		private string _Keybend;
		public string Keybend 
		{
			get { return _Keybend; }
			set { _Keybend = value; }
		}
		
		private string _Nip;
		public string Nip 
		{
			get { return _Nip; }
			set { _Nip = value; }
		}
		
		private string _Nama;
		public string Nama 
		{
			get { return _Nama; }
			set { _Nama = value; }
		}
		private string _Unitkey;
		public string Unitkey 
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}
		
		private string _Kdunit;
		public string Kdunit 
		{
			get { return _Kdunit; }
			set { _Kdunit = value; }
		}
		
		private string _Nmunit;
		public string Nmunit 
		{
			get { return _Nmunit; }
			set { _Nmunit = value; }
		}
		
		private string _Idxttd;
		public string Idxttd 
		{
			get { return _Idxttd; }
			set { _Idxttd = value; }
		}
		
		private string _Kddok;
		public string Kddok 
		{
			get { return _Kddok; }
			set { _Kddok = value; }
		}
		
		private string _Kdstatus;
		public string Kdstatus 
		{
			get { return _Kdstatus; }
			set { _Kdstatus = value; }
		}
		
		private string _Lblstatus;
		public string Lblstatus 
		{
			get { return _Lblstatus; }
			set { _Lblstatus = value; }
		}
		
		private string _Uraistatus;
		public string Uraistatus 
		{
			get { return _Uraistatus; }
			set { _Uraistatus = value; }
		}
		
		private string _Uraian;
		public string Uraian 
		{
			get { return _Uraian; }
			set { _Uraian = value; }
		}
		
		private string _Nobkpajak;
		public string Nobkpajak 
		{
			get { return _Nobkpajak; }
			set { _Nobkpajak = value; }
		}
		
		/// <summary>
		/// Tglbkpajak, Tglbuku and Tglbpk start at today's date. Tglvalid starts at
		/// DateTime.MinValue, which is the value the entry form shows until it is set.
		/// </summary>
		private DateTime _Tglbkpajak = DateTime.Today;
		public DateTime Tglbkpajak 
		{
			get { return _Tglbkpajak; }
			set { _Tglbkpajak = value; }
		}
		
		private DateTime _Tglvalid = DateTime.MinValue;
		public DateTime Tglvalid 
		{
			get { return _Tglvalid; }
			set { _Tglvalid = value; }
		}
		
		private string _Bend;
		public string Bend 
		{
			get { return _Bend; }
			set { _Bend = value; }
		}
		
		private string _Jns_bend;
		public string Jns_bend 
		{
			get { return _Jns_bend; }
			set { _Jns_bend = value; }
		}
		
		private DateTime _Tglbuku = DateTime.Today;
		public DateTime Tglbuku 
		{
			get { return _Tglbuku; }
			set { _Tglbuku = value; }
		}
		
		private string _Nmkegunit;
		public string Nmkegunit 
		{
			get { return _Nmkegunit; }
			set { _Nmkegunit = value; }
		}
		
		private string _Kdkegunit;
		public string Kdkegunit 
		{
			get { return _Kdkegunit; }
			set { _Kdkegunit = value; }
		}
		
		private string _Nukeg;
		public string Nukeg 
		{
			get { return _Nukeg; }
			set { _Nukeg = value; }
		}
		
		private string _Ntpn;
		public string Ntpn 
		{
			get { return _Ntpn; }
			set { _Ntpn = value; }
		}
		
		private string _Nobpk;
		public string Nobpk 
		{
			get { return _Nobpk; }
			set { _Nobpk = value; }
		}
		
		private DateTime _Tglbpk = DateTime.Today;
		public DateTime Tglbpk 
		{
			get { return _Tglbpk; }
			set { _Tglbpk = value; }
		}
		#endregion

		#region Implements (IDataControl)
		/// <summary>
		/// View, Insert, Update, Load and Delete pass the label straight to the base class.
		/// Subclasses override them to fix the label.
		/// </summary>
		public override IList View(string label)
		{
			IList result = null;
			result = base.View(label);
			return result;
		}
		public override void Insert(string label)
		{
			base.Insert(label);
		}
		public override int Update(string label)
		{
			int result = 0;
			result = base.Update(label);
			return result;
		}
		public override BaseBO Load(string label)
		{
			BaseBO result = null;
			result = base.Load(label);         
			return result;
		}
		public override int Delete(string label)
		{
			int result = 0;
			result = base.Delete(label);
			return result;
		}
		/// <summary>
		/// Reads the number format from the "frmtpjk" web setting; SetPrimaryKey calls it through
		/// this virtual method.
		/// </summary>
		public override string GetFormatNoPJK()
		{
			return WebsetControl.GetValset(BaseAdapter , "frmtpjk");		
		}
		public override void SetPrimaryKey()
		{
			// Numbers are generated only when "nopjk" is exactly "Y". An empty format leaves
			// Nobkpajak as typed. Any exception from formatting is discarded before the
			// assignment, so Nobkpajak stays unchanged.
			if (WebsetControl.GetValset(BaseAdapter , "nopjk").Equals("Y"))
			{
				try
				{
					string format = GetFormatNoPJK();
					if (!format.Equals(""))
						Nobkpajak = Utility49.SetFormatNomor(format,"Nobkpajak",this,Tglbkpajak);
				}
				catch (Exception e)
				{}
			}
		}        
		public override void SetPageKey(System.Web.HttpContext page)	//Bend
		{	
			// Both fields take the same "bend" request value, which is null when the request lacks
			// it.
			Bend = page.Request["bend"];
			Jns_bend = page.Request["bend"];
		}
		public override void SetParamKey(IDataControl dc)	
		{
			try
			{
			// Properties are set by reflection in this order. If the child lacks one, GetProperty
			// returns null and the call throws; the exception is swallowed. Earlier values stay
			// set and later ones are skipped, so a child without Kdunit gets Unitkey but no
			// Kdtahap.
			dc.GetType().GetProperty("Unitkey").SetValue(dc,Unitkey,null);
			dc.GetType().GetProperty("Kdunit").SetValue(dc,Kdunit,null);
			dc.GetType().GetProperty("Kdtahap").SetValue(dc,TahapControl.GetTahapan(BaseAdapter),null);
			}
			catch (Exception e)
			{
			}
		}
		public override void FilterClick(object sender)
		{
			// Choosing a new unit clears the treasurer key, NIP and name, so a treasurer picked
			// for the previous unit is not kept. The sender must be an ImageButton, or the cast
			// throws.
			if (((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Unitkey"))
			{
				Keybend = "";
				Nip = "";
				Nama = "";
			}
		} 
		public override void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			// The parent must expose string Unitkey and Keybend properties. If one is missing,
			// this line throws, and nothing here catches it.
			Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo,null);
			Keybend = (string)bo.GetType().GetProperty("Keybend").GetValue(bo,null);
		}
		#endregion

		#region Implements (IDataControlUI)
		public override IProperties GetProperties() 
		{
			ViewListProperties vlp  = (ViewListProperties) base.GetProperties();
			vlp.TitlePage				= "Buku Kas Khusus - Pajak";
			vlp.TitleList				= "Pajak";
			vlp.TitleFilter				= "Unit Organisasi";
			vlp.StatementLabelForDeleteList = "";
			vlp.StatementLabelForLoadList = "PK";
			vlp.StatementLabelForSaveList = "";
			vlp.StatementLabelForViewList = "All";
			vlp.PrimaryKeys				= new string[]{"Unitkey", "Nobkpajak"};	 
			vlp.FindFields				= new string[] {"Nomor","Tanggal Pajak","Nomor BPK","Uraian"};
			vlp.ReadOnlyFields			= new string[] {"Unitkey", "Kdunit", "Bend", "Keybend"};
			vlp.WidthForm 				= "80%";
			// Request ids 4030601, 4130601, 4030602 and 4130602 show only the tax book link, and
			// any other id adds the BPK detail link. A missing or non-numeric id makes long.Parse
			// throw.
			if (long.Parse(BaseAdapter.Request["id"]) == 4030601L || 
				long.Parse(BaseAdapter.Request["id"]) == 4130601L ||
				long.Parse(BaseAdapter.Request["id"]) == 4030602L ||
				long.Parse(BaseAdapter.Request["id"]) == 4130602L
				)
				vlp.TitleLinks	= new string[] {"Buku Pajak"};
			else
				vlp.TitleLinks	= new string[] {"Rincian BPK","Buku Pajak"};;
			vlp.ModeGrid 				= 6;
			vlp.ModePage 				= 23;
			vlp.EntryStyle 				= 1;
			// ForceOtentikasi is true only when the "superuser" setting is "Y", and the same value
			// is kept on this control.
			vlp.ForceOtentikasi			= WebsetControl.GetValset(BaseAdapter , "superuser").Equals("Y");
			this.ForceOtentikasi		= vlp.ForceOtentikasi;
			return vlp;
		}	

		public override DataControlFieldCollection GetColumns()
		{	
			DataControlFieldCollection cols = new DataControlFieldCollection();
			cols.Add(Fields.GetLinkBoundField("Nobkpajak=Nomor", typeof(string), 20));
			cols.Add(Fields.GetTextBoundField("Tglbkpajak=Tanggal Pajak", typeof(DateTime), 12));
			cols.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Buku SPJ", typeof(DateTime), 12));
			cols.Add(Fields.GetTextBoundField("Lblstatus=Status", typeof(string), 5));
			cols.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
				
			return cols;
		}

		public HashTableofParameterRow GetFilters(System.Web.HttpContext page) 
		{
			HashTableofParameterRow result = new HashTableofParameterRow();
			result.Add(ParameterRowValid49.GetRowLookupUnitkey(page,this,false));
			// The treasurer lookup refreshes the form when it changes. Unlike the other two rows,
			// it is added with the extra argument 1.
			result.Add(ParameterRowValid49.GetRowLookupBend(page,this,false).SetAllowRefresh(true),1);
			result.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page,this,false).SetAllowRefresh(true));
			return result;
		}
		
		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page) 
		{
			HashTableofParameterRow result = new HashTableofParameterRow();
			// The status selector lists what StattrsControl returns for "Bkpajak" and pairs
			// Kdstatus with Lblstatus, which GetColumns shows as Status.
			result.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Bkpajak") , "Kdstatus=Lblstatus" , 0 ).SetAllowRefresh(true));
			result.Add(new ParameterRowTextBox(page, this , "Nobkpajak=Nomor",false,50));
			result.Add(new ParameterRowDate("Tglbkpajak=Tgl Bk Pajak",this).SetAllowRefresh(true));
			result.Add(new ParameterRowMemo(page, this , "Uraian",true).SetAllowEmpty(true));
			result.Add(new ParameterRowDate("Tglvalid=Tgl. Buku SPJ", this).SetValue(Tglvalid));
			return result;
		}
		
        #endregion
	
		
	}

}
