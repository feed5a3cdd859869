/*
 * Keeps the Jurnaldetjur XML definition of the base control. View ignores the label and the
 * inherited status, index and Jenis fields, and always reads the Int_Penyusutan query.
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
	/// Summary description JurnaldetPenyusutanControl.
	/// </summary>
	[Serializable()]
	public class JurnaldetPenyusutanControl : JurnaldetjurControl
	{
		public JurnaldetPenyusutanControl()
		{
            this.XMLName = "Jurnaldetjur";   
		}
        public IList View(string label)
        {
            IList li = null;
            li = View("Int_Penyusutan", this);
            return li;
        }
    }
}
