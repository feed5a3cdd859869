/*
 * Shows journals titled "Jurnal Eliminasi". The constructor sets XMLName to "Bktmem", and Insert
 * is not redeclared, so rows are saved through the insert inherited from JpenutupControl.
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
    public class JeliminasiControl : JpenutupControl, IDataControlUIEntry
    {
        public  JeliminasiControl()
        {
            XMLName = "Bktmem";
        }
        #region IDataControlUIEntry Members

        /// <summary>
        /// Interface calls reach this `new` method because the class re-implements
        /// IDataControlUIEntry. It edits only the two titles on the base properties.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Jurnal Eliminasi";
            properties.TitleList = "Jurnal Eliminasi";
            return properties;
        }

        #endregion
    }
}
