/*
 * Configures a list screen that pairs Kelola kinds with units, keyed jointly by Kdkelola and
 * Unitkey. Its settings do not depend on the user's group: grid mode 2, page mode 21 and entry
 * style 2, with only Unitkey read-only. GetColumns shows Nmkelola and Nmunit, and GetFilters
 * offers a single Jkelola lookup.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class KelolaunitControl : BaseDataControlUI
	{
        
        String _Kdkelola;
        
        public String Kdkelola
        {
            get { return _Kdkelola; }
            set { _Kdkelola = value; }
        }

        String _Nmkelola;
        
        public String Nmkelola
        {
            get { return _Nmkelola; }
            set { _Nmkelola = value; }
        }

        String _Ketkelola;
        
        public String Ketkelola
        {
            get { return _Ketkelola; }
            set { _Ketkelola = value; }
        }

        String _Unitkey;
        
        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        String _Kdunit;
        
        public String Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        String _Nmunit;
        
        public String Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }


        public IProperties GetProperties()
        {
			ViewListProperties properties = (ViewListProperties) base.GetProperties();
			
			properties.TitlePage = "PENGATURAN - Kelola Unit";			
			properties.TitleList = "Kelola Unit";
			properties.TitleFilter = "Jenis Kelola";
			
			properties.StatementLabelForDeleteList = "";	// default = 'D' | '' > ada tombol yg tampil di grid 
			properties.StatementLabelForLoadList = "PK";	// default = 'PK'
			properties.StatementLabelForSaveList = "";		// default = 'I'
			properties.StatementLabelForViewList = "All";
			
			// FindFields name the column headers 'Nama' and 'Uraian' from GetColumns, not the
			// property names.
			properties.FindFields = new String[] 
					{
						"Nama",
						"Uraian"
					};
			
			properties.PrimaryKeys = new String[] 
					{
						"Kdkelola",
						"Unitkey"
					};
			
			// Kdkelola is a primary key but is not listed here, so Unitkey is the only key field
			// marked read-only.
			properties.ReadOnlyFields = new String[] 
					{
					    "Unitkey"
			 		};
			properties.WidthForm = "80%";
			properties.ModeGrid = 2;
			properties.ModePage = 21;
			properties.EntryStyle = 2;

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
			DataControlFieldCollection cols = new DataControlFieldCollection();
		    cols.Add(Fields.GetTextBoundField("Nmkelola=Nama", typeof(string), 12));
			cols.Add(Fields.GetTextBoundField("Nmunit=Uraian", typeof(string)));
	        
	        return cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
	        HashTableofParameterRow coll = new HashTableofParameterRow();
			// The lookup is added with no SetAllowRefresh call and no second argument to Add.
			coll.Add(ParameterRowValid49.GetRowLookupJkelola(page, this, false));

			return coll;
        }
        
        
        
	}
}
