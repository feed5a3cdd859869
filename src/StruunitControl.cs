/*
 * Maintains the list of unit structure levels, each with a code, a name and a digit count. Users
 * in the standard group get a read-only view with plain-text codes and disabled fields unless
 * AllowSuperUser is set, while others get an add/delete grid with linked codes. New codes come
 * from GetNoUrut, called both when the entry form is prepared and again on insert. GetList picks
 * the view label from the "subunit" web setting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class StruunitControl : BaseDataControlUIEntry
    {
        private string _Kdlevel;
        private string _Nmlevel;
        private string _Numdigit;

        #region Get/Set Values
        public string Kdlevel
        {
            get { return _Kdlevel; }
            set { _Kdlevel = value; }
        }
        public string Nmlevel
        {
            get { return _Nmlevel; }
            set { _Nmlevel = value; }
        }
        public string Numdigit
        {
            get { return _Numdigit; }
            set { _Numdigit = value; }
        }
        #endregion

        /// <summary>
        /// A "subunit" setting of "Y" selects view label "All"; any other value selects "NotSU".
        /// </summary>
        public static IList GetList(HttpContext page)
        {
            String subunit = "";
            if (WebsetControl.GetValset(page, "subunit").Equals("Y"))
                subunit = "All";
            else
                subunit = "NotSU";
            IList objects = StruunitControl.GetList(page, subunit);
            return objects;
        }

        /// <summary>
        /// Builds a throwaway instance only to run the named view.
        /// </summary>
        public static IList GetList(HttpContext page, String lbl)
        {
            StruunitControl me = new StruunitControl();
            IList objects = me.View(lbl);
            return objects;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "DAFTAR - Struktur Unit";
            p.TitleList = "Struktur Unit";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian" };
            p.PrimaryKeys = new string[] { "Kdlevel" };
            p.ReadOnlyFields = new string[] { };
            p.WidthForm = "75%";
            // Standard-group users get page mode 0 and a view-only grid; GetColumns and GetEntries
            // apply the same group check.
            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                p.ModePage = 0;
                p.ModeGrid = (int) ModeActionGrid.ViewOnly;
            }
            else
            {
                p.ModePage = PageModeDefault.AddGrid;
                p.ModeGrid = (int) ModeActionGrid.ForAddDelete;
            }
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection _cols = new DataControlFieldCollection();

            if (Utility49.IsStandarGroup(GetAdapter()))
                _cols.Add(Fields.GetTextBoundField("Kdlevel=Kode", typeof(String), 10, HorizontalAlign.Center));
            else
                _cols.Add(Fields.GetLinkBoundField("Kdlevel=Kode", typeof(String), 10));

            _cols.Add(Fields.GetTextBoundField("Nmlevel=Uraian", typeof(String)));
            return _cols;
        }

        public new void Insert(string label)
        {
            // Numbering runs again here, just before the base insert, and not only when the form
            // was opened through SetPrimaryKey.
            GetNoUrut(this, "Kdlevel", 2);
            base.Insert(label);
        }

        public void SetPrimaryKey()
        {
            // Any exception from numbering is caught and ignored, so preparing the entry form does
            // not fail on it.
            try
            {
                bool b = true;
                if (b)
                    GetNoUrut(this, "Kdlevel", 2);
            }
            catch (Exception) { }
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Name and digit count are editable outside the standard group, or inside it when
            // AllowSuperUser is set; the code box is always passed false.
            bool bEnabled = !Utility49.IsStandarGroup(GetAdapter()) || AllowSuperUser;
            HashTableofParameterRow _params = new HashTableofParameterRow();
            _params.Add(new ParameterRowTextBox(page, this, "Kdlevel=Kode", false, 20));
            _params.Add(new ParameterRowTextBox(page, this, "Nmlevel=Uraian", bEnabled, 0));
            _params.Add(new ParameterRowTextBox(page, this, "Numdigit=Digit", bEnabled, 0));
            return _params;
        }
    }

}
