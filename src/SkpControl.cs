/*
 * Lists and enters SKP records for a chosen unit and treasurer, with lookups for both as filters
 * and an entry form of dates, payer details and interest and increase amounts. SetPageKey reads
 * the row index, treasurer and stage from the request and session, and can derive the treasurer
 * kind from the part of Nama after its last hyphen. Delete removes a record outright only while
 * its validation date is earlier than its SKP date; otherwise it checks for SkptbpControl rows
 * carrying the same number and unit. FilterClick clears the treasurer selection whenever the unit
 * filter is used.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Talteno.Valid49.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;
using System.Data.SqlClient;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SkpControl : BaseDataControlUIEntry
    {
        private DateTime _Tglskp = DateTime.Today;
        /// <summary>
        /// The DateTime default is earlier than any later Tglskp, which lets Delete remove entries
        /// that were never given a validation date.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();

        private String _Nip;
        public String Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }
        private String _Nama;

        public String Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
        }
        private String _Noskp;

        public String Noskp
        {
            get { return _Noskp; }
            set { _Noskp = value; }
        }


        public DateTime Tglskp
        {
            get { return _Tglskp; }
            set { _Tglskp = value; }
        }
        private String _Unitkey;

        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private String _Kdunit;

        public String Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        private String _Nmunit;

        public String Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        private Int32 _Idxkode;

        public Int32 Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        private String _Kdstatus;

        public String Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        private String _Lblstatus;

        public String Lblstatus
        {
            get { return _Lblstatus; }
            set { _Lblstatus = value; }
        }

        private String _Uraistatus;

        public String Uraistatus
        {
            get { return _Uraistatus; }
            set { _Uraistatus = value; }
        }
        private String _Penyetor;

        public String Penyetor
        {
            get { return _Penyetor; }
            set { _Penyetor = value; }
        }
        private String _Alamat;

        public String Alamat
        {
            get { return _Alamat; }
            set { _Alamat = value; }
        }

        private String _Uraiskp;

        public String Uraiskp
        {
            get { return _Uraiskp; }
            set { _Uraiskp = value; }
        }
        private string _Nipnama;

        public string Nipnama
        {
            get { return _Nipnama; }
            set { _Nipnama = value; }
        }

        private string _Keybend;

        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private String _Kdtahap;

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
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
        /// Built when the object is created, from the id in the current request. It reads
        /// HttpContext.Current, so creating an SkpControl with no current request throws
        /// NullReferenceException.
        /// </summary>
        private string _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] + "&kode=&name=Skp&bend=&suffix=";

        public string UrlRpt
        {
            get { return _UrlRpt; }
            set { _UrlRpt = value; }
        }
        private string _Npwpd;

        public string Npwpd
        {
            get { return _Npwpd; }
            set { _Npwpd = value; }
        }
        private DateTime _Tgltempo = new DateTime();

        public DateTime Tgltempo
        {
            get { return _Tgltempo; }
            set { _Tgltempo = value; }
        }

        private decimal _Bunga;

        public decimal Bunga
        {
            get { return _Bunga; }
            set { _Bunga = value; }
        }
        private decimal _Kenaikan;

        public decimal Kenaikan
        {
            get { return _Kenaikan; }
            set { _Kenaikan = value; }
        }
        public void Insert(String label)
        {
            base.Insert(label); 
        }

        public IList View(string label)
        {
            return base.View(label); 
        }

        public int Update(String label)
        {
            String l = label;
            int recUpdate = base.Update(l);
            return recUpdate;
        }

        public IProperties GetProperties()
        {
            // Int64.Parse throws if the request has no numeric id.
            Int64 id = Int64.Parse(GetAdapter().Request["id"]);
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleFilter = "Unit Organisasi";
            prop.TitlePage = "SKP";
            prop.TitleList = "SKP";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            // A record is identified by its unit plus its SKP number.
            prop.PrimaryKeys = new String[2] { "Unitkey", "Noskp" };
            prop.FindFields = new String[] { "Nomor", "Tanggal", "Tanggal Sah", "Penyetor", "Uraian" };
            prop.ReadOnlyFields = new String[5] { "Unitkey", "Bend", "Keybend", "Nama", "Kdstatus" };
            prop.WidthForm = "80%";
            // Authentication is forced only when the web setting "superuser" equals "Y". The same
            // flag is copied to the base object so both hold one value.
            prop.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            base.ForceOtentikasi = prop.ForceOtentikasi;

            prop.ModeGrid = GridStyles.GridSbktbp;
            prop.ModePage = PageStyles.ViewEntryPage;
            prop.EntryStyle = EntryStyles.TableDesign;
            return prop;
        }

        /// <summary>
        /// Noskp is shown as a link column; the rest are text columns typed as String, DateTime or
        /// decimal.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetLinkBoundField("Noskp=Nomor", typeof(String), 10));
            fields.Add(Fields.GetTextBoundField("Tglskp=Tanggal", typeof(DateTime), 12));
            fields.Add(Fields.GetTextBoundField("Tgltempo=Jatuh Tempo", typeof(DateTime), 12));
            fields.Add(Fields.GetTextBoundField("Penyetor=Nama", typeof(String)));
            fields.Add(Fields.GetTextBoundField("Npwpd=NPWPD", typeof(String)));
            fields.Add(Fields.GetTextBoundField("Uraiskp=Uraian", typeof(String)));
            fields.Add(Fields.GetTextBoundField("Bunga", typeof(decimal), 10));
            fields.Add(Fields.GetTextBoundField("Kenaikan", typeof(decimal), 10));
            fields.Add(Fields.GetTextBoundField("Tglvalid=Tgl.Sah", typeof(DateTime), 8));
            return fields;
        }

        /// <summary>
        /// An unvalidated record keeps Tglvalid at the DateTime default, which is earlier than its
        /// Tglskp, so the base delete runs. Once Tglvalid is on or after Tglskp, the record is not
        /// deleted. If no SkptbpControl row shares its Noskp and Unitkey, the update labelled
        /// "Draft" runs instead and its count is returned. If any such row exists, an exception is
        /// thrown.
        /// </summary>
        public int Delete(String label)
        {
            if (Tglvalid < Tglskp)
                return base.Delete(label);

            SkptbpControl skptbp = new SkptbpControl();
            skptbp.Noskp = Noskp;
            skptbp.Unitkey = Unitkey;
            IList djs = skptbp.View("Noskp", skptbp);
            if (djs.Count == 0)
                return base.Update("Draft"); 
            throw new Exception("SKP ini sudah dilekatkan di TBP!");
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();

            row.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
            // The treasurer lookup may be left empty and the unit lookup may not; both allow
            // refresh.
            row.Add(Util.ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));

            return row;
        }

        public void SetPrimaryKey()
        {
            // Every new key starts with the status code "70".
            Kdstatus = "70";
        }

        public void SetPageKey(HttpContext page)
        {
            // Int32.Parse throws when "kode" is missing or not numeric, and that exception is not
            // caught here.
            Idxkode = Int32.Parse(page.Request["kode"]);
            Bend = page.Request["bend"];
            // With Nama "X - 12.3", splitting on "-" leaves " 12.3" as the last piece, and
            // splitting that on "." gives " 12", which becomes Jns_bend untrimmed. A null Nama, or
            // a last piece made only of dots, throws inside the try and falls back to the
            // request's "bend".
            if (Nama != "" && Idxkode == 1)
            {
                try
                {
                    var s = Nama;
                    var a = s.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                    var b = a[a.Length - 1];
                    var c = b.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    Jns_bend = c[0];
                }
                catch (Exception)
                {
                    Jns_bend = page.Request["bend"];
                }
            }
            else Jns_bend = page.Request["bend"];
            // Cast straight from the session: a missing key gives null, and a non-string value
            // throws.
            Kdtahap = (String)page.Session["KDTAHAP"];
        }

        /// <summary>
        /// Left empty, so a date change on the form triggers no extra work here.
        /// </summary>
        public void DateChanged(Object sender)
        {
        }

        public void SetFormKey(HttpContext page, Object sender)
        {
        }

        public void FilterClick(object sender)
        {
            // Only the unit filter button clears the treasurer fields, so a treasurer chosen under
            // one unit is not kept after switching units. The cast assumes the sender is an
            // ImageButton.
            if (((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Unitkey"))
            {
                Keybend = "";
                Nip = "";
                Nama = "";
            }
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Always true, so every row below is enabled.
            Boolean allowEntry = true;

            HashTableofParameterRow row = new HashTableofParameterRow();
            // The status choices come from StattrsControl for "Skp", and the row is marked not
            // editable.
            row.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Skp"), "Kdstatus=Lblstatus", 0).SetEnable(allowEntry).SetEditable(false));
            row.Add(new ParameterRowTextBox(page, this, "Noskp=Nomor", allowEntry, 0));
            row.Add(new ParameterRowDate("Tglskp=Tanggal", this, allowEntry));
            row.Add(new ParameterRowDate("Tgltempo=Jatuh Tempo", this, allowEntry));
            row.Add(new ParameterRowTextBox(page, this, "Penyetor", allowEntry, 0));
            // Npwpd, Alamat and Uraiskp may be left empty; the other rows are added without
            // SetAllowEmpty.
            row.Add(new ParameterRowTextBox(page, this, "Npwpd", allowEntry, 0).SetAllowEmpty(true));
            row.Add(new ParameterRowMemo(page, this, "Alamat", allowEntry, 0).SetAllowEmpty(true));
            row.Add(new ParameterRowMemo(page, this, "Uraiskp=Uraian", allowEntry, 0).SetAllowEmpty(true));
            row.Add(new ParameterRowTextBox(page, this, "Bunga=Sanksi Bunga", allowEntry, 0));
            row.Add(new ParameterRowTextBox(page, this, "Kenaikan=Sanksi Kenaikan", allowEntry, 0)); 
            row.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this, allowEntry));
            return row;
        }

    }
}
