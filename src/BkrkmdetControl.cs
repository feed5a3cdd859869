/*
 * Represents the detail rows of a parent BkrkmControl record on a list-and-entry page built on
 * BaseDataControlUIEntry. SetFilterKey copies the parent's Unitkey and Nobk into this object, and
 * View("All") is then called on an object carrying those values. Each row stores one amount in
 * Nilai, and Kdpers decides whether it appears in the Debet or the Kredit column. The request's
 * "id" value drives the grid and page modes in GetProperties and is also passed to the balance
 * check in ValidateTotal.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Collections.Generic;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkrkmdetControl : BaseDataControlUIEntry
    {
        #region Property

        private string _Type;
        private string _Nmpers;
        private string _Nmper;
        private string _Kdper;
        private string _Nmunit;
        private string _Kdunit;
        private string _Kdpers;
        private decimal _Nilai;
        private string _Unitkey;
        private string _Nobk;
        private string _Mtgkey;
        /// <summary>
        /// Starts as "0", and SetPageKey assigns the same value again.
        /// </summary>
        private string _Jenis = "0";

        public string Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }
        public string Nmpers
        {
            get { return this._Nmpers; }
            set { this._Nmpers = value; }
        }
        public string Nmper
        {
            get { return this._Nmper; }
            set { this._Nmper = value; }
        }
        public string Kdper
        {
            get { return this._Kdper; }
            set { this._Kdper = value; }
        }
        public string Nmunit
        {
            get { return this._Nmunit; }
            set { this._Nmunit = value; }
        }
        public string Kdunit
        {
            get { return this._Kdunit; }
            set { this._Kdunit = value; }
        }
        public string Kdpers
        {
            get { return this._Kdpers; }
            set { this._Kdpers = value; }
        }
        public decimal Nilai
        {
            get { return this._Nilai; }
            set { this._Nilai = value; }
        }
        public string Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }
        public string Nobk
        {
            get { return this._Nobk; }
            set { this._Nobk = value; }
        }
        public string Mtgkey
        {
            get { return this._Mtgkey; }
            set { this._Mtgkey = value; }
        }
        public string Jenis
        {
            get { return this._Jenis; }
            set { this._Jenis = value; }
        }
        /// <summary>
        /// The getter returns Nilai only when Kdpers is "D" and 0 otherwise. The setter writes
        /// Nilai only in that case and drops the value otherwise. For example, Kdpers "D" with
        /// Nilai 500 gives Debet 500 and Kredit 0.
        /// </summary>
        public decimal Debet
        {
            get
            {
                return Kdpers == "D" ? _Nilai : 0;
            }
            set
            {
                if (Kdpers == "D")
                    _Nilai = value;
            }
        }
        /// <summary>
        /// Mirrors Debet for Kdpers "K": with Kdpers "K" and Nilai 500, Kredit is 500 and Debet is
        /// 0. Any other Kdpers value shows 0 in both columns.
        /// </summary>
        public decimal Kredit
        {
            get
            {
                return Kdpers == "K" ? _Nilai : 0;
            }
            set
            {
                if (Kdpers == "K")
                    _Nilai = value;
            }
        }
        #endregion
        #region BkrkmdetControl Members


        /// <summary>
        /// Runs the "All" view on a fresh object whose Unitkey and Nobk are empty strings rather
        /// than values copied from a parent record.
        /// </summary>
        public static IList ViewAll()
        {
            BkrkmdetControl it = new BkrkmdetControl();
            it.Unitkey = "";
            it.Nobk = "";
            return it.View("All");
        }
        #endregion

        #region IDataControlUIEntry Members
        public Exception ValidateTotal(HttpContext page)
        {
            // Passes every row the current keys return. long.Parse throws if the request has no
            // "id" or if the id is not a whole number.
            IList objs = View("All");
            return Utility49.CekBalance(page, long.Parse(page.Request["id"]), objs);
        }
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "KOROLARI - PENERIMAAN KAS";
            p.TitleList = "RINCIAN KOROLARI - PENERIMAAN KAS";
            p.TitleFilter = "";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new string[] { "Kode", "Uraian", "Persamaan" };
            p.ReadOnlyFields = new string[] { "Kdper", "Nmper", "Unitkey", "Nobk" };

            p.WidthForm = "80%";
            // An id starting with "50302" gives the EditDelete grid and the FormatPending page.
            // Any other id gives DeleteField and VerifyOnly. Request["id"] must be present, or
            // StartsWith throws.
            p.ModeGrid = base.GetAdapter().Request["id"].StartsWith("50302") ? ModeGridType.EditDelete : ModeGridType.DeleteField;
            p.ModePage = base.GetAdapter().Request["id"].StartsWith("50302") ? ModePageType.FormatPending : ModePageType.VerifyOnly;
		    p.Footers = new[] {0, 2, 1, 1};
            p.EntryStyle = EntryStyleType.OneColumn;
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection objColumns = new DataControlFieldCollection();
            objColumns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            objColumns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            objColumns.Add(Fields.GetTextBoundField("Debet", typeof(decimal), 15));
            objColumns.Add(Fields.GetTextBoundField("Kredit", typeof(decimal), 15));
            return objColumns;
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            // The cast through object compiles for any BaseBO, but at run time bo must be a
            // BkrkmControl or an InvalidCastException is thrown.
            Unitkey = ((BkrkmControl)(object)bo).Unitkey;
            Nobk = ((BkrkmControl)(object)bo).Nobk;
        }

        public void SetPageKey(HttpContext page)
        {
            Jenis = 0.ToString();
        }

        public void SetPrimaryKey()
        {
            // New rows default to the "D" side, so an entered Nilai shows under Debet until Posisi
            // is changed.
            Kdpers = "D";
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            entries.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            // The Posisi dropdown lists PersaccControl rows, storing Kdpers and showing Nmpers.
            // The chosen code decides whether Nilai lands in Debet or Kredit.
            entries.Add(new ParameterRow("Kdpers=Posisi", 14, CoreNET.Common.Base.BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95));
            entries.Add(new ParameterRowNumeric(page, this, "Nilai", 50));
            return entries;
        }
        #endregion
    }
}
