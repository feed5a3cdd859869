/*
 * Routes insert, view, delete and update for these detail rows through the base control's
 * two-argument overloads, always naming the "Rkmdetb" mapping, and sets Mtgkey from the page key
 * before inserting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RkmdetbnaControl : RkmdetbControl
    {
        public void Insert(string label)
        {
            // The key is split on "-" with empty parts dropped, so a key such as "A1-7" gives
            // pk[0] "A1" and Mtgkey "A1"; a key made only of dashes leaves pk empty and pk[0]
            // throws.
            string[] pk = this.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = pk[0].Trim();

            this.Insert("Rkmdetb", label);
        }

        public IList View(string label)
        {
            return this.View("Rkmdetb", label);
        }

        public int Delete(string label)
        {
            return this.Delete("Rkmdetb", label);
        }

        public int Update(string label)
        {
            return this.Update("Rkmdetb", label);
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            return prop;
        }
    }
}
