/*
 * These classes are data controls for detail lines in a web entry screen: indirect-spending SPJ
 * lines and their journal views, SKP lines, and STS revenue and financing lines. Each one holds
 * one line's fields and tells the base classes how to show it through GetProperties, GetColumns
 * and GetEntries. A parent control's keys arrive through SetFilterKey. SetPageKey then reads the
 * request and session to fill Idxkode, Kdtahap, Position and Nojetra. Both steps should run before
 * GetProperties or the queries, because those read the copied dates, statuses and keys. The
 * journal subclasses set Kjenis before they run the shared "Detjur" view.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Summary description for SpjdetrtlControl. RINCIAN SPJ BELANJA TIDAK LANGSUNG
    /// </summary>
    [Serializable()]
    public class SpjdetrtlControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        // Buat field dan property secara manual
        // ---------------------------------------------------------------------------
        private DateTime _Tglsah = new DateTime();

        private String _Mtgkey;
        private Decimal _Nilai;
        private String _Nojetra;
        private String _Nospj;
        private String _Unitkey;
        private String _Kddana;
        private int _Idxkode;
        private String _Kdpers;
        private String _Kdper;
        private String _Nmper;
        private String _Type;
        private String _Nmdana;
        private String _Kdtahap;
        private String _Kdkegunit;
        private int _Position;
        private Decimal _Nilaik = 0; // untuk TTUM

        private decimal _Nilnol = 0;
        /// <summary>
        /// Journal kind read by the "Detjur" view in the journal subclasses. Zero means not yet
        /// chosen, and SpjdetrtljurControl.View then replaces it with 1.
        /// </summary>
        private int _Kjenis = 0;

        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        public String Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }
        public string Nospj
        {
            get { return _Nospj; }
            set { _Nospj = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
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
        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }
        /// <summary>
        /// The default DateTime value from the field initializer acts as the "no date" marker that
        /// GetProperties compares against. It changes only when SetFilterKey copies the parent's
        /// Tglsah.
        /// </summary>
        public DateTime Tglsah
        {
            get { return _Tglsah; }
            set { _Tglsah = value; }
        }
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        public decimal Nilaik
        {
            get { return _Nilaik; }
            set { _Nilaik = value; }
        }
        public decimal Nilnol
        {
            get { return _Nilnol; }
            set { _Nilnol = value; }
        }
        public int Kjenis
        {
            get { return _Kjenis; }
            set { _Kjenis = value; }
        }
        // ---------------------------------------------------------------------------

        // Buat method spesial seperti Insert, Update, Delete, Load, View
        // buat view yang spesial.
        public void Insert(string label)
        {
            // The key is split on '-' with empty pieces dropped, and the first piece, trimmed,
            // becomes Mtgkey. For example, "ABC - 12" gives ["ABC ", " 12"], so Mtgkey is "ABC".
            // An empty or all-dash key leaves no pieces, and keys[0] then throws before anything
            // is inserted.
            String[] keys = Parameter.Key.Split(new Char[] { '-' },
                StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = keys[0].Trim();
            // Mtgkey has to be assigned before this call so that the base insert sees the parsed
            // key.
            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            // Starts from the base class's properties and changes only the settings listed below.
            // The cast throws if the base returns any other properties type.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            // -----------------------------------------------------------------------
            //  Parameter View Detail Rincian SPJ - Belanja Tidak Langsung
            // -----------------------------------------------------------------------
            properties.TitlePage = "SPJ - Belanja Tidak Langsung";
            properties.TitleList = "Rincian Belanja Tidak Langsung";
            properties.TitleFilter = "Unit Organisasi";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            // These are the column captions from GetColumns ("Kode", "Uraian"), not the property
            // names.
            properties.FindFields = new string[] { "Kode", "Uraian"};
            properties.ReadOnlyFields = new String[] { "Nospj", "Unitkey", "Nojetra", "Idxkode", "Kdper", "Nmper", "Nilai" };
            properties.WidthForm = "80%";
            // Only the fund code may be left empty. The other entry values are either required or
            // read-only.
            properties.AllowNulls = new String[] { "Kddana" };
            // ModePage is 22 on every path, so only ModeGrid changes. In draft mode a Tglsah that
            // is still the default gives grid mode 4, and a set Tglsah gives 0. Outside draft mode
            // the grid mode is always 0.
            if (PspjControl.ModeDraft(this))
            {
                if (Tglsah != new DateTime())
                {
                    properties.ModePage = 22;
                    properties.ModeGrid = 0;
                }
                else
                {
                    properties.ModePage = 22;
                    properties.ModeGrid = 4;
                }
            }
            else
            {
                properties.ModePage = 22;
                properties.ModeGrid = 0;
            }
            // The array has four entries, one for each of the four columns that GetColumns
            // returns, in the same order.
            properties.Footers = new int[] { 0, 0, 2, 1 };
            properties.TitleLinks = new String[] { "BPK", "Rincian SPJ" };
            properties.EntryStyle = 2;
            return properties;
        }
        // -----------------------------------------------------------------------
        //  Parameter View Field Rincian SPJ
        // -----------------------------------------------------------------------
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // Each spec has the form "property=caption". The bound property is left of '=' and the
            // header text is right of it.
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            // This is a list column. It shows Nmdana but stores Kddana, and SetSelectableValues
            // fills its drop-down.
            columns.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(String), 15)
                .SetIsList(true).SetKeyField("Kddana"));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
            return columns;
        }
        /// <summary>
        /// Only the "Nmdana" field is handled here. Any other field name leaves the drop-down as it
        /// was.
        /// </summary>
        public void SetSelectableValues(System.Web.UI.WebControls.DropDownList ddl, string field)
        {
            if (field == "Nmdana")
            {
                // When the web setting "sbdana" is exactly "Y", the choices narrow to fund sources
                // for this unit, the current stage and the parsed Mtgkey. Any other value lists
                // every fund from JdanaControl.
                if (WebsetControl.GetValset(GetAdapter(), "sbdana").Equals("Y"))
                {
                    SbdanartlControl sbdanaControl = new SbdanartlControl();
                    sbdanaControl.Unitkey = this.Unitkey;
                    sbdanaControl.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                    sbdanaControl.Mtgkey = Mtgkey;
                    IList list = sbdanaControl.View("All");
                    ddl.DataTextField = "Nmdana";
                    ddl.DataValueField = "Kddana";
                    ddl.DataSource = list;
                    ddl.DataBind();
                }
                else
                {
                    JdanaControl jdanaControl = new JdanaControl();
                    IList list = jdanaControl.View("All");
                    ddl.DataTextField = "Nmdana";
                    ddl.DataValueField = "Kddana";
                    ddl.DataSource = list;
                    ddl.DataBind();
                }
            }
        }
        // -----------------------------------------------------------------------
        //  Set Filters
        // -----------------------------------------------------------------------
        public void SetFilterKey(BaseBO bo)
        {
            // The bo must be a PspjControl, or the casts throw. Idxkode is read by reflection, so
            // it fails if bo has no Idxkode property or if that property does not hold an int.
            base.SetFilterKey(bo);
            Unitkey = ((PspjControl)bo).Unitkey;
            Nospj = ((PspjControl)bo).Nospj;
            Tglsah = ((PspjControl)bo).Tglsah;
            Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
        }
        // -----------------------------------------------------------------------
        //  Set Value pada PK
        // -----------------------------------------------------------------------
        public void SetPageKey(HttpContext page)
        {
            // The values are read in order and any exception is swallowed. A step that fails
            // leaves its field and all later fields with their old values. For example, a missing
            // "kode" makes Int32.Parse throw at once, so Kdtahap, Position and Nojetra stay
            // unchanged.
            try
            {
                Idxkode = Int32.Parse(page.Request["kode"]);
                Kdtahap = (string)page.Session["KDTAHAP"];
                int nourut = Int32.Parse((String)page.Session[ConstantApp.SESSION_LINK2]);
                Position = nourut;
                // This fixed code is assigned only when the kode and session parses above succeed.
                Nojetra = "41";
            }
            catch (Exception ex) { ex = null; }
        }
        // -----------------------------------------------------------------------
        //  Get Entry
        // -----------------------------------------------------------------------
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Builds the entry form in display order: the lookup row from
            // ParameterRowValid49.GetRowLookupDaskSpj, an editable fund drop-down, and a Nilai
            // text box. This drop-down always lists every fund from JdanaControl and ignores the
            // "sbdana" setting that SetSelectableValues follows.
            HashTableofParameterRow htorParamRow = new HashTableofParameterRow();

            htorParamRow.Add(ParameterRowValid49.GetRowLookupDaskSpj(page, this, true));
            htorParamRow.Add(new ParameterRow("Kddana=Dana", 12, BaseDataControl.GetList(new JdanaControl()),
                "Kddana=Nmdana", 40).SetEditable(true));
            htorParamRow.Add(new ParameterRowTextBox(page, this, "Nilai", true, 50));

            return htorParamRow;
        }
        public int Delete(string label)
        {
            // Passes straight to the base delete with the same label.
            return base.Delete(label);
        }

    }

    /// <summary>
    /// Resume: SPJ Rincian Jurnal Belanja Tidak langsung
    /// </summary>
    [Serializable()]
    public class SpjdetrtljurControl : SpjdetrtlControl, IDataControlUI
    {
        public SpjdetrtljurControl()
            : base()
        {
            // Sets XMLName to "Spjdetrtl", so this journal view works under that XML name.
            this.XMLName = "Spjdetrtl";
        }

        /// <summary>
        /// Declared with new, so this version runs only when the call goes through a
        /// SpjdetrtljurControl or subclass reference. A call through a base-typed reference runs
        /// the base View instead.
        /// </summary>
        public new IList View(String label)
        {
            // Kjenis selects the journal kind for the shared "Detjur" query; the label passed in
            // is ignored. Subclasses set their own kind and call this method, so kind 1 applies
            // only when no kind has been set.
            if (Kjenis == 0)
                Kjenis = 1;

            IList list = base.View("Detjur");
            return list;
        }

        /// <summary>
        /// Any failure is swallowed. If the base SetFilterKey throws, for example on its
        /// PspjControl cast, the Unitkey and Nospj assignments here are skipped. Otherwise these
        /// lines overwrite the same two fields from the PspjjurbtlControl cast.
        /// </summary>
        public new void SetFilterKey(BaseBO bo)
        {
            try
            {
                base.SetFilterKey(bo);
                Unitkey = ((PspjjurbtlControl)bo).Unitkey;
                Nospj = ((PspjjurbtlControl)bo).Nospj;
            }
            catch (Exception ex) { ex = null; }

        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Nilai=Debit", typeof(Decimal), 15));
            columns.Add(Fields.GetTextBoundField("Nilaik=Kredit", typeof(Decimal), 15));
            return columns;
        }

        public new void SetPageKey(HttpContext page)
        {
            try
            {
                // The base version reads from HttpContext.Current instead of the page argument,
                // and it swallows its own errors, so this method always goes on to the lines
                // below.
                base.SetPageKey(HttpContext.Current);
                // Position is replaced with the SESSION_LINK3 value, overriding the SESSION_LINK2
                // value the base just set.
                int nourut = Int32.Parse((String)page.Session[ConstantApp.SESSION_LINK3]);
                Position = nourut;
                Nojetra = "41";
            }
            catch (Exception ex) { ex = null; }

        }

        public new IProperties GetProperties()
        {
            // Starts from SpjdetrtlControl's properties, so the page title, find fields and entry
            // style carry over, while the list title, read-only fields, links and modes are
            // replaced.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitleList = "Rincian";
            properties.ReadOnlyFields = new String[] { "Unitkey", "Nospj", "Kdper", 
                "Nmper", "Nojetra", "Idxsko", "Tglspj", "Kdtahap", "Nilai" };

            // A request with no "id" makes StartsWith throw here, and nothing catches it. Only ids
            // beginning with "504" get the two-link title.
            if (GetAdapter().Request["id"].StartsWith("504"))
                properties.TitleLinks = new String[] { "BAS PMDN 13/06", "BAS PMDN 64/13" };
            else
                properties.TitleLinks = new String[] { "Ayat Jurnal" };

            // Both modes are forced to 0, which overrides the draft and Tglsah choice made in the
            // base GetProperties.
            properties.ModePage = 0;
            properties.ModeGrid = 0;
            // The four entries follow the four columns of this class's GetColumns: Kode, Uraian,
            // Debit and Kredit.
            properties.Footers = new int[] { 0, 2, 1, 1 };
            // Set Validasi Debit Kredit
            properties.ValidatedCol = 4;

            return properties;
        }
    }

    /// <summary>
    /// Resume: SPJ Rincian Jurnal RTL 64
    /// </summary>
    [Serializable()]
    public class Spjdetrtljur64Control : SpjdetrtljurControl, IDataControlUI
    {

        public new IList View(String label)
        {
            // Overwrites the kind before the "Detjur" query runs. The base View keeps this
            // value, so it reaches that query.
            Kjenis = ConstantApp.JENISJURNAL_NORMAL64;

            IList list = base.View("Detjur");
            return list;
        }

        public new IProperties GetProperties()
        {
            // The base here is SpjdetrtljurControl.GetProperties, and the settings below are
            // assigned again over its result.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitleList = "Rincian";
            properties.ReadOnlyFields = new String[] { "Unitkey", "Nospj", "Kdper", 
                "Nmper", "Nojetra", "Idxsko", "Tglspj", "Kdtahap", "Nilai" };

            if (GetAdapter().Request["id"].StartsWith("504"))
                properties.TitleLinks = new String[] { "BAS PMDN 13/06", "BAS PMDN 64/13" };
            else
                properties.TitleLinks = new String[] { "Ayat Jurnal" };

            properties.ModePage = 0;
            properties.ModeGrid = 0;
            properties.Footers = new int[] { 0, 2, 1, 1 };
            // Set Validasi Debit Kredit
            properties.ValidatedCol = 4;

            return properties;
        }
    }

    /// <summary>
    /// Resume: SPJ Rincian Jurnal RTL Lawan
    /// </summary>
    [Serializable()]
    public class SpjdetrrtljurloControl : SpjdetrtljurControl, IDataControlUI
    {

        public new IList View(String label)
        {
            // Overwrites the kind before the "Detjur" query runs. The base View keeps this
            // value, so it reaches that query.
            Kjenis = ConstantApp.JENISJURNAL_LAWAN;

            IList list = base.View("Detjur");
            return list;
        }

    }

    /// <summary>
    /// Summary description for SkpdetControl. RINCIAN SKP
    /// </summary>
    [Serializable()]
    public class SkpdetControl : BaseDataControlUI
    {
        // Buat field dan property secara manual
        // ---------------------------------------------------------------------------
        private DateTime _Tglskp = DateTime.Today;
        /// <summary>
        /// Starts at the default DateTime while Tglskp starts at today. As a result, Tglvalid &lt;
        /// Tglskp holds, and the editable grid mode applies until SetFilterKey copies the real
        /// dates.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private String _Kdtahap;
        private int _Idxkode;
        private String _Unitkey;
        private String _Noskp;
        private String _Uraiskp;
        private String _Mtgkey;
        private String _Kdper;
        private String _Nmper;
        private String _Nojetra;
        private Decimal _Nilai;
        private String _Type;
        private int _Position;
        private String _Kdstatus;

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        public string Noskp
        {
            get { return _Noskp; }
            set { _Noskp = value; }
        }
        public DateTime Tglskp
        {
            get { return _Tglskp; }
            set { _Tglskp = value; }
        }
        public string Uraiskp
        {
            get { return _Uraiskp; }
            set { _Uraiskp = value; }
        }
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }
        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        // ---------------------------------------------------------------------------

        // Buat method spesial seperti Insert, Update, Delete, Load, View
        // buat view yang spesial.
        public void Insert(string label)
        {
            // The key is parsed the same way as in SpjdetrtlControl.Insert. An empty or all-dash
            // key throws at keys[0].
            String[] keys = Parameter.Key.Split(new Char[] { '-' },
                StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = keys[0].Trim();
            // Kdper comes from Parameter.Field and must be non-empty. The Substring call below
            // throws on an empty or null value, and base.Insert is then never reached.
            Kdper = Parameter.Field;
            string kdbf = Kdper.Substring(0, 1);
            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            // -----------------------------------------------------------------------
            //  Parameter View Detail Rincian SKP
            // -----------------------------------------------------------------------
            properties.TitlePage = "Rincian SKP";
            properties.TitleList = "Rincian SKP";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new String[] { "Kdper", "Nmper", 
                "Noskp", "Unitkey", "Nojetra", "Mtgkey" };
            properties.WidthForm = "80%";
            // A Tglvalid earlier than Tglskp gives page mode 21 with grid mode 6. A Tglvalid on or
            // after Tglskp turns both modes to 0.
            if (Tglvalid < Tglskp)
            {
                properties.ModePage = 21;
                properties.ModeGrid = 6; // No insert(2)+Update(4)              
            }
            else
            {
                properties.ModePage = 0;
                properties.ModeGrid = 0;
            }
            // The three entries line up with the three columns in GetColumns.
            properties.Footers = new int[] { 0, 2, 1 };
            properties.PageEntry = 10; // 10 rows in 1 form entry
            properties.EntryStyle = 2;
            return properties;
        }
        // -----------------------------------------------------------------------
        //  Parameter View Field Rincian SKP
        // -----------------------------------------------------------------------
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
            return columns;
        }
        // -----------------------------------------------------------------------
        //  Set Filters
        // -----------------------------------------------------------------------
        public void SetFilterKey(BaseBO bo)
        {
            // The bo must be a SkpControl. This has to run before SetPageKey, which parses the
            // Kdstatus copied here, and before GetProperties, which compares the two copied dates.
            base.SetFilterKey(bo);
            Unitkey = ((SkpControl)bo).Unitkey;
            Noskp = ((SkpControl)bo).Noskp;
            Kdstatus = ((SkpControl)bo).Kdstatus;
            Tglvalid = ((SkpControl)bo).Tglvalid;
            Tglskp = ((SkpControl)bo).Tglskp;
        }
        // -----------------------------------------------------------------------
        //  Set Value pada PK
        // -----------------------------------------------------------------------
        public void SetPageKey(HttpContext page)
        {
            try
            {
                Idxkode = Int32.Parse(page.Request["kode"]);
                Kdtahap = (string)page.Session["KDTAHAP"];
                int nourut = Int32.Parse((String)page.Session[ConstantApp.SESSION_LINK2]);
                Position = nourut;
                // Kdstatus comes from SetFilterKey. If it is null or not a number, the parse
                // throws and the catch leaves Nojetra unchanged, even though Idxkode, Kdtahap and
                // Position are already set.
                int ikdstatus = Int32.Parse(Kdstatus);
                // Every listed status gives "11" on position 1 and "13" on any other position. Any
                // unlisted status gives "12". For example, Kdstatus "15" with Position 2 gives
                // "13", and Kdstatus "20" gives "12".
                switch (ikdstatus)
                {
                    // Reviu1
                    case 70:
                    // Rencana BTT
                    case 60:
                    case 61:
                    case 62:
                    case 63:
                    case 64:
                    case 65:
                    case 66:
                    // Revisi Perda (Rev3/Perda)
                    case 11:
                    // RAPBD Murni (1spd)
                    case 15:
                    // RAPBD Ubah (2spd)
                    case 16:
                    // Dokumen Pelaksanaan Anggaran (DPA) 
                    case 73:
                    // Revisi DPA (DPPA)
                    case 74:
                    // Pergesaran
                    case 76:
                        Nojetra = Position == 1 ? "11" : "13";
                        break;
                    default:
                        Nojetra = "12";
                        break;
                }
            }
            catch (Exception ex) { ex = null; }
        }

    }

    /// <summary>
    /// Summary description for RkmdetdControl. RINCIAN STS PENDAPATAN
    /// </summary>
    [Serializable()]
    public class RkmdetdControl : RkmdetControl, IDataControlUI
    {

        /// <summary>
        /// Validate Total
        /// </summary>
        public new Exception ValidateTotal(System.Web.HttpContext page)
        {
            // Hides the base ValidateTotal and reports no error for any page.
            Exception exception = null;

            return exception;
        }

        public new IList View(string label)
        {
            // Calls the base View overload that takes this control as its second argument.
            return base.View(label, this);
        }

        public new int Update(String label)
        {
            int row = 0;
            // Parses the request "id" as a number. A missing or non-numeric id throws here,
            // outside any catch, so the update does not happen.
            if (Int64.Parse(GetAdapter().Request["id"]) == 402020104) // hanya untuk kas, yang lain tidak dicek
            {
                // hanya untuk kas dari SKP, kas di luar skp tidak dicek
                SkpstsControl skpsts = new SkpstsControl();
                skpsts.Unitkey = Unitkey.Trim();
                skpsts.Nosts = Nosts.Trim();
                // Unitkey and Nosts are trimmed before the query, so a null value for either
                // throws here. The first row of the stored procedure's result must hold boxed
                // decimals at positions 0 to 2. Any other boxed type makes the casts below throw.
                IList liststs = skpsts.ExecSP("VALIDATIONSKPSTS");
                Object[] values = (Object[])liststs[0];
                Decimal totalskp = (Decimal)values[0]; // nilai skp
                Decimal totalsts = (Decimal)values[1]; // realisasi skp
                Decimal totalrealisasi = (Decimal)values[2];
                // The remaining amount is totalrealisasi minus the value being saved. For example,
                // 1,000,000 against a Nilai of 1,200,000 gives -200,000 and throws. A Nilai of
                // 800,000 leaves 200,000 and goes on to the update.
                Decimal sisaskp = totalrealisasi - Nilai;
                if (sisaskp < 0)
                {
                    // Throwing here stops the method before base.Update, so nothing is saved. Each
                    // amount is printed with two decimals and group separators.
                    throw new Exception("Nilai SKP = " + totalskp.ToString("###,##0.00") +
                        ". Realisasi SKP = " + totalsts.ToString("###,##0.00") +
                        ". Total nilai yang akan direalisasikan (" + Nilai.ToString("###,##0.00") +
                        ") melebihi sisa SKP yang belum direalisasikan (" + sisaskp.ToString("###,##0.00") + ")!");
                }
            }
            // Reached either for any id other than the one checked above or when the remaining
            // amount is zero or positive.
            row = base.Update(label);
            return row;
        }

    }

    /// <summary>
    /// Summary description for RkmdetbControl. RINCIAN STS PEMBIAYAAN
    /// </summary>
    [Serializable()]
    public class RkmdetbControl : RkmdetControl, IDataControlUI
    {
        /// <summary>
        /// This one field backs both Keybend and Keybend1, so setting either property changes both.
        /// </summary>
        private String _Keybend1;

        public string Keybend
        {
            get { return _Keybend1; }
            set { _Keybend1 = value; }
        }
        public String Keybend1
        {
            get { return _Keybend1; }
            set { _Keybend1 = value; }
        }

        public new IList View(String label)
        {
            return base.View(label, this);
        }

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            // -----------------------------------------------------------------------
            //  Properties View List
            // -----------------------------------------------------------------------
            properties.TitlePage = "STS - Pembiayaan";
            properties.TitleList = "Rincian STS Pembiayaan";

            properties.ReadOnlyFields = new String[] { "Unitkey", "Nosts", "Kdper", "Nmper", "Kddana", "Nojetra", "Kdstatus" };
            // Only the exact string "11" gives the "Penerimaan" link. Every other value, null
            // included, gives "Pengembalian".
            if (Kdstatus == "11")
                properties.TitleLinks = new String[] { "Penerimaan" };
            else
                properties.TitleLinks = new String[] { "Pengembalian" };

            // Besides filling the returned properties, this also sets the control's Opsi field.
            // "treerek" set to "Y" gives "H" with entry style 4, and any other value gives "D"
            // with entry style 2.
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
                Opsi = "H";
                properties.EntryStyle = 4;
            }
            else
            {
                Opsi = "D";
                properties.EntryStyle = 2;
            }
            return properties;
        }

        public new void SetPageKey(HttpContext page)
        {
            try
            {
                Idxkode = Int32.Parse(page.Request["kode"]);
                // Here the stage comes from TahapControl.GetTahapan, not from the "KDTAHAP"
                // session value the other controls read.
                Kdtahap = TahapControl.GetTahapan(page);
                int nourut = Int32.Parse((String)page.Session[ConstantApp.SESSION_LINK2]);
                Position = nourut;
                // For example, Position 1 gives "11" and Position 2 gives "13". If any parse above
                // fails, Nojetra keeps its old value.
                Nojetra = Position == 1 ? "11" : "13";
            }
            catch (Exception ex) { ex = null; }
        }

    }

    /// <summary>
    /// Summary description for RkmdetduplaluControl. RINCIAN STS PEMBIAYAAN DUPLA LAIN-LAIN
    /// </summary>
    [Serializable()]
    public class RkmdetduplaluControl : RkmdetbControl, IDataControlUI
    {
        public RkmdetduplaluControl()
            : base()
        {
            // Sets XMLName to "Rkmdetb", so this control works under the same XML name as the
            // class it derives from.
            this.XMLName = "Rkmdetb";
        }

        public new IList View(String label)
        {
            // This runs RkmdetbControl.View, which in turn calls RkmdetControl's View overload
            // with this control.
            IList listDetail = base.View(label);
            WebsetControl.GetValset(GetAdapter(), "rekup");
            return listDetail;
        }

        /// <summary>
        /// Unlike the parent class, this version reads no link position, so Nojetra is always "11"
        /// once the kode parse succeeds. If that parse fails, Kdtahap and Nojetra keep their
        /// previous values.
        /// </summary>
        public new void SetPageKey(HttpContext page)
        {
            try
            {
                Idxkode = Int32.Parse(page.Request["kode"]);
                Kdtahap = TahapControl.GetTahapan(page);
                Nojetra = "11";
            }
            catch (Exception ex) { ex = null; }
        }

        public new IProperties GetProperties()
        {
            // Keeps RkmdetbControl's titles, links, read-only fields, entry style and Opsi
            // setting, and replaces only the page and grid modes.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.ModePage = 22;
            properties.ModeGrid = 4;
            return properties;
        }

    }

}
