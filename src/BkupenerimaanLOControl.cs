/*
 * Gives the LO journal screen its own entry form and titles on top of BkupenerimaanControl,
 * keeping its list, save and lookup behaviour.
 */
using System;

using CoreNET.Common.Base;
using CoreNET.Common;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Web;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkupenerimaanLOControl : BkupenerimaanControl, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        public BkupenerimaanLOControl()
            : base()
        {
            XMLName = "Bkupenerimaan";
        }

        #region IDataControlUIEntry Members


        /// <summary>
        /// There is no Jenis row and no dependence on page mode or super user: the BKU number is
        /// always enabled, while the date, proof lookup and memo get the flags the base uses when
        /// modeEntri is false, and Tanggal Valid is always shown.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();
            ht.Add(new ParameterRowTextBox(page, this, "Nobku=No. BKU", false, 50).SetEnable(true));
            ht.Add(new ParameterRowDate("Tglbkuskpd=Tanggal BKU", this, false));

            if (WebsetControl.GetValset(GetAdapter(), "tglsp2d").Equals("T"))
            {
                ht.Add(ParameterRowValid49.GetRowLookupBuktiBkubend(page, this, true).SetAllowRefresh(true));
            }
            else
            {
                ht.Add(ParameterRowValid49.GetRowLookupBuktiBkubendnoval(page, this, true).SetAllowRefresh(true));
            }
            ht.Add(new ParameterRowMemo(page, this, "Uraian", false, 0));
            ht.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this));
            
            return ht;
        }
        /// <summary>
        /// Hidden with new and reached through the re-listed interface; only the titles differ from
        /// the base result.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties rv = (ViewListProperties)base.GetProperties();
            rv.TitlePage = "Jurnal Penerimaan dan Penyetoran LO";
            rv.TitleList = "Jurnal Penerimaan dan Penyetoran LO";
            return rv;
        }


        #endregion
    }
}
