/*
 * Configures the list, filter and entry screens for account records, mostly through the properties
 * object each control returns. The first class is the most involved of these controls. Its filter
 * and entry rows feed Mtgkeynrc, Kdpern and Nmpern back in through SetFilterKey. SetLinkKey pushes
 * Mtgkeynrc into the list object held in session, and Insert accepts only detail accounts taken
 * from the parameter key. The other classes keep their base behaviour except for page titles, and
 * a few also set link tabs, grid and page modes, or the view label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class OtokorolaribControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Atribut

        /// <summary>
        /// Backing fields for the public properties below, which the base framework reads and
        /// writes by name (for example through reflection in SetFilterKey and SetLinkKey).
        /// </summary>
        private String _Kdper;
        private String _Mtgkey;
        private String _Nmper;
        private String _Type;
        private String _Kdpers;
        private String _Nmpers;
        private String _Mtgkeynrc;
        private String _Kdpern;
        private String _Nmpern;
        private String _Opsi;

        #endregion

        #region Property

        public String Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public String Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public String Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        public String Nmpers
        {
            get { return _Nmpers; }
            set { _Nmpers = value; }
        }

        public String Mtgkeynrc
        {
            get { return _Mtgkeynrc; }
            set { _Mtgkeynrc = value; }
        }

        public String Kdpern
        {
            get { return _Kdpern; }
            set { _Kdpern = value; }
        }

        public String Nmpern
        {
            get { return _Nmpern; }
            set { _Nmpern = value; }
        }

        public String Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }

        #endregion

        public void Insert(String label)
        {
            String[] key = Parameter.Key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            // Only rows flagged "D" may be inserted. Any other flag raises the exception below, so
            // nothing is written.
            if (key[1].Trim().Equals("D"))
            {
                // Mtgkey must be set from the key before base.Insert, because the base insert
                // persists the current property values.
                this.Mtgkey = key[0];
                base.Insert(label);
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }            
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filers = new HashTableofParameterRow();
            // The first filter row is the Mtgkeynrc lookup. The second lists PersaccControl
            // records as Kdpers/Nmpers pairs, and SetAllowRefresh lets a change to it reload the
            // list.
            filers.Add(ParameterRowValid49.GetRowLookupMatangnrc2(page, this, false));
            filers.Add(new ParameterRow("Kdpers=Normal Rek", 12, (IList)BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 20).SetAllowRefresh(true));

            return filers;
        }

        public void SetLinkKey(HttpContext page, int i)
        {
            // The base page key is set first. Cases 1 and 2 then do the same thing: copy this
            // control's Mtgkeynrc into the object stored under SESSION_OBJECT_FOR_LIST1. Any other
            // index only sets the page key.
            base.SetPageKey(page);
            switch (i)
            {
                case 1:
                    IDataControl mtangnrc;
                    mtangnrc = (IDataControl)page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
                    // Reflection requires the session object to expose a writable string property
                    // named Mtgkeynrc. If the session entry is missing, GetType() throws
                    // NullReferenceException.
                    mtangnrc.GetType().GetProperty("Mtgkeynrc").SetValue(mtangnrc, Mtgkeynrc, null);
                    break;
                case 2:
                    IDataControl mtangnrcpg;
                    mtangnrcpg = (IDataControl)page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
                    mtangnrcpg.GetType().GetProperty("Mtgkeynrc").SetValue(mtangnrcpg, Mtgkeynrc, null);
                    break;
                default:
                    break;
            }
        }

        public void SetFilterKey(BaseBO bo)
        {
            // Each value is read by property name from the selected business object and cast to
            // String. The object must expose Mtgkeynrc, Kdpern and Nmpern, or the lookup or cast
            // throws.
            this.Mtgkeynrc = (String)bo.GetType().GetProperty("Mtgkeynrc").GetValue(bo, null);
            this.Kdpern = (String)bo.GetType().GetProperty("Kdpern").GetValue(bo, null);
            this.Nmpern = (String)bo.GetType().GetProperty("Nmpern").GetValue(bo, null);
        }

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.TitlePage = "PENGATURAN - Set Korolari";
            p.TitleList = "Set Korolari Pembiayaan";
            p.TitleFilter = "Rekening Neraca";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new string[] { "Kode", "Uraian"};
            // A record is identified by the pair Mtgkey plus Kdpers, so the same account may
            // appear once per Kdpers value.
            p.PrimaryKeys = new String[] { "Mtgkey", "Kdpers"};
            p.ReadOnlyFields = new String[] { };
            p.WidthForm = "80%";
            p.ModeGrid = 2;

            p.ModePage = 23;
            // Besides configuring the page, this step changes Opsi as a side effect. When the
            // "treerek" setting is "Y", Opsi becomes "H" with entry style 4; otherwise Opsi
            // becomes "D" with entry style 2.
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                p.EntryStyle = 4;
            }
            else
            {
                this.Opsi = "D";
                p.EntryStyle = 2;
            }

            return p;
        }

      public override DataControlFieldCollection GetColumns()
      {

        DataControlFieldCollection col = new DataControlFieldCollection();
        // The grid shows only the account code (width 20) and its name. The Kdpers value that
        // completes the key is not a column.
        col.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdper=Rek.Belanja", typeof(String), 20));
        col.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
        return col;

      }

        public void SetPrimaryKey()
        {
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            
            entries.Add(ParameterRowValid49.GetRowLookupMatangb(page, this, true));
            entries.Add(ParameterRowValid49.GetRowLookupMatangnrc2(page, this, false));
            // The Kdpers pick list uses the same PersaccControl source as the filter, but with
            // different widths (14/95) and without the refresh flag.
            entries.Add(new ParameterRow("Kdpers=Normal Rek", 14, (IList)BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95));

            return entries;
        }
    }

    [Serializable]
    public class MatangrControl : MatangControl, IDataControlTreeView
    {
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Rekening Belanja";
            p.TitleList = "Rekening Belanja";
            p.TitleFilter = "Pengguna";

            // The "id" request value must be present, or StartsWith throws. Ids beginning with
            // "10511" get a single "Belanja" link, grid mode 0 and page mode 26; other ids keep
            // the base settings.
            if (GetAdapter().Request["id"].StartsWith("10511"))
            {
                p.TitleLinks = new String[] { "Belanja" };
                p.ModeGrid = 0;
                p.ModePage = 26;
            }

            return p;
        }
    }

    [Serializable]
    public class MatangrloControl : Matang2Control, IDataControlTreeView
    {
        public MatangrloControl()
        {
            // XMLName is set in the constructor so that every instance uses the "Matangr"
            // definition instead of the base default.
            base.XMLName = "Matangr";
        }

        /// <summary>
        /// This hides the base View, so the label argument is ignored and the "Lo" statement is
        /// always used. Callers holding a base-typed reference still reach the base View.
        /// </summary>
        public new System.Collections.IList View(String label)
        {
            return base.View("Lo");
        }

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Mapping LO";
            p.TitleList = "Rekening LO";
            p.TitleFilter = "";
            return p;
        }
    }

    [Serializable]
    public class MatangrppasControl : Matang2Control, IDataControlTreeView
    {
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Rekening Belanja";
            p.TitleList = "Rekening Belanja PPAS";
            p.TitleFilter = "";
            return p;
        }
    }

    [Serializable]
    public class MatangrlraControl : Matang2Control, IDataControlTreeView
    {
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Mapping SAP";
            p.TitleList = "Rekening Belanja SAP (PP71)";
            p.TitleFilter = "";
            return p;
        }
    }

    [Serializable]
    public class Matangrlra64Control : MatangControl, IDataControlTreeView
    {
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK -  Mapping LRA 64";
            p.TitleList = "BAS PMDN 64/13";
            // Three link tabs are shown with grid mode 7, and ForceEdit is switched on. The other
            // mapping controls here change only titles.
            p.TitleLinks = new String[] { "Pendapatan", "Belanja", "Pembiayaan" };
            p.ModeGrid = 7;            
            p.TitleFilter = "";
            p.ForceEdit = true;
            return p;
        }
    }

    [Serializable]
    public class MatangrlraloControl : Matang2Control, IDataControlTreeView
    {
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Mapping LRA";
            p.TitleList = "Rekening LRA";
            p.TitleFilter = "";
            return p;
        }
    }

    [Serializable]
    public class MatangrlakControl : Matang2Control, IDataControlTreeView
    {
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Mapping LAK";
            p.TitleList = "Rekening Belanja LAK";
            p.TitleFilter = "";
            return p;
        }
    }

    [Serializable]
    public class MatangrppkdControl : MatangppkdControl
    {
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Rekening Belanja";
            p.TitleList = "Rekening PPKD";
            p.TitleFilter = "";
            return p;
        }
    }
}
