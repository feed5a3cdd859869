/*
 * Defines a small coded table keyed by Kdakas with a name and a label, shown as a list with an
 * entry form. Access turns on Utility49.IsStandarGroup. For that group the page and grid are
 * read-only and the code column is plain text rather than a link. The name and label entries also
 * get false as their entry flag unless AllowSuperUser is set. Both Insert and SetPrimaryKey call
 * GetNoUrut for Kdakas with 2.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class JakasControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Primary Key Fields

        private string _Kdakas; // Kode
        public string Kdakas
        {
            get { return this._Kdakas; }
            set { this._Kdakas = value; }
        }
        #endregion // Primary Key Fields

        #region Fields

        private string _Labelkas; // Uraian
        public string Labelkas
        {
            get { return this._Labelkas; }
            set { this._Labelkas = value; }
        }

        private string _Nmakas; // Nama
        public string Nmakas
        {
            get { return this._Nmakas; }
            set { this._Nmakas = value; }
        }
        #endregion // Fields

        #region Properties
        /// <summary>
        /// IsStandarGroup users get a read-only page and grid; everyone else can update, sort and
        /// find. Rows load with "PK", the list uses "All", and the filter caption is empty.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties result = (ViewListProperties)base.GetProperties();
            result.TitlePage = "JENIS - Saldo Arus Kas";
            result.TitleList = "Saldo Arus Kas";
            result.TitleFilter = "";
            result.FindFields = new string[] { "Kode", "Nama", "Uraian" };
            result.StatementLabelForDeleteList = "";
            result.StatementLabelForLoadList = "PK";
            result.StatementLabelForSaveList = "";
            result.StatementLabelForViewList = "All";

            result.PrimaryKeys = new string[] { "Kdakas" };
            result.ReadOnlyFields = new string[] { };
            result.WidthForm = "75%";
            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                result.ModePage = ModePage.ReadOnly;
                result.ModeGrid = ModeGrid.ReadOnly;
            }
            else
            {
                result.ModePage = ModePage.ReadOnlyUpdate;
                result.ModeGrid = ModeGrid.ReadUpdateSortFind;
            }
            return result;
        }

        /// <summary>
        /// Follows the same group test as GetProperties: the code column is a link field only when
        /// IsStandarGroup is false, and centered plain text otherwise.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            var result = new DataControlFieldCollection();

            if (Utility49.IsStandarGroup(GetAdapter()))
                result.Add(Fields.GetTextBoundField("Kdakas=Kode", typeof(string), 10, HorizontalAlign.Center));
            else
                result.Add(Fields.GetLinkBoundField("Kdakas=Kode", typeof(string), 10));
            result.Add(Fields.GetTextBoundField("Nmakas=Nama", typeof(string), 45));
            result.Add(Fields.GetTextBoundField("Labelkas=Uraian", typeof(string), 45));
            return result;
        }

        /// <summary>
        /// Runs the same GetNoUrut call as SetPrimaryKey right before the base insert.
        /// </summary>
        public void Insert(String label)
        {
            GetNoUrut(this, "Kdakas", 2);
            base.Insert(label);
        }

        public void SetPrimaryKey()
        {
            try
            {
                bool bDebug = true;
                if (bDebug)
                {
                    GetNoUrut(this, "Kdakas", 2);
                }
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// isAllowEntry is true for users outside the standard group, or when AllowSuperUser is
        /// set. It becomes the entry flag for name and label, while the Kdakas row is given false
        /// in every case.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            bool isAllowEntry = (!Utility49.IsStandarGroup(GetAdapter())) || this.AllowSuperUser;
            var result = new HashTableofParameterRow();
            result.Add(new ParameterRowTextBox(page, this, "Kdakas=Kode", false, 20));
            result.Add(new ParameterRowTextBox(page, this, "Nmakas=Nama", isAllowEntry));
            result.Add(new ParameterRowTextBox(page, this, "Labelkas=Uraian", isAllowEntry));
            return result;
        }
        #endregion // Properties
    }
}
