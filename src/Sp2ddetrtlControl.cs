/*
 * Holds one SP2D detail line: an amount (Nilai) for an account key Mtgkey within a Unitkey and
 * Nosp2d. Lines whose Kdper starts with "5" are stored through the base data control, and any
 * other code is passed to Sp2ddetbControl with the same keys. Update checks the amount against
 * per-account and total limits through stored procedures. On failure it writes back the Nilai of
 * the session's current object and then throws. SetPageKey and SetFilterKey fill the year, stage,
 * kode, link and header values that View, GetProperties and the validators read, so they must run
 * first.
 */
namespace Talteno.Valid49.BO {

	using System;
	using System.Collections;
	using System.Reflection;
	using System.Web.UI.WebControls;
	using System.Web;
	
	using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	
	[Serializable]
	public class Sp2ddetrtlControl : BaseDataControlUI {
	
		private String _Kdtahap;
		private int _Idxkode;
		private String _Mtgkey;
		private decimal _Nilai;
		private String _Nojetra;
		private String _Nosp2d;
		private String _Unitkey;
		private String _Kdkegunit;
		private String _Kdpers;
		private String _Kdper;
		private String _Nmper;
		private String _Type;
		private String _Kdstatus;
		private int _Position;
		/// <summary>
		/// Tglvalid, Tglsko and Tglsp2d start at default(DateTime). GetProperties picks its page
		/// and grid modes by whether Tglvalid is still at that default.
		/// </summary>
		private System.DateTime _Tglvalid = default(System.DateTime);
		private String _Idxsko;
		private System.DateTime _Tglsko = default(System.DateTime);
		private System.DateTime _Tglsp2d = default(System.DateTime);
		private String _Kddana;
		private String _Nmdana;
		private int _Partahun;
		
