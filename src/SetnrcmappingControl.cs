/*
 * Stores pairs of Mtgkeyaset and Mtgkeyhutang, which together form the primary key, under the
 * heading "Rekening Utang". SetFilterKey must run before Insert: it copies the parent's Mtgkey
 * into Mtgkeyaset and its Type into Typeparent. Insert rejects any parent whose Typeparent is not
 * "D". Insert then takes Mtgkeyhutang from Parameter.Key, and only when that key's second part is
 * "D". GetProperties also sets Opsi, choosing a tree dialog or a tabulated form from the "treerek"
 * setting.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SetnrcmappingControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
		private string _Mtgkeyaset;
		private string _Mtgkeyhutang;
		private string _Kdper;
		private string _Nmper;
		private string _Typeparent;
		private string _Opsi;
		public string Mtgkeyaset
		{
			get { return _Mtgkeyaset; }
			set { _Mtgkeyaset = value;}
		}
		
		public string Mtgkeyhutang
		{
			get { return _Mtgkeyhutang; }
			set { _Mtgkeyhutang = value;}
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
		
		public string Typeparent
		{
			get { return _Typeparent; }
			set { _Typeparent = value;}
		}
		
		public string Opsi
		{
			get { return _Opsi; }
			set { _Opsi = value;}
		}
        #region IDataControlUIEntry Members

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Rekening Utang";
            properties.TitleList = "Rekening Utang";
            properties.TitleFilter = "Pilih parameter di bawah ini ";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            // Both keys are hidden entries in GetEntries. Mtgkeyaset comes from SetFilterKey and
            // Mtgkeyhutang from Insert, so the user types neither.
            properties.PrimaryKeys = new String[] { "Mtgkeyaset", "Mtgkeyhutang" };
            properties.ReadOnlyFields = new String[] { "Mtgkeyaset", "Typeparent" };
            properties.WidthForm = "75%";
            properties.PageSize = 20;
            // Opsi is set here as a side effect, so it is only meaningful after GetProperties has
            // run. A "treerek" value of "Y" gives Opsi "H" with a tree dialog; any other value
            // gives "D" with tabulation.
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
            	Opsi = "H";
                properties.EntryStyle = (int)ENTRYPAGESTYLE.RIBBON_DIALOG_TREE;
            }
            else
            {
            	Opsi = "D";
                properties.EntryStyle = (int)ENTRYPAGESTYLE.TABULATION;
            }
            properties.ModeGrid = (int)MODEGRID.LOOKUP;
            properties.ModePage = (int)MODEPAGE.VIEW_ENTRY_FILTER_DELETE;
            return properties;
        }
		
        /// <summary>
        /// This and SetPrimaryKey are empty, so this control adds no page or key setup of its own.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
        }

        public void SetPrimaryKey()
        {
        }

        /// <summary>
        /// Example: with Typeparent "D" and key "210-D", Mtgkeyhutang becomes "210" and the row is
        /// inserted. The key "210-H" throws the "bukan rincian obyek" exception. A key without '-'
        /// makes key[1] throw IndexOutOfRangeException. A null Typeparent throws
        /// NullReferenceException at Trim.
        /// </summary>
        public new void Insert(string label)
        {
            if (Typeparent.Trim() == "D")
            {
                string[] key = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                if(key[1].Trim().Equals("D")){
                    Mtgkeyhutang = key[0];
                    base.Insert(label);
                }else{
                    throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
                }

            }
            else
            {
                throw new Exception("Mapping hanya bisa pada level rincian!");
            }
        }
        #region Use this when overridden

        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            
            // Reflection reads the parent's Mtgkey and Type properties by name. If the parent
            // lacks either one, GetProperty returns null and the GetValue call throws. A value
            // that is not a string makes the cast throw.
            Mtgkeyaset = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo,null);
            Typeparent = (string)bo.GetType().GetProperty("Type").GetValue(bo,null);            
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 12));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));

            return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            // Both keys travel as hidden entries so they are posted back with the row without
            // being shown.
            entries.Add(new ParameterRowTextBox(page, this, "Mtgkeyaset", false, 30), (int)ATTRIBUTGROUPHEADER.HIDDENGROUP);
            entries.Add(new ParameterRowTextBox(page, this, "Mtgkeyhutang", false, 30), (int)ATTRIBUTGROUPHEADER.HIDDENGROUP);

            return entries;
        }
        #endregion
        #endregion
    }
}
