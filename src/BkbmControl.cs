/*
 * Holds the header fields of a Bkbm record and turns the record's save, delete and page setup on
 * whether the request "id" starts with 50302. Insert rejects a Tglbk earlier than Tglbm. On 50302
 * pages, Update saves plainly and Delete removes only records with no Tglvalid. On other pages,
 * Update first needs balanced Debet and Kredit on the BkbmdetControl rows and a Tglvalid no
 * earlier than Tglbk, and Delete runs the "Draft" update instead. BkbmLOControl reuses all of this
 * and changes only how the page mode is picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using CoreNET.Common.Base;
using CoreNET.Common;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Keyed by Unitkey and Nobk (see PrimaryKeys), and each request-dependent method reads
    /// Request["id"] through GetAdapter() or the page passed in.
    /// </summary>
    [Serializable]
    public class BkbmControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Nmunit;

        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        private string _Kdunit;

        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        private string _Nobm;

        public string Nobm
        {
            get { return _Nobm; }
            set { _Nobm = value; }
        }

        /// <summary>
        /// Tglbm and Tglbk both start as today, so a new record passes the Insert date check until
        /// one of them is changed.
        /// </summary>
        private DateTime _Tglbm = DateTime.Today;

        public DateTime Tglbm
        {
            get { return _Tglbm; }
            set { _Tglbm = value; }
        }

        private string _Unitkey;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Idxttd;

        public string Idxttd
        {
            get { return _Idxttd; }
            set { _Idxttd = value; }
        }

        private string _Nobk;

        public string Nobk
        {
            get { return _Nobk; }
            set { _Nobk = value; }
        }

        private DateTime _Tglbk = DateTime.Today;
        /// <summary>
        /// DateTime.MinValue is the "no Tglvalid yet" value; Delete on 50302 pages compares against
        /// it exactly, so any real date blocks deletion.
        /// </summary>
        private DateTime _Tglvalid = DateTime.MinValue;

        public DateTime Tglbk
        {
            get { return _Tglbk; }
            set { _Tglbk = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private string _Uraian;

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        /// <summary>
        /// The check passes when the dates are equal; for example Tglbm today and Tglbk yesterday
        /// throws before anything is inserted.
        /// </summary>
        public void Insert(string label)
        {
            if (Tglbk < Tglbm)
            {
                throw new Exception("Tanggal bukti kolorari tidak boleh melebihi tanggal bukti memorial!");
            }
            base.Insert(label);
        }

        public int Update(string label)
        {
            string lbl = "";
            // On 50302 pages the balance and date checks are skipped and base.Update gets an empty
            // label; elsewhere it gets "Tglvalid".
            if (GetAdapter().Request["id"].StartsWith("50302"))
            {
                lbl = "";
            }
            else
            {
                // ValidateValue returns its error instead of throwing it, so it is rethrown here
                // to stop the update.
                Exception ex = ValidateValue(GetAdapter());
                if ( ex != null){
                    throw ex;
                }
                // Equal dates pass; a Tglvalid one day before Tglbk throws.
                if (this.Tglvalid < this.Tglbk)
                {
                    throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal bukti!");
                }
                lbl = "Tglvalid";
            }
            return base.Update(lbl);
        }

        public int Delete(string label)
        {
            // Deletion is allowed only on 50302 pages and only while Tglvalid is still
            // DateTime.MinValue; a record with Tglvalid set must have it reset to MinValue through
            // Update before it can be removed.
            if (GetAdapter().Request["id"].StartsWith("50302"))
            {
                if (this.Tglvalid == DateTime.MinValue)
                {
                    return base.Delete(label);
                }
                else
                {
                    throw new Exception("Sudah disahkan! Batalkan Tanggal Valid terlebih dahulu sebelum dihapus!");
                }
            }
            else
            {
                // Outside 50302 pages no row is removed; the "Draft" update statement runs and its
                // row count is returned.
                return base.Update("Draft");
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "KOROLARI - Memorial";
            prop.TitleList = "Memorial";
            prop.TitleFilter = "Unit Organisasi";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Nomor", "Tgl Buku", "No Memorial", "Uraian" };
            // Unitkey is both part of the key and read-only, so an existing record cannot be moved
            // to another unit from the form.
            prop.PrimaryKeys = new string[] { "Unitkey", "Nobk" };
            prop.ReadOnlyFields = new string[] { "Unitkey" };
            prop.WidthForm = "80%";
            prop.AllowNulls = new string[] { "Uraian" };
            prop.ModeGrid = ViewListProperties.ModePageGrid.Both;
            // The page mode follows the same 50302 prefix test used by Update, Delete and
            // GetEntries.
            prop.ModePage = this.GetAdapter().Request["id"].StartsWith("50302") ? ViewListProperties.ModePageView.LO : ViewListProperties.ModePageView.EntryKasLO;
            prop.EntryStyle = ViewListProperties.EntryStyles.Grid;
            prop.PageSize = 5;
            prop.ValidatedCol = 2;

            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();

            cols.Add(Fields.GetLinkBoundField("Nobk=Nomor", typeof(String), 15));
            cols.Add(Fields.GetTextBoundField("Tglbk=Tgl Buku", typeof(DateTime), 12, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Tglvalid=Tgl Valid", typeof(DateTime), 12, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Uraian=Uraian", typeof(string)));

            return cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();
            list.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            return list;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Header fields are editable on the voucher page or for a super user. Outside the
            // voucher page the journal date row is added for entry.
            bool bEditable = page.Request["id"].StartsWith("50302") || base.AllowSuperUser;
            HashTableofParameterRow list = new HashTableofParameterRow();
            list.Add(new ParameterRowTextBox(page, this, "Nobk=Nomor", false, 0));
            list.Add(ParameterRowValid49.GetRowLookupNobm(page, this, false));
            list.Add(new ParameterRowDate("Tglbk=Tgl Buku", this, bEditable));
            list.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", bEditable, 0));
            if (!page.Request["id"].StartsWith("50302"))
            {
                list.Add(new ParameterRowDate("Tglvalid=Tanggal Jurnal", this));
            }
            return list;
        }

        /// <summary>
        /// Copies this record's Unitkey and Nobk onto a fresh BkbmdetControl and sums Debet and
        /// Kredit by reflection over the rows its View("All") returns. Each row needs decimal Debet
        /// and Kredit properties, or the cast or lookup throws. Rows (100, 0) and (0, 100) give 100
        /// and 100, which balance; no rows give 0 and 0, which also balance.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            BkbmdetControl ctrl = new BkbmdetControl();
            ctrl.Unitkey = this.Unitkey;
            ctrl.Nobk = this.Nobk;
            ctrl.Parameter = new BaseParameter();
            IList list = ctrl.View("All");
            decimal debet = 0, kredit = 0;
            for (int i = 0; i < list.Count; i++)
            {
                debet += (decimal)list[i].GetType().GetProperty("Debet").GetValue(list[i], null);
                kredit += (decimal)list[i].GetType().GetProperty("Kredit").GetValue(list[i], null);
            }
            // Only exact equality counts as balanced; a difference of 0.01 returns the error.
            if (debet == kredit)
            {
                return null;
            }
            else
            {
                return new Exception("Transaksi non kas belum balance. Tidak bisa dijurnal!");
            }
        }
    }

    [Serializable]
    public class BkbmLOControl : BkbmControl, IDataControlUIEntry
    {
        /// <summary>
        /// Sets XMLName to "Bkbm", the same name as its parent control.
        /// </summary>
        public BkbmLOControl()
            : base()
        {
            base.XMLName = "Bkbm";
        }

        public IProperties GetProperties()
        {
            // base.GetProperties here is BkbmControl's, so titles, keys and grid settings come
            // from there and only the page mode is replaced.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.ModeGrid = ViewListProperties.ModePageGrid.Both;
            // The id is parsed as a whole number and must equal 5070604 to get LO, unlike the
            // parent's prefix test; a non-numeric id makes long.Parse throw.
            prop.ModePage = long.Parse(this.GetAdapter().Request["id"]) == 5070604 ? ViewListProperties.ModePageView.LO : ViewListProperties.ModePageView.EntryKasLO;

            return prop;
        }
    }
}
