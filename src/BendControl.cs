/*
 * Entry control for the records keyed by Keybend: it holds one row's fields as properties and
 * describes the list page, grid columns, filter and entry form to the base UI framework. The
 * Jns_bend value drives the form. Its last character ("1" or "2") decides whether Jab_bend must
 * start with A or B, and SetPrimaryKey and FilterClick prefill Jab_bend from it. SetPrimaryKey
 * assigns Keybend from NextkeyControl, and Insert validates Jab_bend before deferring to the base
 * insert. Both GetList overloads store Unitkey, and the second one also stores Jns_bend, on this
 * instance before calling View, so these fields carry state from one call to the next.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class BendControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		/// <summary>
		/// These values match the last character of Jns_bend that ValidateKode, FilterClick and
		/// SetPrimaryKey test, although those methods compare against literals rather than these
		/// constants.
		/// </summary>
		public const string BEND_PENERIMAAN = "1";
		public const string BEND_PENGELUARAN = "2";

		/// <summary>
		/// Supplies the bank choices for the Kdbank drop-down that GetEntries builds through
		/// BaseDataControl.GetList.
		/// </summary>
		protected DaftbankControl _cDaftbank = new DaftbankControl();

		private string _Nmbank;
		private string _Urai_bend;
		private string _Nama;
		private string _Kdunit;
		private string _Nmunit;
		private string _Jab_bend;
		private string _Jns_bend;
		private string _Kdbank;
		private string _Keybend;
		private string _Nip;
		private string _Nipnama;
		private string _Npwpbend;
		private string _Rekbend;
		private decimal _Saldobend;
		private decimal _Saldobendt;
		private DateTime _Tglstopbend = new DateTime();
		private string _Unitkey;
		private string _Idxkode;
		private string _Uraian;

		public string Nmbank
		{
			get { return this._Nmbank; }
			set { this._Nmbank = value; }
		}

		public string Urai_bend
		{
			get { return this._Urai_bend; }
			set { this._Urai_bend = value; }
		}

		public string Nama
		{
			get { return this._Nama; }
			set { this._Nama = value; }
		}

		public string Kdunit
		{
			get { return this._Kdunit; }
			set { this._Kdunit = value; }
		}

		public string Nmunit
		{
			get { return this._Nmunit; }
			set { this._Nmunit = value; }
		}

		public string Jab_bend
		{
			get { return this._Jab_bend; }
			set { this._Jab_bend = value; }
		}

		public string Jns_bend
		{
			get { return this._Jns_bend; }
			set { this._Jns_bend = value; }
		}

		public string Kdbank
		{
			get { return this._Kdbank; }
			set { this._Kdbank = value; }
		}

		public string Keybend
		{
			get { return this._Keybend; }
			set { this._Keybend = value; }
		}

		public string Nip
		{
			get { return this._Nip; }
			set { this._Nip = value; }
		}
		/// <summary>
		/// The getter ignores the stored field and composes the label from Nip, Jns_bend and Nama,
		/// e.g. Nip 197001 with Jns_bend 2 gives "197001 - (2) - " followed by Nama; the setter
		/// only fills _Nipnama.
		/// </summary>
		public string Nipnama
		{
			get { return this.Nip + " - (" + this.Jns_bend + ") - " + this.Nama; }
			set { this._Nipnama = value; }
		}
	
		public string Npwpbend
		{
			get { return this._Npwpbend; }
			set { this._Npwpbend = value; }
		}

		public string Rekbend
		{
			get { return this._Rekbend; }
			set { this._Rekbend = value; }
		}

		public decimal Saldobend
		{
			get { return this._Saldobend; }
			set { this._Saldobend = value; }
		}

		public decimal Saldobendt
		{
			get { return this._Saldobendt; }
			set { this._Saldobendt = value; }
		}

		public DateTime Tglstopbend
		{
			get { return this._Tglstopbend; }
			set { this._Tglstopbend = value; }
		}

		public string Unitkey
		{
			get { return this._Unitkey; }
			set { this._Unitkey = value; }
		}

		public string Idxkode
		{
			get { return this._Idxkode; }
			set { this._Idxkode = value; }
		}

		public string Uraian
		{
			get { return this._Uraian; }
			set { this._Uraian = value; }
		}

		/// <summary>
		/// Validation runs first, so an invalid Jab_bend throws before anything reaches
		/// base.Insert.
		/// </summary>
		public void Insert(string label)
		{
			ValidateKode();
			base.Insert(label);

		}
		/// <summary>
		/// Checks two rules on Jab_bend and throws on the first that fails. Jns_bend and Jab_bend
		/// must be non-null and non-empty, and Jab_bend must have at least two characters, or
		/// Substring throws first.
		/// </summary>
		private void ValidateKode()
		{
			// A last character of "1" in Jns_bend requires Jab_bend to start with A, and "2"
			// requires B; any other last character skips this check. E.g. Jns_bend "02" with
			// Jab_bend "A01" throws.
			if ((Jns_bend.Substring(Jns_bend.Length-1)=="1" && Jab_bend.Substring(0, 1)!="A") || 
				(Jns_bend.Substring(Jns_bend.Length - 1) == "2" && Jab_bend.Substring(0, 1) != "B"))
			{
				throw new Exception("Huruf pertama kode untuk bendahara penerimaan A dan bendahara pengeluaran B!");
			}

			// The last two characters must parse as an Int32: "B02" passes, but the "A0X"
			// placeholder set by SetPrimaryKey fails, so the user has to replace it before saving.
			string kode = Jab_bend.Substring(Jab_bend.Length - 2);
			int codex = 0;
			if (!Int32.TryParse(kode, out codex))
			{
				throw new Exception("Dua dijit terakhir harus numerik!");
			}
		}
		#region IDataControlUIEntry Members
		/// <summary>
		/// Loads rows with the PK statement and lists them with All, keys on Keybend, keeps Unitkey
		/// read-only and lets Npwpbend stay null.
		/// </summary>
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "PENGATURAN - Bendahara";
			properties.TitleList = "Bendahara";
			properties.TitleFilter = "Unit Organisasi";

			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";

			properties.FindFields = new string[] { "NIP", "Nama Pegawai", "Jenis Bendahara", "Kode BKU", "Rekening"};
			properties.PrimaryKeys = new string[] { "Keybend" };
			properties.ReadOnlyFields = new string[] { "Unitkey" };
			properties.WidthForm = "50%";
			properties.ModeGrid = 2;
			properties.ModePage = 23;
			properties.AllowNulls = new string[] { "Npwpbend" };

			return properties;
		}

		/// <summary>
		/// Nip is the link column that opens a row; the other four columns are plain text.
		/// </summary>
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection lstColumns = new DataControlFieldCollection();

			lstColumns.Add(Fields.GetLinkBoundField("Nip=NIP", typeof(string), 10));
			lstColumns.Add(Fields.GetTextBoundField("Nama", typeof(string), 30));
			lstColumns.Add(Fields.GetTextBoundField("Urai_bend=Jenis Bend", typeof(string)));
			lstColumns.Add(Fields.GetTextBoundField("Jab_bend=Kode BKU", typeof(string),10));
			lstColumns.Add(Fields.GetTextBoundField("Rekbend=Rekening", typeof(string),20));
			return lstColumns;
		}

		/// <summary>
		/// The only filter is the unit lookup row built by ParameterRowValid49.
		/// </summary>
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow hashtable = new HashTableofParameterRow();

			hashtable.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));

			return hashtable;
		}

		/// <summary>
		/// Acts only when the clicked button's CommandArgument mentions Jns_bend and Jns_bend has a
		/// value. A trimmed last character of "1" then resets Jab_bend to "A01", and anything else
		/// resets it to "B02".
		/// </summary>
		public void FilterClick(object sender)
		{
			if (((ImageButton)sender).CommandArgument.Contains("Jns_bend")&& this.Jns_bend!=null && this.Jns_bend!="")
			{
				Jab_bend = Jns_bend.Trim().Substring(Jns_bend.Trim().Length-1) == "1"?"A01":"B02";
			}
		}

		/// <summary>
		/// Assigns a new Keybend from NextkeyControl. When Jns_bend is set, it prefills Jab_bend
		/// with "A0X" for a trimmed last character of "1" and "B0X" otherwise.
		/// </summary>
		public void SetPrimaryKey()
		{
			this.Keybend = NextkeyControl.GetNextkey(this);
			if (this.Jns_bend != null && this.Jns_bend != "")
			{
				Jab_bend = Jns_bend.Trim().Substring(Jns_bend.Trim().Length - 1) == "1" ? "A0X" : "B0X";
			}
		}

		/// <summary>
		/// Builds the entry form rows in display order; the Jbend lookup row is marked as
		/// refreshable.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow hashtable = new HashTableofParameterRow();

			hashtable.Add(ParameterRowValid49.GetRowLookupNip(page, this, false));
			hashtable.Add(ParameterRowValid49.GetRowLookupJbend(page, this, false).SetAllowRefresh(true));
			hashtable.Add(new ParameterRow("Kdbank=Nama Bank", 12, BaseDataControl.GetList(_cDaftbank), "Kdbank=Nmbank", 0));
			// With no Jns_bend, the Kode BKU box starts empty; otherwise it is seeded with the
			// current Jab_bend. Both boxes limit input to three characters, the length of codes
			// such as A01.
			if (Jns_bend == null || Jns_bend == "")
			{
				hashtable.Add(new ParameterRowTextBox(page, this, "Jab_bend=Kode BKU", true, 30).SetLength(3));
			}
			else
			{
				hashtable.Add(new ParameterRowTextBox(page, this, "Jab_bend=Kode BKU", true, 30).SetLength(3).SetValue(Jab_bend));
			}
			hashtable.Add(new ParameterRowTextBox(page, this, "Rekbend=No.Rek.Bank", true, 60));
			hashtable.Add(new ParameterRowTextBox(page, this, "Npwpbend=NPWP", true, 60));
			hashtable.Add(new ParameterRowTextBox(page, this, "Saldobend=Saldo Bank", true, 40));
			hashtable.Add(new ParameterRowTextBox(page, this, "Saldobendt=Saldo Tunai", true, 40));

			return hashtable;
		}
		#endregion

		#region IDataControlUIFilter Members

		/// <summary>
		/// Sets Unitkey and then runs the All statement. Any exception is swallowed and null is
		/// returned, so callers must handle a null list.
		/// </summary>
		public IList GetList(string unitkey)
		{
			IList lst = null;

			try
			{
				this.Unitkey = unitkey;
				lst = this.View("All");

			}
			catch (Exception)
			{}
			return lst;
		}

		/// <summary>
		/// A Bend of "3" runs the Spd statement and leaves Jns_bend untouched; any other value is
		/// stored in Jns_bend and the List statement runs. Unlike the one-argument overload,
		/// exceptions reach the caller.
		/// </summary>
		public IList GetList(string unitkey, string Bend)
		{
			IList lst = null;

			try
			{
				this.Unitkey = unitkey;

				if (Bend == "3")
				{
					lst = this.View("Spd");
				}
				else
				{
					this.Jns_bend = Bend.ToString();
					lst = this.View("List");
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return lst;

		}
		#endregion
	}
}
