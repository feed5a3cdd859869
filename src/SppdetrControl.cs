/*
 * Holds one detail line of an SPP record and drives its list page. SetPageKey and SetFilterKey
 * seed the keys from the request, the session and the parent record, and GetProperties and
 * GetColumns describe the grid. Insert, Update and Delete write through the BaseDataControlUI
 * base. Update writes first and then checks the new Nilai with two methods: ValidateValue checks
 * per account, and against Noba when it is set; ValidateTotal checks the whole record, and against
 * a contract when Kdstatus is "25". A failed check writes back the Nilai of the object held in the
 * session under SESSION_CURRENT_OBJECT and then throws, so that entry must hold the pre-edit copy.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using CoreNET.Common.Base;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Reflection;

namespace Talteno.Valid49.BO
{
    #region SppdetrControl
    /// <summary>
    /// This object represents the properties and methods of a Sppdetr.
    /// </summary>
    [Serializable]
    public class SppdetrControl : BaseDataControlUI
    {
        #region Member Variables

        private int _Trw;
        private string _Nokontrak;
        private string _Kdtahap;
        private int _Idxkode;
        private string _Kdkegunit;
        private string _Nukeg;
        private string _Nukegunit;
        private string _Nmkegunit;
        private string _Nmper;
        private string _Kdper;
        private string _Kdpers;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Nojetra;
        private string _Nospp;
        private string _Unitkey;
        private string _Kdunit;
        private string _Type;
        private int _Position;
        private string _Kdstatus;
        private DateTime _Tglvalid;
        private string _Idxsko;
        /// <summary>
        /// These two dates start at DateTime.Today rather than DateTime.MinValue, so a fresh
        /// instance carries today's date until SetFilterKey copies in the parent's dates.
        /// </summary>
        private DateTime _Tglsko = DateTime.Today;
        private DateTime _Tgspp = DateTime.Today;
        private string _Idprgrm;
        private string _Nuprgrm;
        private string _Jns_bend;
        private string _Noba;
        private int _Partahun;
        #endregion Member Variables

        #region Constructors
        public SppdetrControl()
        {
        }

        #endregion Constructors

        #region Public Properties

        public int Trw
        {
            get { return _Trw; }
            set { _Trw = value; }
        }

        public string Nokontrak
        {
            get { return _Nokontrak; }
            set { _Nokontrak = value; }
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

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        public string Nukegunit
        {
            get { return _Nukegunit; }
            set { _Nukegunit = value; }
        }

        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }

        public string Nospp
        {
            get { return _Nospp; }
            set { _Nospp = value; }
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

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }

        public DateTime Tglsko
        {
            get { return _Tglsko; }
            set { _Tglsko = value; }
        }

        public DateTime Tgspp
        {
            get { return _Tgspp; }
            set { _Tgspp = value; }
        }

        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }

        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
        }

        public string Jns_bend
        {
            get { return _Jns_bend; }
            set { _Jns_bend = value; }
        }

        public string Noba
        {
            get { return _Noba; }
            set { _Noba = value; }
        }

        public int Partahun
        {
            get { return _Partahun; }
            set { _Partahun = value; }
        }

        /// <summary>
        /// Returns the constant "0"; GetProperties compares this result with "1" and "0" when
        /// setting tree keys and footers.
        /// </summary>
        public string GetMode()
        {
            return "0";
        }

        /// <summary>
        /// Loads rows through the base View, then copies this control's Tglvalid, Tgspp, Idxsko,
        /// Tglsko and Kdstatus onto every returned item by reflection. Each row therefore carries
        /// the header values that SetFilterKey set on this control.
        /// </summary>
        public System.Collections.IList View(string label)
        {
            IList dclist = base.View(label);
            for (int i = 0; i < dclist.Count; i++)
            {
                dclist[i].GetType().GetProperty("Tglvalid").SetValue(dclist[i], this.Tglvalid, null);
                dclist[i].GetType().GetProperty("Tgspp").SetValue(dclist[i], this.Tgspp, null);
                dclist[i].GetType().GetProperty("Idxsko").SetValue(dclist[i], this.Idxsko, null);
                dclist[i].GetType().GetProperty("Tglsko").SetValue(dclist[i], this.Tglsko, null);
                dclist[i].GetType().GetProperty("Kdstatus").SetValue(dclist[i], this.Kdstatus, null);
            }
            return dclist;
        }

        /// <summary>
        /// Mtgkey is taken from Parameter.Key before the base insert, so the new row is stored with
        /// that key.
        /// </summary>
        public void Insert(string label)
        {
            Mtgkey = this.Parameter.Key;
            base.Insert(label);
        }

        /// <summary>
        /// Returns the base Update count. Checks run only when that count is positive, and
        /// AllowSuperUser returns it at once.
        /// </summary>
        public int Update(string label)
        {
            int i = base.Update(label);
            if (AllowSuperUser) return i;
            if (i > 0)
            {
                // Passing n = 1 is what enables the checks; with 0, ValidateValue would return
                // null without looking at anything.
                Exception e = this.ValidateValue(GetAdapter(), 1);
                if (e != null)
                {
                    // Rollback: Nilai is restored from the session copy and written again, and
                    // only then is the exception thrown. The caller sees the error while the
                    // stored row holds the old amount.
                    SppdetrControl oldcontrol = (SppdetrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = oldcontrol.Nilai;
                    i = base.Update(label);
                    throw e;
                }
                e = this.ValidateTotal(GetAdapter(), 1);                
                if (e != null)
                {
                    SppdetrControl oldcontrol = (SppdetrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = oldcontrol.Nilai;
                    i = base.Update(label);
                    throw e;
                }
                
            }
            return i;
        }

        /// <summary>
        /// Delegates with n = 0, which the two-argument overload treats as "skip", so this call
        /// returns null.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            return ValidateValue(page, 0);
        }

        /// <summary>
        /// Returns null when the value fits or a check is skipped; otherwise it returns an
        /// Exception whose inner exception carries the message "-1". Checks are skipped when n is
        /// 0, for super users, when Idxkode is 6, and when Kdper starts with "7".
        /// </summary>
        public Exception ValidateValue(HttpContext page, int n)
        {
            if ((n == 0) || AllowSuperUser) return null;
            if ((Idxkode==6) || (Kdper.Substring(0, 1) == "7")) return null;
            // A fresh control carries only Unitkey, Idxsko, Tgspp, Nospp, Kdkegunit, Mtgkey,
            // Idxkode, Kdtahap and Kdper into the first procedure; Nilai is not passed to it.
            SppdetrControl temp = new SppdetrControl();
            temp.Unitkey = this.Unitkey;
            temp.Idxsko = this.Idxsko;
            temp.Tgspp = this.Tgspp;
            temp.Nospp = this.Nospp;
            temp.Kdkegunit = this.Kdkegunit;
            temp.Mtgkey = this.Mtgkey;
            temp.Idxkode = this.Idxkode;
            temp.Kdtahap = this.Kdtahap;
            temp.Kdper = this.Kdper;
            IList list = null;
            // The web setting "vldspddpa" picks the procedure: "1" calls ValidateSppRekDpa2, and
            // anything else calls ValidateSppRekSpd2. The "+ 2" appends the digit to the name.
            if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
            {
                list = temp.ExecSP("ValidateSppRekDpa" + 2);
            }
            else
            {
                list = temp.ExecSP("ValidateSppRekSpd" + 2);
            }
            if (list == null) return null;
            // Only the first row is read, and its columns 0, 1 and 2 must be decimals. Column 2 is
            // tested against zero, while columns 0 and 1 only appear in the message. For example,
            // values 1,000,000, 800,000 and -50,000 fail and are shown formatted as ###,##0.00.
            object[] line = (object[])list[0];
            decimal nSpd = (decimal)line[0];
            decimal nrealisasi = (decimal)line[1];
            decimal tersedia = (decimal)line[2];
            if (tersedia < 0)
            {
                if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
                {
                    return new Exception("Nilai DPA = " + nSpd.ToString("###,##0.00") + ". Realisasi DPA = " + nrealisasi.ToString("###,##0.00") + ". Nilai rekening "+this.Kdper+" (" + this.Nilai.ToString("###,##0.00") + ") melebihi sisa DPA yang belum direalisasikan (" + tersedia.ToString("###,##0.00") + ")!", new Exception("-1"));
                }
                else
                {
                    return new Exception("Nilai SPD = " + nSpd.ToString("###,##0.00") + ". Realisasi SPD = " + nrealisasi.ToString("###,##0.00") + ". Nilai rekening " + this.Kdper + " (" + this.Nilai.ToString("###,##0.00") + ") melebihi sisa SPD yang belum direalisasikan (" + tersedia.ToString("###,##0.00") + ")!", new Exception("-1"));
                }
            }

            // Runs only when Noba is non-empty and Kdstatus is not "23". It passes Noba and this
            // Nilai to ValidateBerita and subtracts Nilai from the first column of the first row.
            // For example, 1,000,000 minus 1,200,000 gives -200,000 and an error, while equal
            // amounts give 0 and pass.
            if ((this.Noba != "") && (this.Noba != null) && (this.Kdstatus != "23"))
            {
                list = null;
                if (this.Noba == null) return null;
                temp.Noba = this.Noba;
                temp.Nilai = this.Nilai;
                list = temp.ExecSP("ValidateBerita");
                if ((list == null)) return null;
                line = (object[])list[0];
                nSpd = (decimal)line[0];
                decimal nupdate = this.Nilai;
                tersedia = nSpd - nupdate;
                
                if (tersedia < 0)
                {

                    return new Exception("Nilai Berita Acara = " + nSpd.ToString("###,##0.00") + ". Realisasi Berita Acara = " + nupdate.ToString("###,##0.00") + ". Nilai rekening " + this.Kdper + " (" + this.Nilai.ToString("###,##0.00") + ") melebihi sisa Berita Acara yang belum direalisasikan (" + tersedia.ToString("###,##0.00") + ")!", new Exception("-1"));

                }
            }

            return null;
        }

        #endregion
        #region IDataControlUIEntry Members

        /// <summary>
        /// Layers list-page settings onto the base properties. The title appends
        /// ZkodeControl.GetKode(Idxkode), loading uses the "PK" statement and viewing uses "All",
        /// and the five PrimaryKeys identify a row.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties lp = (ViewListProperties)base.GetProperties();
            lp.TitleList = "Rincian SPP " + ZkodeControl.GetKode(this.Idxkode);
            lp.StatementLabelForDeleteList = "";
            lp.StatementLabelForLoadList = "PK";
            lp.StatementLabelForSaveList = "";
            lp.StatementLabelForViewList = "All";
            lp.FindFields = new string[] { "Kode", "Uraian" };
            lp.PrimaryKeys = new string[] { "Unitkey", "Nospp", "Kdkegunit", "Nojetra", "Mtgkey" };

            lp.ReadOnlyFields = new string[] { "Unitkey", "Kdunit", "Jns_bend", "Nospp", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tgspp", "Tglsko", "Kdtahap", "Kdkegunit",
                "Idprgrm", "Nuprgrm", "AllowSuperUser", "Nokontrak","Userid"};
            lp.WidthForm = "80%";
            lp.ValidatedCol = 4;

            // In draft mode, the page is mode 21 with grid 2 until Tglvalid passes
            // CommonMethods.IsSah, and mode 22 with grid 0 after that. Outside draft mode it is
            // always 22 and 0.
            if (SppControl.ModeDraft(this))
            {
                lp.ModePage = CommonMethods.IsSah(Tglvalid) ? 22 : 21;
                lp.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 2;
            }
            else
            {
                lp.ModePage = 22;
                lp.ModeGrid = 0;
            }
            lp.Footers = new int[] { 0, 2, 1 };

            if (Kdstatus == "24")
            {
                lp.TitleLinks = new string[] { "Pembebanan" };
            }
            else
            {
                lp.TitleLinks = new string[] { "Pembebanan" };
            }
            lp.PageEntry = 10;
            lp.EntryStyle = 2;
            if (GetMode() == "1")
            {
                lp.TreeKeys = new string[] { "Kdkegunit", "Kdper", "Nmper", "Type" };
            }

            if (GetMode() == "0")
            {
                lp.Footers = new int[] { 0, 2, 1, 1 };
            }
            // The lookup statement XMLName + "UP" is used only when all three hold: Kdstatus is
            // "21", setting "rekupbl" is "Y", and Idxkode is 2.
            if (Kdstatus == "21" && WebsetControl.GetValset(this.GetAdapter(), "rekupbl").Equals("Y") && Idxkode == 2)
            {
                lp.LookupLabelQuery = XMLName + "UP";
            }
            return lp;
        }


        /// <summary>
        /// The Kdper column is plain text when Kdstatus is "23" and a link in every other case,
        /// including a null Kdstatus.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            if (Kdstatus == "23" )
            {
                fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            }
            else
            {
                fields.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            }
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return fields;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Views "Mtgspp" with the trimmed Nospp, Unitkey, Mtgkey and Kdkegunit. Only when that
        /// returns no rows does it run the "Delsbdana" statement through base.Update and return its
        /// count; otherwise it throws.
        /// </summary>
        public int Delete(string label)
        {
            int i = 0;
                SppdetrControl chkbry = new SppdetrControl();
                chkbry.Nospp = this.Nospp.Trim();
                chkbry.Unitkey = this.Unitkey.Trim();
                chkbry.Mtgkey = this.Mtgkey.Trim();
                chkbry.Kdkegunit = this.Kdkegunit.Trim();
                IList chkbrylist = chkbry.View("Mtgspp",chkbry);
                

                if (chkbrylist.Count == 0)
                {
                    i = base.Update("Delsbdana");
                }
                else
                {
                    throw new Exception("Hapus Sumber Dana terlebih dahulu!");
                }
            return i;
        }
        /// <summary>
        /// Copies Unitkey, Idprgrm and Kdtahap onto a child by reflection. Errors are swallowed, so
        /// for a child lacking one of these properties the earlier ones are set and the rest are
        /// skipped silently.
        /// </summary>
        public void SetParamKey(CoreNET.Common.Base.IDataControl dc)
        {
            try
            {
                dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                dc.GetType().GetProperty("Idprgrm").SetValue(dc, this.Idprgrm, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
            }
            catch (Exception) { } //ignore
        }
        
        /// <summary>
        /// After the base filter setup, pulls the parent's keys, dates, Kdstatus, Idxkode,
        /// Nokontrak, Noba and Jns_bend in this order. The catch swallows errors, so the copy stops
        /// silently at the first property that is missing or cannot be cast.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            try
            {
                base.SetFilterKey(bo);
                this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
                this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                this.Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
                this.Nospp = (string)bo.GetType().GetProperty("Nospp").GetValue(bo, null);
                this.Tgspp = (DateTime)bo.GetType().GetProperty("Tgspp").GetValue(bo, null);
                this.Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
                this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                this.Idxsko = (string)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
                this.Tglsko = (DateTime)bo.GetType().GetProperty("Tglsko").GetValue(bo, null);
                this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
                this.Idprgrm = (string)bo.GetType().GetProperty("Idprgrm").GetValue(bo, null);
                this.Nuprgrm = (string)bo.GetType().GetProperty("Nuprgrm").GetValue(bo, null);
                this.Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
                this.Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
                this.Nokontrak = (string)bo.GetType().GetProperty("Nokontrak").GetValue(bo, null);
                this.Noba = (string)bo.GetType().GetProperty("Noba").GetValue(bo, null);
                this.Jns_bend = (string)bo.GetType().GetProperty("Jns_bend").GetValue(bo, null);
            }
            catch (Exception) { } //ignore
        }

        /// <summary>
        /// Fills Partahun from config "cur_thang", Idxkode from request "kode", Kdtahap from
        /// session "KDTAHAP", and Position from SESSION_LINK2. Any failure, such as a missing
        /// "kode" making int.Parse throw, is swallowed and leaves the later fields unset.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                this.Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
                this.Idxkode = int.Parse(page.Request["kode"]);
                this.Kdtahap = (string)page.Session["KDTAHAP"];
                int p = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                this.Position = p;
                // Position 1 gives Nojetra "21"; any other number, such as 2, gives "23".
                this.Nojetra = (p == 1) ? "21" : "23";
                WebuserControl sess = (WebuserControl)GetAdapter().Session["DataUser"];
                string uid = sess.Userid.Trim();
                // Userid is set to the logged-in user only when "bendkeg" is "Y" and Jns_bend is
                // "12"; otherwise it is cleared. If SetFilterKey has not yet set Jns_bend, it is
                // null and the empty branch is taken.
                if ((WebsetControl.GetValset(this.GetAdapter(), "bendkeg").Equals("Y")) && (this.Jns_bend == "12"))
                {
                    this.Userid = uid;
                }
                else
                {
                    this.Userid = "";
                }
              }
            catch (Exception) { } //ignore
        }

        public Exception ValidateTotal(HttpContext page)
        {
            return ValidateTotal(page, 0);
        }

        /// <summary>
        /// Checks the record total through ValidateSppTot2 using trimmed keys, with the same n = 0
        /// and super-user skip as ValidateValue. Column 2 of the first row must not be negative.
        /// nupdate, the sum of Nilai over the "All" list, only appears in the message.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if ((n == 0) || AllowSuperUser) return null;
            Exception exceptions=null;
            
            SppdetrControl temp = new SppdetrControl();
            temp.Unitkey = this.Unitkey.Trim();
            temp.Idxsko = this.Idxsko.Trim();
            temp.Tglsko = this.Tglsko;
            temp.Tgspp = this.Tgspp;
            temp.Nospp = this.Nospp.Trim();
            temp.Kdkegunit = this.Kdkegunit.Trim();
            temp.Mtgkey = this.Mtgkey.Trim();
            IList list = temp.ExecSP("ValidateSppTot" + 2);
            if (list == null) return null;
            object[] line = (object[])list[0];
            decimal nSpd = (decimal)line[0];
            decimal nrealisasi = (decimal)line[1];
            decimal tersedia = (decimal)line[2];
            decimal nupdate = UtilityBO.GetTotal("All", this, "Nilai");
            // With Kdstatus "25", the contract identified by Unitkey and Nokontrak is loaded by
            // "PK" and checked first. A Nilai above the contract's Nilai fails; for example,
            // 10,500,000 against 10,000,000 fails. The remainder check follows. Other statuses run
            // only the remainder check.
            if (this.Kdstatus == "25")
            {
                KontrakControl kon = new KontrakControl();
                kon.Unitkey = this.Unitkey.Trim();
                kon.Nokon = this.Nokontrak.Trim();
                kon.Load("PK");
                decimal nilaikon = kon.Nilai;
                if (nilaikon < this.Nilai)
                {
                    return new Exception("Nilai Kontrak = " + nilaikon.ToString("###,##0.00") + ". Nilai SPP = " + this.Nilai.ToString("###,##0.00") + ") melebihi sisa Kontrak!", new Exception("-1"));
                }
                if (tersedia < 0)
                {
                    return new Exception("Nilai SPD = " + nSpd.ToString("###,##0.00") + ". Realisasi SPD = " + nrealisasi.ToString("###,##0.00") + ". Total nilai yang akan direalisasikan (" + nupdate.ToString("###,##0.00") + ") melebihi sisa SPD yang belum direalisasikan (" + tersedia.ToString("###,##0.00") + ")!", new Exception("-1"));
                }
            }
            else
            {
                if (tersedia < 0)
                {
                    return new Exception("Nilai SPD = " + nSpd.ToString("###,##0.00") + ". Realisasi SPD = " + nrealisasi.ToString("###,##0.00") + ". Total nilai yang akan direalisasikan (" + nupdate.ToString("###,##0.00") + ") melebihi sisa SPD yang belum direalisasikan (" + tersedia.ToString("###,##0.00") + ")!", new Exception("-1"));
                }
            }
            return exceptions;
        }
        #endregion Methods
    }
    #endregion
}
