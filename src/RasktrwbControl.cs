/*
 * Quarterly view of the monthly cash-plan rows. On input, Kd_bulan holds a quarter number. Update
 * spreads that quarter over three month rows, putting the whole value on the last month and zero
 * on the other two. View marks the last row Selected when malokas is "T". GetProperties switches
 * the list statement to "Trw" and relabels the period column as quarter.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;



namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for RasktrwbControl
	/// </summary>
	[Serializable]
	public class RasktrwbControl : RaskblnbControl, IDataControlUI
	{
        public RasktrwbControl()
        {
            XMLName = "Raskblnb";
        }

        #region IDataControlUI Members

        public new IList View(string label)
        {
            IList l = base.View(label);

            for (int i = 0; i < l.Count; i++)
            {
                if (i == (l.Count - 1) && WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    l[i].GetType().GetProperty("Selected").SetValue(l[i], true, null);
                }
            }

            return l;
        }

        public new int Update(string label)
        {
            int i = 0;
            // Quarter q covers months 3q-2 to 3q. For example, quarter 2 with value 500 saves
            // month 4 as 0, month 5 as 0 and month 6 as 500.
            int param = this.Kd_bulan * 3;
            int j = param - 2;
            decimal nilai = this.Nilai;
            Exception gagal = null;

            while (j <= param)
            {
                this.Kd_bulan = j;
                // j is compared before it is incremented, so only the quarter's final month gets
                // the value.
                this.Nilai = (j++ < param ? 0 : nilai);
                try
                {
                    // This calls RaskblnbControl.Update, so each month save also runs its
                    // malokas-dependent follow-up, or throws when malokas is neither "B" nor "T".
                    i += base.Update(label);
                }
                catch (Exception exc)
                {
                    // The loop keeps going after a failure so all three months are attempted. Only
                    // the first error is rethrown at the end. Either way, Kd_bulan and Nilai no
                    // longer hold the quarter input.
                    if (gagal == null) gagal = exc;
                }
            }
            if (gagal != null) throw gagal;

            return i;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();


            p.TitlePage = "NILAI REKENING";
            p.TitleList = "NILAI REKENING";
            p.TitleFilter = "NILAI REKENING";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "Trw";
            p.FindFields = new[] { "Kode", "Uraian" };
            p.ReadOnlyFields = new[] {"Kd_bulan",
			                             "Kdtahap",
			                             "Mtgkey",
                                         "Unitkey",
                                         "Kdper",
                                         "Nmper",
			                             "Ket_bulan"
			                             };
            p.WidthForm = "80%";
            p.Footers = new[] { 0, 2, 1 };
            p.PageSize = 12;

            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cList = new DataControlFieldCollection();
            cList.Add(Fields.GetTextBoundField("Kd_bulan=Triwulan", typeof(string), 10));
            cList.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
            cList.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));

            return cList;
        }

        #endregion
	}
}
