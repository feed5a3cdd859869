/*
 * Gives the detail entry screen the same page settings as the base detail class and adds a lookup
 * label query. Columns, validation and data handling come unchanged from BeritadetrControl.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BeritadetbmControl : BeritadetrControl, CoreNET.Common.Base.IDataControlUI
    {
        public BeritadetbmControl()
        {
            base.XMLName = "Beritadetr";
        }

        public IProperties GetProperties()
        {
            ViewListProperties itemProperties = (ViewListProperties)base.GetProperties();
            itemProperties.TitlePage = "Berita Acara";
            itemProperties.TitleList = "Rincian Berita Acara";
            itemProperties.TitleFilter = "Berita Acara";
            itemProperties.FindFields = new string[] { "Kode", "Uraian" };
            itemProperties.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Noba" };
            itemProperties.ReadOnlyFields = new string[] { "Unitkey", "Noba", "Nokon", "Kdper", "Nmper", "Mgkey", "Kdkegunit", "Kdstatus", "Tglvalid" };
            itemProperties.WidthForm = "80%";
            // This is the only setting not made by the base method. RefreshParent and
            // RefreshFilter keep the true values that base.GetProperties set.
            itemProperties.LookupLabelQuery = "Beritadetrbm";
            // This repeats the base check, so the result is the same: with default dates (Tglvalid
            // at DateTime.MinValue, Tglba today) modes 21 and 6 are chosen.
            if (this.Tglvalid < this.Tglba)
            {
                itemProperties.ModePage = 21;
                itemProperties.ModeGrid = 6;
            }
            else
            {
                itemProperties.ModePage = 0;
                itemProperties.ModeGrid = 0;
            }

            if (this.Kdstatus == "74")
                itemProperties.TitleLinks = new string[] { "Rincian Berita Acara", "Potongan" };
            else
                itemProperties.TitleLinks = new string[] { "Rincian Berita Acara" };

            itemProperties.EntryStyle = 2;
            itemProperties.Footers = new int[] { 0, 2, 1 };

            return itemProperties;
        }

    }
}
