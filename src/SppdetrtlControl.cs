/*
 * Manages the detail rows of one SPP. Each operation routes on the first character of Kdper:
 * accounts starting with "5" go through the base data control, and all others are forwarded to an
 * SppdetbControl built from the same keys. SetFilterKey copies the header values from the parent
 * object, and SetPageKey adds the year, stage, code and Nojetra from the request and session.
 * Those values then feed View, which stamps them onto each row, and the two validators, which copy
 * them into a fresh control and run stored procedures. Update saves first and then validates; on
 * failure it writes again and rethrows the validation error.
 */
using System;
using CoreNET.Common.Base;
using System.Web;
using System.Collections;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Business Control untuk kelas <see cref="Sppdetrtl"/> [SPPDETRTL].
    /// </summary>
    [Serializable]
    public class SppdetrtlControl : BaseDataControlUI
    {
        /// <summary>
        /// Fields that hold the header and row context shared by the view, insert, update, delete
        /// and validation methods.
        /// </summary>
        private String _Kdtahap;
        private Int32 _Idxkode;
        private String _Kdpers;
        private String _Nmper;
        private String _Kdper;
        private String _Mtgkey;
        private decimal _Nilai;
        private String _Nojetra;
        private String _Nospp;
        private String _Unitkey;
        private String _Type;
        private Int32 _Position;
        private String _Kdstatus;
        /// <summary>
        /// Tglvalid starts at default(DateTime) and is tested with CommonMethods.IsSah, while
        /// Tglsko and Tgspp start at today's date.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private String _Idxsko;
        private DateTime _Tglsko = DateTime.Today;
        private DateTime _Tgspp = DateTime.Today;
        private String _Kdkegunit;
        /// <summary>
        /// Holds the budget year read from the "cur_thang" setting. GetColumns compares it with
        /// 2017.
        /// </summary>
        private int _Partahun;

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public Int32 Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public String Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        public String Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public String Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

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

        public String Nospp
        {
            get { return _Nospp; }
            set { _Nospp = value; }
        }

        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public Int32 Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        public String Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        public String Idxsko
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

        public String Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public int Partahun
        {
            get { return _Partahun; }
            set { _Partahun = value; }
        }

        /// <summary>
        /// Adding is always allowed unless Idxkode is 4. For code 4, a second control runs the
        /// "Nosppgj" view for the same Nospp, and adding is allowed only when that view returns no
        /// rows.
        /// </summary>
        public bool AllowAdd()
        {
            bool allow = true;
            if (Idxkode == 4)
            {
                SppdetrtlControl tlControl = new SppdetrtlControl();
                tlControl.Nospp = Nospp;
                IList list = tlControl.View("Nosppgj");
                allow = (list.Count == 0);
            }
            return allow;
        }

        /// <summary>
        /// Nojetra is overwritten with "21" before the base view runs, replacing any value
        /// SetPageKey chose. The loop then copies this control's dates, Idxsko, Kdstatus and
        /// Idxkode onto every row by reflection, so each row type must expose those properties.
        /// </summary>
        public IList View(string label)
        {
            IList list = null;
            string currentModule =
              (string)GetAdapter().Session[ConstantApp.SESSION_LINK2];
          Nojetra = "21";
            list = base.View(label);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], this.Tglvalid, null);
                list[i].GetType().GetProperty("Tgspp").SetValue(list[i], this.Tgspp, null);


                list[i].GetType().GetProperty("Idxsko").SetValue(list[i], this.Idxsko, null);
                list[i].GetType().GetProperty("Tglsko").SetValue(list[i], this.Tglsko, null);
                
                list[i].GetType().GetProperty("Kdstatus").SetValue(list[i], this.Kdstatus, null);
                list[i].GetType().GetProperty("Idxkode").SetValue(list[i], this.Idxkode, null);
            }
            return list;
        }

        /// <summary>
        /// Mtgkey is the part of the selected key before the first "-", and Kdper comes from the
        /// selected field. An empty Kdper makes Substring throw.
        /// </summary>
        public void Insert(string label)
        {
            string[] keys = base.Parameter.Key.Split(new String[] { "-" },
              StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = keys[0].Trim();
            Kdper = base.Parameter.Field;
            string kdkda = Kdper.Substring(0, 1);

            // For Kdper "5.2.1" the first character is "5", so the row is inserted here. For
            // "4.1.1" the same key values and Nilai are passed to SppdetbControl and inserted
            // there.
            if (kdkda == "5")
                base.Insert(label);
            else
            {
                SppdetbControl bControl = new SppdetbControl();
                bControl.Unitkey = Unitkey;
                bControl.Nospp = Nospp;
                bControl.Mtgkey = Mtgkey;
                bControl.Nojetra = Nojetra;
                bControl.Nilai = Nilai;
                bControl.Insert(bControl.XMLName, "");
            }
        }

        /// <summary>
        /// For accounts starting with "5": the update is written first, and superusers get the
        /// result straight back. When at least one row changed, the value check runs first and then
        /// the total check.
        /// </summary>
        public int Update(string label)
        {
            string kdkda = Kdper.Substring(0, 1);
            if (kdkda == "5")
            {
                int val = base.Update(label);
                if (base.AllowSuperUser) return val;
                if (val > 0)
                {
                    // With the "validbtl" setting at "Y", a failed check restores Nilai from the
                    // object held in session under SESSION_CURRENT_OBJECT and writes the row again
                    // before rethrowing. That session entry must therefore be an SppdetrtlControl.
                    if (WebsetControl.GetValset(GetAdapter(), "validbtl").Equals("Y"))
                    {
                        Exception ex = this.ValidateValue(GetAdapter(), 1);
                        if (ex != null)
                        {
                            SppdetrtlControl rtlControl = (SppdetrtlControl)
                                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                            this.Nilai = rtlControl.Nilai;
                            val = base.Update(label);
                            throw ex;
                        }
                        ex = this.ValidateTotal(GetAdapter(), 1);
                        if (ex != null)
                        {
                            SppdetrtlControl rtlControl = (SppdetrtlControl)
                                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                            this.Nilai = rtlControl.Nilai;
                            val = base.Update(label);
                            throw ex;
                        }
                    }
                    else
                    {
                        // Without that setting, a failed check repeats the update with the current
                        // values and then throws the error.
                        Exception ex = this.ValidateValue(GetAdapter(), 1);
                        if (ex != null) { base.Update(label); throw ex; }
                        ex = this.ValidateTotal(GetAdapter(), 1);
                        if (ex != null) { base.Update(label); throw ex; }
                    }
                }
                return val;
            }
            else
            {
                SppdetbControl bControl = new SppdetbControl();
                bControl.Unitkey = Unitkey;
                bControl.Nospp = Nospp;
                bControl.Mtgkey = Mtgkey;
                bControl.Nojetra = Nojetra;
                bControl.Nilai = Nilai;
                return bControl.Update("");
            }
        }

        /// <summary>
        /// An account starting with "5" can be removed only when the "Mtgspp" view finds no rows
        /// for the trimmed Nospp, Unitkey and Mtgkey. Otherwise it throws, asking the user to
        /// delete the funding-source rows first. Nospp, Unitkey and Mtgkey must be non-null for the
        /// Trim calls.
        /// </summary>
        public int Delete(string label)
        {

            string level = Kdper.Substring(0, 1);
            if (level == "5")
            {
                int val = 0;

                SppdetrtlControl ctrl = new SppdetrtlControl();
                ctrl.Nospp = Nospp.Trim();
                ctrl.Unitkey = Unitkey.Trim();
                ctrl.Mtgkey = Mtgkey.Trim();
                IList list = ctrl.View("Mtgspp", ctrl);
                if (list.Count == 0)
                {
                    // The removal itself runs as an update with the "Delsbdana" statement label,
                    // not through base.Delete.
                    val = base.Update("Delsbdana");
                }
                else
                    throw new Exception("Hapus Sumber Dana terlebih dahulu!");

                return val;
            }
            else
            {
                SppdetbControl bControl = new SppdetbControl();
                bControl.Unitkey = Unitkey;
                bControl.Nospp = Nospp;
                bControl.Mtgkey = Mtgkey;
                bControl.Nojetra = Nojetra;
                bControl.Nilai = Nilai;
                return bControl.Delete(label);
            }
        }

        /// <summary>
        /// The one-argument form passes n = 0, so it always returns null.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            return ValidateValue(page, 0);
        }

        /// <summary>
        /// Returns null, meaning the value passes, when n is 0, for a superuser, when Idxkode is 6,
        /// when Kdper starts with "7", or when Kdstatus is "21". Otherwise the keys are copied into
        /// a fresh control that runs the check.
        /// </summary>
        public Exception ValidateValue(HttpContext page, int n)
        {
            if (n == 0 || AllowSuperUser) return null;
            if (Idxkode == 6 || Kdper.Substring(0,1) == "7" || Kdstatus == "21") return null;
            SppdetrtlControl ctrl = new SppdetrtlControl();
            ctrl.Unitkey = this.Unitkey;
            ctrl.Idxsko = this.Idxsko;
            ctrl.Tgspp = this.Tgspp;
            ctrl.Nospp = this.Nospp;
            ctrl.Kdkegunit = this.Kdkegunit;
            ctrl.Mtgkey = this.Mtgkey;
            ctrl.Idxkode = Idxkode;
            ctrl.Kdtahap = Kdtahap;
            ctrl.Kdper = Kdper;

            IList list = null;
            // The "vldspddpa" setting picks the stored procedure: "1" checks against DPA, and any
            // other value checks against SPD.
            if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
                list = ctrl.ExecSP("ValidateSppRekDpa");
            else
                list = ctrl.ExecSP("ValidateSppRekSpd");

            // Only the first result row is read: column 0 is the total, column 1 is the amount
            // already realised, and column 2 is the remainder. Each is cast to decimal.
            if (list == null) return null;

                object[] objs = (object[])list[0];
            decimal totSpd = (decimal)objs[0];
            decimal totRlsSppls = (decimal)objs[1];
            decimal sisaSpd = (decimal)objs[2];
            // Only a negative remainder fails. For example, a remainder of -250.00 returns an
            // exception that states the total, the realised amount, this row's Nilai and -250.00,
            // with an inner exception whose message is "-1".
            if (sisaSpd < 0)
            {
                if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
                    return new Exception("Nilai DPA = " + totSpd.ToString("###,##0.00") +
                      ". Realisasi DPA = " + totRlsSppls.ToString("###,##0.00") +
                      ". Nilai rekening " + Kdper + " (" + Nilai.ToString("###,##0.00") +
                      ") melebihi sisa DPA yang belum direalisasikan (" + sisaSpd.ToString("###,##0.00") +
                      ")!", new Exception("-1"));
                else
                    return new Exception("Nilai SPD = " + totSpd.ToString("###,##0.00") +
                      ". Realisasi SPD = " + totRlsSppls.ToString("###,##0.00") +
                      ". Nilai rekening " + Kdper + " (" + Nilai.ToString("###,##0.00") +
                      ") melebihi sisa SPD yang belum direalisasikan (" + sisaSpd.ToString("###,##0.00") +
                      ")!", new Exception("-1"));
            }
            return null;
        }

        /// <summary>
        /// Idxkode is re-read from the request's "kode" parameter before the base settings are
        /// built, so a missing or non-numeric "kode" or "id" throws here.
        /// </summary>
        public IProperties GetProperties()
        {
            Idxkode = int.Parse(GetAdapter().Request["kode"]);
            ViewListProperties lp = (ViewListProperties)base.GetProperties();
            if (long.Parse(GetAdapter().Request["id"]) == 4150108)
                lp.TitleList = "Rincian SPP Belanja Tidak Langsung";
            else
                lp.TitleList = "Rincian SPP " + ZkodeControl.GetKode(Idxkode);
            lp.StatementLabelForDeleteList = "";
            lp.StatementLabelForLoadList = "PK";
            lp.StatementLabelForSaveList = "";
            lp.StatementLabelForViewList = "All";
            lp.FindFields = new string[] { "Kode", "Uraian" };
            
            lp.ReadOnlyFields = new string[] { "Unitkey", "Nospp", "Kdper",
        "Nmper", "Nojetra", "Idxsko", "Tglsko", "Tgspp", "Idxkode", "Kdstatus", "AllowSuperUser" };
            // Rows are identified by Mtgkey, Unitkey, Nojetra and Nospp together.
            lp.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Nojetra", "Nospp" };
            lp.WidthForm = "80%";
            lp.ValidatedCol = 4;

            // In draft, a blocked AllowAdd gives page 22 and grid 2, and status "22" gives page 22
            // and grid 0. In any other case a validated Tglvalid gives 22 and 0, and an
            // unvalidated one gives 21 and 2. Outside draft the modes are always 22 and 0.
            if (SppControl.ModeDraft(this))
               
            {
                
                if (!AllowAdd())
                {
                    lp.ModePage = 22;
                    lp.ModeGrid = 2;
                }
                else if (Kdstatus == "22")
                {
                lp.ModePage = CommonMethods.IsSah(Tglvalid) ? 22 : 22;
                lp.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 0;
            }
             else
            {
                lp.ModePage = CommonMethods.IsSah(Tglvalid) ? 22 : 21;
                lp.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 2;

            }

            }
            else
            {
                lp.ModePage = 22;
                lp.ModeGrid = 0;
            }
            lp.Footers = new int[] { 0, 2, 1 };

            // Status "22" shows the "SPJ" and "Rincian SPP" links, and any other status shows only
            // "Pembebanan".
            if (Kdstatus == "22")
                lp.TitleLinks = new string[] { "SPJ", "Rincian SPP" };
            else
                lp.TitleLinks = new string[] { "Pembebanan" };

            lp.PageEntry = 10;
            lp.EntryStyle = 2;

            // The lookup switches to the XMLName + "UP" query only when all three hold: status
            // "21", the "rekupbtl" setting "Y", and Idxkode 3.
            if (Kdstatus == "21" &&
              WebsetControl.GetValset(GetAdapter(), "rekupbtl").Equals("Y") &&
              Idxkode == 3)
                lp.LookupLabelQuery = this.XMLName + "UP";
            return lp;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            // From budget year 2017 on, the Kode column is a link field instead of plain text. An
            // unset Partahun of 0 falls into the text branch.
            if (Partahun < 2017)
                dcf.Add(Fields.GetTextBoundField("Kdper=Kode",
                  typeof(String), 15));
            else
                dcf.Add(Fields.GetLinkBoundField("Kdper=Kode",
                  typeof(String), 15));
            dcf.Add(Fields.GetTextBoundField("Nmper=Uraian",
              typeof(String)));
            dcf.Add(Fields.GetTextBoundField("Nilai=Jumlah",
              typeof(decimal), 15));
            return dcf;
        }

        /// <summary>
        /// Copies the header values and Mtgkey from the parent object by reflection. Each named
        /// property must exist on the parent with a matching type, or the cast throws.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Nospp = (String)bo.GetType().GetProperty("Nospp").GetValue(bo, null);
            Idxsko = (String)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
            Tglsko = (DateTime)bo.GetType().GetProperty("Tglsko").GetValue(bo, null);
            Tgspp = (DateTime)bo.GetType().GetProperty("Tgspp").GetValue(bo, null);
            
            Kdstatus = (String)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);

            Kdkegunit = (String)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            Mtgkey = (String)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            
        }

        /// <summary>
        /// Runs inside a try block that swallows every exception, so a failure skips all later
        /// assignments. For example, a null Unitkey makes Trim throw, and Nojetra keeps its old
        /// value.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
                Kdtahap = TahapControl.GetTahapan(page);
                Idxkode = int.Parse(page.Request["kode"]);
                // When this unit is the SKPKD unit, the session module number decides: module 1
                // gives Nojetra "21", and any other module gives "23" and is also stored in
                // Position. Other units always get "21".
                if (PemdaControl.GetSKPKD(page).Unitkey.Equals(Unitkey.Trim()))
                {
                    int currentModule = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                    Position = currentModule;
                    Nojetra = currentModule == 1 ? "21" : "23";
                }
                else
                    Nojetra = "21";
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The one-argument form passes n = 0, so it always returns null.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            return ValidateTotal(page, 0);
        }

        /// <summary>
        /// Uses the same skip rules as ValidateValue, then checks the whole SPP with the
        /// "ValidateSppTot" procedure, reading the same three-column first row.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == 0 || AllowSuperUser) return null;
            if (Idxkode == 6 || Kdper.Substring(0, 1) == "7" || Kdstatus == "21") return null;
            Exception ex = null;
            SppdetrtlControl ctrl = new SppdetrtlControl();
            ctrl.Unitkey = this.Unitkey;
            ctrl.Tglsko = this.Tglsko;
            ctrl.Idxsko = this.Idxsko;
            ctrl.Tgspp = this.Tgspp;
            ctrl.Nospp = this.Nospp;
            ctrl.Kdkegunit = this.Kdkegunit;
            ctrl.Mtgkey = this.Mtgkey;

            IList list = ctrl.ExecSP("ValidateSppTot");
            object[] objs = (object[])list[0];
            decimal totSpd = (decimal)objs[0];
            decimal totRlsSp2d = (decimal)objs[1];
            decimal sisaSpd = (decimal)objs[2];
            // This local Nilai hides the property and holds the "All" view total from
            // UtilityBO.GetTotal. It appears only in the error message; whether the check fails
            // depends only on the sign of the remainder.
            decimal Nilai = (decimal)
              UtilityBO.GetTotal("All", this, "Nilai");
            if (sisaSpd < 0)
            {
                return new Exception("Nilai SPD = " + totSpd.ToString("###,##0.00") +
                  ". Realisasi SPD = " + totRlsSp2d.ToString("###,##0.00") +
                  ". Total nilai yang akan direalisasikan (" + Nilai.ToString("###,##0.00") +
                  ") melebihi sisa SPD yang belum direalisasikan (" + sisaSpd.ToString("###,##0.00") +
                  ")!", new Exception("-1"));
            }
            return ex;
        }
    }
}
