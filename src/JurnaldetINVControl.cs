/*
 * Reuses the Jurnaldetjur XML definition. View always loads the Real_inv query, whatever the label
 * or the inherited Kdstatus, Idxkode and Jenis values hold.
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
	/// Summary description JurnaldetINVControl.
	/// </summary>
	[Serializable()]
	public class JurnaldetINVControl : JurnaldetjurControl
	{
		public JurnaldetINVControl()
		{
            this.XMLName = "Jurnaldetjur";   
		}
        public IList View(string label)
        {
            IList li = null;
            li = View("Real_inv", this);
            return li;
        }
    }
}
