/*
 * A read-only cash-budget view over the same "Raskblnb" rows as its base class. View picks the
 * "Kas" statement for monthly periods and "KasTrw" otherwise. GetProperties locks both page and
 * grid to read-only. SetFilterKey copies unit, stage, month and code from the parent object and
 * derives the prefix from the code before running the base filter.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;



namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for RaskbKasControl
	/// </summary>
	[Serializable]
	public class RaskbKasControl : RaskblnbControl, IDataControlUI
	{
        public RaskbKasControl()
        {
            // Points at the same "Raskblnb" definition used by the other cash-plan controls in
            // this document.
            XMLName = "Raskblnb";
		}

        #region IDataControlUI Members

        public new IList View(string label)
        {
            IList l = null;
            // The call goes to RaskblnbControl.View, so the rule that marks the last row Selected
            // when malokas is "T" applies here too.
            if (WebsetControl.IsPeriodBulan(GetAdapter()))
            {
                l = base.View("Kas");
            }
            else 
            {
                l = base.View("KasTrw");
            }

            return l;
        }

        /// <summary>
        /// Always returns null, so no entered value is ever rejected.
        /// </summary>
        public new Exception ValidateValue(HttpContext page)
        {
            return null;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.ValidatedCol = 4;
            p.ModePage = ViewListProperties.MODE_PAGE_READ_ONLY;
			p.ModeGrid = ViewListProperties.MODE_GRID_READ_ONLY;
            p.Footers = new[] { 0, 2, 1 };
            p.TitleLinks = new[] { "Anggaran Kas" };

            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cList = new DataControlFieldCollection();
            cList.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string)));
            cList.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            cList.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return cList;
        }

        public void SetFilterKey(BaseBO bo)
        {
            try {
                // Each key is read by reflection. A missing property or a failed cast throws, and
                // the empty catch below swallows it. Fields set before the failure stay set, and
                // base.SetFilterKey is skipped.
                this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                this.Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
                this.Kode = (string)bo.GetType().GetProperty("Kode").GetValue(bo, null);
                // Code "61" gives prefix "6.1". Any other value, including null, gives "6.2".
                this.Prefix = this.Kode == "61"?"6.1":"6.2";
                base.SetFilterKey(bo);
            }
            catch (Exception) { }
        }

        #endregion
	}
}
