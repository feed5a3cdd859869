/*
 * A journal-detail variant of Sp2dControl that holds account and transaction fields and sets up
 * its list page. GetProperties starts from the base page settings and replaces the titles,
 * statement labels, search fields and layout values, while GetColumns builds the three grid
 * columns shown for each row.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using CoreNET.Common;
using Talteno.Valid49.Util;
using System.Reflection;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class Sp2djurControl : Sp2dControl, IDataControlUIEntry
	{
		private string _Nojetra;
		private string _Kdper;
		private string _Nmper;
		private string _Kdpers;
		private string _Nmjetra;
		private string _Type;
		private int _Position;

		public string Nojetra
		{
			get { return _Nojetra; }
			set { _Nojetra = value; }
		}
		public string Kdper
		{
			get { return _Kdper; }
			set { _Kdper = value; }
		}
		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value; }
		}
		public string Kdpers
		{
			get { return _Kdpers; }
			set { _Kdpers = value; }
		}
		public string Nmjetra
		{
			get { return _Nmjetra; }
			set { _Nmjetra = value; }
		}
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		public int Position
		{
			get { return _Position; }
			set { _Position = value; }
		}

		/// <summary>
		/// Starts from the base settings and casts them to ViewListProperties, so a base result of
		/// any other type throws an InvalidCastException before any value is set.
		/// </summary>
		public IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();

			prop.TitlePage = "Rincian Jurnal";
			// The list title is copied from the page title, so both show the same text.
			prop.TitleList = prop.TitlePage;
			prop.TitleFilter = "Unit Organisasi";

			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";

			// These search names match the header halves of the "Kdper=Kode" and "Nmper=Uraian"
			// columns below.
			prop.FindFields = new string[2] { "Kode", "Uraian" };

			prop.ReadOnlyFields = new string[1] { "Unitkey" };

			prop.WidthForm = "80%";
			prop.ModeGrid = 0;
			prop.ModePage = 0;
			prop.EntryStyle = 1;
			prop.Footers = new int[] { 0, 2, 1 };
			return prop;
		}
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection fields = new DataControlFieldCollection();
			
			// Each spec pairs a bound property name with its header, written as "Property=Header";
			// the code and amount columns get a width of 15, and the description column takes the
			// default width.
			fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
			fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
			fields.Add(Fields.GetTextBoundField("Nilai=Kredit", typeof(Decimal), 15));

			return fields;
		}
	}
}
