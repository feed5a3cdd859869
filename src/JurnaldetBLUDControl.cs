/*
 * Binds the journal detail control to the Jurnaldetjur XML definition. View always loads the query
 * named Real_blud, whatever the label or the inherited Kdstatus, Idxkode and Jenis values.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for JurnaldetBLUDControl.
	/// </summary>
	[Serializable()]
	public class JurnaldetBLUDControl : JurnaldetjurControl
	{
		public JurnaldetBLUDControl()
		{
            this.XMLName = "Jurnaldetjur";   
		}
        public IList View(string label)
        {
            IList li = null;
            li = View("Real_blud", this);
            return li;
        }
    }
}
