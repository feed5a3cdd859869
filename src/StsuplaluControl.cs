/*
 * Specialises the STS control for the "Uplalu" view and titles its pages by whether the request id
 * equals 40309020106. Insert formats Nosts from GetFormatNoSTS except for ids 41201 and 50502,
 * then inserts the STS. It next adds a detail row with Nojetra "11" on the account configured as
 * "rekupyl". In draft mode, Delete removes the STS's detail rows before the base delete.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
	[Serializable]
	public class StsuplaluControl : StsControl, IDataControlUIEntry {

		public StsuplaluControl() {
			this.XMLName = "Sts";
		}

		#region Methods

		public new void Insert(String label) {
			// The request id must parse as a long, or long.Parse throws.
			if (long.Parse(base.GetAdapter().Request["id"]) != 41201 && long.Parse(base.GetAdapter().Request["id"]) != 50502) {
				string format = GetFormatNoSTS();
				// An empty format leaves Nosts as entered.
				if (!(format == ""))
					this.Nosts = Utility49.SetFormatNomor(format, "Nosts", this, this.Tglsts);
			}
			base.Insert(label);

            RkmdetdControl det = new RkmdetdControl();
            try {
                det.Unitkey = Unitkey;
                det.Nosts = Nosts;
                det.Nojetra = "11";
                det.Mtgkey = PemdaControl.GetConfigVal("rekupyl");
                det.Insert("");
            } catch (Exception) {
                throw new Exception("Setting rekening pengembalian UP tahun yang lalu di modul utility");
            }
		}
		public int Delete(String label) {
			if (ModeDraft(this)) {
				if (Tglvalid == default(DateTime)) {
                    RkmdetduplaluControl det = new RkmdetduplaluControl();
                    det.Unitkey = Unitkey;
                    det.Nosts = Nosts;
                    det.Delete("All");
					return base.Delete(label);
				} else
					throw new Exception("STS sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
			} else
				return base.Delete(label);
		}
		public new IList View(String label) {
			IList l = base.View("Uplalu");
			return l;
		}
		public new IProperties GetProperties() {
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			if (long.Parse(base.GetAdapter().Request["id"]).Equals((long)40309020106))
			{
				p.TitlePage = "Pengajuan Pengembalian Uang Persediaan Tahun Lalu";
				p.TitleList = "Pengajuan Pengembalian Uang Persediaan Tahun Lalu";
			}
			else
			{
				p.TitlePage = "Persetujuan Pengembalian Uang Persediaan Tahun Lalu";
				p.TitleList = "Persetujuan Pengembalian Uang Persediaan Tahun Lalu";
			}
			return p;
		}
		/// <summary>
		/// Returns true whether or not the session lookup succeeds.
		/// </summary>
		public bool AllowAdd() {
			try {
				IList lObj = (IList)base.GetAdapter().Session["listrows1"];
				return true;
			} catch (Exception) {
			}
			return true;
		}
		#endregion
	}
}
