/*
 * Lists and edits year records made of a code, Kdtahun, and a name, Nmtahun. The page key, filter
 * key and primary key hooks are empty, and GetFilters returns an empty table, so the list depends
 * on no request or parent value. GetProperties sets the EMPTY grid mode and page mode 27, and
 * GetEntries offers one text box for each of the two fields.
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
    public class TahunControl : BaseDataControlUIEntry
    {
		#region Member and Property
		/* ------- master member and property start here. Don't remove this ---------*/		
		private string _Kdtahun;
		private string _Nmtahun;
	
		public string Kdtahun
		{
			get { return _Kdtahun; }
			set { _Kdtahun = value; }
		}
	
		public string Nmtahun
		{
			get { return _Nmtahun; }
			set { _Nmtahun = value; }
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
            properties.TitlePage = "DATA - Tahun";
            properties.TitleList = "Tahun";
            properties.TitleFilter = "Tahun";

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
                "Tahun"
            };

            // read only entry
            properties.ReadOnlyFields = new String[] 
            { 
            };

            // mode list
            properties.WidthForm = "80%";
			if (Utility49.IsStandarGroup(this.GetAdapter()))
			{
				properties.ModeGrid = (int)BasePage.ModeList.ALL;
				properties.ModePage = (int)BasePage.ModePage.ALL;
			}
            properties.ModeGrid = (int)BasePage.ModeList.EMPTY;
            properties.ModePage = 27;
            
            // return value
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();
            
            // Kdtahun is shown as a centred link column, and Nmtahun is shown as plain text.
            dc.Add( Fields.GetLinkBoundField( "Kdtahun=Kode", typeof(String), 10, HorizontalAlign.Center ) );
            dc.Add( Fields.GetTextBoundField( "Nmtahun=Tahun", typeof(String) ) );
            return dc;
        }	

		public HashTableofParameterRow GetFilters( HttpContext page ) 
		{ 
			HashTableofParameterRow hash = new HashTableofParameterRow();
            // No filter rows are defined, so the returned table stays empty.
            return hash;
		}
		
		/// <summary>
		/// These hooks do nothing, so no key is taken from the request, a parent record or the
		/// current row.
		/// </summary>
		public void SetPageKey( HttpContext page ) {}
		
		public void SetFilterKey( BaseBO bo ) {}

		public void SetPrimaryKey() {
        }

        /// <summary>
        /// Kdtahun gets a text box with the argument 8 and Nmtahun one with 15.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            return new HashTableofParameterRow()
                .Add(new ParameterRowTextBox(page, this, "Kdtahun=Kode", true, 8))
                .Add(new ParameterRowTextBox(page, this, "Nmtahun=Tahun", true, 15));
        }
        #endregion
    }
}
