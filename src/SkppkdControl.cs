/*
 * Backs a list-and-entry page for records keyed by Unitkey and Nosk. It supplies the grid columns,
 * a Unitkey lookup filter, a read-only entry form and the page settings that the base entry
 * control consumes. SetPageKey fills Kdstatus, Idxkode and Kdtahap from the request and session,
 * and GetFilters narrows the list by Unitkey. Delete is the only method with its own logic. Rows
 * whose Tglvalid is before Tglsk are deleted outright. Other rows are set back through the "Draft"
 * update, and only when no SkppkdsppControl record with the same Nosk and Unitkey exists. Insert,
 * View and Update pass straight through to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
[Serializable()]
    public class SkppkdControl : BaseDataControlUIEntry, IDataControlUIEntry, IDataControlUI, IDataControl {
#region custom input property

        private string _Nip;
        public string Nip {
            get { return _Nip; }
            set { _Nip = value; }
        }

        private string _Nama;
        public string Nama {
            get { return _Nama; }
            set { _Nama = value; }
        }
        
        private string _Nosk;
        public string Nosk
        {
            get { return this._Nosk; }
            set { this._Nosk = value; }
        }

        /// <summary>
        /// Defaults to today, so a new record is dated the day the object is created; Delete
        /// compares Tglvalid against this value.
        /// </summary>
        private DateTime _Tglsk = DateTime.Today;
        public DateTime Tglsk
        {
            get { return this._Tglsk; }
            set { this._Tglsk = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }

        private string _Kdunit;
        public string Kdunit
        {
            get { return this._Kdunit; }
            set { this._Kdunit = value; }
        }

        private string _Nmunit;
        public string Nmunit
        {
            get { return this._Nmunit; }
            set { this._Nmunit = value; }
        }

        private int _Idxkode;
        public int Idxkode
        {
            get { return this._Idxkode; }
            set { this._Idxkode = value; }
        }

        private string _Ket;
        public string Ket
        {
            get { return this._Ket; }
            set { this._Ket = value; }
        }

        private string _Kdstatus;
        public string Kdstatus
        {
            get { return this._Kdstatus; }
            set { this._Kdstatus = value; }
        }

        private string _Kdtahap;
        public string Kdtahap
        {
            get { return this._Kdtahap; }
            set { this._Kdtahap = value; }
        }

        /// <summary>
        /// MinValue means no Tglvalid has been set yet; because MinValue is earlier than any Tglsk,
        /// such records take the direct delete path in Delete.
        /// </summary>
        private DateTime _Tglvalid = DateTime.MinValue;
        public DateTime Tglvalid
        {
            get { return this._Tglvalid; }
            set { this._Tglvalid = value; }
        }

        /// <summary>
        /// Built once per instance from the current request's id query value, so the object must be
        /// created while HttpContext.Current is available; kode, bend and suffix are left empty in
        /// the URL.
        /// </summary>
        private string _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=&name=Skppkd&bend=&suffix=";
        public string UrlRpt
        {
            get { return this._UrlRpt; }
            set { this._UrlRpt = value; }
        }
#endregion
#region Override standard method
        public void Insert(string label)
        {
            /*
             * Override Insert
             * */
            
            base.Insert(label);
        }
        /// <summary>
        /// Returns the base delete count when Tglvalid is before Tglsk. Example: Tglvalid at
        /// MinValue and Tglsk today gives MinValue &lt; today, so the row is deleted. When Tglvalid
        /// is on or after Tglsk, the row is not deleted; it is updated with the "Draft" label
        /// instead, and only if no SkppkdsppControl row refers to it.
        /// </summary>
        public int Delete(string label)
        {
            /*
             * Override Delete
             * */
            if (this.Tglvalid < this.Tglsk)
                return base.Delete(label);

            // Looks for SkppkdsppControl rows that share this Nosk and Unitkey, using that
            // control's "Nosk" view statement; any match blocks the change.
            SkppkdsppControl sp = new SkppkdsppControl();
            sp.Nosk = this.Nosk;
            sp.Unitkey = this.Unitkey;
            IList lt = sp.View("Nosk", sp);
            // An empty result means nothing refers to this record, so the "Draft" update runs and
            // its row count is returned as the delete result.
            if (lt.Count == 0)
            {
                return base.Update("Draft");                
                
            }
            else
            {
                // One or more matches raise an exception instead of returning a count, so the
                // caller gets this message rather than a zero result.
                throw new Exception("SKP ini sudah dilekatkan di SPP!");
            }
        }
        public IList View(string label)
        {
            return base.View(label);
        }
        
