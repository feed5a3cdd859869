/*
 * Read-only view of account month rows over the "Raskblnd" statements, showing each account's
 * code, name and amount for one month or quarter of the cash budget. View picks the statement from
 * the period setting, and SetFilterKey takes unit, stage and month from the parent row.
 */
using System;
using System.Collections;
using System.Web;
using System.Data;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RaskdKasControl : RaskblndControl, IDataControlUI, IDataControl
    {

        public RaskdKasControl()
            : base()
        {
            base.XMLName = "Raskblnd";
        }

        #region Methods Add Ons
        /// <summary>
        /// The label argument is ignored: monthly periods use "Kas" and other periods use "KasTrw".
        /// RaskblndControl.View still flags the last row.
        /// </summary>
        public IList View(string label)
        {
            IList l =null;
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

        #endregion

       
        #region Methods Overrided

        /// <summary>
        /// Every value is accepted, since the grid is view-only.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            return null;
        }



        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.ValidatedCol = 4;
            p.ModePage = ViewListProperties.ViewOnly;
            p.ModeGrid = ViewListProperties.GridViewOnly;
            p.Footers = new int[] { 0, 2, 1 };
            p.TitleLinks = new string[] { "Anggaran Kas" };
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdper=Kode", typeof(String)));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
               
            return c;
        }

        /// <summary>
        /// Unit, stage and month are set first, so they stay set if the base call throws. The base
        /// call expects a RaskdControl parent, and any exception from it is caught here.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            try
            {
                Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Kdtahap = (String)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
                base.SetFilterKey(bo);
            }
            catch (Exception)
            {
                
            }
        }
        #endregion

    }
}
