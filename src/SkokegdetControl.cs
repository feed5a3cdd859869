/*
 * Lists and edits the type "D" rows of SkordetControl data for one Kdkegunit. View fetches rows
 * with the ViewFilterSkordet procedure, keeps only type "D" rows and stamps each with this
 * control's month range, Tglvalid and AllowSuperUser. Insert saves through the base and then runs
 * a transfer procedure on a SkoControl built from the same keys. GetProperties picks grid and page
 * modes from SkoControl.ModeDraft, IsSah(Tglvalid) and AllowSuperUser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SkokegdetControl:SkordetControl,IDataControlUI
    {
        #region Override Local Variabel
        #endregion

        #region Override Property
        #endregion


        public SkokegdetControl()
        {
            XMLName = "Skordet";
        }

        #region Method
        public IList View(string label)
        {
            IList dcs = ExecSP("ViewFilterSkordet");
            ArrayList dcs2 = new ArrayList();
            // The foreach casts every procedure row to SkordetControl, and Type.Trim() needs a
            // non-null Type. Only rows whose trimmed Type is "D" are kept, so " D " passes and "H"
            // is dropped.
            foreach (SkordetControl v in dcs)
            {
                if(v.Type.Trim().Equals("D"))
                {
                    v.Kd_bulan1 = Kd_bulan1;
                    v.Kd_bulan2 = Kd_bulan2;
                    v.Tglvalid = Tglvalid;
                    v.AllowSuperUser = AllowSuperUser;
                    dcs2.Add(v);
                }
            }
            return dcs2;
        }

        public void SetDefaultKey()
        {
            this.Hal = 0;
        }

        public Exception ValidateTotal(HttpContext page)
        {
            Exception err = null;
            return err;
        }

        /// <summary>
        /// Returns no error for any value. The residue check in SkordetControl's two-argument
        /// ValidateValue is a separate overload and is not replaced here.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            Exception err = null;
            return err;
        }

        /// <summary>
        /// Key format is "Kdkegunit-Mtgkey-Type"; after saving, a transfer procedure runs with the
        /// same keys and the "optdpa" setting, and any failure in either step is passed to the caller.
        /// </summary>
        public void Insert(string label)
        {
            try
            {
                string key = Parameter.Key;
                string[] ss = key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                this.Kdkegunit = ss[0];
                this.Mtgkey = ss[1];
                this.Type = ss[2];
                // Saving comes first, so if base.Insert throws, the transfer procedure does not
                // run. For a three-part key, base.Insert re-reads the same Mtgkey and Type from
                // the last two parts.
                base.Insert(label);

                SkoControl dc = new SkoControl();
                dc.Kdtahap = this.Kdtahap;
                dc.Unitkey = this.Unitkey;
                dc.Idxdask = this.Idxdask;
                dc.Idxsko = this.Idxsko;
                dc.Mtgkey = this.Mtgkey;
                dc.Kd_bulan1 = this.Kd_bulan1;
                dc.Kd_bulan2 = this.Kd_bulan2;
                dc.Kdkegunit = this.Kdkegunit;
                dc.Optdpa = WebsetControl.GetValset(GetAdapter(), "optdpa");
                int i = this.Idxkode;
                dc.ExecSP("TransferDPARSkpdSPDMan");
            }
            catch (Exception) { throw; }
        }

        public int Delete(string label)
        {
            // The label argument is ignored, and the base delete always receives "All".
            int n = base.Delete("All");
            return n;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties) base.GetProperties();
            props.TitleList = "Rincian SPD";
            // In draft mode, IsSah(Tglvalid) true without a super user gives grid 0 and page 22,
            // and any other case gives grid 2 and page 21. Outside draft mode the result is always
            // grid 0 and page 22.
            if (SkoControl.ModeDraft(this))
            {
                props.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && AllowSuperUser == false ? 0 : 2;
                props.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && AllowSuperUser == false ? 22 : 21;
            }
            else
            {
                props.ModeGrid = 0;
                props.ModePage = 22;
            }
            props.ReadOnlyFields = new string[] { "Idxsko", "Idxkode", "Unitkey",
                "Kdper", "Nmper", "Type", "Idxkode","Kdtahap","Kd_bulan1","Kd_bulan2","Hal","AllowSuperUser" };
            props.EntryStyle = EntryStyle.WIZARD;
            props.Footers = new int[] { 0, 2, 1 };
            props.TitleLinks = new string[] { "Belanja" };
            return props;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            // Kdper is built with GetLinkBoundField here, where SkordetControl's default mode uses
            // a text field.
            fields.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 20));
            return fields;
        }
        #endregion
    }
}
