/*
 * Gives the inherited JpenutupControl screen the title "Jurnal Penutup Surplus/Defisit LRA".
 * Saving and listing stay with the base class.
 */
using System;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Jpenutup3Control : JpenutupControl, IDataControlUIEntry
    {
        #region IDataControlUIEntry Members

        /// <summary>
        /// Because the class re-declares IDataControlUIEntry, interface calls use this method. It
        /// keeps the base properties and only replaces both titles.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Jurnal Penutup Surplus/Defisit LRA";
            properties.TitleList = "Jurnal Penutup Surplus/Defisit LRA";
            return properties;
        }

        #endregion
    }
}
