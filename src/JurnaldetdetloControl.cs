/*
 * Loads activity-level journal details without consulting any session link. View sets Kjenis from
 * the request id prefix, fixes Jenis to SP2D and always queries DetSP2DKegDet.
 */
using System;
using System.Collections;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for JurnaldetdetloControl.
	/// </summary>
	[Serializable()]
	public class JurnaldetdetloControl : JurnaldetdetjurControl
	{
		public JurnaldetdetloControl()
		{
			this.XMLName="Jurnaldetjur";
		}
        public IList View(string label)
        {
            // Ids starting 504 give Kjenis 1, and 505 or 507 give 2. Any other id keeps the
            // previous Kjenis.
            if (GetAdapter().Request["id"].StartsWith("504"))
            {
                Kjenis = 1;
            }
            if (GetAdapter().Request["id"].StartsWith("505") || GetAdapter().Request["id"].StartsWith("507"))
            {
                Kjenis = 2;
            }

            Jenis = "SP2D";
            return View("Det" + this.Jenis + "KegDet", this);
        }
	}
}
