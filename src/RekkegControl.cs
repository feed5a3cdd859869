/*
 * Links accounts (Mtgkey) to activities (Kdkegunit) and lists the linked accounts by code and
 * description under a chain of filters: urusan, then program, then activity. The activity filter
 * is a tree lookup when Option.Mode is 4 or the configured "pemda_l" value equals one fixed
 * string, and a flat lookup otherwise. SetParamKey pushes this object's Unitkey and Idprgrm onto
 * another data control through reflection and ignores any failure. Insert sets Mtgkey from the
 * first dash-separated part of Parameter.Key and then calls the base Insert. GetEntries is empty,
 * so rows are added through the key rather than form fields.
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
    public class RekkegControl : BaseDataControlUI, IDataControlUI
    {

        #region property
        private string _Kdkegunit;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        private string _Nukeg;
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        private string _Nmkegunit;
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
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
      

        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }


        private string _Idprgrm;
        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }


        private string _Nmprgrm;
        public string Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }

        private string _Nuprgrm;
        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        private string _Nmunit;
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        #endregion

      

        #region Model overriding
        /// <summary>
        /// Both values are set by reflection inside one try block: if dc lacks Unitkey, GetProperty
        /// returns null, the call throws, and Idprgrm is skipped too; the exception is swallowed
        /// and the caller is not told.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                dc.GetType().GetProperty("Idprgrm").SetValue(dc, this.Idprgrm, null);
            }
            catch (Exception)
            {
            }
        }

        public void Insert(string label)
        {
            string[] tmp;
            // Empty pieces are dropped, so "A12-B7" and "-A12-B7" both give "A12" as the first
            // piece. An empty or all-dash key leaves an empty array, and tmp[0] throws
            // IndexOutOfRangeException before base.Insert runs.
            tmp = this.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            this.Mtgkey = tmp[0];
            base.Insert(label);
        }

        #endregion

        #region "UI Overriding"
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.TitlePage = "POKOK - Rekkeg";
            p.TitleList = "Rekening Kegiatan";
            p.TitleFilter = "Kegiatan";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new string[] { "Kode", "Uraian" };
            // A row is identified by the activity and account pair, so the same account can be
            // linked once per activity.
            p.PrimaryKeys = new string[] { "Kdkegunit", "Mtgkey" };

            // The grid allows selection only; the page runs in OPAGEMODE_STACK mode with the
            // OPAGESTATE_OLD_GRIS state.
            p.ModeGrid = Option.OSELECT;
            p.ModePage = Option.OPAGEMODE_STACK | Option.OPAGESTATE_OLD_GRIS;
            p.EntryStyle = Option.OENTRYSTYLE_SINGLE;

            p.WidthForm = "95%";

            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(System.String), 20));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(System.String), 70));

            return columns;
        }

        #endregion


        #region "Filters VirtualProperties Overriding"

       

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();

            // All three filters refresh; the urusan lookup passes true as an extra fourth argument
            // that the program and activity lookups lack.
            filters.Add(ParameterRowValid49.GetRowLookupUrusan(page, this, false, true).SetAllowRefresh(true));
            filters.Add(ParameterRowValid49.GetRowLookupIdprgrm(page, this, false).SetAllowRefresh(true));
            // A tree-style activity lookup is used when Option.Mode is 4 or the configured
            // "pemda_l" value matches the fixed name string; any other case gets the flat
            // Mkegiatan lookup.
            if (Option.Mode == 4 || PemdaControl.GetConfigVal("pemda_l") == "PEMERINTAH KOTA SOLMENO")
            {
                filters.Add(ParameterRowValid49.GetRowLookupMkegiatantree(page, this, false).SetAllowRefresh(true));
            }
            else
            {
                filters.Add(ParameterRowValid49.GetRowLookupMkegiatan(page, this, false).SetAllowRefresh(true));
            }

            return filters;
        }


        #endregion

        #region "Entries VirtualProperties Overriding"

        /// <summary>
        /// No entry rows are defined; Insert takes its Mtgkey from Parameter.Key instead of a form
        /// field.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();

            return entries;
        }
        #endregion

    }
}
