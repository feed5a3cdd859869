/*
 * Backs an entry grid of account rows holding code, name and Nlakawal (shown as Saldo Awal),
 * together with key, level, Kdkhusus and type. GetProperties configures the list with the "All"
 * view statement and the "PK" load statement. GetColumns shows three of the fields, and GetEntries
 * offers a text box for each of the seven. Update lets a row through only when its Type is "D".
 */
using System.Reflection;
using System;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SalaruskasbControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Kdkhusus;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtglevel;
        private decimal _Nlakawal;
        private string _Nmper;
        private string _Type;
        public string Kdkhusus { get { return _Kdkhusus; } set { _Kdkhusus = value; } }
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public string Mtglevel { get { return _Mtglevel; } set { _Mtglevel = value; } }
        public decimal Nlakawal { get { return _Nlakawal; } set { _Nlakawal = value; } }
        public string Nmper { get { return _Nmper; } set { _Nmper = value; } }
        public string Type { get { return _Type; } set { _Type = value; } }

        public new IProperties GetProperties()
        {
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            vlp.TitlePage = "Saldo Arus Kas Pembiayaan";
            vlp.TitleList = "Saldo Arus Kas Pembiayaan";
            vlp.StatementLabelForDeleteList = "";
            vlp.StatementLabelForLoadList = "PK";
            vlp.StatementLabelForSaveList = "";
            vlp.StatementLabelForViewList = "All";
            vlp.FindFields = new string[] { "Kode", "Uraian" };
            // Every property, including the balance Nlakawal and the display name Nmper, is listed
            // as a primary key, and Kdper and Nmper are also read-only.
            vlp.PrimaryKeys = new string[] { "Kdkhusus", "Kdper", "Mtgkey", "Mtglevel", "Nlakawal", "Nmper", "Type" };
            vlp.ReadOnlyFields = new string[] { "Kdper", "Nmper" };
            vlp.PageSize = 10;
            vlp.Footers = new int[] { 0, 2, 1 };
            vlp.WidthForm = "80%";
            vlp.ModeGrid = 4;
            vlp.ModePage = 0;
            vlp.EntryStyle = ConstantApp.EntryStyle.Standard;
            return vlp;
        }

        /// <summary>
        /// Declared without new or override, it hides the base Update, so the check applies only to
        /// calls made through a SalaruskasbControl reference. Type is trimmed before the
        /// comparison, so "D " passes; a null Type throws NullReferenceException before anything is
        /// written.
        /// </summary>
        public int Update(string label)
        {
            int n = 0;
            if (this.Type.Trim() != "D")
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
            n = base.Update(label);
            return n;
        }

        /// <summary>
        /// Left empty, so this control takes no key from the page.
        /// </summary>
        public new void SetPageKey(HttpContext page)
        {
        }

        /// <summary>
        /// Also empty; no primary key is set here.
        /// </summary>
        public void SetPrimaryKey()
        {
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            // The Kode and Uraian headers match FindFields in GetProperties.
            dcf.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15, HorizontalAlign.Left));
            dcf.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string), 50, HorizontalAlign.Left));
            dcf.Add(Fields.GetTextBoundField("Nlakawal=Saldo Awal", typeof(decimal), 20));
            return dcf;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Each of the seven properties gets a text box built with the same arguments false and
            // 30, and each is added with the same second value 1.
            HashTableofParameterRow ht = new HashTableofParameterRow();
            ht.Add(new ParameterRowTextBox(page, this, "Kdkhusus", false, 30), 1);
            ht.Add(new ParameterRowTextBox(page, this, "Kdper", false, 30), 1);
            ht.Add(new ParameterRowTextBox(page, this, "Mtgkey", false, 30), 1);
            ht.Add(new ParameterRowTextBox(page, this, "Mtglevel", false, 30), 1);
            ht.Add(new ParameterRowTextBox(page, this, "Nlakawal", false, 30), 1);
            ht.Add(new ParameterRowTextBox(page, this, "Nmper", false, 30), 1);
            ht.Add(new ParameterRowTextBox(page, this, "Type", false, 30), 1);
            return ht;
        }
    }
}
