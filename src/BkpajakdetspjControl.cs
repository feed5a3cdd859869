/*
 * Shows the tax detail grid for the "Spj" query: it reuses BkpajakdetControl's keys, columns and
 * entry rows, but always loads "Spj" and shows rows read-only.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Collections.Generic;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// To let this class serializable, its members also has to be serializable too
    /// </summary>
    [Serializable]
    public class BkpajakdetspjControl : BkpajakdetControl, IDataControlUI
    {
        /// <summary>
        /// The new keyword hides the base methods rather than overriding them, so a caller holding
        /// this object as BkpajakdetControl gets the base View and GetProperties. The label
        /// argument and the request id are ignored.
        /// </summary>
        public new IList View(string label)
        {
            IList list = base.View("Spj");
            return list;
        }

        public new IProperties GetProperties()
        {
            // The base call still sets titles and id-based modes; the mode lines after it replace
            // whatever the base chose.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            //---------------
            properties.ModeGrid = MGrid.View;
            properties.ModePage = MPage.Page;

            return properties;
        }
    }
}
