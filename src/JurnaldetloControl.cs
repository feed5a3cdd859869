/*
 * Variant of the journal detail control whose View chooses among fewer queries than
 * JurnaldetjurControl.View for SESSION_LINK2 tabs 1 to 3. It first sets Kjenis from the request id
 * prefix. A link value outside 1 to 3 returns null.
 */
using System;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for JurnaldetloControl.
	/// </summary>
	[Serializable()]
	public class JurnaldetloControl : JurnaldetjurControl
	{
		public JurnaldetloControl()
		{
            this.XMLName = "Jurnaldetjur";
        }

        public IList View(string label)
        {
            if (GetAdapter().Request["id"].StartsWith("504"))
            {
                Kjenis = 1;
            }
            if (GetAdapter().Request["id"].StartsWith("505") || GetAdapter().Request["id"].StartsWith("507"))
            {
                Kjenis = 2;
            }
            IList ListJurdet = null;
            int intLink = int.Parse(GetAdapter().Session[ConstantApp.SESSION_LINK2].ToString());
            switch (intLink)
            {
                case 1:
                    // Unlike the base class, link 1 uses the activity query for status 24 alone
                    // with Idxkode 2, without comparing units. It sends Idxkode 4 rows of the
                    // Unitkeypar unit to Pot plus Jenis plus Ppkd. Example: Jenis "SP2D", Idxkode
                    // 4 and a matching unit give "PotSP2DPpkd".
                    if (Kdstatus == "24" && Idxkode == 2)
                    {
                        ListJurdet = View("Det" + this.Jenis + "Keg", this);   
                    }
                    else if (Idxkode == 4 && Unitkey.Trim() == Unitkeypar)
                    {
                        ListJurdet = View("Pot" + Jenis + "Ppkd", this);
                    }
                    else if (Idxkode == 0 && Jenis == "STS")
                    {
                        ListJurdet = View("DetTransfer", this);
                    }
                    else
                    {
                        ListJurdet = View("Det" + this.Jenis, this);
                    }
                    break;
                case 2:
                    if (Idxkode == 4)
                    {
                        ListJurdet = View("Pot" + this.Jenis, this);
                    }
                    else
                    {
                        ListJurdet = View("Pjk" + this.Jenis, this);
                    }
                    break;
                case 3:
                    // Link 3 always reads Pjk plus Jenis, whatever Idxkode or Kjenis hold.
                    ListJurdet = View("Pjk" + this.Jenis, this);
                    break;
            }
            return ListJurdet;
        }
	}
}
