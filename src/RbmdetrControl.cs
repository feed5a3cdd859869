/*
 * Exposes the inherited load, insert, update and delete operations of RbmdetControl through
 * IDataControlUIEntry, passing each label unchanged to the base class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Talteno.Valid49.UI;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RbmdetrControl : RbmdetControl, IDataControlUIEntry
    {
        /// <summary>
        /// Declared with new, so a call through an RbmdetrControl reference reaches this method,
        /// which returns the base result as is.
        /// </summary>
        new public BaseBO Load(String label)
        {
            return base.Load(label);
        }
        public void Insert(String label)
        {

            base.Insert(label);
        }

        public Int32 Update(String label)
        {
            return base.Update(label);
        }

        public Int32 Delete(String label)
        {
            return base.Delete(label);
        }

    }
}
