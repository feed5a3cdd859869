/*
 * Provides quarter-based variants of the cash plan. KasrtltrwControl reuses the monthly "Kasrtl"
 * statements, stores a quarter by writing its three months, and validates against "KasTrw" totals.
 * KastrwControl routes by the session link, as KasControl does, to the quarterly controls for
 * saving and validation. Its View, however, goes through KasControl.View with the "Trw" label.
 * Both classes list IDataControlUI again, so interface calls reach their new members.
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
	public class KasrtltrwControl : KasrtlControl,IDataControlUI{
		public KasrtltrwControl(){
			// Quarter rows are stored through the monthly Kasrtl statements rather than a
			// statement set of their own.
			base.XMLName = "Kasrtl";
		}
		/// <summary>
		/// Treats Kd_bulan as a quarter number. The first two months of the quarter get 0 and the
		/// last month gets the whole amount, each saved through KasrtlControl.Update with its
		/// cascade. Example: quarter 2 gives t=6 and b=4, so months 4 and 5 are saved as 0 and
		/// month 6 as Nilai. Afterwards Kd_bulan and Nilai hold the last month's values, and o is
		/// the sum of the three results.
		/// </summary>
		public new int Update(String label){
			int o = 0;
			int t = this.Kd_bulan * 3;
			int b = t - 2;
			decimal n = this.Nilai;
			while (b <= t) {
				this.Kd_bulan = b;
				// b++ returns the current month for the comparison before moving on, so only the
				// month equal to t gets n.
				this.Nilai = (b++ < t) ? 0 : n;
				o += base.Update(label);
			}
			return o;
		}

		/// <summary>
		/// Unlike KasrtlControl.ValidateValue, both stage branches report a difference as an error
		/// and nothing is adjusted. The totals come from the "KasTrw" statement.
		/// </summary>
		public new Exception ValidateValue(HttpContext page) {
			if (TahapControl.GetTahapan(page).Equals("1") || TahapControl.GetTahapan(page).Equals("3")) {
				RaskblnrtlControl dc = new RaskblnrtlControl();
				dc.Unitkey = this.Unitkey;
				dc.Kdtahap = this.Kdtahap;
				dc.Kd_bulan = this.Kd_bulan;
				// Hitung jumlah
				decimal total1 = UtilityBO.GetTotal("KasTrw", dc, "Nilai");
				// Hitung Jumlah awal
				decimal total2 = this.Nilai;
				// hasil selisihnya
				decimal total3 = total2 - total1;
				// The difference is treated as zero only when it rounds to zero at two decimals.
				// Any other difference blocks the save with the amount shown in the
				// message.
				if(Math.Round(total3, 2) != 0)
				return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + total3.ToString("###,##0.00"));
			}
			else {
				DaskblnrtlControl dc = new DaskblnrtlControl();
				dc.Unitkey = this.Unitkey;
				dc.Kdtahap = this.Kdtahap;
				dc.Kd_bulan = this.Kd_bulan;
				// Hitung jumlah
				decimal total1 = UtilityBO.GetTotal("KasTrw", dc, "Nilai");
				// Hitung Jumlah awal
				decimal total2 = this.Nilai;
				// hasil selisihnya
				decimal total3 = total2 - total1;
				if(Math.Round(total3, 2) != 0)
				return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + total3.ToString("###,##0.00"));
			}
			return null;
		}

		public new IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			// The view list uses the "Trw" statement. The other labels repeat the values
			// KasControl already sets.
			p.StatementLabelForViewList = "Trw";
			p.WidthForm = "80%";
			return p;

		}
		public override DataControlFieldCollection GetColumns(){
			DataControlFieldCollection a = new DataControlFieldCollection();
			a.Add(Fields.GetLinkBoundField("Kd_bulan=Triwulan", typeof(String), 10));
			a.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
			a.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return a;
		}

	}

	[Serializable()]
	public class KastrwControl : KasControl, IDataControlUI{
		public KastrwControl()
        {
			base.XMLName = "Kastrw";
		}
		public new System.Collections.IList View(String label)
        {
			// Calls KasControl.View with the label "Trw". That routes to the monthly controls for
			// the session link, not to the quarterly ones that Update uses.
			System.Collections.IList a = base.View("Trw");
			return a;
		}
		
		/// <summary>
		/// Same routing as KasControl.Update, but to the quarterly controls. An unmatched link
		/// value or any failure reaches the caller as an exception.
		/// </summary>
		public new int Update(String label){
			int o = 0;
			IDataControlUI dc = null;
			try {
				if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "1") {
					dc = new KasdtrwControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "2") {
					dc = new KasrtltrwControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "3") {
					dc = new KasbtrwControl();
				}
				((KasControl)dc).Unitkey = this.Unitkey;
				((KasControl)dc).Kdtahap = TahapControl.GetTahapan(GetAdapter());
				((KasControl)dc).Kd_bulan = this.Kd_bulan;
				((KasControl)dc).Kode = this.Kode;
				((KasControl)dc).Nilai = this.Nilai;
				o = dc.Update(label);
			}
			catch (Exception) {
				throw;
			}
			return o;
			
		}

		/// <summary>
		/// Uses the same setup as Update. Only the validation call sits outside the try, so its
		/// result and its exceptions reach the caller.
		/// </summary>
		public new Exception ValidateValue(HttpContext page) {
			Exception o = null;
			IDataControlUI dc = null;
			try {
				if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "1") {
					dc = new KasdtrwControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "2") {
					dc = new KasrtltrwControl();
				}
				else if (GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "3") {
					dc = new KasbtrwControl();
				}
				((KasControl)dc).Unitkey = this.Unitkey;
				((KasControl)dc).Kdtahap = TahapControl.GetTahapan(GetAdapter());
				((KasControl)dc).Kd_bulan = this.Kd_bulan;
				((KasControl)dc).Kode = this.Kode;
				((KasControl)dc).Nilai = this.Nilai;
			}
			catch (Exception) {
			}
			o = dc.ValidateValue(page);
			return o;
		}
		
		/// <summary>
		/// Casts all three session entries to KastrwControl, and an entry of another type stops the
		/// method without error. Unlike the monthly versions, it installs no detail controls.
		/// </summary>
		public new void SetLinkKey(HttpContext page, int i){
			try {
				KastrwControl aDD = (KastrwControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
				KastrwControl arTL = (KastrwControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST2];
				KastrwControl aBL = (KastrwControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST3];
				aDD.Unitkey = Unitkey;
				aDD.Kdunit = Kdunit;
				aDD.Nmunit = Nmunit;
				arTL.Unitkey = Unitkey;
				arTL.Kdunit = Kdunit;
				arTL.Nmunit = Nmunit;
				aBL.Unitkey = Unitkey;
				aBL.Kdunit = Kdunit;
				aBL.Nmunit = Nmunit;
			}
			catch (Exception) {
			}
		}
		public override DataControlFieldCollection GetColumns(){
			DataControlFieldCollection a = new DataControlFieldCollection();
			a.Add(Fields.GetLinkBoundField("Kd_bulan=Triwulan", typeof(String), 10));
			a.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
			a.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return a;
		}
	}
}
