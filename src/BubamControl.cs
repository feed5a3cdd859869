/*
 * Lists and edits the entries titled "Belanja Umum", keyed by Nobu and Unitkey and filtered by a
 * unit lookup followed by a Kegunit tree lookup. SetPageKey takes Kdtahap from the session.
 * SetParamKey copies this object's Unitkey, Kdunit and Kdtahap into any control whose type name
 * contains Kegunit. It also copies user identifiers chosen by a web setting. GetEntries builds the
 * entry form from a Tglbu date, a Nobu text box and a Babu lookup.
 */
using System;
using System.Linq;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BubamControl : BaseDataControlUIEntry
    {
        /// <summary>
        /// _Tglba starts at today, while _Tglbu and _Tglvalid start at DateTime.MinValue until they
        /// are set.
        /// </summary>
        private DateTime _Tglba=DateTime.Today;
        private string _Kdkegunit;
        private string _Nukeg;
        private string _Nmkegunit;
        private string _Kdtahap;
        private string _Noba;
        private string _Nobu;
        private DateTime _Tglbu;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private DateTime _Tglvalid;
        public DateTime Tglba
        {
            get { return _Tglba; }
            set { _Tglba = value; }
        }
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public string Noba
        {
            get { return _Noba; }
            set { _Noba = value; }
        }
        public string Nobu
        {
            get { return _Nobu; }
            set { _Nobu = value; }
        }
        public DateTime Tglbu
        {
            get { return _Tglbu; }
            set { _Tglbu = value; }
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
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleFilter = "Pilih parameter di bawah ini ";
            // Unlike BeritapotControl, the modes do not depend on Tglvalid. The grid and page are
            // always editable here.
            prop.ModeGrid = ViewListProperties.ModeInGrid.ModeReadOnly | ViewListProperties.ModeInGrid.ModeUpdate;
            prop.ModePage = ViewListProperties.ModeInPage.Post | ViewListProperties.ModeInPage.Show;
            prop.TitlePage = "Belanja Umum";
            prop.TitleList = "Belanja Umum";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            // FindFields uses the captions given in GetColumns ("Nobu=Nomor BU", "Noba=Nomor BA"),
            // not the property names.
            prop.FindFields = new string[] { "Nomor BU", "Nomor BA" };
            prop.PrimaryKeys = new string[] { "Nobu", "Unitkey" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Kdtahap", "Kdkegunit" };
            prop.WidthForm = "75%";
            prop.PageSize = 20;
            prop.EntryStyle = ViewListProperties.EntryStyles.Entry;
            return prop;
        }
        public void SetPageKey(HttpContext page)
        {
            // The session value is cast. A missing KDTAHAP key gives null, and a non-string value
            // throws InvalidCastException.
            Kdtahap = (string)page.Session["KDTAHAP"];
        }
        public void SetPrimaryKey()
        {
        }
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // Only controls whose type name contains Kegunit are filled. For any other control
                // the method changes nothing.
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    // Expects a WebuserControl stored in the session under DataUser. Its trimmed
                    // Userid is the key used to load the matching UserkegControl with the PK
                    // statement.
                    WebuserControl loguser = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl unitlog = new UserkegControl();
                    unitlog.Userid = loguser.Userid.Trim();
                    unitlog.Load("PK");
                    string Userid = loguser.Userid.Trim();
                    // A null Unituserid becomes an empty string, so the value copied into dc is
                    // never null.
                    string Unituserid = unitlog.Unituserid ?? "";

                    // The user's ids are passed only when the userkeg setting is exactly "Y" and
                    // the trimmed Groupid is not "1". Example: setting "Y" with Groupid "2" passes
                    // both ids. Setting "N", or Groupid "1 " (which trims to "1"), clears both to
                    // empty strings.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && loguser.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, Userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, Unituserid, null);
                    }
                    else 
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }
                    // These three values are copied in every Kegunit case. dc must have writable
                    // Userid, Unituserid, Unitkey, Kdunit and Kdtahap properties, because a null
                    // from GetProperty makes SetValue throw.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
                }
            }
            catch (Exception e)
            {
            }
        }
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            // The unit lookup is added before the Kegunit tree lookup, and both are created with
            // SetAllowRefresh(true).
            filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
            filters.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            return filters;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            // Nobu is the one link column; the other three are plain text fields.
            fields.Add(Fields.GetLinkBoundField("Nobu=Nomor BU", typeof(string), 30, HorizontalAlign.Left));
            fields.Add(Fields.GetTextBoundField("Tglbu=Tanggal BU", typeof(DateTime), 12));
            fields.Add(Fields.GetTextBoundField("Noba=Nomor BA",  typeof(string), 30, HorizontalAlign.Left));
            fields.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 12));
            return fields;
        }
        
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            // The date row is created with true and the text box with false. The Babu lookup also
            // refuses an empty value through SetAllowEmpty(false).
            filters.Add(new ParameterRowDate("Tglbu=Tanggal BU", this, true));
            filters.Add(new ParameterRowTextBox(page,this,"Nobu=Nomor BU",false,50));
            filters.Add(ParameterRowValid49.GetRowLookupBabu(page, this, false).SetAllowEmpty(false).SetAllowRefresh(true));
            return filters;
        }
    }
}
