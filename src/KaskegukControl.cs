/*
 * Checks Kaskeg rows against their Kas rows and offers the three lookups built in GetFilters, each
 * set to allow refresh. ValidateValue returns an Exception carrying the difference when Nilai does
 * not match the RaskblnrControl Kas total for the same keys, and returns null otherwise.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class KaskegukControl : KaskegControl
	{
		public KaskegukControl()
		{
			this.XMLName ="Kaskeg";
		}

		public CoreNET.Common.UI.HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow entries = new HashTableofParameterRow();
			entries.Add(ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false).SetAllowRefresh(true));
			entries.Add(ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false).SetAllowRefresh(true));
			entries.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
			return entries;
		}
		#region IDataControlUI

		public IProperties GetProperties()
		{
			// Returns the KaskegControl properties unchanged, so subclasses that call
			// base.GetProperties get them as they are.
			ViewListProperties result = (ViewListProperties)base.GetProperties();

			return result;
		}

		#endregion
		#region IDataControl
		public Exception ValidateValue(HttpContext page)
		{
			Talteno.Valid49.BO.RaskblnrControl c_raskblnr = new RaskblnrControl();
			c_raskblnr.Unitkey = this.Unitkey;
			c_raskblnr.Kdtahap = this.Kdtahap;
			c_raskblnr.Kdkegunit = this.Kdkegunit;
			c_raskblnr.Kd_bulan = this.Kd_bulan;
			// The probe carries this row's Kd_bulan along with the three keys. Example: Nilai
			// 250.004 against a total of 250 gives beda 0.004, which rounds to 0.00 and passes.
			decimal total = UtilityBO.GetTotal("Kas", c_raskblnr, "Nilai");
			decimal beda = this.Nilai - total;
			// Differences below half a cent pass, in any culture.
			if (Math.Round(beda, 2) != 0)
			{
				return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + beda.ToString("###,##0.00"));
			}
			return null;
		}
		#endregion
	}
}
