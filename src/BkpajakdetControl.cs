/*
 * Holds one tax detail row (tax code, name, formula key and amount) under a tax ledger record, and
 * drives its grid: which named query fills it, which columns and lookup entry it shows, and
 * whether rows can be edited. The request's numeric id parameter steers nearly every choice, so it
 * must parse as a long. SetFilterKey copies keys from the parent record and, for four id values,
 * sets validbku by querying BkupajakControl. GetProperties then reads validbku, so SetFilterKey
 * has to run first for that lookup to affect the grid mode.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// To let this class serializable, its members also has to be serializable too
    /// </summary>
    [Serializable]
    public class BkpajakdetControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Constructor
        public BkpajakdetControl()
        {
        }
        #endregion
        
        private string _Idxttd;
        private string _Kdstatus;
        private string _Keybend;
        private string _Nobkpajak;
        /// <summary>
        /// A new record's ledger date starts as the current day.
        /// </summary>
        private DateTime _Tglbkpajak = DateTime.Today;
        /// <summary>
        /// The validation date starts at the default DateTime value, not today.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private string _Unitkey;
        private string _Uraian;
        private string _Kdpajak;
        private string _Nmpajak;
        private string _Pjkkey;
        private string _Rumuspjk;
        private decimal _Nilai;

        private string _Nobpk;
        private string _Kdkegunit;
        private string _Nosp2d;
        private string _Nospm;
        /// <summary>
        /// 1 when the ledger lookup in SetFilterKey found a matching record, 0 otherwise;
        /// GetProperties turns 1 into a read-only grid. It stays 0 for any id outside the four that
        /// SetFilterKey checks.
        /// </summary>
        private int _validbku;

        private string _Ntpn;

        public string Idxttd
        {
            get { return _Idxttd; }
            set { _Idxttd = value; }
        }

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        public string Nobkpajak
        {
            get { return _Nobkpajak; }
            set { _Nobkpajak = value; }
        }

        public DateTime Tglbkpajak
        {
            get { return _Tglbkpajak; }
            set { _Tglbkpajak = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        public string Kdpajak
        {
            get { return _Kdpajak; }
            set { _Kdpajak = value; }
        }

        public string Nmpajak
        {
            get { return _Nmpajak; }
            set { _Nmpajak = value; }
        }

        public string Pjkkey
        {
            get { return _Pjkkey; }
            set { _Pjkkey = value; }
        }

        public string Rumuspjk
        {
            get { return _Rumuspjk; }
            set { _Rumuspjk = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public string Nobpk
        {
            get { return _Nobpk; }
            set { _Nobpk = value; }
        }

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }

        public string Nospm
        {
            get { return _Nospm; }
            set { _Nospm = value; }
        }

        public int validbku
        {
            get { return _validbku; }
            set { _validbku = value; }
        }

        public string Ntpn
        {
            get { return _Ntpn; }
            set { _Ntpn = value; }
        }

        // CUSTOMS
        // -------
        public IList View(string label)
        {
            // Chooses the named query by request id: 4160107 and 4160207 use "Spmgupjk", 4100107
            // and 4100207 use "Sp2dgupjk", and any other id keeps the caller's label. For example,
            // id 4100207 fails the first test and loads "Sp2dgupjk".
            IList list = null;
            if (long.Parse(this.GetAdapter().Request["id"]) == 4160107 || long.Parse(this.GetAdapter().Request["id"]) == 4160207)
            {
                list = base.View("Spmgupjk");
            }
            else if (long.Parse(this.GetAdapter().Request["id"]) == 4100107 || long.Parse(this.GetAdapter().Request["id"]) == 4100207)
            {
                list = base.View("Sp2dgupjk");
            }
            else
            {
                list = base.View(label);
            }
            return list;
        }
        // -------

        // Property
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            //---------------
            properties.TitlePage = "BKU Bendahara - Pajak";
            properties.TitleList = "Rincian Pajak";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // The search names are the column headers set in GetColumns (Kode, Uraian, Nilai), not
            // the property names behind them.
            properties.FindFields = new[] { "Kode", "Uraian", "Nilai" };
            // Rows are identified by unit, ledger number and tax key together.
            properties.PrimaryKeys = new[] { "Unitkey", "Nobkpajak", "Pjkkey" };
            properties.ReadOnlyFields = new[] { "Unitkey", "Nobkpajak", "Kdpajak", "Nmpajak", "Kdstatus" };

            properties.WidthForm = "80%";

            // The four ids that View sends to other queries get two breadcrumb links. Ids 4130602
            // and 4030602 get "Pemungutan" plus "Rincian Pajak", and every other id gets only
            // "Pemungutan".
            if (long.Parse(this.GetAdapter().Request["id"]) == 4160107 || long.Parse(this.GetAdapter().Request["id"]) == 4160207 || long.Parse(this.GetAdapter().Request["id"]) == 4100107 || long.Parse(this.GetAdapter().Request["id"]) == 4100207)
            {
                properties.TitleLinks = new[] { "Rincian Kegiatan", "Pajak" };
            }
            else
            {
                if (long.Parse(this.GetAdapter().Request["id"]) == 4130602 || long.Parse(this.GetAdapter().Request["id"]) == 4030602)
                {
                    properties.TitleLinks = new[] { "Pemungutan", "Rincian Pajak" };
                }
                else
                {
                    properties.TitleLinks = new[] { "Pemungutan" };
                }
            }

            // The grid is read-only when BpkControl.ModeDraft returns true or the id is one of the
            // four routed in View. Otherwise validbku decides: 1 (ledger record found) gives a
            // read-only view, and 0 gives AJAX add and entry.
            if (BpkControl.ModeDraft(this) || long.Parse(this.GetAdapter().Request["id"]) == 4160107 || long.Parse(this.GetAdapter().Request["id"]) == 4160207 || long.Parse(this.GetAdapter().Request["id"]) == 4100107 || long.Parse(this.GetAdapter().Request["id"]) == 4100207)
            {
                properties.ModeGrid = MGrid.View;
                properties.ModePage = MPage.Page;
            }
            else
            {
                if (this.validbku == 1)
                {
                    properties.ModeGrid = MGrid.View;
                    properties.ModePage = MPage.Page;
                }
                else
                {
                    // Reached only when the record is not a draft, the id is not one of the four,
                    // and validbku is 0. That includes every id for which SetFilterKey skipped the
                    // ledger lookup.
                    properties.ModeGrid = MGrid.AJAXNew;
                    properties.ModePage = MPage.AJAXEntry;
                }
            }
            properties.Footers = new[] { 0, 2, 1 };
            properties.PageEntry = 10;
            properties.EntryStyle = EntryStyle.Horizontal;

            return properties;
        }

        // Columns
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            // Kdpajak is shown under Kode and Nmpajak under Uraian, the names FindFields searches
            // on.
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdpajak=Kode", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmpajak=Uraian", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal)));

            return columns;
        }

        // SetFilterKey
        //----------------
        public void SetFilterKey(BaseBO bo)
        {
            // Unitkey is read outside the try block, so a parent type without a string Unitkey
            // property stops the method here.
            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            // The three reads share one try block. If the parent lacks Kdstatus, then Kdkegunit
            // and Nobpk are skipped too, and any value already copied stays.
            try
            {
                this.Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
                this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
                this.Nobpk = (string)bo.GetType().GetProperty("Nobpk").GetValue(bo, null);
            }
            catch (Exception) { }

            // These are exact type checks, so a subclass of AntarbyrControl or Sp2dControl takes
            // the last branch and must expose Nobkpajak. Each call copies only one of Nospm,
            // Nosp2d and Nobkpajak.
            if (bo.GetType() == typeof(AntarbyrControl))
            {
                this.Nospm = (string)bo.GetType().GetProperty("Nospm").GetValue(bo, null);
            }
            else
            {
                if (bo.GetType() == typeof(Sp2dControl))
                {
                    this.Nosp2d = (string)bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
                }
                else
                {
                    this.Nobkpajak = (string)bo.GetType().GetProperty("Nobkpajak").GetValue(bo, null);
                }
            }

            // Only ids 4130601, 4030601, 4130602 and 4030602 recompute validbku; other ids leave
            // the value it already had.
            if (long.Parse(this.GetAdapter().Request["id"]) == 4130601 || long.Parse(this.GetAdapter().Request["id"]) == 4030601 || long.Parse(this.GetAdapter().Request["id"]) == 4130602 || long.Parse(this.GetAdapter().Request["id"]) == 4030602)
            {
                BkupajakControl bkupajakControl = new BkupajakControl();
                // Both keys are trimmed before the lookup, so Unitkey and Nobkpajak must be
                // non-null by this point.
                bkupajakControl.Unitkey = this.Unitkey.Trim();
                bkupajakControl.Nobukti = this.Nobkpajak.Trim();
                // Any returned record counts. For example, one matching row gives Count 1 and sets
                // validbku to 1, which locks the grid in GetProperties.
                IList bkupajakList = bkupajakControl.View("Nobkpajak", bkupajakControl);
                if (bkupajakList.Count == 0)
                {
                    this.validbku = 0;
                }
                else
                {
                    this.validbku = 1;
                }
            }
        }

        // Get Entries
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // The tax code lookup is the only input row; the amount and the other fields get no
            // entry control here.
            HashTableofParameterRow entries = new HashTableofParameterRow();

            //---
            entries.Add(ParameterRowValid49.GetRowLookupKdpajak(page, this, false), 1);

            return entries;
        }
    }
}
