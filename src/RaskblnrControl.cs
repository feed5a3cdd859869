/*
 * Holds one month's cash-plan row for an activity account, keyed by Unitkey, Kdtahap, Kdkegunit,
 * Mtgkey and Kd_bulan, and ties it to the account total (RaskrControl) and to the activity's
 * monthly cash plan (KaskegControl). The "malokas" setting steers the work. Under "B", Update
 * re-sums the twelve months into the account total and rewrites the activity's month total. Under
 * "T", Update makes month 12 absorb the remainder, and ValidateValue checks that the activity's
 * month matches the sum over its rows. UpdateBulan spreads one amount over all months by
 * fractions, and SetFilterKey copies the key fields from a RaskrControl.
 */
namespace Talteno.Valid49.BO {
   using System;
   using CoreNET.Common.Base;
   using CoreNET.Common.UI;
   using System.Collections;
   using System.Data;
   using System.Web.UI.WebControls;
   using System.Collections.Generic;
   using System.Reflection;
   using System.Web;

   /// <summary>
   /// Business Object for Rask_blnr
   /// </summary>
   [Serializable]
   public class RaskblnrControl : BaseDataControlUI {
      /// <summary>
      /// Kd_bulan is the month number. UpdateBulan and the month-12 step in Update overwrite it, so
      /// after those calls this object no longer holds the month it was loaded with.
      /// </summary>
      private int _Kd_bulan;
      private string _Ket_bulan;
      private int _Kdperiode;
      private string _Kdkegunit;
      private string _Kdtahap;
      private string _Mtgkey;
      private string _Kdper;
      private string _Nmper;
      private decimal _Nilai;
      private string _Unitkey;
      private string _Type;
      private string _Kdunit;

      public int Kd_bulan {
         get { return _Kd_bulan; }
         set { _Kd_bulan = value; }
      }

      public string Ket_bulan {
         get { return _Ket_bulan; }
         set { _Ket_bulan = value; }
      }

      public int Kdperiode {
         get { return _Kdperiode; }
         set { _Kdperiode = value; }
      }

      public string Kdkegunit {
         get { return _Kdkegunit; }
         set { _Kdkegunit = value; }
      }

      public string Kdtahap {
         get { return _Kdtahap; }
         set { _Kdtahap = value; }
      }

      public string Mtgkey {
         get { return _Mtgkey; }
         set { _Mtgkey = value; }
      }

      public string Kdper {
         get { return _Kdper; }
         set { _Kdper = value; }
      }

      public string Nmper {
         get { return _Nmper; }
         set { _Nmper = value; }
      }

      public decimal Nilai {
         get { return _Nilai; }
         set { _Nilai = value; }
      }

      public string Unitkey {
         get { return _Unitkey; }
         set { _Unitkey = value; }
      }

      public string Type {
         get { return _Type; }
         set { _Type = value; }
      }

      public string Kdunit {
         get { return _Kdunit; }
         set { _Kdunit = value; }
      }

      /// <summary>
      /// The check runs only when "malokas" is "T". The sum of Nilai over "Kas" for this unit,
      /// stage, activity and month must equal the Nilai of the activity's month loaded by "PK". A
      /// mismatch is returned as an exception, not thrown. It returns null on a match or under any
      /// other setting, and n is not read.
      /// </summary>
      override public Exception ValidateValue(HttpContext page, int n) {
         if(WebsetControl.GetValset(GetAdapter(), "malokas") == "T") {
            RaskblnrControl bo2 = new RaskblnrControl();
            bo2.Unitkey = this.Unitkey;
            bo2.Kdtahap = this.Kdtahap;
            bo2.Kdkegunit = this.Kdkegunit;
            bo2.Kd_bulan = this.Kd_bulan;

            // bo2 gets only the four key fields and no Mtgkey, so the total covers whatever "Kas"
            // matches for this unit, stage, activity and month.
            decimal nilaidetil = UtilityBO.GetTotal("Kas", bo2, "Nilai");

            KaskegControl ctrl = new KaskegControl();
            ctrl.Unitkey = this.Unitkey;
            ctrl.Kdtahap = this.Kdtahap;
            ctrl.Kdkegunit = this.Kdkegunit;
            ctrl.Kd_bulan = this.Kd_bulan;

            decimal nilaikeg = ((KaskegControl)ctrl.Load("PK")).Nilai;

            // sls is positive when the activity's plan exceeds the rows' sum. The message shows it
            // with its sign, e.g. 1,250.00 or -1,250.00.
            decimal sls = nilaikeg - nilaidetil;
            // Anything under half a cent counts as zero, in any culture.
            if(Math.Round(sls, 2) != 0)
               return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih "
                  + sls.ToString("###,##0.00"));
         }
         return null;
      } 


