/*
 * Configures the list and entry screen for rows keyed by Mtgkey and Kddana, shown under the
 * Rekening Pendapatan title. SetFilterKey copies Mtgkey from the filter object after the base
 * copy, and Insert takes Kddana from the first dash-separated part of Parameter.Key, so the two
 * keys come from different places. Page and grid modes switch on Utility49.IsStandarGroup, while
 * the three grid columns are the same for every group.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class MtgsbdanaControl : BaseDataControlUI
	{
        
        String _Mtgkey;
        
        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        String _Kdper;
        
        public String Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        String _Nmper;
        
        public String Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        String _Kddana;
        
        public String Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        String _Nmdana;
        
        public String Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        String _Ket;
        
        public String Ket
        {
            get { return _Ket; }
            set { _Ket = value; }
        }


        public IProperties GetProperties()
        {
			ViewListProperties properties = (ViewListProperties) base.GetProperties();
			
			properties.TitlePage = "PENGATURAN - Rekening Pendapatan";			
			properties.TitleList = "Rekening Pendapatan";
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
						"Mtgkey",
						"Kddana"
					};
			
			properties.ReadOnlyFields = new String[] 
					{
					    "Mtgkey",
						"Kddana"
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
			
			properties.EntryStyle = 4;

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
			DataControlFieldCollection cols = new DataControlFieldCollection();
		    cols.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 10, HorizontalAlign.Left));
			cols.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
			cols.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(string), 15, HorizontalAlign.Left));
	        
	        return cols;
        }

        public void SetFilterKey(BaseBO bo) 
		{
			base.SetFilterKey(bo);
			// Reflection reads a property named Mtgkey from whatever runtime type bo has,
			// overwriting anything base.SetFilterKey set. If that type has no such property,
			// GetProperty returns null and the call throws NullReferenceException. A non-string
			// value throws InvalidCastException.
			Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
		}

		/// <summary>
		/// Uses new, so it hides the base Insert and runs only when called through a
		/// MtgsbdanaControl reference. Only the first non-empty part is used, and it is trimmed: '
		/// 02 -x' gives Kddana '02'. A key with no non-empty part throws IndexOutOfRangeException
		/// before anything is saved, and nothing here catches it.
		/// </summary>
		public new void Insert( string label )
        {
			String[] pair = this.Parameter.Key.Split(new string[] {"-"}, StringSplitOptions.RemoveEmptyEntries);
			Kddana = pair[0].Trim();
            base.Insert(label);
        }

	}
}
