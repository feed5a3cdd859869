/*
 * Describes a lookup entry made of a code Kddsr and a description Nmdsr, shown on a list page.
 * GetProperties and GetColumns both branch on Utility49.IsStandarGroup over the base adapter, so
 * one group check decides the page mode, the grid mode and how the code column is drawn. Insert
 * and SetPrimaryKey call GetNoUrut on Kddsr with 2 before any save, and GetEntries builds the two
 * edit-form rows.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class JdsrskoControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region  Kondisi
        //03/09/2010: Klasifikasi SKO ditambah SKO DPA dan SKO Non DPA
        public const string DPA = "1";
        public const string NON_DPA = "2";
        #endregion
        //30/10/2009, Semula Dasar SKO, diganti jadi Dasar SPD
        private string _Kddsr;
        public string Kddsr
        {
            get
            {
                return _Kddsr;
            }
            set
            {
                _Kddsr = value;
            }
        }
        private string _Nmdsr;
        public string Nmdsr
        {
            get
            {
                return _Nmdsr;
            }
            set
            {
                _Nmdsr = value;
            }
        }

        public IProperties GetProperties()
        {
            // The base result is cast with as, so it must be a ViewListProperties, or properties
            // is null and the first assignment throws.
            ViewListProperties properties = (base.GetProperties() as ViewListProperties);

            properties.TitlePage = "JENIS - Dasar SPD";
            properties.TitleList = "Dasar SPD";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            // Kddsr is the same field that GetNoUrut fills in Insert and SetPrimaryKey.
            properties.PrimaryKeys = new string[] { "Kddsr" };
            properties.ReadOnlyFields = new string[0];
            properties.WidthForm = "75%";
            // The standard group gets a single read-only list, and any other group gets an
            // editable grid with no page mode.
            if (Utility49.IsStandarGroup(base.GetAdapter()))
            {
                properties.ModePage = ListPageMode.SingleList;
                properties.ModeGrid = CoreNET.Common.UI.DetailsViewMode.ReadOnly;
            }
            else
            {
                properties.ModePage = ListPageMode.None;
                properties.ModeGrid = CoreNET.Common.UI.DetailsViewMode.Edit;
            }
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // The standard group shows Kode as centered text, while other groups get a link field,
            // matching the editable grid set in GetProperties.
            if (Utility49.IsStandarGroup(base.GetAdapter()))
            {
                columns.Add(Fields.GetTextBoundField("Kddsr=Kode", typeof(string), 10, HorizontalAlign.Center));
            }
            else
            {
                columns.Add(Fields.GetLinkBoundField("Kddsr=Kode", typeof(string), 10));
            }
            columns.Add(Fields.GetTextBoundField("Nmdsr=Uraian", typeof(string)));
            return columns;
        }

        public void Insert(string label)
        {
            // GetNoUrut runs on Kddsr before base.Insert, so the key field is set before the base
            // insert uses it.
            GetNoUrut(this, "Kddsr", 2);
            base.Insert(label);
        }

        public void SetPrimaryKey()
        {
            // Any exception from GetNoUrut is caught and dropped, so a failure leaves Kddsr as it
            // was.
            try
            {
                bool isTest = true;
                if (isTest)
                {
                    GetNoUrut(this, "Kddsr", 2);
                }
            }
            catch (Exception) { }
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // True unless the group is standard and AllowSuperUser is not true, so a standard
            // group with AllowSuperUser false gives false and any other group gives true.
            bool aReadOnlyDindukUri = !Utility49.IsStandarGroup(base.GetAdapter()) || (base.AllowSuperUser == true);
            HashTableofParameterRow htRows = new HashTableofParameterRow();
            htRows.Add(new ParameterRowTextBox(page, this, "Kddsr=Kode", false, 20));
            // The flag goes in the same argument slot where the Kode row passes false.
            htRows.Add(new ParameterRowTextBox(page, this, "Nmdsr=Uraian", aReadOnlyDindukUri, 0));

            return htRows;
        }
    }
}
