/*
 * Presents the same "Kasd" monthly cash rows by quarter, with Kd_bulan holding a quarter number
 * from 1 to 4 on entry. Update turns one quarterly amount into three monthly saves through
 * KasdControl.Update. ValidateValue compares the quarter value with "KasTrw" totals and returns an
 * error on any gap in every stage. It does not adjust account rows the way the parent does in
 * stages 1 and 3.
 */
namespace Talteno.Valid49.BO   ///valid49/BO/kasdtrw.cs
{
    using System;
    using CoreNET.Common.Base;
    using System.Web.UI.WebControls;
    using CoreNET.Common.UI;
    using System.Web;
    using Talteno.Valid49.Util;

    [Serializable]
    public class KasdtrwControl : KasdControl, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
    {
        public KasdtrwControl()
            : base()
        {
            // Sets XMLName to "Kasd" so the parent's statements read and write the monthly rows.
            this.XMLName = "Kasd";
        }

        public int Update(string label)
        {
            int recordAffected = 0;
            // A quarter maps to three months: quarter 2 gives months 4 to 6.
            int lastMonthOnQuartal = this.Kd_bulan * 3;
            int firstMonthOnQuartal = lastMonthOnQuartal - 2;

            decimal nAnggaranKasPerQuartal = this.Nilai;
            for (int i = firstMonthOnQuartal; i <= lastMonthOnQuartal; i++)
            {
                this.Kd_bulan = i;
                // The first two months of the quarter get 0 and the last month gets the whole
                // amount. Quarter 2 with 900 saves 0, 0 and 900 for months 4, 5 and 6.
                this.Nilai = i < lastMonthOnQuartal ? 0 : nAnggaranKasPerQuartal;
                // Each pass calls KasdControl.Update, which repeats its per-account UpdateBulan
                // passes, so they run three times per call. Afterwards this instance holds the
                // last month and the full amount.
                recordAffected = recordAffected + base.Update(label);
            }
            return recordAffected;
        }

        public System.Exception ValidateValue(System.Web.HttpContext page)
        {
            if ((TahapControl.GetTahapan(page).Equals("1") || (TahapControl.GetTahapan(page).Equals("3"))))
            {
                RaskblndControl cRaskblnd = new RaskblndControl();
                cRaskblnd.Unitkey = this.Unitkey;
                cRaskblnd.Kdtahap = this.Kdtahap;
                cRaskblnd.Kd_bulan = this.Kd_bulan;
                // Kd_bulan here is the quarter number, passed as a filter to the "KasTrw"
                // statement.
                decimal nTotal = UtilityBO.GetTotal("KasTrw", cRaskblnd, "Nilai");

                decimal nNilai = this.Nilai;
                decimal nSelisih = nNilai - nTotal;
                if (Math.Round(nSelisih, 2) != 0) 
                {
                    return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + nSelisih.ToString("###,##0.00"));
                }
            }
            else
            {
                DaskblndControl cDaskblnd = new DaskblndControl();
                cDaskblnd.Unitkey = this.Unitkey;
                cDaskblnd.Kdtahap = this.Kdtahap;
                cDaskblnd.Kd_bulan = this.Kd_bulan;
                decimal nTotal = UtilityBO.GetTotal("KasTrw", cDaskblnd, "Nilai");

                decimal nNilai = this.Nilai;
                decimal nSelisih = nNilai - nTotal;
                if (Math.Round(nSelisih, 2) != 0)
                {
                    return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + nSelisih.ToString("###,##0.00"));
                }
            }
            return null;
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            // The list reads through the "Trw" statement, and single rows load by primary key.
            properties.StatementLabelForViewList = "Trw";

            properties.ModeEntry = 2;
            // Unitkey, Kdtahap, Kd_bulan and Ket_bulan are read-only, so only Nilai can be edited.
            properties.ReadOnlyFields = new string[] { "Unitkey", "Kdtahap", "Kd_bulan", "Ket_bulan" };
            properties.WidthForm = "80%";
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection listColumns = new DataControlFieldCollection();
            // The Kd_bulan column is shown under the heading "Triwulan", as a link column of width
            // 10.
            listColumns.Add(Fields.GetLinkBoundField("Kd_bulan=Triwulan", typeof(string), 10));
            listColumns.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
            listColumns.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return listColumns;
        }
    }
}
