/*
 * Holds one row of a financial report grid: account code, description, debit and credit, plus the
 * unit and date values the page filters bind to. View ignores its label argument and always runs
 * the base ExecSP with the procedure name "Calk", returning whatever list that call produces.
 * GetProperties, GetColumns and GetFilters set up a read-oriented page: a refreshable date filter
 * and a unit lookup bound to this object, and a four-column grid. GetEntries returns an empty
 * table, so there are no entry form rows.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class CalkControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region property       
        private int _Kd_bulan;
        public int Kd_bulan
        {
            get { return _Kd_bulan; }
            set { _Kd_bulan = value; }
        }

        private string _Ket_bulan;
        public string Ket_bulan
        {
            get { return _Ket_bulan; }
            set { _Ket_bulan = value; }
        }

        private string _Nmunit;
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        private string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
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

        private decimal _Debet;
        public decimal Debet
        {
            get { return _Debet; }
            set { _Debet = value; }
        }

        private decimal _Kredit;
        public decimal Kredit
        {
            get { return _Kredit; }
            set { _Kredit = value; }
        }

        /// <summary>
        /// Tgl is set to the current moment when the object is built, so the date filter starts at
        /// "now" until a user picks another date.
        /// </summary>
        private DateTime _Tgl = DateTime.Now;
        public DateTime Tgl
        {
            get { return _Tgl; }
            set { _Tgl = value; }
        }
        #endregion

        #region Default Model Overriding
        /// <summary>
        /// The label is never read, so callers passing "All", "PK" or anything else all get the
        /// same "Calk" procedure result.
        /// </summary>
        public IList View(string label)
        {
            IList reports = base.ExecSP("Calk");
            return reports;
        }

        #endregion


        #region "UI Overriding"
        public IProperties GetProperties()
        {
            // The cast assumes the base class returns a ViewListProperties; any other IProperties
            // type throws InvalidCastException here.
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.TitlePage = "Catatan Atas Laporan Keuangan";
            p.TitleList = "Catatan Atas Laporan Keuangan";
            p.TitleFilter = "Unit Organisasi";

            // Only the load ("PK") and view ("All") statement labels are given non-empty values on
            // this page.
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            
            // Unitkey can't be edited on the form; its value comes through the unit lookup filter.
            p.ReadOnlyFields = new string[] { "Unitkey" };
            
            p.WidthForm = "80%";
            // Zero for both modes sets none of the Option flags, such as OSELECT or
            // OPAGEMODE_SEARCH, that the other controls combine into these values.
            p.ModeGrid = 0;
            p.ModePage = 0;
            p.PageSize = 10;

            return p;
        }
        #endregion

        #region GridColumns Overriding
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            // Each field spec is "Property=Header" (or just the property name, used as its own
            // header) followed by its value type and a width: 5 and 35 for the text columns, 15
            // for each amount.
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(System.String), 5));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(System.String), 35));
            columns.Add(Fields.GetTextBoundField("Debet", typeof(System.Decimal), 15));
            columns.Add(Fields.GetTextBoundField("Kredit", typeof(System.Decimal), 15));

            return columns;
        }

        #endregion

        #region "Filters VirtualProperties Overiding"

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();

            // The date row comes first and is built with SetAllowRefresh(true); the unit lookup
            // follows with false as its third argument.
            filters.Add( new ParameterRowDate("Tgl=Tanggal", this).SetAllowRefresh(true));
            filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            return filters;
        }

     
        #endregion


        #region "Entries VirtualProperties Overriding"

        /// <summary>
        /// An empty table means this control offers no input rows for adding or editing records.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            

            return entries;
        }
        #endregion

    }
}
