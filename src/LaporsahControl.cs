/*
 * Keeps one record per unit with a month chosen from BulanControl. IsSah reports whether a unit
 * key appears among the stored records. IsSah keeps the loaded rows in a static list shared by
 * every instance and request in the process. Constructing any LaporsahControl clears that list, so
 * the next IsSah call queries again.
 */
using System;
using System.Collections;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class LaporsahControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Unitkey;
		private string _Kdunit;
		private string _Nmunit;
		/// <summary>
		/// Set from the BulanControl list in GetEntries; Ket_bulan is the text shown beside it.
		/// </summary>
		private int _Kd_bulan;
		private string _Ket_bulan;
		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}
		public string Kdunit
		{
			get { return _Kdunit; }
			set { _Kdunit = value; }
		}
		public string Nmunit
		{
			get { return _Nmunit; }
			set { _Nmunit = value; }
		}
		public int Kd_bulan
		{
			get { return _Kd_bulan; }
			set { _Kd_bulan = value; }
		}
		public string Ket_bulan
		{
			get { return _Ket_bulan; }
			set { _Ket_bulan = value; }
		}
		/// <summary>
		/// Every construction, including one made only to run a query, drops the shared cache.
		/// </summary>
		public LaporsahControl()
		{
			SetSahNull();
		}

		/// <summary>
		/// Static, so it is shared process-wide rather than per user or per request.
		/// </summary>
		private static IList Sahs;
		public static void SetSahNull()
		{
			Sahs = null;
		}
		/// <summary>
		/// When the cache is null, it runs "All" with Unitkey set to ukey and stores the result.
		/// Each stored Unitkey is trimmed before comparison but ukey is not, so "U1 " never
		/// matches. An empty list returns false, and a null stored Unitkey throws.
		/// </summary>
		public static bool IsSah(string ukey, HttpContext page)
		{
			bool result = false;
			IList sahs = Sahs;
			if(sahs == null)
			{
				// This instance is created only to run the query; its constructor also clears
				// Sahs, which is reassigned after the query.
				LaporsahControl bo = new LaporsahControl();
				bo.Unitkey = ukey;
				sahs = bo.View("All");
				Sahs = sahs;
			}
			foreach(LaporsahControl oBo in sahs)
				if(oBo.Unitkey.Trim() == ukey)
					return true;
			return result;
		}

		public new IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties) base.GetProperties();
			p.TitlePage = "Pelaporan - Pengesahan Pelaporan";
            p.TitleList = "Pengesahan Pelaporan";
            p.TitleFilter = "Pengesahan Pelaporan";
			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";
			p.FindFields = new string[] {"Kode", "Uraian"};
			p.PrimaryKeys = new string[] {"Unitkey"};
			p.WidthForm = "80%";
			p.ReadOnlyFields = new string[]{};
			p.ModeGrid = ViewListProperties.GridMode.admin;
			p.ModePage = ViewListProperties.PageMode.View | ViewListProperties.PageMode.Edit | ViewListProperties.PageMode.Delete | ViewListProperties.PageMode.Add | ViewListProperties.PageMode.Filter;
			return p;
		}
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection fields = new DataControlFieldCollection();
			fields.Add(Fields.GetTextBoundField("Kdunit=Kode",typeof(string),15));
			fields.Add(Fields.GetTextBoundField("Nmunit=Uraian",typeof(string)));
			fields.Add(Fields.GetTextBoundField("Ket_bulan=Bulan",typeof(string)));
			return fields;
		}
		/// <summary>
		/// Both rows allow refresh. The unit lookup is added with the extra argument 1, and the
		/// month lookup lists BulanControl as Kd_bulan=Ket_bulan.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow arlArrayList = new HashTableofParameterRow();
			
			//Prev item added below here
			arlArrayList.Add(
				(ParameterRow) ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true),1);
			
			arlArrayList.Add(
				new ParameterRow("Kd_bulan=Bulan", 
				ParameterRow.LookupTypes.Date, 
				BaseDataControl.GetList(new BulanControl()),"Kd_bulan=Ket_bulan",40)
				.SetAllowRefresh(true));
			
			return arlArrayList;
		}
	}
}
