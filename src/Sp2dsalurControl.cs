/*
 * Provides the list and entry form for Penyaluran SP2D records keyed by Nocek, Nosalur, Tanggal
 * and Uraisalur. GetFilters narrows the list by a Tanggal date filter. GetColumns builds the grid
 * with Nosalur as the link into a record, and GetEntries builds the three-field form.
 * GetProperties sets normal entry with insert on the page and edit and delete in the grid.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    #region Sp2dsalurBO

    /// <summary>
    /// Merupakan class untuk mengambil data dari tabel SP2D saluran
    /// </summary>
    [Serializable]
    public class Sp2dsalurControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Nocek;
        private string _Nosalur;
        /// <summary>
        /// Starts at today's date; GetFilters binds its date filter to this instance's Tanggal.
        /// </summary>
        private DateTime _Tanggal = DateTime.Today;
        private string _Uraisalur;

        public string Nocek
        {
            get { return _Nocek; }
            set { _Nocek = value; }
        }

        public string Nosalur
        {
            get { return _Nosalur; }
            set { _Nosalur = value; }
        }

        public DateTime Tanggal
        {
            get { return _Tanggal; }
            set { _Tanggal = value; }
        }

        public string Uraisalur
        {
            get { return _Uraisalur; }
            set { _Uraisalur = value; }
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hs = new HashTableofParameterRow();
            hs.Add(new ParameterRowDate("Tanggal=Tanggal Penyaluran", this));
            return hs;
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Penyaluran SP2D";
            properties.TitleList = "Penyaluran SP2D";
            properties.TitleFilter = "Tanggal Penyaluran";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[2] { "Kode", "Uraian" };
            // All four fields form the key, including the free-text Uraisalur, so a change to any
            // of them identifies a different record.
            properties.PrimaryKeys = new String[4] {"Nocek", "Nosalur", "Tanggal",  "Uraisalur" };
            properties.ReadOnlyFields = new string[0];
            properties.WidthForm = "75%";
            properties.PageSize = 20;
            properties.EntryStyle = (int)ViewListProperties.EntryStyleAll.Normal;
            properties.ModeGrid = (int)ViewListProperties.ModeAll.Edit +
                (int)ViewListProperties.ModeAll.Delete;
            properties.ModePage = (int)ViewListProperties.ModeAll.Insert;
            return properties;
        }

        public void SetPageKey(HttpContext page)
        {
        }

        public void SetPrimaryKey()
        {
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // Nosalur is the only link column and so the way into a record from a grid row; all
            // three columns are left-aligned.
            columns.Add(Fields.GetLinkBoundField("Nosalur=No Penyeluran", typeof(String), 20, HorizontalAlign.Left));
            columns.Add(Fields.GetTextBoundField("Nocek=No Cek", typeof(String), 20, HorizontalAlign.Left));
            columns.Add(Fields.GetTextBoundField("Uraisalur=Uraian", typeof(String), 60, HorizontalAlign.Left));
            return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            // The text after '=' is the label shown. Nosalur passes false for the boolean
            // argument, while Nocek and Uraisalur pass true.
            entries.Add(new ParameterRowTextBox(page, this, "Nosalur=No Penyeluran", false, 30), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Nocek=No Cek", true, 30), 1);
            entries.Add(new ParameterRowMemo(page, this, "Uraisalur=Uraian", true), 1);
            return entries;
        }
    }

    #endregion
}
