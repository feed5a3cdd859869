/*
 * Picks which named query fills the journal detail grid, using the Kdstatus, Idxkode, Unitkey and
 * Jenis values inherited from JurnaldetjurControl. It returns the rows from the two-argument View.
 */
using System;
using System.Collections;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for Jurnaldet64Control.
	/// </summary>
	[Serializable()]
	public class Jurnaldet64Control : JurnaldetjurControl
	{
		public Jurnaldet64Control()
		{
			this.XMLName="Jurnaldetjur";
		}

        public IList View(string label)
        {
            // Kjenis is forced to 3 before any query runs, whatever an earlier call left there.
            Kjenis = 3;
            IList ListJur = null;
            if (Kdstatus == "24" && Idxkode == 2)
            {
                ListJur = View("Det" + this.Jenis + "Keg", this);
            }
            else if (Idxkode == 4 && Unitkey.Trim() == Unitkeypar)
            {
                ListJur = View("Pot" + Jenis + "Ppkd", this);
            }
            else if (Idxkode == 0 && Jenis == "STS")
            {
                ListJur = View("DetTransfer", this);
            }
            else
            {
                ListJur = View("Det" + this.Jenis, this);
            }
            return ListJur;
        }
	}
}
