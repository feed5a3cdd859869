/*
 * Lists the Idbilling rows for the SPM entries of a unit. Every column is read-only except
 * Idbilling, which is edited in a dialog memo field. GetList gives a one-call listing for a
 * unitkey with the All statement label. Update saves through the base class and then checks
 * Idbilling with ValidateField. When the check fails, it saves again with the Idbilling taken from
 * the session's current object and throws the validation error.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpmidbillingControl:BaseDataControlUIEntry
    {

        private string _Idbilling;
        private decimal _Nilai;
        private int _Jenis;
        private string _Kdper;
        private string _Nmper;
        private string _Nospm;
        private string _Unitkey;
        private string _Kdunit;
        private string _Nmunit;
        private string _Keperluan;
        private string _Kdakun;
        public string Idbilling
        {
            get { return _Idbilling; }
            set { _Idbilling = value; }
        }
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        public int Jenis
        {
            get { return _Jenis; }
            set { _Jenis = value; }
        }
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }
        public string Nospm
        {
            get { return _Nospm; }
            set { _Nospm = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        public string Keperluan
        {
            get { return _Keperluan; }
            set { _Keperluan = value; }
        }
        public string Kdakun
        {
            get { return _Kdakun; }
            set { _Kdakun = value; }
        }
        public static IList GetList(string unitkey)
        {
            // Builds a new control, sets only Unitkey and runs the All statement.
            SpmidbillingControl dctrl = new SpmidbillingControl();
            IList list = null;
            try
            {
                dctrl.Unitkey = unitkey;
                list = dctrl.View("All");
            }
            catch (Exception e)
            {
            }

            // The result is null when View throws, so callers must handle a null list.
            return list;
        }
        public IList View(string label)
        {
           // Passes the label straight to the base, unlike BeritaLOPOTControl, which fixes its own
           // label.
           return base.View(label);
        }
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Daftar ID Billing";
            prop.TitleList = "Daftar ID Billing";
            prop.TitleFilter = "Pilih parameter di bawah ini ";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "No SPM" };
            // Rows are identified by Kdper, Nospm and Unitkey together. Kdper is part of the key
            // even though it is not shown as a column here.
            prop.PrimaryKeys = new string[] { "Kdper", "Nospm", "Unitkey" };
            // Every bound column except Idbilling is listed here, so the dialog leaves only
            // Idbilling open for editing.
            prop.ReadOnlyFields = new string[] {"Nospm","Keperluan","Kdakun","Nmper","Jenis","Unitkey","Nilai" };
            prop.WidthForm = "90%";
            prop.PageSize = 20;
            prop.EntryStyle = ViewListProperties.EntryStyles.Dialog;
            prop.ModeGrid = ViewListProperties.ModeInGrid.ModeReadOnly;
            prop.ModePage = ViewListProperties.ModeInPage.Show | ViewListProperties.ModeInPage.Update | ViewListProperties.ModeInPage.Insert;
            // The form may accept an empty Idbilling, but after a save ValidateField still rejects
            // anything that does not trim to 15 characters.
            prop.AllowNulls = new string[] { "Idbilling" };
            return prop;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Nospm=No. SPM", typeof(string), 15, HorizontalAlign.Left));
            fields.Add(Fields.GetTextBoundField("Keperluan=Keperluan", typeof(string), 20, HorizontalAlign.Left));
            fields.Add(Fields.GetTextBoundField("Kdakun=Kode Akun Pajak", typeof(string), 5, HorizontalAlign.Left));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian Pajak", typeof(string), 20, HorizontalAlign.Left));
            fields.Add(Fields.GetTextBoundField("Nilai=Nilai", typeof(string), 10, HorizontalAlign.Right));
            fields.Add(Fields.GetTextBoundField("Idbilling=Id Billing", typeof(string), 20, HorizontalAlign.Left));
            return fields;
        }
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true));
            return filters;
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            filters.Add(new ParameterRowMemo(page, this, "Idbilling=Id Billing", true, 0));
            return filters;
        }
        public int Update(string label)
        {
            int i = base.Update(label);
            // Validation runs only when the base reports at least one row updated. A result of 0
            // or less is returned without checking.
            if (i > 0)
            {
                Exception err = ValidateField(GetAdapter());
                if (err != null)
                {
                    // The session object under SESSION_CURRENT_OBJECT must be a
                    // SpmidbillingControl. Its Idbilling replaces the rejected one before the
                    // second save, and the throw below means the caller gets no row count when
                    // validation fails.
                    SpmidbillingControl ctrl = (SpmidbillingControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Idbilling = ctrl.Idbilling;
                    i=base.Update(label);
                    throw err;

                }
            }
            return i;
        }

        public Exception ValidateField(HttpContext page)
        {
            // Null counts as empty and surrounding spaces are ignored. " 123456789012345 " trims
            // to 15 characters and passes, while null, "" or a 14-character value returns the
            // error.
            if ((this.Idbilling ?? "").Trim().Length != 15)
            {
                return new Exception("Jumlah karakter Idbilling harus 15 karakter!");
            }
            return null;
        }
    }
}
