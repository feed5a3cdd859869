/*
 * Holds one payment-order record keyed by Unitkey and Nospm and drives its list, entry and delete
 * pages, choosing behaviour from the request's "id", "kode" and "bend" values. SetPageKey copies
 * "kode" and "bend" into Idxkode and Jns_bend, which View, GetColumns, GetEntries and
 * SetPrimaryKey all read, so it must run before them. Insert and Update check dates, number the
 * record from the "frmtspm" setting, then call base persistence and stored procedures. Insert also
 * runs TransferSPP to pull data from the linked SPP. Delete clears five detail tables before the
 * header, or reverts the record to "Draft" outside draft mode.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
  [System.Serializable()]
  public class AntarbyrControl : BaseDataControlUIEntry
  {
    private string _KodeGaji;
    public string KodeGaji
    {
      get { return _KodeGaji; }
      set { _KodeGaji = value; }
    }
    private string _UraiGaji;
    public string UraiGaji
    {
      get { return _UraiGaji; }
      set { _UraiGaji = value; }
    }
    private bool _DetGaji;
    public bool DetGaji
    {
      get { return _DetGaji; }
      set { _DetGaji = value; }
    }
    private bool _AllowEmptyKDP3 = true;
    public bool AllowEmptyKDP3
    {
      get { return _AllowEmptyKDP3; }
      set { _AllowEmptyKDP3 = value; }
    }
    private int _Idxkode;
    public int Idxkode
    {
      get { return _Idxkode; }
      set { _Idxkode = value; }
    }
    private string _Kode;
    public string Kode
    {
      get { return _Kode; }
      set { _Kode = value; }
    }
    private string _Jns_bend;
    public string Jns_bend
    {
      get { return _Jns_bend; }
      set { _Jns_bend = value; }
    }
    /// <summary>
    /// Mirrors Jns_bend; the empty setter discards assigned values, so Bend always reports whatever
    /// Jns_bend currently holds.
    /// </summary>
    public string Bend
    {
      get { return _Jns_bend; }
      set { }
    }
    private string _Idxsko;
    public string Idxsko
    {
      get { return _Idxsko; }
      set { _Idxsko = value; }
    }
    private DateTime _Tglsko = DateTime.Today;
    public DateTime Tglsko
    {
      get { return _Tglsko; }
      set { _Tglsko = value; }
    }
    private string _Nosko;
    public string Nosko
    {
      get { return _Nosko; }
      set { _Nosko = value; }
    }
    private int _Kd_bulan;
    public int Kd_bulan
    {
      get { return _Kd_bulan; }
      set { _Kd_bulan = value; }
    }
    private string _Kdp3;
    public string Kdp3
    {
      get { return _Kdp3; }
      set { _Kdp3 = value; }
    }
    private string _Nmp3;
    public string Nmp3
    {
      get { return _Nmp3; }
      set { _Nmp3 = value; }
    }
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
    private string _Nipnama;
    public string Nipnama
    {
      get { return _Nipnama; }
      set { _Nipnama = value; }
    }
    private string _Nminst;
    public string Nminst
    {
      get { return _Nminst; }
      set { _Nminst = value; }
    }
    private string _Kdstatus;
    public string Kdstatus
    {
      get { return _Kdstatus; }
      set { _Kdstatus = value; }
    }
    private string _Uraistatus;
    public string Uraistatus
    {
      get { return _Uraistatus; }
      set { _Uraistatus = value; }
    }
    private string _Lblstatus;
    public string Lblstatus
    {
      get { return _Lblstatus; }
      set { _Lblstatus = value; }
    }
    private string _Keperluan;
    public string Keperluan
    {
      get { return _Keperluan; }
      set { _Keperluan = value; }
    }
    private string _Ketotor;
    public string Ketotor
    {
      get { return _Ketotor; }
      set { _Ketotor = value; }
    }
    private string _Keybend;
    public string Keybend
    {
      get { return _Keybend; }
      set { _Keybend = value; }
    }
    private string _Nokontrak;
    public string Nokontrak
    {
      get { return _Nokontrak; }
      set { _Nokontrak = value; }
    }
    private string _Noreg;
    public string Noreg
    {
      get { return _Noreg; }
      set { _Noreg = value; }
    }
    private string _Nospp;
    public string Nospp
    {
      get { return _Nospp; }
      set { _Nospp = value; }
    }
    private string _Untukspp;
    public string Untukspp
    {
      get { return _Untukspp; }
      set { _Untukspp = value; }
    }
    private string _Penolakan;
    public string Penolakan
    {
      get { return _Penolakan; }
      set { _Penolakan = value; }
    }
    /// <summary>
    /// Starts at DateTime.MinValue. Delete treats that value as "not yet validated", and Update in
    /// final mode rejects it because it is earlier than any Tglspm.
    /// </summary>
    private DateTime _Tglvalid = new DateTime();
    public DateTime Tglvalid
    {
      get { return _Tglvalid; }
      set { _Tglvalid = value; }
    }
    /// <summary>
    /// Left at DateTime.MinValue until SetPrimaryKey or the SPP copy sets it; Insert and Update
    /// skip the SPM-before-SPP date check while it is MinValue.
    /// </summary>
    private DateTime _Tgspp;
    public DateTime Tgspp
    {
      get { return _Tgspp; }
      set { _Tgspp = value; }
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
    private string _Idxttd;
    public string Idxttd
    {
      get { return _Idxttd; }
      set { _Idxttd = value; }
    }
    private string _Kddok;
    public string Kddok
    {
      get { return _Kddok; }
      set { _Kddok = value; }
    }
    private string _Nospm;
    public string Nospm
    {
      get { return _Nospm; }
      set { _Nospm = value; }
    }
    private DateTime _Tglspm = DateTime.Today;
    public DateTime Tglspm
    {
      get { return _Tglspm; }
      set { _Tglspm = value; }
    }
    private bool _Transfer = true;
    public bool Transfer
    {
      get { return _Transfer; }
      set { _Transfer = value; }
    }
    /// <summary>
    /// Built once, at construction, from the current request's "id"; every other query parameter is
    /// left empty.
    /// </summary>
    private string _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] 
      + "&kode=&name=spm&bend=&suffix=";
    public string UrlRpt
    {
      get { return _UrlRpt; }
      set { _UrlRpt = value; }
    }
    private string _Kddana;
    public string Kddana
    {
      get { return _Kddana; }
      set { _Kddana = value; }
    }
    private string _Nmdana;
    public string Nmdana
    {
      get { return _Nmdana; }
      set { _Nmdana = value; }
    }
    private string _Kdkabkot;
    public string Kdkabkot
    {
      get { return _Kdkabkot; }
      set { _Kdkabkot = value; }
    }
    private string _Nmkabkot;
    public string Nmkabkot
    {
      get { return _Nmkabkot; }
      set { _Nmkabkot = value; }
    }
    private string _Idbilling;
    public string Idbilling
    {
      get { return _Idbilling; }
      set { _Idbilling = value; }
    }
    private DateTime _Tglbilling = DateTime.Today;
    public DateTime Tglbilling
    {
      get { return _Tglbilling; }
      set { _Tglbilling = value; }
    }

    /// <summary>
    /// True when the request id starts with 40601 or 41601; ModeFinal tests 40602 and 41602 the
    /// same way, so at most one of the two holds for a given id.
    /// </summary>
    public static bool ModeDraft(BaseDataControlUI dc)
    {
      HttpContext context = dc.GetAdapter();
      return (context.Request["id"].StartsWith("40601") || context.Request["id"].StartsWith("41601"));
    }

    public static bool ModeFinal(BaseDataControlUI dc)
    {
      HttpContext context = dc.GetAdapter();
      return (context.Request["id"].StartsWith("40602") || context.Request["id"].StartsWith("41602"));
    }

    /// <summary>
    /// Only the id's last two characters matter, so "4060106" and "4060206" are both UP ids, in
    /// draft and final mode alike.
    /// </summary>
    public static bool IsModeUP(BaseDataControlUI dc)
    {
      HttpContext context = dc.GetAdapter();
      return (context.Request["id"].EndsWith("06"));
    }

    public static bool IsModeGU(BaseDataControlUI dc)
    {
      HttpContext context = dc.GetAdapter();
      return (context.Request["id"].EndsWith("07")
        || context.Request["id"].EndsWith("08"));
    }

    /// <summary>
    /// Recomputes Noreg first, then picks the view statement in a fixed order. Idxkode 2 uses the
    /// caller's label; otherwise a bend code ending in "2" gives "Spm3" for ids 4160108/4160208,
    /// "Spm2a" for Idxkode 3 or 4, and "Spm2" for anything else. All other cases get "Spm1".
    /// Example: Jns_bend "02", Idxkode 3, id 4160108 returns "Spm3", because the id test runs
    /// before the Idxkode test.
    /// </summary>
    public IList View(string label)
    {
      Talteno.Valid49.BO.AntarbyrControl.GetNoUrut(this, "Noreg", 5, "OrderByNoreg");

      if (this.Idxkode == 2) { return View(label, this); }
      // Substring(Length - 1) takes the last character, so Jns_bend must be non-null and non-empty
      // here.
      if (
        this.Jns_bend.Substring(this.Jns_bend.Length - 1) == "2" 
        && (long.Parse(this.GetAdapter().Request["id"]) == 4160108L 
        || long.Parse(this.GetAdapter().Request["id"]) == 4160208L))
      {
        return base.View("Spm3");
      }

      if (this.Jns_bend.Substring(this.Jns_bend.Length - 1) == "2" && (this.Idxkode == 3 || this.Idxkode == 4))
      { return base.View("Spm2a"); }

      if (this.Jns_bend.Substring(this.Jns_bend.Length - 1) == "2") 
      { return base.View("Spm2"); }

      return base.View("Spm1");
    }

    /// <summary>
    /// Order matters: validate, number, assign Noreg, insert the header, then TransferSPP and the
    /// optional salary transfer. Both transfers need the inserted row. If TransferSPP throws, the
    /// header insert has already happened.
    /// </summary>
    public void Insert(string label)
    {
      // Compares against Tgspp's date part, so an SPP stamped 10 March 14:00 still accepts an SPM
      // dated 10 March. Idxkode 1 and 5 are exempt, matching the AllowNulls list that lets them
      // omit Nospp.
      if (this.Tglspm < Tgspp.Date && Tgspp != DateTime.MinValue && !(this.Tgspp == DateTime.MinValue) && this.Idxkode != 1 && this.Idxkode != 5)
      {
        throw new Exception("Tanggal SPM tidak boleh mendahului tanggal SPP!");
      }

      // When "frmtspm" is empty, the user-typed Nospm is kept; GetEntries enables the Nospm box in
      // exactly that case.
      string format = GetFormatNoSPM();
      if (format != "")
      {
        Nospm = Utility49.SetFormatNomor(format, "Nospm", this, Tglspm);
      }

      Talteno.Valid49.BO.AntarbyrControl.GetNoUrut(this, "Noreg", "OrderByNoreg");
      base.Insert(label);
      TransferSPP();
      // DetGaji comes from the checkbox GetEntries adds only for Idxkode 4, so the salary transfer
      // runs only when that box was ticked.
      if (Idxkode == 4 && DetGaji) { ExecSP("TransferGajiSpm"); }
    }

    public int Update(string label)
    {
      // Same SPP-date rule as Insert, applied on every save.
      if (Tglspm < Tgspp.Date && Tgspp != DateTime.MinValue && Idxkode != 1 && Idxkode != 5)
      {
        throw new Exception("Tanggal SPM tidak boleh mendahului tanggal SPP!");
      }

      // In final mode the caller's label is replaced by "Sah", and a validation date earlier than
      // Tglspm, including the MinValue default, is rejected before saving.
      if (ModeFinal(this))
      {
        if (this.Tglvalid < Tglspm) { throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal SPM!"); }
        label = "Sah";
      }

      int ret = base.Update(label);
      if (Idxkode == 4 && DetGaji) { ExecSP("TransferGajiSpm"); }
      return ret;
    }

    /// <summary>
    /// Only draft mode removes rows. Any other mode reverts the record by updating it with the
    /// "Draft" label. Both paths refuse when an SP2D already references this Nospm and Unitkey,
    /// except where noted below.
    /// </summary>
    public int Delete(string label)
    {
      if (ModeDraft(this))
      {
        // With "tglspm" set to "Y", even a validated record may be deleted, provided no SP2D uses
        // it. Otherwise only records with Tglvalid still at MinValue can be deleted, and no SP2D
        // lookup is made.
        if (Tglvalid == DateTime.MinValue || WebsetControl.GetValset(GetAdapter(), "tglspm").Equals("Y"))
        {
          if (WebsetControl.GetValset(GetAdapter(), "tglspm").Equals("Y"))
          {
            Talteno.Valid49.BO.Sp2dControl c;
            c = new Sp2dControl();
            c.Nospm = Nospm;
            c.Unitkey = Unitkey;
            IList entries = c.View("Nospm", c);
            if (entries.Count == 0)
            {
              // Details go first so no detail rows are left pointing at a removed header.
              DeleteDetil();
              return base.Delete(label);
            }
            else { throw new Exception("SPM ini sudah digunakan di SP2D!"); }
          }
          else
          {
            DeleteDetil();
            return base.Delete(label);
          }
        }
        else { throw new Exception("SPM sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!"); }
      }
      else
      {
        Talteno.Valid49.BO.Sp2dControl c;
        c = new Sp2dControl();
        c.Nospm = Nospm;
        c.Unitkey = Unitkey;
        IList entries = c.View("Nospm", c);
        // AllowSuperUser bypasses the SP2D check, so a super user can revert a record that an SP2D
        // already uses.
        if (entries.Count == 0 || AllowSuperUser) { return base.Update("Draft"); }
        else { throw new Exception("SPM ini sudah digunakan di SP2D!"); }
      }
    }

    /// <summary>
    /// Deletes with label "All" from five detail controls, each keyed only by this record's Unitkey
    /// and Nospm, the same pair used as the primary key in GetProperties.
    /// </summary>
    public void DeleteDetil()
    {
      SpmdetdControl c1 = new SpmdetdControl();
      c1.Unitkey = Unitkey;
      c1.Nospm = Nospm;
      c1.Delete("All");

      SpmdetrControl c2 = new SpmdetrControl();
      c2.Unitkey = Unitkey;
      c2.Nospm = Nospm;
      ((BaseDataControlUI)c2).Delete("All");

      SpmdetrtlControl c3 = new SpmdetrtlControl();
      c3.Unitkey = Unitkey;
      c3.Nospm = Nospm;
      ((BaseDataControlUI)c3).Delete("All");

      SpmdetbControl c4 = new SpmdetbControl();
      c4.Unitkey = Unitkey;
      c4.Nospm = Nospm;
      c4.Delete("All");

      SpmpjkControl c5 = new SpmpjkControl();
      c5.Unitkey = Unitkey;
      c5.Nospm = Nospm;
      c5.Delete("All");
    }

    /// <summary>
    /// Page titles depend on mode. Draft mode looks at the id suffix (06 UP, 07/08 GU/TU). Final
    /// mode compares the whole id, so only 4060206 and 4060207 get the special titles; for example,
    /// final id 4160206 falls through to the generic title built from
    /// ZkodeControl.GetKode(Idxkode).
    /// </summary>
    public IProperties GetProperties()
    {
      ViewListProperties result = (ViewListProperties)base.GetProperties();

      #region Mode
      result.TitleFilter = "Unit Organisasi";

      if (ModeDraft(this))
      {
        if (IsModeUP(this))
        {
          result.TitlePage = "Pengajuan SPM UP";
          result.TitleList = "Pengajuan SPM UP";
        }
        else if (IsModeGU(this))
        {
          result.TitlePage = "Pengajuan SPM GU/TU";
          result.TitleList = "Pengajuan SPM GU/TU";
        }
        else
        {
          result.TitlePage = "Pengajuan SPM " + ZkodeControl.GetKode(Idxkode);
          result.TitleList = "Pengajuan SPM " + ZkodeControl.GetKode(Idxkode);
        }
        // Draft and final modes get different page-entry modes; an id in neither mode leaves
        // ModePage as the base returned it.
        result.ModePage = Utility49.PageEntryMode21;
      }
      else if (ModeFinal(this))
      {

        if (GetAdapter().Request["id"].Equals("4060206"))
        {
          result.TitlePage = "Persetujuan SPM UP";
          result.TitleList = "Persetujuan SPM UP";
        }
        else if (GetAdapter().Request["id"].Equals("4060207"))
        {
          result.TitlePage = "Persetujuan SPM GU";
          result.TitleList = "Persetujuan SPM GU";
        }
        else
        {
          result.TitlePage = "Persetujuan SPM " + ZkodeControl.GetKode(Idxkode);
          result.TitleList = "Persetujuan SPM " + ZkodeControl.GetKode(Idxkode);
        }
        result.ModePage = Utility49.PageEntryMode22;
      }
      #endregion

      result.StatementLabelForDeleteList = "";
      result.StatementLabelForLoadList = "PK";
      result.StatementLabelForSaveList = "";
      result.StatementLabelForViewList = "All";
      result.PrimaryKeys = new string[] { "Unitkey", "Nospm" };
      result.FindFields = new string[] { "Nomor", "Tanggal SPM", "Tanggal Valid", "No SPD", "No SPP", "Untuk", "No.Reg", "No.Kontrak" };
      result.ReadOnlyFields = new string[] { "Unitkey", "Kdunit", "Keybend", "Jns_bend", "Idxkode", "Kode", "Kdkegunit" };
      result.WidthForm = "80%";
      result.ModeGrid = Utility49.GridEntryMode14;
      result.EntryStyle = 1;
      result.PageEntry = 15;
      // The super-user setting is copied onto the base object as well as the returned properties.
      result.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
      base.ForceOtentikasi = result.ForceOtentikasi;
      // Nospp becomes optional only for Idxkode 1 and 5, the same codes Insert and Update exempt
      // from the SPP date check.
      result.AllowNulls = new string[] { "Kdp3", "Nokontrak", "Ketotor", "Keperluan", "Nokontrak" };
      if (Idxkode == 1 || Idxkode == 5)
      {
        result.AllowNulls = new string[] { "Kdp3", "Nokontrak", "Ketotor", "Keperluan", "Nokontrak", "Nospp" };
      }

      return result;
    }

    /// <summary>
    /// Each field spec is "Property=Caption" with a width; the SPD and SPP columns appear only when
    /// the trimmed bend code ends in "2".
    /// </summary>
    public override DataControlFieldCollection GetColumns()
    {
      DataControlFieldCollection fields = new DataControlFieldCollection();

      fields.Add(Fields.GetLinkBoundField("Nospm=Nomor", typeof(System.String), 15));
      fields.Add(Fields.GetTextBoundField("Tglspm=Tanggal", typeof(DateTime), 10));
      fields.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Sah", typeof(DateTime), 10));

      if (Jns_bend.Trim().EndsWith("2"))
      {
        fields.Add(Fields.GetTextBoundField("Ketotor=No. SPD", typeof(System.String), 10));
        fields.Add(Fields.GetTextBoundField("Nospp=No. SPP", typeof(System.String), 10));
      }
      fields.Add(Fields.GetTextBoundField("Keperluan=Untuk", typeof(System.String), 30));

      return fields;
    }

    public HashTableofParameterRow GetFilters(HttpContext page)
    {
      HashTableofParameterRow rows = new HashTableofParameterRow();
      // For Idxkode 3 or 5 outside GU mode, the unit lookup uses the five-argument overload; every
      // other case uses the three-argument one. The bend lookup is always added after it.
      if (Idxkode == 5 || Idxkode == 3) {
        if (IsModeGU(this))
        {
          rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
        }
        else
        {
          rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true).SetAllowRefresh(true), 1);
        }
      }
      else { rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1); }
      rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true), 1);
      return rows;
    }

    /// <summary>
    /// Recomputes the number after the SPM date changes, since the configured format is applied
    /// against Tglspm.
    /// </summary>
    public void DateChanged(Object sender)
    {
      string format = GetFormatNoSPM();

      if (format != "")
      {
        Nospm = Utility49.SetFormatNomor(format, "Nospm", this, Tglspm, false);
      }
    }

    /// <summary>
    /// When the sender is the Kdstatus dropdown, the listed field names are passed to
    /// ResetFormEntries before renumbering.
    /// </summary>
    public void SetFormKey(HttpContext page, object sender)
    {
      if (((DropDownList)sender).DataValueField.Contains("Kdstatus"))
      {
        string[] keybackupentries = { "Nospm", "Noreg", "Tglvalid", "Kdkegunit", "Jns_bend", "Kdstatus", "Kdunit" };
        base.ResetFormEntries(keybackupentries);
      }

      string format = GetFormatNoSPM();
      if (format != "")
      {
        Nospm = Utility49.SetFormatNomor(format, "Nospm", this, Tglspm, false);
      }

      string uraiset = "";
      // Status 21, 22 and 23 map to the "uraispmup", "uraispmgu" and "uraispmtu" settings. Any
      // other status leaves uraiset empty, so Keperluan keeps its value.
      if (Kdstatus == "21")
      {
        uraiset = WebsetControl.GetValset(GetAdapter(), "uraispmup");
      }
      else if (Kdstatus == "22")
      {
        uraiset = WebsetControl.GetValset(GetAdapter(), "uraispmgu");
      }
      else if (Kdstatus == "23")
      {
        uraiset = WebsetControl.GetValset(GetAdapter(), "uraispmtu");
      }
      // Here a non-empty setting text always overwrites Keperluan. The Kdstatus branch of
      // FilterClick fills it only when Keperluan is exactly "".
      Keperluan = uraiset != "" ? uraiset : Keperluan;
    }

    /// <summary>
    /// Dispatches on the button's CommandArgument, and the first matching substring wins. Every
    /// branch ends with SetPageKey, which restores Idxkode, Jns_bend, Kode and Kdtahap from the
    /// request and session after the SPP copy may have overwritten Idxkode or Kode.
    /// </summary>
    public void FilterClick(Object sender)
    {
      if (((ImageButton)sender).CommandArgument.Contains("Idxsko"))
      {
        Ketotor = Nosko;
      }
      else if (((ImageButton)sender).CommandArgument.Contains("Unitkey"))
      {
        Keybend = "";
        Nip = "";
        Nama = "";
      }
      else if (((ImageButton)sender).CommandArgument.Contains("Nospp"))
      {
        try
        {
          Talteno.Valid49.BO.SppControl contr = new SppControl();
          contr.Unitkey = Unitkey;
          contr.Nospp = Nospp;
          contr = (SppControl)contr.Load("PK");

          // These fields keep their current values; every other field the SPP control lists is
          // copied onto this record by reflection.
          string[] exceptions = { "Noreg", "Tglvalid", "Kdkegunit", "Jns_bend", "Kdunit", "Keybend", "Nip", "Nama" };
          string[] keys = contr.GetFields();
          for (int index = 0; index < keys.Length; index++)
          {
            if (Array.IndexOf(exceptions, keys[index]) == -1)
            {
              // A failure reading the SPP property escapes to the outer catch and stops the
              // remaining copy. A failure setting this record's property skips only that one
              // field.
              Object value = contr.GetType().GetProperty(keys[index]).GetValue(contr, null);
              try { GetType().GetProperty(keys[index]).SetValue(this, value, null); }
              catch (Exception) { }
            }
          }
        }
        catch (Exception) { }
      }
      else if (!((ImageButton)sender).CommandArgument.Contains("Keybend") && ((ImageButton)sender).CommandArgument.Contains("Kdstatus"))
      {

        string format = GetFormatNoSPM();
        if (format != "")
        {
          Nospm = Utility49.SetFormatNomor(format, "Nospm", this, Tglspm, false);
        }

        string uraiset = "";
        if (Kdstatus == "21")
        {
          uraiset = WebsetControl.GetValset(GetAdapter(), "uraispmup");
        }
        else if (Kdstatus == "22")
        {
          uraiset = WebsetControl.GetValset(GetAdapter(), "uraispmgu");
        }
        else if (Kdstatus == "23")
        {
          uraiset = WebsetControl.GetValset(GetAdapter(), "uraispmtu");
        }
        Keperluan = Keperluan == "" ? uraiset : Keperluan;
      }
      SetPageKey(GetAdapter());
    }

    /// <summary>
    /// Runs TransferSPPkeSPM on a fresh control carrying only Nospp, Nospm, Unitkey and Idxkode.
    /// Any failure is replaced by one generic exception, so the original error is not passed on.
    /// </summary>
    protected void TransferSPP()
    {
      try
      {
        AntarbyrControl c = new AntarbyrControl();
        c.Nospp = Nospp;
        c.Nospm = Nospm;
        c.Unitkey = Unitkey;
        c.Idxkode = Idxkode;
        c.ExecSP("TransferSPPkeSPM");
      }
      catch (Exception) { throw new Exception("Transfer SPP gagal!"); }
    }

    /// <summary>
    /// Read from settings on every call; an empty result disables automatic numbering everywhere in
    /// this class.
    /// </summary>
    public string GetFormatNoSPM()
    {
      return WebsetControl.GetValset(GetAdapter(), "frmtspm");
    }

    /// <summary>
    /// Fills defaults for a new record. It assigns Noreg, fills Jns_bend from the bend record when
    /// only Keybend is known, sets Tgspp to today, and then picks Kdstatus and its Keperluan text.
    /// A failed bend load is ignored and Jns_bend stays null.
    /// </summary>
    public void SetPrimaryKey()
    {
      string uraispm = "";
      GetNoUrut(this, "Noreg", 5, "OrderByNoreg");
      if (Keybend != "" && Keybend != null && Jns_bend == null)
      {
        try
        {
          Talteno.Valid49.BO.BendControl c = new BendControl();
          c.Keybend = Keybend;
          c.Load("PK");
          Jns_bend = c.Jns_bend.Trim();
        }
        catch (Exception) { }
      }
      // Tglspm also defaults to today, so a fresh record passes Insert's SPM-before-SPP check
      // until either date is changed.
      Tgspp = DateTime.Now.Date;

      // Every Idxkode except 6 ends in the same rule. In GU mode, bend "02" gives 22 and any other
      // bend gives 23; outside GU mode the status is 24 with an empty Keperluan. Example: Idxkode
      // 2, id ending 07, Jns_bend "02" gives 22. Idxkode 6 always gives 21.
      if (Idxkode == 4 || Idxkode == 1 || Idxkode == 5 || Idxkode == 3)
      {
        if (IsModeGU(this))
        {
          if (this.Jns_bend == "02") { Kdstatus = "22"; uraispm = WebsetControl.GetValset(GetAdapter(), "uraispmgu"); }
          else { Kdstatus = "23"; uraispm = WebsetControl.GetValset(GetAdapter(), "uraispmtu"); }
        }
        else
        { Kdstatus = "24"; }
      }
      else if (Idxkode == 6)
      {
        Kdstatus = "21";
        uraispm = WebsetControl.GetValset(GetAdapter(), "uraispmup");
      }
      else
      {
        if (IsModeGU(this))
        {
          if (this.Jns_bend == "02") { Kdstatus = "22"; uraispm = WebsetControl.GetValset(GetAdapter(), "uraispmgu"); }
          else { Kdstatus = "23"; uraispm = WebsetControl.GetValset(GetAdapter(), "uraispmtu"); }
        }
        else
        { Kdstatus = "24"; }
      }

      string format = GetFormatNoSPM();
      if (format != "")
      {
        Nospm = Utility49.SetFormatNomor(format, "Nospm", this, Tglspm);
      }

      Keperluan = uraispm;
    }

    /// <summary>
    /// int.Parse needs a numeric "kode" value. Kode and Jns_bend both come from "bend".
    /// </summary>
    public void SetPageKey(HttpContext page)
    {
      Idxkode = int.Parse(page.Request["kode"]);
      Jns_bend = page.Request["bend"];
      Kdtahap = (string)page.Session["KDTAHAP"];
      Kode = Jns_bend;
    }

    /// <summary>
    /// Pushes the current record's keys into the report dialog object kept in session; Jnsrek is
    /// always "1".
    /// </summary>
    public void SetParamReport()
    {
      DialogReportControl dlg = (DialogReportControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
      dlg.Unitkey = Unitkey;
      dlg.Kdunit = Kdunit;
      dlg.Nmunit = Nmunit;
      dlg.Nospm = Nospm;
      dlg.Tglspm = Tglspm;
      dlg.Idxkode = Idxkode;
      dlg.Kdtahap = Kdtahap;
      dlg.Kdstatus = Kdstatus;
      dlg.Jnsrek = "1";
      dlg.Nip = Nip;
    }

    /// <summary>
    /// Reads page keys from HttpContext.Current rather than the page argument. Only statuses 22 and
    /// 23 register list and detail controls in session. For Idxkode 3 with id 4160108 or 4160208, a
    /// shorter set is stored and the method returns early, leaving the other slots as they were.
    /// </summary>
    public void SetLinkKey(HttpContext page, int i)
    {
      SetPageKey(HttpContext.Current);
      if (Kdstatus == "22" || Kdstatus == "23")
      {
        if (Idxkode == 3)
        {
          if (long.Parse(this.GetAdapter().Request["id"]) == 4160108L ||
            long.Parse(this.GetAdapter().Request["id"]) == 4160208L)
          {
            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new AntarbyrControl();
            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SpmdetrtlControl();
            page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrtlControl();

            return;
          }
        }

        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new AntarbyrControl();
        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SpmdetkegControl();
        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL2] = new BkpajakdetControl();
        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrControl();
        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP2] = new JpajakControl();

        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a] = new SpmdetrkegControl();
        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1b] = new SpmdetrkegControl();
        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP1a] = new DaskrControl();
        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP1b] = new DaskrControl();
      }
    }
    #region Method untuk Entri
    /// <summary>
    /// Builds the entry form. allowEdit is true for unvalidated drafts or super users.
    /// readOnlynospm is true when no number format is configured, and the Nospm box is enabled
    /// exactly then.
    /// </summary>
    public override HashTableofParameterRow GetEntries(HttpContext page)
    {
      bool revert = false;

      if (Kdstatus == "24")
      {
        revert = true;
      }

      bool allowEdit = (ModeDraft(this) && !CommonMethods.IsSah(this.Tglvalid)) || AllowSuperUser;
      bool readOnlynospm = GetFormatNoSPM().Equals("");

      HashTableofParameterRow rows = new HashTableofParameterRow();
      rows.Add(new ParameterRowTextBox(page, this, "Nospm=Nomor", false).SetEnable(readOnlynospm));

      // The SPM date posts back only when base.Mode is 1.
      if (base.Mode == 1) { rows.Add(new ParameterRowDate("Tglspm=Tanggal SPM", this).SetEditable(allowEdit).SetAllowRefresh(true)); }
      else { rows.Add(new ParameterRowDate("Tglspm=Tanggal SPM", this).SetEditable(allowEdit)); }

      // The status list is chosen from the id's last two characters. For 07/08, bend "12" gets the
      // "GuTu" list when "bppgu" is "Y" and "Tu" otherwise, and other bends get "GuTu". For 04 the
      // list is "Ls"; for any other suffix it is the "Spp" list filtered by Idxkode and Jns_bend.
      if (page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("07")
        || page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("08"))
      {
        if (Jns_bend.Equals("12"))
        {
          if (WebsetControl.GetValset(GetAdapter(), "bppgu").Equals("Y"))
          {
            rows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("GuTu"), "Kdstatus=Lblstatus", 0).SetValue(Kdstatus).SetEditable(allowEdit).SetAllowRefresh(!readOnlynospm));
          }
          else
          {
            rows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Tu"), "Kdstatus=Lblstatus", 0).SetValue(Kdstatus).SetEditable(allowEdit).SetAllowRefresh(!readOnlynospm));
          }
        }
        else { rows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("GuTu"), "Kdstatus=Lblstatus", 0).SetValue(Kdstatus).SetAllowRefresh(true).SetEditable(allowEdit)); }
      }
      else if (page.Request["id"].Substring(page.Request["id"].Length - 2).Equals("04"))
      {
        rows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Ls"), "Kdstatus=Lblstatus", 0).SetValue(Kdstatus).SetAllowRefresh(true).SetEditable(allowEdit));
      }
      else
      {
        rows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Spp", Idxkode, Jns_bend), "Kdstatus=Lblstatus", 0).SetValue(Kdstatus).SetAllowRefresh(true).SetEditable(allowEdit));
      }

      // SPP and SPD rows appear only when Jns_bend does not end in "1". In online mode the SPP
      // comes from a lookup, chosen by the "tglspp" setting, and the SPD row stays disabled.
      // Otherwise SPP number and date are typed in.
      if (!this.Jns_bend.EndsWith("1"))
      {
        if (WebsetControl.GetValset(GetAdapter(), "online").Trim().Equals("Y"))
        {
          if (WebsetControl.GetValset(GetAdapter(), "tglspp").Equals("T"))
            rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupNospp(page, this, false).SetAllowRefresh(true).SetEnable(allowEdit));
          else
            rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupNosppnoval(page, this, false).SetAllowRefresh(true).SetEnable(allowEdit));
          rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupSpd(page, this, !allowEdit).SetAllowRefresh(true).SetEnable(false));
        }
        else
        {
          rows.Add(new ParameterRowTextBox(page, this, "Nospp=No.SPP", allowEdit));
          rows.Add(new ParameterRowDate("Tgspp=Tanggal SPP", this).SetEditable(allowEdit));
          rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupSpd(page, this, !allowEdit).SetAllowRefresh(true).SetEnable(allowEdit));
        }
      }
      rows.Add(new ParameterRowMemo(page, this, "Ketotor=Dasar Pembayaran", allowEdit));


      rows.Add(new ParameterRowMemo(page, this, "Keperluan=Untuk", allowEdit));
      rows.Add(new ParameterRowTextBox(page, this, "Noreg=No. Reg SPM", allowEdit, 10));
      // Contract rows depend on Idxkode and status. Idxkode 2 with status 24 shows contract number
      // and a read-only contractor name; status 25 shows the contract number only. Other Idxkode
      // values outside 3–5 get the Kdp3 lookup, but only for ids 4160101 or 4160201.
      if (Idxkode == 2 && Kdstatus == "24")
      {
        rows.Add(new ParameterRowTextBox(page, this, "Nokontrak=No.Kontrak", allowEdit).SetVisible(revert));
        rows.Add(new ParameterRowTextBox(page, this, "Nmp3=Rekanan", allowEdit).SetEnable(false).SetVisible(revert).SetAllowEmpty(true));
      }
      else if (Idxkode == 2 && Kdstatus == "25")
      {
        rows.Add(new ParameterRowTextBox(page, this, "Nokontrak=No.Kontrak", allowEdit));
      }
      else
        if (!(Idxkode == 3 || Idxkode == 4 || Idxkode == 5))
        {
          if (long.Parse(this.GetAdapter().Request["id"]) == 4160101L
            || long.Parse(this.GetAdapter().Request["id"]) == 4160201L)
          {
            rows.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKdp3(page, this, false).SetAllowEmpty(true));
          }
        }

      // Offers values "1" and "2", and stays editable even when allowEdit is false.
      IList penolakanList = new ArrayList();
      penolakanList.Add(new BaseParameter("Diterima", "1"));
      penolakanList.Add(new BaseParameter("Ditolak", "2"));
      rows.Add(new ParameterRow("Penolakan", 12, penolakanList, "Value=Field", 0).SetEditable(true));

      // Final mode adds the validation date that Update checks. Otherwise, Idxkode 4 gets the
      // DetGaji checkbox read by Insert and Update.
      if (ModeFinal(this)) { rows.Add(new ParameterRowDate("Tglvalid=Tanggal Sah", this)); }
      else if (Idxkode == 4)
      {
        rows.Add( new ParameterRowCek( "DetGaji=Transfer Potongan", this ) );
      }


      return rows;
    }
    #endregion
    #region Untuk GU/TU

    /// <summary>
    /// Returns the list from a fresh SPP control's "KodeGaji" view, independent of this record's
    /// fields.
    /// </summary>
    public IList GetListKodeGaji()
    {
      Talteno.Valid49.BO.SppControl control = new SppControl();
      IList lst;
      lst = control.View("KodeGaji");
      return lst;
    }
    #endregion
  }
}
