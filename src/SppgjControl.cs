/*
 * A subclass of SppControl bound to the "Spp" mapping whose View passes the caller's label
 * straight through to the base query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SppgjControl : SppControl, IDataControlUIEntry
    {
        public SppgjControl()
        {
            XMLName = "Spp";
        }  

  

        public IList View(string label)
        {
            IList objlst = base.View(label);
            return objlst;
        }

    }
}
