/*
 * Variant of BeritaControl with the same "Berita" XMLName and behaviour, except that listing goes
 * through the "Banonbm" view.
 */
using System;
using System.Collections.Generic;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using System.Web.UI.WebControls;
using System.Web.UI;
using CoreNET.Common.Base;
using System.Web;

namespace Talteno.Valid49.BO {
	#pragma warning disable 1591
	[Serializable()]
	public class BeritanonbmControl: BeritaControl , IDataControlUI, IDataControl
    {
		
		public BeritanonbmControl() : base()
        {
            XMLName = "Berita";
		}

        /// <summary>
        /// Ignores label and always passes "Banonbm" with this instance.
        /// </summary>
        public System.Collections.IList View(string label = "")
        {
            return base.View("Banonbm", this);
        }
	}
	#pragma warning restore 1591
}
