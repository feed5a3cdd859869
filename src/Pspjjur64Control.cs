using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Lihat Jurnal SPJ/SPM 64
	/// </summary>
	[Serializable]
	public class Pspjjur64Control : PspjjurControl, IDataControlUIEntry
	{
		public Pspjjur64Control()
		{
			// Keeps the "Pspj" query set used by the parent.
			this.XMLName = "Pspj";
		}

		/// <summary>
		/// Customisasi properti view jurnal SPJ/LS
		/// </summary>
		/// <returns>Model Properti</returns>
		public new IProperties GetProperties()
		{
			ViewListProperties ret = (ViewListProperties)base.GetProperties();
			ret.TitlePage = "SPJ Jurnal Permen 64";
			ret.TitleList = "SPJ Jurnal Permen 64";
			ret.ModePage = 22;
			return ret;
		}
	}
}
