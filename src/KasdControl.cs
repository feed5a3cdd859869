/*
 * Handles the monthly cash plan for one unit and stage, one row per Kd_bulan from 1 to 12. View
 * creates the twelve rows on first access. ValidateValue compares a month's value with the sum of
 * that month's per-account rows. In stages "1" and "3" it absorbs any gap into one account row,
 * and in other stages it reports the gap. Update saves the row and then calls UpdateBulan for each
 * account, so the per-account monthly rows follow the new plan. SetLinkKey passes the selected
 * unit on to the three list objects kept in session.
 */
namespace Talteno.Valid49.BO   ///valid49/BO/kasd.cs
{
    using System;
    using System.Collections;
    using CoreNET.Common.Base;
    using System.Web.UI.WebControls;
    using CoreNET.Common.UI;
    using System.Web;

    [Serializable]
    public class KasdControl : KasControl, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
    {
        public System.Collections.IList View(string label)
        {
            // Reads through the statement named by XMLName, so subclasses that set it read the
            // same data.
            System.Collections.IList Lists = base.View(XMLName, label);
            if (Lists.Count == 0)
            {
                try
                {
                    // One instance is reused for all twelve inserts, with Kd_bulan and Nilai
                    // changed on each pass. Its stage comes from TahapControl, not from this row.
                    KasdControl cKasd = new KasdControl();
                    cKasd.Unitkey = this.Unitkey;
                    cKasd.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
                    for (int i = 1; i <= 12; i++)
                    {
                        cKasd.Kd_bulan = i;
                        // Months 3, 6, 9 and 12 get 25 and the rest get 0, so the seeded plan sums
                        // to 100.
                        if (i % 3 == 0)
                        {
                            cKasd.Nilai = 25;
                        }
                        else
                        {
                            cKasd.Nilai = 0;
                        }
                        cKasd.Insert("");
                    }
                    // Read again so the newly inserted rows are returned. If seeding fails, the
                    // error is caught and the empty list is returned.
                    Lists = base.View(XMLName, label);
                }
                catch (Exception eX) { }
            }
            return Lists;
        }

        public System.Exception ValidateValue(System.Web.HttpContext page)
        {
            // The stage is read through TahapControl from the page, not from this row's Kdtahap.
            if ((TahapControl.GetTahapan(page).Equals("1") || (TahapControl.GetTahapan(page).Equals("3"))))
            {
                RaskblndControl cRaskblnd = new RaskblndControl();
                cRaskblnd.Unitkey = this.Unitkey;
                cRaskblnd.Kdtahap = this.Kdtahap;
                cRaskblnd.Kd_bulan = this.Kd_bulan;
                // Sums the per-account rows for this unit, stage and month through the "Kas"
                // statement.
                decimal nTotal = UtilityBO.GetTotal("Kas", cRaskblnd, "Nilai");

                decimal nNilai = this.Nilai;
                decimal nSelisih = nNilai - nTotal;
                // Any gap under half a cent counts as zero, in any culture.
                if (Math.Round(nSelisih, 2) != 0)
                {
                    try
                    {
                        RaskdControl cRaskd = new RaskdControl();
                        cRaskd.Unitkey = this.Unitkey;
                        cRaskd.Kdtahap = this.Kdtahap;

                        // The gap goes to the last item of the Raskd "All" list. For example, a
                        // Nilai of 1,000 against an account total of 990 adds 10 to that item's
                        // month row, and the method still returns null.
                        IList lRaskds = cRaskd.View("All");
                        if (lRaskds.Count > 0)
                        {
                            RaskdKasControl cRaskdKas = new RaskdKasControl();
                            cRaskdKas.Unitkey = this.Unitkey;
                            cRaskdKas.Kdtahap = this.Kdtahap;
                            cRaskdKas.Mtgkey = ((RaskdControl)lRaskds[lRaskds.Count - 1]).Mtgkey;
                            cRaskdKas.Kd_bulan = this.Kd_bulan;
                            cRaskdKas.Load("PK");

                            cRaskdKas.Nilai = cRaskdKas.Nilai + nSelisih;
                            cRaskdKas.Update("");
                        }
                    }
                    catch (Exception eX) { }
                }
            }
            else
            {
                DaskblndControl cDaskblnd = new DaskblndControl();
                cDaskblnd.Unitkey = this.Unitkey;
                cDaskblnd.Kdtahap = this.Kdtahap;
                cDaskblnd.Kd_bulan = this.Kd_bulan;
                decimal nTotal = UtilityBO.GetTotal("Kas", cDaskblnd, "Nilai");

                decimal nNilai = this.Nilai;
                decimal nSelisih = nNilai - nTotal;
                if (Math.Round(nSelisih, 2) != 0)
                {
                    // The gap is formatted with group separators and two decimals, for example
                    // 1234.5 becomes 1,234.50 under an English culture.
                    return new Exception("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih " + nSelisih.ToString("###,##0.00"));
                }
            }
            return null;
        }

