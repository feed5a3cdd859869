/*
 * DaskdControl edits the DPA pendapatan rekening rows of one SK DPA, each keyed by Mtgkey, Unitkey
 * and Idxdask. The two ValidateValue overloads check a row's Nilai against its monthly cash plan
 * (DaskblndControl), its breakdown (DaskdetdControl) and the RKA value (RaskdControl). Insert and
 * Update keep the monthly cash plan in step: Insert also runs the "Bulan" statement, and Update
 * pushes any change in Nilai into month 12 and then rewrites the KasdControl total. Delete refuses
 * when breakdown rows remain. DaskdGeserControl reuses all of this for shifts between rekening,
 * with its own filters, entries and grid, and DaskduplaluControl adds nothing to the base.
 */
using System;
using System.Collections;
using CoreNET.Common.Base;
using System.Data;
using System.Web.UI.WebControls;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;
using Talteno.Valid49.BO;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable]
    public class DaskdControl : CoreNET.Common.Base.BaseDataControlUIEntry, CoreNET.Common.Base.IDataControlUIEntry
    {
        private string _Kdunitskpd;
        /// <summary>
        /// Tgldask starts at today's date, while Tglvalid starts at DateTime.MinValue until
        /// SetFilterKey copies it from the parent.
        /// </summary>
        private System.DateTime _Tgldask = System.DateTime.Today;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;
        private int _Position;
        private string _Kdkegunit;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtgkeyprev;
        private string _Mtglevel;
        private string _Nmper;
        private string _Opsi;
        private string _Idxdask;
        private decimal _Nilai;
        private string _Unitkey;
        private string _Kdunit;
        private string _Nmunit;
        private string _Nodask;
        private string _Nosah;
        private System.DateTime _Tglvalid = new DateTime();
        private string _Ketdask;
        private string _Uraian;
        private string _Kdtahap;
        private int _Idxkode;
        private bool _Pergeseran;
        private string _Jenis;
        private int _Reff;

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

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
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

        public string Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }

        public string Idxdask
        {
            get { return _Idxdask; }
            set { _Idxdask = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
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

        public string Nodask
        {
            get { return _Nodask; }
            set { _Nodask = value; }
        }

        public string Nosah
        {
            get { return _Nosah; }
            set { _Nosah = value; }
        }

        public System.DateTime Tgldask
        {
            get { return _Tgldask; }
            set { _Tgldask = value; }
        }

        public System.DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Ketdask
        {
            get { return _Ketdask; }
            set { _Ketdask = value; }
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

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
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
            get
            {
                return _Reff;
            }
            set
            {
                _Reff = value;
            }
        }

        /// <summary>
        /// Hides the base View. Each returned row gets this control's Tglvalid and AllowSuperUser
        /// through reflection, so the rows share the parent's validation state. Every row type must
        /// expose public properties with those names, or GetProperty returns null and the SetValue
        /// call throws.
        /// </summary>
        public new IList View(string label)
		{
			IList result = null;

			result = base.View(label);
			for (int i=0; i<result.Count; i++)
			{
                result[i].GetType().GetProperty("Tglvalid").SetValue(result[i], this.Tglvalid, null);

                result[i].GetType().GetProperty("AllowSuperUser").SetValue(result[i], this.AllowSuperUser, null);
			}
			return result;
        }

        public void SetPageKey(System.Web.HttpContext page)
        {
            // The cast gives null if the session has no "KDTAHAP". Idxkode is reset to 1 here, and
            // SetLinkKey may then change it.
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Idxkode = 1;
        }

        /// <summary>
        /// Returns rather than throws: null means both checks passed. Any exception thrown while
        /// loading totals is swallowed, so a failed lookup counts as a pass.
        /// </summary>
        public Exception ValidateValue(System.Web.HttpContext page)
        {
            Exception result = null;

            bool valid = true;

            try
            {
                DaskblndControl rin = new DaskblndControl();
                rin.Unitkey = this.Unitkey;
                rin.Kdtahap = this.Kdtahap;
                rin.Mtgkey = this.Mtgkey;
                rin.Idxdask = this.Idxdask;
                decimal vl = UtilityBO.GetTotal("All", rin, "Nilai");
                // Both sides are rounded to 2 decimals before comparing, e.g. a monthly total of
                // 1000.004 against Nilai 1000.00 passes, because both become 1000.00.
                valid = Math.Round(vl,2).Equals(Math.Round(this.Nilai,2));
                if (!valid)
                {
                    return new Exception("Nilai DPA tidak sama dengan nilai anggaran kasnya!");
                }
            }
            catch (Exception e) { }
            //cek match dengan penjabarannya
            try
            {
                DaskdetdControl rin1 = new DaskdetdControl();
                decimal valBW1 = rin1.GetTotal(this);
                // The breakdown total from DaskdetdControl.GetTotal must also equal Nilai at 2
                // decimals. valid is still true here whenever the first check did not return.
                valid = valid && Math.Round(valBW1,2).Equals(Math.Round(this.Nilai,2));
                if (!valid)
                {
                    return new Exception("Nilai DPA tidak sama dengan penjabarannya");
                }
            }
            catch (Exception e) { }

            return result;
		}

        /// <summary>
        /// RKA ceiling check: the RKA row for the same unit, tahap and Mtgkey is loaded by "PK".
        /// Its Nilai is the cap unless Pergeseran is set, which DaskdGeserControl.Update does. An
        /// exception from the load is returned as the result instead of being thrown.
        /// </summary>
        public Exception ValidateValue(System.Web.HttpContext page, int y)
        {
            Exception result = null;
            //cek melebihi rka
            try
            {
                RaskdControl ra = new RaskdControl();
                ra.Unitkey = this.Unitkey;
                ra.Kdtahap = this.Kdtahap;
                ra.Mtgkey = this.Mtgkey;
                ra.Load("PK");
                decimal va = ra == null ? 0 : ra.Nilai;
                if (this.Nilai > va && !Pergeseran)
                {
                    return new Exception("Nilai DPA tidak boleh melebihi nilai RKA-nya");
                }
            }
            catch (Exception e) { result = e; }
            return result;
        }

        public void Insert(string label)
        {
            // The selected key is "<Mtgkey>-<level>". For example, "4110101-D" gives Mtgkey
            // "4110101" and level "D". Only "D" rows can be inserted. A key with no "-" leaves one
            // element, and spl[1] then throws.
            string[] spl = this.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (spl[1].Trim().Equals("D"))
            {
                this.Mtgkey = spl[0];
                base.Insert(label);
                // Runs right after the main insert so the row gets its monthly rows from the
                // "Bulan" statement.
                base.Insert("Bulan");
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
        }

        public new int Update(string label)
        {
            int result = -1;
            Exception ex = null;
            if (ex == null)
            {
                if (ex == null)
                {
                    // The row as it was before editing is read from the session. If nothing is
                    // stored there, old is null and reading old.Nilai throws.
                    DaskdControl old = (DaskdControl)this.GetAdapter().Session[Talteno.Valid49.Util.Constant.SESSION_CURRENT_OBJECT];
                    // The whole difference goes to month 12. For example, old 1000 and new 1200
                    // give nx = 200, so a month-12 value of 300 becomes 500. A new value of 500
                    // gives nx = -500 and 300 - 500 = -200, which is rejected before anything is
                    // saved.
                    decimal nx = this.Nilai - old.Nilai;
                    DaskblndControl rBl = new DaskblndControl();
                    rBl.Parameter = new BaseParameter();
                    rBl.Unitkey = this.Unitkey;
                    rBl.Idxdask = this.Idxdask;
                    rBl.Kdtahap = this.Kdtahap;
                    rBl.Mtgkey = this.Mtgkey;
                    rBl.Kd_bulan = 12;
                    rBl.Load("PK");
                    rBl.Nilai = rBl.Nilai + nx;
                    if (rBl.Nilai >= 0)
                    {
                        // Order: the DPA row first, then the month-12 row, then the "Kas" total
                        // over the monthly rows is written into the KasdControl month-12 record.
                        result = base.Update(label);
                        rBl.Update("");
                        decimal cv = 0;
                        cv = CoreNET.Common.Base.UtilityBO.GetTotal("Kas", rBl, "Nilai");
                        KasdControl kd = new KasdControl();
                        kd.Unitkey = this.Unitkey;
                        // The tahap comes from TahapControl.GetTahapan, not from this row's
                        // Kdtahap.
                        kd.Kdtahap = TahapControl.GetTahapan(base.GetAdapter());
                        kd.Kd_bulan = 12;
                        kd.Nilai = cv;
                        kd.Update("");
                    }
                    else
                    {
                        throw new Exception("Pertambahan/pengurangan akan dimasukkan pada anggaran kas periode terakhir. Sesuaikan terlebih dahulu anggaran kas periode terakhir agar memenuhi pengurangan!");
                    }
                }
                else
                {
                    throw ex;
                }
            }
            else
            {
                throw ex;
            }
            return result;
        }

        public new int Delete(string label)
        {
            bool valid = true;
            try
            {
                DaskdetdControl dd = new DaskdetdControl();
                dd.Unitkey = this.Unitkey;
                dd.Idxdask = this.Idxdask;
                dd.Mtgkey = this.Mtgkey;
                // Only breakdown rows with Reff 5 are counted. If any exist, nothing is deleted
                // and the exception below is thrown.
                dd.Reff = 5;
                IList li = dd.View("All");
                if (li.Count == 0)
                {
                    DaskblndControl dd11 = new DaskblndControl();
                    dd11.Unitkey = this.Unitkey;
                    dd11.Idxdask = this.Idxdask;
                    dd11.Mtgkey = this.Mtgkey;
                    // All monthly cash rows for this unit, Idxdask and Mtgkey are removed before
                    // the DPA row itself.
                    dd11.Delete("All");
                }
                else
                {
                    valid = false;
                }
            }
            catch (Exception) { throw; }
            if (valid)
            {
                return base.Delete(label);
            }
            else
            {
                throw new Exception("DPA Penjabaran tidak kosong. Hapus dibatalkan!");
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties result = (ViewListProperties)base.GetProperties();
            result.TitlePage = "DPA - Pendapatan";
            result.TitleList = "Rekening DPA Pendapatan";
            result.TitleFilter = "SK DPA";
            result.StatementLabelForDeleteList = "";
            result.StatementLabelForLoadList = "PK";
            result.StatementLabelForSaveList = "";
            result.StatementLabelForViewList = "All";
            result.FindFields = new string[] { "Kode", "Uraian" };
            result.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Idxdask" };
            result.ReadOnlyFields = new string[] { "Idxdask", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Tglvalid", "AllowSuperUser","Reff" };
            result.WidthForm = "80%";
            // Editing is open only in draft mode with "dpastrict" set to "T". Even then, a row
            // already validated (IsSah on Tglvalid) is locked unless AllowSuperUser is set.
            if (SkdaskControl.ModeDraft(this) && WebsetControl.GetValset(this.GetAdapter(), "dpastrict").Equals("T"))
            {
                result.ModePage = (Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser) ? 22 : 21;
                result.ModeGrid = (Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser) ? (int)Constant.Mode.NONE : (int)Constant.Mode.DPA_PENDAPATAN;
            }
            else
            {
                result.ModePage = 22;
                result.ModeGrid = (int)Constant.Mode.NONE;
            }
            result.Footers = new int[] { 0, 2, 1 };
            // GetProperties also sets Opsi: "H" for tree entry when "treerek" is "Y", otherwise
            // "D" for multiple entry.
            if (WebsetControl.GetValset(this.GetAdapter(), "treerek").Equals("Y"))
            {
                Opsi = "H";
                result.EntryStyle = (int)Constant.EntryStyle.Tree;
            }
            else
            {
                Opsi = "D";
                result.EntryStyle = (int)Constant.EntryStyle.Multiple;
            }
            return result;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection result = new DataControlFieldCollection();
            result.Add(Fields.GetLinkBoundField("Kdper=Kode"));
            result.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            result.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));

            return result;
        }

        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow htable = new HashTableofParameterRow();
            // The unit lookup is placed at position 1, ahead of the DPA lookup, and both refresh
            // the list when changed.
            htable.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
            htable.Add(ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            return htable;
        }

        /// <summary>
        /// Copies the key fields from the parent SK DPA object through reflection. The parent must
        /// expose Idxdask, Unitkey and Tglvalid, with Tglvalid as a DateTime. A null parent leaves
        /// every field unchanged. Reff is set before base.SetFilterKey runs.
        /// </summary>
        public void SetFilterKey(CoreNET.Common.Base.BaseBO bo)
        {
            if (bo != null)
            {
                Reff = (int)Constant.ReffRincian.Dpa;
                base.SetFilterKey(bo);
                Idxdask = (string)bo.GetType().GetProperty("Idxdask").GetValue(bo, null);
                Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Tglvalid = (System.DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
                Kdunit = (string)bo.GetValue("Kdunit");
                Nmunit = (string)bo.GetValue("Nmunit");
            }
        }

        public void SetLinkKey(System.Web.HttpContext page, int id)
        {
            // Uses HttpContext.Current, not the page argument, so Kdtahap comes from the current
            // request's session.
            SetPageKey(System.Web.HttpContext.Current);
            // Maps the link id to Idxkode: 1 gives 1, 2 gives 3, 4 gives 5, and 3 depends on the
            // unit. Any other id keeps the 1 set by SetPageKey.
            switch (id)
            {
                case 1:
                    Idxkode = 1;
                    break;
                case 2:
                    Idxkode = 3;
                    break;
                case 3:
                    // For id 3, the SKPKD's own unit gets Idxkode 5 with a DaskbControl detail
                    // list. Every other unit gets Idxkode 2 with a DaskrControl.
                    if (Unitkey == PemdaControl.GetSKPKD(base.GetAdapter()).Unitkey)
                    {
                        Idxkode = 5;
                        page.Session[Constant.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskbControl();
                    }
                    else
                    {
                        Idxkode = 2;
                        page.Session[Constant.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskrControl();
                    }
                    
                    break;
                case 4:
                    Idxkode = 5;
                    break;
                default:
                    break;
            }
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow htable = new HashTableofParameterRow();
            // Only Mtgkey and Nilai are entered. The key parts other than Mtgkey come from
            // SetFilterKey.
            htable.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0), 1);
            htable.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0), 2);
            return htable;
        }
    }

    [Serializable]
    public class DaskdGeserControl : DaskdControl, IDataControlUIEntry
    {
        public DaskdGeserControl()
        {
            // Uses the same XMLName as DaskdControl, so the shift screen works on the same Daskd
            // rows.
            XMLName = "Daskd";
        }

        public new int Update(string label)
        {
            // Setting Pergeseran lets a shift exceed the RKA value in ValidateValue(page, y).
            this.Pergeseran = true;
            CoreNET.Common.Base.IDataControl old = (CoreNET.Common.Base.IDataControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
            // The pre-edit object is cast to DaskdGeserControl. Another type in that session slot
            // makes the cast throw.
            this.Mtgkeyprev = ((DaskdGeserControl)old).Mtgkey;
            DaskbControl d = new DaskbControl();
            base.GetAdapter().Session[Talteno.Valid49.Util.Constant.SESSION_OBJECT_FOR_LIST_DETIL3] = d;
            // base.Update resolves to DaskdControl.Update, so the month-12 cash adjustment also
            // applies, here with the "Geser" statement.
            return base.Update("Geser");
        }

        /// <summary>
        /// Ignores id, so Idxkode stays at the 1 set by SetPageKey, and Nodask is cleared.
        /// </summary>
        public new void SetLinkKey(System.Web.HttpContext page, int id)
        {
            SetPageKey(System.Web.HttpContext.Current);
            Nodask = "";
        }

        public new HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow htable = new HashTableofParameterRow();
            // Request id 30402 gets the SKPD and DPA lookups. Every other id gets the unit kerja
            // lookups before DPA, and a missing or non-numeric id makes long.Parse throw.
            if (long.Parse(page.Request["id"]) == 30402L)
            {
                htable.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
                htable.Add(ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            }
            else
            {
                htable.Add(ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false).SetAllowRefresh(true));
                htable.Add(ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false).SetAllowRefresh(true));
                htable.Add(ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            }
            return htable;
        }

        public new IProperties GetProperties()
        {
            // Starts from DaskdControl.GetProperties, so the Opsi side effect still happens before
            // these settings replace the entry style, modes and read-only fields.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.EntryStyle = (int)Constant.EntryStyle.Single;
            properties.ModePage = (int)Constant.Mode.NONE;
            properties.ModeGrid = (int)Constant.Mode.DPA_GESER;
            properties.ReadOnlyFields = new string[] { "Idxdask", "Unitkey", "Tglvalid", "Position", "Idxkode", "Reff" };
            properties.ValidatedCol = 4;
            properties.TitleLinks = new string[] { "Pendapatan", "Belanja Tidak Langsung", "Belanja Langsung", "Pembiayaan" };
            return properties;
        }

        public new HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            // Jenis is set to PENGURANGAN on every call, and both branches add the same rekening
            // lookup, so the entries are always that lookup followed by Nilai.
            Jenis = Talteno.Valid49.Util.Constant.TrxType.PENGURANGAN.ToString();
            HashTableofParameterRow htable = new HashTableofParameterRow();
            if (Jenis == Talteno.Valid49.Util.Constant.TrxType.PENAMBAHAN_r.ToString())
            {
                htable.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            }
            else
            {
                htable.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            }
            htable.Add(new ParameterRowTextBox(page, this, "Nilai", false, 50));
            return htable;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection result = new DataControlFieldCollection();
            // Same columns as DaskdControl, except that the code is shown as plain text rather
            // than a link.
            result.Add(Fields.GetTextBoundField("Kdper=Kode"));
            result.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            result.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));
            return result;
        }
    }

    /// <summary>
    /// Inherits all behaviour from DaskdControl unchanged and, unlike the other two classes, is not
    /// marked Serializable.
    /// </summary>
    public class DaskduplaluControl : DaskdControl, IDataControlUIEntry
    {
    }
}
