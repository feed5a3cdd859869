namespace Talteno.Valid49.BO {
   using System;
   using CoreNET.Common.Base;
   using CoreNET.Common.UI;
   using System.Collections;
   using System.Web.UI.WebControls;

   /// <summary>
   /// Business Object for Rask_blnrKas
   /// </summary>

   [Serializable]
   public class RaskrKasControl : RaskblnrControl {

      /// <summary>
      /// Set SQLMap
      /// </summary>
      public RaskrKasControl() {
         this.XMLName = "Raskblnr";
      }

      override public IList View(string label) {
         IList list = null;
         // Lists the accounts for one period, by month or by quarter, depending on the period
         // setting.
         if (WebsetControl.IsPeriodBulan(GetAdapter())){
            list = base.View("Kas");
         }
         else{
            list = base.View("KasTrw");
         }
         return list;
      }

      /// <summary>
      /// This overload takes no row index and always passes, so nothing is checked at this level.
      /// </summary>
      override public Exception ValidateValue(System.Web.HttpContext page) {
         return null;
      }

      /// <summary>
      /// Get the properties for Rask_blnr GUI
      /// </summary>
      /// <returns></returns>
      override public IProperties GetProperties() {
         ViewListProperties property = (ViewListProperties)base.GetProperties();
         
         property.ValidatedCol = 4;
         property.ModePage = 0;
         property.ModeGrid = 0;
         property.Footers = new int[] { 0, 2, 1 };
         property.TitleLinks = new string[] { "Anggaran Kas" };
         return property;
      }

      /// <summary>
      /// Get the columns collection for Display on the GUI.
      /// You may customize the columns.
      /// </summary>
      /// <returns></returns>
      override public DataControlFieldCollection GetColumns() {
         DataControlFieldCollection cols = new DataControlFieldCollection();
         cols.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String)));
         cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
         cols.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
         return cols;
      }

      /// <summary>
      /// The way to set the filter keys.
      /// You may use bo to set the fileter, but guidenly, do your customization
      /// when you need it only.
      /// </summary>
      /// <param name="bo">The object which is currently inputted by user.</param>
      override public void SetFilterKey(BaseBO bo) {
         // bo must be a KaskegControl. The list is filtered to that activity plan's unit,
         // activity, stage and month.
         base.SetFilterKey(bo);
         this.Unitkey = ((KaskegControl)bo).Unitkey;
         this.Kdkegunit = ((KaskegControl)bo).Kdkegunit;
         this.Kdtahap = ((KaskegControl)bo).Kdtahap;
         this.Kd_bulan = ((KaskegControl)bo).Kd_bulan;
      }
   }
}
