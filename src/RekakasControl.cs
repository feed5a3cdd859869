/*
 * Links a Mtgkey to a Kdakas value, with (Mtgkey, Kdakas) as the key. The chosen Mtgkey comes from
 * Parameter.Key at insert time, not from the form. GetProperties also sets Opsi from the "treerek"
 * web setting, so Opsi is only known after it has run.
 */
using System;
using System.Web;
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
    public class RekakasControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Kdakas;

        public string Kdakas
        {
            get { return _Kdakas; }
            set { _Kdakas = value; }
        }

        private string _Labelkas;

        public string Labelkas
        {
            get { return _Labelkas; }
            set { _Labelkas = value; }
        }

        private string _Nmakas;

        public string Nmakas
        {
            get { return _Nmakas; }
            set { _Nmakas = value; }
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

        private string _Opsi;

        public string Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }

        public void Insert(string label)
        {
            // The key is split on "-" with empty parts dropped; "123-D" gives ["123", "D"] and
            // stores Mtgkey "123", while "123-H" throws. A key with no "-" gives one part and
            // arr[1] throws IndexOutOfRangeException.
            string[] arr = this.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (arr[1].Trim().Equals("D"))
            {
                this.Mtgkey = arr[0];
                base.Insert(label);
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "PENGATURAN - Set Arus Kas";
            prop.TitleList = "Set Arus Kas";
            prop.TitleFilter = "Jenis Arus Kas";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            // Both key columns come in through text boxes in GetEntries, and Kdakas is read-only
            // once saved.
            prop.PrimaryKeys = new string[] { "Mtgkey", "Kdakas" };
            prop.ReadOnlyFields = new string[] { "Kdakas" };
            prop.WidthForm = "80%";
            prop.ModeGrid = ViewListProperties.ModePageGrid.Default;
            prop.ModePage = ViewListProperties.ModePageView.LO;

            // Only the exact value "Y" picks Opsi "H" with the XPageList style; "y", "N" or any
            // other value gives Opsi "D" with the plain Entry style.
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

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();

            list.Add(ParameterRowValid49.GetRowLookupKdakas(page, this, false));
            return list;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();

            // Both rows pass true, unlike the lookup rows elsewhere that pass false; Mtgkey is
            // still replaced from Parameter.Key in Insert.
            list.Add(new ParameterRowTextBox(page, this, "Kdakas", true, 0));
            list.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0));
            return list;
        }
    }
}
