/*
 * Extends SaldoControl with a date filter, Tgl1, and reads the single Soakhir amount as a debit or
 * a credit, depending on whether Kdpers is "D" or "K". GetFilters offers a unit lookup and a
 * refreshable date row bound to Tgl1.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// The record class of SaldoakhirControl. 
	/// </summary>
	[Serializable()]
	public class SaldoakhirControl : SaldoControl, IDataControlUIEntry
	{
		#region Fields (1) 

		/// <summary>
		/// DateTime.Today is read when the object is built, so the date filter starts at that day
		/// with no time part.
		/// </summary>
		private DateTime _Tgl1 = DateTime.Today;

		#endregion Fields 

		#region Properties (3) 

		#region Data Tgl1
		public DateTime Tgl1
		{
			set{ this._Tgl1 = value; }
			get{ return this._Tgl1; }
		}
		#endregion

		public decimal Debet
		{
			// Setting Debet always sets Kdpers to "D", even for zero; Debet = 50 then Kredit = 30
			// leaves Soakhir 30, Kdpers "K" and Debet reading 0.
			set { Soakhir = value; Kdpers = "D"; }
			get { if (Kdpers == "D") return Soakhir; else return 0; }
		}

		public decimal Kredit
		{
			// A zero value is ignored, so Debet = 50 then Kredit = 0 keeps Soakhir 50 and Kdpers
			// "D".
			set { if (value != 0) { Soakhir = value; Kdpers = "K"; } }
			get { if (Kdpers == "K") return Soakhir; else return 0; }
		}

		#endregion Properties 

		#region Methods (3) 

		#region INTERFACE 

		public new IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "Saldo Akhir";
			properties.TitleList = "Saldo Akhir";
			
			properties.ModeGrid = 0;
			properties.ModePage = 0;
			
			return properties;
		}

		/// <summary>
		/// Get filters parameters to be applied for views
		/// </summary>
		/// <returns>object</returns>
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow reps = new HashTableofParameterRow();
			reps.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);
			reps.Add(new ParameterRowDate("Tgl1=Tanggal", this).SetAllowRefresh(true));
			
			return reps;
		}

		#endregion INTERFACE 

		#endregion Methods 
	}
}
