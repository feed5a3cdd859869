/*
 * Entry control for the rows keyed by Idfung, each holding a code Kdfung and a description Nmfung.
 * Insert assigns a fresh Idfung from NextkeyControl and calls BaseDataControlUIEntry.GetNoUrut for
 * Kdfung. It then checks that no stored row already uses the code before deferring to the base
 * insert. Whether the current adapter belongs to the standard group decides the page and grid
 * modes, whether the code column is a link, and whether Nmfung is force-editable.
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
	public class FungsiControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdfung;
		private string _Nmfung;
		private string _Idfung;

		public string Kdfung
		{
			get { return this._Kdfung; }
			set { this._Kdfung = value; }
		}

		public string Nmfung
		{
			get { return this._Nmfung; }
			set { this._Nmfung = value; }
		}

		public string Idfung
		{
			get { return this._Idfung; }
			set { this._Idfung = value; }
		}

		#region Validasi
		private bool ValidateKdfung()
		{
			return isUnikKdfung();
		}

		/// <summary>
		/// Runs the Kdfung statement on a fresh instance carrying this code; any returned row means
		/// the code is taken, and an exception is thrown. If the query itself throws, the error is
		/// swallowed and lOk stays true, so the insert goes ahead.
		/// </summary>
		private bool isUnikKdfung()
		{
			bool lOk = true;

			FungsiControl _cDaftbkups = new FungsiControl();

			_cDaftbkups.Kdfung = Kdfung;
			try
			{
				IList lstSetups = _cDaftbkups.View("Kdfung");

				lOk = (lstSetups.Count == 0);
			}
			catch (Exception)
			{
			}

			if (!lOk)
			{
				throw new Exception("Kode Fungsi harus unik!");
			}

			return lOk;
		}
		#endregion
		public void Insert(string label)
		{
			// The key and code are set before the uniqueness check because that check reads
			// Kdfung.
			this.Idfung = NextkeyControl.GetNextkey(this);

			BaseDataControlUIEntry.GetNoUrut(this, "Kdfung", 2);
			ValidateKdfung();
			base.Insert(label);
		}

		#region IDataControlTreeViewEntry Members
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "DAFTAR - Fungsi";
			properties.TitleList = "Fungsi";
			properties.TitleFilter = "";


			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";

			properties.FindFields = new string[] { "Kode", "Uraian" };
			properties.PrimaryKeys = new string[] { "Idfung"};
			properties.ReadOnlyFields = new string[] { };
			properties.WidthForm = "50%";
			properties.PageSize = 11;

			// Standard-group adapters get mode 0 for both page and grid; all others get page mode
			// 23 and grid mode 2.
			if (Utility49.IsStandarGroup(this.GetAdapter()))
			{
				properties.ModePage = 0;
				properties.ModeGrid = 0;
			}
			else
			{
				properties.ModePage = 23;
				properties.ModeGrid = 2;
			}

			return properties;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection lstColumns = new DataControlFieldCollection();

			// Only non-standard groups get a clickable code link; the standard group shows the
			// code as centered text.
			if (Utility49.IsStandarGroup(this.GetAdapter()))
			{
				lstColumns.Add(Fields.GetTextBoundField("Kdfung=Kode", typeof(string), 10, HorizontalAlign.Center));
			}
			else
			{
				lstColumns.Add(Fields.GetLinkBoundField("Kdfung=Kode", typeof(string), 10));
			}
			
			lstColumns.Add(Fields.GetTextBoundField("Nmfung=Uraian", typeof(string)));

			return lstColumns;
		}

		/// <summary>
		/// lOk is always true here, so this only calls GetNoUrut for Kdfung, and any exception from
		/// it is discarded.
		/// </summary>
		public void SetPrimaryKey()
		{
			try
			{
				bool lOk = true;

				if (lOk)
				{
					BaseDataControlUIEntry.GetNoUrut(this, "Kdfung", 2);
				}
			}
			catch (Exception)
			{}
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			// Nmfung is forced editable only outside the standard group.
			bool lForceEdit = !Utility49.IsStandarGroup(this.GetAdapter());

			HashTableofParameterRow hashtable = new HashTableofParameterRow();
			hashtable.Add(new ParameterRowTextBox(page, (IDataControl)this, "Kdfung=Kode", false, 20));
			hashtable.Add(new ParameterRowMemo(page, (IDataControl)this, "Nmfung=Uraian", lForceEdit, 0));

			return hashtable;
		}
		#endregion
	}
}
