/*
 * Configures a list of records keyed by the pair Uruskey and Idfung, showing Kdurus and Nmurus,
 * with one lookup filter for Idfung. Unlike the entry controls beside it, it derives from
 * BaseDataControlUI and defines no GetEntries. Its page and grid modes follow the static
 * ConstantUI.StatusAdmin flag rather than the adapter's group.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
namespace Talteno.Valid49.BO
{
    #region Ctl_Ref_Urusfung
    /// <summary>
    /// Serializable; the six strings are its whole instance state.
    /// </summary>
    [System.Serializable()]
    public class FungsinitControl : BaseDataControlUI
    {
        private string _Kdurus;
        private string _Nmurus;
        private string _Uruskey;
        private string _Kdfung;
        private string _Nmfung;
        private string _Idfung;

        public string Kdurus { get { return _Kdurus; } set { _Kdurus = value; } }
        public string Nmurus { get { return _Nmurus; } set { _Nmurus = value; } }
        public string Uruskey { get { return _Uruskey; } set { _Uruskey = value; } }
        public string Kdfung { get { return _Kdfung; } set { _Kdfung = value; } }
        public string Nmfung { get { return _Nmfung; } set { _Nmfung = value; } }
        public string Idfung { get { return _Idfung; } set { _Idfung = value; } }
        #region Dari IDataControlUI atau IViewControlUI

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)(base.GetProperties());

            p.TitlePage = "PENGATURAN - Urusan Fungsi";
            p.TitleList = "Urusan Fungsi";
            p.TitleFilter = "Fungsi";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new String[] { "Kode"
                        , "Uraian" };

            // The key has two parts. Idfung is read-only and is the field the filter's lookup row
            // is built for, and Uruskey tells rows apart within it.
            p.PrimaryKeys = new String[] { "Uruskey", "Idfung"};
            p.ReadOnlyFields = new String[] { "Idfung" };

            p.WidthForm = "95%";
            // StatusAdmin is read through the type, so it is static and checked each time
            // properties are built. Admin gives grid mode 2 and page mode 21; otherwise the modes
            // are 0 and 22.
            if (ConstantUI.StatusAdmin)
            {
                p.ModeGrid = 2;
                p.ModePage = 21;
            }
            else
            {
                p.ModeGrid = 0;
                p.ModePage = 22;
            }
            p.EntryStyle = 2;
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // Only the code, centered, and the description are columns; neither part of the key
            // appears in the grid.
            columns.Add(Fields.GetTextBoundField("Kdurus=Kode", typeof(String), 10, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Nmurus=Uraian", typeof(String)));
            return columns;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow tableAll = new HashTableofParameterRow();

            // The only filter row. Unlike the unit filter elsewhere, it sets no refresh option.
            tableAll.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupIdfung(page, this, ConstantUI.ENDABLED_TEXTBOX));
            return tableAll;
        }
        #endregion
    }
    #endregion
}
