/*
 * Saves KaskegukControl rows in groups of three Kd_bulan values and validates them against the
 * RaskblnrControl KasTrw total. After the three saves, Update re-saves every RaskrControl row with
 * the same Unitkey, Kdkegunit and Kdtahap when the malokas setting is "T".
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

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class KaskegtrwukControl: KaskegukControl
	{
		public KaskegtrwukControl()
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
			// Kd_bulan n writes rows 3n-2 and 3n-1 with 0 and row 3n with the whole Nilai. For
			// example, 1 gives rows 1, 2 and 3 with 0, 0 and the total.
			int k = this.Kd_bulan * 3;
			int j = k - 2;
			decimal total = this.Nilai;
			while (j <= k)
			{
				this.Kd_bulan = j;
				this.Nilai = (j++) == k ? total : 0;
				i = i + base.Update(label);
			}
			// Runs only after all three rows are saved. The Raskr re-saves are not counted in the
			// returned i.
			if (WebsetControl.GetValset(this.GetAdapter(),"malokas") == "T")
			{
				RaskrControl c_raskr = new RaskrControl();
				c_raskr.Unitkey = this.Unitkey;
				c_raskr.Kdkegunit = this.Kdkegunit;
				c_raskr.Kdtahap = this.Kdtahap;
				c_raskr.Parameter = new BaseParameter();
				IList raskrlist = c_raskr.View("All");
				foreach (RaskrControl app in raskrlist)
				{
					app.Update("");
				}
			}
			return i;
		}

		#region IDataControl
		public Exception ValidateValue(HttpContext page)
		{
			// Unlike KaskegukControl.ValidateValue, which totals the Kas statement, this uses
			// KasTrw. It skips the tahapan branch that KaskegtrwControl makes and always compares
			// against RaskblnrControl.
			Talteno.Valid49.BO.RaskblnrControl c_raskblnr = new RaskblnrControl();
			c_raskblnr.Unitkey = this.Unitkey;
			c_raskblnr.Kdtahap = this.Kdtahap;
			c_raskblnr.Kdkegunit = this.Kdkegunit;
			c_raskblnr.Kd_bulan = this.Kd_bulan;
			decimal total = UtilityBO.GetTotal("KasTrw", c_raskblnr, "Nilai");
			decimal beda = this.Nilai - total;
			if (Math.Round(beda, 2) != 0)
			{
				return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + beda.ToString("###,##0.00"));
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
