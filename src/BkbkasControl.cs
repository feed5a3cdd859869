/*
 * Provides a list-and-form control for bank account book records keyed by Nobbantu, with a Decimal
 * balance and a bank chosen from a drop-down. GetProperties and GetColumns configure the page and
 * grid, and GetEntries builds the form rows. The key comes from GetNoUrut on the Nobbantu field
 * with argument 2. SetPrimaryKey makes this call inside a catch that drops any exception, and
 * Insert makes it again just before base.Insert. The bank options come from
 * BaseDataControl.GetList over the DaftbankControl held in _cDaftbank.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;
namespace Talteno.Valid49.BO
{
    #region Bkb_Kas
    /// <summary>
    /// Marked serializable, so the Decimal balance and the _cDaftbank control are part of its
    /// serialized state along with the strings.
    /// </summary>
    [Serializable()]
    public class BkbkasControl : BaseDataControlUIEntry,IDataControlUIEntry
    {
        private string _Akbank;
        private string _Nmbank;
        private string _Kdunit;
        private string _Nmunit;
        private string _Kdbank;
        private string _Mtgkey;
        private string _Nmbkas;
        private string _Nobbantu;
        private string _Norekb;
        /// <summary>
        /// Sladorekb is a Decimal, not a string, so it starts at 0 and binds to the numeric form
        /// row and the Decimal grid column.
        /// </summary>
        private Decimal _Sladorekb;
        private string _Unitkey;
        private string _Kdper;
        private string _Nmper;
        private string _Norekbkas;

        public string Akbank { get { return _Akbank; } set { _Akbank = value; } }
        public string Nmbank { get { return _Nmbank; } set { _Nmbank = value; } }
        public string Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }
        public string Nmunit { get { return _Nmunit; } set { _Nmunit = value; } }
        public string Kdbank { get { return _Kdbank; } set { _Kdbank = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public string Nmbkas { get { return _Nmbkas; } set { _Nmbkas = value; } }
        public string Nobbantu { get { return _Nobbantu; } set { _Nobbantu = value; } }
        public string Norekb { get { return _Norekb; } set { _Norekb = value; } }
        public Decimal Sladorekb { get { return _Sladorekb; } set { _Sladorekb = value; } }
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } }
        public string Nmper { get { return _Nmper; } set { _Nmper = value; } }
        public string Norekbkas { get { return _Norekbkas; } set { _Norekbkas = value; } }

        /// <summary>
        /// Hides the base Insert with new, so the key step runs only when the call goes through a
        /// BkbkasControl reference. Through a base-typed reference, base.Insert runs without it.
        /// </summary>
        public new void Insert(String label)
        {

            // Regenerates Nobbantu even if SetPrimaryKey already set it, so the stored key is the
            // one computed here.
            GetNoUrut(this, "Nobbantu", 2);
            base.Insert(label);
        }

        /// <summary>
        /// Created once per instance and read only in GetEntries, where it supplies the bank option
        /// list.
        /// </summary>
        protected DaftbankControl _cDaftbank = new DaftbankControl();

        #region Dari IDataControlUI atau IViewControlUI

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)(base.GetProperties());

            p.TitlePage = "DAFTAR - Rekening Kas Daerah";
            p.TitleList = "Rekening Kas Daerah";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new String[] { "Kode"
                        , "Nama Buku"
                        , "Akr.Bank"
                        , "No.Rekening" 
                        };

            // Nobbantu is the only key and no field is read-only. The Kode row in GetEntries
            // passes false where the text rows that accept input pass true.
            p.PrimaryKeys = new String[] { "Nobbantu" };
            p.ReadOnlyFields = new String[] {};

            p.WidthForm = "100%";
            p.ModeGrid = 6;
            p.ModePage = ConstantUI.PAGE;
            p.EntryStyle = 1;
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Nobbantu=Kode", typeof(String), 10));
            columns.Add(Fields.GetTextBoundField("Nmbkas= Nama Buku", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Akbank=Akr.Bank", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Norekb=No.Rekening", typeof(String), 20));
            // The balance column is typed Decimal to match Sladorekb, and the account column shows
            // Nmper, not Kdper.
            columns.Add(Fields.GetTextBoundField("Sladorekb=Saldo", typeof(Decimal), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Rek.Neraca", typeof(String), 20));
            return columns;
        }

        public void SetPrimaryKey()
        {
            // An exception from GetNoUrut is caught and dropped, leaving Nobbantu unchanged.
            // Insert later calls GetNoUrut again with no such catch.
            try
            {
                // noUrutByUnit is always true, so the branch always runs.
                var noUrutByUnit = true;
                if (noUrutByUnit)
                {
                    GetNoUrut(this, "Nobbantu", 2);
                }
            }
            catch (Exception)
            {
            }
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow table = new HashTableofParameterRow();
            table.Add(new ParameterRowTextBox(page, this, "Nobbantu=Kode", false, 25));
            // The unit lookup is shown but disabled with SetEnable(false), and the two true
            // arguments are passed through to GetRowLookupUnitkey.
            table.Add((Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, ConstantUI.ENDABLED_TEXTBOX, true, true)).SetEnable(false));
            table.Add(new ParameterRowMemo(page, this, "Nmbkas=Nama Buku", true, 0));
            // The bank row is built directly: GetList over _cDaftbank supplies the options,
            // "Kdbank=Nmbank" pairs each stored code with its shown name, and Editable is set
            // after construction.
            ParameterRow rowBank = new ParameterRow("Kdbank=Nama Bank", 12, BaseDataControl.GetList(this._cDaftbank), "Kdbank=Nmbank", 60);
            rowBank.Editable = true;
            table.Add(rowBank);
            table.Add(new ParameterRowTextBox(page, this, "Norekb=Rek. Bank", true, 60));
            table.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupMatangnrc(page, this, ConstantUI.ENDABLED_TEXTBOX));
            table.Add(new ParameterRowNumeric(page, this, "Sladorekb=Saldo", 60));
            return table;
        }
        #endregion
    }
    #endregion
}
