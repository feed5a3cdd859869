/*
 * Entry control for records pairing two keys, Mtgkey_nrc and Mtgkey_pot, which together form the
 * primary key. SetFilterKey copies Mtgkey_nrc from the parent object's Mtgkey property. Insert
 * takes Mtgkey_pot from the selected parameter key, so the filter has to be applied before an
 * insert carries both halves. GetProperties also sets Opsi and the entry layout from the "treerek"
 * web setting.
 */
using System;

using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using Talteno.Valid49.Util;
using System.Web;
namespace Talteno.Valid49.BO
{
    [Serializable]
    public class MappfkControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Mtgkey_nrc;
        public string Mtgkey_nrc
        {
            get { return _Mtgkey_nrc; }
            set { _Mtgkey_nrc = value; }
        }

        private string _Mtgkey_pot;
        public string Mtgkey_pot
        {
            get { return _Mtgkey_pot; }
            set { _Mtgkey_pot = value; }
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

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Rekening PFK";
            p.TitleList = "Rekening PFK";
            p.TitleFilter = "Pilih parameter di bawah ini ";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian" };
            p.PrimaryKeys = new string[] { "Mtgkey_nrc", "Mtgkey_pot" };
            p.ReadOnlyFields =new string[] {
                "Mtgkey_nrc",
                };

            p.WidthForm = "75%";
            p.PageSize = 20;
            // "treerek" equal to "Y" gives Opsi "H" and a two-by-two layout; any other value gives
            // "D" and two-by-one. Opsi is set as a side effect here, so it only holds a value
            // after GetProperties has run.
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
                Opsi = "H";
                p.EntryStyle = EntryStyle.TwoByTwo;
            }
            else
            {
                Opsi = "D";
                p.EntryStyle = EntryStyle.TwoByOne;
            }
           p.ModeGrid = ModeGridList.ReadOnlyAndEditAndDeleteButton;
           p.ModePage = ModePageList.ValidOnly;

            return p;
        }
        public void SetPageKey(HttpContext page)
        {

        }

        public void SetPrimaryKey()
        {
            
        }
        public void Insert(string label)
        {
            // Only the first "-" piece is used and the rest is not checked. For example, "4.1.1-D"
            // sets Mtgkey_pot to "4.1.1". An empty or all-dash key leaves no pieces, and split[0]
            // throws.
            string[] split = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey_pot = split[0];
            base.Insert(label);
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // The parent must expose a public string property named Mtgkey. Without one,
            // GetProperty returns null and GetValue throws NullReferenceException; a non-string
            // value fails the cast.
            Mtgkey_nrc = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo,null);
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();
            dc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string),12));
            dc.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            return dc;
        }
               

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();
           
            // Both key halves are shown with flag false, width 30 and the extra argument 1; the
            // grid only shows Kdper and Nmper.
            row.Add(new ParameterRowTextBox(page, this, "Mtgkey_nrc", false, 30),1);
            row.Add(new ParameterRowTextBox(page, this, "Mtgkey_pot", false, 30), 1);
            return row;
        }
       
    }
}
