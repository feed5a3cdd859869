/*
 * Provides a list-and-form control for document reference rows (Kddok, Nmdok, Ket) keyed by Kddok,
 * and holds a set of public code constants. Utility49.IsStandarGroup on the current adapter drives
 * three choices: the page and grid modes in GetProperties, a plain centered or link code column in
 * GetColumns, and whether the name and note rows accept input in GetEntries. Each method runs that
 * test again when it is called. The Kddok row is always built with false in the position where the
 * other rows take editable.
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
    #region Ctl_Ref_Dokumen
    /// <summary>
    /// Serializable; an instance holds only the three strings, because the constants are not
    /// instance state.
    /// </summary>
    [System.Serializable()]
    public class DaftdokControl : BaseDataControlUIEntry,IDataControlUIEntry
    {
        #region Constanta untuk management No Dokumen ( Kddok )
        /// <summary>
        /// Public const values are copied into calling code when it is compiled, so a changed code
        /// reaches callers in other assemblies only after they are rebuilt.
        /// </summary>
        public const string DPA1 = "03.305";
        public const string DPA2 = "03.302";
        public const string SPD = "03.401";
        public const string SPP = "04.105";
        public const string SPM = "04.205";
        public const string SP2D = "04.301";
        public const string DP = "04.302";
        public const string STS = "04.405";
        public const string BKU_SKPKD = "04.501";
        public const string Buksimp = "04.605";
        public const string Pajak = "04.615";
        public const string BKUskpd = "04.625"; 
        public const string SPJ = "05.105";
        public const string BM = "05.115";
        public const string TransferBUD = "06.101";
        public const string TransferBend = "06.105";
        #endregion
        private string _Kddok;
        private string _Nmdok;
        private string _Ket;

        public string Kddok { get { return _Kddok; } set { _Kddok = value; } }
        public string Nmdok { get { return _Nmdok; } set { _Nmdok = value; } }
        public string Ket { get { return _Ket; } set { _Ket = value; } }

        #region Dari IDataControlUI atau IViewControlUI

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)(base.GetProperties());

            p.TitlePage = "DAFTAR - Dokumen";
            p.TitleList = "Dokumen";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new String[] { "Kode"
                        , "Nama"
                        , "Keterangan" };

            p.PrimaryKeys = new String[] { "Kddok" };
            p.ReadOnlyFields = new String[] {};

            p.WidthForm = "75%";
            // A standard-group adapter gets ModePage 26 and ModeGrid 0; any other adapter gets
            // ConstantUI.PAGE and ModeGrid 2.
            if (Utility49.IsStandarGroup(this.GetAdapter()))
            {
                p.ModePage = 26;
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
            if (Utility49.IsStandarGroup(this.GetAdapter()))
            {
                // In a standard group the code is centered plain text; otherwise the code column
                // is built with GetLinkBoundField.
                columns.Add(Fields.GetTextBoundField("Kddok=Kode", typeof(String), 10, HorizontalAlign.Center));
            }
            else
            {
                columns.Add(Fields.GetLinkBoundField("Kddok=Kode", typeof(String), 10));
            }
            columns.Add(Fields.GetTextBoundField("Nmdok=Nama Dokumen", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(String)));
            return columns;
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // True outside the standard group, or inside it when AllowSuperUser is set. For
            // example, a standard group with AllowSuperUser false gives false || false = false, so
            // the name and note rows get false.
            var editable = !Utility49.IsStandarGroup(this.GetAdapter())||AllowSuperUser;

            HashTableofParameterRow table = new HashTableofParameterRow();
            // The key row gets false whatever the group or AllowSuperUser, unlike the two rows
            // below it.
            table.Add(new ParameterRowTextBox(page, this, "Kddok=Kode", false, 20));
            table.Add(new ParameterRowTextBox(page, this, "Nmdok=Nama Dokumen", editable, 0));
            table.Add(new ParameterRowTextBox(page, this, "Ket=Keterangan", editable, 0));
            return table;
        }
        #endregion
    }
    #endregion
}
