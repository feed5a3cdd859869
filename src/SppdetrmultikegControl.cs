/*
 * Edits the rows under one multi-activity SPP detail, reusing SppdetrControl with the "Sppdetr"
 * name. SetPageKey fixes Nojetra to "21". GetProperties gives grid mode 6 only in draft mode
 * before IsSah(Tglvalid) is true.
 */
using System.Collections;
using System;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SppdetrmultikegControl : SppdetrControl, IDataControlUI
    {
        public SppdetrmultikegControl() : base()
        {
            XMLName = "Sppdetr";
        }

        public new IList View(string label)
        {
            return base.View(label);
        }

        public new void SetPageKey(HttpContext page)
        {
            try
            {
                // If base.SetPageKey throws, the exception is swallowed and Nojetra is not set.
                base.SetPageKey(HttpContext.Current);
                Nojetra = "21";
            }
            catch (Exception)
            {
            }
        }

        public new IProperties GetProperties()
        {
            ViewListProperties ret = (ViewListProperties)base.GetProperties();
            ret.TitleList = "Rincian Rekening";
            ret.ReadOnlyFields = new string[] { "Unitkey", "Nospp", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tgspp", "Tglsko", "Kdtahap", "Kdkegunit" };
            ret.ModePage = 22;
            ret.RefreshParent = true;
            if (SppControl.ModeDraft(this))
            {
                // Page mode is 22 in every case; only the grid mode changes.
                ret.ModePage = Utility49.IsSah(this.Tglvalid) ? 22 : 22;
                ret.ModeGrid = Utility49.IsSah(this.Tglvalid) ? 0 : 6;
            }
            else
            {
                ret.ModePage = 22;
                ret.ModeGrid = 0;
            }
            return ret;
        }
    }
}
