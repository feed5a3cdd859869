using System;
namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for Jurnaldetdet64Control.
	/// </summary>
	[Serializable()]
	public class Jurnaldetdet64Control : JurnaldetdetjurControl
	{
		/// <summary>
		/// Adds nothing to its parent except the shared XML name.
		/// </summary>
		public Jurnaldetdet64Control()
		{
			this.XMLName="Jurnaldetjur";
		}
	}
}
