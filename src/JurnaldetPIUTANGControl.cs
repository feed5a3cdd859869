/*
 * Reuses the Jurnaldetjur XML definition and loads journal detail rows only through the
 * Integrasi_Piutang query, whatever the inherited state holds.
 */
using System;
using System.Collections;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for JurnaldetPIUTANGControl.
	/// </summary>
	[Serializable()]
	public class JurnaldetPIUTANGControl : JurnaldetjurControl
	{
		public JurnaldetPIUTANGControl()
		{
			this.XMLName="Jurnaldetjur";
		}

        public IList View(string label)
        {
            IList li = null;
            li=View("Integrasi_Piutang", this);
            return li;
        }
	}
}
