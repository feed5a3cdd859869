/*
 * Seeds a unit's budget accounts and their monthly spreads directly through Sql, saves plan months
 * or quarters through Host at a chosen stage, and reads the stored months back. Plan builds the
 * unit-level case (a revenue account, an indirect-spending account and 6.1 and 6.2 financing
 * accounts), and Activity builds the activity case. Save only prefixes the stage. A disagreeing
 * save comes back as Gap followed by the plan value minus the accounts' value. In the RKA stages,
 * or in the DPA's own month lines, the stored months are rewritten instead. Each test takes its
 * own unit prefix, CP1 to CP6.
 */
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>A unit's cash plans (Kasd revenue, Kasrtl indirect spending, Kasb financing): a month saved through the kind's own map, checked against its accounts (RKA, stages 1 and 3) or its DPA lines (stage 2) and spread again over their months; an activity's plan (Kaskeg) by month and quarter, the DPA lines' months that refresh the plans, and the Kas tabs under a month.</summary>
    public class CashPlanTests
    {
        /// <summary>
        /// Refusals are this text plus the difference, plan minus accounts. A March plan of 350
        /// against accounts of 300 gives 50.00, and an activity quarter of 200 against an account
        /// quarter of 300 gives -100.00.
        /// </summary>
        const string Gap = "Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih ";

        /// <summary>
        /// A revenue, an indirect-spending, a 6.1 and a 6.2 financing account of 1,200 each, 300 a quarter in its last
        /// month, in the RKA of stages 1 and 3 and the DPA of stage 2; the unit's three cash plans at 0 in stages 1 to 3.
        /// </summary>
        static void Plan(string u, int n)
        {
            // Each account totals 1,200 as four quarters of 300 in months 3, 6, 9 and 12. RKA rows
            // sit in stages 1 and 3, and DPA rows sit in stage 2 under the headers u1, u3 and u5.
            // The plans start at 0 in every month of stages 1 to 3, and kasb has one set for kode
            // 61 and one for 62. n fills a digit of every code, so n = 3 gives 4.3.6.03.01. for
            // revenue.
            Sql.Run(string.Format(@"INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('{0}', '7.0{1}.02.', 'Dinas {0}', '3', 'D');
              INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('{0}D', '4.3.6.0{1}.01.', 'Retribusi', '5', 'D');
              INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('{0}R', '5.1.6.0{1}.01.', 'Gaji', '5', 'D');
              INSERT INTO matangb (mtgkey, kdper, nmper, mtglevel, type) VALUES ('{0}B1', '6.1.6.0{1}.01.', 'SiLPA', '5', 'D'), ('{0}B2', '6.2.6.0{1}.01.', 'Modal', '5', 'D');
              INSERT INTO skdask (unitkey, idxdask, kdtahap, idxkode) VALUES ('{0}', '{0}1', '2', 1), ('{0}', '{0}3', '2', 3), ('{0}', '{0}5', '2', 5);
              INSERT INTO raskd SELECT '{0}', t, '{0}D', 1200 FROM unnest(ARRAY['1','3']) t;
              INSERT INTO raskrtl SELECT '{0}', t, '{0}R', 1200 FROM unnest(ARRAY['1','3']) t;
              INSERT INTO raskb SELECT '{0}', t, m, 1200 FROM unnest(ARRAY['1','3']) t, unnest(ARRAY['{0}B1','{0}B2']) m;
              INSERT INTO daskd VALUES ('{0}', '2', '{0}1', '{0}D', 1200); INSERT INTO daskrtl VALUES ('{0}', '2', '{0}3', '{0}R', 1200);
              INSERT INTO daskb SELECT '{0}', '2', '{0}5', m, 1200 FROM unnest(ARRAY['{0}B1','{0}B2']) m;
              INSERT INTO raskblnd SELECT '{0}', t, '{0}D', g, CASE WHEN g % 3 = 0 THEN 300 ELSE 0 END FROM unnest(ARRAY['1','3']) t, generate_series(1, 12) g;
              INSERT INTO raskblnrtl SELECT '{0}', t, '{0}R', g, CASE WHEN g % 3 = 0 THEN 300 ELSE 0 END FROM unnest(ARRAY['1','3']) t, generate_series(1, 12) g;
              INSERT INTO raskblnb SELECT '{0}', t, m, g, CASE WHEN g % 3 = 0 THEN 300 ELSE 0 END FROM unnest(ARRAY['1','3']) t, unnest(ARRAY['{0}B1','{0}B2']) m, generate_series(1, 12) g;
              INSERT INTO daskblnd SELECT '{0}', '2', '{0}1', '{0}D', g, CASE WHEN g % 3 = 0 THEN 300 ELSE 0 END FROM generate_series(1, 12) g;
              INSERT INTO daskblnrtl SELECT '{0}', '2', '{0}3', '{0}R', g, CASE WHEN g % 3 = 0 THEN 300 ELSE 0 END FROM generate_series(1, 12) g;
              INSERT INTO daskblnb SELECT '{0}', '2', '{0}5', m, g, CASE WHEN g % 3 = 0 THEN 300 ELSE 0 END FROM unnest(ARRAY['{0}B1','{0}B2']) m, generate_series(1, 12) g;
              INSERT INTO kasd SELECT '{0}', t, g, 0 FROM unnest(ARRAY['1','2','3']) t, generate_series(1, 12) g;
              INSERT INTO kasrtl SELECT '{0}', t, g, 0 FROM unnest(ARRAY['1','2','3']) t, generate_series(1, 12) g;
              INSERT INTO kasb SELECT '{0}', t, k, g, 0 FROM unnest(ARRAY['1','2','3']) t, unnest(ARRAY['61','62']) k, generate_series(1, 12) g", u, n));
        }

        /// <summary>
        /// An activity of ceiling 5,000 with two accounts of 1,200, 100 a month each, in the RKA of stages 1 and 2 and the DPA
        /// of stage 2; its cash plan at 200 a month in both stages.
        /// </summary>
        static void Activity(string u, int n)
        {
            // Each of the two accounts is 1,200 at 100 a month, so the activity plan of 200 a
            // month equals their sum month by month. The DPA rows exist only in stage 2, under
            // header u2.
            Sql.Run(string.Format(@"INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('{0}', '7.0{1}.02.', 'Dinas {0}', '3', 'D');
              INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('{0}A', '5.2.7.0{1}.01.', 'Alat tulis', '5', 'D'), ('{0}B', '5.2.7.0{1}.02.', 'Listrik', '5', 'D');
              INSERT INTO kegunit (kdkegunit, unitkey, kdtahap, pagu) SELECT '{0}', '{0}', t, 5000 FROM unnest(ARRAY['1','2']) t;
              INSERT INTO raskr SELECT '{0}', t, '{0}', m, 1200 FROM unnest(ARRAY['1','2']) t, unnest(ARRAY['{0}A','{0}B']) m;
              INSERT INTO raskblnr SELECT '{0}', t, '{0}', m, g, 100 FROM unnest(ARRAY['1','2']) t, unnest(ARRAY['{0}A','{0}B']) m, generate_series(1, 12) g;
              INSERT INTO skdask (unitkey, idxdask, kdtahap, idxkode) VALUES ('{0}', '{0}2', '2', 2);
              INSERT INTO daskr SELECT '{0}', '2', '{0}2', '{0}', m, 1200 FROM unnest(ARRAY['{0}A','{0}B']) m;
              INSERT INTO daskblnr SELECT '{0}', '2', '{0}2', '{0}', m, g, 100 FROM unnest(ARRAY['{0}A','{0}B']) m, generate_series(1, 12) g;
              INSERT INTO kaskeg (unitkey, kdtahap, kdkegunit, kd_bulan, nilai) SELECT '{0}', t, '{0}', g, 200 FROM unnest(ARRAY['1','2']) t, generate_series(1, 12) g", u, n));
        }

        static System.Tuple<int, string> Save(string tahap, params string[] args)
        {
            return Host.AsAdmin(new[] { "--tahap", tahap }.Concat(args).ToArray());
        }

        [Fact]
        public void EachKindSavesAnAgreeingMonthWithAndWithoutItsTab()
        {
            Plan("CP1", 1);
            string[][] kinds = { new[] { "1", "Kasd" }, new[] { "2", "Kasrtl" }, new[] { "3", "Kasb" } };
            foreach (string tahap in new[] { "1", "2" })
                foreach (string[] k in kinds)
                {
                    // Month 9 at 300 agrees with the accounts' month 9, meaning the kind's single
                    // account or, for Kasb, its single 6.1 account. The save therefore goes
                    // through on one row.
                    Assert.Contains("1 baris", Host.Expect(0, Save(tahap, k[1], "update", "Unitkey=CP1", "Kode=61", "Kd_bulan=9", "Nilai=300")));
                    // The first save spread the accounts over the plan's one month, 9.
                    Assert.Contains("1 baris", Host.Expect(0, Save(tahap, "--session", "SESSION_LINK=" + k[0], k[1], "update", "Unitkey=CP1", "Kode=61", "Kd_bulan=9", "Nilai=1200")));
                }
            // Each plan ends with 1,200 in stage 1 and 1,200 in stage 2 and nothing in stage 3,
            // which gives 2,400. For kasb all of it is in kode 61.
            Assert.Equal("2400.00 2400.00 2400.00", Sql.Scalar("SELECT (SELECT sum(nilai) FROM kasd WHERE unitkey = 'CP1') || ' ' || (SELECT sum(nilai) FROM kasrtl WHERE unitkey = 'CP1') || ' ' || (SELECT sum(nilai) FROM kasb WHERE unitkey = 'CP1')"));
        }

        [Fact]
        public void SavedUnitMonthSpreadsTheAccountsMonthsByThePlanInStagesOneAndTwo()
        {
            // Beside each 300-a-quarter account, one with all of its 1,200 in December; the plans at 100 a month,
            // 1,100 in December and 0 in March, which the saves make 300.
            Plan("CP6", 6);
            // Extra accounts with their whole 1,200 in December: CP6E in the stage 1 RKA and the
            // DPA, and CP6S and CP6B3 (a 6.1 account) in the DPA only. The updates set every plan
            // month to 100, March to 0 and December to 1,100, a total of 10 × 100 + 1,100 = 2,100.
            // In kasb only kode 61 is touched.
            Sql.Run(@"INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('CP6E', '4.3.6.06.02.', 'Parkir', '5', 'D');
              INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('CP6S', '5.1.6.06.02.', 'Tunjangan', '5', 'D');
              INSERT INTO matangb (mtgkey, kdper, nmper, mtglevel, type) VALUES ('CP6B3', '6.1.6.06.02.', 'Dana cadangan', '5', 'D');
              INSERT INTO raskd VALUES ('CP6', '1', 'CP6E', 1200); INSERT INTO daskd VALUES ('CP6', '2', 'CP61', 'CP6E', 1200);
              INSERT INTO daskrtl VALUES ('CP6', '2', 'CP63', 'CP6S', 1200); INSERT INTO daskb VALUES ('CP6', '2', 'CP65', 'CP6B3', 1200);
              INSERT INTO raskblnd SELECT 'CP6', '1', 'CP6E', g, CASE WHEN g = 12 THEN 1200 ELSE 0 END FROM generate_series(1, 12) g;
              INSERT INTO daskblnd SELECT 'CP6', '2', 'CP61', 'CP6E', g, CASE WHEN g = 12 THEN 1200 ELSE 0 END FROM generate_series(1, 12) g;
              INSERT INTO daskblnrtl SELECT 'CP6', '2', 'CP63', 'CP6S', g, CASE WHEN g = 12 THEN 1200 ELSE 0 END FROM generate_series(1, 12) g;
              INSERT INTO daskblnb SELECT 'CP6', '2', 'CP65', 'CP6B3', g, CASE WHEN g = 12 THEN 1200 ELSE 0 END FROM generate_series(1, 12) g;
              UPDATE kasd SET nilai = CASE kd_bulan WHEN 3 THEN 0 WHEN 12 THEN 1100 ELSE 100 END WHERE unitkey = 'CP6';
              UPDATE kasrtl SET nilai = CASE kd_bulan WHEN 3 THEN 0 WHEN 12 THEN 1100 ELSE 100 END WHERE unitkey = 'CP6';
              UPDATE kasb SET nilai = CASE kd_bulan WHEN 3 THEN 0 WHEN 12 THEN 1100 ELSE 100 END WHERE unitkey = 'CP6' AND kode = '61'");
            // March at 300 agrees with the accounts' March: 300 from the quarterly account plus 0
            // from the December one. The plan total becomes 2,400, which is 1,200 + 1,200 from the
            // two accounts. Stage 1 is saved for Kasd only.
            Assert.Contains("1 baris", Host.Expect(0, Save("1", "Kasd", "update", "Unitkey=CP6", "Kd_bulan=3", "Nilai=300")));
            Assert.Contains("1 baris", Host.Expect(0, Save("2", "Kasd", "update", "Unitkey=CP6", "Kd_bulan=3", "Nilai=300")));
            Assert.Contains("1 baris", Host.Expect(0, Save("2", "Kasrtl", "update", "Unitkey=CP6", "Kd_bulan=3", "Nilai=300")));
            Assert.Contains("1 baris", Host.Expect(0, Save("2", "Kasb", "update", "Unitkey=CP6", "Kode=61", "Kd_bulan=3", "Nilai=300")));
            // Each month pattern with the stage and account (or plan) that read it.
            string months = @"SELECT string_agg(m || ': ' || ks, ' | ' ORDER BY m) FROM (SELECT m, string_agg(k, ' ' ORDER BY k) ks FROM
              (SELECT k, string_agg(nilai::text, ' ' ORDER BY kd_bulan) m FROM ({0}) x GROUP BY k) y GROUP BY m) z";
            // The accounts take the plan's shape scaled to their own total. Each account is 1,200
            // of the plan's 2,400, which is half, so 100 becomes 50, March's 300 becomes 150 and
            // December's 1,100 becomes 550. CP6B2, a 6.2 account, keeps its quarterly spread
            // because only kode 61 was saved.
            Assert.Equal("0.00 0.00 300.00 0.00 0.00 300.00 0.00 0.00 300.00 0.00 0.00 300.00: 2CP6B2 | "
                + "50.00 50.00 150.00 50.00 50.00 50.00 50.00 50.00 50.00 50.00 50.00 550.00: 1CP6D 1CP6E 2CP6B1 2CP6B3 2CP6D 2CP6E 2CP6R 2CP6S",
                Sql.Scalar(string.Format(months, @"SELECT kdtahap || mtgkey k, kd_bulan, nilai FROM raskblnd WHERE unitkey = 'CP6' AND kdtahap = '1'
                  UNION ALL SELECT kdtahap || mtgkey, kd_bulan, nilai FROM daskblnd WHERE unitkey = 'CP6' UNION ALL SELECT kdtahap || mtgkey, kd_bulan, nilai FROM daskblnrtl WHERE unitkey = 'CP6'
                  UNION ALL SELECT kdtahap || mtgkey, kd_bulan, nilai FROM daskblnb WHERE unitkey = 'CP6'")));
            // The plans stay as saved.
            Assert.Equal("100.00 100.00 300.00 100.00 100.00 100.00 100.00 100.00 100.00 100.00 100.00 1100.00: 1kasd 2kasb 2kasd 2kasrtl",
                Sql.Scalar(string.Format(months, @"SELECT kdtahap || 'kasd' k, kd_bulan, nilai FROM kasd WHERE unitkey = 'CP6' AND kdtahap IN ('1', '2') UNION ALL
                  SELECT kdtahap || 'kasrtl', kd_bulan, nilai FROM kasrtl WHERE unitkey = 'CP6' AND kdtahap = '2' UNION ALL SELECT kdtahap || 'kasb', kd_bulan, nilai FROM kasb WHERE unitkey = 'CP6' AND kdtahap = '2' AND kode = '61'")));
        }

        [Fact]
        public void DifferingPlanIsRefusedWithItsGapInTheDpaAndTakenIntoItsOwnAccountsInTheRka()
        {
            Plan("CP2", 2);
            Assert.Equal(Gap + "50.00", Host.Expect(1, Save("2", "Kasd", "update", "Unitkey=CP2", "Kd_bulan=3", "Nilai=350")));
            Assert.Equal(Gap + "-0.01", Host.Expect(1, Save("2", "Kasrtl", "update", "Unitkey=CP2", "Kd_bulan=3", "Nilai=299.99")));
            // Only the lines of the code's own prefix (6.1) count.
            Assert.Equal(Gap + "50.00", Host.Expect(1, Save("2", "Kasb", "update", "Unitkey=CP2", "Kode=61", "Kd_bulan=3", "Nilai=350")));
            // On the quarter screen Kd_bulan is the quarter, read in its last month. Quarter 2 is
            // month 6, where the 6.2 account holds 300, so 400 gives a gap of 100.
            Assert.Equal(Gap + "100.00", Host.Expect(1, Save("2", "Kasbtrw", "update", "Unitkey=CP2", "Kode=62", "Kd_bulan=2", "Nilai=400")));
            // The refused saves left no value in the stage 2 financing plan.
            Assert.Equal("0.00", Sql.Scalar("SELECT sum(nilai) FROM kasb WHERE unitkey = 'CP2' AND kdtahap = '2'"));
            // A month of a 6.2 DPA line refreshes the 6.2 plan in that month and in month 12, which takes the line's rest.
            Host.Expect(0, Save("2", "--parent", "Daskb:Unitkey=CP2,Idxdask=CP25,Mtgkey=CP2B2", "Daskblnb", "update", "Kd_bulan=5", "Nilai=100"));
            // The line had 300 in months 3, 6, 9 and 12. Setting month 5 to 100 leaves 1,200 −
            // (300 + 100 + 300 + 300) = 200 for December. Only months 5 and 12 of the 6.2 plan are
            // written, so months 3, 6 and 9 of the plan stay 0.
            Assert.Equal("62 5 100.00, 62 12 200.00", Sql.Scalar("SELECT string_agg(kode || ' ' || kd_bulan || ' ' || nilai, ', ' ORDER BY kd_bulan) FROM kasb WHERE unitkey = 'CP2' AND kdtahap = '2' AND nilai <> 0"));
            // Stage 3 puts the gap in the month of the last account of the code.
            Host.Expect(0, Save("3", "Kasb", "update", "Unitkey=CP2", "Kode=61", "Kd_bulan=3", "Nilai=350"));
            // In stage 3 the same 350 is taken rather than refused. The extra 50 goes onto B1, the
            // only 6.1 account, giving 350, while the 6.2 account B2 stays at 300.
            Assert.Equal("350.00 300.00", Sql.Scalar("SELECT string_agg(nilai::text, ' ' ORDER BY mtgkey) FROM raskblnb WHERE unitkey = 'CP2' AND kdtahap = '3' AND kd_bulan = 3"));

            // An account's quarter is checked against the activity's plan of that quarter (here the first differs).
            Sql.Run(@"INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('CP2K', '5.2.6.02.01.', 'Alat tulis', '5', 'D');
              INSERT INTO kegunit (kdkegunit, unitkey, kdtahap, pagu) VALUES ('CP2', 'CP2', '1', 5000); INSERT INTO raskr VALUES ('CP2', '1', 'CP2', 'CP2K', 1200);
              INSERT INTO raskblnr SELECT 'CP2', '1', 'CP2', 'CP2K', g, CASE WHEN g % 3 = 0 THEN 300 ELSE 0 END FROM generate_series(1, 12) g;
              INSERT INTO kaskeg (unitkey, kdtahap, kdkegunit, kd_bulan, nilai) SELECT 'CP2', '1', 'CP2', g, CASE WHEN g = 3 THEN 200 WHEN g % 3 = 0 THEN 300 ELSE 0 END FROM generate_series(1, 12) g");
            string account = "Raskr:Unitkey=CP2,Kdtahap=1,Kdkegunit=CP2,Mtgkey=CP2K";
            // Quarter 1 of the account at 300 meets the activity's quarter 1 of 200, so the gap is
            // 200 − 300 = -100. Quarter 2 matches the activity's 300 and is saved.
            Assert.Equal(Gap + "-100.00", Host.Expect(1, Save("1", "--parent", account, "Rasktrwr", "update", "Kd_bulan=1", "Nilai=300")));
            Host.Expect(0, Save("1", "--parent", account, "Rasktrwr", "update", "Kd_bulan=2", "Nilai=300"));
        }

        [Fact]
        public void ActivityQuarterIsSavedInItsLastMonthInStagesOneAndTwo()
        {
            Activity("CP4", 4);
            // Quarter 2 at 600 writes three rows, months 4, 5 and 6, as 0, 0 and 600, and the
            // read-back below shows this.
            Assert.Contains("3 baris", Host.Expect(0, Save("1", "--query", "kode=2", "Kaskegtrw", "update", "Unitkey=CP4", "Kdkegunit=CP4", "Kd_bulan=2", "Nilai=600")));
            Assert.Contains("3 baris", Host.Expect(0, Save("2", "--query", "kode=2", "Kaskegtrw", "update", "Unitkey=CP4", "Kdkegunit=CP4", "Kd_bulan=2", "Nilai=600")));
            // Kaskegtrwuk is saved in stage 1 only, so stage 2 keeps 200 in months 7 to 9.
            Assert.Contains("3 baris", Host.Expect(0, Save("1", "--query", "kode=2", "Kaskegtrwuk", "update", "Unitkey=CP4", "Kdkegunit=CP4", "Kd_bulan=3", "Nilai=600")));
            Assert.Equal("1 0.00 0.00 600.00 0.00 0.00 600.00, 2 0.00 0.00 600.00 200.00 200.00 200.00", Sql.Scalar(
                "SELECT string_agg(m, ', ' ORDER BY kdtahap) FROM (SELECT kdtahap, kdtahap || ' ' || string_agg(nilai::text, ' ' ORDER BY kd_bulan) m FROM kaskeg WHERE unitkey = 'CP4' AND kd_bulan BETWEEN 4 AND 9 GROUP BY kdtahap) q"));
        }

        [Fact]
        public void DpaAccountMonthLeavesTheRestToMonthTwelveAndTheActivityPlanFollows()
        {
            Activity("CP5", 5);
            // Two rows change: month 3 of CP5A becomes 50, and month 12 takes the rest, 1,200 −
            // (10 × 100 + 50) = 150.
            Assert.Contains("2 baris", Host.Expect(0, Save("2", "--parent", "Daskr:Unitkey=CP5,Idxdask=CP52,Kdkegunit=CP5,Mtgkey=CP5A", "Daskblnr", "update", "Kd_bulan=3", "Nilai=50")));
            // The activity plan follows the sum of its DPA lines in each changed month: month 3 is
            // 50 + 100 = 150 and month 12 is 150 + 100 = 250.
            Assert.Equal("3 50.00 150.00, 12 150.00 250.00", Sql.Scalar(@"SELECT string_agg(b.kd_bulan || ' ' || b.nilai || ' ' || k.nilai, ', ' ORDER BY b.kd_bulan) FROM daskblnr b
              JOIN kaskeg k ON k.unitkey = b.unitkey AND k.kdtahap = b.kdtahap AND k.kdkegunit = b.kdkegunit AND k.kd_bulan = b.kd_bulan WHERE b.mtgkey = 'CP5A' AND b.kd_bulan IN (3, 12)"));
            // The tab under the activity's month 3 lists the changed line at 50. Saving that month
            // as 200 against the lines' 150 then gives the gap of 50.
            Assert.Contains("5.2.7.05.01.\tAlat tulis\t50.00", Host.Expect(0, Save("2", "--query", "kode=2", "--parent", "Kaskeg:Unitkey=CP5,Kdtahap=2,Kdkegunit=CP5,Kd_bulan=3", "DaskrKas", "list")));
            // In stage 2 the activity's month is checked against its DPA lines of the month.
            Assert.Equal(Gap + "50.00", Host.Expect(1, Save("2", "--query", "kode=2", "Kaskeg", "update", "Unitkey=CP5", "Kdkegunit=CP5", "Kd_bulan=3", "Nilai=200")));
        }

        [Fact]
        public void EachKasTabListsItsAccountsOfTheUnitsMonth()
        {
            Plan("CP3", 3);
            // Each row holds the session value, the parent kind, the tab and the expected code. R
            // tabs read the RKA and are listed in stage 1, and D tabs read the DPA in stage 2.
            string[][] tabs = { new[] { "1", "Kasd", "RaskdKas", "4.3.6.03.01." }, new[] { "1", "Kasd", "DaskdKas", "4.3.6.03.01." },
                new[] { "2", "Kasrtl", "RaskrtlKas", "5.1.6.03.01." }, new[] { "2", "Kasrtl", "DaskrtlKas", "5.1.6.03.01." },
                new[] { "3", "Kasb", "RaskbKas", "6.2.6.03.01." }, new[] { "3", "Kasb", "DaskbKas", "6.2.6.03.01." } };
            foreach (string[] t in tabs)
            {
                string tahap = t[2].StartsWith("R") ? "1" : "2";
                // The parent names kode 62 and month 6, so the Kasb tabs show the 6.2 account;
                // every account of this unit holds 300 in month 6.
                string list = Host.Expect(0, Save(tahap, "--session", "SESSION_LINK=" + t[0], "--parent", t[1] + ":Unitkey=CP3,Kdtahap=" + tahap + ",Kode=62,Kd_bulan=6", t[2], "list"));
                Assert.Contains(t[3] + "\t", list);
                Assert.Contains("\t300.00", list);
                // The unit's revenue and indirect-spending accounts have no 6.1 code, so this
                // check can only catch a Kasb tab listing the 6.1 account.
                Assert.DoesNotContain("6.1.6.03.01.", list);
            }
        }
    }
}
