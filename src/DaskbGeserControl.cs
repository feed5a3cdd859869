/*
 * Edits existing rows as shifts by reusing DaskbControl behaviour and its "Daskb" statements.
 * Update flags the row with Pergeseran, so the RaskbControl cap in ValidateValue(page, n) is
 * bypassed. It also records the session object's Mtgkey in Mtgkeyprev and saves through the
 * "Geser" statement. GetProperties and GetFilters rework the parent's screen setup, and the filter
 * set depends on the request's "id".
 */
namespace Talteno.Valid49.BO   ///valid49/BO/daskbgeser.cs
{
    using System;
    using CoreNET.Common.Base;
    using CoreNET.Common.UI;
    using System.Web.UI.WebControls;
    using Talteno.Valid49.Util;
    using System.Web;

    [Serializable]
    public class DaskbGeserControl : DaskbControl, CoreNET.Common.Base.IDataControlUIEntry, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
    {
        public DaskbGeserControl()
            : base()
        {
            // Sets XMLName to "Daskb" so this subclass uses the same statement definitions as the
            // parent.
            this.XMLName = "Daskb";
        }

        /// <summary>
        /// The label argument is ignored, and "Geser" is always passed on. The session object must
        /// be a DaskbGeserControl. Its Mtgkey is the account before editing, so Mtgkeyprev keeps
        /// the old account even when this instance now carries a new one. DaskbControl.Update then
        /// reads the same session object to compute the change in Nilai.
        /// </summary>
        public int Update(string lanel)
        {
            this.Pergeseran = true;
            IDataControl cDaskb = (IDataControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
            this.Mtgkeyprev = ((DaskbGeserControl)cDaskb).Mtgkey;
            return base.Update("Geser");
        }


        /// <summary>
        /// Unlike the parent, this does not map the link index to Idxkode, so Idxkode stays at the
        /// 5 set by SetPageKey. Nodask is also cleared.
        /// </summary>
        public void SetLinkKey(System.Web.HttpContext page, int n)
        {
            this.SetPageKey(System.Web.HttpContext.Current);   //HATI - HATI - pastikan HttpContext mengikuti
            this.Nodask = "";
        }

        /// <summary>
        /// The parent's GetProperties still runs first, including its write to Opsi. Mtgkey, Kdper,
        /// Nmper and AllowSuperUser are left out of the read-only list here, so the account can be
        /// changed during a shift.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.EntryStyle = 1;
            properties.ModePage = 0;
            properties.ModeGrid = 4;
            properties.ReadOnlyFields = new string[] { "Idxdask", "Unitkey", "Tglvalid", "Position", "Idxkode", "Reff" };
            properties.ValidatedCol = 4;
            properties.TitleLinks = new string[] { "Pendapatan", "Belanja Tidak Langsung", "Belanja Langsung", "Pembiayaan" };

            return properties;
        }


        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow listRowFilters = new HashTableofParameterRow();
            // long.Parse throws when the "id" request value is missing or not a number.
            long i = long.Parse(page.Request["id"]);

            // Only id 30402 gets the parent's two filters. Any other id uses a unit lookup, a
            // work-unit lookup and the DPA lookup.
            if (i == 30402L)
            {
                listRowFilters.Add(
                    ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true, true).SetAllowRefresh(true).SetAllowEmpty(true));
                listRowFilters.Add(
                    ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            }
            else
            {
                listRowFilters.Add(
                    ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false).SetAllowRefresh(true));
                listRowFilters.Add(
                    ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false).SetAllowRefresh(true));
                listRowFilters.Add(
                    ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            }
            return listRowFilters;
        }


        public HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            // Jenis is set to "5" on every call, before the entry rows are built.
            this.Jenis = 5.ToString();
            HashTableofParameterRow listRows = new HashTableofParameterRow();
            if (this.Jenis == 2.ToString())
            {
                listRows.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            }
            else
            {
                listRows.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            }
            // The entry form has an account lookup followed by a Nilai text box.
            listRows.Add(new ParameterRowTextBox(page, this, "Nilai", false, 50));
            return listRows;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection listColumns = new DataControlFieldCollection();
            // Same columns as the parent, except that the code is plain text instead of a link.
            listColumns.Add(Fields.GetTextBoundField("Kdper=Kode"));
            listColumns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            listColumns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));
            return listColumns;
        }
    }
}
