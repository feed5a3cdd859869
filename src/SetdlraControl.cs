/*
 * Entry controls that map a detail-level record to another record's key, working under a parent
 * record passed in through SetFilterKey. SetFilterKey copies the parent's Mtgkey and Type into
 * this instance. Insert checks that the parent is at level D and fills the remaining key from
 * base.Parameter.Key. The prefix of the request's id parameter decides whether the parent supplies
 * Mtgkey or Mtgkeylra. The subclasses retitle the page, and SetdlraloControl widens the primary
 * key to both keys and sends deletes through the Del statement.
 */
using System;
using System.Data;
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
	public class SetdlraControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdper ;
		private string _Mtgkey ;
		private string _Nmper ;
		private string _Type ;
		private decimal _Nlraawal ;
		private string _Mtgkeylra ;
		private string _Kdperlra ;
		private string _Nmperlra ;
		private string _Typeparent ;
		private string _Opsi ;

		public string Kdper
		{
			get { return this._Kdper; }
			set { this._Kdper = value; }
		}

		public string Mtgkey
		{
			get { return this._Mtgkey; }
			set { this._Mtgkey = value; }
		}

		public string Nmper
		{
			get { return this._Nmper; }
			set { this._Nmper = value; }
		}

		public string Type
		{
			get { return this._Type; }
			set { this._Type = value; }
		}

		public decimal Nlraawal
		{
			get { return this._Nlraawal; }
			set { this._Nlraawal = value; }
		}

		public string Mtgkeylra
		{
			get { return this._Mtgkeylra; }
			set { this._Mtgkeylra = value; }
		}

		public string Kdperlra
		{
			get { return this._Kdperlra; }
			set { this._Kdperlra = value; }
		}

		public string Nmperlra
		{
			get { return this._Nmperlra; }
			set { this._Nmperlra = value; }
		}

		public string Typeparent
		{
			get { return this._Typeparent; }
			set { this._Typeparent = value; }
		}

		public string Opsi
		{
			get { return this._Opsi; }
			set { this._Opsi = value; }
		}

		/// <summary>
		/// Rejects anything but a Typeparent of D, which must be non-null because Trim is called on
		/// it. It then splits base.Parameter.Key on dashes and expects the key first and the type
		/// second, e.g. "123-D" gives key 123 with type D; a key with no dash throws
		/// IndexOutOfRangeException at Parent[1].
		/// </summary>
		public void Insert(string label)
		{
			if (Typeparent.Trim()=="D")
			{
				string[] Parent = base.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
				if (Parent[1].Trim().Equals("D"))
				{
					// For id prefixes 10412, 10403 and 10415 the parent key goes into Mtgkey, and
					// otherwise into Mtgkeylra. This is the opposite of the field SetFilterKey
					// fills from the filter record for the same prefixes.
					if (GetAdapter().Request["id"].StartsWith("10412") || GetAdapter().Request["id"].StartsWith("10403") || GetAdapter().Request["id"].StartsWith("10415")){
						Mtgkey = Parent[0];
					}
					else{
						Mtgkeylra = Parent[0];
					}
					
					base.Insert(label);
				}
				else
				{
					throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
				}
			
			}
			else
			{
				throw new Exception("Mapping hanya bisa pada level rincian!");
			}
		}

		#region IDataControlUIEntry Members
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Set Rekening LRA (PP24)";
			properties.TitleList = "Rekening Pendapatan APBD";
			properties.TitleFilter = "Set Rekening LRA (PP24)";

			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";

			properties.FindFields = new string[] { "Kode", "Uraian" };
			properties.PrimaryKeys = new string[] { "Mtgkey" };
			properties.ReadOnlyFields = new string[] { "Mtgkey", "Mtgkeylra", "Typeparent" };

			properties.WidthForm = "80%";
			properties.ModeGrid = 2;
			properties.ModePage = 23;

			// The treerek setting picks the entry style and also sets Opsi on this instance, H for
			// Y and D otherwise, so calling GetProperties changes state.
			if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
			{
				Opsi = "H";
				properties.EntryStyle = 4;
			}
			else
			{
				Opsi = "D";
				properties.EntryStyle = 2;
			}

			return properties;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection lstColumns = new DataControlFieldCollection();
			lstColumns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 12));
			lstColumns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			return lstColumns;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow hashtable = new HashTableofParameterRow();

			// The Matangd lookup row is built with true and the Matangdlra lookup row with false.
			hashtable.Add(ParameterRowValid49.GetRowLookupMatangd(page, this,true));
			hashtable.Add(ParameterRowValid49.GetRowLookupMatangdlra(page, this,false));
			
			return hashtable;
		}
		#endregion

		#region IDataControl Members
		/// <summary>
		/// Runs the base filter handling and then reads Mtgkey and Type from the filter record by
		/// reflection. bo must expose string properties with those names, or the lookup or the cast
		/// throws.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			if (GetAdapter().Request["id"].StartsWith("10412") || GetAdapter().Request["id"].StartsWith("10403") || GetAdapter().Request["id"].StartsWith("10415"))
			{	
				Mtgkeylra = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
			}
			else
			{
				Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
			}
			Typeparent = (string)bo.GetType().GetProperty("Type").GetValue(bo, null);
			
		}

		#endregion
	}

	/// <summary>
	/// Only the titles differ from SetdlraControl; Opsi and the entry style still come from the
	/// base.
	/// </summary>
	[Serializable]
	public class Setdlra64Control : SetdlraControl, IDataControlUIEntry
	{
		#region IDataControlTreeViewEntry Members

		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Pendapatan";
			properties.TitleList = "BAS APBD";
			properties.TitleFilter = "BAS APBD";


			return properties;
		}
		#endregion
	}
	[Serializable]
	public class SetdlraloControl : SetdlraControl, IDataControlUIEntry
	{
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "PENGATURAN - Set Rekening LRA";
			properties.TitleList = "Rekening Pendapatan LRA";
			properties.TitleFilter = "Set Rekening LRA";
			// The key widens to the pair Mtgkey and Mtgkeylra, so rows are identified by both
			// values together.
			properties.PrimaryKeys = new string[] { "Mtgkey", "Mtgkeylra" };
			properties.ReadOnlyFields = new string[] { "Mtgkey", "Mtgkeylra", "Typeparent" };

			return properties;
		}

		/// <summary>
		/// Ignores the passed label and always deletes through the Del statement.
		/// </summary>
		public int Delete(string label)
		{
			return base.Delete("Del");
		}
	}
	/// <summary>
	/// Same properties as SetdlraloControl plus the Pendapatan and Beban tab links; SetuprloControl
	/// differs from this class only in its list title.
	/// </summary>
	[Serializable]
	public class SetupdloControl : SetdlraloControl, IDataControlUIEntry
	{
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "PENGATURAN - Set Rekening Neraca";
			properties.TitleList = "Rekening Pendapatan";
			properties.TitleFilter = "Rekening Neraca";
			properties.TitleLinks = new string[] { "Pendapatan", "Beban"};

			return properties;
		}
	}
	[Serializable]
	public class SetuprloControl : SetdlraloControl, IDataControlUIEntry
	{
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "PENGATURAN - Set Rekening Neraca";
			properties.TitleList = "Rekening Beban";
			properties.TitleFilter = "Rekening Neraca";
			properties.TitleLinks = new string[] { "Pendapatan", "Beban" };

			return properties;
		}
	}
}
