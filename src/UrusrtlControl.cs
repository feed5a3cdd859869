/*
 * Lists accounts per unit under the heading "Belanja Tidak Langsung", keyed by Unitkey together
 * with Mtgkey. It implements the plain IDataControlUI rather than the entry interface. Its
 * SetPageKey, SetFilterKey and SetPrimaryKey do nothing, and Mtgkey is filled in Insert from the
 * first '-' separated part of Parameter.Key. The row is then passed to the base class. The Urusan
 * lookup is the page filter.
 */
using System;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class UrusrtlControl : BaseDataControlUI, IDataControlUI
    {
		private string _Mtgkey;
		private string _Kdper;
		private string _Nmper;
		private string _Type;
		private string _Unitkey;
		private string _Kdunit;
		private string _Nmunit;
		
		public string Mtgkey
		{
			get { return _Mtgkey; }
			set { _Mtgkey = value;}
		}
		
		public string Kdper
		{
			get { return _Kdper; }
			set { _Kdper = value;}
		}
		
		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value;}
		}
		
		public string Type
		{
			get { return _Type; }
			set { _Type = value;}
		}
		
		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value;}
		}
		
		public string Kdunit
		{
			get { return _Kdunit; }
			set { _Kdunit = value;}
		}
		
		public string Nmunit
		{
			get { return _Nmunit; }
			set { _Nmunit = value;}
		}
		
        public new void Insert(string label)
        {
            // Only key[0] is used. Example: "5.2.1-D" gives Mtgkey "5.2.1". An empty key, or one
            // made only of '-', leaves the array empty, so key[0] throws IndexOutOfRangeException.
            string[] key = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = key[0];
            base.Insert(label);
        }

        #region IDataControlUI Members

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK - Urusrtl";
            properties.TitleList = "Belanja Tidak Langsung";
            properties.TitleFilter = "Urusan";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            // Unitkey and Mtgkey together identify a row, so the same account may appear under
            // several units.
            properties.PrimaryKeys = new String[] {"Unitkey", "Mtgkey" };
            properties.ModeGrid = (int)MODEGRID.LOOKUP;
            properties.ModePage = (int)MODEPAGE.VIEW_ENTRY_FILTER_SAVE_CANCEL;
            properties.EntryStyle = (int)ENTRYPAGESTYLE.TABULATION;
            properties.WidthForm = "95%";
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 20));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string), 70));
            
            return columns;
        }

        /// <summary>
        /// This is declared `new` and hides the base GetFilters. Unlike the lookup in MpgrmControl,
        /// this Urusan lookup is not marked as allowing empty input.
        /// </summary>
        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();

            filters.Add(ParameterRowValid49.GetRowLookupUrusan(page, this, false, true));

            return filters;
        }

        /// <summary>
        /// These three methods stay empty, so this control adds no key handling of its own to the
        /// base class.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
        }

        public void SetFilterKey(BaseBO bo)
        {
        }

        public void SetPrimaryKey()
        {
        }
        #endregion
	}
}
