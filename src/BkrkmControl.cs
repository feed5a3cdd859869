/*
 * Backs a list-and-entry page for records keyed by Unitkey and Nobk, and behaves differently
 * depending on whether the request id starts with "50302". On that path, Update saves with an
 * empty statement label, and Delete removes a record only while Tglvalid is unset. On any other
 * path, Update saves under "Tglvalid", but only after two checks: ValidateValue must find the
 * detail lines balanced, and Tglvalid must not be before Tglbk. On that path Delete saves under
 * "Draft" instead of deleting. GetProperties, GetColumns, GetFilters and GetEntries describe the
 * grid, filter and form for the page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class BkrkmControl : BaseDataControlUIEntry
	{
		/// <summary>
		/// Starts at today's date, so Insert compares Tglbk against today unless a caller sets
		/// Tglbkuskpd first.
		/// </summary>
		private DateTime _Tglbkuskpd = DateTime.Today;

		private string _Nmunit;

		private string _Kdunit;

		private string _Nobkuskpd;

		/// <summary>
		/// default(DateTime), which is DateTime.MinValue, marks a record with no Tglvalid. On the
		/// "50302" path Delete deletes only while this value is still in place.
		/// </summary>
		private DateTime _Tglvalid = default(DateTime);

		private string _Unitkey;

		private string _Uraian;

		private string _Nobk;

		private DateTime _Tglbk = DateTime.Today;

		public DateTime Tglbkuskpd
		{
			get
			{
				return this._Tglbkuskpd;
			}
			set
			{
				this._Tglbkuskpd = value;
			}
		}

		public string Nmunit
		{
			get
			{
				return this._Nmunit;
			}
			set
			{
				this._Nmunit = value;
			}
		}

		public string Kdunit
		{
			get
			{
				return this._Kdunit;
			}
			set
			{
				this._Kdunit = value;
			}
		}

		public string Nobkuskpd
		{
			get
			{
				return this._Nobkuskpd;
			}
			set
			{
				this._Nobkuskpd = value;
			}
		}

		public DateTime Tglvalid
		{
			get
			{
				return this._Tglvalid;
			}
			set
			{
				this._Tglvalid = value;
			}
		}

		public string Unitkey
		{
			get
			{
				return this._Unitkey;
			}
			set
			{
				this._Unitkey = value;
			}
		}

		public string Uraian
		{
			get
			{
				return this._Uraian;
			}
			set
			{
				this._Uraian = value;
			}
		}

		public string Nobk
		{
			get
			{
				return this._Nobk;
			}
			set
			{
				this._Nobk = value;
			}
		}

		public DateTime Tglbk
		{
			get
			{
				return this._Tglbk;
			}
			set
			{
				this._Tglbk = value;
			}
		}

		/// <summary>
		/// Rejects the insert when Tglbk is earlier than Tglbkuskpd. Equal dates pass, as with both
		/// fields left at their default of today.
		/// </summary>
		public new void Insert(string label)
		{
			if (this.Tglbk < this.Tglbkuskpd)
			{
				throw new Exception("Tanggal bukti kolorari tidak boleh melebihi tanggal BKU!");
			}
			base.Insert(label);
		}

		/// <summary>
		/// The statement label passed to base.Update comes from the request id: empty on the
		/// "50302" path and "Tglvalid" otherwise. The request must carry an id, because StartsWith
		/// is called on it directly.
		/// </summary>
		public new int Update(string label)
		{
			string source = "";
			if (base.GetAdapter().Request["id"].StartsWith("50302"))
			{
				source = "";
			}
			else
			{
				// The balance check runs before the date check, so an unbalanced record reports
				// the balance error even when its dates are also out of order.
				Exception ex = this.ValidateValue(base.GetAdapter());
				if (ex != null)
				{
					throw ex;
				}
				// A Tglvalid equal to Tglbk passes. A Tglvalid left at default(DateTime) is
				// earlier than any real Tglbk and fails here.
				if (this.Tglvalid < this.Tglbk)
				{
					throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal bukti!");
				}
				source = "Tglvalid";
			}
			return base.Update(source);
		}

		/// <summary>
		/// Off the "50302" path nothing is removed: the record is saved with the "Draft" statement
		/// label and the affected-row count is returned.
		/// </summary>
		public new int Delete(string label)
		{
			if (!base.GetAdapter().Request["id"].StartsWith("50302"))
			{
				return base.Update("Draft");
			}
			if (this.Tglvalid == default(DateTime))
			{
				return base.Delete(label);
			}
			throw new Exception("Sudah disahkan! Batalkan Tanggal Valid terlebih dahulu sebelum dihapus!");
		}

		public new IProperties GetProperties()
		{
			// Starts from the base properties and overwrites titles, keys and layout. ModePage is
			// 21 for ids starting with "50302" and 26 otherwise.
			ViewListProperties viewListProperties = (ViewListProperties)base.GetProperties();
			viewListProperties.TitlePage = "KOROLARI - Penerimaan Kas";
			viewListProperties.TitleList = "Penerimaan Kas";
			viewListProperties.TitleFilter = "Unit Organisasi";
			viewListProperties.StatementLabelForDeleteList = "";
			viewListProperties.StatementLabelForLoadList = "PK";
			viewListProperties.StatementLabelForSaveList = "";
			viewListProperties.StatementLabelForViewList = "All";
			// ValidateValue copies this same key pair onto the detail control to find the record's
			// lines.
			viewListProperties.PrimaryKeys = new string[2]
			{
				"Unitkey",
				"Nobk"
			};
			viewListProperties.FindFields = new string[4]
			{
				"No Buku",
				"Tgl Buku",
				"No BKU",
				"Uraian"
			};
			viewListProperties.ReadOnlyFields = new string[1]
			{
				"Unitkey"
			};
			viewListProperties.WidthForm = "80%";
			viewListProperties.AllowNulls = new string[1]
			{
				"Uraian"
			};
			viewListProperties.ModeGrid = 6;
			viewListProperties.ModePage = ((!base.GetAdapter().Request["id"].StartsWith("50302")) ? 26 : 21);
			viewListProperties.EntryStyle = EntryStyle.Horizontal;
			viewListProperties.PageSize = 5;
			viewListProperties.ValidatedCol = 2;
			return viewListProperties;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection dataControlFieldCollection = new DataControlFieldCollection();
			dataControlFieldCollection.Add(Fields.GetLinkBoundField("Nobk=No Buku", typeof(string), 20));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Tglbk=Tgl Buku", typeof(DateTime), 12, HorizontalAlign.Center));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Tglvalid=Tgl Valid", typeof(DateTime), 12, HorizontalAlign.Center));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraian=Uraian", typeof(string)));
			return dataControlFieldCollection;
		}

		public new HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow hashTableofParameterRow = new HashTableofParameterRow();
			hashTableofParameterRow.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);
			return hashTableofParameterRow;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			// flag is true on the "50302" path or for a super user. It is passed to both the Tglbk
			// date row and the Uraian memo row.
			bool flag = page.Request["id"].StartsWith("50302") || base.AllowSuperUser;
			HashTableofParameterRow hashTableofParameterRow = new HashTableofParameterRow();
			hashTableofParameterRow.Add(new ParameterRowTextBox(page, this, "Nobk=No Buku", false, 0));
			hashTableofParameterRow.Add(ParameterRowValid49.GetRowLookupBkusts(page, this, false));
			hashTableofParameterRow.Add(new ParameterRowDate("Tglbk=Tgl Buku", this, flag));
			hashTableofParameterRow.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", flag, 0));
			// The Tglvalid entry appears only off the "50302" path, which is the same path where
			// Update checks and saves Tglvalid.
			if (!page.Request["id"].StartsWith("50302"))
			{
				hashTableofParameterRow.Add(new ParameterRowDate("Tglvalid=Tanggal Jurnal", this));
			}
			return hashTableofParameterRow;
		}

		/// <summary>
		/// Returns an exception rather than throwing it; Update does the throwing. Lines come from
		/// BkrkmdetControl.View("All") using this record's Unitkey and Nobk. Each row is read by
		/// reflection, so it must expose decimal properties named Debet and Kredit.
		/// </summary>
		public new Exception ValidateValue(HttpContext page)
		{
			BkrkmdetControl bkrkmdetControl = new BkrkmdetControl();
			bkrkmdetControl.Unitkey = this.Unitkey;
			bkrkmdetControl.Nobk = this.Nobk;
			bkrkmdetControl.Parameter = new BaseParameter();
			IList list = bkrkmdetControl.View("All");
			decimal num = 0m;
			decimal num2 = 0m;
			for (int i = 0; i < list.Count; i++)
			{
				num += (decimal)list[i].GetType().GetProperty("Debet").GetValue(list[i], null);
				num2 += (decimal)list[i].GetType().GetProperty("Kredit").GetValue(list[i], null);
			}
			// Example: debits of 100 and 50 against one credit of 150 give 150 == 150 and pass. No
			// lines at all give 0 == 0 and also pass.
			if (num == num2)
			{
				return null;
			}
			return new Exception("Transaksi non kas belum balance. Tidak bisa dijurnal!");
		}
	}
}
