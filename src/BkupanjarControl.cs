/*
 * Saves a Bkupanjar entry through the inherited data methods under the Bkupanjar XML name and
 * keeps the matching panjar record in step. Each insert or update copies Tglbkuskpd into that
 * record's Tglvalid, and each delete runs its Draft statement instead.
 */
using System;
using System.Collections;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using CoreNET.Common;

namespace Talteno.Valid49.BO
{
    #region CLASSFILE
    [Serializable]
    public class BkupanjarControl : BkupengeluaranControl, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        public BkupanjarControl() : base() {
            base.XMLName = "Bkupanjar";
        }

        public new IList View(string label)
        {
            return base.View(label);
        }
        public new BaseBO Load(string label)
        {
            return base.Load(label);
        }
        public new void Insert(string label)
        {
            base.Insert(XMLName, label);
			// The panjar record is picked by Unitkey and by this entry's Nobukti used as Nopanjar,
			// so both are set before its update.
			PanjarControl pctrl = new PanjarControl();
			pctrl.Unitkey = Unitkey;
			pctrl.Nopanjar = Nobukti;
			pctrl.Tglvalid = Tglbkuskpd;
			pctrl.Update("Tglvalid");
        }
        public new int Update(string label)
        {
			int i = base.Update(XMLName, label);
			PanjarControl pctrl = new PanjarControl();
			pctrl.Unitkey = Unitkey;
			pctrl.Nopanjar = Nobukti;
			pctrl.Tglvalid = Tglbkuskpd;
			pctrl.Update("Tglvalid");
			return i;
        }
        public new int Delete(string label)
        {
			int i = base.Delete(XMLName, label);
			PanjarControl pctrl = new PanjarControl();
			pctrl.Unitkey = Unitkey;
			pctrl.Nopanjar = Nobukti;
			pctrl.Update("Draft");	// draft
			return i;
        }
	}
    #endregion
}
