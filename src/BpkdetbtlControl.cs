/*
 * Reuses the detail-line control with its own page titles and its own page and grid modes, and
 * keeps the parent's "Bpkdetrtl" XML name.
 */
using System;
using System.Web;
using System.Reflection;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class BpkdetbtlControl : BpkdetrtlControl 
	{		
		public BpkdetbtlControl()
		{
			XMLName = "Bpkdetrtl";
		}

		#region Methods

		/// <summary>
		/// Hides rather than overrides the parent Update, so it runs only when called through this
		/// type. base.Update is the parent's Update, which already runs both checks and may throw
		/// before these lines are reached.
		/// </summary>
		public new int Update(string label)
		{
			int n = base.Update(label);

			if (AllowSuperUser)
				return n;

			if (n > 0)
			{
				Exception xe = ValidateValue(GetAdapter(), 1);
				if (xe != null)
				{
					BpkdetrtlControl bpk = (BpkdetrtlControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];

					this.Nilai = bpk.Nilai;
					n = base.Update(label);

					throw xe;
				}

				xe = ValidateTotal(GetAdapter(), 1);
				if (xe != null)
				{
					BpkdetrtlControl bpk = (BpkdetrtlControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];

					this.Nilai = bpk.Nilai;
					n = base.Update(label);

					throw xe;
				}

			}

			return n;
		}

		#endregion
		
		#region IPropertyPage Members

		public new IProperties GetProperties()
		{
			ViewListProperties x = (ViewListProperties)(base.GetProperties());
		
			x.TitlePage = "BPK - Belanja Tidak Langsung KDH";
			x.TitleList = "Rincian BPK Belanja Tidak Langsung KDH";
			// ModePage becomes 0 and the grid is always editable, whatever mode the parent chose
			// from the draft and validation state.
			x.ModePage = default(int);
			x.ModeGrid = GridMode.EDIT;

			return x;
		}
		#endregion
		
	}
}
