/*
 * Stores named application settings and offers static helpers that read them. Each row has a
 * primary key Kdset, a value Valset, a description and an entry mode, with an option list used by
 * mode 1. The constants are setting keys and the values compared against them. SetAppOption loads
 * every row through View("All") into a Hashtable kept in Session["Webset"]. GetValset reads that
 * cache, rebuilds it when absent and falls back to a single-row load when a key is missing. Update
 * saves a row, refreshes the cache and, for the two format keys, passes a format change on to
 * DaftunitControl or MatangrControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;


namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class WebsetControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        /// <summary>
        /// Several values repeat across groups. "1" serves HIGH, LRA, UUDP, SKPKD, SPD_GLOBAL and
        /// NOMOR_BKU, and "T" serves both TOP_DOWN and TIDAK. A value is therefore only meaningful
        /// next to the setting key it is compared with.
        /// </summary>
        public const string HIGH = "1";
        public const string LOW = "2";
        public const string KOTA = "kota";

        public const string TOP_DOWN = "T";
        public const string BOTTOM_UP = "B";
        public const string LRA = "1";
        public const string SPD = "2";
        public const string SP2D = "3";
        public const string YA = "Y";
        public const string TIDAK = "T";

        public const string UUDP = "1";
        public const string UYHD = "2";

        public const string SKPKD = "1";
        public const string SKPD = "2";
        public const string SATU_SK_PER_KEGIATAN = "3";

        public const string SPD_GLOBAL = "1";
        public const string SPD_KELOMPOK = "2";
        public const string SPD_KEGIATAN = "3";
        public const string SPD_RINCIAN = "4";

        public const string NOMOR_BKU = "1";
        /// <summary>
        /// These two are compared with dot-separated segments of format values in Update, and
        /// DUADIGIT is also used as a two-character infix.
        /// </summary>
        public const string DUADIGIT = "00";
        public const string TIGADIGIT = "000";

        /// <summary>
        /// The lower-case constants from here on are setting keys passed to GetValset. The cache
        /// Hashtable uses the default comparer, so a key must match the stored Kdset exactly (after
        /// Trim) and case-sensitively.
        /// </summary>
        public const string VISIBLE_RPT_NAME = "visrptname";
        public const string VALID_RECEH = "validreceh";
        public const string ONLINE = "online";

        public const string FORMAT_SKPD = "frmtskpd";
        public const string FORMAT_REKR = "frmtrekr";
        public const string FORMAT_KEG = "frmtkeg";
        public const string FORMAT_SUBKEG = "frmtsubkeg";

        public const string USERSKPD = "userskpd";
        public const string USERKEG = "userkeg";
        public const string BENDKEG = "bendkeg";
        public const string STRICT_NMPER = "strictnmpr";
        public const string STOP_WORDS = "stopwords";
        public const string EXC_STOP_WORDS = "excsw";
        public const string SUBUNIT = "subunit";

        public const string VALIDATE_PAGU_SKPD = "paguskpd";
        public const string VALIDATE_RKA_LRA = "rkalra";
        public const string VALIDATE_KEG = "validkeg";
        public const string VALID_KONTRAK = "vldkontrak";
        public const string VALID_SPP_THD_DPA_OR_SPD = "vldspddpa";
        public const string VALIDATE_BKUBEND_TGLCAIR = "validtgbku";
        public const string VALIDATE_BPK = "validbpk";
        public const string SUPERUSER = "superuser";

        public const string TGLSPP = "tglspp";
        public const string TGLSPM = "tglspm";
        public const string TGLSP2D = "tglsp2d";
        public const string TGLSTS = "tglsts";
        public const string TGLTBP = "tgltbp";
        public const string TGLSTSKBL = "tglstskbl";
        public const string SPPNONSPJ = "sppnonspj";

        public const string PHK3ALL = "phk3all";
        public const string PHK3UNIT = "phk3unit";
        public const string EDITPHK3 = "editphk3";
        public const string PHK3SKPD = "phk3skpd";
        public const string TREE_REK = "treerek";
        public const string TREE_RKA = "treerka";
        public const string REKKEG = "setrekkeg";

        public const string DLGRPT = "dlgrpt";
        public const string MALOKAS = "malokas";
        public const string ALOKAS = "alokas";
        public const string STDHARGA = "stdharga";
        public const string STDHARGAZ = "stdhargaz";
        public const string UBAH_DPA = "ubahdpa";

        public const string ANGG_KAS_D = "raskblnd";
        public const string DPA_STRICT = "dpastrict";
        public const string ANGG_KAS_B = "raskblnb";
        public const string ANGG_KAS_RTL = "raskblnrtl";

        public const string ANGG_KAS_R = "raskblnr";
        public const string LOCK_KDJABAR = "lockkdjbr";
        public const string URAI_LOKASI = "urailokasi";
        public const string OPT_TRANSFER_DPA = "optdpa";

        public const string FORMAT_NOSPD = "frmtspd";
        public const string FORMAT_NOTBP = "frmttbp";
        public const string FORMAT_NOSTS = "frmtsts";
        public const string FORMAT_NOSPP = "frmtspp";
        public const string FORMAT_NOSPM = "frmtspm";
        public const string FORMAT_NOSP2D = "frmtsp2d";
        public const string FORMAT_NOBPK = "frmtbpk";
        public const string FORMAT_NOSPJ = "frmtspj";

        public const string URAI_SPP_UP = "uraisppup";
        public const string URAI_SPP_GU = "uraisppgu";
        public const string URAI_SPP_TU = "uraispptu";
        public const string URAI_SPM_UP = "uraispmup";
        public const string URAI_SPM_GU = "uraispmgu";
        public const string URAI_SPM_TU = "uraispmtu";
        public const string URAI_SP2D_UP = "uraisp2dup";
        public const string URAI_SP2D_GU = "uraisp2dgu";
        public const string URAI_SP2D_TU = "uraisp2dtu";
        public const string SBDANA = "sbdana";
        public const string NOREG_SP2D = "noreg";
        public const string PRINT_DIRECT = "oprpt";
        public const string TYPE_REPORT = "typerpt";
        public const string UPNX = "upnx";
        public const string UP_KEG = "strictup";
        public const string PROSEN_UP = "prosenup";
        public const string BKU_PER_REK = "bkuperrek";
        public const string REKUP = "rekup";
        public const string REKUPBL = "rekupbl";
        public const string REKUPBTL = "rekupbtl";
        public const string BTLNGJ = "btlngj";
        public const string RANGE_DATE = "rangetgl";
        public const string FILTER_BKU = "filterbku";
        public const string SPJUP_PERBEND = "spjupbend";
        public const string NOBKU = "nobku";
        public const string NOKDP3 = "nokdp3";

        public const string PROGNOSIS_MANUAL = "progman";

        public const string BPPGU = "bppgu";

        public const string PGRMTU = "pgrmtu";
        public const string KNCRKA = "kncrka";
        public const string BENDPPKD = "bendppkd";
        public const string PAGUSTRICT = "pagustrict";
        public const string PENDAPATAN_UK = "ukpendptn";
        public const string BTL_UK = "ukrtl";
        public const string UPDATERKA = "uptdjbr";
        public const string USERUK = "useruk";

        public const string LIMPAHKEG = "limpahkeg";
        public const string FORMAT_DP = "frmtdp";
        public const string VALIDBTL = "validbtl";
        public const string SBDNAPJBR = "sbdnpjbr";

        public const string NODP_AUTO = "nodp";
        public const string FORMAT_PJK = "frmtpjk";
        public const string NOPJK_AUTO = "nopjk";

        public const string INT_ASET = "intaset";
        public const string INT_INV = "intinv";
        public const string INT_BLUD = "intblud";

        public const string ID_BILLING = "idbilling";        

        private string _Kdset;
        private string _Valdesc;
        private string _Valset;
        private string _Uraian;
        /// <summary>
        /// Picks the entry control in GetEntries and the display in View: 0 is a text box, 2 is a
        /// memo, and 1 is a combo filled from Vallist.
        /// </summary>
        private int _Modeentry;
        /// <summary>
        /// For mode 1, holds "label=value" pairs separated by ';', for example "A=1;B=2".
        /// </summary>
        private string _Vallist;

        public string Kdset
        {
            get { return _Kdset; }
            set { _Kdset = value; }
        }
        public string Valdesc
        {
            get { return _Valdesc; }
            set { _Valdesc = value; }
        }
        public string Valset
        {
            get { return _Valset; }
            set { _Valset = value; }
        }
        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }
        public int Modeentry
        {
            get { return _Modeentry; }
            set { _Modeentry = value; }
        }
        public string Vallist
        {
            get { return _Vallist; }
            set { _Vallist = value; }
        }

        /// <summary>
        /// An empty ID means the full settings list, with the "All" statement and an editable
        /// description. Any other ID is used as the view statement label, and the description
        /// becomes read-only.
        /// </summary>
        private String ID = "";

        public WebsetControl() { }
        public WebsetControl(String id)
        {
            ID = id;
        }

        /// <summary>
        /// Reads the object stored under SESSION_CURRENT_OBJECT before saving. Its Valset is
        /// treated as the value before the edit, and this instance's Valset as the new value.
        /// </summary>
        public int Update(string label)
        {
            WebsetControl webset = (WebsetControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
            int z = base.Update(label);
            // Rebuilds the session cache right after saving so that later GetValset calls see the
            // new value rather than the cached old one.
            SetAppOption(GetAdapter());

            // Splits the old and new FORMAT_SKPD values on '.' (dropping empty parts) and compares
            // the third and fourth segments. Example: old "a.b.00.00." and new "a.b.000.00."
            // differ only at index 2, so Infiks becomes "0" and only Update("Format") runs. A
            // value with fewer than four segments throws IndexOutOfRangeException, which the catch
            // absorbs, so nothing is passed on.
            if (Kdset.Trim() == FORMAT_SKPD)
            {
                try
                {
                    String[] s1 = webset.Valset.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries); //lama
                    String[] s2 = Valset.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);        //baru
                    DaftunitControl dt = new DaftunitControl();
                    if (s2[2] != s1[2])
                    {
                        dt.Infiks = (s2[2] == TIGADIGIT ? "0" : "");
                        dt.Update("Format");
                    }
                    if (s2[3] != s1[3])
                    {
                        // The Kdunit prefix follows the new third segment, Format is the new
                        // fourth segment plus '.', and Infiks is "0" only when that fourth segment
                        // is three digits.
                        dt.Kdunit = (s2[2] == TIGADIGIT ? "1.00.000." : "1.00.00.");
                        dt.Format = s2[3] + ".";
                        dt.Infiks = (s2[3] == TIGADIGIT ? "0" : "");
                        dt.Update("Formatuk");
                    }
                }
                catch (Exception ex)
                {
                }
            }
            else if (Kdset.Trim() == FORMAT_REKR)
            {
                try
                {
                    // Only transitions between the three exact values "0.0.0.00.00.",
                    // "0.0.0.00.000." and "0.0.0.00.0000." are handled. A one-digit change sets
                    // Infix "0" and a two-digit change sets "00". Widening calls FormatUp and
                    // narrowing calls FormatDown. Example: "00." to "0000." gives Infix "00" with
                    // FormatUp. Any other pair does nothing.
                    MatangrControl mr = new MatangrControl();
                    if (webset.Valset == "0.0.0.00.00.")
                    {
                        if (Valset == "0.0.0.00.000.")
                        {
                            mr.Infix = "0"; mr.Update("FormatUp");
                        }
                        else if (Valset == "0.0.0.00.0000.")
                        {
                            mr.Infix = DUADIGIT; mr.Update("FormatUp");
                        }
                    }
                    else if (webset.Valset == "0.0.0.00.000.")
                    {
                        if (Valset == "0.0.0.00.0000.")
                        {
                            mr.Infix = "0"; mr.Update("FormatUp");
                        }
                        else if (Valset == "0.0.0.00.00.")
                        {
                            mr.Infix = DUADIGIT; mr.Update("FormatDown");
                        }
                    }
                    else if (webset.Valset == "0.0.0.00.0000.")
                    {
                        if (Valset == "0.0.0.00.000.")
                        {
                            mr.Infix = "0"; mr.Update("FormatDown");
                        }
                        else if (Valset == "0.0.0.00.00.")
                        {
                            mr.Infix = DUADIGIT; mr.Update("FormatDown");
                        }
                    }
                }
                catch (Exception ex)
                {
                }

            }

            // The result of base.Update is returned whatever happened in the format steps above.
            return z;
        }
        /// <summary>
        /// After the base list is loaded, fills each row's Uraian with the text to show for its
        /// value.
        /// </summary>
        public IList View(string label)
        {
            IList l = base.View(label);
            for (int i = 0; i < l.Count; i++)
            {
                WebsetControl w = (WebsetControl)l[i];
                if (w.Modeentry == 1)
                {
                    try
                    {
                        // For mode-1 rows, builds a reverse map from value to label out of Vallist
                        // and shows the label for the stored Valset. Example: Vallist "A=1;B=2"
                        // with Valset "2" gives Uraian "B". A value missing from the list gives
                        // null. A duplicate value or an item without '=' throws inside the try,
                        // which leaves that row's Uraian untouched.
                        String[] s = w.Vallist.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        Hashtable ht = new Hashtable();
                        for (int j = 0; j < s.Length; j++)
                        {
                            String[] s1 = s[j].Split(new char[] { '=' });
                            ht.Add(s1[1], s1[0]);
                        }
                        w.Uraian = (String)ht[w.Valset];
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else
                {
                    // Every other mode shows the raw Valset.
                    w.Uraian = w.Valset;
                }
            }
            return l;
        }
        /// <summary>
        /// When no row is found, a clone of this instance (carrying whatever Kdset and Valset the
        /// caller set) is inserted with an empty label and returned. This makes the row exist for
        /// later loads.
        /// </summary>
        public object Load(string label)
        {
            WebsetControl w = (WebsetControl)base.Load(label);
            if (w == null)
            {
                w = (WebsetControl)this.Clone();
                w.Insert("");
            }
            return w;
        }

        #region ui
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "DATA - Set Web";
            properties.TitleList = "Set Web";
            properties.TitleFilter = "Set Web";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            // With an ID, the list runs the statement named by that ID instead of "All".
            properties.StatementLabelForViewList = ID == "" ? "All" : ID;
            properties.FindFields = new String[] { "Deskripsi" };
            properties.PrimaryKeys = new String[] { "Kdset" };
            properties.CanExport = true;
            properties.ExportFields = new String[] { "Kdset", "Valset", "Valdesc" };

            properties.ReadOnlyFields = new String[0];
            properties.WidthForm = "80%";
            // Without an ID the grid mode is 4. With an ID it is 0 only when the "validset"
            // setting is "Y", read through the session cache, and 4 otherwise. The page mode is 26
            // in both cases.
            properties.ModeGrid = (ID == "" ? 4 : GetValset(GetAdapter(), "validset") == WebsetControl.YA ? 0 : 4);
            properties.ModePage = (ID == "" ? 26 : 26);
            properties.PageSize = 100;
            return properties;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection collection = new DataControlFieldCollection();
            collection.Add(Fields.GetTextBoundField("Valdesc=Deskripsi", typeof(String)));
            collection.Add(Fields.GetTextBoundField("Uraian=Nilai", typeof(String), 30));
            return collection;
        }
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();

            // The description can only be edited when ID is empty.
            ht.Add(new ParameterRowTextBox(page, this, "Valdesc=Deskripsi", ID == "", 0), 4);
            if (Modeentry == 0)
            {
                ht.Add(new ParameterRowTextBox(page, this, "Valset=Nilai", true, 0).SetAllowEmpty(true), 5);
            }
            else if (Modeentry == 2)
            {
                ht.Add(new ParameterRowMemo(page, this, "Valset=Nilai", true, 0).SetAllowEmpty(true), 5);
            }
            else if (Modeentry == 1)
            {
                // Turns Vallist into combo items, each built as BaseParameter(label, value). An
                // item without '=' throws, which the catch absorbs, so no value row is added.
                try
                {
                    String[] s = Vallist.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    IList sl = new ArrayList();
                    for (int j = 0; j < s.Length; j++)
                    {
                        String[] s1 = s[j].Split(new char[] { '=' });
                        sl.Add(new BaseParameter(s1[0], s1[1]));
                    }
                    ht.Add(new ParameterRow("Valset=Nilai", 12, sl, "Value=Field", 0).SetAllowEmpty(true), 5);
                }
                catch (Exception ex)
                {
                }
                // Only on the mode-1 path with an empty ID are Kdset, Modeentry (TextBox = 0,
                // ComboBox = 1) and Vallist added as entry rows.
                if (ID == "")
                {
                    ht.Add(new ParameterRowTextBox(page, this, "Kdset=Kode", false, 0), 1);
                    IList ml = new ArrayList();
                    ml.Add(new BaseParameter("TextBox", "0"));
                    ml.Add(new BaseParameter("ComboBox", "1"));
                    ht.Add(new ParameterRow("Modeentry=Model Entry", 12, ml, "Value=Field", 50));
                    ht.Add(new ParameterRowMemo(page, this, "Vallist=Options", true, 2));
                }
            }
            return ht;
        }
        #endregion

        /// <summary>
        /// Reads one setting directly through the "PK" load, bypassing the session cache, and
        /// returns the Valset left on this new instance.
        /// </summary>
        public static String GetValsetDB(String Kdset)
        {
            WebsetControl w = new WebsetControl();
            w.Kdset = Kdset;
            w.Load("PK");
            return w.Valset;
        }
        /// <summary>
        /// Builds a new table on every call from all rows returned by View("All"). Keys are
        /// trimmed, and values are trimmed unless null. If two rows trim to the same key, the later
        /// row wins.
        /// </summary>
        public static Hashtable SetAppOption(System.Web.HttpContext page)
        {
            Hashtable htApp = null;
            try
            {
                if (htApp == null)
                {
                    htApp = new Hashtable();
                }
                WebsetControl w = new WebsetControl();
                IList l = w.View("All");
                for (int j = 0; j < l.Count; j++)
                {
                    w = (WebsetControl)l[j];
                    String key = w.Kdset.Trim();
                    if (!htApp.ContainsKey(key))
                    {
                        htApp.Add(key, w.Valset == null ? null : w.Valset.Trim());
                    }
                    else
                    {
                        htApp[key] = w.Valset == null ? null : w.Valset.Trim();
                    }
                }
                // The table is stored in the session only when a context is given. Either way it
                // is returned, and if an exception occurs partway through it may be returned
                // partly filled.
                if (page != null) page.Session["Webset"] = htApp;
            }
            catch (Exception ex)
            {
            }
            return htApp;
        }
        /// <summary>
        /// Looks in Session["Webset"] first. A null page makes the session read throw, which the
        /// catch absorbs, and the table is then built without being stored.
        /// </summary>
        public static String GetValset(System.Web.HttpContext page, String id)
        {
            Hashtable htApp = null;
            try
            {
                htApp = (Hashtable)page.Session["Webset"];
            }
            catch (Exception ex)
            {
            }
            if (htApp == null)
            {
                htApp = SetAppOption(page);
            }
            // A key whose cached value is null is loaded from the database and written into the
            // table. That table is the same object held in the session, so later calls skip the
            // load.
            if (htApp[id] == null)
            {
                try
                {
                    htApp[id] = GetValsetDB(id).Trim();
                }
                catch(Exception ex)
                {
                    // If the load or its Trim fails, for example because Valset is null, the
                    // message is saved through ErrorControl.SaveError and then thrown, so callers
                    // of every helper below can receive this exception.
                    String rh = "Nilai di webset tidak boleh null! Hal ini karena script update data webset tidak dieksekusi!";
                    Talteno.Valid49.BO.ErrorControl.SaveError(rh);
                    throw new Exception(rh);
                }
            }
            return (String)htApp[id];
        }
        public static bool IsPeriodBulan(System.Web.HttpContext page)
        {
            // True when the ALOKAS setting equals BOTTOM_UP ("B"), ignoring case.
            return GetValset(page, ALOKAS).Equals(BOTTOM_UP, StringComparison.CurrentCultureIgnoreCase);
        }
        public static bool IsUseStdHarga(System.Web.HttpContext page)
        {
            bool rc = GetValset(page, STDHARGA).Equals(YA, StringComparison.CurrentCultureIgnoreCase);
            return rc;
        }
        public static bool IsUseStdHargaStrict(System.Web.HttpContext page)
        {
            // Strict mode needs both STDHARGAZ and STDHARGA to be "Y". A "Y" in STDHARGAZ alone
            // gives false.
            bool rc = GetValset(page, STDHARGAZ).Equals(WebsetControl.YA, StringComparison.CurrentCultureIgnoreCase) && IsUseStdHarga(page);
            return rc;
        }
        public static String GetModeSkdpa(System.Web.HttpContext page)
        {
            // Always returns SATU_SK_PER_KEGIATAN, without reading the page or any setting.
            return WebsetControl.SATU_SK_PER_KEGIATAN;
        }
        public static bool IsStrictNmper(System.Web.HttpContext page)
        {
            // Unlike the helpers above, this comparison is case-sensitive, so a stored "y" gives
            // false.
            return GetValset(page, WebsetControl.STRICT_NMPER).Equals("Y");
        }
    }
}
