/*
 * Reuses the Sp2b control under the same XML name, always viewing rows with the "Jur" label and
 * choosing LRA or LO journal titles by whether the request id starts with "50408".
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
	[Serializable]
	public class Jursp2bControl : Sp2bControl, IDataControlUIEntry{
		#region Constructor
		public Jursp2bControl() {
			this.XMLName = "Sp2b";
		}
		#endregion
		#region Methods
		/// <summary>
		/// The label argument is ignored, and the base view runs with "Jur".
		/// </summary>
		public new IList View(String label) {
			return base.View("Jur");
		}
		
		public new IProperties GetProperties() {
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			if (base.GetAdapter().Request["id"].StartsWith("50408")) {
				prop.TitlePage = "Jurnal LRA - SP2B";
				prop.TitleList = "Jurnal LRA - SP2B";
			} else {
				prop.TitlePage = "Jurnal LO - SP2B";
				prop.TitleList = "Jurnal LO - SP2B";
			}
			return prop;
		}
		#endregion
	}
}
