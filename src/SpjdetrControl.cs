/*
 * Backs the detail rows (account lines) of an SPJ document, with subclasses for activity-level
 * summaries and read-only views. Header values (unit, SPJ number and date, stage, activity,
 * status, approval dates) are copied from the parent record by SetFilterKey and from the request
 * and session by SetPageKey. These values then drive which rows View returns, how Insert splits
 * the selected key, how ValidateValue measures remaining budget and which page and grid modes
 * GetProperties picks. Update runs ValidateValue and then ValidateTotal before saving, throwing
 * the first exception either returns.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpjdetrControl : BaseDataControlUIEntry
    {
        private string _Mtgkey;

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        private decimal _Nilai = 0;

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        /// <summary>
        /// Starts at the default DateTime; CommonMethods.IsSah on this value decides the edit mode
        /// in GetProperties.
        /// </summary>
        private DateTime _Tglsah = new DateTime();

        public DateTime Tglsah
        {
            get { return _Tglsah; }
            set { _Tglsah = value; }
        }

        private DateTime _Tglvalid = new DateTime();

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        /// <summary>
        /// Defaults to today so a new row has an SPJ date even before SetFilterKey copies the
        /// parent's date.
        /// </summary>
        private DateTime _Tglspj = DateTime.Today;

        public DateTime Tglspj
        {
            get { return _Tglspj; }
            set { _Tglspj = value; }
        }

        private string _Nojetra;

        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }

        private string _Nospj;

        public string Nospj
        {
            get { return _Nospj; }
            set { _Nospj = value; }
        }

        private string _Unitkey;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Kddana;

        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        private int _Idxkode = 0;

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        private string _Kdpers;

        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        private string _Kdper;

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Nmper;

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        private string _Type;

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Nmdana;

        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        private string _Kdkegunit;

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        private string _Idprgrm;

        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }

        private string _Nukeg;

        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        private string _Nmkegunit;

        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        private string _Kdtahap;

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private int _Position = 0;

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private string _Kdstatus;

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        private decimal _Nilaik = 0;

        public decimal Nilaik
        {
            get { return _Nilaik; }
            set { _Nilaik = value; }
        }

        private decimal _Nilnol = 0;

        public decimal Nilnol
        {
            get { return _Nilnol; }
            set { _Nilnol = value; }
        }

        private int _Kjenis = 0;

        public int Kjenis
        {
            get { return _Kjenis; }
            set { _Kjenis = value; }
        }

        public override string GetMode()
        {
            return "0";
        }

        /// <summary>
        /// Loaded rows do not carry the header's SPJ date, so each one is stamped with this
        /// instance's Tglspj through reflection before the list is returned.
        /// </summary>
        public override IList View(string label)
        {
            IList result = base.View(label);

            for (int i = 0; i < result.Count; i++)
            {
                result[i].GetType().GetProperty("Tglspj").SetValue(result[i], this.Tglspj, null);
            }

            return result;
        }

        /// <summary>
        /// The selected lookup key may hold several parts joined by "-"; only the first, trimmed,
        /// becomes Mtgkey. For example "K1 - D" gives Mtgkey "K1". Empty parts are dropped, so a
        /// key with no non-empty part throws an IndexOutOfRangeException before anything is
        /// inserted.
        /// </summary>
        public override void Insert(string label)
        {
            string code = this.Parameter.Key;
            string[] codes = code.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            this.Mtgkey = codes[0].Trim();

            base.Insert(label);
        }

        /// <summary>
        /// Validation runs in a fixed order: the per-account value check with n = 1, then the total
        /// check. base.Update is reached only when both return null; otherwise the returned
        /// exception is thrown.
        /// </summary>
        public override int Update(string label)
        {
            Exception ex = this.ValidateValue(this.GetAdapter(), 1);
            if (ex == null)
            {
                ex = this.ValidateTotal(this.GetAdapter());
                if (ex == null)
                {
                    return base.Update(label);
                }
                else
                    throw ex;
            }
            else
                throw ex;
        }

        /// <summary>
        /// Passes n = 0, which makes the two-argument overload return null without any check.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            return ValidateValue(page, 0);
        }

        /// <summary>
        /// Returns an exception instead of throwing it, so callers choose whether to stop; Update
        /// passes n = 1 to run the check.
        /// </summary>
        public Exception ValidateValue(HttpContext page, int n)
        {
            if (n == 0) return null;

            // Rows with Idxkode 6, or whose Kdper starts with "7", are exempt. Kdper must be
            // non-empty here because Substring(0, 1) throws on null or empty strings.
            if (this.Idxkode == 6 || this.Kdper.Substring(0, 1) == "7")
                return null;

            decimal _nilai = this.Nilai;
            decimal _total = 0;
            decimal _totalsemua = 0;
            decimal _total2 = 0;

            // Budget ceiling for this unit, stage, activity and account, summed over Nilai through
            // UtilityBO.GetTotal with the "Total" label.
            DaskrControl bo2 = new DaskrControl();
            bo2.Unitkey = this.Unitkey;
            bo2.Kdtahap = this.Kdtahap;
            bo2.Kdkegunit = this.Kdkegunit;
            bo2.Mtgkey = this.Mtgkey;
            _total = UtilityBO.GetTotal("Total", bo2, "Nilai");
            // A second instance with the same unit, SPJ date, SPJ number, activity and account is
            // loaded with the "TotalRek" statement; a null result counts as nothing realized yet.
            SpjdetrControl bo = new SpjdetrControl();
            bo.Unitkey = this.Unitkey;
            bo.Tglspj = this.Tglspj;
            bo.Nospj = this.Nospj;
            bo.Kdkegunit = this.Kdkegunit;
            bo.Mtgkey = this.Mtgkey;

            bo = (SpjdetrControl)bo.Load("TotalRek");

            _totalsemua = bo == null ? 0 : bo.Nilai;
            // Remaining budget equals the ceiling minus what is already realized. For example, a
            // ceiling of 1,000,000 with 600,000 realized leaves 400,000: a Nilai of 450,000 is
            // rejected, while exactly 400,000 passes because the comparison is strict.
            _total2 = _total - _totalsemua;
            if (_nilai > _total2)
            {
                // The inner exception carries "-1"; the amounts are formatted with two decimals
                // and group separators under the current culture.
                return new Exception("Nilai DPA = " + _total.ToString("###,##0.00") + ". Realisasi DPA = " + _totalsemua.ToString("###,##0.00") +
                        ". Nilai rekening " + this.Kdper + " (" + _nilai.ToString("###,##0.00") +
                        ") melebihi sisa DPA yang belum direalisasikan (" + _total2.ToString("###,##0.00") + ")!", new Exception("-1"));
            }

            return null;
        }

        /// <summary>
        /// Page layout depends on the parent SPJ. In draft mode per PspjControl.ModeDraft, a record
        /// that IsSah accepts gets ModePage 22 with ModeGrid 0, otherwise 21 with 6. Outside draft
        /// mode both are 0.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitlePage = "SPJ - Belanja Langsung";
            prop.TitleList = "Rincian SPJ Belanja Langsung";
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new string[] { "Kdkegunit", "Nospj", "Unitkey", 
                "Nojetra", "Idxkode", "Kdper", "Nmper", "Kdtahap", "Tglspj" };
            // Kddana is the only field that may be left empty on save.
            prop.AllowNulls = new string[] { "Kddana" };

            prop.WidthForm = "80%";
            if (PspjControl.ModeDraft(this))
            {
                prop.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglsah) ? 22 : 21;
                prop.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglsah) ? 0 : 6;
            }
            else
            {
                prop.ModePage = 0;
                prop.ModeGrid = 0;
            }

            prop.TitleLinks = new string[2] { "BPK", "Rincian" };
            prop.PageEntry = 10;
            prop.EntryStyle = HtmlTable.ENTRY_STYLE.FILTER_VERTICAL;
            // GetMode returns "0" in this class, so Footers are set and TreeKeys are not; the tree
            // keys apply only when GetMode returns "1".
            if (this.GetMode() == "1")
            {
                prop.TreeKeys = new string[4] { "Kdkegunit", "Kdper", "Nmper", "Type" };
            }

            if (this.GetMode() == "0")
                prop.Footers = new int[5] { 0, 0, 2, 1, 1 };

            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            // Shows the fund name in the grid but binds the stored Kddana key, using the list
            // built by SetSelectableValues.
            columns.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(string), 15).SetIsList(true).SetKeyField("Kddana"));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }

        /// <summary>
        /// Pushes unit and stage onto a lookup control through reflection. Exceptions are
        /// swallowed, so a control lacking Kdtahap keeps the Unitkey already set on it.
        /// </summary>
        public void SetParamKey(IDataControl bo)
        {
            try
            {
                bo.GetType().GetProperty("Unitkey").SetValue(bo, this.Unitkey, null);
                bo.GetType().GetProperty("Kdtahap").SetValue(bo, this.Kdtahap, null);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only the Nmdana field is filled. When the web setting "sbdana" is "Y", the funds come
        /// from SbdanarControl, limited to this unit, the current stage, the activity and the
        /// account. Otherwise every fund from JdanaControl is listed.
        /// </summary>
        public void SetSelectableValues(DropDownList ddl, string field)
        {
            if (field == "Nmdana")
            {
                if (WebsetControl.GetValset(this.GetAdapter(), "sbdana").Equals("Y"))
                {
                    SbdanarControl bo = new SbdanarControl();
                    bo.Unitkey = this.Unitkey;
                    bo.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
                    bo.Kdkegunit = this.Kdkegunit;
                    bo.Mtgkey = this.Mtgkey;
                    IList ls = bo.View("All");
                    ddl.DataTextField = "Nmdana";
                    ddl.DataValueField = "Kddana";
                    ddl.DataSource = ls;
                    ddl.DataBind();
                }
                else
                {
                    JdanaControl bo = new JdanaControl();
                    IList ls = bo.View("All");
                    ddl.DataTextField = "Nmdana";
                    ddl.DataValueField = "Kddana";
                    ddl.DataSource = ls;
                    ddl.DataBind();
                }
            }
        }

        /// <summary>
        /// Copies the parent SPJ header onto this row by reflection. The parent must expose every
        /// named property with the cast type, otherwise GetProperty returns null and the call
        /// throws.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Nospj = (string)bo.GetType().GetProperty("Nospj").GetValue(bo, null);
            this.Tglspj = (DateTime)bo.GetType().GetProperty("Tglspj").GetValue(bo, null);
            this.Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            this.Tglsah = (DateTime)bo.GetType().GetProperty("Tglsah").GetValue(bo, null);
            this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
            this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            this.Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
        }

        /// <summary>
        /// Entry form rows are the account lookup, a fund dropdown keyed Kddana, and the Nilai text
        /// box.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow htp = new HashTableofParameterRow();

            htp.Add(ParameterRowValid49.GetRowLookupDaskSpj(page, this, true));
            htp.Add(new ParameterRow("Kddana=Dana", 12,
                BaseDataControl.GetList(new JdanaControl()), "Kddana=Nmdana", 40).SetEditable(true));
            htp.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0));

            return htp;
        }

        /// <summary>
        /// Reads "kode" from the request and the stage and link index from the session. A missing
        /// or non-numeric value ends the try block silently, leaving the remaining fields,
        /// including Nojetra, at their previous values.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                this.Idxkode = int.Parse(page.Request["kode"]);
                this.Kdtahap = (string)page.Session["KDTAHAP"];

                int _Link = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                this.Position = _Link;

                this.Nojetra = "41";
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Activity-level view over the same "Spjdetr" data. It keeps only detail rows and replaces
    /// each row's Nilai with a total across the SPJ, and its Insert expects a three-part key.
    /// </summary>
    [Serializable]
    public class SpjdetkegControl : SpjdetrControl
    {
        public SpjdetkegControl()
            : base()
        {
            this.XMLName = "Spjdetr";
        }

        /// <summary>
        /// Both ValidateTotal and the one-argument ValidateValue return null, hiding the checks of
        /// the same signatures.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            Exception ex = null;
            return ex;
        }

        public Exception ValidateValue(HttpContext page)
        {
            Exception ex = null;
            return ex;
        }

        /// <summary>
        /// Loads with the "Filter" statement and keeps only rows whose Type is "D", after stamping
        /// each with the header's SPJ date, approval date and SPJ number. Each kept row's Nilai is
        /// replaced by the "All" total for its unit, SPJ number and activity with Nojetra "41".
        /// Every item must cast to SpjdetrControl.
        /// </summary>
        public override IList View(string label)
        {
            IList insts = base.View(this.XMLName, "Filter", this);
            ArrayList result = new ArrayList();
            foreach (SpjdetrControl entity in insts)
            {
                entity.GetType().GetProperty("Tglspj").SetValue(entity, this.Tglspj, null);
                entity.GetType().GetProperty("Tglsah").SetValue(entity, this.Tglsah, null);
                entity.GetType().GetProperty("Nospj").SetValue(entity, this.Nospj, null);

                if ((string)entity.GetType().GetProperty("Type").GetValue(entity, null) == "D")
                {
                    entity.Tglvalid = this.Tglvalid;

                    SpjdetrControl bo = new SpjdetrControl();
                    bo.Unitkey = entity.Unitkey;
                    bo.Nospj = entity.Nospj;
                    bo.Kdkegunit = entity.Kdkegunit;

                    bo.Nojetra = "41";

                    decimal _nilai = UtilityBO.GetTotal("All", bo, "Nilai");
                    entity.Nilai = _nilai;
                    result.Add(entity);
                }
            }
            return result;
        }

        /// <summary>
        /// The key must have at least three non-empty "-" parts in the order activity, account,
        /// type. For example "A1-M2-D" sets Kdkegunit "A1", Mtgkey "M2" and Type "D". Fewer parts
        /// throw IndexOutOfRangeException.
        /// </summary>
        public override void Insert(string label)
        {
            string code = this.Parameter.Key;
            string[] codes = code.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            this.Kdkegunit = codes[0];
            this.Mtgkey = codes[1];
            this.Type = codes[2];

            if (this.Type == "D")
            {
                Exception ex = null;

                this.Nojetra = "41";

                if (ex == null)
                    base.Insert(label);
                else
                    throw ex;
            }
            else
            {
                // Only type "D" rows can be inserted; any other type raises this message instead
                // of saving.
                throw new Exception("Data yang anda pilih bukan rincian obyek!");
            }
        }

        public new int Delete(string label)
        {
            // Always deletes with the "All" statement regardless of the label passed in.
            int i = base.Delete("All");
            return i;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleList = "Rincian SPJ";
            prop.ModeGrid = (Util.CommonMethods.IsSah(this.Tglsah) || long.Parse(this.GetAdapter().Request["id"]) == 50203 || long.Parse(this.GetAdapter().Request["id"]) == 50203) ? 0 : 0;
            prop.ModePage = (Util.CommonMethods.IsSah(this.Tglsah) || long.Parse(this.GetAdapter().Request["id"]) == 50203 || long.Parse(this.GetAdapter().Request["id"]) == 50203) ? 22 : 22;
            prop.EntryStyle = HtmlTable.ENTRY_STYLE.VERTICAL;
            // Three footer entries line up with the three columns from GetColumns below.
            prop.Footers = new int[3] { 0, 2, 1 };
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // The code column is a link here, unlike the plain text code in the base grid.
            columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }
    }

    /// <summary>
    /// Read-only variant: both modes are reset to 0 and only one title link is kept.
    /// </summary>
    [Serializable]
    public class SpjdetkegjurControl : SpjdetkegControl
    {
        public SpjdetkegjurControl()
            : base()
        {
            this.XMLName = "Spjdetr";
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleList = "Rincian SPJ";
            prop.ModeGrid = 0;
            prop.ModePage = 0;
            prop.TitleLinks = new string[1] { "Rincian SPJ" };
            prop.EntryStyle = HtmlTable.ENTRY_STYLE.VERTICAL;
            prop.Footers = new int[3] { 0, 2, 1 };
            return prop;
        }
    }

    /// <summary>
    /// Account-level variant that shows rows through the base View, with Nilai among the read-only
    /// fields.
    /// </summary>
    [Serializable]
    public class SpjdetrkegControl : SpjdetrControl
    {
        public SpjdetrkegControl()
            : base()
        {
            this.XMLName = "Spjdetr";
        }

        public override IList View(string label)
        {
            return base.View(label);
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleList = "Rincian Rekening SPJ";
            prop.ReadOnlyFields = new string[9] { "Unitkey", "Nospj", "Kdper", "Nmper",
                "Nojetra", "Idxsko", "Tglspj", "Kdtahap", "Nilai" };
            prop.TitleLinks = new string[1] { "Rincian" };
            prop.ModePage = 22;
            prop.Footers = new int[4] { 0, 0, 2, 1 };
            // Marks column 4 of the grid as the validated column.
            prop.ValidatedCol = 4;
            return prop;
        }

        /// <summary>
        /// Runs the base SetPageKey first on HttpContext.Current; because that call swallows its
        /// own errors, this method continues either way. Position is then replaced with the
        /// SESSION_LINK3 value, and Nojetra becomes "22" for the two listed id values and "41" for
        /// any other.
        /// </summary>
        public new void SetPageKey(HttpContext page)
        {
            try
            {
                base.SetPageKey(HttpContext.Current);
                int _Link = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
                this.Position = _Link;

                if (long.Parse(GetAdapter().Request["id"]) == 413080103 ||
                    long.Parse(GetAdapter().Request["id"]) == 413080203)
                    this.Nojetra = "22";
                else
                    this.Nojetra = "41";
            }
            catch (Exception) { }
        }
    }
}
