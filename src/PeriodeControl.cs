/*
 * Describes a period record with an integer code Kdperiode, a name, and a start and an end date,
 * for the CoreNET data-control framework. GetProperties and GetColumns both branch on
 * Utility49.IsStandarGroup. The standard group gets a show-only grid with plain centered codes,
 * and other users get a savable grid with link codes. GetEntries keeps code and name fixed and
 * lets both dates be edited.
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
	public class PeriodeControl : BaseDataControlUIEntry
	{
        #region Property
        /// <summary>
        /// Both dates default to DateTime.Today when the object is built, so a new record starts
        /// with Awal equal to Akhir until they are set.
        /// </summary>
        private DateTime _Akhir = System.DateTime.Today;
        public DateTime Akhir
        {
            get { return _Akhir; }
            set { _Akhir = value; }
        }

        private DateTime _Awal = System.DateTime.Today;
        public DateTime Awal
        {
            get { return _Awal; }
            set { _Awal = value; }
        }

        string _Nmperiode; 
        public string Nmperiode 
        { 
            get { return _Nmperiode; } 
            set { _Nmperiode = value; } 
        } 

        /// <summary>
        /// An int, so an unset code reads as 0; the code columns below are declared with
        /// typeof(int) to match.
        /// </summary>
        int _Kdperiode; 
        public int Kdperiode 
        { 
            get { return _Kdperiode; } 
            set { _Kdperiode = value; } 
        } 
 
        #endregion
        #region MVC.Controller members
        public IProperties GetProperties()
        {
            ViewListProperties oProperties = (ViewListProperties)base.GetProperties();

            oProperties.TitlePage = "DATA - Triwulan";
            oProperties.TitleList = "Triwulan";
            oProperties.TitleFilter = "Triwulan";

            oProperties.StatementLabelForDeleteList = "";
            oProperties.StatementLabelForLoadList = "PK";
            oProperties.StatementLabelForSaveList = "";
            oProperties.StatementLabelForViewList = "All";

            oProperties.FindFields = new string[] { "Kode", "Uraian" };
            oProperties.PrimaryKeys = new string[] { "Kdperiode" };
            oProperties.ReadOnlyFields = new string[] { };

            oProperties.WidthForm = "95%";

            // user
            if (Utility49.IsStandarGroup(base.GetAdapter()))
            {
                // The standard group gets plain EDIT with a SHOW grid; all other users get
                // BYPASS_MODE added and a SAVE grid.
                oProperties.ModePage = ActionView.EDIT;
                oProperties.ModeGrid = ExecMode.SHOW;

            }
            else
            {
                oProperties.ModePage = ActionView.EDIT | ActionView.BYPASS_MODE;
                oProperties.ModeGrid = ExecMode.SAVE;
            }


            return oProperties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcfc = new DataControlFieldCollection();

            if (Utility49.IsStandarGroup(base.GetAdapter()))
            {
                dcfc.Add(Fields.GetTextBoundField("Kdperiode=Kode", typeof(int), 10
                    , HorizontalAlign.Center
                ));
            }
            else
            {
                dcfc.Add(Fields.GetLinkBoundField("Kdperiode=Kode", typeof(int), 10));
            }

            dcfc.Add(Fields.GetTextBoundField("Nmperiode=Periode", typeof(string)));
            dcfc.Add(Fields.GetTextBoundField("Awal=Tanggal Awal", typeof(DateTime), 15
                , HorizontalAlign.Center
            ));
            dcfc.Add(Fields.GetTextBoundField("Akhir=Tanggal Akhir", typeof(DateTime), 15
                , HorizontalAlign.Center
            ));

            return dcfc;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {

            // isEditable is fixed at true, so the two date rows are always editable, while code
            // and name are passed false and stay read-only for every user.
            bool isEditable = true;

            HashTableofParameterRow modifedprs = new HashTableofParameterRow();

            modifedprs.Add(
                 new ParameterRowTextBox(page, this, "Kdperiode=Kode", false, 20)
            );

            modifedprs.Add(
                new ParameterRowTextBox(page, this, "Nmperiode=Periode", false, 40)
            );

            // Date rows are built with ParameterRowDate, which takes only the field and this
            // object, and are made editable through the chained SetEditable call instead of a
            // constructor flag.
            modifedprs.Add(
                new ParameterRowDate("Awal=Tanggal Awal", this).SetEditable(isEditable)
            );

            modifedprs.Add(
                new ParameterRowDate("Akhir=Tanggal Akhir", this).SetEditable(isEditable)
            );

            return modifedprs;
        }

        #endregion


	}
}
