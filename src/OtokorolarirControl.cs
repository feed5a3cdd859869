/*
 * Manages records that tie a Mtgkey to a Kdpers choice and a Mtgkeynrc value for the CoreNET
 * list-and-entry pages. GetProperties reads the "treerek" setting to pick a tree or detail entry
 * style and records that choice in Opsi. GetEntries and GetFilters build the lookup and choice
 * rows, and Insert checks the selected key before handing off to the base insert. SetFilterKey
 * copies Mtgkeynrc, Kdpern and Nmpern in from another object, and SetLinkKey pushes Mtgkeynrc out
 * to the object kept in session, so the key moves both ways between this control and the list.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [System.Serializable]
    public class OtokorolarirControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Kdper;
        private string _Mtgkey;
        private string _Nmper;

        /// <summary>
        /// Every new instance starts with Type set to "D" until a caller assigns another value.
        /// </summary>
        private string _Type = "D";

        private string _Kdpers;
        private string _Nmpers;
        private string _Mtgkeynrc;

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        public string Nmpers
        {
            get { return _Nmpers; }
            set { _Nmpers = value; }
        }

        public string Mtgkeynrc
        {
            get { return _Mtgkeynrc; }
            set { _Mtgkeynrc = value; }
        }

        private string _Kdpern;

        public string Kdpern
        {
            get { return _Kdpern; }
            set { _Kdpern = value; }
        }

        private string _Nmpern;

        public string Nmpern
        {
            get { return _Nmpern; }
            set { _Nmpern = value; }
        }

        /// <summary>
        /// Only GetProperties writes Opsi, setting "H" or "D", so Opsi has no value until that
        /// method has run.
        /// </summary>
        private string _Opsi;

        public string Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }

        public void Insert(string label)
        {
            // Parameter.Key is split at dashes, so "ABC-D" gives ["ABC", "D"]. RemoveEmptyEntries
            // drops blank parts, so "ABC--D" also gives two parts. A key with no dash gives only
            // one part, and keys[1] then throws IndexOutOfRangeException.
            string key = Parameter.Key;
            string[] keys = key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            // Only the second part is trimmed, so "ABC - D" passes the check but puts "ABC " with
            // its trailing space into Mtgkey before base.Insert runs. Any value other than "D"
            // throws before Mtgkey is changed or anything is inserted.
            if (keys[1].Trim().Equals("D"))
            {
                Mtgkey = keys[0];
                base.Insert(label);
            }
            else
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow Hasil = new HashTableofParameterRow();
            // The filter reuses the second lookup row from GetEntries. Here Kdpers is a
            // refreshable dropdown of width 20, while the entry form shows the same PersaccControl
            // list as radio buttons.
            Hasil.Add(Util.ParameterRowValid49.GetRowLookupMatangnrc2(page, this, false));
            Hasil.Add(new ParameterRow("Kdpers=Normal Rek", BaseDataControl.LookupType.DropDownList, BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 20).SetAllowRefresh(true));
            return Hasil;
        }

        public void SetLinkKey(HttpContext page, int i)
        {
            // SetPageKey runs for every value of i; any value other than 1 or 2 does nothing more.
            SetPageKey(page);

            switch (i)
            {
                case 1:
                    // Cases 1 and 2 both read the object stored under SESSION_OBJECT_FOR_LIST1 and
                    // set its Mtgkeynrc by reflection. If the session entry is missing, or the
                    // object has no public Mtgkeynrc property (GetProperty then returns null), a
                    // NullReferenceException is thrown. A stored object that is not an
                    // IDataControl fails the cast.
                    IDataControl d1 = (IDataControl)page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
                    d1.GetType().GetProperty("Mtgkeynrc").SetValue(d1, Mtgkeynrc, null);
                    break;
                case 2:
                    IDataControl d2 = (IDataControl)page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
                    d2.GetType().GetProperty("Mtgkeynrc").SetValue(d2, Mtgkeynrc, null);
                    break;
            }
        }

        /// <summary>
        /// The bound object must expose Mtgkeynrc, Kdpern and Nmpern as string properties, or the
        /// reflection call or the cast fails.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            // A null property value is copied as null, because casting null to string succeeds.
            Mtgkeynrc = (string)bo.GetType().GetProperty("Mtgkeynrc").GetValue(bo, null);
            Kdpern = (string)bo.GetType().GetProperty("Kdpern").GetValue(bo, null);
            Nmpern = (string)bo.GetType().GetProperty("Nmpern").GetValue(bo, null);
        }

        public IProperties GetProperties()
        {
            ViewListProperties dp = (ViewListProperties)base.GetProperties();
            dp.TitlePage = "PENGATURAN - Set Korolari";
            dp.TitleList = "Set Korolari Belanja";
            dp.TitleFilter = "Rekening Neraca";
            dp.StatementLabelForDeleteList = "";
            dp.StatementLabelForLoadList = "PK";
            dp.StatementLabelForSaveList = "";
            dp.StatementLabelForViewList = "All";
            dp.FindFields = new string[] { "Kode", "Uraian" };
            // A row is identified by Mtgkey and Kdpers together, not by Mtgkey alone.
            dp.PrimaryKeys = new string[] { "Mtgkey", "Kdpers" };
            dp.ReadOnlyFields = new string[] { };
            dp.WidthForm = "80%";
            dp.ModeGrid = EUIGridMode.FormSearchQuery;
            dp.ModePage = EUIPageMode.noEditableFromList;
            // The setting is compared case-sensitively with "Y", so "y", a blank or any other text
            // takes the detail branch, and a null result throws NullReferenceException. Because
            // this method also writes Opsi, reading the properties changes the object's state.
            if (WebsetControl.GetValset(this.GetAdapter(), "treerek").Equals("Y"))
            {
                Opsi = "H";
                dp.EntryStyle = EUIEntryMode.LoadRekTree;
            }
            else
            {
                Opsi = "D";
                dp.EntryStyle = EUIEntryMode.NoEntryOrLoadRekDetail;
            }

            return dp;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection Hasil = new System.Web.UI.WebControls.DataControlFieldCollection();
            // The grid shows only Kdper, at width 20, and Nmper; Mtgkeynrc and Kdpers are entered
            // in the form but have no column.
            Hasil.Add(Fields.GetTextBoundField("Kdper=Rek.Belanja", typeof(String), 20));
            Hasil.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            return Hasil;
        }

        public void SetPrimaryKey()
        {
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow Hasil = new HashTableofParameterRow();
            // The rows are added in this order: the Matangr lookup (passed true), the Matangnrc2
            // lookup (passed false), then Kdpers as a radio-button list built from PersaccControl
            // with 95.
            Hasil.Add(Util.ParameterRowValid49.GetRowLookupMatangr(page, this, true));
            Hasil.Add(Util.ParameterRowValid49.GetRowLookupMatangnrc2(page, this, false));
            Hasil.Add(new ParameterRow("Kdpers=Normal Rek", BaseDataControl.LookupType.RadioButtonList, BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95));
            return Hasil;
        }
    }
}
