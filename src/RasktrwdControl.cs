/*
 * Quarterly form of the account month rows. Each quarter shown in the grid is stored as three
 * monthly rows through RaskblndControl.Update, and with malokas "T" the last quarter row is
 * flagged as selected.
 */
using System;
using System.Collections;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RasktrwdControl : RaskblndControl, IDataControlUI, IDataControl
    {

        public RasktrwdControl()
            : base()
        {
            base.XMLName = "Raskblnd";
        }

        #region Methods Add Ons
        /// <summary>
        /// With malokas "T" the last quarter row is marked Selected, as in the monthly view.
        /// </summary>
        public IList View(string label)
        {
            IList l = base.View(label);
            for (int i = 0; i < l.Count; i++)
            {
                if (i == l.Count - 1 && WebsetControl.GetValset(GetAdapter(), "malokas").Equals("T"))
                {
                    l[i].GetType().GetProperty("Selected").SetValue(l[i], true, null);
                }
            }

            return l;
        }

        /// <summary>
        /// Quarter q covers months 3q-2 to 3q: the first two are saved with 0 and the last with the
        /// entered value. All three saves are attempted even if one throws, and the first exception
        /// is raised afterwards. Under a malokas value other than "B" or "T", each base save writes
        /// and then throws, so all three months are written before the error surfaces.
        /// </summary>
        public int Update(string label)
        {
            int r = 0;
            int x = Kd_bulan * 3;
            int t = x - 2;
            decimal nilai = Nilai;
            Exception gagal = null;
            while (t <= x)
            {
                Kd_bulan = t;
                Nilai =  (t++ < x ? 0 : nilai);
                try
                {
                    r += base.Update(label); 
                }
                catch (Exception exc)
                {
                    if (gagal == null) gagal = exc;
                }
            }
            if (gagal != null) throw gagal;
            return r;
        }


        #endregion

        #region Methods Overrided
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "Trw";
            p.FindFields = new string[] { "Kode", "Uraian" };
            p.ReadOnlyFields = new string[] { "Kd_bulan", "Kdtahap", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Ket_bulan" };
            p.WidthForm = "80%";
            p.Footers = new int[] { 0, 2, 1 };
            // Twelve rows per page, the same page size as the monthly grid.
            p.PageSize = 12;
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kd_bulan=Triwulan", typeof(String), 10));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
            return c;
        }

        #endregion
    }
}
