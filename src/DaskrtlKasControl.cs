/*
 * Reuses the period rows of DaskblnrtlControl, under the same Daskblnrtl XML name, as a cash
 * listing by account. View picks the Kas or KasTrw statement from WebsetControl.IsPeriodBulan.
 * SetFilterKey takes unit, stage, period and decree index from any object with those properties.
 * GetProperties and GetColumns turn the grid into a default-mode list of code, description and
 * amount.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using System.Web;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DaskrtlKasControl : DaskblnrtlControl
    {
        //Add your code with extend class in here (Don't modified code before this line)
        //Tambahkan code anda untuk extend class di sini (Jangan modifikasi kode sebelum baris ini)
        # region Constructor
        public DaskrtlKasControl()
            : base()
        {
            XMLName = "Daskblnrtl";
        }
        #endregion

        #region Method
        public new IList View(string label)
        {
            IList result;
            // The label argument is ignored: monthly periods use Kas, anything else KasTrw.
            if (WebsetControl.IsPeriodBulan(GetAdapter()))
                result = base.View("Kas");
            else
                result = base.View("KasTrw");
            return result;
        }

        public new Exception ValidateValue(System.Web.HttpContext page)
        {
            // Always returns null, so no input is rejected.
            return null;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.ValidatedCol = 4;
            prop.ModePage = (int)Enum_ModePage.GridView;
            prop.ModeGrid = (int)Enum_ModeGrid.Default;
            prop.Footers = new int[] { 0, 2, 1 };
            prop.TitleLinks = new string[] { "Anggaran Kas" };
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
            return cols;
        }

        public new void SetFilterKey(BaseBO bo)
        {
            try
            {
                // Read by reflection so bo need not be a DaskrtlControl. A missing property, or a
                // Kd_bulan that isn't a boxed int, throws, and the catch below silently skips the
                // remaining assignments.
                Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
                Idxdask = (string)bo.GetType().GetProperty("Idxdask").GetValue(bo, null);
                // The base call casts bo to DaskrtlControl and overwrites Unitkey, Kdtahap and
                // Idxdask; if the cast fails, the values read above are kept.
                base.SetFilterKey(bo);
            }
            catch (Exception) { }
        }
        #endregion

    }
}
