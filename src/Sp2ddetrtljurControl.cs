/*
 * A subclass of Sp2ddetrtlControl that keeps the base properties but sets page and grid modes to
 * 0, and shows Kode as plain text whatever Partahun is.
 */
namespace Talteno.Valid49.BO {
	using System;
	using System.Reflection;
	using System.Web.UI.WebControls;
	using System.Web;
	
	using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	
	[Serializable]
	public class Sp2ddetrtljurControl : Sp2ddetrtlControl {

		/// <summary>
		/// Hides the base method with new, so these settings apply only through this type.
		/// </summary>
		public new IProperties GetProperties() {

			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.ModePage = 0;
			properties.ModeGrid = 0;
			properties.Footers = new int[]{
				0
				,2
				,1
			};
			return properties;
		}

		public override DataControlFieldCollection GetColumns() {
			DataControlFieldCollection result = new DataControlFieldCollection();
			result.Add(Fields.GetTextBoundField ("Kdper=Kode",typeof (String), 15));
			result.Add(Fields.GetTextBoundField ("Nmper=Uraian",typeof (String)));
			result.Add(Fields.GetTextBoundField ("Nilai=Jumlah", typeof (decimal), 15));
			return result; 
		}		
	}
}
