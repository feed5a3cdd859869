/*
 * Keeps price rows, titled "Satuan Harga", under one parent record selected by Mtgkey, and defines
 * their list columns and page properties. SetFilterKey copies Mtgkey from the parent
 * MatangdControl, and Insert takes Idstdharga from Parameter.Key, so both halves of the primary
 * key are filled before the base class saves. The class derives from BaseDataControlUI rather than
 * from the entry base the other controls use, and it declares no entry rows of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [ Serializable ]
    public class StdhargadControl : BaseDataControlUI
    {
		#region Member and Property
		/* ------- master member and property start here. Don't remove this ---------*/		
		private string _Type = "D";
		/// <summary>
		/// Hrgstd is a decimal, and its list column below is bound with typeof(decimal) to match.
		/// </summary>
		private decimal _Hrgstd;
		private string _Idstdharga;
		private string _Kdjnsstd;
		private string _Ket;
		private string _Merkstd;
		private string _Nmstd;
		private string _Nostd;
		private string _Satuan;
		private string _Spekstd;
		private string _Stvalid;
		private string _Kdkhusus;
		private string _Kdper;
		private string _Mtgkey;
		private string _Mtglevel;
		private string _Nmper;
	
		public decimal Hrgstd
		{
			get { return _Hrgstd; }
			set { _Hrgstd = value; }
		}
	
		public string Idstdharga
		{
			get { return _Idstdharga; }
			set { _Idstdharga = value; }
		}
	
		public string Kdjnsstd
		{
			get { return _Kdjnsstd; }
			set { _Kdjnsstd = value; }
		}
	
		public string Ket
		{
			get { return _Ket; }
			set { _Ket = value; }
		}
	
		public string Merkstd
		{
			get { return _Merkstd; }
			set { _Merkstd = value; }
		}
	
		public string Nmstd
		{
			get { return _Nmstd; }
			set { _Nmstd = value; }
		}
	
		public string Nostd
		{
			get { return _Nostd; }
			set { _Nostd = value; }
		}
	
		public string Satuan
		{
			get { return _Satuan; }
			set { _Satuan = value; }
		}
	
		public string Spekstd
		{
			get { return _Spekstd; }
			set { _Spekstd = value; }
		}
	
		public string Stvalid
		{
			get { return _Stvalid; }
			set { _Stvalid = value; }
		}
	
		public string Kdkhusus
		{
			get { return _Kdkhusus; }
			set { _Kdkhusus = value; }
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
	
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		/* ------- etc member and property start here -------- */	
		#endregion

		#region Method
	    public void Insert( String label )
	    {
	        // The key from Parameter.Key is assigned just before base.Insert. Without this step,
	        // the Idstdharga half of the primary key would be unset when the row is saved.
	        Idstdharga = Parameter.Key;
            base.Insert(label);
	    }	    
		#endregion

		#region Interface

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            // title form
            properties.TitlePage = "JENIS - Satuan Harga";
            properties.TitleList = "Satuan Harga Pendapatan";
            properties.TitleFilter = "";

            // mode query data
            properties.StatementLabelForDeleteList = "";
            // Lists load through the "PK" statement label and view through "All".
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // find
            properties.FindFields = new String[] 
            { 
                "Kode",
                "Uraian"
            };

            // key primary
            properties.PrimaryKeys = new String[] 
            { 
                "Idstdharga",
                "Mtgkey"
            };

            // read only entry
            properties.ReadOnlyFields = new String[] 
                {
                    "Mtgkey"
                };
            

            // mode list
            properties.WidthForm = "80%";
            // The grid uses the EMPTY list mode and entry style 2.
            properties.ModeGrid = (int)BasePage.ModeList.EMPTY;
            properties.ModePage = 23;
            properties.EntryStyle =2;


            // return value
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();
            
            // Only the Nostd code column is centred, with the argument 10. The other columns use
            // the default layout.
            dc.Add( Fields.GetTextBoundField( "Nostd=Kode", typeof(String), 10, HorizontalAlign.Center ) );
            dc.Add( Fields.GetTextBoundField( "Nmstd=Uraian", typeof(String) ) );
            dc.Add( Fields.GetTextBoundField( "Spekstd=Spesifikasi", typeof(String) ) );
            dc.Add( Fields.GetTextBoundField("Satuan", typeof(String)) );
            dc.Add(Fields.GetTextBoundField("Hrgstd=Harga Satuan", typeof(decimal)));
            dc.Add( Fields.GetTextBoundField("Ket=Keterangan", typeof(String)) );
            return dc;
        }	

		public void SetFilterKey( BaseBO bo )
		{
			base.SetFilterKey(bo);
			// bo must be a MatangdControl, because a bo of any other type makes this cast throw.
			// Mtgkey is read-only in entry because its value always comes from the parent here.
			this.Mtgkey = ((MatangdControl)bo).Mtgkey;
		}
		#endregion
    }

}
