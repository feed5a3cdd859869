/*
 * Defines a serializable entry control for records with a dotted code, name, help text, type and
 * status, listed and filtered by a role lookup and arranged as a tree. GetProperties and
 * GetEntries both ask Utility49.IsStandarGroup about the adapter, so standard-group users get a
 * read-only view while other users can edit and save. The tree members work on the currently
 * loaded record. They clear its fields, take a fresh key from NextkeyControl and turn its Kdfitur
 * into an "XX." placeholder code. UpdateParent then marks the parent held in session as type "H".
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;


namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class WebfiturControl : BaseDataControlUIEntry, IDataControlTreeView
    {
		#region Const
		// JANGAN MERUBAH NILAI INI 
		public const int HEADER = 1;
		#endregion Const

        #region Fields&Property

        private int _Location;
		public int Location
		{
			get { return _Location; }
			set { _Location = value; }
		}
        private long _Menuid;
		public long Menuid
		{
			get { return _Menuid; }
			set { _Menuid = value; }
		}
        private string _Role;
		public string Role
		{
			get { return _Role; }
			set { _Role = value; }
		}
        private string _Roleid;
		public string Roleid
		{
			get { return _Roleid; }
			set { _Roleid = value; }
		}
        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Bantuan;
        public string Bantuan
        {
            get { return _Bantuan; }
            set { _Bantuan = value; }
        }

        private string _Fiturid;
        public string Fiturid
        {
            get { return _Fiturid; }
            set { _Fiturid = value; }
        }

        private string _Kdfitur;
        public string Kdfitur
        {
            get { return _Kdfitur; }
            set { _Kdfitur = value; }
        }

        private string _Nmfitur;
        public string Nmfitur
        {
            get { return _Nmfitur; }
            set { _Nmfitur = value; }
        }

        private bool _Status;
        public bool Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        #endregion Fields&Property

        public IProperties GetProperties()
        {
			// The cast assumes the base class returns a ViewListProperties; any other type throws
			// InvalidCastException here.
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			
			properties.TitlePage = "PENGATURAN - Web Fitur";
			properties.TitleList = "Web Fitur";
			properties.TitleFilter = "Menu";
			
			properties.StatementLabelForDeleteList  = "";
			properties.StatementLabelForLoadList    = "PK";
			properties.StatementLabelForSaveList    = "";
			properties.StatementLabelForViewList    = "All";
			// These are the column labels from GetColumns ("Kode", "Fitur"), not the property
			// names.
			properties.FindFields = new string[] {"Kode", "Fitur","Bantuan","Type","Status"};
			properties.ReadOnlyFields = new string[] { "Fiturid", "Roleid", "Menuid" };
			properties.WidthForm = "80%";
			
			// Standard-group users get a list-only page with a read-only grid; everyone else also
			// gets Save and an editable grid.
			if (Utility49.IsStandarGroup(GetAdapter()))
			{
				properties.ModePage = ViewPageEnum.List;
				properties.ModeGrid = ViewGridEnum.Readonly;
			}
			else
			{
				properties.ModePage = ViewPageEnum.List | ViewPageEnum.Save;
				properties.ModeGrid = ViewGridEnum.Editable;
			}

			return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
			DataControlFieldCollection list = new DataControlFieldCollection();
			list.Add(Fields.GetLinkBoundField("Kdfitur=Kode", typeof(string), 10));
			list.Add(Fields.GetTextBoundField("Nmfitur=Fitur", typeof(string), 30));
			list.Add(Fields.GetTextBoundField("Bantuan", typeof(string), 45));
			list.Add(Fields.GetTextBoundField("Type", typeof(string), 5, HorizontalAlign.Center));
			list.Add(Fields.GetTextBoundField("Status", typeof(bool), 5));
			return list;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
			HashTableofParameterRow rows = new HashTableofParameterRow();
			// The same role lookup is added in both modes; only its boolean flag differs, true in
			// Entry mode.
			if (this.Mode == ControlModeEnum.Entry)
				rows.Add(ParameterRowCommon.GetRowLookupRoleid(page, this, true), 1);
			else
				rows.Add(ParameterRowCommon.GetRowLookupRoleid(page, this, false), 1);
			return rows;
        }

        public void SetPrimaryKey()
        {
            Fiturid = NextkeyControl.GetNextkey(this);
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // One flag governs all five rows: fields are editable for non-standard groups, or when
            // AllowSuperUser is set even in a standard group.
            bool IsEdit = !Utility49.IsStandarGroup(this.GetAdapter()) || this.AllowSuperUser;
                
			HashTableofParameterRow rows = new HashTableofParameterRow();
            rows.Add(new ParameterRowTextBox(page, this, "Kdfitur=Kode", IsEdit, 50), 1);
            rows.Add(new ParameterRowTextBox(page, this, "Nmfitur=Fitur", IsEdit, 0), 2);
			rows.Add(new ParameterRowMemo(page, this, "Bantuan", IsEdit, 3), 3);
            // Unlike the other rows, this one is built from the current Type value and then made
            // editable or not.
            rows.Add(new ParameterRow("Type=Type", Type, 14, 0).SetEditable(IsEdit), 4);
			rows.Add(new ParameterRowCek("Status", this).SetEditable(IsEdit), 5);
			return rows;
        }


        #region IDataControlTreeView Members

        /// <summary>
        /// Returning true means LoadAddChild always takes the branch that appends a child segment.
        /// </summary>
        public bool AllowChildren()
        {
            return true;
        }

        /// <summary>
        /// Kdfitur and Fiturid are deliberately kept. The new record defaults to type "D", while
        /// UpdateParent turns its parent into "H".
        /// </summary>
        void ClearEntry()
        {
            Nmfitur = "";
            Bantuan = "";
			Status = false;
            Type = "D";
        }

        public void LoadAddChild(HttpContext page)
        {
            ClearEntry();
            Fiturid = NextkeyControl.GetNextkey(this);
            if (AllowChildren())
            {
                // Appends a placeholder segment under the current code, e.g. "01.02." becomes
                // "01.02.XX.".
                Kdfitur = Kdfitur + "XX.";
            }
            else
            {
                throw new Exception("Tambah anak tidak diperbolehkan!");
            }
        }

        public void LoadAddNode(HttpContext page)
        {
            ClearEntry();
            Fiturid = NextkeyControl.GetNextkey(this);
            // Drops the last character (the trailing dot) and then cuts after the previous dot to
            // make a sibling code. For example, "01.02." gives S1 "01.02", Pos 2 and the result
            // "01.XX.". For "01." Pos is -1, so the result is "XX.". An empty code throws
            // ArgumentOutOfRangeException.
            string S1 = Kdfitur.Substring(0, Kdfitur.Trim().Length - 1);
            var Pos = S1.LastIndexOf(".");
            Kdfitur = Kdfitur.Substring(0, Pos + 1) + "XX.";
        }

        public void UpdateParent(HttpContext page)
        {
            // The parent must already be stored in session under "PARENT"; if it is missing, the
            // next line throws NullReferenceException.
            WebfiturControl parent = (WebfiturControl)page.Session["PARENT"];
            parent.Type = "H";
            parent.Update("");
        }

        #endregion
    }
}
