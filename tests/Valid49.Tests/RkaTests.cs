/*
 * Drives the budget-plan screens through Host at a chosen stage and checks listed text, refusal
 * messages and stored rows through Sql. The static constructor seeds, once for the class, accounts
 * of each kind and four activities with their ceilings: three at stage 1 and one at stage 3.
 * PlanWithTree builds an account with a header line and one child. Key fetches a line's kdnilai,
 * which later addchild, addnode and update calls take to name the line they act on. Most expected
 * values rest on line value = quantity expression × price, summed into the header and then the
 * account.
 */
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The budget plans (RKA): accounts with their breakdown trees and cash plans, the checks on them, the transfer and the approval.</summary>
    public class RkaTests
    {
        /// <summary>
        /// Runs before the first test of the class, so every test shares these rows. The ceilings
        /// (pagu) are what the ceiling and cash-plan tests check against, such as RK2's 5,000,000
        /// and RK3's 10,000,000.
        /// </summary>
        static RkaTests()
        {
            // The accounts and activities that the chart-of-accounts and programme screens keep.
            Sql.Run(@"INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES
                ('RT1', '5.2.8.01.01.', 'Belanja alat tulis kantor', '5', 'D'), ('RT2', '5.2.8.03.01.', 'Belanja listrik', '5', 'D'),
                ('RT3', '5.2.8.05.01.', 'Belanja cetak', '5', 'D'), ('RT4', '5.2.8.06.01.', 'Belanja fotokopi', '5', 'D');
              INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('DT1', '4.1.8.01.01.', 'Pajak hotel', '5', 'D');
              INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('LT1', '5.1.8.01.01.', 'Gaji pokok PNS', '5', 'D');
              INSERT INTO matangb (mtgkey, kdper, nmper, mtglevel, type) VALUES ('BT1', '6.2.8.01.01.', 'Penyertaan modal BUMD', '5', 'D');
              INSERT INTO kegunit (kdkegunit, unitkey, kdtahap, nukeg, nmkegunit, pagu) VALUES
                ('RK1', '1', '1', '1.20.05.01.01', 'Penyediaan alat tulis kantor', 20000000),
                ('RK2', '1', '1', '1.20.05.01.02', 'Penyediaan jasa listrik', 5000000),
                ('RK3', '1', '1', '1.20.05.01.03', 'Penyediaan barang cetakan', 10000000),
                ('RK4', '1', '3', '1.20.05.01.04', 'Penyediaan kertas', 10000000)");
        }

        /// <summary>
        /// Puts --tahap and the stage ahead of args, which are kept unchanged: As("1", "Raskd",
        /// "list") gives --tahap 1 Raskd list.
        /// </summary>
        static string[] As(string tahap, params string[] args)
        {
            string[] all = new string[args.Length + 2];
            all[0] = "--tahap";
            all[1] = tahap;
            args.CopyTo(all, 2);
            return all;
        }

        /// <summary>
        /// Stage 1, success required; the page text is returned.
        /// </summary>
        static string Ok(params string[] args) { return Host.Ok(As("1", args)); }

        /// <summary>
        /// Stage 1, returning the whole result so that a refusal's message can be read.
        /// </summary>
        static System.Tuple<int, string> Try(params string[] args) { return Host.AsAdmin(As("1", args)); }

        static string Key(string table, string where)
        {
            // Each caller's where clause picks a single breakdown line by activity, account and
            // kdjabar.
            return Sql.Scalar("SELECT kdnilai FROM " + table + " WHERE " + where);
        }

        /// <summary>An account of the activity, with a header line and its first child: the child's quantity times price, summed up the tree.</summary>
        static void PlanWithTree(string kegunit, string mtgkey, string child, string ekspresi, string tarif)
        {
            // Adds the account under the activity, with the request value kode=2; the -D suffix
            // marks a detail account.
            Ok("--query", "kode=2", "--parent", "Kegunit:Unitkey=1,Kdtahap=1,Kdkegunit=" + kegunit, "Raskr", "insert", "Parameter.Key=" + mtgkey + "-D");
            string parent = "Raskr:Unitkey=1,Kdtahap=1,Kdkegunit=" + kegunit + ",Mtgkey=" + mtgkey;
            Ok("--parent", parent, "Raskdetr", "insert", "Kdjabar=01.", "Uraian=Kelompok", "Ekspresi=1", "Satuan=paket", "Tarif=0", "UpdHeader=1");
            // The header's kdnilai can only be read after its insert, and addchild names the
            // parent by it.
            string header = Key("raskdetr", "kdkegunit = '" + kegunit + "' AND mtgkey = '" + mtgkey + "' AND kdjabar = '01.'");
            // The child's value is its expression times the price, e.g. 10*2 = 20 × 50,000 =
            // 1,000,000.
            Ok("--parent", parent, "Raskdetr", "addchild", "Kdnilai=" + header, "Kdjabar=01.01.", "Uraian=" + child, "Ekspresi=" + ekspresi, "Satuan=buah", "Tarif=" + tarif, "UpdHeader=1");
        }

        [Fact]
        public void DirectExpenditurePlanOfTwoAccountsSumsItsBreakdownTree()
        {
            PlanWithTree("RK1", "RT1", "Kertas HVS", "10*2", "50000");
            string parent = "Raskr:Unitkey=1,Kdtahap=1,Kdkegunit=RK1,Mtgkey=RT1";
            // addnode, given the first child's kdnilai, adds the sibling 01.02. at 4*25 = 100 ×
            // 5,000 = 500,000.
            Ok("--parent", parent, "Raskdetr", "addnode", "Kdnilai=" + Key("raskdetr", "kdkegunit = 'RK1' AND mtgkey = 'RT1' AND kdjabar = '01.01.'"),
                "Kdjabar=01.02.", "Uraian=Map plastik", "Ekspresi=4*25", "Satuan=buah", "Tarif=5000", "UpdHeader=1");
            // A second account of the same activity: 12 × 750,000 = 9,000,000.
            PlanWithTree("RK1", "RT2", "Listrik kantor", "12", "750000");

            string tree = Ok("--parent", parent, "Raskdetr", "list");
            // The header sums its children, 1,000,000 + 500,000 = 1,500,000, and is marked H
            // against the children's D.
            Assert.Contains("01.\tKelompok\t-\t0.00\t-\t0.00\t1500000.00\tH", tree);
            Assert.Contains("01.01.\tKertas HVS\t10*2\t20.00\tbuah\t50000.00\t1000000.00\tD", tree);
            Assert.Contains("01.02.\tMap plastik\t4*25\t100.00\tbuah\t5000.00\t500000.00\tD", tree);
            string plan = Ok("--query", "kode=2", "--parent", "Kegunit:Unitkey=1,Kdtahap=1,Kdkegunit=RK1", "Raskr", "list");
            Assert.Contains("5.2.8.01.01.\tBelanja alat tulis kantor\t1500000.00", plan);
            Assert.Contains("5.2.8.03.01.\tBelanja listrik\t9000000.00", plan);
            // The cash plan of each account follows its value, by the months' percentages.
            Assert.Contains("12\tDesember\t180000.00", Ok("--parent", parent, "Raskblnr", "list"));
            // December's 180,000 is 12% of 1,500,000, and the twelve months add back up to the
            // account's value.
            Assert.Equal("1500000.00", Sql.Scalar("SELECT sum(nilai) FROM raskblnr WHERE kdkegunit = 'RK1' AND mtgkey = 'RT1'"));
        }

        [Fact]
        public void RevenueAndIndirectExpenditurePlansSumTheirTrees()
        {
            // A revenue account saved at unit level, with no activity parent.
            Ok("Raskd", "insert", "Unitkey=1", "Parameter.Key=DT1-D");
            string revenue = "Raskd:Unitkey=1,Kdtahap=1,Mtgkey=DT1";
            Ok("--parent", revenue, "Raskdetd", "insert", "Kdjabar=01.", "Uraian=Hotel", "Ekspresi=1", "Satuan=paket", "Tarif=0", "UpdHeader=1");
            Ok("--parent", revenue, "Raskdetd", "addchild", "Kdnilai=" + Key("raskdetd", "mtgkey = 'DT1' AND kdjabar = '01.'"),
                "Kdjabar=01.01.", "Uraian=Hotel A", "Ekspresi=12*10", "Satuan=kamar", "Tarif=250000", "UpdHeader=1");
            // 12*10 = 120 × 250,000 = 30,000,000.
            Assert.Contains("4.1.8.01.01.\tPajak hotel\t30000000.00", Ok("Raskd", "list", "Unitkey=1"));

            // Indirect expenditure passes kode=3 on every call, the breakdown lines included.
            Ok("--query", "kode=3", "Raskrtl", "insert", "Unitkey=1", "Parameter.Key=LT1-D");
            string indirect = "Raskrtl:Unitkey=1,Kdtahap=1,Mtgkey=LT1";
            Ok("--query", "kode=3", "--parent", indirect, "Raskdetrtl", "insert", "Kdjabar=01.", "Uraian=Gaji", "Ekspresi=1", "Satuan=paket", "Tarif=0", "UpdHeader=1");
            Ok("--query", "kode=3", "--parent", indirect, "Raskdetrtl", "addchild", "Kdnilai=" + Key("raskdetrtl", "mtgkey = 'LT1' AND kdjabar = '01.'"),
                "Kdjabar=01.01.", "Uraian=Golongan III", "Ekspresi=10*13", "Satuan=orang-bulan", "Tarif=4000000", "UpdHeader=1");
            // 10*13 = 130 × 4,000,000 = 520,000,000. The fourth quarter listed next is 25% of
            // this, 130,000,000.
            Assert.Contains("5.1.8.01.01.\tGaji pokok PNS\t520000000.00", Ok("--query", "kode=3", "Raskrtl", "list", "Unitkey=1"));
            // The months follow the unit's indirect cash plan, made with 25 in each quarter's last month.
            Assert.Contains("4\tTriwulan IV\t130000000.00", Ok("--query", "kode=3", "--parent", indirect, "Rasktrwrtl", "list"));
            // The control of the plans (the Rkajabar screen's list): every account agrees with its breakdown and its cash plan.
            object[] row = new Talteno.Valid49.BO.RkajabarControl { Unitkey = "1", Kdtahap = "1" }.View("All").Cast<object[]>().Single(r => (string)r[2] == "DT1");
            // Single takes the one DT1 row. Skip(2) drops its first two columns, and the rest is
            // joined with tabs in the invariant culture so decimals print with a point. The three
            // values of 30,000,000 agree, followed by two zeros.
            Assert.Equal("DT1\t4.1.8.01.01.\t30000000.00\t30000000.00\t30000000.00\t0.00\t0.00", string.Join("\t", row.Skip(2).Select(v => System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))));
        }

        [Fact]
        public void BreakdownLinePassingTheActivityCeilingIsRefused()
        {
            // RK2's ceiling is 5,000,000, and this first child is 1000 × 4,000 = 4,000,000.
            PlanWithTree("RK2", "RT3", "Leaflet", "1000", "4000");
            string parent = "Raskr:Unitkey=1,Kdtahap=1,Kdkegunit=RK2,Mtgkey=RT3";
            // A second line of 100 × 20,000 = 2,000,000 would bring the activity to 6,000,000,
            // over the ceiling.
            System.Tuple<int, string> refused = Try("--parent", parent, "Raskdetr", "addnode", "Kdnilai=" + Key("raskdetr", "kdkegunit = 'RK2' AND kdjabar = '01.01.'"),
                "Kdjabar=01.02.", "Uraian=Buku", "Ekspresi=100", "Satuan=buah", "Tarif=20000", "UpdHeader=1");
            Assert.Equal("Nilai RKA penjabaran melebihi pagu kegiatan (5,000,000.00) !", refused.Item2);
            // The refused line is not stored, and the account keeps its 4,000,000.
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM raskdetr WHERE mtgkey = 'RT3' AND kdjabar = '01.02.'"));
            Assert.Equal("4000000.00", Sql.Scalar("SELECT nilai FROM raskr WHERE kdkegunit = 'RK2' AND mtgkey = 'RT3'"));
        }

        [Fact]
        public void ActivityCashPlanIsSavedByMonthAndRefusedWhereItDoesNotAddUp()
        {
            // RK3's ceiling is 10,000,000; this account is 1000 × 6,000 = 6,000,000.
            PlanWithTree("RK3", "RT4", "Fotokopi", "1000", "6000");
            string[] keys = { "Unitkey=1", "Kdkegunit=RK3" };
            // The screen saves through UpKASKEG, which checks the plan against the activity's ceiling.
            Assert.Contains("1 baris", Ok("--query", "kode=2", "Kaskeg", "update", keys[0], keys[1], "Kd_bulan=1", "Nilai=2000000"));
            Assert.Contains("1\tJanuari\t2000000.00", Ok("--query", "kode=2", "Kaskeg", "list", keys[0], keys[1]));
            // January's 2,000,000 + February's 9,000,000 = 11,000,000, over the 10,000,000
            // ceiling, so February stays at 0.00.
            Assert.Equal("Nilai Total Kas Kegiatan (11,000,000.00) melebihi pagu Kegiatan (10,000,000.00) !",
                Try("--query", "kode=2", "Kaskeg", "update", keys[0], keys[1], "Kd_bulan=2", "Nilai=9000000").Item2);
            Assert.Equal("0.00", Sql.Scalar("SELECT nilai FROM kaskeg WHERE kdkegunit = 'RK3' AND kd_bulan = 2"));
            Assert.Contains("1\tTriwulan I\t2000000.00", Ok("--query", "kode=2", "Kaskegtrw", "list", keys[0], keys[1]));
            // A quarter must equal the quarter of the accounts' cash plans (here 3 x 480,000).
            Assert.Equal("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih 560,000.00",
                Try("--query", "kode=2", "Kaskegtrw", "update", keys[0], keys[1], "Kd_bulan=1", "Nilai=2000000").Item2);
            // A month of an account's cash plan is not changed while the activity's plan of that month differs from its accounts'.
            string account = "Raskr:Unitkey=1,Kdtahap=1,Kdkegunit=RK3,Mtgkey=RT4";
            // The activity's January of 2,000,000 less the account's 480,000 gives 1,520,000, so
            // the month is refused and stays at 480,000.
            Assert.Equal("Jumlah nilai pada anggaran kas kegiatan berbeda dengan total anggaran kas rekening dengan selisih 1,520,000.00",
                Try("--parent", account, "Raskblnr", "update", "Kd_bulan=1", "Nilai=1000000").Item2);
            Assert.Equal("480000.00", Sql.Scalar("SELECT nilai FROM raskblnr WHERE mtgkey = 'RT4' AND kd_bulan = 1"));
            // Once they agree it is changed by hand, and the last month keeps the plan's total.
            Try("--query", "kode=2", "Kaskeg", "update", keys[0], keys[1], "Kd_bulan=1", "Nilai=480000");
            // With the activity's January set to 480,000 to match the account, the account's
            // January may now rise to 1,000,000.
            Ok("--parent", account, "Raskblnr", "update", "Kd_bulan=1", "Nilai=1000000");
            // The 520,000 added to January leaves December at 200,000, and the total stays at 1000
            // × 6,000 = 6,000,000.
            Assert.Equal("200000.00", Sql.Scalar("SELECT nilai FROM raskblnr WHERE mtgkey = 'RT4' AND kd_bulan = 12"));
            Assert.Equal("6000000.00", Sql.Scalar("SELECT sum(nilai) FROM raskblnr WHERE mtgkey = 'RT4'"));
        }

        [Fact]
        public void RealisedAccountIsNotDeletedAndKeepsItsCashPlan()
        {
            // Adding the account creates its twelve monthly rows, counted at the end of the test.
            Ok("--query", "kode=2", "--parent", "Kegunit:Unitkey=1,Kdtahap=1,Kdkegunit=RK3", "Raskr", "insert", "Parameter.Key=RT2-D");
            // A paid SP2D line on RK3 and RT2 marks the account as realised.
            Sql.Run("INSERT INTO sp2d (unitkey, nosp2d, tglsp2d, idxkode) VALUES ('1', 'SP2DRT2', '2026-06-01', 2); INSERT INTO sp2ddetr (unitkey, nosp2d, kdkegunit, mtgkey, nojetra, nilai) VALUES ('1', 'SP2DRT2', 'RK3', 'RT2', '21', 100000)");
            Assert.Equal("RKA Penjabaran tidak kosong. Hapus dibatalkan!",
                Try("--query", "kode=2", "Raskr", "delete", "Unitkey=1", "Kdkegunit=RK3", "Mtgkey=RT2").Item2);
            // The refusal leaves all twelve monthly rows in place.
            Assert.Equal("12", Sql.Scalar("SELECT count(*) FROM raskblnr WHERE kdkegunit = 'RK3' AND mtgkey = 'RT2'"));
        }

        [Fact]
        public void PlanValueMustBeADetailAccountMatchingItsBreakdown()
        {
            // The -H key, a header account, is refused as not a detail account.
            Assert.Equal("Rekening yang anda pilih bukan rincian obyek!",
                Try("--query", "kode=3", "Raskrtl", "insert", "Unitkey=1", "Parameter.Key=LT9-H").Item2);
            Ok("--query", "kode=3", "Raskrtl", "insert", "Unitkey=1", "Parameter.Key=LT2-D");
            // With no breakdown lines, a value of 1,000,000 does not match the breakdown and is
            // refused.
            Assert.Equal("Nilai RKA tidak sama dengan nilai penjabarannya!",
                Try("--query", "kode=3", "Raskrtl", "update", "Unitkey=1", "Mtgkey=LT2", "Nilai=1000000").Item2);
            // Deleting an account that has no breakdown succeeds and removes its monthly rows as
            // well.
            Assert.Contains("1 baris", Ok("--query", "kode=3", "Raskrtl", "delete", "Unitkey=1", "Mtgkey=LT2"));
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM raskblnrtl WHERE mtgkey = 'LT2'"));
        }

        [Fact]
        public void AccountWithBreakdownIsNotDeleted()
        {
            Ok("--query", "kode=3", "Raskrtl", "insert", "Unitkey=1", "Parameter.Key=LT3-D");
            // One line of 2 × 1,000,000 = 2,000,000 gives the account a breakdown.
            Ok("--query", "kode=3", "--parent", "Raskrtl:Unitkey=1,Kdtahap=1,Mtgkey=LT3", "Raskdetrtl", "insert", "Kdjabar=01.", "Uraian=Tunjangan", "Ekspresi=2", "Satuan=orang", "Tarif=1000000", "UpdHeader=1");
            Assert.Equal("RKA Penjabaran tidak kosong. Hapus dibatalkan!", Try("--query", "kode=3", "Raskrtl", "delete", "Unitkey=1", "Mtgkey=LT3").Item2);
            // After the refused delete, the account still holds the value summed from its line.
            Assert.Equal("2000000.00", Sql.Scalar("SELECT nilai FROM raskrtl WHERE mtgkey = 'LT3'"));
        }

        [Fact]
        public void RevisedLineMayNotFallBelowTheAllotment()
        {
            // Stage 3, the draft revision: the line of a financing account may not go below its SPD.
            Host.Ok(As("3", "--query", "kode=12", "Raskb", "insert", "Unitkey=1", "Parameter.Key=BT1-D"));
            // A financing account at stage 3 with kode=12. Its line of 1 × 10,000,000 also fills
            // twelve monthly rows for stage 3.
            string parent = "Raskb:Unitkey=1,Kdtahap=3,Mtgkey=BT1";
            Host.Ok(As("3", "--query", "kode=12", "--parent", parent, "Raskdetb", "insert", "Kdjabar=01.", "Uraian=Modal", "Ekspresi=1", "Satuan=paket", "Tarif=10000000", "UpdHeader=1"));
            Assert.Equal("12", Sql.Scalar("SELECT count(*) FROM raskblnb WHERE mtgkey = 'BT1' AND kdtahap = '3'"));
            // An SPD of 6,000,000 issued on BT1 at stage 3.
            Sql.Run("INSERT INTO sko (idxsko, unitkey, kdtahap, idxkode, nosko) VALUES ('SPDT1', '1', '3', 2, 'SPD-T1'); INSERT INTO skobdet (idxsko, unitkey, mtgkey, nilai) VALUES ('SPDT1', '1', 'BT1', 6000000)");
            string line = "Kdnilai=" + Key("raskdetb", "mtgkey = 'BT1' AND kdjabar = '01.'");
            // A price of 5,000,000 would put the account below the 6,000,000 SPD, so the subtotal
            // stays at 10,000,000.
            Assert.Equal("Nilai Rekening RKA kurang dari SPD yang sudah diterbitkan (6,000,000.00)",
                Host.AsAdmin(As("3", "--query", "kode=12", "--parent", parent, "Raskdetb", "update", line, "Tarif=5000000", "UpdHeader=1")).Item2);
            Assert.Equal("10000000.00", Sql.Scalar("SELECT subtotal FROM raskdetb WHERE mtgkey = 'BT1'"));

            // Nor may the breakdown of an expenditure account fall below what its disbursements (SP2D) paid.
            Host.Ok(As("3", "--query", "kode=2", "--parent", "Kegunit:Unitkey=1,Kdtahap=3,Kdkegunit=RK4", "Raskr", "insert", "Parameter.Key=RT1-D"));
            // RK4 is the activity seeded at stage 3; its line is 10 × 100,000 = 1,000,000.
            string account = "Raskr:Unitkey=1,Kdtahap=3,Kdkegunit=RK4,Mtgkey=RT1";
            Host.Ok(As("3", "--parent", account, "Raskdetr", "insert", "Kdjabar=01.", "Uraian=Kertas", "Ekspresi=10", "Satuan=rim", "Tarif=100000", "UpdHeader=1"));
            // 800,000 has already been paid by SP2D on RK4 and RT1.
            Sql.Run("INSERT INTO sp2d (unitkey, nosp2d, tglsp2d, idxkode) VALUES ('1', 'SP2DT1', '2026-06-01', 2); INSERT INTO sp2ddetr (unitkey, nosp2d, kdkegunit, mtgkey, nojetra, nilai) VALUES ('1', 'SP2DT1', 'RK4', 'RT1', '21', 800000)");
            line = "Kdnilai=" + Key("raskdetr", "kdkegunit = 'RK4' AND kdjabar = '01.'");
            // 10 × 50,000 = 500,000 would fall under the 800,000 paid, so the subtotal stays at
            // 1,000,000.
            Assert.Equal("Nilai Rekening melebihi nilai yang sudah direalisasikan!",
                Host.AsAdmin(As("3", "--parent", account, "Raskdetr", "update", line, "Tarif=50000", "UpdHeader=1")).Item2);
            Assert.Equal("1000000.00", Sql.Scalar("SELECT subtotal FROM raskdetr WHERE kdkegunit = 'RK4'"));
        }

        [Fact]
        public void SubUnitPlansAreCarriedIntoTheirUnit()
        {
            // RU1 is a header unit with sub-units RU2 and RU3, and only RU2 is linked so far. The
            // sub-units' plans and March cash plans are seeded directly.
            Sql.Run(@"INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES
                ('RU1', '9.01.01.', 'Dinas Uji', '3', 'H'), ('RU2', '9.01.01.01.', 'Sub Unit A', '4', 'D'), ('RU3', '9.01.01.02.', 'Sub Unit B', '4', 'D');
              INSERT INTO daftunituk (unitkeyskpd, unitkeyuk) VALUES ('RU1', 'RU2');
              INSERT INTO raskr (unitkey, kdtahap, kdkegunit, mtgkey, nilai) VALUES ('RU2', '1', 'RK9', 'RT1', 300000), ('RU3', '1', 'RK9', 'RT1', 200000), ('RU3', '1', 'RK9', 'RT2', 100000);
              INSERT INTO raskblnr (unitkey, kdtahap, kdkegunit, mtgkey, kd_bulan, nilai) VALUES ('RU2', '1', 'RK9', 'RT1', 3, 300000), ('RU3', '1', 'RK9', 'RT1', 3, 200000)");
            // Adding a working unit on the RKA menu carries the working units' plans into the unit.
            Ok("--menu", "30309", "Daftunituk", "insert", "Unitkeyskpd=RU1", "Unitkeyuk=RU3");
            // RT1 = RU2's 300,000 + RU3's 200,000 = 500,000, and RT2 = RU3's 100,000.
            string plan = Ok("--query", "kode=2", "Raskr", "list", "Unitkey=RU1", "Kdkegunit=RK9");
            Assert.Contains("5.2.8.01.01.\tBelanja alat tulis kantor\t500000.00", plan);
            Assert.Contains("5.2.8.03.01.\tBelanja listrik\t100000.00", plan);
            // March's cash plan is summed the same way: 300,000 + 200,000.
            Assert.Equal("500000.00", Sql.Scalar("SELECT nilai FROM raskblnr WHERE unitkey = 'RU1' AND mtgkey = 'RT1' AND kd_bulan = 3"));
            // Carried again, the unit's plan is made anew rather than added to.
            Ok("--menu", "30309", "Daftunituk", "update", "Unitkeyskpd=RU1", "Unitkeyuk=RU3");
            // After the second carry the unit totals 500,000 + 100,000 = 600,000, not twice that,
            // so the unit's rows are replaced rather than added to.
            Assert.Equal("600000.00", Sql.Scalar("SELECT sum(nilai) FROM raskr WHERE unitkey = 'RU1'"));
        }

        [Fact]
        public void PlanIsApprovedForTheStageOnce()
        {
            // Approves the unit's plan with this date, which the list then shows.
            Ok("Rkasah", "insert", "Unitkey=1", "Tglsah=2026-01-15");
            Assert.Contains("1.20.05.01.\tBadan Pengelola Keuangan Daerah\t2026-01-15", Ok("Rkasah", "list"));
            // Approves the stage with document kind 03 and number 1/2026.
            Ok("Tahapsah", "insert", "Kddoksah=03", "Nosah=1/2026", "Tglsah=2026-01-20");
            Assert.Contains("1\tRancangan Anggaran Semula\t03\tPeraturan Daerah APBD\t\t1/2026\t2026-01-20", Ok("Tahapsah", "list"));
            // A second approval of the same stage is refused, with a message starting APBD.
            Assert.StartsWith("APBD ", Try("Tahapsah", "insert", "Kddoksah=03", "Nosah=2/2026", "Tglsah=2026-01-21").Item2);
            // The approval is its stage's own: checked next in stage 2, it is not there.
            System.Web.HttpContext page = Request.Start();
            // The stage is read from the session, so switching it changes the answer about the
            // same approval.
            page.Session[Talteno.Valid49.Util.Constant.SESSION_KDTAHAP] = "1";
            Assert.True(Talteno.Valid49.BO.TahapsahControl.IsAPBDPerda(page));
            page.Session[Talteno.Valid49.Util.Constant.SESSION_KDTAHAP] = "2";
            Assert.False(Talteno.Valid49.BO.TahapsahControl.IsAPBDPerda(page));
        }
    }
}
