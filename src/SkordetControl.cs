/*
 * Holds one SkordetControl row, keyed by Idxsko, Unitkey and Mtgkey and carrying amounts such as
 * Nilai, Nilaidpa and Nilaispdlalu, and drives its list and entry page through
 * BaseDataControlUIEntry. SetFilterKey copies keys from a parent record, and SetParamKey pushes
 * Unitkey, Kdunit and Kdtahap down to a child control. View loads rows by a label chosen from the
 * request id and mode, then stamps each with this object's Tglvalid and month range. Insert takes
 * Mtgkey and Type from the end of Parameter.Key, and Update runs the ValidateResiduSPD residue
 * check and ValidateTotal before the base update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SkordetControl:BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Contants
        /// <summary>
        /// These are mode values compared with GetMode() in View, GetProperties and GetColumns,
        /// where each selects a statement label, list title, column set or tree keys.
        /// </summary>
        public const string DEFAULT_MODE = "0";
        public const string TREE_KEG = "1";
        public const string GRID_PROG = "2";
        public const string GRID_KEG = "21";
        public const string GRID_PROG_KEG = "3";
        #endregion

        #region Local Variabel
        private int _Nmr;
        private string _Idxdask;
        private int _Idxkode;
        private string _Idxsko;
        private string _Idxttd;
        private int _Kd_bulan1;
        private int _Kd_bulan2;
        private string _Kddsr;
        private string _Keybend;
        private string _Noskdpa;
        private string _Nosko;
        /// <summary>
        /// Both default to the day the object is created.
        /// </summary>
        private DateTime _Tglskdpa = DateTime.Today;
        private DateTime _Tglsko = DateTime.Today;
        /// <summary>
        /// Defaults to DateTime.MinValue until SetFilterKey or a view copies a value in. Subclass
        /// GetProperties methods pass it to IsSah.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private string _Unitkey;
        private string _Kdunit;
        private string _Nmunit;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtglevel;
        private string _Nmper;
        private string _Statusrek;
        private string _Kdkegunit;
        private string _Nukeg;
        private string _Nukegunit;
        private string _Nmkegunit;
        private string _Idprgrm;
        private string _Nuprgrm;
        private string _Nmprgrm;
        private decimal _Nilaidpa;
        private decimal _Nilaispdlalu;
        private decimal _Nilai;
        private string _Kdtahap;
        private string _Type;
        /// <summary>
        /// SetFilterKey sets this to 4, and the form lists it as read-only.
        /// </summary>
        private int _Reff;
        #endregion

        #region Property
        public int Nmr
        {
            get { return _Nmr; }
            set { _Nmr = value; }
        }
        public string Idxdask
        {
            get { return _Idxdask; }
            set { _Idxdask = value; }
        }
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        public string Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }
        public string Idxttd
        {
            get { return _Idxttd; }
            set { _Idxttd = value; }
        }
        public int Kd_bulan1
        {
            get { return _Kd_bulan1; }
            set { _Kd_bulan1 = value; }
        }
        public int Kd_bulan2
        {
            get { return _Kd_bulan2; }
            set { _Kd_bulan2 = value; }
        }
        public string Kddsr
        {
            get { return _Kddsr; }
            set { _Kddsr = value; }
        }
        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }
        public string Noskdpa
        {
            get { return _Noskdpa; }
            set { _Noskdpa = value; }
        }
        public string Nosko
        {
            get { return _Nosko; }
            set { _Nosko = value; }
        }
        public DateTime Tglskdpa
        {
            get { return _Tglskdpa; }
            set { _Tglskdpa = value; }
        }
        public DateTime Tglsko
        {
            get { return _Tglsko; }
            set { _Tglsko = value; }
        }
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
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
        public string Mtglevel
        {
            get { return _Mtglevel; }
            set { _Mtglevel = value; }
        }
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }
        public string Statusrek
        {
            get { return _Statusrek; }
            set { _Statusrek = value; }
        }
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }
        public string Nukegunit
        {
            get { return _Nukegunit; }
            set { _Nukegunit = value; }
        }
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }
        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }
        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
        }
        public string Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }
        public decimal Nilaidpa
        {
            get { return _Nilaidpa; }
            set { _Nilaidpa = value; }
        }
        public decimal Nilaispdlalu
        {
            get { return _Nilaispdlalu; }
            set { _Nilaispdlalu = value; }
        }
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        /// <summary>
        /// Derived on each read as Nilaispdlalu + Nilai, so 1,000 + 250 gives 1,250. The setter
        /// discards its value, so writing this property changes nothing.
        /// </summary>
        public decimal Nilaispdtot
        {
            get { return this.Nilaispdlalu + this.Nilai; }
            set { }
        }
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }
        #endregion

        #region Constructor
        #endregion

        #region Method
        /// <summary>
        /// Not virtual and returns "0", so the mode branches in this class's View, GetProperties
        /// and GetColumns take the default path: the label view, the default title, four footers
        /// and the Kdper, Nmper and Nilai columns.
        /// </summary>
        public string GetMode()
        {
            return DEFAULT_MODE;
        }

        public void SetPageKey(HttpContext page)
        {
            // The cast throws if the session value is not a string, and a missing value gives
            // null. Idxkode is fixed at 2 here, and SetFilterKey overwrites it from the parent
            // record when that runs.
            Kdtahap = (string)page.Session["KDTAHAP"];
            Idxkode = 2;
        }

        public IList View(string label)
        {
            IList v = null;
            // Any error while loading or stamping is swallowed, and v is returned as it stood:
            // null if the load failed, or a list with only some rows stamped.
            try
            {
                if (GetAdapter().Request["id"] == "3050101")
                {
                    if (this.GetMode().Equals(GRID_PROG_KEG))
                        v = base.View("ProgKeg");
                    else if (this.GetMode().Equals(GRID_PROG))
                        v = base.View("Prog");
                    else if (this.GetMode().Equals(GRID_KEG))
                        v = base.View("Keg");
                    else
                        v = base.View(label);
                }
                else
                {
                    // With no "id" in the request, nothing loads and null is returned, so callers
                    // must handle a null list.
                    if (GetAdapter().Request["id"] == null) return v;
                    v = base.View(label);
                }

                // Each row gets this object's Tglvalid and month range by reflection, so rows must
                // expose those public properties.
                for (int i = 0; i < v.Count; i++)
                {
                    v[i].GetType().GetProperty("Tglvalid").SetValue(v[i], Tglvalid, null);
                    v[i].GetType().GetProperty("Kd_bulan1").SetValue(v[i], Kd_bulan1, null);
                    v[i].GetType().GetProperty("Kd_bulan2").SetValue(v[i], Kd_bulan2, null);
                }
            }
            catch (Exception e) { }
            return v;
        }

        /// <summary>
        /// Parameter.Key must end "Mtgkey-Type" (the activity screens' "Kdkegunit-Mtgkey-Type" too);
        /// with fewer parts the index throws, and the error is passed on to the caller.
        /// </summary>
        public void Insert(string label)
        {
            try
            {
                string key = Parameter.Key;
                // RemoveEmptyEntries drops empty parts, so a key such as "-D" has one part and fails.
                string[] ss = key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                // For "K1-M2-D", Length is 3, so indexes 1 and 2 give Mtgkey "M2" and Type "D".
                this.Mtgkey = ss[ss.Length - 2];                
                this.Type = ss[ss.Length - 1];
                base.Insert(label);
            }
            catch (Exception) { throw; }
        }
        #region Validasi
        public int Update(string label)
        {
            // The residue check runs first with n = 1, then ValidateTotal. base.Update is called
            // only when both return null; otherwise the first error is thrown.
            Exception err = ValidateValue(GetAdapter(), 1);
            if (err == null)
            {
                err = ValidateTotal(GetAdapter());
                if (err == null)
                    return base.Update(label);
                else
                    throw err;
            }
            else
            {
                throw err;
            }
        }

        public Exception ValidateValue(HttpContext page)
        {
            // Passes n = 0, so this overload always returns null. Within these classes, the
            // residue check runs only from Update.
            return ValidateValue(page, 0);
        }

        public Exception ValidateValue(HttpContext page, int n)
        {
            if (n == 0 || AllowSuperUser) return null;
            // A fresh control carries only Unitkey, Kdtahap, Kdkegunit, Mtgkey, Kdper and the
            // month range into ValidateResiduSPD. This object's other fields do not reach the
            // procedure and are not changed.
            SkordetControl dc = new SkordetControl();
            dc.Unitkey = this.Unitkey;
            dc.Kdtahap = this.Kdtahap;
            dc.Kdkegunit = this.Kdkegunit;
            dc.Mtgkey = this.Mtgkey;
            dc.Kdper = this.Kdper;
            dc.Kd_bulan1 = this.Kd_bulan1;
            dc.Kd_bulan2 = this.Kd_bulan2;
            IList result = dc.ExecSP("ValidateResiduSPD");
            // The procedure must return at least one row whose first three columns are decimals
            // (nilaidpa, realisasi, residu). Otherwise the indexing or the casts throw, and Update
            // passes that exception on.
            object[] objs = (object[])result[0];
            decimal nilaidpa = (decimal)objs[0];
            decimal realisasi = (decimal)objs[1];
            decimal residu = (decimal)objs[2];
            // Only a value strictly above residu fails: with residu 500.00, Nilai 500.00 passes
            // and 500.01 is rejected.
            if (this.Nilai > residu)
            {
                // Amounts use the "###,##0.00" format, so 1234567.5 prints as 1,234,567.50 with
                // the current culture's separators. The inner exception carries the message "-1".
                return new Exception("Nilai DPA = "+nilaidpa.ToString("###,##0.00")+". "
                        + "Realisasi = " + realisasi.ToString("###,##0.00") + ". Nilai rekening "
                        + this.Kdper + " (" + this.Nilai.ToString("###,##0.00")
                        + ") melebihi sisa DPA yang belum direalisasikan (" + residu.ToString("###,##0.00")
                        + ")!", new Exception("-1"));
            }
            return null;
        }
        #endregion
        public int Delete(string label)
        {
            return base.Delete(label);
        }

        public new IProperties GetProperties()
        {
            // Hides the base method with new, so a caller holding a base-class reference gets the
            // base version. Subclasses call this one through base.GetProperties() and then adjust
            // the result.
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "SPD - Belanja Langsung";
            if (this.GetMode().Equals(GRID_PROG_KEG))
                props.TitleList = "Daftar Program Kegiatan";
            else if (this.GetMode().Equals(GRID_PROG))
                props.TitleList = "Daftar Program";
            else if (this.GetMode().Equals(GRID_KEG))
                props.TitleList = "Daftar Kegiatan";
            else
                props.TitleList = "Rekening DPA Belanja Langsung";
            props.TitleFilter = "Kegiatan";
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";
            // Rows are identified by Idxsko, Unitkey and Mtgkey, three of the five fields
            // GetEntries adds.
            props.PrimaryKeys = new string[]{"Idxsko","Unitkey","Mtgkey"};
            props.FindFields = new string[] { "Kode", "Uraian" };
            props.ReadOnlyFields = new string[] { "Idxsko", "Idxkode", "Unitkey",
                "Kdkegunit", "Kdper", "Nmper", "Type", "Idxkode",
                "Kdtahap", "Kd_bulan1", "Kd_bulan2", "Hal", "AllowSuperUser","Reff" };
            props.WidthForm = "80%";
            props.EntryStyle = EntryStyle.WIZARD;
            // ValidatedCol 4 matches the number GetEntries gives the Nilai row.
            props.ValidatedCol = 4;
            // For request id "3050101" only, super users get page mode 21 and grid mode 6.
            // Everyone else, and every other id, gets 22 and 0.
            if (GetAdapter().Request["id"] == "3050101")
            {
                props.ModePage = this.AllowSuperUser ? 21 : 22;
                props.ModeGrid = this.AllowSuperUser ? 6 : 0;
            }
            else
            {
                props.ModePage = 22;
                props.ModeGrid = 0;
            }
            if (this.GetMode().Equals(TREE_KEG))
                props.TreeKeys = new string[] { "Kdkegunit", "Kdper", "Nmper", "Type" };
            // Only the default mode sets four footer entries, and other modes keep whatever the
            // base returned.
            if (this.GetMode().Equals(DEFAULT_MODE))
                props.Footers = new int[] { 0, 2, 1, 1 };
            return props;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            // Non-default modes show a code, a name and a width-5 Type column. GRID_PROG uses
            // Nuprgrm and Nmprgrm, with Nuprgrm as a link field; TREE_KEG, GRID_KEG and
            // GRID_PROG_KEG use Nukeg and Nmkegunit.
            if (!this.GetMode().Equals(DEFAULT_MODE))
            {
                if (this.GetMode().Equals(GRID_PROG))
                {
                    fields.Add(Fields.GetLinkBoundField("Nuprgrm=Kode", typeof(string), 15));
                    fields.Add(Fields.GetTextBoundField("Nmprgrm=Uraian", typeof(string)));                
                }
                else
                {
                    fields.Add(Fields.GetTextBoundField("Nukeg=Kode", typeof(string), 15));
                    fields.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(string)));
                }
                fields.Add(Fields.GetTextBoundField("Type=Tipe", typeof(string),5));                
            }
            else
            {
                fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
                fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
                fields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));
            }
            return fields;
        }

        #region Relasi

        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // Sets Unitkey, Kdunit and Kdtahap on the child by reflection. If the child lacks
                // one of them, GetProperty returns null and the resulting exception is swallowed,
                // which skips the later assignments, so a missing Unitkey also leaves Kdunit and
                // Kdtahap unset.
                dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
            }
            catch (Exception e) { }
        }

        public void SetFilterKey(BaseBO bo)
        {
            try
            {
                // Keys are copied from the parent record in order, and each cast must match
                // exactly (DateTime, string or int); a null int or DateTime also fails. The first
                // failure is swallowed, leaving that field and every later one, including Reff, at
                // its previous value.
                base.SetFilterKey(bo);
                Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
                Idxsko = (string)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
                Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
                Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
                Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                Idprgrm = (string)bo.GetType().GetProperty("Idprgrm").GetValue(bo, null);
                Kd_bulan1 = (int)bo.GetType().GetProperty("Kd_bulan1").GetValue(bo, null);
                Kd_bulan2 = (int)bo.GetType().GetProperty("Kd_bulan2").GetValue(bo, null);
                Reff = 4;
            }
            catch (Exception e) { }
        }
        #endregion

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Nilai, added as entry 4, is the amount ValidateValue compares against residu on
            // Update.
            HashTableofParameterRow entries = new HashTableofParameterRow();
            entries.Add(new ParameterRowTextBox(page, this, "Idxsko"), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Kdkegunit"), 2);
            entries.Add(new ParameterRowTextBox(page, this, "Mtgkey"), 3);
            entries.Add(new ParameterRowTextBox(page, this, "Nilai"), 4);
            entries.Add(new ParameterRowTextBox(page, this, "Unitkey"), 5);
            return entries;
        }

        #endregion

    }
}
