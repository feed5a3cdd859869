/*
 * Links an SPP to an SK PPKD as a child row. SetFilterKey takes the unit, unit code, SK number and
 * SK date from the parent by reflection. Insert fills Nospp from the request's parameter key
 * before handing the row to the base insert. GetProperties and GetColumns shape a three-column
 * grid with two title links.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web;

namespace Talteno.Valid49.BO
{
    #region CLASSFILE
    [Serializable]
    public class SkppkdsppControl : BaseDataControlUI
    {
        private string _Nosk;
		public string Nosk
		{
			set {
				_Nosk = value;
			}
			get {
				return _Nosk;
			}
        }        private DateTime _Tglsk = DateTime.Today;
		/// <summary>
		/// Tglsk and Tgspp default to today's date at construction, not to default(DateTime) as
		/// Tglvalid does.
		/// </summary>
		public DateTime Tglsk
		{
			set {
				_Tglsk = value;
			}
			get {
				return _Tglsk;
			}
        }        private string _Nospp;
		public string Nospp
		{
			set {
				_Nospp = value;
			}
			get {
				return _Nospp;
			}
        }        private DateTime _Tgspp = DateTime.Today;
		public DateTime Tgspp
		{
			set {
				_Tgspp = value;
			}
			get {
				return _Tgspp;
			}
		}
        private decimal _Nilai;
		public decimal Nilai
		{
			set {
				_Nilai = value;
			}
			get {
				return _Nilai;
			}
        }        private string _Unitkey;
		public string Unitkey
		{
			set {
				_Unitkey = value;
			}
			get {
				return _Unitkey;
			}
        }        private string _Kdunit;
		public string Kdunit
		{
			set {
				_Kdunit = value;
			}
			get {
				return _Kdunit;
			}
        }        private int _Idxkode;
		public int Idxkode
		{
			set {
				_Idxkode = value;
			}
			get {
				return _Idxkode;
			}
        }        private DateTime _Tglvalid = default(DateTime);
		/// <summary>
		/// Tglvalid starts at default(DateTime), and SetFilterKey does not copy it from the parent.
		/// </summary>
		public DateTime Tglvalid
		{
			set {
				_Tglvalid = value;
			}
			get {
				return _Tglvalid;
			}
		}
        #endregion

        #region PROCEDUREFILE
        public new void Insert(string label)
        {
            // The SPP number is the parameter key as is, with no splitting or trimming, unlike the
            // detail controls here that split their keys on '-'.
            Nospp = base.Parameter.Key;
            base.Insert(label);
        }
        public Exception ValidateTotal(HttpContext page)
        {
            Exception err = null;
            return err;
    	}

        #endregion

        #region UIFILE
        public new IProperties GetProperties()
        {
            // The cast expects the base to return ViewListProperties; another type throws.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "SKPPKD-SPP";
            prop.TitleList = "SKPPKD-SPP";
            prop.TitleFilter = "SKPPKD-SPP";
            
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            // Of the three grid columns, Nospp and Tgspp are read-only, leaving Nilai as the only
            // one not listed.
            prop.ReadOnlyFields = new String[] { "Nosk", "Nospp", "Unitkey", "Tglsk", "Tgspp" };

            // TitleLinks names two linked views, SPP and Rincian SKPPKD.
            prop.TitleLinks = new String[] { "SPP", "Rincian SKPPKD" };
            prop.PageEntry = 10;
            prop.WidthForm = "80%";
            prop.ModePage = 21;
            prop.ModeGrid = 6;
            prop.EntryStyle = 2;
            prop.Footers = new int[] { 0,0,2,1 };
            prop.DefaultTabListDetil = 2;
            return prop;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Nospp=No.SPP", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Tgspp=Tanggal SPP", typeof(DateTime),10));
            cols.Add(Fields.GetTextBoundField("Nilai", typeof(decimal),15));
            return cols;
        }
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            return entries;
        }
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Each value is read by property name through reflection, so the parent needs public
            // Unitkey, Kdunit, Nosk and Tglsk. Tglsk is unboxed to DateTime, so a null value there
            // throws.
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo,null);
            Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            Nosk = (string)bo.GetType().GetProperty("Nosk").GetValue(bo, null);
            Tglsk = (DateTime)bo.GetType().GetProperty("Tglsk").GetValue(bo, null);
        }
        #endregion
    }
}
