/*
 * Shows and saves the period rows of DaskblnrtlControl as quarters. Update turns the quarter
 * number in Kd_bulan into its three months and saves each one through the monthly Update.
 * GetProperties switches the list statement to Trw, and GetColumns labels the period column
 * Triwulan.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
   public class DasktrwrtlControl : DaskblnrtlControl
    {
       //Add your code with extend class in here (Don't modified code before this line)
        //Tambahkan code anda untuk extend class di sini (Jangan modifikasi kode sebelum baris ini)
        # region Constructor
        public DasktrwrtlControl()
            : base()
        {
            XMLName = "Daskblnrtl";
        }
        #endregion

        #region Method
        public new IList View(string label)
        {
            IList ilist = base.View(label);
            for (int i = 0; i < ilist.Count; i++)
            {
                if (i == (ilist.Count - 1))
                {
                    ilist[i].GetType().GetProperty("Selected").SetValue(ilist[i], true, null);
                }
            }
            return ilist;
        }

        public new int Update(string label)
        {
            int result = 0;
            // Quarter q covers months 3q-2 to 3q; for q = 2 that is months 4, 5 and 6.
            int kdBulan = Kd_bulan * 3;
            int startBulan = kdBulan - 2;
            decimal nilai = Nilai;

            // The first two months are saved as 0 and the third gets the whole amount, with the
            // comparison made before startBulan is incremented. Each base.Update also rewrites
            // month 12 and leaves the object on month 12, so the loop runs on the local counters
            // and resets Kd_bulan on each pass.
            while (startBulan <= kdBulan)
            {
                Kd_bulan = startBulan;
                Nilai = (startBulan++ < kdBulan) ? 0 : nilai;
                result += base.Update(label);
            }
            return result;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleList = "NILAI REKENING";
            prop.TitleFilter = "NILAI REKENING";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            // The grid list reads the Trw statement, while ModeGrid and TitleLinks stay as the
            // inherited GetProperties set them.
            prop.StatementLabelForViewList = "Trw";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new string[]{
                        "Kd_bulan"
                        ,"Kdtahap"
                        ,"Mtgkey"
                        ,"Unitkey"
                        ,"Kdper"
                        ,"Nmper"
                        ,"Ket_bulan"
                    };
            prop.WidthForm = "80%";
            prop.ModePage = (int)Enum_ModePage.GridView;
            prop.Footers = new int[] { 0, 2, 1 };
            // Twelve rows per page, as in the monthly list.
            prop.PageSize = 12;

            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Kd_bulan=Triwulan", typeof(string), 10));
            cols.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
            return cols;
        }
        #endregion

    }
}
