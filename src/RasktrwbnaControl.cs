/*
 * A non-budget RKA variant of the quarterly control that only swaps page titles and links.
 * Quarter-to-month updating, the "Trw" view statement and the read-only fields come unchanged from
 * RasktrwbControl.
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
	/// Summary description for RasktrwbnaControl
	/// </summary>
	[Serializable]
	public class RasktrwbnaControl : RasktrwbControl, IDataControlUI
	{
        public RasktrwbnaControl()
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
