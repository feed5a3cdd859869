/*
 * Manages one budget line keyed by Mtgkey, Unitkey, Idxdask and Kdkegunit, with its amount in
 * Nilai, on top of the CoreNET entry base class: it supplies list titles, columns, filters and
 * entry rows, and sends insert, update and delete through the base statements. Update takes the
 * change in Nilai against the pre-edit object held in session and adds it to the month-12
 * DaskblnrControl row. It saves, checks the pagu ceiling and, only if that passes, writes the
 * month row and a month-12 KaskegControl total. Delete goes ahead only when no DaskdetrControl
 * rows with Reff 5 remain. Many steps read or write other controls' properties by reflection, so
 * those property names must exist on the target types. DaskrGeserControl reuses the same logic
 * through the "Geser" statement label and its own layout.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Collections;

using System.Web.UI;
using System.Web;

using ICSharpCode.SharpZipLib.Zip;

using Talteno.Valid49.Util;

using CoreNET.Common.Base;
using CoreNET.Common.UI;


namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Update casts the session's current object back to DaskrControl, so instances live in session
    /// state; Serializable lets that state be stored outside the process.
    /// </summary>
    [Serializable]
    public class DaskrControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        /// <summary>
        /// Mode codes compared with GetMode() in View and GetProperties to choose the statement
        /// label and list title.
        /// </summary>
        public const string DEFAULT_MODE = "0";
        public const string TREE_KEG = "1";
        public const string GRID_PROG = "2";
        public const string GRID_KEG = "21";
        public const string GRID_PROG_KEG = "3";

        //--- property block begin

        #region Kolom
        private string _Kdunitskpd;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;
        private int _Position;
        private string _Kdper;
        private string _Mtgkey;
        /// <summary>
        /// Filled by DaskrGeserControl.Update with the Mtgkey of the pre-edit session object,
        /// before the "Geser" save.
        /// </summary>
        private string _Mtgkeyprev;
        private string _Mtglevel;
        private string _Nmper;
        private string _Idxdask;
        private string _Nosah;
        private string _Nodask;
        /// <summary>
        /// Starts as the date the object was created, with no time part.
        /// </summary>
        private DateTime _Tgldask = DateTime.Today;
        private string _Ketdask;
        private string _Kdkegunit;
        private string _Nukeg;
        private string _Nukegunit;
        private string _Nmkegunit;
        private string _Nmsifat;
        private decimal _Nilai;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Idprgrm;
        private string _Nuprgrm;
        private string _Nmprgrm;
        private string _Kdurus;
        private string _Uraian;
        private string _Kdtahap;
        private string _Type;
        private string _Opsi;
        /// <summary>
        /// SetPageKey sets this to 2, and SetLinkKey then changes it by tab.
        /// </summary>
        private int _Idxkode;
        /// <summary>
        /// Stays at DateTime.MinValue until SetFilterKey copies it from the filter object. View
        /// stamps it onto every returned row, and GetProperties passes it to CommonMethods.IsSah.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        /// <summary>
        /// When true, ValidateValue(page, int) skips the check that Nilai must not exceed the
        /// RaskrControl value. DaskrGeserControl.Update sets it.
        /// </summary>
        private bool _Pergeseran;
        private string _Jenis;
        /// <summary>
        /// SetFilterKey sets this to 4, and GetProperties lists it as read-only.
        /// </summary>
        private int _Reff;

        #endregion

        #region Data Member

        public string Kdunitskpd
        {
            get { return _Kdunitskpd; }
            set { _Kdunitskpd = value; }
        }

        public string Nmunitskpd
        {
            get { return _Nmunitskpd; }
            set { _Nmunitskpd = value; }
        }

        public string Unitkeyskpd
        {
            get { return _Unitkeyskpd; }
            set { _Unitkeyskpd = value; }
        }

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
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
        public string Mtgkeyprev
        {
            get { return _Mtgkeyprev; }
            set { _Mtgkeyprev = value; }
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

        public string Idxdask
        {
            get { return _Idxdask; }
            set { _Idxdask = value; }
        }

        public string Nosah
        {
            get { return _Nosah; }
            set { _Nosah = value; }
        }

        public string Nodask
        {
            get { return _Nodask; }
            set { _Nodask = value; }
        }

        public DateTime Tgldask
        {
            get { return _Tgldask; }
            set { _Tgldask = value; }
        }

        public string Ketdask
        {
            get { return _Ketdask; }
            set { _Ketdask = value; }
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

        public string Nmsifat
        {
            get { return _Nmsifat; }
            set { _Nmsifat = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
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

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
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

        public string Kdurus
        {
            get { return _Kdurus; }
            set { _Kdurus = value; }
        }

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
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

        public string Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public bool Pergeseran
        {
            get { return _Pergeseran; }
            set { _Pergeseran = value; }
        }

        public string Jenis
        {
            get { return _Jenis; }
            set { _Jenis = value; }
        }

        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }
        #endregion

        #region	IDataControlUIEntry

        /// <summary>
        /// Builds two text-box entry rows, Mtgkey at position 1 and Nilai at position 2. Each is
        /// bound to the property of the same name on this object.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow result = new HashTableofParameterRow();
            result.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0), 1);
            result.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0), 2);
            

            return result;
        }

        public string GetMode()
        {
            return DEFAULT_MODE;
        }

        /// <summary>
        /// The cast yields null when the session has no "KDTAHAP" entry. It throws if the entry
        /// holds something other than a string.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Idxkode = 2;
        }

        /// <summary>
        /// Picks a statement label from the mode, except for the request id noted below, which
        /// always uses the caller's label. It then copies this object's Tglvalid and AllowSuperUser
        /// onto each row. Any exception is caught, including a missing or non-numeric "id" request
        /// value. The caller then gets null, or the list with only the rows stamped before the
        /// failure.
        /// </summary>
        public IList View(string label)
        {
            IList result = null;

            result = null;
            try
            {
                //-- 30402 : Daftar kegiatan SUKPD
                if (long.Parse(this.GetAdapter().Request["id"]) != 30402)
                {
                    if (this.GetMode().Equals(GRID_PROG_KEG))
                    {
                        result = base.View("ProgKeg");
                    }
                    else if (this.GetMode().Equals(GRID_PROG))
                    {
                        result = base.View("Prog");
                    }
                    else if (this.GetMode().Equals(GRID_KEG))
                    {
                        result = base.View("Keg");
                    }
                    else
                    {
                        result = base.View(label);
                    }
                }
                else
                {
                    result = base.View(label);
                }
                // The rows are set through reflection, so each row type must expose settable
                // Tglvalid and AllowSuperUser properties of matching types.
                for (int i = 0; i < result.Count; i++)
                {
                    result[i].GetType().GetProperty("Tglvalid").SetValue(result[i], this.Tglvalid, null);
                    result[i].GetType().GetProperty("AllowSuperUser").SetValue(result[i], this.AllowSuperUser, null);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// The first '-'-separated piece of Parameter.Key becomes Mtgkey; empty pieces are dropped
        /// first. For example, a key "5.2-X" gives Mtgkey "5.2", and "-5.2" also gives "5.2". An
        /// empty key leaves no pieces, so ary[0] throws and the exception is rethrown.
        /// </summary>
        public void Insert(string label)
        {
            try
            {
                string[] ary = this.Parameter.Key.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                this.Mtgkey = ary[0];

                // The caller's label is inserted first and the "Bulan" statement second, both from
                // the same property values.
                base.Insert(label);
                
                base.Insert("Bulan");
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        public int Update(string label)
        {
            int result = -1;

            Exception err = null;

            if (err == null)
            {
                if (err == null)
                {
                    // The session must hold the pre-edit DaskrControl, not this edited copy.
                    // Otherwise the delta is wrong or the cast fails. Example: stored Nilai 1,000
                    // and new Nilai 1,500 give delta 500.
                    DaskrControl curr_daskr = ((DaskrControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT]);
                    decimal delta = this.Nilai - curr_daskr.Nilai;

                    DaskblnrControl daskblnr = new DaskblnrControl();
                    daskblnr.Parameter = new BaseParameter();
                    daskblnr.Unitkey = this.Unitkey;
                    daskblnr.Kdkegunit = this.Kdkegunit;
                    daskblnr.Idxdask = this.Idxdask;
                    daskblnr.Kdtahap = this.Kdtahap;
                    daskblnr.Mtgkey = this.Mtgkey;
                    // Only the month-12 row of DaskblnrControl is loaded and shifted by the delta.
                    // In the example above, a month-12 value of 200 becomes 700.
                    daskblnr.Kd_bulan = 12;
                    daskblnr.Load("PK");
                    daskblnr.Nilai += delta;

                    // Saved before the check because ValidatePagu builds a fresh DaskrControl and
                    // totals it through the "All" statement, not from this object.
                    result = base.Update(label);

                    // Passing 1 gets past the -1 early return in ValidateTotal, so the pagu check
                    // always runs here.
                    err = ValidateTotal(this.GetAdapter(), 1);
                    if (err != null)
                    {
                        // Rolls back by writing the pre-edit Nilai again before throwing. The
                        // month row is still unwritten at this point, because its Update comes
                        // later.
                        this.Nilai = curr_daskr.Nilai;
                        result = base.Update(label);
                        throw (err);
                    }

                    // Written only after the pagu check passes, so a rejected edit never touches
                    // the month row.
                    daskblnr.Update(""); //-- Update DASKBLNR

                    decimal total = new decimal(0);
                    // The month-12 KaskegControl value is set to the "Kas" total of Nilai over the
                    // month rows. Its stage comes from TahapControl.GetTahapan rather than from
                    // this.Kdtahap.
                    total = UtilityBO.GetTotal("Kas", daskblnr, "Nilai");

                    KaskegControl kaskeg = new KaskegControl();
                    kaskeg.Unitkey = this.Unitkey;
                    kaskeg.Kdkegunit = this.Kdkegunit;
                    kaskeg.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
                    kaskeg.Kd_bulan = 12;
                    kaskeg.Nilai = total;

                    kaskeg.Update("");
                }
                else
                {
                    throw (err);
                }
            }
            else
            {
                throw (err);
            }

            return result;
        }

        /// <summary>
        /// Reff 5 narrows the DaskdetrControl "All" query. Any returned row blocks the delete and
        /// leads to the exception at the end. With none, every DaskblnrControl row matching unit,
        /// Idxdask, Mtgkey and Kdkegunit is deleted first, then this row through the base.
        /// </summary>
        public int Delete(string label)
        {
            bool ok = true;
            try
            {
                //-- DASKR yg akan dihapus harus sudah bersih dahulu DASKDETR-nya
                DaskdetrControl daskdetr = new DaskdetrControl();
                daskdetr.Idxdask = this.Idxdask;
                daskdetr.Unitkey = this.Unitkey;
                daskdetr.Kdtahap = this.Kdtahap;
                daskdetr.Mtgkey = this.Mtgkey;
                daskdetr.Kdkegunit = this.Kdkegunit;
                daskdetr.Reff = 5;
                IList daskbs = daskdetr.View("All");

                if (daskbs.Count == 0)
                {
                    DaskblnrControl daskblnr = new DaskblnrControl();
                    daskblnr.Unitkey = this.Unitkey;
                    daskblnr.Idxdask = this.Idxdask;
                    daskblnr.Mtgkey = this.Mtgkey;
                    daskblnr.Kdkegunit = this.Kdkegunit;
                    daskblnr.Delete("All");
                }
                else
                {
                    //-- Belum bersih, minta dibersihkan dahulu
                    ok = false;
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }

            if (ok)
            {
                return base.Delete(label);
            }
            else
            {
                throw (new Exception("DPA Penjabaran tidak kosong. Hapus dibatalkan!"));
            }
        }

        /// <summary>
        /// Runs two equality checks, each rounded to 2 decimals with decimal Math.Round's default
        /// to-even rounding, so 10.005 becomes 10.00 and 10.015 becomes 10.02. It returns the first
        /// failure as a new Exception and null when both match. An exception inside either block is
        /// swallowed, and that check counts as passed.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            Exception e = null;
            bool ok = true;

            try
            {
                // With no Kdbulan set, the "All" total is meant to add up every month row for this
                // line. For example, twelve rows of 100 give 1,200, which must equal Nilai.
                DaskblnrControl daskblnr = new DaskblnrControl();
                daskblnr.Unitkey = this.Unitkey;
                daskblnr.Kdtahap = this.Kdtahap;
                daskblnr.Kdkegunit = this.Kdkegunit;
                daskblnr.Mtgkey = this.Mtgkey;
                daskblnr.Idxdask = this.Idxdask;

                decimal total = UtilityBO.GetTotal("All", daskblnr, "Nilai");
                ok = (Math.Round(total, 2).Equals(Math.Round(this.Nilai, 2)));
              
                if (!ok)
                {
                    return new Exception("Nilai DPA tidak sama dengan nilai anggaran kasnya!", e);
                }
            }
            catch (Exception)
            {
            }

            try
            {
                DaskdetrControl daskdetr = new DaskdetrControl();
                // The DaskdetrControl total for this line is compared with Nilai in the same
                // rounded way.
                decimal taskpd = daskdetr.GetTotal(this);

                ok = (ok && (Math.Round(taskpd, 2).Equals(Math.Round(this.Nilai, 2))));
               
                if (!ok)
                {
                    return new Exception("Nilai DPA tidak sama dengan penjabarannya");
                }
            }
            catch (Exception)
            {
            }
            
            return e;
        }

        /// <summary>
        /// Loads the RaskrControl row with the same unit, stage, activity and Mtgkey. It rejects a
        /// Nilai above that row's value unless Pergeseran is set. Example: RKA 5,000 and Nilai
        /// 6,000 fail, while 5,000 passes. Errors while loading are swallowed and give null.
        /// </summary>
        public Exception ValidateValue(HttpContext page, int iskegListInSummary)
        {
            Exception e = null;

            try
            {
                RaskrControl raskr = new RaskrControl();
                raskr.Unitkey = this.Unitkey;
                raskr.Kdtahap = this.Kdtahap;
                raskr.Kdkegunit = this.Kdkegunit;
                raskr.Mtgkey = this.Mtgkey;
                raskr.Load("PK");

                decimal raskrVal = (raskr == null) ? 0 : raskr.Nilai;

                if ((this.Nilai > raskrVal) && (!this.Pergeseran))
                {
                    return new Exception("Nilai DPA tidak boleh melebihi nilai RKA-nya");
                }
            }
            catch (Exception)
            {
            }

            return e;
        }

        /// <summary>
        /// Passing -1 skips the check entirely and returns null. Any other value runs ValidatePagu
        /// on this object.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int iskegListInSummary)
        {
            if (iskegListInSummary == -1) return null;
            Exception e = ValidatePagu(page, this);
            return e;
        }

        /// <summary>
        /// Reads Unitkey and Kdkegunit by reflection outside any try, so a dc without these string
        /// properties throws to the caller. The ceiling comes from KegunitControl.GetPagu, and the
        /// comparison is left to the overload below.
        /// </summary>
        public static Exception ValidatePagu(HttpContext page, IDataControl dc)
        {
            Exception e = null;

            KegunitControl kegunit = new KegunitControl();

            string unitkey = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
            string kdkegunit = (string)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
            string kdtahap = (string)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);

            decimal pagu = KegunitControl.GetPagu(page, unitkey, kdkegunit);
            e = ValidatePagu(page, dc, pagu);

            return e;
        }

        /// <summary>
        /// Leaves Mtgkey unset on the probe object, so the "All" total is meant to cover every line
        /// of that unit, activity, Idxdask and stage, not just one. Equal to pagu passes; above it
        /// fails. Any error is swallowed and gives null.
        /// </summary>
        public static Exception ValidatePagu(HttpContext page, IDataControl dc, decimal pagu)
        {
            Exception e = null;

            try
            {
                string unitkey = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
                string kdkegunit = (string)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
                string idxdask = (string)dc.GetType().GetProperty("Idxdask").GetValue(dc, null);
                string kdtahap = (string)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);

                DaskrControl daskr = new DaskrControl();
                daskr.Unitkey = unitkey;
                daskr.Idxdask = idxdask;
                daskr.Kdtahap = kdtahap;
                daskr.Kdkegunit = kdkegunit;

                decimal total = UtilityBO.GetTotal("All", daskr, "Nilai");

                if (total > pagu)
                {
                    // The pagu is formatted with grouping and two decimals. For example, 1234567.5
                    // shows as 1,234,567.50 under a culture that uses comma grouping.
                    e = new Exception("Nilai DPA melebihi pagu kegiatan (" + pagu.ToString("#,##0.00") + ") !");
                }
            }
            catch (Exception)
            {
            }

            return e;
        }

        #endregion

        #region IDataControlUI

        /// <summary>
        /// Starts from the base properties and sets titles, statement labels, keys and read-only
        /// fields. Two WebsetControl settings decide the entry style and whether editing is
        /// allowed. This also changes Opsi as a side effect.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties result = (ViewListProperties)base.GetProperties();
            result.TitlePage = "DPA - Belanja";

            if (this.GetMode().Equals(GRID_PROG_KEG))
            {
                result.TitleList = "Daftar Program Kegiatan";
            }
            else if (this.GetMode().Equals(GRID_PROG))
            {
                result.TitleList = "Daftar Program";
            }
            else if (this.GetMode().Equals(GRID_KEG))
            {
                result.TitleList = "Daftar Kegiatan";
            }
            else
            {
                result.TitleList = "Rekening DPA Belanja";
            }

            result.TitleFilter = "Kegiatan";
            result.StatementLabelForDeleteList = "";
            result.StatementLabelForLoadList = "PK";
            result.StatementLabelForSaveList = "";
            result.StatementLabelForViewList = "All";

            result.PrimaryKeys = new string[] { "Idxdask", "Mtgkey", "Unitkey", "Kdkegunit" };
            result.FindFields = new string[] { "Kode", "Uraian" };
            result.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Idxdask", "Kdkegunit" };
            // Key fields and values stamped by View or SetFilterKey are shown but cannot be typed
            // into.
            result.ReadOnlyFields = new string[] { "Idxdask", "Unitkey", "Kdkegunit", "Kdper", "Nmper", "Tglvalid", "AllowSuperUser", "Reff" };

            result.WidthForm = "80%";

            //-- treerek
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                result.EntryStyle = ViewStyle.GRID_HEADER_KEY;
            }
            else
            {
                this.Opsi = "D";
                result.EntryStyle = ViewStyle.GRID;
            }

            // Editing is possible only in draft or geser mode and when "dpastrict" is "T". Even
            // then, a line that IsSah reports for its Tglvalid becomes view-only unless the user
            // is a super user.
            if ((SkdaskControl.ModeDraft(this) || SkdaskControl.ModeGeser(this.GetAdapter()))
                && WebsetControl.GetValset(this.GetAdapter(), "dpastrict").Equals("T"))
            {
                bool isSah = CommonMethods.IsSah(this.Tglvalid);

                result.ModeGrid = isSah && !base.AllowSuperUser ? DataGridEdit.ViewOnly : DataGridEdit.ViewAndEdit;
                result.ModePage = ((isSah && !base.AllowSuperUser) ? PageStyle.DEFAULT : PageStyle.Editable);
            }
            else
            {
                result.ModePage = PageStyle.ViewOnly;
                result.ModeGrid = DataGridEdit.ViewOnly;
            }


            // Only TREE_KEG sets tree keys and only DEFAULT_MODE sets footers, so other modes get
            // neither.
            if (this.GetMode().Equals(TREE_KEG))
            {
                result.TreeKeys = new string[] { "Kdkegunit", "Kdper", "Nmper", "Type" };
            }

            if (this.GetMode().Equals(DEFAULT_MODE))
            {
                result.Footers = new int[] { 0, 2, 1, 1 };
            }


            return result;
        }

        /// <summary>
        /// Three columns: Kdper as a link under "Kode", Nmper as text under "Uraian", and Nilai as
        /// a decimal under "Jumlah".
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection result = new DataControlFieldCollection();

            result.Add(Fields.GetLinkBoundField("Kdper=Kode"));
            result.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            result.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));

            return result;
        }

        /// <summary>
        /// Acts only when the target type's name contains "Kegunit". It copies user scoping and
        /// this object's unit and stage onto it by reflection. Exceptions are swallowed, so a
        /// failure partway leaves the properties already set in place.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    // Requires a WebuserControl in session under "DataUser". A missing entry makes
                    // user null, and the resulting error is swallowed with nothing set.
                    WebuserControl user = (WebuserControl)this.GetAdapter().Session["DataUser"];
                    UserkegControl userkeg = new UserkegControl();
                    userkeg.Userid = user.Userid.Trim();
                    userkeg.Load("PK");

                    string userid = user.Userid.Trim();
                    string unituserid = userkeg.Unituserid; if (unituserid == null) unituserid = "";
                    // The lookup is limited to the user only when "userkeg" is "Y" and the trimmed
                    // Groupid is not "1". Otherwise both user fields are blanked.
                    if (WebsetControl.GetValset(this.GetAdapter(), "userkeg").Equals("Y") && (!user.Groupid.Trim().Equals("1")))
                    {
                        //-- Beban user
                        dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
                    }
                    else
                    {
                        //-- Tidak terkait user
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Three refreshable lookups, added in this order: unit, activity tree and DPA.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow result = new HashTableofParameterRow();

            result.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
            result.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            result.Add(ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));

            return result;
        }

        /// <summary>
        /// Clears fields that depend on the changed filter. A unit change clears program, activity
        /// and DPA; an activity change clears only DPA. Any other button reloads the activity name
        /// and number from MkegiatanControl by Kdkegunit. The sender must be an ImageButton or the
        /// cast throws.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                this.Idprgrm = "";
                this.Nuprgrm = "";
                this.Nmprgrm = "";
                this.Kdkegunit = "";
                this.Nukeg = "";
                this.Nmkegunit = "";
                this.Idxdask = "";
                this.Nodask = "";
            }
            else if (((ImageButton)sender).CommandArgument.Contains("Kdkegunit"))
            {
                this.Idxdask = "";
                this.Nodask = "";
            }
            else
            {
                MkegiatanControl daskuFilter = new MkegiatanControl();
                daskuFilter.Kdkegunit = this.Kdkegunit;
                daskuFilter.Load("PK");

                this.Kdkegunit = daskuFilter.Kdkegunit;
                this.Nukeg = daskuFilter.Nukeg;
                this.Nmkegunit = daskuFilter.Nmkegunit;
            }
        }



        /// <summary>
        /// SetPageKey runs on HttpContext.Current rather than on page. This sets Idxkode to 2,
        /// which tabs other than 1 to 4 keep.
        /// </summary>
        public void SetLinkKey(HttpContext page, int iTab)
        {
            SetPageKey(HttpContext.Current);

            switch (iTab)
            {
                case 1: Idxkode = 1; break;
                case 2: Idxkode = 3; break;
                case 3:
                    {
                        // A null Unitkey throws here. When the unit is the one
                        // PemdaControl.GetSKPKD returns, a DaskbControl is queued for the detail
                        // list; otherwise a fresh DaskrControl is.
                        if (Unitkey.Equals(PemdaControl.GetSKPKD(GetAdapter()).Unitkey))
                        {
                            this.Idxkode = 5;
                            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskbControl();
                        }
                        else
                        {
                            this.Idxkode = 2;
                            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskrControl();					
                        }

                        // Both session detail slots end up pointing to the same object.
                        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3];
                    }
                    break;
                case 4: Idxkode = 5; break;
            }
        }

        /// <summary>
        /// Reff is set before the base call, and the reflected copies come after it, so they
        /// overwrite anything the base set for the same properties. A null Kdunit or Nmunit throws
        /// on Trim, and that exception is swallowed, so the copies after it, such as Idprgrm, are
        /// skipped. A null bo changes nothing.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            if (bo != null)
            {
                try
                {
                    this.Reff = 4;
                    base.SetFilterKey(bo);

                    this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
                    this.Idxdask = (string)bo.GetType().GetProperty("Idxdask").GetValue(bo, null);
                    this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                    this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
                    this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                    this.Kdunit = ((string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null)).Trim();
                    this.Nmunit = ((string)bo.GetType().GetProperty("Nmunit").GetValue(bo, null)).Trim();
                    this.Idprgrm = (string)bo.GetType().GetProperty("Idprgrm").GetValue(bo, null);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }

    /////////////////////////////////
    //----DASKRPOT BEGIN-----------
    /////////////////////////////////
    [Serializable]
    public class DaskrpotControl : DaskrControl, IDataControlUI
    {
        #region IDataControlUI
        #endregion
    }

    /////////////////////////////////
    //----DASKRPOT END-------------
    /////////////////////////////////

    /////////////////////////////////
    //----DASKRGESER BEGIN-----------
    /////////////////////////////////
    [Serializable]
    public class DaskrGeserControl : DaskrControl, IDataControlUIEntry
    {
        #region Constructor
        public DaskrGeserControl()
            : base()
        {
            // Sets the base class's XMLName to "Daskr" as soon as the object is built, before any
            // statement label such as "Geser" is used.
            base.XMLName = "Daskr";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Declared with new, not override, so it runs only when called through a DaskrGeserControl
        /// reference. Through a DaskrControl reference the inherited Update runs instead. The
        /// session object must be a DaskrGeserControl for the cast. The save always uses the
        /// "Geser" label, and Pergeseran being true lifts the RKA cap in ValidateValue.
        /// </summary>
        public new int Update(string lanel)
        {
            this.Pergeseran = true;

            IDataControl curr_DaskrGes = (IDataControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];

            this.Mtgkeyprev = ((DaskrGeserControl)curr_DaskrGes).Mtgkey;

            return base.Update("Geser");
        }

        #endregion

        #region IDataControlUI
        /// <summary>
        /// Ignores the tab. After SetPageKey it blanks the DPA number and activity number and name,
        /// so they are picked afresh.
        /// </summary>
        public new void SetLinkKey(HttpContext page, int iTab)
        {
            SetPageKey(HttpContext.Current);

            this.Nodask = "";
            this.Nukeg = "";
            this.Nmkegunit = "";
        }

        /// <summary>
        /// Runs DaskrControl.GetProperties first, including its Opsi side effect, then replaces the
        /// style, modes and read-only fields with an edit-only grid. For the SUKPD list id there
        /// are four title links; otherwise there is one.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties result = (ViewListProperties)base.GetProperties();

            result.EntryStyle = ViewStyle.DEFAULT;
            result.ModePage = PageStyle.DEFAULT;
            result.ModeGrid = DataGridEdit.EditOnly;

            result.ReadOnlyFields = new string[] { "Idxdask", "Unitkey", "Kdkegunit", "Tglvalid", "Position", "Idxkode", "Reff" };
            result.ValidatedCol = 4;

            //-- 30402 : Daftar kegiatan SUKPD
            if (long.Parse(this.GetAdapter().Request["id"]) == 30402)
            {
                result.TitleLinks = new string[] { "Pendapatan", "Belanja Tidak Langsung", "Belanja Langsung", "Pembiayaan" };
            }
            else
            {
                result.TitleLinks = new string[] { "Belanja Langsung" };
            }

            return result;
        }

        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow result = new HashTableofParameterRow();

            //-- 30402 : Daftar kegiatan SUKPD
            if (long.Parse(page.Request["id"]) == 30402)
            {
                result.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
                result.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
                result.Add(ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            }
            else
            {
                result.Add(ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false).SetAllowRefresh(true));
                result.Add(ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false).SetAllowRefresh(true));
                result.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
                result.Add(ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            }

            return result;
        }

        /// <summary>
        /// Sets Jenis to "2" each time it is called, then adds the Matang lookup and a Nilai text
        /// box.
        /// </summary>
        public new HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow result = new HashTableofParameterRow();
            this.Jenis = 2.ToString();

            if (this.Jenis.Equals(2.ToString()))//-- Matang
            {
                result.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            }
            else
            {
                result.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            }

            result.Add(new ParameterRowTextBox(page, this, "Nilai", false, 50));

            return result;
        }

        /// <summary>
        /// The same three columns as the base, except that Kdper is plain text instead of a link.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {

            DataControlFieldCollection result = new DataControlFieldCollection();

            result.Add(Fields.GetTextBoundField("Kdper=Kode"));
            result.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            result.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));

            return result;
        }
        #endregion
    }
    /////////////////////////////////
    //----DASKRGESER END-------------
    /////////////////////////////////
}
