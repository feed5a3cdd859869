/*
 * Holds one flat record of thirty string values and one decimal amount, and tells the shared UI
 * framework how to title, list and edit it. Each of the thirty-one properties passes straight
 * through to its private field, with no checking or conversion, so a value written in is read back
 * unchanged. GetProperties adjusts the base class's page settings, GetColumns builds the grid
 * columns and GetEntries builds the entry rows. The last two name the same thirty-one properties,
 * in the same order, as string literals, so adding or renaming a property means editing both
 * lists.
 */
using System;
using System.Runtime;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Serializable works here because every field is a string or a decimal. If a field of a type
	/// that cannot be serialized is added, serializing the control will fail.
	/// </summary>
	[Serializable]
	public class SikdpemdaControl : BaseDataControlUIEntry, IDataControlUIEntry, IDataControlUI, IDataControl
	{
		/// <summary>
		/// The string fields start as null and are set only through their properties. Nothing in
		/// this class trims, checks or converts them.
		/// </summary>
		private string _Kdakun;

		private string _Kddata;

		private string _Kdfung;

		private string _Kdjns;

		private string _Kdkeg;

		private string _Kdkel;

		private string _Kdkelurus;

		private string _Kdobj;

		private string _Kdorgan;

		private string _Kdpemda;

		private string _Kdpgrm;

		private string _Kdrinci;

		private string _Kdsubfung;

		private string _Kdsubfungdet;

		private string _Kdurus;

		/// <summary>
		/// Nilai is the only field that is not a string. It starts as 0m rather than null, so an
		/// unfilled record reads back as zero.
		/// </summary>
		private decimal _Nilai;

		private string _Satker;

		private string _Tahun;

		private string _Uraiakun;

		private string _Uraifung;

		private string _Uraijns;

		private string _Uraikeg;

		private string _Uraikel;

		private string _Uraikelurus;

		private string _Uraiobj;

		private string _Uraiorgan;

		private string _Uraipgrm;

		private string _Urairinci;

		private string _Uraisubfung;

		private string _Uraisubfungdet;

		private string _Uraiurus;

		/// <summary>
		/// Every property from here to Uraiurus is a plain get/set over its private field. The
		/// property names are also repeated as literals in GetColumns and GetEntries, so those
		/// literals must change whenever a property is renamed.
		/// </summary>
		public string Kdakun
		{
			get => _Kdakun;
			set => _Kdakun = value;
		}

		public string Kddata
		{
			get => _Kddata;
			set => _Kddata = value;
		}

		public string Kdfung
		{
			get => _Kdfung;
			set => _Kdfung = value;
		}

		public string Kdjns
		{
			get => _Kdjns;
			set => _Kdjns = value;
		}

		public string Kdkeg
		{
			get => _Kdkeg;
			set => _Kdkeg = value;
		}

		public string Kdkel
		{
			get => _Kdkel;
			set => _Kdkel = value;
		}

		public string Kdkelurus
		{
			get => _Kdkelurus;
			set => _Kdkelurus = value;
		}

		public string Kdobj
		{
			get => _Kdobj;
			set => _Kdobj = value;
		}

		public string Kdorgan
		{
			get => _Kdorgan;
			set => _Kdorgan = value;
		}

		public string Kdpemda
		{
			get => _Kdpemda;
			set => _Kdpemda = value;
		}

		public string Kdpgrm
		{
			get => _Kdpgrm;
			set => _Kdpgrm = value;
		}

		public string Kdrinci
		{
			get => _Kdrinci;
			set => _Kdrinci = value;
		}

		public string Kdsubfung
		{
			get => _Kdsubfung;
			set => _Kdsubfung = value;
		}

		public string Kdsubfungdet
		{
			get => _Kdsubfungdet;
			set => _Kdsubfungdet = value;
		}

		public string Kdurus
		{
			get => _Kdurus;
			set => _Kdurus = value;
		}

		public decimal Nilai
		{
			get => _Nilai;
			set => _Nilai = value;
		}

		public string Satker
		{
			get => _Satker;
			set => _Satker = value;
		}

		public string Tahun
		{
			get => _Tahun;
			set => _Tahun = value;
		}

		public string Uraiakun
		{
			get => _Uraiakun;
			set => _Uraiakun = value;
		}

		public string Uraifung
		{
			get => _Uraifung;
			set => _Uraifung = value;
		}

		public string Uraijns
		{
			get => _Uraijns;
			set => _Uraijns = value;
		}

		public string Uraikeg
		{
			get => _Uraikeg;
			set => _Uraikeg = value;
		}

		public string Uraikel
		{
			get => _Uraikel;
			set => _Uraikel = value;
		}

		public string Uraikelurus
		{
			get => _Uraikelurus;
			set => _Uraikelurus = value;
		}

		public string Uraiobj
		{
			get => _Uraiobj;
			set => _Uraiobj = value;
		}

		public string Uraiorgan
		{
			get => _Uraiorgan;
			set => _Uraiorgan = value;
		}

		public string Uraipgrm
		{
			get => _Uraipgrm;
			set => _Uraipgrm = value;
		}

		public string Urairinci
		{
			get => _Urairinci;
			set => _Urairinci = value;
		}

		public string Uraisubfung
		{
			get => _Uraisubfung;
			set => _Uraisubfung = value;
		}

		public string Uraisubfungdet
		{
			get => _Uraisubfungdet;
			set => _Uraisubfungdet = value;
		}

		public string Uraiurus
		{
			get => _Uraiurus;
			set => _Uraiurus = value;
		}

		/// <summary>
		/// Starts from the settings object the base class builds and overwrites only the values set
		/// below; every other setting keeps the base value. The cast throws InvalidCastException if
		/// the base returns any other properties type. This method has no override keyword, so a
		/// call through a BaseDataControlUIEntry reference runs the base version, not this one.
		/// </summary>
		public IProperties GetProperties()
		{
			ViewListProperties viewListProperties = (ViewListProperties)base.GetProperties();
			// The page, list and filter titles are all set to the same literal.
			viewListProperties.TitlePage = "Sikdpemda";
			viewListProperties.TitleList = "Sikdpemda";
			viewListProperties.TitleFilter = "Sikdpemda";
			ViewListProperties obj = viewListProperties;
			// The array is filled one slot at a time and then assigned, which gives two search
			// field names. These literals are not names of properties on this class.
			string[] array = new string[2];
			array[0] = "Kode";
			array[1] = "Uraian";
			obj.FindFields = array;
			// An empty array, not null, so code that reads PrimaryKeys gets zero keys rather than
			// a null reference.
			viewListProperties.PrimaryKeys = new string[0];
			viewListProperties.WidthForm = "80%";
			// The numbers are passed to the framework as they are; this class does not read them.
			viewListProperties.ModeGrid = 6;
			viewListProperties.ModePage = 23;
			return viewListProperties;
		}

		/// <summary>
		/// Returns a new collection on every call, so callers never share or change a cached list.
		/// The order of the Add calls is the column order, and it matches the order of the property
		/// declarations.
		/// </summary>
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection dataControlFieldCollection = new DataControlFieldCollection();
			// Kdakun is the only column built with GetLinkBoundField; the other thirty use
			// GetTextBoundField.
			dataControlFieldCollection.Add(Fields.GetLinkBoundField("Kdakun", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kddata", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdfung", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdjns", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdkeg", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdkel", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdkelurus", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdobj", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdorgan", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdpemda", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdpgrm", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdrinci", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdsubfung", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdsubfungdet", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdurus", typeof(string)));
			// Nilai is the only column given typeof(decimal), which matches its property type.
			// Every other column is declared as string.
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Nilai", typeof(decimal)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Satker", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Tahun", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraiakun", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraifung", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraijns", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraikeg", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraikel", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraikelurus", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraiobj", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraiorgan", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraipgrm", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Urairinci", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraisubfung", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraisubfungdet", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraiurus", typeof(string)));
			return dataControlFieldCollection;
		}

		/// <summary>
		/// Builds one entry row for each of the same thirty-one properties, in the same order as
		/// GetColumns, and returns a new table on every call. The HttpContext and this control are
		/// passed to every row, so the rows work against this instance's properties.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow hashTableofParameterRow = new HashTableofParameterRow();
			// Every row uses identical arguments, true and 0. Changing how one field is edited
			// means changing its own line, because there is no shared default.
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdakun", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kddata", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdfung", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdjns", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdkeg", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdkel", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdkelurus", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdobj", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdorgan", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdpemda", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdpgrm", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdrinci", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdsubfung", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdsubfungdet", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Kdurus", true, 0));
			// Nilai gets the same text box as the string fields, although its property is a
			// decimal.
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Satker", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Tahun", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraiakun", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraifung", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraijns", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraikeg", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraikel", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraikelurus", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraiobj", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraiorgan", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraipgrm", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Urairinci", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraisubfung", true, 0));
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraisubfungdet", true, 0));
			// This is the last of the thirty-one rows. A property added to the class shows up on
			// the form only if a row for it is added here, and in the grid only if it is also
			// added to GetColumns.
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Uraiurus", true, 0));
			return hashTableofParameterRow;
		}
	}
}
