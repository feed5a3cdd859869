/*
 * Forwards Load, Insert, Update and Delete unchanged to the inherited RbmdetControl methods. The
 * new declarations only hide them, passing each label through and returning the base result.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RbmdetbControl: RbmdetControl
    {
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
    }
}
