/*
 * Gives the inherited JpenutupControl screen the title "Jurnal Penutup LRA". Everything else,
 * inserts included, comes from the base class.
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
    public class Jpenutup2Control : JpenutupControl, IDataControlUIEntry
    {
        #region IDataControlUIEntry Members

        /// <summary>
        /// IDataControlUIEntry calls land here because the interface is re-implemented. Only the
        /// two titles on the base properties change.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Jurnal Penutup LRA";
            properties.TitleList = "Jurnal Penutup LRA";
            return properties;
        }

        #endregion
    }
}
