/*
 * Keeps standard price rows within a Kdjnsstd, keyed by (Idstdharga, Kdjnsstd). SetPrimaryKey
 * fills Idstdharga from NextkeyControl and proposes a Nostd for the form. Insert numbers Nostd
 * again and refuses to save if another row of the same kind already has it. The Nostd field is
 * shown but not editable, so its value always comes from GetNoUrut. GetFilters picks the kind
 * through a refreshable lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
    public class StdhargaControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Kdjnsstd;

        public string Kdjnsstd
        {
            get { return _Kdjnsstd; }
            set { _Kdjnsstd = value; }
        }

        private string _Ket;

        public string Ket
        {
            get { return _Ket; }
            set { _Ket = value; }
        }

        private string _Ketstandar;

        public string Ketstandar
        {
            get { return _Ketstandar; }
            set { _Ketstandar = value; }
        }

        private string _Nmjnsstd;

        public string Nmjnsstd
        {
            get { return _Nmjnsstd; }
            set { _Nmjnsstd = value; }
        }

        private decimal _Hrgstd;

        public decimal Hrgstd
        {
            get { return _Hrgstd; }
            set { _Hrgstd = value; }
        }

        private string _Idstdharga;

        public string Idstdharga
        {
            get { return _Idstdharga; }
            set { _Idstdharga = value; }
        }

        private string _Merkstd;

        public string Merkstd
        {
            get { return _Merkstd; }
            set { _Merkstd = value; }
        }

        private string _Nmstd;

        public string Nmstd
        {
            get { return _Nmstd; }
            set { _Nmstd = value; }
        }

        private string _Nostd;

        public string Nostd
        {
            get { return _Nostd; }
            set { _Nostd = value; }
        }

        private string _Satuan;

        public string Satuan
        {
            get { return _Satuan; }
            set { _Satuan = value; }
        }

        private string _Spekstd;

        public string Spekstd
        {
            get { return _Spekstd; }
            set { _Spekstd = value; }
        }

        private string _Stvalid;

        public string Stvalid
        {
            get { return _Stvalid; }
            set { _Stvalid = value; }
        }

        /// <summary>
        /// Declared with new and only forwards to base.View, so calls through either type behave
        /// the same.
        /// </summary>
        public new IList View(string label)
        {
            return base.View(label);
        }

        /// <summary>
        /// Returns whatever isUnikNostd returns; a duplicate surfaces as the exception from there,
        /// not as false.
        /// </summary>
        private bool ValidateNostd()
        {
            bool bValid = true;
            bValid = isUnikNostd();
            return bValid;
        }

        /// <summary>
        /// A count of zero means unique. If View itself throws, the error is ignored and bUnik
        /// stays true, so the insert goes on. The method therefore either returns true or throws,
        /// never false.
        /// </summary>
        private bool isUnikNostd()
        {
            bool bUnik = true;
            // A separate instance is used so the lookup by "Nostd" does not overwrite this
            // record's fields; it looks within the kind, where GetNoUrut counts the code.
            StdhargaControl kStd = new StdhargaControl();
            kStd.Kdjnsstd = this.Kdjnsstd;
            kStd.Nostd = this.Nostd;
            try
            {
                IList list = kStd.View("Nostd");
                bUnik = (list.Count == 0);
            }
            catch (Exception)
            {
                // belum ada!
            }
            if (!bUnik)
            {
                throw new Exception("No std harus unik!");
            }
            return bUnik;
        }

        /// <summary>
        /// Order matters: Nostd is numbered first, then checked for a duplicate within the kind,
        /// then saved. A duplicate throws and base.Insert is skipped.
        /// </summary>
        public void Insert(string label)
        {
            GetNoUrut(this, "Nostd", 5);
            ValidateNostd();
            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "JENIS - Standar Satuan Harga";
            prop.TitleList = "Standar Satuan Harga";
            prop.TitleFilter = "Jenis Standar";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Nama", "Spesifikasi", "Satuan", "Harga Satuan", "Keterangan"};
            // Kdjnsstd is in the key and read-only, so a row keeps the kind it was created under.
            prop.PrimaryKeys = new string[] { "Idstdharga", "Kdjnsstd" };
            prop.ReadOnlyFields = new string[] { "Kdjnsstd" };
            prop.AllowNulls = new string[] { "Ket" };
            prop.WidthForm = "80%";
            prop.ModeGrid = ViewListProperties.ModePageGrid.Default;
            prop.ModePage = ViewListProperties.ModePageView.Entry;

            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();

            cols.Add(Fields.GetLinkBoundField("Nostd=Kode", typeof(String), 10, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Nmstd=Nama", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Spekstd=Spesifikasi", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Satuan", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Hrgstd=Harga Satuan", typeof(decimal)));
            cols.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(string)));

            return cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();
            // SetAllowRefresh(true) is set on the kind lookup, the only filter here.
            list.Add(ParameterRowValid49.GetRowLookupJstandar(page, this).SetAllowRefresh(true));
            return list;
        }

        /// <summary>
        /// GetNextkey runs outside the try, so a failure there reaches the caller. The Nostd
        /// numbering inside it is allowed to fail silently, since Insert numbers Nostd again.
        /// </summary>
        public void SetPrimaryKey()
        {
            Idstdharga = NextkeyControl.GetNextkey(this);
            try
            {
                bool IsCentralized = true;
                if (IsCentralized)
                {
                    GetNoUrut(this, "Nostd", 5);
                }
            }
            catch (Exception)
            {
                // belum ada!
            }
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();
            // Made non-editable so the user sees the generated code but cannot change it before
            // Insert renumbers it.
            list.Add(new ParameterRowTextBox(page, this, "Nostd=Kode", true, 20).SetEditable(false));
            list.Add(new ParameterRowMemo(page, this, "Nmstd=Nama", true, 0));
            list.Add(new ParameterRowMemo(page, this, "Spekstd=Spesifikasi", true, 0));
            list.Add(new ParameterRowTextBox(page, this, "Satuan", true, 50));
            // Harga Satuan is the only numeric row and is bound to the decimal Hrgstd.
            list.Add(new ParameterRowNumeric(page, this, "Hrgstd=Harga Satuan", 50));
            list.Add(new ParameterRowMemo(page, this, "Ket=Keterangan", true, 0));
            return list;
        }
    }
}
