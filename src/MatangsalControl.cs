/*
 * Edits opening balances (Nsalawal) per account, listed with code, description and balance columns
 * and edited in a single-entry form of seven text boxes. Update is the only method with logic:
 * before delegating to the base Update it requires the trimmed Type to be "D" and throws with a
 * fixed message otherwise, so only rows of that type can be saved. SetPageKey and SetPrimaryKey
 * have empty bodies here. GetProperties names all seven properties as primary keys and marks the
 * code and description read-only, so on the form only the other fields are meant to change.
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
    public class MatangsalControl : BaseDataControlUIEntry
    {
        #region property
        private string _Kdkhusus;
        public string Kdkhusus
        {
            get { return _Kdkhusus; }
            set { _Kdkhusus = value; }
        }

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

        private string _Mtglevel;
        public string Mtglevel
        {
            get { return _Mtglevel; }
            set { _Mtglevel = value; }
        }

        private decimal _Nsalawal;
        public decimal Nsalawal
        {
            get { return _Nsalawal; }
            set { _Nsalawal = value; }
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
        #endregion

        #region "UI Overriding"
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.TitlePage = "Realisasi SAL Tahun Lalu";
            p.TitleList = "Realisasi SAL Tahun Lalu";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new string[] { "Kode", "Uraian" };
            // Every one of the seven properties, including the balance Nsalawal and the
            // description Nmper, is part of the key list.
            p.PrimaryKeys = new string[] { "Kdkhusus", "Kdper", "Mtgkey", "Mtglevel", "Nsalawal", "Nmper", "Type" };
            // Kdper and Nmper are shown on the form but can't be changed there, even though
            // GetEntries adds text boxes for both.
            p.ReadOnlyFields = new string[] { "Kdper", "Nmper" };
            p.PageSize = 10;
            p.Footers = new int[] { 0, 2, 1 };
            p.WidthForm = "80%";
            // Only the OVIEW grid flag is set, with page mode 0 and single-record entry style.
            p.ModeGrid = Option.OVIEW;
            p.ModePage = 0;
            p.EntryStyle = Option.OENTRYSTYLE_SINGLE;

            return p;
        }

        public int Update(string label)
        {
            // result stays 0 only if the guard below throws; otherwise it takes the base Update
            // return value.
            int result = 0;

            // Type must not be null, or Trim throws NullReferenceException before the check.
            // Trimming lets padded values pass: " D " becomes "D" and is saved, while "H" or ""
            // throws and nothing reaches base.Update.
            if (Type.Trim() != "D")
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }

            result = base.Update(label);

            return result;
        }

        public void SetPageKey(HttpContext page)
        {
        }

        public void SetPrimaryKey()
        {
        }

        #endregion

        #region GridColumns Overriding
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            // Code and description columns are left-aligned with widths 15 and 50; the balance
            // column uses width 20 and the default alignment.
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(System.String), 15, HorizontalAlign.Left));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(System.String), 50, HorizontalAlign.Left));
            columns.Add(Fields.GetTextBoundField("Nsalawal=Saldo Awal", typeof(System.Decimal), 20));


            return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();

            // Each row binds one property by name to a text box of size 30, with false and 1
            // passed as the remaining arguments; the form shows the rows in the order they are
            // added.
            entries.Add(new ParameterRowTextBox(page, this, "Kdkhusus", false, 30), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Kdper", false, 30), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Mtgkey", false, 30), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Mtglevel", false, 30), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Nsalawal", false, 30), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Nmper", false, 30), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Type", false, 30), 1);

            return entries;
        }
        #endregion
    }
}
