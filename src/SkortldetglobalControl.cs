/*
 * Reuses SkortldetControl under the name "Skortldet" and changes only the list title, the tab
 * links and the edit modes.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class SkortldetglobalControl : SkortldetControl
    {
        public SkortldetglobalControl()
        {
            base.XMLName = "Skortldet";
        }

        public override IProperties GetProperties()
        {
            var props = (ViewListProperties)base.GetProperties();
            props.TitleList = "Rincian SPD";

            // The second link is "Pembiayaan" when this row's Unitkey equals the unit returned by
            // PemdaControl.GetSKPKD, and "Belanja Langsung" otherwise.
            if (this.Unitkey == PemdaControl.GetSKPKD(this.GetAdapter()).Unitkey)
                    props.TitleLinks = new string[] { "Belanja Tidak Langsung", "Pembiayaan"};
            else
                props.TitleLinks = new string[] { "Belanja Tidak Langsung", "Belanja Langsung" };

            if (this.GetAdapter().Request["id"] == "3050101")
            {
                // For request id "3050101", the list stays editable unless
                // CommonMethods.IsSah(Tglvalid) is true and the user is not a superuser; in that
                // case ModeGrid becomes ReadOnly and ModePage becomes default(int), which is 0.
                props.ModeGrid = CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ? ModeGrid.ReadOnly : ModeGrid.InsertUpdateDelete;
                props.ModePage = CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ? default(int) : ModePage.EntryView;
            }
            else
            {
                props.ModeGrid = ModeGrid.ReadOnly;
                props.ModePage = ModePage.ReadOnly;
            }

            props.EntryStyle = EntryStyle.Horizontal;
            return props;
        }
    }
}
