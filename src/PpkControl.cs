/*
 * Holds a PPK SKPD entry keyed by Unitkey alone, and defines its page properties, list columns and
 * entry rows. The base class does the loading and saving. This class supplies the unit and person
 * fields, the titles and find fields, and two lookup rows. Kdunit and Nmunit appear in the list
 * and the find fields, but entry works only through the Unitkey and Nip lookups, so those two
 * values come from lookups rather than from typed text.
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
    public class PpkControl : BaseDataControlUIEntry
    {
		#region Member and Property
		/* ------- master member and property start here. Don't remove this ---------*/		
		private string _Nip;
		private string _Unitkey;
		private string _Kdunit;
		private string _Nmunit;
		private string _Nama;
	
		public string Nip
		{
			get { return _Nip; }
			set { _Nip = value; }
		}
	
		/// <summary>
		/// Unitkey is the only primary key, so each unit has at most one such record, and changing
		/// the unit in the entry rows selects a different record.
		/// </summary>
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
	
		public string Nama
		{
			get { return _Nama; }
			set { _Nama = value; }
		}
		/* ------- etc member and property start here -------- */	
		#endregion

		#region Method
		#endregion

		#region Interface
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            // title form
            properties.TitlePage = "PENGATURAN - PPK SKPD";
            properties.TitleList = "PPK SKPD";
            properties.TitleFilter = "Unit Organisasi";

            // mode query data
            properties.StatementLabelForDeleteList = "";
            // Lists load through the "PK" statement label and view through "All", while the delete
            // and save labels are left empty.
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // find
            properties.FindFields = new String[] 
            { 
                "Kode Unit",
                "Nama Unit",
                "NIP",
                "Nama"
            };

            // key primary
            properties.PrimaryKeys = new String[] 
            { 
                "Unitkey"
            };

            // read only entry
            properties.ReadOnlyFields = new String[] 
            { 
            };

            // mode list
            properties.WidthForm = "80%";
            // The read-only list is empty, so every entry row stays editable.
            properties.ModeGrid = (int)BasePage.ModeList.EMPTY;
            properties.ModePage = 23;
			properties.EntryStyle = 1;
			
            // return value
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();
            
            dc.Add( Fields.GetTextBoundField( "Kdunit=Kode Unit", typeof(String) ) );
            dc.Add( Fields.GetTextBoundField( "Nmunit=Nama Unit", typeof(String) ) );
            dc.Add( Fields.GetTextBoundField( "Nip=Nip", typeof(String), 20 ) );
            dc.Add( Fields.GetTextBoundField( "Nama=Nama", typeof(String), 30 ) );            
            return dc;
        }	
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow hash = new HashTableofParameterRow();
			// The unit lookup comes first. The Nip lookup after it may be left empty and allows
			// refresh, so a unit can be stored without a person chosen.
			hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this));
			hash.Add(ParameterRowValid49.GetRowLookupNip(page, this, false, true).SetAllowEmpty(true).SetAllowRefresh(true));
			return hash;
		}
		#endregion
    }
}
