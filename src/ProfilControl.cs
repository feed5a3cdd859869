/*
 * Describes rows of Kdprofil and Nmprofil for the CoreNET list and entry framework and sets how
 * they are listed and edited. GetProperties, GetColumns and GetEntries each call
 * Utility49.IsStandarGroup with the current adapter. Users inside and outside that group therefore
 * get different page and grid modes, a plain or a linked code column, and a different flag on the
 * Uraian memo. Insert and SetPrimaryKey both derive Kdprofil through GetNoUrut.
 */
using System;
using System.Data .SqlClient ;
using CoreNET.Common.Base ;
using System.Collections ;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Web;
using Talteno.Valid49.Util;
using Talteno.Valid49.BO ;

namespace Talteno.Valid49.BO
{
	/// <summary>
	///	 Class ProfilControl.
	/// </summary>
	[Serializable]
    public class ProfilControl : BaseDataControlUIEntry
    { 
		

		#region Properties

		private string _Nmprofil ;
		public string Nmprofil
		{
			get { return _Nmprofil;}
			set {_Nmprofil = value;}
		}
		private string _Kdprofil ;
		public string Kdprofil
		{
			get { return _Kdprofil;}
			set {_Kdprofil = value;}
		}
      
		#endregion
		
        /// <summary>
        /// Builds a throwaway instance and runs the "List" statement of the "Profil" XML set, with
        /// dc as the parameter object.
        /// </summary>
        public static IList GetList(BaseBO dc)
        {
            ProfilControl p = new ProfilControl();
            return p.View("Profil", "List", dc);
        }

		#region UI

		

        /// <summary>
        /// Method to get list view UI properties
        /// </summary>
        public IProperties GetProperties()
        {
            // Starts from the base properties and overrides titles, statement labels and keys. The
            // cast assumes the base returns a ViewListProperties.
            ViewListProperties uiProperties = (ViewListProperties)base.GetProperties();
              uiProperties.TitlePage = "DAFTAR - Profil";
              uiProperties.TitleList = "Profil";
            uiProperties.TitleFilter = "";
            uiProperties.StatementLabelForDeleteList = "";
            uiProperties.StatementLabelForLoadList = "PK";
            uiProperties.StatementLabelForSaveList = "";
            uiProperties.StatementLabelForViewList = "All";
            uiProperties.FindFields = new string[] { "Kode", "Uraian" };
            uiProperties.PrimaryKeys = new string[] {"Kdprofil"};
            uiProperties.ReadOnlyFields = new string[] { };
            uiProperties.WidthForm = "75%";
            // Standard-group users get page and grid modes 0/0 and all others get 23/2, under the
            // same test that GetColumns uses.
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
                // The code column is plain text for the standard group and a link otherwise.
                cols.Add(Fields.GetTextBoundField("Kdprofil=Kode", typeof(string), 20, System.Web.UI.WebControls.HorizontalAlign.Center));

            }
            else
            {
                cols.Add(Fields.GetLinkBoundField("Kdprofil=Kode", typeof(string), 20));
            };
            cols.Add(Fields.GetTextBoundField("Nmprofil=Uraian", typeof(string)));



            return cols;
        }

		#endregion

        #region CRUD Method


        public void Insert(string label)
        {
            // GetNoUrut runs on this instance with argument 2 before base.Insert, so the insert
            // sees whatever Kdprofil it leaves.
            GetNoUrut(this, "Kdprofil", 2);
            base.Insert(label);
        }

        public void SetPrimaryKey()
        {
            try
            {
                bool manual = true;
                if (manual)
                {
                    GetNoUrut(this, "Kdprofil", 2);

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
            // disablePage is true outside the standard group or when AllowSuperUser is set. Only
            // the Uraian memo receives it; the Kode box always gets false.
            bool disablePage = !Utility49.IsStandarGroup (GetAdapter ()) || this.AllowSuperUser;
			HashTableofParameterRow param = new HashTableofParameterRow();
            param.Add(new ParameterRowTextBox  (page, this, "Kdprofil=Kode", false, 20));
            param.Add(new ParameterRowMemo  (page, this, "Nmprofil=Uraian", disablePage, 0));
			return param;
		}

		#endregion

    }
}
