/*
 * Two serializable data controls back list pages. RkajabarControl loads rows from the "RkaJabar"
 * stored procedure and describes a list-only grid of unit, activity, account code, RKA and
 * Penjabaran amounts. WebuserControl extends AppuserControl for user accounts. It checks the user
 * id and password before encoding the password and inserting. It also builds the entry form and
 * switches page titles, grid mode and list filtering on the request's "id" value. GetWebgroup
 * reads the logged-in user's group from the session object stored under "DataUser".
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	// <summary>
	/// Business Class
	/// </summary>
	[Serializable]
 	public class RkajabarControl : BaseDataControlUI, IDataControlUI
	{
		private string _Unitkey;
		private string _Kdkegunit;
		private string _Mtgkey;
		private string _Kdunit;
		private string _Nuprgrm;
		private string _Nukeg;
		private string _Kdper;
		private decimal _Rka;
		private decimal _Jabar;
		private decimal _Angkas;
		private decimal _Rkajabar;
		private decimal _Rkaangkas;

		private string _Kdtahap;

		public string Unitkey { get {return _Unitkey;} set { _Unitkey = value; } }
		public string Kdkegunit { get {return _Kdkegunit;} set { _Kdkegunit = value; } }
		public string Mtgkey { get {return _Mtgkey;} set { _Mtgkey = value; } }
		public string Kdunit { get {return _Kdunit;} set { _Kdunit = value; } }
		public string Nuprgrm { get {return _Nuprgrm;} set { _Nuprgrm = value; } }
		public string Nukeg { get {return _Nukeg;} set { _Nukeg = value; } }
		public string Kdper { get {return _Kdper;} set { _Kdper = value; } }
		public decimal Rka { get {return _Rka;} set { _Rka = value; } }
		public decimal Jabar { get {return _Jabar;} set { _Jabar = value; } }
		public decimal Angkas { get {return _Angkas;} set { _Angkas = value; } }
		public decimal Rkajabar { get {return _Rkajabar;} set { _Rkajabar = value; } }
		public decimal Rkaangkas { get {return _Rkaangkas;} set { _Rkaangkas = value; } }
		public string Kdtahap { get {return _Kdtahap;} set { _Kdtahap = value; } }
		
		#region IDataControlUI Members

		/// <summary>
		/// Customize the SP name
		/// </summary>
		public IList View(string label)
		{
			// The label argument is ignored, so every call runs the same "RkaJabar" procedure
			// through base.ExecSP and hands its list back unchanged.
			IList rentries = base.ExecSP("RkaJabar");	//Custom SP name
			return rentries;
		}

		public IProperties GetProperties()
		{
			// The cast assumes the base returns a ViewListProperties; any other type throws
			// InvalidCastException here.
			ViewListProperties c = (ViewListProperties) base.GetProperties();

			c.TitlePage = "Kontrol RKA - Penjabaran";
			c.TitleList = "Kontrol RKA - Penjabaran";
			c.TitleFilter = "";
			c.StatementLabelForDeleteList = "";
			c.StatementLabelForLoadList = "PK";
			c.StatementLabelForSaveList = "";
			c.StatementLabelForViewList = "All";

			c.FindFields = new string[] {"Kode Unit", "Kegiatan", "Kode Rekening"};
			c.PrimaryKeys = new string[] {}; //No primary key
			c.ReadOnlyFields = new string[] {}; //No Read Only

			c.WidthForm = "75%"; //Width of EntryForm
			
			c.ModeGrid = ViewListGridMode.ShowChoice;			
			// ViewListMode values are combined with a bitwise OR, so the page gets both the unit
			// filter and the list-only layout.
			c.ModePage = ViewListMode.ShowFilterUnit | ViewListMode.ShowListOnly;
			return c;
		}
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection coll = new DataControlFieldCollection();
			// In each spec string the part before '=' matches a property of this class and the
			// part after it is the column header. Kdunit is the only link column; the Rka column
			// is added without a numeric argument.
			coll.Add(Fields.GetLinkBoundField("Kdunit=Kode Unit", typeof(string), 10, HorizontalAlign.Center));
			coll.Add(Fields.GetTextBoundField("Nukeg=Kegiatan", typeof(string), 30));
			coll.Add(Fields.GetTextBoundField("Kdper=Kode Rekening", typeof(string), 15));
			coll.Add(Fields.GetTextBoundField("Rka=RKA", typeof(decimal)));
			coll.Add(Fields.GetTextBoundField("Jabar=Penjabaran", typeof(decimal), 15));
			return coll;
		}
		#endregion
	}

	[Serializable]
	public class WebuserControl : CoreNET.Common.BO.AppuserControl
	{
		private string _Transecure;

		private string _Stinsert;
		private string _Stdelete;
		private string _Stupdate;
		private string _Ket;

		private string _Kdtahap;
		private string _Uraian;
		private string _Alamat;

		private string _Jabatan;
		private string _Kdgol;		
		private string _Namauser;
		private string _Nip;
		private string _Pddk;
		
		private string _Unitkey;
		private string _Nmunit;
		private string _Kdunit;

		private string _Pwd1;
		private string _Pwd2;

		private int _Idxkode;		
		
		private string _Email;		
		private string _Nohp;		

		public string Transecure { get {return _Transecure;} set { _Transecure = value;} }
		
		public string Stinsert { get {return _Stinsert;} set { _Stinsert = value;} }		
		public string Stdelete { get {return _Stdelete;} set { _Stdelete = value;} }		
		public string Stupdate { get {return _Stupdate;} set { _Stupdate = value;} }		
		public string Ket { get {return _Ket;} set { _Ket = value;} }		
		
		public string Kdtahap { get {return _Kdtahap;} set { _Kdtahap = value;} }		
		public string Uraian { get {return _Uraian;} set { _Uraian = value;} }		
		public string Alamat { get {return _Alamat;} set { _Alamat = value;} }		
		
		public string Jabatan { get {return _Jabatan;} set { _Jabatan = value;} }
		public string Kdgol { get {return _Kdgol;} set { _Kdgol = value;} }
		public string Namauser { get {return _Namauser;} set { _Namauser = value;} }
		public string Nip { get {return _Nip;} set { _Nip = value;} }
		public string Pddk { get {return _Pddk;} set { _Pddk = value;} }

		/// <summary>
		/// Reading Unitkey turns an empty string into null, so a cleared unit lookup reaches the
		/// base as null, which AllowNulls permits. A null value is returned as null.
		/// </summary>
		public string Unitkey { get { if (_Unitkey == "") return null; else return _Unitkey; } set { _Unitkey = value;} }
		public string Nmunit { get {return _Nmunit;} set { _Nmunit = value;} }
		public string Kdunit { get {return _Kdunit;} set { _Kdunit = value;} }

		public string Pwd1 { get {return _Pwd1;} set { _Pwd1 = value;} }
		public string Pwd2 { get {return _Pwd2;} set { _Pwd2 = value;} }
		
		public int Idxkode { get {return _Idxkode;} set { _Idxkode = value;} }				
		
		public string Email { get {return _Email;} set { _Email = value;} }		
		public string Nohp { get {return _Nohp;} set { _Nohp = value;} }		
	
		public WebuserControl()
		{
			// Every instance sets the base XMLName to "Appuser", so this subclass uses the same
			// name as its parent rather than one of its own.
			XMLName = "Appuser";
		}
		
		/// <summary>
		/// Declared with new, not override, so this version runs only through a
		/// WebuserControl-typed reference; through an AppuserControl reference the base Insert
		/// runs. ValidateField runs before vmsg is checked, so a bad user id is reported ahead of a
		/// password error.
		/// </summary>
		public new void Insert(string label)
		{			
			string vmsg = AppuserControl.IsValidPwd(Userid, Pwd1, Pwd2);
			ValidateField();

			if (vmsg != "")
				throw new Exception(vmsg);

			// Only the encoded Pwd1 is stored in Pwd; Pwd2 serves only as the confirmation
			// compared by IsValidPwd.
			Pwd = UtilityUI.Encode(Pwd1);			
			
			base.Insert(label);
		}
		
		public override bool ValidateField()
		{
			// The trimmed user id must be 4 to 10 characters; "hy" and "dev" are exempt. For
			// example "ab" throws, "dev" passes, and an 11-character id throws. A null Userid
			// raises NullReferenceException at Trim.
			if (Userid.Trim().Length < 4 || Userid.Trim().Length > 10) 
				if (!Userid.Trim().Equals("hy") && !Userid.Trim().Equals("dev")) 
						throw new Exception("Jumlah karakter User ID harus 4-10 karakter!");

			// Passwords are checked only on insert, because GetEntries shows the Pwd1 and Pwd2
			// rows only in that mode.
			if (this.Mode == Manipulation.Insert)
			{
				// Validate Password
				string msg = AppuserControl.IsValidPwd(Userid, Pwd1, Pwd2);
				if (msg != "") 
					throw new Exception(msg);
			}
			return true;
		}
		
		public void FilterClick(object sender)
		{
			// The sender must be an ImageButton, or the cast throws. When its CommandArgument
			// contains "Nip" and base.Nama differs from "", Nama is copied into Namauser. A null
			// Nama also differs from "", so it is copied as null.
			ImageButton b = (ImageButton) sender;
			if (b.CommandArgument.Contains("Nip"))
			{
				if (base.Nama != ""){
					this.Namauser = base.Nama;
				}
			}
		
		}

		#region IDataControlUI Members

		public new IList View(string label)
		{
			IList ahasil = base.View(label);

			// For request id "205", the base list is narrowed to users whose trimmed Userid
			// appears in the application-level "DataUsers" ArrayList. IndexOf uses string
			// equality, so the match is exact and case-sensitive. For example, if DataUsers holds
			// "user01" and "user02", a row with Userid "user01 " is kept after trimming, but
			// "USER01" is not. Any other id returns the base list as is.
			if (this.GetAdapter().Request["id"] == "205")
			{
				ArrayList coll = new ArrayList();
				ArrayList users = (ArrayList) this.GetAdapter().Application["DataUsers"];
				foreach (WebuserControl ax in ahasil)
				{
					if (users.IndexOf(ax.Userid.Trim()) != -1)
					{
						coll.Add(ax);
					}
				}
				
				return coll;
			}
			else
				return ahasil;
		}

		public IProperties GetProperties()
		{
			ViewListProperties c = (ViewListProperties) base.GetProperties();

			// Id "204" gives the full "Pengguna" page with an editable grid. Any other id,
			// including "205", gives the "Pengguna Aktif" titles with a choice-only list.
			if (this.GetAdapter().Request["id"] == "204")
			{
				c.TitlePage = "PENGATURAN - Pengguna";
				c.TitleList = "Pengguna";
			}
			else
			{
				c.TitlePage = "PENGATURAN - Pengguna Aktif";
				c.TitleList = "Pengguna Aktif";
			}
			
			c.TitleFilter = "Pengguna";
			
			c.StatementLabelForDeleteList = "";
			c.StatementLabelForLoadList = "PK";
			c.StatementLabelForSaveList = "";
			c.StatementLabelForViewList = "All";

			c.FindFields = new string[] {"User ID", "Nama", "Group", "Keterangan"}; 
			
			if (this.GetAdapter().Request["id"] == "204") 
			{
				c.ModeGrid = ViewListGridMode.ShowAndEdit;
				c.ModePage = ViewListMode.ShowAll | ViewListMode.ShowFilterUnit;						
			}
			else
			{
				c.ModeGrid = ViewListGridMode.ShowChoice;
				c.ModePage = ViewListMode.ShowFilterUnit | ViewListMode.ShowListOnly;	
			}

			c.WidthForm = "80%"; //Width of EntryForm

			// Unitkey is allowed to be null here, which matches its getter returning null for an
			// empty value.
			c.AllowNulls = new string[] {"Unitkey", "Nip", "Email", "Nohp"};
			// Several logged fields, such as Groupid, Nmgroup and Blokid, are properties of the
			// base class rather than fields declared here.
			c.LogFields = new string[] {"Unitkey", "Nip", "Userid", "Namauser", "Groupid", "Nmgroup", "Ketgroup", "Blokid", "Kdtahap", "Uraian"} ;
			return c;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection coll = new DataControlFieldCollection();
			
			coll.Add(Fields.GetLinkBoundField("Userid=User ID", typeof(string), 15));
			coll.Add(Fields.GetTextBoundField("Namauser=Nama User", typeof(string), 20));
			coll.Add(Fields.GetTextBoundField("Nmunit=Unit Organisasi", typeof(string), 20));
			coll.Add(Fields.GetTextBoundField("Nmgroup=Group", typeof(string), 25));
			coll.Add(Fields.GetTextBoundField("Nip=NIP/NIK", typeof(string)));
			coll.Add(Fields.GetTextBoundField("Email=Email", typeof(string)));
			coll.Add(Fields.GetTextBoundField("Nohp=No HP", typeof(string)));
			coll.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(string)));
			
			return coll;
		}

		#endregion
	
		public void SetPageKey(System.Web.HttpContext page)
		{
			// Kdtahap is filled from TahapControl.GetTahapan for the current request.
			this.Kdtahap = TahapControl.GetTahapan(page);			
		}

		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
			HashTableofParameterRow htable = new HashTableofParameterRow();

			htable.Add(new ParameterRowTextBox(page, this, "Userid=User ID", false, ParameterRowMode.Default));
			// Password rows are added only for insert, so editing an existing user through this
			// form cannot change the password.
			if (this.Mode == Manipulation.Insert)
			{
				htable.Add(new ParameterRowTextBox(page, this, "Pwd1=Password", false, ParameterRowMode.Default));
				htable.Add(new ParameterRowTextBox(page, this, "Pwd2=Ulangi Password", false, ParameterRowMode.Default));
			}
			// The unit lookup may be left empty; the Unitkey getter then turns the empty value
			// into null.
			htable.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true).SetAllowEmpty(true).SetAllowRefresh(true));			
			htable.Add(new ParameterRowTextBox(page, this, "Nip=NIP/NIK", true, ParameterRowMode.Default).SetAllowEmpty(true));			
			htable.Add(new ParameterRowTextBox(page, this, "Namauser=Nama", true, ParameterRowMode.Default));			

			htable.Add(new ParameterRowTextBox(page, this, "Email=Email", true, ParameterRowMode.Default).SetAllowEmpty(true));
			htable.Add(new ParameterRowTextBox(page, this, "Nohp=No HP", true, ParameterRowMode.Default).SetAllowEmpty(true));
			htable.Add(ParameterRowCommon.GetRowLookupGroupid(page, this, false));

			IList paramlist = GetParamList();

			// All four permission drop-downs share one list from GetParamList, where "Ya" maps to
			// "1" and "Tidak" to "0". SetValue preselects the property's current value, so an
			// existing user's settings show on edit.
			htable.Add(new ParameterRow("Stinsert=Insert", ParameterRowMode.DropDownList, paramlist, "Value=Field", 0).SetValue(Stinsert));
			htable.Add(new ParameterRow("Stupdate=Update", ParameterRowMode.DropDownList, paramlist, "Value=Field", 0).SetValue(Stupdate));
			htable.Add(new ParameterRow("Stdelete=Delete", ParameterRowMode.DropDownList, paramlist, "Value=Field", 0).SetValue(Stdelete));
			htable.Add(new ParameterRow("Transecure=Transfer", ParameterRowMode.DropDownList, paramlist, "Value=Field", 0).SetValue(Transecure));
						
			// SetLength receives the "Webuser" and "Ket" pair, and SetAllowEmpty lets the note be
			// left blank.
			htable.Add(new ParameterRowMemo(page, this, "Ket=Keterangan", true, 2).SetLength("Webuser", "Ket").SetAllowEmpty(true));
			
			return htable;
		}
		
		private IList GetParamList()
		{
			// A new list is built on each call, so separate GetEntries calls do not share option
			// objects.
			IList paramlist = new ArrayList();
			paramlist.Add(new BaseParameter("Ya", "1"));
			paramlist.Add(new BaseParameter("Tidak", "0"));
			return paramlist;
		}

		public static string GetWebgroup(System.Web.HttpContext page)
		{
			// The session object under "DataUser" is cast to WebuserControl and its Groupid is
			// trimmed. If that entry is missing, the cast yields null and the call throws
			// NullReferenceException.
			WebuserControl ax = (WebuserControl) page.Session["DataUser"];
			return ax.Groupid.Trim();
		}
	}
}
