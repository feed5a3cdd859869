/*
 * Entry control for records keyed by Kdjnsset that hold a name, a description and a status flag.
 * Status (a string) and Stat (a bool) mirror each other through their setters. The form edits Stat
 * with a checkbox, SetPageKey clears it, and Insert maps it onto Status before the base insert.
 * Users whose group Utility49.IsStandarGroup reports as standard get mode-0 pages and a plain code
 * column. Unless AllowSuperUser is set, they also get a different flag on the name and description
 * inputs.
 */
using System;

using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Web;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class JsetControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Ket;
        public string Ket
        {
            get { return _Ket; }
            set { _Ket = value; }
        }

        private string _Status;
        public string Status
        {
            get { return _Status; }
            // Writes _Stat directly, so the two setters never call each other. For example, " 1 "
            // makes Stat true, while "0", "" or null make it false.
            set { _Status = value; _Stat = value != null && value.Trim() == "1"; }
        }

        private string _Nmjnsset;
        public string Nmjnsset
        {
            get { return _Nmjnsset; }
            set { _Nmjnsset = value; }
        }

        private string _Kdjnsset;
        public string Kdjnsset
        {
            get { return _Kdjnsset; }
            set { _Kdjnsset = value; }
        }

        private bool _Stat;
        public bool Stat
        {
            get { return _Stat; }
            // true writes "1" and false writes "0", so after any Stat assignment Status holds
            // exactly one of those two strings.
            set { _Stat = value; _Status = value ? "1" : "0"; }
        }

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "JENIS - SET";
            p.TitleList = "JENIS SET";
            p.TitleFilter = "JENIS SET";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Nama", "Uraian" };
            p.PrimaryKeys = new string[] { "Kdjnsset" };
            p.ReadOnlyFields = new string[] { };

            p.WidthForm = "75%";
            
            // RefreshParent follows the Stat value at the moment GetProperties runs, so it depends
            // on what was loaded or set beforehand.
            if (this.Stat == true)
                p.RefreshParent = true;

            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                // The zero value of each mode enum is used here instead of a named member.
                p.ModePage = 0;
                p.ModeGrid = 0;
            }
            else
            {
                p.ModePage = ModePageList.BrowseMode;
                p.ModeGrid = ModeGridList.ReadOnlyAndEditAndDeleteButton;
            }
            return p;
        }

        public void SetPageKey(HttpContext page)
        {
            // Going through the Stat setter also resets Status to "0".
            this.Stat = false;

        }
        public void Insert(string label)
        {
            // Stat is mapped onto Status just before insert; the Stat and Status setters also
            // keep the two in step.
            if (this.Stat == true)
                this.Status = "1";
            else
                this.Status = "0";

            base.Insert(label);
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();

            // Non-standard groups get Kode as a link column; standard groups get centred plain
            // text.
            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                dc.Add(Fields.GetTextBoundField("Kdjnsset=Kode", typeof(string), 10, HorizontalAlign.Center));
                
            }
            else
            {
                dc.Add(Fields.GetLinkBoundField("Kdjnsset=Kode", typeof(string), 10));
                
            }
            dc.Add(Fields.GetTextBoundField("Nmjnsset=Nama", typeof(string)));
            dc.Add(Fields.GetTextBoundField("Status=Status", typeof(string), 5));
            dc.Add(Fields.GetTextBoundField("Ket=Uraian", typeof(string)));
            return dc;
        }
               

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // readEdit is true for non-standard groups, or for any group when AllowSuperUser is
            // set. It is passed as the flag for name and description, while Kode always gets false
            // with width 20.
            bool readEdit = !Utility49.IsStandarGroup(this.GetAdapter()) || this.AllowSuperUser;

            HashTableofParameterRow row = new HashTableofParameterRow();
            row.Add(new ParameterRowTextBox(page, this, "Kdjnsset=Kode", false, 20));
            row.Add(new ParameterRowTextBox(page, this, "Nmjnsset=Nama", readEdit,0));
            row.Add(new ParameterRowTextBox(page, this, "Ket=Uraian", readEdit,0));
            // The checkbox binds to Stat, not Status, so the bool side is what the form edits and
            // Insert converts back.
            row.Add(new ParameterRowCek("Stat=Status", this));
            return row;
        }
    }
}
