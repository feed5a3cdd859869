/*
 * Defines an entry control for records with a code Kdbm and a description Nmbm, and supplies the
 * list properties, grid columns and entry rows that the CoreNET base classes render. Most UI
 * choices depend on Utility49.IsStandarGroup: for that group, the page and grid get MODE_NONE and
 * the code column is plain text. For everyone else, the page is editable and the code is a link.
 * Insert and SetPrimaryKey both run GetNoUrut on Kdbm with 2.
 */
using System;
using System.Web;

using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class JbmControl : BaseDataControlUIEntry
    {
        /*alias for jbm*/
        public const string JURNAL_ELIMINASI = "98";

        private string _Kdbm;
        private string _Nmbm;

        public string Kdbm
        {
            get { return this._Kdbm; }
            set { this._Kdbm = value; }
        }

        public string Nmbm
        {
            get { return this._Nmbm; }
            set { this._Nmbm = value; }
        }

        #region IDataControlUI Members

        /// <summary>
        /// The cast assumes the base returns ViewListProperties. Lookups search Kode and Uraian,
        /// and the key is Kdbm. For the standard group, MODE_NONE on both page and grid goes
        /// together with the plain-text code column that GetColumns builds for the same group.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "JENIS - Bukti Memorial";
            properties.TitleList = "Bukti Memorial";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new string[] { "Kdbm" };
            properties.ReadOnlyFields = new string[] { };
            properties.WidthForm = "75%";
            // Read Only untuk level lokal standar
            if (Utility49.IsStandarGroup(base.GetAdapter()))
            {
                properties.ModePage = ViewListProperties.MODE_NONE;
                properties.ModeGrid = ViewListProperties.MODE_NONE;
            }
            else
            {
                properties.ModePage = ViewListProperties.MODE_EDIT;
                properties.ModeGrid = ViewListProperties.MODE_VIEW;
            }

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcc = new DataControlFieldCollection();
            if (Utility49.IsStandarGroup(base.GetAdapter()))
                dcc.Add(Fields.GetTextBoundField("Kdbm=Kode", typeof(String), 10, HorizontalAlign.Center));
            else
                dcc.Add(Fields.GetLinkBoundField("Kdbm=Kode", typeof(String), 10));

            dcc.Add(Fields.GetTextBoundField("Nmbm=Uraian", typeof(String)));
            return dcc;
        }

        /// <summary>
        /// GetNoUrut runs on Kdbm with 2 before base.Insert, so that step has already been applied
        /// to the record when the base insert runs.
        /// </summary>
        public new void Insert(string label)
        {
            BaseDataControlUIEntry.GetNoUrut(this, "Kdbm", 2);
            base.Insert(label);
        }
        
        /// <summary>
        /// Makes the same GetNoUrut call as Insert, but any exception is caught and dropped, so
        /// callers never see a failure from it.
        /// </summary>
        public new void SetPrimaryKey()
        {
            try
            {
                if (true)
                    BaseDataControlUIEntry.GetNoUrut(this, "Kdbm", 2);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uraian gets editPK, which is true outside the standard group or when AllowSuperUser is
        /// set. The Kode textbox is always created with false, whatever the group.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            bool editPK = (!Utility49.IsStandarGroup(base.GetAdapter()) || base.AllowSuperUser);
            HashTableofParameterRow dic = new HashTableofParameterRow();
            dic.Add(new ParameterRowTextBox(page, this, "Kdbm=Kode", false, 20));
            dic.Add(new ParameterRowMemo(page, this, "Nmbm=Uraian", editPK, 0));
            return dic;
        }


        #endregion
    }
}