#endregion Override standard method

        public int Update(string label)
        {
            string str = label;
            int iResult = base.Update(str);
            return iResult;
        }

        #region IDataControlUI Members

        /// <summary>
        /// Starts from the base properties and overrides titles, statement labels and grid
        /// behaviour; ForceOtentikasi is copied from the base properties back onto this instance.
        /// </summary>
        public IProperties GetProperties()
        {
            long id = long.Parse(this.GetAdapter().Request["id"]);
            
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitleFilter = "Unit Organisasi";            
            properties.TitlePage = "SK PPKD";
            properties.TitleList = "SK PPKD";

            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // Unitkey and Nosk together identify a row, the same pair Delete uses for its
            // SkppkdsppControl lookup.
            properties.PrimaryKeys = new string[] { "Unitkey", "Nosk" };
            properties.FindFields = new string[] { "Nomor", "Tanggal" };
            properties.ReadOnlyFields = new string[] { "Unitkey", "Kdstatus" };
            properties.WidthForm = "80%";
            this.ForceOtentikasi = properties.ForceOtentikasi;

            properties.ModeGrid = (int)ViewListProperties.GridStyle.SELECT_BUTTON_AND_NEW;
            properties.ModePage = (int)ViewListProperties.PageStyle.ID;
            properties.EntryStyle = (int)ViewListProperties.EntryStyles.SELECT_BUTTON;
            return properties;
        }

        #endregion

        #region IETableStandard Members

        public override DataControlFieldCollection GetColumns()
        {

            DataControlFieldCollection dataControlFields = new DataControlFieldCollection();
            // In each column spec the text before '=' is a property of this class and the text
            // after it is the label paired with it.
            dataControlFields.Add(Fields.GetLinkBoundField("Nosk=Nomor", typeof(string), 20));            
            dataControlFields.Add(Fields.GetTextBoundField("Tglsk=Tanggal", typeof(DateTime), 12));
            dataControlFields.Add(Fields.GetTextBoundField("Ket=Uraian", typeof(string)));
            dataControlFields.Add(Fields.GetTextBoundField("Tglvalid=Tgl.Sah", typeof(DateTime), 8));
                        
            return dataControlFields;
        }

        #endregion

        #region IETableFilterControl Members

        public CoreNET.Common.UI.HashTableofParameterRow GetFilters(HttpContext page)
        {

            CoreNET.Common.UI.HashTableofParameterRow ht = new CoreNET.Common.UI.HashTableofParameterRow();
            
            // Adds a single Unitkey lookup row with refresh allowed and 1 as the second argument
            // of Add, so the list can be filtered by the selected unit.
            ht.Add(((ParameterRow)ParameterRowValid49.GetRowLookupUnitkey(page, this,false,false,true)).SetAllowRefresh (true), 1);
            return ht;
        }

        #endregion

        #region IDataControlUI Members


        /// <summary>
        /// Kdstatus is fixed to "72" for every record on this page. Int32.Parse throws if the kode
        /// query value is missing or not numeric. Kdtahap becomes null when the session has no
        /// KDTAHAP entry.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            this.Kdstatus = "72";
            this.Idxkode = Int32.Parse(page.Request["kode"]);
            this.Kdtahap = (string)page.Session["KDTAHAP"];
        }
        #endregion

        #region IEntryControl Members

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Every entry row is built read-only, so the form shows the values without letting
            // them be edited; Ket may also be left empty.
            bool isReadOnly = true;
            CoreNET.Common.UI.HashTableofParameterRow ht = new CoreNET.Common.UI.HashTableofParameterRow();
            ht.Add(new ParameterRowTextBox(page, this, "Nosk=Nomor", isReadOnly, 0));
            ht.Add(new ParameterRowDate("Tglsk=Tanggal", this, isReadOnly));
            ht.Add(((ParameterRowMemo)new ParameterRowMemo(page, this, "Ket=Uraian", isReadOnly, 0)).SetAllowEmpty(true));            
            ht.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this, isReadOnly));
            return ht;
        }




        #endregion
    }
}
