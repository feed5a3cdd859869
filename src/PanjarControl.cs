/*
 * Holds one panjar record, keyed by Unitkey and Nopanjar, with its Bend-related fields, and
 * describes the list page, grid columns, filters and entry form built from it. Status turns the
 * Sttunai and Stbank flags into the codes "1" and "2" that the Sumber entry offers. Delete removes
 * the detail rows before the record itself, and refuses once Tglvalid has been set. SetPageKey
 * takes the Bend value from the request, and FilterClick clears the Bend selection when the unit
 * filter changes.
 */
namespace Talteno.Valid49.BO {

	using System;
	using System.Reflection;
	using System.Collections;
	using System.Web;
	using System.Web.UI.WebControls;
	
	using CoreNET.Common;
	using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	using Talteno.Valid49.Util;
	
	[Serializable]
	public class PanjarControl : BaseDataControlUIEntry
	{	
		private String _Nip;
		private String _Nama;
		private String _Jab_bend;
		private String _Jns_bend;
		private String _Kdbank;
		private String _Keybend;
		private String _Npwpbend;
		private String _Rekbend;
		private decimal _Saldobend;
		/// <summary>
		/// Tglstopbend and Tglpanjar start at today's date, so a new record shows a current date
		/// before the user picks one.
		/// </summary>
		private System.DateTime _Tglstopbend = System.DateTime.Today;
		private String _Unitkey;
		private String _Kdunit;
		private String _Nmunit;
		private String _Type;
		private String _Jabatan;
		private String _Kdgol;
		private String _Pddk;
		private String _Bend;
		private bool _Stbank;
		private bool _Sttunai;
		private String _Kdstatus;
		private String _Lblstatus;
		private String _Uraistatus;
		private String _Uraian;
		private int _Idxkode;
		private String _Uraikode;
		private String _Nopanjar;
		private String _Reff;
		private System.DateTime _Tglpanjar = System.DateTime.Today;
		/// <summary>
		/// Tglvalid starts at default(DateTime), which is DateTime.MinValue. Delete reads that
		/// value as "not yet set", and any other value blocks deletion.
		/// </summary>
		private System.DateTime _Tglvalid = default(System.DateTime);
		public String Nip {
			get {
				return this._Nip;
			}
			set {
				this._Nip = value;
			}
		}
		public String Nama {
			get {
				return this._Nama;
			}
			set {
				this._Nama = value;
			}
		}
		public String Jab_bend {
			get {
				return this._Jab_bend;
			}
			set {
				this._Jab_bend = value;
			}
		}
		public String Jns_bend {
			get {
				return this._Jns_bend;
			}
			set {
				this._Jns_bend = value;
			}
		}
		public String Kdbank {
			get {
				return this._Kdbank;
			}
			set {
				this._Kdbank = value;
			}
		}
		public String Keybend {
			get {
				return this._Keybend;
			}
			set {
				this._Keybend = value;
			}
		}
		public String Npwpbend {
			get {
				return this._Npwpbend;
			}
			set {
				this._Npwpbend = value;
			}
		}
		public String Rekbend {
			get {
				return this._Rekbend;
			}
			set {
				this._Rekbend = value;
			}
		}
		public decimal Saldobend {
			get {
				return this._Saldobend;
			}
			set {
				this._Saldobend = value;
			}
		}
		public System.DateTime Tglstopbend {
			get {
				return this._Tglstopbend;
			}
			set {
				this._Tglstopbend = value;
			}
		}
		public String Unitkey {
			get {
				return this._Unitkey;
			}
			set {
				this._Unitkey = value;
			}
		}
		public String Kdunit {
			get {
				return this._Kdunit;
			}
			set {
				this._Kdunit = value;
			}
		}
		public String Nmunit {
			get {
				return this._Nmunit;
			}
			set {
				this._Nmunit = value;
			}
		}
		public String Type {
			get {
				return this._Type;
			}
			set {
				this._Type = value;
			}
		}
		public String Jabatan {
			get {
				return this._Jabatan;
			}
			set {
				this._Jabatan = value;
			}
		}
		public String Kdgol {
			get {
				return this._Kdgol;
			}
			set {
				this._Kdgol = value;
			}
		}
		public String Pddk {
			get {
				return this._Pddk;
			}
			set {
				this._Pddk = value;
			}
		}
		public String Bend {
			get {
				return this._Bend;
			}
			set {
				this._Bend = value;
			}
		}
		/// <summary>
		/// Derived from the two flags, and Sttunai wins: both true gives "1", only Stbank gives
		/// "2", and neither gives "0".
		/// </summary>
		public String Status 
		{ 
			get { 
				if (this.Sttunai)
					return "1"; 
				else if (this.Stbank)
					return "2"; 
				return "0";
			} 
			set { 
				String sVal = value;
				// An empty string is read as "0". Null is not caught here, so int.Parse throws on
				// it, as it does on any non-numeric text.
				if (sVal == "")
					sVal = "0";
				// Only 1 and 2 change the flags. "0" or any other number leaves Sttunai and Stbank
				// as they were.
				switch (int.Parse (sVal)) {
					case 1: this.Sttunai = true; this.Stbank = false; break;
					case 2: this.Sttunai = false; this.Stbank = true; break;
				}
			}
		}
		public bool Stbank {
			get {
				return this._Stbank;
			}
			set {
				this._Stbank = value;
			}
		}
		public bool Sttunai {
			get {
				return this._Sttunai;
			}
			set {
				this._Sttunai = value;
			}
		}
		public String Kdstatus {
			get {
				return this._Kdstatus;
			}
			set {
				this._Kdstatus = value;
			}
		}
		public String Lblstatus {
			get {
				return this._Lblstatus;
			}
			set {
				this._Lblstatus = value;
			}
		}
		public String Uraistatus {
			get {
				return this._Uraistatus;
			}
			set {
				this._Uraistatus = value;
			}
		}
		public String Uraian {
			get {
				return this._Uraian;
			}
			set {
				this._Uraian = value;
			}
		}
		public int Idxkode {
			get {
				return this._Idxkode;
			}
			set {
				this._Idxkode = value;
			}
		}
		public String Uraikode {
			get {
				return this._Uraikode;
			}
			set {
				this._Uraikode = value;
			}
		}
		public String Nopanjar {
			get {
				return this._Nopanjar;
			}
			set {
				this._Nopanjar = value;
			}
		}
		public String Reff {
			get {
				return this._Reff;
			}
			set {
				this._Reff = value;
			}
		}
		public System.DateTime Tglpanjar {
			get {
				return this._Tglpanjar;
			}
			set {
				this._Tglpanjar = value;
			}
		}
		public System.DateTime Tglvalid {
			get {
				return this._Tglvalid;
			}
			set {
				this._Tglvalid = value;
			}
		}
		
