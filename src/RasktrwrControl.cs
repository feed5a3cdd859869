/*
 * Reads Kd_bulan as a quarter number over the same monthly rows. Update fans a quarter's amount
 * out to its three months through the monthly parent's Update. ValidateValue compares quarter
 * totals with the "KasTrw" and "PKTrw" statements, and the grid is listed with "Trw".
 */
namespace Talteno.Valid49.BO {
   using System;
   using CoreNET.Common.Base;
   using CoreNET.Common.UI;
   using System.Collections;
   using System.Web.UI.WebControls;

   /// <summary>
   /// Business Object for Rask_blntrw
   /// </summary>

   [Serializable]
   public class RasktrwrControl : RaskblnrControl {

      /// <summary>
      /// Set SQLMap
      /// </summary>
      public RasktrwrControl() {
         this.XMLName = "Raskblnr";
      }

      override public IList View(string label) {
         IList list = base.View(label);
         for (int i = 0; i < list.Count; i++) {
            if (i == list.Count - 1 && WebsetControl.GetValset(GetAdapter(), "malokas") == "T"){
               list[i].GetType().GetProperty("Selected").SetValue(list[i], true, null);
            }
         }
         return list;
      }

      /// <summary>
      /// Quarter q covers months 3q-2 to 3q. The first two are saved as 0 and the last gets the
      /// whole amount; e.g. quarter 2 with 900 writes 0 to months 4 and 5 and 900 to month 6.
      /// base.Update is RaskblnrControl.Update, so its "malokas" follow-up runs for each month. The
      /// loop resets Kd_bulan and Nilai on each pass.
      /// </summary>
      override public int Update(string label) {
         int result = 0;
         int trw = Kd_bulan * 3, triwulan = trw - 2;
         decimal ot = Nilai;  
         Exception gagal = null;
         while (triwulan <= trw) {
               Kd_bulan = triwulan;
                  // triwulan is advanced here, before the try, so the continue below still moves
                  // on to the next month. Moving the increment after the try would loop forever on
                  // a failing month.
                  this.Nilai = triwulan++ < trw ? 0 : ot;
            int res;
            try {
               res = base.Update(label);
            } catch (Exception exc) {
               // A failing month does not stop the others. Only the first exception is kept and
               // thrown after all three are tried. That month is neither inserted nor counted.
               if (gagal == null) gagal = exc;
               continue;
            }
            // A month whose update reports no rows is inserted instead. The insert's outcome is
            // not added to result.
            if (res == 0) {
               this.Insert(label);
            }
            result += res;
         }
         if (gagal != null) throw gagal;
         return result;
      }

      override public Exception ValidateValue(System.Web.HttpContext page, int n) {
         if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T"){
            // Kd_bulan already holds the quarter (as in Update); the quarter's account total is
            // compared against the activity's quarterly cash plan.
            int bulan = Kd_bulan;
            RaskblnrControl bo2 = new RaskblnrControl();
            bo2.Unitkey = this.Unitkey;
            bo2.Kdtahap = this.Kdtahap;
            bo2.Kdkegunit = this.Kdkegunit;
            bo2.Kd_bulan = bulan;

            // Uses "KasTrw" and "PKTrw" in place of the parent's "Kas" and "PK". Otherwise the
            // check matches the monthly one and returns the exception rather than throwing it.
            decimal nilaidetil = UtilityBO.GetTotal("KasTrw", bo2, "Nilai");

            KaskegControl ctrl = new KaskegControl();
            ctrl.Unitkey = this.Unitkey;
            ctrl.Kdtahap = this.Kdtahap;
            ctrl.Kdkegunit = this.Kdkegunit;
            ctrl.Kd_bulan = bulan;

            decimal nilaikeg = ((KaskegControl)ctrl.Load("PKTrw")).Nilai;

            decimal sls = nilaikeg- nilaidetil;
            // As in the monthly check, anything under half a cent counts as zero.
            if (Math.Round(sls, 2) != 0) 
               return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih "
            + sls.ToString("###,##0.00"));
         }   
         return null;
      }

      /// <summary>
      /// Get the properties for Rask_blnr GUI
      /// </summary>
      /// <returns></returns>
      override public IProperties GetProperties() {
         // Unlike the parent, this lists through "Trw" and drops Kdunit from the read-only fields.
         // The edit modes set by the parent are kept.
         ViewListProperties property = (ViewListProperties)base.GetProperties();
         property.TitlePage = "NILAI REKENING";
         property.TitleList = "NILAI REKENING";
         property.TitleFilter = "NILAI REKENING";
         property.StatementLabelForDeleteList = "";
         property.StatementLabelForLoadList = "PK";
         property.StatementLabelForSaveList = "";
         property.StatementLabelForViewList = "Trw";
         property.FindFields = new string[] { "Kode", "Uraian" };
         property.ReadOnlyFields = new string[] { 
                "Kd_bulan",
                "Kdtahap",
                "Mtgkey",
                "Unitkey",
                "Kdper",
                "Nmper",
                "Ket_bulan"
            };

         property.WidthForm = "80%";
         property.Footers = new int[] { 0, 2, 1 };
         property.PageSize = 12;
         return property;
      }

      /// <summary>
      /// Get the columns collection for Display on the GUI.
      /// You may customize the columns.
      /// </summary>
      /// <returns></returns>
      override public DataControlFieldCollection GetColumns() {
         DataControlFieldCollection cols = new DataControlFieldCollection();
         cols.Add(Fields.GetTextBoundField("Kd_bulan=Triwulan", typeof(String), 10));
         cols.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
         cols.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
         return cols;
      }
   }
}
