/*
 * Holds one TBP row tied to an SKP and configures its list page. SetFilterKey copies the unit, SKP
 * number, code index, status, Keybend and SKP date from the parent record, and Insert takes Notbp
 * from the page parameter key. GetProperties and GetColumns describe the grid. GetFilters returns
 * an empty set and ValidateTotal always returns null.
 */
using System;
using System.Data;
using System.Web;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SkptbpControl : BaseDataControlUI
    {
        private decimal _Nilai;
        private string _Noskp;
        private string _Notbp;
        private string _Unitkey;
        private string _Kdunit;
        private int _Idxkode;
        /// <summary>
        /// Tglskp and Tgltbp start at today's date while Tglvalid starts at DateTime.MinValue, so a
        /// new row has entry dates but no validation date.
        /// </summary>
        private DateTime _Tglskp = DateTime.Today;
        private DateTime _Tglvalid = DateTime.MinValue;
        private DateTime _Tgltbp = DateTime.Today;
        private string _Uraitbp;
        private string _Kdstatus;
        private string _Keybend;

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public string Noskp
        {
            get { return _Noskp; }
            set { _Noskp = value; }
        }

        public string Notbp
        {
            get { return _Notbp; }
            set { _Notbp = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public DateTime Tglskp
        {
            get { return _Tglskp; }
            set { _Tglskp = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Uraitbp
        {
            get { return _Uraitbp; }
            set { _Uraitbp = value; }
        }

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        public DateTime Tgltbp
        {
            get { return _Tgltbp; }
            set { _Tgltbp = value; }
        }

        public void Insert(string label)
        {
            // Notbp is overwritten with the parameter key before saving, so any value typed for it
            // is replaced.
            Notbp = this.Parameter.Key;
            base.Insert(label);
        }

        /// <summary>
        /// Nothing is checked here, so this hook never blocks a save.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            Exception ret = null;

            return ret;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitlePage = "SKP-TBP";
            prop.TitleList = "SKP-TBP";
            prop.TitleFilter = "SKP-TBP";

            prop.StatementLabelForDeleteList = "";
            // Loading uses the "PK" statement and viewing the "All" statement; the delete and save
            // labels are left empty.
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian" };

            prop.ReadOnlyFields = new string[] { 
		        "Noskp","Notbp", "Uraitbp", "Unitkey", "Idxkode", "Keybend", "Kdstatus", "Tglskp", "Tgltbp" };

            prop.TitleLinks = new string[] { "TBP", "Rincian SKP" };

            prop.PageEntry = 10;

            prop.WidthForm = "80%";
            prop.ModePage = 21;
            prop.ModeGrid = 6;
            prop.EntryStyle = 2;
            prop.Footers = new int[] { 0, 0, 2, 1 };

            prop.DefaultTabListDetil = 2;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            // Only Notbp, Tgltbp, Uraitbp and Nilai become grid columns; the other fields stay off
            // the list.
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Notbp=No.TBP", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Tgltbp=Tanggal", typeof(DateTime), 10));
            columns.Add(Fields.GetTextBoundField("Uraitbp=Uraian"));
            columns.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return columns;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            // An empty set means the page offers no filter rows of its own.
            HashTableofParameterRow row = new HashTableofParameterRow();
            return row;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // Base filter handling runs first, then each key field is copied from the parent by
            // reflection.
            base.SetFilterKey(bo);

            Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Kdunit = (String)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            Noskp = (String)bo.GetType().GetProperty("Noskp").GetValue(bo, null);
            // Idxkode and Tglskp are unboxed directly, so a null or differently typed value on the
            // parent throws.
            Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
            Kdstatus = (String)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Keybend = (String)bo.GetType().GetProperty("Keybend").GetValue(bo, null);
            Tglskp = (DateTime)bo.GetType().GetProperty("Tglskp").GetValue(bo, null);
        }
    }
}
