/*
 * Proof-type control for STS entries in the cash book; it saves through the Bkusts statements and
 * offers a helper that totals an STS's detail amounts.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CoreNET.Common.Base;
using CoreNET.Common;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using CoreNET.Common.DataAccess;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkustsControl : BkupenerimaanControl, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        public BkustsControl()
        {
            XMLName = "Bkusts";
        }

        #region IDataControl Members

        /// <summary>
        /// Calls the two-argument base overload with XMLName "Bkusts"; the one-argument
        /// BkupenerimaanControl.Insert would instead dispatch on Jenis and create another
        /// proof-type control.
        /// </summary>
        public new void Insert(string label)
        {
            base.Insert(XMLName, label);
        }

        /// <summary>
        /// Update and Delete follow the same pattern, so calls reaching them through IDataControl
        /// or by reflection stay on the Bkusts statements.
        /// </summary>
        public new int Update(string label)
        {
            return base.Update(XMLName, label);
        }
        public new int Delete(string label)
        {
            return base.Delete(XMLName, label);
        }
        #endregion

        /// <summary>
        /// Sums the "Nilai" totals of the four detail lists (Rkmdetd, Rkmdetr, Rkmdetrtl, Rkmdetb)
        /// selected by the STS number in Nobukti and by Unitkey, and writes the sum into the
        /// argument's Nilai; for example 100 + 0 + 50 + 25 gives 175.
        /// </summary>
        public static void SetNilai(BkupenerimaanControl cBkusts)
        {
            decimal n = new decimal(0);

            RkmdetdControl cRkmdetd = new RkmdetdControl();
            cRkmdetd.Nosts = cBkusts.Nobukti;
            cRkmdetd.Unitkey = cBkusts.Unitkey;
            cRkmdetd.Parameter = new BaseParameter();
            decimal nilaid = UtilityBO.GetTotal("All", cRkmdetd , "Nilai");
            n += nilaid;

            RkmdetrControl cRkmdetr = new RkmdetrControl();
            cRkmdetr.Nosts = cBkusts.Nobukti;
            cRkmdetr.Unitkey = cBkusts.Unitkey;
            cRkmdetr.Parameter = new BaseParameter();
            decimal nilair = UtilityBO.GetTotal("All", cRkmdetr, "Nilai");
            n += nilair;


            RkmdetrtlControl cRkmdetrtl = new RkmdetrtlControl();
            cRkmdetrtl.Nosts = cBkusts.Nobukti;
            cRkmdetrtl.Unitkey = cBkusts.Unitkey;
            cRkmdetrtl.Parameter = new BaseParameter();
            decimal nilairtl = UtilityBO.GetTotal("All", cRkmdetrtl, "Nilai");
            n += nilairtl;

            RkmdetbControl cRkmdetb = new RkmdetbControl();
            cRkmdetb.Nosts = cBkusts.Nobukti;
            cRkmdetb.Unitkey = cBkusts.Unitkey;
            cRkmdetb.Parameter = new BaseParameter();
            decimal nilaib = UtilityBO.GetTotal("All", cRkmdetb, "Nilai");
            n += nilaib;

            cBkusts.Nilai = n;
        }        
    }
}
