/*
 * Entry form for the list of completeness documents attached to one document number, keyed by
 * Nodoklkp and Kdlist. The parent form supplies Nodoklkp through SetFilterKey. Insert takes Kdlist
 * from the selected parameter key before saving through the base class.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using System.Data;
using System.Reflection;
namespace Talteno.Valid49.BO
{
    [Serializable]
    public class TrsklpControl : BaseDataControlUIEntry, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        #region Attributes
        private string _Nodoklkp;
        private string _Kdlist;
        /// <summary>
        /// Both dates start as the day the object is created.
        /// </summary>
        private DateTime _Tgldoklkp = DateTime.Today;
        private string _Uraian;
        private string _Ket;
        private DateTime _Tglvalid = DateTime.Today;
        #endregion
        #region Properties
        public string Nodoklkp
        {
             get {return _Nodoklkp;}
             set {_Nodoklkp = value;}
        }
        public string Kdlist
        {
             get {return _Kdlist;}
             set {_Kdlist = value;}
        }
        public DateTime Tgldoklkp
        {
             get {return _Tgldoklkp;}
             set {_Tgldoklkp = value;}
        }
        public string Uraian
        {
             get {return _Uraian;}
             set {_Uraian = value;}
        }
        public string Ket
        {
             get {return _Ket;}
             set {_Ket = value;}
        }
        public DateTime Tglvalid
        {
             get {return _Tglvalid;}
             set {_Tglvalid = value;}
        }
        #endregion
        #region Methods Overrided
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Penatausahaan BUD - Rincian Kelengkapan Dokumen";
            p.TitleList = "Rincian Kelengkapan Dokumen";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] {"Nomor", "Uraian", "Keterangan"};
            // The pair Nodoklkp and Kdlist identifies a row. Nodoklkp is read-only in the form
            // because it comes from the parent.
            p.PrimaryKeys = new string[] { "Nodoklkp", "Kdlist" };
            p.ReadOnlyFields = new string[] {"Nodoklkp"};
            p.WidthForm = "95%";
            p.EntryStyle = ViewListProperties.MASTER_FORM_WITH_DATAGRID;
            p.TitleLinks = new string[] { "Rincian Kelengkapan Dokumen", "Penguji Kelengkapan" };

            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdlist=Kode", typeof(String), 10, HorizontalAlign.Center));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Uraian=Uraian", typeof(String), 30));
            return c;
        }

        /// <summary>
        /// Copies the parent's Nodoklkp by reflection, so the parent type needs a string Nodoklkp
        /// property.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Nodoklkp = (string)bo.GetType().GetProperty("Nodoklkp").GetValue(bo, null);
        }

        /// <summary>
        /// Kdlist is the first non-empty dash-separated piece of Parameter.Key, so "A1-7" and
        /// "-A1-7" both give "A1". An empty key, or one made only of dashes, leaves no piece, and
        /// ss[0] throws before anything is inserted.
        /// </summary>
        public void Insert(string label)
        {
            string key = Parameter.Key;
            string[] ss = key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Kdlist = ss[0];
            base.Insert(label);
        }

        #endregion
        #region Methods implemented from IDataControlUIEntry

        public void SetPrimaryKey()
        {
        }

        /// <summary>
        /// Offers text boxes, each 20 wide, for the document number and the list code.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow htrow = new HashTableofParameterRow();
            htrow.Add(new ParameterRowTextBox(page, this, "Nodoklkp=Nomor", true, 20));
            htrow.Add(new ParameterRowTextBox(page, this, "Kdlist=Kode", true, 20));
            return htrow;
        }
        #endregion
    }

}
