/*
 * Shows detail rows with each account code and name and separate debit and credit amounts. It
 * reuses the fields, validation and XML name of BeritadetrControl but uses a different view and
 * sets Kjenis before that view runs. It takes the base page settings and then forces the list and
 * grid modes to zero.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BeritaLOControl : BeritadetrControl, CoreNET.Common.Base.IDataControlUI
    {
        /// <summary>
        /// Uses the same XML definition as the base class, so only the view, columns and page
        /// settings differ.
        /// </summary>
        public BeritaLOControl()
        {
            base.XMLName = "Beritadetr";
        }

        public IList View(string label)
        {
            // Kjenis is set before base.View runs because the view receives this object; the label
            // argument is not used.
            Kjenis = 2;
            return base.View("Jurnalbast", this);
        }

        /// <summary>
        /// The class re-lists IDataControlUI, so interface calls reach this empty method instead of
        /// the base one, and Kdtahap is not read from the session.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {

        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Debit", typeof(decimal), 15));
            columns.Add(Fields.GetTextBoundField("Nilaik=Kredit", typeof(decimal), 15));

            return columns;
        }
        public IProperties GetProperties()
        {
            // Base settings such as TitleLinks and RefreshFilter carry over, while the date-based
            // ModePage and ModeGrid choice is replaced by zeros below.
            ViewListProperties itemProperties = (ViewListProperties)base.GetProperties();
            itemProperties.TitlePage = "BAST";
            itemProperties.TitleList = "Rincian BAST";
            itemProperties.TitleFilter = "JBAST";
            itemProperties.FindFields = new string[] { "Kode", "Uraian" };
            itemProperties.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Noba" };
            itemProperties.ReadOnlyFields = new string[] { "Unitkey", "Noba", "Nokon", "Kdper", "Nmper", "Mgkey", "Kdkegunit" };
            itemProperties.WidthForm = "80%";
            itemProperties.ModePage = 0;
            itemProperties.ModeGrid = 0;
            itemProperties.EntryStyle = 1;
            itemProperties.Footers = new int[] { 0, 2, 1,1 };
            itemProperties.RefreshParent = true;
            return itemProperties;
        }

    }
}
