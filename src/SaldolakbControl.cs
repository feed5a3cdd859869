/*
 * Describes one Saldolakb row and the grid and entry form for it. The grid and the entry form show
 * the same three values, Kd_bulan, Mtgkey and Soakhir. GetProperties marks the first two
 * read-only, which leaves Soakhir as the only one of the three that is not. The remaining
 * properties only hold data, and no filter rows are supplied.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web;


namespace Talteno.Valid49.BO
{
    #region CLASSFILE
    [Serializable]
    public class SaldolakbControl : BaseDataControlUIEntry
    {
        /// <summary>
        /// Kd_bulan and Kdperiode are ints, so on a new object they read as 0 rather than null.
        /// </summary>
        private int _Kd_bulan;
        public int Kd_bulan
        {
            set { _Kd_bulan = value; }
            get { return _Kd_bulan; }
        }
        private int _Kdperiode;
        public int Kdperiode
        {
            set { _Kdperiode = value; }
            get { return _Kdperiode; }
        }
        private string _Ket_bulan;
        public string Ket_bulan
        {
            set { _Ket_bulan = value; }
            get { return _Ket_bulan; }
        }
        private string _Kdkhusus;
        public string Kdkhusus
        {
            set { _Kdkhusus = value; }
            get { return _Kdkhusus; }
        }
        private string _Kdper;
        public string Kdper
        {
            set { _Kdper = value; }
            get { return _Kdper; }
        }
        private string _Mtgkey;
        public string Mtgkey
        {
            set { _Mtgkey = value; }
            get { return _Mtgkey; }
        }
        private string _Mtglevel;
        public string Mtglevel
        {
            set { _Mtglevel = value; }
            get { return _Mtglevel; }
        }
        private string _Nmper;
        public string Nmper
        {
            set { _Nmper = value; }
            get { return _Nmper; }
        }
        private string _Type;
        public string Type
        {
            set { _Type = value; }
            get { return _Type; }
        }
        /// <summary>
        /// Soakhir is a decimal, so an unset value reads as 0.
        /// </summary>
        private decimal _Soakhir;
        public decimal Soakhir
        {
            set { _Soakhir = value; }
            get { return _Soakhir; }
        }
        #endregion

        #region UIFILE
        public new IProperties GetProperties()
        {
            // The cast expects the base to return ViewListProperties; any other type throws
            // InvalidCastException.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Saldolakb";
            prop.TitleList = "Saldolakb";
            prop.TitleFilter = "Saldolakb";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new string[] { "Kd_bulan", "Mtgkey" };
            prop.WidthForm = "80%";
            prop.ModeGrid = 2;
            prop.ModePage = 23;
            return prop;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            // Kd_bulan is the link column, while Mtgkey and Soakhir are plain text columns.
            cols.Add(Fields.GetLinkBoundField("Kd_bulan",typeof(int)));
            cols.Add(Fields.GetTextBoundField("Mtgkey", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Soakhir", typeof(decimal)));
            return cols;
        }
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            // A new empty collection is returned on every call, so this screen has no filter rows.
            HashTableofParameterRow entries = new HashTableofParameterRow();
            return entries;
        }
        public void SetPageKey(HttpContext page)
        {
        }
        public void SetFilterKey(BaseBO bo)
        {
            
        }
        public void SetPrimaryKey()
        {
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            // All three entries are text boxes built with the same true and 0 arguments and bound
            // to this object by property name, matching the three grid columns.
            entries.Add(new ParameterRowTextBox(page, this, "Kd_bulan", true, 0));
            entries.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0));
            entries.Add(new ParameterRowTextBox(page, this, "Soakhir", true, 0));
            return entries;
        }
        #endregion
    }
}
