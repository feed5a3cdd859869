/*
 * Represents one approval row, tying a budget stage to a document code, and keeps a static cache
 * of the current stage's approval rows that IsSah and its two wrappers query. The cache is filled
 * by a View("All") load scoped to the stage from TahapControl.GetTahapan. It is dropped when an
 * instance is constructed, when a row is inserted or deleted, or when the stage changes.
 * GetProperties, GetColumns and GetEntries describe the list page, grid and entry form for these
 * rows, and SetPageKey fixes the stage from the page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class TahapsahControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private String _Kddoksah;
        public String Kddoksah
        {
            get { return _Kddoksah; }
            set { _Kddoksah = value; }
        }
        private String _Ket;
        public String Ket
        {
            get { return _Ket; }
            set { _Ket = value; }
        }
        private String _Nmdoksah;
        public String Nmdoksah
        {
            get { return _Nmdoksah; }
            set { _Nmdoksah = value; }
        }
        private String _Kdtahap;
        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        private String _Nosah;
        public String Nosah
        {
            get { return _Nosah; }
            set { _Nosah = value; }
        }
        /// <summary>
        /// Each new instance starts with today's date, so a new row carries it unless Tglsah is
        /// set.
        /// </summary>
        private DateTime _Tglsah = DateTime.Today;
        public DateTime Tglsah
        {
            get { return _Tglsah; }
            set { _Tglsah = value; }
        }
        private String _Uraian;
        public String Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }
        public TahapsahControl()
        {
            // Any construction anywhere discards the shared cache, so IsSah assigns Sahs only
            // after its own new instance has been built.
            SetSahNull();
        }

        /// <summary>
        /// Static, so one cached list is shared by every request and session in the application
        /// domain, with the stage it was loaded for.
        /// </summary>
        private static IList Sahs = null;
        /// <summary>
        /// Set only after a successful load, so a View that throws leaves Sahs null (the
        /// constructor already cleared it) and the next IsSah call tries again.
        /// </summary>
        private static string SahsKdtahap = null;

        public static Boolean IsAPBDSK(HttpContext page)
        {
            // Both checks share one cache, so at most one load happens; "04" is tested first and
            // short-circuits the second check.
            return IsSah("04", page)
                || IsSah("03", page);
        }

        public static Boolean IsAPBDPerda(HttpContext page)
        {
            return IsSah("03", page);
        }

        public static void SetSahNull()
        {
            Sahs = null;
        }

        /// <summary>
        /// Loads the approval rows of the current stage once and reuses them until SetSahNull is
        /// called or another stage is checked. Codes are compared after trimming the stored value
        /// only.
        /// </summary>
        public static Boolean IsSah(String kddoksah, HttpContext page)
        {
            Boolean hasil = false;
            // A reload happens when nothing is cached or when the page's current stage differs
            // from the stage the cached list belongs to.
            if (Sahs == null || SahsKdtahap != TahapControl.GetTahapan(page))
            {

                // A failed load is passed on to the caller.
                try
                {
                    TahapsahControl hsc = new TahapsahControl();
                    // Setting Kdtahap scopes the "All" view to the current stage before loading.
                    hsc.Kdtahap = TahapControl.GetTahapan(page);
                    Sahs = hsc.View("All");
                    SahsKdtahap = hsc.Kdtahap;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            foreach (TahapsahControl ts in Sahs)
            {
                // Only the stored code is trimmed: a stored "03  " matches IsSah("03"), but an
                // argument of "03 " matches nothing.
                if (ts.Kddoksah.Trim() == kddoksah)
                {
                    return true;
                }
            }
            // hasil is never changed, so reaching here means no row matched and the result is
            // false.
            return hasil;
        }

        /// <summary>
        /// Declared with new rather than override, so a caller holding a base-type reference runs
        /// the base Insert and the cache is not cleared.
        /// </summary>
        public new void Insert(String label)
        {
            try
            {
                // Cleared before inserting, so the next IsSah call reloads and sees the new
                // approval.
                SetSahNull();
                base.Insert(label);
            }
            catch (Exception)
            {
                // Any failure, whatever its cause, is reported as the stage already being
                // approved, and the original exception is discarded.
                throw new Exception("APBD " + TahapControl.GetInfoTahapan(GetAdapter()) + " sudah disahkan! Hapus baris untuk membatalkan pengesahan!");
            }

        }

        public new int Delete(String label)
        {
            try
            {
                // Cleared before deleting, so a removed approval stops counting on the next IsSah
                // call; exceptions still reach the caller.
                SetSahNull();
                return base.Delete(label);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public new IProperties GetProperties()
        {
            // The cast throws if the base returns any other IProperties type.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "RKA - Tahap Pengesahan";
            properties.TitleList = "Tahap Pengesahan";
            properties.TitleFilter = "Tahap Pengesahan";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            // Matches the label IsSah passes to View, so the list page and the cache read the same
            // rows.
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            // A row is identified by stage plus document code, so each document can be approved
            // once per stage.
            properties.PrimaryKeys = new String[] { "Kdtahap", "Kddoksah" };
            properties.WidthForm = "80%";
            properties.ReadOnlyFields = new String[] { };
            properties.TglNotValidFields = new string[] { "Tglsah" };
            properties.ModeGrid = CoreNET.Common.UI.Mode.GRID_FULL_WITH_CHECKBOX;
            properties.ModePage = CoreNET.Common.UI.Mode.PAGE_FULL;
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            // Columns show the stage code and description first, then document code and name,
            // note, approval number and date.
            cols.Add(Fields.GetTextBoundField("Kdtahap=Kode", typeof(String), 5, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Uraian=Tahap", typeof(String)));
            cols.Add(Fields.GetTextBoundField("Kddoksah=Kode", typeof(String), 5, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Nmdoksah=Nama", typeof(String)));
            cols.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(String)));
            cols.Add(Fields.GetTextBoundField("Nosah=No Pengesahan", typeof(String)));
            cols.Add(Fields.GetTextBoundField("Tglsah=Tanggal", typeof(DateTime), 12));
            return cols;
        }

        public void SetPageKey(HttpContext page)
        {
            // Scopes later loads and entries to the stage the page is working in.
            this.Kdtahap = TahapControl.GetTahapan(page);
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();

            // The stage list is filled from TahapControl's "Sah" list, preset to this row's stage
            // and disabled, so the user cannot move an approval to another stage.
            entries.Add(new ParameterRow("Kdtahap=Tahapan", 12,
                    GetList(new TahapControl(), "Sah"), "Kdtahap=Uraian", 0)
                    .SetValue(this.Kdtahap)
                    .SetEnable(false));
            entries.Add(ParameterRowValid49.GetRowLookupKddoksah(page, this, false));
            entries.Add(new ParameterRowTextBox(page, this, "Nosah=No Pengesahan", true, 50));
            entries.Add(new ParameterRowDate("Tglsah=Tanggal Pengesahaan", this));
            return entries;
        }
    }
}
