/*
 * Holds one record's fields and drives its data-entry page. The numeric "id" request value decides
 * whether the page is in draft mode or final mode, and that mode sets the statement labels,
 * titles, editable rows and save/delete behaviour. ModeDraft and ModeFinal read that id through
 * the adapter and are checked by Insert, Update, Delete, GetProperties and GetEntries. When the
 * "frmttbp" web setting is non-empty, Notbp is regenerated from Tgltbp by Utility49.SetFormatNomor
 * on insert, date change, form key and status change; otherwise the user types the number.
 */
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Data-bound control for one row, keyed by Unitkey and Notbp; its subclasses reuse every rule
    /// here and override the titles, entry rows and, in one case, the columns and Delete.
    /// </summary>
    [Serializable]
    public class TbpControl : BaseDataControlUIEntry
    {
        private string _Nip;
        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }

        private string _Nama;
        public string Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
        }

        private string _Notbp;
        public string Notbp
        {
            get { return _Notbp; }
            set { _Notbp = value; }
        }

        /// <summary>
        /// Starts at today's date, so a new entry is dated and numbered for today until the user
        /// changes it.
        /// </summary>
        private DateTime _Tgltbp = DateTime.Today;
        public DateTime Tgltbp
        {
            get { return _Tgltbp; }
            set { _Tgltbp = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        private string _Nmunit;
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        private int _Idxkode;
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        private string _Kdstatus;
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        private string _Lblstatus;
        public string Lblstatus
        {
            get { return _Lblstatus; }
            set { _Lblstatus = value; }
        }

        private string _Uraistatus;
        public string Uraistatus
        {
            get { return _Uraistatus; }
            set { _Uraistatus = value; }
        }

        private string _Penyetor;
        public string Penyetor
        {
            get { return _Penyetor; }
            set { _Penyetor = value; }
        }

        private string _Alamat;
        public string Alamat
        {
            get { return _Alamat; }
            set { _Alamat = value; }
        }

        private string _Uraitbp;
        public string Uraitbp
        {
            get { return _Uraitbp; }
            set { _Uraitbp = value; }
        }

        private string _Nipnama1;
        public string Nipnama1
        {
            get { return _Nipnama1; }
            set { _Nipnama1 = value; }
        }

        private string _Nipnama2;
        public string Nipnama2
        {
            get { return _Nipnama2; }
            set { _Nipnama2 = value; }
        }

        private string _Keybend1;
        public string Keybend1
        {
            get { return _Keybend1; }
            // Setting Keybend1 also stores the value in _Keybend2, so both fields stay equal after
            // this setter.
            set { _Keybend1 = value; Keybend2 = Keybend1; }
        }

        private string _Keybend2;
        public string Keybend2
        {
            // This getter returns _Keybend1, not _Keybend2, so reading Keybend2 gives the same
            // value as Keybend1 and Keybend.
            get { return _Keybend1; }
            set { _Keybend2 = value; }
        }

        /// <summary>
        /// Third accessor for _Keybend1; unlike the Keybend1 setter it does not copy the value into
        /// _Keybend2.
        /// </summary>
        public string Keybend
        {
            get { return _Keybend1; }
            set { _Keybend1 = value; }
        }

        /// <summary>
        /// The default DateTime means "not validated yet"; IsSah, Delete and the GetEntries enable
        /// flag all test against this value.
        /// </summary>
        private DateTime _Tglvalid = default(DateTime);
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private string _Nmkegunit;
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        private string _Kdkegunit;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        private string _Nukeg;
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        private string _Bend;
        public string Bend
        {
            get { return _Bend; }
            set { _Bend = value; }
        }

        private string _Jns_bend;
        public string Jns_bend
        {
            get { return _Jns_bend; }
            set { _Jns_bend = value; }
        }

        /// <summary>
        /// Built at construction from the current request's "id", so HttpContext.Current must be
        /// non-null whenever an instance is created, or construction throws NullReferenceException.
        /// </summary>
        private string _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=&name=tbp&bend=&suffix=";
        public string UrlRpt
        {
            get { return _UrlRpt; }
            set { _UrlRpt = value; }
        }

        private string _Noskp;
        public string Noskp
        {
            get { return _Noskp; }
            set { _Noskp = value; }
        }

        private DateTime _Tglskp = DateTime.Today;
        public DateTime Tglskp
        {
            get { return _Tglskp; }
            set { _Tglskp = value; }
        }

        private string _Npwpd;
        public string Npwpd
        {
            get { return _Npwpd; }
            set { _Npwpd = value; }
        }

        /// <summary>
        /// Integer division by 100 drops the last two digits, so id 402010101 gives 4020101 and
        /// counts as draft, and 403090101xx counts too. Three exact ids also count. None of these
        /// ids passes ModeFinal, so the two modes never overlap. long.Parse throws if "id" is
        /// missing or not numeric.
        /// </summary>
        public static bool ModeDraft(BaseDataControlUI dc)
        {
            HttpContext page = dc.GetAdapter();
            long id = long.Parse(page.Request["id"]);
            return (id / 100 == 4020101) || (id / 100 == 403090101) || id == 4091001 || id == 4030901 || id == 4091003;
        }

        /// <summary>
        /// Example: id 402010201 / 100 = 4020102, so it is in final mode. Ids matching neither test
        /// are in neither mode.
        /// </summary>
        public static bool ModeFinal(BaseDataControlUI dc)
        {
            HttpContext page = dc.GetAdapter();
            long id = long.Parse(page.Request["id"]);
            return (id / 100 == 4020102) || (id / 100 == 403090102);
        }

        /// <summary>
        /// A record counts as validated once its date differs from default(DateTime).
        /// </summary>
        public static bool IsSah(DateTime tglvalid)
        {
            return tglvalid != default(DateTime);
        }

        /// <summary>
        /// The number is generated before base.Insert so the inserted row already carries it.
        /// Statuses "61" and "64" also run the "Skp" insert statement in both branches.
        /// </summary>
        public void Insert(string label)
        {
            string frmt = GetFormatNoTBP();
            if (frmt != "")
            {
                Notbp = Utility49.SetFormatNomor(frmt, "Notbp", this, Tgltbp);
            }
            // With the "tgltbp" setting at "Y" and an id starting with "402010101", the row is
            // validated straight after insert by the "Valid" update. Delete has a matching
            // exception for this same case.
            if (WebsetControl.GetValset(GetAdapter(), "tgltbp").Equals("Y") && GetAdapter().Request["id"].StartsWith("402010101"))
            {
                base.Insert(label);
                if (Kdstatus == "61" || Kdstatus == "64")
                {
                    base.Insert("Skp");
                }

                label = "Valid";
                base.Update(label);
            }
            else
            {
                base.Insert(label);
                if (Kdstatus == "61" || Kdstatus == "64")
                {
                    base.Insert("Skp");
                }
            }
        }

        /// <summary>
        /// The view statement depends on "bend" and "id". A bend ending in "1" picks one of three
        /// statement names by id pair, or "Tbp1". Otherwise 4091001 gives "Tbp54", 4091003 gives
        /// "Tbp2a" and any other id gives "Tbp2b".
        /// </summary>
        public IList View(string label)
        {
            if (GetAdapter().Request["bend"].EndsWith("1"))
            {
                if (long.Parse(GetAdapter().Request["id"]) == 402010101 || long.Parse(GetAdapter().Request["id"]) == 402010201)
                {
                    return base.View("Tbpnonskp");
                }
                else
                if (long.Parse(GetAdapter().Request["id"]) == 402010102 || long.Parse(GetAdapter().Request["id"]) == 402010202)
                {
                    return base.View("Tbpskp");
                }
                else
                if (long.Parse(GetAdapter().Request["id"]) == 402010103 || long.Parse(GetAdapter().Request["id"]) == 402010203)
                {
                    return base.View("Tbpdimuka");
                }
                else
                {
                    return base.View("Tbp1");
                }
            }
            else if (long.Parse(GetAdapter().Request["id"]) == 4091001)
            {
                return base.View("Tbp54");
            }
            else if (long.Parse(GetAdapter().Request["id"]) == 4091001
                || long.Parse(GetAdapter().Request["id"]) == 4091003)
            {
                return base.View("Tbp2a");
            }
            else
            {
                return base.View("Tbp2b");
            }
        }

        /// <summary>
        /// Final mode always runs the "Sah" statement instead of the caller's label. It first
        /// requires Tglvalid to be on or after Tgltbp: Tgltbp on the 10th and Tglvalid on the 9th
        /// throws. In other modes the label is passed through unchanged.
        /// </summary>
        public int Update(string label)
        {
            string tmp_label = label;

            if (ModeFinal(this))
            {
                if (Tglvalid < Tgltbp)
                {
                    throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal TBP!");
                }
                tmp_label = "Sah";
            }

            int r = base.Update(tmp_label);
            return r;
        }

        /// <summary>
        /// Draft mode deletes the row only while it is unvalidated, or in the auto-validate case
        /// from Insert. Final mode never deletes. It runs the "Draft" update to undo validation,
        /// and only when no TbpstsControl or BkutbpControl row refers to this number.
        /// </summary>
        public int Delete(string label)
        {
            if (ModeDraft(this))
            {
                if (Tglvalid == default(DateTime) || (WebsetControl.GetValset(GetAdapter(), "tgltbp").Equals("Y") && GetAdapter().Request["id"].StartsWith("402010101")))
                {
                    return base.Delete(label);
                }
                else
                {
                    throw new Exception("Data sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
                }
            }
            else
            {
                // The lookups use probe controls that carry only the key values, queried with the
                // "Notbp" statement.
                IList stsls;
                TbpstsControl tbpsts = new TbpstsControl();
                tbpsts.Notbp = Notbp;
                tbpsts.Unitkey = Unitkey;
                stsls = tbpsts.View("Notbp", tbpsts);
                if (stsls.Count == 0)
                {
                    IList bkutbpls;
                    BkutbpControl bkutbp = new BkutbpControl();
                    // In this lookup the record number is matched against Nobukti, not a Notbp
                    // field.
                    bkutbp.Nobukti = Notbp;
                    bkutbp.Unitkey = Unitkey;
                    bkutbpls = bkutbp.View("Notbp", bkutbp);
                    if (bkutbpls.Count == 0)
                    {
                        return base.Update("Draft");
                    }
                    else
                    {
                        throw new Exception("TBP ini sudah dicatat di buku penerimaan dan pengeluaran!");
                    }
                }
                else
                {
                    throw new Exception("TBP ini sudah digunakan di STS!");
                }
            }
        }

        /// <summary>
        /// The fixed ids are tested before ModeDraft because 4091001, 4091003 and 4030901 also pass
        /// ModeDraft and would otherwise get the generic titles. The generic titles call
        /// int.Parse(Bend), which throws on a non-numeric Bend. An id in neither mode keeps the
        /// base titles.
        /// </summary>
        public IProperties GetProperties()
        {
            long id = long.Parse(GetAdapter().Request["id"]);
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleFilter = "Bendahara Pengeluaran";
            if (id == 4091001 || id == 4091003)
            {
                prop.TitlePage = "Pelimpahan Uang";
                prop.TitleList = "Pelimpahan Uang";
            }
            else if (id == 4030901)
            {
                prop.TitlePage = "Pengembalian Pelimpahan Uang";
                prop.TitleList = "Pengembalian Pelimpahan Uang";
            }
            else if (ModeDraft(this))
            {
                prop.TitlePage = "Pengajuan Penerimaan " + ZkodeControl.GetKode(Idxkode, int.Parse(Bend));
                prop.TitleList = "Pengajuan Penerimaan " + ZkodeControl.GetKode(Idxkode, int.Parse(Bend));
            }
            else if (ModeFinal(this))
            {
                prop.TitlePage = "Persetujuan Penerimaan " + ZkodeControl.GetKode(Idxkode, int.Parse(Bend));
                prop.TitleList = "Persetujuan Penerimaan " + ZkodeControl.GetKode(Idxkode, int.Parse(Bend));
            }
            // This overwrites the TitleFilter set at the start, so "Unit Organisasi" is the value
            // that takes effect.
            prop.TitleFilter = "Unit Organisasi";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            // The same Unitkey and Notbp pair is used by the Delete lookups and by the report
            // parameters.
            prop.PrimaryKeys = new string[] { "Unitkey", "Notbp" };
            prop.FindFields = new string[] { "Nomor", "Tanggal", "Tanggal Sah", "Penyetor", "Uraian" };
            prop.ReadOnlyFields = new string[] {   "Unitkey",
                                                     "Bend",
                                                     "Keybend",
                                                     "Keybend1",                                                     
                                                     "Nama",
                                                     "Noskp",
                                                     "Kdtahap"
                                                };
            prop.WidthForm = "80%";
            prop.ModeGrid = 14;
            // The superuser setting goes both into the returned properties and onto this control's
            // own ForceOtentikasi.
            prop.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            ForceOtentikasi = prop.ForceOtentikasi;
            // ModePage is 23 in draft, 26 in final, and left at the base value for other ids.
            if (ModeDraft(this))
            {
                prop.ModePage = 23;
            }
            else if (ModeFinal(this))
            {
                prop.ModePage = 26;
            }
            prop.EntryStyle = 1;
            return prop;
        }

        /// <summary>
        /// The same five columns appear for every id. Only the Tglvalid header changes, to "Tanggal
        /// BKU" for the three fixed ids.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            long id = long.Parse(GetAdapter().Request["id"]);
            DataControlFieldCollection columns = new DataControlFieldCollection();
            if (id == 4091001 || id == 4091003 || id == 4030901)
            {
                columns.Add(Fields.GetLinkBoundField("Notbp=Nomor", typeof(string), 20));
                columns.Add(Fields.GetTextBoundField("Tgltbp=Tanggal", typeof(DateTime), 12));
                columns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal BKU", typeof(DateTime), 12));
                columns.Add(Fields.GetTextBoundField("Penyetor",typeof(string)));
                columns.Add(Fields.GetTextBoundField("Uraitbp=Uraian",typeof(string)));
            }
            else
            {
                columns.Add(Fields.GetLinkBoundField("Notbp=Nomor", typeof(string), 20));
                columns.Add(Fields.GetTextBoundField("Tgltbp=Tanggal", typeof(DateTime), 12));
                columns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Sah", typeof(DateTime), 12));
                columns.Add(Fields.GetTextBoundField("Penyetor",typeof(string)));
                columns.Add(Fields.GetTextBoundField("Uraitbp=Uraian",typeof(string)));
            }
            return columns;
        }

        /// <summary>
        /// Filter rows depend on Idxkode. 2 adds a refreshable kegunit tree after the unit lookup,
        /// 3 and 5 use the five-argument unit lookup, and any other value uses the plain one. The
        /// refreshable Bend lookup is always added last, with the extra argument 1.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow prows = new HashTableofParameterRow();
            if (Idxkode == 2)
            {
                prows.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
                prows.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            }
            else if (Idxkode == 5 || Idxkode == 3)
            {
                prows.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true));
            }
            else
            {
                prows.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            }
            prows.Add(ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true),1);
            return prows;
        }

        /// <summary>
        /// An empty result means manual numbering. Every renumbering path and the GetEntries
        /// autonumber flag depend on this value.
        /// </summary>
        public string GetFormatNoTBP()
        {
            return WebsetControl.GetValset(GetAdapter(), "frmttbp");
        }

        /// <summary>
        /// Copies the keys into the report dialog object already stored in the session. The cast
        /// and assignments fail if that entry is missing or of another type. Jnsrek is always set
        /// to "1".
        /// </summary>
        public void SetParamReport()
        {
            DialogReportControl dias = (DialogReportControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
            dias.Unitkey = Unitkey;
            dias.Kdunit = Kdunit;
            dias.Nmunit = Nmunit;
            dias.Kdstatus = Kdstatus;
            dias.Notbp = Notbp;
            dias.Tgltbp = Tgltbp;
            dias.Jnsrek = "1";
            dias.Idxkode = Idxkode;
            dias.Kdtahap = Kdtahap;
            dias.Nip = Nip;
        }

        /// <summary>
        /// Same numbering step as the start of Insert, called without the trailing false argument
        /// that DateChanged and SetFormKey pass.
        /// </summary>
        public void SetPrimaryKey()
        {
            string frmt = GetFormatNoTBP();
            if (frmt != "")
            {
                Notbp = Utility49.SetFormatNomor(frmt, "Notbp", this, Tgltbp);
            }
        }

        /// <summary>
        /// Reads "kode" as the Idxkode, so it must parse as an int, and Bend straight from the
        /// request.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Idxkode = int.Parse(page.Request["kode"]);
            Bend = page.Request["bend"];
            // For Idxkode 1 the bend type is taken from Nama: the text before the first "." in the
            // last "-" segment. "A-B-12.3" gives "12". Any failure falls back to the request's
            // bend, such as a null Nama or a Nama of only dashes, where the index becomes -1.
            if (Nama != "" && Idxkode == 1)
            {
                try
                {
                    Jns_bend = Nama.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[Nama.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries).Length - 1]
                                                                                        .Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries)[0];
                }
                catch (Exception) { Jns_bend = page.Request["bend"]; }
            }
            else
            { 
                Jns_bend = page.Request["bend"]; 
            } 
            Kdtahap = (string)page.Session["KDTAHAP"];
        }

        /// <summary>
        /// Renumbers after a date edit so the generated number follows the new Tgltbp.
        /// </summary>
        public void DateChanged(object sender)
        {
            string frmt = GetFormatNoTBP();
            if (frmt != "")
            {
                Notbp = Utility49.SetFormatNomor(frmt, "Notbp", this, Tgltbp, false);
            }
        }

        /// <summary>
        /// Ignores page and sender; it only renumbers when a format is set.
        /// </summary>
        public void SetFormKey(HttpContext page, object sender)
        {
            string frmt = GetFormatNoTBP();
            if (frmt != "")
            {
                Notbp = Utility49.SetFormatNomor(frmt, "Notbp", this, Tgltbp, false);
            }
        }

        /// <summary>
        /// The sender must be an ImageButton or the cast throws. Branches are tested in order on
        /// its CommandArgument, so an argument containing "Unitkey" never reaches the later tests.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Unitkey"))
            {
                // Changing the unit clears the Keybend, Nip and Nama values chosen for the
                // previous unit.
                Keybend = "";
                Nip = "";
                Nama = "";
            }
            else if (((ImageButton)sender).CommandArgument.Contains("Noskp"))
            {
                // Loads the selected SKP by primary key and copies its Penyetor, Uraiskp and
                // Alamat, trimmed. Unitkey, Noskp and the loaded fields must be non-null for Trim.
                SkpControl skp = new SkpControl();
                skp.Unitkey = Unitkey.Trim();
                skp.Noskp = Noskp.Trim();
                skp.Load("PK");
                Penyetor = skp.Penyetor.Trim();
                Uraitbp = skp.Uraiskp.Trim();
                Alamat = skp.Alamat.Trim();
            }
            else if (((ImageButton)sender).CommandArgument.Contains("Kdstatus"))
            {
                string frmt = GetFormatNoTBP();
                if (frmt != "")
                {
                    Notbp = Utility49.SetFormatNomor(frmt, "Notbp", this, Tgltbp, false);
                }
            }
        }

        /// <summary>
        /// Fields are editable only in draft mode while the record is unvalidated, or when
        /// AllowSuperUser is set. autonumber is true when no format is set, and only then is the
        /// number box enabled.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            long id = long.Parse(GetAdapter().Request["id"]);
            bool enable = (ModeDraft(this) && !CommonMethods.IsSah(Tglvalid)) || AllowSuperUser;
            bool autonumber = GetFormatNoTBP().Equals("");
            HashTableofParameterRow prows = new HashTableofParameterRow();
            if (id == 4091001)
            {
                // For the fixed ids, a status change refreshes the form only when numbers are
                // generated, so FilterClick can renumber.
                prows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12,
                    StattrsControl.GetList("Tbpt54"), "Kdstatus=Lblstatus", 0)
                    .SetEditable(false).SetAllowRefresh(!autonumber));
            }
            else if (id == 4091003)
            {
                prows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12,
                    StattrsControl.GetList("Tbpt1"), "Kdstatus=Lblstatus", 0)
                    .SetEditable(false).SetAllowRefresh(!autonumber));
            }
            else if (id == 4030901)
            {
                prows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12,
                    StattrsControl.GetList("Tbpt2"), "Kdstatus=Lblstatus", 0)
                    .SetEditable(false).SetAllowRefresh(!autonumber));
            }
            else
            {
                // Other ids filter the status list by Idxkode and Jns_bend, which SetPageKey
                // fills, and always refresh on change.
                prows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12,
                    StattrsControl.GetList("Tbp", Idxkode, Jns_bend), "Kdstatus=Lblstatus", 0)
                    .SetEditable(false).SetAllowRefresh(true));
            }
            prows.Add(new ParameterRowTextBox(page, this, "Notbp=Nomor", false, 0).SetEnable(autonumber));
            // Only when Mode is 1 does editing the date refresh the form.
            if (Mode == 1)
            {
                prows.Add(new ParameterRowDate("Tgltbp=Tanggal", this, enable).SetAllowRefresh(true));
            }
            else
            {
                prows.Add(new ParameterRowDate("Tgltbp=Tanggal", this, enable));
            }
            prows.Add(new ParameterRowTextBox(page, this, "Penyetor", enable, 0));
            prows.Add(new ParameterRowMemo(page, this, "Alamat", enable, 0).SetAllowEmpty(true));
            prows.Add(new ParameterRowMemo(page, this, "Uraitbp=Uraian", enable, 0).SetAllowEmpty(true));
            // The validation date row appears only in final mode and is always editable there.
            if (ModeFinal(this))
            {
                prows.Add(new ParameterRowDate("Tglvalid=Tanggal Sah", this));
            }
            return prows;
        }
    }
}
