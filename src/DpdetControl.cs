/*
 * Represents the detail rows under a DpControl record, each row tied to one Nosp2d. SetFilterKey
 * copies Unitkey, Nodp and Idxkode from the parent record, which limits the rows that are loaded.
 * View then computes three money columns for each loaded row by totalling five SP2D detail
 * controls through reflection. Afektasi sums four controls under code "21". Potongan sums four
 * under "23" plus the Sp2dpjkControl, and Dibayar is the difference between the two. The entry
 * form picks one of two SP2D lookups based on the "tglsp2d" setting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// SPM Pertanggungjawaban
    /// </summary>
    [Serializable]
    public class DpdetControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Class Constructor
        private Int32 _Idxkode;
        private String _Idxsko = null;
        private String _Idxttd = null;
        private String _Kdp3 = null;
        private String _Kdstatus = null;
        private String _Keperluan = null;
        private String _Ketotor = null;
        private String _Keybend = null;
        private String _Nokontrak = null;
        private String _Noreg = null;
        private String _Nosp2d = null;
        private String _Nospm = null;
        private String _Penolakan = null;
        private DateTime _Tglsp2d = DateTime.Today;
        private DateTime _Tglspm = DateTime.Today;
        private DateTime _Tglvalid = new DateTime();
        private String _Unitkey;
        private String _Berita;
        #endregion

        #region Class Property
        public Int32 Idxkode { get { return _Idxkode; } set { _Idxkode = value; } }
        public String Idxsko { get { return _Idxsko; } set { _Idxsko = value; } }
        public String Idxttd { get { return _Idxttd; } set { _Idxttd = value; } }
        public String Kdp3 { get { return _Kdp3; } set { _Kdp3 = value; } }
        public String Kdstatus { get { return _Kdstatus; } set { _Kdstatus = value; } }
        public String Keperluan { get { return _Keperluan; } set { _Keperluan = value; } }
        public String Ketotor { get { return _Ketotor; } set { _Ketotor = value; } }
        public String Keybend { get { return _Keybend; } set { _Keybend = value; } }
        public String Nokontrak { get { return _Nokontrak; } set { _Nokontrak = value; } }
        public String Noreg { get { return _Noreg; } set { _Noreg = value; } }
        public String Nosp2d { get { return _Nosp2d; } set { _Nosp2d = value; } }
        public String Nospm { get { return _Nospm; } set { _Nospm = value; } }
        public String Penolakan { get { return _Penolakan; } set { _Penolakan = value; } }
        public DateTime Tglsp2d { get { return _Tglsp2d; } set { _Tglsp2d = value; } }
        public DateTime Tglspm { get { return _Tglspm; } set { _Tglspm = value; } }
        public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }
        public String Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        public string Berita { get { return _Berita; } set { _Berita = value; } }
        #endregion

        #region Private Properties
        /// <summary>
        /// These fields are not set by the entry form. Nodp comes from the parent through
        /// SetFilterKey, and Afektasi, Potongan and Dibayar are filled by View, so they only
        /// reflect values computed at load time.
        /// </summary>
        private String _Nodp;
        private DateTime _Tgldp = DateTime.Today;
        private String _Uraidp;
        private Decimal _Nilai;
        private Decimal _Afektasi;
        private Decimal _Potongan;
        private Decimal _Dibayar;
        #endregion

        #region Class Property
        public String Nodp { get { return _Nodp; } set { _Nodp = value; } }
        public DateTime Tgldp { get { return _Tgldp; } set { _Tgldp = value; } }
        public String Uraidp { get { return _Uraidp; } set { _Uraidp = value; } }
        public Decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }
        public Decimal Afektasi { get { return _Afektasi; } set { _Afektasi = value; } }
        public Decimal Potongan { get { return _Potongan; } set { _Potongan = value; } }
        public Decimal Dibayar { get { return _Dibayar; } set { _Dibayar = value; } }
        #endregion

        #region IDataControlUI Members
        public IList View(string label)
        {
            // A null result from the base view is returned as is, with no totals computed.
            IList response = base.View(label);
            if (response != null)
            {
                for (int i = 0; i < response.Count; i++)
                {
                    // A new parameter object and a new set of five detail controls are created for
                    // each row, so no totals carry over between rows.
                    BaseParameter parameter = new BaseParameter();
                    DpdetControl row = (DpdetControl)response[i];
                    IDataControl[] sp2ds = new IDataControl[] { new Sp2ddetdControl(), new Sp2ddetrControl(), new Sp2ddetrtlControl(), new Sp2ddetbControl(), new Sp2dpjkControl() };
                    Decimal total;
                    total = 0;
                    foreach (IDataControl detail in sp2ds)
                    {
                        // Each detail type must expose public Nosp2d, Unitkey and Parameter
                        // properties; otherwise GetProperty returns null and the SetValue call
                        // throws. These values are set only in this first loop and are still in
                        // place when the second loop reads the same objects.
                        detail.GetType().GetProperty("Nosp2d").SetValue(detail, row.Nosp2d, null);
                        detail.GetType().GetProperty("Unitkey").SetValue(detail, row.Unitkey, null);
                        detail.GetType().GetProperty("Parameter").SetValue(detail, parameter, null);
                        
                        // Sp2dpjkControl is skipped in the first loop: it gets no Nojetra and adds
                        // nothing to Afektasi.
                        if (! detail.GetType().Equals(typeof(Sp2dpjkControl)))
                        {
                            detail.GetType().GetProperty("Nojetra").SetValue(detail, "21", null);
                            // UtilityBO.GetTotal is called with the statement label "Total" and
                            // the field "Nilai". Its result for the current Nojetra is added to
                            // the row's running sum.
                            Decimal totaldetil = UtilityBO.GetTotal("Total", detail, "Nilai");
                            total += totaldetil;
                        }
                    }
                    row.Afektasi = total;
                    // The sum is reset so that Potongan starts from zero and does not include
                    // Afektasi.
                    total = 0;
                    foreach (IDataControl detail in sp2ds)
                    {
                        // The second loop switches the four non-tax controls to "23". Unlike the
                        // first loop, it totals all five controls, including Sp2dpjkControl with
                        // its own unchanged Nojetra.
                        if (!detail.GetType().Equals(typeof(Sp2dpjkControl)))
                        {
                            detail.GetType().GetProperty("Nojetra").SetValue(detail, "23", null);
                        }
                        Decimal totaldetil = UtilityBO.GetTotal("Total", detail, "Nilai");
                        total += totaldetil;
                    }
                    row.Potongan = total;
                    // Example: Afektasi 1,000,000 and Potongan 150,000 give Dibayar 850,000. If
                    // Potongan exceeds Afektasi, Dibayar is negative; no check prevents that.
                    row.Dibayar = row.Afektasi - row.Potongan;
                }
            }
            return response;
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "DAFTAR PENGUJI - Rincian";
            properties.TitleList = "Rincian";
            properties.TitleFilter = "Rincian";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            // Nodp, Unitkey and Idxkode are read-only because SetFilterKey takes them from the
            // parent record.
            properties.ReadOnlyFields = new String[] { "Nodp", "Unitkey", "Idxkode" };
            properties.WidthForm = "80%";
            properties.AllowNulls = new String[] { "Uraidp" };
            // The grid allows only edit, while the page allows add, edit and delete.
            properties.ModeGrid = (int)ModeType.edit;
            properties.ModePage = (int)ModeType.tambah + (int)ModeType.edit + (int)ModeType.hapus;
            properties.EntryStyle = (int)EntryLayouts.Stacked;
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Nosp2d=No SP2D", typeof(String), 20));
            columns.Add(Fields.GetTextBoundField("Uraidp=Uraian", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Afektasi", typeof(Decimal), 15));
            columns.Add(Fields.GetTextBoundField("Potongan", typeof(Decimal), 15));
            columns.Add(Fields.GetTextBoundField("Dibayar", typeof(Decimal), 15));
            return columns;
        }
        #endregion

        #region IDataControlUISetFilterKey Members
        /// <summary>
        /// The cast requires the parent to be a DpControl; any other BaseBO throws
        /// InvalidCastException. The three copied keys tie new and loaded rows to that parent
        /// record.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = ((DpControl)bo).Unitkey;
            Nodp = ((DpControl)bo).Nodp;
            Idxkode = ((DpControl)bo).Idxkode;
        }
        #endregion

        #region IDataControlUISetFilterClick Members
        public void FilterClick(Object sender)
        {
        }
        #endregion

        #region IDataControlUIEntry Members
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            // A "tglsp2d" setting of exactly "T" selects the Sp2ddp lookup. Any other value,
            // including a different case, selects the Sp2ddpnoval lookup.
            if (WebsetControl.GetValset(GetAdapter(), "tglsp2d").Equals("T"))
            {
                entries.Add(ParameterRowValid49.GetRowLookupSp2ddp(page, this, false).SetAllowRefresh(false));
            }
            else
            {
                entries.Add(ParameterRowValid49.GetRowLookupSp2ddpnoval(page, this, false).SetAllowRefresh(false));
            }
            entries.Add(new ParameterRowMemo(page, this, "Uraidp=Uraian"));
            return entries;
        }
        #endregion

        /// <summary>
        /// Adds no steps of its own and passes the label straight to the base insert.
        /// </summary>
        public void Insert(string label)
        {
            base.Insert(label);
        }
    }
}
