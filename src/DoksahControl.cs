/*
 * Describes one editable list of records keyed by Kddoksah, holding Kddoksah, Nmdoksah and Ket,
 * for the CoreNET data-control framework it derives from. GetProperties sets titles, keys and grid
 * and page modes, GetColumns builds the list columns, and GetEntries builds the entry form rows.
 * All three choose their behaviour from Utility49.IsStandarGroup on the base adapter. Insert and
 * SetPrimaryKey both call GetNoUrut on Kddoksah with 2 before doing anything else.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Xml.Serialization;

namespace Talteno.Valid49.BO
{
    [Serializable()]
	public class DoksahControl : BaseDataControlUIEntry 
	{
		public DoksahControl()
		{
			
		}
        #region Property
        string _Kddoksah; 
        public string Kddoksah 
        { 
            get { return _Kddoksah; } 
            set { _Kddoksah = value; } 
        } 


        string _Ket; 
        public string Ket 
        { 
            get { return _Ket; } 
            set { _Ket = value; } 
        } 

        string _Nmdoksah; 
        public string Nmdoksah 
        { 
            get { return _Nmdoksah; } 
            set { _Nmdoksah = value; } 
        } 

        #endregion

        #region MVC.Controller members
        public IProperties GetProperties()
        {
            // Starts from the base class's properties and changes only the fields set below; the
            // cast assumes the base returns a ViewListProperties.
            ViewListProperties oProperties = (ViewListProperties)base.GetProperties();

            oProperties.TitlePage = "DAFTAR - Dokumen Pengesahan";
            oProperties.TitleList = "Dokumen Pengesahan";
            oProperties.TitleFilter = "Dokumen Pengesahan";

            oProperties.StatementLabelForDeleteList = "";
            oProperties.StatementLabelForLoadList = "PK";
            oProperties.StatementLabelForSaveList = "";
            oProperties.StatementLabelForViewList = "All";
            oProperties.FindFields = new string[] { "Kode", "Uraian" };
            oProperties.PrimaryKeys = new string[] { "Kddoksah" };
            oProperties.ReadOnlyFields = new string[] { };

            oProperties.WidthForm = "80%";


            // user
            if (Utility49.IsStandarGroup(base.GetAdapter()))
            {
                // When IsStandarGroup is true, the grid gets ExecMode.NONE and the page gets plain
                // EDIT; otherwise the grid is SAVE and BYPASS_MODE is OR'd into the page flags.
                oProperties.ModeGrid = ExecMode.NONE;
                oProperties.ModePage =ActionView.EDIT;
            }
            else
            {
                oProperties.ModeGrid = ExecMode.SAVE;
                oProperties.ModePage = ActionView.EDIT | ActionView.BYPASS_MODE;
            }

            oProperties.PageSize = 20;

            return oProperties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcfc = new DataControlFieldCollection();

            // The code column is plain centered text for the standard group and a link field for
            // everyone else; the other two columns are the same for both.
            if (Utility49.IsStandarGroup(base.GetAdapter()))
            {
                dcfc.Add(Fields.GetTextBoundField("Kddoksah=Kode", typeof(string), 10
                    , HorizontalAlign.Center
                ));
            }
            else
            {
                dcfc.Add(Fields.GetLinkBoundField("Kddoksah=Kode", typeof(string), 10));
            }

            dcfc.Add(Fields.GetTextBoundField("Nmdoksah=Nama", typeof(string)));
            dcfc.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(string)));

            return dcfc;
        }


        #region Insert override
        public void Insert(string label)
        {
            // GetNoUrut runs on Kddoksah with 2 before the base insert, so its work on the key is
            // done by the time base.Insert runs.
            GetNoUrut(this, "Kddoksah", 2);
            base.Insert(label);
        }
        #endregion

        #region set Primary Key

        public void SetPrimaryKey()
        {
            // Makes the same GetNoUrut call as Insert; any exception it raises is caught and
            // dropped, so callers never see a failure from this method.
            try
            {
            bool isEditable = true;

            if (isEditable)
            {
                GetNoUrut(this, "Kddoksah", 2);
            }            
            }
            catch (Exception) { }
        }

        #endregion

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Name and Ket are editable unless the user is in the standard group without
            // AllowSuperUser; e.g. standard group with AllowSuperUser false gives false, so both
            // rows are read-only.
            bool isEditable = (!Utility49.IsStandarGroup(this.GetAdapter()))
                              || (base.AllowSuperUser);

            HashTableofParameterRow modifedprs = new HashTableofParameterRow();
 
         // The code row is passed false whatever isEditable is, so Kddoksah stays read-only on the
         // form for every user.
         modifedprs.Add(
             new ParameterRowTextBox(page, this, "Kddoksah=Kode", false, 20)
         );

         modifedprs.Add(
             new ParameterRowTextBox(page, this, "Nmdoksah=Nama", isEditable, 0)
         );

         modifedprs.Add(
             new ParameterRowMemo(page, this, "Ket=Keterangan", isEditable, 0)
         );
            return modifedprs;
        }

        #endregion

	}
}
