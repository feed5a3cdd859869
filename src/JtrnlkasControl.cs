/*
 * Lists transaction types with a code, a description and an equation code picked from a
 * PersaccControl list. Whether rows can be changed depends on Utility49.IsStandarGroup. For a
 * standard group, the page and grid are view-only and the code column is plain text instead of a
 * link. In that case the description and equation fields are locked unless AllowSuperUser is set.
 * Insert and SetPrimaryKey both run GetNoUrut on Nojetra.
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
    public class JtrnlkasControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        /// <summary>
        /// These codes are strings, so comparisons against them must use text such as "21", not the
        /// number 21.
        /// </summary>
        public const string NJT_PEMBEBANAN = "21";
        public const string NJT_POTONGAN_PEMBEBANAN = "23";
        public const string NJT_PENERIMAAN = "11";
        public const string NJT_PENGEMBALIAN = "12";
        public const string NJT_POTONGAN_PENERIMAAN = "13";
        public const string NJT_KAS_MASUK = "31";
        public const string NJT_KAS_KELUAR = "32";
        public const string NJT_REALISASI = "41";

        private string _Kdpers;
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        private string _Nmjetra;
        public string Nmjetra
        {
            get { return _Nmjetra; }
            set { _Nmjetra = value; }
        }

        private string _Nojetra;
        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "JENIS - Transaksi";
            prop.TitleList = "Transaksi";
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian", "Persamaan" };
            prop.PrimaryKeys = new string[] { "Nojetra" };
            prop.ReadOnlyFields = new string[] { };
            prop.WidthForm = "75%";
            // This is the same IsStandarGroup test used in GetColumns and GetEntries, so all three
            // agree for one adapter.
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
            // For a standard group the code is centered plain text, so no link is offered on a
            // grid that is view-only anyway.
            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                retval.Add(Fields.GetTextBoundField("Nojetra=Kode", typeof(string), 10, HorizontalAlign.Center));
            }
            else
            {
                retval.Add(Fields.GetLinkBoundField("Nojetra=Kode", typeof(string), 10));
            }
            retval.Add(Fields.GetTextBoundField("Nmjetra=Uraian", typeof(string)));
            retval.Add(Fields.GetTextBoundField("Kdpers=Persamaan", typeof(string), 10, HorizontalAlign.Center));
            return retval;
        }

        public void Insert(string label)
        {
            // GetNoUrut runs before base.Insert, so any value it writes into Nojetra is on the
            // object when the base insert runs.
            GetNoUrut(this, "Nojetra", 2);
            base.Insert(label);
        }

        public void SetPrimaryKey()
        {
            // Exceptions from GetNoUrut are discarded, and Nojetra keeps its previous value.
            try
            {
                if (true)
                {
                    GetNoUrut(this, "Nojetra", 2);
                }
            }
            catch (Exception) { }
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            // This is true for a non-standard group, and for a standard group only when
            // AllowSuperUser is set. For example, a standard group without AllowSuperUser gives
            // false, and both Uraian and Persamaan are locked; the Kode row is passed false in
            // every case.
            bool isEditable = !Utility49.IsStandarGroup(GetAdapter()) || AllowSuperUser;
            HashTableofParameterRow retval = new HashTableofParameterRow();
            retval.Add(new ParameterRowTextBox(page, this, "Nojetra=Kode", false, 20));
            retval.Add(new ParameterRowTextBox(page, this, "Nmjetra=Uraian", isEditable));
            // The Persamaan choices come from BaseDataControl.GetList on a new PersaccControl each
            // time the entries are built. The row's editability follows the same isEditable flag
            // as Uraian.
            retval.Add(new ParameterRow("Kdpers=Persamaan", 14, BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95).SetEditable(isEditable));
            return retval;
        }
    }
}
