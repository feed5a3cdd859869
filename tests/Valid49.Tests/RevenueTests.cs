/*
 * Drives the revenue screens of the page engine through Host as the administrator. Each run passes
 * a menu id, request query values, a screen, an action and field values, then checks the returned
 * text or the first item of the result, and reads back the rows left in the database through Sql.
 * Setup seeds a unit and its accounts under a prefix that is also the unit key, so each test's
 * rows carry their own keys. With rows set, Setup also adds an assessment and a receipt linked to
 * it. Ok and Refused fix how each run must end, and Lines reads a deposit's account lines back as
 * one string.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>Assessments (SKP), receipts (TBP) and deposits (STS): lines, checks, transfers, approval and withdrawal.</summary>
    public class RevenueTests
    {
        /// <summary>
        /// Menu ids passed as --menu. The same screen acts differently under each: an approved
        /// deposit's delete is refused under StsDraft but goes through under StsFinal.
        /// </summary>
        const string TbpSkp = "402010102", TbpSkpFinal = "402010202", StsDraft = "402020101", StsFinal = "402020201";

        /// <summary>As admin, on the menu given, with the revenue treasurer's request values (or those given).</summary>
        static Tuple<int, string> Run(string menu, string query, params string[] args)
        {
            // A null query falls back to the revenue treasurer's values. The given args follow the
            // menu and query options unchanged, so a test can add --parent, the screen, the action
            // and the fields after them.
            return Host.AsAdmin(new[] { "--menu", menu, "--query", query ?? "kode=1&bend=01" }.Concat(args).ToArray());
        }

        /// <summary>
        /// Runs and requires 0 as the result's first item, returning the page text.
        /// </summary>
        static string Ok(string menu, params string[] args)
        {
            return Host.Expect(0, Run(menu, null, args));
        }

        /// <summary>
        /// Runs and requires 1 as the first item, as for a refused action; the returned text holds
        /// the refusal message.
        /// </summary>
        static string Refused(string menu, params string[] args)
        {
            return Host.Expect(1, Run(menu, null, args));
        }

        /// <summary>
        /// A unit u with revenue accounts uD1, uD2 (details) and uH (a header); with an assessment
        /// uS (uD1 1,500, uD2 500, 2 March) and a receipt uT paid against it (uD1 1,000, 5 March) when
        /// rows is set.
        /// </summary>
        static void Setup(string u, bool rows)
        {
            // One SQL batch built by concatenation. The detail accounts get level 5, type D and
            // kdper codes under the header's kdper, against the header's level 4 and type H. For u
            // = RV2, uS assesses 1,500 + 500 = 2,000 and uT pays 1,000 of it on uD1.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '9." + u + ".', 'Dinas " + u + "', '3', 'D');"
                + "INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "D1', '4.9.7." + u + ".01', 'Pajak A', '5', 'D'), ('" + u + "D2', '4.9.7." + u + ".02', 'Pajak B', '5', 'D'), ('" + u + "H', '4.9.7." + u + ".', 'Pajak', '4', 'H');"
                + (rows ? "INSERT INTO skp (unitkey, noskp, kdstatus, idxkode, tglskp) VALUES ('" + u + "', '" + u + "S', '70', 1, '2026-03-02');"
                + "INSERT INTO skpdet (unitkey, noskp, mtgkey, nilai) VALUES ('" + u + "', '" + u + "S', '" + u + "D1', 1500), ('" + u + "', '" + u + "S', '" + u + "D2', 500);"
                + "INSERT INTO tbp (unitkey, notbp, kdstatus, idxkode, tgltbp) VALUES ('" + u + "', '" + u + "T', '61', 1, '2026-03-05');"
                + "INSERT INTO skptbp (unitkey, noskp, notbp) VALUES ('" + u + "', '" + u + "S', '" + u + "T');"
                + "INSERT INTO tbpdetd (unitkey, notbp, mtgkey, nilai) VALUES ('" + u + "', '" + u + "T', '" + u + "D1', 1000);" : ""));
        }

        static string Lines(string u, string nosts)
        {
            // string_agg ordered by mtgkey makes the result independent of row order, so a test
            // can compare it as one string such as RV3D1=2500.00,RV3D2=500.00.
            return Sql.Scalar("SELECT string_agg(mtgkey || '=' || nilai, ',' ORDER BY mtgkey) FROM rkmdetd WHERE unitkey = '" + u + "' AND nosts = '" + nosts + "'");
        }

        [Fact]
        public void Tax_kinds_keep_their_codes_unique()
        {
            // The insert returns the list, in which the new code and name appear tab-separated.
            Assert.Contains("RVPJK\tPajak RV", Host.Ok("Jpajak", "insert", "Kdpajak=RVPJK", "Nmpajak=Pajak RV", "Rumuspjk=0.1"));
            // A second insert with the same code is refused with the uniqueness message.
            Assert.Contains("Kode Pajak harus unik!", Host.AsAdmin("Jpajak", "insert", "Kdpajak=RVPJK", "Nmpajak=Lagi").Item2);
            // An update on the existing code changes the name of one row instead of adding
            // another.
            Assert.Contains("1 baris", Host.Ok("Jpajak", "update", "Kdpajak=RVPJK", "Nmpajak=Pajak RV2"));
            Assert.Equal("Pajak RV2", Sql.Scalar("SELECT nmpajak FROM jpajak WHERE kdpajak = 'RVPJK'"));
        }

        [Fact]
        public void Assessment_is_made_with_account_lines()
        {
            Setup("RV1", false);
            Ok(TbpSkp, "Skp", "insert", "Unitkey=RV1", "Noskp=RV1S", "Tglskp=2026-03-02", "Penyetor=Hotel");
            // The parent is written as Screen:Field=value,...; the detail lines below are saved
            // under that assessment.
            string parent = "Skp:Unitkey=RV1,Noskp=RV1S";
            // Parameter.Key names the chosen account and Parameter.Field its kdper code.
            Ok(TbpSkp, "--parent", parent, "Skpdet", "insert", "Parameter.Key=RV1D1", "Parameter.Field=4.9.7.RV1.01", "Nilai=1500");
            Ok(TbpSkp, "--parent", parent, "Skpdet", "insert", "Parameter.Key=RV1D2", "Parameter.Field=4.9.7.RV1.02", "Nilai=500");
            // A list row holds kdper, name and value, with the value printed to two decimals.
            Assert.Contains("4.9.7.RV1.02\tPajak B\t500.00", Ok(TbpSkp, "--parent", parent, "Skpdet", "list"));
            Assert.Equal("70", Sql.Scalar("SELECT kdstatus FROM skp WHERE noskp = 'RV1S'"));
        }

        [Fact]
        public void Receipt_against_an_assessment_takes_detail_lines_within_what_remains()
        {
            Setup("RV2", true);
            // Inserting a receipt with Noskp also writes the skptbp link to the assessment,
            // checked on the next line.
            Ok(TbpSkp, "Tbpskp", "insert", "Unitkey=RV2", "Notbp=RV2T2", "Kdstatus=61", "Noskp=RV2S", "Tgltbp=2026-03-06", "Penyetor=Hotel");
            Assert.Equal("RV2S", Sql.Scalar("SELECT noskp FROM skptbp WHERE notbp = 'RV2T2'"));
            // The receipts' list, with no activity chosen, only shows them.
            Assert.Contains("RV2T2", Ok(TbpSkp, "Tbpr", "list", "Unitkey=RV2"));
            string parent = "Tbpskp:Unitkey=RV2,Notbp=RV2T2";
            // The key with the -H suffix points at the header account and is refused as not a
            // detail account; the -D key on the next line is accepted.
            Assert.Contains("Rekening yang anda pilih bukan rincian obyek!", Refused(TbpSkp, "--parent", parent, "Tbpdetd", "insert", "Parameter.Key=RV2H-H"));
            Ok(TbpSkp, "--parent", parent, "Tbpdetd", "insert", "Parameter.Key=RV2D2-D");
            // 2,000 assessed, 1,000 paid by the other receipt: 1,000 remains.
            Assert.Contains("melebihi sisa SKP yang belum direalisasikan (1,000.00)!", Refused(TbpSkp, "--parent", parent, "Tbpdetd", "update", "Mtgkey=RV2D2", "Nilai=1000.01"));
            // Exactly the remaining 1,000 passes, where 1,000.01 was refused for one hundredth too
            // much.
            Ok(TbpSkp, "--parent", parent, "Tbpdetd", "update", "Mtgkey=RV2D2", "Nilai=1000");
            Assert.Equal("1000.00", Sql.Scalar("SELECT nilai FROM tbpdetd WHERE notbp = 'RV2T2'"));
            // A line on an activity's spending account takes its journal kind, though no tab position is in the session.
            Sql.Run("INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('RV2R', '5.9.7.RV2.01', 'Belanja RV2', '5', 'D')");
            Ok(TbpSkp, "--parent", parent, "Tbpdetr", "insert", "Parameter.Key=RV2R-D", "Kdkegunit=RV2K", "Nilai=100");
            Assert.Equal("12", Sql.Scalar("SELECT nojetra FROM tbpdetr WHERE notbp = 'RV2T2'"));
        }

        [Fact]
        public void Deposit_takes_receipts_and_assessments_lines()
        {
            Setup("RV3", true);
            // The deposit is inserted without a status; 16 is what this menu stores.
            Ok(StsDraft, "Sts", "insert", "Unitkey=RV3", "Nosts=RV3A", "Tglsts=2026-03-06");
            Assert.Equal("16", Sql.Scalar("SELECT kdstatus FROM sts WHERE nosts = 'RV3A'"));
            // A deposit date of 4 March, before the receipt's 5 March, is refused. The receipt is
            // then taken with the deposit's own date of 6 March.
            Assert.Contains("Tanggal STS tidak boleh mendahului tanggal TBP!",
                Refused(StsDraft, "--parent", "Sts:Unitkey=RV3,Nosts=RV3A", "Tbpsts", "insert", "Parameter.Key=RV3T", "Tglsts=2026-03-04"));
            Ok(StsDraft, "--parent", "Sts:Unitkey=RV3,Nosts=RV3A", "Tbpsts", "insert", "Parameter.Key=RV3T");
            Ok(StsDraft, "--parent", "Sts:Unitkey=RV3,Nosts=RV3A", "Skpsts", "insert", "Parameter.Key=RV3S");
            // RV3D1 = 1,000 from receipt RV3T + 1,500 from assessment RV3S = 2,500. RV3D2 = 500
            // comes from the assessment only.
            Assert.Equal("RV3D1=2500.00,RV3D2=500.00", Lines("RV3", "RV3A"));
            Ok(StsDraft, "--parent", "Sts:Unitkey=RV3,Nosts=RV3A", "Tbpsts", "delete", "Notbp=RV3T");
            // Removing the receipt takes back only its 1,000 and leaves the assessment's lines as
            // they were.
            Assert.Equal("RV3D1=1500.00,RV3D2=500.00", Lines("RV3", "RV3A"));
        }

        [Fact]
        public void Approved_deposit_holds_its_receipts_and_withdraws_only_unbooked()
        {
            Setup("RV4", true);
            // Seeded directly in SQL as a deposit holding receipt RV4T, with no approval date yet.
            Sql.Run("INSERT INTO sts (unitkey, nosts, kdstatus, idxkode, tglsts) VALUES ('RV4', 'RV4A', '16', 1, '2026-03-06');"
                + "INSERT INTO tbpsts (unitkey, nosts, notbp) VALUES ('RV4', 'RV4A', 'RV4T')");
            // An approval date of 5 March, before the deposit's 6 March, is refused; 7 March is
            // accepted and stored.
            Assert.Contains("Tanggal pengesahaan tidak boleh melebihi tanggal STS!", Refused(StsFinal, "Sts", "update", "Unitkey=RV4", "Nosts=RV4A", "Tglvalid=2026-03-05"));
            Ok(StsFinal, "Sts", "update", "Unitkey=RV4", "Nosts=RV4A", "Tglvalid=2026-03-07");
            Assert.Equal("2026-03-07", Sql.Scalar("SELECT tglvalid::text FROM sts WHERE nosts = 'RV4A'"));
            // While it is approved, the deposit cannot be deleted under the draft menu, and its
            // receipt cannot be deleted while the deposit holds it.
            Assert.Contains("Data sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!", Refused(StsDraft, "Sts", "delete", "Unitkey=RV4", "Nosts=RV4A"));
            Assert.Contains("TBP ini sudah digunakan di STS!", Refused(TbpSkpFinal, "Tbpskp", "delete", "Unitkey=RV4", "Notbp=RV4T"));

            // A cash-book row naming the deposit blocks the delete under the final menu. Once that
            // row is removed, the same delete goes through.
            Sql.Run("INSERT INTO bkud (nobukas, unitkey, nosts) VALUES ('RV4K', 'RV4', 'RV4A')");
            Assert.Contains("STS ini sudah dicatat di BKU!", Refused(StsFinal, "Sts", "delete", "Unitkey=RV4", "Nosts=RV4A"));
            Sql.Run("DELETE FROM bkud WHERE nobukas = 'RV4K'");
            Ok(StsFinal, "Sts", "delete", "Unitkey=RV4", "Nosts=RV4A");
            // The row is still there after the delete, with tglvalid emptied: deleting an approved
            // deposit withdraws its approval.
            Assert.Equal("", Sql.Scalar("SELECT coalesce(tglvalid::text, '') FROM sts WHERE nosts = 'RV4A'"));
        }

        [Fact]
        public void Assessment_withdrawn_only_while_no_receipt_pays_it()
        {
            Setup("RV5", true);
            // Approving the assessment makes delete a withdrawal, which is refused while skptbp
            // links a receipt to it.
            Sql.Run("UPDATE skp SET tglvalid = '2026-03-03' WHERE noskp = 'RV5S'");
            Assert.Contains("SKP ini sudah dilekatkan di TBP!", Refused(TbpSkp, "Skp", "delete", "Unitkey=RV5", "Noskp=RV5S"));
            Sql.Run("DELETE FROM skptbp WHERE noskp = 'RV5S'");
            Ok(TbpSkp, "Skp", "delete", "Unitkey=RV5", "Noskp=RV5S");
            // The assessment survives with its approval date cleared.
            Assert.Equal("", Sql.Scalar("SELECT coalesce(tglvalid::text, '') FROM skp WHERE noskp = 'RV5S'"));
            // An assessment with no approval date is removed outright by the same delete.
            Sql.Run("INSERT INTO skp (unitkey, noskp, kdstatus, tglskp) VALUES ('RV5', 'RV5D', '70', '2026-03-02')");
            Ok(TbpSkp, "Skp", "delete", "Unitkey=RV5", "Noskp=RV5D");
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM skp WHERE noskp = 'RV5D'"));
        }

        [Fact]
        public void Returned_cash_advance_lowers_what_a_treasurer_may_pass_on()
        {
            Setup("RV6", false);
            // Treasurer RV6B holds a balance of 1,000, and RV6P is a second treasurer of the unit
            // with none. Receipt RV6L carries the transfer lines tested below.
            Sql.Run("INSERT INTO bend (keybend, unitkey, jns_bend, jab_bend, saldobend) VALUES ('RV6B', 'RV6', '02', 'B01', 1000), ('RV6P', 'RV6', '12', 'B02', 0);"
                + "INSERT INTO tbp (unitkey, notbp, kdstatus, keybend, idxkode, tgltbp) VALUES ('RV6', 'RV6L', '37', 'RV6B', 6, '2026-03-11')");
            // This screen runs with other request values. r.Item2 is passed as the assert message
            // so that a failure shows the page text.
            Tuple<int, string> r = Run(StsDraft, "kode=6&bend=02", "Stsup", "insert", "Unitkey=RV6", "Nosts=RV6U", "Keybend=RV6B", "Tglsts=2026-03-10");
            Assert.True(r.Item1 == 0, r.Item2);
            // Under Stsup the stored status is 13, not the 16 that the Sts screen stores on the
            // same menu, and one rkmdetb line is made.
            Assert.Equal("13", Sql.Scalar("SELECT kdstatus FROM sts WHERE nosts = 'RV6U'"));
            Assert.Equal("REK_UP 12", Sql.Scalar("SELECT mtgkey || ' ' || nojetra FROM rkmdetb WHERE nosts = 'RV6U'"));
            // The returned amount is set to 400, which leaves 1,000 − 400 = 600 that may still be
            // passed on.
            Sql.Run("UPDATE rkmdetb SET nilai = 400 WHERE nosts = 'RV6U'");

            string[] under = { "--parent", "Tbp:Unitkey=RV6,Notbp=RV6L" };
            Assert.Equal(0, Run(StsDraft, "kode=6&bend=02", under.Concat(new[] { "Tbpdett", "insert", "Parameter.Key=RV6P" }).ToArray()).Item1);
            r = Run(StsDraft, "kode=6&bend=02", under.Concat(new[] { "Tbpdett", "update", "Keybend=RV6P", "Nojetra=31", "Nilai=700" }).ToArray());
            // 1,000 − 400 − 700 = −100, the figure the message reports. The refused update leaves
            // the line at 0.00, and 600 is then accepted.
            Assert.Contains("melebihi sisa saldo kas Bank yang bisa dilimpahkan (-100.00)!", r.Item2);
            Assert.Equal("0.00", Sql.Scalar("SELECT nilai FROM tbpdett WHERE notbp = 'RV6L'"));
            Assert.Equal(0, Run(StsDraft, "kode=6&bend=02", under.Concat(new[] { "Tbpdett", "update", "Keybend=RV6P", "Nojetra=31", "Nilai=600" }).ToArray()).Item1);
            Assert.Equal("600.00", Sql.Scalar("SELECT nilai FROM tbpdett WHERE notbp = 'RV6L'"));
        }
    }
}
