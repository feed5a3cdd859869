/*
 * Defines an entry screen for one document record linked to an Nosp2d value. The class holds the
 * form's field values and supplies the screen setup through GetProperties, the list grid through
 * GetColumns and the entry form rows through GetEntries. FilterClick copies Tglsp2d into Tgldoklkp
 * when the clicked button concerns Nodoklkp, then recomputes the page key.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DoklkpControl : BaseDataControlUIEntry
    {
        #region IDataControlUI Members
        private string _Nodoklkp;
        public string Nodoklkp
        {
            get { return _Nodoklkp; }
            set { _Nodoklkp = value; }
        }
        private string _Nosp2d;
        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }
        /// <summary>
        /// Each date field starts at DateTime.Today when the object is built, so a new record shows
        /// today's date rather than DateTime.MinValue.
        /// </summary>
        private DateTime _Tglsp2d = DateTime.Today;
        public DateTime Tglsp2d
        {
            get { return _Tglsp2d; }
            set { _Tglsp2d = value; }
        }

        private DateTime _Tgldoklkp = DateTime.Today;
        public DateTime Tgldoklkp
        {
            get { return _Tgldoklkp; }
            set { _Tgldoklkp = value; }
        }
        private string _Uraian;
        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }
        private DateTime _Tglvalid = DateTime.Today;
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        /// <summary>
        /// Declared with new, so a call through a base-typed reference goes straight to
        /// base.Insert; either way the same base method runs with the same label.
        /// </summary>
        public new void Insert(string label)
        {
            base.Insert(label);
        }

        public new IProperties GetProperties()
        {
            // The cast assumes the base returns a ViewListProperties and throws
            // InvalidCastException otherwise; the lines below then overwrite only the settings
            // this screen needs.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "PENATAUSAHAAN BUD - KELENGKAPAN SP2D";
            properties.TitleList = "RINCIAN KELENGKAPAN";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // These search captions match the captions given in GetColumns, while the single
            // primary key is the Nodoklkp property itself.
            properties.FindFields = new string[] { "Nomor", "Tanggal Dokumen", "Uraian" };
            properties.PrimaryKeys = new string[] { "Nodoklkp" };
            properties.ReadOnlyFields = new string[] { };

            properties.ForceDelete = true;
            properties.WidthForm = "75%";

            properties.ModeGrid = 6;
            properties.ModePage = 23;

            return properties;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            // Each spec is "Property=Caption"; Nodoklkp is the only column built as a link, the
            // rest as plain text.
            columns.Add(Fields.GetLinkBoundField("Nodoklkp=Nomor", typeof(string), 15, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Tgldoklkp=Tanggal Dokumen", typeof(DateTime), 15, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Uraian=Uraian", typeof(string), 30));
            columns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 15, HorizontalAlign.Center));

            return columns;
        }
        /// <summary>
        /// An empty body that hides the base version, so calling SetPrimaryKey through this type
        /// does nothing.
        /// </summary>
        public new void SetPrimaryKey()
        {
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Fixed at true, so the lookup and both date rows are always editable on this form.
            bool editable = true;

            HashTableofParameterRow hash = new HashTableofParameterRow();
            hash.Add(ParameterRowValid49.GetRowLookupNosp2ddoklkp(page, this, false).SetEditable(editable));
            hash.Add(new ParameterRowDate("Tgldoklkp=Tanggal Dokumen", this).SetEditable(editable));
            // The description row accepts an empty value, unlike the rows above it, which set only
            // editability.
            hash.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", true).SetAllowEmpty(true));
            hash.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this).SetEditable(editable));

            return hash;
        }

        public void FilterClick(object sender)
        {
            // The cast throws if the sender is not an ImageButton, and Contains is case-sensitive.
            // For example, an argument containing "Nodoklkp" makes Tgldoklkp take whatever Tglsp2d
            // holds at that moment.
            if (((ImageButton)sender).CommandArgument.Contains("Nodoklkp"))
                Tgldoklkp = Tglsp2d;
            // Runs on every click, after any date copy, so the page key is built from the updated
            // values.
            SetPageKey(GetAdapter());
        }
        #endregion
    }
}
