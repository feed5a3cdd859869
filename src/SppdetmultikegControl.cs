/*
 * Lists and adds SPP detail rows using only Nojetra "21". View keeps Type "D" rows, copies this
 * control's context onto them and sets each Nilai to the "21" total for its Unitkey, Nospp and
 * Kdkegunit. Insert needs a three-part dash-separated key and inserts with Nojetra "21". Unlike
 * SppdetkegControl, there is no "23" subtraction, no session lookup and no computed starting
 * Nilai.
 */
using System.Collections;
using System;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SppdetmultikegControl : SppdetrControl, IDataControlUI
    {
        public SppdetmultikegControl() : base()
        {
            XMLName = "Sppdetr";
        }

        public Exception ValidateTotal(HttpContext page)
        {
            Exception ret = null;
            return ret;
        }

        public Exception ValidateValue(HttpContext page)
        {
            Exception ret = null;
            return ret;
        }

        public new IList View(string label)
        {
            // Always uses the "Filter" query; no setting switches it.
            IList ret = base.View(XMLName, "Filter",this);
            ArrayList rettmp = new ArrayList();
            SppdetrControl detr;
            decimal nilai21;
            foreach (SppdetrControl tmp in ret)
                if (tmp.Type == "D")
                {
                    tmp.Tglvalid = this.Tglvalid;
                    tmp.Tgspp = this.Tgspp;
                    tmp.Idxsko = this.Idxsko;
                    tmp.Tglsko = this.Tglsko;
                    tmp.Kdstatus = this.Kdstatus;
                    detr = new SppdetrControl();
                    detr.Unitkey = tmp.Unitkey;
                    detr.Nospp = tmp.Nospp;
                    detr.Kdkegunit = tmp.Kdkegunit;
                    detr.Nojetra = "21";
                    nilai21 = CoreNET.Common.Base.UtilityBO.GetTotal("All", detr, "Nilai");
                    // The row's loaded Nilai is replaced by the "21" total. For example, two
                    // matching rows of 400,000 and 100,000 give 500,000.
                    tmp.Nilai = nilai21;
                    rettmp.Add(tmp);
                }
            return rettmp;
        }

        /// <summary>
        /// Failures, including a non-detail pick or a key with fewer than three parts, are
        /// passed to the caller and nothing is inserted.
        /// </summary>
        public void Insert(string label)
        {
            try
            {
                // Empty parts are dropped, so an empty or all-dash key returns without inserting.
                string[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                if (keys.Length == 0) return;
                Kdkegunit = keys[0];
                // A key of one or two parts throws IndexOutOfRangeException here, after Kdkegunit
                // has already been set.
                Mtgkey = keys[1];
                Type = keys[2];
                if (Type == "D")
                {
                    // Nojetra is fixed at "21" whatever the session holds.
                    Nojetra = "21";
                    base.Insert(XMLName, label);
                }
                else
                    throw new Exception("Data yang anda pilih bukan rincian obyek!");
            }
            catch (Exception) { throw; }
        }

        public new int Delete(string label)
        {
            // The label is ignored; deletes always use "Keg".
            return base.Delete("Keg");
        }

        public new IProperties GetProperties()
        {
            ViewListProperties ret = (ViewListProperties)base.GetProperties();
            ret.TitleList = "Rincian SPP";
            ret.ModeGrid = 0;
            ret.ModePage = Utility49.IsSah(this.Tglvalid) ? 22 : 22;
            ret.EntryStyle = 4;
            ret.ReadOnlyFields = new string[] { "Unitkey", "Nospp", "Tgspp", "Kdstatus", "Position", "Tglsko", "Idprgrm", "Nuprgrm" };
            // Replaces the mode values set above. The modes are grid 2 and page 21 until
            // Utility49.IsSah(Tglvalid) is true, then 0 and 22, with no draft or super-user check.
            ret.ModeGrid = Utility49.IsSah(this.Tglvalid) ? 0 : 2;
                ret.ModePage = Utility49.IsSah(this.Tglvalid) ? 22 : 21;
            ret.LookupLabelQuery = "Sppdetmultikeg";
            ret.Footers = new int[] { 0, 2, 1 };
            return ret;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection ret = new DataControlFieldCollection();

            ret.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            ret.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            ret.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return ret;
        }
    }
}
