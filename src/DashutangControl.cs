/*
 * Entry control for records keyed by Mtgkey that hold Noakad, Noperda and Norekmen text, alongside
 * read-only Kdper, Nmper and Jenis. Otentikasi sets Mtgkey, loads the record through the "PK"
 * statement and throws when Noperda or Noakad is blank. Insert takes Mtgkey from the selected
 * parameter key, which must carry a "D" segment. GetProperties, GetColumns and GetEntries describe
 * the list page, grid and form. The layout depends on whether Utility49.IsStandarGroup reports the
 * adapter's group as standard, and on the request's "id" value.
 */
using System;

using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Web;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DashutangControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        /// <summary>
        /// Jenis starts as the string "5", and SetPrimaryKey writes the same value again.
        /// </summary>
        private string _Jenis = 5.ToString();
        public string Jenis
        {
            get { return _Jenis; }
            set { _Jenis = value; }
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

        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        private string _Noakad;
        public string Noakad
        {
            get { return _Noakad; }
            set { _Noakad = value; }
        }

        private string _Noperda;
        public string Noperda
        {
            get { return _Noperda; }
            set { _Noperda = value; }
        }

        private string _Norekmen;
        public string Norekmen
        {
            get { return _Norekmen; }
            set { _Norekmen = value; }
        }

        /// <summary>
        /// Mtgkey is assigned before Load so the "PK" load runs with the caller's key. A null
        /// result counts as passing. A loaded record is checked for Noperda first, then Noakad, and
        /// either one being empty after trimming throws. A null field raises NullReferenceException
        /// from Trim rather than the message.
        /// </summary>
        public bool Otentikasi(string mtgkey)
        {
            Mtgkey = mtgkey;
            DashutangControl dbut = (DashutangControl)Load("PK");
            if (dbut == null)
                return true;

            if (dbut.Noperda.Trim() == "")
                throw new Exception("Rekening pembiayaan ini harus memiliki dasar hukum Perda!");
            if (dbut.Noakad.Trim() == "")
                throw new Exception("Rekening pembiayaan ini harus memiliki dasar Akad!");
            return true;
        }

        public void Insert(string label)
        {
            // Parameter.Key is split on "-" with empty pieces dropped, and the second piece must
            // equal "D" after trimming. For example, "1.2.3-D" sets Mtgkey to "1.2.3" and inserts,
            // while "1.2.3-H" throws. A key with no second piece makes split[1] throw
            // IndexOutOfRangeException.
            string[] split=Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (split[1].Trim().Equals("D"))
            {
                Mtgkey = split[0];
                base.Insert(label);
                return;
            }
            throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Dasar Pembiayaan";
            p.TitleList = "Dasar Pembiayaan";
            p.TitleFilter = "Rekening Neraca";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            // The search fields use the same captions, Kode and Uraian, that GetColumns gives to
            // Kdper and Nmper.
            p.FindFields = new string[] { "Kode", "Uraian" };
            p.ReadOnlyFields = new string[]{"Mtgkey",
                "Kdper",
                "Nmper",
                "Jenis"};

            p.WidthForm = "80%";

            // Standard groups get a read-only tree view; every other group gets a browse page with
            // a read-only paged grid.
            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                p.ModePage = ModePageList.TreeView;
                p.ModeGrid = ModeGridList.ReadOnly;
            }
            else
            {
                p.ModePage = ModePageList.BrowseMode;
                p.ModeGrid = ModeGridList.ReadOnlyAndPaging;
            }

            // GetAdapter's result is cast to HttpContext, so this only works in a web request.
            // Only an "id" equal to "" gives the one-by-one layout. A missing "id" yields null,
            // which is not equal to "", so it falls to two-by-two.
            if (((HttpContext)GetAdapter()).Request["id"] == "")
                p.EntryStyle = EntryStyle.OneByOne;
            else
                p.EntryStyle = EntryStyle.TwoByTwo;

            return p;
        }

        public void SetPrimaryKey()
        {
            Jenis = 5.ToString();
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();
            // Each field string has the form "Property=Caption". The third argument is a width on
            // all columns except Noakad.
            dc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            dc.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string), 15));
            dc.Add(Fields.GetTextBoundField("Noakad=No.Akad", typeof(string)));
            dc.Add(Fields.GetTextBoundField("Noperda=No.Perda",typeof(string),20));
            dc.Add(Fields.GetTextBoundField("Norekmen=No.Rekomendasi", typeof(string), 20));
            return dc;
        }

        public void SetFilterKey(BaseBO bo)
        {

        }

        public void LoadData()
        {
        }

        /// <summary>
        /// Only Noakad, Noperda and Norekmen are entered on the form; the key and name fields come
        /// from GetProperties' read-only list.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();
            row.Add(new ParameterRowTextBox(page, this, "Noakad=No.Akad", true, 0));
            row.Add(new ParameterRowTextBox(page,this,"Noperda=No.Perda",true,0));
            row.Add(new ParameterRowTextBox(page, this, "Norekmen=No.Rekomendasi", true, 0));
            return row;
        }
    }
}
