/*
 * Shows a journal detail sub-grid on top of JurnaldetControl under XMLName "Jurnaldet". It sets
 * its position and Nojetra from a session link value, shows code, description and amount
 * read-only, and loads rows only when Reff is 4.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class JurnaldetdetControl : JurnaldetControl, IDataControlUI
    {
        #region Constructor
        public JurnaldetdetControl()
        {
            this.XMLName = "Jurnaldet";
        }
        #endregion

        // Set Primary keys
        public void SetPageKey(HttpContext page)
        {
            try
            {
                // The base keys come from HttpContext.Current, not from page; the session read
                // below uses page.
                base.SetPageKey(HttpContext.Current);

                // SESSION_LINK3 must hold an integer string: "1" gives Position 1 and Nojetra
                // "21", and any other number gives "23". A missing or non-numeric value is
                // swallowed, leaving the base keys set and Position and Nojetra unchanged.
                int k = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
                this.Position = k;
                this.Nojetra = (k == 1) ? "21" : "23";
            }
            catch (Exception) { }
        }

        // Columns
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return columns;
        }

        // Property
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            //---------------
            properties.TitleList = "Rincian Kegiatan";
            properties.ModeGrid = MGrid.View;
            properties.ModePage = MPage.Page;
            properties.TitleLinks = new string[] { "Pembebanan" };

            return properties;
        }

        // Customs
        public IList View(string label)
        {
            IList list = null;
            // Any other Reff returns null. For Reff 4, Jenis becomes "SP2D" and the query label
            // becomes "DetSP2DKegDet", run with this object as the filter.
            if (this.Reff == 4)
            {
                this.Jenis = "SP2D";
                list = base.View("Det" + this.Jenis + "KegDet", this);
            }
            return list;
        }
    }
}
