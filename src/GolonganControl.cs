/*
 * Provides a list-and-form control for golongan records keyed by Kdgol, with Nmgol and Pangkat.
 * Utility49.IsStandarGroup on the current adapter chooses the page and grid modes, whether the
 * code column is centered text or a link, and, unless AllowSuperUser is set, whether the name and
 * Pangkat rows accept input. The Kdgol row is always built with false, and PageSize is set to 20.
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
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    #region Ctl_Ref_Golongan
    /// <summary>
    /// Serializable; the four string fields are its whole instance state.
    /// </summary>
    [System.Serializable()]
    public class GolonganControl : BaseDataControlUIEntry,IDataControlUIEntry
    {
        private string _Golpangkat;
        private string _Nmgol;
        private string _Kdgol;
        private string _Pangkat;

        public string Golpangkat { get { return _Golpangkat; } set { _Golpangkat = value; } }
        public string Nmgol { get { return _Nmgol; } set { _Nmgol = value; } }
        public string Kdgol { get { return _Kdgol; } set { _Kdgol = value; } }
        public string Pangkat { get { return _Pangkat; } set { _Pangkat = value; } }
        #region Dari IDataControlUI atau IViewControlUI

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)(base.GetProperties());

            p.TitlePage = "DAFTAR - Golongan";
            p.TitleList = "Golongan";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new String[] { "Kode"
                        , "Golongan"
                        , "Pangkat" };

            p.PrimaryKeys = new String[] { "Kdgol" };
            p.ReadOnlyFields = new String[] {};

            p.WidthForm = "75%";
            // The only PageSize setting among these controls, replacing whatever value the base
            // properties carry.
            p.PageSize = 20;
            if (Utility49.IsStandarGroup(this.GetAdapter()))
            {
                // A standard group uses ConstantUI.PAGE_ENTRY_MASTER_FORM with grid mode 0; other
                // groups use ConstantUI.PAGE with grid mode 2.
                p.ModePage = ConstantUI.PAGE_ENTRY_MASTER_FORM;
                p.ModeGrid = 0;
            }
            else
            {
                p.ModePage = ConstantUI.PAGE;
                p.ModeGrid = 2;
            }
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // The group test runs again here rather than reusing GetProperties, so the columns
            // follow the adapter at the time they are built.
            if (Utility49.IsStandarGroup(this.GetAdapter()))
            {
                columns.Add(Fields.GetTextBoundField("Kdgol=Kode", typeof(String), 10, HorizontalAlign.Center));
            }
            else
            {
                columns.Add(Fields.GetLinkBoundField("Kdgol=Kode", typeof(String), 10));
            }
            columns.Add(Fields.GetTextBoundField("Nmgol=Golongan", typeof(String), 10));
            columns.Add(Fields.GetTextBoundField("Pangkat=Pangkat", typeof(String)));
            return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Outside the standard group, editable is true whatever AllowSuperUser is; inside it,
            // editable equals AllowSuperUser.
            var editable = !Utility49.IsStandarGroup(this.GetAdapter())||AllowSuperUser;

            HashTableofParameterRow table = new HashTableofParameterRow();
            // The key row passes false in every case, even for a super user, while the two rows
            // below take editable.
            table.Add(new ParameterRowTextBox(page, this, "Kdgol=Kode", false, 20));
            table.Add(new ParameterRowTextBox(page, this, "Nmgol=Golongan", editable, 25));
            table.Add(new ParameterRowTextBox(page, this, "Pangkat=Pangkat", editable, 0));
            return table;
        }

        #endregion
    }
    #endregion
}
