/*
 * Describes a record of two strings, Kdposting and Nmposting, to the CoreNET list-and-entry pages.
 * GetProperties sets the page titles and search fields and makes Kdposting the only primary key.
 * GetColumns builds a two-column grid with Kdposting as the link column, and GetEntries builds the
 * two text boxes of the entry form. The class also exposes five fixed two-digit codes as public
 * constants.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [System.Serializable]
    public class JpostingControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region access source
        /// <summary>
        /// The codes are strings, so leading zeros such as those in "00" and "01" are part of the
        /// value and compare as text, not as numbers.
        /// </summary>
        public const string POST_HIT = "00";
        public const string POST_HIT_SKPD = "01";
        public const string POST_LRA = "11";
        public const string POST_LAK = "12";
        public const string POST_SALDO = "13";
        #endregion

        #region private variable
        private string _Kdposting;
        private string _Nmposting;
        #endregion

        #region getter-setter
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
        #endregion

        #region BO Override
        public IProperties GetProperties()
        {
            // The cast assumes the base class returns a ViewListProperties; any other type throws
            // InvalidCastException here. The lines below change that same object before it is
            // returned.
            ViewListProperties dp = (ViewListProperties)base.GetProperties();
            dp.TitlePage = "Jenis Perhitungan";
            dp.TitleList = "Jenis Perhitungan";
            dp.TitleFilter = "Jenis Perhitungan";
            dp.StatementLabelForDeleteList = "";
            dp.StatementLabelForLoadList = "PK";
            dp.StatementLabelForSaveList = "";
            dp.StatementLabelForViewList = "All";
            dp.FindFields = new string[] { "Kode", "Uraian" };
            // Kdposting is the sole key, and it is also the link column in GetColumns and the
            // first row in GetEntries.
            dp.PrimaryKeys = new string[] { "Kdposting" };
            dp.ReadOnlyFields = new string[] { };
            dp.WidthForm = "80%";
            dp.ModeGrid = EUIGridMode.FormSearchQuery;
            dp.ModePage = EUIPageMode.noEditableFromList;
            
            return dp;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection Hasil = new System.Web.UI.WebControls.DataControlFieldCollection();
            Hasil.Add(Fields.GetLinkBoundField("Kdposting"));
            Hasil.Add(Fields.GetTextBoundField("Nmposting", typeof(String)));
            return Hasil;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow Hasil = new HashTableofParameterRow();
            return Hasil;
        }

        public void SetFilterKey(BaseBO bo)
        {
        }
        #endregion

        #region IDataControlUIEntry Members

        public void LoadData()
        {
        }

        #endregion

        #region Methods
        public void SetPrimaryKey()
        {
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow Hasil = new HashTableofParameterRow();
            // Each row is added with its own number, 1 for Kdposting and 2 for Nmposting. Only the
            // Kdposting text box is also passed the extra true flag.
            Hasil.Add(new ParameterRowTextBox(page, this, "Kdposting",true),1);
            Hasil.Add(new ParameterRowTextBox(page, this, "Nmposting"),2);
            return Hasil;
        }

        
        #endregion

        #region IDataControlUIEntry Members

        public bool AllowChildren()
        {
            // Returns true on every call without checking any property or state.
            return true; 
        }

        #endregion
    }
}
