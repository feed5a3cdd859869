/*
 * Edits rows tied to an account, where Kddaskum is read from and written to an embedded
 * DaskumControl rather than a local field. SetFilterKey replaces that embedded control with the
 * filter object from the parent screen, so Kddaskum follows the selected parent. Insert takes
 * Mtgkey from the selected key and refuses the insert unless the key's second segment is "D". The
 * grid shows Kdper and Nmper, while the primary keys are Mtgkey and Kddaskum.
 */
using System;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class DaskumbControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
        /// <summary>
        /// Starts as a fresh DaskumControl so Kddaskum can be read before SetFilterKey runs. After
        /// that call it is the filter object itself, so setting Kddaskum writes through to that
        /// object.
        /// </summary>
        protected DaskumControl _cDaskum=new DaskumControl();
        private string _Isidaskum;
		public string Isidaskum
		{
			get { return _Isidaskum; }
			set { _Isidaskum = value; }
		}
		
		public string Kddaskum
		{
			get { return this._cDaskum.Kddaskum; }
			set { this._cDaskum.Kddaskum = value; }
		}

        private string _Nodaskum;
		public string Nodaskum
		{
			get { return _Nodaskum; }
			set { _Nodaskum = value; }
		}
		
        private string _Kdkhusus;
		public string Kdkhusus
		{
			get { return _Kdkhusus; }
			set { _Kdkhusus = value; }
		}
		
        private string _Kdper;
		public string Kdper
		{
			get { return _Kdper; }
			set { _Kdper = value; }
		}
		
        private string _Mtgkey;
		public string Mtgkey
		{
			get { return _Mtgkey; }
			set { _Mtgkey = value; }
		}
		
        private string _Mtglevel;
		public string Mtglevel
		{
			get { return _Mtglevel; }
			set { _Mtglevel = value; }
		}
		
        private string _Nmper;
		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value; }
		}
		
        private string _Type;
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		
        private string _Uraidaskum;
		public string Uraidaskum
		{
			get { return _Uraidaskum; }
			set { _Uraidaskum = value; }
		}
		

        public void Insert(string label)
        {
            // Parameter.Key is split on "-" with empty segments dropped. For example, "5123-D"
            // gives ["5123", "D"], and Mtgkey becomes "5123"; "5123-H" reaches the throw below.
            string[] tmp = Parameter.Key.Split(new string[]{"-"}, StringSplitOptions.RemoveEmptyEntries);
            // A key with no second segment, such as "5123", throws IndexOutOfRangeException here
            // before the "D" test runs.
            if (tmp[1].Trim().Equals("D"))
            {
                this.Mtgkey = tmp[0];
            }
            else 
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
            // base.Insert runs only after Mtgkey is set, so the inserted row carries the account
            // part of Parameter.Key.
            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "PENGATURAN - Dasar Hukum";
            prop.TitleList = "Rekening";
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] {"Kode", "Uraian"};
			// Kddaskum is part of the key yet read-only in the form, because its value comes from
			// the parent control set in SetFilterKey.
			prop.PrimaryKeys = new string[] {"Mtgkey","Kddaskum"};
            prop.ReadOnlyFields = new string[] { "Kddaskum" };
            prop.WidthForm = "80%";
            prop.ModeGrid = (int)ViewModeGrid.ViewUpdateDelete;
            prop.ModePage = (int)ViewModePage.None;
            prop.TitleLinks = new string[] { "Pendapatan", "Belanja", "Pembiayaan" };
            prop.EntryStyle = 4;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection retval = new DataControlFieldCollection();
            retval.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 12));
            retval.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            return retval;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // base.SetFilterKey runs first. If bo is not a DaskumControl, the cast throws, the
            // exception is discarded and the previous embedded control stays in place.
            base.SetFilterKey(bo);
            try
            {
                this._cDaskum = (DaskumControl)bo;
            }
            catch (Exception) { }
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow retval = new HashTableofParameterRow();
            // Entry rows use bare property names with no "=Caption" part, unlike the other
            // controls in this namespace.
            retval.Add(new ParameterRowTextBox(page, this, "Kddaskum", true), 1);
            retval.Add(new ParameterRowTextBox(page, this, "Mtgkey", true), 2);
            retval.Add(new ParameterRowTextBox(page, this, "Uraidaskum", true), 3);
            return retval;
        }
    }
}
