/*
 * Writes a record through the inherited BkupenerimaanControl under the XML name "Bkutbp", then
 * builds a TbpControl keyed by Unitkey and Nobukti and calls its Update. Insert and update use
 * label "Sah" and pass Tglbkuskpd as Tglvalid, while delete uses "Draft". The base write always
 * runs first, so if it throws, the TbpControl is not updated.
 */
using System;
using System.Data .SqlClient ;
using CoreNET.Common.Base ;
using CoreNET.Common.UI;
using CoreNET.Common;
using Talteno.Valid49.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	/// <summary>
	///	 Class BkutbpControl
	/// </summary>
	[Serializable]
    public class BkutbpControl: BkupenerimaanControl ,IDataControlUIEntry 
    {
        
        public BkutbpControl()
            : base()
        {
            this.XMLName = "Bkutbp";
        }

        public void Insert(string label)
        {
            base.Insert(XMLName, label);
            TbpControl dc = new TbpControl();
            dc.Unitkey = this.Unitkey;
            dc.Notbp = this.Nobukti;
            dc.Tglvalid = this.Tglbkuskpd;
            dc.Update("Sah");
        }


        public Int32 Update(string label)
        {
            Int32 i = base.Update(XMLName, label);
            TbpControl dc = new TbpControl();
            dc.Unitkey = this.Unitkey;
            dc.Notbp = this.Nobukti;
            dc.Tglvalid = this.Tglbkuskpd;
            dc.Update("Sah");
            return i;
        }

        public Int32 Delete(string label)
        {
            Int32 i = base.Delete(XMLName, label);
            TbpControl dc = new TbpControl();
            dc.Unitkey = this.Unitkey;
            dc.Notbp = this.Nobukti;
            // Tglvalid is not set before the "Draft" update, unlike Insert and Update.
            dc.Update("Draft");
            return i;
        }
    }
}
