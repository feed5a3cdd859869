using System;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// The record class of SaldolrartlControl. 
	/// </summary>
	[Serializable()]
	public class SaldolrartlControl : SaldolraControl
	{
		#region Constructors (1) 

		/// <summary>
		/// The class adds nothing except the XML name, so it reuses SaldolraControl's logic on a
		/// different definition.
		/// </summary>
		public SaldolrartlControl() : base()
		{
			base.XMLName = "Saldolrartl";
		}

		#endregion Constructors 
	}
}
