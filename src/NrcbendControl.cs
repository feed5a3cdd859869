/*
 * Lists treasurer assignments (NIP, name, treasurer kind, position and unit) filtered by a
 * balance-sheet account lookup; there is no GetEntries here. Load hides the base parameterless
 * Load and always loads with the "PK" label. GetProperties keys records by Keybend, keeps Mtgkey
 * read-only, and gives admins select, search and "new" options while other users get a plain list
 * with the OPAGESTATE_NEW_GRIS state.
 */
using System;
using System.Reflection;

using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class NrcbendControl : BaseDataControlUI, IDataControlUI
    {
        #region property
        private string _Urai_bend;
        public string Urai_bend
        {
            get { return _Urai_bend; }
            set { _Urai_bend = value; }
        }

        private string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        private string _Nama;
        public string Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
        }

        private string _Nip;
        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }

        private string _Keybend;
        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        private string _Kdper;
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Nmper;
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        private string _Jab_bend;
        public string Jab_bend
        {
            get { return _Jab_bend; }
            set { _Jab_bend = value; }
        }
        #endregion

        #region "Data Model Overriding"
        /// <summary>
        /// This is marked new, not override: code calling Load through a reference typed as the
        /// base class runs the base version, not this "PK" load.
        /// </summary>
        new public BaseBO Load()
        {
            BaseBO bo = base.Load("PK");
            return bo;
        }
        #endregion

        #region "UI Overriding"
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.TitlePage = "PENGATURAN - Neraca Bendahara";
            p.TitleList = "Neraca Bendahara";
            // The filter title matches the single account lookup row added in GetFilters.
            p.TitleFilter = "Rekening Neraca";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            // Search options use the grid header texts rather than property names, so they must
            // stay in step with the column headers in GetColumns.
            p.FindFields = new string[] { "NIP", "Nama", "Jenis Bendahara","Jabatan", "Unit" };
            // Keybend alone identifies a record; Mtgkey is shown but can't be changed on the form.
            p.PrimaryKeys = new string[] { "Keybend" };
            p.ReadOnlyFields = new string[] { "Mtgkey" };

            p.WidthForm = "95%";
            p.PageSize = 15;

            // Only admins get the OSELECT grid flag and the search page; non-admins get grid mode
            // 0 and a list page.
            if (ConstantUI.StatusAdmin)
            {
                p.ModeGrid = 0 | Option.OSELECT;
                p.ModePage = 0 | Option.OPAGEMODE_SEARCH | Option.OPAGESTATE_NEW;
            }
            else
            {
                p.ModeGrid = 0;
                p.ModePage = 0 | Option.OPAGEMODE_LIST | Option.OPAGESTATE_NEW_GRIS;
            }
            p.EntryStyle = Option.OENTRYSTYLE_SINGLE;

            return p;
        }

        #endregion

        #region "Grid Columns Overriding"
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // Only the NIP and unit columns have widths and center alignment; name, kind and
            // position use the default field settings.
            columns.Add(Fields.GetTextBoundField("Nip=NIP", typeof(System.String), 20, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Nama=Nama", typeof(System.String)));
            columns.Add(Fields.GetTextBoundField("Urai_bend=Jenis Bendahara", typeof(System.String)));
            columns.Add(Fields.GetTextBoundField("Jab_bend=Jabatan", typeof(System.String)));
            columns.Add(Fields.GetTextBoundField("Kdunit=Unit", typeof(System.String), 5, HorizontalAlign.Center));
          
            return columns;
        }

        #endregion

        #region "Filters VirtualProperties Overiding"

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            // The only filter is the balance-sheet account lookup, bound to this object with false
            // as its third argument.
            filters.Add(ParameterRowValid49.GetRowLookupMatangnrc(page, this, false));

            return filters;
        }

        #endregion

       

    }
}
