/*
 * Handles KaskegControl rows in groups of three Kd_bulan values and checks each entry against the
 * matching Kas rows. Update puts the whole entered amount on the last of the three rows and zeros
 * the other two. ValidateValue compares Nilai with a KasTrw total taken from RaskblnrControl or
 * DaskblnrControl, chosen by TahapControl.GetTahapan. Mismatches come back as a returned Exception
 * and are not thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class KaskegtrwControl : KaskegControl
	{
		public KaskegtrwControl()
		{
			this.XMLName ="Kaskeg";
		}

		public System.Collections.IList View(string label)
		{
			IList ilist = base.View(label);
			for(int i = 0; i < ilist.Count; i++){
				if (i== (ilist.Count -1)){  
					ilist[i].GetType().GetProperty("Selected").SetValue(ilist[i], true, null);
				}
			}
			return ilist;
		}

		public int Update(string label)
		{
			int i = 0;
			// Example: Kd_bulan 3 gives k = 9, so rows 7 and 8 are saved with Nilai 0 and row 9
			// with the entered total. The return adds up the three save results.
			int k = this.Kd_bulan * 3;
			int j = k - 2;
			decimal total = this.Nilai;
			while (j <= k)
			{
				this.Kd_bulan = j;
				this.Nilai = (j++) == k ? total : 0;
				i = i + base.Update(label);
			}
			return i;
		}

		#region IDataControl
		public Exception ValidateValue(HttpContext page)
		{
			// A tahapan of "1" or "3" compares against RaskblnrControl, and any other value
			// against DaskblnrControl. Both probes carry only Unitkey, Kdtahap, Kdkegunit and
			// Kd_bulan.
			if (TahapControl.GetTahapan(page).Equals("1") || TahapControl.GetTahapan(page).Equals("3"))
			{
				Talteno.Valid49.BO.RaskblnrControl c_raskblnr = new RaskblnrControl();
				c_raskblnr.Unitkey = this.Unitkey;
				c_raskblnr.Kdtahap = this.Kdtahap;
				c_raskblnr.Kdkegunit = this.Kdkegunit;
				c_raskblnr.Kd_bulan = this.Kd_bulan;
				decimal total = UtilityBO.GetTotal("KasTrw", c_raskblnr, "Nilai");
				decimal beda = this.Nilai - total;
				// Differences that round to zero at two places are accepted.
				if (Math.Round(beda, 2) != 0)
				{
					// Math.Round rounds halves to even, so a difference of exactly 0.005 becomes
					// 0.00 and passes, while 0.015 becomes 0.02 and fails. The message formats
					// beda itself, not the rounded value.
					return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + beda.ToString("###,##0.00"));
				}
			}
			else
			{
				DaskblnrControl c_daskblnr = new DaskblnrControl();
				c_daskblnr.Unitkey = this.Unitkey;
				c_daskblnr.Kdtahap = this.Kdtahap;
				c_daskblnr.Kdkegunit = this.Kdkegunit;
				c_daskblnr.Kd_bulan = this.Kd_bulan;
				decimal total = UtilityBO.GetTotal("KasTrw", c_daskblnr, "Nilai");
				decimal beda = this.Nilai - total;
				if (Math.Round(beda, 2) != 0)
				{
					return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + beda.ToString("###,##0.00"));
				}
			}
			return null;
		}

		#endregion
		#region IDataControlUI

		public IProperties GetProperties()
		{
			ViewListProperties result = (ViewListProperties)base.GetProperties();
			result.StatementLabelForDeleteList = "";
			result.StatementLabelForLoadList = "PK";
			result.StatementLabelForSaveList = "";
			result.StatementLabelForViewList = "Trw";
			result.WidthForm = "80%";
			return result;
		}

		public override DataControlFieldCollection GetColumns()
		{

			DataControlFieldCollection result = new DataControlFieldCollection();
			result.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Kd_bulan=Triwulan", typeof(string), 10));
			result.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
			result.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return result;
		}
		#endregion

	}
}
