/*
 * Represents one organisation-unit record, keyed by Unitkey, and drives its list, entry form and
 * tree editing. Unit codes in Kdunit are dot-separated segments whose widths come from the
 * StruunitControl row for the unit's Kdlevel. Insert always checks that the code is unused and
 * matches those widths before saving; Update does so only when the code has changed. LoadAddChild
 * and LoadAddNode prepare a new Unitkey and a code template for a child or a sibling, then clear
 * the descriptive fields. UpdateParent marks the parent held in session as a header.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DaftunitControl : BaseDataControlUIEntry, IDataControlTreeView
    {
        private string _Infiks;
        private string _Format;
        private string _Akrounit;
        private string _Alamat;
        private string _Daf_unitkey;
        /// <summary>
        /// Level number held as text; the methods below parse it with int.Parse, so a non-numeric
        /// value throws.
        /// </summary>
        private string _Kdlevel;
        private string _Unitkey;
        private string _Kdunit;
        private string _Nmunit;
        private string _Telepon;
        private string _Unitkeyuk;
        private string _Kdunituk;
        private string _Nmunituk;
        private string _Numdigit;
        
        public string Infiks
        {
            get { return _Infiks; }
            set { _Infiks = value; }
        }
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }
        public string Akrounit
        {
            get { return _Akrounit; }
            set { _Akrounit = value; }
        }
        public string Alamat
        {
            get { return _Alamat; }
            set { _Alamat = value; }
        }
        public string Daf_unitkey
        {
            get { return _Daf_unitkey; }
            set { _Daf_unitkey = value; }
        }
        public string Kdlevel
        {
            get { return _Kdlevel; }
            set { _Kdlevel = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        public string Telepon
        {
            get { return _Telepon; }
            set { _Telepon = value; }
        }
        /// <summary>
        /// New units default to "D". isValidDigit sets "D" for codes of three or more segments and
        /// "H" for shorter ones, and UpdateParent sets "H" on a parent.
        /// </summary>
        private string _Type = "D";
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Unitkeyuk
        {
            get { return _Unitkeyuk; }
            set { _Unitkeyuk = value; }
        }

        public string Kdunituk
        {
            get { return _Kdunituk; }
            set { _Kdunituk = value; }
        }

        public string Nmunituk
        {
            get { return _Nmunituk; }
            set { _Nmunituk = value; }
        }

        public string Numdigit
        {
            get { return _Numdigit; }
            set { _Numdigit = value; }
        }

        /// <summary>
        /// Runs the uniqueness check first. Both helpers throw on failure instead of returning
        /// false, so callers can ignore the result.
        /// </summary>
        private bool ValidateKdunit()
        {
            return isUnikKdunit() && isValidDigit();
        }
        private bool isValidDigit()
        {
            bool ret = true;
            string[] digits = Kdunit.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            StruunitControl ctrl = new StruunitControl();
            IList listStruunit = ctrl.View("All");

            // Round-trips Kdlevel through int, so a padded or zero-prefixed value such as "03"
            // becomes "3" before it is used as the lookup key.
            int idx = int.Parse(Kdlevel);
            Kdlevel = idx.ToString();

            StruunitControl ctrlStruct = new StruunitControl();
            ctrlStruct.Kdlevel = Kdlevel;
            ctrlStruct.Load("PK");

            string[] format = ctrlStruct.Numdigit.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            ret = (digits.Length <= format.Length);
            if (ret == false)
                throw new Exception("Struktur organisasi untuk kode " + Kdunit + " tidak terdefinisi!");

            Type = (digits.Length >= 3) ? "D" : "H";

            for (int j=0;j<digits.Length && ret != false;j++)
            {
                string pattern = format[j];
                string value = digits[j];

                // check digit number
                ret = (value.Length == pattern.Length);
                if (ret)
                {
                    for (int i = 0; i < value.Length && ret != false; i++)
                    {
                        var valueChar = value[i];
                        var patternChar = pattern[i];
                        ret = char.IsDigit(valueChar) && char.IsDigit(patternChar);
                    }
                }
                // The level name for the message is taken by position from the "All" list, so it
                // depends on that list being ordered by level.
                if(!ret)
                    throw new Exception("Format " + ((StruunitControl)listStruunit[j]).Nmlevel + " tidak sesuai!");
            }
            return ret;
        }
        /// <summary>
        /// Looks for other rows with the same Kdunit through the "Kdunit" statement. If that query
        /// throws, ret stays true and the code is treated as unused.
        /// </summary>
        private bool isUnikKdunit()
        {
            bool ret = true;
            DaftunitControl ctrl = new DaftunitControl();
            ctrl.Kdunit = Kdunit;
            try
            {
                IList list = ctrl.View("Kdunit");
                ret = (list.Count == 0);
            }
            catch (Exception)
            {

            }
            if (!ret)
                throw new Exception("Kode urusan/unit harus unik!");
            return ret;
        }

        /// <summary>
        /// Validation runs before the save, so an invalid code throws and nothing is inserted.
        /// </summary>
        public void Insert(string label)
        {
            ValidateKdunit();
            base.Insert(label);
        }

        /// <summary>
        /// The session copy under SESSION_CURRENT_OBJECT holds the code as it was loaded.
        /// Validation runs only when the code differs from it, so an unchanged record is not
        /// rejected for matching its own row. With no session object, the update goes ahead without
        /// validation.
        /// </summary>
        public int Update(string label)
        {
            IDataControl ctrlSessionObj = (IDataControl)GetAdapter().Session[CoreNET.Common.Base.ConstantApp.SESSION_CURRENT_OBJECT];
            if (ctrlSessionObj != null)
            {
                string sesskey = (string)ctrlSessionObj.GetType().GetProperty("Kdunit").GetValue(ctrlSessionObj, null);
                if (!sesskey.Trim().Equals(Kdunit))
                {
                    ValidateKdunit();
                }
            }
            return base.Update(label);
        }

        /// <summary>
        /// Starts from the base list settings and overrides titles, statement labels, search fields
        /// and the Unitkey primary key. Alamat and Telepon may be left empty.
        /// </summary>
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            CoreNET.Common.UI.ViewListProperties barRec = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
            
            barRec.TitlePage = "POKOK - Unit Organisasi";
            barRec.TitleList = "Unit Organisasi";
            barRec.TitleFilter = "";
            barRec.StatementLabelForDeleteList = "";
            barRec.StatementLabelForLoadList = "PK";
            barRec.StatementLabelForSaveList = "";
            barRec.StatementLabelForViewList = "All";
            barRec.FindFields = new string[] { "Kode", "Uraian", "Tipe" };
            barRec.PrimaryKeys = new string[] { "Unitkey" };
            barRec.ReadOnlyFields = new string[] { };
            barRec.WidthForm = "95%";
            barRec.ModeGrid = 7;
            barRec.ModePage = 23;
            barRec.AllowNulls = new string[] { "Alamat", "Telepon" };
            barRec.ForceEdit = true;
            barRec.PageSize = 10;
            return barRec;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection coll = new DataControlFieldCollection();
            coll.Add(Fields.GetLinkBoundField("Kdunit=Kode", typeof(string), 12));
            coll.Add(Fields.GetTextBoundField("Nmunit=Uraian", typeof(string)));
            coll.Add(Fields.GetTextBoundField("Type=Tipe", typeof(string), 5, HorizontalAlign.Center));
            return coll;
        }

        public void SetPrimaryKey()
        {
            this.Unitkey = NextkeyControl.GetNextkey(this);
        }

        /// <summary>
        /// Builds the entry form in display order. The Struktur dropdown is filled from
        /// StruunitControl.GetList and cannot be edited; the Type row shows the current Type.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow hashRow = new HashTableofParameterRow();
            hashRow.Add(new ParameterRowTextBox(page, this, "Kdunit=Kode", true, 25));
            hashRow.Add(new ParameterRowTextBox(page, this, "Nmunit=Uraian", true, 0));
            hashRow.Add(new ParameterRowTextBox(page, this, "Akrounit=Akronim", true, 0));
            ParameterRow paramRow = new ParameterRow("Kdlevel=Struktur", 12, StruunitControl.GetList(page), "Kdlevel=Nmlevel", 60);
            paramRow.Editable = false;
            hashRow.Add(paramRow);

            hashRow.Add(new ParameterRowMemo(page, this, "Alamat", true, 0));
            hashRow.Add(new ParameterRowTextBox(page, this, "Telepon", true, 20));
            hashRow.Add(new ParameterRow("Type=Type", Type, 14, 0));
            return hashRow;
        }

        /// <summary>
        /// Only units whose level is below 3 may have children. A Kdlevel that does not parse as an
        /// integer throws here.
        /// </summary>
        public bool AllowChildren()
        {
            bool ret = true;
            ret = int.Parse(Kdlevel.Trim()) < 3;
            return ret;
        }

        /// <summary>
        /// Resets only descriptive fields. Unitkey, Kdunit and Kdlevel are kept, so the prepared
        /// key, code and level survive.
        /// </summary>
        private void ClearEntry()
        {
            Nmunit = ""; Akrounit = ""; Alamat = ""; Telepon = ""; Type = "D";
        }

        /// <summary>
        /// Prepares a new child of the loaded unit: a new Unitkey, then the parent's code extended
        /// by the next segment with its digits shown as X. Example: parent "1.02." at level 2 with
        /// Numdigit "0.00.00" becomes "1.02.XX.". Throws when AllowChildren is false.
        /// </summary>
        public void LoadAddChild(HttpContext page)
        {
            Unitkey = NextkeyControl.GetNextkey(this);
            if (AllowChildren())
            {
                int idxLevel = int.Parse(Kdlevel);
                Kdlevel = idxLevel.ToString();

                StruunitControl ctrlStructure = new StruunitControl();
                ctrlStructure.Kdlevel = Kdlevel;
                ctrlStructure.Load("PK");

                string[] digits = ctrlStructure.Numdigit.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                // After the round-trip, Kdlevel still holds the parent's level, so digits[idxLevel]
                // is the pattern segment of the level below it, the child's segment.
                this.Kdunit = Kdunit + digits[idxLevel].Replace("0","X") + ".";
            }
            else
                throw new Exception("Tambah anak tidak diperbolehkan!");
            ClearEntry();
        }
        /// <summary>
        /// Prepares a sibling of the loaded unit by replacing the last segment of Kdunit with an X
        /// template for the current level. Example: Kdunit "1.02.01." at level 3 with Numdigit
        /// "0.00.00" is cut to "1.02.01"; the last dot is at index 4, so the result is "1.02." +
        /// "XX." = "1.02.XX.".
        /// </summary>
        public void LoadAddNode(HttpContext page)
        {
            Unitkey = NextkeyControl.GetNextkey(this);

            int idxLevel = int.Parse(Kdlevel);
            Kdlevel = idxLevel.ToString();

            StruunitControl ctrlStructure = new StruunitControl();
            ctrlStructure.Kdlevel = Kdlevel;
            ctrlStructure.Load("PK");

            string[] digits = ctrlStructure.Numdigit.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            // Kdunit is expected to end with a dot, which is dropped so that LastIndexOf finds the
            // dot before the final segment. At level 1, e.g. "1.", no dot remains, idxLast is -1,
            // the prefix is empty and the result is "X.".
            string strKdunitWithComma = Kdunit.Substring(0, Kdunit.Trim().Length-1);
            int idxLast = strKdunitWithComma.LastIndexOf(".");
            this.Kdunit = Kdunit.Substring(0, idxLast + 1) + digits[int.Parse(Kdlevel)-1].Replace("0", "X") + ".";
            ClearEntry();
        }

        /// <summary>
        /// Requires a parent stored in session under "PARENT". The cast to BaseDataControlUI calls
        /// the base Update, not the Kdunit-validating Update declared in this class.
        /// </summary>
        public void UpdateParent(HttpContext page)
        {
            DaftunitControl ctrlParent = (DaftunitControl)page.Session["PARENT"];
            ctrlParent.Type = "H";
            ((BaseDataControlUI)ctrlParent).Update("");
        }

        /// <summary>
        /// Loads a unit by Unitkey through the "PK" statement.
        /// </summary>
        public static DaftunitControl GetUnitCtrl(string ukey)
        {
            DaftunitControl ctrl = new DaftunitControl();
            ctrl.Unitkey = ukey;
            ctrl.Load("PK");
            return ctrl;
        }

    }
}
