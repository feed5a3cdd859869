/*
 * Records a pairing of two account keys, Mtgkey and Mtgkeylra, entered through two lookups.
 * SetFilterKey copies the key and Type of the record chosen in the filter into one side of the
 * pair. Insert fills the other side from Parameter.Key and saves only when both records are D.
 * Request ids starting with 10412, 10403 or 10415 swap which side each step fills. GetProperties
 * also sets Opsi and the entry style from the treerek setting.
 */
using System;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class SetrlraControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Kdper;
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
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

        private decimal _Nlraawal;
        public decimal Nlraawal
        {
            get { return _Nlraawal; }
            set { _Nlraawal = value; }
        }
        
        private string _Mtgkeylra;
        public string Mtgkeylra
        {
            get { return _Mtgkeylra; }
            set { _Mtgkeylra = value; }
        }

        private string _Kdperlra;
        public string Kdperlra
        {
            get { return _Kdperlra; }
            set { _Kdperlra = value; }
        }

        private string _Nmperlra;
        public string Nmperlra
        {
            get { return _Nmperlra; }
            set { _Nmperlra = value; }
        }

        private string _Typeparent;
        public string Typeparent
        {
            get { return _Typeparent; }
            set { _Typeparent = value; }
        }

        private string _Opsi;
        public string Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }
        
        /// <summary>
        /// Parameter.Key is split on "-" into a key and a type, so "K-D" gives key K and type D.
        /// Both Typeparent and that type must be D. The key then goes to Mtgkey for the three
        /// listed request ids and to Mtgkeylra otherwise, the opposite of SetFilterKey, before the
        /// base insert saves. Typeparent is only set in SetFilterKey here.
        /// </summary>
        public void Insert(string label)
        {
            // validasi
            if (this.Typeparent.Trim() == "D")
            {
                string[] key = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                if (key[1].Trim().Equals("D"))
                {
                    if (this.GetAdapter().Request["id"].StartsWith("10412") || this.GetAdapter().Request["id"].StartsWith("10403") || this.GetAdapter().Request["id"].StartsWith("10415"))
                        this.Mtgkey = key[0];
                    else
                        this.Mtgkeylra = key[0];

                    base.Insert(label);
                }
                else
                    throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
            else
                throw new Exception("Mapping hanya bisa pada level rincian!");
        }

        public IProperties GetProperties()
        {
            ViewListProperties Properties = (ViewListProperties)base.GetProperties();

            Properties.TitlePage = "PENGATURAN - Set Rekening LRA (PP24)";
            Properties.TitleList = "Rekening Belanja APBD";
            Properties.TitleFilter = "Set Rekening LRA (PP24)";
            Properties.StatementLabelForDeleteList = "";
            Properties.StatementLabelForLoadList = "PK";
            Properties.StatementLabelForSaveList = "";
            Properties.StatementLabelForViewList = "All";
            Properties.FindFields = new string[] { "Kode", "Uraian" };
            Properties.PrimaryKeys = new string[] { "Mtgkey" };
            // Mtgkeylra and Typeparent are filled in code, by SetFilterKey and Insert, so they are
            // listed as read-only.
            Properties.ReadOnlyFields = new string[] { "Mtgkeylra","Typeparent"}; 

            Properties.WidthForm = "80%";
            Properties.ModeGrid = OptionModeGrid.NONE_PAGING_AND_NONE_ADD_OR_INSERT_COMMAND;
            Properties.ModePage = OptionModePage.SIMPLE_ENTRY;

            // Rekening
            if (WebsetControl.GetValset(this.GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                Properties.EntryStyle = OptionEntryStyle.BUTTON_FORMS;
            }
            else
            {
                this.Opsi = "D";
                Properties.EntryStyle = OptionEntryStyle.WINDOW;
            }
            return Properties;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection Columns;
            Columns = new System.Web.UI.WebControls.DataControlFieldCollection();
            Columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 12));
            Columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));

            return Columns;
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow Entries = new HashTableofParameterRow();
            // One lookup for each side of the pairing.
            Entries.Add(ParameterRowValid49.GetRowLookupMatangr(page, this, true));
            Entries.Add(ParameterRowValid49.GetRowLookupMatangrlra(page, this, false));
            return Entries;
        }

        /// <summary>
        /// After the base filter handling, reads Mtgkey and Type from bo by reflection, so bo must
        /// expose both as strings. For the three listed request ids, the key fills Mtgkeylra, and
        /// otherwise Mtgkey. Type becomes Typeparent, which Insert checks.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            if (this.GetAdapter().Request["id"].StartsWith("10412") || this.GetAdapter().Request["id"].StartsWith("10403") || this.GetAdapter().Request["id"].StartsWith("10415"))
                this.Mtgkeylra = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            else
                this.Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            this.Typeparent = (string)bo.GetType().GetProperty("Type").GetValue(bo, null);
        }
    }
}