		/// <summary>
		/// Copies the request's "bend" value into both Bend and Jns_bend and sets Idxkode to 2. A
		/// missing parameter leaves both fields null.
		/// </summary>
		public void SetPageKey(HttpContext page) 
		{	
			this.Bend = page.Request["bend"];
			this.Jns_bend = page.Request["bend"];
			this.Idxkode = 2;
		}
		
		public void FilterClick(object sender) 
		{	
			// The cast throws InvalidCastException unless the sender is an ImageButton. When the
			// clicked argument names Unitkey, Keybend, Nip and Nama are emptied, so values picked
			// under the earlier unit are not kept.
			if (((ImageButton)sender).CommandArgument.Contains ("Unitkey")){
				this.Keybend = "";
				this.Nip = "";
				this.Nama = "";
			}
		}
		
		//Buat delete
		public new int Delete(String label) 
		{
			// A record can be deleted only while Tglvalid is still default(DateTime). Otherwise
			// the exception below is thrown and nothing is removed.
			if (this.Tglvalid == default (System.DateTime)){
				PanjardetControl det = new PanjardetControl();
				det.Unitkey = this.Unitkey;
				det.Nopanjar = this.Nopanjar;
				// Detail rows with the same Unitkey and Nopanjar are deleted through the "All"
				// statement before the record itself goes.
				det.Delete ("All");
				return base.Delete(label);
			}
			throw new Exception ("Panjar sudah dicatat di BKU!");
		}

