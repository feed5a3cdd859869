/*
 * Drives the list, entry, update and delete screens for SPJ records, and switches behaviour on the
 * page's request "id". The three Mode checks test "id" prefixes that never overlap, so at most one
 * of draft, final (approval) and valid mode holds, and possibly none. Update, Delete,
 * GetProperties, GetColumns and GetEntries all branch on that mode. Whenever the "frmtspj" web
 * setting is non-empty, Nospj is generated from it on insert, primary-key setup, date change, form
 * key and filter click. SetPageKey loads Idxkode, Kdtahap and Bend from the request and session,
 * and View and GetEntries later read them.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using Talteno.Valid49.Util;
namespace Talteno.Valid49.BO
{
	/// <summary>
	/// SPJ/S
	/// </summary>
	/// 
	[Serializable]
	public class PspjControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		/// <summary>
		/// Used only by GetEntries, which lists the bendahara for the current Unitkey when Kdstatus
		/// is "43".
		/// </summary>
		protected BendControl _cBend = new BendControl();
		private string
			_Nip, _Nama, _Nobpk,
			_Idxttd, _Kdstatus, _Keterangan, _Keybend, _Nosah, _Nospj, _Unitkey, _Kdunit, _Nmunit, _Kddok, _Lblstatus, _Uraistatus, _Uraikode,
			_Nosp2d,
			_Nmkegunit,_Kdkegunit,_Nukeg,
			_Kdtahap,_Bend,_Jns_bend;
		/// <summary>
		/// Tglsah and Tglvalid start at DateTime.MinValue, which Delete reads as "not yet approved"
		/// and "not yet validated". The other dates start at today.
		/// </summary>
		private DateTime
			_Tglbpk = DateTime.Today,
			_Tglbuku = DateTime.Today, _Tglsah = DateTime.MinValue, _Tglspj = DateTime.Today, _Tglvalid = DateTime.MinValue;
		private decimal _Nilai;
		private int _Idxkode;
		/// <summary>
		/// Built once per instance from the current request's "id", so constructing this control
		/// requires an active HTTP request.
		/// </summary>
		private string _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=&name=SP2D&bend=&suffix=";

		#region Asesoris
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
		public string Nobpk
		{
			get { return _Nobpk; }
			set { _Nobpk = value; }
		}
		public DateTime Tglbpk
		{
			get { return _Tglbpk; }
			set { _Tglbpk = value; }
		}
		public int Idxkode
		{
			get { return _Idxkode; }
			set { _Idxkode = value; }
		}
		public String Idxttd
		{
			get { return _Idxttd; }
			set { _Idxttd = value; }
		}
		public String Kdstatus
		{
			get { return _Kdstatus; }
			set { _Kdstatus = value; }
		}
		public String Keterangan
		{
			get { return _Keterangan; }
			set { _Keterangan = value; }
		}
		public string Keybend
		{
			get { return _Keybend; }
			set { _Keybend = value; }
		}
		public String Nosah
		{
			get { return _Nosah; }
			set { _Nosah = value; }
		}
		public String Nospj
		{
			get { return _Nospj; }
			set { _Nospj = value; }
		}
		public DateTime Tglbuku
		{
			get { return _Tglbuku; }
			set { _Tglbuku = value; }
		}
		public DateTime Tglsah
		{
			get { return _Tglsah; }
			set { _Tglsah = value; }
		}
		public DateTime Tglspj
		{
			get { return _Tglspj; }
			set { _Tglspj = value; }
		}
		public DateTime Tglvalid
		{
			get { return _Tglvalid; }
			set { _Tglvalid = value; }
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
		public string Kddok
		{
			get { return _Kddok; }
			set { _Kddok = value; }
		}
		public string Lblstatus
		{
			get { return _Lblstatus; }
			set { _Lblstatus = value; }
		}
		public string Uraistatus
		{
			get { return _Uraistatus; }
			set { _Uraistatus = value; }
		}
		public string Uraikode
		{
			get { return _Uraikode; }
			set { _Uraikode = value; }
		}
		public decimal Nilai
		{
			get { return _Nilai; }
			set { _Nilai = value; }
		}
		public string Nosp2d
		{
			get { return _Nosp2d; }
			set { _Nosp2d = value; }
		}
		public string Nmkegunit
		{
			get { return _Nmkegunit; }
			set { _Nmkegunit = value; }
		}
		public string Kdkegunit
		{
			get { return _Kdkegunit; }
			set { _Kdkegunit = value; }
		}
		public string Nukeg
		{
			get { return _Nukeg; }
			set { _Nukeg = value; }
		}
		public string Kdtahap
		{
			get { return _Kdtahap; }
			set { _Kdtahap = value; }	
		}
		public string Bend
		{
			get { return _Bend; }
			set { _Bend = value; }
		}
		public string Jns_bend
		{
			get { return _Jns_bend; }
			set { _Jns_bend = value; }
		}

		public string UrlRpt
		{
			get { return _UrlRpt; }
			set { _UrlRpt = value; }
		}
		#endregion

		/// <summary>
		/// Mode saat pembuatan SPJ/LS
		/// </summary>
		/// <param name="dc">Datacontrol</param>
		/// <returns>benar atau salah</returns>
		public static bool ModeDraft(BaseDataControlUI dc)
		{
			// True when "id" begins with "4130801" or "4140". For example, "413080103" counts as
			// draft. A request without "id" makes StartsWith fail on null.
			HttpContext page = dc.GetAdapter();
			return (page.Request["id"].StartsWith("4130801") || page.Request["id"].StartsWith("4140")  || page.Request["id"].StartsWith("413080102"));
		}

		/// <summary>
		/// Mode Saat pengesahan SPJ/LS
		/// </summary>
		/// <param name="dc">Datacontrol</param>
		/// <returns>benar atau salah</returns>
		public static bool ModeFinal(BaseDataControlUI dc)
		{
			// Prefixes "4130802" and "5020" overlap none of the draft or valid prefixes, so final
			// mode excludes the other two modes.
			HttpContext page = dc.GetAdapter();
			return (page.Request["id"].StartsWith("4130802") || page.Request["id"].StartsWith("5020"));
		}

		/// <summary>
		/// Mode Saat Valid SPJ/LS
		/// </summary>
		/// <param name="dc">Datacontrol</param>
		/// <returns>benar atau salah</returns>
		public static bool ModeValid(BaseDataControlUI dc)
		{
			// Prefixes "5040" and "50703" overlap none of the draft or final prefixes.
			HttpContext page = dc.GetAdapter();
			return (page.Request["id"].StartsWith("5040") || page.Request["id"].StartsWith("50703"));
		}

		/// <summary>
		/// Insert SPJ/LS
		/// </summary>
		/// <param name="label">Nama Query</param>
		public void Insert(string label)
		{
			// When a number format is configured, Nospj is regenerated from it using Tglspj just
			// before saving, which overwrites any typed number. With no format, the user's own
			// entry is kept.
			string SetFormatNomor = GetFormatNoSPJ();
			if (SetFormatNomor != "")
			{
				Nospj = Utility49.SetFormatNomor(SetFormatNomor, "Nospj", this, Tglspj);
			}
			base.Insert(label);
		}

		/// <summary>
		/// Update SPJ/LS
		/// </summary>
		/// <param name="label">Nama Query</param>
		/// <returns>Jumlah record yang berubah</returns>
		public int Update(string label)
		{
			// x is the query label passed to the base update. The caller's label is used unless
			// final or valid mode overrides it; since the modes are exclusive, at most one
			// override applies.
			string x = label;
			if (PspjControl.ModeFinal(this))
			{
				// In final mode the approval date may not precede the SPJ date. For example,
				// Tglspj of the 10th with Tglsah of the 9th throws, while Tglsah of the 10th
				// passes and selects the "Sah" query.
				if (Tglsah < Tglspj)
				{
					throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal SPJ!"); 
				}
				else
				{
					x = "Sah";
					// ValidateValue returns an exception instead of throwing one. It is rethrown
					// here so that no update runs on invalid input.
					Exception y = ValidateValue(GetAdapter());
					if (y!=null)
					{
						throw y;
					}
				}
			}
			if (PspjControl.ModeValid(this))
			{
				// In valid mode Tglvalid may not precede Tglsah. An unset Tglvalid is MinValue and
				// is always earlier, so it throws.
				if (Tglvalid < Tglsah)
				{
					throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal pengesahan SPJ!");
				}
				else
				{
					x = "Valid";
					Exception y = ValidateValue(GetAdapter());
					if (y != null)
					{
						throw y;
					}
				}
			}
			return base.Update(x);
		}

		/// <summary>
		/// Delete SPJ/LS
		/// </summary>
		/// <param name="label">Nama query</param>
		/// <returns>Jumlah record yang berubah</returns>
		public int Delete(string label)
		{
			// In draft mode a real delete happens only while Tglsah is still MinValue, meaning the
			// record was never approved.
			if (PspjControl.ModeDraft(this))
			{
				if (Tglsah == DateTime.MinValue)
				{
					return base.Delete(label);
				}
				else
				{
					throw new Exception("SPJ sudah disahkan! Batalkan Pengesahan SPJ pada Modul Pembukuan Menu SPJ!");
				}
			}
			else
			if (PspjControl.ModeFinal(this))
			{
				// In final mode nothing is deleted; the "Draftsah" update runs instead, and only
				// while Tglvalid is unset.
				if (Tglvalid == DateTime.MinValue)
				{
					return base.Update("Draftsah");
				}
				else
				{
					throw new Exception("SPJ sudah Valid!, Batalkan Tanggal Valid di Modul Pelaporan terlebih dahulu sebelum dihapus!");
				}
			}
			// Valid mode, or no mode at all, runs the "Draftvalid" update without any date check.
			return base.Update("Draftvalid");
		}

		/// <summary>
		/// Customisasi View SPJ/LS
		/// </summary>
		/// <param name="label">Nama query</param>
		/// <returns>Record set</returns>
		public IList View(string label)
		{
			// Only Idxkode 2 overrides the caller's label. The "spjupbend" setting and an exact
			// "id" of 413080103 or 413080203 together pick the query. "T" with one of those ids
			// gives Koreksi, "T" with any other id gives Multikeg, not-"T" with one of those ids
			// gives BendKoreksi, and any other case gives Bend. long.Parse throws if "id" is not
			// numeric.
			if (this.Idxkode == 2)
			{
				if (WebsetControl.GetValset(GetAdapter(), "spjupbend").Equals("T"))
				{
					if ((long.Parse(GetAdapter().Request["id"]) == (long)413080103)
						|| (long.Parse(GetAdapter().Request["id"]) == (long)413080203))
					{
						return base.View("Koreksi", this);
					}
					else
					{
						return base.View("Multikeg", this);
					}
				}
				else
				{
					if ((long.Parse(GetAdapter().Request["id"]) == (long)413080103)
						|| (long.Parse(GetAdapter().Request["id"]) == (long)413080203))
					{
						return base.View("BendKoreksi", this);
					}
					else
					{
						return base.View("Bend", this);
					}
				}
			}
			else
			{
				return base.View(label, this);
			}
		}

		#region IDataControlUIEntry Members

		/// <summary>
		/// Customisasi properti halaman View SPJ/LS
		/// </summary>
		/// <returns>Model properti halaman View SPJ/LS</returns>
		public IProperties GetProperties()
		{
			// Titles and ModePage follow the mode: draft uses 21, final and valid both use 22.
			// With no mode, the base values are kept.
			ViewListProperties ret = (ViewListProperties)base.GetProperties();
			ret.TitleFilter = "Unit Organisasi";
			if (ModeDraft(this))
			{
				ret.TitlePage = "SPJ Draft";
				ret.TitleList = "SPJ Draft";
				ret.ModePage = 21;
			}
			else
			if (ModeFinal(this))
			{
				ret.TitlePage = "SPJ Pengesahan";
				ret.TitleList = "SPJ Pengesahan";
				ret.ModePage = 22;
			}
			else
			if (ModeValid(this))
			{ 
				ret.TitlePage = "SPJ Jurnal";
				ret.TitleList = "SPJ Jurnal";
				ret.ModePage = 22;
			}
			ret.StatementLabelForDeleteList = "";
			ret.StatementLabelForLoadList = "PK";
			ret.StatementLabelForSaveList = "";
			ret.StatementLabelForViewList = "All";
			ret.PrimaryKeys = new string[] { "Unitkey", "Nospj" };
			ret.FindFields = new string[] { "Nomor", "Tanggal", "No Pengesahaan", "Keterangan" };
			ret.ReadOnlyFields = new string[] { "Unitkey", "Kdtahap", "Idxkode" };
			ret.WidthForm = "80%";
			ret.AllowNulls = new string[] { "Keterangan" };
			ret.ModeGrid = 6;
			ret.EntryStyle = 1;
			// The filter refreshes only for Idxkode 2, the same case in which View picks its query
			// from settings.
			ret.RefreshFilter = (Idxkode == 2);
			ret.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
			// Copied onto the instance as well as the returned properties, so GetEntries and the
			// other members see the same superuser flag.
			base.ForceOtentikasi = ret.ForceOtentikasi;
			return ret;
		}

		/// <summary>
		/// Mendapatkan Kolom tampilan grid di View
		/// </summary>
		/// <returns>View Grid column</returns>
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection ret = new DataControlFieldCollection();
			ret.Add(Fields.GetLinkBoundField("Nospj=Nomor", typeof(String), 20));
			ret.Add(Fields.GetTextBoundField("Tglspj=Tanggal", typeof(DateTime), 12, HorizontalAlign.Center));
			ret.Add(Fields.GetTextBoundField("Nosah=No Pengesahaan", typeof(String), 12));
			ret.Add(Fields.GetTextBoundField("Tglsah=Tanggal Sah", typeof(DateTime), 12, HorizontalAlign.Center));
			// The Tanggal Valid column appears only in final or valid mode, the stages where
			// Tglvalid can be set.
			if ((ModeFinal(this)) || (ModeValid(this)))
			{
				ret.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 12, HorizontalAlign.Center));
			}
			ret.Add(Fields.GetTextBoundField("Keterangan", typeof(String)));
			return ret;
		}

		/// <summary>
		/// Daftar Tampilan Filter
		/// </summary>
		/// <param name="page">konteks halaman</param>
		/// <returns>Daftar row</returns>
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow ret = new HashTableofParameterRow();
			// With "spjupbend" set to "T", only the unit lookup is offered. Otherwise a bendahara
			// lookup follows it.
			if (WebsetControl.GetValset(GetAdapter(), "spjupbend").Equals("T"))
			{
				if ((this.Idxkode == 5) || (this.Idxkode == 3))
				{
					ret.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
				}
				else
				{
					ret.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
				}
			}
			else
			{
				if ((this.Idxkode == 5) || (this.Idxkode == 3))
				{
					ret.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
					ret.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBend(page, this,false).SetAllowRefresh(true), 1);
				}
				else
				{
					ret.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true),1);
					ret.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBend(page, this,false).SetAllowRefresh(true),1);
				}
			}


			return ret;
		}

		public void SetPageKey(HttpContext page)
		{
			// A "kode" of "-1" leaves Idxkode unchanged. Any other value must parse as an int, and
			// a missing "kode" throws.
			if (page.Request["kode"] != "-1")
			{
				Idxkode = int.Parse(page.Request["kode"]);
			}
			Kdtahap = (string)page.Session["KDTAHAP"];

			// Bend and Jns_bend both take the same "bend" request value.
			Bend = page.Request["bend"];
			Jns_bend = page.Request["bend"];
		}

		/// <summary>
		/// Set Daftar entry dan aturan perubahan entry ketika tanggal di ubah
		/// </summary>
		/// <param name="sender">comtrol web tanggal</param>
		public void DateChanged(object sender)
		{
			// Renumbers Nospj after Tglspj changes so the number tracks the date. It passes false,
			// as the other preview paths do, whereas Insert and SetPrimaryKey call the overload
			// without it.
			string SetFormatNomor = GetFormatNoSPJ();
			if (SetFormatNomor != "")
			{
				Nospj = Utility49.SetFormatNomor(SetFormatNomor, "Nospj", this,Tglspj,false);
			}
		}

		/// <summary>
		/// Set nomor SPJ sesuai format
		/// </summary>
		/// <param name="page">konteks halaman</param>
		/// <param name="sender">Web control button</param>
		public void SetFormKey(HttpContext page,object sender)
		{
			string SetFormatNomor = GetFormatNoSPJ();
			if (SetFormatNomor != "")
			{
				Nospj = Utility49.SetFormatNomor(SetFormatNomor, "Nospj", this,Tglspj,false);
			}
		}
		/// <summary>
		/// Settingan berdasarkan tampilan filter
		/// </summary>
		/// <param name="sender">Nilai filter yang dipilih</param>
		public void FilterClick(object sender)
		{
			// Picking a new unit clears Keybend, Nip and Nama, because they referred to the
			// previous unit's bendahara. Picking a new status renumbers Nospj instead.
			if (((ImageButton)(sender)).CommandArgument.Contains("Unitkey"))
			{
				Keybend = "";
				Nip = "";
				Nama = "";
			}
			else
			if (((ImageButton)(sender)).CommandArgument.Contains("Kdstatus"))
			{
				string SetFormatNomor = GetFormatNoSPJ();
				if (SetFormatNomor != "")
				{
					Nospj = Utility49.SetFormatNomor(SetFormatNomor, "Nospj", this,Tglspj,false);
				}
			}
			// Runs after either branch, so every filter click reloads Idxkode, Kdtahap and Bend
			// from the request.
			SetPageKey(GetAdapter());
		}
		public string GetFormatNoSPJ()
		{
			// An empty result means numbering is manual. The Nospj box is then enabled in
			// GetEntries and left untouched by every renumbering path.
			return WebsetControl.GetValset(GetAdapter(), "frmtspj");
		}

		/// <summary>
		/// Customisasi Primary key sebelum di insert
		/// </summary>
		public void SetPrimaryKey()
		{
			// New records start with Kdstatus "42". GetEntries adds the bendahara picker only when
			// the status is "43".
			Kdstatus = "42";
			string SetFormatNomor =GetFormatNoSPJ();
			if (SetFormatNomor != "")
			{
				Nospj = Utility49.SetFormatNomor(SetFormatNomor, "Nospj", this, Tglspj);
			}
		}
		#endregion

		#region IDataControlUI Members

		/// <summary>
		/// Daftar Entry pada halaman Entry SPJ/LS
		/// </summary>
		/// <param name="page">konteks halaman</param>
		/// <returns>list row</returns>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			// Fields are editable only in draft mode before approval, unless AllowSuperUser grants
			// access anyway.
			bool aksesinput = (PspjControl.ModeDraft(this)&&!CommonMethods.IsSah(Tglsah))||AllowSuperUser;
			bool bantunoSPJ  = (GetFormatNoSPJ().Equals(""));
			HashTableofParameterRow ret = new HashTableofParameterRow();
			
			// Approval number and date are entered only in final mode.
			if (PspjControl.ModeFinal(this))
			{
				ret.Add(new
				ParameterRowTextBox(page, this, "Nosah=No Pengesahaan", true, 50));
				ret.Add(new
				ParameterRowDate("Tglsah=Tanggal Sah", this));
			}
			if (page.Request["kode"] == "1" || page.Request["kode"] == "5")
			{
				// The status list is chosen by Idxkode; for example, Idxkode 2 reads list "Spj2".
				// The row is non-editable and preset to Kdstatus.
				ret.Add(new
				ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Spj" + (Idxkode).ToString()), "Kdstatus=Lblstatus", 0)
				.SetEditable(false).SetAllowRefresh(true).SetValue(Kdstatus));
			}
			else
			{
				ret.Add(new
				ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Spj" + (Idxkode).ToString()), "Kdstatus=Lblstatus", 0)
				.SetEditable(false).SetAllowRefresh(true).SetValue(Kdstatus));	
			}
			
			ret.Add(new
				ParameterRowTextBox(page, this, "Nospj=Nomor", false, 0).SetEnable(bantunoSPJ));
			// Only when Mode is 1 does the SPJ date row allow refresh.
			if (this.Mode == 1)
			{
				ret.Add(new
				ParameterRowDate("Tglspj=Tanggal SPJ", this, aksesinput)
				.SetAllowRefresh(true));
			}
			else
			{
				ret.Add(new
				ParameterRowDate("Tglspj=Tanggal SPJ", this, aksesinput));
			}
			// Valid mode, or any "id" starting with "50403", shows Tglsah read-only next to an
			// editable Tglvalid.
			if ((ModeValid(this))||(GetAdapter().Request["id"].StartsWith("50403")))
			{
				ret.Add(new
					ParameterRowDate("Tglsah=Tanggal Sah", this)
				.SetEditable(false));
				ret.Add(new
					ParameterRowDate("Tglvalid=Tanggal Valid", this));
			}
			// The picker lists bendahara of the current Unitkey, passing "2" to _cBend.GetList.
			if (this.Kdstatus == "43")
			{
				ret.Add(new
					ParameterRow("Keybend=Bendahara", 12, _cBend.GetList(Unitkey,"2"), "Keybend=Nipnama", 0));
				
			}
			ret.Add(new
				ParameterRowMemo(page, this, "Keterangan", aksesinput, 0));

			ret.Add(new
				ParameterRowDate("Tglbuku=Tanggal Buku", this, aksesinput));
			return ret;
		}

		#endregion

	}
}
