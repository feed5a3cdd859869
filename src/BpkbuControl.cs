/*
 * Serves the list and entry screen for BPK rows that sit under a parent record identified by
 * Unitkey, Kdkegunit and Nobu. SetFilterKey copies those three values from the parent. Insert then
 * stamps the row with the request's parameter key and writes it through two labelled statements.
 * GetProperties and GetColumns shape the grid, and the other properties carry one row's account
 * and amount.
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
    public class BpkbuControl : BaseDataControlUI
    {
        private string _Unitkey;
        public string Unitkey
        {
            set { _Unitkey = value; }
            get { return _Unitkey; }
        }
        private string _Kdkegunit;
        public string Kdkegunit
        {
            set { _Kdkegunit = value; }
            get { return _Kdkegunit; }
        }
        private string _Nmper;
        public string Nmper
        {
            set { _Nmper = value; }
            get { return _Nmper; }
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
        private decimal _Nilai;
        public decimal Nilai
        {
            set { _Nilai = value; }
            get { return _Nilai; }
        }
        private string _Nobu;
        public string Nobu
        {
            set { _Nobu = value; }
            get { return _Nobu; }
        }
        private string _Nobpk;
        public string Nobpk
        {
            set { _Nobpk = value; }
            get { return _Nobpk; }
        }
        #endregion

        #region UIFILE
        public new IProperties GetProperties()
        {
            // The cast expects the base to return ViewListProperties; any other type throws
            // InvalidCastException.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "BPK-Belanja Langsung";
            prop.TitleList = "BPK-Belanja Langsung";
            prop.TitleFilter = "Pilih parameter di bawah ini ";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };

            // Nilai is the only key field left out of ReadOnlyFields below, while the other three
            // keys and both parent values are listed as read-only.
            prop.PrimaryKeys = new string[] { "Mtgkey", "Nilai", "Nobu", "Nobpk" };
            prop.ReadOnlyFields = new string[] { "Mtgkey", "Nobu", "Nobpk", "Unitkey", "Kdkegunit" };


            prop.WidthForm = "75%";
            prop.PageSize = 20;
            prop.EntryStyle = 2;


            prop.ModeGrid = 2;
            prop.ModePage = 21;
            return prop;
        }
        public void SetPageKey(HttpContext page)
        {
        }
        public void SetPrimaryKey()
        {
        }
        public new void Insert(string label)
        {
            // Rather than a plain insert, Nobpk is taken from the parameter key and the row is
            // written by the Inbpkbu statement and then the Inbu statement, both reading the
            // values already on this object.
            Nobpk = base.Parameter.Key;
            base.Update("Inbpkbu");
            base.Update("Inbu");
        }
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Each value is read by reflection, so the parent needs public string properties Nobu,
            // Kdkegunit and Unitkey; a missing one makes GetProperty return null and the call
            // throw.
            Nobu = (string)bo.GetType().GetProperty("Nobu").GetValue(bo, null);
            Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            // Only Nobpk is a link column; the other three are text columns.
            cols.Add(Fields.GetLinkBoundField("Nobpk=Nomor BPK", typeof(string), 30, HorizontalAlign.Left));
            cols.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string),40,HorizontalAlign.Left));
            cols.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal),15));
            return cols;
        }
        #endregion
    }
}
