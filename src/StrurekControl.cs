/*
 * Describes level rows of Mtglevel and Nmlevel under the title "Struktur Rekening" for the CoreNET
 * list and entry framework. GetProperties, GetColumns and GetEntries each call
 * Utility49.IsStandarGroup, so the modes, the code column style and the Uraian flag differ by
 * group. Insert and SetPrimaryKey both derive Mtglevel through GetNoUrut.
 */
using System;
using System.Data .SqlClient ;
using CoreNET.Common.Base ;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Web;
using Talteno.Valid49.Util;
using Talteno.Valid49.BO ;

namespace Talteno.Valid49.BO
{
	/// <summary>
	///	 Class StrurekControl.
	/// </summary>
	[Serializable]
    public class StrurekControl : BaseDataControlUIEntry
    { 
		

		#region Properties

		private string _Mtglevel ;
		public string Mtglevel
		{
			get { return _Mtglevel;}
			set {_Mtglevel = value;}
		}
		private string _Nmlevel ;
		public string Nmlevel
		{
			get { return _Nmlevel;}
			set {_Nmlevel = value;}
		}
		/// <summary>
		/// These five string constants run from "1" for BAB to "5" for RINCIAN. Because they are
		/// strings, they compare with Mtglevel directly.
		/// </summary>
		public const string  BAB = "1"; 
		public const string  KELOMPOK = "2";
		public const string  JENIS = "3"; 
		public const string OBJEK = "4";
		public const string RINCIAN = "5";
      
		#endregion
		
		#region UI

		

        /// <summary>
        /// Method to get list view UI properties
        /// </summary>
        public IProperties GetProperties()
        {
            // The cast assumes the base returns a ViewListProperties. Mtglevel is the only primary
            // key.
            ViewListProperties uiProperties = (ViewListProperties)base.GetProperties();
              uiProperties.TitlePage = "DAFTAR - Struktur Rekening";
              uiProperties.TitleList = "Struktur Rekening";
            uiProperties.TitleFilter = "";
            uiProperties.StatementLabelForDeleteList = "";
            uiProperties.StatementLabelForLoadList = "PK";
            uiProperties.StatementLabelForSaveList = "";
            uiProperties.StatementLabelForViewList = "All";
            uiProperties.FindFields = new string[] { "Kode", "Uraian" };
            uiProperties.PrimaryKeys = new string[] {"Mtglevel"};
            uiProperties.ReadOnlyFields = new string[] { };
            uiProperties.WidthForm = "75%";
            // The standard group gets page and grid modes 0/0 and all others get 23/2, under the
            // same test used in GetColumns and GetEntries.
            if (Utility49.IsStandarGroup (GetAdapter ()))
            {
                uiProperties.ModePage = 0;
                uiProperties.ModeGrid = 0;
            }
            else {
                uiProperties.ModePage = 23;
                uiProperties.ModeGrid = 2;
            };


            return uiProperties;

        }

        /// <summary>
        /// Get collumns
        /// </summary>
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection cols = new System.Web.UI.WebControls.DataControlFieldCollection();
            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                // The code column has width 10 and is plain text for the standard group; for all
                // other users it is a link.
                cols.Add(Fields.GetTextBoundField("Mtglevel=Kode", typeof(string), 10, System.Web.UI.WebControls.HorizontalAlign.Center));

            }
            else
            {
                cols.Add(Fields.GetLinkBoundField("Mtglevel=Kode", typeof(string), 10));
            };
            cols.Add(Fields.GetTextBoundField("Nmlevel=Uraian", typeof(string)));



            return cols;
        }

		#endregion

        #region CRUD Method


        public void Insert(string label)
        {
            // GetNoUrut runs on this instance with argument 2 before base.Insert, so the insert
            // sees whatever Mtglevel it leaves.
            GetNoUrut(this, "Mtglevel", 2);
            base.Insert(label);
        }

        /// <summary>
        /// Runs the same GetNoUrut call as Insert without writing the row.
        /// </summary>
        public void SetPrimaryKey()
        {
            try
            {
                bool manual = true;
                if (manual)
                {
                    GetNoUrut(this, "Mtglevel", 2);

                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
		#region Entries

		/// <summary>
		/// Method to get field entries
		/// </summary>
		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
            // The flag is true outside the standard group or when AllowSuperUser is set. Only
            // Uraian receives it, while Kode always gets false, and Uraian is a text box here
            // rather than a memo.
            bool disablePage = !Utility49.IsStandarGroup (GetAdapter ()) || this.AllowSuperUser;
			HashTableofParameterRow param = new HashTableofParameterRow();
            param.Add(new ParameterRowTextBox  (page, this, "Mtglevel=Kode", false, 20));
            param.Add(new ParameterRowTextBox(page, this, "Nmlevel=Uraian", disablePage, 0));
			return param;
		}

		#endregion

    }
}
