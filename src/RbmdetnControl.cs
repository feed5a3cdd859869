/*
 * Exposes RbmdetControl's inherited Load, Insert, Update and Delete as the IDataControlUIEntry
 * members: each hiding method passes its label straight to the base implementation and returns its
 * result unchanged.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RbmdetnControl : RbmdetControl, IDataControlUIEntry
    {

        #region IDataControlUIEntry Members
        public new BaseBO Load(string label)
        {
            return base.Load(label);
        }

        public new void Insert(string label)
        {
            base.Insert(label);
        }

        public new int Update(string label)
        {
            return base.Update(label);  
        }

        public new int Delete(string label)
        {
            return base.Delete(label);
        }

        #endregion
    }
}
