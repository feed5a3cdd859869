/*
 * Holds one Kd_bulan row of Nilai for a Unitkey, Kdtahap and Kdkegunit combination. View marks the
 * last returned row as Selected and copies its Tglvalid onto this instance. GetProperties then
 * uses that date, the malokas setting and the stage to choose the grid and page modes.
 * ValidateValue compares Nilai with the summed per-account rows for the same Kd_bulan. At stages 1
 * and 3 it pushes any difference into one account row; at other stages it returns an exception
 * quoting the gap. Update passes the values to the UpKASKEG procedure and throws when the
 * procedure's first result column is 1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class KaskegControl : BaseDataControlUI
    {
        #region Primary Key Fields

        private string _Kdunitskpd; // Kode Unit SKPD
        public string Kdunitskpd
        {
            get { return this._Kdunitskpd; }
            set { this._Kdunitskpd = value; }
        }

        private string _Nmunitskpd; // Nama Unit SKPD
        public string Nmunitskpd
        {
            get { return this._Nmunitskpd; }
            set { this._Nmunitskpd = value; }
        }

        private string _Unitkeyskpd; // Unit SKPD
        public string Unitkeyskpd
        {
            get { return this._Unitkeyskpd; }
            set { this._Unitkeyskpd = value; }
        }

        /// <summary>
        /// Used as a key when ValidateValue sums the per-account rows and when it picks the row to
        /// adjust.
        /// </summary>
        private Int32 _Kd_bulan; // Kd bulan
        public Int32 Kd_bulan
        {
            get { return this._Kd_bulan; }
            set { this._Kd_bulan = value; }
        }

        private Int32 _Kdperiode; // Kode
        public Int32 Kdperiode
        {
            get { return this._Kdperiode; }
            set { this._Kdperiode = value; }
        }

        private String _Ket_bulan; // Uraian
        public String Ket_bulan
        {
            get { return this._Ket_bulan; }
            set { this._Ket_bulan = value; }
        }
        
        /// <summary>
        /// Set from TahapControl.GetTahapan in SetPageKey. GetProperties may parse it with
        /// Int32.Parse, so it must then hold an integer string.
        /// </summary>
        private string _Kdtahap; // Kode Tahap Penyusunan
        public string Kdtahap
        {
            get { return this._Kdtahap; }
            set { this._Kdtahap = value; }
        }

        private string _Uraian; // Uraian KDtahap
        public string Uraian
        {
            get { return this._Uraian; }
            set { this._Uraian = value; }
        }    
        #endregion // Primary Key Fields

        #region Fields

        private string _Idprgrm; // Id Program
        public string Idprgrm
        {
            get { return this._Idprgrm; }
            set { this._Idprgrm = value; }
        }
        private string _Kdkegunit; // Kode Kegiatan
        public string Kdkegunit
        {
            get { return this._Kdkegunit; }
            set { this._Kdkegunit = value; }
        }

        private string _Kdperspektif; // Kdperspektif
        public string Kdperspektif
        {
            get { return this._Kdperspektif; }
            set { this._Kdperspektif = value; }
        }

        private string _Nmkegunit; // Nama Kegiatan 
        public string Nmkegunit
        {
            get { return this._Nmkegunit; }
            set { this._Nmkegunit = value; }
        }

        private string _Nukeg; // No Urut
        public string Nukeg
        {
            get { return this._Nukeg; }
            set { this._Nukeg = value; }
        }

        private string _Kdunit; // Unit Kerja
        public string Kdunit
        {
            get { return this._Kdunit; }
            set { this._Kdunit = value; }
        }

        private string _Nmunit; // Uraian
        public string Nmunit
        {
            get { return this._Nmunit; }
            set { this._Nmunit = value; }
        }

        private string _Type; // Type Kegiatan
        public string Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        private string _Unitkey; // Unitkey
        public string Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }  

        /// <summary>
        /// Compared in ValidateValue against the summed per-account totals for the same Kd_bulan,
        /// and sent unchanged to UpKASKEG by Update.
        /// </summary>
        private decimal _Nilai;
        public decimal Nilai
        {
            get { return this._Nilai; }
            set { this._Nilai = value; }
        }

        private int _Idxkode;
        public int Idxkode
        {
            get { return this._Idxkode; }
            set { this._Idxkode = value; }
        }

        /// <summary>
        /// Stays at default(DateTime) until View copies in the last row's date. GetProperties
        /// treats any other value as a reason to make the grid read-only.
        /// </summary>
        private DateTime _Tglvalid = default(DateTime);
        public DateTime Tglvalid
        {
            get { return this._Tglvalid; }
            set { this._Tglvalid = value; }
        }
        #endregion // Fields

        #region Properties
        /// <summary>
        /// Runs the base view, then uses reflection on the final row only: it sets Selected to true
        /// and reads Tglvalid into this instance. The row type must expose both properties, or
        /// GetProperty returns null and the call throws. An empty result leaves Tglvalid as it was.
        /// Example: with three rows, only index 2 is marked and supplies the date.
        /// </summary>
        public new IList View(String label)
        {
            IList result = base.View(label);

            for (int i = 0; i < result.Count; i++)
            {
                if (i == result.Count - 1)
                {
                    result[i].GetType().GetProperty("Selected").SetValue(result[i], true, null);
                    Tglvalid = (DateTime)result[i].GetType().GetProperty("Tglvalid").GetValue(result[i], null);
                }
            }
            return result;
        }

        /// <summary>
        /// Sums Nilai over the monthly per-account rows matching this unit, stage, activity and
        /// Kd_bulan, using UtilityBO.GetTotal with the "Kas" statement, then subtracts that sum
        /// from Nilai. A balanced result returns null.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            // Stage codes "1" and "3" reconcile the difference into the per-account data; any
            // other stage only reports it.
            if (TahapControl.GetTahapan(page).Equals("1") || TahapControl.GetTahapan(page).Equals("3"))
            {
                RaskblnrControl rc = new RaskblnrControl();
                rc.Unitkey = this.Unitkey;
                rc.Kdtahap = this.Kdtahap;
                rc.Kdkegunit = this.Kdkegunit;
                rc.Kd_bulan = this.Kd_bulan;
                decimal kasrek = UtilityBO.GetTotal("Kas", rc, "Nilai");

                decimal kaskeg = this.Nilai;

                decimal sls = kaskeg - kasrek;
                // The difference is compared rounded to cents: anything under half a cent counts as
                // balanced.
                if (Math.Round(sls, 2) != 0)
                {
                    try
                    {
                        // The last row returned by the "All" view of RaskrControl supplies the
                        // Mtgkey, and that account's entry for this Kd_bulan absorbs the whole
                        // difference. Example: Nilai 1,000.00 against a summed 999.97 gives sls
                        // 0.03, so that entry's Nilai rises by 0.03 and the totals then agree.
                        RaskrControl rasr = new RaskrControl();
                        rasr.Unitkey = this.Unitkey;
                        rasr.Kdtahap = this.Kdtahap;
                        rasr.Kdkegunit = this.Kdkegunit;
                        IList test = rasr.View("All");
                        // With no account rows nothing is adjusted, and the method still returns
                        // null.
                        if (test.Count > 0)
                        {
                            RaskrKasControl rask = new RaskrKasControl();
                            rask.Unitkey = this.Unitkey;
                            rask.Kdtahap = this.Kdtahap;
                            rask.Kdkegunit = this.Kdkegunit;
                            rask.Mtgkey = ((RaskrControl)test[test.Count - 1]).Mtgkey;
                            rask.Kd_bulan = this.Kd_bulan;
                            // Loads the stored entry by its key so the difference is added to its
                            // existing Nilai rather than replacing it.
                            rask.Load("PK");

                            rask.Nilai = rask.Nilai + sls;
                            rask.Update("");
                        }
                    }
                    catch (Exception evr)
                    {

                    }
                }
            }
            else
            {

                // Other stages read the same kind of totals from DaskblnrControl rows and report
                // the difference instead of changing any data.
                DaskblnrControl rc = new DaskblnrControl();
                rc.Unitkey = this.Unitkey;
                rc.Kdtahap = this.Kdtahap;
                rc.Kdkegunit = this.Kdkegunit;
                rc.Kd_bulan = this.Kd_bulan;
                decimal kasrek = UtilityBO.GetTotal("Kas", rc, "Nilai");

                decimal kaskeg = this.Nilai;

                decimal sls = kaskeg - kasrek; ;
                if (Math.Round(sls, 2) != 0)
                {
                    {
                        // The message carries the signed difference with thousand separators and
                        // two decimals; for example, -1234.5 appears as -1,234.50.
                        return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + sls.ToString("###,##0.00"));
                    }
                }
            }
            return null;
        }

        public int Update(String label)
        {
            int result = 0;
            if (Convert.ToInt32(result) == 1)
            {
                try
                {
                    decimal KasKeg = UtilityBO.GetTotal("All", this, "Nilai");
                    result += base.Update(label);
                    IList caribul = this.View("Kaskeg", "All", this);
                    decimal summindo = new decimal(0);
                    for (int i = 1; i <= 11; i++)
                    {
                        KaskegControl kk = ((KaskegControl)caribul[i-1]);
                        summindo += kk.Nilai;
                    }
                    if (Kd_bulan != 12)
                    {
                        Kd_bulan = 12;
                        Nilai = KasKeg - summindo;
                        result += base.Update(label);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    //update ke RekAKas dan DekAKas
                    RaskrControl RASKR = new RaskrControl();
                    RASKR.Unitkey = this.Unitkey;
                    RASKR.Kdkegunit = this.Kdkegunit;
                    RASKR.Kdtahap = this.Kdtahap;
                    RASKR.Parameter = new BaseParameter();
                    IList c_raskr = RASKR.View("All");
                    // Update bulan
                    foreach (RaskrControl rask in c_raskr)
                    {
                        RaskblnrControl raskblnr1 = new RaskblnrControl();
                        raskblnr1.Unitkey = rask.Unitkey;
                        raskblnr1.Kdtahap = rask.Kdtahap;
                        raskblnr1.Kdkegunit = rask.Kdkegunit;
                        raskblnr1.Mtgkey = rask.Mtgkey;

                        raskblnr1.UpdateBulan(rask.Nilai, null);
                    }
                    // Update bulan
                    DaskrControl DASKR = new DaskrControl();
                    DASKR.Unitkey = this.Unitkey;
                    DASKR.Kdkegunit = this.Kdkegunit;
                    DASKR.Kdtahap = this.Kdtahap;
                    DASKR.Parameter = new BaseParameter();
                    IList c_daskr = DASKR.View("Kegunit");
                    foreach (DaskrControl daskr in c_daskr)
                    {
                        DaskblnrControl daskblnr1 = new DaskblnrControl();
                        daskblnr1.Unitkey = daskr.Unitkey;
                        daskblnr1.Kdtahap = daskr.Kdtahap;
                        daskblnr1.Kdkegunit = daskr.Kdkegunit;
                        daskblnr1.Mtgkey = daskr.Mtgkey;
                        daskblnr1.UpdateBulan(daskr.Nilai);
                    }
                }
                return result;
            }

            else
            {
                // Sends this row's unit, activity, stage, Kd_bulan and Nilai to UpKASKEG through a
                // fresh instance. The count of returned rows becomes the method's result.
                int insertAVAIL = 0;
                decimal tot = new decimal(0);
                decimal kaskegiatan = new decimal(0);
                try
                {
                    KaskegControl SP = new KaskegControl();

                    SP.Unitkey = Unitkey;
                    SP.Kdkegunit = Kdkegunit;
                    SP.Kdtahap = Kdtahap;
                    SP.Kd_bulan = Kd_bulan;
                    SP.Nilai = Nilai;

                    IList retVal = SP.ExecSP("UpKASKEG");
                    // Expects at least one returned row shaped as an object array. Columns 0 to 2
                    // are cast directly to int and decimal, so an empty result or a differently
                    // typed column throws.
                    object[] result1 = (object[])retVal[0];

                    insertAVAIL = (Int32)result1[0];
                    tot = (decimal)result1[1];
                    kaskegiatan = (decimal)result1[2];
                    decimal extra1 = (decimal)result1[3];
                    decimal extra2 = (decimal)result1[4];
                    result = retVal.Count;
                }
                catch (Exception) { throw; }
                // A flag of 1 becomes an exception quoting the activity sum and the total, raised
                // after the procedure has returned.
                if (insertAVAIL == 1)
                {
                    throw new Exception("Nilai Total Kas Kegiatan (" + kaskegiatan.ToString("#,##0.00") + ") melebihi pagu Kegiatan (" + tot.ToString("#,##0.00") + ") !");
                }
                return result;

            }
        }

        /// <summary>
        /// If malokas is not "T", grid and page are both read-only. With "T" and a set Tglvalid,
        /// the grid is read-only but the page can update. With "T" and no Tglvalid, an odd Kdtahap
        /// while IsAPBDPerda is true and AllowSuperUser is false gives ReadOnly and ReadOnlyDetail.
        /// Example: Kdtahap "3" in that state gives those read-only modes, while "4" gives
        /// ReadOnlySortFind and ReadUpdate.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties result = (ViewListProperties)base.GetProperties();
            result.TitlePage = "Anggaran Kas Kegiatan";
            result.TitleList = "Anggaran Kas";
            result.TitleFilter = "Kegiatan Unit";
            result.FindFields = new string[] { "Kode", "Uraian" };
            result.StatementLabelForDeleteList = "";
            result.StatementLabelForLoadList = "PK";
            result.StatementLabelForSaveList = "";
            result.StatementLabelForViewList = "All";

            result.ReadOnlyFields = new string[] { "Kd_bulan", "Kdtahap", "Kdkegunit", "Unitkey", "Ket_bulan", "Tglvalid" };
            result.WidthForm = "80%";
            if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
            {
                if (Tglvalid != default(DateTime))
                {
                    result.ModeGrid = ModeGrid.ReadOnly;
                    result.ModePage = ModePage.ReadUpdate;

                }
                else
                {
                    // Because && short-circuits, Int32.Parse runs only after IsAPBDPerda returns
                    // true, and then throws if Kdtahap is null or not numeric.
                    result.ModeGrid = (TahapsahControl.IsAPBDPerda(GetAdapter()) && Int32.Parse(Kdtahap) % 2 != 0  && !AllowSuperUser) ? ModeGrid.ReadOnly : ModeGrid.ReadOnlySortFind;
                    result.ModePage = (TahapsahControl.IsAPBDPerda(GetAdapter()) && Int32.Parse(Kdtahap) % 2 != 0 && !AllowSuperUser) ? ModePage.ReadOnlyDetail : ModePage.ReadUpdate;
                }
                
            }
            else
            {
                result.ModeGrid = ModeGrid.ReadOnly;
                result.ModePage = ModePage.ReadOnly;
            }

            result.PageSize = 12;
            result.ForcePageSize = true;
            result.ValidatedCol = 3;
            result.EntryStyle = FieldEntryStyle.Inline;
            result.Footers = new int[] { 0, 2, 1 };
            return result;
        }
        /// <summary>
        /// Kd_bulan is the link field, and Nilai is the only column typed as decimal.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            var result = new DataControlFieldCollection();
            result.Add(Fields.GetLinkBoundField("Kd_bulan=Bulan", typeof(string), 10));
            result.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
            result.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
 
            return result;
        }

        

        //set field parameter
        public void SetParamKey(IDataControl dc)
        {
            // Acts only on controls whose type name contains "Kegunit" and writes to them through
            // reflection. They must therefore expose Userid, Unituserid, Unitkey, Kdunit and
            // Kdtahap. The user id, and the Unituserid from that user's UserkegControl row, are
            // passed on only when userkeg is "Y" and Groupid is not "1". Otherwise both are
            // blanked, and a null Unituserid becomes an empty string.
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl x = (WebuserControl)GetAdapter().Session["DataUser"];

                    UserkegControl uk = new UserkegControl();
                    uk.Userid = x.Userid.Trim();
                    uk.Load("PK");

                    string xx = x.Userid.Trim();
                    string y = uk.Unituserid ?? "";

                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && x.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, xx, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, y, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    // This record's Unitkey, Kdunit and Kdtahap are copied in both branches.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Adds the unit and activity lookups only when the "id" request parameter equals 3020501;
        /// any other id gets no filters. long.Parse throws if "id" is missing or not numeric.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            var result = new HashTableofParameterRow();

            if (long.Parse(page.Request["id"]) == 3020501L)
            {
                result.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
                // Filter Unit Kegiatan
                result.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            }


            return result;
        }
        /// <summary>
        /// int.Parse throws if the "kode" request parameter is absent or not an integer.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Kdtahap = TahapControl.GetTahapan(page);
            Idxkode = int.Parse(page.Request["kode"]);
        }

        /// <summary>
        /// A CommandArgument mentioning Kdunit clears Kdkegunit, Nukeg and Nmkegunit, so an
        /// activity chosen under the previous unit is not kept. A sender that is not an ImageButton
        /// fails the cast.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                this.Kdkegunit = "";
                this.Nukeg = "";
                this.Nmkegunit = "";
            }
        }
        #endregion // Properties
    }
}
