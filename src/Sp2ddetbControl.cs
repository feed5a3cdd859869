/*
 * Manages the detail lines of an SP2D header: each row carries an account (Kdper, Mtgkey), an
 * amount in Nilai and a Kddana choice. SetPageKey takes its context from the request, the session
 * and the configuration, and SetFilterKey copies the parent header's keys and dates. View then
 * stamps those header values onto every listed row. Update writes first, then runs ValidateValue
 * and ValidateTotal against stored procedures; if either fails, it restores the earlier Nilai from
 * the session object and throws. GetProperties and GetColumns switch grid modes, links and columns
 * by status, draft state and Partahun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Merupakan class Bisnis Object yang diambil dari tabel SP2Db
    /// </summary>
    [Serializable]
    public class Sp2ddetbControl : BaseDataControlUI, IDataControlUI, IDataControl
    {
        private string _Kdkegunit;
        private string _Kdtahap;
        private int _Idxkode;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Nojetra;
        private string _Nosp2d;
        private string _Unitkey;
        private string _Kdpers;
        private string _Kdper;
        private string _Nmper;
        private string _Type;
        private int _Position;
        private string _Kdstatus;
        /// <summary>
        /// MinValue marks an unset Tglvalid. In draft mode GetProperties treats any other value as
        /// locked, giving view/delete only and no grid actions.
        /// </summary>
        private DateTime _Tglvalid = DateTime.MinValue;
        /// <summary>
        /// Tglsko and Tglsp2d also start at MinValue until SetFilterKey copies them from the parent
        /// record.
        /// </summary>
        private DateTime _Tglsko = DateTime.MinValue;
        private string _Idxsko;
        private DateTime _Tglsp2d = DateTime.MinValue;
        private string _Kddana;
        private string _Nmdana;
        /// <summary>
        /// Set from the cur_thang configuration value in SetPageKey. GetColumns compares it with
        /// 2017 to choose a text or a link code column.
        /// </summary>
        private int _Partahun;

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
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

        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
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

        public DateTime Tglsko
        {
            get { return _Tglsko; }
            set { _Tglsko = value; }
        }

        public string Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }

        public DateTime Tglsp2d
        {
            get { return _Tglsp2d; }
            set { _Tglsp2d = value; }
        }

        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }
        public int Partahun
        {
            get { return _Partahun; }
            set { _Partahun = value; }
        }
        


        /// <summary>
        /// Loads rows through the base view, then uses reflection to copy this instance's header
        /// values into each row, so every row shows the same dates, status and Idxsko. Each row's
        /// type must expose writable Tglsp2d, Kdstatus, Tglvalid, Tglsko and Idxsko properties;
        /// otherwise GetProperty returns null and the call throws.
        /// </summary>
        public IList View(string label)
        {
            IList li = base.View(label);
            for (int i=0; i<li.Count; i++)
            {
                li[i].GetType().GetProperty("Tglsp2d").SetValue(li[i], Tglsp2d, null);
                li[i].GetType().GetProperty("Kdstatus").SetValue(li[i], Kdstatus, null);
                li[i].GetType().GetProperty("Tglvalid").SetValue(li[i], Tglvalid, null);
                li[i].GetType().GetProperty("Tglsko").SetValue(li[i], Tglsko, null);
                li[i].GetType().GetProperty("Idxsko").SetValue(li[i], Idxsko, null);
            }
            return li;
            
        }

        /// <summary>
        /// Mtgkey is the trimmed first dash-separated segment of Parameter.Key, taken before the
        /// base insert; for example, a key of "ABC - 12" yields "ABC". A key that is empty or only
        /// dashes leaves no segments, and the indexing throws.
        /// </summary>
        public void Insert(string label)
        {
            string[] mtgkeys = Parameter.Key.Split(new char[] { '-' },
                StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = mtgkeys[0].Trim();
            base.Insert(label);
        }

        /// <summary>
        /// The row is written before it is checked. Superusers skip the checks entirely, and a
        /// write that affected no rows is returned without checking.
        /// </summary>
        public int Update(string label)
        {
            int retval = base.Update(label);
            if (AllowSuperUser)
            {
                return retval;
            }
            if (retval > 0)
            {
                Exception ex;
                // n = 1 switches the checks on. On failure, the Nilai held by the session's
                // current object is written back by a second update before the error is thrown, so
                // the stored amount returns to its earlier value. The session entry must be an
                // Sp2ddetbControl for the cast to work.
                ex = ValidateValue(GetAdapter(), 1);
                if (ex != null)
                {
                    Sp2ddetbControl r = (Sp2ddetbControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = r.Nilai;
                    retval = base.Update(label);
                    throw ex;
                }
                // The total check runs only after the per-account check passes, and it undoes the
                // amount in the same way.
                ex = ValidateTotal(GetAdapter(), 1);
                if (ex != null)
                {
                    Sp2ddetbControl r = (Sp2ddetbControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = r.Nilai;
                    retval = base.Update(label);
                    throw ex;
                }
            }
            
            return retval;
        }

        public IProperties GetProperties()
        {
            // The list title appends whatever ZkodeControl.GetKode returns for Idxkode.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitleList = "Rincian SP2D " + ZkodeControl.GetKode(Idxkode);
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[2] { "Kode", "Uraian" };
            // These ten fields are shown but cannot be edited in the entry form; most of them are
            // filled from the header through SetFilterKey.
            properties.ReadOnlyFields = new String[10] { 
                "Unitkey", 
                "Nosp2d", 
                "Tglsp2d",
                "Kdper", 
                "Nmper",
                "Nojetra",
                "Idxsko", 
                "Tglsko",
                "Kdstatus",
                "AllowSuperUser"
            };
            properties.WidthForm = "80%";
            properties.ValidatedCol = 4;
            properties.AllowNulls = new string[1] { "Kddana" };
            // Editing is allowed only while the header is in draft mode and Tglvalid is still
            // MinValue: the page then allows insert, and the grid allows edit and delete. Every
            // other case limits the page to view/delete and gives the grid no actions.
            if ((Sp2dControl.ModeDraft(this)))
            {
                if (Tglvalid != DateTime.MinValue)
                {
                    properties.ModePage = (int)ViewListProperties.ModeAll.ViewDelete;
                    properties.ModeGrid = (int)ViewListProperties.ModeAll.None;
                }
                else
                {
                    properties.ModePage = (int)ViewListProperties.ModeAll.Insert;
                    properties.ModeGrid = (int)ViewListProperties.ModeAll.Edit +
                        (int)ViewListProperties.ModeAll.Delete;
                }
            }
            else
            {
                properties.ModePage = (int)ViewListProperties.ModeAll.ViewDelete;
                properties.ModeGrid = (int)ViewListProperties.ModeAll.None;
            }


            properties.Footers = new int[4] { 0, 0, 2, 1 };
            // The Pajak link appears only when Kdstatus is "24" and Idxkode is not 7; for example,
            // Kdstatus "24" with Idxkode 7 shows Pembebanan alone.
            if (Kdstatus == "24" && Idxkode != 7)
            {
                properties.TitleLinks = new String[2] { "Pembebanan", "Pajak" };
            }
            else
            {
                properties.TitleLinks = new String[1] { "Pembebanan" };
            }

            properties.PageEntry = 10;
            properties.EntryStyle = (int)ViewListProperties.EntryStyleAll.PopUp;

            return properties;
        }

        /// <summary>
        /// The code column is plain text when Partahun is below 2017 or Kdstatus is "21", and a
        /// link otherwise. For example, Partahun 2018 with Kdstatus "24" gives a link. The Uraian
        /// and Jumlah columns always follow.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            if (Partahun < 2017 || Kdstatus == "21")
            {
                columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
            }
            else
            {
                columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(String), 15));
            }
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }

        /// <summary>
        /// Only the Nmdana drop-down is filled; other field names leave the list untouched. Both
        /// branches bind Nmdana as the text and Kddana as the value.
        /// </summary>
        public void SetSelectableValues(DropDownList ddl, string field)
        {
            if (field == "Nmdana")
            {
                SbdanabControl sbdana; IList li;
                // When the sbdana setting is "Y", the choices are limited to SbdanabControl
                // entries matching this Unitkey, the current tahapan and Mtgkey. Any other setting
                // lists every JdanaControl entry.
                if (WebsetControl.GetValset(GetAdapter(), "sbdana").Equals("Y"))
                {
                    sbdana = new SbdanabControl();
                    sbdana.Unitkey = Unitkey;
                    sbdana.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                    sbdana.Mtgkey = Mtgkey;
                    li = ((BaseDataControl)sbdana).View("All");
                    ddl.DataTextField = "Nmdana";
                    ddl.DataValueField = "Kddana";
                    ddl.DataSource = li;
                    ddl.DataBind();
                    return;
                }
                JdanaControl jdana = new JdanaControl();
                IList li1 = ((BaseDataControl)jdana).View("All");
                ddl.DataTextField = "Nmdana";
                ddl.DataValueField = "Kddana";
                ddl.DataSource = li1;
                ddl.DataBind();
            }
        }


        #region IDataControlUI Members

        /// <summary>
        /// Set Primary Key yang berupa field-field yang terdapat dalam tabel SP2D
        /// </summary>
        /// <param name="bo"></param>
        public void SetFilterKey(BaseBO bo)
        {
            // Copies the parent header's keys by reflection. bo must expose these seven properties
            // with the string or DateTime types cast here, or the cast throws.
            base.SetFilterKey(bo);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Nosp2d = (string)bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
            Tglsp2d = (DateTime)bo.GetType().GetProperty("Tglsp2d").GetValue(bo, null);
            Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Tglsko = (DateTime)bo.GetType().GetProperty("Tglsko").GetValue(bo, null);
            Idxsko = (string)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
        }

        /// <summary>
        /// Set Page Key dari HttpContext
        /// </summary>
        /// <param name="page"></param>
        public void SetPageKey(HttpContext page)
        {
            // Any parse failure is swallowed: fields set before the failing step keep their new
            // values, and later ones keep their old values.
            try
            {
                Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
                Kdtahap = TahapControl.GetTahapan(page);
                Idxkode = int.Parse(page.Request["kode"]);
                int jenis = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                // For request id "4100108", jenis 1 is mapped to Position 2 and other values pass
                // through; elsewhere Position equals jenis. For example, jenis 1 here gives
                // Position 2 and Nojetra "21", while jenis 3 gives Position 3 and Nojetra "23".
                if (GetAdapter().Request["id"].Equals("4100108"))
                {
                    Position = jenis == 1 ? 2 : jenis;
                }
                else
                {
                    Position = jenis;
                }
                Nojetra = jenis == 1 ? "21" : "23";
            }
            catch (Exception)
            {
            }
        }
        #endregion

        public Exception ValidateValue(HttpContext page)
        {
            Exception retval = null;
            return retval;
        }

        /// <summary>
        /// Returns null when checking is off (n is 0), for superusers, and for Idxkode 6 or 4, a
        /// Kdper starting with "7", or Kdstatus "21". Kdper must be non-empty here, because
        /// Substring(0, 1) throws on a null or empty string.
        /// </summary>
        public Exception ValidateValue(HttpContext page, int n)
        {
            if (n == 0 || AllowSuperUser)
            {
                return null;
            }
            if (Idxkode == 6 || Idxkode == 4 || Kdper.Substring(0, 1) == "7" || Kdstatus == "21")
            {
                return null;
            }
            // A fresh instance carries just these keys into the stored procedure call.
            Sp2ddetbControl sp2ddetb = new Sp2ddetbControl();
            sp2ddetb.Unitkey = Unitkey;
            sp2ddetb.Kdkegunit = Kdkegunit;
            sp2ddetb.Mtgkey = Mtgkey;
            sp2ddetb.Idxkode = Idxkode;
            sp2ddetb.Tglsp2d = Tglsp2d;
            sp2ddetb.Kdtahap = Kdtahap;
            sp2ddetb.Kdper = Kdper;
            IList il = null;
            // A vldspddpa setting of "1" selects the DPA procedure and any other value the SPD
            // one. Appending 5 gives names such as ValidateSp2dRekDpa5.
            if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
            {
                il = sp2ddetb.ExecSP("ValidateSp2dRekDpa" + 5);
            }
            else
            {
                il = sp2ddetb.ExecSP("ValidateSp2dRekSpd" + 5);
            }
            if (il == null)
            {
                return null;
            }
            // The first row holds three decimals that the message labels as the DPA value, its
            // realisation and the remaining balance. Only a negative remainder fails; for example,
            // a remainder of -200.00 yields an error whose inner exception carries "-1". An empty
            // list would make il[0] throw.
            object[] o = (object[])il[0];
            decimal nilspd = (decimal)o[0];
            decimal nilsp2d = (decimal)o[1];
            decimal sisa = (decimal)o[2];
            if (sisa < 0)
            {
                return new Exception("Nilai DPA = " + nilspd.ToString("###,##0.00") +
                    ". Realisasi DPA = " + nilsp2d.ToString("###,##0.00") +
                    ". Nilai rekening " + Kdper +
                    " (" + Nilai.ToString("###,##0.00") +
                    ") melebihi sisa DPA yang belum direalisasikan (" +
                    sisa.ToString("###,##0.00") + ")!",
                    new Exception("-1"));
            }
            return null;
        }

        public Exception ValidateTotal(HttpContext page)
        {
            // Passing n = 0 makes the overload below return null at once, so this form never
            // reports an error.
            return ValidateTotal(page, 0);
        }

        /// <summary>
        /// Uses the same skip rules as ValidateValue, then runs two checks in order. The first is
        /// the SPD total check; its failure returns immediately, and its exceptions are not caught.
        /// The second is the Sumberdana check by Kddana, whose exceptions are swallowed, so an
        /// error in that query never blocks the update.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == 0 || AllowSuperUser)
            {
                return null;
            }
            if (Idxkode == 6 || Idxkode == 4 || Kdper.Substring(0, 1) == "7" || Kdstatus == "21")
            {
                return null;
            }
            Exception ex = null;
            Sp2ddetbControl sp2ddetb = new Sp2ddetbControl();
            sp2ddetb.Unitkey = Unitkey;
            sp2ddetb.Idxsko = Idxsko;
            sp2ddetb.Idxkode = Idxkode;
            sp2ddetb.Tglsko = Tglsko;
            sp2ddetb.Kdkegunit = Kdkegunit;
            sp2ddetb.Mtgkey = Mtgkey;
            IList il = sp2ddetb.ExecSP("ValidateSp2dTot" + 5);
            object[] o = (object[])il[0];
            decimal nilspd = (decimal)o[0];
            decimal nilsp2d = (decimal)o[1];
            decimal sisa = (decimal)o[2];
            // totnilai sums Nilai over the "All" view and appears only in the message; pass or
            // fail rests on the procedure's remainder.
            decimal totnilai = UtilityBO.GetTotal("All", this, "Nilai");
            if (sisa < 0)
            {
                return new Exception("Nilai SPD = " + nilspd.ToString("###,##0.00") +
                    ". Realisasi SPD = " + nilsp2d.ToString("###,##0.00") +
                    ". Total nilai yang akan direalisasikan (" + totnilai.ToString("###,##0.00") +
                    ") melebihi sisa SPD yang belum direalisasikan (" +
                    sisa.ToString("###,##0.00") + ")!",
                    new Exception("-1"));
            }

            // ex is still null at this point, so the second check always runs once the first has
            // passed.
            if (ex == null)
            {
                try
                {
                    Sp2ddetbControl ce = new Sp2ddetbControl();
                    ce.Unitkey = Unitkey;
                    ce.Kddana = Kddana;
                    ce.Mtgkey = Mtgkey;
                    il = ce.ExecSP("ValidateSbdanaSp2dbRek");
                    o = (object[])il[0];
                    decimal nilaisbdana = (decimal)o[0];
                    nilsp2d = (decimal)o[1];
                    sisa = (decimal)o[2];
                    // A negative remainder produces an error, but unlike the checks above it has
                    // no "-1" inner exception and uses the #,##0.00 format.
                    if (sisa < 0)
                    {
                        ex = new Exception("Nilai Sumberdana (" + nilsp2d.ToString("#,##0.00") +
                            ") melebihi Sumber Dana RKA (" + nilaisbdana.ToString("#,##0.00") + ") !");
                    }

                }
                catch (Exception)
                {
                }
            }
            return ex;
        }
    }
}
