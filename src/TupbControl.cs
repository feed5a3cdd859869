/*
 * Maintains closing-setting rows that tie an account Mtgkey to the parent's Notutup and to a
 * Kdpers code. SetFilterKey copies Notutup from a parent JurtupControl and sets Kdpers to the
 * opposite of the parent's code. Insert reads the entry style from GetProperties. For the ribbon
 * lookup it inserts directly. Otherwise it takes Mtgkey from Parameter.Key and rethrows insert
 * failures only for keys whose second part is "D". The entry form offers an account lookup and a
 * Kdpers combo filled from PersaccControl.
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
    public class TupbControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
		private string _Kdpers;
		private string _Nmpers;
		private string _Mtgkey;
		private string _Nmtutup;
		private string _Notutup;
		private string _Uraian;
		private string _Kdper;
		private string _Mtglevel;
		private string _Nmper;
		private string _Statusrek;
		private string _Type;
		public string Kdpers
		{
			get { return _Kdpers; }
			set { _Kdpers = value;}
		}
		
		public string Nmpers
		{
			get { return _Nmpers; }
			set { _Nmpers = value;}
		}
		
		public string Mtgkey
		{
			get { return _Mtgkey; }
			set { _Mtgkey = value;}
		}
		
		public string Nmtutup
		{
			get { return _Nmtutup; }
			set { _Nmtutup = value;}
		}
		
		public string Notutup
		{
			get { return _Notutup; }
			set { _Notutup = value;}
		}
		
		public string Uraian
		{
			get { return _Uraian; }
			set { _Uraian = value;}
		}
		
		public string Kdper
		{
			get { return _Kdper; }
			set { _Kdper = value;}
		}
		
		public string Mtglevel
		{
			get { return _Mtglevel; }
			set { _Mtglevel = value;}
		}
		
		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value;}
		}
		
		public string Statusrek
		{
			get { return _Statusrek; }
			set { _Statusrek = value;}
		}
		
		public string Type
		{
			get { return _Type; }
			set { _Type = value;}
		}
		
        public new void Insert(string label)
        {
        	if (((ViewListProperties)GetProperties()).EntryStyle == (int)ENTRYPAGESTYLE.RIBBON_LOOK_UP)
        	{
		        base.Insert(label);
        		return;
        	}

            // Example: key "45-D" sets Mtgkey to "45", and any insert failure is rethrown. With
            // "45-H" a failure is ignored and Insert returns normally. key[1] is read only when
            // the insert fails, so a key without '-' then raises IndexOutOfRangeException from
            // inside the catch.
            string[] key = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            Mtgkey = key[0];
            try
            {
                base.Insert(label);
            }
            catch(Exception e)
            {
                if(key[1].Trim().Equals("D")) //yg hrs diubah hnya detil,karena Notutup tdk boleh diubah
                    throw e;
            }
        }

        #region IDataControlUIEntry Members

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "PENGATURAN - Set Penutup";
            properties.TitleList = "Set Penutup Pembiayaan";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new String[] { "Mtgkey" };
            // Notutup is filled by SetFilterKey from the parent rather than edited on the form.
            properties.ReadOnlyFields = new string[] { "Notutup" };
            // ForceDelete is switched on for this list together with the three TitleLinks captions
            // below.
            properties.ForceDelete = true;
            properties.WidthForm = "80%";
            properties.ModeGrid = (int)MODEGRID.LOOKUP;
            properties.ModePage = (int)MODEPAGE.VIEW_ENTRY_FILTER_SAVE_CANCEL;
            properties.TitleLinks = new String[] { "Pendapatan", "Belanja", "Pembiayaan" };
            properties.EntryStyle = (int)ENTRYPAGESTYLE.RIBBON_LOOK_UP;
            return properties;
        }
        #region Use this when overridden

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 12));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nmpers=Normal Rek", typeof(string),10,HorizontalAlign.Center));
            return columns;
        }
		
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entry = new HashTableofParameterRow();

            entry.Add(ParameterRowValid49.GetRowLookupMatangTupb(page, this, false));
            // The combo uses Kdpers as its value and Nmpers as its text, and its rows come from
            // PersaccControl.GetList on a fresh PersaccControl.
            entry.Add(new ParameterRow("Kdpers=Normal Rek", PARAMETERROWTYPE.COMBO, PersaccControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95));

            return entry;
        }
		
		
        /// <summary>
        /// The parent must be a JurtupControl, or the cast throws InvalidCastException. Kdpers is
        /// the reverse of the parent's code: "D" gives "K", while "K", null or any other value
        /// gives "D".
        /// </summary>
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            Notutup = ((JurtupControl)(object)bo).Notutup;
            Kdpers = ((JurtupControl)(object)bo).Kdpers == "D" ? "K" : "D";
        }
        #endregion
        #endregion
    }
}
