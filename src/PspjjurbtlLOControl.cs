using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Lihat Jurnal SPJ Penyesuaian BTL/SPJ LS
	/// </summary>
	[Serializable]
	public class PspjjurbtlLOControl : PspjjurbtlControl, IDataControlUIEntry
	{
		public PspjjurbtlLOControl()
		{
			// Keeps the "Pspj" query set of the parent.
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
