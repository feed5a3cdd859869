/*
 * Maintains tax types with code, name and formula fields. Insert first checks that no stored row
 * has the same Kdpajak and throws if one does, then hands off to the base insert. SetPrimaryKey
 * fills Pjkkey from NextkeyControl, while the list screen treats Kdpajak as its primary key. When
 * Utility49.IsStandarGroup reports true for the adapter, both page and grid become view-only.
 */
using System;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class JpajakControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Rumuspjk;
        public string Rumuspjk
        {
            get { return _Rumuspjk; }
            set { _Rumuspjk = value; }
        }

        private string _Nmpajak;
        public string Nmpajak
        {
            get { return _Nmpajak; }
            set { _Nmpajak = value; }
        }

        private string _Kdpajak;
        public string Kdpajak
        {
            get { return _Kdpajak; }
            set { _Kdpajak = value; }
        }

        private string _Pjkkey;
        public string Pjkkey
        {
            get { return _Pjkkey; }
            set { _Pjkkey = value; }
        }

        private bool ValidateKdpajak()
        {
            return isUnikKdpajak();
        }

        /// <summary>
        /// Builds a separate JpajakControl with only Kdpajak set and queries it under the "Kdpajak"
        /// statement label; an empty result means the code is free. If the query itself throws,
        /// retVal stays true and the insert goes ahead.
        /// </summary>
        private bool isUnikKdpajak()
        {
            bool retVal = true;
            JpajakControl jt2 = new JpajakControl();
            jt2.Kdpajak = this.Kdpajak;
            try
            {
                System.Collections.IList arrJt = jt2.View("Kdpajak");
                retVal = (arrJt.Count == 0);
            }
            catch (Exception) { }
            // A duplicate is signalled by this exception, not by the return value, so Insert does
            // not need to check the bool.
            if (!retVal) throw new System.Exception("Kode Pajak harus unik!");
            return retVal;
        }

        public void Insert(string label)
        {
            // The uniqueness check comes before base.Insert, so a duplicate code stops the insert
            // before the base insert runs.
            ValidateKdpajak();
            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "JENIS - Pajak";
            prop.TitleList = "Pajak";
            prop.TitleFilter = "";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.PrimaryKeys = new string[] { "Kdpajak" };
            prop.ReadOnlyFields = new string[] { };
            prop.WidthForm = "75%";
            // A standard group gets a ViewOnly page and grid. Any other group gets page mode None
            // and a grid with view, update and delete.
            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                prop.ModePage = (int)ViewModePage.ViewOnly;
                prop.ModeGrid = (int)ViewModeGrid.ViewOnly;
            }
            else
            {
                prop.ModePage = (int)ViewModePage.None;
                prop.ModeGrid = (int)ViewModeGrid.ViewUpdateDelete;
            }
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection retval = new DataControlFieldCollection();
            // Kode is a link column, unlike the plain text columns after it.
            retval.Add(Fields.GetLinkBoundField("Kdpajak=Kode", typeof(string), 10));
            retval.Add(Fields.GetTextBoundField("Nmpajak=Nama", typeof(string)));
            retval.Add(Fields.GetTextBoundField("Rumuspjk=Rumus", typeof(string)));
            return retval;
        }

        public void SetPrimaryKey()
        {
            // Only Pjkkey is set here, from NextkeyControl; Kdpajak is left as it is.
            this.Pjkkey = NextkeyControl.GetNextkey(this);
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow retval = new HashTableofParameterRow();
            retval.Add(new ParameterRowTextBox(page, this, "Kdpajak=Kode", false, 20));
            retval.Add(new ParameterRowTextBox(page, this, "Nmpajak=Nama", true));
            retval.Add(new ParameterRowTextBox(page, this, "Rumuspjk=Rumus", true));
            return retval;
        }
    }
}
