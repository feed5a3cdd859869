/*
 * Reuses SkoddetControl under XMLName "Skoddet" and changes only the list settings. After the
 * parent's GetProperties, it replaces the title and links, sets EntryStyle to 2, and for request
 * id "3050101" lets Tglvalid choose the modes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class SkoddetglobalControl : SkoddetControl, IDataControlUI
	{
		public SkoddetglobalControl()
		{
			base.XMLName = "Skoddet";
		}

		#region IDataControlUI Members

		public new IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitleList = "Rincian SPD";
			properties.TitleLinks = new string[]{"Belanja Tidak Langsung","Belanja Langsung","Pembiayaan"};
            switch (GetAdapter().Request["id"])
            {
                case "3050101":
                    // With id "3050101", a Tglvalid for which CommonMethods.IsSah is true gives 0
                    // and 0, otherwise 6 and 23. Other ids give 0 and 26.
                    properties.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 6;
                    properties.ModePage = CommonMethods.IsSah(Tglvalid) ? 0 : 23;
                    break;
                default:
                    properties.ModeGrid = 0;
                    properties.ModePage = 26;
                    break;
            }
            properties.EntryStyle = 2;
			return properties;
		}
		#endregion
	}
}
