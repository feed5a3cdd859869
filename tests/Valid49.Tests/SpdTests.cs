/*
 * Checks the SPD screens against a DPA that Setup writes straight into the database, with monthly
 * amounts for each account. Every call goes through Run as admin in stage 2, on the draft menu
 * unless the approval menu is named. Ok expects exit code 0 and Refused expects code 1. Spd
 * inserts an SPD for a range of months and returns its generated idxsko, which Lines then uses to
 * read back a line table as account=amount pairs.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>SPDs: made from the DPA's lines for their months, their lines checked against the DPA, approved, deleted.</summary>
    public class SpdTests
    {
        const string Draft = "3050101", Final = "3050102";

        /// <summary>As admin in stage 2, on the SPD menu given.</summary>
        static Tuple<int, string> Run(string menu, params string[] args)
        {
            // Stage 2 matches the kdtahap of every DPA row that Setup writes.
            return Host.AsAdmin(new[] { "--tahap", "2", "--menu", menu, "--query", "kode=1" }.Concat(args).ToArray());
        }

        static string Ok(params string[] args)
        {
            return Host.Expect(0, Run(Draft, args));
        }

        static string Refused(string menu, params string[] args)
        {
            return Host.Expect(1, Run(menu, args));
        }

        static string Scalar(string sql) { return Sql.Scalar(sql); }

        /// <summary>
        /// A unit u with an activity uK; its DPA in stage 2 (made as the DPA screens keep it): spending
        /// uR1 12,000 (1,000 a month) and uR2 6,000 (500 a month) of the activity, indirect uT1 24,000
        /// (2,000 a month), financing uB1 8,000 (1,000 a month, January to August), revenue uP1 5,000.
        /// </summary>
        static void Setup(string u)
        {
            // The monthly tables are filled with generate_series over the month numbers, and the
            // revenue DPA gets no monthly rows at all.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '7." + u + ".', 'Dinas " + u + "', '4', 'D');"
                + "INSERT INTO kegunit (kdkegunit, unitkey, nukeg, nmkegunit, kdtahap) VALUES ('" + u + "K', '" + u + "', '1." + u + ".01', 'Kegiatan " + u + "', '2');"
                + "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "R1', '5.2.2." + u + ".01', 'Belanja ATK " + u + "', '5', 'D'), ('" + u + "R2', '5.2.2." + u + ".02', 'Belanja Cetak " + u + "', '5', 'D'), ('" + u + "T1', '5.1.1." + u + ".01', 'Gaji " + u + "', '5', 'D');"
                + "INSERT INTO matangb (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "B1', '6.2.2." + u + ".01', 'Penyertaan Modal " + u + "', '5', 'D');"
                + "INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "P1', '4.1.1." + u + ".01', 'Pajak " + u + "', '5', 'D');"
                + "INSERT INTO daskr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, nilai) VALUES ('" + u + "', '2', 'D" + u + "', '" + u + "K', '" + u + "R1', 12000), ('" + u + "', '2', 'D" + u + "', '" + u + "K', '" + u + "R2', 6000);"
                + "INSERT INTO daskblnr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, kd_bulan, nilai) SELECT '" + u + "', '2', 'D" + u + "', '" + u + "K', m, b, CASE m WHEN '" + u + "R1' THEN 1000 ELSE 500 END FROM generate_series(1, 12) b, unnest(ARRAY['" + u + "R1', '" + u + "R2']) m;"
                + "INSERT INTO daskrtl (unitkey, kdtahap, idxdask, mtgkey, nilai) VALUES ('" + u + "', '2', 'D" + u + "', '" + u + "T1', 24000);"
                + "INSERT INTO daskblnrtl (unitkey, kdtahap, idxdask, mtgkey, kd_bulan, nilai) SELECT '" + u + "', '2', 'D" + u + "', '" + u + "T1', b, 2000 FROM generate_series(1, 12) b;"
                + "INSERT INTO daskb (unitkey, kdtahap, idxdask, mtgkey, nilai) VALUES ('" + u + "', '2', 'D" + u + "', '" + u + "B1', 8000);"
                + "INSERT INTO daskblnb (unitkey, kdtahap, idxdask, mtgkey, kd_bulan, nilai) SELECT '" + u + "', '2', 'D" + u + "', '" + u + "B1', b, 1000 FROM generate_series(1, 8) b;"
                + "INSERT INTO daskd (unitkey, kdtahap, idxdask, mtgkey, nilai) VALUES ('" + u + "', '2', 'D" + u + "', '" + u + "P1', 5000);");
        }

        /// <summary>A draft SPD of the unit for the months given, its lines transferred from the DPA; its key.</summary>
        static string Spd(string u, string nosko, int from, int to, params string[] more)
        {
            // The date is built by writing the start month after 2026-0, so every call here passes
            // a single-digit month as from.
            Ok(new[] { "Sko", "insert", "Unitkey=" + u, "Nosko=" + nosko, "Tglsko=2026-0" + from + "-01", "Kd_bulan1=" + from, "Kd_bulan2=" + to }.Concat(more).ToArray());
            // The key is generated, so it is looked up by the SPD number.
            return Scalar("SELECT idxsko FROM sko WHERE nosko = '" + nosko + "'");
        }

        static string Lines(string table, string idxsko)
        {
            // Lines are joined as account=amount in account order; with no lines the result is
            // empty, which the tests compare with "".
            return Scalar("SELECT string_agg(mtgkey || '=' || nilai, ' ' ORDER BY mtgkey) FROM " + table + " WHERE idxsko = '" + idxsko + "'");
        }

        [Fact]
        public void SpdForTheFirstMonthsTakesTheDpaLinesOfThoseMonths()
        {
            Setup("SP1");
            string i = Spd("SP1", "SPD/SP1/1", 1, 3);

            // Three months give R1 3 × 1,000 = 3,000, R2 3 × 500 = 1,500, T1 3 × 2,000 = 6,000 and
            // B1 3 × 1,000 = 3,000.
            Assert.Equal("SP1R1=3000.00 SP1R2=1500.00", Lines("skordet", i));
            Assert.Equal("SP1T1=6000.00", Lines("skortldet", i));
            Assert.Equal("SP1B1=3000.00", Lines("skobdet", i));
            // The activity line list shows code, name and amount.
            string list = Ok("--parent", "Sko:Idxsko=" + i, "Skordet", "list");
            Assert.Contains("5.2.2.SP1.01\tBelanja ATK SP1\t3000.00", list);
            Assert.Contains("5.2.2.SP1.02\tBelanja Cetak SP1\t1500.00", list);
            // The list of SPDs sums the lines of the kind its link names (2: the activities).
            Assert.Contains("SPD/SP1/1\t2026-01-01\t", Ok("Sko", "list", "Unitkey=SP1", "Idxkode=2").Split('\n').Single(l => l.EndsWith("\t4500.00")));
            // The number is unique within the unit: a second SPD of that number is refused.
            Assert.Contains("Nomor SPD harus unik!", Refused(Draft, "Sko", "insert", "Unitkey=SP1", "Nosko=SPD/SP1/1", "Kd_bulan1=4", "Kd_bulan2=4"));
            // Just the first SPD was saved.
            Assert.Equal("1", Scalar("SELECT count(*) FROM sko WHERE unitkey = 'SP1'"));
        }

        [Fact]
        public void SpdLinePastWhatTheDpaLeavesIsRefused()
        {
            Setup("SP2");
            // There are two SPDs, January to March and April to June, and each takes 3,000 of R1.
            string first = Spd("SP2", "SPD/SP2/1", 1, 3);
            Spd("SP2", "SPD/SP2/2", 4, 6);
            string parent = "Sko:Idxsko=" + first;

            // The DPA's 12,000 less the 3,000 of the SPD of April to June leaves 9,000 for this one.
            Assert.Equal("Nilai DPA = 12,000.00. Realisasi = 3,000.00. Nilai rekening 5.2.2.SP2.01 (9,000.01) melebihi sisa DPA yang belum direalisasikan (9,000.00)!",
                Refused(Draft, "--parent", parent, "Skordet", "update", "Kdkegunit=SP2K", "Mtgkey=SP2R1", "Nilai=9000.01"));
            // The refused update leaves the transferred 3,000 and 1,500 in place.
            Assert.Equal("SP2R1=3000.00 SP2R2=1500.00", Lines("skordet", first));
            // Exactly 9,000 is the limit, and it is accepted.
            Assert.Contains("1 baris", Ok("--parent", parent, "Skordet", "update", "Kdkegunit=SP2K", "Mtgkey=SP2R1", "Nilai=9000"));

            // Indirect spending and financing lines are held to their own DPA lines.
            Assert.Equal("Nilai DPA = 24,000.00. Realisasi SPD = 6,000.00) melebihi sisa DPA yang belum direalisasikan (18,000.00)!",
                Refused(Draft, "--parent", parent, "Skortldet", "update", "Mtgkey=SP2T1", "Nilai=18001"));
            // For financing, 8,000 less the 3,000 of April to June leaves 5,000; for indirect
            // spending above, 24,000 less 6,000 leaves 18,000.
            Assert.Contains("melebihi sisa DPA yang belum direalisasikan (5,000.00)!",
                Refused(Draft, "--parent", parent, "Skobdet", "update", "Mtgkey=SP2B1", "Nilai=5001"));
            // A revenue line may not pass the DPA's revenue with the SPDs before it.
            Assert.Equal("Total Nilai SPD melebihi Nilai DPA!",
                Refused(Draft, "--parent", parent, "Skoddet", "insert", "Mtgkey=SP2P1", "Parameter.Key=SP2P1-D", "Nilai=5001"));
            // 5,000 is exactly the revenue DPA, and it is taken.
            Ok("--parent", parent, "Skoddet", "insert", "Mtgkey=SP2P1", "Parameter.Key=SP2P1-D", "Nilai=5000");
            Assert.Equal("SP2P1=5000.00", Lines("skoddet", first));
        }

        [Fact]
        public void ApprovedSpdIsNotDeletedButADraftIsWithItsLines()
        {
            Setup("SP3");
            string approved = Spd("SP3", "SPD/SP3/1", 1, 3);
            string draft = Spd("SP3", "SPD/SP3/2", 4, 6);

            // Approval may not be dated before the SPD.
            Assert.Equal("Tanggal pengesahaan tidak boleh melebihi tanggal SPD!", Refused(Final, "Sko", "update", "Idxsko=" + approved, "Tglvalid=2025-12-31"));
            // Run is called directly on the approval menu, and its output reports one row changed.
            Assert.Contains("1 baris", Run(Final, "Sko", "update", "Idxsko=" + approved, "Tglvalid=2026-01-10").Item2);
            Assert.Equal("2026-01-10", Scalar("SELECT to_char(tglvalid, 'YYYY-MM-DD') FROM sko WHERE idxsko = '" + approved + "'"));

            // On the draft menu, deleting the approved SPD is refused, and its two lines stay.
            Assert.Equal("SK sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!", Refused(Draft, "Sko", "delete", "Idxsko=" + approved));
            Assert.Equal("2", Scalar("SELECT count(*) FROM skordet WHERE idxsko = '" + approved + "'"));

            Ok("Sko", "delete", "Idxsko=" + draft);
            // The three counts add up to 0 just when the SPD and its spending and indirect lines
            // are all gone.
            Assert.Equal("0", Scalar("SELECT (SELECT count(*) FROM sko WHERE idxsko = '" + draft + "') + (SELECT count(*) FROM skordet WHERE idxsko = '" + draft + "') + (SELECT count(*) FROM skortldet WHERE idxsko = '" + draft + "')"));
        }

        [Fact]
        public void SuperUserDeletesADraftThroughTheProcedure()
        {
            Setup("SP4");
            string i = Spd("SP4", "SPD/SP4/1", 1, 2);
            // With AllowSuperUser=true, the header and its spending and financing lines are
            // removed.
            Assert.Contains("1 baris", Ok("Sko", "delete", "Idxsko=" + i, "AllowSuperUser=true"));
            Assert.Equal("0", Scalar("SELECT (SELECT count(*) FROM sko WHERE idxsko = '" + i + "') + (SELECT count(*) FROM skordet WHERE idxsko = '" + i + "') + (SELECT count(*) FROM skobdet WHERE idxsko = '" + i + "')"));
        }

        [Fact]
        public void LinesAddedByHandTakeTheDpaAmountOfTheMonths()
        {
            Setup("SP5");
            // Transfer=false makes an SPD for April and May with no lines.
            string i = Spd("SP5", "SPD/SP5/1", 4, 5, "Transfer=false");
            string parent = "Sko:Idxsko=" + i;
            Assert.Equal("", Lines("skordet", i));

            // Parameter.Key names the activity and the account, and the line takes two months of
            // R2 at 500, which is 1,000.
            Ok("--parent", parent, "Skokegdet", "insert", "Parameter.Key=SP5K-SP5R2-D");
            // The indirect line takes two months of T1 at 2,000, which is 4,000.
            Ok("--parent", parent, "Skortldet", "insert", "Parameter.Key=SP5T1");
            Assert.Equal("SP5R2=1000.00", Lines("skordet", i));
            Assert.Equal("SP5T1=4000.00", Lines("skortldet", i));
            Assert.Contains("5.2.2.SP5.02\tBelanja Cetak SP5\t1000.00", Ok("--parent", parent, "Skokegdet", "list", "Kdkegunit=SP5K"));
            // Only a detail account is taken.
            Assert.Equal("Rekening yang anda pilih bukan rincian obyek!", Refused(Draft, "--parent", parent, "Skortldet", "insert", "Parameter.Key=SP5T1-H"));

            // Deleting the activity line by activity and account leaves the spending table empty
            // again.
            Ok("--parent", parent, "Skokegdet", "delete", "Kdkegunit=SP5K", "Mtgkey=SP5R2");
            Assert.Equal("", Lines("skordet", i));
        }

        [Fact]
        public void WithOptdpaDTheTransferTakesTheWholeDpaLine()
        {
            Setup("SP6");
            // With optdpa set to D, the transfer takes the whole DPA line, 12,000 and 6,000, even
            // for January alone; finally sets K back for the other tests.
            Sql.Run("UPDATE webset SET valset = 'D' WHERE kdset = 'optdpa'");
            try
            {
                string i = Spd("SP6", "SPD/SP6/1", 1, 1);
                Assert.Equal("SP6R1=12000.00 SP6R2=6000.00", Lines("skordet", i));
            }
            finally
            {
                Sql.Run("UPDATE webset SET valset = 'K' WHERE kdset = 'optdpa'");
            }
        }
    }
}
