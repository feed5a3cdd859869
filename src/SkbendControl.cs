/*
 * Maintains SK Bendahara records keyed by Klp_bend. The key is filled by GetNoUrut both when the
 * entry page is prepared (SetPageKey) and again in Insert, so the number comes from the
 * insert-time call. InsertDefault adds a fixed record with Klp_bend "0" outside that numbering.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using CoreNET.Common.Base;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SkbendControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Jabatan;

        public string Jabatan
        {
            get { return _Jabatan; }
            set { _Jabatan = value; }
        }

        private string _Klp_bend;

        public string Klp_bend
        {
            get { return _Klp_bend; }
            set { _Klp_bend = value; }
        }

        private string _Notunjuk;

        public string Notunjuk
        {
            get { return _Notunjuk; }
            set { _Notunjuk = value; }
        }

        private DateTime _Tgltunjuk = DateTime.Today;

        public DateTime Tgltunjuk
        {
            get { return _Tgltunjuk; }
            set { _Tgltunjuk = value; }
        }

        private string _Uraian;

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        /// <summary>
        /// The cast sends the call to the base class's Insert, not the one below, so GetNoUrut does
        /// not run and Klp_bend stays "0". Every exception, for example on a second call, is
        /// swallowed, so the caller never sees a failure.
        /// </summary>
        public static void InsertDefault()
        {
            try
            {
                SkbendControl bend = new SkbendControl();
                bend.Klp_bend = "0";
                ((BaseDataControlUIEntry)bend).Insert("");
            }
            catch (Exception)
            {
                // sudah ada
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "DAFTAR - SK Bendahara";
            prop.TitleList = "SK Bendahara";
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Nomor", "Tanggal", "Uraian" };
            // Klp_bend is the only key and is not listed read-only; the grid links on it.
            prop.PrimaryKeys = new string[] { "Klp_bend" };
            prop.ReadOnlyFields = new string[] {  };
            prop.WidthForm = "95%";
            prop.ModeGrid = ViewListProperties.ModePageGrid.Default;
            prop.ModePage = ViewListProperties.ModePageView.Entry;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();

            cols.Add(Fields.GetLinkBoundField("Klp_bend=Kode", typeof(String), 10));
            cols.Add(Fields.GetTextBoundField("Notunjuk=Nomor", typeof(String), 20));
            cols.Add(Fields.GetTextBoundField("Tgltunjuk=Tanggal", typeof(DateTime), 15, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Uraian=Uraian", typeof(string)));

            return cols;
        }

        public void Insert(string label)
        {
            // Numbering runs before the base insert on every insert made through this method.
            GetNoUrut(this, "Klp_bend", 3);
            base.Insert(label);
        }

        /// <summary>
        /// Prepares a new entry: a numbering failure is ignored, and Uraian is set to "-" either
        /// way, so the memo row starts filled.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                bool IsCentralized = true;
                if (IsCentralized)
                {
                    GetNoUrut(this, "Klp_bend", 3);
                }
            }
            catch (Exception)
            {
                // klp bend sudah ada!
            }
            Uraian = "-";
        }

        /// <summary>
        /// Does nothing here; the key comes from GetNoUrut in SetPageKey and Insert.
        /// </summary>
        public void SetPrimaryKey()
        {
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();
            // Passes false here while the other text rows pass true.
            list.Add(new ParameterRowTextBox(page, this, "Klp_bend=Kode", false, 20));
            list.Add(new ParameterRowTextBox(page, this, "Notunjuk=Nomor", true, 50));
            list.Add(new ParameterRowDate("Tgltunjuk=Tanggal", this));
            list.Add(new ParameterRowMemo(page, this, "Uraian", true, 0));
            return list;
        }
    }
}
