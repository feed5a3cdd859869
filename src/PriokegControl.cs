/*
 * Holds one activity-priority record that links an activity (Kdkegunit) to a priority key
 * (Priokey) and carries unit and program values alongside. GetProperties sets up a simple entry
 * page keyed on both fields. GetColumns and GetEntries build the grid and the lookup-based form.
 * SetParamKey hands the chosen unit and program to another control.
 */
using System;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class PriokegControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Priokey;
        public string Priokey
        {
            get { return _Priokey; }
            set { _Priokey = value; }
        }

        private string _Kdprio;
        public string Kdprio
        {
            get { return _Kdprio; }
            set { _Kdprio = value; }
        }

        private string _Nmprio;
        public string Nmprio
        {
            get { return _Nmprio; }
            set { _Nmprio = value; }
        }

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

        public IProperties GetProperties()
        {
            ViewListProperties Properties = (ViewListProperties)base.GetProperties();

            Properties.TitlePage = "Prioritas Kegiatan";
            Properties.TitleList = "Prioritas Kegiatan";
            Properties.TitleFilter = "Prioritas";
            Properties.StatementLabelForDeleteList = "";
            Properties.StatementLabelForLoadList = "PK";
            Properties.StatementLabelForSaveList = "";
            Properties.StatementLabelForViewList = "All";
            Properties.FindFields = new string[] { "Kode", "Uraian" };
            // The primary key list names the activity and the priority key.
            Properties.PrimaryKeys = new string[] { "Kdkegunit", "Priokey" };

            Properties.ModeGrid = OptionModeGrid.NONE_PAGING_AND_NONE_ADD_OR_INSERT_COMMAND;
            Properties.ModePage = OptionModePage.SIMPLE_ENTRY;
            Properties.WidthForm = "95%";

            return Properties;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection Columns;
            Columns = new System.Web.UI.WebControls.DataControlFieldCollection();
            // The grid lists the activity's number and name, not the priority fields.
            Columns.Add(Fields.GetTextBoundField("Nukeg=Kode", typeof(string), 10));
            Columns.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(string), 80));
            return Columns;
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow Entries = new HashTableofParameterRow();
            Entries.Add(ParameterRowValid49.GetRowLookupUrusan(page, this, false, true));
            Entries.Add(ParameterRowValid49.GetRowLookupIdprgrm(page, this, false));
            // The activity lookup is a tree when the option mode is MODE_SOLMENO or the pemda_l
            // configuration value equals the name shown, and the flat lookup otherwise; either way
            // it is built with SetAllowRefresh(true).
            if (Option.Mode == OptionMode.MODE_SOLMENO || PemdaControl.GetConfigVal("pemda_l") == "PEMERINTAH KOTA SOLMENO")
                Entries.Add(ParameterRowValid49.GetRowLookupMkegiatantree(page, this, false).SetAllowRefresh(true));
            else
                Entries.Add(ParameterRowValid49.GetRowLookupMkegiatan(page, this, false).SetAllowRefresh(true));
            
            return Entries;
        }
        
        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow Entries = new HashTableofParameterRow();
            // The filter holds only a priority lookup.
            Entries.Add(ParameterRowValid49.GetRowLookupPriokeg(page, this));
            return Entries;
        }

        /// <summary>
        /// These three key hooks are empty, so this class sets no page, filter or primary key
        /// values itself.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
        }

        public void SetFilterKey(BaseBO bo)
        {

        }

        public void SetPrimaryKey()
        {

        }

        /// <summary>
        /// Copies Unitkey and Idprgrm onto same-named properties of dc through reflection. If dc
        /// lacks one, GetProperty returns null and the SetValue call throws, and the empty catch
        /// discards that. So a missing Idprgrm still leaves Unitkey set, while a missing Unitkey
        /// stops before Idprgrm is copied.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                PriokegControl Ctrl = (PriokegControl)this;
                dc.GetType().GetProperty("Unitkey").SetValue(dc, Ctrl.Unitkey, null);
                dc.GetType().GetProperty("Idprgrm").SetValue(dc, Ctrl.Idprgrm, null);
            }
            catch (Exception)
            {

            }
        }
    }
}
