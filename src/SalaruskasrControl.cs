/*
 * Shows accounts in an editable grid, each with code, name and opening balance Nlakawal. Every one
 * of the seven fields is declared a primary key, and each has a textbox entry row. Update refuses
 * any row whose trimmed Type is not "D". SetPageKey and SetPrimaryKey set nothing.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class SalaruskasrControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdkhusus;
		private string _Kdper;
		private string _Mtgkey;
		private string _Mtglevel;
		private decimal _Nlakawal;
		private string _Nmper;
		private string _Type;
		public string Kdkhusus
		{
			get { return _Kdkhusus; }
			set { _Kdkhusus = value; }
		}
		public string Kdper
		{
			get { return _Kdper; }
			set { _Kdper = value; }
		}
		public string Mtgkey
		{
			get { return _Mtgkey; }
			set { _Mtgkey = value; }
		}
		public string Mtglevel
		{
			get { return _Mtglevel; }
			set { _Mtglevel = value; }
		}
		public decimal Nlakawal
		{
			get { return _Nlakawal; }
			set { _Nlakawal = value; }
		}
		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value; }
		}
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		public new IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties) base.GetProperties();
			p.TitlePage = "Saldo Arus Kas Belanja";
			p.TitleList = "Saldo Arus Kas Belanja";
			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";
			p.FindFields = new string[] {"Kode", "Uraian"};
			// Every property is listed here, including the balance Nlakawal and the descriptive
			// Nmper.
			p.PrimaryKeys = new string[] {
				"Kdkhusus"
				, "Kdper"
				, "Mtgkey"
				, "Mtglevel"
				, "Nlakawal"
				, "Nmper"
				, "Type"
				};
			p.ReadOnlyFields = new string[] {
				"Kdper"
,				"Nmper"
				};
			// Ten rows per page. The footer array has three entries, one for each of the three
			// columns in GetColumns.
			p.PageSize = 10;
			p.Footers = new int[]{0,2,1};
			p.WidthForm = "80%";
			// The grid is editable while the page mode is only View.
			p.ModeGrid = ViewListProperties.GridMode.editable;
			p.ModePage = ViewListProperties.PageMode.View;
			p.EntryStyle = ViewListProperties.EntryStyles.DoubleColumn;
			return p;
		}

		/// <summary>
		/// Type is trimmed first, so " D " passes and a null Type throws NullReferenceException.
		/// Any other value throws before the base update runs; otherwise the base result is
		/// returned.
		/// </summary>
		public int Update(string label)
		{
			int result = 0;
            if (Type.Trim() != "D")
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            result = base.Update(label);
			return result;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection fields = new DataControlFieldCollection();
			fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15, HorizontalAlign.Left));
			fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string), 50, HorizontalAlign.Left));
			fields.Add(Fields.GetTextBoundField("Nlakawal=Saldo Awal", typeof(decimal), 20));
			return fields;
		}
		/// <summary>
		/// Each of the seven rows is built the same way, with false and the extra argument 1.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow arlArrayList = new HashTableofParameterRow();
			
			//Prev item added below here
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Kdkhusus", false, 30),1);
			
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Kdper", false, 30),1);
			
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Mtgkey", false, 30),1);
			
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Mtglevel", false, 30),1);
			
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Nlakawal", false, 30),1);
			
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Nmper", false, 30),1);
			
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Type", false, 30),1);
			
			return arlArrayList;
		}

        /// <summary>
        /// Both methods are empty, so neither page keys nor primary-key defaults are set before
        /// entry.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            ;
        }
        public void SetPrimaryKey()
        {
            ;
        }
	}
}
