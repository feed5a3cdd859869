/*
 * Links a detail-level account to a parent account record. SetFilterKey pulls the parent's Mtgkey
 * and Type by reflection into Mtgkeykdp and Typeparent. Insert takes Mtgkeybm from the selected
 * parameter key, and both the parent and that account must be at level "D" for the row to be
 * saved. The pair Mtgkeykdp and Mtgkeybm forms the primary key, and the "treerek" setting read in
 * GetProperties picks Opsi and the entry layout.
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
	public class SetkdpControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		#region Property

		private string _Mtgkeykdp;
		private string _Mtgkeybm;
		private string _Kdper;
		private string _Nmper;
		private string _Typeparent;
		private string _Opsi;

		public string Mtgkeykdp
		{
			get { return this._Mtgkeykdp; }
			set { this._Mtgkeykdp = value; }
		}
		public string Mtgkeybm
		{
			get { return this._Mtgkeybm; }
			set { this._Mtgkeybm = value; }
		}
		public string Kdper
		{
			get { return this._Kdper; }
			set { this._Kdper = value; }
		}
		public string Nmper
		{
			get { return this._Nmper; }
			set { this._Nmper = value; }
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
		public IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			p.TitlePage = "Rekening Belanja Modal";
			p.TitleList = "Rekening Belanja Modal";
			p.TitleFilter = "Pilih parameter di bawah ini ";

			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";

			p.FindFields = new string[2] { "Kode", "Uraian" };
			p.PrimaryKeys = new string[2] { "Mtgkeykdp", "Mtgkeybm" };
		    p.ReadOnlyFields = new string[2] { "Mtgkeykdp", "Typeparent" };

			p.WidthForm = "75%";
			p.PageSize = 20;

			// "Y" gives Opsi "H" and page entry, and any other value gives Opsi "D" and two-column
			// entry.
			if (WebsetControl.GetValset(base.GetAdapter(), "treerek").Equals("Y"))
			{
                Opsi = "H";
				p.EntryStyle = EntryStyleType.Page;
			}
			else 
			{
				Opsi="D";
				p.EntryStyle = EntryStyleType.TwoColumns;
			}
            p.ModeGrid = ModeGridType.CRUD;
            p.ModePage = ModePageType.New_Cancel;
            return p;
		}


		public void SetPageKey(HttpContext page)
		{
		}

		public void SetPrimaryKey()
		{
		}
		public void Insert(string label)
		{
			// Typeparent is null until SetFilterKey runs, in which case Trim throws. A parent
			// whose level is not "D" is rejected before the key is examined.
			if (Typeparent.Trim() == "D")
			{
				// For example, key "123-D" splits to ["123","D"] and sets Mtgkeybm to "123". A key
				// lacking the "-level" part throws IndexOutOfRangeException at kunci[1].
				string[] kunci = base.Parameter.Key.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
				if (kunci[1].Trim().Equals("D"))
				{
					Mtgkeybm = kunci[0];
					base.Insert(label);
				}
				else
                    throw new Exception("Rekening yang anda pilih bukan rincian obyek!");				
			}
			else
				throw new Exception("Mapping hanya bisa pada level rincian!");
		}
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			// Properties are read by name, so bo needs string properties Mtgkey and Type. If one
			// is missing, GetProperty returns null and the GetValue call throws
			// NullReferenceException.
			Mtgkeykdp = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
			Typeparent = (string)bo.GetType().GetProperty("Type").GetValue(bo, null);
		}

		#endregion

		#region IDataControlUI Members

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
			entries.Add(new ParameterRowTextBox(page, this, "Mtgkeykdp", false, 30), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Mtgkeybm", false, 30), 1);
			return entries;
		}

		#endregion
	}
}
