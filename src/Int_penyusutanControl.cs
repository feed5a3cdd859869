/*
 * Describes the list and entry screen for records keyed by Kdper and Nobukti. GetProperties sets
 * the titles, keys, page size and grid mode, and GetFilters adds a single Unitkey lookup for the
 * list. GetColumns lays out the grid and GetEntries the form, in which only Tglvalid can be
 * edited. Delete never removes a row: it runs the base update under the "Draft" label.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Holds one record's values in the properties below, and BaseDataControlUIEntry supplies the
    /// data operations that Delete calls into.
    /// </summary>
    [Serializable]
    public class Int_penyusutanControl:BaseDataControlUIEntry
    {

        private DateTime _Tglvalid;
        private string _Kdper;
        private string _Nobukti;
        private string _Kdunit;
        private decimal _Nilaisusut;
        private string _Nmper;
        private string _Nmunit;
        private string _Unitkey;
        private DateTime _Tglsusut;

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Nobukti
        {
            get { return _Nobukti; }
            set { _Nobukti = value; }
        }

        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        public decimal Nilaisusut
        {
            get { return _Nilaisusut; }
            set { _Nilaisusut = value; }
        }

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public DateTime Tglsusut
        {
            get { return _Tglsusut; }
            set { _Tglsusut = value; }
        }

        public IProperties GetProperties()
        {
            // Starts from the base settings and overrides them; the cast throws
            // InvalidCastException unless base.GetProperties returns a ViewListProperties.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Penyusutan";
            prop.TitleList = "Penyusutan";
            prop.TitleFilter = "Pilih parameter di bawah ini ";
            prop.StatementLabelForDeleteList = "";
            // Loading one row uses the "PK" statement label and the list uses "All", the same
            // labels that other controls pass to Load and View.
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            
            prop.FindFields = new string[2] { "Kode", "Uraian" };
            // Kdper and Nobukti together identify a row, so one Nobukti may occur under several
            // Kdper values.
            prop.PrimaryKeys = new string[2] { "Kdper", "Nobukti" };
            // Kdunit is shown but cannot be changed from the form.
            prop.ReadOnlyFields = new string[1] { "Kdunit" };
            prop.WidthForm = "75%";
            prop.PageSize = 20;
            prop.EntryStyle = 1;
            prop.ModeGrid = (int)GridMode.ACCNT_SIMPAN;
            prop.ModePage = (int)ValidContext.TITLE_INT_PENYUSUTAN;

            return prop;
        }


        /// <summary>
        /// Sets nothing, so this screen takes no key from the page or session; SetPrimaryKey below
        /// is empty as well.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
          
        }

        public void SetPrimaryKey()
        {
           
        }

        /// <summary>
        /// Hides the base Delete. The label passed in is ignored and the base Update runs with
        /// "Draft", so a delete from the screen keeps the row and returns the update's result.
        /// </summary>
        public new int Delete(string label) {
            return base.Update("Draft");
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hash = new HashTableofParameterRow();
            // Only one filter is offered, the Unitkey lookup built by ParameterRowValid49 with
            // refresh allowed.
            hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this,false).SetAllowRefresh(true));
            return hash;
        }
        
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            // Nobukti is the only link column; the two date columns are centred.
            fields.Add(Fields.GetLinkBoundField("Nobukti=Nomor", typeof(string), 16));
            fields.Add(Fields.GetTextBoundField("Tglsusut=Tanggal Penyusutan", typeof(DateTime), 10,HorizontalAlign.Center));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 10, HorizontalAlign.Center));
            fields.Add(Fields.GetTextBoundField("Nilaisusut=Nilai Penyusutan", typeof(decimal), 12));
            return fields;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();
            // Nobukti, Tglsusut and Nmper are read-only, so Tglvalid is the only value the form
            // can change.
            ht.Add(new ParameterRowTextBox(page, this, "Nobukti=Nomor", false, 50).SetEditable(false));
            ht.Add(new ParameterRowDate("Tglsusut=Tanggal Kas", this).SetEditable(false));
            ht.Add(new ParameterRowTextBox(page, this, "Nmper=Uraian", false, 50).SetEditable(false));
            ht.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this));
            return ht;
        }
    }
}