        /// <summary>
        /// Sums all rows of this key through the "All" statement. Only an exact total of zero is
        /// rejected, so a negative total passes.
        /// </summary>
        public System.Exception ValidateTotal(System.Web.HttpContext page)
        {
            decimal nTotalKas = UtilityBO.GetTotal("All", this, "Nilai");
            if (nTotalKas == 0)
            {
                return new Exception("Total rencana anggaran kas tidak boleh sama dengan 0!");
            }
            return null;
        }

        public int Update(string label)
        {
            int recordAffected = 0;
            try
            {
                // The base update uses this row's XMLName statements.
                recordAffected = recordAffected + base.Update(XMLName, label);
            }
            catch (Exception eX)
            {
                throw eX;
            }
            
            //update RASK Anggaran kas Bulan
            if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
            {
                // The per-account rows from RaskdControl are recomputed only when the "malokas"
                // setting is "T" and this row's stage is "1". Each account passes its own Nilai to
                // UpdateBulan.
                if (this.Kdtahap == "1")
                {
                    RaskdControl cRaskd = new RaskdControl();
                    cRaskd.Unitkey = this.Unitkey;
                    cRaskd.Kdtahap = this.Kdtahap;
                    cRaskd.Parameter = new CoreNET.Common.Base.BaseParameter();
                    IList aLists = cRaskd.View("All");
                    foreach (RaskdControl cList in aLists)
                    {
                        RaskblndControl cRaskblnd = new RaskblndControl();
                        cRaskblnd.Unitkey = cList.Unitkey;
                        cRaskblnd.Kdtahap = cList.Kdtahap;
                        cRaskblnd.Mtgkey = cList.Mtgkey;
                        cRaskblnd.UpdateBulan(cList.Nilai, null);
                    }
                }
            }

            // This pass runs on every update, whatever the setting: each account listed by the
            // "Kas" statement passes its Nilai to DaskblndControl.UpdateBulan.
            DaskdControl cDaskd = new DaskdControl();
            cDaskd.Unitkey = this.Unitkey;
            cDaskd.Kdtahap = this.Kdtahap;
            cDaskd.Parameter = new BaseParameter();
            IList aList = cDaskd.View("Kas");
            foreach (DaskdControl cDaskdCurrent in aList)
            {
                DaskblndControl cDaskblnd = new DaskblndControl();
                cDaskblnd.Unitkey = cDaskdCurrent.Unitkey;
                cDaskblnd.Kdtahap = cDaskdCurrent.Kdtahap;
                cDaskblnd.Mtgkey = cDaskdCurrent.Mtgkey;
                cDaskblnd.UpdateBulan(cDaskdCurrent.Nilai);
            }
            return recordAffected;
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitleList = "Pendapatan";
            properties.ModeEntry = 2;
            return properties;
        }

        public void SetPageKey(System.Web.HttpContext page)
        {
            // Kdtahap is read from the session key "KDTAHAP", and Idxkode is set to 1.
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Idxkode = 1;
        }

        public void SetLinkKey(System.Web.HttpContext page, int i)
        {
            try
            {
                // All three session slots must hold objects of these exact types. A missing or
                // mismatched object raises an error that is caught, and any assignments made
                // before it stay in place.
                KasdControl Control = (KasdControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
                KasrtlControl Control1 = (KasrtlControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST2];
                KasbControl Control2 = (KasbControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST3];

                Control.Unitkey = Unitkey;
                Control.Kdunit = Kdunit;
                Control.Nmunit = Nmunit;

                Control1.Unitkey = Unitkey;
                Control1.Kdunit = Kdunit;
                Control1.Nmunit = Nmunit;

                Control2.Unitkey = Unitkey;
                Control2.Kdunit = Kdunit;
                Control2.Nmunit = Nmunit;
            }
            catch (Exception eX)
            {
            }
        }

    }
}
