/*
 * Backs a settings page of rows filtered by unit, each carrying an activity code and names plus a
 * NIP and a name. SetPageKey fills Kdtahap from TahapControl.GetTahapan; Kdtahap and Unitkey
 * together form the declared primary key. GetFilters supplies the unit lookup. GetEntries builds
 * the form, where the code is filled from Kdkegunit1 and locked, leaving the NIP lookup as the
 * only editable row. GetList is a static helper that loads rows for one unit.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class PptkControl : BaseDataControlUIEntry
    {
        
        private string _Kodekeg;
        private string _Nmprgrm;
        private string _Nmkegunit;
        private string _Unitkey;
        private string _Kdtahap;
        private string _Kdkegunit;
        private string _Nip;
        private string _Nama;
        private string _Kdunit;
        private string _Nmunit;
        private string _Kdkegunit1;

        public string Kodekeg
        {
            get { return _Kodekeg; }
            set { _Kodekeg = value; }
        }
        public string Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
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
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }
        public string Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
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
        /// <summary>
        /// Setting Kdkegunit1 also copies the value into Kdkegunit, so the two are equal after this
        /// setter runs. Setting Kdkegunit alone leaves Kdkegunit1 unchanged.
        /// </summary>
        public string Kdkegunit1
        {
            get { return _Kdkegunit1; }
            set { _Kdkegunit1 = value; Kdkegunit = Kdkegunit1; }
        }
        /// <summary>
        /// Builds a fresh control with only Unitkey set and returns its View("All") result. Any
        /// exception from View is caught and the method returns null, so callers must handle null
        /// as well as an empty list.
        /// </summary>
        public static IList GetList(string unitkey)
        {
            PptkControl control = new PptkControl();
            IList result = null;
            try
            {
                control.Unitkey = unitkey;
                result = control.View("All");
            }
            catch (Exception)
            {
            }
            return result;
        }
        #region IDataControlUI Members

        public new IProperties GetProperties()
        {
            ViewListProperties vp = (ViewListProperties)base.GetProperties();
            vp.TitlePage = "Pengaturan - PPTK";
            vp.TitleList = "PPTK";
            vp.TitleFilter = "Unit Organisasi";
            vp.StatementLabelForDeleteList = "";
            vp.StatementLabelForLoadList = "PK";
            vp.StatementLabelForSaveList = "";
            vp.StatementLabelForViewList = "All";
            vp.FindFields = new string[] { "Kode Kegiatan", "Nama Kegiatan", "Nip", "Nama" };
            vp.PrimaryKeys = new string[] { "Kdtahap", "Unitkey"};
            // Unitkey, Kdkegunit and Kdtahap cannot be edited in the form. Kdtahap is filled by
            // SetPageKey, and Kdkegunit is filled from Kdkegunit1.
            vp.ReadOnlyFields = new string[] { "Unitkey", "Kdkegunit", "Kdtahap" };
            vp.ModeGrid = 4;
            vp.ModePage = 26;
            vp.WidthForm = "95%";
            // Nip and Nama may be left empty, so a row can be saved without a person assigned.
            vp.AllowNulls = new string[] { "Nip", "Nama" };

            return vp;
        }

        #endregion

        #region IDataControlUIEntry Members

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcfc = new DataControlFieldCollection();
            dcfc.Add(Fields.GetTextBoundField("Kodekeg=Kode Kegiatan", typeof(string), 10, HorizontalAlign.Left));
            dcfc.Add(Fields.GetTextBoundField("Nmprgrm=Nama Program", typeof(string), 20, HorizontalAlign.Left));
            dcfc.Add(Fields.GetTextBoundField("Nmkegunit=Nama Kegiatan", typeof(string), 20, HorizontalAlign.Left));
            dcfc.Add(Fields.GetTextBoundField("Nip=NIP", typeof(string), 10, HorizontalAlign.Left));
            dcfc.Add(Fields.GetTextBoundField("Nama=Nama", typeof(string), 20, HorizontalAlign.Left));
            return dcfc;
        }

        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow parameters = new HashTableofParameterRow();
            parameters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true));
            return parameters;
        }

        /// <summary>
        /// Kdtahap is a primary key field, and no other code in this class sets it, so it is filled
        /// here from TahapControl.GetTahapan for the page.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow parameters = new HashTableofParameterRow();
            // The code box is seeded with Kdkegunit1 and disabled, so the entry form changes only
            // the NIP chosen through the lookup row.
            parameters.Add(new ParameterRowTextBox(page, this, "Kdkegunit=Kode", true, 0).SetValue(Kdkegunit1).SetEnable(false));
            parameters.Add(ParameterRowValid49.GetRowLookupNip(page, this));
            return parameters;
        }
        #endregion
    }
}
