/*
 * Defines the list and entry screen for Kelola rows, keyed by Kdkelola, with Nmkelola and
 * Ketkelola as the other data. GetProperties and GetColumns both branch on
 * Utility49.IsStandarGroup. A standard group gets page and grid mode 0 and a plain centred code
 * column, and any other group gets modes 23 and 2 and a link column. Insert and SetPrimaryKey both
 * call GetNoUrut on Kdkelola with the argument 2, and GetEntries builds the three-field form.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class JkelolaControl : BaseDataControlUIEntry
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


        public IProperties GetProperties()
        {
			ViewListProperties properties = (ViewListProperties) base.GetProperties();
			
			properties.TitlePage = "JENIS - Kelola";			
			properties.TitleList = "Kelola";
			properties.TitleFilter = "";
			
			properties.StatementLabelForDeleteList = "";	// default = 'D' | '' > ada tombol yg tampil di grid 
			properties.StatementLabelForLoadList = "PK";	// default = 'PK'
			properties.StatementLabelForSaveList = "";		// default = 'I'
			properties.StatementLabelForViewList = "All";
			
			properties.FindFields = new String[] 
					{
						"Kode",
						"Uraian"
					};
			
			properties.PrimaryKeys = new String[] 
					{
						"Kdkelola"
					};
			
			properties.ReadOnlyFields = new String[] 
					{
					    
			 		};
			properties.WidthForm = "95%";
			properties.PageSize = 20;
			if ( Utility49.IsStandarGroup(this.GetAdapter()) ) {
				properties.ModePage = 0;
				properties.ModeGrid = 0;			
			} else {
				properties.ModePage = 23;
				properties.ModeGrid = 2;
			}

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
			DataControlFieldCollection cols = new DataControlFieldCollection();
            if ( Utility49.IsStandarGroup(this.GetAdapter()) ) 
            {
				cols.Add(Fields.GetTextBoundField("Kdkelola=Kode", typeof(string), 10, HorizontalAlign.Center));
			}
			else
			{
			    cols.Add(Fields.GetLinkBoundField("Kdkelola=Kode", typeof(string), 10));
			}
			cols.Add(Fields.GetTextBoundField("Nmkelola=Nama", typeof(string)));
			cols.Add(Fields.GetTextBoundField("Ketkelola=Keterangan", typeof(string)));
	        
	        return cols;
        }

        
        
		public void Insert( string label )
		{
			// GetNoUrut runs before base.Insert, so whatever it writes into Kdkelola is in place
			// when the row is saved.
			GetNoUrut(this, "Kdkelola", 2);	// jadiin PKey 
            base.Insert(label);
        }
		


        public void SetPrimaryKey()
        {
            try
            {
                // newRow is fixed at true, so GetNoUrut runs on every call, and any exception it
                // throws is discarded while the method returns normally.
                bool newRow = true;
				if ( newRow ) {
					GetNoUrut(this, "Kdkelola", 2);	// jadiin PKey 
				}
            }
            catch (Exception)
            {
            }


        }
        
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
			// allowAdmin is true for any non-standard group and for a super user. It fills the
			// IsReadOnly slot of the Nama and Keterangan rows, while Kode is always passed false
			// with width 20.
			bool allowAdmin = !Utility49.IsStandarGroup(this.GetAdapter()) || this.AllowSuperUser;		
			HashTableofParameterRow coll = new HashTableofParameterRow();
            coll.Add(new ParameterRowTextBox(page, this, "Kdkelola=Kode"
				        , false									// IsReadOnly
				        , 20													// Width
				        ));
            
			coll.Add(new ParameterRowTextBox(page, this, "Nmkelola=Nama"
				        , allowAdmin									// IsReadOnly
				        , 0														// Width
				        ));
            
			coll.Add(new ParameterRowTextBox(page, this, "Ketkelola=Keterangan"
				        , allowAdmin									// IsReadOnly
				        , 0														// Width
				        ));
			return coll;
        }
        
	
		public string GetHint( string id )
		{
			return Hints.GetHint(this, id);
		}
		
		#region static method
		
        
		#endregion
		
	}
}
