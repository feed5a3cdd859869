using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The DPA: a decree made from the approved RKA, its lines, their shift and cash plan, its delete.</summary>
    public class DpaTests
    {
        /// <summary>As admin in stage 2 on the draft DPA page.</summary>
        static string[] Draft(params string[] args)
        {
            return new[] { "--tahap", "2", "--menu", "3040101" }.Concat(args).ToArray();
        }

        static string Ok(params string[] args)
        {
            return Host.Ok(Draft(args));
        }

        static string Refused(params string[] args)
        {
            return Host.Expect(1, Host.AsAdmin(Draft(args)));
        }

        /// <summary>
        /// A unit (code 1.0n.01.01.) with an activity of ceiling 5,000,000 whose RKA in stage 2 has two
        /// spending lines, 1,500,000 (a breakdown of 100 x 15,000) and 900,000; approved when asked.
        /// The accounts are the unit key with 1 and 2.
        /// </summary>
        static void Plan(string unit, int n, bool approved)
        {
            string kdunit = "1.0" + n + ".01.01.";
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + unit + "', '" + kdunit + "', 'Dinas " + unit + "', '3', 'D')");
            Sql.Run("INSERT INTO mpgrm (idprgrm, nuprgrm, nmprgrm) VALUES ('" + unit + "', '01.', 'Program " + unit + "')");
            Sql.Run("INSERT INTO mkegiatan (kdkegunit, idprgrm, nukeg, nmkegunit, type) VALUES ('" + unit + "', '" + unit + "', '001.', 'Kegiatan " + unit + "', 'D')");
            Sql.Run("INSERT INTO kegunit (kdkegunit, unitkey, kdtahap, idprgrm, pagu) VALUES ('" + unit + "', '" + unit + "', '2', '" + unit + "', 5000000)");
            Sql.Run("INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + unit + "1', '5.2.9." + n + ".01.', 'Belanja " + unit + " satu', '5', 'D'), ('" + unit + "2', '5.2.9." + n + ".02.', 'Belanja " + unit + " dua', '5', 'D')");
            Sql.Run("INSERT INTO raskr (unitkey, kdtahap, kdkegunit, mtgkey, nilai) VALUES ('" + unit + "', '2', '" + unit + "', '" + unit + "1', 1500000), ('" + unit + "', '2', '" + unit + "', '" + unit + "2', 900000)");
            Sql.Run("INSERT INTO raskdetr (unitkey, kdtahap, kdkegunit, mtgkey, kdnilai, kdjabar, uraian, ekspresi, jumbyek, satuan, tarif, subtotal, type) VALUES ('" + unit + "', '2', '" + unit + "', '" + unit + "1', '1', '01.', 'Pulpen', '100', 100, 'buah', 15000, 1500000, 'D')");
            // The RKA's cash plan of the second line: 300,000 in March, the rest in June.
            Sql.Run("INSERT INTO raskblnr (unitkey, kdtahap, kdkegunit, mtgkey, kd_bulan, nilai) VALUES ('" + unit + "', '2', '" + unit + "', '" + unit + "2', 3, 300000), ('" + unit + "', '2', '" + unit + "', '" + unit + "2', 6, 600000)");
            if (approved) Sql.Run("INSERT INTO rkasah (unitkey, kdtahap) VALUES ('" + unit + "', '2')");
        }

        /// <summary>The activity's decree of the unit, made with its RKA carried over; its key.</summary>
        static string Decree(string unit, int n)
        {
            Ok("Skdask", "insert", "Unitkey=" + unit, "Kdunit=1.0" + n + ".01.01.", "Idxkode=2", "Kdkegunit=" + unit, "Nukeg=0.00.01.001.", "Ketdask=DPA " + unit);
            return Sql.Scalar("SELECT idxdask FROM skdask WHERE unitkey = '" + unit + "'");
        }

        static string Line(string unit, string x, int account)
        {
            return "Daskr:Unitkey=" + unit + ",Idxdask=" + x + ",Kdkegunit=" + unit + ",Mtgkey=" + unit + account;
        }

        [Fact]
        public void DecreeOfAnApprovedPlanCarriesTheRkaLinesWithTheirCashPlanAndBreakdown()
        {
            Plan("DP1", 1, true);
            string x = Decree("DP1", 1);
            Assert.Contains("1.01.01.1.01.01.01.01.001.5.2\t", Ok("Skdask", "list", "Unitkey=DP1", "Idxkode=2"));

            string lines = Ok("--parent", "Skdask:Unitkey=DP1,Idxdask=" + x, "Daskr", "list");
            Assert.Contains("5.2.9.1.01.\tBelanja DP1 satu\t1500000.00", lines);
            Assert.Contains("5.2.9.1.02.\tBelanja DP1 dua\t900000.00", lines);
            // The months of the RKA where it has them; else the whole line in December.
            string months = Ok("--parent", Line("DP1", x, 2), "Daskblnr", "list");
            Assert.Contains("3\tMaret\t300000.00", months);
            Assert.Contains("6\tJuni\t600000.00", months);
            Assert.Contains("12\tDesember\t1500000.00", Ok("--parent", Line("DP1", x, 1), "Daskblnr", "list"));
            Assert.Contains("4\tTriwulan IV\t1500000.00", Ok("--parent", Line("DP1", x, 1), "Dasktrwr", "list"));
            Assert.Contains("01.\tPulpen\t\t100\t100.00\tbuah\t15000.00\t1500000.00\tD", Ok("--parent", Line("DP1", x, 1), "Daskdetr", "list"));
        }

        [Fact]
        public void DecreeOfAPlanNotYetApprovedIsRefusedAndNotMade()
        {
            Plan("DP2", 2, false);
            string message = Refused("Skdask", "insert", "Unitkey=DP2", "Kdunit=1.02.01.01.", "Idxkode=2", "Kdkegunit=DP2");
            Assert.Contains("APBD belum disahkan!", message);
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM skdask WHERE unitkey = 'DP2'"));
        }

        [Fact]
        public void ALineShiftedThroughItsBreakdownTakesItsCashPlanAlong()
        {
            Plan("DP3", 3, true);
            string x = Decree("DP3", 3);
            string[] shift = { "--tahap", "2", "--menu", "30402" };
            // On the shift page the breakdown goes from 100 to 80 pens and updates the DPA line:
            // the line and its December follow, whatever the activity's cash plan answers after them.
            Host.AsAdmin(shift.Concat(new[] { "--parent", Line("DP3", x, 1), "Daskdetr", "update", "Kdnilai=" + Sql.Scalar("SELECT kdnilai FROM daskdetr WHERE mtgkey = 'DP31'"), "Ekspresi=80", "UpdHeader=1" }).ToArray());
            Assert.Contains("5.2.9.3.01.\tBelanja DP3 satu\t1200000.00", Host.Ok(shift.Concat(new[] { "--parent", "Skdask:Unitkey=DP3,Idxdask=" + x, "DaskrGeser", "list" }).ToArray()));
            Assert.Contains("12\tDesember\t1200000.00", Ok("--parent", Line("DP3", x, 1), "Daskblnr", "list"));

            // A shift of the line itself must match its cash plan.
            Tuple<int, string> geser = Host.AsAdmin(shift.Concat(new[] { "--parent", "Skdask:Unitkey=DP3,Idxdask=" + x, "DaskrGeser", "update", "Kdkegunit=DP3", "Mtgkey=DP31", "Nilai=1000000" }).ToArray());
            Assert.Equal("Nilai DPA tidak sama dengan nilai anggaran kasnya!", geser.Item2);
        }

        [Fact]
        public void AnActivityHasOneDecreeWhichASaveCarriesOverAgainAndOnlyDeleteDpaDeletesWithItsLines()
        {
            Plan("DP4", 4, true);
            string x = Decree("DP4", 4);
            Assert.Equal("DPA untuk halaman ini telah dibuat!", Refused("Skdask", "insert", "Unitkey=DP4", "Kdunit=1.04.01.01.", "Idxkode=2", "Kdkegunit=DP4"));
            // A draft saved again carries its RKA over again.
            Sql.Run("UPDATE raskr SET nilai = 800000 WHERE mtgkey = 'DP42'");
            Ok("Skdask", "update", "Unitkey=DP4", "Idxdask=" + x, "Ketdask=DPA DP4 baru");
            Assert.Contains("5.2.9.4.02.\tBelanja DP4 dua\t800000.00", Ok("--parent", "Skdask:Unitkey=DP4,Idxdask=" + x, "Daskr", "list"));

            Assert.Equal("Rekening tidak kosong. Hapus dibatalkan!", Refused("Skdask", "delete", "Unitkey=DP4", "Idxdask=" + x));
            Ok("Skdask", "delete", "Unitkey=DP4", "Idxdask=" + x, "AllowSuperUser=1");
            Assert.Equal("0 0 0 0", Sql.Scalar("SELECT (SELECT count(*) FROM skdask WHERE unitkey = 'DP4') || ' ' || (SELECT count(*) FROM daskr WHERE unitkey = 'DP4') || ' ' || (SELECT count(*) FROM daskblnr WHERE unitkey = 'DP4') || ' ' || (SELECT count(*) FROM daskdetr WHERE unitkey = 'DP4')"));
        }

        [Fact]
        public void RevenueAndIndirectSpendingDecreesCarryTheUnitsLinesAndAWorkingUnitsAreCompiledIntoItsUnit()
        {
            Plan("DP5", 5, true);
            Plan("DP6", 6, true);
            Sql.Run("INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('DP5D', '4.1.9.5.01.', 'Pajak DP5', '5', 'D')");
            Sql.Run("INSERT INTO raskd (unitkey, kdtahap, mtgkey, nilai) VALUES ('DP5', '2', 'DP5D', 700000), ('DP6', '2', 'DP5D', 250000)");
            Sql.Run("INSERT INTO raskrtl (unitkey, kdtahap, mtgkey, nilai) VALUES ('DP5', '2', 'DP51', 400000)");

            Ok("Skdask", "insert", "Unitkey=DP5", "Kdunit=1.05.01.01.", "Idxkode=1");
            Ok("Skdask", "insert", "Unitkey=DP5", "Kdunit=1.05.01.01.", "Idxkode=3");
            string d = Sql.Scalar("SELECT idxdask FROM skdask WHERE unitkey = 'DP5' AND idxkode = 1");
            string rtl = Sql.Scalar("SELECT idxdask FROM skdask WHERE unitkey = 'DP5' AND idxkode = 3");
            Assert.Contains("1.05.01.1.05.01.01.00.00.4\t", Ok("Skdask", "list", "Unitkey=DP5", "Idxkode=1"));
            Assert.Contains("4.1.9.5.01.\tPajak DP5\t700000.00", Ok("--parent", "Skdask:Unitkey=DP5,Idxdask=" + d, "Daskd", "list"));
            Assert.Contains("5.2.9.5.01.\tBelanja DP5 satu\t400000.00", Ok("--parent", "Skdask:Unitkey=DP5,Idxdask=" + rtl, "Daskrtl", "list"));

            // The working unit's revenue decree; then its lines become the unit's.
            Ok("Skdask", "insert", "Unitkey=DP6", "Kdunit=1.06.01.01.", "Idxkode=1");
            // Adding the working unit on the DPA menu compiles it into its unit, where the application's option allows.
            Sql.Run("UPDATE webset SET valset = '1' WHERE kdset = 'opsi'");
            try
            {
                Host.Ok("--tahap", "2", "--menu", "3040403", "Daftunituk", "insert", "Unitkeyskpd=DP5", "Unitkeyuk=DP6");
            }
            finally
            {
                Sql.Run("UPDATE webset SET valset = '0' WHERE kdset = 'opsi'");
            }
            Assert.Contains("12\tDesember\t250000.00", Ok("--parent", "Daskd:Unitkey=DP5,Idxdask=" + d + ",Mtgkey=DP5D", "Daskblnd", "list"));
            // A line without breakdown goes with its months.
            Ok("--parent", "Skdask:Unitkey=DP5,Idxdask=" + d, "Daskd", "delete", "Unitkey=DP5", "Idxdask=" + d, "Mtgkey=DP5D");
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM daskblnd WHERE unitkey = 'DP5' AND mtgkey = 'DP5D'"));
        }
    }
}
