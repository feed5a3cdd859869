/*
 * Holds one row keyed by Unitkey, Kdkegunit, Mtgkey, Kdtahap and Kddana with a Nilai amount, and
 * configures the web list that edits it. SetFilterKey copies four of those keys from a parent
 * object, and SetParamKey pushes them, along with per-user limits, into a control whose type name
 * contains "Kegunit". Update saves first and then calls ValidateTotal; if that check fails, it
 * restores the previous Nilai from session, saves again and throws. GetProperties picks read-only
 * or editable modes from web settings, the session stage and the request id, and GetColumns
 * defines the three grid columns.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Update reads an earlier instance of this type back from session under
    /// ConstantApp.SESSION_CURRENT_OBJECT and casts it to this type.
    /// </summary>
    [Serializable()]
    public class SbdanarControl : BaseDataControlUI
    {
        private string _Kddana;
        private string _Nmdana;
        private string _Kdkegunit;
        private string _Kdtahap;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Kdper;
        private string _Nmper;
        private string _Idprgrm;
        private string _Nmprgrm;
        private string _Nuprgrm;
        private string _Nmkegunit;
        private string _Nukeg;
        /// <summary>
        /// new DateTime() is DateTime.MinValue, so Tglvalid holds that value until something
        /// assigns it.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private string _Dok;
        private string _Nomorx;

        public String Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        public String Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        public String Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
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

        public String Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        public String Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public String Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public String Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public String Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }

        public String Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }

        public String Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
        }

        public String Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        public String Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public String Dok
        {
            get { return _Dok; }
            set { _Dok = value; }
        }

        public String Nomorx
        {
            get { return _Nomorx; }
            set { _Nomorx = value; }
        }

        /// <summary>
        /// Reads each key by property name through reflection, so bo must expose string properties
        /// named Unitkey, Kdkegunit, Mtgkey and Kdtahap. A missing property gives a null
        /// PropertyInfo and a NullReferenceException, and a non-string value fails the cast. Kdunit
        /// is not copied here.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
        }

        /// <summary>
        /// Acts only when the runtime type name of dc contains "Kegunit"; other controls are left
        /// untouched. The whole body sits in a catch that discards any exception, so a missing
        /// session user or property leaves dc partly filled with no signal to the caller.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    // The session entry "DataUser" must hold a WebuserControl; it supplies both
                    // the user id and the group id checked below.
                    var webuser = (WebuserControl)this.GetAdapter().Session["DataUser"];
                    var userkeg = new UserkegControl();

                    userkeg.Userid = webuser.Userid.Trim();
                    // Loads the user's row through the "PK" label using the trimmed Userid. A null
                    // Unituserid is turned into "" on the next lines.
                    userkeg.Load("PK");

                    var user = webuser.Userid.Trim();
                    var unituserid = userkeg.Unituserid ?? "";

                    // The user limits are passed on only when the "userkeg" setting is "Y" and the
                    // trimmed group id is not "1". For example, with the setting at "Y" and group
                    // "1", both Userid and Unituserid are set to empty strings.
                    if ((WebsetControl.GetValset(base.GetAdapter(), "userkeg").Equals("Y")) && (webuser.Groupid.Trim() != "1"))
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, user, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    // Kdunit comes from this instance, which SetFilterKey does not fill, so it
                    // carries whatever was set elsewhere.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns null at once when n is -1; any other n, and page, play no further part. Copies
        /// the four key fields onto a fresh instance, runs ExecSP with "ValidateSbdanaRekR", and
        /// reads the first result row as three decimals. An empty result makes av[0] throw.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == -1)
            { return null; }
            Exception e = null;

            SbdanarControl sbd = new SbdanarControl();
            sbd.Unitkey = this.Unitkey;
            sbd.Kdtahap = this.Kdtahap;
            sbd.Mtgkey = this.Mtgkey;
            sbd.Kdkegunit = this.Kdkegunit;

            IList av = sbd.ExecSP("ValidateSbdanaRekR");

            Object[] obj = (Object[])av[0];
            decimal Nilai_Rekening_SKPD = (decimal)obj[0];
            decimal Nilai_Sbdana_Lalu = (decimal)obj[1];
            decimal Nilai_Sisa_Sbdana = (decimal)obj[2];

            // Only a negative third value fails. For example, the values 1000, 1200 and -200 give
            // a message that shows 1,200.00 against 1,000.00, the second and first values, not the
            // remainder.
            if (Nilai_Sisa_Sbdana < 0)
                e = new Exception("Nilai Sumber Dana (" + Nilai_Sbdana_Lalu.ToString("#,##0.00") + ") melebihi Rekening SKPD (" + Nilai_Rekening_SKPD.ToString("#,##0.00") + ") !");

            return e;
        }

        /// <summary>
        /// Saves before validating, so the check reads the already-stored data. A superuser skips
        /// the check entirely, and a result of 0 affected rows also skips it.
        /// </summary>
        public override int Update(string label)
        {
            int num = base.Update(label);

            if (base.AllowSuperUser)
                return num;

            if (num > 0)
            {
                Exception e = this.ValidateTotal(this.GetAdapter(), 1);

                if (e != null)
                {
                    // On failure, the previous Nilai is taken from the session copy and written
                    // back by a second Update before the exception is thrown. The session value
                    // must be an SbdanarControl, or the cast or member access fails before the
                    // throw.
                    SbdanarControl obj_sblm = (SbdanarControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = obj_sblm.Nilai;
                    num = base.Update(label);
                    throw e;
                }
            }
            return num;
        }

        /// <summary>
        /// The five PrimaryKeys match the keys copied by SetFilterKey plus Kddana, and all of them
        /// are also ReadOnlyFields, so grid edits change only Nilai.
        /// </summary>
        public override IProperties GetProperties()
        {
            var props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "Sumber Dana Belanja";
            props.TitleList = "Rekening Sumber Dana Belanja";
            props.TitleFilter = "Sumber Dana Belanja";
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";
            props.FindFields = new string[] { "Kode", "Uraian" };
            props.PrimaryKeys = new string[] { "Unitkey", "Kdkegunit", "Mtgkey", "Kdtahap", "Kddana" };
            props.ReadOnlyFields = new string[] { "Unitkey", "Kdkegunit", "Mtgkey", "Kdtahap", "Kddana", "Nmdana" };
            props.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas", "Sumber Dana" };
            // Three entries, one for each of the three columns that GetColumns adds: the default
            // Footer value, then Count, then Sum.
            props.Footers = new int[] { (int)default(Footer), (int)Footer.Count, (int)Footer.Sum };
            props.WidthForm = "80%";
            // The branches are checked in order, so a "sbdnpjbr" setting of "Y" forces read-only
            // whatever the stage or request.
            if (WebsetControl.GetValset(base.GetAdapter(), "sbdnpjbr").Equals("Y"))
            {
                props.ModeGrid = ModeGrid.ReadOnly;
                props.ModePage = ModePage.ReadOnly;
            }
            else if ((base.GetAdapter().Session["KDTAHAP"].Equals("2")) | 
                    (base.GetAdapter().Session["KDTAHAP"].Equals("4")))
            {
                // At stages "2" and "4", request ids that begin with "303", such as "3031", give
                // read-only; any other id makes the list editable.
                if (base.GetAdapter().Request["id"].StartsWith("303"))
                {
                    props.ModeGrid = ModeGrid.ReadOnly;
                    props.ModePage = ModePage.ReadOnly;
                }
                else
                {
                    props.ModeGrid = ModeGrid.InsertUpdateDelete;
                    props.ModePage = ModePage.EntryView;
                }
            }
            else
            {
                // Read-only applies when either IsAPBDPerda or IsSah for this Unitkey is true;
                // both checks run again on the next line for ModePage.
                props.ModeGrid = TahapsahControl.IsAPBDPerda(base.GetAdapter()) || RkasahControl.IsSah(Unitkey, base.GetAdapter()) ? ModeGrid.ReadOnly : ModeGrid.InsertUpdateDelete;
                props.ModePage = TahapsahControl.IsAPBDPerda(base.GetAdapter()) || RkasahControl.IsSah(Unitkey, base.GetAdapter()) ? ModePage.ReadOnly : ModePage.EntryView;
            }
            props.EntryStyle = EntryStyle.Horizontal;

            return props;
        }

        /// <summary>
        /// The FindFields "Kode" and "Uraian" in GetProperties are the names given after '=' in the
        /// first two columns.
        /// </summary>
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            var cols = new System.Web.UI.WebControls.DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
            cols.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return cols;
        }
    }
}
