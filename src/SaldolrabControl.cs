/*
 * Holds several small data controls built on the shared UI base classes. Two are subclasses that
 * add nothing or only forward CRUD calls to their bases. The others are a read-mostly list of
 * urusan per unit, a standard-price list tied to an account chosen in a parent list, and a
 * two-field Persacc entry. Each UI control describes its screen through GetProperties (titles,
 * statement labels, keys, grid and page modes) and GetColumns, while the entry and filter methods
 * build the form rows. StdhargarControl receives Mtgkey and Type from its parent through
 * SetFilterKey, and Type decides whether its page can be edited.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web;
using System.Web.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class SaldoapbdrControl : SaldoapbdControl, IDataControlUIEntry
    {
        public SaldoapbdrControl()
        {

        }
    }

    [Serializable()]
    public class RbmdetrtlControl : RbmdetControl, IDataControlUIEntry
    {
        #region UIMethods

        public BaseBO Load(string label)
        {
            return base.Load(label);
        }

        public void Insert(string label)
        {
            base.Insert(label);
        }

        public int Update(string label)
        {
            return base.Update(label);
        }

        public int Delete(string label)
        {
             return base.Delete(label);

        }
        #endregion
    }

    [Serializable()]
    public class UrusanunitControl : BaseDataControlUI,IDataControlUI
    {
        #region Properties

        private string _Kdurus;
        private string _Nmurus;
        private string _Unitkey;
        private string _Uruskey;
        private string _Kdunit;
        private string _Nmunit;

        public string Kdurus
        {
            get { return this._Kdurus; }
            set { this._Kdurus = value; }
        }

        public string Nmurus
        {
            get { return this._Nmurus; }
            set { this._Nmurus = value; }
        }

        public string Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }

        public string Uruskey
        {
            get { return this._Uruskey; }
            set { this._Uruskey = value; }
        }

        public string Kdunit
        {
            get { return this._Kdunit; }
            set { this._Kdunit = value; }
        }

        public string Nmunit
        {
            get { return this._Nmunit; }
            set { this._Nmunit = value; }
        }
        #endregion
        #region UIMethods
        public IProperties GetProperties()
        {
            ViewListProperties v = (ViewListProperties)base.GetProperties();
            v.TitlePage = "PENGATURAN - Urusan SKPD";
            v.TitleList = "Urusan SKPD";
            v.TitleFilter = "Unit Organisasi";
            v.StatementLabelForDeleteList = "";
            // Single records load through the PK statement and the list through All. The delete
            // and save labels are left empty.
            v.StatementLabelForLoadList = "PK";
            v.StatementLabelForSaveList = "";
            v.StatementLabelForViewList = "All";
            v.FindFields = new string[] { "Kode", "Uraian" };
            v.PrimaryKeys = new string[] { "Unitkey","Uruskey" };
            // Unitkey is part of the key and cannot be edited in the form.
            v.ReadOnlyFields = new string[] { "Unitkey" };
            v.WidthForm = "95%";
            // Admins get a full grid and a page without saving. Everyone else gets a view-only
            // grid and a read-only page.
            if (ConstantUI.StatusAdmin)
            {
                v.ModeGrid = GridMode.Full;
                v.ModePage = PageMode.FullWithoutSaved;
            }
            else
            {
                v.ModeGrid = GridMode.View;
                v.ModePage = PageMode.ReadOnly;
            }
            v.EntryStyle = 2;
            return v;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection listOfColumns = new System.Web.UI.WebControls.DataControlFieldCollection();
            listOfColumns.Add(Fields.GetTextBoundField("Kdurus=Kode", typeof(string),10,System.Web.UI.WebControls.HorizontalAlign.Center));
            listOfColumns.Add(Fields.GetTextBoundField("Nmurus=Uraian", typeof(string)));
            return listOfColumns;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow listOfRow = new HashTableofParameterRow();
            // The only filter is an SKPD unit lookup.
            listOfRow.Add(ParameterRowValid49.GetRowLookupUnitkeySKPD(page, this, false));
            return listOfRow;
        }
        #endregion
    }

    [Serializable()]
    public class StdhargarControl : BaseDataControlUI, IDataControlUI
    {
        #region Properties

        private decimal _Hrgstd;
        private string _Idstdharga;
        private string _Kdjnsstd;
        private string _Ket;
        private string _Merkstd;
        private string _Nmstd;
        private string _Nostd;
        private string _Satuan;
        private string _Spekstd;
        private string _Stvalid;
        private string _Kdkhusus;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtglevel;
        private string _Nmper;

        public decimal Hrgstd
        {
            get { return this._Hrgstd; }
            set { this._Hrgstd = value; }
        }

        public string Idstdharga
        {
            get { return this._Idstdharga; }
            set { this._Idstdharga = value; }
        }

        public string Kdjnsstd
        {
            get { return this._Kdjnsstd; }
            set { this._Kdjnsstd = value; }
        }

        public string Ket
        {
            get { return this._Ket; }
            set { this._Ket = value; }
        }

        public string Merkstd
        {
            get { return this._Merkstd; }
            set { this._Merkstd = value; }
        }

        public string Nmstd
        {
            get { return this._Nmstd; }
            set { this._Nmstd = value; }
        }

        public string Nostd
        {
            get { return this._Nostd; }
            set { this._Nostd = value; }
        }

        public string Satuan
        {
            get { return this._Satuan; }
            set { this._Satuan = value; }
        }

        public string Spekstd
        {
            get { return this._Spekstd; }
            set { this._Spekstd = value; }
        }

        public string Stvalid
        {
            get { return this._Stvalid; }
            set { this._Stvalid = value; }
        }

        public string Kdkhusus
        {
            get { return this._Kdkhusus; }
            set { this._Kdkhusus = value; }
        }

        public string Kdper
        {
            get { return this._Kdper; }
            set { this._Kdper = value; }
        }

        public string Mtgkey
        {
            get { return this._Mtgkey; }
            set { this._Mtgkey = value; }
        }

        public string Mtglevel
        {
            get { return this._Mtglevel; }
            set { this._Mtglevel = value; }
        }

        public string Nmper
        {
            get { return this._Nmper; }
            set { this._Nmper = value; }
        }
        /// <summary>
        /// The new keyword hides the inherited Type with this class's own field. Code that holds
        /// the object as the base type still reads the base member.
        /// </summary>
        public new string Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        #endregion


        #region UIMethods
        /// <summary>
        /// The field initializer runs before the constructor, so each new instance starts as "D"
        /// until SetFilterKey copies the parent's Type.
        /// </summary>
        private string _Type = "D";
        public void Insert(string label)
        {
            // The new record's Idstdharga is taken from Parameter.Key before the base insert runs.
            Idstdharga = Parameter.Key;
            base.Insert(label);
        }
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "JENIS - Satuan Harga";
            p.TitleList = "Satuan Harga";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian" };
            p.PrimaryKeys = new string[] { "Idstdharga", "Mtgkey" };
            p.ReadOnlyFields = new string[] { "Idstdharga", "Mtgkey" };
            p.ForceDelete = true;
            p.WidthForm = "80%";
            // Type "D" gives a view-only page. Any other value, including null, gives a full page.
            // The grid is full either way.
            if (this.Type == "D")
            {
                p.ModePage = PageMode.View;
            }
            else
            {
                p.ModePage = PageMode.Full;
            }
            p.ModeGrid = GridMode.Full;
            p.EntryStyle = 2;
            return p;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection listOfColumns = new System.Web.UI.WebControls.DataControlFieldCollection();
            listOfColumns.Add(Fields.GetTextBoundField("Nostd=Kode", typeof(string), 10, System.Web.UI.WebControls.HorizontalAlign.Center));
            listOfColumns.Add(Fields.GetTextBoundField("Nmstd=Uraian", typeof(string)));
            listOfColumns.Add(Fields.GetTextBoundField("Spekstd=Spesifikasi", typeof(string)));
            listOfColumns.Add(Fields.GetTextBoundField("Satuan", typeof(string)));
            // Harga Satuan is bound as decimal, matching the Hrgstd property type.
            listOfColumns.Add(Fields.GetTextBoundField("Hrgstd=Harga Satuan", typeof(decimal)));
            listOfColumns.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(string)));


            return listOfColumns;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // Base filter-key handling runs first, then the parent's Mtgkey and Type are copied.
            // The bo must be a MatangrControl, or the cast throws InvalidCastException.
            base.SetFilterKey(bo);

            this.Mtgkey = ((MatangrControl)bo).Mtgkey;
            this.Type=((MatangrControl)bo).Type;
        }
        #endregion
    }
    [Serializable()]
    public class PersaccControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Properties

        #region "USER DEFINED - PROPERTIES"

        /// <summary>
        /// Debit and credit markers. Nothing in this class reads them.
        /// </summary>
        public const string DEBET = "D";
        public const string KREDIT = "K";
        private string _Kdpers;
        private string _Nmpers;
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }
        public string Nmpers
        {
            get { return _Nmpers; }
            set { _Nmpers = value; }
        }
        #endregion
        #endregion

        #region UIMethods
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Persacc";
            p.TitleList = "Persacc";
            p.TitleFilter = "Persacc";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian" };
            p.PrimaryKeys = new string[] { "Kdpers" };
            // No field is read-only, so Kdpers can be edited in the form even though it is the
            // key.
            p.ReadOnlyFields = new string[] {  };
            p.WidthForm = "80%";
            p.ModeGrid = GridMode.Full;
            // The grid allows full editing while the page itself is view-only.
            p.ModePage = PageMode.View;

            return p;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection listOfColumns = new System.Web.UI.WebControls.DataControlFieldCollection();
            // Kdpers is shown as a link field and Nmpers as plain text.
            listOfColumns.Add(Fields.GetLinkBoundField("Kdpers"));
            listOfColumns.Add(Fields.GetTextBoundField("Nmpers", typeof(string)));
            return listOfColumns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow listOfRow = new HashTableofParameterRow();
            listOfRow.Add(new ParameterRowTextBox(page, this, "Kdpers", true), 1);
            listOfRow.Add(new ParameterRowTextBox(page, this, "Nmpers", true), 2);
            return listOfRow;
        }
        #endregion
    }

}
