/*
 * Maps a detail-level account to another account for one parent account record. SetFilterKey reads
 * the parent's Mtgkey and Type by reflection into Mtgkeylak and Typeparent. Insert then refuses to
 * save unless both the parent and the selected account are at level "D". Opsi is set only in
 * GetProperties, from the "treerek" web setting, which also picks the entry layout.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class SetblakControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		#region Property

		private string _Kdper;
		private string _Mtgkey;
		private string _Nmper;
		private string _Type;
		private decimal _Nlakawal;
		private string _Mtgkeylak;
		private string _Kdperlak;
		private string _Nmperlak;
		private string _Typeparent;
		private string _Opsi;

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
		public decimal Nlakawal
		{
			get { return this._Nlakawal; }
			set { this._Nlakawal = value; }
		}
		public string Mtgkeylak
		{
			get { return this._Mtgkeylak; }
			set { this._Mtgkeylak = value; }
		}
		public string Kdperlak
		{
			get { return this._Kdperlak; }
			set { this._Kdperlak = value; }
		}
		public string Nmperlak
		{
			get { return this._Nmperlak; }
			set { this._Nmperlak = value; }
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
		

		#endregion

		#region IDataControlUIEntry Members
		public void Insert(string label)
		{
			// Typeparent comes from SetFilterKey, and if that has not run, Typeparent is null and
			// Trim throws NullReferenceException. A parent at any level other than "D" is rejected
			// before the key is read.
			if (Typeparent.Trim() == "D")
			{
				// The key is split the same way as in Insert elsewhere: "123-D" gives Mtgkey
				// "123". A key with no second part throws IndexOutOfRangeException at kunci[1].
				string[] kunci = base.Parameter.Key.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
				if (kunci[1].Trim().Equals("D"))
				{
					Mtgkey = kunci[0];
					base.Insert(label);
				}
				else
                    throw new Exception("Rekening yang anda pilih bukan rincian obyek!");	
			}
			else
				throw new Exception("Mapping hanya bisa pada level rincian!");	
		}

		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			p.TitlePage = "PENGATURAN - Set Rekening LAK";
			p.TitleList = "Set Rekening LAK";
			p.TitleFilter = "Set Rekening LAK";

			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";

			p.FindFields = new string[2] { "Kode", "Uraian" };
			p.PrimaryKeys = new string[] { "Mtgkey" };
		    p.ReadOnlyFields = new string[2] { "Mtgkeylak", "Typeparent" };

			p.WidthForm = "80%";

			p.ModeGrid=ModeGridType.CRUD;
		    p.ModePage = ModePageType.FormatPending;
		    // "Y" selects Opsi "H" with page-style entry, and any other value selects Opsi "D"
		    // with two-column entry.
		    if (WebsetControl.GetValset(base.GetAdapter(), "treerek").Equals("Y"))
			{
				Opsi="H";
				p.EntryStyle=EntryStyleType.Page;
			}
			else 
			{
				Opsi="D";
				p.EntryStyle=EntryStyleType.TwoColumns;
			}

			return p;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection objColumns = new DataControlFieldCollection();
			objColumns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 12));
			objColumns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			return objColumns;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow entries = new HashTableofParameterRow();
            entries.Add(ParameterRowValid49.GetRowLookupMatangb(page, this, true));
			entries.Add(ParameterRowValid49.GetRowLookupMatangblak(page, this, false));
			return entries;
		}
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			// Reflection lets any BaseBO with string properties named Mtgkey and Type act as the
			// parent. A missing property makes GetProperty return null, so the GetValue call
			// throws NullReferenceException. A non-string value fails the cast.
			Mtgkeylak = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
			Typeparent = (string)bo.GetType().GetProperty("Type").GetValue(bo, null);
		}


		#endregion
	}
}
