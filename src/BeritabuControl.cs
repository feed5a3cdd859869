/*
 * Lists detail records by number, with account text and one amount, filtered by unit. It shares
 * the data, validation and XML name of the base detail class but uses the Bu view. It has one
 * filter, a refreshable unit lookup, and shows Noba as a link column. Its page settings force the
 * list and grid modes to zero, whatever the dates.
 */
using System;
using System.Collections;
using System.Web;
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
    public class BeritabuControl : BeritadetrControl, CoreNET.Common.Base.IDataControlUI
    {
        public BeritabuControl()
        {
            base.XMLName = "Beritadetr";
        }

        public IList View(string label)
        {
            // Unlike the LO control, this does not set Kjenis, so it keeps whatever value it
            // already holds when the view runs.
            return base.View("Bu", this);
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            // The unit lookup is the only filter row this control offers, and it is marked with
            // SetAllowRefresh(true).
            filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
            return filters;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // Noba is the only link column here, while the base detail list uses plain text
            // columns only.
            columns.Add(Fields.GetLinkBoundField("Noba=Nomor", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Rekbm=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return columns;
        }

        public IProperties GetProperties()
        {
            ViewListProperties itemProperties = (ViewListProperties)base.GetProperties();
            itemProperties.TitlePage = "BAST";
            itemProperties.TitleList = "Rincian BAST";
            itemProperties.TitleFilter = "JBAST";
            itemProperties.FindFields = new string[] { "Kode", "Uraian" };
            itemProperties.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Noba" };
            itemProperties.ReadOnlyFields = new string[] { "Unitkey", "Noba", "Nokon", "Kdper", "Nmper", "Mgkey", "Kdkegunit" };
            itemProperties.WidthForm = "80%";
            itemProperties.ModePage = 0;
            itemProperties.ModeGrid = 0;
            itemProperties.EntryStyle = 1;
            itemProperties.Footers = new int[] { 0, 2, 1, 1 };
            itemProperties.RefreshParent = true;
            return itemProperties;
        }


        /// <summary>
        /// Interface calls land in this empty method rather than in the base SetFilterKey, so no
        /// fields are copied from the parent object.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
        }


    }
}
