/*
 * Specialises the STS control for the "Up" view. On insert it also ensures a REK_UP account row
 * exists and adds a zero-value detail row for the new STS. The account code and name come from the
 * pipe-separated "rekup" web setting. In draft mode, Delete removes all detail rows for the STS
 * before the base delete.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
	[Serializable]
	public class StsupControl : StsControl, IDataControlUIEntry {

		public StsupControl() {
			this.XMLName = "Sts";
		}

		#region Methods
		public new IList View(String label) {
			IList l = base.View("Up");
			return l;
		}
		public new IProperties GetProperties() {
			ViewListProperties p = (ViewListProperties)base.GetProperties();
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
		public new void Insert(String label) {
			// When ModePBB holds and setting "tglstskbl" is "Y", the new STS is updated right away
			// with the "Valid" label.
			if (ModePBB(this) && WebsetControl.GetValset(base.GetAdapter(), "tglstskbl").Equals("Y")) {
				base.Insert(label);
				string label2 = label;
				label2 = "Valid";
				this.Update(label2);
			} else
				base.Insert(label);

            RkmdetbupControl dc = new RkmdetbupControl();
            dc.Unitkey = Unitkey;
            dc.Nosts = Nosts;
            string s = WebsetControl.GetValset(base.GetAdapter(), "rekup");
            string[] ss = s.Split('|');
            MatangbControl bup = new MatangbControl();
            bup.Mtgkey = "REK_UP";
            // If the load yields null, a REK_UP row is created at level 1 from the setting.
            bup = (MatangbControl)bup.Load("PK");
            if (bup == null) {
                bup = new MatangbControl();
                bup.Mtgkey = "REK_UP";
                bup.Mtglevel = "1";
                bup.Kdkhusus = "1";
                bup.Nmper = ss.Length > 0 ? ss[0] : "";
                bup.Kdper = ss.Length > 1 ? ss[1] : ss[0];
                bup.Insert("");
            }
            // Runs on every insert, so REK_UP follows the current setting: Kdper takes the first
            // part, and Nmper takes the second part, or the first when there is no pipe.
            bup.Kdper = ss.Length > 0 ? ss[0] : "";
            bup.Nmper = ss.Length > 1 ? ss[1] : ss[0];
            bup.Update("");
            dc.Mtgkey = bup.Mtgkey;
            // The detail key is the account key plus "-D", giving "REK_UP-D".
            dc.Parameter.Key = bup.Mtgkey + "-D";
            dc.Nojetra = "12";
            dc.Nilai = 0;
            dc.Idxkode = Idxkode;
            dc.Insert("");
		}

		public int Delete(String label) {
			if (ModeDraft(this)) {
				// Draft deletes clear the STS's detail rows first. This is allowed while
				// unvalidated, or after validation when ModePBB holds and "tglstskbl" is "Y".
				if (Tglvalid == default(DateTime)) {
                    RkmdetbupControl det = new RkmdetbupControl();
                    det.Unitkey = Unitkey;
                    det.Nosts = Nosts;
                    det.Delete("All");
					return base.Delete(label);
				} else if (ModePBB(this) && WebsetControl.GetValset(base.GetAdapter(), "tglstskbl").Equals("Y")) {
                    RkmdetbupControl det = new RkmdetbupControl();
                    det.Unitkey = Unitkey;
                    det.Nosts = Nosts;
                    det.Delete("All");
					return base.Delete(label);
				} else
					throw new Exception("STS sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
			} else
				return base.Delete(label);
		}
		#endregion
	}
}
