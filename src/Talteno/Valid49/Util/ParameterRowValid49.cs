/*
 * Builds ParameterRowLookup2 rows that let a web form pick a value through a popup lookup. Each
 * static method passes the constructor the HttpContext, an IDataControl, three parallel arrays
 * (property names, widths, flags), a caption and a JavaScript command. That command calls a
 * jsOpenLookUpN function on a LookUp.aspx stmt or a LookUpTreeview.aspx tree, with indexed
 * placeholders that are not filled here. Most builders then set AllowRefresh, AllowEmpty or Hint
 * from their boolean argument. The unit and treasurer builders also read Session entries, request
 * values, Option.Mode and WebsetControl settings, write unit values into the data control, and
 * choose the command before building the row.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.Util 
{
	/// <summary>
	/// All members are static, and each builder returns a newly constructed row on every call.
	/// Overloads such as GetRowLookupNip, GetRowLookupUnitkey, GetRowLookupUnitkeyJurnal and
	/// GetRowLookupUrusan fill in default arguments and delegate to one fuller version, so a
	/// behaviour change belongs in that fuller version.
	/// </summary>
	public class ParameterRowValid49
	{
		/// <summary>The Jenis of an account, by the first digits of its code.</summary>
		public enum JenisREKEnum { PEMBIAYAAN_PENGELUARAN = 62 }

		/// <summary>
		/// Because it is static, a single BendControl is created when the type is initialised and
		/// is shared by every caller in the application domain.
		/// </summary>
		protected static BendControl _cBend = new BendControl();
		/// <summary>
		/// Picks from stmt LookupBkusp2d. Nobkuskpd fills both the first display slot and the third
		/// (key) slot. Besides the '{0}','{1}','{2}' script arguments, the URL carries a fourth
		/// placeholder, {3}, after PARC_Unitkey.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBkusp2d(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nobkuskpd","Tglbkuskpd", "Nobkuskpd"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"BKU SP2D", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkusp2d&RET_Nobkuskpd=1&RET_Tglbkuskpd=2&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			// entry works in both places: entry true turns off the third flag and AllowRefresh,
			// and entry false turns both on.
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same properties, widths, flags and PARC_Unitkey placeholder as GetRowLookupBkusp2d. Only
		/// the stmt name LookupBkusts and the caption differ.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBkusts(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nobkuskpd","Tglbkuskpd", "Nobkuskpd"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"BKU STS", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkusts&RET_Nobkuskpd=1&RET_Tglbkuskpd=2&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Shows Uraian at width 30 and Kdjnsset at width 65, with the second flag false; the key
		/// slot reuses Kdjnsset. There is no entry argument, so refresh is switched on
		/// unconditionally.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupJset(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Uraian","Kdjnsset", "Kdjnsset"},
				new int[] {30, 65, 0},
				new bool[] {true, false, true},
				"Jenis Rekening", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupJset&RET_NMJNSSET=1&RET_KDJNSSET=2&PKRET_KDJNSSET=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = true;
			return pr; 
		}
		/// <summary>
		/// Same layout as GetRowLookupJset, with Idxkode in place of Kdjnsset and stmt
		/// LookupIdxkode; the caption text is identical to the Jset row.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupZkode(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Uraian","Idxkode", "Idxkode"},
				new int[] {30, 65, 0},
				new bool[] {true, false, true},
				"Jenis Rekening", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupIdxkode&RET_Uraian=1&RET_Idxkode=2&PKRET_Idxkode=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = true;
			return pr; 
		}
		/// <summary>
		/// Userid fills both the first and the key slots. Only '{0}' and '{1}' are passed to
		/// jsOpenLookUp2, and the URL has no PKRET_ entry.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUserskpd(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Userid","Nama", "Userid"},
				new int[] {15, 70, 0},
				new bool[] {true, false, true},
				"User", "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupUser&RET_Userid=1&RET_Nama=3'," +
				"'{0}','{1}')");
			pr.AllowRefresh = true;
			return pr; 
		}
		/// <summary>
		/// Unlike GetRowLookupUserskpd, the key slot is Kdunit, named in the URL as PKRET_Kdunit=0,
		/// and three script arguments go to jsOpenLookUp3 for stmt LookupUserkeg.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUserkeg(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Userid","Nama", "Kdunit"},
				new int[] {15, 70, 0},
				new bool[] {true, false, true},
				"User", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupUserkeg&RET_Userid=1&RET_Nama=2&PKRET_Kdunit=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = true;
			return pr; 
		}
		/// <summary>
		/// Identical to GetRowLookupUserkeg except for stmt LookupUserskpkd.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUserskpkd(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Userid","Nama", "Kdunit"},
				new int[] {15, 70, 0},
				new bool[] {true, false, true},
				"User", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupUserskpkd&RET_Userid=1&RET_Nama=2&PKRET_Kdunit=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = true;
			return pr; 
		}
		/// <summary>
		/// Lists Uraiankode and Idxkode with widths 30 and 0 against stmt LookupIdxkode2, and
		/// passes two script arguments to jsOpenLookUp2.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupZkode2(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Uraiankode","Idxkode"},
				new int[] {30, 0},
				new bool[] {true, false, true},
				"Jenis Rekening", "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupIdxkode2&RET_Uraiankode=1&RET_Idxkode=2'," +
				"'{0}','{1}')");
			pr.AllowRefresh = true;
			return pr; 
		}
		/// <summary>
		/// Only Uraian and Kdtahap are listed. Kdtahap has width 0 and is named PKRET_Kdtahap=0 in
		/// the URL, while Uraian is RET_Uraian=1.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKdtahap(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Uraian", "Kdtahap"},
				new int[] {40, 0},
				new bool[] {true, false, true},
				"Tahapan", "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupKdtahap&RET_Uraian=1&PKRET_Kdtahap=0'," +
				"'{0}','{1}')");
			pr.AllowRefresh = true;
			return pr; 
		}
		/// <summary>
		/// All three flags are true whatever entry is; entry only switches AllowRefresh off.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupIdfung(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdfung","Nmfung", "Idfung"},
				new int[] {15, 70, 0},
				new bool[] {true, true, true},
				"Fungsi", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupFungsi&RET_Kdfung=1&RET_Nmfung=2&PKRET_Idfung=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The URL carries two filter placeholders, {3} for PARC_Mtgkey and {4} for PARC_Flag. The
		/// quote at the start of the last literal closes the URL before the three script arguments.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupIdstdhargar(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nmstd","Hrgsat" , "Idstdharga"},
				new int[] {35, 50, 0},
				new bool[] {true, true, true},
				"Standar Harga", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupIdstdhargar&RET_Nmstd=1&RET_Hrgsat=2&PKRET_Idstdharga=0&PARC_Mtgkey={3}" +
				"&PARC_Flag={4}" +
        "','{0}','{1}','{2}')");
			// AllowEmpty is set to true unconditionally. Apart from the Nip, unit and Urusan
			// builders, no other builder here sets it.
			pr.AllowEmpty = true;
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Defaults unchanged to false, so the third flag and AllowRefresh are both on.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNip(System.Web.HttpContext page, IDataControl dc)
		{
			return GetRowLookupNip(page, dc, false);		
		}
		/// <summary>
		/// unchanged drives the third flag and AllowRefresh inversely: unchanged true gives false
		/// for both. {3} after PARC_Unitkey is a filter placeholder beyond the three script
		/// arguments.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNip(System.Web.HttpContext page, IDataControl dc, bool unchanged)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nip","Nama", "Nip"},
				new int[] {35, 50, 0},
				new bool[] {true, true, !unchanged},
				"Pegawai", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupNip&RET_Nip=1&RET_Nama=2&PKRET_Nip=0&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !unchanged;
			return pr; 
		}
		/// <summary>
		/// Lists Jns_bend and Urai_bend only. The URL has no PKRET_ entry and passes two script
		/// arguments to jsOpenLookUp2.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupJbend(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Jns_bend","Urai_bend"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Jenis Bend", "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupJbend&RET_Jns_bend=1&RET_Urai_bend=2'," +
				"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Matches GetRowLookupNip(page, dc, unchanged) except for stmt LookupNipByKdunit and the
		/// filter name PARC_Unitkeyskpd, which replaces PARC_Unitkey.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNipByKdunit(System.Web.HttpContext page, IDataControl dc, bool unchanged)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nip","Nama", "Nip"},
				new int[] {35, 50, 0},
				new bool[] {true, true, !unchanged},
				"Pegawai", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupNipByKdunit&RET_Nip=1&RET_Nama=2&PKRET_Nip=0&PARC_Unitkeyskpd={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !unchanged;
			return pr; 
		}
		/// <summary>
		/// Uses widths 15/70 instead of the 35/50 of the other Nip rows, and filters by
		/// PARC_Nodoklkp={3}. entry turns off both the third flag and refresh.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNipUjilkp(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nip","Nama", "Nip"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Pegawai", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupNipUjilkp&RET_Nip=1&RET_Nama=2&PKRET_Nip=0&PARC_Nodoklkp={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// entry defaults to false. Unlike GetRowLookupUnitkey, this builder reads no session data
		/// and writes nothing into dc; it only opens stmt LookupDaftunitjkn.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkeySUB(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdunit","Nmunit","Unitkey"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Puskesmas", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupDaftunitjkn&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Shares stmt LookupNipByKdunit with GetRowLookupNipByKdunit but has no PARC_ filter
		/// placeholder, and it calls jsOpenLookUp3 with three arguments.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNipAll(System.Web.HttpContext page, IDataControl dc, bool unchanged)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nip","Nama", "Nip"},
				new int[] {35, 50, 0},
				new bool[] {true, true, !unchanged},
				"Pegawai", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupNipByKdunit&RET_Nip=1&RET_Nama=2&PKRET_Nip=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !unchanged;
			return pr; 
		}
		/// <summary>
		/// Builds the ordinary Nip row and then overrides only AllowEmpty. All other settings stay
		/// as GetRowLookupNip(page, dc, unchanged) left them.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNip(System.Web.HttpContext page, IDataControl dc, bool unchanged, bool allowEmpty)
		{
			ParameterRowLookup2 pr = GetRowLookupNip(page, dc, unchanged);
			pr.AllowEmpty = allowEmpty;
			return pr; 
		}
		/// <summary>
		/// Entry point of the unit chain. It passes unchanged=false, then allowEmpty=false, then
		/// skpkd=false, and ends in the seven-argument overload with props Kdunit/Nmunit/Unitkey
		/// and isReport 0.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkey(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = GetRowLookupUnitkey(page, dc, false);
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupUnitkey(System.Web.HttpContext page, IDataControl dc, bool unchanged)
		{
			ParameterRowLookup2 pr = GetRowLookupUnitkey(page, dc, unchanged, false);
			return pr; 
		}
		/// <summary>
		/// Goes straight to the seven-argument overload with allowEmpty and skpkd false and
		/// isReport 1. It otherwise matches GetRowLookupUnitkey(page, dc, unchanged).
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkeyRpt(System.Web.HttpContext page, IDataControl dc, bool unchanged)
		{
			ParameterRowLookup2 pr = GetRowLookupUnitkey(page, dc, unchanged, false, false,new string[]{"Kdunit","Nmunit",
				"Unitkey"},1);
			return pr; 
		}
		/// <summary>
		/// Routes to the SKPD builder with the Kdunitskpd/Nmunitskpd/Unitkeyskpd properties. Any
		/// session unit is therefore written into those properties rather than the plain unit ones.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkeyUk(System.Web.HttpContext page, IDataControl dc, bool unchanged = false)
		{
			ParameterRowLookup2 pr = GetRowLookupUnitkeySKPD(page, dc, unchanged, new string[]{"Kdunitskpd","Nmunitskpd",
				"Unitkeyskpd"});
			return pr; 
		}
		/// <summary>
		/// Adds skpkd=false and continues down the chain, so the session unit, not the SKPKD unit,
		/// drives what is written into dc.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkey(System.Web.HttpContext page, IDataControl dc, bool unchanged, bool allowEmpty)
		{
			return GetRowLookupUnitkey(page, dc, unchanged, allowEmpty, false);
		}
		/// <summary>
		/// allowEmpty defaults to false; the chain continues through the four-argument overload
		/// with skpkd false.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkeyJurnal(System.Web.HttpContext page, IDataControl dc, bool unchanged)
		{
			ParameterRowLookup2 pr = GetRowLookupUnitkeyJurnal(page, dc, unchanged, false);
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupUnitkeyJurnal(System.Web.HttpContext page, IDataControl dc, bool unchanged, bool allowEmpty)
		{
			return GetRowLookupUnitkeyJurnal(page,dc,unchanged,allowEmpty,false);
		}
		/// <summary>
		/// A reduced form of the seven-argument GetRowLookupUnitkey. Whenever it writes, it targets
		/// the fixed Unitkey/Kdunit/Nmunit properties. It never consults idxkode, the menu or
		/// Option.Mode, and it uses the Query=All tree command in every case.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkeyJurnal(System.Web.HttpContext page, IDataControl dc, bool unchanged, bool allowEmpty, bool skpkd)
		{
      // status stays true unless skpkd is false and a session unit is present; in that case it
      // takes the admin flag.
      bool status = true;
			if(!skpkd)
			{
				if(page.Session["Daftunit"]!= null)
				{
					status = CoreNET.Common.UI.ConstantUI.StatusAdmin;
					DaftunitControl cDaftunit = (DaftunitControl)page.Session["Daftunit"];
						// The session unit overwrites any unit value dc already held. This happens
						// before the row is constructed, so the row is built over the overwritten
						// values.
						dc.SetValue("Unitkey",cDaftunit.Unitkey);
						dc.SetValue("Kdunit",cDaftunit.Kdunit);
						dc.SetValue("Nmunit", cDaftunit.Nmunit);
				}
			}
			string cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
				"'{0}','{1}', '{2}')";
			// Third flag: when allowEmpty is true it equals status; when allowEmpty is false it is
			// true only if status is true and unchanged is false. Example: unchanged=false,
			// allowEmpty=false and a non-admin with a session unit (status false) gives false.
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdunit","Nmunit","Unitkey"},
				new int[] {15, 70, 0},
				new bool[] {true, true, (unchanged || !status) && !allowEmpty? false :status},
				"Unit Organisasi", cmd);
			pr.AllowEmpty = allowEmpty;
			pr.AllowRefresh = !unchanged;
			pr.Hint = "Klik tombol lookup untuk memilih unit organisasi!";
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupUnitkey(System.Web.HttpContext page, IDataControl dc, bool unchanged, bool allowEmpty, bool skpkd)
		{
			return GetRowLookupUnitkey(page, dc, unchanged, allowEmpty, skpkd, new string[]{"Kdunit","Nmunit",
				"Unitkey"},0);
		}
		public static ParameterRowLookup2 GetRowLookupUnitkeyRpt(System.Web.HttpContext page, IDataControl dc, bool unchanged, bool allowEmpty, bool skpkd)
		{
			return GetRowLookupUnitkey(page, dc, unchanged, allowEmpty, skpkd, new string[]{"Kdunit","Nmunit",
				"Unitkey"},1);
		}
		
		/// <summary>
		/// Decides which unit dc starts with and which Daftunit tree query the popup opens. It
		/// reads the current key from props[2], looks up the SKPKD unit and copies unit values into
		/// dc. It then derives idxkode from dc and the kode request value, chooses the command by
		/// idxkode, menu and settings, and finally computes the third flag. The Rpt overloads pass
		/// 1 for isReport, the others 0.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkey(System.Web.HttpContext page, IDataControl dc, bool unchanged, bool allowEmpty, bool skpkd, string[] props,int isReport)
		{
			// status starts true and is lowered by the branches below. Only the standard-group
			// rule near the end raises it again before it feeds the third flag.
			bool status = true;
			// Session["DataUser"] is expected to hold a WebuserControl. cUser.Unitkey is
			// dereferenced before the row is built, so a missing entry ends in a
			// NullReferenceException there.
			WebuserControl cUser = (WebuserControl)page.Session["DataUser"];
			string userName = (string)dc.GetProperty(props[2]).GetValue(dc, null);
			// A null key falls back to the user's own unit, and a null user unit becomes an empty
			// string. From here on userName is non-null.
			if(userName == null)
			{
				userName = cUser.Unitkey==null?"": cUser.Unitkey.Trim();
			}

			// skpkd_unitkey stays null when GetSKPKD returns null. In that case the comparison
			// below treats every non-null userName as different from it.
			DaftunitControl skpkd_unit = PemdaControl.GetSKPKD(page);
			string skpkd_unitkey = skpkd_unit == null ? null : skpkd_unit.Unitkey;

			// idxkode keeps -1 only if neither dc nor the request supplies a value in the reads
			// below.
			int idxkode = -1;
			if(!skpkd)
			{
				// Without a session unit on this path, nothing is written into dc and status stays
				// true.
				if(page.Session["Daftunit"]!= null)
				{
					// With a session unit, the admin flag decides status, so non-admins carry a
					// false status from here.
					status = CoreNET.Common.UI.ConstantUI.StatusAdmin;
					DaftunitControl cDaftunit = (DaftunitControl)page.Session["Daftunit"];
					// When the current key differs from the SKPKD key, the session unit goes into
					// the caller's props names. When it matches, the session unit goes into the
					// fixed Unitkey/Kdunit/Nmunit names instead.
					if(userName != skpkd_unitkey && userName != null)
					{
						dc.SetValue(props[2],cDaftunit.Unitkey);
						dc.SetValue(props[0],cDaftunit.Kdunit);
						dc.SetValue(props[1], cDaftunit.Nmunit);
					}
					else
					{
						dc.SetValue("Unitkey",cDaftunit.Unitkey);
						dc.SetValue("Kdunit",cDaftunit.Kdunit);
						dc.SetValue("Nmunit", cDaftunit.Nmunit);
						// If reading Idxkode throws, the exception is discarded and idxkode keeps
						// -1.
						try
						{
							idxkode = (int)dc.GetProperty("Idxkode").GetValue(dc, null);
						}
						catch(Exception){};
						// Bit 0 of Option.Mode together with idxkode 6 also copies the session
						// unit into the props names, so both the fixed and the caller's properties
						// carry it. With props at their defaults, both writes hit the same three
						// properties.
						if((Option.Mode & 1) == 1 && idxkode == 6)
						{
							dc.SetValue(props[2],cDaftunit.Unitkey);
							dc.SetValue(props[0],cDaftunit.Kdunit);
							dc.SetValue(props[1], cDaftunit.Nmunit);
						}
					}
				}
			}
			else
			{
				DaftunitControl cDaftunit = (DaftunitControl)page.Session["Daftunit"];
				// status is forced false, and with status false the third flag is false whatever
				// unchanged and allowEmpty are. Only the empty-unit standard-group rule near the
				// end can set status back to true.
				status = false;
				DaftunitControl skpkd_Daftunit = PemdaControl.GetSKPKD(page);
				// Admins get the SKPKD unit when GetSKPKD finds one. Otherwise, because status was
				// just set false, the inner test takes the branch that blanks all three unit
				// properties. Non-admins get the SKPKD unit's values.
				if(CoreNET.Common.UI.ConstantUI.StatusAdmin)
				{
					if(skpkd_Daftunit != null)
					{
						dc.SetValue("Unitkey",skpkd_Daftunit.Unitkey);
						dc.SetValue("Kdunit",skpkd_Daftunit.Kdunit);
						dc.SetValue("Nmunit", skpkd_Daftunit.Nmunit);
					}
					else
					{
						if(status == true)
						{
							dc.SetValue("Unitkey",cDaftunit.Unitkey);
							dc.SetValue("Kdunit",cDaftunit.Kdunit);
							dc.SetValue("Nmunit", cDaftunit.Nmunit);
						}
						else
						{
							dc.SetValue("Unitkey","");
							dc.SetValue("Kdunit","");
							dc.SetValue("Nmunit", "");
						}
					}
				}
				else
				{
					dc.SetValue("Unitkey",skpkd_Daftunit.Unitkey);
					dc.SetValue("Kdunit",skpkd_Daftunit.Kdunit);
					dc.SetValue("Nmunit", skpkd_Daftunit.Nmunit);
				}
			}
			// Default command: the Daftunit tree with Level=D and Query=All. It stands when no
			// switch case replaces it, or when an exception is thrown before a case assigns cmd.
			string cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
				"'{0}','{1}', '{2}')";
			try
			{
				// Idxkode is read again, this time by reflection on dc's runtime type, and
				// replaces any value from the branch above; a failure is discarded.
				try
				{
					idxkode = (int)dc.GetType().GetProperty("Idxkode").GetValue(dc, null);
				}
				catch(Exception){};
				// A kode request value overrides both reads. A missing kode makes ToString throw
				// on null, and a non-numeric one makes int.Parse throw; either is discarded and
				// the previous idxkode kept.
				try
				{
					idxkode = int.Parse(page.Request["kode"].ToString());
				}
				catch(Exception){};
				// The cases key off the Session["MENU"] text "anggaran", WebsetControl settings
				// compared with "Y", Option.Mode bits or the id request value. A missing MENU or
				// id entry throws inside the switch, and the outer catch swallows it, leaving cmd
				// as it was.
				switch(idxkode)
				{
					// With MENU "anggaran" and both subunit and ukpendptn set to "Y", the query
					// becomes AllUnit. Every other path writes the Query=All command again.
					case (int)Constant.Idxkode.DPA:
					{
						if(page.Session["MENU"].ToString() == "anggaran")
						{
							if(WebsetControl.GetValset(page,"subunit").Equals("Y") && WebsetControl.GetValset(page,"ukpendptn").Equals("Y"))
							{
								cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=AllUnit&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
									  "'{0}','{1}', '{2}')";
							} else {
								cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
									  "'{0}','{1}', '{2}')";
							}
						} else {
							cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
								"'{0}','{1}', '{2}')";
						}
						break;
					}	
					// Under "anggaran" with subunit and ukrtl both "Y", the query is AllUnitLs
					// with Detil=4. Otherwise it is Sub01, whose URL also drops RET_Type=3.
					case (int)Constant.Idxkode.DPAL:
					{
						if(page.Session["MENU"].ToString() == "anggaran")
						{
							if(WebsetControl.GetValset(page,"subunit").Equals("Y") && WebsetControl.GetValset(page,"ukrtl").Equals("Y"))
							{
								cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Detil=4&Query=AllUnitLs&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
									  "'{0}','{1}', '{2}')";
							}
							else
							{
								cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=Sub01&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
									  "'{0}','{1}', '{2}')";
							}
						} else {
							cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=Sub01&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
								"'{0}','{1}', '{2}')";
						}
						break;
					}
					// "anggaran" selects AllUnit and any other menu selects All; no Webset setting
					// is checked.
					case (int)Constant.Idxkode.SPJ:
					{
						if(page.Session["MENU"].ToString() == "anggaran")
						{
							cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=AllUnit&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
								  "'{0}','{1}', '{2}')";
						} else {
							cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
								"'{0}','{1}', '{2}')";
						}
						break;
					}
                    // Tested in order. An id request value starting with 30501 or 35009, then bit
                    // 0 of Option.Mode, both give Query=All. Bit 2 (value 4) gives Sub01 under
                    // "anggaran" and Level=3 Query=Ls otherwise; with neither bit set, the result
                    // is Level=3 Query=Ls. Example: Mode 5 has bit 0 set, so it takes Query=All
                    // before bit 2 is tested.
                    case (int)Constant.Idxkode.BK:
                    {
                        if (page.Request["id"].StartsWith("30501") || page.Request["id"].StartsWith("35009"))
                        {
                            cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
                              "'{0}','{1}', '{2}')";
                        }
                        else if ((Option.Mode & 1) == 1)
                        {
                            cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
                                  "'{0}','{1}', '{2}')";
                        }
                        else if ((Option.Mode & 4) == 4)
                        {
                            if(page.Session["MENU"].ToString() == "anggaran")
                            {
                                cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=Sub01&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
                                      "'{0}','{1}', '{2}')";
                            }
                            else
                            {
                                cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=3&Query=Ls&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
                                      "'{0}','{1}', '{2}')";
                            }
                        }
                        else
                        {
                            cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=3&Query=Ls&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
                                  "'{0}','{1}', '{2}')";
                        }
                        break;
                    }
                    // Level=3 with Query=Ls, with no menu, setting or mode check.
                    case (int)Constant.Idxkode.DO:
                    {
								cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=3&Query=Ls&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
									"'{0}','{1}', '{2}')";
                        break;
                    }
                    // Like DPAL, except that under "anggaran" only the subunit setting needs to be
                    // "Y" for AllUnitLs with Detil=4. Otherwise the query is Sub01.
                    case (int)Constant.Idxkode.DPPA:
                    {
                        if(page.Session["MENU"].ToString() == "anggaran")
                        {
							if(WebsetControl.GetValset(page,"subunit").Equals("Y") )
							{
								cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Detil=4&Query=AllUnitLs&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
									"'{0}','{1}', '{2}')";
							}
							else
							{
								cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=Sub01&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
									"'{0}','{1}', '{2}')";
							}							
						} else {
							cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=Sub01&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
								"'{0}','{1}', '{2}')";
						}
                        break;
                    }
					// "anggaran" gives Query=All. Otherwise a useruk setting of "Y" gives AllUnit,
					// and anything else gives All.
					default:
					{
						if(page.Session["MENU"].ToString() == "anggaran")
						{
							cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
								"'{0}','{1}', '{2}')";
						} else if(WebsetControl.GetValset(page,"useruk").Equals("Y"))
						{
							cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=AllUnit&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
								"'{0}','{1}', '{2}')";
						}
						else {
							cmd = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
								"'{0}','{1}', '{2}')";
						}
						break;
					}
                }
			}
            catch(Exception)
			{
                
			};

			// A null props is replaced with the default names before it is handed to the row
			// constructor.
			if(props==null)
			{
				props = new string[]{"Kdunit","Nmunit","Unitkey"};			
			}
			// A user with an empty Unitkey who is in a standard group gets status back to true.
			// The third flag is then true unless unchanged is true and allowEmpty false.
			if(cUser.Unitkey == "" && Utility49.IsStandarGroup(page))
			{
				status = true;
			}
			// Third flag equals status when allowEmpty is true, and status && !unchanged when
			// allowEmpty is false. Example: admin (status true), unchanged=true, allowEmpty=false
			// gives false; the same inputs with allowEmpty=true give true.
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				props,
				new int[] {15, 70, 0},
				new bool[] {true, true, (unchanged || !status) && !allowEmpty? false :status},
				"Unit Organisasi", cmd);
			pr.AllowEmpty = allowEmpty;
			pr.AllowRefresh = !unchanged;
			pr.Hint = "Klik tombol lookup untuk memilih unit organisasi!";
			return pr; 
		}
		/// <summary>
		/// Uses the default Kdunit/Nmunit/Unitkey names.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkeySKPD(System.Web.HttpContext page, IDataControl dc, bool unchanged)
		{
			return GetRowLookupUnitkeySKPD(page, dc, unchanged, new string[] {"Kdunit","Nmunit","Unitkey"});
		}
		/// <summary>
		/// Simpler than GetRowLookupUnitkey: there is no SKPKD check and no idxkode switch, the
		/// command is the Query=All tree, and the third flag is just status.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitkeySKPD(System.Web.HttpContext page, IDataControl dc, bool unchanged, string[] props)
		{
			// Without a session unit, status is !unchanged. With one, it becomes the admin flag no
			// matter what unchanged is.
			bool status = !unchanged;
			string unitkey = (string)dc.GetProperty(props[2]).GetValue(dc, null);
			if(page.Session["Daftunit"]!= null)
			{
				status = CoreNET.Common.UI.ConstantUI.StatusAdmin;
				DaftunitControl cDaftunit = (DaftunitControl)page.Session["Daftunit"];
				// The session unit overwrites the values of the three props in dc.
				dc.SetValue(props[2],cDaftunit.Unitkey);
				dc.SetValue(props[0],cDaftunit.Kdunit);
				dc.SetValue(props[1], cDaftunit.Nmunit);
			}
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				props,
				new int[] {15, 70, 0},
				new bool[] {true, true, status},
				"Unit Organisasi", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'," +
				"'{0}','{1}', '{2}')");
			// Refresh is switched on whatever unchanged is.
			pr.AllowRefresh = true;
			pr.Hint = "Klik tombol lookup untuk memilih unit organisasi!";
			return pr; 
		}
		/// <summary>
		/// status is a local set to true and never changed, so the third flag is on; refresh is
		/// explicitly off. The tree is Jprioritas at Level=0 with Query=Priokeg.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupPriokeg(System.Web.HttpContext page, IDataControl dc)
		{
			bool status = true;
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdprio","Nmprio", "Priokey"},
				new int[] {15, 70, 0},
				new bool[] {true, true, status},
				"Prioritas", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Priokey&key2=Kdprio&key3=Nmprio&key0=Jprioritas&key4=Type&Level=0&Query=Priokeg&RET_Kdprio=1&RET_Nmprio=2&PKRET_Priokey=0'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = false;
			pr.Hint = "Klik tombol lookup untuk memilih Jenis Prioritas!";
			return pr; 
		}
		/// <summary>
		/// allowEmpty defaults to false; unchanged defaults to false.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUrusan(System.Web.HttpContext page, IDataControl dc, bool unchanged = false)
		{
			ParameterRowLookup2 pr = GetRowLookupUrusan(page,dc,unchanged, false);
			return pr;
		}
		/// <summary>
		/// Third flag: true when unchanged is false, otherwise equal to allowEmpty. Example:
		/// unchanged=true with allowEmpty=false gives false, and with allowEmpty=true gives true.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUrusan(System.Web.HttpContext page, IDataControl dc, bool unchanged, bool allowEmpty)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdunit","Nmunit","Unitkey"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !unchanged? true:allowEmpty},
				"Urusan", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupUrusan&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowEmpty = allowEmpty;
			pr.AllowRefresh = !unchanged;
			return pr; 
		}
		/// <summary>
		/// Sets neither AllowRefresh nor AllowEmpty, so both stay as the constructor left them.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupJposting(System.Web.HttpContext page, IDataControl dc, bool unchanged)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdposting","Nmposting", "Kdposting"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !unchanged},
				"Jenis Perhitungan", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupJposting&RET_Kdposting=1&RET_Nmposting=2&PKRET_Kdposting=0'," +
				"'{0}','{1}','{2}')");
			return pr; 
		}
		/// <summary>
		/// Filters stmt LookupKpa by PARC_Unitkeyuk={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKpa(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nip","Nama", "Nip"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"KPA", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupKpa&RET_Nip=1&RET_Nama=2&PKRET_Nip=0&PARC_Unitkeyuk={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The third flag is fixed at true; entry only changes AllowRefresh.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKdakas(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdakas","Nmakas", "Kdakas"},
				new int[] {15, 70, 0},
				new bool[] {true, true, true},
				"Jenis Arus Kas", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupKdakas&RET_Kdakas=1&RET_Nmakas=2&PKRET_Kdakas=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same layout as GetRowLookupJset (widths 30/65, second flag false) over Nmjnsstd and
		/// Kdjnsstd.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupJstandar(System.Web.HttpContext page, IDataControl dc)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nmjnsstd","Kdjnsstd", "Kdjnsstd"},
				new int[] {30, 65, 0},
				new bool[] {true, false, true},
				"Jenis Standar", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupJstandar&RET_Nmjnsstd=1&RET_Kdjnsstd=2&PKRET_Kdjnsstd=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = true;
			return pr; 
		}
		/// <summary>
		/// Kdbukti fills both the first and key slots. The URL has no PKRET_ entry and passes two
		/// script arguments.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKdbukti(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdbukti","Nmbukti", "Kdbukti"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Jenis Bukti", "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupKdbukti&RET_Kdbukti=1&RET_Nmbukti=2'," +
				"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Treasurer lookup whose third flag, newEntry, depends on admin status, the bendppkd
		/// setting and whether dc's Unitkey equals the SKPKD unit key. The URL filters by
		/// PARC_Bend={3} and PARC_Unitkey={4}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBend(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{

            // bend_NIP starts empty and is not reassigned below, so its test never makes the
            // condition true on its own.
            string bend_NIP = "";
			WebuserControl cUser = (WebuserControl)page.Session["DataUser"];
			DaftunitControl skpkd_unit = PemdaControl.GetSKPKD(page);
			string thispage_Unitkey = skpkd_unit == null ? null : skpkd_unit.Unitkey;

			// Read by reflection on dc's runtime type outside any try block, so dc needs a
			// readable Unitkey property.
			string rowUnit = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);

			try
			{
                int idxkode = 0;
                try
                {
                    idxkode = (int)dc.GetType().GetProperty("Idxkode").GetValue(dc, null);
                }
                catch (Exception) { };
                
                string bend_Jenis = (string)dc.GetType().GetProperty("Jns_bend").GetValue(dc, null);
			}
			catch(Exception){};
			// cetakmode is true only when the bendppkd setting equals "Y".
			bool cetakmode = WebsetControl.GetValset(page,"bendppkd").Equals("Y");
			bool newEntry = true;
			// newEntry stays true for admins, and also when entry is false and rowUnit differs
			// from the SKPKD key. Otherwise a non-admin gets cetakmode && rowUnit == SKPKD key.
			// Example: a non-admin with entry true and a row unit other than the SKPKD unit gets
			// false. If no SKPKD unit exists and dc's Unitkey is null, the two nulls compare
			// equal.
			if(entry || !bend_NIP.Equals("") || rowUnit == thispage_Unitkey)
			{
				if(CoreNET.Common.UI.ConstantUI.StatusAdmin==false)
				{
					newEntry = cetakmode && rowUnit == thispage_Unitkey;
				}
			}
			
			
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nip","Nama", "Keybend"},
				new int[] {15, 70, 0},
				new bool[] {true, true, newEntry },
				"Bendahara", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupBend&RET_Nip=1&RET_Nama=2&PKRET_Keybend=0&PARC_Bend={3}&PARC_Unitkey={4}'," +
				"'{0}','{1}','{2}','{3}')");
			// entry drives AllowRefresh directly, but it reaches the third flag only through the
			// non-admin rule above.
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// No session or settings logic here; the third flag is simply !entry. It shows Nipb/Namab
		/// from stmt LookupBend_4KPA with the same PARC_Bend and PARC_Unitkey placeholders as
		/// GetRowLookupBend.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBend4KPA(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nipb","Namab", "Keybend"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Bendahara", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupBend_4KPA&RET_Nipb=1&RET_Namab=2&PKRET_Keybend=0&PARC_Bend={3}&PARC_Unitkey={4}'," +
				"'{0}','{1}','{2}','{3}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The key slot holds Ket, named RET_Ket=3 in the URL. PARC_Kode={3} is the filter
		/// placeholder.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKddok(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kddok","Nmdok", "Ket"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Dokumen", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupDaftdok&RET_Kddok=1&RET_Nmdok=2&RET_Ket=3&PARC_Kode={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Works on the Kdunituk/Nmunituk/Unitkeyuk properties and filters by PARC_Kdunit={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitKerja(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdunituk","Nmunituk", "Unitkeyuk"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Unit Kerja", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupUnitkerja&RET_Kdunituk=1&RET_Nmunituk=2&PKRET_Unitkeyuk=0&PARC_Kdunit={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Works on the plain Kdunit/Nmunit/Unitkey properties and filters stmt LookupUnitkerjauk
		/// by PARC_Kdunitskpd={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupUnitKerjaRask(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdunit","Nmunit", "Unitkey"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Unit Kerja", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupUnitkerjauk&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0&PARC_Kdunitskpd={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Filters stmt LookupMpgrm by PARC_Unitkey={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupIdprgrm(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nuprgrm","Nmprgrm", "Idprgrm"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Program", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupMpgrm&RET_Nuprgrm=1&RET_Nmprgrm=2&PKRET_Idprgrm=0&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Uses widths 45/45, which sum to 90 rather than the 85 that most rows here use.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKdpajak(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdpajak","Nmpajak", "Pjkkey"},
				new int[] {45, 45, 0},
				new bool[] {true, true, !entry},
				"Pajak", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupKdpajak&RET_Kdpajak=1&RET_Nmpajak=2&PKRET_Pjkkey=0'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same properties as GetRowLookupIdprgrm, but stmt LookupPgrmunit takes two filters, {3}
		/// and {4}, and the row carries a hint.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupPgrmunit(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nuprgrm","Nmprgrm", "Idprgrm"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Program", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupPgrmunit&RET_Nuprgrm=1&RET_Nmprgrm=2&PKRET_Idprgrm=0&PARC_Unitkey={3}&PARC_Kdtahap={4}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			pr.Hint = "Klik tombol lookup untuk memilih program unit!";
			return pr; 
		}
		/// <summary>
		/// Tree over key0=Pgrmunit with Query=Unitkey. key5 repeats Type, and the URL has no RET_
		/// or PKRET_ parameters.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupPgrmunitTree(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nuprgrm","Nmprgrm", "Idprgrm"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Program FIlter TU", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Pgrmunit&key1=Idprgrm&key2=Nuprgrm&key3=Nmprgrm&key4=Type&key5=Type&Level=D&Query=Unitkey'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			pr.Hint = "Klik tombol lookup untuk memilih program unit!";
			return pr; 
		}
		/// <summary>
		/// Kdperspektif fills both the first and key slots, and the URL has no PKRET_ entry.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKdperspektif(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdperspektif","Nmperspektif", "Kdperspektif"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Perspektif", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupKdperspektif&RET_Ket=3&RET_Nmperspektif=2&RET_Kdperspektif=1'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The key slot holds Cabang, and the URL names RET_Akbank=3 for the third returned field.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKdbank(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdbank","Nmbank", "Cabang"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Bank", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupDaftbank&RET_Akbank=3&RET_Nmbank=2&RET_Kdbank=1'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The third slot is Ketkelola, named RET_Ketkelola=3 in the URL, with no PKRET_ entry.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupJkelola(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdkelola","Nmkelola", "Ketkelola"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Jenis Kelola", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupJkelola&RET_Kdkelola=1&RET_Nmkelola=2&RET_Ketkelola=3'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Calls jsOpenLookUp7 with four filter placeholders, {3} to {6}, for Unitkey, Kdkegunit,
		/// Nospj and Idxkode.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangRpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rekening", "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupMatangRpt&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}" +
				"&PARC_Nospj={5}&PARC_Idxkode={6}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same filters as GetRowLookupMatangRpt. The key slot is KdperdObjek, while the URL still
		/// names PKRET_Mtgkey.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKdperdObjekRpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "KdperdObjek"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rekening", "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupKdperdObjekRpt&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}" +
				"&PARC_Nospj={5}&PARC_Idxkode={6}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Tree over Matangnrc with Query=All, whereas GetRowLookupMatangnrc uses Query=Kas on the
		/// same tree.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupAllMatangnrc(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Neraca", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangnrc&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupMatangnrc(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Neraca", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangnrc&key4=Type&Level=D&Query=Kas'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Uses the same tree URL as GetRowLookupAllMatangnrc. The row works on
		/// Kdpern/Nmpern/Mtgkeynrc while the tree keys stay Mtgkey/Kdper/Nmper.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangnrc2(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdpern","Nmpern", "Mtgkeynrc"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Neraca", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangnrc&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Tree over key0=Matangd with Query=All.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangd(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Pendapatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangd&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Tree over key0=Matangr with Query=LookupR; GetRowLookupMatangrtl511 differs only in
		/// Query=LookupRtl511.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangr(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Belanja", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangr&key4=Type&Level=D&Query=LookupR'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupMatangrtl511(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Belanja", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangr&key4=Type&Level=D&Query=LookupRtl511'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Tree over key0=Matangb with Query=Otokorolarib.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangb(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Pembiayaan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangb&key4=Type&Level=D&Query=Otokorolarib'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// SelectAll=1 is added to the tree URL here and in the Tupr and Tupb variants; this one
		/// uses Query=Tupd on Matangd.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangTupd(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Pendapatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangd&key4=Type&Level=D&Query=Tupd&SelectAll=1'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Query=Tupr on Matangr, with SelectAll=1.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangTupr(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Belanja", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangr&key4=Type&Level=D&Query=Tupr&SelectAll=1'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Query=Tupb on Matangb, with SelectAll=1.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangTupb(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. Pembiayaan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangb&key4=Type&Level=D&Query=Tupb&SelectAll=1'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The three LRA builders share the Kdperlra/Nmperlra/Mtgkeylra properties and Query=All.
		/// They differ only in key0 (Matangdlra, Matangrlra, Matangblra) and caption.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangdlra(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdperlra","Nmperlra", "Mtgkeylra"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. LRA Pendapatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangdlra&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupMatangrlra(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdperlra","Nmperlra", "Mtgkeylra"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. LRA Belanja", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangrlra&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupMatangblra(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdperlra","Nmperlra", "Mtgkeylra"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. LRA Pembiayaan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangblra&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The three LAK builders follow the same pattern with the Kdperlak/Nmperlak/Mtgkeylak
		/// properties and key0 Matangdlak, Matangrlak or Matangblak.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangdlak(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdperlak","Nmperlak", "Mtgkeylak"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. LAK Pendapatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangdlak&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupMatangrlak(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdperlak","Nmperlak", "Mtgkeylak"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. LAK Belanja", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangrlak&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupMatangblak(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdperlak","Nmperlak", "Mtgkeylak"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rek. LAK Pembiayaan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangblak&key4=Type&Level=D&Query=All'," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Three filters, PARC_Unitkey={3}, PARC_Idprgrm={4} and PARC_Kdtahap={5}, passed through
		/// jsOpenLookUp5.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMkegiatan(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupMkegiatan&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Unitkey={3}" +
				"&PARC_Idprgrm={4}" +
				"&PARC_Kdtahap={5}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Adds PARC_ParentNukeg={6} to the filters of GetRowLookupMkegiatan and uses jsOpenLookUp6
		/// with stmt LookupMsubkegiatan.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMsubkegiatan(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Sub Kegiatan", "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupMsubkegiatan&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Unitkey={3}" +
				"&PARC_Idprgrm={4}" +
				"&PARC_Kdtahap={5}" +
				"&PARC_ParentNukeg={6}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same filters as GetRowLookupMkegiatan, against stmt LookupMsubkegunit.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMsubkegunit(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupMsubkegunit&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Unitkey={3}" +
				"&PARC_Idprgrm={4}" +
				"&PARC_Kdtahap={5}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		
		/// <summary>
		/// Tree over Mkegiatan at Level=2 with Query=Subtree; key5 is Levelkeg.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMkegiatantree(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Mkegiatan&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=2&Query=Subtree'" +
				"," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Only PARC_Idprgrm={3} filters; the URL has no unit filter.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMkegRekkeg(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupMkegRekkeg&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Idprgrm={3}'" +
				"," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Uses the same Daftunit tree URL as the AllUnitLs branch of GetRowLookupUnitkey
		/// (Detil=4). It writes nothing into dc beforehand, and its caption reads Kegiatan.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupAllUnitLs(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdunit","Nmunit", "Unitkey"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Detil=4&Query=AllUnitLs&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0'" +
				"," +
				"'{0}','{1}', '{2}')");
			pr.AllowRefresh = !entry;
			pr.Hint = "Klik tombol lookup untuk memilih kegiatan unit!";
			return pr; 
		}
		/// <summary>
		/// Same three filters as GetRowLookupMkegiatan, against stmt LookupKegunit, plus a hint.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKegunit(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupKegunit&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Unitkey={3}" +
				"&PARC_Idprgrm={4}" +
				"&PARC_Kdtahap={5}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			pr.Hint = "Klik tombol lookup untuk memilih kegiatan unit!";
			return pr; 
		}
        /// <summary>
        /// Chooses one of three Kegunit tree URLs. Option.Mode must equal 4 exactly for the first,
        /// so a mode with other bits also set, such as 5, falls to the second or third branch.
        /// Session["MENU"] is read with ToString on every path outside any try block, so a missing
        /// entry throws NullReferenceException.
        /// </summary>
        public static ParameterRowLookup2 GetRowLookupKegunitTree(System.Web.HttpContext page, IDataControl dc, bool entry)
        {
            ParameterRowLookup2 pr = null;
            // Mode 4 under "anggaran" uses Level=1, Query=Look and key5=Levelkeg.
            if (Option.Mode == 4 && page.Session["MENU"].ToString() == "anggaran")
            {
                pr = new ParameterRowLookup2(page, dc,
                    new string[] { "Nukeg", "Nmkegunit", "Kdkegunit" },
                    new int[] { 15, 70, 0 },
                    new bool[] { true, true, !entry },
                    "Kegiatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=1&Query=Look'" +
                        "," +
                        "'{0}','{1}', '{2}')");
            }
            else if ( page.Session["MENU"].ToString() == "anggaran")
            {
                // Any other mode under "anggaran" uses Level=D, Query=UnitkeyAll and key5=Type.
                pr = new ParameterRowLookup2(page, dc,
                    new string[] { "Nukeg", "Nmkegunit", "Kdkegunit" },
                    new int[] { 15, 70, 0 },
                    new bool[] { true, true, !entry },
                    "Kegiatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Type&Level=D&Query=UnitkeyAll'" +
                        "," +
                        "'{0}','{1}', '{2}')");
               
            }
            else
            {
                // Any other menu uses Level=1 and Query=Unitkey.
                pr = new ParameterRowLookup2(page, dc,
                    new string[] { "Nukeg", "Nmkegunit", "Kdkegunit" },
                    new int[] { 15, 70, 0 },
                    new bool[] { true, true, !entry },
                    "Kegiatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=1&Query=Unitkey'" +
                        "," +
                        "'{0}','{1}', '{2}')");
                
            }
            
            // Each of the three branches assigns pr, so these settings always have an object to
            // act on.
            pr.Hint = "Klik tombol lookup untuk memilih kegiatan unit!";
            pr.AllowRefresh = !entry;
            return pr;

        }
        /// <summary>
        /// Fixed to the UnitkeyAll tree used by the second "anggaran" branch of
        /// GetRowLookupKegunitTree. It sets no AllowRefresh, so entry only affects the third flag.
        /// </summary>
        public static ParameterRowLookup2 GetRowLookupKegunitTreeAll(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Type&Level=D&Query=UnitkeyAll'" +
					"," +
					"'{0}','{1}', '{2}')");
			
			pr.Hint = "Klik tombol lookup untuk memilih kegiatan unit!";
			return pr; 
		}
		/// <summary>
		/// The command comes from Constant.LOOKUP_KEGUNIT_TREE_BARU rather than a literal; entry
		/// defaults to false and affects only the third flag.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKegunitTreeBaru(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", Constant.LOOKUP_KEGUNIT_TREE_BARU);
			
			pr.Hint = "Klik tombol lookup untuk memilih kegiatan unit!";
			return pr; 
		}
		/// <summary>
		/// Same as the Baru variant, but with Constant.LOOKUP_KEGUNIT_TREE_LAMA as the command and
		/// no default for entry.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKegunitTreeLama(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nukeg","Nmkegunit", "Kdkegunit"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kegiatan", Constant.LOOKUP_KEGUNIT_TREE_LAMA);
			
			pr.Hint = "Klik tombol lookup untuk memilih kegiatan unit!";
			return pr; 
		}
		/// <summary>
		/// Four filters, {3} to {6}, for Unitkey, Kdtahap, Idxkode and Kdkegunit, passed through
		/// jsOpenLookUp5 with three script arguments.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupDPA(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nodask","Tgldask", "Idxdask"},
					new int[] {55, 30, 0},
					new bool[] {true, true, !entry},
					"Nomor DPA", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupDPA&RET_Nodask=1&RET_Tgldask=2&PKRET_Idxdask=0&PARC_Unitkey={3}&PARC_Kdtahap={4}" +
					"&PARC_Idxkode={5}&PARC_Kdkegunit={6}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Differs from GetRowLookupDPA only in stmt LookupDPArpt.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupDPArpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nodask","Tgldask", "Idxdask"},
					new int[] {55, 30, 0},
					new bool[] {true, true, !entry},
					"Nomor DPA", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupDPArpt&RET_Nodask=1&RET_Tgldask=2&PKRET_Idxdask=0&PARC_Unitkey={3}&PARC_Kdtahap={4}" +
					"&PARC_Idxkode={5}&PARC_Kdkegunit={6}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Shows Tglskdpa instead of Tgldask, with stmt LookupDPALrpt and the same four filters as
		/// GetRowLookupDPA.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupDPALrpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nodask","Tglskdpa", "Idxdask"},
				new int[] {55, 30, 0},
				new bool[] {true, true, !entry},
				"Nomor DPAL", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupDPALrpt&RET_Nodask=1&RET_Tglskdpa=2&PKRET_Idxdask=0&PARC_Unitkey={3}&PARC_Kdtahap={4}" +
				"&PARC_Idxkode={5}&PARC_Kdkegunit={6}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Shows Nmp3 at width 50 and Nminst at width 35, filtered by PARC_Unitkey={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKdp3(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nmp3","Nminst", "Kdp3"},
				new int[] {50, 35, 0},
				new bool[] {true, true, !entry},
				"Pihak Ketiga", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupKdp3&RET_NmP3=1&RET_Nminst=2&PKRET_KdP3=0&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Noskp fills both the first and key slots, filtered by PARC_Unitkey={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSkp(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Noskp","Tglskp", "Noskp"},
				new int[] {50, 35, 0},
				new bool[] {true, true, !entry},
				"Penetapan", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSkp&RET_Noskp=1&RET_Tglskp=2&PKRET_Noskp=0&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// stmt LookupSpdGlobal with filters Unitkey {3}, Idxkode {4} and Kdkegunit {5}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSpd(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosko","Tglsko", "Idxsko"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SPD", "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpdGlobal&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Unitkey={3}" +
					"&PARC_Idxkode={4}&PARC_Kdkegunit={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Report twin of GetRowLookupSpd with stmt LookupSpdGlobalrpt; entry defaults to false.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSpdrpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosko","Tglsko", "Idxsko"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SPD", "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpdGlobalrpt&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Unitkey={3}" +
					"&PARC_Idxkode={4}&PARC_Kdkegunit={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The filter order differs from GetRowLookupSpd: here {3} is Idxkode and {4} is Unitkey.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSpdskpdRpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nosko","Tglsko", "Idxsko"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. SPD", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSpdskpdRpt&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Idxkode={3}" +
				"&PARC_Unitkey={4}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Five filters, {3} to {7}: Unitkey, Idxkode, Kdstatus, Keybend and Kdkegunit. The second
		/// property is Tgspp.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNospp(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nospp","Tgspp", "Nospp"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SPP", "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpp&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}&PARC_Keybend={6}&PARC_Kdkegunit={7}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Replaces the Keybend filter of GetRowLookupNospp with PARC_Kode={6}, against stmt
		/// LookupSppnoval.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNosppnoval(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nospp","Tgspp", "Nospp"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SPP", "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSppnoval&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}&PARC_Kode={6}&PARC_Kdkegunit={7}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same five-filter pattern as GetRowLookupNospp over Nospm/Tglspm.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSpm(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nospm","Tglspm", "Nospm"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
				"No. SPM", "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpm&RET_Nospm=1&RET_Tglspm=2&PKRET_Nospm=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}&PARC_Keybend={6}&PARC_Kdkegunit={7}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same filters as GetRowLookupSpm; only stmt LookupSpmnoval differs.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSpmnoval(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nospm","Tglspm", "Nospm"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. SPM", "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpmnoval&RET_Nospm=1&RET_Tglspm=2&PKRET_Nospm=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}&PARC_Keybend={6}&PARC_Kdkegunit={7}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Filters by Unitkey {3} and Kdkegunit {4}; entry defaults to false.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKontrak(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nokon","Tglkon", "Nokon"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"Kontrak", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupKontrak&RET_Nokon=1&RET_Tglkon=2&PKRET_Nokon=0&PARC_Unitkey={3}" +
					"&PARC_Kdkegunit={4}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// GetRowLookupBerita, GetRowLookupBabpk and GetRowLookupBabu all share Noba/Tglba and the
		/// Unitkey and Kdkegunit filters. They differ in stmt and, for LookupBabu, the caption.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBerita(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Noba","Tglba", "Noba"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"Berita Acara", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBerita&RET_Noba=1&RET_Tglba=2&PKRET_Noba=0&PARC_Unitkey={3}" +
					"&PARC_Kdkegunit={4}" +
					"'," + 
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupBabpk(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Noba","Tglba", "Noba"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"Berita Acara", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBabpk&RET_Noba=1&RET_Tglba=2&PKRET_Noba=0&PARC_Unitkey={3}" +
				"&PARC_Kdkegunit={4}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		public static ParameterRowLookup2 GetRowLookupBabu(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Noba","Tglba", "Noba"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"Berita Acara Modal", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBabu&RET_Noba=1&RET_Tglba=2&PKRET_Noba=0&PARC_Unitkey={3}" +
				"&PARC_Kdkegunit={4}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Nosk fills both the first and key slots, filtered by PARC_Unitkey={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSk(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nosk","Tglsk", "Nosk"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"SK PPKD", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSk&RET_Nosk=1&RET_Tglsk=2&PKRET_Nosk=0&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Filters by Unitkey {3}, Idxkode {4} and Kdstatus {5}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSp2drpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosp2d","Tglsp2d", "Nosp2d"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SP2D", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2drpt&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Nosp2d=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Passes exactly the same arguments as GetRowLookupSp2drpt, including stmt LookupSp2drpt
		/// on LookUp.aspx.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSp2dMulti(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosp2d","Tglsp2d", "Nosp2d"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SP2D", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2drpt&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Nosp2d=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Opens LookUpMulti.aspx instead of LookUp.aspx. Nospp fills all three slots, with widths
		/// 85, 0 and 0 and the second flag false.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSppMulti(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nospp","Nospp", "Nospp"},
				new int[] {85, 0, 0},
				new bool[] {true, false, !entry},
				"No. SPP", "return jsOpenLookUp5('../pLookup/LookUpMulti.aspx?stmt=LookupSpprpt&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same filters as GetRowLookupSp2drpt over Nospp/Tgspp with stmt LookupSpprpt.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSpprpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nospp","Tgspp", "Nospp"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. SPP", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSpprpt&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Differs from GetRowLookupSpprpt only in stmt LookupSpprpt2.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSpprpt2(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nospp","Tgspp", "Nospp"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SPP", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSpprpt2&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same three filters over Nospm/Tglspm with stmt LookupSpmrpt.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSpmrpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nospm","Tglspm", "Nospm"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SPM", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSpmrpt&RET_Nospm=1&RET_Tglspm=2&PKRET_Nospm=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Kdstatus={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Nobbantu fills the first and key slots; filters by Unitkey {3} and Idxkode {4}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNobbantu(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nobbantu","Nmbkas", "Nobbantu"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Rekening BUD", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupNobbantu&RET_Nobbantu=1&RET_Nmbkas=2&PKRET_Nobbantu=0&PARC_Unitkey={3}&PARC_Idxkode={4}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The URL names Nobukti as RET_ 2 and Tglbukti as RET_ 1, the reverse of their order in
		/// the property list. Filters: Jenis {3}, Unitkey {4}, Bend {5} and Keybend {6}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBuktiBkubend(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nobukti","Tglbukti", "Nobukti"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. Bukti", "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubend&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}" +
					"&PARC_Bend={5}&PARC_Keybend={6}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Adds Kdkegunit {7} to the filters of GetRowLookupBuktiBkubend and uses jsOpenLookUp8.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBuktiBkubendKeg(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nobukti","Tglbukti", "Nobukti"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. Bukti", "return jsOpenLookUp8('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubendKeg&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}" +
					"&PARC_Bend={5}&PARC_Keybend={6}&PARC_Kdkegunit={7}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same as GetRowLookupBuktiBkubend except for stmt LookupBuktiBkubendSpj.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBuktiBkubendSpj(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nobukti","Tglbukti", "Nobukti"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. Bukti", "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubendSpj&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}" +
					"&PARC_Bend={5}&PARC_Keybend={6}" +
					"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same as GetRowLookupBuktiBkubend except for stmt LookupBuktiBkubendnoval.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBuktiBkubendnoval(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nobukti","Tglbukti", "Nobukti"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. Bukti", "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubendnoval&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}" +
					"&PARC_Bend={5}&PARC_Keybend={6}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same as GetRowLookupBuktiBkubend except for stmt LookupBuktiBkubendnovalSpj.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBuktiBkubendnovalSpj(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nobukti","Tglbukti", "Nobukti"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. Bukti", "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubendnovalSpj&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}" +
					"&PARC_Bend={5}&PARC_Keybend={6}" +
					"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Lists only Nosts and Tglsts, with no PKRET_ entry and two script arguments; filters by
		/// Unitkey {3} and Idxkode {4}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSts(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nosts","Tglsts"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. STS", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSts&RET_Nosts=1&RET_Tglsts=2&PARC_Unitkey={3}&PARC_Idxkode={4}'," +
				"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Lists Nosts again as the third property but still passes two script arguments, against
		/// stmt LookupStsRpt.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupStsRpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nosts","Tglsts", "Nosts"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. STS", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupStsRpt&RET_Nosts=1&RET_Tglsts=2&PARC_Unitkey={3}&PARC_Idxkode={4}'," +
				"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The key slot is Unitkey (PKRET_Unitkey=0) rather than the STS number. Filters: Unitkey
		/// {3}, Idxkode {4} and Nobbantu {5}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupStsbud(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosts","Tglsts", "Unitkey"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. STS", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupStsbud&RET_Nosts=2&RET_Tglsts=1&PKRET_Unitkey=0&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Nobbantu={5}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// No PKRET_ entry and two script arguments; filters by Unitkey, Idxkode and Nobbantu.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSp2dbud(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nosp2d","Tglsp2d", "Nosp2d"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. SP2D", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2dbud&RET_Nosp2d=1&RET_Tglsp2d=2&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Nobbantu={5}" +
					"'," +
					"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same as GetRowLookupSp2dbud except for stmt LookupSp2dbudnoval.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSp2dbudnoval(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nosp2d","Tglsp2d", "Nosp2d"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. SP2D", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2dbudnoval&RET_Nosp2d=1&RET_Tglsp2d=2&PARC_Unitkey={3}&PARC_Idxkode={4}" +
					"&PARC_Nobbantu={5}" +
					"'," +
					"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The key slot is Unitkey; only PARC_Idxkode={3} filters.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSp2ddp(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosp2d","Tglsp2d", "Unitkey"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SP2D", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSp2ddp&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Unitkey=0&PARC_Idxkode={3}'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same as GetRowLookupSp2ddp except for stmt LookupSp2ddpnoval.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSp2ddpnoval(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosp2d","Tglsp2d", "Unitkey"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SP2D", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSp2ddpnoval&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Unitkey=0&PARC_Idxkode={3}'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Filter order: {3} is Idxkode and {4} is Unitkey.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSp2d(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosp2d","Tglsp2d", "Nosp2d"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SP2D", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2d&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Nosp2d=0&PARC_Idxkode={3}&PARC_Unitkey={4}'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same as GetRowLookupSp2d except for stmt LookupSp2dnoval.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSp2dnoval(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nosp2d","Tglsp2d", "Nosp2d"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. SP2D", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2dnoval&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Nosp2d=0&PARC_Idxkode={3}&PARC_Unitkey={4}'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Filters by Unitkey {3} and Idxkode {4}, with two script arguments and no PKRET_ entry.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupTbp(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Notbp","Tgltbp", "Notbp"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. TBP", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupTbp&RET_Notbp=1&RET_Tgltbp=2&PARC_Unitkey={3}&PARC_Idxkode={4}'," +
					"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Only PARC_Idxkode={3} filters, with Nodp as the key.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupDp(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nodp","Tgldp", "Nodp"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. DP", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupDp&RET_Nodp=1&RET_Tgldp=2&PKRET_Nodp=0&PARC_Idxkode={3}'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Filters by PARC_Tanggal={3}; Tanggal is also the second property.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupSalur(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nosalur","Tanggal", "Nosalur"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. Penyaluran", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupSalur&RET_Nosalur=1&RET_Tanggal=2&PARC_Tanggal={3}'," +
				"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same Unitkey {3} and Idxkode {4} pattern with two script arguments, over Nobuku/Tglbuku.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBkbankRpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nobuku","Tglbuku", "Nobuku"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No. Buku", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkbankRpt&RET_Nobuku=1&RET_Tglbuku=2&PARC_Unitkey={3}&PARC_Idxkode={4}'," +
				"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same pattern over Nopanjar/Tglpanjar with stmt LookupPanjarRpt.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupPanjarRpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nopanjar","Tglpanjar", "Nopanjar"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. Panjar", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupPanjarRpt&RET_Nopanjar=1&RET_Tglpanjar=2&PARC_Unitkey={3}&PARC_Idxkode={4}'," +
					"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Filters by Unitkey {3}, Kdkegunit {4}, Kdstatus {5} and Keybend {6}, through
		/// jsOpenLookUp6.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBpk(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nobpk","Tglbpk", "Nobpk"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
				"No. BPK", "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupBpk&RET_Nobpk=1&RET_Tglbpk=2&PKRET_Nobpk=0&PARC_Unitkey={3}" +
					"&PARC_Kdkegunit={4}" +				
					"&PARC_Kdstatus={5}" +
					"&PARC_Keybend={6}" +
					"'," +
					"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Report variant with only the Unitkey and Idxkode filters and two script arguments.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBpkrpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nobpk","Tglbpk", "Nobpk"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
					"No. BPK", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBpkrpt&RET_Nobpk=1&RET_Tglbpk=2&PARC_Unitkey={3}&PARC_Idxkode={4}'," +
					"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same two-filter pattern over Nobkpajak/Tglbkpajak.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBkpajakRpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Nobkpajak","Tglbkpajak", "Nobkpajak"},
					new int[] {60, 25, 0},
					new bool[] {true, true, !entry},
				"No. Bk Pajak", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkpajakRpt&RET_Nobkpajak=1&RET_Tglbkpajak=2&PARC_Unitkey={3}&PARC_Idxkode={4}'," +
					"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// stmt LookupPspj, filtered by PARC_Unitkey={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNospj(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nospj","Tglspj", "Nospj"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No SPJ", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupPspj&RET_Nospj=1&RET_Tglspj=2&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Report twin with stmt LookupPspjrpt.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNospjrpt(System.Web.HttpContext page, IDataControl dc, bool entry = false)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nospj","Tglspj", "Nospj"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No SPJ", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupPspjrpt&RET_Nospj=1&RET_Tglspj=2&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// stmt LookupBM, filtered by PARC_Unitkey={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNobm(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nobm","Tglbm", "Nobm"},
				new int[] {60, 25, 0},
				new bool[] {true, true, !entry},
				"No BM", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBM&RET_Nobm=1&RET_Tglbm=2&PARC_Unitkey={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Widths 15/70, with filters Unitkey {3} and Kdkegunit {4}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupBelanja(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Rekening", "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupBelanja&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// stmt LookupRek, filtered by PARC_Jenis={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatang(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Rekening", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupRek&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Jenis={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// stmt LookupRekProg, filtered by PARC_Jenisrek={3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupMatangProg(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
					new string[] {"Kdper","Nmper", "Mtgkey"},
					new int[] {15, 70, 0},
					new bool[] {true, true, !entry},
				"Rekening", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupRekProg&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Jenisrek={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// The third flag is fixed at true; widths are 30/55 and the filter is Kdtahap {3}.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupKddoksah(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nmdoksah","Ket", "Kddoksah"},
				new int[] {30,55,0},
				new bool[] {true, true, true},
				"Dokumen Pengesahan", "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupKddoksah&RET_Nmdoksah=1&RET_Ket=2&PKRET_Kddoksah=0&PARC_Kdtahap={3}'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Same filter set as GetRowLookupMatangRpt, against stmt LookupDaskSpj.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupDaskSpj(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdper","Nmper", "Mtgkey"},
				new int[] {20, 65, 0},
				new bool[] {true, true, !entry},
				"Rekening", "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupDaskSpj&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}" +
				"&PARC_Nospj={5}&PARC_Idxkode={6}" +
				"'," +
				"'{0}','{1}','{2}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Kdlist fills both the first and key slots; there is no filter placeholder.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNodoklkp(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Kdlist","Uraian", "Kdlist"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Kode Dokumen", "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupNodoklkp&RET_Kdlist=1&RET_Uraian=2'," +
				"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
		/// <summary>
		/// Nodoklkp fills the first and key slots and Tglsp2d the second; there is no filter
		/// placeholder.
		/// </summary>
		public static ParameterRowLookup2 GetRowLookupNosp2ddoklkp(System.Web.HttpContext page, IDataControl dc, bool entry)
		{
			ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc, 
				new string[] {"Nodoklkp","Tglsp2d", "Nodoklkp"},
				new int[] {15, 70, 0},
				new bool[] {true, true, !entry},
				"Nomor Dokumen", "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupNosp2ddoklkp&RET_Nodoklkp=1&RET_Tglsp2d=2'," +
				"'{0}','{1}')");
			pr.AllowRefresh = !entry;
			return pr; 
		}
	}
}
