/*
 * Defines the settings list for legal bases ("Dasar Hukum"). Each record holds a code, a number,
 * the text and an optional organisation unit. GetFilters provides a unit lookup as the page
 * filter. GetColumns builds the grid, and GetEntries builds the form that is used to enter a
 * record.
 */
using System;
using System.Xml.Serialization;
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
	public class DaskumControl : BaseDataControlUIEntry, IDataControlUIEntry, IDataControlUI {	
        private string _Kdunit;
        public string Kdunit { get => _Kdunit; set => _Kdunit = value; }
        private string _Nmunit;
        public string Nmunit { get => _Nmunit; set => _Nmunit = value; }
        private string _Unitkey;
        public string Unitkey { get => _Unitkey; set => _Unitkey = value; }
        private string _Isidaskum;
        public string Isidaskum { get => _Isidaskum; set => _Isidaskum = value; }
        private string _Nodaskum;
        public string Nodaskum { get => _Nodaskum; set => _Nodaskum = value; }
        private string _Kddaskum;
        public string Kddaskum { get => _Kddaskum; set => _Kddaskum = value; }

        public IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "PENGATURAN - Dasar Hukum";
            p.TitleList = "Dasar Hukum";          
            p.TitleFilter = "Unit Organisasi";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new String[] { "Kode", "Nomor", "Isi", "Unit" };
            // Kddaskum is the primary key, and the user types it in the entry form.
            p.PrimaryKeys = new String[] { "Kddaskum" };
            p.ReadOnlyFields = new String[] {};
            p.WidthForm = "75%";
            p.ModeGrid = 6;
            p.ModePage = 23;
            p.EntryStyle = 1;
            // Unitkey may be null, so a record does not have to belong to a unit.
            p.AllowNulls = new String[] { "Unitkey" };
	        return p;
        }
        public override DataControlFieldCollection GetColumns() {
            DataControlFieldCollection attrs = new DataControlFieldCollection();
            // Only the code column is a link field, and the other three are plain text.
            attrs.Add (Fields.GetLinkBoundField("Kddaskum=Kode", typeof(string), 10));
            attrs.Add (Fields.GetTextBoundField("Nodaskum=Nomor", typeof(string), 30));
            attrs.Add (Fields.GetTextBoundField("Isidaskum=Isi", typeof(string)));
            // The unit column shows Kdunit, not the stored Unitkey.
            attrs.Add (Fields.GetTextBoundField("Kdunit=Unit", typeof(string), 5));
            return attrs;
        }
        public HashTableofParameterRow GetFilters(HttpContext page) {
            var attrs = new HashTableofParameterRow();
            attrs.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true));
            return attrs;
         }
        public override HashTableofParameterRow GetEntries(HttpContext page) {
            var attrs = new HashTableofParameterRow();
            attrs.Add (new ParameterRowTextBox(page, this, "Kddaskum=Kode", false, 20));
            attrs.Add (new ParameterRowTextBox(page, this, "Nodaskum=Nomor", true, 0));
            // The text Isidaskum uses a memo row instead of a single text box, unlike the code and
            // number fields.
            attrs.Add (new ParameterRowMemo(page, this, "Isidaskum=Isi", true, 0));
            return attrs;
        }
    }
}
