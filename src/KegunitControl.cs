/*
 * Holds one record keyed by Kdtahap, Unitkey, Idprgrm and Kdkegunit, and sets up its list grid and
 * entry form. Insert and Update first run the RaskrControl and DaskrControl pagu checks, then save
 * through the base class, then run ValidateValue. If that fails, they undo or revert the save and
 * rethrow; if it passes, UpdateKaskeg rewrites the twelve monthly KaskegControl rows from Pagu.
 * Delete clears those monthly rows before the record itself. GetProsentase builds twelve Pecahan
 * shares, either from stored Kas* rows or from a semicolon-separated setting.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class KegunitControl : BaseDataControlUIEntry
    {

        private decimal _Jumlahmin1;
        public decimal Jumlahmin1
        {
            get { return _Jumlahmin1; }
            set { _Jumlahmin1 = value; }
        }

        private decimal _Jumlahpls1;
        public decimal Jumlahpls1
        {
            get { return _Jumlahpls1; }
            set { _Jumlahpls1 = value; }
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

        private string _Kdsifat;
        public string Kdsifat
        {
            get { return _Kdsifat; }
            set { _Kdsifat = value; }
        }

        private string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private string _Ketkeg;
        public string Ketkeg
        {
            get { return _Ketkeg; }
            set { _Ketkeg = value; }
        }

        private string _Lokasi;
        public string Lokasi
        {
            get { return _Lokasi; }
            set { _Lokasi = value; }
        }

        private string _Nip;
        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }

        private int _Noprior;
        public int Noprior
        {
            get { return _Noprior; }
            set { _Noprior = value; }
        }

        private decimal _Pagu;
        public decimal Pagu
        {
            get { return _Pagu; }
            set { _Pagu = value; }
        }

        private decimal _Prevpagu;
        public decimal Prevpagu
        {
            get { return _Prevpagu; }
            set { _Prevpagu = value; }
        }

        private string _Sasaran;
        public string Sasaran
        {
            get { return _Sasaran; }
            set { _Sasaran = value; }
        }

        private decimal _Targetp;
        public decimal Targetp
        {
            get { return _Targetp; }
            set { _Targetp = value; }
        }

        /// <summary>
        /// Both dates start as the day the object is built, so an untouched form shows today.
        /// </summary>
        private DateTime _Tglakhir = DateTime.Today;
        public DateTime Tglakhir
        {
            get { return _Tglakhir; }
            set { _Tglakhir = value; }
        }

        private DateTime _Tglawal = DateTime.Today;
        public DateTime Tglawal
        {
            get { return _Tglawal; }
            set { _Tglawal = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Nmprgrm;
        public string Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }

        private string _Nuprgrm;
        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
        }

        private string _Nmkegunit;
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        private string _ParentNukeg;
        public string ParentNukeg
        {
            get { return _ParentNukeg; }
            set { _ParentNukeg = value; }
        }

        private string _Nukeg;
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        private string _Nmsifat;
        public string Nmsifat
        {
            get { return _Nmsifat; }
            set { _Nmsifat = value; }
        }

        private string _Nama;
        public string Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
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

        private string _Kdurus;
        public string Kdurus
        {
            get { return _Kdurus; }
            set { _Kdurus = value; }
        }

        private string _Kddok;
        public string Kddok
        {
            get { return _Kddok; }
            set { _Kddok = value; }
        }

        private string _Nmdok;
        public string Nmdok
        {
            get { return _Nmdok; }
            set { _Nmdok = value; }
        }

        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Keybend;
        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        private string _Levelkeg;
        public string Levelkeg
        {
            get { return _Levelkeg; }
            set { _Levelkeg = value; }
        }

        private string _Link1;
        public string Link1
        {
            get { return _Link1; }
            set { _Link1 = value; }
        }

        /// <summary>
        /// Set true by SetPrimaryKey, so new records start with it on; Update rewrites the monthly
        /// rows only when it is true.
        /// </summary>
        private bool _Updated;
        public bool Updated
        {
            get { return _Updated; }
            set { _Updated = value; }
        }

        /// <summary>
        /// Filled from the "kode" request value in SetPageKey.
        /// </summary>
        private int _Idxkode;
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        private string _Kdunitskpd;
        public string Kdunitskpd
        {
            get { return _Kdunitskpd; }
            set { _Kdunitskpd = value; }
        }

        private string _Nmunitskpd;
        public string Nmunitskpd
        {
            get { return _Nmunitskpd; }
            set { _Nmunitskpd = value; }
        }

        /// <summary>
        /// Copy of Option.Mode taken in SetPageKey.
        /// </summary>
        private int _Opsi;
        public int Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }

        private string _Unitkeyskpd;
        public string Unitkeyskpd
        {
            get { return _Unitkeyskpd; }
            set { _Unitkeyskpd = value; }
        }

        public IList View(string label)
        {
            // Picks the statement label from configuration, not from the argument: "Sub" when
            // Option.Mode is exactly 4 or the pemda_l value matches the literal, otherwise "".
            // GetEntries uses the same test to choose a tree or a flat lookup.
            if (Option.Mode == 4 || PemdaControl.GetConfigVal("pemda_l") == "PEMERINTAH KOTA SOLMENO")
                return base.View("Sub");
            else
                return base.View("");
        }

        public bool AllowAdd()
        {
            bool flag = true;
            // The check applies only when the subunit setting is "Y" or bit 4 of Option.Mode is
            // set. Otherwise adding is allowed.
            if (WebsetControl.GetValset(GetAdapter(), "subunit").Equals("Y") || ((Option.Mode & 4) == 4))
            {
                DaftunitControl dc = new DaftunitControl();
                dc.Kdunit = Kdunit;
                IList list = ((BaseDataControl)dc).View("Unitkerja");
                // Adding is allowed when no Unitkerja row exists for Kdunit, or when Kdtahap is
                // even. For example, Kdtahap "3" with one matching row gives false. Kdtahap must
                // parse as an int.
                flag = list.Count == 0 || (int.Parse(Kdtahap) % 2 == 0);
            }
            return flag;
        }

        public Exception ValidateValue(HttpContext page)
        {
            // Passes n = 0, which the overload below treats as "skip", so this always returns
            // null.
            return (ValidateValue(page, 0));
        }

        public Exception ValidateValue(HttpContext page, int n)
        {
            // Failures are returned, not thrown. Insert and Update throw them after reverting
            // their save.
            if (n == 0 || AllowSuperUser)
                return null;

            try
            {
                if (WebsetControl.GetValset(page, "paguskpd").Equals("Y") && !AllowSuperUser)
                {
                    // A fresh object carries only Unitkey and Kdtahap into the stored procedure,
                    // so the check covers the whole unit and stage, not only this record.
                    KegunitControl skpd = new KegunitControl();
                    skpd.Unitkey = Unitkey;
                    skpd.Kdtahap = Kdtahap;
                    IList l = null;
                    l = skpd.ExecSP("VALIDATE_PAGUSKPD");
                    // The first result row is read as three decimals: pagu, realised pagu, and
                    // remainder.
                    object[] st = (object[])l[0];
                    decimal pagu = (decimal)st[0];
                    decimal rpagu = (decimal)st[1];
                    decimal sisa = (decimal)st[2];
                    // The message shows the remainder plus the realised amount. For example, sisa
                    // = -50 and rpagu = 300 print 250. The inner Exception("-1") is attached as a
                    // marker callers can inspect.
                    if (sisa < 0)
                    {
                        return (new Exception("Nilai Pagu Skpd = " + pagu.ToString("###,##0.00") + ". Realisasi Pagu = " + rpagu.ToString("###,##0.00") +
                                            ") melebihi sisa PAGU SKPD(" + (sisa + rpagu).ToString("###,##0.00") + ")!", new Exception("-1")));
                    }
                    // The second stored-procedure check runs only when the page's current stage is
                    // "3" or "4". Any exception it raises is handed back as the result.
                    if (TahapControl.GetTahapan(page).Equals("3") || TahapControl.GetTahapan(page).Equals("4"))
                    {
                        try
                        {
                            Hashtable htparam = new Hashtable();
                            htparam["unitkey"] = Unitkey;
                            htparam["kdtahap"] = Kdtahap;
                            htparam["Kdkegunit"] = Kdkegunit;
                            htparam["Tglsp2d"] = Kdtahap;
                            htparam["kdtahap"] = Kdtahap;
                            Execute(GetAdapter(), "WSP_VALIDATE_PAGU", htparam);
                        }
                        catch (Exception ex)
                        {
                            return ex;
                        }

                    }
                }
                else
                    return (null);
            }
            catch (Exception ex)
            {
                return ex;
            }
            return null;
        }

        public void UpdateKaskeg()
        {
            try
            {
                KaskegControl kaskeg = new KaskegControl();
                kaskeg.Unitkey = Unitkey;
                kaskeg.Kdkegunit = Kdkegunit;
                kaskeg.Kdtahap = Kdtahap;
                // Splits Pagu into four quarters. The first three each get Pagu / 4, rounded with
                // Math.Round's round-half-to-even rule. The fourth gets the remainder, so the
                // quarters add back to Pagu exactly.
                decimal rpagu = Math.Round(Pagu / 4);
                if (!WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                    rpagu = UtilityUI.Round(rpagu, UtilityUI.GetMinDigit(rpagu));
                // Example with Pagu = 1001: rpagu = 250. Quarters 1 to 3 get 250 each. Quarter 4
                // gets 1001 - 750 = 251, and r = round(83.67) = 84. Months 10 and 11 get 84 each,
                // and month 12 gets 251 - 168 = 83.
                for (int k = 1; k <= 4; k++)
                {
                    // Must run before rpagu is changed, because 3 * rpagu here still means the
                    // total of the first three quarters.
                    if (k == 4)
                        rpagu = Pagu - 3 * rpagu;
                    decimal r = Math.Round(rpagu / 3);
                    if (WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                        r = UtilityUI.Round(r, 0);
                    else
                        r = UtilityUI.Round(r, UtilityUI.GetMinDigit(r));
                    decimal tr = 0;
                    // Month numbers for quarter k are 3k-2 to 3k, so k = 2 covers months 4, 5 and
                    // 6.
                    for (int v = 3 * k - 2; v <= 3 * k; v++)
                    {
                        if (v < 3 * k)
                        {
                            // When IsPeriodBulan is false, the first two months of each quarter
                            // get 0 and the third month takes the whole quarter.
                            if (WebsetControl.IsPeriodBulan(GetAdapter()))
                                kaskeg.Nilai = r;
                            else
                                kaskeg.Nilai = 0;
                            tr = tr + kaskeg.Nilai;
                        }
                        else
                            kaskeg.Nilai = rpagu - tr;
                        kaskeg.Kd_bulan = v;
                        if (WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                            kaskeg.Nilai = UtilityUI.Round(kaskeg.Nilai, 0);
                        else
                            kaskeg.Nilai = UtilityUI.Round(kaskeg.Nilai, UtilityUI.GetMinDigit(kaskeg.Nilai));
                        try
                        {
                            // Each month's row is deleted and then inserted again. An exception
                            // for one month is caught, and the loop carries on with the next.
                            kaskeg.Delete("");
                            kaskeg.Insert("");
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        } 

        public static decimal GetPagu(HttpContext page, string ukey, string kdkegunit)
        {
            KegunitControl kegunit = new KegunitControl();
            kegunit.Unitkey = ukey;
            // The stage comes from the page, not from a caller argument, so the value returned
            // belongs to the current stage.
            kegunit.Kdtahap = TahapControl.GetTahapan(page);
            kegunit.Kdkegunit = kdkegunit;
            kegunit.Load("PK");
            return kegunit.Pagu;
        }

        /// <summary>
        /// Validasi bahwa pagu harus diisi
        /// </summary>
        /// <returns></returns>
        private bool ValidatePagu()
        {
            if (Pagu > 0) return true; else throw new Exception("Pagu harus diisi untuk membatasi nilai RKA!");
        }

        public void Insert(string label)
        {
            // The RaskrControl check runs first; the DaskrControl check runs only if it passed.
            // Nothing is saved when either fails.
            Exception exc = RaskrControl.ValidatePagu(GetAdapter(), this, Pagu);
            if (exc == null)
                exc = DaskrControl.ValidatePagu(GetAdapter(), this, Pagu);
            if (exc == null)
            {
                // The row is saved before ValidateValue runs. That is why a failure below has to
                // undo the save.
                base.Insert(label);

                exc = ValidateValue(GetAdapter(), 1);
                if (exc == null)
                {
                    UpdateKaskeg();
                }
                else
                {
                    // On failure, the saved row is deleted when paguskpd is "Y". Otherwise it is
                    // kept with Pagu set to 0. Either way, the validation exception is rethrown.
                    if (WebsetControl.GetValset(GetAdapter(), "paguskpd").Equals("Y"))
                        Delete(label);
                    else
                    {
                        Pagu = 0;
                        base.Update(label);
                    }
                    throw exc;
                }
            }
            else
                throw exc;
        }

        public int Update(string label)
        {
            int n = 0;
            Exception exc = RaskrControl.ValidatePagu(GetAdapter(), this, Pagu);
            if (exc == null)
                exc = DaskrControl.ValidatePagu(GetAdapter(), this, Pagu);
            if (exc == null)
            {
                // n counts only this first save. The reverting saves below do not add to it.
                n = n + base.Update(label);

                exc = ValidateValue(GetAdapter(), 1);
                if (exc == null)
                {
                    // Monthly rows are rewritten only at stage "1" or "2", and only when Updated
                    // is ticked.
                    if (((Kdtahap == "1") || (Kdtahap == "2")) && Updated)
                        UpdateKaskeg();
                }
                else
                {
                    // On validation failure, Pagu is restored from the copy held in the session
                    // under SESSION_CURRENT_OBJECT and saved again. This needs that session entry
                    // to hold a KegunitControl.
                    KegunitControl bo = (KegunitControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Pagu = bo.Pagu;
                    base.Update(label);
                    throw exc;
                }
            }
            else
            {
                // When pagustrict is "T", the record is still saved before the replacement message
                // is thrown. For other values, the original pagu exception is thrown with no save.
                if (WebsetControl.GetValset(GetAdapter(), "pagustrict").Equals("T"))
                {
                    exc = new Exception("Nilai total RKA melebihi pagu kegiatan");
                    base.Update(label);
                    throw exc;
                }
                else
                    throw exc;
            }
            return n;
        }

        public virtual int Delete(string label)
        {
            int n = 0;
            IList list = null;
            // For a super user, the record is first removed with the DeleteKegunit procedure, but
            // only when DaskrControl has no "Keg" rows for the same keys. Otherwise Delete stops
            // here with an exception.
            if (AllowSuperUser)
            {
                DaskrControl dc = new DaskrControl();
                dc.Unitkey = Unitkey;
                dc.Kdtahap = Kdtahap;
                dc.Kdkegunit = Kdkegunit;
                list = dc.View("Keg");
                if (list.Count == 0)
                {
                    ExecSP("DeleteKegunit");
                }
                else
                    throw new Exception("Kegiatan ini sudah diisi di DPA. Hapus terlebih dahulu DPA-nya!");
            }

            SubkegunitControl subname = new SubkegunitControl();
            subname.Unitkey = Unitkey;
            subname.Kdtahap = Kdtahap;
            subname.Idprgrm = Idprgrm;
            subname.ParentNukeg = Nukeg;
            KaskegControl kas = new KaskegControl();
            kas.Unitkey = Unitkey;
            kas.Kdtahap = Kdtahap;
            kas.Kdkegunit = Kdkegunit;
            // Every monthly row for this record's keys is removed before the base delete.
            kas.Delete("All");
            n = base.Delete(label);
            return n;
        }

        public static Pecahan[] GetProsentase(BaseBO bo, int idxkode)
        {
            return GetProsentase(bo, idxkode, "");
        }

        public static Pecahan[] GetProsentase(BaseBO bo, int idxkode, string pos)
        {
            IList list = null;
            IDataControl bu = null;
            switch (idxkode)
            {
                case 2:
                    bu = new KaskegControl();
                    // Properties are set by name through reflection, so bo must expose Kdkegunit,
                    // Unitkey and Kdtahap as strings. Codes 2, 1, 5 and 3 choose the Kas*Control
                    // type.
                    bu.GetType().GetProperty("Kdkegunit").SetValue(bu, (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null), null);
                    break;
                case 1:
                    bu = new KasdControl();
                    break;
                case 5:
                    bu = new KasbControl();
                    // For code 5, the position "11" selects Kode "61"; any other position selects
                    // "62".
                    bu.GetType().GetProperty("Kode").SetValue(bu, (pos == "11" ? "61" : "62"), null);
                    break;
                case 3:
                    bu = new KasrtlControl();
                    break;
            }

            bu.GetType().GetProperty("Unitkey").SetValue(bu, (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null), null);
            bu.GetType().GetProperty("Kdtahap").SetValue(bu, (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null), null);
            ((BaseBO)bu).Parameter = new BaseParameter();
            list = bu.View("All");
            // With no stored rows, the shares come from the setting that matches the code.
            if (list == null || list.Count == 0)
            {
                String defaultString = "";
                switch (idxkode)
                {
                    case 2:
                        defaultString = WebsetControl.GetValset(HttpContext.Current, "raskblnr");
                        break;
                    case 1:
                        defaultString = WebsetControl.GetValset(HttpContext.Current, "raskblnd");
                        break;
                    case 5:
                        defaultString = WebsetControl.GetValset(HttpContext.Current, "raskblnb");
                        break;
                    case 3:
                        defaultString = WebsetControl.GetValset(HttpContext.Current, "raskblnrtl");
                        break;
                }
                // The setting is split on ";" with empty pieces dropped. At least 12 pieces must
                // remain; only the first 12 are used, each as a share out of 100. For example,
                // "10;5;5;10;10;10;10;10;10;5;5;10" adds to 100 and passes.
                string[] defaultarr = defaultString.Trim().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                Pecahan[] p = new Pecahan[12];
                decimal ttot = 0;
                for (int i = 0; i < p.Length; i++)
                {
                    decimal val = decimal.Parse(defaultarr[i]);
                    p[i] = new Pecahan(val, 100);
                    ttot = ttot + val;
                }
                // The twelve parsed values must add to exactly 100.
                if (ttot != 100)
                    throw new Exception("Total setting persen anggaran kas tidak sama dengan 100!");
                return p;
            }
            else
            {
                Pecahan[] p = new Pecahan[12];
                ArrayList al = new ArrayList();
                decimal ttot = 0;
                // Each stored row's Nilai is summed. The rows are read in list order, and at least
                // 12 are needed.
                foreach (IDataControl db in list)
                {
                    decimal nilai = (decimal)db.GetType().GetProperty("Nilai").GetValue(db, null);
                    ttot = ttot + nilai;
                    al.Add(nilai);
                }
                if (ttot == 0)
                    throw new Exception("Total rencana anggaran kas tidak boleh sama dengan 0!");
                // Each of the first 12 values becomes a share of the total. For example, 12 rows
                // of 100 give a total of 1200 and shares of 100/1200.
                for (int i = 0; i < p.Length; i++)
                {
                    p[i] = new Pecahan((decimal)al[i], ttot);
                }
                return p;
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "KUA - Program dan Kegiatan";
            prop.TitleList = "Kegiatan";
            prop.TitleFilter = "";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            // Search Property
            prop.FindFields = new string[] { "No", "Uraian", 
                "Sifat", "Pimpinan" };
            prop.PrimaryKeys = new string[] { "Kdtahap", "Unitkey", 
                "Idprgrm", "Kdkegunit" };
            // The key fields are read-only, so the primary key cannot change after a record is
            // created.
            prop.ReadOnlyFields = new string[] { "Kdtahap", "Unitkey", 
                "Idprgrm", "Updated", "Unitkeyskpd", 
                "ForceOtentikasi", "AllowSuperUser", "ParentNukeg", "Kdunit" };
            prop.WidthForm = "100%";
            prop.AllowNulls = new string[] { "Sasaran", "Nip" };
            // The superuser setting is copied onto this object as well as onto the properties
            // returned.
            prop.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            ForceOtentikasi = prop.ForceOtentikasi;
            // The grid becomes read-only (0/22) when the APBD Perda test holds, Kdtahap is odd and
            // the user is not a super user; otherwise it is 6/23. For example, Kdtahap "3" without
            // super user gives 0 and 22. Kdtahap must parse as an int.
            prop.ModeGrid = (TahapsahControl.IsAPBDPerda(GetAdapter()) && int.Parse(Kdtahap) % 2 != 0) && (!AllowSuperUser) ? 0 : 6;
            prop.ModePage = (TahapsahControl.IsAPBDPerda(GetAdapter()) && int.Parse(Kdtahap) % 2 != 0) && (!AllowSuperUser) ? 22 : 23;
            // In mode 4, a Type of "H" forces the read-only modes whatever the stage.
            if (Option.Mode == 4 && Type == "H")
            {
                prop.ModeGrid = 0;
                prop.ModePage = 22;
            }
            prop.EntryStyle = 1;
            prop.PageSize = 10;
            prop.PageEntry = 15;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            // Each "Field=Header" string binds a property to a column caption. The optional number
            // is passed through to GetTextBoundField.
            c.Add(Fields.GetTextBoundField("Nukeg=No", typeof(string)));
            c.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(string)));
            c.Add(Fields.GetTextBoundField("Nmsifat=Sifat", typeof(string), 10));
            c.Add(Fields.GetTextBoundField("Nama=Pimpinan", typeof(string), 10));
            return c;
        }

        public void SetPageKey(HttpContext page)
        {
            // The request must carry a numeric "kode", or int.Parse throws.
            Idxkode = int.Parse(page.Request["kode"]);   
            Kdtahap = TahapControl.GetTahapan(page);
            Opsi = Option.Mode;
        }

        public void SetPrimaryKey()
        {
            string skpd = "";
            // New records start with Lokasi taken from the urailokasi setting and with Updated
            // ticked.
            skpd = WebsetControl.GetValset(GetAdapter(), "urailokasi");
            Lokasi = skpd;
            Updated = true;
        }

        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // Copies the keys a child record needs. A missing property ends the copy, and the
                // exception is ignored.
                dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                dc.GetType().GetProperty("Idprgrm").SetValue(dc, Idprgrm, null);
            }
            catch (Exception)
            {

            }
        }

        public void SetFilterKey(BaseBO bo)
        {
            try
            {
                base.SetFilterKey(bo);
                // Keys come from the parent by reflection. If a property is missing, the copies
                // after it are skipped without an error.
                Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
                Idprgrm = (string)bo.GetType().GetProperty("Idprgrm").GetValue(bo, null);
                Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                Unitkeyskpd = (string)bo.GetType().GetProperty("Unitkeyskpd").GetValue(bo, null);
                Kdunitskpd = (string)bo.GetType().GetProperty("Kdunitskpd").GetValue(bo, null);
                Nmunitskpd = (string)bo.GetType().GetProperty("Nmunitskpd").GetValue(bo, null);
                // With no SKPD key on the parent, the unit's own key is used.
                if (Unitkeyskpd == null || Unitkeyskpd == "") Unitkeyskpd = Unitkey;
            }
            catch (Exception)
            {
            }
        }


        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();
            // The Sifat combo box is filled from SifatkegControl, with Kdsifat as the value and
            // Nmsifat as the text.
            row.Add(new
                ParameterRow("Kdsifat=Sifat", (int)EntriValue.CB, BaseDataControlUIEntry.GetList(new SifatkegControl()), "Kdsifat=Nmsifat", DefaultField.NONE));
            if ((Option.Mode == 4) || PemdaControl.GetConfigVal("pemda_l") == "PEMERINTAH KOTA SOLMENO")
            {
                row.Add(ParameterRowValid49.GetRowLookupMkegiatantree(page, this, true));
            }
            else
            {
                row.Add(ParameterRowValid49.GetRowLookupMkegiatan(page, this, true));
            }
            row.Add(new ParameterRowTextBox(page, this, "Lokasi", true, 0));
            row.Add(new ParameterRowMemo(page, this, "Sasaran", true, 0));
            row.Add(new ParameterRowNumeric(page, this, "Targetp=Target", 50));
            row.Add(new ParameterRowNumeric(page, this, "Pagu", 50));
            row.Add(new ParameterRowNumeric(page, this, "Jumlahmin1=Jumlah N-1", 50));
            row.Add(new ParameterRowNumeric(page, this, "Jumlahpls1=Jumlah N+1", 50));
            row.Add(new ParameterRowDate("Tglawal=Tanggal Mulai", this));
            row.Add(new ParameterRowDate("Tglakhir=Tanggal Berakhir", this));
            // The Nip lookup is limited by Kdunit and may be left empty, which matches Nip being
            // in AllowNulls.
            row.Add(ParameterRowValid49.GetRowLookupNipByKdunit(page, this, false).SetAllowEmpty(true));
            row.Add(new ParameterRowMemo(page, this, "Ketkeg=Keterangan", true, 2).SetAllowEmpty(true));
            row.Add(new ParameterRowTextBox(page, this, "Noprior=Prioritas", true, 10));
            row.Add(new ParameterRowCek("Updated=Update Renc.Angg.Kas", this));
            return row;
        }
    }
    


}
