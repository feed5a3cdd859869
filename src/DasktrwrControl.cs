/*
 * Edits Daskblnr rows in groups of three Kd_bulan values. The list is read through the Trw
 * statement, and Update spreads an entered amount over the three underlying rows. Storage,
 * properties and the save path are shared with DaskblnrControl.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
		public class DasktrwrControl:DaskblnrControl
	{
		public DasktrwrControl()
		{
			this.XMLName ="Daskblnr";
		}

		public System.Collections.IList View(string label)
		{
			IList ilist = null;
			ilist = base.View(label);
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
			// Kd_bulan n maps to rows 3n-2 to 3n, and only the last of them gets the whole Nilai.
			// Example: Kd_bulan 2 with Nilai 500 writes rows 4 and 5 as 0 and row 6 as 500.
			int k = this.Kd_bulan * 3;
			int j = k - 2;
			decimal total = this.Nilai;
			while (j <= k)
			{
				this.Kd_bulan = j;
				this.Nilai = (j++) == k ? total : 0;
				// Each save runs DaskblnrControl.Update, which can move this object to row 12 and
				// refreshes the Kaskeg totals. The loop resets Kd_bulan and Nilai from j and total
				// on every pass, so those changes do not reach the next row.
				i = i + base.Update(label);
			}
			return i;
		}

		#region IDataControlUI

		public IProperties GetProperties()
		{
			ViewListProperties result = (ViewListProperties)base.GetProperties();
			result.TitleList="NILAI REKENING";
			result.TitleFilter="NILAI REKENING";
			result.StatementLabelForDeleteList = "";
			result.StatementLabelForLoadList = "PK";
			result.StatementLabelForSaveList = "";
			result.StatementLabelForViewList = "Trw";
			result.FindFields = new string[] {"Kode","Uraian"};
			result.ReadOnlyFields = new string[] {"Kd_bulan","Kdtahap","Mtgkey","Unitkey","Kdper","Nmper","Ket_bulan"};
			result.WidthForm = "80%";
			result.ModePage = (int)ViewListProperties.PageMode.ListOnly;
			result.Footers = new int[3];
			result.Footers[0] = 0;
			result.Footers[1] = 2;
			result.Footers[2] = 1;
			result.PageSize = 12;
			return result;
		}

		public override DataControlFieldCollection GetColumns()
		{

			DataControlFieldCollection result = new DataControlFieldCollection();
			result.Add(Fields.GetTextBoundField("Kd_bulan=Triwulan", typeof(string), 10));
			result.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
			result.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return result;
		}

		#endregion
	}
}
