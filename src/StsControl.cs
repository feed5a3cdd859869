/*
 * Manages deposit records keyed by Unitkey and Nosts for a web data-entry page. The numeric "id"
 * request parameter selects draft, final or PBB behaviour, and WebsetControl settings (tglsts,
 * tglstskbl, frmtsts, superuser, userkeg) switch numbering, editability and which statement label
 * reaches the base insert, update, delete and view calls. StsControl builds the page properties,
 * grid columns, filters and entry rows from its own fields and keeps the rules for validation and
 * deletion. StsrControl derives from it, adds an activity filter, and post-processes viewed rows
 * with unit and activity details. Both read HttpContext request and session data, so they only
 * work inside a live web request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49;
using Talteno.Valid49.Util;


namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Business entry object whose public properties are the bound fields. Most methods read the
    /// current request's "id", "kode" and "bend" parameters through GetAdapter(), so the same
    /// instance acts differently per page id. Statement labels such as "Valid", "Sah", "Draft",
    /// "Sts1" and "Sts2" are passed to the base class to pick which stored statement runs.
    /// </summary>
    [Serializable]
    public class StsControl : BaseDataControlUIEntry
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

        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Idxttd;
        public string Idxttd
        {
            get { return _Idxttd; }
            set { _Idxttd = value; }
        }

        private string _Kdbank;
        public string Kdbank
        {
            get { return _Kdbank; }
            set { _Kdbank = value; }
        }

        private string _Nmbkas;
        public string Nmbkas
        {
            get { return _Nmbkas; }
            set { _Nmbkas = value; }
        }

        private string _Nobbantu;
        public string Nobbantu
        {
            get { return _Nobbantu; }
            set { _Nobbantu = value; }
        }
        
        private string _Noskpttd;
        public string Noskpttd
        {
            get { return _Noskpttd; }
            set { _Noskpttd = value; }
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

        private string _Uraian;
        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        private int _Idxkode;
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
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

        private string _Uraikode;
        public string Uraikode
        {
            get { return _Uraikode; }
            set { _Uraikode = value; }
        }

        private string _Keybend1;
        public string Keybend1
        {
            get { return _Keybend1; }
            set
            {
                _Keybend1 = value;
                this.Keybend2 = this.Keybend1;
            }
        }

        private string _Keybend2;
        public string Keybend2
        {
            get { return _Keybend1; }
            set { _Keybend2 = value; }
        }

        /// <summary>
        /// Reads through the Keybend1 getter, but its setter writes _Keybend1 directly, so
        /// assigning Keybend does not run Keybend1's setter.
        /// </summary>
        public string Keybend
        {
            get { return this.Keybend1; }
            set { _Keybend1 = value; }
        }

        private string _Nosts;
        public string Nosts
        {
            get { return _Nosts; }
            set { _Nosts = value; }
        }

        /// <summary>
        /// Starts at today's date, so a new record's Tglsts and any number built from it by
        /// Utility49.SetFormatNomor use the current day until the user changes it.
        /// </summary>
        private DateTime _Tglsts = System.DateTime.Today;
        public DateTime Tglsts
        {
            get { return _Tglsts; }
            set { _Tglsts = value; }
        }

        /// <summary>
        /// The default DateTime value marks a record as not yet validated; IsSah, Delete and Update
        /// all compare against it.
        /// </summary>
        private DateTime _Tglvalid = default(System.DateTime);
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Kdkegunit;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        private string _Nmkegunit;
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        private string _Nukeg;
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        private string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private string _Norekb;
        public string Norekb
        {
            get { return _Norekb; }
            set { _Norekb = value; }
        }

        /// <summary>
        /// The initializer reads HttpContext.Current.Request, so building any instance, including
        /// the temporary ones made in StsrControl.View, needs an active HTTP request or it throws.
        /// The current page id is carried into the report URL with the name fixed to "sts" and the
        /// other query values empty.
        /// </summary>
        private string _UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=&name=sts&bend=&suffix=";
        public string UrlRpt
        {
            get { return _UrlRpt; }
            set { _UrlRpt = value; }
        }

        #region mode page
        /// <summary>
        /// Draft pages are ids 402020100-402020199 and 40309020100-40309020199 (through the
        /// divide-by-100 test), plus 41201 and the listed 413090201xx ids. Example: 402020105 / 100
        /// = 4020201, so it is draft. long.Parse throws if "id" is missing or not numeric.
        /// </summary>
        public static bool ModeDraft(BaseDataControlUI dc)
        {
            HttpContext page = dc.GetAdapter();
            long id = long.Parse(page.Request["id"]);

            return
                id / 100 == 4020201 ||
                id / 100 == 403090201 ||
                id == 41201 ||
                id == 40309020105 ||
                id == 41309020105 ||
                id == 41309020101 ||
                id == 41309020102 ||
                id == 41309020103 ||
                id == 41309020104 ||
                id == 402020104;
        }

        /// <summary>
        /// Final pages mirror the draft ranges with the second-to-last digit pair 02 instead of 01,
        /// e.g. 402020205 / 100 = 4020202. No id passes both this test and ModeDraft. An id such as
        /// 50502 passes neither.
        /// </summary>
        public static bool ModeFinal(BaseDataControlUI dc)
        {
            HttpContext page = dc.GetAdapter();
            long id = long.Parse(page.Request["id"]);

            return
                id / 100 == 4020202 ||
                id / 100 == 403090202 ||
                id == 40309020205 ||
                id == 41309020205 ||
                id == 41309020201 ||
                id == 41309020202 ||
                id == 41309020203 ||
                id == 41309020204 ||
                id == 402020204;
        }

        /// <summary>
        /// Matches on the text prefix of "id" rather than on a numeric range. Because it still
        /// parses "id" first, a non-numeric id throws before the prefix test. This covers both
        /// draft and final ids of the 40309020/41309020 families.
        /// </summary>
        public static bool ModePBB(BaseDataControlUI dc)
        {
            HttpContext page = dc.GetAdapter();
            long id = long.Parse(page.Request["id"]);

            return page.Request["id"].StartsWith("40309020") ||
                page.Request["id"].StartsWith("41309020");
        } 
        #endregion

        #region insert-update-delete

        /// <summary>
        /// Order matters: the number is generated before the row is written, and the optional
        /// follow-up updates run only after the insert has succeeded.
        /// </summary>
        public void Insert(string label)
        {
            // Ids 41201 and 50502 keep the caller's Nosts. Other pages regenerate it from the
            // "frmtsts" format when one is set, using Tglsts as the date source.
            if (long.Parse(this.GetAdapter().Request["id"]) != 41201 &&
                long.Parse(this.GetAdapter().Request["id"]) != 50502)
            {
                string format = GetFormatNoSTS();
                if (format != "")
                {
                    this.Nosts = Utility49.SetFormatNomor(format, "Nosts", this, this.Tglsts);
                }
            }

            // When the page is a 402020 page with "tglsts" = Y, or a PBB page with "tglstskbl" =
            // Y, the row is validated immediately by running the "Valid" update right after the
            // insert, whatever label was passed in.
            if ((this.GetAdapter().Request["id"].StartsWith("402020") && WebsetControl.GetValset(this.GetAdapter(), "tglsts").Equals("Y")) ||
                (ModePBB(this) && WebsetControl.GetValset(this.GetAdapter(), "tglstskbl").Equals("Y")))
            {
                base.Insert(label);

                string kosong = label;
                kosong = "Valid";
                base.Update(kosong);
            }
            else
            {
                base.Insert(label);
            }

            // This call binds to StsControl.Update even when the instance is an StsrControl,
            // because that class hides Update with new rather than overriding it. In final mode
            // this goes through the date check and may throw after the insert has already been
            // written.
            if (this.Idxkode == 6)
            {
                this.Update("Sah");
            }
        }

        /// <summary>
        /// True for any date other than default(DateTime). For example, an unset Tglvalid
        /// (DateTime.MinValue) gives false.
        /// </summary>
        public static bool IsSah(DateTime tglvalid)
        {
            return tglvalid != default(System.DateTime);
        }

        /// <summary>
        /// Returns the row count from base.Update. On the immediate-validation pages the caller's
        /// label is used unchanged and the date rule below is skipped.
        /// </summary>
        public int Update(string label)
        {
            string kosong = label;

            if ((this.GetAdapter().Request["id"].StartsWith("402020") && WebsetControl.GetValset(this.GetAdapter(), "tglsts").Equals("Y")) ||
                (ModePBB(this) && WebsetControl.GetValset(this.GetAdapter(), "tglstskbl").Equals("Y")))
            {
                return base.Update(kosong);
            }

            // In final mode the label is always replaced with "Sah". The update is refused when
            // Tglvalid is earlier than Tglsts; because an unset Tglvalid is DateTime.MinValue, a
            // final-mode update without a validation date always throws.
            if (ModeFinal(this))
            {
                if (this.Tglvalid < this.Tglsts)
                {
                    throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal STS!");
                }

                kosong = "Sah";
            }

            int res = base.Update(kosong);

            return res;
        }

        /// <summary>
        /// Delete only removes rows in draft mode. On any other page it reverts the record by
        /// running the "Draft" update, and does so only if no ledger entry references it.
        /// </summary>
        public int Delete(string label)
        {
            if (ModeDraft(this))
            {
                // A validated draft row (Tglvalid set) can still be deleted on the
                // immediate-validation pages, since there validation happens automatically on
                // insert.
                if (this.Tglvalid == default(System.DateTime) ||
                    (this.GetAdapter().Request["id"].StartsWith("402020") && WebsetControl.GetValset(this.GetAdapter(), "tglsts").Equals("Y")) ||
                    (ModePBB(this) && WebsetControl.GetValset(this.GetAdapter(), "tglstskbl").Equals("Y")))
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
                // Checks BKU entries first, then the receipts and deposits book, matching Nosts
                // and Unitkey. In the second lookup Nosts is matched through the Nobukti property.
                // Either non-empty result stops the revert with an exception.
                BkudControl bkud = new BkudControl();
                bkud.Nosts = this.Nosts;
                bkud.Unitkey = this.Unitkey;
                IList list = bkud.View("Nosts", bkud);

                if (list.Count == 0)
                {
                    BkustsControl bkusts = new BkustsControl();
                    bkusts.Nobukti = this.Nosts;
                    bkusts.Unitkey = this.Unitkey;
                    list = bkusts.View("Nosts", bkusts);

                    if (list.Count == 0)
                    {
                        // The revert returns the update's row count instead of a delete count.
                        return base.Update("Draft");
                    }
                    else
                    {
                        throw new Exception("STS ini sudah dicatat di buku penerimaan dan penyetoran!");
                    }
                }
                else
                {
                    throw new Exception("STS ini sudah dicatat di BKU!");
                }
            }
        } 
        #endregion

        #region ControlUI

        /// <summary>
        /// Builds the list and form settings for the current page id. The draft and final title
        /// branches call int.Parse(this.Bend), so Bend must hold a numeric string on those pages.
        /// Ids that are neither draft nor final get no titles and fall through to Final page mode.
        /// </summary>
        public IProperties GetProperties()
        {
            long id = long.Parse(this.GetAdapter().Request["id"]);

            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            // The transfer pages 41201 and 50502 use fixed titles and Draft page mode whatever the
            // draft/final tests say.
            if (id == 41201 || id == 50502)
            {
                properties.TitlePage = "Transfer Antar Rekening";
                properties.TitleList = "Rekening Pengirim";
                properties.ModePage = (int)ViewListProperties.PageMode.Draft;
            }
            else
            {
                if (ModeDraft(this))
                {
                    // A Bend ending in "1" selects the plain deposit title; any other ending
                    // selects the refund-deposit variant. Both append the code text returned by
                    // ZkodeControl.GetKode for Idxkode and the numeric Bend.
                    if (this.Bend.EndsWith("1"))
                    {
                        properties.TitlePage = "Pengajuan Penyetoran " + ZkodeControl.GetKode(Idxkode, int.Parse(this.Bend));
                        properties.TitleList = "Pengajuan Penyetoran " + ZkodeControl.GetKode(Idxkode, int.Parse(this.Bend));
                    }
                    else
                    {
                        properties.TitlePage = "Pengajuan Penyetoran Pengembalian " + ZkodeControl.GetKode(Idxkode, int.Parse(this.Bend));
                        properties.TitleList = "Pengajuan Penyetoran Pengembalian " + ZkodeControl.GetKode(Idxkode, int.Parse(this.Bend));
                    }
                }
                else if (ModeFinal(this))
                {
                    if (this.Bend.EndsWith("1"))
                    {
                        properties.TitlePage = "Persetujuan Penyetoran " + ZkodeControl.GetKode(Idxkode, int.Parse(this.Bend));
                        properties.TitleList = "Persetujuan Penyetoran " + ZkodeControl.GetKode(Idxkode, int.Parse(this.Bend));
                    }
                    else
                    {
                        properties.TitlePage = "Persetujuan Penyetoran Pengembalian " + ZkodeControl.GetKode(Idxkode, int.Parse(this.Bend));
                        properties.TitleList = "Persetujuan Penyetoran Pengembalian " + ZkodeControl.GetKode(Idxkode, int.Parse(this.Bend));
                    }
                }

                // Page mode follows ModeDraft alone, so every non-draft id, including unknown
                // ones, is shown in Final mode.
                if (ModeDraft(this))
                {
                    properties.ModePage = (int)ViewListProperties.PageMode.Draft;
                }
                else
                {
                    properties.ModePage = (int)ViewListProperties.PageMode.Final;
                }
            }

            properties.TitleFilter = "Unit Organisasi";

            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // Records are identified by the pair Unitkey and Nosts, so the same number may exist
            // under different units.
            properties.PrimaryKeys = new string[] { "Unitkey", "Nosts" };
            properties.FindFields = new string[] { "Nomor", "Tanggal", "Tanggal Sah", "Rekening", "Uraian" };
            properties.ReadOnlyFields = new string[] { "Unitkey", "Bend", "Keybend", "Keybend1", "Nama" };
            properties.WidthForm = "80%";
            properties.AllowNulls = new string[] { "Uraian" };
            properties.ModeGrid = ViewListProperties.GridMode.Hide;

            properties.EntryStyle = 1;
            // The superuser setting is copied onto the entity as well as the properties, so later
            // code on this instance sees the same flag.
            properties.ForceOtentikasi = WebsetControl.GetValset(this.GetAdapter(), "superuser").Equals("Y");
            this.ForceOtentikasi = properties.ForceOtentikasi;

            // The second detail tab is the default only when Idxkode is 1 and Kdstatus is "16" or
            // "26". Every other combination opens tab 1.
            if (this.Idxkode == 1)
            {
                if (this.Kdstatus == "16" || this.Kdstatus == "26")
                {
                    properties.DefaultTabListDetil = 2;
                }
                else
                {
                    properties.DefaultTabListDetil = 1;
                }
            }
            else
            {
                properties.DefaultTabListDetil = 1;
            }

            return properties;
        }

        /// <summary>
        /// Each column spec uses "Property=Header" or just the property name, followed by the value
        /// type and an optional width. Only Nosts is rendered as a link.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetLinkBoundField("Nosts=Nomor", typeof(string), 20));
            columns.Add(Fields.GetTextBoundField("Tglsts=Tanggal", typeof(DateTime), 12));
            columns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Sah", typeof(DateTime), 12));
            columns.Add(Fields.GetTextBoundField("Norekb=Rekening", typeof(string), 20));
            columns.Add(Fields.GetTextBoundField("Uraian", typeof(string)));

            return columns;
        }

        /// <summary>
        /// The unit lookup is always the first filter, added with refresh enabled and group 1.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filetertable = new HashTableofParameterRow();

            if (this.Idxkode == 5 ||
                this.Idxkode == 3 ||
                this.Idxkode == 0 ||
                (this.Idxkode == 7 && (Option.Mode & Option.AppMode.SKPKD) != Option.AppMode.SKPKD))
            {
                filetertable.Add(
                        ParameterRowValid49.GetRowLookupUnitkey(page, this, false)
                            .SetAllowRefresh(true),
                        1);
            }
            else
            {
                filetertable.Add(
                        ParameterRowValid49.GetRowLookupUnitkey(page, this, false)
                            .SetAllowRefresh(true),
                        1);
            }

            // The treasurer (Bend) lookup is left out only when Idxkode is 0.
            if (this.Idxkode != 0)
            {
                filetertable.Add(
                        ParameterRowValid49.GetRowLookupBend(page, this, false)
                            .SetAllowRefresh(true),
                        1);
            }

            return filetertable;
        }

        /// <summary>
        /// An empty result means no automatic numbering. Insert, SetPrimaryKey, SetFormKey and
        /// FilterClick then leave Nosts as typed, and GetEntries enables the number box.
        /// </summary>
        public string GetFormatNoSTS()
        {
            return WebsetControl.GetValset(this.GetAdapter(), "frmtsts");
        }

        /// <summary>
        /// Copies the record's keys into the report dialog object kept in session, so that object
        /// must already be stored under ConstantApp.SESSION_OBJECT_FOR_REPORT. Jnsrek is always set
        /// to "1".
        /// </summary>
        public void SetParamReport()
        {
            DialogReportControl dlg = (DialogReportControl)this.GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
            dlg.Unitkey = this.Unitkey;
            dlg.Kdunit = this.Kdunit;
            dlg.Nmunit = this.Nmunit;
            dlg.Kdstatus = this.Kdstatus;
            dlg.Nosts = this.Nosts;
            dlg.Tglsts = this.Tglsts;
            dlg.Jnsrek = "1";
            dlg.Idxkode = this.Idxkode;
            dlg.Kdtahap = this.Kdtahap;
            dlg.Nip = this.Nip;
        }

        /// <summary>
        /// Derives Kdstatus from Bend and Idxkode before numbering, since the generated number is
        /// built from this object's fields. Bend must not be null.
        /// </summary>
        public void SetPrimaryKey()
        {
            // Bend ending "1" gives "16". Otherwise Idxkode 6 gives "13" and anything else "12".
            // Example: Bend "2" with Idxkode 6 yields "13".
            if (this.Bend.EndsWith("1"))
            {
                this.Kdstatus = "16";
            }
            else
            {
                if (this.Idxkode == 6)
                {
                    this.Kdstatus = "13";
                }
                else
                {
                    this.Kdstatus = "12";
                }
            }

            // The transfer pages clear Nosts and return early, so no format is applied there.
            if (long.Parse(this.GetAdapter().Request["id"]) == 41201 ||
                long.Parse(this.GetAdapter().Request["id"]) == 50502)
            {
                this.Nosts = "";
                return;
            }

            string format = GetFormatNoSTS();
            if (format != "")
            {
                this.Nosts = Utility49.SetFormatNomor(format, "Nosts", this, this.Tglsts);
            }
        }

        /// <summary>
        /// Loads Idxkode, Bend and Jns_bend from the "kode" and "bend" query values. Kdtahap is
        /// read from session on every call, even when "kode" is empty.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            if (page.Request["kode"] != "")
            {
                this.Idxkode = int.Parse(page.Request["kode"]);

                this.Bend = page.Request["bend"];

                // For Idxkode 1, Jns_bend is taken from Nama: the last "-" segment, then its first
                // "." segment. For example "A-B-3.1" gives "3". A null Nama, or one that leaves no
                // segment, throws inside the try and falls back to the "bend" query value.
                if (this.Nama != "" && this.Idxkode == 1)
                {
                    try
                    {
                        string[] parts = this.Nama.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                        this.Jns_bend = parts[parts.Length - 1].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }
                    catch (Exception)
                    {
                        this.Jns_bend = page.Request["bend"];
                    }
                }
                else
                {
                    this.Jns_bend = page.Request["bend"];
                }
            }

            Kdtahap = (string)page.Session["KDTAHAP"];
        }

        /// <summary>
        /// Regenerates the number when the form is set up, passing false as the extra argument to
        /// SetFormatNomor. The transfer pages and an empty format are skipped, as in Insert.
        /// </summary>
        public void SetFormKey(HttpContext page, object sender)
        {
            if (long.Parse(this.GetAdapter().Request["id"]) != 41201 &&
                long.Parse(this.GetAdapter().Request["id"]) != 50502)
            {
                string format = this.GetFormatNoSTS();
                if (format != "")
                {
                    this.Nosts = Utility49.SetFormatNomor(format, "Nosts", this, this.Tglsts, false);
                }
            }
        }

        /// <summary>
        /// The clicked button's CommandArgument names the filter. Changing the unit clears the
        /// treasurer key and the person fields that depend on it. Changing Kdstatus rebuilds the
        /// number, since the format can depend on it. The sender must be an ImageButton or the cast
        /// throws.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Unitkey"))
            {
                this.Keybend = "";
                this.Nip = "";
                this.Nama = "";
            }
            else if (((ImageButton)sender).CommandArgument.Contains("Kdstatus"))
            {
                if (long.Parse(this.GetAdapter().Request["id"]) != 41201 &&
                    long.Parse(this.GetAdapter().Request["id"]) != 50502)
                {
                    string format = this.GetFormatNoSTS();
                    if (format != "")
                    {
                        this.Nosts = Utility49.SetFormatNomor(format, "Nosts", this, this.Tglsts, false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the entry rows in display order. isauto decides whether the number box is
        /// enabled, and isedit whether the date, memo, SP2D and signer rows can be edited.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            bool isauto;

            long id = long.Parse(this.GetAdapter().Request["id"]);
            // isauto is true on the transfer pages or when no number format is set; in both cases
            // the user types the number.
            if (long.Parse(this.GetAdapter().Request["id"]) == 41201 ||
                long.Parse(this.GetAdapter().Request["id"]) == 50502)
            {
                isauto = true;
            }
            else
            {
                isauto = GetFormatNoSTS().Equals("");
            }

            bool isedit;

            // A draft record that is not yet validated is always editable. Otherwise editing is
            // allowed for superusers, for 402020 pages with "tglsts" = Y, and for PBB pages with
            // "tglstskbl" = Y. All other cases are read-only.
            if (!ModeDraft(this) || Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid))
            {
                if (this.AllowSuperUser)
                {
                    isedit = true;
                }
                else
                {
                    if (this.GetAdapter().Request["id"].StartsWith("402020") && WebsetControl.GetValset(this.GetAdapter(), "tglsts").Equals("Y"))
                    {
                        isedit = true;
                    }
                    else
                    {
                        if (ModePBB(this))
                        {
                            isedit = WebsetControl.GetValset(this.GetAdapter(), "tglstskbl").Equals("Y");
                        }
                        else
                        {
                            isedit = false;
                        }
                    }
                }
            }
            else
            {
                isedit = true;
            }

            HashTableofParameterRow fieldtable = new HashTableofParameterRow();

            // The Kdstatus list source depends on the page id: "Stst" for transfers, "StsUpyl" for
            // 40309020106/40309020206, "Stsskp" for 402020104, and otherwise "Sts" filtered by
            // Idxkode and Jns_bend. The row itself is never editable and refreshes the form only
            // when isauto is false.
            if (id == 41201 ||
                id == 50502)
            {
                fieldtable.Add(
                        new ParameterRow(
                            "Kdstatus=Jenis Bukti",
                            12, StattrsControl.GetList("Stst"), "Kdstatus=Lblstatus",
                            0)
                            .SetEditable(false)
                            .SetAllowRefresh(!isauto));
            }
            else if (id == 40309020106 ||
                id == 40309020206)
            {
                fieldtable.Add(
                        new ParameterRow(
                            "Kdstatus=Jenis Bukti",
                            12, StattrsControl.GetList("StsUpyl"), "Kdstatus=Lblstatus",
                            0)
                            .SetEditable(false)
                            .SetAllowRefresh(!isauto));
            }
            else if (id == 402020104)
            {
                fieldtable.Add(
                        new ParameterRow(
                            "Kdstatus=Jenis Bukti",
                            12, StattrsControl.GetList("Stsskp"), "Kdstatus=Lblstatus",
                            0)
                            .SetEditable(false)
                            .SetAllowRefresh(!isauto));
            }
            else
            {
                fieldtable.Add(
                        new ParameterRow(
                            "Kdstatus=Jenis Bukti",
                            12, StattrsControl.GetList("Sts", Idxkode, Jns_bend), "Kdstatus=Lblstatus",
                            0)
                            .SetEditable(false)
                            .SetAllowRefresh(!isauto));
            }
            // The number box is enabled only when isauto is true. Otherwise the generated Nosts is
            // shown but cannot be changed.
            fieldtable.Add(
                    ((ParameterRowTextBox)
                    new ParameterRowTextBox(page, this, "Nosts=Nomor",
                            false, 0))
                            .SetEnable(isauto));

            // When Mode is 1, changing the date refreshes the form, which lets the number be
            // rebuilt from the new date.
            if (this.Mode == 1)
            {
                fieldtable.Add(
                        ((ParameterRowDate)
                        new ParameterRowDate("Tglsts=Tanggal", this, isedit))
                            .SetAllowRefresh(true));
            }
            else
            {
                fieldtable.Add(new ParameterRowDate("Tglsts=Tanggal", this, isedit));
            }

            // The SP2D lookup appears only for Kdstatus "23" and may be left empty.
            if (this.Kdstatus == "23")
            {
                fieldtable.Add(
                        ParameterRowValid49.GetRowLookupSp2dnoval(page, this, false)
                            .SetEditable(isedit)
                            .SetAllowRefresh(false)
                            .SetAllowEmpty(true));
            }

            fieldtable.Add(
                    new ParameterRowMemo(page, this, "Uraian", isedit, 0));

            fieldtable.Add(
                    ParameterRowValid49.GetRowLookupNobbantu(page, this, false)
                            .SetAllowRefresh(false));

            // The signer list is offered only for Idxkode 0, filtered by the fixed code "06.101"
            // and the current Unitkey.
            if (this.Idxkode == 0)
            {
                fieldtable.Add(
                        new ParameterRow(
                            "Idxttd=Penandatangan",
                            12, JabttdControl.GetList("06.101", this.Unitkey), "Idxttd=Nipnama",
                            0)
                            .SetEditable(isedit));
            }

            // The validation date is shown on final pages and on page 50502.
            if (ModeFinal(this) || id == 50502)
            {
                fieldtable.Add(
                        new ParameterRowDate("Tglvalid=Tanggal Sah", this));
            }

            return fieldtable;
        }

        /// <summary>
        /// The label argument is ignored; the statement is chosen from the "bend" query value and
        /// the page id. A bend ending "1" uses "Stsskp" on 402020104 and 402020204 and "Sts1"
        /// elsewhere. Any other bend uses "Sts2".
        /// </summary>
        public IList View(string label)
        {
            if (this.GetAdapter().Request["bend"].EndsWith("1"))
            {
                if (long.Parse(this.GetAdapter().Request["id"]) == 402020104 ||
                    long.Parse(this.GetAdapter().Request["id"]) == 402020204)
                {
                    return base.View("Stsskp");
                }
                return base.View("Sts1");
            }

            return base.View("Sts2");
        } 
        #endregion
    }

    /// <summary>
    /// Variant bound to the "Sts" XML name that adds activity (kegiatan) fields. Its View, Update,
    /// GetFilters, FilterClick and GetProperties hide the base versions with new, so they run only
    /// when called through an StsrControl-typed reference.
    /// </summary>
    [Serializable]
    public class StsrControl : StsControl
    {
        public StsrControl() : base()
        {
            this.XMLName = "Sts";
        }

        /// <summary>
        /// Runs the base view, then walks the rows. Every error in the post-processing is
        /// swallowed, so the caller always gets the list, possibly only partly filled.
        /// </summary>
        public new IList View(string label)
        {
            IList list = base.View(label);

            if (list.Count > 0)
            {
                try
                {
                    // hapus sts  yg blm di isi kode kegiatan
                    DaftunitControl unit;
                    MkegiatanControl keg;


                    // The unit is loaded once, from the first row's Unitkey, and its code and name
                    // are then copied onto every row that has an activity.
                    string unitkey = (string)list[0].GetType().GetProperty("Unitkey").GetValue(list[0], null);
                    unit = new DaftunitControl();
                    unit.Unitkey = unitkey;
                    unit = (DaftunitControl)unit.Load("PK");

                    for (int i = 0; i < list.Count; i++)
                    {
                        // A row without Kdkegunit is deleted from storage through a temporary
                        // StsControl's Delete. That call follows the current page's draft/final
                        // rules, so on non-draft pages it reverts rather than deletes, and a
                        // refused deletion is skipped. The row itself stays in the returned list.
                        if ((string)list[i].GetType().GetProperty("Kdkegunit").GetValue(list[i], null) == null)
                        {
                            StsControl sts = new StsControl();
                            sts.Unitkey = (string)list[i].GetType().GetProperty("Unitkey").GetValue(list[i], null);
                            sts.Nosts = (string)list[i].GetType().GetProperty("Nosts").GetValue(list[i], null);
                            try
                            {
                                sts.Delete("");
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Rows with an activity get its key, number and name from the loaded
                            // MkegiatanControl, written back through BaseBO.GetProperty. A failure
                            // here leaves that row's activity fields unchanged but does not stop
                            // the loop.
                            string kdkegunit = (string)list[i].GetType().GetProperty("Kdkegunit").GetValue(list[i], null);
                            keg = new MkegiatanControl();
                            keg.Kdkegunit = kdkegunit;
                            keg = (MkegiatanControl)keg.Load("PK");

                            BaseBO bo = (BaseBO)list[i];

                            bo.GetProperty("Unitkey").SetValue(bo, unit.Unitkey, null);
                            bo.GetProperty("Kdunit").SetValue(bo, unit.Kdunit, null);
                            bo.GetProperty("Nmunit").SetValue(bo, unit.Nmunit, null);

                            try
                            {
                                bo.GetProperty("Kdkegunit").SetValue(bo, keg.Kdkegunit, null);
                                bo.GetProperty("Nukeg").SetValue(bo, keg.Nukeg, null);
                                bo.GetProperty("Nmkegunit").SetValue(bo, keg.Nmkegunit, null);
                            }
                            catch (Exception) { }
                        }

                    }
                }
                catch (Exception) { }


            }

            return list;
        }

        /// <summary>
        /// Goes straight to the base two-argument Update with "Sts", so the immediate-validation
        /// path and the date check in StsControl.Update do not apply. Final pages still force the
        /// "Sah" label.
        /// </summary>
        public new int Update(string label)
        {
            string lbltemp = label;

            if (StsControl.ModeFinal(this))
            {
                lbltemp = "Sah";
            }

            int res = base.Update("Sts", lbltemp);

            return res;
        }

        #region controlui
        /// <summary>
        /// Unit lookup first, then the activity tree, then the treasurer lookup in group 1. Unlike
        /// the base version, the treasurer filter is added even when Idxkode is 0.
        /// </summary>
        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filetertable = new HashTableofParameterRow();

            filetertable.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            filetertable.Add(
                    ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false)
                        .SetAllowRefresh(true));

            filetertable.Add(
                    ParameterRowValid49.GetRowLookupBend(page, this, false)
                        .SetAllowRefresh(true),
                    1);

            return filetertable;
        }

        /// <summary>
        /// Runs the base clearing first. A change to the unit code (Kdunit) then also clears the
        /// activity fields, since an activity belongs to one unit.
        /// </summary>
        public new void FilterClick(object sender)
        {
            base.FilterClick(sender);

            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
        }

        /// <summary>
        /// Prepares an activity lookup control before it loads. Only controls whose type name
        /// contains "Kegunit" are touched, and the values are set by reflection. Any error, such as
        /// a missing session user or property, is swallowed, which can leave only some values set.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl webuser = (WebuserControl)this.GetAdapter().Session["DataUser"];

                    UserkegControl userkeg = new UserkegControl();
                    userkeg.Userid = webuser.Userid.Trim();
                    userkeg.Load("PK");

                    string userid = webuser.Userid.Trim();
                    string unituserid = userkeg.Unituserid == null ? "" : userkeg.Unituserid;

                    // Activity access is limited to the logged-in user's assignments only when
                    // "userkeg" = Y and the user's group is not "1". Otherwise empty user ids are
                    // passed, which leaves the lookup unrestricted by user.
                    if (WebsetControl.GetValset(this.GetAdapter(), "userkeg").Equals("Y")
                        && webuser.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
                    }
                    else
                    {

                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);

                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reuses the base properties and only turns on filter refresh when Idxkode is 2.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.RefreshFilter = this.Idxkode == 2;

            return properties;
        } 
        #endregion

    }

}
