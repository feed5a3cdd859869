/*
 * Defines an entry screen for records that pair an organisational unit with a person identified by
 * NIP and name. The five string properties hold one record's values, starting null. GetProperties
 * sets the page titles, search fields, key and grid and page modes. GetColumns lists four text
 * columns for the grid, and GetEntries builds the form's two lookup rows. Update adds nothing and
 * passes the label on to the base class.
 */
using System;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
	/// <summary>
	/// Summary description for AtasbendControl.
	/// </summary>
	[Serializable]
	public class AtasbendControl : BaseDataControlUIEntry {
		private string _Nip = null;
		private string _Nama = null;
		private string _Unitkey = null;
		private string _Kdunit = null;
		private string _Nmunit = null;
		
		public string Nip {
			set {
				_Nip = value;
			} 
			get {
				return _Nip;
			}
		}

		public string Nama {
			set {
				_Nama = value;
			} 
			get {
				return _Nama;
			}
		}

		public string Unitkey {
			get { return _Unitkey; }
			set {_Unitkey = value; }
		}

		public string Kdunit {
			get { return _Kdunit; }
			set {_Kdunit = value; }
		}

		public string Nmunit {
			get { return _Nmunit; }
			set {_Nmunit = value; }
		}

		/// <summary>
		/// Returns the base class result unchanged, so the class adds no save logic of its own.
		/// </summary>
		public override int Update(string label) {
			int res = base.Update(label);
			return res;
		}

		#region IDataControlUI Members
		public override IProperties GetProperties() {
			ViewListProperties properties = (ViewListProperties) base.GetProperties();
			properties.TitlePage = "PENGATURAN - Atasan SKPD";
			properties.TitleList = "Atasan SKPD";
			properties.TitleFilter = "Unit Organisasi";
			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";
			properties.FindFields = new string[]{"Kode Unit", "Nama Unit", "NIP", "Nama"};
			// Unitkey is the only key field, so the unit alone identifies a record.
			properties.PrimaryKeys = new string[]{"Unitkey"};
			properties.ReadOnlyFields = new string[]{
				};
			properties.WidthForm = "80%";
			properties.ModeGrid = GridMode.ReadWriteAllAndHideFind;
			properties.ModePage = PageMode.FindEdit;
			properties.EntryStyle = FormMode.Tabs;
			return properties;
		}
	
		/// <summary>
		/// The part of each column spec before "=" matches a property of this class (Kdunit,
		/// Nmunit, Nip, Nama). The optional numbers and alignment set size and layout.
		/// </summary>
		public override DataControlFieldCollection GetColumns() {
			DataControlFieldCollection columns = new DataControlFieldCollection();
			columns.Add(Fields.GetTextBoundField("Kdunit=Kode Unit", typeof(string), 10, HorizontalAlign.Center));
			columns.Add(Fields.GetTextBoundField("Nmunit= Nama Unit", typeof(string)));
			columns.Add(Fields.GetTextBoundField("Nip=NIP", typeof(string), 20, HorizontalAlign.Center));
			columns.Add(Fields.GetTextBoundField("Nama=Nama", typeof(string), 30));
			return columns;
		}

		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page) {
			HashTableofParameterRow hash = new HashTableofParameterRow();
			// The unit lookup cannot be edited but may refresh. The NIP lookup below has refresh
			// turned off.
			hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, true).SetEditable(false).SetAllowRefresh(true)); 
			hash.Add(ParameterRowValid49.GetRowLookupNip(page, this).SetAllowRefresh(false)); 
			return hash;
		}
		#endregion
	}
}
