/*
 * Reuses the monthly cash-plan control for non-budget RKA lines and changes only the page titles
 * and the link list. Data, updating and grid rules come unchanged from RaskblnbControl, with the
 * mapping pinned to "Raskblnb".
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;



namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for RaskblnbnaControl
	/// </summary>
	[Serializable]
	public class RaskblnbnaControl : RaskblnbControl, IDataControlUI
	{
        public RaskblnbnaControl()
        {
            XMLName = "Raskblnb";
		}

        #region IDataControlUI Members

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "RKA - Non Anggaran";
            p.TitleList = "Rincian RKA Non Anggaran";
            p.TitleLinks = new[] { "Penjabaran", "Anggaran Kas" };
            return p;
        }

        #endregion
	}
}
