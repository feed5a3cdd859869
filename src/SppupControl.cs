/*
 * Manages uang persediaan (UP) SPP records. View attaches a total to each row, and the source of
 * that total depends on the "strictup" setting. Insert saves the header and, for strict UP or the
 * SKPKD unit, creates the "REK_UP" account if needed and adds one zero-value detail row under it.
 * AllowAdd caps how many records with Idxkode 6 one unit may have, using the "upnx" setting.
 * Delete clears two detail tables before deleting a draft, and otherwise reverts the record to
 * draft.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SppupControl : SppControl, IDataControlUIEntry
	{
		public SppupControl()
		{
			XMLName = "Spp";
		}

		/// <summary>
		/// For the SKPKD unit (compared after trimming), the session list slots are replaced with
		/// fresh SppControl and SppdetbupControl instances. A null Unitkey leaves the session
		/// unchanged.
		/// </summary>
		public void SetLinkKey(HttpContext page, int i)
		{
			if (Unitkey != null)
				if (PemdaControl.GetSKPKD(page).Unitkey.Equals(Unitkey.Trim()))//if Unitkey this is SKPKD
				{
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new SppControl();
					page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SppdetbupControl();
				}
		}
		/// <summary>
		/// The label is not used; all rows are read with "All". The "strictup" setting is re-read
		/// for every row.
		/// </summary>
		public IList View(string label)
		{
			IList lst = base.View("All");//get all sppup

			for (int idx = 0; idx < lst.Count; idx++)
            {
                IDataControl dc = null;
                decimal nilai = 0;
                // With "T", the total sums the "Nilai" field of SppdetbupControl through "All".
                // Otherwise it sums SppdetkegControl through "Filter". In both cases the query is
                // keyed by the row's Nospp, Idxkode and Unitkey and by Nojetra "21".
                if (WebsetControl.GetValset(GetAdapter(), "strictup").Equals("T"))
                {
                    //user up
                    //get spprinc
                    dc = new SppdetbupControl();
                    dc.GetType().GetProperty("Nospp").SetValue(dc, ((SppControl)lst[idx]).Nospp, null);
                    dc.GetType().GetProperty("Idxkode").SetValue(dc, ((SppControl)lst[idx]).Idxkode, null);
                    dc.GetType().GetProperty("Nojetra").SetValue(dc, "21", null);
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, ((SppControl)lst[idx]).Unitkey, null);
                    dc.GetType().GetProperty("Parameter").SetValue(dc, new BaseParameter(), null);
                    nilai = UtilityBO.GetTotal("All", dc, "Nilai");
                }
                else
                {
                    //rincian keg
                    dc = new SppdetkegControl();
                    dc.GetType().GetProperty("Nospp").SetValue(dc, ((SppControl)lst[idx]).Nospp, null);
                    dc.GetType().GetProperty("Idxkode").SetValue(dc, ((SppControl)lst[idx]).Idxkode, null);
                    dc.GetType().GetProperty("Nojetra").SetValue(dc, "21", null);
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, ((SppControl)lst[idx]).Unitkey, null);
                    dc.GetType().GetProperty("Parameter").SetValue(dc, new BaseParameter(), null);
                    nilai = UtilityBO.GetTotal("Filter", dc, "Nilai");
                }
                ((SppControl)lst[idx]).Nilai = nilai;

            }
			return lst;
		}
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection lst = new DataControlFieldCollection();

			lst.Add(Fields.GetLinkBoundField("Nospp=Nomor", typeof(String),20));
			lst.Add(Fields.GetTextBoundField("Tgspp=Tanggal", typeof(DateTime),12));
			lst.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Sah", typeof(DateTime),12));
			lst.Add(Fields.GetTextBoundField("Ketotor=No SPD", typeof(String)));
			lst.Add(Fields.GetTextBoundField("Noreg=Reg SPP", typeof(String),8));
			lst.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal),15));

			return lst;
		}
		public IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			// There is one entry per column returned by GetColumns, in the same order.
			prop.Footers = new int[] {0,0,0,0,2,1};
			return prop;
		}
		/// <summary>
		/// int.Parse throws if "upnx" is not numeric. For example, with "upnx" set to "1" and one
		/// existing record for the unit, 1 &lt; 1 is false and adding is refused.
		/// </summary>
		public bool AllowAdd()
		{
            int max = int.Parse(WebsetControl.GetValset(GetAdapter(), "upnx"));
            SppupControl obj = new SppupControl();
            obj.Unitkey = Unitkey;
            obj.Idxkode = 6;
			IList objlst = obj.View(XMLName, "Idxkode", this);
			return objlst.Count < max;
		}
		public void Insert(string label)
		{
			base.Insert(label);
			// The header is saved first, so the detail row can reference the new Nospp.
			if (WebsetControl.GetValset(GetAdapter(), "strictup").Equals("T") ||
				PemdaControl.GetSKPKD(GetAdapter()).Unitkey.Equals(Unitkey.Trim()))
			{//install detail if up

				SppdetbupControl rincian = new SppdetbupControl();
				rincian.Unitkey = Unitkey;
				rincian.Nospp = Nospp;
				string rek = WebsetControl.GetValset(GetAdapter(), "rekup");
				// Split always returns at least one element, so rinrek[0] is always safe. For "A"
				// alone, both parts become "A".
				string[] rinrek = rek.Split('|');

				MatangbControl mtg = new MatangbControl();
				mtg.Mtgkey = "REK_UP";
				mtg = (MatangbControl)mtg.Load("PK");
				// A missing account is created first. Its code and name are then overwritten with
				// Kdper = first part and Nmper = second part and saved, so for "A|B" the stored
				// result is Kdper "A" and Nmper "B".
				if (mtg == null)
				{ //insert
					mtg = new MatangbControl();
					mtg.Mtgkey = "REK_UP";
					mtg.Mtglevel = "1";
					mtg.Kdkhusus = "1";
					mtg.Nmper = (rinrek.Length > 0 ? rinrek[0] : "");
					mtg.Kdper = (rinrek.Length > 1 ? rinrek[1] : rinrek[0]);
					mtg.Insert("");
				}
				mtg.Kdper = (rinrek.Length > 0 ? rinrek[0] : "");
				mtg.Nmper = (rinrek.Length > 1 ? rinrek[1] : rinrek[0]);
				mtg.Update("");

                rincian.Mtgkey = mtg.Mtgkey;
				// The detail row's parameter key is "REK_UP-D". The row is saved with value 0
				// under the same Idxkode as the header.
				rincian.Parameter.Key = mtg.Mtgkey + "-D";
				rincian.Nojetra = "21";
				rincian.Nilai = 0;
				rincian.Idxkode = Idxkode;
				rincian.Insert("");

			}
		}

        /// <summary>
        /// The rows in both detail tables are deleted before the header. An SPP that has been
        /// finalised must have its finalisation cancelled first. Outside draft mode the record is
        /// reverted to draft if no payment record uses it or the user is allowed superuser access.
        /// </summary>
        public int Delete(string label)
        {
            if (SppControl.ModeDraft(this))
            {
                if (Tglvalid == DateTime.MinValue)
                {
                    //rincian
                    SppdetbControl rincian = new SppdetbControl();
                    rincian.Unitkey = Unitkey;
                    rincian.Nospp = Nospp;
                    ((BaseDataControlUI)rincian).Delete("All");

                    //rincianbr
                    SppdetrControl rincianbr = new SppdetrControl();
                    rincianbr.Unitkey = Unitkey;
                    rincianbr.Nospp = Nospp;
                    ((BaseDataControlUI)rincianbr).Delete("All");

                    return base.Delete(label);
                }
                else
                    throw new Exception("SPP sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
            }
            else
            {
                AntarbyrControl antarbyrControl = new AntarbyrControl();
                antarbyrControl.Nospp = Nospp;
                antarbyrControl.Unitkey = Unitkey;
                IList lst = antarbyrControl.View("Nospp", antarbyrControl);
                if (lst.Count == 0 || AllowSuperUser)
                    return Update("Draft");
                else
                    throw new Exception("SPP ini sudah digunakan di SPM!");
            }
        }
	}
}
