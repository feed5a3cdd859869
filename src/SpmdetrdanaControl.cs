/*
 * Manages the funding-source rows under one SPM detail line, keyed by Kddana, Mtgkey, Unitkey,
 * Nospm and Kdkegunit. SetFilterKey copies four of those keys from the parent record and
 * SetPageKey sets Kdtahap; both must run before ValidateTotal passes them to the "Val_dpardana"
 * procedure. Insert takes Kddana from the parameter key. After a change, Update checks the
 * remaining fund balance; on failure it restores the session copy's Nilai and throws. Successful
 * updates and every completed Delete then run "UPsbdana".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using ICSharpCode.SharpZipLib.Zip;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpmdetrdanaControl: BaseDataControlUI
    {
        private string _Kdkegunit;
        private string _Kddana;
        private string _Nmdana;
        private string _Mtgkey;
        private string _Nospm;
        private string _Unitkey;
        private string _Kdtahap;
        private decimal _Nilai;

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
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

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Rincian SPM- Sumber Dana";
            properties.TitleList = "Rincian SPM- Sumber Dana";
            properties.TitleFilter = "Pilih parameter di bawah ini ";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new string[] { "Kddana","Mtgkey","Unitkey","Nospm","Kdkegunit" };
            properties.ReadOnlyFields = new string[] { "Mtgkey", "Nospm", "Unitkey", "Kddana", "Nmdana", "Kdtahap", "Kdkegunit" };
            properties.WidthForm = "75%";
            properties.PageSize = 5;
            properties.EntryStyle = 2;
            properties.ModePage = 26;
            properties.ModeGrid = 0;
            properties.Footers = new int[] { 0,2,1 };
            properties.RefreshParent = true;
            return properties;
        }

        public void SetPageKey(System.Web.HttpContext page)
        {
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public void SetPrimaryKey()
        {
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Each key is read by reflection. A parent lacking one of these properties makes
            // GetProperty return null and the call throw, and a non-string value fails the cast.
            Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            Nospm = (string)bo.GetType().GetProperty("Nospm").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add((DataControlField)Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
            columns.Add((DataControlField)Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
            columns.Add((DataControlField)Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return columns;
        }

        public void Insert(string label)
        {
            // The key is split on "-" with empty pieces dropped, and the first piece, trimmed,
            // becomes Kddana, so "01 - X" gives "01". An empty key leaves no pieces and the
            // indexing throws. Nmdana is not set here.
            string[] strings = base.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            this.Kddana = strings[0].Trim();
            base.Insert(label);
        }

        public Exception ValidateTotal(System.Web.HttpContext page, int n)
        {
            // A value of -1 skips the check; Update always passes 1.
            if (n == -1)
                return null;
            Exception exp = null;
            SbdanarControl sbdr = new SbdanarControl();
            sbdr.Unitkey = Unitkey;
            sbdr.Kdtahap = Kdtahap;
            sbdr.Mtgkey = Mtgkey;
            sbdr.Kdkegunit = Kdkegunit;
            sbdr.Kddana = Kddana;
            sbdr.Dok = "SPM";
            // Nospm is trimmed before use, so it must not be null.
            sbdr.Nomorx = Nospm.Trim();
            IList tmp = sbdr.ExecSP("Val_dpardana");
            // The first returned row must be an object[] whose first three items are decimals, in
            // the order jml, apbd, sisa. An empty result throws here.
            object[] objs = (object[])tmp[0];
            decimal jml, apbd, sisa;
            jml = (decimal)objs[0];
            apbd = (decimal)objs[1];
            sisa = (decimal)objs[2];
            // Only sisa decides: -500 fails and 0 passes. The message formats amounts with the
            // current culture's separators, so 1234567.5 appears as 1,234,567.50 in English
            // cultures.
            if (sisa < 0)
                exp = new Exception("Nilai Sumber Dana (" + apbd.ToString("#,##0.00") + ") melebihi Sisa Sumber Dana Rekening DPA (" + jml.ToString("#,##0.00") + ") !");
            return exp;
        }

        public int Delete(string label)
        {
            // UPsbdana runs after every delete that does not throw, even when no row was removed.
            int result = base.Delete(label);
            base.Update("UPsbdana");
            return result;
        }

        public int Update(string label)
        {
            // The change is saved before validation, and a super user skips the check. Otherwise a
            // failed check restores Nilai from the session copy, saves again and throws. An
            // exception raised inside ValidateTotal itself leaves the new value saved.
            int result = base.Update(label);
            if (base.AllowSuperUser)
            {
                if (result > 0) base.Update("UPsbdana");
                return result;
            }
            if (result > 0)
            {
                Exception exp = ValidateTotal(base.GetAdapter(), 1);
                if (exp != null)
                {
                    // The session entry must be a SpmdetrdanaControl. The result of the second
                    // save is not returned, since the exception follows.
                    SpmdetrdanaControl dc = (SpmdetrdanaControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = dc.Nilai;
                    result = base.Update(label);
                    throw exp;
                }
                base.Update("UPsbdana");
            }
            return result;
        }
    }
}
