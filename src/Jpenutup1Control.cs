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
    /// <summary>
    /// Budget closing journal screen; differs from its base only in titles and the post-insert
    /// transfer.
    /// </summary>
    [Serializable]
    public class Jpenutup1Control : JpenutupControl, IDataControlUIEntry
    {
        #region IDataControlUIEntry Members

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Jurnal Penutup Anggaran";
            properties.TitleList = "Jurnal Penutup Anggaran";
            return properties;
        }

        public new void Insert(string label)
        {
            // "TransferJurang" runs only when Pemdaid is true and only after the row is saved. The
            // row is saved as a memorial, without the closing transfer of JpenutupControl.Insert.
            ((BktmemControl)this).Insert(label);
            if (Pemdaid)
            {
            	ExecSP("TransferJurang");
            }
        }

        #endregion
    }
}
