/*
 * Writes cash book entries under the "Bkubpk" statement set and keeps the linked BPK in step. Each
 * insert or update first runs the base write, then runs the BPK's "Sah" update with the same unit
 * key, number and a validation date. Each delete runs the BPK's "Draft" update instead.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Buku Kas BPK
	/// </summary>
    [Serializable]
    public class BkubpkControl : BkupengeluaranControl, IDataControlUIEntry
    {
        public BkubpkControl()
            : base()
        {
			XMLName = "Bkubpk";
        }

		public new IList View(string label)
		{
			IList items =  base.View(label);
		    return items;
		}

        public new BaseBO Load(string label)
        {
            BaseBO bo = base.Load(label);
            return bo;
        }


        public new void Insert(string label)
        {
            base.Insert(XMLName, label);
            // The BPK is matched by Unitkey and by this entry's Nobukti, so both must be set
            // before the call.
            BpkControl b = new BpkControl();
            b.Unitkey = Unitkey;
            b.Nobpk   = Nobukti;
            // yg di insert tanggal validasi kalau sudah 
            b.Tglvalid = Tglbkuskpd; 
            b.Update("Sah");
        }

        public new int Update(string label)
        {
            int n = base.Update(XMLName, label);
            BpkControl b = new BpkControl();
            b.Unitkey = Unitkey;
            b.Nobpk = Nobukti;
            // yg di insert tanggal validasi kalau sudah 
            b.Tglvalid = Tglbkuskpd;
            b.Update("Sah");
            return n;
        }
        
        public new int Delete(string label)
        {
            int n = base.Delete(XMLName, label);
            BpkControl b = new BpkControl();
            b.Unitkey = Unitkey;
            b.Nobpk = Nobukti;
            b.Update("Draft");
            return n;
        }

    }
}
