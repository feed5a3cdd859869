/*
 * Provides a list-and-form control for Jns_bend records, each with a description and the account
 * properties Mtgkey, Kdper and Nmper. It also holds four two-character constants, one of which
 * BendkpaControl assigns to its Bend field. New keys come from GetNoUrut on Jns_bend with argument
 * 2. SetPrimaryKey makes this call and drops any exception, and Insert makes it again before
 * base.Insert. IsStandarGroup on the adapter chooses the modes, a plain or link code column, and,
 * unless AllowSuperUser is set, a description row that takes no input.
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
using Talteno.Valid49.BO;
namespace Talteno.Valid49.BO
{
    #region Ctl_Ref_Jbend
    /// <summary>
    /// Serializable; the three auto-properties are part of its state alongside the two explicit
    /// fields.
    /// </summary>
    [System.Serializable()]
    public class JbendControl : BaseDataControlUIEntry,IDataControlUIEntry
    {
        #region Constanta untuk Ref_Bend
        /// <summary>
        /// Const values are copied into callers when they are compiled, so
        /// BendkpaControl.SetPageKey holds BEND_PEMBANTU_PENGELUARAN as compiled.
        /// </summary>
        public const string BEND_PENERIMAAN = "01";
        public const string BEND_PENGELUARAN = "02";
        public const string BEND_PEMBANTU_PENERIMAAN = "11";
        public const string BEND_PEMBANTU_PENGELUARAN = "12";
        #endregion

        private string _Jns_bend;
        private string _Urai_bend;

        public string Jns_bend { get { return _Jns_bend; } set { _Jns_bend = value; } }
        public string Urai_bend { get { return _Urai_bend; } set { _Urai_bend = value; } }
        public string Mtgkey { get; set; }
        public string Nmper { get; set; }
        public string Kdper { get; set; }
        #region Dari IDataControlUI atau IViewControlUI

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)(base.GetProperties());

            p.TitlePage = "JENIS - Bendahara";
            p.TitleList = "Bendahara";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new String[] { "Kode"
                        , "Uraian" };

            p.PrimaryKeys = new String[] { "Jns_bend" };
            p.ReadOnlyFields = new String[] {};

            p.WidthForm = "75%";
            // A standard group gets the master-form page with grid mode 4; other groups get
            // ConstantUI.PAGE with grid mode 6.
            if (Utility49.IsStandarGroup(this.GetAdapter()))
            {
                p.ModePage = ConstantUI.PAGE_ENTRY_MASTER_FORM;
                p.ModeGrid = 4;
            }
            else
            {
                p.ModePage = ConstantUI.PAGE;
                p.ModeGrid = 6;
            }
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            if (Utility49.IsStandarGroup(this.GetAdapter()))
            {
                columns.Add(Fields.GetTextBoundField("Jns_bend=Kode", typeof(String), 10, HorizontalAlign.Center));
            }
            else
            {
                columns.Add(Fields.GetLinkBoundField("Jns_bend=Kode", typeof(String), 10));
            }
            columns.Add(Fields.GetTextBoundField("Urai_bend=Uraian", typeof(String)));
            // The Rekening column shows Kdper, one of the three account properties carried by this
            // record.
            columns.Add(Fields.GetTextBoundField("Kdper=Rekening", typeof(String)));
            return columns;
        }

        /// <summary>
        /// Hides the base Insert with new, so the key step runs only through a JbendControl
        /// reference. Jns_bend is regenerated even if SetPrimaryKey set it earlier.
        /// </summary>
        public new void Insert(String label)
        {
            GetNoUrut(this, "Jns_bend", 2);
            base.Insert(label);
        }

        public void SetPrimaryKey()
        {
            // A failure in GetNoUrut is caught and ignored, leaving Jns_bend unchanged.
            // noUrutByUnit is always true, so the call is always attempted.
            try
            {
                var noUrutByUnit = true;
                if (noUrutByUnit)
                {
                    GetNoUrut(this, "Jns_bend", 2);
                }
            }
            catch (Exception)
            {
            }
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            var editable = !Utility49.IsStandarGroup(this.GetAdapter())||AllowSuperUser;

            HashTableofParameterRow table = new HashTableofParameterRow();
            table.Add(new ParameterRowTextBox(page, this, "Jns_bend=Kode", false, 20));
            // The account lookup is the only row added with the extra argument 1. It also passes
            // false where other lookups take an enabled-textbox constant.
            table.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupAllMatangnrc(page, this, false), 1);
            // The description follows the editable rule: in a standard group without
            // AllowSuperUser it is built with false.
            table.Add(new ParameterRowMemo(page, this, "Urai_bend=Uraian", editable, 0));
            return table;
        }
        #endregion
    }
    #endregion
}
