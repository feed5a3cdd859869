/*
 * Describes a bank record for a list-and-form screen, with six string fields, the grid columns,
 * the search fields and the entry form built from them. Field names follow a "Property=Caption"
 * pattern, so FindFields lists captions such as "Kode" while PrimaryKeys names the property
 * Kdbank. Insert and SetPrimaryKey both run GetNoUrut on Kdbank before anything else, so the key
 * is produced on the object. The Kode entry box is passed false where the other rows pass true.
 */
using System;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class DaftbankControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
        private string _Akbank;
		public string Akbank
		{
			get { return _Akbank; }
			set { _Akbank = value; }
		}

        private string _Alamat;
		public string Alamat
		{
			get { return _Alamat; }
			set { _Alamat = value; }
		}
		
        private string _Cabang;
		public string Cabang
		{
			get { return _Cabang; }
			set { _Cabang = value; }
		}
		
        private string _Kdbank;
		public string Kdbank
		{
			get { return _Kdbank; }
			set { _Kdbank = value; }
		}
		
        private string _Nmbank;
		public string Nmbank
		{
			get { return _Nmbank; }
			set { _Nmbank = value; }
		}
		
        private string _Telepon;
		public string Telepon
		{
			get { return _Telepon; }
			set { _Telepon = value; }
		}
		
        public void Insert(string label)
        {
            // GetNoUrut runs before base.Insert, so any value it writes into Kdbank is already on
            // the object when the base insert uses it. SetPrimaryKey makes the same call with the
            // same arguments.
            GetNoUrut(this, "Kdbank", 2);
            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            // The cast assumes the base returns a ViewListProperties; any other type throws
            // InvalidCastException here.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "DAFTAR - BANK";
            prop.TitleList = "BANK";
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            // These are the captions from GetColumns, not property names; for example, "Akronim"
            // matches the Akbank column.
            prop.FindFields = new string[] { "Kode", "Nama", "Akronim", "Cabang", "Telepon"};
            prop.PrimaryKeys = new string[] { "Kdbank" };
            prop.ReadOnlyFields = new string[] { };
            prop.WidthForm = "75%";
            prop.ModeGrid = (int)ViewModeGrid.FindViewUpdateDelete_Print;
            prop.ModePage = (int)ViewModePage.None;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection retval = new DataControlFieldCollection();
            retval.Add(Fields.GetTextBoundField("Kdbank=Kode", typeof(string), 10, HorizontalAlign.Center));
            retval.Add(Fields.GetTextBoundField("Nmbank=Nama", typeof(string), 30));
            retval.Add(Fields.GetTextBoundField("Akbank=Akronim", typeof(string), 15));
            retval.Add(Fields.GetTextBoundField("Cabang=Cabang", typeof(string)));
            retval.Add(Fields.GetTextBoundField("Telepon=Telepon", typeof(string),15));
            return retval;
        }

        public void SetPrimaryKey()
        {
            // Any exception from GetNoUrut is discarded, and Kdbank keeps whatever value it held.
            try
            {
                if (true)
                {
                    GetNoUrut(this, "Kdbank", 2);
                }
            }
            catch (Exception) { }
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow retval = new HashTableofParameterRow();
            retval.Add(new ParameterRowTextBox(page, this, "Kdbank=Kode", false, 20));
            retval.Add(new ParameterRowTextBox(page, this, "Nmbank=Nama", true));
            retval.Add(new ParameterRowTextBox(page, this, "Akbank=Akronim Bank", true));
            // Alamat appears only here, as a memo row; it is not a grid column or a search field.
            // It and the last two rows accept empty input, while the Nama and Akronim rows do not
            // call SetAllowEmpty.
            retval.Add(new ParameterRowMemo(page, this, "Alamat=Alamat", true).SetAllowEmpty(true));
            retval.Add(new ParameterRowTextBox(page, this, "Cabang=Cabang", true, 50).SetAllowEmpty(true));
            retval.Add(new ParameterRowTextBox(page, this, "Telepon=Telepon", true, 50).SetAllowEmpty(true));
            return retval;
        }
    }
}
