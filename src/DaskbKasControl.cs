/*
 * Shows an account's cash budget by period as a view-only list, reusing the monthly budget
 * control's fields and saves. View picks the monthly or quarterly query from the period setting.
 * SetFilterKey copies the parent row's keys before the list is shown. The property and column
 * overrides remove every grid command and reduce the columns to code, name and amount.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DaskbKasControl : DaskblnbControl
    {        
        /// <summary>
        /// Uses the same XMLName value as DasktrwbControl, "Daskblnb", so both read their
        /// statements under that one name.
        /// </summary>
        public DaskbKasControl()
        {
            this.XMLName = "Daskblnb";
        }

        /// <summary>
        /// Hides the base View instead of overriding it, so only calls made through this type reach
        /// it. The label argument is ignored: the query is "Kas" when the period setting is monthly
        /// and "KasTrw" otherwise. base.View still flags the last row as selected.
        /// </summary>
        public new System.Collections.IList View(string label)
        {
            System.Collections.IList result = null;
            if (WebsetControl.IsPeriodBulan(GetAdapter()))
            {
                result = base.View("Kas");
            }
            else
            {
                result = base.View("KasTrw");
            }
            return result;
        }

        /// <summary>
        /// Returning null reports no error, so every entry passes.
        /// </summary>
        public override Exception ValidateValue(HttpContext page)
        {
            return null;
        }

        /// <summary>
        /// ValidatedCol and Footers are set on top of the base properties, and the page and grid
        /// modes replace the draft-dependent grid mode chosen in the base.
        /// </summary>
        public override IProperties GetProperties()
        {
            ViewListProperties lp = (ViewListProperties)base.GetProperties();
            lp.ValidatedCol = 4;
            lp.ModePage = CoreNET.Common.UI.Mode.Page.READ_NO_ENTRY;
            lp.ModeGrid = CoreNET.Common.UI.Mode.Grid.COMMAND_NONE;
            lp.Footers = new int[] { 0, 2, 1 };
            lp.TitleLinks = new string[] { "Anggaran Kas" };


            return lp;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection tbfs = new DataControlFieldCollection();
            tbfs.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String)));
            tbfs.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            tbfs.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
            return tbfs;
        }

        /// <summary>
        /// Reads each key by reflection, so any parent type with these properties works. If bo
        /// lacks one of them or it has another type, the catch swallows the error. The later
        /// assignments and base.SetFilterKey are then skipped, and the fields set so far keep their
        /// new values.
        /// </summary>
        public new void SetFilterKey(BaseBO bo)
        {
            try
            {
                this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                this.Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
                // The parent's Kode "61" lists the 6.1 accounts, any other the 6.2 ones.
                this.Prefix = (string)bo.GetType().GetProperty("Kode").GetValue(bo, null) == "61" ? "6.1" : "6.2";
                this.Idxdask = (string)bo.GetType().GetProperty("Idxdask").GetValue(bo, null);
                base.SetFilterKey(bo);
            }
            catch (Exception)
            {
            }
        }
    }
}
