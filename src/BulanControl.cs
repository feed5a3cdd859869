/*
 * Configures the list, grid columns and entry form for month records. Behaviour switches on
 * whether Utility49.IsStandarGroup returns true for the current adapter, and GetProperties,
 * GetColumns and GetEntries each make that check. GetList is a static shortcut that runs the
 * "Kdbulan" view on a fresh instance keyed only by the month code.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class BulanControl : CoreNET.Common.Base.BaseDataControlUIEntry, CoreNET.Common.Base.IDataControlUIEntry
	{
		private string _Nmperiode;
		private int _Kd_bulan;
		private string _Ket_bulan;
		private int _Kdperiode;

		public string Nmperiode
		{
			get { return _Nmperiode; }
			set { _Nmperiode = value; }
		}

		public int Kd_bulan
		{
			get { return _Kd_bulan; }
			set { _Kd_bulan = value; }
		}

		/// <summary>
		/// Reads and writes the same backing field as Kd_bulan, so setting either property changes
		/// both.
		/// </summary>
		public int Kd_bulan0
		{
			get { return Kd_bulan; }
			set { Kd_bulan = value; }
		}

		public string Ket_bulan
		{
			get { return _Ket_bulan; }
			set { _Ket_bulan = value; }
		}

		public int Kdperiode
		{
			get { return _Kdperiode; }
			set { _Kdperiode = value; }
		}

		/// <summary>
		/// Only Kd_bulan is set on the temporary instance, so every other field keeps its default
		/// (null strings, zero ints) when the "Kdbulan" view runs.
		/// </summary>
		public static IList GetList(int kdbulan)
		{
			BulanControl dc = new BulanControl();
			dc.Kd_bulan = kdbulan;
			IList List = dc.View("Kdbulan");
			return List;
		}

		#region IDataControlUI Members

		/// <summary>
		/// Declared with new, so it hides the base method: a call through a base-typed reference
		/// runs the base version and skips these titles and modes. The cast throws
		/// InvalidCastException if the base result is not a ViewListProperties.
		/// </summary>
		public new CoreNET.Common.UI.IProperties GetProperties()
		{
			CoreNET.Common.UI.ViewListProperties prop = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
			prop.TitlePage = "DATA - Bulan";
			prop.TitleList = "Bulan";
			prop.TitleFilter = "Bulan";
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";
			prop.FindFields = new string[] {"Kode", "Uraian"};
			prop.ReadOnlyFields = new string[] {"Kd_bulan"};
			prop.WidthForm = "95%";
			prop.PageSize = 12;
			// A standard group gets ModePage 0 and ModeGrid 0; any other group gets 23 and 2.
			if (Utility49.IsStandarGroup(this.GetAdapter()))
			{
				prop.ModePage = 0;
				prop.ModeGrid = 0;
			}
			else
			{
				prop.ModePage = 23;
				prop.ModeGrid = 2;
			}
			return prop;
		}

		public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns = new DataControlFieldCollection();
			if (Utility49.IsStandarGroup(this.GetAdapter()))
			{
				// Matches the group check in GetProperties: a standard group sees the code as
				// plain centred text, while other groups get a link column.
				columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kd_bulan=Kode", typeof(string), 10, System.Web.UI.WebControls.HorizontalAlign.Center));
			}
			else
			{
				columns.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Kd_bulan=Kode", typeof(string), 10));
			}
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdperiode=Nama Periode", typeof(int), 10, System.Web.UI.WebControls.HorizontalAlign.Center));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Ket_bulan=Keterangan", typeof(string)));
			return columns;
		}

		public override CoreNET.Common.UI.HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
			// Editing is allowed for non-standard groups or a super user. For example, a
			// standard-group user who is not a super user gets false, so the period row and the
			// memo row are both built with editing off.
			bool allowEdit = !(Utility49.IsStandarGroup(this.GetAdapter()));
			allowEdit = allowEdit || this.AllowSuperUser;
			CoreNET.Common.UI.HashTableofParameterRow entries = new CoreNET.Common.UI.HashTableofParameterRow();
			entries.Add(new CoreNET.Common.UI.ParameterRowTextBox(page, this, "Kd_bulan=Kode", false, 40));
			// The period choices come from the full PeriodeControl list, with Kdperiode as the
			// value and Nmperiode as the shown text.
			entries.Add(new CoreNET.Common.UI.ParameterRow("Kdperiode=Periode", 12, CoreNET.Common.Base.BaseDataControl.GetList(new PeriodeControl()), "Kdperiode=Nmperiode", 50).SetEditable(allowEdit));
			entries.Add(new CoreNET.Common.UI.ParameterRowMemo(page, this, "Ket_bulan=Keterangan", allowEdit, 0));
			return entries;
		}

		#endregion


	}
}
