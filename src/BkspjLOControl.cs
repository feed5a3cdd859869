/*
 * Reuses the accountability header under XML name "Bkspj"; only the page mode changes, to view
 * when the request id parses to exactly 5070603 and to edit grid otherwise, and a non-numeric id
 * makes Int64.Parse throw.
 */
using System;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkspjLOControl : BkspjControl
    {
        #region Constructors
        public BkspjLOControl()
        {
            base.XMLName = "Bkspj";
        }
        #endregion

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.ModeGrid = (int) ModeActionGrid.ForAddEdit;
            p.ModePage = (Int64.Parse(GetAdapter().Request["id"]) == 5070603) ? PageMode.View : PageModeDefault.EditGrid;
            return p;
        }
    }

}
