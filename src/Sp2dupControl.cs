/*
 * SP2D control for records with Idxkode 6; AllowAdd counts these records per unit against the
 * "upnx" setting. Insert saves the record and then, when the "strictup" setting is "T" or the unit
 * is the SKPKD unit, adds one detail row with Nojetra "21" that points at a "REK_UP" account row.
 * It creates that account row when missing and refreshes its code and name from the "rekup"
 * setting. Delete removes the detail rows before removing an unvalidated draft, and sends a final
 * record back to draft when no BKU entries stand in the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class Sp2dupControl : Sp2dControl, IDataControlUIEntry
	{
		public Sp2dupControl()
		{
			XMLName = "Sp2d";
		}

		public void SetLinkKey(HttpContext page, int i)
		{
			// For the SKPKD's own unit, the session list objects are swapped for a plain
			// Sp2dControl and its Sp2ddetbupControl detail; records of other units leave the
			// session as it is.
			if (Unitkey != null && PemdaControl.GetSKPKD(page).Unitkey.Equals(Unitkey.Trim()))
			{
				page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new Sp2dControl();
				page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new Sp2ddetbupControl();
			}
		}
		public bool AllowAdd()
		{
			// "upnx" must parse as an integer, or int.Parse throws; with "upnx" set to 1 and one
			// existing record for the unit, 1 < 1 is false and adding is refused.
			int n = int.Parse(WebsetControl.GetValset(GetAdapter(), "upnx"));
			Sp2dupControl mn = new Sp2dupControl();
			mn.Unitkey = Unitkey;
			mn.Idxkode = 6;
			IList list = mn.View("Idxkode");
			return list.Count < n;
		}
		public void Insert(string label)
		{
			base.Insert(label);

			Sp2ddetbupControl dc = new Sp2ddetbupControl();
			dc.Unitkey = Unitkey;
			dc.Nosp2d = Nosp2d;
			dc.Nojetra = "21";
			dc.Parameter = new BaseParameter();
			IList list = dc.View(dc.XMLName, "All", dc);
			// An existing Nojetra "21" detail for this SP2D stops the method, so repeated inserts
			// do not duplicate it.
			if (list.Count > 0)
			{
				return;
			}
				
			if (WebsetControl.GetValset(GetAdapter(), "strictup").Equals("T") || PemdaControl.GetSKPKD(GetAdapter()).Unitkey.Equals(Unitkey.Trim()))
			{
				string rekup = WebsetControl.GetValset(GetAdapter(), "rekup");
				// Split always returns at least one element, so arr[0] exists even when the
				// setting holds no "|".
				string[] arr = rekup.Split(new[] { "|" }, StringSplitOptions.None);
				MatangbControl mtgb = new MatangbControl();
				mtgb.Mtgkey = "REK_UP";
				mtgb = (MatangbControl)mtgb.Load("PK");
				if (mtgb == null)
				{
					mtgb = new MatangbControl();
					mtgb.Mtgkey = "REK_UP";
					mtgb.Mtglevel = "1";
					mtgb.Kdkhusus = "1";
					mtgb.Nmper = arr.Length > 0 ? arr[0] : "";
					mtgb.Kdper = arr.Length > 1 ? arr[1] : arr[0];

					((BaseDataControlUI)mtgb).Insert("");
				}
				// Whether loaded or just created, the account takes the first segment as Kdper and
				// the second as Nmper, or the first again when there is only one; "A|B" gives
				// Kdper "A" and Nmper "B".
				mtgb.Kdper = arr.Length > 0 ? arr[0] : "";
				mtgb.Nmper = arr.Length > 1 ? arr[1] : arr[0];

				((BaseDataControlUI)mtgb).Update("");

				dc.Mtgkey = mtgb.Mtgkey;
				dc.Parameter.Key = mtgb.Mtgkey;
				dc.Nojetra = "21";
				// The detail row starts at zero and takes this record's Idxkode.
				dc.Nilai = 0;
				dc.Idxkode = Idxkode;
				((BaseDataControlUI)dc).Insert("");
			}
		}
		public int Delete(string label)
		{
			if (ModeDraft(this))
			{
				if (Tglvalid == default(DateTime))
				{
					// Both detail tables are cleared for this SP2D before the record itself is
					// deleted.
					Sp2ddetbControl dc0 = new Sp2ddetbControl();
					dc0.Unitkey = Unitkey;
					dc0.Nosp2d = Nosp2d;
					dc0.Delete("All");

					Sp2ddetrControl dc1 = new Sp2ddetrControl();
					dc1.Unitkey = Unitkey;
					dc1.Nosp2d = Nosp2d;
					((BaseDataControl)dc1).Delete("All");

					return base.Delete(label);
				}
				throw new Exception("SP2D sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
			}
			else
			{
				BkukControl bkuk = new BkukControl();
				bkuk.Nosp2d = Nosp2d;
				bkuk.Unitkey = Unitkey;
				bkuk.Tglvalid = Tglvalid;
				// The "Nosp2d" statement checks for BKU entries; with none found, or a superuser
				// allowed, the record is sent back to draft.
				IList list = bkuk.View("Nosp2d", bkuk);
				if (list.Count == 0 || AllowSuperUser)
				{
					return Update("Draft");
				}
				else
				{
					throw new Exception("SP2D ini sudah digunakan di BKU!");
				}
			}
		}
	}
}
