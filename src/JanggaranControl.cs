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
    /// Budget journal screen; reuses the closing-journal base and overrides only the XML name, the
    /// post-insert transfer step and the titles.
    /// </summary>
    [Serializable]
    public class JanggaranControl : JpenutupControl, IDataControlUIEntry
    {
        public  JanggaranControl()
        {
            // Points this screen at the "Bktmem" definition instead of whatever the base sets.
            XMLName = "Bktmem";
        }
        #region IDataControlUIEntry Members

        public new void Insert(string label)
        {
            // The transfer runs only after the base insert has completed, so a failed insert never
            // triggers it. The row is saved as a memorial, without the closing transfer of
            // JpenutupControl.Insert.
            ((BktmemControl)this).Insert(label);
            if (Pemdaid)
            {
            	ExecSP("TransferJurang");
            }
        }

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Jurnal Anggaran";
            properties.TitleList = "Jurnal Anggaran";
            return properties;
        }

        #endregion
    }
}
