/*
 * Variant of TbpdettControl that keeps its data handling but sets XMLName to "Tbpdett" and uses
 * its own list settings. GetProperties fixes the titles and adds LookupLabelQuery "Tbpdettbp".
 * SetFilterKey also copies Kdtahap from the parent. Both are declared with new, so they run only
 * through a TbpdettbpControl reference.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	
	[Serializable]
	public class TbpdettbpControl : TbpdettControl
	{

		#region Constructor / Destructor
		// ================================================== 

		public TbpdettbpControl()
			: base()
		{
			base.XMLName = "Tbpdett";
		}

		#endregion


		public new IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();

			prop.TitlePage = "Pelimpahan Uang BP Ke BP";
			prop.TitleList = "Penerima";			
			prop.TitleFilter = "Transfer";

			prop.LookupLabelQuery = "Tbpdettbp";
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";
			prop.FindFields = new string[]{"Nama", "Nomor Rekening", "Jabatan"};
			prop.ReadOnlyFields = new string[]{"Keybend", "Keybendparent", "Nojetra", "Unitkey", "Notbp", "Mtgkey", "Rekbend", "Jab_bend", "Nama", "Kdstatus", "Kdunit", "Kdtahap"};
			prop.PrimaryKeys = new string[]{"Nojetra", "Keybend", "Unitkey", "Notbp"};
			prop.WidthForm = "80%";

			// When IsSah rejects Tglvalid and "limpahkeg" is "Y", the grid mode is the plain value
			// 2 instead of a named constant.
			prop.ModeGrid = Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ?  ViewListProperties.GRID_ALL : 
				WebsetControl.GetValset(GetAdapter(), "limpahkeg").Equals("Y")?
				2:
				ViewListProperties.GRID_COMPACT;
			prop.Footers = new int[]{0, 2, 1};


			prop.ModePage = Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ?  
			ViewListProperties.PAGE_100_100 : 
			ViewListProperties.PAGE_DELETE_ENTRY_100_100;

			prop.EntryStyle = IProperties.ENTRY_STYLE_POPUP;


			return prop;
		}


		public new void SetFilterKey(BaseBO bo)
		{
			// After the base copy, the same fields are set again, with Notbp read by reflection
			// instead of through the TbpControl cast.
			base.SetFilterKey(bo);

			this.Unitkey		= (string) bo.GetType().GetProperty("Unitkey").GetValue(bo, null);		
			this.Kdstatus		= ((string) bo.GetType().GetProperty("Kdstatus").GetValue(bo, null)).Trim();
			this.Keybendparent	= ((TbpControl) bo).Keybend;
			this.Notbp			= (string) bo.GetType().GetProperty("Notbp").GetValue(bo, null);		
			this.Tglvalid		= ((TbpControl) bo).Tglvalid;
			this.Kdunit			= (string) bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
			this.Kdtahap		= (string) bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
		}

	}
}
