/*
 * Lists Daskblnr rows through the Kas or KasTrw statement, chosen by WebsetControl.IsPeriodBulan,
 * as a read-only list with a single title link. It starts from DaskblnrControl's properties and
 * filter keys and replaces the grid mode and the columns. The label passed to View is ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using Talteno.Valid49.BO;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable]
		public class DaskrKasControl:DaskblnrControl
	{
		public DaskrKasControl()
		{
			this.XMLName ="Daskblnr";
		}

		public IList View(string label)
		{
			IList isiDaskblnrgenap = null;

			if (WebsetControl.IsPeriodBulan(this.GetAdapter()))
			{
				isiDaskblnrgenap = base.View("Kas");
			}
			else
			{
				isiDaskblnrgenap = base.View("KasTrw");
			}
			return isiDaskblnrgenap;
		}

		public Exception ValidateValue(HttpContext page)
		{
			return null;
		}

		#region IDataControlUI
		/// <summary>
		/// Forces a read-only grid even where DaskblnrControl.GetProperties would allow editing.
		/// </summary>
		public new IProperties GetProperties()
		{
			ViewListProperties result = (ViewListProperties)base.GetProperties();
			result.ValidatedCol = 4;
			result.ModePage = (int)ViewListProperties.PageMode.ListOnly;
			result.ModeGrid = (int)ViewListProperties.GridMode.ReadOnly; 
			result.Footers = new int[3];
			result.Footers[0] = 0;
			result.Footers[1] = 2;
			result.Footers[2] = 1;
			
			result.TitleLinks = new string[] {"Anggaran Kas"};

			return result;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection result = new DataControlFieldCollection();
			result.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string)));
			result.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			result.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
			return result;
		}

		#endregion
		#region IDataControl
		public void SetFilterKey(BaseBO bo)
		{
			try
			{
				// Reflection lets any bo with these properties supply the keys, and its Kd_bulan
				// must be an int. base.SetFilterKey then casts bo to DaskrControl. If that or any
				// read throws, the catch keeps whatever fields were already set.
				this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo,null);
				this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo,null);
				this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo,null);
				this.Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo,null);
				this.Idxdask = (string)bo.GetType().GetProperty("Idxdask").GetValue(bo,null);
				base.SetFilterKey(bo);
			}
			catch (System.Exception)
			{
			}
		}

		#endregion

	}
}
