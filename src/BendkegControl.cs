/*
 * Describes the list-and-form screen for Bendahara Kegiatan rows, keyed jointly by Keybend and
 * Unitkey, with each row's values held in plain string properties. GetProperties and GetColumns
 * set the titles, keys, read-only fields and two grid columns, and GetFilters supplies a unit
 * lookup and a Bend lookup. FilterClick clears the chosen bendahara fields when the unit filter is
 * used. SetPageKey pulls Kdtahap from the session and Bend from the request, and Insert fills
 * three fields from Parameter.Key before the base insert runs.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using Talteno.Valid49;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class BendkegControl : BaseDataControlUI
	{
        
        String _Nama;
        
        public String Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
        }

        String _Nip;
        
        public String Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }

        String _Keybend;
        
        public String Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        String _Bend;
        
        public String Bend
        {
            get { return _Bend; }
            set { _Bend = value; }
        }

        String _Jns_bend;

        public String Jns_bend
        {
            get { return _Jns_bend; }
            set { _Jns_bend = value; }
        }

        String _Kdkegunit;
        
        public String Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        String _Nmkegunit;
        
        public String Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        String _Nukeg;
        
        public String Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        String _Mtgkey;
        
        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        String _Idprgrm;
        
        public String Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }

        String _Nmprgrm;
        
        public String Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }

        String _Nuprgrm;
        
        public String Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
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

        String _Kdtahap;
        
        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        String _Type;
        
        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Uses new, so it hides the base Insert instead of overriding it, and only calls made
        /// through a BendkegControl reference run this split. Parameter.Key is split on '-' with
        /// empty parts dropped: '01-5.2.1-A' and '01--5.2.1-A' both give Kdkegunit '01', Mtgkey
        /// '5.2.1' and Type 'A', and any parts after the third are ignored. A null Key throws
        /// NullReferenceException, which the catch does not handle.
        /// </summary>
        public new void Insert( string label )
        {
            // If there are fewer parts, nothing is saved; a failing insert is passed on to the
            // caller.
            try
            {
                String filter = this.Parameter.Key;
                String[] pair = filter.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                Kdkegunit = pair[0];
                Mtgkey = pair[1];
                Type = pair[2];
                base.Insert(label);
            }
            catch (IndexOutOfRangeException)
            {
            }
        }
        
        

        public IProperties GetProperties()
        {
			ViewListProperties properties = (ViewListProperties) base.GetProperties();
			
			properties.TitlePage = "PENGATURAN - Bendahara Kegiatan";			
			properties.TitleList = "Bendahara Kegiatan";
			properties.TitleFilter = "Bendahara Kegiatan";
			
			properties.StatementLabelForDeleteList = "";	// default = 'D' | '' > ada tombol yg tampil di grid 
			properties.StatementLabelForLoadList = "PK";	// default = 'PK'
			properties.StatementLabelForSaveList = "";		// default = 'I'
			properties.StatementLabelForViewList = "All";
			
			// FindFields repeat the header half of the 'Property=Header' strings in GetColumns,
			// while PrimaryKeys and ReadOnlyFields use property names.
			properties.FindFields = new String[] 
					{
						"Kode",
						"Uraian"
					};
			
			properties.PrimaryKeys = new String[] 
					{
						"Keybend",
						"Unitkey"
					};
			
			properties.ReadOnlyFields = new String[] 
					{
					    "Kdkegunit",
						"Kdunit",
						"Keybend",
						"Unitkey"
			 		};
			properties.WidthForm = "95%";
			// This screen branches on the global ConstantUI.StatusAdmin flag, whereas the other
			// screens here call Utility49.IsStandarGroup on the adapter.
			if ( CoreNET.Common.UI.ConstantUI.StatusAdmin ) {
				properties.ModeGrid = 2;
				properties.ModePage = 21;
			} else {
				properties.ModeGrid = 0;
				properties.ModePage = 22;
			}

			properties.EntryStyle = 4;

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
			DataControlFieldCollection cols = new DataControlFieldCollection();
		    cols.Add(Fields.GetTextBoundField("Nukeg=Kode", typeof(string), 25));
			cols.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(string)));
	        
	        return cols;
        }



        public HashTableofParameterRow GetFilters(HttpContext page)
        {
	        HashTableofParameterRow coll = new HashTableofParameterRow();
            // Both lookups are added with the value 1 and have refresh enabled, and the unit
            // lookup is added first.
            coll.Add((ParameterRowValid49.GetRowLookupUnitkey(page, this, false)).SetAllowRefresh(true), 1);
            coll.Add((ParameterRowValid49.GetRowLookupBend(page, this, false)).SetAllowRefresh(true), 1);

			return coll;
        }

        public void FilterClick(object sender)
        {
            // The cast to ImageButton throws InvalidCastException for any other sender.
            // String.Contains is ordinal and case-sensitive, so Keybend, Nip and Nama are cleared
            // only when the argument contains 'Unitkey' exactly, and values chosen under the
            // earlier unit are not kept.
            if (((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Unitkey"))
            {
                this.Keybend = "";
                this.Nip = "";
                this.Nama = "";
            }
        }

		public void SetParamKey( IDataControl dc )
		{
		}

        public void SetPageKey(HttpContext page)
        {
            // A missing KDTAHAP session entry gives null, and a non-string entry throws
            // InvalidCastException. Request['bend'] searches the query string, form, cookies and
            // server variables in turn, and gives null when none of them holds it.
            Kdtahap = (String)page.Session["KDTAHAP"];
            this.Bend = page.Request["bend"];
        }
	}
}
