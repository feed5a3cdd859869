/*
 * Manages one DPA record per unit for an ASP.NET list-and-form framework, with its fields, page
 * setup, validation and the checks around insert, update and delete. The current request's "id"
 * value selects draft, final or other mode, and Idxkode selects the record kind (1, 2, 3 or 5).
 * Idxkode picks the report, the generated code number, the stored procedure that copies budget
 * rows into the record, and the extra session objects for detail pages. Pages call SetLinkKey and
 * SetPageKey first to set Idxkode, Kdtahap, Transfer and Nodask. Insert and Update then save
 * through the base class and run TransferRKA, which only copies when Transfer is set. View adds
 * activity, program and unit data to the rows for Idxkode 2.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// SkdaskControl
    /// </summary>
    [Serializable]
    public class SkdaskControl : BaseDataControlUIUniqueFieldEntry
    {
        /// <summary>
        /// Shared helper that Otentikasi calls once for each row's Mtgkey; a row fails its check
        /// when that call throws.
        /// </summary>
        private DashutangControl _cDashutang = new DashutangControl();

        #region member
        private bool _IsUnitkerja;
        private string _Kdunitskpd;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Nipnama1;
        private string _Nipnama2;
        private string _Kdtahap;
        private string _Uraian;
        private int _Idxkode;
        private string _Idxdask;
        private string _Idxttd1;
        private string _Idxttd2;
        private string _Ketdask;
        private string _Nodask;
        private string _Nosah;
        /// <summary>
        /// Starts at today's date, so a new record's date passes the Update check against Tglvalid
        /// unless the user changes it.
        /// </summary>
        private DateTime _Tgldask = DateTime.Today;
        private DateTime _Tglvalid;
        private string _Uraitahap;
        private bool _Transfer;
        private string _Kdkegunit;
        private string _Nmkegunit;
        private string _Nukeg;
        private string _Nuprgrm;
        private string _Keyword;
        private string _Kode;
        /// <summary>
        /// Backing field for UrlRpt. The getter overwrites it on each read for the kinds it knows,
        /// and otherwise returns whatever was last stored here.
        /// </summary>
        private string _UrlRpt;
        private int _Reff;

        #endregion

        #region properties

        public bool IsUnitkerja
        {
            get { return _IsUnitkerja; }
            set { _IsUnitkerja = value; }
        }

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

        public string Nipnama1
        {
            get { return _Nipnama1; }
            set { _Nipnama1 = value; }
        }

        public string Nipnama2
        {
            get { return _Nipnama2; }
            set { _Nipnama2 = value; }
        }

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        /// <summary>
        /// Record kind that drives most branching in this class: 1, 2, 3 and 5 appear in the
        /// switches, and SetLinkKey maps link 4 to 5.
        /// </summary>
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public string Idxdask
        {
            get { return _Idxdask; }
            set { _Idxdask = value; }
        }

        public string Idxttd1
        {
            get { return _Idxttd1; }
            set { _Idxttd1 = value; }
        }

        public string Idxttd2
        {
            get { return _Idxttd2; }
            set { _Idxttd2 = value; }
        }

        public string Ketdask
        {
            get { return _Ketdask; }
            set { _Ketdask = value; }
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

        public DateTime Tgldask
        {
            get { return _Tgldask; }
            set { _Tgldask = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Uraitahap
        {
            get { return _Uraitahap; }
            set { _Uraitahap = value; }
        }

        /// <summary>
        /// Gates TransferRKA: no copy happens unless this is true. SetPageKey sets it to true, and
        /// GetEntries resets it from Mode.
        /// </summary>
        public bool Transfer
        {
            get { return _Transfer; }
            set { _Transfer = value; }
        }

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
        }

        public string Keyword
        {
            get { return _Keyword; }
            set { _Keyword = value; }
        }

        /// <summary>
        /// Sub-code for kind 5. "61" is the default set by SetPrimaryKey; "62", "71" and "72"
        /// change the generated DPA code and the report.
        /// </summary>
        public string Kode
        {
            get { return _Kode; }
            set { _Kode = value; }
        }

        public string UrlRpt
        {
            get
            {
                #region DPAP
                // Kdtahap "1" or "2" selects the base report names. Any other value falls through
                // to the second switch, whose names end in "p". Kdtahap must be non-null here,
                // because Trim is called on it.
                if (Kdtahap.Trim() == "1" || Kdtahap.Trim() == "2")
                {
                    // Each case writes through the UrlRpt setter, so the built URL is stored in
                    // _UrlRpt and then returned. The current request's "id" is copied into the
                    // query string unchanged.
                    switch (Idxkode)
                    {
                        case 1:
                            UrlRpt = "PageReport1x0.aspx?id="+ System.Web.HttpContext.Current.Request["id"] + "&kode=1&name=Dpa1&bend=&suffix=default,SE90007";
                            break;

                        case 3:
                            UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=3&name=Dpa21&bend=&suffix=default,SE90007";
                            break;

                        case 2: 
                            // For kind 2, an empty Kdkegunit selects the Dpa22 report and any
                            // other value selects Dpa221. A null Kdkegunit is not equal to "" and
                            // so also gets Dpa221.
                            if (Kdkegunit == "")
                                UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=2&name=Dpa22&bend=&suffix=default,SE90007";
                            else
                                UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=2&name=Dpa221&bend=&suffix=default,SE90007";
                            break;

                        case 5:
                            // Only Kode "61" gives Dpa31; every other Kode, including null, gives
                            // Dpa32.
                            if(Kode=="61")
                                UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=5&name=Dpa31&bend=&suffix=default,SE90007";
                            else
                                UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=5&name=Dpa32&bend=&suffix=default,SE90007";
                            break;
                    }

                    // Reached for every Kdtahap of "1" or "2". For a kind with no case (for
                    // example 4), _UrlRpt keeps its previous value.
                    return _UrlRpt;
                }
                #endregion

                #region DPAPerubahan
                // Same mapping as the block above, with report names ending in "p".
                switch (Idxkode)
                {
                    case 1: UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=1&name=Dpa1p&bend=&suffix=default,SE90007"; break;
                    case 3: UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=3&name=Dpa21p&bend=&suffix=default,SE90007"; break;
                    case 2:
                        if (Kdkegunit == "")
                            UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=2&name=Dpa22p&bend=&suffix=default,SE90007";
                        else
                            UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=2&name=Dpa221p&bend=&suffix=default,SE90007";
                        break;
                    case 5:
                        if (Kode == "61")
                            UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=5&name=Dpa31p&bend=&suffix=default,SE90007";
                        else
                            UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=5&name=Dpa32p&bend=&suffix=default,SE90007";
                        break;
                }

                return _UrlRpt;

                #endregion
            }
            set { _UrlRpt = value; }
        }

        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }

        #endregion

        #region private method

        /// <summary>
        /// Names the single field that the base class checks for uniqueness.
        /// </summary>
        public override string[] GetFieldValidate()
        {
            String[] s = new String[1];
            s[0] = "Nodask";
            return s;
        }

        /// <summary>
        /// Ignores fieldNum and always checks that Nodask is unique across records. The message
        /// passed in is used when a duplicate is found.
        /// </summary>
        public override bool ValidateField(int fieldNum)
        {
            return isUnikField(this, "Nodask", "Nomor DPA tidak boleh sama!");
        }

        /// <summary>
        /// True when the request "id" parses to one of two fixed values. long.Parse throws if "id"
        /// is missing or not numeric, so callers need a request that carries it.
        /// </summary>
        public static bool ModeDraft(BaseDataControlUI dc)
        {
            HttpContext hc = dc.GetAdapter();
            return long.Parse(hc.Request["id"]) == 3040101 || long.Parse(hc.Request["id"]) == 304040101;
        }

        /// <summary>
        /// Same test as ModeDraft with a different pair of id values. Update, Delete, GetProperties
        /// and GetEntries branch on these two modes.
        /// </summary>
        public static bool ModeFinal(BaseDataControlUI dc)
        {
            HttpContext hc = dc.GetAdapter();
            return long.Parse(hc.Request["id"]) == 3040102 || long.Parse(hc.Request["id"]) == 304040102;
        }

        /// <summary>
        /// Takes the context directly instead of reading it from the control, and checks a third
        /// pair of id values.
        /// </summary>
        public static bool ModeGeser(HttpContext page)
        {
            return long.Parse(page.Request["id"]) == 30402 || long.Parse(page.Request["id"]) == 3040402;
        }


        /// <summary>
        /// Decides whether another record may be added for this unit, stage and kind. A missing or
        /// empty Unitkey always returns false.
        /// </summary>
        public bool AllowAdd()
        {
            SkdaskControl skdasknew = new SkdaskControl();
            skdasknew.Unitkey = this.Unitkey;
            skdasknew.Idxkode = this.Idxkode;
            skdasknew.Kdtahap = this.Kdtahap;
            skdasknew.Kdkegunit = this.Kdkegunit;
            IList list = null;

            bool isvalid = this.Unitkey != null && this.Unitkey != "";
            if (!isvalid)
                return isvalid;

            // Kind 2 is allowed only when an activity is chosen and the "Keg" query on this object
            // finds no rows; a super user is always allowed.
            if (this.Idxkode == 2)
            {
                list = base.View("Keg");
                isvalid = this.Kdkegunit != null && this.Kdkegunit != "" && list.Count < 1;
                return isvalid || this.AllowSuperUser;
            }
            else
            {
                // The other kinds count every record that matches the probe's Unitkey, Idxkode,
                // Kdtahap and Kdkegunit.
                list = skdasknew.View("All");
                bool isskpkd = false;
                try
                {
                    // Checks whether this unit is the one PemdaControl reports. Any failure, such
                    // as no such unit being set, is swallowed and leaves isskpkd false.
                    isskpkd = PemdaControl.GetSKPKD(GetAdapter()).Unitkey.Trim().Equals(this.Unitkey.Trim());
                }
                catch (Exception)
                { }

                if (this.Idxkode == 5)
                {
                    // Kind 5 allows an add when (fewer than 2 rows and this unit is the SKPKD) or
                    // (fewer than 4 rows and Option.Mode is 2). Example: Mode 2 with 3 rows passes
                    // the second test; a non-SKPKD unit outside Mode 2 falls to AllowSuperUser.
                    if ((list.Count >= 2 || !isskpkd) && (list.Count >= 4 || Option.Mode != 2))
                        return AllowSuperUser;

                    return true;
                }

                // Kinds 1 and 3 allow only the first record, unless the user is a super user.
                return (list.Count < 1 || this.AllowSuperUser);
            }
        }

        /// <summary>
        /// Copies the budget rows into this record through a stored procedure chosen by Idxkode. It
        /// runs only when Transfer is true and is called after the base insert or update has saved
        /// the record.
        /// </summary>
        private void TransferRKA()
        {
            bool isvalid = true;
            try
            {
                if (Transfer)
                {
                    if (isvalid)
                    {
                        // A fresh control carries only the keys the procedures need: stage, unit,
                        // record index, activity, number and sub-code. Keyword is "1" for stage
                        // "2" and "2" for every other stage.
                        SkdaskControl dask = new SkdaskControl();
                        dask.Kdtahap = this.Kdtahap;
                        dask.Unitkey = this.Unitkey;
                        dask.Idxdask = this.Idxdask;
                        dask.Kdkegunit = this.Kdkegunit;

                        if (this.Kdtahap == "2")
                            dask.Keyword = "1";
                        else
                            dask.Keyword = "2";

                        dask.Nodask = this.Nodask;
                        dask.Kode = this.Kode;

                        switch (Idxkode)
                        {
                            case 1:
                                dask.ExecSP("TransferRKADkeDPA");
                                break;

                            case 2:
                                dask.ExecSP("TransferRKARKegDPA");
                                break;

                            case 3:
                                dask.ExecSP("TransferRKARTLkeDPA");
                                break;

                            // Kinds 3 and 4 use the same procedure. Any other kind, including 0,
                            // runs nothing.
                            case 4:
                                dask.ExecSP("TransferRKARTLkeDPA");
                                break;

                            case 5:
                                // Kind 5 runs its procedure only after every row passes the
                                // Otentikasi check. Otherwise the check's exception is thrown, and
                                // the catch below wraps it with the transfer-failure prefix.
                                Exception e = Otentikasi();
                                if (e == null)
                                {
                                    dask.ExecSP("TransferRKABkeDPA");
                                    break;
                                }
                                else
                                    throw e;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from a procedure or from the check, is rethrown as a new Exception
                // carrying only the original message, so the original stack trace is lost.
                throw new Exception("Transfer RKA gagal karena " + ex.Message + "!");
            }

            if (!isvalid)
                throw new Exception("APBD belum disahkan!");
        }

        /// <summary>
        /// Returns null when every row for this unit and stage passes the helper's check, and
        /// otherwise returns an exception naming the failing rows. It returns the exception instead
        /// of throwing it, so the caller decides.
        /// </summary>
        private Exception Otentikasi()
        {
            RaskbControl rasb = new RaskbControl();
            rasb.Unitkey = this.Unitkey;
            rasb.Kdtahap = this.Kdtahap;
            rasb.Parameter = new BaseParameter();
            IList alist = rasb.View("All");

            ArrayList notvalid = new ArrayList();
            // A failing row is recorded by its Kdper and the loop continues, so a single message
            // lists every failing row.
            foreach (RaskbControl r in alist)
            {
                try
                {
                    this._cDashutang.Otentikasi(r.Mtgkey);
                }
                catch (Exception)
                {
                    notvalid.Add(r.Kdper);
                }
            }

            if (notvalid.Count == 0)
                return null;

            string message = "";
            int i;
            // Joins the codes with commas and no trailing comma. Example: codes A and B give
            // "A,B".
            for (i = 0; i < notvalid.Count; i++)
            {
                message += notvalid[i];
                if (i < notvalid.Count - 1)
                    message += ",";
            }
            return new Exception("Rekening " + message + " harus memiliki dasar hukum Perda dan Akad");
        }

        #endregion

        #region public override
        /// <summary>
        /// For kind 2, ignores label, runs the "Keg" query and fills each row's display fields from
        /// activity, program and unit lookups. Other kinds pass label straight to the base View.
        /// </summary>
        public IList View(string label)
        {
            IList list=null;
            if (this.Idxkode == 2)
            {
                list = base.View("Keg");
                if (list.Count > 0)
                {
                    try
                    {
                        // The unit is read from the first row only and then used to fill every
                        // row's unit columns, so all rows are assumed to share it.
                        string unitkey = (string)list[0].GetType().GetProperty("Unitkey").GetValue(list[0], null);
                        DaftunitControl unititem = new DaftunitControl();
                        unititem.Unitkey = unitkey;
                        unititem = (DaftunitControl)unititem.Load("PK");

                        for (int i = 0; i < list.Count; i++)
                        {
                            string Kdkegunit = (string)list[i].GetType().GetProperty("Kdkegunit").GetValue(list[i], null);

                            // Rows without an activity are deleted as they are read, and delete
                            // errors are ignored. Such rows still stay in the returned list.
                            if (Kdkegunit == null)
                            {
                                if (this.Idxkode == 2)
                                {
                                    SkdaskControl skda = new SkdaskControl();
                                    skda.Unitkey = (string)list[i].GetType().GetProperty("Unitkey").GetValue(list[i], null);
                                    skda.Idxdask = (string)list[i].GetType().GetProperty("Idxdask").GetValue(list[i], null);
                                    try
                                    {
                                        skda.Delete("");
                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                            else
                            {
                                MkegiatanControl keg = new MkegiatanControl();
                                keg.Kdkegunit = Kdkegunit;
                                keg = (MkegiatanControl)keg.Load("PK");

                                MpgrmControl prog = new MpgrmControl();
                                prog.Idprgrm = keg.Idprgrm;
                                prog = (MpgrmControl)prog.Load("PK");
                                this.Nuprgrm = prog.Nuprgrm.Trim();

                                string kdbid = "";
                                // The prefix is "0.00." when the program has no unit, and
                                // otherwise the trimmed code of the program's unit.
                                if (prog.Unitkey == null)
                                    kdbid = "0.00.";
                                else
                                {
                                    DaftunitControl unititemprog = new DaftunitControl();
                                    unititemprog.Unitkey = prog.Unitkey;
                                    unititemprog = (DaftunitControl)unititemprog.Load("PK");
                                    kdbid = unititemprog.Kdunit.Trim();
                                }

                                BaseBO bo = (BaseBO)list[i];
                                bo.GetProperty("Unitkey").SetValue(bo, unititem.Unitkey.Trim(), null);
                                bo.GetProperty("Kdunit").SetValue(bo, unititem.Kdunit.Trim(), null);
                                bo.GetProperty("Nmunit").SetValue(bo, unititem.Nmunit.Trim(), null);
                                try
                                {
                                    bo.GetProperty("Kdkegunit").SetValue(bo, keg.Kdkegunit.Trim(), null);
                                    // Nukeg is built from the prefix, the program number and the
                                    // activity number. Example: "1.01." + "01." + "02." gives
                                    // "1.01.01.02.". Errors in these three sets are ignored.
                                    bo.GetProperty("Nukeg").SetValue(bo, kdbid + this.Nuprgrm + keg.Nukeg.Trim(), null);
                                    bo.GetProperty("Nmkegunit").SetValue(bo, keg.Nmkegunit.Trim(), null);
                                }
                                catch (Exception)
                                { }

                                string nodask = (string)bo.GetProperty("Nodask").GetValue(bo, null);
                                // Rebuilds the row's Nodask from the unit code, using the row's
                                // own Idxkode, Kode and Kdkegunit inside SetKodeDPA.
                                bo.GetProperty("Nodask").SetValue(bo, ((SkdaskControl)bo).SetKodeDPA(unititem.Kdunit), null);
                            }
                        }
                    }
                    catch (Exception)
                    { }
                }
            }
            else
                list = base.View(label);

            return list;
        }

        #endregion

        #region implementation DataControlUI
        /// <summary>
        /// Saves a new record and then copies budget rows into it. The probe and the mode setting
        /// decide whether an existing record blocks the insert.
        /// </summary>
        public void Insert(string label)
        {
            bool isvalid = true;
            SkdaskControl skdasknew = new SkdaskControl();
            skdasknew.Unitkey = this.Unitkey;
            skdasknew.Kdtahap = this.Kdtahap;
            skdasknew.Idxkode = this.Idxkode;
            skdasknew.Kdkegunit = this.Kdkegunit;
            // Only kind 2 looks for an existing record: with "PKKeg" when the mode setting is "3",
            // and otherwise with "Idxkode". A null result means no existing record, so the insert
            // goes ahead.
            if (this.Idxkode == 2)
            {
                if (WebsetControl.GetModeSkdpa(GetAdapter()).Equals("3"))
                    skdasknew = (SkdaskControl)skdasknew.Load("PKKeg");
                else
                    skdasknew = (SkdaskControl)skdasknew.Load("Idxkode");

                isvalid = skdasknew == null;
            }
            TahapsahControl.IsAPBDSK(GetAdapter());
            // For kinds other than 2, isvalid stays true, so they are inserted without asking
            // AllowAdd.
            if (isvalid)
            {
                // The base insert runs before TransferRKA, so the procedures find the saved row.
                // If the transfer then fails, the inserted row remains.
                base.Insert(label);
                TransferRKA();
            }
            else
            {
                // An existing kind-2 record still allows the insert when AllowAdd agrees, for
                // example for a super user.
                if (this.AllowAdd())
                {
                    base.Insert(label);
                    TransferRKA();
                }
                else
                    throw new Exception("DPA untuk halaman ini telah dibuat!");
            }
        }

        public int Update(string label)
        {
            string _label = label;
            // Final mode only saves with label "Sah" and never transfers. It rejects a Tglvalid
            // earlier than Tgldask, and the default Tglvalid is the earliest possible date.
            if (ModeFinal(this))
            {
                if (this.Tglvalid < this.Tgldask)
                    throw new Exception("Tanggal pengesahaan tidak boleh lebih awal dari tanggal DPA!");

                _label = "Sah";
                int x = base.Update(_label);
                return x;
            }
            // Any other mode saves with the caller's label and then transfers. Nothing is copied
            // unless Transfer is set.
            int i = base.Update(_label);
            TransferRKA();
            return i;
        }

        public int Delete(string label)
        {
            // In draft mode, delete is refused once CommonMethods.IsSah reports Tglvalid as set.
            if (ModeDraft(this))
            {
                if (!CommonMethods.IsSah(this.Tglvalid))
                {
                    if (AllowSuperUser)
                    {
                        // A super user removes the record through the "DeleteDPA" procedure and
                        // always gets 1. Other users go through the base delete.
                        ExecSP("DeleteDPA");
                        return 1;
                    }
                    else
                    {
                        try 
                        {
                            int i = base.Delete(label);
                            return i;
                        }
                        catch 
                        {
                            // Any base delete failure is replaced by a fixed message, so the
                            // underlying cause is not shown.
                            throw new Exception("Rekening tidak kosong. Hapus dibatalkan!");
                        }
                    }
                }
                else
                    throw new Exception("SK sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
            }
            else
            {
                // Outside draft mode, the record is kept and updated with label "Draft". This is
                // refused while any SkoControl row with the same Idxdask and Unitkey exists.
                SkoControl skoc = new SkoControl();
                skoc.Idxdask = this.Idxdask;
                skoc.Unitkey = this.Unitkey;
                IList list = skoc.View("Idxdask", skoc);

                if (list.Count == 0)
                    return base.Update("Draft");
                else
                    throw new Exception("SK DPA final ini sudah digunakan di SPD!");
            }
        }

        /// <summary>
        /// Builds the list and form settings from the base properties. Titles and ModePage (21 for
        /// draft, 22 otherwise) follow ModeDraft.
        /// </summary>
        public virtual IProperties GetProperties()
        {
            ViewListProperties viewlist = (ViewListProperties)base.GetProperties();
            viewlist.TitlePage = ModeDraft(this) ? "DPA SKPD (Draft)" : "DPA SKPD";
            viewlist.TitleList = ModeDraft(this) ? "DPA SKPD (Draft)" : "DPA SKPD";
            viewlist.TitleFilter = "Unit Organisasi";
            viewlist.StatementLabelForViewList = "All";
            viewlist.StatementLabelForDeleteList = "";
            viewlist.StatementLabelForLoadList = "PK";
            viewlist.StatementLabelForSaveList = "";
            viewlist.FindFields = new String[3];
            viewlist.FindFields[0] = "No. SK";
            viewlist.FindFields[1] = "Kode DPA";
            viewlist.FindFields[2] = "Keterangan";
            // Unitkey and Idxdask together identify a record; the same pair is copied into the
            // helper controls in Delete and TransferRKA.
            viewlist.PrimaryKeys = new String[2];
            viewlist.PrimaryKeys[0] = "Unitkey";
            viewlist.PrimaryKeys[1] = "Idxdask";
            viewlist.ReadOnlyFields = new String[8];
            viewlist.ReadOnlyFields[0] = "Unitkey";
            viewlist.ReadOnlyFields[1] = "Idxkode";
            viewlist.ReadOnlyFields[2] = "Kdtahap";
            viewlist.ReadOnlyFields[3] = "Kdunit";
            viewlist.ReadOnlyFields[4] = "Nmunit";
            viewlist.ReadOnlyFields[5] = "Kdkegunit";
            viewlist.ReadOnlyFields[6] = "ForceOtentikasi";
            viewlist.ReadOnlyFields[7] = "AllowSuperUser";
            viewlist.WidthForm = "80%";
            viewlist.RefreshFilter = (this.Idxkode == 2);
            // ForceOtentikasi is "Y" in the "superuser" setting, and it is also copied to this
            // control so later checks on this object see the same value.
            viewlist.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            ForceOtentikasi = viewlist.ForceOtentikasi;
            viewlist.ModeGrid = 14;
            viewlist.ModePageReport = true;

            if (ModeDraft(this))
                viewlist.ModePage = 21;
            else
                viewlist.ModePage = 22;


            Exception e = null;
            // A failure while setting TitleLinks is logged with a setup hint and then rethrown.
            try
            {
                viewlist.TitleLinks = new String[3] { "Pendapatan", "Belanja", "Pembiayaan" };
            }
            catch (Exception ex)
            {
                e = ex;
            }

            if (e != null)
            {
                ErrorControl.SaveError("Cek setting SKPKD di Utility > Data > Pemda");
                throw e;
            }

            
            // Ketdask is the only field that may be left empty.
            viewlist.AllowNulls = new String[] { "Ketdask" };
            return viewlist;
        }

        /// <summary>
        /// Grid columns: Nodask is a link, and the two dates and the note are text. In each spec
        /// the property name comes before "=" and the caption after it.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection list = new DataControlFieldCollection();
            list.Add(Fields.GetLinkBoundField("Nodask=Kode DPA", typeof(string), 30));
            list.Add(Fields.GetTextBoundField("Tgldask=Tanggal DPA", typeof(DateTime), 12));
            list.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 12));
            list.Add(Fields.GetTextBoundField("Ketdask=Keterangan", typeof(string)));
            return list;
        }

        /// <summary>
        /// When the unit filter is clicked, the activity fields are cleared. When the activity
        /// filter is clicked while no activity is chosen, they are cleared too. Reff is set to 3 in
        /// every case.
        /// </summary>
        public void FilterClick(Object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                this.Kdkegunit = "";
                this.Nukeg = "";
                this.Nmkegunit = "";
            }
            else
                if (((ImageButton)sender).CommandArgument.Contains("Nukeg") && this.Kdkegunit == "")
                {
                    this.Kdkegunit = "";
                    this.Nukeg = "";
                    this.Nmkegunit = "";
                }

            this.Reff = 3;
        }

        #region set
        /// <summary>
        /// Fills the filter keys of a lookup control whose type name contains "Kegunit". Other
        /// controls are left unchanged. All errors are swallowed, so a failure can leave some keys
        /// set and others not.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl webuser = (WebuserControl)GetAdapter().Session["DataUser"];

                    UserkegControl userkeg = new UserkegControl();
                    userkeg.Userid = webuser.Userid.Trim();
                    userkeg.Load("PK");

                    string Userid = webuser.Userid.Trim();
                    string Unituserid = userkeg.Unituserid == null ? "" : userkeg.Unituserid;

                    // The user's own id and unit are passed only when the "userkeg" setting is "Y"
                    // and the user's group is not "1". Otherwise both are set to empty strings, so
                    // the lookup is not narrowed by user.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y")
                    && webuser.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, Userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, Unituserid, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Always offers the unit lookup; kind 2 also gets the activity tree lookup. Both can be
        /// refreshed and left empty.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            if (this.Idxkode == 2)
            {
                filters.Add((ParameterRow)ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
                filters.Add((ParameterRow)ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
            }
            else
            {
                filters.Add((ParameterRow)ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true).SetAllowEmpty(true));
            }

            return filters;
        }

        /// <summary>
        /// Copies the unit, the SKPD unit and the kind from the chosen row. The cast throws if bo
        /// is not an SkdaskControl.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            this.Unitkey = ((SkdaskControl)bo).Unitkey;
            this.Kdunit = ((SkdaskControl)bo).Kdunit;
            this.Nmunit = ((SkdaskControl)bo).Nmunit;
            this.Unitkeyskpd = ((SkdaskControl)bo).Unitkeyskpd;
            this.Kdunitskpd = ((SkdaskControl)bo).Kdunitskpd;
            this.Nmunitskpd = ((SkdaskControl)bo).Nmunitskpd;
            this.Idxkode = ((SkdaskControl)bo).Idxkode;
        }

        /// <summary>
        /// set the entry key
        /// </summary>
        /// <param name="idrec"> paramter link </param>
        public void SetLinkKey(HttpContext page, int idrec)
        {
            // Runs before the switch below, so any Nodask it builds uses the Idxkode held before
            // this call. It reads HttpContext.Current instead of page.
            SetPageKey(HttpContext.Current);

            // Links 1 and 2 keep their number as the kind, and links 3 and 4 both become kind 5.
            // Any other idrec leaves Idxkode as it was.
            switch (idrec)
            {
                case 1:
                    this.Idxkode = 1;
                    break;

                case 2:
                    this.Idxkode = 2;
                    // Kind 2 fills the third group of session slots with the detail, lookup and
                    // sub-detail controls for its pages. It then copies the "1a" to "1d" slots
                    // into the numbered detail slots.
                    GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST3] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
                    GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskrControl();
                    GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP3] = new MatangrControl();
                    GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3a] = new DaskdetrControl();
                    // Picks the monthly or the alternative sub-detail control according to
                    // WebsetControl.IsPeriodBulan.
                    GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3b] = WebsetControl.IsPeriodBulan(GetAdapter())
                        ? (BaseDataControlUI)new DaskblnrControl() as BaseDataControlUI
                        : (BaseDataControlUI)new DasktrwrControl();
                    GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3c] = new SbdanarControl();
                    GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP3c] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP2c];

                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a];
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL2] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1b];
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1c];
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL4] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1d];
                    break;

                case 4:
                    this.Idxkode = 5;
                    break;

                case 3:
                    this.Idxkode = 5;
                    // Same setup as link 2, with the matching controls for kind 5, written through
                    // page.Session.
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST3] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskbControl();
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP3] = new MatangbControl();
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3a] = new DaskdetbControl();
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3b] = WebsetControl.IsPeriodBulan(GetAdapter())
                        ? (BaseDataControlUI)new DaskblnbControl() as BaseDataControlUI
                        : (BaseDataControlUI)new DasktrwbControl();
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3c] = new SbdanabControl();
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP3c] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP2c];

                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a];
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL2] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1b];
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1c];
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL4] = page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1d];
                    break;

            }
        }

        /// <summary>
        /// set the page parameter key
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            // Sets Kdtahap from the "KDTAHAP" session value and turns Transfer on. Nodask is
            // rebuilt only when Kdunit is already set.
            IsUnitkerja = false;
            this.Kdtahap = (String)page.Session["KDTAHAP"];
            this.Transfer = true;
            this.Nodask = this.Kdunit == null ? this.Nodask : SetKodeDPA(this.Kdunit);
        }

        /// <summary>
        /// Builds the DPA code from a unit code and the current kind. A null code, or one of 5
        /// characters or fewer, is used as is; a longer one is prefixed with its first 8
        /// characters.
        /// </summary>
        public string SetKodeDPA(string kdunit)
        {
            // Example: "1.01.01." (8 characters) becomes "1.01.01.1.01.01.", and kind 1 then
            // appends "00.00.4".
            string kode = kdunit == null || kdunit.Length <= 5 ? kdunit : kdunit.Trim().Substring(0, 8) + kdunit.Trim();
            switch (Idxkode)
            {
                case 1:
                    kode += "00.00.4";
                    break;

                case 3:
                    kode += "00.00.5.1";
                    break;

                // Kind 5 chooses the suffix from Kode: "62", "71" and "72" have their own
                // suffixes, and anything else, including null, gets the "61" suffix.
                case 5:
                    if (Kode == "62")
                        kode += "00.00.6.2";
                    else if (Kode == "71")
                        kode += "00.00.7.1";
                    else if (Kode == "72")
                        kode += "00.00.7.2";
                    else
                        kode += "00.00.6.1";
                    break;

                case 2:
                    try
                    {
                        MkegiatanControl keg = new MkegiatanControl();
                        keg.Kdkegunit = this.Kdkegunit;
                        keg = (MkegiatanControl)keg.Load("PK");

                        MpgrmControl prog = new MpgrmControl();
                        prog.Idprgrm = keg.Idprgrm;
                        prog = (MpgrmControl)prog.Load("PK");

                        Nuprgrm = prog.Nuprgrm;

                        DaftunitControl unit = new DaftunitControl();
                        unit.Unitkey = prog.Unitkey;
                        unit = (DaftunitControl)unit.Load("PK");

                        // Kind 2 replaces the code with the program's unit code (or the first 8
                        // characters of kdunit when no unit loads), then kdunit, then Nukeg from
                        // position 5, then "5.2". If any lookup or substring throws, the code from
                        // the first step is kept.
                        kode = ((unit == null) ? kdunit.Substring(0, 8) : unit.Kdunit.Trim())
                                        + kdunit.Trim() + Nukeg.Substring(5) + "5.2";
                    }
                    catch (Exception)
                    { }
                    break;
            }
            return kode;
        }

        /// <summary>
        /// set the prime key
        /// </summary>
        public void SetPrimaryKey()
        {
            // Takes the next record index from NextkeyControl. For kind 5 an empty Kode becomes
            // "61"; a null Kode stays null.
            this.Idxdask = NextkeyControl.GetNextkey(this);
            if (this.Idxkode == 5)
                Kode = (Kode == "") ? "61" : Kode;
            // When the mode setting is "3", Nosah is set to "-".
            if (WebsetControl.GetModeSkdpa(GetAdapter()).Equals("3"))
                Nosah = "-";
        }

        public void SetFormKey(HttpContext page, object sender)
        {
            // Rebuilds the code from the current unit, so a change of kind, sub-code or activity
            // in the form is reflected in it.
            Nodask = SetKodeDPA(Kdunit);
        }

        /// <summary>
        /// set the parameter for report
        /// </summary>
        public void SetParamReport()
        {
            // Writes into the report dialog object already stored in session; if none is there,
            // the first assignment throws. Tanggal is set to the current time and Hal to 1.
            DialogReportControl dialogr = (DialogReportControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
            dialogr.Unitkey = this.Unitkey;
            dialogr.Kdunit = this.Kdunit;
            dialogr.Nmunit = this.Nmunit;
            dialogr.Kdkegunit = this.Kdkegunit;
            dialogr.Nukeg = this.Nukeg;
            dialogr.Nmkegunit = this.Nmkegunit;
            dialogr.Tanggal = DateTime.Now;
            dialogr.Idxdask = this.Idxdask;
            dialogr.Nodask = this.Nodask;
            dialogr.Tgldask = this.Tgldask;
            dialogr.Idxkode = this.Idxkode;
            dialogr.Kdtahap = this.Kdtahap;
            dialogr.Hal = 1;
        }

        #endregion

        #region view

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Fields are editable until CommonMethods.IsSah reports Tglvalid as set, and always
            // for a super user.
            bool isvalid = !CommonMethods.IsSah(this.Tglvalid);
            isvalid = isvalid || this.AllowSuperUser;
            HashTableofParameterRow entries = new HashTableofParameterRow();

            // Only kinds 3 and 5 ask for a sub-code row. GetList returns null for kind 3, so in
            // practice only kind 5 gets the selector.
            if (this.Idxkode == 3 || this.Idxkode == 5)
            {
                ParameterRow row = GetList(this.Idxkode, Mode);
                if (row != null)
                {
                    row.SetValue(Kode);
                    entries.Add(row);
                }
            }
            // The code field is always disabled, because it is derived by SetKodeDPA.
            entries.Add((ParameterRow)new ParameterRowTextBox(page, this, "Nodask=Kode DPA", isvalid, 50).SetEnable(false), 2);
            entries.Add(new ParameterRowDate("Tgldask=Tanggal DPA", this, isvalid) , 3);
            entries.Add(new ParameterRowMemo(page, this, "Ketdask=Keterangan", isvalid, 0) , 4);

            // Transfer is on only when Mode is 1, so other modes save without copying unless the
            // checkbox below is ticked.
            if (this.Mode == 1)
                Transfer = true;
            else
                Transfer = false;

            if (ModeDraft(this))
            {
                // The transfer checkbox appears only in draft mode and only while the record is
                // editable.
                if (isvalid)
                    entries.Add(new ParameterRowCek("Transfer", this) , 7);
            }
            // The Tglvalid field appears only in final mode, the only mode in which Update checks
            // it.
            if (ModeFinal(this))
            {
                entries.Add(new ParameterRowDate("Tglvalid=Tgl Valid", this));
            }

            return entries;
        }

        /// <summary>
        /// Builds the sub-code selector for kind 5: codes 61 and 62 always, and 71 and 72 only when
        /// Option.Mode is 2. Other kinds get no options and a null row.
        /// </summary>
        public static ParameterRow GetList(int idxkode, int Mode)
        {
            ArrayList list = new ArrayList();
            switch (idxkode)
            {
                case 5:
                    list.Add(new BaseParameter("Penerimaan Pembiayaan", "61"));
                    list.Add(new BaseParameter("Pengeluaran Pembiayaan", "62"));
                    if (Option.Mode == 2)
                    {
                        list.Add(new BaseParameter("Penerimaan Non Anggaran", "71"));
                        list.Add(new BaseParameter("Pengeluaran Non Anggaran", "72"));
                    }
                    break;

                case 3:
                case 4:
                    break;
            }

            // The row can be refreshed and is editable only when Mode is 1, the same case in which
            // GetEntries turns Transfer on.
            if (list.Count > 0)
                return new ParameterRow("Kode=Rek.Ditransfer", 12, list, "Value=Field", 0).SetAllowRefresh(true).SetEditable(Mode == 1);

            return null;
        }
        #endregion
        #endregion
    }
}
