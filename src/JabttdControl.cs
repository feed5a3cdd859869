/*
 * Manages document signatories: each record links an employee NIP to a document type Kddok and a
 * unit, with position and appointment decree details. SetPageKey reads the "kode" request value,
 * which changes how GetFilters builds the unit lookup. SetPrimaryKey takes Idxttd from
 * NextkeyControl. The two static GetList overloads load the signatories for a document type,
 * optionally narrowed to one unit, and return null if loading fails.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
    [Serializable]
	public class JabttdControl : BaseDataControlUIEntry, IDataControlUIEntry, IDataControlUI {	
        private string _Idxttd;
        public string Idxttd { get => _Idxttd; set => _Idxttd = value; }
        private string _Kddok;
        public string Kddok { get => _Kddok; set => _Kddok = value; }
        private string _Nip;
        public string Nip { get => _Nip; set => _Nip = value; }
        private string _Nipnama;
        public string Nipnama { get => _Nipnama; set => _Nipnama = value; }
        private string _Noskpttd;
        public string Noskpttd { get => _Noskpttd; set => _Noskpttd = value; }
        private string _Noskstopttd;
        public string Noskstopttd { get => _Noskstopttd; set => _Noskstopttd = value; }
        /// <summary>
        /// Both the appointment date and the end date start as today's date.
        /// </summary>
        private DateTime _Tglskpttd = DateTime.Today;
        public DateTime Tglskpttd { get => _Tglskpttd; set => _Tglskpttd = value; }
        private DateTime _Tglskstopttd = DateTime.Today;
        public DateTime Tglskstopttd { get => _Tglskstopttd; set => _Tglskstopttd = value; }
        private string _Unitkey;
        public string Unitkey { get => _Unitkey; set => _Unitkey = value; }
        private string _Nmdok;
        public string Nmdok { get => _Nmdok; set => _Nmdok = value; }
        private string _Nama;
        public string Nama { get => _Nama; set => _Nama = value; }
        private string _Kdunit;
        public string Kdunit { get => _Kdunit; set => _Kdunit = value; }
        private string _Nmunit;
        public string Nmunit { get => _Nmunit; set => _Nmunit = value; }
        private string _Jabatan;
        public string Jabatan { get => _Jabatan; set => _Jabatan = value; }
        private string _Ket;
        public string Ket { get => _Ket; set => _Ket = value; }
        private string _Kode;
        public string Kode { get => _Kode; set => _Kode = value; }
        private int _Idxkode;
        public int Idxkode { get => _Idxkode; set => _Idxkode = value; }

        public IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "PENGATURAN - Penandatangan Dokumen";
            p.TitleList = "Penandatangan Dokumen";          
            p.TitleFilter = "Unit Organisasi";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new String[] { "NIP", "Nama", "Jabatan" };
            // Idxttd is the primary key and is generated in SetPrimaryKey instead of being
            // entered.
            p.PrimaryKeys = new String[] { "Idxttd" };
            // Unitkey and Kddok are read-only in the form because their values come from the page
            // filters.
            p.ReadOnlyFields = new String[] { "Unitkey", "Kddok" };
            p.ModeGrid = 2;
            p.ModePage = 23;
            p.WidthForm = "95%";
	        return p;
        }
        public override DataControlFieldCollection GetColumns() {
            DataControlFieldCollection attrs = new DataControlFieldCollection();
            attrs.Add (Fields.GetLinkBoundField("Nip=NIP", typeof(string), 20));
            attrs.Add (Fields.GetTextBoundField("Nama=Nama", typeof(string)));
            attrs.Add (Fields.GetTextBoundField("Jabatan", typeof(string)));
            attrs.Add (Fields.GetTextBoundField("Noskpttd=Sk.Pengangkatan", typeof(string)));
            return attrs;
        }
        public HashTableofParameterRow GetFilters(HttpContext page) {
            var attrs = new HashTableofParameterRow();
            // The document-type lookup is added first, and both lookups have refresh turned on.
            attrs.Add (ParameterRowValid49.GetRowLookupKddok(page, this, false).SetAllowRefresh(true));
            // When kode is "1", Idxkode becomes 2 and the unit lookup uses the three-argument
            // form. Any other kode, including a missing one, uses the five-argument form. Kode is
            // set only by SetPageKey, so that call must come first for the "1" branch to be taken.
            if (Kode == "1") { Idxkode = 2;
                attrs.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
            } else {
                attrs.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, true, false, true).SetAllowRefresh(true));
            }
            return attrs;
         }
        /// <summary>
        /// Kode is null when the request has no "kode" value.
        /// </summary>
        public void SetPageKey(HttpContext page) { Kode = page.Request["kode"]; }
        /// <summary>
        /// Each new record gets its key from NextkeyControl, based on this control.
        /// </summary>
        public void SetPrimaryKey() { Idxttd = NextkeyControl.GetNextkey(this); }
        public override HashTableofParameterRow GetEntries(HttpContext page) {
            var attrs = new HashTableofParameterRow();
            attrs.Add(ParameterRowValid49.GetRowLookupNip(page, this));
            // The position and decree-number text boxes may be left empty.
            attrs.Add(new ParameterRowTextBox(page, this, "Jabatan", true, 60).SetAllowEmpty(true));
            attrs.Add(new ParameterRowTextBox(page, this, "Noskpttd=No Sk.Pengangkatan", true, 60).SetAllowEmpty(true));
            return attrs;
        }
        /// <summary>
        /// Any exception from View is swallowed, so callers get null instead of an error and must
        /// check for it.
        /// </summary>
        public static System.Collections.IList GetList(String kddok) {
            var c = new JabttdControl(); System.Collections.IList v = null;
            try {
                c.Kddok = kddok; v = c.View("Kddok");
            } catch (Exception) {
            }
            return v;
        }      
        /// <summary>
        /// Same as the overload above, but Unitkey is set as well and the "Kddoklist" statement is
        /// used, so the result is narrowed to one unit.
        /// </summary>
        public static System.Collections.IList GetList(String kddok, String unitkey) {
            var c = new JabttdControl(); System.Collections.IList v = null;
            try {
                c.Kddok = kddok; c.Unitkey = unitkey; v = c.View("Kddoklist");
            } catch (Exception) {
            }
            return v;
        }      
    }
}
