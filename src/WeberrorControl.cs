/*
 * Holds one Web Error record (role, type, two dates, a corrected flag, Errid and Errnm) and
 * describes how the shared UI framework shows it: page settings, grid columns, a role lookup
 * filter and the entry form. Layout and editability both depend on Utility49.IsStandarGroup for
 * the current adapter. When it returns true, the page and grid modes are 0, Errnm is a plain text
 * column and the entry rows are read-only unless AllowSuperUser is set. Otherwise the modes are 23
 * and 2 and Errnm becomes a link column. SetPrimaryKey fills Errid from NextkeyControl.
 */
using System;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;

using System.Web;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class WeberrorControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Role;
        private string _Roleid;
        private string _Type;
        /// <summary>
        /// Both dates start at today's date with a midnight time, so a new instance has a usable
        /// date before anything is assigned.
        /// </summary>
        private DateTime _Tglerr = DateTime.Today;
        private DateTime _Tglok = DateTime.Today;
        private bool _Corrected;
        private string _Errid;
        private string _Errnm;

        public string Role
        {
            get { return _Role; }
            set { _Role = value; }
        }
        public string Roleid
        {
            get { return _Roleid; }
            set { _Roleid = value; }
        }
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public bool Corrected
        {
            get { return _Corrected; }
            set { _Corrected = value; }
        }
        public string Errid
        {
            get { return _Errid; }
            set { _Errid = value; }
        }

        public string Errnm
        {
            get { return _Errnm; }
            set { _Errnm = value; }
        }

        public DateTime Tglerr
        {
            get { return _Tglerr; }
            set { _Tglerr = value; }
        }

        public DateTime Tglok
        {
            get { return _Tglok; }
            set { _Tglok = value; }
        }

        #region ui
        /// <summary>
        /// Casts the base properties to ViewListProperties, so the base must return that type or
        /// the cast throws InvalidCastException. Loading uses the "PK" statement and the list uses
        /// "All".
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "PENGATURAN - Web Error";
            properties.TitleList = "Web Error";
            properties.TitleFilter = "Menu";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            // Errid and Roleid are shown but cannot be edited. Errid is filled by SetPrimaryKey
            // instead.
            properties.ReadOnlyFields = new String[] { "Errid", "Roleid" };
            properties.WidthForm = "100%";
            // The group check picks the page and grid modes: 0 and 0 when it returns true, 23 and
            // 2 otherwise.
            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                properties.ModePage = 0;
                properties.ModeGrid = 0;
            }
            else
            {
                properties.ModePage = 23;
                properties.ModeGrid = 2;
            }
            return properties;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection collection = new DataControlFieldCollection();
            // The same group check as GetProperties decides the Errnm column. It is a narrow text
            // column (width 10) for the standard group and a wider link column (width 80)
            // otherwise.
            if (Utility49.IsStandarGroup(GetAdapter()))
                collection.Add(Fields.GetTextBoundField("Errnm=Nama Error", typeof(String),10));
            else
                collection.Add(Fields.GetLinkBoundField("Errnm=Nama Error", typeof(String), 80));
            collection.Add(Fields.GetTextBoundField("Tglerr=Tanggal Error", typeof(DateTime),5));
            collection.Add(Fields.GetTextBoundField("Tglok=Tanggal Ok", typeof(DateTime),5));
            collection.Add(Fields.GetTextBoundField("Corrected", typeof(bool), 5));
            return collection;
        }
        /// <summary>
        /// The only filter is the role lookup row, added with key 1.
        /// </summary>
        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();

            ht.Add(ParameterRowCommon.GetRowLookupRoleid(page, this, false), 1);
            return ht;
        }
        public void SetPrimaryKey()
        {
            Errid = NextkeyControl.GetNextkey(this);
        }

        /// <summary>
        /// Builds four entry rows that all share one editable flag.
        /// </summary>
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();

            // Rows are editable when the adapter is not in the standard group, or when
            // AllowSuperUser is true. For example, a standard-group user without super-user rights
            // gets tx = false, so all four rows are read-only.
            bool tx = !Utility49.IsStandarGroup(GetAdapter());
            tx = tx || AllowSuperUser;
            ht.Add(new ParameterRowTextBox(page, this, "Errnm=Nama Error", tx, 0), 1);
            ht.Add(new ParameterRowCek("Corrected", this).SetEditable(tx), 2);
            ht.Add(new ParameterRowDate("Tglerr=Tanggal Error", this).SetEditable(tx), 3);
            ht.Add(new ParameterRowDate("Tglok=Tanggal Ok", this).SetEditable(tx), 4);
            return ht;
        }
        #endregion
    }
}
