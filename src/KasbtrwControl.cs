/*
 * Quarterly form of the cash budget row. It shares the "Kasb" statements with KasbControl but
 * shows quarters and stores each quarter as three monthly rows. Update expands a quarter into
 * months and hands each month to KasbControl.Update, while ValidateValue compares against the
 * quarterly totals of the account rows.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class KasbtrwControl : KasbControl, IDataControlUI, IDataControl
    {
        public KasbtrwControl()
            : base()
        {
            base.XMLName = "Kasb";
        }
        #region Methods Add Ons
        /// <summary>
        /// Treats Kd_bulan as a quarter number. Quarter 2 gives x = 6 and t = 4, so months 4 and 5
        /// are saved with 0 and month 6 with the entered value. Each month goes through
        /// KasbControl.Update, so the account spreading after a save runs three times. Afterwards
        /// Kd_bulan holds the quarter's last month, not the quarter.
        /// </summary>
        public int Update(string label)
        {
            int r = 0;
            int x = Kd_bulan * 3;
            int t = x - 2;
            decimal nilai = Nilai;
            while (t <= x)
            {
                Kd_bulan = t;
                Nilai = (t++ < x ? 0 : nilai);
                r += base.Update(label);
            }
            return r;
        }

        #endregion

        #region Methods Overrided
        /// <summary>
        /// Unlike the monthly form, a mismatch here is returned as an exception in every stage, and
        /// nothing is adjusted.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            if (TahapControl.GetTahapan(page).Equals("1") || TahapControl.GetTahapan(page).Equals("3"))
            {
                RaskblnbControl rb = new RaskblnbControl();
                rb.Unitkey = Unitkey;
                rb.Kdtahap = Kdtahap;
                rb.Prefix = Kode == "61" ? "6.1" : "6.2";
                rb.Kd_bulan = Kd_bulan;
                decimal tot = UtilityBO.GetTotal("KasTrw", rb, "Nilai");
                decimal nilai = this.Nilai;
                decimal sel = nilai - tot;
                // Same comparison as in the monthly form.
                if (Math.Round(sel, 2) != 0)
                {
                    return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + sel.ToString("###,##0.00"));
                }
            }
            else
            {
                DaskblnbControl rb = new DaskblnbControl();
                rb.Unitkey = Unitkey;
                rb.Kdtahap = Kdtahap;
                rb.Prefix = Kode == "61" ? "6.1" : "6.2";
                rb.Kd_bulan = Kd_bulan;
                decimal tot = UtilityBO.GetTotal("KasTrw", rb, "Nilai");
                decimal nilai = this.Nilai;
                decimal sel = nilai - tot;
                if (Math.Round(sel, 2) != 0)
                {
                    return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + sel.ToString("###,##0.00"));
                }
            }

            return null;
        }


        /// <summary>
        /// Rows are loaded by primary key and listed through the "Trw" statement, so the grid shows
        /// one row per quarter.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "Trw";
            p.WidthForm = "80%";
            return p;
        }

        /// <summary>
        /// The quarter number is the link column that opens a row.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Kd_bulan=Triwulan", typeof(String), 10));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
            return c;
        }
        #endregion
    }
}
