/*
 * Backs a list page of records filtered by unit and keyed by five fields, where each record is
 * either confirmed or reverted according to its dates. Update requires Tglvalid to be no earlier
 * than Tglbukti, then sets Integst to 3 and saves with the "Sah" statement label. Delete either
 * really deletes, when Tglvalid is before Tglbukti, or sets Integst to 2 and saves with "Draft".
 * The form shows Tglbukti locked and Tglvalid editable, so Tglvalid is the value a user changes to
 * move a record between these two outcomes.
 */
using System;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using System.Web;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Realisasi_invControl : BaseDataControlUIEntry
    {
        private string _Uraian;
        /// <summary>
        /// Status code: this class writes only 3 (in Update) and 2 (in Delete).
        /// </summary>
        private int _Integst;
        private string _Kdper;
        private string _Kdperbrg;
        private string _Kdskpd;
        private string _Ket;
        private int _Kodeinv;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Nmper;
        private string _Nmperbrg;
        private string _Nmskpd;
        private string _Nobkuskpd;
        private string _Nobukti;
        private DateTime _Tglbukti;
        private DateTime _Tglcreate;
        private DateTime _Tglkirim;
        private DateTime _Tglterima;
        /// <summary>
        /// Unless a value is loaded or entered, this stays at default(DateTime), which is earlier
        /// than any real Tglbukti. That steers Delete to a real delete.
        /// </summary>
        private DateTime _Tglvalid;
        private string _Unitkey;

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }
        public int Integst
        {
            get { return _Integst; }
            set { _Integst = value; }
        }
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }
        public string Kdperbrg
        {
            get { return _Kdperbrg; }
            set { _Kdperbrg = value; }
        }
        public string Kdskpd
        {
            get { return _Kdskpd; }
            set { _Kdskpd = value; }
        }
        public string Ket
        {
            get { return _Ket; }
            set { _Ket = value; }
        }
        public int Kodeinv
        {
            get { return _Kodeinv; }
            set { _Kodeinv = value; }
        }
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }
        public string Nmperbrg
        {
            get { return _Nmperbrg; }
            set { _Nmperbrg = value; }
        }
        public string Nmskpd
        {
            get { return _Nmskpd; }
            set { _Nmskpd = value; }
        }
        public string Nobkuskpd
        {
            get { return _Nobkuskpd; }
            set { _Nobkuskpd = value; }
        }
        public string Nobukti
        {
            get { return _Nobukti; }
            set { _Nobukti = value; }
        }
        public DateTime Tglbukti
        {
            get { return _Tglbukti; }
            set { _Tglbukti = value; }
        }
        public DateTime Tglcreate
        {
            get { return _Tglcreate; }
            set { _Tglcreate = value; }
        }
        public DateTime Tglkirim
        {
            get { return _Tglkirim; }
            set { _Tglkirim = value; }
        }
        public DateTime Tglterima
        {
            get { return _Tglterima; }
            set { _Tglterima = value; }
        }
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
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
        #region IDataControlUI Members

        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow parameters = new HashTableofParameterRow();
            parameters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
            return parameters;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties vp = (ViewListProperties)base.GetProperties();
            vp.TitlePage = "Jurnal Realisasi Persediaan";
            vp.TitleList = "Jurnal Realisasi Persediaan";
            vp.TitleFilter = "Pilih parameter di bawah ini ";
            vp.StatementLabelForDeleteList = "";
            vp.StatementLabelForLoadList = "PK";
            vp.StatementLabelForSaveList = "";
            vp.StatementLabelForViewList = "All";
            vp.FindFields = new string[] { "Kode", "Uraian" };
            // None of the five key fields appears in the entry form, so their values come from the
            // loaded row.
            vp.PrimaryKeys = new string[] {  "Kdperbrg",  "Kodeinv",  "Mtgkey",  "Nobkuskpd",  "Unitkey" };
            // No field is made read-only here; Tglbukti is instead locked in GetEntries.
            vp.ReadOnlyFields = new string[] { };
            vp.WidthForm = "75%";
            vp.PageSize = 20;
            vp.EntryStyle = EntryStyle.Horizontal;
            vp.ModeGrid = 6;
            vp.ModePage = 22;

            return vp;
        }

        public void SetPageKey(HttpContext page)
        {

        }

        public void SetPrimaryKey()
        {
           
        }
        #endregion
        /// <summary>
        /// Integst is set before base.Update so the new status is saved along with the rest of the
        /// row. Example: with Tglbukti on day 10, a Tglvalid on day 9 throws, while a Tglvalid on
        /// day 10 passes because equal dates are allowed.
        /// </summary>
        public new int Update(string label)
        {
            int result = 0;
            if (Tglvalid < Tglbukti) throw new Exception("Tanggal pengesahaan tidak boleh lebih kecil tanggal TGL bukti!");
            Integst = 3;
            result = base.Update("Sah");
            return result;
        }

        /// <summary>
        /// Example: with Tglbukti on day 10 and Tglvalid never set, the first branch runs and the
        /// row is deleted. With Tglvalid on day 12, the record is instead reverted: Integst becomes
        /// 2 and the row is saved with "Draft", Tglvalid keeping its value.
        /// </summary>
        public new int Delete(string label)
        {
            if (Tglvalid < Tglbukti)
                return base.Delete(label);
            Integst = 2;
            return base.Update("Draft");
        }
        
        #region IDataControlUIEntry Members

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcfc = new DataControlFieldCollection();
            // Column order is: Nobkuskpd as a link, then Nobukti, the two dates, Uraian and Nilai.
            dcfc.Add(Fields.GetLinkBoundField("Nobkuskpd", typeof(string), 15, HorizontalAlign.Left));
            dcfc.Add(Fields.GetTextBoundField("Nobukti", typeof(string), 15, HorizontalAlign.Left));
            dcfc.Add(Fields.GetTextBoundField("Tglbukti", typeof(DateTime), 15));
            dcfc.Add(Fields.GetTextBoundField("Tglvalid", typeof(DateTime), 15));
            dcfc.Add(Fields.GetTextBoundField("Uraian=Uraian",typeof(string), 50, HorizontalAlign.Left));
            dcfc.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 20));
            return dcfc;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow parameters = new HashTableofParameterRow();
            // Tglbukti is shown but disabled, so it keeps its loaded value and serves as the lower
            // bound that Update checks Tglvalid against.
            parameters.Add(new ParameterRowDate("Tglbukti=Tanggal Bukti", this).SetEnable(false));
            parameters.Add(new ParameterRowDate("Tglvalid=Tanggal Sah", this));
            return parameters;
        }
        #endregion
    }
}
