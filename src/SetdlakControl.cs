/*
 * Maps one Mtgkey to a Mtgkeylak, keyed by Mtgkey alone. The filter record given to SetFilterKey
 * supplies Mtgkeylak and Typeparent. Insert then takes Mtgkey from Parameter.Key, so SetFilterKey
 * has to run before Insert. GetProperties sets Opsi from the "treerek" setting in the same way as
 * RekakasControl.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using CoreNET.Common.Base;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SetdlakControl : BaseDataControlUIEntry, IDataControlUIEntry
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

        private decimal _Nlakawal;

        public decimal Nlakawal
        {
            get { return _Nlakawal; }
            set { _Nlakawal = value; }
        }

        private string _Mtgkeylak;

        public string Mtgkeylak
        {
            get { return _Mtgkeylak; }
            set { _Mtgkeylak = value; }
        }

        private string _Kdperlak;

        public string Kdperlak
        {
            get { return _Kdperlak; }
            set { _Kdperlak = value; }
        }

        private string _Nmperlak;

        public string Nmperlak
        {
            get { return _Nmperlak; }
            set { _Nmperlak = value; }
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

        public void Insert(string label)
        {
            // Typeparent is only set by SetFilterKey; if that has not run, Trim on null throws
            // NullReferenceException before either validation message.
            if (this.Typeparent.Trim() == "D")
            {
                // Two checks must both pass: the filter row's Type must be "D" and the second "-"
                // part of the key must be "D". For example key "456-D" stores Mtgkey "456".
                string[] key = this.Parameter.Key.ToString().Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                if (key[1].Trim().Equals("D"))
                {
                    this.Mtgkey = key[0];
                    base.Insert(label);
                }
                else
                {
                    throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
                }
            }
            else
            {
                throw new Exception("Mapping hanya bisa pada level rincian!");
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "PENGATURAN - Set Rekening LAK";
            prop.TitleList = "Set Rekening LAK";
            prop.TitleFilter = "Set Rekening LAK";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            // Mtgkey alone is the key, so each account can map to only one Mtgkeylak.
            prop.PrimaryKeys = new string[] { "Mtgkey" };
            // Both read-only fields are filled from the filter record, not typed in.
            prop.ReadOnlyFields = new string[] { "Mtgkeylak", "Typeparent" };
            prop.WidthForm = "80%";
            prop.ModeGrid = ViewListProperties.ModePageGrid.Default;
            prop.ModePage = ViewListProperties.ModePageView.Entry;

            string treerek = WebsetControl.GetValset(GetAdapter(), "treerek");
            if (treerek.Equals("Y"))
            {
                this.Opsi = "H";
                prop.EntryStyle = ViewListProperties.EntryStyles.XPageList;

            }
            else
            {
                this.Opsi = "D";
                prop.EntryStyle = ViewListProperties.EntryStyles.Entry;
            }
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();

            cols.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 12));
            cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));

            return cols;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();

            // The first lookup passes true and the second false; only these two rows make up the
            // form.
            list.Add(ParameterRowValid49.GetRowLookupMatangd(page, this, true));
            list.Add(ParameterRowValid49.GetRowLookupMatangdlak(page, this, false));
            return list;
        }

        /// <summary>
        /// Reads Mtgkey and Type by reflection from the filter record after the base call. A record
        /// without those properties makes GetProperty return null and the read throw, and a
        /// non-string value makes the cast throw.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Mtgkeylak = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            this.Typeparent = (string)bo.GetType().GetProperty("Type").GetValue(bo, null);
        }
    }
}
