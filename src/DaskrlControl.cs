/*
 * Backs an entry screen for child rows under a parent DasklControl record, with two decimal
 * amounts per account. SetFilterKey copies the parent's unit, index, activity and year keys onto
 * this object. Insert then adds the account key taken from the selected parameter, and the base
 * class stores the row. GetProperties configures the list page and, as a side effect, sets Opsi
 * from the "treerek" web setting. GetColumns and GetEntries name the properties shown in the grid
 * and the form. The filter, page-key and primary-key hooks add nothing, so the parent keys arrive
 * only through SetFilterKey.
 */
using System;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DaskrlControl : BaseDataControlUIEntry
    {
        #region attributes

        public string Idxdask { get { return _Idxdask; } set { _Idxdask = value; } } //	nchar(35)(unit + giat)
        public string Kdtahun { get { return _Kdtahun; } set { _Kdtahun = value; } } //	nchar(4)
        public string Nodask { get { return _Nodask; } set { _Nodask = value; } } //	nchar(12)
        public DateTime Tglskdpa { get { return _Tglskdpa; } set { _Tglskdpa = value; } } //	smalldatetime
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } } //	nchar(22)
        public string Uraian { get { return _Uraian; } set { _Uraian = value; } } //	nchar(200)
        public string Idprgrm { get { return _Idprgrm; } set { _Idprgrm = value; } } //	nchar(13)
        public string Kdkegunit { get { return _Kdkegunit; } set { _Kdkegunit = value; } } //	nchar(7)
        public string Kdperspektif { get { return _Kdperspektif; } set { _Kdperspektif = value; } } //	nchar(3)
        public string Nmkegunit { get { return _Nmkegunit; } set { _Nmkegunit = value; } } //	nchar(255)
        public string Nukeg { get { return _Nukeg; } set { _Nukeg = value; } } //	nchar(13)
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } } //	nchar(17)
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } } //	nchar(25)
        public string Nmper { get { return _Nmper; } set { _Nmper = value; } } //	nchar(255)
        public string Opsi { get { return _Opsi; } set { _Opsi = value; } } //	nchar(1)
        public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } } //	numeric(17, 2)
        public decimal Real { get { return _Real; } set { _Real = value; } } //	numeric(17, 2)
        /// <summary>
        /// Set to the day the object is constructed, so a value that is never assigned is that date
        /// rather than DateTime.MinValue.
        /// </summary>
        DateTime _Tglskdpa = DateTime.Today;
        private string _Idxdask;// 	nchar(35)(unit + giat)
        private string _Kdtahun;// 	nchar(4)
        private string _Nodask;// 	nchar(12)
        private string _Unitkey;// 	nchar(22)
        private string _Uraian;// 	nchar(200)
        private string _Idprgrm;// 	nchar(13)
        private string _Kdkegunit;// 	nchar(7)
        private string _Kdperspektif;// 	nchar(3)
        private string _Nmkegunit;// 	nchar(255)
        private string _Nukeg;// 	nchar(13)
        private string _Kdper;// 	nchar(17)
        private string _Mtgkey;// 	nchar(25)
        private string _Nmper;// 	nchar(255)
        private string _Opsi;// 	nchar(1)
        private decimal _Nilai;// 	numeric(17, 2)
        private decimal _Real;// 	numeric(17, 2)
        #endregion
        #region IDataControl Members
        public void Insert(string label)
        {
            // Splits the selected key on '-' and drops empty pieces, so "X--D" and "X-D" both give
            // [X, D]; the code expects at least two pieces, with the account key first and a
            // marker second.
            string[] keys = Parameter.Key.Split(new string[]{"-"},StringSplitOptions.RemoveEmptyEntries);
            // Only a trimmed marker of "D" is accepted; any other marker throws the message below
            // before anything is stored.
            if (keys[1].Trim().Equals("D"))
            {
                // Mtgkey is set here rather than in SetFilterKey, and it must be assigned before
                // base.Insert so the stored row carries it; e.g. key "ABC-D" stores Mtgkey "ABC".
                this.Mtgkey = keys[0];
                base.Insert(label);
            }
            else
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            // Starts from the base settings and overrides them; the cast requires the base to
            // return a ViewListProperties.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitlePage = "DPA LANJUTAN - Rincian";
            properties.TitleList = "Rincian";
            properties.TitleFilter = "Rincian";

            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // The find fields use the header names given after '=' in GetColumns, not the property
            // names Kdper and Nmper.
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new string[] { "Unitkey", "Idxdask", "Kdtahun", "Kdkegunit", "Mtgkey" };
            // Covers the five key fields plus the account code and name, so of the seven entries
            // in GetEntries only Nilai and Real are outside this list.
            properties.ReadOnlyFields = new string[] { "Unitkey", "Idxdask", "Kdtahun", "Kdkegunit", "Mtgkey", "Kdper", "Nmper" };

            properties.WidthForm = "80%";
            properties.ModeGrid = 6;
            properties.ModePage = 27;
            properties.Footers = new int[] { 0, 2, 1, 1 };

            // Reads the "treerek" setting on every call and changes this object's Opsi as well as
            // the entry style: "Y" gives Opsi "H" with style 4, and any other value gives Opsi "D"
            // with style 2. Code that reads Opsi sees the value from the last GetProperties call.
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
                Opsi = "H";
                properties.EntryStyle = 4;
            }
            else
            {
                Opsi = "D";
                properties.EntryStyle = 2;
            }

            return properties;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // Kdper is shown as a link column headed Kode with width 15; the other three are plain
            // text columns.
            columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai", typeof(decimal)));
            columns.Add(Fields.GetTextBoundField("Real", typeof(decimal)));

            return columns;
        }
        /// <summary>
        /// Returns an empty set, so the list is narrowed only by the parent keys that SetFilterKey
        /// copies.
        /// </summary>
        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow hashtable = new HashTableofParameterRow();
            return hashtable;
        }
        public void SetPageKey(System.Web.HttpContext page)
        { 
        }
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // The cast throws InvalidCastException when the parent is not a DasklControl. Mtgkey
            // is not copied because each row gets its own account in Insert.
            DasklControl curBO = (DasklControl)bo;

            this.Unitkey = curBO.Unitkey;
            this.Idxdask = curBO.Idxdask;
            this.Kdkegunit = curBO.Kdkegunit;
            this.Kdtahun = curBO.Kdtahun;
        }
        /// <summary>
        /// Left empty; the key values come from SetFilterKey and Insert.
        /// </summary>
        public void SetPrimaryKey()
        { 
        }
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow hashtable = new HashTableofParameterRow();
            // Registers seven text-box rows covering the five key fields and the two amounts, so
            // the key values travel with the form even though they are read-only.
            hashtable.Add(new ParameterRowTextBox(page, this, "Idxdask", true, 0));
            hashtable.Add(new ParameterRowTextBox(page, this, "Kdkegunit", true, 0));
            hashtable.Add(new ParameterRowTextBox(page, this, "Kdtahun", true, 0));
            hashtable.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0));
            hashtable.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0));
            hashtable.Add(new ParameterRowTextBox(page, this, "Real", true, 0));
            hashtable.Add(new ParameterRowTextBox(page, this, "Unitkey", true, 0));
            return hashtable;
        }

        #endregion
    }
}
