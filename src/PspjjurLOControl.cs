using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Lihat Jurnal SPJ/LO
	/// </summary>
	[Serializable]
	public class PspjjurLOControl : PspjjurControl, IDataControlUIEntry
	{
		public PspjjurLOControl()
		{
			// Keeps the "Pspj" query set used by the parent.
			this.XMLName = "Pspj";
		}

		/// <summary>
		/// Customisasi Properti halaman view jurnal SPJ/LS
		/// </summary>
		/// <returns>Model Properti View</returns>
		public new IProperties GetProperties()
		{
			ViewListProperties ret = (ViewListProperties)base.GetProperties();
			ret.TitlePage = "SPJ Jurnal LO";
			ret.TitleList = "SPJ Jurnal LO";
			ret.ModePage = 22;
			return ret;
		}
	}
}
