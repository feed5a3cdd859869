/*
 * Describes a profile-to-unit record for a web list-and-entry page. Eight string fields hold the
 * row, while GetProperties and GetColumns set up the page and grid. GetFilters offers a unit
 * lookup, SetFilterKey copies a unit key from a business object into Unitkey, and GetEntries
 * builds the entry form.
 */
namespace Talteno.Valid49.BO
{
	using System;
	using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	using System.Reflection;
	
	using System.Web.UI.WebControls;
	using CoreNET.Common;
	
	// ### STANDARD CODE BEGIN - DON'T CHANGE! ###
	
	[Serializable]
	public class ProfilunitControl : BaseDataControlUIEntry
	{
		//members: private must be starting with _(underscore)
		private string _Kdprofil;

		private string _Nmprofil;

		private string _Ketprofil;

		private string _Unitkey;

		private string _Kdlevel;

		private string _Kdunit;

		private string _Nmunit;

		private string _Nodesk;

		//Accessors (get-set)
		public string Kdprofil
		{
			get
			{
				return _Kdprofil;
			}
			set
			{
				_Kdprofil = value;
			}
		}

		public string Nmprofil
		{
			get
			{
				return _Nmprofil;
			}
			set
			{
				_Nmprofil = value;
			}
		}

		public string Ketprofil
		{
			get
			{
				return _Ketprofil;
			}
			set
			{
				_Ketprofil = value;
			}
		}

		public string Unitkey
		{
			get
			{
				return _Unitkey;
			}
			set
			{
				_Unitkey = value;
			}
		}

		public string Kdlevel
		{
			get
			{
				return _Kdlevel;
			}
			set
			{
				_Kdlevel = value;
			}
		}

		public string Kdunit
		{
			get
			{
				return _Kdunit;
			}
			set
			{
				_Kdunit = value;
			}
		}

		public string Nmunit
		{
			get
			{
				return _Nmunit;
			}
			set
			{
				_Nmunit = value;
			}
		}

		public string Nodesk
		{
			get
			{
				return _Nodesk;
			}
			set
			{
				_Nodesk = value;
			}
		}
		// ### STANDARD CODE END - DON'T CHANGE! ###

		// ### CEL - CUSTOMIZATION BEGIN ###

		
		public override IProperties GetProperties()
		{
			// Rows are loaded by the "PK" statement and listed by "All". Unitkey is read-only on
			// the form, and SetFilterKey fills it.
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			prop.TitlePage = "KUA - Profil";
			prop.TitleList = "Profil";
			prop.TitleFilter = "Unit Organisasi";

			
			
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";
			
			// These names match the captions given in GetColumns, so searching covers the profile
			// name and description columns.
			prop.FindFields = new string[] { "Profil", "Uraian" };
			prop.ReadOnlyFields = new string[] { "Unitkey" };
			
			prop.WidthForm = "80%";
			prop.ModeGrid = 2;
			prop.ModePage = 27;

			return prop;
		}
		
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection cols = new DataControlFieldCollection();
			cols.Add(Fields.GetLinkBoundField("Nmprofil=Profil",typeof(string),20));
			cols.Add(Fields.GetTextBoundField("Ketprofil=Uraian",typeof(string)));
			return cols;

		}
		
		public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
		{
			HashTableofParameterRow hash = new HashTableofParameterRow();
			// The unit lookup built for this control is the only filter row.
			hash.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);
			return hash;

		}
		
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			// Reads the public Unitkey property of whatever business object is passed, by
			// reflection. The object must expose a readable string Unitkey, or InvokeMember
			// throws.
			this.Unitkey = (string) bo.GetType().InvokeMember("Unitkey",
				BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty,
				null, bo, null);
		}

		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
			HashTableofParameterRow hash = new HashTableofParameterRow();			
			// For the profile picker, Mode 1 takes its list from ProfilControl.GetList(this) and
			// any other mode from a fresh ProfilControl. The row maps Kdprofil to Nmprofil and is
			// made non-editable.
			hash.Add(new ParameterRow("Kdprofil=Nama", 12, this.Mode == 1 ? ProfilControl.GetList(this) : BaseDataControl.GetList(new ProfilControl()),"Kdprofil=Nmprofil", 0).SetEditable(false), 1);
			hash.Add(new ParameterRowMemo( page, this, "Ketprofil=Uraian", true ), 0);
			

			return hash;
		}

		// ### CEL - CUSTOMIZATION END ###
	}
}
