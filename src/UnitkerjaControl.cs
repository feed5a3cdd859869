/*
 * Handles work units one level below organisation units. It reuses the Daftunit record and fields,
 * but reads and writes through the "Unitkerja" and "PKuk" statements and is keyed by Unitkeyuk.
 * The full code in Kdunituk is the parent's Kdunit followed by the entered segment; Insert and
 * Update join the two before validation. Only the fourth segment is checked, against the level-4
 * pattern.
 */
using System;
using System.Collections;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class UnitkerjaControl : DaftunitControl
    {

        /// <summary>
        /// Points this subclass at the same Daftunit mapping as its base.
        /// </summary>
        public UnitkerjaControl() {
            this.XMLName = "Daftunit";
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hashRow = new HashTableofParameterRow();
            hashRow.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            return hashRow;
        }

        /// <summary>
        /// Sets up a new level-4 record: a new Unitkeyuk, Kdlevel "4" and Type "D". It then loads
        /// the level-4 pattern and passes the width of its fourth segment to GetNoUrut for
        /// Kdunituk. The pattern needs at least four segments, or digits[3] throws.
        /// </summary>
        public void SetPrimaryKey()
        {
            Unitkeyuk = NextkeyControl.GetNextkey(this);

            Kdlevel = "4";
            Type = "D";
            int idxLevel = int.Parse(Kdlevel);
                Kdlevel = idxLevel.ToString();

                StruunitControl ctrlStructure = new StruunitControl();
                ctrlStructure.Kdlevel = Kdlevel;
                ctrlStructure.Load("PK");

            string[] digits = ctrlStructure.Numdigit.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
           GetNoUrut(this, "Kdunituk", digits[3].Length, "Unitkerja", "", ".");
        }

        /// <summary>
        /// The label is ignored; every listing uses "Unitkerja".
        /// </summary>
        public IList View(string label)
        {

            return base.View("Unitkerja");
        }

        /// <summary>
        /// Kdunituk arrives as the entered segment and gets the parent's Kdunit as prefix, e.g.
        /// "1.02.01." + "0001" = "1.02.01.0001". This class's own ValidateKdunit runs. The cast
        /// sends the save to BaseDataControl's Insert, so DaftunitControl's Kdunit check does not
        /// run.
        /// </summary>
        public void Insert(string label)
        {
            Kdunituk = Kdunit + Kdunituk;
            ValidateKdunit();
            ((BaseDataControl)this).Insert("Unitkerja");
        }

        /// <summary>
        /// oldkey keeps the code as entered. The session copy's Kdunituk is compared with it, and
        /// validation runs only when they differ. base.Update then makes DaftunitControl's Kdunit
        /// comparison before saving through "Unitkerja".
        /// </summary>
        public int Update(string label)
        {
            string oldkey = Kdunituk;
            Kdunituk = Kdunit + Kdunituk;

            IDataControl ctrlSessionObj = (IDataControl)GetAdapter().Session[CoreNET.Common.Base.ConstantApp.SESSION_CURRENT_OBJECT];
            if (ctrlSessionObj != null)
            {
                string sesskey = (string)ctrlSessionObj.GetType().GetProperty("Kdunituk").GetValue(ctrlSessionObj, null);
                if (!sesskey.Trim().Equals(oldkey))
                {
                    ValidateKdunit();
                }
            }
            return base.Update("Unitkerja");
        }

        public int Delete(string label)
        {
            return base.Delete("Unitkerja");
        }

        /// <summary>
        /// The label is ignored; records load by Unitkeyuk through "PKuk".
        /// </summary>
        public BaseBO Load(string label)
        {
            return base.Load("PKuk");
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection coll = new DataControlFieldCollection();
            coll.Add(Fields.GetTextBoundField("Kdunituk=Kode", typeof(string), 12));
            coll.Add(Fields.GetTextBoundField("Nmunituk=Uraian", typeof(string)));
            coll.Add(Fields.GetTextBoundField("Type=Tipe", typeof(string), 5, HorizontalAlign.Center));
            return coll;
        }
        /// <summary>
        /// Builds on DaftunitControl's settings, so titles and labels not set here keep the
        /// organisation-unit values. Unitkey and Kdunit are read-only in the form.
        /// </summary>
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            CoreNET.Common.UI.ViewListProperties barRec = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
            barRec.TitleList = "Unit Kerja";
            barRec.TitleFilter = "Unit Organisasi";
            barRec.ModeGrid = 6;
            barRec.StatementLabelForViewList = "Unitkerja";
            barRec.PrimaryKeys = new string[] { "Unitkeyuk" };
            barRec.ReadOnlyFields = new string[] { "Unitkey", "Kdunit" };
            return barRec;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow hashRow = new HashTableofParameterRow();
            ParameterRowTextBox paramKode = new ParameterRowTextBox(page, this, "Kdunituk=Kode", true, 25) { Length = 4 };
            hashRow.Add(paramKode);
            hashRow.Add(new ParameterRowTextBox(page, this, "Nmunituk=Uraian", true, 0));
            hashRow.Add(new ParameterRowTextBox(page, this, "Akrounit=Akronim", true, 0));
            // The level dropdown is disabled and preset to the current Kdlevel, which
            // SetPrimaryKey sets to "4" for new records.
            ParameterRow paramRow = new ParameterRow("Kdlevel=Struktur", 12, StruunitControl.GetList(page, "All"), "Kdlevel=Nmlevel", 60).SetEnable(false).SetValue(Kdlevel);
            paramRow.Editable = false;
            hashRow.Add(paramRow);
            hashRow.Add(new ParameterRowMemo(page, this, "Alamat", true, 0));
            hashRow.Add(new ParameterRowTextBox(page, this, "Telepon", true, 20));
            hashRow.Add(new ParameterRow("Type=Type", Type, 14, 0).SetEnable(false));
            return hashRow;
        }

        private bool ValidateKdunit()
        {
            return isUnikKdunit() && isValidDigit();
        }
        /// <summary>
        /// Checks only segment index 3 of the full code, so Kdunituk and the level pattern each
        /// need at least four segments; earlier segments are not checked. Example: "1.02.01.0001"
        /// against a fourth pattern segment "0000" gives two four-digit values, so the check
        /// passes.
        /// </summary>
        private bool isValidDigit()
        {
            bool ret = true;
            string[] digits = Kdunituk.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            StruunitControl ctrl = new StruunitControl();
            IList listStruunit = ctrl.View("All");

            int idx = int.Parse(Kdlevel);
            Kdlevel = idx.ToString();

            StruunitControl ctrlStruct = new StruunitControl();
            ctrlStruct.Kdlevel = Kdlevel;
            ctrlStruct.Load("PK");

            string[] format = ctrlStruct.Numdigit.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            ret = (digits.Length <= format.Length);
            if (ret == false)
                throw new Exception("Struktur organisasi untuk kode " + Kdunituk + " tidak terdefinisi!");

            Kdlevel = "4"; // level 4, unitkerja
            {
                int i = 3;
                string pattern = format[i];
                string value = digits[i];

                // check digit number
                ret = (value.Length == (pattern).Length);
                if (ret)
                {
                    for (int j = 0; j < value.Length && ret != false; j++)
                    {
                        var valueChar = value[j];
                        var patternChar = pattern[j];
                        ret = char.IsDigit(valueChar) && char.IsDigit(patternChar);
                    }
                }
                if (!ret)
                    throw new Exception("Format " + ((StruunitControl)listStruunit[i]).Nmlevel + " tidak sesuai!");
            }
            return ret;
        }
        /// <summary>
        /// Searches Daftunit records for the full Kdunituk through the "Kdunituk" statement. If
        /// that query throws, ret stays true and the code counts as unused.
        /// </summary>
        public bool isUnikKdunit()
        {
            bool ret = true;
            DaftunitControl ctrl = new DaftunitControl();
            ctrl.Kdunituk = Kdunituk;
            try
            {
                IList list = ctrl.View("Kdunituk");
                ret = (list.Count == 0);
            }
            catch (Exception)
            {

            }
            if (!ret)
                throw new Exception("Kode urusan/unit harus unik!");
            return ret;
        }
    }
}
