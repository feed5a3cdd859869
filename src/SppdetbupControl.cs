/*
 * A variant of SppdetbControl that sets XMLName to Sppdetb and hides Update, View, GetProperties
 * and both two-argument validators with new. Because hiding is not overriding,
 * SppdetbControl.Update still runs its own ValidateValue and ValidateTotal inside base.Update.
 * This class then applies its own check, which compares the summed amount with the value held in
 * an NskupControl record.
 */
namespace Talteno.Valid49.BO
{
    using CoreNET.Common.Base;
    using CoreNET.Common.UI;
    using System;
    using System.Collections;
    using System.Web;
    using Talteno.Valid49.Util;

    [Serializable]
    public class SppdetbupControl : SppdetbControl, IDataControlUI, IDataControl
    {
        public SppdetbupControl()
        {
            base.XMLName = "Sppdetb";
        }

        public new int Update(string label)
        {
            // base.Update here is SppdetbControl.Update, which has already written, validated and
            // possibly restored the row. This method then repeats the write-then-check cycle with
            // this class's validators, and a restore goes through the same base chain.
            int rows = base.Update(label);
            if (base.AllowSuperUser)
            {
                return rows;
            }
            if (rows > 0)
            {
                Exception exception;
                if ((exception = this.ValidateValue(base.GetAdapter(), 1)) != null)
                {
                    SppdetbControl control1 = (SppdetbControl) base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    base.Nilai = control1.Nilai;
                    rows = base.Update(label);
                    throw exception;
                }
                if ((exception = this.ValidateTotal(base.GetAdapter(), 1)) != null)
                {
                    SppdetbControl control2 = (SppdetbControl) base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    base.Nilai = control2.Nilai;
                    rows = base.Update(label);
                    throw exception;
                }
            }
            return rows;
        }

        public new IList View(string label)
        {
            IList microList = base.View(label);
            WebsetControl.GetValset(base.GetAdapter(), "rekup");
            return microList;
        }

        public new CoreNET.Common.UI.IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties) base.GetProperties();
            properties.TitleLinks = new string[] { "Pembebanan" };
            properties.ModePage = 0;
            if (SppControl.ModeDraft(this))
            {
                // In draft mode the grid mode is 4, unless Tglvalid passes IsSah for a user who is
                // not a super user; super users keep 4 either way.
                properties.ModeGrid = (CommonMethods.IsSah(base.Tglvalid) && !base.AllowSuperUser) ? 0 : 4;
            }
            else
            {
                properties.ModeGrid = 0;
            }
            return properties;
        }

        public new Exception ValidateTotal(HttpContext page, int n)
        {
            // Always returns null, so the total check in this class's Update never fails.
            return null;
        }

        public new Exception ValidateValue(HttpContext page, int n)
        {
            if ((n == 0) || base.AllowSuperUser)
            {
                return null;
            }
            // Besides the n is 0 and super-user cases, the check is skipped when the strictup web
            // setting is "Y".
            if (WebsetControl.GetValset(page, "strictup") == "Y")
            {
                return null;
            }
            decimal num = 0M;
            // Compares the Total-label sum of Nilai with the Nilai of the NskupControl record
            // loaded by PK for this Unitkey and Kdtahap; a sum of 12,000,000.00 against
            // 10,000,000.00 fails. Any exception, including a failed load, is discarded, and the
            // check passes.
            try
            {
                num = CoreNET.Common.Base.UtilityBO.GetTotal("Total", this, "Nilai");
                NskupControl control = new NskupControl();
                control.Unitkey = base.Unitkey;
                control.Kdtahap = base.Kdtahap;
                ((BaseDataControl) control).Load("PK");
                if (num > control.Nilai)
                {
                    return new Exception("Total UP untuk SKPD ini (" + num.ToString("#,##0.00") + ") melebihi nilai yang ditentukan di SK UP (" + control.Nilai.ToString("#,##0.00") + ")");
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
