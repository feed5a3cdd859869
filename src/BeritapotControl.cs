/*
 * Holds one Beritapot row and drives its list page. SetFilterKey copies the keys from a parent
 * BeritaControl and reloads that parent record by Unitkey and Noba to get its Tglvalid and Tglba.
 * GetProperties then uses those dates and Kdstatus to choose the edit modes and the linked pages.
 * Insert hands the current Parameter key to the TransferSp2dpot procedure through Nosp2d.
 * GetProperties gives its intended result only after SetFilterKey has run, because until then the
 * dates hold their field defaults.
 */
using System;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BeritapotControl : BaseDataControlUI
    {
        private string _Kdkegunit;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Noba;
        private string _Nojetra;
        private string _Unitkey;
        private string _Nmper;
        private string _Kdper;
        private string _Type;
        private string _Kdstatus;
        private string _Nosp2d;
        /// <summary>
        /// new DateTime() is DateTime.MinValue and _Tglba starts at today. Before SetFilterKey
        /// loads the real dates, Tglvalid &lt; Tglba therefore holds and GetProperties picks the
        /// editable modes.
        /// </summary>
        private DateTime _Tglvalid=new DateTime();
        private DateTime _Tglba=DateTime.Today;
        private int _Kjenis;
        private decimal _Nilaik;
        private decimal _Nilnol;
        private string _Nobukti;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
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
        public string Noba
        {
            get { return _Noba; }
            set { _Noba = value; }
        }
        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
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
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }
        public int Kjenis
        {
            get { return _Kjenis; }
            set { _Kjenis = value; }
        }
        public decimal Nilaik
        {
            get { return _Nilaik; }
            set { _Nilaik = value; }
        }
        public decimal Nilnol
        {
            get { return _Nilnol; }
            set { _Nilnol = value; }
        }
        public string Nobukti
        {
            get { return _Nobukti; }
            set { _Nobukti = value; }
        }
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        public DateTime Tglba
        {
            get { return _Tglba; }
            set { _Tglba = value; }
        }
        public IProperties GetProperties()
        {
            // The title, statement label, key and read-only settings below are fixed. Only the
            // modes and TitleLinks depend on the loaded state.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Daftar Beritapot";
            prop.TitleList = "Daftar Beritapot";
            prop.TitleFilter = "Pilih parameter di bawah ini ";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.PrimaryKeys = new string[] { "Kdkegunit", "Mtgkey", "Noba", "Nojetra", "Unitkey" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Kdkegunit", "Noba", "Kdper", "Nmper" };
            prop.WidthForm = "75%";
            prop.PageSize = 15;
            // JIKA SDH SELESAI VALIDASI, MAKA DATA BERITA TIDAK BISA DIUBAH
            if (Tglvalid < Tglba) 
            { 
                prop.ModePage = ViewListProperties.ModeInPage.Post | ViewListProperties.ModeInPage.Show;
                prop.ModeGrid = ViewListProperties.ModeInGrid.ModeReadOnly | ViewListProperties.ModeInGrid.ModeUpdate;
            }
            else { prop.ModePage = ViewListProperties.ModeInPage.None; prop.ModeGrid = ViewListProperties.ModeInGrid.ModeNone; }
            // Kdstatus was trimmed in SetFilterKey, so only the exact string "74" adds the second
            // link. That link's text matches the TitlePage of BeritaLOPOTControl.
            if (this.Kdstatus == "74") 
            {
                prop.TitleLinks = new string[] { "Rincian Berita Acara", "Potongan" };
            }
            else
            {
                prop.TitleLinks = new string[] { "Rincian Berita Acara" };
            }
            prop.EntryStyle = ViewListProperties.EntryStyles.EntryMemo;
            return prop;
        }
        public void SetPageKey(HttpContext page)
        {
            Nojetra = "23"; //get page merestriksi kode nojetra tahap pp = 23
        }
        public void SetPrimaryKey()
        {
        }
        public void Insert(string label)
        {
            // Nosp2d is set first so that it is already on this object when the base runs ExecSP
            // with "TransferSp2dpot".
            Nosp2d = this.Parameter.Key;
            base.ExecSP("TransferSp2dpot");
        }
        
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string),15));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return fields;
        }
        public void SetFilterKey(BaseBO bo)
        {
            // The base filter handling runs first. The reflection reads below need Unitkey, Noba
            // and Kdkegunit to be string properties on bo's runtime type. Otherwise GetProperty
            // returns null or the cast fails, and an exception propagates.
            base.SetFilterKey(bo);
            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Noba = (string)bo.GetType().GetProperty("Noba").GetValue(bo, null);
            this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            // bo must really be a BeritaControl and its Kdstatus must not be null, or the cast or
            // Trim throws.
            this.Kdstatus = ((BeritaControl)bo).Kdstatus.Trim();
            // A new BeritaControl with the trimmed Unitkey and Noba is loaded with the PK
            // statement. The object that Load returns replaces bai, and only its two dates are
            // kept. The Unitkey and Noba stored on this object stay untrimmed.
            BeritaControl bai = new BeritaControl();
            bai.Unitkey = Unitkey.Trim();
            bai.Noba = Noba.Trim();
            bai = (BeritaControl)bai.Load("PK");
            Tglvalid = bai.Tglvalid;
            Tglba = bai.Tglba;
        }
    }
}
