/*
 * Runs a prognosis calculation for a unit and month and records each run as a posting entry; a
 * small child control for Saldolrab also lives here. Saving a new or edited entry first executes
 * WSP_JURNALPROGNOSISAKBR6 with the chosen month and unit, then the base insert or update. View
 * and Load keep the unit selected in the filter on the rows and on this object. AllowAdd limits
 * entry by a list held in session, and GetProperties limits it by whether the unit's report is
 * ratified.
 */
using System;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class TglpostingControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Properties

        /// <summary>
        /// Each new instance starts with today's date, and SetPageKey sets it to today again.
        /// </summary>
        private DateTime _Tglposting = System.DateTime.Today;

        private string _Idposting;
        private string _Kdposting;
        private string _Nmposting;
        private string _Keterangan;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Nmbulan;
        /// <summary>
        /// The month number chosen in the entry form, passed to the procedure as bln.
        /// </summary>
        private Int32 _Kd_bulan;

        public string Idposting
        {
            get { return _Idposting; }
            set { _Idposting = value; }
        }
        public string Kdposting
        {
            get { return _Kdposting; }
            set { _Kdposting = value; }
        }
        public string Nmposting
        {
            get { return _Nmposting; }
            set { _Nmposting = value; }
        }
        public string Keterangan
        {
            get { return _Keterangan; }
            set { _Keterangan = value; }
        }
        public DateTime Tglposting
        {
            get { return _Tglposting; }
            set { _Tglposting = value; }
        }
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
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
        public string Nmbulan
        {
            get { return _Nmbulan; }
            set { _Nmbulan = value; }
        }
        public int Kd_bulan
        {
            get { return _Kd_bulan; }
            set { _Kd_bulan = value; }
        }
        
        #endregion

        #region UIMethods

        public IList View(string label)
        {
            // The filter unit is saved first, then written into every returned row through
            // reflection. This way the rows carry the filtered Unitkey whatever the view returned.
            string tkey = Unitkey;
            IList rowList = base.View(label);
            for (int i = 0; i < rowList.Count; i++)
                    rowList[i].GetType().GetProperty("Unitkey").SetValue(rowList[i], tkey, null);
            return rowList;
        }

        public BaseBO Load(string label)
        {
            // The base load may replace Unitkey with the stored value, so it is put back and this
            // object keeps the filter's unit.
            string tkey = Unitkey;
            base.Load(label);
            GetType().GetProperty("Unitkey").SetValue(this, tkey, null);
            return this;
        }

        public bool AllowAdd()
        {
            try
            {

                // Adding is allowed only while the session list listrows1 is empty; for example,
                // one existing row gives Count 1 and blocks a second entry. If the session value
                // is missing or not a list, the exception is caught and adding is allowed.
                System.Collections.IList d = (System.Collections.IList)GetAdapter().Session["listrows1"];
                return d.Count<1;

            }
            catch (Exception)
            {
            }
            return true;
        }

        public void SetPageKey(System.Web.HttpContext page)
        {
            this.Tglposting = DateTime.Today;
            // New entries default to today's date and Kdposting "00", which is read-only in the
            // form.
            this.Kdposting = "00";
        }

        public void Insert(string label)
        {
            
            try
            {
                System.Collections.Hashtable param = new System.Collections.Hashtable();
                param["bln"] = Kd_bulan;
                param["unitkey"] = Unitkey;
                this.ExecuteVoid(this.GetAdapter(),"WSP_JURNALPROGNOSISAKBR6",param);
                // The base insert runs only after the procedure succeeds. A failure in either is
                // rethrown with the "Perhitungan gagal karena :" prefix.
                base.Insert(label);
            }
            catch (Exception ex)
            {
                throw new Exception("Perhitungan gagal karena : " + ex.Message);
            }

            // On success the method still ends by throwing, this time with a success message.
            // Because this is outside the try, it is not wrapped, and callers never get a normal
            // return.
            throw new Exception("Perhitungan berhasil!");
        
        }

        public int Update(string label)
        {
            try
            {
                System.Collections.Hashtable param = new System.Collections.Hashtable();
                param["bln"] = Kd_bulan;
                param["unitkey"] = Unitkey;
                // Runs the same procedure with the same parameters as Insert, then the base
                // update, whose count is returned. Failures are wrapped in the same way.
                this.ExecuteVoid(this.GetAdapter(), "WSP_JURNALPROGNOSISAKBR6", param);
                return base.Update(label);
            }
            catch (Exception ex)
            {
                throw new Exception("Perhitungan gagal karena : " + ex.Message);
            }

        }

        private void ValidasiSaldoAwal()
        {
            System.Collections.Hashtable param = new System.Collections.Hashtable();
            param["unitkey"] = Unitkey;
            this.ExecuteVoid(this.GetAdapter(), "WSP_JURNALPROGNOSISAKBR6", param);
        }
        
        #endregion

        #region UImethods
        public void SetFilterKey(BaseBO bo) { }
        
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Perhitungan Prognosis";
            p.TitleList = "Perhitungan Prognosis";
            p.TitleFilter = "Jenis Laporan Keuangan";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian" };
            // Changing a filter refreshes the list.
            p.RefreshFilter = true;
            p.ReadOnlyFields = new string[] { "Kdposting","Unitkey" };
            p.WidthForm = "80%";

            // Once the unit's report is ratified, the grid and the page become view-only; before
            // that, rows can be entered but the grid has no save.
            if (LaporsahControl.IsSah(Unitkey, GetAdapter()))
            {
                p.ModeGrid = GridMode.View;
                p.ModePage = PageMode.View;
            }
            else
            {
                p.ModeGrid = GridMode.FullWithoutSaved;
                p.ModePage = PageMode.Default;
            }
            
            return p;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection listOfColumns = new System.Web.UI.WebControls.DataControlFieldCollection();
            listOfColumns.Add(Fields.GetTextBoundField("Tglposting=Tanggal Perhitungan", typeof(DateTime),12,System.Web.UI.WebControls.HorizontalAlign.Center));
            listOfColumns.Add(Fields.GetTextBoundField("Keterangan", typeof(string)));
            return listOfColumns;
        }

        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow listOfRow = new HashTableofParameterRow();
            // The unit filter may be left empty and refreshes the list when changed.
            listOfRow.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
            return listOfRow;
        }

        public void SetPrimaryKey()
        {
            // The next key that NextkeyControl gives for this control becomes Idposting.
            Idposting = NextkeyControl.GetNextkey(this);
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow listOfRow = new HashTableofParameterRow();
            // Months come from BulanControl's list, showing Ket_bulan for each Kd_bulan. Picking
            // one refreshes the form.
            listOfRow.Add(new ParameterRow("Kd_bulan=Untuk Bulan", UIParameterType.ParameterLookup_TableList, BaseDataControl.GetList(new BulanControl()), "Kd_bulan=Ket_bulan").SetAllowRefresh(true).SetEnable(true));
            listOfRow.Add(new ParameterRowMemo(page, this, "Keterangan", true, 2));
            return listOfRow;
        }
        #endregion

		public TglpostingControl()	{}
        
        public bool AllowChildren()
        {
            // Child lists are always allowed for this control.
            return true;
        }
    }

    /// <summary>
    /// Child dari Saldolra
    /// </summary>
    [Serializable()]
    public class SaldolrabControl : SaldolraControl, IDataControlUIEntry
    {
        public SaldolrabControl()
        {
            // Selects the Saldolrab XML definition for this subclass.
            XMLName = "Saldolrab";

        }
    }
}
