/*
 * Defines a list-and-entry screen for records that pair an Nosp2d with an Ntpn number and its
 * date, filtered by a unit chosen through a Unitkey lookup. GetProperties, GetFilters, GetColumns
 * and GetEntries give the framework the screen setup, filter row, grid columns and entry rows.
 * SetPageKey ignores the request and always fixes Idxkode and Kdstatus to constant values, so
 * those two keys never come from user input.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Sp2dntpnControl : BaseDataControlUIEntry
    {
        #region IDataControlUI Members
        private int _Idxkode;
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        private string _Kdstatus;
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        private string _Nosp2d;
        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }
        private string _Ntpn;
        public string Ntpn
        {
            get { return _Ntpn; }
            set { _Ntpn = value; }
        }
        private DateTime _Tglntpn = DateTime.Today;
        public DateTime Tglntpn
        {
            get { return _Tglntpn; }
            set { _Tglntpn = value; }
        }
        private DateTime _Tglsp2d = DateTime.Today;
        public DateTime Tglsp2d
        {
            get { return _Tglsp2d; }
            set { _Tglsp2d = value; }
        }
        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        private string _Nmunit;
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        public new IProperties GetProperties()
        {
            // The cast assumes the base returns a ViewListProperties. Ntpn is both the primary key
            // and a read-only field, so the form does not allow editing the key of a saved row.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "SP2D NTPN";
            properties.TitleList = "Daftar SP2D NTPN";
            properties.TitleFilter = "Unit Organisasi";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new string[] { "Ntpn" };
            properties.ReadOnlyFields = new string[] { "Ntpn", "Unitkey" };

            properties.WidthForm = "75%";
            // Twenty rows per grid page.
            properties.PageSize = 20;
            properties.EntryStyle = 1; // vertical
            properties.ModeGrid = 6;
            properties.ModePage = 21;

            return properties;
        }

        /// <summary>
        /// Hides the base GetFilters and returns exactly one filter row, the Unitkey lookup.
        /// </summary>
        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hash = new HashTableofParameterRow();
            hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            return hash;
        }

        /// <summary>
        /// The page argument is not used; every call overwrites Idxkode with 2 and Kdstatus with
        /// "24", replacing any earlier values.
        /// </summary>
        public new void SetPageKey(HttpContext page)
        {
            Idxkode = 2;
            Kdstatus = "24";
        }

        /// <summary>
        /// An empty body that hides the base version, so calling it through this type does nothing.
        /// </summary>
        public new void SetPrimaryKey()
        {
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            // Unlike the other two specs, this one has no "=Caption" part; all three columns are
            // 50 wide and left aligned.
            columns.Add(Fields.GetTextBoundField("Nosp2d", typeof(string), 50, HorizontalAlign.Left));
            columns.Add(Fields.GetTextBoundField("Ntpn=No NTPN", typeof(string), 50, HorizontalAlign.Left));
            columns.Add(Fields.GetTextBoundField("Tglntpn=Tanggal", typeof(DateTime), 50, HorizontalAlign.Left));

            return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow hash = new HashTableofParameterRow();
            // Refresh is turned off on the Nosp2d lookup row but turned on for the date row below.
            hash.Add(ParameterRowValid49.GetRowLookupSp2d(page, this, false).SetAllowRefresh(false));
            // Unlike the other rows, this one is added with an extra argument of 1; the text box
            // takes up to 30 characters and does not allow an empty value.
            hash.Add(new ParameterRowTextBox(page, this, "Ntpn=No NTPN", false, 30), 1);
            hash.Add(new ParameterRowDate("Tglntpn=Tanggal", this).SetAllowRefresh(true));
            return hash;
        }

        #endregion
    }
}
