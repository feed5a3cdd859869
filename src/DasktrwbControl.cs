/*
 * Lets the cash plan be entered by quarter while still storing monthly rows, reusing the monthly
 * control and its "Daskblnb" XML name. Update expands one quarter into its three months and sends
 * each month through the monthly Update. GetProperties and GetColumns relabel the list for
 * quarters and switch the view query to "Trw".
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using System.Collections;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class DasktrwbControl : DaskblnbControl
    {
        public DasktrwbControl()
        {
            this.XMLName = "Daskblnb";
        }

         /// <summary>
         /// Sets Selected on the last returned row through reflection, as the base View also does.
         /// An empty list comes back unchanged.
         /// </summary>
         public override IList View(string label)
        {
            IList result = base.View(label);
            for (int i = 0; i < result.Count; i++)
            {
                if (i == result.Count - 1)
                {
                    result[i].GetType().GetProperty("Selected").SetValue(result[i], true, null);
                }
            }

            return result;
        }

        /// <summary>
        /// Treats Kd_bulan as a quarter number: quarter 2 gives akt 6, so months 4 and 5 are saved
        /// as 0 and month 6 gets the entered Nilai. Each save goes through DaskblnbControl.Update,
        /// which rebalances the final month and changes Kd_bulan and Nilai. The loop therefore
        /// resets both from blnL and the saved nilai before each call.
        /// </summary>
        public int Update(string label)
        {
            int row = 0;

            int akt = this.Kd_bulan * 3;
            int blnL = akt - 2;
            decimal nilai = this.Nilai;

            while (blnL <= akt)
            {
                this.Kd_bulan = blnL;
                // The post-increment compares the month just assigned, then advances blnL for the
                // loop test.
                this.Nilai = blnL++ < akt ? 0 : nilai;
                row += base.Update(label);
            }

            return row;
        }

        public override IProperties GetProperties()
        {
            ViewListProperties lp = (ViewListProperties)base.GetProperties();
            lp.TitleList = "NILAI REKENING";
            lp.TitleFilter = "NILAI REKENING";

            lp.StatementLabelForDeleteList = "";
            lp.StatementLabelForLoadList = "PK";
            lp.StatementLabelForSaveList = "";
            lp.StatementLabelForViewList = "Trw";
            lp.FindFields = new string[] { "Kode", "Uraian" };

            lp.ReadOnlyFields = new string[] {     	
		        "Kd_bulan"
                ,"Kdtahap"
                ,"Mtgkey"
                ,"Unitkey"
                ,"Kdper"
                ,"Nmper"
                ,"Ket_bulan"
            };
            lp.WidthForm = "80%";
            lp.ModePage = CoreNET.Common.UI.Mode.Page.READ_NO_ENTRY;
            lp.Footers = new int[] { 0, 2, 1 };
            lp.PageSize = UtilityDb.JML_PERIODE_BULAN;

            return lp;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection tbfs = new DataControlFieldCollection();
            tbfs.Add(Fields.GetTextBoundField("Kd_bulan=Triwulan", typeof(String), 10));
            tbfs.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
            tbfs.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
            return tbfs;
        }
    }
}
