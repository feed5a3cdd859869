/*
 * Holds one SPP record, builds its list and entry screens, and saves, deletes or reverts it
 * through the base data-control layer under statement labels such as "Spp", "Sah" and "Draft". The
 * request's "id" value decides the mode: its prefix picks draft or final, and its suffix picks the
 * UP or GU variant. The mode in turn picks page titles, filters, entry rows, the list query and
 * whether Delete removes the record or reverts it. SetPageKey fills Idxkode, Jns_bend and Kdtahap
 * from the query string, and View, GetEntries and SetLinkKey branch on them, so it must run before
 * them. Static helpers build a probe object, load it under a statement label and return its Nilai
 * as a running total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Reflection;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;
using Talteno.Valid49.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class SppControl : BaseDataControlUIEntry, IDataControlUIEntry
	{

		/// <summary>
		/// Loads one aggregate row under "SPPSKPD" with Kdkegunit blank, and returns its Nilai, or
		/// 0 when Load returns null. The date goes into Tglsko, not Tgspp.
		/// </summary>
		public static decimal GetSPPSKPD(string ukey, DateTime tgl, string nospp)
		{
			SppControl bo = new SppControl();
			bo.Unitkey = ukey;
			bo.Kdkegunit = "";
			bo.Tglsko = tgl;
			bo.Nospp = nospp;
			bo = (SppControl)bo.Load("SPPSKPD");
			if (bo != null) return bo.Nilai;
			return 0;
		}
		/// <summary>
		/// Passes an empty activity key, so for idxkode 2 the total comes from "Untilnow" rather
		/// than "UntilnowKeg".
		/// </summary>
		public static decimal GetSPPKelompok(string ukey, int idxkode, DateTime tgl, string nospp)
		{
			return GetSPPKelompokKeg(ukey, idxkode,"", tgl, nospp);
		}
		/// <summary>
		/// Fixes idxkode to 2, so a non-empty kdkegunit makes GetSPPKelompokKeg use the
		/// "UntilnowKeg" label.
		/// </summary>
		public static decimal GetSPPKeg(string ukey, string kdkegunit, DateTime tgl, string nospp)
		{
			return GetSPPKelompokKeg(ukey, 2, kdkegunit, tgl, nospp);
		}

		/// <summary>
		/// Chooses a detail control by idxkode and sums its Nilai column through
		/// UtilityBO.GetTotal. An idxkode outside 1–5 runs no query and returns 0.
		/// </summary>
		private static decimal GetSPPKelompokKeg(string ukey, int idxkode, string kdkegunit, DateTime tgl, string nospp)
		{
			// The control is typed only as IDataControl, so keys are written by property name
			// through reflection. Each detail class must expose these names, or GetProperty
			// returns null and SetValue throws.
			IDataControl dc = null;
			decimal nil = 0;

			switch (idxkode)
			{
				case 1:
					dc = new SppdetdControl();
					dc.GetType().GetProperty("Unitkey").SetValue(dc, ukey, null);
					dc.GetType().GetProperty("Tgspp").SetValue(dc, tgl, null);
					dc.GetType().GetProperty("Nospp").SetValue(dc, nospp, null);
					nil = UtilityBO.GetTotal("Untilnow", dc, "Nilai");
					break;
				// Only the idxkode 2 detail takes an activity key. For example, kdkegunit "" sums
				// with "Untilnow", while a non-empty key sums the activity under "UntilnowKeg".
				case 2:
					dc = new SppdetrControl();
					dc.GetType().GetProperty("Unitkey").SetValue(dc, ukey, null);
					dc.GetType().GetProperty("Tgspp").SetValue(dc, tgl, null);
					dc.GetType().GetProperty("Kdkegunit").SetValue(dc, kdkegunit, null);
					dc.GetType().GetProperty("Nospp").SetValue(dc, nospp, null);
					if (kdkegunit == "")
						nil = UtilityBO.GetTotal("Untilnow", dc, "Nilai");
					else
						nil = UtilityBO.GetTotal("UntilnowKeg", dc, "Nilai");
					break;
				// Idxkode 3 and 4 share one detail control and label.
				case 3:
				case 4:
					dc = new SppdetrtlControl();
					dc.GetType().GetProperty("Unitkey").SetValue(dc, ukey, null);
					dc.GetType().GetProperty("Tgspp").SetValue(dc, tgl, null);
					dc.GetType().GetProperty("Nospp").SetValue(dc, nospp, null);
					nil = UtilityBO.GetTotal("Untilnow", dc, "Nilai");
					break;
				case 5:
					dc = new SppdetbControl();
					dc.GetType().GetProperty("Unitkey").SetValue(dc, ukey, null);
					dc.GetType().GetProperty("Tgspp").SetValue(dc, tgl, null);
					dc.GetType().GetProperty("Nospp").SetValue(dc, nospp, null);
					nil = UtilityBO.GetTotal("Untilnow", dc, "Nilai");
					break;
			}
			return nil;
		}

		/// <summary>
		/// Same lookup as GetSPPSKPD, narrowed to one account (Mtgkey) under the "SPPRek" label. It
		/// returns 0 when nothing loads.
		/// </summary>
		public static decimal GetSPPRek(string ukey, string mtgkey, DateTime tgl, string nospp)
		{
			SppControl bo = new SppControl();
			bo.Unitkey = ukey;
			bo.Kdkegunit = "";
			bo.Mtgkey = mtgkey;
			bo.Tglsko = tgl;
			bo.Nospp = nospp;
			bo = (SppControl)bo.Load("SPPRek");
			if (bo != null) return bo.Nilai;
			return 0;
		}

		/// <summary>
		/// Like GetSPPRek, but also filters by activity key, using the "SPPRekR" label.
		/// </summary>
		public static decimal GetSPPRekR(string ukey, string kdkegunit, string mtgkey, DateTime tgl, string nospp)
		{
			SppControl bo = new SppControl();
			bo.Unitkey = ukey;
			bo.Kdkegunit = kdkegunit;
			bo.Mtgkey = mtgkey;
			bo.Tglsko = tgl;
			bo.Nospp = nospp;
			bo = (SppControl)bo.Load("SPPRekR");
			if (bo != null) return bo.Nilai;
			return 0;
		}

		/// <summary>
		/// Draft mode means the request "id" starts with 41501 or 40501. A request without "id"
		/// makes StartsWith throw.
		/// </summary>
		public static bool ModeDraft(BaseDataControlUI dc)
		{
			HttpContext page = dc.GetAdapter();
			return page.Request["id"].StartsWith("41501") || page.Request["id"].StartsWith("40501");
		}

		/// <summary>
		/// Final mode means the "id" prefix is 41502 or 40502. No id can match both this and
		/// ModeDraft.
		/// </summary>
		public static bool ModeFinal(BaseDataControlUI dc)
		{
			HttpContext page = dc.GetAdapter();
			return page.Request["id"].StartsWith("41502") || page.Request["id"].StartsWith("40502");
		}

		/// <summary>
		/// UP mode is judged only by the last two digits of "id", whatever the draft/final prefix.
		/// </summary>
		public static bool IsModeUP(BaseDataControlUI dc)
		{
			HttpContext page = dc.GetAdapter();
			return page.Request["id"].EndsWith("06");
		}

		/// <summary>
		/// GU matches on the suffix "07" or "08", or on the two full seven-digit prefixes. For
		/// example, id 4150107 counts as GU because it ends in "07".
		/// </summary>
		public static bool IsModeGU(BaseDataControlUI dc)
		{
			HttpContext page = dc.GetAdapter();
			return page.Request["id"].EndsWith("07") || page.Request["id"].EndsWith("08") || page.Request["id"].StartsWith("4050110") || page.Request["id"].StartsWith("4050210");
		}

		/// <summary>
		/// Picks the list statement in order. Idxkode 2 uses the caller's label with this object as
		/// the parameter source. Next, a bend code ending in "2" with one of four exact ids uses
		/// "Spp3". Otherwise a bend code ending in "2" uses "Spp2a" for Idxkode 3 or 4 and "Spp2"
		/// for the rest, and anything else uses "Spp1". Any exception, for example from an empty
		/// Jns_bend or a non-numeric id, is caught and null is returned.
		/// </summary>
		public IList View(String label)
		{
			try
			{
				if (this.Idxkode == 2)
				{
					IList l = base.View(label, this);
					// Each loaded row gets the caller's AllowSuperUser, because Delete and
					// GetEntries on that row test the flag.
					foreach (SppControl b in l)
					{
						b.AllowSuperUser = this.AllowSuperUser;
					}
					return l;
				}
				else if (this.Jns_bend.Substring(this.Jns_bend.Length - 1) == "2")
				{

					// The id must parse as a long and equal one of these four values exactly. If
					// it does not match, control falls through to the second bend-code test below.
					if ((long.Parse(base.GetAdapter().Request["id"]) == 4150108) || (long.Parse(base.GetAdapter().Request["id"]) == 4150208) || (long.Parse(base.GetAdapter().Request["id"]) == 4050108) || (long.Parse(base.GetAdapter().Request["id"]) == 4050208))
					{
						IList l1 = base.View("Spp3");
						foreach (SppControl b in l1)
						{
							b.AllowSuperUser = this.AllowSuperUser;
						}
						return l1;
					}
				}
				if (this.Jns_bend.Substring(this.Jns_bend.Length - 1) == "2")
				{
					if (this.Idxkode == 3 || this.Idxkode == 4)
					{
						// This list is returned without copying AllowSuperUser onto its rows.
						return base.View("Spp2a");
					}
					IList l = base.View("Spp2");
					foreach (SppControl b in l)
					{
						b.AllowSuperUser = this.AllowSuperUser;
					}
					return l;

				}

				else
				{
					IList l = base.View("Spp1");
					foreach (SppControl b in l)
					{
						b.AllowSuperUser = this.AllowSuperUser;
					}
					return l;
				}

			}
			catch (Exception ex)
			{
			}
			return null;
		}
		/// <summary>
		/// These date fields start at today, so a new entry form shows the current date.
		/// </summary>
		DateTime _Tglkon = DateTime.Today;

		DateTime _Tglslskonk = DateTime.Today;

		DateTime _Tglsko = DateTime.Today;

		/// <summary>
		/// Tglvalid stays at default(DateTime) until a validation date is set. Delete compares it
		/// with default(DateTime) to tell whether the record has been validated.
		/// </summary>
		DateTime _Tglvalid = new DateTime();

		DateTime _Tgspp = DateTime.Today;

		/// <summary>
		/// Reused by FilterClick to load the third-party record named by a contract's Kdp3.
		/// </summary>
		protected Daftphk3Control _cDaftphk3 = new Daftphk3Control();

		private bool _AllowEmptyKDP3 = true;

        /// <summary>
        /// Rejects an SPP dated before its SPD. For example, Tgspp 3 March with Tglsko 5 March
        /// throws, while equal dates pass. When the "frmtspp" setting is non-empty, the number is
        /// regenerated from the SPP date. Otherwise the number the user typed is kept.
        /// </summary>
        public void Insert(string label)
        {
            if (this.Tgspp < this.Tglsko) throw new Exception("Tanggal SPP tidak boleh mendahului tanggal SPD!");

            String frmt = this.GetFormatNoSPP();
            if (frmt != "")
            {
                this.Nospp = Utility49.SetFormatNomor(frmt, "Nospp", this, Tgspp);
            }
            // Fills Noreg with the next sequence value before the row is written, so the inserted
            // row carries it.
            BaseDataControlUIEntry.GetNoUrut(this, "Noreg", 3, "Noreg");

            // Only Idxkode 3 with Kdstatus "24" and a non-empty Nosk sets Status "72" and also
            // writes the "Sppsk" rows. Every other insert clears Status to null.
            if (Idxkode == 3 && this.Kdstatus == "24" && !string.IsNullOrEmpty(this.Nosk))
            {
                this.Status = "72";
                base.Insert("Spp", label);
                base.Insert("Sppsk");
            }
            else
            {
                this.Status = null;
                base.Insert("Spp", label);
            }

            // Runs after the insert so the stored procedure sees the new row. A null KodeGaji also
            // differs from "00" and triggers it.
            if (Idxkode == 4 && this.KodeGaji != "00")
            {
                base.ExecSP("TransferGaji");
            }
        }
		/// <summary>
		/// In final mode the caller's label is replaced by "Sah". The validation date must then be
		/// on or after the SPP date, or an exception is thrown before anything is written.
		/// </summary>
		public int Update(string label)
		{
			Exception err = null;
			int i = 0;
			string labelrev = label;

			if (ModeFinal(this))
			{
				if (this.Tglvalid < this.Tgspp)
				{
					throw new Exception("Tanggal pengesahaan tidak boleh kurang dari tanggal SPP!");
				}
				labelrev = "Sah";
				if (err == null)
				{
					i = base.Update("Spp", labelrev);
					// In final mode any non-null KodeGaji, including "00", runs TransferGaji after
					// the update.
					if (Idxkode == 4 && this.KodeGaji != null)
					{
						base.ExecSP("TransferGaji");
					}
				}
			}
			else
			{
				if (err == null)
				{
					i = base.Update("Spp", labelrev);
					// In draft mode the transfer runs whenever KodeGaji is not "00", null
					// included.
					if (Idxkode == 4 && this.KodeGaji != "00")
					{
						base.ExecSP("TransferGaji");
					}
				}
			}
			return i;
		}
		#region -- Props ---
		private string _KodeGaji;
		public string KodeGaji { get { return _KodeGaji; } set { _KodeGaji = value; } }

		private string _UraiGaji;
		public string UraiGaji { get { return _UraiGaji; } set { _UraiGaji = value; } }

		private String _Nokon;
		public String Nokon { get { return _Nokon; } set { _Nokon = value; } }

		public DateTime Tglkon { get { return _Tglkon; } set { _Tglkon = value; } }

		public DateTime Tglslskonk { get { return _Tglslskonk; } set { _Tglslskonk = value; } }

		private String _Nospj;
		public String Nospj { get { return _Nospj; } set { _Nospj = value; } }

		private String _Tglspj;
		public String Tglspj { get { return _Tglspj; } set { _Tglspj = value; } }

		private String _Kdunit;
		public String Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }

		private String _Nmunit;
		public String Nmunit { get { return _Nmunit; } set { _Nmunit = value; } }

		private String _Unitkey;
		public String Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }

		private int _Kode;
		public int Kode { get { return _Kode; } set { _Kode = value; } }

		private int _Idxkode;
		public int Idxkode { get { return _Idxkode; } set { _Idxkode = value; } }

		private String _Jns_bend;
		/// <summary>
		/// Bend reads the same field as Jns_bend, and values assigned to Bend are discarded, so
		/// Jns_bend is the property to set.
		/// </summary>
		public String Bend { get { return _Jns_bend; } set { } }
		public String Jns_bend { get { return _Jns_bend; } set { _Jns_bend = value; } }

		private String _Idxsko;
		public String Idxsko { get { return _Idxsko; } set { _Idxsko = value; } }

		private String _Nosko;
		public String Nosko { get { return _Nosko; } set { _Nosko = value; } }

		public DateTime Tglsko { get { return _Tglsko; } set { _Tglsko = value; } }

		private String _Kdp3;
		public String Kdp3 { get { return _Kdp3; } set { _Kdp3 = value; } }

		private String _Nmp3;
		public String Nmp3 { get { return _Nmp3; } set { _Nmp3 = value; } }

		private String _Nminst;
		public String Nminst { get { return _Nminst; } set { _Nminst = value; } }

		private String _Kdstatus;
		public String Kdstatus { get { return _Kdstatus; } set { _Kdstatus = value; } }

		private String _Lblstatus;
		public String Lblstatus { get { return _Lblstatus; } set { _Lblstatus = value; } }

		private String _Uraistatus;
		public String Uraistatus { get { return _Uraistatus; } set { _Uraistatus = value; } }

		private int _Kd_bulan;
		public int Kd_bulan { get { return _Kd_bulan; } set { _Kd_bulan = value; } }

		private int _Trw;
		public int Trw { get { return _Trw; } set { _Trw = value; } }

		private String _Keperluan;
		public String Keperluan { get { return _Keperluan; } set { _Keperluan = value; } }

		private String _Ketotor;
		public String Ketotor { get { return _Ketotor; } set { _Ketotor = value; } }

		private String _Keybend;
		public String Keybend { get { return _Keybend; } set { _Keybend = value; } }

		private String _Nip;
		public String Nip { get { return _Nip; } set { _Nip = value; } }

		private String _Nama;
		public String Nama { get { return _Nama; } set { _Nama = value; } }

		private String _Nipnama;
		public String Nipnama { get { return _Nipnama; } set { _Nipnama = value; } }

		private String _Nokontrak;
		public String Nokontrak { get { return _Nokontrak; } set { _Nokontrak = value; } }

		private String _Nojetra;
		public String Nojetra { get { return _Nojetra; } set { _Nojetra = value; } }

		private String _Noreg;
		public String Noreg { get { return _Noreg; } set { _Noreg = value; } }

		private String _Penolakan;
		public String Penolakan { get { return _Penolakan; } set { _Penolakan = value; } }

		public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }

		private String _Nospp;
		public String Nospp { get { return _Nospp; } set { _Nospp = value; } }

		public DateTime Tgspp { get { return _Tgspp; } set { _Tgspp = value; } }

		private String _Kdtahap;
		public String Kdtahap { get { return _Kdtahap; } set { _Kdtahap = value; } }

		private String _Idxttd;
		public String Idxttd { get { return _Idxttd; } set { _Idxttd = value; } }

		private String _Nmkegunit;
		public String Nmkegunit { get { return _Nmkegunit; } set { _Nmkegunit = value; } }

		private String _Kdkegunit;
		public String Kdkegunit { get { return _Kdkegunit; } set { _Kdkegunit = value; } }

		private String _Nukeg;
		public String Nukeg { get { return _Nukeg; } set { _Nukeg = value; } }

		public bool AllowEmptyKDP3 { get { return _AllowEmptyKDP3; } set { _AllowEmptyKDP3 = value; } }

		private decimal _Nilai;
		public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }

		private String _Mtgkey;
		public String Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }

		/// <summary>
		/// The report URL is built from HttpContext.Current when an instance is created. Any
		/// construction, including the static total helpers, therefore needs a live request, or
		/// HttpContext.Current is null and construction throws.
		/// </summary>
		private String _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=&name=spp";
		public String UrlRpt { get { return _UrlRpt; } set { _UrlRpt = value; } }

		String _Idprgrm;
		public String Idprgrm { get { return _Idprgrm; } set { _Idprgrm = value; } }

		String _Nmprgrm;
		public String Nmprgrm { get { return _Nmprgrm; } set { _Nmprgrm = value; } }

		String _Nuprgrm;
		public String Nuprgrm { get { return _Nuprgrm; } set { _Nuprgrm = value; } }

		public String Noba { get; set; }
		DateTime _Tglba = DateTime.Today;
		public DateTime Tglba { get { return _Tglba; } set { _Tglba = value; } }
		public String Uraiba { get; set; }

		public String Nosk { get; set; }
		DateTime _Tglsk = DateTime.Today;
		public DateTime Tglsk { get { return _Tglsk; } set { _Tglsk = value; } }

		/// <summary>
		/// Set by Insert to "72" or null, and listed as read-only in GetProperties.
		/// </summary>
		public String Status { get; set; }
		#endregion
		#region -- Method Interface implementation ---

		/// <summary>
		/// Copies this record's keys onto the report dialog object already stored in session. If
		/// that session slot is empty, the cast yields null and the first assignment throws.
		/// </summary>
		public void SetParamReport()
		{
			DialogReportControl dataControlUI = (DialogReportControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
			dataControlUI.Unitkey = this.Unitkey;
			dataControlUI.Idxkode = Idxkode;
			dataControlUI.Kdunit = this.Kdunit;
			dataControlUI.Nmunit = this.Nmunit;
			dataControlUI.Nospp = this.Nospp;
			dataControlUI.Nip = this.Nip;
		}
		/// <summary>
		/// Refreshes the page keys first, because the branches below read Idxkode and Kdstatus. It
		/// then places fresh list and detail controls into the session slots that the linked detail
		/// pages read. Kdstatus values other than "22" and "23" leave the session unchanged.
		/// </summary>
		public void SetLinkKey(HttpContext page, int i)
		{
			SetPageKey(HttpContext.Current);
			if (Kdstatus == "22")
			{
				if (Idxkode == 3)
				{
					// With Kdstatus "22", Idxkode 3 gets the SPJ details plus the rtl detail and
					// lookup controls. Every other Idxkode gets the activity-based set.
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new SppControl();
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SpjsppControl();
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new PspjControl();
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL2] = new SppdetrtlControl();
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP2] = new DaskrtlControl();
				}
				else
				{
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new SppControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SpjsppControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new PspjControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL2] = new SppdetkegControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP2] = new DaskrControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a] = new SppdetrkegControl();
					// Slots 1b, 2a and 2b hold the same SppdetrkegControl instance as 1a, so a
					// change through one slot shows in all four.
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1b] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a];
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL2a] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a];
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL2b] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a];
				}

			}
			else if (Kdstatus == "23")
			{
				// With Kdstatus "23", the rtl set is used only when this unit is the SKPKD unit,
				// compared after trimming Unitkey. A null Unitkey makes Trim throw.
				if (PemdaControl.GetSKPKD(page).Unitkey.Equals(this.Unitkey.Trim()))
				{
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new SppControl();
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SppdetrtlControl();
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrtlControl();
				}
				else
				{
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new SppControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SppdetkegControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a] = new SppdetrkegControl();
					GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1b] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a];
				}
			}
		}
		/// <summary>
		/// Returns null, so this step never rejects an entry.
		/// </summary>
		public Exception ValidateValue(HttpContext page)
		{
			return null;
		}
		/// <summary>
		/// Removes every linked Skppkdspp row matching this unit, SPP number and SK number through
		/// the "All" delete label.
		/// </summary>
		public void DeleteDetil()
		{
			SkppkdsppControl skppkdsppControl = new SkppkdsppControl();
			skppkdsppControl.Unitkey = Unitkey;
			skppkdsppControl.Nospp = Nospp;
			skppkdsppControl.Nosk = Nosk;
			skppkdsppControl.Delete("All");
		}
		/// <summary>
		/// In draft mode the record is deleted. In any other mode it is reverted to draft through
		/// the "Draft" update label, and only when no Antarbyr row references this SPP number or
		/// the user is a super user.
		/// </summary>
		public int Delete(string label)
		{
			if (SppControl.ModeDraft(this))
			{
				// A record that has a validation date can be deleted in draft mode only when the
				// "tglspp" setting is "Y".
				if ((this.Tglvalid != default(DateTime)) && !WebsetControl.GetValset(GetAdapter(), "tglspp").Equals("Y"))
				{
					throw new Exception("SPP sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
				}
				// With "tglspp" set to "Y", deletion is refused once any Antarbyr row uses this
				// SPP number. Detail rows go first, and their errors are ignored so the main
				// delete still runs.
				if ( WebsetControl.GetValset(GetAdapter(), "tglspp").Equals("Y"))
				{
					AntarbyrControl bo = new AntarbyrControl();
					bo.Nospp = this.Nospp;
					bo.Unitkey = this.Unitkey;
					IList lh = bo.View("Nospp", bo);
					if (lh.Count == 0)
					{
						try
						{
							DeleteDetil();
						}
						catch (Exception ex) { }

						return base.Delete(label);
					}
					else
						throw new Exception("SPP ini sudah digunakan di SPM!");
				}
				else
				{
					// On this path Idxkode 4 first deletes the "Nosppgj" rows, then the detail
					// rows, then the record itself.
					if (Idxkode == 4)
					{
						base.Delete("Nosppgj");
					}
					try
					{
						DeleteDetil();
					}
					catch (Exception ex)
					{ }

					return base.Delete(label);
				}
			}
			else
			{
				AntarbyrControl bo = new AntarbyrControl();
				bo.Nospp = this.Nospp;
				bo.Unitkey = this.Unitkey;
				IList lh = bo.View("Nospp", bo);
				// An empty Antarbyr result, or the super-user flag, allows the reversion. For
				// example, one referencing row without super-user rights throws.
				if (lh.Count == 0 || AllowSuperUser)
					return base.Update("Draft");
				else
					throw new Exception("SPP ini sudah digunakan di SPM!");
			}
		}

		/// <summary>
		/// Titles follow the mode: draft gives "Pengajuan" and final gives "Persetujuan". Within
		/// each mode, UP and GU get fixed names, and other kinds append the name ZkodeControl
		/// returns for Idxkode. Outside both modes the base titles and ModePage are kept.
		/// </summary>
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			CoreNET.Common.UI.ViewListProperties pr = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();

			pr.TitleFilter = "Unit Organisasi";

			if (ModeDraft(this))
			{
				if (IsModeUP(this))
				{
					pr.TitlePage = "Pengajuan SPP UP";
					pr.TitleList = "Pengajuan SPP UP";
				}
				else if (IsModeGU(this))
				{
					pr.TitlePage = "Pengajuan SPP GU/TU";
					pr.TitleList = "Pengajuan SPP GU/TU";
				}
				else
				{
					pr.TitlePage = "Pengajuan SPP " + ZkodeControl.GetKode(Idxkode);
					pr.TitleList = "Pengajuan SPP " + ZkodeControl.GetKode(Idxkode) ;
				}
				pr.ModePage = 0x0015;
			}
			else if (ModeFinal(this))
			{
				if (IsModeUP(this))
				{
					pr.TitlePage = "Persetujuan SPP UP";
					pr.TitleList = "Persetujuan SPP UP";
				}
				else if (IsModeGU(this))
				{
					pr.TitlePage = "Persetujuan SPP GU/TU";
					pr.TitleList = "Persetujuan SPP GU/TU";
				}
				else
				{
					pr.TitlePage = "Persetujuan SPP " + ZkodeControl.GetKode(Idxkode);
					pr.TitleList = "Persetujuan SPP " + ZkodeControl.GetKode(Idxkode) ;
				}
				pr.ModePage = 0x0016;
			}
            
			pr.StatementLabelForDeleteList = "";
			pr.StatementLabelForLoadList = "PK";
			pr.StatementLabelForSaveList = "";
			pr.StatementLabelForViewList = "All";
			// Unitkey and Nospp identify a row. The "PK" load label uses them when a list row is
			// opened.
			pr.PrimaryKeys = new String[] { "Unitkey", "Nospp" };
			pr.FindFields = new String[] { "Nomor", "Tanggal SPP", "Tanggal Valid", "No SPD", "No Reg SPP", "No Kontrak", "Keperluan" };
			pr.ReadOnlyFields = new String[] {
				"Unitkey",
				"Kdunit",
				"Jns_bend",
				"Kode",
				"Keybend",
				"Nama",
				"ForceOtentikasi",
				"AllowSuperUser",
				"Kdkegunit",
                "Idprgrm",
                "Status"
			};

			// Copies the "superuser" setting into both the properties and the base object, so
			// later authentication checks on this instance see the same value.
			pr.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
			base.ForceOtentikasi = pr.ForceOtentikasi;
			pr.WidthForm = "80%";
			pr.ModeGrid = 14;
			pr.EntryStyle = 1;
			pr.PageEntry = 15;
			// These fields may be saved empty.
			pr.AllowNulls = new String[] { "Kdp3", "Nokontrak", "Ketotor", "Keperluan", "Idxttd", "Jns_bend" };
			return pr;
		}

		/// <summary>
		/// Each spec names the bound property before "=" and the column caption after it. The Nospp
		/// column renders as a link.
		/// </summary>
		public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
		{
			System.Web.UI.WebControls.DataControlFieldCollection cs = new System.Web.UI.WebControls.DataControlFieldCollection();
			cs.Add(Fields.GetLinkBoundField("Nospp=Nomor", typeof(string), 20));
			cs.Add(Fields.GetTextBoundField("Tgspp=Tanggal", typeof(DateTime), 12));
			cs.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Sah", typeof(DateTime), 12));
			cs.Add(Fields.GetTextBoundField("Ketotor=No SPD", typeof(string), 20));
			cs.Add(Fields.GetTextBoundField("Noreg=Reg SPP", typeof(string), 8));
			cs.Add(Fields.GetTextBoundField("Keperluan=Untuk", typeof(string)));
			return cs;
		}

		/// <summary>
		/// The unit lookup always comes first. Idxkode 3 or 5 outside GU mode uses the overload
		/// with extra flags.
		/// </summary>
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow _List = new HashTableofParameterRow();

			if (Idxkode == 5 || Idxkode == 3)
			{
				if (IsModeGU(this))
				{
					_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
				}
				else
				{
					_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true).SetAllowRefresh(true), 1);
				}
			}
			else
			{
				_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
			}
			
			// The activity tree filter is added only for GU with Idxkode 2 when "sppnonspj" is
			// "Y", or for UP when "strictup" is "Y". It accepts an empty value.
			if (SppControl.IsModeGU(this) && Idxkode == 2)
			{
				if (WebsetControl.GetValset(this.GetAdapter(), "sppnonspj").Equals("Y"))
				{
					_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
				}
			}
			else if (SppControl.IsModeUP(this) && WebsetControl.GetValset(this.GetAdapter(), "strictup").Equals("Y"))
			{
				_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
			}			
			// The bend lookup is always added last.
			_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true), 1);
			return _List;
		}
		#endregion
		/// <summary>
		/// When a number format is configured, a date change regenerates Nospp from the new Tgspp.
		/// </summary>
		public void DateChanged(object sender)
		{
			string frmt = this.GetFormatNoSPP();
			if (frmt != "")
			{
				this.Nospp = Utility49.SetFormatNomor(frmt, "Nospp",this, this.Tgspp, false);
			}
		}
		/// <summary>
		/// The sender must be a DropDownList, or the cast throws. For the salary list, picking any
		/// item but the first copies its text into Keperluan. Index 0 leaves Keperluan unchanged.
		/// </summary>
		public void SetFormKey(HttpContext page, Object sender)
		{
			if (((DropDownList)sender).DataValueField == "KodeGaji")
			{
				if (((DropDownList)sender).SelectedIndex != 0)
				{
					this.Keperluan = ((DropDownList)sender).SelectedItem.Text;
				}

			}
			else
			{
				string frmt = this.GetFormatNoSPP();
				if (frmt != "")
				{
					this.Nospp = Utility49.SetFormatNomor(frmt, "Nospp", this, this.Tgspp, false);
				}

				// Kdstatus "21", "22" and "23" read the settings "uraisppup", "uraisppgu" and
				// "uraispptu". A non-empty setting overwrites Keperluan, and other codes keep it.
				string tu = "";
				if (this.Kdstatus == "21")
				{
					tu = WebsetControl.GetValset(GetAdapter(), "uraisppup");
				}
				else if (this.Kdstatus == "22")
				{
					tu = WebsetControl.GetValset(GetAdapter(), "uraisppgu");
				}
				else if (this.Kdstatus == "23")
				{
					tu = WebsetControl.GetValset(GetAdapter(), "uraispptu");
				}
				this.Keperluan = tu != "" ? tu : this.Keperluan;
			}
		}
		/// <summary>
		/// The branch is chosen by the first name contained in the button's CommandArgument, so
		/// order matters. For example, an argument containing "Nosko" is caught by the "Nosk" test,
		/// and one containing "Nokontrak" by the "Nokon" test.
		/// </summary>
		public void FilterClick(object sender)
		{
			if (((ImageButton)sender).CommandArgument.Contains("Idxsko"))
			{
				this.Ketotor = this.Nosko;
			}
			else if (((ImageButton)sender).CommandArgument.Contains("Nosk"))
			{
				SkppkdControl skppkdControl = new SkppkdControl();
				skppkdControl.Unitkey = this.Unitkey;
				skppkdControl.Nosk = this.Nosk;
				skppkdControl.Load("PK");
			}
			else if (((ImageButton)sender).CommandArgument.Contains("Nokon"))
			{
				this.Nokontrak = this.Nokon;
			}
			else if (((ImageButton)sender).CommandArgument.Contains("Noba"))
			{
				// Follows a chain of loads: the report by Noba, then its contract, then that
				// contract's third party. It copies the description, contract number and party
				// fields onto this record. A null Uraiba makes Trim throw.
				BeritaControl pc = new BeritaControl();
				pc.Unitkey = this.Unitkey;
				pc.Noba = this.Noba;
				pc.Load("PK");
				this.Keperluan = pc.Uraiba.Trim();
				KontrakControl kc = new KontrakControl();
				kc.Unitkey = pc.Unitkey;
				kc.Nokon = pc.Nokon;
				kc.Load("PK");
				this.Nokontrak = pc.Nokon;
				_cDaftphk3.Kdp3 = kc.Kdp3;
				_cDaftphk3.Load("PK");
				this.Kdp3 = _cDaftphk3.Kdp3;
				this.Nmp3 = _cDaftphk3.Nmp3;
				this.Nminst = _cDaftphk3.Nminst;

			}
			else if (((ImageButton)sender).CommandArgument.Contains("Nospj"))
			{
				// Each click of the SPJ lookup advances Kd_bulan by one.
				this.Kd_bulan = this.Kd_bulan + 1;
			}
		   
			else if (((ImageButton)sender).CommandArgument.Contains("Unitkey"))
			{
				// Changing the unit clears the treasurer and program fields, since those were
				// chosen for the previous unit.
				this.Keybend = "";
				this.Nip = "";
				this.Nama = "";
				this.Idprgrm = "";
				this.Nuprgrm = "";
				this.Nmprgrm = "";
			}
			else if (((ImageButton)sender).CommandArgument.Contains("Keybend"))
			{
			}
			else if (((ImageButton)sender).CommandArgument.Contains("Kdstatus"))
			{
				string frmt = this.GetFormatNoSPP();
				if (frmt != "")
				{
					this.Nospp = Utility49.SetFormatNomor(frmt, "Nospp",this, this.Tgspp, false);
				}

				string tu = "";
				if (this.Kdstatus == "21")
				{
					tu = WebsetControl.GetValset(GetAdapter(), "uraisppup");
				}
				else if (this.Kdstatus == "22")
				{
					tu = WebsetControl.GetValset(GetAdapter(), "uraisppgu");
				}
				else if (this.Kdstatus == "23")
				{
					tu = WebsetControl.GetValset(GetAdapter(), "uraispptu");
				}
                // Unlike SetFormKey, this fills Keperluan from the setting only when Keperluan is
                // exactly "". Any existing text, or null, is kept.
                this.Keperluan = this.Keperluan == "" ? tu : this.Keperluan;
			}
		}
		/// <summary>
		/// Passes the unit and stage keys to a child control by property name. If the child lacks
		/// Unitkey, the exception is swallowed and Kdtahap is not set either.
		/// </summary>
		public void SetParamKey(IDataControl bo)
		{
			try
			{
				bo.GetType().GetProperty("Unitkey").SetValue(bo, Unitkey, null);
				bo.GetType().GetProperty("Kdtahap").SetValue(bo, Kdtahap, null);
			}
			catch (Exception ex) { }

		}
		/// <summary>
		/// A missing or non-numeric "kode" query value makes int.Parse throw.
		/// </summary>
		public void SetPageKey(HttpContext page)
		{
			Idxkode = int.Parse(page.Request["kode"]);
			Jns_bend = page.Request["bend"];
			this.Kdtahap = TahapControl.GetTahapan(page);
		}
		/// <summary>
		/// An empty "frmtspp" setting means numbers are typed by hand. GetEntries then enables the
		/// Nomor box, and Insert keeps the typed number.
		/// </summary>
		public string GetFormatNoSPP()
		{
			return WebsetControl.GetValset(GetAdapter(), "frmtspp");
		}
		/// <summary>
		/// Assigns Noreg, then picks the default Kdstatus and description. Idxkode 6 always gets
		/// "21" with "uraisppup". Every other Idxkode takes the same test: in GU mode, bend "02" or
		/// Option.Mode bit 0x4 gives "22", otherwise "23"; outside GU mode it gives "24". For
		/// example, GU with bend "12" and the bit clear gives "23".
		/// </summary>
		public void SetPrimaryKey()
		{
			string tu = "";

			BaseDataControlUIEntry.GetNoUrut(this, "Noreg", 3, "Noreg");
			if (Idxkode == 4 || Idxkode == 1 || Idxkode == 5 || Idxkode == 3)
			{
				if (SppControl.IsModeGU(this))
				{
					if (Jns_bend == "02")
					{
						Kdstatus = "22";
						tu = WebsetControl.GetValset(GetAdapter(), "uraisppgu");
					}
					else if ((Talteno.Valid49.Util.Option.Mode & 0x4) == 0x4)
					{
						Kdstatus = "22";
						tu = WebsetControl.GetValset(GetAdapter(), "uraisppgu");
					}
					else
					{
						Kdstatus = "23";
						tu = WebsetControl.GetValset(GetAdapter(), "uraispptu");

					}
				}
				else
				{
					Kdstatus = "24";
				}
			}
			else if (Idxkode == 6)
			{
				Kdstatus = "21";   
				tu = WebsetControl.GetValset(GetAdapter(), "uraisppup");
			}
			else
			{
				if (SppControl.IsModeGU(this))
				{
					if (Jns_bend == "02")
					{
						Kdstatus = "22";
						tu = WebsetControl.GetValset(GetAdapter(), "uraisppgu");
					}
					else if ((Talteno.Valid49.Util.Option.Mode & 0x4) == 0x4)
					{
						Kdstatus = "22";
						tu = WebsetControl.GetValset(GetAdapter(), "uraisppgu");
					}
					else
					{
						Kdstatus = "23";
						tu = WebsetControl.GetValset(GetAdapter(), "uraispptu");

					}
				}
				else
				{
					Kdstatus = "24";
				}

			}
			// The description is replaced only when the chosen setting is non-empty. Kdstatus "24"
			// leaves tu empty, so Keperluan is kept.
			this.Keperluan = tu != "" ? tu : this.Keperluan ;
		   
            // The number is generated last, after Kdstatus has been chosen.
            string frmt = this.GetFormatNoSPP();
            if (frmt != "")
            {
                this.Nospp = Utility49.SetFormatNomor(frmt, "Nospp", this, this.Tgspp);
            }			
		}
		/// <summary>
		/// Field rows are editable when the record is in draft and not yet validated (IsSah on
		/// Tglvalid), or when the user is a super user. The number box is enabled only when no
		/// number format is set.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			bool lkontrak = false;
			if (this.Kdstatus == "24")
			{
				lkontrak = true;
			}
			bool IsenabledNomor = this.GetFormatNoSPP().Equals("");
			bool lenabled = ((ModeDraft(this) && !Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid)) || AllowSuperUser);

			HashTableofParameterRow _List = new HashTableofParameterRow();
			// In final mode with Option.Mode bit 0x4 and Idxkode 3, the number and date stay
			// editable despite the rules above.
			if (ModeFinal(this) && ((Talteno.Valid49.Util.Option.Mode & 0x4) == 0x4) && (Idxkode == 3))
			{
				_List.Add(new ParameterRowTextBox(page, this, "Nospp=Nomor", false).SetEditable(true));
			}
			else
			{
				_List.Add(new ParameterRowTextBox(page, this, "Nospp=Nomor", false).SetEnable(IsenabledNomor));
			}
			if (Mode == 1)
			{
				_List.Add(new ParameterRowDate("Tgspp=Tanggal", this).SetEditable(lenabled).SetAllowRefresh(true));
			}
			else if (ModeFinal(this) && ((Talteno.Valid49.Util.Option.Mode & 0x4) == 0x4) && (Idxkode == 3))
			{
				_List.Add(new ParameterRowDate("Tgspp=Tanggal", this).SetEditable(true));
			}
			else
			{
				_List.Add(new ParameterRowDate("Tgspp=Tanggal", this).SetEditable(lenabled));
			}
			// The list for Jenis Bukti comes from the id's last two digits. Suffix "07" or "08"
			// uses "GuTu", or "Tu" for bend "12" unless "bppgu" is "Y". Suffix "04" uses "Ls". Any
			// other suffix uses the list for this Idxkode and bend. When a number format exists,
			// changing the value requests a refresh.
			if (page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("07") || page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("08"))
			{
				if (this.Jns_bend.Equals("12"))
				{
					if (WebsetControl.GetValset(GetAdapter(), "bppgu").Equals("Y"))
					{
						_List.Add(new ParameterRow("Kdstatus=Jenis Bukti", 0x0C, StattrsControl.GetList("GuTu"), "Kdstatus=Lblstatus").SetValue(Kdstatus).SetEditable(lenabled).SetAllowRefresh((!IsenabledNomor)));
					}
					else
					{
						_List.Add(new ParameterRow("Kdstatus=Jenis Bukti", 0x0C, StattrsControl.GetList("Tu"), "Kdstatus=Lblstatus").SetValue(Kdstatus).SetEditable(lenabled).SetAllowRefresh((!IsenabledNomor)));
					}
				}
				else
				{
					_List.Add(new ParameterRow("Kdstatus=Jenis Bukti", 0x0C, StattrsControl.GetList("GuTu"), "Kdstatus=Lblstatus").SetValue(Kdstatus).SetEditable(lenabled).SetAllowRefresh((!IsenabledNomor)));
				}
			}
			else if (page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("04"))
			{
				_List.Add(new ParameterRow("Kdstatus=Jenis Bukti", 0x0C, StattrsControl.GetList("Ls"), "Kdstatus=Lblstatus").SetValue(Kdstatus).SetEnable(lenabled).SetAllowRefresh((!IsenabledNomor)));
			}
			else
			{
				_List.Add(new ParameterRow("Kdstatus=Jenis Bukti", 0x0C, StattrsControl.GetList("Spp", Idxkode, Jns_bend), "Kdstatus=Lblstatus").SetValue(Kdstatus).SetEditable(lenabled).SetAllowRefresh((!IsenabledNomor)));
			}
			_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupSpd(page, this, false).SetAllowRefresh(true).SetEnable(lenabled));
			_List.Add(new ParameterRow("Kd_bulan=Untuk Bulan", 0x0C, BaseDataControl.GetList(new BulanControl()), "Kd_bulan=Ket_bulan").SetAllowRefresh(!IsenabledNomor).SetValue(Kd_bulan).SetEditable(lenabled));
			_List.Add(new ParameterRowMemo(page, this, "Ketotor=Dasar Pengeluaran", lenabled));
			_List.Add(new ParameterRowMemo(page, this, "Keperluan=Untuk", lenabled));
			_List.Add(new ParameterRowTextBox(page, this, "Noreg=No Reg SPP", lenabled, 10));
			// Idxkode 2 with Kdstatus "24" adds the report lookup and a read-only contract number.
			// A null Noba also differs from "", so it shows the read-only Rekanan box rather than
			// the Kdp3 lookup.
			if (Idxkode == 2 && this.Kdstatus == "24")
			{
				_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBerita(page, this, false).SetEnable(lenabled).SetAllowEmpty(true).SetAllowRefresh(true));
				_List.Add(new ParameterRowTextBox(page, this, "Nokontrak=No.Kontrak", false).SetEnable(false).SetVisible(lkontrak));
				if (this.Noba != "")
				{
					_List.Add(new ParameterRowTextBox(page, this, "Nmp3=Rekanan", lenabled).SetEnable(false).SetVisible(lkontrak).SetAllowEmpty(true));
				}
				else
				{
					// With "editphk3" set to "Y", the Kdp3 lookup is added without
					// SetEnable(lenabled).
					if (WebsetControl.GetValset(GetAdapter(), "editphk3").Equals("Y"))
					{
						_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKdp3(page, this, false).SetAllowEmpty(true));
					}
					else
					{
						_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKdp3(page, this, false).SetEnable(lenabled).SetAllowEmpty(true));
					}
				}
			}
			else if (Idxkode == 2 && this.Kdstatus == "25")
			{
				_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKontrak(page, this, false).SetEnable(lenabled).SetAllowEmpty(true).SetAllowRefresh(true));
			}
			else
			{
				// The SK and Kdp3 lookups appear only when "phk3all" is "Y" and Idxkode is 3, 4 or
				// 5.
				if (WebsetControl.GetValset(GetAdapter(), "phk3all").Equals("Y"))
				{
					if (Idxkode == 3 || Idxkode == 4 || Idxkode == 5)
					{
						_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupSk(page, this, false).SetEnable(lenabled).SetAllowEmpty(true).SetAllowRefresh(true));
						if (WebsetControl.GetValset(GetAdapter(), "editphk3").Equals("Y"))
						{
							_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKdp3(page, this, false).SetAllowEmpty(true));
						}
						else
						{
							_List.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKdp3(page, this, false).SetEnable(lenabled).SetAllowEmpty(true));
						}
					}
				}
			}
			// The Penolakan choice stores "1" or "2" and stays enabled whatever the mode.
			IList l = new ArrayList();
			l.Add(new BaseParameter("Diterima", "1"));
			l.Add(new BaseParameter("Ditolak", "2"));
			_List.Add(new ParameterRow("Penolakan", 0x0C, l, "Value=Field").SetEnable(true));

			// Final mode adds the validation date, which Update checks against Tgspp. Otherwise
			// Idxkode 4 gets the salary code list that SetFormKey reacts to.
			if (ModeFinal(this))
			{
				_List.Add(new ParameterRowDate("Tglvalid=Tanggal Sah", this));
			}
			else if (Idxkode == 4)
			{
				_List.Add(new ParameterRow("KodeGaji=Rincian Gaji", 0x0C, GetListKodeGaji(), "KodeGaji=UraiGaji").SetEditable(lenabled).SetAllowRefresh(true));
			}
			return _List;
		}
		/// <summary>
		/// Loads the salary code choices under the "KodeGaji" view label for the GetEntries
		/// drop-down.
		/// </summary>
		public IList GetListKodeGaji()
		{
			IList l = base.View("KodeGaji");
			return l;
		}
	}
}
