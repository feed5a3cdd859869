/*
 * Handles the cash budget rows of one unit for code "61" or "62". It loads the twelve monthly
 * rows, seeding them on first view, and checks each month against the monthly totals of the
 * matching accounts. After a save it spreads each matching account's value over the months. View
 * and Update go through the KasControl base using XMLName, while ValidateValue and Update build
 * Raskb-family objects in stages "1" and "3" and Daskb-family objects otherwise, all keyed by
 * Unitkey and Kdtahap. SetLinkKey pushes the unit identity into three list objects kept in
 * session.
 */
using System;
using System.Collections;
using System.Web;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using System.Web.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class KasbControl : KasControl, IDataControlUI, IDataControl
    {
        #region Methods Add Ons
        /// <summary>
        /// Returns the rows for this unit and code. When none exist, it seeds twelve months and
        /// returns the result of a second query.
        /// </summary>
        public IList View(string label)
        {
            IList l = base.View(XMLName, label);
            if (l.Count == 0)
            {
                try
                {
                    // One object is reused for all twelve inserts, and only Kd_bulan and Nilai
                    // change between them. Kdtahap comes from the current stage, not from this
                    // object's own Kdtahap.
                    KasbControl ka = new KasbControl();
                    ka.Unitkey = Unitkey;
                    ka.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                    for (int i = 1; i <= 12; i++)
                    { 
                        ka.Kd_bulan = i;
                        ka.Kode = this.Kode;
                        // Months 3, 6, 9 and 12 get 25 and all other months get 0, so the seeded
                        // year sums to 100.
                        if (i % 3 == 0)
                        {
                            ka.Nilai = 25;
                        }
                        else
                        {
                            ka.Nilai = 0;
                        }
                        ka.Insert("");
                    }
                    l = base.View(XMLName, label);
                }
                catch (Exception e)
                {
                    throw e;
                }
                
            }
            return l;
        }
        #endregion

        #region Methods Overrided

        /// <summary>
        /// Compares this row's Nilai with the same month's total of the account rows whose code
        /// starts with the prefix for Kode: "6.1" for "61" and "6.2" for any other code.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            // In stages "1" and "3" a difference is absorbed by adjusting an account, and the
            // method returns null. In other stages the difference is returned as an exception, not
            // thrown.
            if (TahapControl.GetTahapan(page).Equals("1") || TahapControl.GetTahapan(page).Equals("3"))
            {
                RaskblnbControl rb = new RaskblnbControl();
                rb.Unitkey = Unitkey;
                rb.Kdtahap = Kdtahap;
                rb.Prefix = Kode == "61" ? "6.1" : "6.2";
                rb.Kd_bulan = Kd_bulan;
                decimal tot = UtilityBO.GetTotal("Kas", rb, "Nilai");
                decimal nilai = this.Nilai;
                // A positive sel means this row exceeds the accounts. For example, Nilai 100
                // against a total of 99.50 gives 0.50. Math.Round rounds a midpoint to even, so a
                // gap of exactly 0.005 also rounds to 0.00.
                decimal sel = nilai - tot;
                // Any gap under half a cent counts as zero, in any culture.
                if (Math.Round(sel, 2) != 0)
                {
                    try
                    {
                        RaskbControl r = new RaskbControl();
                        r.Unitkey = Unitkey;
                        r.Kdtahap = Kdtahap;
                        r.Position = Kode == "61" ? "11" : "12";
                        IList l = r.View("All");
                        if (l.Count > 0)
                        {
                            RaskbKasControl rk = new RaskbKasControl();
                            rk.Unitkey = Unitkey;
                            rk.Kdtahap = Kdtahap;
                            // The account is the last element of the "All" list for position "11"
                            // (code "61") or "12" (any other code).
                            rk.Mtgkey = ((RaskbControl)l[l.Count - 1]).Mtgkey;
                            rk.Kd_bulan = this.Kd_bulan;
                            // Loads the stored month row by primary key, so the gap is added to
                            // its existing value rather than replacing it.
                            rk.Load("PK");
                            // The whole gap lands on the last account of its code from the "All" view;
                            // failures here are swallowed.
                            rk.Nilai = rk.Nilai + sel;
                            rk.Update("");
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                DaskblnbControl rb = new DaskblnbControl();
                rb.Unitkey = Unitkey;
                rb.Kdtahap = Kdtahap;
                rb.Prefix = Kode == "61" ? "6.1" : "6.2";
                rb.Kd_bulan = Kd_bulan;
                decimal tot = UtilityBO.GetTotal("Kas", rb, "Nilai");
                decimal nilai = this.Nilai;
                decimal sel = nilai - tot;
                if (Math.Round(sel, 2) != 0)
                {
                    // The difference is printed with digit grouping and exactly two decimals, so
                    // 1234.5 becomes 1,234.50 where the culture groups with commas.
                    return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + sel.ToString("###,##0.00"));
                }
            }
            return null;
        }

        public Exception ValidateTotal(HttpContext page)
        {
            // Sums Nilai over the "All" rows for this object's keys and rejects a year whose total
            // is zero.
            decimal total = UtilityBO.GetTotal("All", this, "Nilai");
            if (total == 0)
            {
                return new Exception("Total rencana anggaran kas tidak boleh sama dengan 0!");
            }
            return null;
        }

        /// <summary>
        /// Saves this row first. The spreading below runs only if that save does not throw, and the
        /// returned count covers only this save.
        /// </summary>
        public int Update(string label)
        {
            int r = 0;
            try
            {
                r += base.Update(XMLName, label);
            }
            catch (Exception e)
            {
                throw e;
            }

            // With malokas "T" and Kdtahap "1", each account under position "11" or "12" whose
            // Kdper matches the code's prefix has its value spread over the months by
            // RaskblnbControl.UpdateBulan. A Kode other than "61" or "62" matches no Kdper, so
            // nothing is spread.
            if (WebsetControl.GetValset(GetAdapter(), "malokas").Equals("T") && Kdtahap.Equals("1"))
            {
                RaskbControl rka = new RaskbControl();
                rka.Unitkey = Unitkey;
                rka.Position = Kode == "61" ? "11" : "12" ;
                rka.Kdtahap = Kdtahap;
                rka.Idxkode = 5;
                rka.Parameter = new BaseParameter();
                IList l = rka.View("All");
                foreach (RaskbControl r0 in l)
                {
                    if ((Kode == "61" && r0.Kdper.StartsWith("6.1")) ||
                        (Kode == "62" && r0.Kdper.StartsWith("6.2")))
                    {
                        RaskblnbControl rb = new RaskblnbControl();
                        rb.Unitkey = r0.Unitkey;
                        rb.Kdtahap = r0.Kdtahap;
                        rb.Mtgkey = r0.Mtgkey;
                        rb.UpdateBulan(r0.Nilai, rka.Position, null);
                    }
                }
            }
            else
            {
                // Every other case spreads the values of the Daskb accounts from the "Kas" view,
                // using the same prefix match.
                DaskbControl d0 = new DaskbControl();
                d0.Unitkey = Unitkey;
                d0.Idxkode = 5;
                d0.Kdtahap = Kdtahap;
                d0.Parameter = new BaseParameter();

                // With malokas "T" and ubahdas "A" the query is narrowed to one fixed account code
                // per Kode. For any other code no filter is added.
                if (WebsetControl.GetValset(GetAdapter(), "malokas").Equals("T") && WebsetControl.GetValset(GetAdapter(), "ubahdas").Equals("A"))
                {
                    if (Kode.Equals("61"))
                    {
                        d0.Parameter.Where = " and dask.kdper = '6.1.1.00.00.99.0.00'";
                    }
                    if (Kode.Equals("62"))
                    {
                        d0.Parameter.Where = " and dask.kdper = '6.2.1.01.02.99.0.00'";
                    }
                } 
                IList l = d0.View("Kas");
                foreach (DaskbControl r0 in l)
                {
                    if ((Kode == "61" && r0.Kdper.StartsWith("6.1")) ||
                        (Kode == "62" && r0.Kdper.StartsWith("6.2")))
                    {
                        DaskblnbControl rb = new DaskblnbControl();
                        rb.Unitkey = r0.Unitkey;
                        rb.Kdtahap = r0.Kdtahap;
                        rb.Mtgkey = r0.Mtgkey;
                        rb.UpdateBulan(r0.Nilai, Kode == "61" ? "11" : "12");
                    }
                }
            }
            return r;
        }

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitleList = "Pendapatan";
            return p;
        }

        public void SetPageKey(HttpContext page)
        {
            // The stage comes from session KDTAHAP. Idxkode 5 is the same value Update uses for
            // its account queries.
            Kdtahap = (String)page.Session["KDTAHAP"];
            Idxkode = 5;
        }

        /// <summary>
        /// Copies this row's unit key, code and name into the three list objects held in session,
        /// then puts fresh detail objects in session. If any of the three session entries is
        /// missing, the exception is caught and every later assignment is skipped.
        /// </summary>
        public void SetLinkKey(HttpContext page, int i)
        {
            try
            {
                KasdControl kas = (KasdControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
                KasrtlControl kasr = (KasrtlControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST2];
                KasbControl kasb = (KasbControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST3];
                kas.Unitkey = this.Unitkey;
                kas.Kdunit = this.Kdunit;
                kas.Nmunit = this.Nmunit;
                kasr.Unitkey = this.Unitkey;
                kasr.Kdunit = this.Kdunit;
                kasr.Nmunit = this.Nmunit;
                kasb.Unitkey = this.Unitkey;
                kasb.Kdunit = this.Kdunit;
                kasb.Nmunit = this.Nmunit;
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new RaskbKasControl();
                page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL2] = new DaskbKasControl();

            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
