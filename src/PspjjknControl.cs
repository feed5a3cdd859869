/*
 * A PspjControl variant for the "SPJ JKN" page. The constructor sets XMLName to "Pspj", View
 * always lists through the "Spjjkn" statement, and the filters offer the SUB unit lookup and a
 * refreshable bend lookup. GetProperties sets up an accordion-style entry page.
 */
using System;
using System.Collections;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class PspjjknControl : PspjControl, IDataControlUIEntry
    {
        public PspjjknControl() : base() 
        {
            XMLName = "Pspj";
        }

        /// <summary>
        /// The label argument is ignored; rows always come from the "Spjjkn" statement under
        /// XMLName.
        /// </summary>
        public IList View(string label)
        {
            return base.View(XMLName, "Spjjkn", this);
        }

        #region filter tree
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hash = new HashTableofParameterRow();
            hash.Add(ParameterRowValid49.GetRowLookupUnitkeySUB(page, this));
            hash.Add(ParameterRowValid49.GetRowLookupBend(page, this).SetAllowRefresh(true), 1);
            return (hash);
        }
        #endregion

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleFilter = "Puskesmas";
            prop.TitlePage = "SPJ JKN";
            prop.TitleList = "SPJ JKN";
            prop.ModePage = ModePage.ENTRY;
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.PrimaryKeys = new string[] { "Unitkey", "Nospj" };
            prop.FindFields = new string[] { "Nomor", "Tanggal", "No Pengesahaan", "Keterangan" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Kdtahap", "Idxkode" };
            prop.WidthForm = "80%";
            prop.AllowNulls = new string[] { "Keterangan" };
            prop.ModeGrid = ModeGrid.ENTRY;
            prop.EntryStyle = EntryStyle.ACCORDIAN;
            // RefreshFilter is on only when Idxkode is 2.
            prop.RefreshFilter = this.Idxkode == 2;
            // True only when the "superuser" setting is exactly "Y". The next line copies it onto
            // this control as well, so it is set on both the returned properties and the control.
            prop.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            this.ForceOtentikasi = prop.ForceOtentikasi;
            return (prop);
        }
    }
}
