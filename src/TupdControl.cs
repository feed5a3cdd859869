/*
 * Holds one account line of a closing set keyed by Notutup, filtered from a JurtupControl parent.
 * SetFilterKey copies the parent's number and sets the opposite normal side. GetEntries offers an
 * account lookup and a position list. Insert either saves the bound values as they are or, for
 * other entry styles, first takes the account key from the lookup.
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
	public class TupdControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdpers;
		private string _Nmpers;
		private string _Mtgkey;
		private string _Nmtutup;
		private string _Notutup;
		private string _Uraian;
		private string _Kdper;
		private string _Nmper;
		private string _Type;

		public string Kdpers
		{
			set { _Kdpers = value; }
			get { return _Kdpers; }
		}

		public string Nmpers
		{
			set { _Nmpers = value; }
			get { return _Nmpers; }
		}

		public string Mtgkey
		{
			set { _Mtgkey = value; }
			get { return _Mtgkey; }
		}

		public string Nmtutup
		{
			set { _Nmtutup = value; }
			get { return _Nmtutup; }
		}

		public string Notutup
		{
			set { _Notutup = value; }
			get { return _Notutup; }
		}

		public string Uraian
		{
			set { _Uraian = value; }
			get { return _Uraian; }
		}

		public string Kdper
		{
			set { _Kdper = value; }
			get { return _Kdper; }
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

		public new void Insert(string label)
		{
			// Entry style 1 inserts the bound values unchanged; any other style first derives
			// Mtgkey from the lookup key.
			if (((ViewListProperties)GetProperties()).EntryStyle == 1)
			{
				base.Insert(label);
			}
			else
			{
				string key= Parameter.Key;
				char[] separator;
                separator = new char[] { '-' };
				string[] keys= key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
				// With key "1234-D", Mtgkey becomes "1234". keys[1] is read only inside the catch,
				// so a key without a second part throws only when the insert fails.
				Mtgkey = keys[0];
				try
				{
					base.Insert(label);
				}
				catch (Exception ex)
				{
					// Insert failures are rethrown only when the key's second part is "D"; for any
					// other account the error is dropped.
					if (keys[1].Trim().Equals("D"))
						throw ex;
				}
			}
		}

		public new IProperties GetProperties()
		{
		    ViewListProperties entry= (ViewListProperties)base.GetProperties();
			entry.TitlePage = "PENGATURAN - Set Penutup";
			entry.TitleList = "Set Penutup Pendapatan";
			entry.TitleFilter = "";
			entry.StatementLabelForDeleteList = "";
			entry.StatementLabelForLoadList = "PK";
			entry.StatementLabelForSaveList = "";
			entry.StatementLabelForViewList = "All";
			entry.FindFields = new string[] { "Kode", "Uraian" };
			entry.PrimaryKeys = new string[] { "Mtgkey" };
			entry.ReadOnlyFields = new string[] { "Notutup" };
			entry.ForceDelete = true;
			entry.WidthForm = "80%";
			entry.ModeGrid = 2;
			entry.ModePage = 0x17;
			entry.TitleLinks = new string[] { "Pendapatan", "Belanja", "Pembiayaan" };
			// EntryStyle is fixed at 1 here, and Insert reads it to choose its path.
			entry.EntryStyle = 1;
			entry.ForceDelete = true;
			return entry;
		}

		public override DataControlFieldCollection GetColumns()
		{
		    DataControlFieldCollection columnsEntry= new DataControlFieldCollection();
			// Kdper is shown as a link column, while the name and normal side are plain text.
			columnsEntry.Add(Fields.GetLinkBoundField("Kdper=Rek", typeof(string), 12));
			columnsEntry.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			columnsEntry.Add(Fields.GetTextBoundField("Nmpers=Normal Rek", typeof(string), 10, HorizontalAlign.Center));
			return columnsEntry;
		}

		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			Notutup = ((JurtupControl)bo).Notutup;
			// Kdpers takes the side opposite the parent's: "D" gives "K", and "K", null or any
			// other value gives "D".
			Kdpers = (((JurtupControl)bo).Kdpers == "D") ? "K" : "D";
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow arits= new HashTableofParameterRow();
			arits.Add(ParameterRowValid49.GetRowLookupMatangTupd(page, this, false));
			// The Kdpers choices come from PersaccControl, the same list RbmdetControl uses.
			arits.Add(new ParameterRow("Kdpers=Normal Rek", 14, BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95));
			return arits;
		}
	}
}
