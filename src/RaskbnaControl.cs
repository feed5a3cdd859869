namespace Talteno.Valid49.BO
{
	using System;
	using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	
	// ### STANDARD CODE BEGIN - DON'T CHANGE! ###
	
	[Serializable]
	public class RaskbnaControl : RaskbControl
	{	
		/// <summary>
		/// Shares all RaskbControl logic but uses the same "Raskb" XMLName.
		/// </summary>
		public RaskbnaControl() : base()
		{ 
			XMLName = "Raskb";
		}		
	}
	
	// ### STANDARD CODE END - DON'T CHANGE! ###
}
