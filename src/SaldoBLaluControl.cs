/*
 * Handles entry of one value (Nilai) per account row for a unit chosen in the filter, with a grid
 * showing Kdper, Nmper and Nilai. The entry form offers an account lookup and a numeric Nilai
 * field. Insert accepts the account only when Parameter.Key ends in a "D" part. It stores the part
 * before the dash in Mtgkey before the base class writes the row; any other key raises an
 * exception and nothing is written. View and Update hand their label straight to the base class.
 */
using System;
using System.Collections;
using CoreNET.Common.UI;
using System.Web;
using CoreNET.Common.BO;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class SaldoblaluControl : CoreNET.Common.Base.BaseDataControlUIEntry
	{
		#region "---------- field variable ------------"
		private string _Jenis;
		private string _Kdper;
		private string _Mtgkey;
		private string _Nmper;
		private string _Type;
		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;
		private decimal _Nilai;
		#endregion
		#region "----------- properties --------------"
		public string Jenis
		{
			get {return _Jenis;}
			set {_Jenis = value;}
		}
		public string Kdper
		{
			get {return _Kdper;}
			set {_Kdper = value;}
		}
		public string Mtgkey
		{
			get {return _Mtgkey;}
			set {_Mtgkey = value;}
		}
		public string Nmper
		{
			get {return _Nmper;}
			set {_Nmper = value;}
		}
		public string Type
		{
			get {return _Type;}
			set {_Type = value;}
		}
		public string Kdunit
		{
			get {return _Kdunit;}
			set {_Kdunit = value;}
		}
		public string Nmunit
		{
			get {return _Nmunit;}
			set {_Nmunit = value;}
		}
		public string Unitkey
		{
			get {return _Unitkey;}
			set {_Unitkey = value;}
		}
		public decimal Nilai
		{
			get {return _Nilai;}
			set {_Nilai = value;}
		}
		#endregion
		public IList View(string label)
		{
			IList retValue = base.View(label);
			return retValue;
		}
        
		public void Insert(string label)
		{
			// Splits on "-" and drops empty pieces, so "123-D" gives ["123", "D"]. A key with no
			// dash leaves one element, and temp[1] then throws IndexOutOfRangeException before any
			// write.
			string[] temp = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
			// The Trim lets a key such as "123- D " pass, because the second piece " D " becomes
			// "D".
			if (temp[1].Trim().Equals("D"))
			{
				// Mtgkey must be set before base.Insert so the written row carries the selected
				// account and not a value left from an earlier call.
				Mtgkey = temp[0];
				base.Insert(label);
			}
			else
				throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
		}

		public int Update(string label)
		{
			int ret = 0;
			try
			{
				// Errors from the base update are passed on to the caller.
				// Callers can tell a failed write from a write that affected no rows.
				ret = base.Update(label);
			}
			catch (Exception)
			{
				throw;
			}
			return ret;
		}
        
		#region "----------- IDataControlUI members -----------"
		public IProperties GetProperties()
		{
			ViewListProperties Prop = (ViewListProperties)base.GetProperties();
			Prop.TitlePage = "Realisasi LRA13 Tahun Lalu - Pembiayaan";
			Prop.TitleList = "Realisasi LRA13 Tahun Lalu - Pembiayaan";
			Prop.TitleFilter = "Unit Organisasi";
			Prop.StatementLabelForDeleteList = "";
			// These labels name the statements the base class runs: "PK" to load one row and "All"
			// to fill the list; the empty strings leave delete and save without a list statement.
			Prop.StatementLabelForLoadList = "PK";
			Prop.StatementLabelForSaveList = "";
			Prop.StatementLabelForViewList = "All";
			Prop.FindFields = new string[] { "Kode", "Uraian" };
			// These fields can't be typed by the user; they come from the lookup or from the key
			// parsed in Insert.
			Prop.ReadOnlyFields = new string[] { "Kdper", "Nmper", "Type", "Unitkey", "Mtgkey" };
			Prop.Footers = new int[] { 0, 2, 1 };
			Prop.WidthForm = "80%";
			Prop.ModeGrid = 6;
			Prop.ModePage = 23;
            Prop.EntryStyle = 2;

			return Prop;
		}
		public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
		{
			System.Web.UI.WebControls.DataControlFieldCollection fields = new System.Web.UI.WebControls.DataControlFieldCollection();
			fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
			fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			fields.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal), 20));
			return fields;
		}
		#endregion
		#region "------------ IDataControlUIEntry members -----------"
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow hTable = new HashTableofParameterRow();
			// The unit lookup is the only filter, and SetAllowRefresh(true) is applied to it
			// before it is added.
			hTable.Add(((ParameterRow)Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true)).SetAllowRefresh(true), 1);
			return hTable;
		}
    	public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			// Jenis is set before the account lookup row is built. That lookup receives this
			// control, so it sees Jenis as the integer of PEMBIAYAAN_PENGELUARAN written as a
			// string.
			this.Jenis = ((int)Talteno.Valid49.Util.ParameterRowValid49.JenisREKEnum.PEMBIAYAAN_PENGELUARAN).ToString();
			HashTableofParameterRow hTable = new HashTableofParameterRow();
			hTable.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupAllMatangnrc(page, this, false));
			hTable.Add((ParameterRow)new ParameterRowNumeric(page, this, "Nilai", 50));
			return hTable;
		}
		#endregion
	}
}