      /// <summary>
      /// When Utility49.SESSION_EXP is set, a DaftunitControl view for Kdunit runs first and its
      /// result is discarded. Both branches then return the base view.
      /// </summary>
      override public IList View(string label) {
         IList list = null;
         if(Utility49.SESSION_EXP) {
            DaftunitControl ctrl = new DaftunitControl();
            ctrl.Kdunit = this.Kdunit;
            ctrl.View("Unitkerja");
            list = base.View(label);
         }
         else {
            list = base.View(label);
         }

         // Under "malokas" "T" the last row is flagged Selected through reflection, so the row
         // type must expose a writable Selected property. An empty list is returned untouched.
         for(int i = 0; i < list.Count; i++) {
            if(i == list.Count - 1 && WebsetControl.GetValset(GetAdapter(), "malokas") == "T") {
               list[i].GetType().GetProperty("Selected").SetValue(list[i], true, null);
            }
         }
         return list;
      }

      /// <summary>
      /// Saves this row, then carries the change onward according to "malokas". The session object
      /// under ConstantApp.SESSION_CURRENT_OBJECT supplies the pre-edit Nilai, which is used only
      /// for rollback. If that object is missing, the cast or the Nilai read fails before anything
      /// is saved.
      /// </summary>
      override public int Update(string label) {
         int result = 0;
         RaskblnrControl matching;
         try {
            matching = (RaskblnrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
            decimal oldNilai = matching.Nilai;

            result += base.Update(label);


            // Under "B" the account total follows the months. The "All" view is summed over its
            // first twelve entries, so it must return at least twelve or the indexer throws.
            if(WebsetControl.GetValset(GetAdapter(), "malokas") == "B") {
               IList ikas = base.View("Raskblnr", "All", (BaseBO)this);
               decimal subtotalkas = 0;
               for(int i = 1; i <= 12; ++i) {
                  RaskblnrControl kas = (RaskblnrControl)ikas[i - 1];
                  subtotalkas += kas.Nilai;
               }
               RaskrControl ctrlr = new RaskrControl();
               ctrlr.Unitkey = this.Unitkey;
               ctrlr.Kdkegunit = this.Kdkegunit;
               ctrlr.Kdtahap = this.Kdtahap;
               ctrlr.Mtgkey = this.Mtgkey;
               // The account row is loaded by "PK", its old Nilai is kept, and the new
               // twelve-month sum is written. Example: months summing 1,200,000 replace an account
               // Nilai of 1,000,000.
               ctrlr.Load("PK");
               decimal oinilaikeg = ctrlr.Nilai;
               ctrlr.Nilai = subtotalkas;
               ctrlr.Update(label);

               bool validnilair = true;

               KegunitControl ctrlkeg = new KegunitControl();
               // Only an exception whose message contains "melebihi pagu kegiatan" stops the save;
               // any other result of ValidateTotal is ignored. On that failure the account total
               // and this month are both written back to their earlier values, and then the
               // exception is thrown.
               Exception ex = ctrlr.ValidateTotal(GetAdapter(), 1);
               if(ex != null)
                  validnilair = !ex.Message.Contains("melebihi pagu kegiatan");
               if(ex != null && validnilair == false) {
                  ctrlr.Nilai = oinilaikeg;
                  ctrlr.Update(label);
                  Nilai = oldNilai;
                  base.Update(label);
                  throw ex;
               }

               // The activity's plan for this month is rewritten with the "Kas" total matching
               // this object. It uses the stage from TahapControl.GetTahapan rather than this
               // row's Kdtahap, and it is saved with an empty label.
               KaskegControl ctrlkas = new KaskegControl();
               decimal jumlah = 0;
               ctrlkas.Unitkey = this.Unitkey;
               ctrlkas.Kdkegunit = this.Kdkegunit;
               ctrlkas.Kdtahap = TahapControl.GetTahapan(GetAdapter());
               jumlah = UtilityBO.GetTotal("Kas", this, "Nilai");
               ctrlkas.Kd_bulan = this.Kd_bulan;
               ctrlkas.Nilai = jumlah;
               ctrlkas.Update("");
            }
            else if(WebsetControl.GetValset(GetAdapter(), "malokas") == "T") {
               RaskrControl ctrlr = new RaskrControl();
               ctrlr.Unitkey = this.Unitkey;
               ctrlr.Kdkegunit = this.Kdkegunit;
               ctrlr.Kdtahap = this.Kdtahap;
               ctrlr.Mtgkey = this.Mtgkey;
               ctrlr.Parameter = new BaseParameter();
               ctrlr.Load("PK");
               decimal oinilaikeg = ctrlr.Nilai;

               IList ikas = base.View("Raskblnr", "All", (BaseBO)this);
               decimal subtotalkas = 0;
               for(int i = 1; i <= 11; ++i) {
                  RaskblnrControl kas = (RaskblnrControl)ikas[i - 1];
                  subtotalkas += kas.Nilai;
               }

               // Example: an account total of 1,200,000 with months 1–11 summing 1,050,000 gives
               // month 12 a Nilai of 150,000. This object's Kd_bulan and Nilai are overwritten to
               // do so. Editing month 12 itself skips the step, so the months may then differ from
               // the account total.
               if(Kd_bulan != 12) {
                  Kd_bulan = 12;
                  Nilai = (oinilaikeg - subtotalkas);
                  result += base.Update(label);
               }
            }
            else {
               // Under any other "malokas" value the row is already saved when this is thrown, so
               // the caller sees an exception for a change that persisted.
               throw new Exception(
                   "Update rencana anggaran kas berhasil, tetapi kesamaam RKA dan rencana anggaran kas harus diedit secara manual karena setingan Update Tidak Otomatis!");
            }
         }
         catch(Exception ex) {
            throw ex;
         }

         return result;
      }

      /// <summary>
      /// Spreads Nilai over Prosens and saves one row per entry, with Kd_bulan set to the entry's
      /// 1-based position. A null Prosens is fetched from KegunitControl.GetProsentase. An array
      /// passed in is changed in place when periods are not months.
      /// </summary>
      public void UpdateBulan(decimal Nilai, Pecahan[] Prosens) {
         if(Prosens == null) {
            Prosens = KegunitControl.GetProsentase(this, 2);
         }

         // For non-monthly periods, each group of three numerators is folded into its third entry
         // and the other two are zeroed; e.g. 1, 2, 3 becomes 0, 0, 6. A trailing group shorter
         // than three is left all zero.
         if(!WebsetControl.IsPeriodBulan(GetAdapter())) {
            decimal jumlah = 0;
            for(int i = 0; i < Prosens.Length; ++i) {
               jumlah += Prosens[i].Pembilang;
               if((i + 1) % 3 == 0) {
                  Prosens[i].Pembilang = jumlah;
                  jumlah = 0;
               }
               else {
                  Prosens[i].Pembilang = 0;
               }
            }
         }

         decimal total = 0;
         decimal jml = 0;
         // Every entry but the last gets Nilai × Pembilang / Penyebut, rounded to two places. The
         // last gets what is left, ignoring its own fraction, so the rows always add up to Nilai.
         // Example: 100 in thirds gives 33.33, 33.33 and 33.34. A zero Penyebut throws
         // DivideByZeroException.
         for(int i = 1; i <= Prosens.Length; ++i) {
            if(i == Prosens.Length) {
               total = Nilai - jml;
            }
            else {
               Pecahan prosen = Prosens[i - 1];
               total = Math.Round((Nilai * prosen.Pembilang / prosen.Penyebut), 2);
               // Unless "validreceh" is "Y", each share is rounded further by UtilityUI.Round. The
               // remainder in the last entry still keeps the total exact.
               if(WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y") == false) {
                  total = UtilityUI.Round(total, UtilityUI.GetMinDigit(total));
               }
               jml += total;
            }
            // Each pass reuses this object, so afterwards it holds the last month and its amount.
            // Rows saved before a failing update stay saved.
            Kd_bulan = i;
            this.Nilai = total;
            try{
               // A failed update is passed on to the caller.
               base.Update("");
            }
                catch (Exception){ throw; }
         }
      }


      /// <summary>
      /// Edit modes: the grid is read-only when TahapsahControl.IsAPBDSK or RkasahControl.IsSah for
      /// Unitkey holds, or, when "kncrka" is not "T", when session KDTAHAP is "1" or "2". Otherwise
      /// an empty or null Listdaft gives the input form, and a non-empty one gives a read-only grid
      /// with the list shown.
      /// </summary>
      override public IProperties GetProperties() {
         ViewListProperties property = (ViewListProperties)base.GetProperties();
         property.TitlePage = "RKA - Belanja";
         property.TitleList = "Nilai Rekening RKA Belanja";
         property.TitleFilter = "";
         property.StatementLabelForDeleteList = "";
         property.StatementLabelForLoadList = "PK";
         property.StatementLabelForSaveList = "";
         property.StatementLabelForViewList = "All";
         property.FindFields = new string[] { "Kode", "Uraian" };

         property.ReadOnlyFields = new string[] {
                "Kd_bulan",
                "Kdtahap",
                "Mtgkey",
                "Unitkey",
                "Kdper",
                "Nmper",
                "Ket_bulan",
                "Kdunit"
            };

         property.WidthForm = "80%";
         property.ValidatedCol = 4;
         property.RefreshParent = true;

         if(WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T")) {
            if((TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))) {
               property.ModeGrid = ViewListProperties.READ_ONLY;
               property.ModePage = ViewListProperties.MODE_LIST_ON_DOWN;
            }
            else if(Listdaft != null) {
               if(Listdaft.Count == 0) {
                  property.ModeGrid = ViewListProperties.FORM_INPUT;
                  property.ModePage = ViewListProperties.EDITED;
               }
               else {
                  property.ModeGrid = ViewListProperties.READ_ONLY;
                  property.ModePage = ViewListProperties.EDITED_WITH_DISPLAY_LIST;
               }
            }
            else {
               property.ModeGrid = ViewListProperties.FORM_INPUT;
               property.ModePage = ViewListProperties.EDITED;
            }
         }
         else {
            if(TahapsahControl.IsAPBDSK(GetAdapter())
                  || RkasahControl.IsSah(Unitkey, GetAdapter())
                  || GetAdapter().Session["KDTAHAP"].Equals("1")
                  || GetAdapter().Session["KDTAHAP"].Equals("2")) {
               property.ModeGrid = ViewListProperties.READ_ONLY;
               property.ModePage = ViewListProperties.MODE_LIST_ON_DOWN;
            }
            else if(Listdaft != null) {
               if(Listdaft.Count == 0) {
                  property.ModeGrid = ViewListProperties.FORM_INPUT;
                  property.ModePage = ViewListProperties.EDITED;
               }
               else {
                  property.ModeGrid = ViewListProperties.READ_ONLY;
                  property.ModePage = ViewListProperties.EDITED_WITH_DISPLAY_LIST;
               }
            }
            else {
               property.ModeGrid = ViewListProperties.FORM_INPUT;
               property.ModePage = ViewListProperties.EDITED;
            }
         }

         property.Footers = new int[] { 0, 2, 1 };
         property.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas", "Sumber Dana" };
         property.PageSize = 12;
         property.EntryStyle = ViewListProperties.ENTRY_STYLE_INNERBOX;
         return property;
      }

      override public DataControlFieldCollection GetColumns() {
         DataControlFieldCollection cols = new DataControlFieldCollection();
         cols.Add(Fields.GetTextBoundField("Kd_bulan=Bulan", typeof(String), 10));
         cols.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
         cols.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
         return cols;
      }

      /// <summary>
      /// The way to set the filter keys.
      /// You may use bo to set the fileter, but guidenly, do your customization
      /// when you need it only.
      /// </summary>
      /// <param name="bo">The object which is currently inputted by user.</param>
      override public void SetFilterKey(BaseBO bo) {
         // Keys are read by reflection, so bo must expose string properties Unitkey, Mtgkey,
         // Kdtahap, Kdkegunit and Kdunit. Listdaft then needs bo to be a RaskrControl; otherwise
         // the cast throws after the keys are already copied.
         base.SetFilterKey(bo);
         this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
         this.Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
         this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
         this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
         this.Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
         Listdaft = ((RaskrControl)bo).Listdaft;
      }
   }
}
