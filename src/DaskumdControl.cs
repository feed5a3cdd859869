/*
 * Edits rows that attach accounts to a parent DaskumControl record. SetFilterKey stores the parent
 * object in _cDaskum, and the Kddaskum property reads and writes straight through to it, so that
 * key lives on the parent object rather than here. Insert takes the account from the selected
 * parameter key and saves only when that key marks level "D". The grid shows code and name, and
 * the entry form holds code, name and detail text.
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
	public class DaskumdControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		#region Property

        /// <summary>
        /// Holds the parent record and is replaced by SetFilterKey. Kddaskum has no field of its
        /// own and always reflects this object.
        /// </summary>
        protected DaskumControl _cDaskum = new DaskumControl();
		private string _Isidaskum;
		private string _Nodaskum;
		private string _Kdkhusus;
		private string _Kdper;
		private string _Mtgkey;
		private string _Mtglevel;
		private string _Nmper;
		private string _Type;
		private string _Uraidaskum;

		public string Isidaskum
		{
			get { return this._Isidaskum; }
			set { this._Isidaskum = value; }
		}

        public string Kddaskum
        {
            get { return _cDaskum.Kddaskum; }
            set { _cDaskum.Kddaskum = value; }
        }
        
        public string Nodaskum
		{
			get { return this._Nodaskum; }
			set { this._Nodaskum = value; }
		}
		public string Kdkhusus
		{
			get { return this._Kdkhusus; }
			set { this._Kdkhusus = value; }
		}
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
		public string Mtglevel
		{
			get { return this._Mtglevel; }
			set { this._Mtglevel = value; }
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
		public string Uraidaskum
		{
			get { return this._Uraidaskum; }
			set { this._Uraidaskum = value; }
		}
		

		#endregion

		#region IDataControlUIEntry Members
		public void Insert(string label)
		{
			// The key is expected as "account-level". For example, "123-D" splits to ["123","D"]
			// and sets Mtgkey to "123". A key without a second non-empty part makes kunci[1] throw
			// IndexOutOfRangeException before the level check runs.
			string[] kunci = base.Parameter.Key.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
			// Any level other than "D" aborts the insert with the exception below, and base.Insert
			// is never reached.
			if (kunci[1].Trim().Equals("D"))
			{
				Mtgkey = kunci[0];
				base.Insert(label);
			}
			else
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
		}

		public IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			p.TitlePage = "PENGATURAN - Dasar Hukum";
			p.TitleList = "Rekening";
			p.TitleFilter = "";

			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";

			p.FindFields = new string[2] { "Kode", "Uraian" };
			// Mtgkey together with Kddaskum identify a row, and Kddaskum is the value held by the
			// parent object.
			p.PrimaryKeys = new string[] { "Mtgkey", "Kddaskum" };
		    p.ReadOnlyFields = new string[1] { "Kddaskum" };

			p.WidthForm = "80%";

			p.ModeGrid=ModeGridType.CRUD;
		    p.ModePage = ModePageType.FormatPending;
		    p.TitleLinks = new[] {"Pendapatan", "Belanja", "Pembiayaan"};
		    p.EntryStyle=EntryStyleType.Page;

			return p;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection objColumns = new DataControlFieldCollection();
			objColumns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string),12));
			objColumns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			return objColumns;
		}
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            // If bo is not a DaskumControl, the cast exception is caught and discarded, so
            // _cDaskum keeps whatever object it held before.
            try
            {
                _cDaskum = (DaskumControl)(object)bo;
            }
            catch (Exception)
            {
            }
        }
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow entries = new HashTableofParameterRow();
			entries.Add(new ParameterRowTextBox(page, this, "Kdper=Kode", true, 25));
			entries.Add(new ParameterRowTextBox(page, this, "Nmper=Uraian", true));
			entries.Add(new ParameterRowTextBox(page, this, "Uraidaskum=Detail", true));
			return entries;
		}
		#endregion
	}
}
