/*
 * A variant of SaldodlaluControl for the page titled Realisasi LO Tahun Lalu - Pendapatan, sharing
 * its Saldodlalu XML mapping but listing through the Lolalu statement.
 */
using System;
using System.Collections;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;


using System.Web.UI.WebControls;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for SallodlaluControl.
	/// </summary>
	[Serializable]
	public class SallodlaluControl:SaldodlaluControl
	{
		public SallodlaluControl()
		{
			this.XMLName="Saldodlalu";
		}


		/// <summary>
		/// The label argument is ignored; every list comes from the Lolalu statement, passing this
		/// object.
		/// </summary>
		public new IList View(String label )
		{
			IList ls = base.View("Lolalu",this); 
			return ls;
		}

		

		public new IProperties GetProperties()
		{
			ViewListProperties _p=(ViewListProperties)base.GetProperties();
			_p.TitlePage="Realisasi LO Tahun Lalu - Pendapatan";
			_p.TitleList="Realisasi LO Tahun Lalu - Pendapatan";
			_p.LookupLabelQuery="Sallodlalu";
			return _p;
		}


		
	}
}
