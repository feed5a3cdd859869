/*
 * Models one register record (number, date, note, signer and unit fields) and configures how its
 * list, filter and entry form are shown. Number generation and the authentication flag both depend
 * on settings read through WebsetControl.GetValset with the control's own adapter. SetPrimaryKey
 * fills Nodp from the configured format and Tgldp, so Tgldp should be set before it runs.
 * GetEntries looks up a unit with PemdaControl.GetSKPKD and uses that unit's Unitkey to build the
 * signer choice list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DpControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Class Variables
        private String _Idxttd;
        private String _Nip;
        private String _Nama;
        private String _Unitkey;
        private Int32 _Idxkode;
        private String _Uraian;
        private String _Berita;
        private String _Nodp;
        /// <summary>
        /// Both dates start at today, so a new record already has a date before entry. Tgldp is
        /// also the date passed to the number formatter.
        /// </summary>
        private DateTime _Tgldp = DateTime.Today;
        private String _Kdunit;
        private String _Nmunit;
        private DateTime _Tglvalid = DateTime.Today;
        #endregion

        #region Class Property
        public String Idxttd { get { return _Idxttd; } set { _Idxttd = value; } }
        public String Nip { get { return _Nip; } set { _Nip = value; } }
        public String Nama { get { return _Nama; } set { _Nama = value; } }
        public String Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }

        public Int32 Idxkode { get { return _Idxkode; } set { _Idxkode = value; } }
        public String Uraian { get { return _Uraian; } set { _Uraian = value; } }
        public String Berita { get { return _Berita; } set { _Berita = value; } }
        public String Nodp { get { return _Nodp; } set { _Nodp = value; } }
        public DateTime Tgldp { get { return _Tgldp; } set { _Tgldp = value; } }
        public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }
        public String Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }
        public String Nmunit { get { return _Nmunit; } set { _Nmunit = value; } }
        #endregion

        #region IDataControlUI Members
        public IList View(String label)
        {
            IList list = base.View(label);
            return list;
        }

        /// <summary>
        /// Returns the "frmtdp" setting. SetPrimaryKey treats an empty result as meaning no format
        /// is configured.
        /// </summary>
        public String GetFormatNoDP()
        {
            return WebsetControl.GetValset(GetAdapter(), "frmtdp");
        }

        /// <summary>
        /// Nodp is generated only when the "nodp" setting equals "Y" exactly and the format is
        /// non-empty. In every other case Nodp keeps whatever value it already had.
        /// </summary>
        public void SetPrimaryKey()
        {
            if (WebsetControl.GetValset(GetAdapter(), "nodp").Equals("Y"))
            {
                // Any exception from reading the format or from building the number is caught
                // here. When that happens, Nodp stays unchanged and the caller gets no error.
                try
                {
                    String format = GetFormatNoDP();
                    if (format != "")
                    {
                        // The formatter receives this control, the name of the target property and
                        // Tgldp. The number can therefore depend on the record's values and its
                        // date.
                        Nodp = Utility49.SetFormatNomor(format, "Nodp", this, Tgldp);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public IProperties GetProperties()
        {
            // The cast assumes the base class returns a ViewListProperties instance; any other
            // type throws InvalidCastException.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Daftar Penguji";
            properties.TitleList = "Daftar Penguji";
            properties.TitleFilter = "Jenis RKA";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Nomor", "Tanggal DP", "Berita" };
            // Nodp is the only primary key, so it has to be filled, by entry or by SetPrimaryKey,
            // before the record can be saved or loaded by key.
            properties.PrimaryKeys = new String[] { "Nodp" };
            properties.ReadOnlyFields = new String[] { "Idxkode" };
            properties.WidthForm = "80%";
            properties.AllowNulls = new String[] { "Berita" };
            // Modes are combined by adding ModeType values. The grid allows delete, edit and add,
            // while the page allows only add and edit.
            properties.ModeGrid = (int)ModeType.hapus + (int)ModeType.edit + (int)ModeType.tambah;
            properties.ModePage = (int)ModeType.tambah + (int)ModeType.edit;
            properties.EntryStyle = (int)EntryLayouts.Stacked;
            // The flag is true only when the "superuser" setting equals "Y". It is also copied
            // onto this control so that later code on the same instance sees the same value.
            properties.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            ForceOtentikasi = properties.ForceOtentikasi;
            return properties;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetLinkBoundField("Nodp=Nomor", typeof(String), 20));
            columns.Add(Fields.GetTextBoundField("Tgldp=Tanggal", typeof(DateTime), 12, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Berita", typeof(String)));
            return columns;
        }
        #endregion

        #region IDataControlFilter Members
        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            // The single filter is a lookup that may be left empty and refreshes the list when it
            // changes.
            filters.Add(ParameterRowValid49.GetRowLookupZkode(page, this).SetAllowEmpty(true).SetAllowRefresh(true));
            return filters;
        }
        #endregion

        #region IDataControlUIEntry Members
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            DaftunitControl daftunit = PemdaControl.GetSKPKD(GetAdapter());
            HashTableofParameterRow entries = new HashTableofParameterRow();
            entries.Add(new ParameterRowTextBox(page, this, "Nodp=Nomor", false, 50));
            entries.Add(new ParameterRowDate("Tgldp=Tanggal", this));
            entries.Add(new ParameterRowMemo(page, this, "Berita"));
            // The signer list is fetched with the fixed code "04.302" and the Unitkey of the unit
            // returned by GetSKPKD. GetSKPKD is called on every GetEntries call, even though only
            // this row uses it.
            entries.Add(new ParameterRow("Idxttd=Penandatangan", 12, JabttdControl.GetList("04.302", daftunit.Unitkey), "Idxttd=Nipnama"));
            return entries;
        }
        #endregion
        
    }
}
