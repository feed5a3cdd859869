/*
 * Holds one Adendum record, describes its list, filters and entry form, and wraps saving and
 * deleting with checks. Insert, Update and Delete hide the base methods with new, so they run only
 * when called through an AdendumControl-typed reference. Update saves first and then validates
 * through the ValADM_BERITA and ValADM_DPA stored procedures. When a check fails, it restores
 * Nilai2 from the session's current object, saves again and throws. Delete is refused while a
 * BeritaControl lookup on the same Nokon and Unitkey still finds rows.
 */
using System;

using System.Collections;

using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;


using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for AdendumControl.
	/// </summary>
	[Serializable]
	public class AdendumControl:BaseDataControlUIEntry
	{
		/// <summary>
		/// FilterClick fills Nilai1 from the chosen contract, and the form shows it read-only;
		/// Nilai2 is the value the user edits.
		/// </summary>
		private decimal _Nilai1;
		private decimal _Nilai2;
		private string _Noadm;
		private string _Nokon;
		private DateTime _Tgladm;
		private string _Unitkey;
		private string _Kdunit;
		private string _Nmunit;
		private string _Kdtahap;
		private string _Kdkegunit;
		private string _Nmkegunit;
		private string _Nukeg;
		private DateTime _Tglkon=DateTime.Today;

		public decimal Nilai1  {get  { return this._Nilai1;}	 set { this._Nilai1 = value;}}
		public decimal Nilai2  {get  { return this._Nilai2;}	 set { this._Nilai2 = value;}}
		public string Noadm  {get  { return this._Noadm;}	 set { this._Noadm = value;}}
		public string Nokon  {get  { return this._Nokon;}	 set { this._Nokon = value;}}
		public DateTime Tglkon  {get  { return this._Tglkon;}	 set { this._Tglkon = value;}}
		public DateTime Tgladm  {get  { return this._Tgladm;}	 set { this._Tgladm = value;}}
		public string Unitkey  {get  { return this._Unitkey;}	 set { this._Unitkey = value;}}
		public string Kdunit  {get  { return this._Kdunit;}	 set { this._Kdunit = value;}}
		public string Nmunit  {get  { return this._Nmunit;}	 set { this._Nmunit = value;}}
		public string Kdtahap  {get  { return this._Kdtahap;}	 set { this._Kdtahap = value;}}
		public string Kdkegunit  {get  { return this._Kdkegunit;}	 set { this._Kdkegunit = value;}}
		public string Nmkegunit  {get  { return this._Nmkegunit;}	 set { this._Nmkegunit = value;}}
		public string Nukeg  {get  { return this._Nukeg;}	 set { this._Nukeg = value;}}

		public new IProperties GetProperties()
		{
			ViewListProperties _p=(ViewListProperties)base.GetProperties();
			_p.TitlePage="Adendum";
			_p.TitleList="Adendum";
			_p.TitleFilter="Unit Organisasi";
			_p.StatementLabelForDeleteList="";
			_p.StatementLabelForLoadList="PK";
			_p.StatementLabelForSaveList="";
			_p.StatementLabelForViewList="All";
			_p.FindFields=new String[]{"Kode","Uraian"};
			_p.PrimaryKeys=new String[]{"Noadm","Unitkey"};
			_p.ReadOnlyFields=new String[]{"Unitkey","Kdtahap","Kdkegunit"};
			_p.WidthForm = "95%";
			_p.PageSize = 15;
			_p.EntryStyle=ConstantUI.ENTRY_TABLE;
			_p.ModeGrid = ConstantUI.GRID_UPDATE;
			_p.ModePage = ConstantUI.PAGE_ENTRY;
			return _p;
		}

		/// <summary>
		/// The cast gives null when KDTAHAP is not in the session, and ValidateValue later calls
		/// Trim on Kdtahap.
		/// </summary>
		public void SetPageKey(System.Web.HttpContext page) 
		{
			Kdtahap=(string)page.Session["KDTAHAP"];
		}

		public void SetPrimaryKey() 
		{
		}

		/// <summary>
		/// The Nilkon update runs only after a successful insert, because an exception from the
		/// insert skips it.
		/// </summary>
		public new void Insert(string label)
		{
			base.Insert(label);
			base.Update("Nilkon");
		}
		
		/// <summary>
		/// The base delete runs only when the lookup returns no rows; otherwise the exception is
		/// thrown and nothing is removed.
		/// </summary>
		public new int Delete(string label)
		{
			BeritaControl bkk =new BeritaControl();
			bkk.Nokon =this.Nokon;
			bkk.Unitkey =this.Unitkey;
			IList list=bkk.View("Noadm",bkk);
            var tot = list.Count;
			if (tot==0)
			{
				return base.Delete(label);				
			}
			throw new Exception("Nomor Kontrak Masih di digunakan di BAST/BAKF!");
		}
		public Exception ValidateTotal(HttpContext page)
		{
			return this.ValidateTotal(page, 0);
		}

		/// <summary>
		/// Reads the third column of the first ValADM_BERITA row, fetched through a new object that
		/// holds the trimmed Unitkey and Noadm. A negative value such as -250 is returned as an
		/// exception, not thrown. Any error, such as an empty result or a null key, is caught and
		/// gives null, which Update treats as passing.
		/// </summary>
		public Exception ValidateTotal(HttpContext page, Int32 n)
		{
			Exception x=null;
			try{
				AdendumControl bc=new AdendumControl();
				bc.Unitkey=this.Unitkey.Trim();
				bc.Noadm=this.Noadm.Trim();

				IList ls=bc.ExecSP("ValADM_BERITA"); 
				object[] al=(object[])ls[0];
				decimal kontrak=(decimal)al[0]; 
				decimal adem=(decimal)al[1];
				decimal sisa=(decimal)al[2];
				if (sisa<0)
				{
					x=new Exception("Nilai Adendum Kurang Dari Realisasi!");
				}}
			catch (Exception)
			{
			}
			return x;
		}

		/// <summary>
		/// The checks run only for users without AllowSuperUser and only when rows changed, both
		/// with n set to 1, and the first failure stops the second check from running. Restoring
		/// Nilai2 requires SESSION_CURRENT_OBJECT to hold an AdendumControl, and that value is
		/// saved again before the check's exception is thrown.
		/// </summary>
		public new int Update(string label)
		{
			int j =base.Update(label); 
			if (!AllowSuperUser) 
			{
				if (j>0)
				{
					Exception x = ValidateTotal(this.GetAdapter() ,1);
					if (x!=null)
					{
						AdendumControl w = (AdendumControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];         	
						this.Nilai2 = w.Nilai2;
						j = base.Update(label); 
						throw x;
					}
					x = ValidateValue(this.GetAdapter() ,1);
					if (x!=null) 
					{
						AdendumControl w = (AdendumControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];         	
						this.Nilai2 = w.Nilai2;
						j = base.Update(label); 
						throw x;
					}
				}
			}
			return j;
		}
		

		/// <summary>
		/// Because n is 0, this overload always returns null.
		/// </summary>
		public Exception ValidateValue(HttpContext page)
		{
			return this.ValidateValue(page,0);
		}
		/// <summary>
		/// Returns null when n is 0 or the user has AllowSuperUser. Otherwise it reads the third
		/// column of the first ValADM_DPA row. A negative value gives an exception whose message
		/// shows Nilai2 and that value in ###,##0.00 form, so 1234567.5 prints as 1,234,567.50, and
		/// whose inner exception has the message -1. An empty result gives null.
		/// </summary>
		public Exception ValidateValue(HttpContext page , Int32 n)
		{
			if (n==0)
			{
				return null;			
			}
			if (AllowSuperUser)
			{
				return null;
			}
			IList lvallo=null;
			AdendumControl dc=new AdendumControl();	
			dc.Unitkey=this.Unitkey.Trim();
			dc.Nokon=this.Nokon.Trim();
			dc.Kdtahap=this.Kdtahap.Trim();


			lvallo=base.ExecSP("ValADM_DPA"); 

			if (lvallo.Count>0)
			{
				object[] od= (object[])lvallo[0];
				decimal a=(decimal)od[0];
				decimal b =(decimal)od[1];
				decimal c =(decimal)od[2];
				if (c<0)
				{
                    return new Exception("Nilai Adendum = " + Nilai2.ToString("###,##0.00") + ") Melebihi Rekening DPA (" + c.ToString("###,##0.00") + ")!", new Exception("-1"));


                }
			}
			return null;
		}

		/// <summary>
		/// sender must be an ImageButton. Kdunit is tested first and clears the activity fields;
		/// Nokon loads that contract by PK and copies its Nilai into Nilai1.
		/// </summary>
		public void FilterClick(Object sender) 
		{
			if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
			{
				this.Kdkegunit="";
				this.Nukeg="";
				this.Nmkegunit="";
			}
			else
            if (((ImageButton)sender).CommandArgument.Contains("Nokon")) 
			{                
				KontrakControl kc =new KontrakControl();
				kc.Unitkey=this.Unitkey.Trim();
				kc.Nokon=this.Nokon.Trim();
				kc.Load("PK");
				this.Nilai1=kc.Nilai;
			}
		}

		/// <summary>
		/// Acts only on targets whose type name contains Kegunit, and sets their properties by
		/// reflection. Userid and Unituserid get the session user's values only when the userkeg
		/// setting is Y and Groupid is not 1; otherwise both are blank. Any error, such as a
		/// missing property or a missing DataUser entry, is caught silently and skips the remaining
		/// assignments.
		/// </summary>
		public new void SetParamKey(IDataControl dc)
		{
			try
			{
				if (dc.GetType().Name.Contains("Kegunit"))				
				{
					WebuserControl WebUser=(WebuserControl)this.GetAdapter().Session["DataUser"];			
					UserkegControl usk=new UserkegControl();
					usk.Userid=WebUser.Userid.Trim();
					usk.Load("PK");

					string _Userid= WebUser.Userid.Trim();
					string _Unituserid= usk.Unituserid ?? "";    

					if(WebsetControl.GetValset(this.GetAdapter() ,"userkeg").Equals("Y") && !WebUser.Groupid.Trim().Equals("1"))
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, _Userid, null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, _Unituserid, null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
					}
					dc.GetType().GetProperty ("Unitkey").SetValue(dc, Unitkey, null);
					dc.GetType().GetProperty ("Kdunit").SetValue(dc, Kdunit, null);                    

					dc.GetType().GetProperty ("Kdtahap").SetValue(dc, Kdtahap, null);
				} 
			}
			catch (Exception)
			{
			}			 
		}
  
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow Parameter= new HashTableofParameterRow();
			Parameter.Add(((ParameterRow)ParameterRowValid49.GetRowLookupUnitkey(page ,this,false)).SetAllowRefresh(true));
			Parameter.Add(((ParameterRow)ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false)).SetAllowRefresh(true));
			return Parameter;
		}

		public override DataControlFieldCollection GetColumns()
		{ 
			DataControlFieldCollection f;
			f= new DataControlFieldCollection ();
			f.Add(Fields.GetTextBoundField("Noadm=No.Adendum", typeof(string)));			
			f.Add(Fields.GetTextBoundField("Nokon=No.Kontrak",typeof(string)));

			f.Add(Fields.GetTextBoundField("Tgladm=Tgl.Adendum",typeof(DateTime),8));						
			f.Add(Fields.GetTextBoundField("Nilai1=Nilai Lalu",typeof(decimal),15));
			f.Add(Fields.GetTextBoundField("Nilai2=Nilai Sekarang",typeof(decimal),15));
			return f;
		}


		/// <summary>
		/// Only Tgladm and Nilai2 are editable; Nilai1 is also disabled because FilterClick fills
		/// it.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow Parameter = new HashTableofParameterRow();		
			Parameter.Add(((ParameterRowTextBox)new ParameterRowTextBox(page, this, "Noadm=No.Adendum", true, 0)).SetEditable(false));
			Parameter.Add(((ParameterRowDate)new ParameterRowDate("Tgladm=Tgl.Adendum",this)).SetEditable(true));
			Parameter.Add(((ParameterRow)ParameterRowValid49.GetRowLookupKontrak(page, this ,false)).SetAllowRefresh(true).SetEditable(false));
		
			Parameter.Add(((ParameterRowNumeric)new ParameterRowNumeric(page, this, "Nilai1=Nilai Lalu", 50)).SetEditable(false).SetEnable(false));
			Parameter.Add(((ParameterRowNumeric)new ParameterRowNumeric(page, this, "Nilai2=Nilai Sekarang", 50)).SetEditable(true));

			return Parameter;
		}

		
	}

}
