/*
 * Lists and edits rows for a unit chosen through a Unitkey lookup filter. Each row carries a
 * document, an account, a decree number, two dates, an age value and three amounts. GetFilters
 * supplies the unit lookup, GetColumns the grid, and GetEntries a one-column form with a text box
 * for every stored field except Nmunit and Kdunit. Update and Delete both ignore the label they
 * receive and call base.Update with fixed statement labels. SetPageKey and SetPrimaryKey are
 * empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class Integrasi_PiutangControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		#region Property

		private string _Jdok;
		private string _Kdper;
		private decimal _Nilai_sisih;
		private decimal _Nilaibayar;
		private decimal _Nilaisk;
		private string _Nmper;
		private string _Nosk;
		private string _Status_sisih;
		private DateTime _Tgl_hitung;
		private DateTime _Tglvalid;
		private int _Umur_piutang;
		private string _Unitkey;
		private string _Nmunit;
		private string _Kdunit;
		 

		public string Jdok
		{
			get { return this._Jdok; }
			set { this._Jdok = value; }
		}
		public string Kdper
		{
			get { return this._Kdper; }
			set { this._Kdper = value; }
		}
		public decimal Nilai_sisih
		{
			get { return this._Nilai_sisih; }
			set { this._Nilai_sisih = value; }
		}
		public decimal Nilaibayar
		{
			get { return this._Nilaibayar; }
			set { this._Nilaibayar = value; }
		}
		public decimal Nilaisk
		{
			get { return this._Nilaisk; }
			set { this._Nilaisk = value; }
		}
		public string Nmper
		{
			get { return this._Nmper; }
			set { this._Nmper = value; }
		}
		public string Nosk
		{
			get { return this._Nosk; }
			set { this._Nosk = value; }
		}
		public string Status_sisih
		{
			get { return this._Status_sisih; }
			set { this._Status_sisih = value; }
		}
		public DateTime Tgl_hitung
		{
			get { return this._Tgl_hitung; }
			set { this._Tgl_hitung = value; }
		}
		public DateTime Tglvalid
		{
			get { return this._Tglvalid; }
			set { this._Tglvalid = value; }
		}
		public int Umur_piutang
		{
			get { return this._Umur_piutang; }
			set { this._Umur_piutang = value; }
		}
		public string Unitkey
		{
			get { return this._Unitkey; }
			set { this._Unitkey = value; }
		}

		public string Nmunit
		{
			get { return this._Nmunit; }
			set { this._Nmunit = value; }
		}

		public string Kdunit
		{
			get { return this._Kdunit; }
			set { this._Kdunit = value; }
		}

		#endregion

		#region IDataControlUIEntry Members

		public IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			p.TitlePage = "Daftar Integrasi_Piutang";
			p.TitleList = "Daftar Integrasi_Piutang";
			p.TitleFilter = "Pilih parameter di bawah ini ";

			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";

			p.FindFields = new string[2] { "Kode", "Uraian" };
			// These four fields identify a row, and the same four are listed as read-only for the
			// entry form.
			p.PrimaryKeys = new string[4] { "Jdok", "Nosk", "Umur_piutang", "Unitkey" };
			p.ReadOnlyFields = new string[4] { "Jdok", "Nosk", "Umur_piutang", "Unitkey" };

			p.WidthForm = "75%";
			p.PageSize = 20;
            p.EntryStyle = EntryStyleType.OneColumn;
		    p.ModeGrid=ModeGridType.EditDelete;
		    p.ModePage = ModePageType.New_Cancel;
		    return p;
		}


		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow filters = new HashTableofParameterRow();
            // The unit lookup is the only filter this page offers.
            filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
			return filters;
		}

		public void SetPageKey(HttpContext page)
		{
		}

		public void SetPrimaryKey()
		{
		}

		public int Update(string label)
		{
			// The label argument is ignored, and every save runs base.Update with the "Tglvalid"
			// statement label.
			return base.Update("Tglvalid");
		}
		public int Delete(string label)
		{
			// Does not call base.Delete. It runs base.Update with the "Draft" statement label, so
			// a delete from the grid is carried out as that update.
			return base.Update("Draft");
		}

		#endregion

		#region IDataControlUI Members

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection objColumns = new DataControlFieldCollection();
			
			// Nosk is rendered as a link field, unlike the plain text columns after it.
			objColumns.Add(Fields.GetLinkBoundField("Nosk=Nomor",typeof(string), 16));
			objColumns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			objColumns.Add(Fields.GetTextBoundField("Tgl_hitung=Tanggal Hitung", typeof(DateTime),10, HorizontalAlign.Center));
		    objColumns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 10, HorizontalAlign.Center));
      		// Umur_piutang is declared as an int and shown through a string-typed column.
      		objColumns.Add(Fields.GetTextBoundField("Umur_piutang=Umur Piutang",typeof(string), 50, HorizontalAlign.Left));
		    objColumns.Add(Fields.GetTextBoundField("Status_sisih= Status Selisih", typeof (string), 50, HorizontalAlign.Center));
            objColumns.Add(Fields.GetTextBoundField("Nilaisk= Nilai SK", typeof(decimal), 12));
            objColumns.Add(Fields.GetTextBoundField("Nilaibayar=Nilai Bayar", typeof(decimal), 12));
            objColumns.Add(Fields.GetTextBoundField("Nilai_sisih=Nilai Selisih", typeof(decimal), 12));

			return objColumns;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow entries = new HashTableofParameterRow();
			
			// Every entry is a plain text box built with false and 30 and added with index 1,
			// including the dates and amounts. The four key fields marked read-only in
			// GetProperties appear here as well.
			entries.Add(new ParameterRowTextBox(page, this, "Jdok", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Kdper", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Nilai_sisih", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Nilaibayar", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Nilaisk", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Nmper", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Nosk", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Status_sisih", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Tgl_hitung", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Tglvalid", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Umur_piutang", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Unitkey", false, 30), 1);

			return entries;
		}

		#endregion
	}
}