		public String Kdtahap {
			get {
				return this._Kdtahap;
			}
			set {
				this._Kdtahap = value;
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
		public String Mtgkey {
			get {
				return this._Mtgkey;
			}
			set {
				this._Mtgkey = value;
			}
		}
		public decimal Nilai {
			get {
				return this._Nilai;
			}
			set {
				this._Nilai = value;
			}
		}
		public String Nojetra {
			get {
				return this._Nojetra;
			}
			set {
				this._Nojetra = value;
			}
		}
		public String Nosp2d {
			get {
				return this._Nosp2d;
			}
			set {
				this._Nosp2d = value;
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
		public String Kdkegunit {
			get {
				return this._Kdkegunit;
			}
			set {
				this._Kdkegunit = value;
			}
		}
		public String Kdpers {
			get {
				return this._Kdpers;
			}
			set {
				this._Kdpers = value;
			}
		}
		public String Kdper {
			get {
				return this._Kdper;
			}
			set {
				this._Kdper = value;
			}
		}
		public String Nmper {
			get {
				return this._Nmper;
			}
			set {
				this._Nmper = value;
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
		public String Kdstatus {
			get {
				return this._Kdstatus;
			}
			set {
				this._Kdstatus = value;
			}
		}
		public int Position {
			get {
				return this._Position;
			}
			set {
				this._Position = value;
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
		public String Idxsko {
			get {
				return this._Idxsko;
			}
			set {
				this._Idxsko = value;
			}
		}
		public System.DateTime Tglsko {
			get {
				return this._Tglsko;
			}
			set {
				this._Tglsko = value;
			}
		}
		public System.DateTime Tglsp2d {
			get {
				return this._Tglsp2d;
			}
			set {
				this._Tglsp2d = value;
			}
		}
		public String Kddana {
			get {
				return this._Kddana;
			}
			set {
				this._Kddana = value;
			}
		}
		public String Nmdana {
			get {
				return this._Nmdana;
			}
			set {
				this._Nmdana = value;
			}
		}
		public int Partahun {
			get {
				return this._Partahun;
			}
			set {
				this._Partahun = value;
			}
		}
		
		/// <summary>
		/// Link 1 gives Nojetra "21" and keeps the caller's label. Any other link gives Nojetra
		/// "23", and the label is kept only when the request's "kode" is 3. Every other kode reads
		/// through the "PotGj" statement.
		/// </summary>
		public new IList View(String label) {
			IList rows = null;
			// The session value must hold an integer, or parsing throws before any query runs.
			int link = int.Parse((String)GetAdapter().Session[ConstantApp.SESSION_LINK2]);
			if (link == 1){
				this.Nojetra = "21";
				rows = base.View (label);
			}else {
				this.Idxkode = int.Parse (GetAdapter().Request["kode"]);
				if (this.Idxkode == 3) {
					this.Nojetra = "23";
					rows = base.View (label);
				}else {
					this.Nojetra = "23";
					rows = base.View ("PotGj");
				}
			}
			// Every returned row gets this control's Tglsp2d, Kdstatus, Tglvalid, Tglsko and
			// Idxsko through reflection. Each row type must expose those properties, or
			// GetProperty returns null and SetValue throws.
			for (int j = 0 ; j < rows.Count ; j++) {
			    rows[j].GetType().GetProperty("Tglsp2d").SetValue (rows[j], this.Tglsp2d, null);    
			    rows[j].GetType().GetProperty("Kdstatus").SetValue (rows[j], this.Kdstatus, null);   
				rows[j].GetType().GetProperty("Tglvalid").SetValue (rows[j], this.Tglvalid, null); 
				rows[j].GetType().GetProperty("Tglsko").SetValue (rows[j], this.Tglsko, null);     
				rows[j].GetType().GetProperty("Idxsko").SetValue (rows[j], this.Idxsko, null);     
			}			
			return rows;
		}

		public void Insert(String label) {
			
			// Parameter.Key is split on "-" with empty pieces dropped, and the first piece,
			// trimmed, becomes Mtgkey. For example, "ABC - XYZ" gives "ABC". A key that is empty
			// or only dashes leaves no piece, so the index throws.
			String sKey = Parameter.Key;
			String[] arsKey = sKey.Split(new string[]{"-"}, StringSplitOptions.RemoveEmptyEntries);
		   	this.Mtgkey = arsKey[0].Trim();
		   	this.Kdper = Parameter.Field;
		   	// Kdper must have at least one character, or Substring throws. Codes starting with "5"
		   	// are inserted here, and every other code goes to Sp2ddetbControl with the same keys,
		   	// Nojetra and Nilai.
		   	String cFirst = this.Kdper.Substring (0,1);
		   	if (cFirst.Equals ("5")) {
		    	base.Insert (label);
		    } else {
				Sp2ddetbControl sp2ddetb = new Sp2ddetbControl ();
				sp2ddetb.Unitkey = this.Unitkey;
				sp2ddetb.Nosp2d = this.Nosp2d;
				sp2ddetb.Mtgkey = this.Mtgkey;
				sp2ddetb.Nojetra = this.Nojetra;
				sp2ddetb.Nilai = this.Nilai;
				((BaseDataControlUI)sp2ddetb).Insert ("");
		    }   
		}

		public new int Update(String label) {
		    	int result = 0;
		   		String cFirst = this.Kdper.Substring (0,1);
		    	if ( cFirst.Equals ("5")) {
					// With Idxkode 4, only the total check runs, and only after the write. If it
					// fails for a non-superuser, Nilai is taken from the session's current object
					// and written again before the error is thrown.
					if (this.Idxkode == 4){
						result = base.Update(label);
						Exception ve = ValidateTotal(base.GetAdapter(), 1);
						if (ve != null && !this.AllowSuperUser) {
							Sp2ddetrtlControl ocur = (Sp2ddetrtlControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
							this.Nilai = ocur.Nilai;
							result = base.Update(label);	   			
							throw ve;
						}
	  				} else {
						// The per-account check runs before any write, so a failure here leaves
						// the stored row unchanged; it runs again after the write, so that it sees
						// the new amount.
						Exception ve = ValidateValue(GetAdapter(), 1);
						if (ve == null || this.AllowSuperUser)  {
							result = base.Update(label);
							// The per-account result comes first, and the total check runs only
							// when it passes, so at most one error is reported.
							ve = ValidateValue(GetAdapter(), 1) ?? ValidateTotal(base.GetAdapter(), 1);
							if (ve != null && !this.AllowSuperUser) {
								Sp2ddetrtlControl ocur = (Sp2ddetrtlControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
								// Takes Nilai from the session's current object and stores the row
								// again with it before throwing.
								this.Nilai = ocur.Nilai;
								result = base.Update(label);
								throw ve;
							}
						}else {
						    throw ve;
						}
						
					}
				} else {
					// Codes not starting with "5" update through Sp2ddetbControl, whose count is
					// returned without running either check.
					Sp2ddetbControl sp2ddetb = new Sp2ddetbControl ();
					sp2ddetb.Unitkey = this.Unitkey;
					sp2ddetb.Nosp2d = this.Nosp2d;
					sp2ddetb.Mtgkey = this.Mtgkey;
					sp2ddetb.Nojetra = this.Nojetra;
					sp2ddetb.Nilai = this.Nilai;
					return ((BaseDataControlUI)sp2ddetb).Update ("");
		    	}
				
				return result;
		}

		public new int Delete(String label) {
		   	// Delete follows the same first-digit rule as Insert and Update.
		   	String cFirst = this.Kdper.Substring (0,1);		   	
		   	if (cFirst.Equals ("5")) {
				return base.Delete (label);
		    } else {
				Sp2ddetbControl sp2ddetb = new Sp2ddetbControl ();
				sp2ddetb.Unitkey = this.Unitkey;
				sp2ddetb.Nosp2d = this.Nosp2d;
				sp2ddetb.Mtgkey = this.Mtgkey;
				sp2ddetb.Nojetra = this.Nojetra;
				sp2ddetb.Nilai = this.Nilai;
				return sp2ddetb.Delete ("");
		    }  
		}

		public IProperties GetProperties() {

			// "kode" is read on every call, so the request must carry it as an integer.
			this.Idxkode = int.Parse (GetAdapter().Request["kode"]);
			ViewListProperties properties = (ViewListProperties)base.GetProperties();

			properties.TitleList = "Rincian SP2D " + ZkodeControl.GetKode (this.Idxkode);
			properties.TitleFilter = "";
			properties.StatementLabelForDeleteList="";
			properties.StatementLabelForLoadList="PK";
			properties.StatementLabelForSaveList="";
			properties.StatementLabelForViewList="All";
			
			properties.FindFields=new string[]{
				"Kode"
				,"Uraian"
				};
			properties.ReadOnlyFields=new string[]{
				 "Unitkey","Nosp2d","Nojetra","Kdper","Nmper","Idxsko","Tglsko"
				 ,"Idxkode","Kdstatus","Tglsp2d","AllowSuperUser"
				};
			properties.AllowNulls = new string[]{
				"Kddana"
				};
			properties.WidthForm = "80%";
			properties.ValidatedCol = 4;
			
			// The 21/6 page and grid pair is used only in draft mode while Tglvalid is unset.
			// Every other case uses 22/0.
			if ( Sp2dControl.ModeDraft (this)) { 
				if ( this.Tglvalid != default (System.DateTime)) {
					properties.ModePage = 22;
					properties.ModeGrid = 0;
				} else {
					properties.ModePage = 21;
					properties.ModeGrid = 6;
				}
			} else {
				properties.ModePage = 22;
				properties.ModeGrid = 0;
			}

			if (this.Position == 1) {
				properties.Footers = new int[]{
					0
					,2
					,1
				};
			} else {
				properties.Footers = new int[]{
					0
					,2
					,1
				};
			}
			
			// Kdstatus "24" gets three link titles with Idxkode 4 and two with Idxkode 3. Every
			// other case gets only the first title.
			if (this.Kdstatus == "24" && this.Idxkode == 4) {
				properties.TitleLinks = new String[] { 
					"Pembebanan"
					,"Potongan"
					,"Pajak"
					};
			} else if (this.Kdstatus == "24" && this.Idxkode == 3) {
				properties.TitleLinks = new String[] { 
					"Pembebanan"
					,"Pajak"
					};
			} else {
				properties.TitleLinks = new String[] { 
					"Pembebanan"
					};

			}

			properties.PageEntry = 10;
			properties.EntryStyle = 2;
			
			// For Kdstatus "21" with Idxkode 3, a "rekupbtl" setting of "Y" switches the lookup
			// query to XMLName with "UP" appended.
			if ( this.Kdstatus == "21" 
				&& WebsetControl.GetValset (GetAdapter(),"rekupbtl").Equals ("Y") 
				&& this.Idxkode == 3) {
			   properties.LookupLabelQuery = this.XMLName +  "UP";
			}
			
			return properties;
		}

		public override DataControlFieldCollection GetColumns() {
			DataControlFieldCollection result = new DataControlFieldCollection();
			// Kode is plain text when Partahun is before 2017 and a link from 2017 on. Partahun
			// stays 0 if SetPageKey failed to parse it, which also gives plain text.
			if (this.Partahun < 2017)
				result.Add(Fields.GetTextBoundField ("Kdper=Kode",typeof (String), 15));
			else
				result.Add(Fields.GetLinkBoundField ("Kdper=Kode",typeof (String), 15));
				
			result.Add(Fields.GetTextBoundField ("Nmper=Uraian",typeof (String)));
			result.Add(Fields.GetTextBoundField ("Nilai=Jumlah", typeof (decimal), 15));

			return result; 
		}
	
		public void SetSelectableValues (DropDownList ddl, String field) {
	
			// Only the Nmdana list is filled, and any other field leaves the drop-down untouched.
			// Both sources bind Nmdana as the text and Kddana as the value.
			if (field == "Nmdana") {

				//sumber
				if (WebsetControl.GetValset (GetAdapter(),"sbdana").Equals ("Y")) {
					SbdanartlControl modul8 = new SbdanartlControl ();
					modul8.Unitkey = this.Unitkey;
					modul8.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
					modul8.Mtgkey = this.Mtgkey;
					IList list8 = ((BaseDataControl)modul8).View("All");
					ddl.DataTextField="Nmdana";
					ddl.DataValueField="Kddana";
				    ddl.DataSource = list8;
				    ddl.DataBind();
				}
				else {
				    JdanaControl modul = new JdanaControl ();
				    IList list = ((BaseDataControl)modul).View ("All");
					ddl.DataTextField="Nmdana";
					ddl.DataValueField="Kddana";
				    ddl.DataSource = list;
				    ddl.DataBind();			
				}
			}
		}
				
		public void SetFilterKey(BaseBO bo)
		{
			// The parent must expose each named property with exactly the type cast here, or the
			// read throws.
			base.SetFilterKey (bo);
			this.Unitkey =  (String)bo.GetType().GetProperty("Unitkey").GetValue (bo, null);
			this.Nosp2d = (String) bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
			this.Tglsp2d =  (DateTime)bo.GetType().GetProperty("Tglsp2d").GetValue (bo, null);
			this.Kdstatus =  (String)bo.GetType().GetProperty("Kdstatus").GetValue (bo, null);
			this.Tglvalid =  (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue (bo, null);
			this.Idxkode =  (int)bo.GetType().GetProperty("Idxkode").GetValue (bo, null);
			this.Idxsko =  (String)bo.GetType().GetProperty("Idxsko").GetValue (bo, null);
			this.Tglsko =  (DateTime)bo.GetType().GetProperty("Tglsko").GetValue (bo, null);
		}
		
		public void SetPageKey(HttpContext page) {
			// Failures are swallowed, and the steps run in order. With no "kode" in the request,
			// Partahun and Kdtahap are set, but Idxkode, Position and Nojetra keep their old
			// values.
			try {
				this.Partahun = int.Parse ( PemdaControl.GetConfigVal("cur_thang"));
				this.Kdtahap = TahapControl.GetTahapan (page);
				this.Idxkode = int.Parse (page.Request["kode"]);
				int link = int.Parse ( (String)page.Session [ ConstantApp.SESSION_LINK2]);
				this.Position = link;
				this.Nojetra = (link == 1) ? "21" : "23";
			} catch (Exception){}			
		}
		
		/// <summary>
		/// This one-argument form runs no check and always returns null.
		/// </summary>
		public Exception ValidateValue(HttpContext page) {
		   	Exception totalerror = null;
  		   	return totalerror;
  		}  	
  		
		public Exception ValidateValue(HttpContext page, int level) {
			// Level 0, a superuser, Idxkode 6, a Kdper starting with "7" or Kdstatus "21" each
			// skip the check.
			if (level == 0 || this.AllowSuperUser) {
		  		return null;
		  	}
			if (this.Idxkode == 6 || this.Kdper.Substring(0,1) == "7" || this.Kdstatus == "21"){
				return null;
			}
			
	  		Sp2ddetrControl sp2ddetr = new Sp2ddetrControl();
			sp2ddetr.Unitkey = this.Unitkey;
			sp2ddetr.Kdkegunit = this.Kdkegunit;
			sp2ddetr.Mtgkey = this.Mtgkey;
			sp2ddetr.Idxkode = this.Idxkode;
			sp2ddetr.Tglsko = this.Tglsko;
			sp2ddetr.Kdtahap = this.Kdtahap;
			sp2ddetr.Kdper = this.Kdper;
			sp2ddetr.Tglsp2d = this.Tglsp2d;			

		    IList hasil = null;
			// A "vldspddpa" setting of "1" picks the DPA procedure, and any other value picks the
			// SPD one.
			if(WebsetControl.GetValset (page,"vldspddpa").Equals ("1")){
				hasil = sp2ddetr.ExecSP("ValidateSp2dRekDpa");
			} else {
				hasil = sp2ddetr.ExecSP("ValidateSp2dRekSpd");
			}
		    
		    if (hasil == null){
				return null;
			}
			// The first result row gives the value, the realised amount and the remainder, in that
			// order. A negative remainder returns an exception whose inner exception has the
			// message "-1".
			object[] o = (object[])hasil[0];
			decimal dnilai = (decimal)o[0];
			decimal dprogresscur = (decimal)o[1];
			decimal dsisarekening = (decimal)o[2];
			if (dsisarekening < 0 ) { 
				// The "###,##0.00" format groups thousands with two decimals, so 1234567.5 prints
				// as 1,234,567.50 under a culture that uses those separators.
				return new Exception ("Nilai DPA = " + dnilai.ToString ("###,##0.00")
			    							+ ". Realisasi DPA = " + dprogresscur.ToString ("###,##0.00")
			    							+ ". Nilai rekening " + this.Kdper + " (" + this.Nilai.ToString("###,##0.00")
			    							+ ") melebihi sisa DPA yang belum direalisasikan (" + dsisarekening.ToString("###,##0.00")
			    							+ ")!", new Exception ("-1"));
			}
			return null;
		}

				
 		public Exception ValidateTotal(HttpContext page) {
			// Passes level 0, which makes the two-argument form return null at once.
			return ValidateTotal(page, 0);  		
       	}
 		
 		public Exception ValidateTotal(HttpContext page, int level) {
			if (level == 0 || this.AllowSuperUser) {
		  		return null;
		  	}
			if (this.Idxkode == 6 || this.Kdper.Substring(0,1) == "7" || this.Kdstatus == "21"){
				return null;
			}
		   	
		   	Exception result = null;
		    
		    Sp2ddetrControl sp2ddetr = new Sp2ddetrControl();
		    sp2ddetr.Unitkey = this.Unitkey;
			sp2ddetr.Idxsko = this.Idxsko;
			sp2ddetr.Idxkode = this.Idxkode;
			sp2ddetr.Tglsko = this.Tglsko;
			sp2ddetr.Kdkegunit = this.Kdkegunit;
			sp2ddetr.Mtgkey = this.Mtgkey;
				
		    IList hasil = sp2ddetr.ExecSP("ValidateSp2dTot");
		    if (hasil == null){
				return null;
			}
			object[] o = (object[])hasil[0];
			decimal dnilai = (decimal)o[0];
			decimal dprogresscur = (decimal)o[1];
			decimal dsisatotal = (decimal)o[2];
  			// The "All" total of Nilai appears only in the message. The procedure's remainder
  			// alone decides the result.
  			decimal dtotaliskui = (decimal)UtilityBO.GetTotal("All",this,"Nilai");			
			if (dsisatotal < 0 ) {
				return new Exception ("Nilai SPD = " + dnilai.ToString ("###,##0.00")
			    							+ ". Realisasi SPD = " + dprogresscur.ToString ("###,##0.00")
			    							+ ". Total nilai yang akan direalisasikan (" + dtotaliskui.ToString("###,##0.00")
			    							+ ") melebihi sisa SPD yang belum direalisasikan (" + dsisatotal.ToString("###,##0.00")
			    							+ ")!", new Exception ("-1"));
			}
			
			if (result == null){
				// Reached only when the SPD total passes, since that failure returns at once. Any
				// exception here, including a null result from the procedure, is swallowed and
				// counts as a pass.
				try {
		   			Sp2ddetrtlControl oval = new Sp2ddetrtlControl();
					oval.Unitkey = this.Unitkey;
					oval.Kddana = this.Kddana;
					oval.Mtgkey = this.Mtgkey;
				    hasil = oval.ExecSP("ValidateSbdanaSp2drtlRek");
				    o = (object[])hasil[0];
					decimal dnilaisb = (decimal)o[0]; 
					decimal dprogresscursb = (decimal)o[1];
					dsisatotal = (decimal)o[2];
					// A negative remainder for this Kddana and Mtgkey gives an error without the
					// "-1" inner exception.
					if (dsisatotal < 0 ) {
						result = new Exception ("Nilai Sumberdana (" + dprogresscursb.ToString ("#,##0.00") + ") melebihi Sumber Dana RKA (" + dnilaisb.ToString ("#,##0.00") + ") !");
					}
				}catch (Exception) {}	
			}
			
			return result;
		}
	}
}
