/*
 * A PspjControl variant that works under the "Pspj" XML name set in its constructor. Its filters
 * are a unit lookup and a bend lookup marked with SetAllowRefresh(true).
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class PspjbtlControl : PspjControl, IDataControlUIEntry
    {
        public PspjbtlControl()
            : base()
        {
            XMLName = "Pspj";
        }

        #region filter tree
        /// <summary>
        /// The bend row is added with a second argument of 1, which the unit row does not get.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hash = new HashTableofParameterRow();
            hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this));
            hash.Add(ParameterRowValid49.GetRowLookupBend(page, this).SetAllowRefresh(true), 1);
            return (hash);
        }

        #endregion
    }
}
