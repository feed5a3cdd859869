/*
 * Reuses BkrkmControl's record logic under the XML name "Bkrkm". Its GetProperties keeps the
 * parent's settings but sets ModePage to 21 only when the request id parses to exactly 5070602,
 * and to 26 otherwise.
 */
using System;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkrkmLOControl : BkrkmControl
    {
        public BkrkmLOControl() : base()
        {
            this.XMLName = "Bkrkm";
        }
        #region IDataControlUI Members

        public new CoreNET.Common.UI.IProperties GetProperties()
        {
            CoreNET.Common.UI.ViewListProperties vp= (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
            vp.ModeGrid = 6;
            vp.ModePage = long.Parse(base.GetAdapter().Request["id"]) == 5070602 ?
                    21 : 26;

            return vp;
        }

        #endregion
    }
}