		public IProperties GetProperties()
		{
		    ViewListProperties properties = (ViewListProperties)base.GetProperties();
		    properties.TitlePage = "Buku Kas Khusus - Panjar";
	        properties.TitleList = "Panjar";
	        properties.TitleFilter = "Unit Organisasi";
			properties.StatementLabelForDeleteList="";
			// Single records load through the "PK" statement, using the two PrimaryKeys set below.
			// The list uses the "All" statement.
			properties.StatementLabelForLoadList="PK";
			properties.StatementLabelForSaveList="";
			properties.StatementLabelForViewList="All";
			properties.PrimaryKeys = new String[]{
				"Unitkey"
				,"Nopanjar"
				};
			properties.FindFields=new string[]{
			    "Nomor",
			    "Tanggal Panjar",
				"Tanggal Valid",
			    "Referensi",
			    "Uraian"
				};
			properties.ReadOnlyFields=new string[]{
				"Unitkey",
				"Bend",
				"Keybend"
				};
			properties.WidthForm = "80%";
			properties.ModeGrid=6;
			properties.ModePage=23;
			// Authentication is forced only when the "superuser" web setting equals "Y". The flag
			// is copied to the base control as well as to the returned properties.
			properties.ForceOtentikasi = WebsetControl.GetValset (GetAdapter(),"superuser").Equals ("Y");
			base.ForceOtentikasi = properties.ForceOtentikasi;
			return properties;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection result = new DataControlFieldCollection();
			// Nopanjar is added as a link field and the other four as text fields. Uraian is the
			// only one added without a width.
			result.Add(Fields.GetLinkBoundField ("Nopanjar=Nomor",typeof (String), 20));
			result.Add(Fields.GetTextBoundField ("Tglpanjar=Tanggal",typeof (DateTime), 12));
			result.Add(Fields.GetTextBoundField ("Tglvalid=Tanggal BKU",typeof (DateTime), 12));
			result.Add(Fields.GetTextBoundField ("Lblstatus=Status",typeof (String), 5));
			result.Add(Fields.GetTextBoundField ("Uraian",typeof (String)));
			return result; 
		}

		public HashTableofParameterRow GetFilters(HttpContext page) {
			HashTableofParameterRow filters = new HashTableofParameterRow();
			filters.Add (ParameterRowValid49.GetRowLookupUnitkey (page, this ,false));			
			// The unit lookup is added first. The Bend lookup follows with an extra argument of 1
			// and refresh enabled.
			filters.Add(ParameterRowValid49.GetRowLookupBend (page, this ,false).SetAllowRefresh(true), 1);
		  
		    return filters;
		}

    	public override HashTableofParameterRow GetEntries(HttpContext page) {
			HashTableofParameterRow entries = new HashTableofParameterRow();
			
 			// Kdstatus choices come from StattrsControl's "Panjar" list, and the row is not
 			// editable.
 			entries.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12 , StattrsControl.GetList("Panjar"),"Kdstatus=Lblstatus", 0).SetEditable(false));
 			entries.Add(new ParameterRowTextBox(page, this ,"Nopanjar=Nomor", false, 0));
 			entries.Add(new ParameterRowDate("Tglpanjar=Tanggal", this));
 			// Reff and Uraian are explicitly allowed to stay empty.
 			entries.Add(new ParameterRowTextBox(page, this ,"Reff=Referensi", true, 0).SetAllowEmpty (true));
 			entries.Add(new ParameterRowTextBox(page, this ,"Uraian", true, 0).SetAllowEmpty (true));
 			
  			IList lists = new ArrayList();
			lists.Add(new BaseParameter("Tunai", "1"));
			lists.Add(new BaseParameter("Bank", "2"));			
  			// The Sumber choice is preselected from Status: Sttunai shows "Tunai" ("1") and Stbank
  			// shows "Bank" ("2"). With neither flag set, Status is "0" and matches no item.
  			entries.Add(new ParameterRow("Status=Sumber", 14 , lists ,"Value=Field", 0).SetAllowRefresh(true).SetEditable(false).SetValue (this.Status));
   
     		return entries;
		} 

	}	
}
