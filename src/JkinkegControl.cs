/*
 * Defines the list and entry screen for Indikator Kinerja rows, made of a Kdjkk code and Urjkk
 * text, plus two static list helpers. Insert numbers Kdjkk through GetNoUrut, checks uniqueness
 * with a fresh probe instance, and only then calls the base insert, so a duplicate code stops the
 * save with an exception. The page mode, grid mode and type of code column switch on
 * Utility49.IsStandarGroup.
 */
using System;
using System.Collections;
using System.Web;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class JkinkegControl : BaseDataControlUIEntry
	{
        
        String _Urjkk;
        
        public String Urjkk
        {
            get { return _Urjkk; }
            set { _Urjkk = value; }
        }

        String _Kdjkk;
        
        public String Kdjkk
        {
            get { return _Kdjkk; }
            set { _Kdjkk = value; }
        }
        

		/// <summary>
		/// Each helper builds a throwaway instance and runs View with a fixed statement label
		/// ('List' or 'List2') and the caller's dc, then returns whatever View gives back.
		/// </summary>
		public static IList GetList(BaseBO dc)
		{
            JkinkegControl o2 = new JkinkegControl();
            return o2.View("List", dc);
		}

		public static IList GetList2(BaseBO dc)
		{
            JkinkegControl o2 = new JkinkegControl();
            return o2.View("List2", dc);
		}

		#region Validation
		
		private bool ValidateKdjkk() 
		{
			return isUnikKdjkk();
		}
		
		/// <summary>
		/// Only Kdjkk is copied onto the probe, and any exception from View is swallowed with resp
		/// left true, so a failed lookup counts as unique. A non-empty result throws instead of
		/// returning false, which means every normal return is true.
		/// </summary>
		private bool isUnikKdjkk() 
		{
			bool resp = true;
			
			JkinkegControl bo = new JkinkegControl();
			bo.Kdjkk = this.Kdjkk;
			
			try 
			{
				IList list = bo.View("Kdjkk");
				resp = list.Count == 0;
			} 
			catch (Exception) 
			{
			}
			
			if ( resp == false ) 
			{
				throw new Exception( "Kode harus unik!");
			}
			
			return resp;
		}
		
		#endregion

		/// <summary>
		/// The order matters: the key is set first, then validated, then saved, so the uniqueness
		/// check sees the value left by GetNoUrut.
		/// </summary>
		public void Insert( string label )
		{
			GetNoUrut(this, "Kdjkk", 2);	// jadiin PKey 
			ValidateKdjkk();
            base.Insert(label);
        }
		

        public IProperties GetProperties()
        {
			ViewListProperties properties = (ViewListProperties) base.GetProperties();
			
			properties.TitlePage = "DAFTAR - Indikator Kinerja";			
			properties.TitleList = "Indikator Kinerja";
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
						"Kdjkk"
					};
			
			properties.ReadOnlyFields = new String[] 
					{
					    
			 		};
			properties.WidthForm = "75%";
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
				cols.Add(Fields.GetTextBoundField("Kdjkk=Kode", typeof(string), 10, HorizontalAlign.Center));
			}
			else
			{
			    cols.Add(Fields.GetLinkBoundField("Kdjkk=Kode", typeof(string), 10));
			}
			cols.Add(Fields.GetTextBoundField("Urjkk=Uraian", typeof(string)));
			
	        
	        return cols;
        }

        public void SetPrimaryKey()
        {
            try
            {
                // As in Insert, GetNoUrut runs on every call because newRow is fixed at true, and
                // any exception is discarded.
                bool newRow = true;
				if ( newRow ) {
					GetNoUrut(this, "Kdjkk", 2);	// jadiin PKey 
				}
            }
            catch (Exception)
            {
            }


        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
			// allowAdmin is true for a non-standard group or a super user and fills the IsReadOnly
			// slot of the Uraian memo, while the Kode text box always gets false.
			bool allowAdmin = !Utility49.IsStandarGroup(this.GetAdapter()) || this.AllowSuperUser;		
			HashTableofParameterRow coll = new HashTableofParameterRow();
			
            coll.Add(new ParameterRowTextBox(page, this, "Kdjkk=Kode"
				        , false									// IsReadOnly
				        , 20														// Width
				        ));
            
			coll.Add(new ParameterRowMemo(page, this, "Urjkk=Uraian"
				        , allowAdmin									// IsReadOnly
				        , 0														// Width
				        ));
			return coll;
        }
        
        
		#region static method
		
		
		#endregion
		
	}
}
