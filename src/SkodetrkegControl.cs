/*
 * Extends SkordetControl for a detail list opened under one Kdkegunit key. View loads rows through
 * the base view and stamps each with this control's Kdkegunit, Tglvalid and month range. Insert
 * splits Parameter.Key into Kdkegunit, Mtgkey and Type, and lets only type "D" reach the base
 * insert. GetProperties and GetColumns set the list titles, read-only fields, grid mode and three
 * columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SkodetrkegControl : SkordetControl,IDataControlUI
    {

        public SkodetrkegControl()
        {
            XMLName = "Skordet";
        }

        #region Method
        public IList View(string label)
        {
            IList dcs = View(base.XMLName, label, this);
            for (int i = 0; i < dcs.Count; i++)
            {
                // Each returned row must expose public Kdkegunit, Tglvalid, Kd_bulan1 and
                // Kd_bulan2 properties, or GetProperty returns null and SetValue throws. Unlike
                // SkordetControl.View, nothing here catches, so such errors reach the caller.
                dcs[i].GetType().GetProperty("Kdkegunit").SetValue(dcs[i], Kdkegunit, null);
                dcs[i].GetType().GetProperty("Tglvalid").SetValue(dcs[i], Tglvalid, null);
                dcs[i].GetType().GetProperty("Kd_bulan1").SetValue(dcs[i], Kd_bulan1, null);
                dcs[i].GetType().GetProperty("Kd_bulan2").SetValue(dcs[i], Kd_bulan2, null);
            }
            return dcs;
        }

        public void Insert(string label)
        {
            string key = Parameter.Key;
            // For a key such as "K1-M2-D", ss becomes K1, M2 and D. A key with fewer than three
            // non-empty parts throws IndexOutOfRangeException at the first missing index. Type is
            // compared as is, without trimming.
            string[] ss = key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            this.Kdkegunit = ss[0];
            this.Mtgkey = ss[1];
            this.Type = ss[2];
            if (Type == "D")
            {
                // The inherited one-argument ValidateValue passes n = 0 and returns null, so the
                // residue check does not block this insert. base.Insert then re-reads Mtgkey and
                // Type from the last two key parts.
                Exception err = ValidateValue(GetAdapter());
                if (err == null)
                {
                    base.Insert(label);
                }
                else throw err;
            }
            else throw new Exception("Data yang anda pilih bukan rincian obyek!");
        }

        public void SetPageKey(HttpContext page)
        {
            try
            {
                // The base reads Kdtahap from the "KDTAHAP" session value and sets Idxkode to 2,
                // and any error in this method is swallowed.
                base.SetPageKey(HttpContext.Current);
                int i = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
            }
            catch (Exception e) { }
        }

        public new IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.TitleList = "Rincian SPD";
            props.TitleLinks = new string[]{"Rincian Rekening"};
            props.ReadOnlyFields = new string[] { "Idxsko", "Idxkode", "Unitkey",
                "Kdper", "Nmper", "Type", "Kdkegunit","AllowSuperUser" };
            props.ModePage = 22;
            props.RefreshParent = true;
            if (GetAdapter().Request["id"] == "3050101")
            {
                // For request id "3050101" only, IsSah(Tglvalid) true without a super user gives
                // grid mode 0, and every other combination gives 6.
                props.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && AllowSuperUser == false ? 0 : 6;
            }
            else
            {
                props.ModeGrid = 0;
            }
            props.Footers = new int[] { 0, 2, 1 };
            return props;
        }

        public DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));
            return fields;
        }
        #endregion
    }
}
