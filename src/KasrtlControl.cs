/*
 * Handles the monthly cash plan for one unit and stage through the "Kas" statements, and seeds
 * twelve rows when none exist. Saving a month triggers a cascade that spreads per-account amounts
 * over the months. Validation compares the month's amount with the sum of the per-account month
 * rows. It hides the KasControl members with new and lists IDataControlUI again, so interface
 * calls reach these versions.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using  Talteno.Valid49.Util;

namespace  Talteno.Valid49.BO{
	[Serializable()]
	public class KasrtlControl : KasControl,IDataControlUI{
		public new System.Collections.IList View(String label){
            System.Collections.IList a = base.View(XMLName, label);
			// With no rows yet, inserts months 1 to 12, with 25 in months 3, 6, 9 and 12 and 0
			// elsewhere (total 100), then reads again. If an insert fails, the error is swallowed
			// and the first, empty result is returned.
			if (a.Count == 0) {
				try {
					KasrtlControl sk = new KasrtlControl();
					sk.Unitkey = this.Unitkey;
					sk.Kdtahap = TahapControl.GetTahapan(GetAdapter());
					for (int n = 1; n<=12; n++) {
						sk.Kd_bulan = n;
						if (n%3 == 0) {
							sk.Nilai = 25;
						}
						else {
							sk.Nilai = 0;
						}
						sk.Insert("");
					}
					a = base.View(XMLName, label);
				}
				catch (Exception) {
				}
			}
			return a;
		}
		/// <summary>
		/// The branch is chosen by the page's stage, but the queries use this.Kdtahap. For stages
		/// "1" and "3", a nonzero difference is not reported: it is added to this month of the last
		/// account row from RaskrtlControl, and null is returned. Example: Nilai 100 against
		/// account months summing to 97.50 adds 2.50 to that row. Other stages return the
		/// difference as an error.
		/// </summary>
		public new Exception ValidateValue(HttpContext page){
			if (TahapControl.GetTahapan(page).Equals("1") || TahapControl.GetTahapan(page).Equals("3")) {
				RaskblnrtlControl dc = new RaskblnrtlControl();
				dc.Unitkey = this.Unitkey;
				dc.Kdtahap = this.Kdtahap;
				dc.Kd_bulan = this.Kd_bulan;
				// Hitung jumlah
				decimal total1 = UtilityBO.GetTotal("Kas", dc, "Nilai");
				// Hitung Jumlah awal
				decimal total2 = this.Nilai;
				// hasil selisihnya
				decimal total3 = total2 - total1;
				if(Math.Round(total3, 2) != 0)
				try {
					RaskrtlControl rtl = new RaskrtlControl();
					rtl.Unitkey = this.Unitkey;
					rtl.Kdtahap = this.Kdtahap;
					IList a = rtl.View("All");
					if(a.Count>0){
					RaskrtlKasControl arTLK = new RaskrtlKasControl();
					arTLK.Unitkey = this.Unitkey;
					arTLK.Kdtahap = this.Kdtahap;
					arTLK.Mtgkey = ((RaskrtlControl) a[a.Count - 1]).Mtgkey;
					arTLK.Kd_bulan = this.Kd_bulan;
					// Load dan tambah dengan jumlah selisih
					arTLK.Load("PK");
					arTLK.Nilai = arTLK.Nilai + total3;
					// update arTLK
					arTLK.Update("");
					}
				}
				catch (Exception) {
				}
			}
			else {
				DaskblnrtlControl dc = new DaskblnrtlControl();
				dc.Unitkey = this.Unitkey;
				dc.Kdtahap = this.Kdtahap;
				dc.Kd_bulan = this.Kd_bulan;
				// Hitung jumlah
				decimal total1 = UtilityBO.GetTotal("Kas", dc, "Nilai");
				// Hitung Jumlah awal
				decimal total2 = this.Nilai;

				// hasil selisihnya
				decimal total3 = total2 - total1;
				if(Math.Round(total3, 2) != 0)
					return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + total3.ToString("###,##0.00"));
			}
			return null;
		}
		public Exception ValidateTotal(HttpContext page){
			decimal t1 = UtilityBO.GetTotal("All", this, "Nilai");
			if (t1 == 0) {
				return new Exception("Total rencana anggaran kas tidak boleh sama dengan 0!");
			}
			return null;
		}

		/// <summary>
		/// Saves through the two-argument base save and then runs the cascades. The first cascade
		/// runs only with malokas "T" and stage "1", while the braced second block runs on every
		/// save. Cascade errors are not caught and reach the caller after the row has already been
		/// saved.
		/// </summary>
		public new int Update(String label){
			int o = 0;
			try {
				o += base.Update(XMLName, label);
			}
			catch (Exception e) {
				throw e;
			}

			// Cascade Update To Bulan Per Rekening
			if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T" && Kdtahap == "1") {
				RaskrtlControl rtl = new RaskrtlControl();
				rtl.Unitkey = this.Unitkey;
				rtl.Kdtahap = this.Kdtahap;
				rtl.Parameter = new BaseParameter();
				IList a = rtl.View("All");
				foreach (RaskrtlControl aa in a) {
					RaskblnrtlControl arb = new RaskblnrtlControl();
					arb.Unitkey = aa.Unitkey;
					arb.Kdtahap = aa.Kdtahap;
					arb.Mtgkey = aa.Mtgkey;
					arb.UpdateBulan(aa.Nilai, null);
				}
			}
			{
				DaskrtlControl rtl = new DaskrtlControl();
				rtl.Unitkey = this.Unitkey;
				rtl.Kdtahap = this.Kdtahap;
				rtl.Parameter = new BaseParameter();
				IList a = rtl.View(rtl.XMLName, "Kas");
				foreach (DaskrtlControl aa in a) {
					DaskblnrtlControl arb = new DaskblnrtlControl();
					arb.Unitkey = aa.Unitkey;
					arb.Kdtahap = aa.Kdtahap;
					arb.Mtgkey = aa.Mtgkey;
					arb.UpdateBulan(aa.Nilai);
				}
			}
			return o;
		}

		public new IProperties GetProperties(){
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			p.TitleList = "Belanja Tidak Langsung";
			return p;
		}
		public new void SetPageKey(HttpContext page){
			// The stage comes straight from the session "KDTAHAP" entry. With Idxkode 8, the
			// inherited GetFilters adds no Kode list.
			Kdtahap = (String)page.Session["KDTAHAP"];
			Idxkode = 8;
		}
		/// <summary>
		/// Works like KasControl.SetLinkKey, except the detail controls it installs are the
		/// per-account Raskrtl and Daskrtl kas controls.
		/// </summary>
		public new void SetLinkKey(HttpContext page, int i){
			try {
				KasdControl aDD = (KasdControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
				KasrtlControl arTL = (KasrtlControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST2];
				KasbControl aBL = (KasbControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST3];
				aDD.Unitkey = Unitkey;
				aDD.Kdunit = Kdunit;
				aDD.Nmunit = Nmunit;
				arTL.Unitkey = Unitkey;
				arTL.Kdunit = Kdunit;
				arTL.Nmunit = Nmunit;
				aBL.Unitkey = Unitkey;
				aBL.Kdunit = Kdunit;
				aBL.Nmunit = Nmunit;
				// Set AD Detil
				page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new RaskrtlKasControl();
				// Set ARTL Detil
				page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL2] = new DaskrtlKasControl();
			}
			catch (Exception) {
			}
		}
	}
}
