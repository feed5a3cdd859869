/*
 * Represents one budget (RKA) expenditure row, keyed by unit, activity, stage and account key, for
 * a CoreNET list-and-entry page. View loads the rows, and in stages 3 and 4 it also fills each
 * row's Nilailalu from the matching stage 2 row. Insert, Update and Delete wrap the base
 * persistence calls with checks: the account must be a detail account, the new amount is compared
 * with amounts already realised or issued, deletion is blocked while detail rows exist, and totals
 * are checked against activity and SKPD ceilings. After a change, Update keeps the monthly
 * RaskblnrControl rows and the KaskegControl month-12 total in step. Web settings read through
 * WebsetControl.GetValset and the session keys KDTAHAP and SESSION_CURRENT_OBJECT decide which
 * branches run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CoreNET.Common.Base;
using CoreNET.Common.UI;


namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Marked Serializable. Update and GetProperties cast objects held in session under
    /// SESSION_CURRENT_OBJECT back to this type.
    /// </summary>
    [Serializable()]
    public class RaskrControl : BaseDataControlUIEntry
    {
        private string _Kdunit;
        private string _Nmunit;

        private string _Unitkey;
        private string _Kdtahap;
        private string _Noperda;
        private string _Noppas;
        /// <summary>
        /// The four date fields start at today's date rather than DateTime.MinValue, so a new
        /// instance already holds a usable date.
        /// </summary>
        private DateTime _Tglhitung = DateTime.Today;
        private DateTime _Tglnk = DateTime.Today;
        private DateTime _Tglperda = DateTime.Today;
        private DateTime _Tglppas = DateTime.Today;
        private string _Uraian;

        private string _Kdper;
        private string _Mtgkey;
        private string _Mtglevel;
        private string _Nmper;
        private string _Nukegunit;

        private string _Idprgrm;
        private string _Nmprgrm;
        private string _Nuprgrm;

        private string _Kdkegunit;
        private string _Nmkegunit;
        private string _Nukeg;
        
        /// <summary>
        /// Nilailalu is filled only by View, for the "All" label in stages 3 and 4, from the stage
        /// "2" row. Nilai is the amount being edited.
        /// </summary>
        private decimal _Nilailalu;
        private decimal _Nilai;

        /// <summary>
        /// SetPageKey sets this to 2, and SetParamReport copies it onto the report object.
        /// </summary>
        private int _Idxkode;
        private string _Opsi;
        private string _Type;

        /// <summary>
        /// This initializer runs on every construction and reads HttpContext.Current.Request, so
        /// creating a RaskrControl outside an HTTP request throws NullReferenceException. This
        /// includes the helper instances created inside View, ValidatePagu, Update and Delete.
        /// </summary>
        private string _UrlRpt = "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] +
                             "&kode=0&graph=&name=rka221&bend=&suffix=";

        private string _Kdunitskpd;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;

        /// <summary>
        /// ValidateValue compares Nilai with these two totals. Nothing in this class computes them.
        /// </summary>
        private decimal _Totdet;
        private decimal _Totbln;

        /// <summary>
        /// FilterClick sets this to 0 when the unit filter is used and to 3 when the activity
        /// filter is used.
        /// </summary>
        private int _Reff;
        private string _Malokas;
        /// <summary>
        /// GetProperties reads this flag only when the "kncrka" setting is "T" and the budget is
        /// already ratified or in the APBD-SK stage.
        /// </summary>
        private bool _KunciTidak;

        #region Attributes

        public string Kdunit
        {
            get { return _Kdunit; } set { _Kdunit = value; }
        }
        public string Nmunit
        {
            get { return _Nmunit; } set { _Nmunit = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; } set { _Unitkey = value; }
        }

        public string Kdtahap
        {
            get { return _Kdtahap; } set { _Kdtahap = value; }
        }

        public string Noperda
        {
            get { return _Noperda; } set { _Noperda = value; }
        }

        public string Noppas
        {
            get { return _Noppas; } set { _Noppas = value; }
        }

        public DateTime Tglhitung
        {
            get { return _Tglhitung; } set { _Tglhitung = value; }
        }

        public DateTime Tglnk
        {
            get { return _Tglnk; } set { _Tglnk = value; }
        }

        public DateTime Tglperda
        {
            get { return _Tglperda; } set { _Tglperda = value; }
        }

        public DateTime Tglppas
        {
            get { return _Tglppas; } set { _Tglppas = value; }
        }

        public string Uraian
        {
            get { return _Uraian; } set { _Uraian = value; }
        }

        public string Kdper
        {
            get { return _Kdper; } set { _Kdper = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; } set { _Mtgkey = value; }
        }

        public string Mtglevel
        {
            get { return _Mtglevel; } set { _Mtglevel = value; }
        }

        public string Nmper
        {
            get { return _Nmper; } set { _Nmper = value; }
        }

        public string Nukegunit
        {
            get { return _Nukegunit; } set { _Nukegunit = value; }
        }

        public string Idprgrm
        {
            get { return _Idprgrm; } set { _Idprgrm = value; }
        }

        public string Nmprgrm
        {
            get { return _Nmprgrm; } set { _Nmprgrm = value; }
        }

        public string Nuprgrm
        {
            get { return _Nuprgrm; } set { _Nuprgrm = value; }
        }

        public string Kdkegunit
        {
            get { return _Kdkegunit; } set { _Kdkegunit = value; }
        }

        public string Nmkegunit
        {
            get { return _Nmkegunit; } set { _Nmkegunit = value; }
        }

        public string Nukeg
        {
            get { return _Nukeg; } set { _Nukeg = value; }
        }

        public decimal Nilailalu
        {
            get { return _Nilailalu; } set { _Nilailalu = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; } set { _Nilai = value; }
        }

        public int Idxkode
        {
            get { return _Idxkode; } set { _Idxkode = value; }
        }

        public string Opsi
        {
            get { return _Opsi; } set { _Opsi = value; }
        }
        public string Type
        {
            get { return _Type; } set { _Type = value; }
        }

        public string Kdunitskpd
        {
            get { return _Kdunitskpd; } set { _Kdunitskpd = value; }
        }
        public string Nmunitskpd
        {
            get { return _Nmunitskpd; } set { _Nmunitskpd = value; }
        }
        public string Unitkeyskpd
        {
            get { return _Unitkeyskpd; } set { _Unitkeyskpd = value; }
        }


        public decimal Totdet
        {
            get { return _Totdet; } set { _Totdet = value; }
        }
        public decimal Totbln
        {
            get { return _Totbln; } set { _Totbln = value; }
        }

        public string UrlRpt
        {
            // The getter rebuilds the URL on each call from Kdtahap and the request "id". Trimmed
            // stage "1" or "2" selects report rka221, and any other stage selects rka221p. For
            // example, Kdtahap " 3 " trims to "3" and gives rka221p. A null Kdtahap throws at
            // Trim.
            get
            {
                if (Kdtahap.Trim() == "1" || Kdtahap.Trim() == "2")
                {
                    return "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] +
                          "&kode=0&graph=&name=rka221&bend=&suffix=";
                }
                else
                {
                    return "PageReport1x0.aspx?id=" + HttpContext.Current.Request["id"] +
                             "&kode=0&graph=&name=rka221p&bend=&suffix=";
                }
            }
            set { _UrlRpt = value; }
        }

        public int Reff
        {
            get { return _Reff; }
            set { _Reff=value; }
        }

        public string Malokas
        {
            get { return _Malokas; }
            set { _Malokas=value; }
        }

        public bool KunciTidak
        {
            get { return _KunciTidak; }
            set { _KunciTidak=value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the base list for the label, with extra work before and after the base call that
        /// depends on settings and on the stage.
        /// </summary>
        public IList View(string label)
        {
            try
            {
                // When the "subunit" setting is "Y", Listdaft is filled with the units under
                // Kdunit. GetProperties later picks grid and page modes from Listdaft's count. Any
                // failure here is ignored and leaves Listdaft as it was.
                if (WebsetControl.GetValset(GetAdapter(), "subunit").Equals("Y"))
                {
                    DaftunitControl daft = new DaftunitControl();
                    daft.Kdunit = this.Kdunit;
                    this.Listdaft = daft.View("Unitkerja");
                }
            }
            catch (Exception ex)
            {
            }
            
            IList listr=null;
            if (Utility49.SESSION_EXP)
            {
                DaftunitControl daft = new DaftunitControl();
                daft.Kdunit = this.Kdunit;
                daft.View("Unitkerja");

                MkegiatanControl kegunit = new MkegiatanControl();
                kegunit.Kdkegunit=this.Kdkegunit;
                kegunit.Load("PK");

                listr=base.View(label);


            }
            else
            {
                listr=base.View(label);
            }
            // For the "All" label in stages "3" and "4", each returned row gets Nilailalu from the
            // stage "2" row with the same unit, activity and account key. This costs one Load per
            // row, so 40 rows mean 40 extra loads. Kdtahap is compared without Trim here, unlike
            // in UrlRpt.
            if (label.Equals("All"))
            {
                if (Kdtahap.Equals("3") || Kdtahap.Equals("4"))
                {
                    for (int i = 0; i < listr.Count; i++)
                    {
                        RaskrControl raskrctr = (RaskrControl) listr[i];

                        RaskrControl raskction = new RaskrControl();
                        raskction.Unitkey = raskrctr.Unitkey;
                        raskction.Kdtahap = "2";
                        raskction.Kdkegunit = raskrctr.Kdkegunit;
                        raskction.Mtgkey = raskrctr.Mtgkey;

                        raskction.Load("PK");

                        raskrctr.Nilailalu = raskction.Nilai;
                    }
                }
            }

            return listr;
        }

        /// <summary>
        /// The sender must be an ImageButton, or the cast throws. "Kdkegunit" does not contain
        /// "Kdunit" as a substring, so at most one branch matches.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                // Changing the unit clears the program and activity selection, because those
                // belong to the previous unit. Reff goes back to 0.
                this.Idprgrm = "";
                this.Nuprgrm = "";
                this.Nmprgrm = "";
                this.Kdkegunit = "";
                this.Nukeg = "";
                this.Nmkegunit = "";
                this.Reff = 0;
            }
            else if (((ImageButton)sender).CommandArgument.Contains("Kdkegunit"))
            {
                this.Reff = 3;
            }
        }

        public void SetPageKey(HttpContext page)
        {
            // KDTAHAP must be a string in session, or the cast throws. Idxkode is fixed at 2 for
            // this page.
            Kdtahap = (string)page.Session["KDTAHAP"];
            Idxkode=2;
        }
        
        public Exception ValidateTotal(HttpContext page)
        {
            Exception ex = null;

            return ex;
        }

        /// <summary>
        /// Reads Unitkey, Kdkegunit and Kdtahap from dc by reflection, so dc's type must expose
        /// those properties as strings. A missing property makes GetProperty return null and the
        /// call throw. The activity ceiling comes from KegunitControl.GetPagu and is passed to the
        /// overload below.
        /// </summary>
        public static Exception ValidatePagu(HttpContext page, IDataControl dc)
        {
            KegunitControl kegunit = new KegunitControl();
            string unitkey = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
            string kdkegunit = (string)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
            string kdtahap=(string)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);
            
            decimal pagu = KegunitControl.GetPagu(page, unitkey, kdkegunit);

            return ValidatePagu(page, dc, pagu);

        }

        /// <summary>
        /// Sums Nilai over the "All" rows for the unit, activity and stage taken from dc, then
        /// compares the sum with pagu. Only a strictly larger total fails: with pagu 100,000,000, a
        /// total of 100,000,000 passes and 100,000,001 fails. An exception raised while reading or
        /// summing is swallowed, and the method returns null.
        /// </summary>
        public static Exception ValidatePagu(HttpContext page, IDataControl dc, decimal pagu)
        {
            
            Exception ex = null;
            try
            {
                string unitkey = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
                string kdkegunit = (string)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
                string kdtahap = (string)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);

                RaskrControl ctrrask = new RaskrControl();
                ctrrask.Unitkey = unitkey;
                ctrrask.Kdtahap = kdtahap;
                ctrrask.Kdkegunit = kdkegunit;

                decimal total =UtilityBO.GetTotal("All",ctrrask ,"Nilai");

                if (total > pagu)
                {
                    // The "#,##0.00" format shows the ceiling with group separators and two
                    // decimals. For example, 1234567.5 becomes 1,234,567.50 under the current
                    // culture's separators.
                    ex = new Exception("Nilai total RKA melebihi pagu kegiatan (" + pagu.ToString("#,##0.00") + ") !");
                }
            }
            catch (Exception exr)
            {

            }


            return ex;
        }

        /// <summary>
        /// Passing n = -1 skips all checks and returns null. Update always passes 1.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == -1)
            {
                return null;
            }

            // The activity ceiling check runs first. The SKPD check below can replace its result,
            // so the caller gets at most one exception.
            Exception ex = ValidatePagu(page, this);
            
            
            // When the "paguskpd" setting is "Y", the stored procedure's first row is read as
            // [pagu, total, remaining]. Only a negative remainder fails. For example, pagu 500,
            // total 520 and remainder -20 produce the SKPD error, and that error then overrides
            // any activity ceiling error.
            if (WebsetControl.GetValset(GetAdapter(), "paguskpd").Equals("Y"))
            {
                //validate bagi Pagu Skpd
                RaskrControl prmctr1 = new RaskrControl();
                prmctr1.Unitkey = Unitkey;
                prmctr1.Kdtahap = Kdtahap;

                IList list1 = prmctr1.ExecSP("ValidatePaguSkpdRask");
                object[] ob = (object[])list1[0];
                decimal pagu = (decimal)ob[0];
                decimal total = (decimal)ob[1];
                decimal sisapagu = (decimal)ob[2];

                if (sisapagu<0)
                {
                    ex = new Exception("Nilai total RKA (" + total.ToString("#,##0.00") +
                                       ") melebihi pagu SKPD (" + pagu.ToString("#,##0.00") + ") !");
                }
            }
            return ex;
        }

        /// <summary>
        /// Runs three checks in order and returns the first failure. Each check has its own try
        /// block, so an exception inside one check does not stop the later ones.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            Exception ex = null;
            try{
                // The amount must equal its detail total. For example, Nilai 1,000,000 against
                // Totdet 999,000 fails here.
                if (Nilai != Totdet)
                {
                    return new Exception("Nilai RKA tidak sama dengan nilai penjabarannya!");
                }
            }
            catch (Exception e)
            {
            }
            try
            {
                // When the "validreceh" setting is "Y", the amount must be a whole multiple of
                // 1000. For example, 1,500,250 % 1000 = 250, which is greater than 0 and is
                // rejected, while 1,500,000 passes.
                if (WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                {
                    if (Nilai % 1000 > 0)
                    {
                        return new Exception("Nilai tidak boleh mengandung receh (angka kurang dari 1000)");
                    }
                }
            }
            catch (Exception exs)
            {
            }
            try
            {
                // Last, the amount must equal the total of its monthly cash plan (Totbln).
                if (Nilai != Totbln)
                {
                    return new Exception("Nilai RKA tidak sama dengan nilai anggaran kasnya!", ex);
                }
            }
            catch (Exception e)
            {
            }
            
                
            return ex;
        }

        /// <summary>
        /// Parameter.Key is expected to look like "&lt;account key&gt;-&lt;type&gt;". Empty parts
        /// are removed, so "1234-D" and "1234--D" both give ["1234", "D"] and set Mtgkey to "1234".
        /// A type other than "D", such as "1234-H", is rejected with an error. A key without a dash
        /// leaves one element, and keys[1] then throws IndexOutOfRangeException.
        /// </summary>
        public void Insert(string label)
        {
            string[] keys;
            keys = Parameter.Key.Split(new Char[] {'-'}, StringSplitOptions.RemoveEmptyEntries);
            if (keys[1].Trim().Equals("D"))
            {
                this.Mtgkey = keys[0];
                // The row is inserted first, then its monthly rows through the "Bulan" statement,
                // because the monthly rows belong to the row just created.
                base.Insert(label);
                base.Insert("Bulan");
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
        }

        /// <summary>
        /// Saves the edited amount, then updates the monthly cash plan according to the "malokas"
        /// setting and the stage. Validation failures either restore the previous amount from the
        /// session copy or leave the new amount saved, depending on the "pagustrict" setting, and
        /// are then thrown to the caller.
        /// </summary>
        public int Update(string label)
        {
            int result = 1;
            
            if (result == 1)
            {
                int resultr = 0;
                // In stage "3", users without super-user rights must pass realisation checks
                // before anything is saved.
                if (Kdtahap == "3" && !base.AllowSuperUser)
                {
                    RaskrControl ctrask = new RaskrControl();
                    ctrask.Unitkey = this.Unitkey.Trim();
                    ctrask.Kdper = this.Kdper.Trim();
                    ctrask.Kdkegunit = this.Kdkegunit.Trim();
                    ctrask.Kdtahap = this.Kdtahap.Trim();
                    // If column 2 of the first result row is negative, Nilai is set back to the
                    // session copy's value and rewritten before the exception is thrown. The
                    // stored row therefore keeps its earlier amount.
                    IList li= ExecSP("VALIDATIONRKAREALIASASI_REK");
                    if (li.Count > 0)
                    {
                        object[] obrealias = (Object[])li[0];
                        decimal realias_tot= (decimal)obrealias[2];

                        if (realias_tot<0)
                        {
                            RaskrControl raskrNow = (RaskrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                            Nilai = raskrNow.Nilai;
                            resultr=base.Update(label);
                            throw new Exception("Nilai Rekening melebihi nilai yang sudah direalisasikan!");
                            
                        }
                    }


                    // With "rkalra" set to "1", the new amount may not fall below the final
                    // balance (Soakhir) loaded from SaldolrarControl's "Rek" row. The error
                    // message also reports the prognosis. This test is a separate if, but only one
                    // "rkalra" value can match, so at most one of the three checks runs.
                    if (WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("1"))
                    {
                        SaldolrarControl ctrSaldo = new SaldolrarControl();
                        ctrSaldo.Unitkey = Unitkey;
                        ctrSaldo.Kdkegunit = Kdkegunit;
                        ctrSaldo.Mtgkey = Mtgkey;
                        
                        ctrSaldo.Load("Rek");

                        if (Nilai < ctrSaldo.Soakhir)
                        {
                            throw new Exception("Nilai RKA kurang dari yang sudah direalisasikan/LRA (" +
                                                ctrSaldo.Soakhir.ToString("#,##0.00") + "); Prognosis = " +
                                                ctrSaldo.Nprognosis.ToString("#,##0.00"));
                        }
                    }
                    if (WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("2"))
                    {
                        // With "rkalra" set to "2" or "3", the first list element is cast straight
                        // to decimal rather than to an object[] row. The amount may not be lower
                        // than the SPD or SP2D value already issued.
                        IList list = ExecSP("ValidateRaskRFromSPD");
                        if (list.Count > 0)
                        {
                            decimal nilaispd = (decimal)list[0];
                            if (Nilai < nilaispd)
                            {
                                throw new Exception("Nilai RKA kurang dari SPD yang sudah diterbitkan (" +
                                                    nilaispd.ToString("#,##0.00") + ")");
                            }
                            
                        }
                    }
                    else if (WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("3"))
                    {
                        IList list = ExecSP("ValidateRaskRBySP2D");
                        if (list.Count > 0)
                        {
                            decimal nilaisp2d= (decimal)list[0];
                            if (Nilai < nilaisp2d)
                            {
                                throw new Exception("Nilai RKA kurang dari SP2D yang sudah diterbitkan (" +
                                                    nilaisp2d.ToString("#,##0.00") + ")");
                            }
                            
                        }
                    }

                }

                // The monthly-row control shares the four key fields with this row and gets a
                // fresh BaseParameter, so no leftover parameter state carries into its calls.
                RaskblnrControl blnctr = new RaskblnrControl();

                blnctr.Parameter = new BaseParameter();

                blnctr.Unitkey = Unitkey;
                blnctr.Kdkegunit = Kdkegunit;
                blnctr.Kdtahap = Kdtahap;
                blnctr.Mtgkey = Mtgkey;

                // The automatic spreading path runs when "malokas" is "B" or the stage is "3" or
                // "4". The "T" branch is reached only when neither condition holds.
                if (WebsetControl.GetValset(GetAdapter(), "malokas") == "B" ||
                    Kdtahap == "3" || Kdtahap == "4")
                {
                    RaskrControl curraskr = (RaskrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    // If the stored or the new amount is zero, the whole amount is spread again
                    // over twelve identical Pecahan(1, 12) entries. For example, going from 0 to
                    // 12,000,000 replaces the full monthly plan.
                    if (curraskr.Nilai == 0 || Nilai == 0)
                    {
                        result = base.Update(label);

                        // When "pagustrict" is not "T", a ceiling error restores the session
                        // copy's amount, saves it, and throws before the months are touched. In
                        // strict mode the new amount stays saved and the months are spread, and
                        // only then is the same error thrown at the end.
                        bool bstrict = WebsetControl.GetValset(GetAdapter(), "pagustrict").Equals("T");
                        Exception validateNilai = ValidateTotal(GetAdapter(), 1);
                        if (validateNilai != null)
                        {
                            if (!bstrict)
                            {
                                Nilai = curraskr.Nilai;
                                result = base.Update(label);
                                throw validateNilai;
                            }
                            
                        }

                        blnctr.UpdateBulan(Nilai, new Pecahan[] { new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12), new Pecahan(1, (decimal)12) });
                        if (validateNilai != null)
                        {
                            throw validateNilai;    
                        }
                    }
                    else
                    {
                        // Only the difference is booked, and it goes into month 12. For example,
                        // going from 10,000,000 to 12,500,000 adds 2,500,000 to December. A cut of
                        // 3,000,000 when month 12 holds 2,000,000 gives -1,000,000, which fails
                        // the check below, so nothing is saved.
                        decimal updatedNilai = Nilai - curraskr.Nilai;

                        blnctr.Kd_bulan = 12;
                        blnctr.Load("PK");
                        blnctr.Nilai += updatedNilai;

                        if (blnctr.Nilai >= 0)
                        {
                            result = base.Update(label);

                            bool bstrict = WebsetControl.GetValset(GetAdapter(), "pagustrict").Equals("T");
                            Exception validateNilai = ValidateTotal(GetAdapter(), 1);
                            if (validateNilai != null)
                            {
                                if (!bstrict)
                                {
                                    Nilai = curraskr.Nilai;
                                    result = base.Update(label);
                                    throw validateNilai;
                                }
                            }

                            blnctr.Update("");


                            // After month 12 is updated, the "Kas" total of the monthly rows is
                            // written into the activity's month-12 KaskegControl row. That row's
                            // stage comes from TahapControl.GetTahapan, not from this row's
                            // Kdtahap.
                            decimal totalRen = 0;
                            
                            totalRen = UtilityBO.GetTotal("Kas", (IDataControl)blnctr, "Nilai");



                            KaskegControl kas = new KaskegControl();
                            kas.Unitkey = Unitkey;
                            kas.Kdkegunit = Kdkegunit;
                            kas.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                            kas.Kd_bulan = 12;
                            kas.Nilai = totalRen;

                            kas.Update("");

                            if (validateNilai != null)
                            {
                                throw validateNilai;
                            }
                            
                        }
                        else
                        {
                            
                            throw new Exception(
                                "Pertambahan/pengurangan akan dimasukkan pada anggaran kas periode terakhir. Sesuaikan terlebih dahulu anggaran kas periode terakhir agar memenuhi pengurangan!");
                        }
                    }
                }
                else if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    // With "malokas" set to "T", the amount is saved and spread again through
                    // UpdateBulan(Nilai, null). If the row does not have exactly 12 monthly rows,
                    // those rows are deleted and inserted again before spreading, so the spread
                    // always has a full year to work on.
                    result = base.Update(label);

                    bool bstrict = WebsetControl.GetValset(GetAdapter(), "pagustrict").Equals("T");
                    Exception validateNilai = ValidateTotal(GetAdapter(), 1);
                    if (validateNilai != null)
                    {
                        if (!bstrict)
                        {
                            RaskrControl currentRask=(RaskrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                            Nilai = currentRask.Nilai;
                            result = base.Update(label);
                            throw validateNilai;
                        }
                    }

                    IList blns = blnctr.View("All");
                    if (blns.Count != 12)
                    {
                        blnctr.Delete("All");
                        base.Insert("Bulan");
                    }

                    blnctr.UpdateBulan(Nilai, null);

                    
                }
                else
                {

                    // Any other "malokas" value ends with this message, and the monthly plan is
                    // not touched.
                    throw new Exception(
                        "Update RKA berhasil, tetapi rencana anggaran kas harus diedit secara manual karena setingan Update Tidak Otomatis!");
                }
                return result;
            }
            else
            {

                int isValid = 0;
                decimal nilkeg = 0;
                decimal nilrek = 0;
                
                try
                {

                    RaskrControl tmprek = new RaskrControl();
                    tmprek.Kdtahap = Kdtahap;
                    tmprek.Unitkey = Unitkey;
                    tmprek.Kdkegunit = Kdkegunit;
                    tmprek.Mtgkey = Mtgkey;
                    tmprek.Nilai = Nilai;
                    tmprek.Malokas = WebsetControl.GetValset(GetAdapter(), "malokas");

                    IList lirask = tmprek.ExecSP("UpRASKR");
                    Object[] ob = (Object[])lirask[0];
                    isValid = (int)ob[0];
                    nilkeg = (decimal)ob[1];
                    nilrek = (decimal)ob[2];
                    decimal paguskpd = (decimal)ob[3];
                }
                catch (Exception ex)
                {

                }

                if (isValid == 1)
                {
                    string exs = "Nilai total RKA (" + nilrek.ToString("#,##0.00") +
                                 ") melebihi pagu Kegiatan (" + nilkeg.ToString("#,##0.00") + ") !";
                    throw new Exception(exs);
                }
                    throw new Exception("Nilai RKA berhasil disimpan");
                   

            }
        }

        /// <summary>
        /// Deletion is allowed only when the row has no detail rows and nothing has been realised
        /// against it. The monthly rows are removed before the row itself.
        /// </summary>
        public int Delete(string label)
        {

            bool boleh = true;

            try
            {
                // Detail rows are looked up with Reff 4 under the same four keys. Any detail row
                // refuses the delete.
                RaskdetrControl ctrdet = new RaskdetrControl();
                ctrdet.Unitkey = this.Unitkey;
                ctrdet.Kdtahap = this.Kdtahap;
                ctrdet.Mtgkey = this.Mtgkey;
                ctrdet.Kdkegunit=this.Kdkegunit;
                ctrdet.Reff = 4;

                IList details = ctrdet.View("All");
                if (details.Count == 0)
                {
                    RaskblnrControl raskblnr = new RaskblnrControl();
                    raskblnr.Unitkey = Unitkey;
                    raskblnr.Kdtahap = Kdtahap;
                    raskblnr.Mtgkey = Mtgkey;
                    raskblnr.Kdkegunit = Kdkegunit;


                    RaskrControl ctrask = new RaskrControl();
                    ctrask.Unitkey = this.Unitkey.Trim();
                    ctrask.Kdper = this.Kdper.Trim();
                    ctrask.Kdkegunit = this.Kdkegunit.Trim();
                    ctrask.Kdtahap = this.Kdtahap.Trim();
                    // A positive value in column 1 of the first result row means the account has
                    // been realised.
                    IList li = ExecSP("VALIDATIONRKAREALIASASI_REK");
                    if (li.Count > 0)
                    {
                        object[] obrealias = (Object[])li[0];
                        decimal realias_der = (decimal)obrealias[1];

                        if (realias_der > 0)
                        {
                            boleh = false;
                            throw new Exception("Rekening ini sudah direalisasikan!");
                        }
                    }
                    // The monthly rows go only after the realisation check has passed.
                    raskblnr.Delete("All");

                }
                else
                {
                    boleh = false;
                }
            }
            catch (Exception)
            {
                // Every refusal ends in the same exception below: existing details, a realised
                // account, or any failure along the way. That exception's text speaks only of
                // detail rows being present.
                boleh = false;
            }
            
                
            if (boleh)
            {
                return base.Delete(label);
            }
            else
            {
                throw new Exception("RKA Penjabaran tidak kosong. Hapus dibatalkan!");
            }

        }



        public IProperties GetProperties()
        {
            // Builds the page settings on top of the base ones. Load uses the "PK" statement and
            // the list uses "All".
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitlePage = "RKA - Belanja";
            prop.TitleList = "Belanja";

            prop.TitleFilter = "Program Unit";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian" };

            // The four primary keys match the keys View's stage-2 lookup and Delete use. Kdper,
            // Nmper and Nilailalu are also shown but cannot be edited.
            prop.PrimaryKeys = new string[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdkegunit" };
            prop.ReadOnlyFields = new string[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Nilailalu", "Kdkegunit" };

            prop.WidthForm = "80%";
            prop.PageSize = 20;
            // With "kncrka" set to "T", a budget that is ratified or in the APBD-SK stage takes
            // its modes from KunciTidak. When KunciTidak is false, the grid and page use
            // GridMode.All with PageMode.Show. Otherwise they use GridMode.None with
            // PageMode.Edit.
            if (WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
            {
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || Talteno.Valid49.BO.RkasahControl.IsSah(Unitkey,GetAdapter()))
                {
                    if (!KunciTidak)
                    {
                        prop.ModeGrid = GridMode.All;
                        prop.ModePage = PageMode.Show;
                    }
                    else
                    {
                        prop.ModeGrid = GridMode.None;
                        prop.ModePage = PageMode.Edit;
                    }
                }
                else
                {
                    prop.ModeGrid = GridMode.All;
                    prop.ModePage = PageMode.Show;
                }
            }
            else if (GetAdapter().Session["KDTAHAP"].Equals("2") || 
                GetAdapter().Session["KDTAHAP"].Equals("4"))
            {
                // Without "kncrka", session stage "2" or "4" selects GridMode.None with
                // PageMode.Edit. This test compares against KDTAHAP in session, so a missing key
                // throws.
                prop.ModeGrid = GridMode.None;
                prop.ModePage = PageMode.Edit;
            }
            else if (TahapsahControl.IsAPBDSK(GetAdapter()) || Talteno.Valid49.BO.RkasahControl.IsSah(Unitkey,GetAdapter()))
            {
                prop.ModeGrid = GridMode.None;
                prop.ModePage = PageMode.Edit;
            }
            else
            {
                // When Listdaft is null, because View did not fill it, the grid and page modes
                // keep their base values.
                if (Listdaft != null)
                {
                    if (Listdaft.Count == 0)
                    {
                        prop.ModeGrid = GridMode.All;
                        prop.ModePage = PageMode.Show;
                    }
                    else
                    {
                        prop.ModeGrid = GridMode.None;
                        prop.ModePage = PageMode.Edit;
                    }
                }
            }

            prop.Footers = new int[] { 0, 2, 1, 1 };

            // The "treerek" setting chooses both the entry layout and Opsi: "H" with the table
            // layout, or "D" with the view layout.
            if (WebsetControl.GetValset(GetAdapter(), "treerek").Equals("Y"))
            {
                Opsi = "H";
                prop.EntryStyle = CoreNET.Common.UI.ViewListProperties.EntryLayoutTable;
            }
            else
            {
                Opsi = "D";
                prop.EntryStyle = CoreNET.Common.UI.ViewListProperties.EntryLayoutView;
            }

            string tahap = TahapControl.GetTahapan(GetAdapter()).Trim();
            
            // ValidatedCol moves from 3 to 4 in stages "3" and "4", in step with the extra "Jumlah
            // Sebelumnya" column that GetColumns inserts for those stage codes before "Jumlah".
            if (tahap == "3" || tahap=="4")
            {
                prop.ValidatedCol = 4;
            }
            else
            {
                prop.ValidatedCol = 3;
            }
            

            return prop;
        }

        
        /// <summary>
        /// Builds three columns, or four in session stage "3" or "4". The decimal columns use width
        /// 15. The code column is a link column.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection datas = new DataControlFieldCollection();

            datas.Add(Fields.GetLinkBoundField("Kdper=Kode"));
            datas.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            if (GetAdapter().Session["KDTAHAP"].Equals("3") ||  GetAdapter().Session["KDTAHAP"].Equals("4"))
            {
                datas.Add(Fields.GetTextBoundField("Nilailalu=Jumlah Sebelumnya", typeof(decimal),15));
            }
            datas.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return datas;

        }

        /// <summary>
        /// Copies the row's unit, activity and stage fields onto the report object held in session.
        /// That object must expose every property named here. Hal starts at page 1.
        /// </summary>
        public void SetParamReport()
        {
            IDataControl curctr = (IDataControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
            curctr.GetProperty("Unitkey").SetValue(curctr, Unitkey, null);
            curctr.GetProperty("Kdunit").SetValue(curctr, Kdunit, null);
            curctr.GetProperty("Nmunit").SetValue(curctr, Nmunit, null);
            curctr.GetProperty("Kdkegunit").SetValue(curctr, Kdkegunit, null);
            curctr.GetProperty("Nukeg").SetValue(curctr, Nukeg, null);
            curctr.GetProperty("Nmkegunit").SetValue(curctr, Nmkegunit, null);
            curctr.GetProperty("Idxkode").SetValue(curctr, Idxkode, null);
            curctr.GetProperty("Kdtahap").SetValue(curctr, Kdtahap, null);
            curctr.GetProperty("Hal").SetValue(curctr,1, null);
        }

        /// <summary>
        /// Acts only when dc's type name contains "Kegunit". Any failure inside is swallowed, so dc
        /// may end up partly filled.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl user = (WebuserControl) GetAdapter().Session["DataUser"];

                    UserkegControl ctrkeg = new UserkegControl();
                    ctrkeg.Userid = user.Userid.Trim();

                    ctrkeg.Load("PK");


                    string userid = user.Userid.Trim();
                    string user_unit = ctrkeg.Unituserid;
                    if (user_unit == null)
                    {
                        user_unit = "";
                    }

                                  
                    // When "userkeg" is "Y" and the user's group is not "1", the activity lookup
                    // is narrowed to this user and the user's unit. Otherwise both filters are set
                    // to empty strings. A null Unituserid becomes "" first.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && user.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, user_unit, null);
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
            catch (Exception ex)
            {
            }


        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow rows = new HashTableofParameterRow();

            // The unit lookup comes first, then the activity tree lookup. Both refresh the page
            // when changed.
            rows.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this,false).SetAllowRefresh(true));
            
            if (Util.Option.Mode == 4)
                rows.Add(Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            else
                rows.Add(Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));

            return rows;

        }

        public void SetFilterKey(BaseBO bo)
        {
            // The comparison checks for the exact type, so a subclass of KegunitControl is
            // ignored. After the base call, the unit, stage and activity are copied from the
            // chosen activity.
            if (bo.GetType() == typeof(KegunitControl))
            {
                base.SetFilterKey(bo);

                KegunitControl kegFilter = (KegunitControl)bo;
                Unitkey = kegFilter.Unitkey;
                Kdtahap = kegFilter.Kdtahap;
                Kdkegunit = kegFilter.Kdkegunit;
            }
        }


        public void LoadData()
        {
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow rows = new HashTableofParameterRow();

            
            // The four entry boxes are all required. They are ordered 1 to 4 and cover the stage,
            // account key, amount and unit.
            rows.Add(new ParameterRowTextBox(page, this, "Kdtahap", true, ValidationType.NotNull), 1);
            rows.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, ValidationType.NotNull), 2);
            rows.Add(new ParameterRowTextBox(page, this, "Nilai", true, ValidationType.NotNull), 3);
            rows.Add(new ParameterRowTextBox(page, this, "Unitkey", true, ValidationType.NotNull), 4);

            return rows;
        }

        public string GetHint(string id)
        {
            // The hint lookup is keyed by this control, the field id and the request's "id"
            // parameter.
            return Hints.GetHint((IDataControl)this, id, GetAdapter().Request["id"]);
        }

        #endregion
    }
}
