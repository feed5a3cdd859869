/*
 * Handles one detail row of a bank/savings cash book and checks the book's total against an
 * available balance. SetFilterKey copies the parent BkbankControl's keys, and SetPageKey then sets
 * Nojetra from Kdstatus. Update saves the row first. ValidateTotal then runs a stored procedure
 * whose name ends with Kdstatus. If that check fails, Update writes back the Nilai of the object
 * kept in session and rethrows, so the stored row goes back to its earlier amount.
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
	public class BkbankdetControl : BaseDataControlUI
	{
		#region Constructors
		public BkbankdetControl()
		{
		}
		#endregion
		
		#region Properties DataControl
		private string _Idxttd;
		
		public string Idxttd
		{
			get { return _Idxttd; }
			set { _Idxttd = value; }
		}
		private string _Kdstatus;
		
		public string Kdstatus
		{
			get { return _Kdstatus; }
			set { _Kdstatus = value; }
		}
		private string _Keybend1;
		
		/// <summary>
		/// Keybend and Keybend1 both read and write _Keybend1, so setting either name changes the
		/// other.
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
		
		private string _Keybend2;
		
		public string Keybend2
		{
			get { return _Keybend2; }
			set { _Keybend2 = value; }
		}
		
		private string _Nobuku;
		
		public string Nobuku
		{
			get { return _Nobuku; }
			set { _Nobuku = value; }
		}
		
		private DateTime _Tglbuku = DateTime.Today;
		
		public DateTime Tglbuku
		{
			get { return _Tglbuku; }
			set { _Tglbuku = value; }
		}
		
		/// <summary>
		/// Tglvalid stays DateTime.MinValue until SetFilterKey copies the parent's value.
		/// </summary>
		private DateTime _Tglvalid = DateTime.MinValue;
		
		public DateTime Tglvalid
		{
			get { return _Tglvalid; }
			set { _Tglvalid = value; }
		}
		
		private string _Unitkey;
		
		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}
		
		private string _Uraian;
		
		public string Uraian
		{
			get { return _Uraian; }
			set { _Uraian = value; }
		}
		#endregion
	
		#region Properties List
		private string _Kdpers;
		public string Kdpers 
		{
			get { return _Kdpers; }
			set { _Kdpers = value; }
		}
		private string _Nmjetra;
		public string Nmjetra 
		{
			get { return _Nmjetra; }
			set { _Nmjetra = value; }
		}
		private string _Nojetra;
		public string Nojetra 
		{
			get { return _Nojetra; }
			set { _Nojetra = value; }
		}
		private decimal _Nilai;
		public decimal Nilai 
		{
			get { return _Nilai; }
			set { _Nilai = value; }
		}
		#endregion
		
		#region Implements (IDataControl)
		/// <summary>
		/// A ValidateValue error stops before anything is written. Otherwise the row is saved
		/// first, so that the total that ValidateTotal sums through UtilityBO.GetTotal already
		/// includes the new amount.
		/// </summary>
		public override int Update(string label)
		{
			int result = 0;
			
			Exception exSave = ValidateValue(BaseAdapter);
			
			if (exSave == null)
			{
				result = base.Update (label);
				exSave = ValidateTotal(BaseAdapter,1);
				if (exSave != null)
				{
					// Restores the amount from the object kept in session and saves again, so a
					// rejected total leaves the earlier Nilai stored. The session entry must hold
					// a BkbankdetControl, or the cast throws before the validation error is
					// raised.
					BkbankdetControl old = (BkbankdetControl) BaseAdapter.Session[ConstantApp.SESSION_CURRENT_OBJECT];
					Nilai = old.Nilai;
					result = base.Update (label);	
					throw exSave;
				}
			}
			else 
				throw exSave;
			
			return result;
		}
		/// <summary>
		/// Passes n as 0, and ValidateTotal returns null for 0 without querying, so this overload
		/// never reports an error.
		/// </summary>
		public Exception ValidateTotal(HttpContext page)
		{
			return ValidateTotal(page,0);
		}
		
		public Exception ValidateTotal(HttpContext page, int n)
		{
			if (n==0 )
				return null;
			
			if (AllowSuperUser)
				return null;
			
			Exception exSave = null;
			try
			{
				// A fresh control carries only Unitkey and Keybend as parameters. The procedure
				// name ends with Kdstatus, so Kdstatus "33" calls VALIDATIONUANGGESER_33.
				BkbankdetControl bbd = new BkbankdetControl();
				bbd.Unitkey = Unitkey;
				bbd.Keybend = Keybend; 
				
				IList list1 = bbd.ExecSP("VALIDATIONUANGGESER_"+Kdstatus);
				if (list1 == null)
					return null;
				
				// The first row must hold three decimals in this order. An empty list or another
				// column type throws and is caught below, leaving exSave null.
				object[] arrList1 = (object[]) list1[0];
				
				decimal UW = (decimal) arrList1[0];
				decimal UP = (decimal) arrList1[1];
				decimal SISA = (decimal) arrList1[2];
				
				
				BkbankdetControl bbdTotal = new BkbankdetControl();
				bbdTotal.Unitkey = Unitkey;
				bbdTotal.Nobuku  = Nobuku;
				// Sums Nilai over every row with the same Unitkey and Nobuku, using the "All"
				// statement.
				decimal total = UtilityBO.GetTotal("All",bbdTotal,"Nilai");
				// Nojetra "31", which SetPageKey sets for Kdstatus 33, gets the withdrawal
				// message. It reports total plus SISA as the amount that can be withdrawn: a total
				// of 1,000.00 with SISA -200.00 reports 800.00.
				if (Nojetra == "31"){
					if (SISA < 0)
						exSave = new Exception("Total Nilai Penarikan ("+total.ToString("#,##0.00")+") melebihi saldo Kas Bank  yang bisa ditarik sebesar ("+(total+SISA).ToString("#,##0.00")+")!");
				}
				else
				{
					// Any other Nojetra reports SISA itself as the amount that can be deposited.
					if (SISA < 0)
						exSave = new Exception("Total Nilai Setoran ("+total.ToString("#,##0.00")+") melebihi Total Kas Tunai  yang bisa disetor ("+SISA.ToString("#,##0.00")+")!");
				}
			}
			catch (Exception e)
			{
			}
			return exSave;
		}
		#endregion
		
		#region Implements (IDataControlUI)
		public override IProperties GetProperties() 
		{
			ViewListProperties vlp  = (ViewListProperties) base.GetProperties();
			vlp.TitlePage				= "Buku Kas Khusus - Simpanan/Bank";
			vlp.TitleList				= "Rincian Simpanan/Bank";
			vlp.TitleFilter				= "";
			vlp.StatementLabelForDeleteList = "";
			vlp.StatementLabelForLoadList = "PK";
			vlp.StatementLabelForSaveList = "";
			vlp.StatementLabelForViewList = "All";
			vlp.FindFields				= new string[] {"Kode","Uraian"};
			vlp.PrimaryKeys				= new string[] {"Unitkey", "Nobuku","Nojetra"};	 
			vlp.ReadOnlyFields			= new string[] {"Unitkey", "Nobuku", "Nmjetra","Kdstatus","Keybend","Keybend1"};
			vlp.WidthForm 				= "80%";
			
			// Grid mode 0 or 4 follows whatever CommonMethods.IsSah decides about Tglvalid.
			if (CommonMethods.IsSah(Tglvalid))
				vlp.ModeGrid 				= 0;
			else
				vlp.ModeGrid 				= 4;
			
			vlp.ModePage 				= 0;
			vlp.Footers 				= new int[] {2, 1};
			// Kdstatus "12" labels the link as incoming cash. Every other status, including null,
			// labels it outgoing.
			if (Kdstatus == "12")
				vlp.TitleLinks 				= new string[] {"Kas Masuk"};
			else
				vlp.TitleLinks 				= new string[] {"Kas Keluar"};
			 
			vlp.PageEntry = 10;
			vlp.EntryStyle = 2;

			return vlp;
		}
		
		public override DataControlFieldCollection GetColumns()
		{	
			DataControlFieldCollection cols = new DataControlFieldCollection();
			cols.Add(Fields.GetTextBoundField("Nmjetra=Nama Jetra", typeof(string)));
			cols.Add(Fields.GetTextBoundField("Nilai", typeof(decimal),20));
			return cols;
		}

		/// <summary>
		/// The parent must be a BkbankControl, or the cast throws InvalidCastException.
		/// </summary>
		public override void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			Unitkey   = ((BkbankControl) bo).Unitkey;
			Nobuku 	  = ((BkbankControl) bo).Nobuku;
			Kdstatus  = ((BkbankControl) bo).Kdstatus;
			Tglvalid  = ((BkbankControl) bo).Tglvalid;
			Keybend1 = ((BkbankControl) bo).Keybend1;
			Keybend = Keybend1;
		}
		public override void SetPageKey(HttpContext page)
		{
			try
			{
				// Only 33 and 34 map to a Nojetra (31 and 32), and other numbers leave Nojetra
				// unchanged. A null or non-numeric Kdstatus throws inside the try, and the
				// exception is ignored.
				switch (int.Parse(Kdstatus) )
				{
					case 33:
						Nojetra = "31";
						break;
					case 34:
						Nojetra = "32";
						break;
				}
			} 
			catch (Exception ex) {}
		}
		#endregion
		
	}

}
