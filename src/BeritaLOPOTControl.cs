/*
 * Shows the rows titled "Potongan" under a Beritapot record, with debit and credit columns. It
 * reuses the base class fields and filter keys, and it queries with Kjenis set to 2 and a fixed
 * statement label. Its properties start from the base settings and then turn every edit mode off.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BeritaLOPOTControl : BeritapotControl, IDataControlUI
    {
        public BeritaLOPOTControl()
        {
            // Sets XMLName to "Beritapot", the same name as the base class.
            this.XMLName = "Beritapot";
        }

        public IList View(string label)
        {
            // Kjenis is assigned before the query, so the value is already on the object handed to
            // base.View as its parameter. The statement label used is always "Jurnalpot".
            this.Kjenis=2;
            return base.View("Jurnalpot", this);
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai=Debit", typeof(decimal), 15));
            fields.Add(Fields.GetTextBoundField("Nilaik=Kredit", typeof(decimal), 15));
            return fields;
        }

        public IProperties GetProperties()
        {
            // base.GetProperties runs BeritapotControl's version, which can turn on the Post/Show
            // and update modes when Tglvalid is before Tglba. The ModePage and ModeGrid
            // assignments below replace those modes, so this list cannot be edited whatever the
            // dates are. Settings such as TitleLinks, PageSize and the statement labels are kept
            // from the base.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Potongan";
            prop.TitleList = "Rincian Potongan";
            prop.TitleFilter = "Potongan";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Noba" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Noba", "Nokon", "Kdper", "Nmper", "Mgkey", "Kdkegunit" };
            prop.WidthForm = "80%";
            prop.ModePage = ViewListProperties.ModeInPage.None;
            prop.ModeGrid = ViewListProperties.ModeInGrid.ModeNone;
            prop.EntryStyle = ViewListProperties.EntryStyles.Entry;
             // Has four entries, as GetColumns returns four fields.
             prop.Footers = new int[] { 0, 2, 1, 1 };
            prop.RefreshParent = true;
            return prop;
        }
    }
}
