/*
 * Defines the list and entry screen for Perspektif rows, keyed by Kdperspektif, with Nmperspektif
 * and Ket as the remaining data. GetProperties and GetColumns choose the page mode, grid mode and
 * type of code column from Utility49.IsStandarGroup. The entry form passes true in the IsReadOnly
 * slot of all three rows, and GetFilters returns an empty collection.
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
	public class JperspektifControl : BaseDataControlUIEntry
	{
        
        String _Kdperspektif;
        
        public String Kdperspektif
        {
            get { return _Kdperspektif; }
            set { _Kdperspektif = value; }
        }

        String _Ket;
        
        public String Ket
        {
            get { return _Ket; }
            set { _Ket = value; }
        }

        String _Nmperspektif;
        
        public String Nmperspektif
        {
            get { return _Nmperspektif; }
            set { _Nmperspektif = value; }
        }


        public IProperties GetProperties()
        {
			ViewListProperties properties = (ViewListProperties) base.GetProperties();
			
			properties.TitlePage = "JENIS - Perspektif";			
			properties.TitleList = "Perspektif";
			properties.TitleFilter = "Perspektif";
			
			properties.StatementLabelForDeleteList = "";	// default = 'D' | '' > ada tombol yg tampil di grid 
			properties.StatementLabelForLoadList = "PK";	// default = 'PK'
			properties.StatementLabelForSaveList = "";		// default = 'I'
			properties.StatementLabelForViewList = "All";
			
			// FindFields also include 'Keterangan', which matches the header of the Ket column in
			// GetColumns.
			properties.FindFields = new String[] 
					{
						"Kode",
						"Uraian",
                        "Keterangan"
					};
			
			properties.PrimaryKeys = new String[] 
					{
						"Kdperspektif"
					};
			
			properties.ReadOnlyFields = new String[] 
					{
					    
			 		};
			properties.WidthForm = "80%";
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
				cols.Add(Fields.GetTextBoundField("Kdperspektif=Kode", typeof(string), 10, HorizontalAlign.Center));
			}
			else
			{
			    // The non-standard branch passes only the binding string, with no type or width,
			    // whereas the standard branch fixes width 10 and centre alignment.
			    cols.Add(Fields.GetLinkBoundField("Kdperspektif=Kode"));
			}
			cols.Add(Fields.GetTextBoundField("Nmperspektif=Nama", typeof(string), 40));
			cols.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(string)));
	        
	        return cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
	        HashTableofParameterRow coll = new HashTableofParameterRow();
	        
			return coll;
        }
        
        public void SetFilterKey(BaseBO bo)
        {
        }

        public void LoadData()
        {
        }

        public void SetPrimaryKey()
        {
        }
        
        /// <summary>
        /// Every row gets true for IsReadOnly whatever the group, with no allowAdmin check. The
        /// Kode box has width 50 and Keterangan is a memo.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
			HashTableofParameterRow coll = new HashTableofParameterRow();
            coll.Add(new ParameterRowTextBox(page, this, "Kdperspektif=Kode"
				        , true									// IsReadOnly
				        , 50														// Width
				        ));
            
            coll.Add(new ParameterRowTextBox(page, this, "Nmperspektif=Nama"
				        , true									// IsReadOnly
				        , 0														// Width
				        ));
            
			coll.Add(new ParameterRowMemo(page, this, "Ket=Keterangan"
				        , true									// IsReadOnly
				        , 0														// Width
				        ));
			return coll;
        }
        
        
		#region static method
		
		/// <summary>
		/// Returns true every time; no state of the control affects the result.
		/// </summary>
		public bool AllowChildren()
		{
			return true;
		}
		

		#endregion
		
	}
}
