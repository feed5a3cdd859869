/*
 * Entry page titled Realisasi LRA13 Tahun Lalu - Pendapatan, holding a Nilai per account and unit,
 * listed as code, name and value with a unit filter. Insert accepts an account only when the
 * selected key marks it as a D row, and stores the key's first part in Mtgkey. View passes
 * straight through to the base class.
 */
using System;
using System.Web.UI.WebControls;
using System.Collections;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;
using System.Web;



namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for SaldodlaluControl.
	/// </summary>
	[Serializable]
	public class SaldodlaluControl:BaseDataControlUIEntry
	{
		private string _Jenis;
		private string _Kdper;
		private String _Mtgkey;
		private String _Nmper;
		private string _Type;
		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;
		private decimal _Nilai;

		public string  Jenis  {get  { return this._Jenis;}	 set { this._Jenis = value;}}
		public string  Kdper  {get  { return this._Kdper;}	 set { this._Kdper = value;}}
		public String  Mtgkey  {get  { return this._Mtgkey;}	 set { this._Mtgkey = value;}}
		public String  Nmper  {get  { return this._Nmper;}	 set { this._Nmper = value;}}
		public string  Type  {get  { return this._Type;}	 set { this._Type = value;}}
		public string  Kdunit  {get  { return this._Kdunit;}	 set { this._Kdunit = value;}}
		public string  Nmunit  {get  { return this._Nmunit;}	 set { this._Nmunit = value;}}
		public string  Unitkey  {get  { return this._Unitkey;}	 set { this._Unitkey = value;}}
		public decimal  Nilai  {get  { return this._Nilai;}	 set { this._Nilai = value;}}


		public new IList View(String label )
		{
			IList ls = base.View(label ); 
			return ls;
		}

		/// <summary>
		/// Parameter.Key is split on dashes with empty parts dropped, and the second part must trim
		/// to D. For example, 5123-D stores Mtgkey 5123 and inserts, while 5123-R throws. A key
		/// with no dash leaves one part, so reading the second part throws IndexOutOfRangeException
		/// before any insert.
		/// </summary>
		public new void Insert(string label)
		{
			String[] arr =this.Parameter.Key.Split(new String[]{"-"},StringSplitOptions.RemoveEmptyEntries); 
			if (arr[1].Trim().Equals("D"))
			{
				this.Mtgkey=arr[0];
				base.Insert(label); 
			}
			else
			{
				throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
			}
		}

		/// <summary>
		/// Update errors are passed on to the caller, so a failure is not mistaken for no change.
		/// </summary>
		public new int Update(string label)
		{
			 int result =0;
			try{
				result =base.Update(label); 
			}
			catch (Exception){
				throw;
			}
			return result;
		}

		/// <summary>
		/// ModePage 23 and EntryStyle 2 are given as raw numbers rather than ConstantUI names.
		/// SallodlaluControl reuses these settings and changes only the titles and the lookup
		/// query.
		/// </summary>
		public new IProperties GetProperties()
		{
			ViewListProperties _p=(ViewListProperties)base.GetProperties();
			_p.TitlePage="Realisasi LRA13 Tahun Lalu - Pendapatan";
			_p.TitleList="Realisasi LRA13 Tahun Lalu - Pendapatan";
			_p.TitleFilter="Unit Organisasi";
			_p.StatementLabelForDeleteList="";
			_p.StatementLabelForLoadList="PK";
			_p.StatementLabelForSaveList="";
			_p.StatementLabelForViewList="All";
			_p.FindFields=new String[]{"Kode","Uraian"};
			_p.ReadOnlyFields=new String[]{"Kdper","Nmper","Type","Unitkey","Mtgkey"};
			_p.Footers=new int[]{0,2,1};
			_p.WidthForm = "80%";
			_p.ModeGrid = ConstantUI.GRID_UPDATE;
			_p.ModePage = 23;
			_p.EntryStyle=2;
			return _p;
		}

		public override DataControlFieldCollection GetColumns()
		{ 
			DataControlFieldCollection f;
			f= new DataControlFieldCollection ();			
			f.Add(Fields.GetTextBoundField("Kdper=Kode",typeof(string),15));
			f.Add(Fields.GetTextBoundField("Nmper=Uraian",typeof(string)));
			f.Add(Fields.GetTextBoundField("Nilai",typeof(decimal),20));
			return f;
		}

		public HashTableofParameterRow GetFilters(HttpContext page )
		{
			HashTableofParameterRow Parameter= new HashTableofParameterRow();
			Parameter.Add(ParameterRowValid49.GetRowLookupUnitkey(page ,this,false),1);
			return Parameter;
		}

		/// <summary>
		/// Jenis is set to 1 before the account lookup row is built from this object.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page )		
		{   
			Jenis=1.ToString();
			HashTableofParameterRow Parameter= new HashTableofParameterRow();
			Parameter.Add(ParameterRowValid49.GetRowLookupAllMatangnrc(page,this,false));
			Parameter.Add(new ParameterRowNumeric(page ,this,"Nilai",50));	

			return  Parameter ;
		}
	}
}
