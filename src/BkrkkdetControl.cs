/*
 * Describes one detail line of a cash-expenditure journal and supplies the grid columns, entry
 * rows and page settings used to edit it. A single stored amount, Nilai, is shown as either Debet
 * or Kredit according to the side code Kdpers, so two amount columns come from one field. The
 * parent header passes its Unitkey and Nobk through SetFilterKey, which scopes the "All" view to
 * that header. SetPrimaryKey puts new lines on the debit side, and the grid's add and edit rights
 * depend on whether the request id starts with 50302.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkrkkdetControl : BaseDataControlUIEntry
    {
        /// <summary>
        /// Starts at "0", and SetPageKey sets it to the same value again on each page setup.
        /// </summary>
        private string _Jenis = "0";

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

        #region Get/Set Values

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public string Nmpers
        {
            get { return _Nmpers; }
            set { _Nmpers = value; }
        }
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        public string Nobk
        {
            get { return _Nobk; }
            set { _Nobk = value; }
        }
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        public string Jenis
        {
            get { return _Jenis; }
            set { _Jenis = value; }
        }
        /// <summary>
        /// Derived from Nilai: with Kdpers "D" and Nilai 250 it reads 250 and Kredit reads 0; a set
        /// while Kdpers is not "D" is silently dropped.
        /// </summary>
        public decimal Debet
        {
            get { return (Kdpers == "D") ? _Nilai : 0M; }
            set { if (Kdpers == "D") _Nilai = value; }
        }
        /// <summary>
        /// Mirror of Debet for Kdpers "K"; when Kdpers is neither "D" nor "K", both read 0 while
        /// Nilai keeps its value.
        /// </summary>
        public decimal Kredit
        {
            get { return (Kdpers == "K") ? _Nilai : 0M; }
            set { if (Kdpers == "K") _Nilai = value; }
        }
        #endregion

        /// <summary>
        /// Clears both header keys before viewing with label "All", so the query is not narrowed to
        /// any one header.
        /// </summary>
        public static IList ViewAll()
        {
            BkrkkdetControl me = new BkrkkdetControl();
            me.Unitkey = ""; me.Nobk = "";
            IList _objs = me.View("All");
            return _objs;
        }

        /// <summary>
        /// Reloads the current lines and hands them to Utility49.CekBalance with the request id;
        /// long.Parse throws if the id is missing or not numeric, rather than returning an
        /// Exception.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            IList _objs = View("All");
            return Utility49.CekBalance(page, long.Parse(page.Request["id"]), _objs);
        }

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "KOROLARI - PENGELUARAN KAS";
            p.TitleList = "RINCIAN PENGELUARAN KAS";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian", "Persamaan" };
            p.ReadOnlyFields = new string[] { "Kdper", "Nmper", "Unitkey", "Nobk" };
            p.WidthForm = "80%";
            // Pages whose id starts with 50302 get an add/edit grid opened in add mode; any other
            // id gets a view-only grid in edit mode.
            p.ModeGrid = (GetAdapter().Request["id"].StartsWith("50302")) ? (int) ModeActionGrid.ForAddEdit : (int) ModeActionGrid.ViewOnly;
            p.ModePage = GetAdapter().Request["id"].StartsWith("50302") ? PageModeDefault.AddGrid : PageModeDefault.EditGrid;
            p.Footers = new int[] { 0, 2, 1, 1 };
            p.EntryStyle = (int)EntryForm.Read;
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection _cols = new DataControlFieldCollection();
            _cols.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
            _cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            _cols.Add(Fields.GetTextBoundField("Debet", typeof(Decimal), 15));
            _cols.Add(Fields.GetTextBoundField("Kredit", typeof(Decimal), 15));
            return _cols;
        }

        /// <summary>
        /// The bo argument is cast to BkrkkControl, so any other header type raises
        /// InvalidCastException after the base call has already run.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = ((BkrkkControl)bo).Unitkey;
            Nobk = ((BkrkkControl)bo).Nobk;
        }

        public void SetPageKey(HttpContext page)
        {
            Jenis = 0.ToString();
        }

        public void SetPrimaryKey()
        {
            // Every new line starts as a debit; the user can change the side through the Kdpers
            // dropdown in GetEntries.
            Kdpers = "D";
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
             HashTableofParameterRow _params = new HashTableofParameterRow();
             _params.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupMatang(page, this, false));

            // The side dropdown is filled from PersaccControl, storing Kdpers and showing Nmpers.
            _params.Add(new ParameterRow("Kdpers=Posisi", 14,
                GetList(new PersaccControl()), "Kdpers=Nmpers", 95));

            _params.Add(new ParameterRowNumeric(page, this, "Nilai", 50));

            return _params;
        }
    }

}
