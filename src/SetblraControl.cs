/*
 * Maps a detail-level account to an LRA account taken from the parent row. SetFilterKey stores the
 * parent's Mtgkey as Mtgkeylra and its Type as Typeparent. Insert then requires that type to be
 * "D" and the picked account to be a detail one before saving it under its own Mtgkey.
 * GetProperties also sets Opsi from the "treerek" setting together with the entry style.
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
	[global::System.Serializable]
	public class SetblraControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdper;
		private string _Mtgkey;
		private string _Nmper;
		private string _Type;
		private decimal _Nlraawal=  0;
		private string _Mtgkeylra;
		private string _Kdperlra;
		private string _Nmperlra;
		private string _Typeparent;
		private string _Opsi;

		public string Kdper
		{
			set { _Kdper = value; }
			get { return _Kdper; }
		}

		public string Mtgkey
		{
			set { _Mtgkey = value; }
			get { return _Mtgkey; }
		}

		public string Nmper
		{
			set { _Nmper = value; }
			get { return _Nmper; }
		}

		public string Type
		{
			set { _Type = value; }
			get { return _Type; }
		}

		public decimal Nlraawal
		{
			set { _Nlraawal = value; }
			get { return _Nlraawal; }
		}

		public string Mtgkeylra
		{
			set { _Mtgkeylra = value; }
			get { return _Mtgkeylra; }
		}

		public string Kdperlra
		{
			set { _Kdperlra = value; }
			get { return _Kdperlra; }
		}

		public string Nmperlra
		{
			set { _Nmperlra = value; }
			get { return _Nmperlra; }
		}

		public string Typeparent
		{
			set { _Typeparent = value; }
			get { return _Typeparent; }
		}

		public string Opsi
		{
			set { _Opsi = value; }
			get { return _Opsi; }
		}

		public new void Insert(string label)
		{
			// Typeparent is trimmed, so a null value throws here; anything but "D" rejects the
			// mapping.
			if (Typeparent.Trim() == "D")
			{
				string key= Parameter.Key;
				char[] separator;
                separator = new char[] { '-' };
				// Parameter.Key is split on '-'. "1234-D" gives Mtgkey "1234" and is inserted,
				// "1234-H" throws, and a key with no second part throws IndexOutOfRangeException.
				string[] keys= key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
				if (keys[1].Trim().Equals("D"))
				{
					Mtgkey = keys[0];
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

		public new IProperties GetProperties()
		{
		    ViewListProperties entry= (ViewListProperties)base.GetProperties();
			entry.TitlePage = "PENGATURAN - Set Rekening LRA (PP24)";
			entry.TitleList = "Rekening Pembiayaan APBD";
			entry.TitleFilter = "Set Rekening LRA (PP24)";
			entry.StatementLabelForDeleteList = "";
			entry.StatementLabelForLoadList = "PK";
			entry.StatementLabelForSaveList = "";
			entry.StatementLabelForViewList = "All";
			entry.FindFields = new string[] { "Kode", "Uraian" };
			entry.PrimaryKeys = new string[] { "Mtgkey" };
			entry.ReadOnlyFields = new string[] { "Mtgkeylra", "Typeparent" };
			entry.WidthForm = "100%";
			entry.ModeGrid = 2;
			entry.ModePage = 0x17;
			// Opsi changes as a side effect: "H" with entry style 4 when "treerek" is "Y",
			// otherwise "D" with style 2.
			if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
			{
				Opsi = "H";
				entry.EntryStyle = 4;
			}
			else
			{
				Opsi = "D";
				entry.EntryStyle = 2;
			}
			return entry;
		}

		public override DataControlFieldCollection GetColumns()
		{
		    DataControlFieldCollection columnsEntry= new DataControlFieldCollection();
			columnsEntry.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 12));
			columnsEntry.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			return columnsEntry;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow arits= new HashTableofParameterRow();
			arits.Add(ParameterRowValid49.GetRowLookupMatangb(page, this, true));
			arits.Add(ParameterRowValid49.GetRowLookupMatangblra(page, this, false));
			return arits;
		}

		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			// Reads Mtgkey and Type from any parent by reflection. A parent lacking either
			// property throws, and a non-string value fails the cast.
			Mtgkeylra = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
			Typeparent = (string)bo.GetType().GetProperty("Type").GetValue(bo, null);
		}
	}
}
