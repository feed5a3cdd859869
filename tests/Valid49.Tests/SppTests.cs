/*
 * Drives the payment-request screens end to end through Host. Each test builds its own unit with
 * Setup under a distinct suffix, SA to SH, so rows from different tests never share keys in the
 * one database. With, Ok and Refused put the menu id and a query of kode and bend=02 before the
 * screen's arguments. Refused expects exit code 1 and returns the trimmed message for an exact
 * comparison. LsRequest must follow Setup, since its request names the unit's SPD, treasurer and
 * activity keys. Tests that switch a webset flag set it back in a finally block, because the
 * settings table is shared by every test.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>
    /// Payment requests (SPP) and orders (SPM): their lines checked against the SPD or the DPA, UP and
    /// GU requests, approval, the transfer into an SPM, salaries, fund sources, and the advances.
    /// </summary>
    public class SppTests
    {
        // The screens' menu ids: 41501.. drafting and 41502.. approval of an SPP, 41601.. drafting of an
        // SPM; ending 04 LS, 06 UP, 07 GU/TU.
        const string Ls = "4150104", LsSah = "4150204", Up = "4150106", Gu = "4150107", SpmLs = "4160104";

        /// <summary>
        /// Builds the command line with the menu and query first, then the screen and its action.
        /// bend=02 matches the treasurer type '02' that Setup gives the unit's bend row. For
        /// example, With(Ls, "2", {"Spp", "list"}) gives --menu 4150104 --query kode=2&amp;bend=02
        /// Spp list.
        /// </summary>
        static string[] With(string menu, string kode, string[] args)
        {
            return new[] { "--menu", menu, "--query", "kode=" + kode + "&bend=02" }.Concat(args).ToArray();
        }

        static string Ok(string menu, string kode, params string[] args)
        {
            return Host.Ok(With(menu, kode, args));
        }

        /// <summary>
        /// Runs the command as admin and asserts exit code 1, which marks a refusal. Trim drops
        /// surrounding whitespace so the message can be compared whole with Assert.Equal.
        /// </summary>
        static string Refused(string menu, string kode, params string[] args)
        {
            Tuple<int, string> r = Host.AsAdmin(With(menu, kode, args));
            Assert.Equal(1, r.Item1);
            return r.Item2.Trim();
        }

        /// <summary>
        /// A unit u of its own with its treasurer (cash 1,000,000, bank 5,000,000), an activity with two
        /// accounts, an SPD of 10 January giving them 3,000,000 and 2,000,000, and their DPA of the stage
        /// 2 (the admin's) of 6,000,000 and 4,000,000.
        /// </summary>
        static void Setup(string u)
        {
            // Runs as one batch of statements. Every key and code carries u, so u = "SA" gives
            // unit SA, treasurer SAB, activity SAK, accounts SAR1 and SAR2 (5.2.SA.01 and
            // 5.2.SA.02) and SPD SAS, and the tests then address the rows by these names.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '8." + u + ".', 'Dinas " + u + "', '4', 'D');" +
                "INSERT INTO pegawai (nip, unitkey, nama) VALUES ('" + u + "N', '" + u + "', 'Bendahara " + u + "');" +
                "INSERT INTO bend (keybend, unitkey, nip, jns_bend, saldobend, saldobendt) VALUES ('" + u + "B', '" + u + "', '" + u + "N', '02', 5000000, 1000000);" +
                "INSERT INTO mpgrm (idprgrm, nuprgrm, nmprgrm) VALUES ('" + u + "P', '" + u + "', 'Program " + u + "');" +
                "INSERT INTO mkegiatan (kdkegunit, idprgrm, nukeg, nmkegunit, type) VALUES ('" + u + "K', '" + u + "P', '" + u + ".001', 'Kegiatan " + u + "', 'D');" +
                "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "R1', '5.2." + u + ".01', 'Belanja " + u + " satu', '5', 'D'), ('" + u + "R2', '5.2." + u + ".02', 'Belanja " + u + " dua', '5', 'D');" +
                "INSERT INTO sko (idxsko, unitkey, nosko, tglsko, kdtahap, idxkode) VALUES ('" + u + "S', '" + u + "', 'SPD-" + u + "', '2026-01-10', '2', 2);" +
                "INSERT INTO skordet (unitkey, idxsko, kdkegunit, mtgkey, nilai) VALUES ('" + u + "', '" + u + "S', '" + u + "K', '" + u + "R1', 3000000), ('" + u + "', '" + u + "S', '" + u + "K', '" + u + "R2', 2000000);" +
                "INSERT INTO daskr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, nilai) VALUES ('" + u + "', '2', '1', '" + u + "K', '" + u + "R1', 6000000), ('" + u + "', '2', '1', '" + u + "K', '" + u + "R2', 4000000)");
        }

        /// <summary>An SPP-LS of 1 February for the unit's activity, under its SPD, with its two lines of 1,000,000 and 500,000.</summary>
        static string LsRequest(string u, string nospp)
        {
            // The header names the SPD of 10 January, so Tgspp of 1 February does not predate it.
            // The two lines inserted next hang under this header.
            Ok(Ls, "2", "Spp", "insert", "Unitkey=" + u, "Nospp=" + nospp, "Tgspp=2026-02-01", "Idxsko=" + u + "S", "Tglsko=2026-01-10",
                "Keybend=" + u + "B", "Kdkegunit=" + u + "K", "Keperluan=Belanja " + u);
            // A parent is written Entity:Key=value,... and passed after --parent to address the
            // child screen of this request.
            string parent = "Spp:Unitkey=" + u + ",Nospp=" + nospp;
            // Parameter.Key picks the account by its mtgkey. Both values stay within the 3,000,000
            // and 2,000,000 that the SPD gives the accounts.
            Ok(Ls, "2", "--parent", parent, "Sppdetr", "insert", "Parameter.Key=" + u + "R1", "Nilai=1000000");
            Ok(Ls, "2", "--parent", parent, "Sppdetr", "insert", "Parameter.Key=" + u + "R2", "Nilai=500000");
            return parent;
        }

        static string Value(string sql)
        {
            return Sql.Scalar(sql);
        }

        [Fact]
        public void LsRequestListsItsLinesAndTotalAndRefusesALineOverTheSpd()
        {
            Setup("SA");
            string parent = LsRequest("SA", "SPP-SA/1");
            string lines = Ok(Ls, "2", "--parent", parent, "Sppdetr", "list");
            Assert.Contains("5.2.SA.01\tBelanja SA satu\t1000000.00", lines);
            Assert.Contains("5.2.SA.02\tBelanja SA dua\t500000.00", lines);
            // The activity row totals the two lines: 1,000,000 + 500,000 = 1,500,000.
            Assert.Contains("SA.001\tKegiatan SA\t1500000.00", Ok(Ls, "2", "--parent", parent, "Sppdetkeg", "list"));

            // 3,500,000 passes the 3,000,000 that the SPD gives the account: refused, and the line keeps its value.
            Assert.Equal("Nilai SPD = 3,000,000.00. Realisasi SPD = 3,500,000.00. Nilai rekening 5.2.SA.01 (3,500,000.00) melebihi sisa SPD yang belum direalisasikan (-500,000.00)!",
                Refused(Ls, "2", "--parent", parent, "Sppdetr", "update", "Mtgkey=SAR1", "Nilai=3500000"));
            Assert.Equal("1000000.00", Value("SELECT nilai FROM sppdetr WHERE unitkey = 'SA' AND mtgkey = 'SAR1'"));
            // Exactly 3,000,000 equals the SPD's amount for the account, and it is accepted.
            Ok(Ls, "2", "--parent", parent, "Sppdetr", "update", "Mtgkey=SAR1", "Nilai=3000000");
        }

        [Fact]
        public void WithVldspddpaALineIsCheckedAgainstTheDpaAndARequestMayNotPredateItsSpd()
        {
            Setup("SB");
            string parent = LsRequest("SB", "SPP-SB/1");
            // Setting vldspddpa to '1' moves the line check from the SPD to the DPA. The finally
            // block sets it back to '0', so the date check below and later tests run without it.
            Sql.Run("UPDATE webset SET valset = '1' WHERE kdset = 'vldspddpa'");
            try
            {
                // Past the SPD (3,000,000) but within the DPA (6,000,000) the line is kept; past the DPA it is refused.
                Ok(Ls, "2", "--parent", parent, "Sppdetr", "update", "Mtgkey=SBR1", "Nilai=3500000");
                // 6,500,000 is checked against the DPA's 6,000,000 for account SBR1.
                Assert.StartsWith("Nilai DPA = 6,000,000.00. Realisasi DPA = 6,500,000.00.",
                    Refused(Ls, "2", "--parent", parent, "Sppdetr", "update", "Mtgkey=SBR1", "Nilai=6500000"));
            }
            finally
            {
                Sql.Run("UPDATE webset SET valset = '0' WHERE kdset = 'vldspddpa'");
            }
            // Tgspp of 5 January precedes the SPD's Tglsko of 10 January.
            Assert.Equal("Tanggal SPP tidak boleh mendahului tanggal SPD!",
                Refused(Ls, "2", "Spp", "insert", "Unitkey=SB", "Nospp=SPP-SB/2", "Tgspp=2026-01-05", "Idxsko=SBS", "Tglsko=2026-01-10"));
        }

        [Fact]
        public void UpRequestHasItsUpLineWithinTheSkUpAndGuRequestItsStatus()
        {
            Setup("SC");
            // The SK UP of 1,000,000 for the unit at stage 2 is the ceiling for the UP line.
            Sql.Run("INSERT INTO nskup (unitkey, kdtahap, nilai, pagu) VALUES ('SC', '2', 1000000, 1000000)");
            Ok(Up, "6", "Sppup", "insert", "Unitkey=SC", "Nospp=SPP-UP-SC", "Tgspp=2026-01-15", "Idxsko=SCS", "Tglsko=2026-01-10", "Keybend=SCB");
            string up = "Sppup:Unitkey=SC,Nospp=SPP-UP-SC";
            // The new UP request starts with its UP account line at 0.
            Assert.Contains("1.1.1.03.01\tUang Persediaan\t0.00", Ok(Up, "6", "--parent", up, "Sppdetbup", "list"));
            // 1,200,000 exceeds the SK UP's 1,000,000. The 800,000 on the next call is within it.
            Assert.Equal("Total UP untuk SKPD ini (1,200,000.00) melebihi nilai yang ditentukan di SK UP (1,000,000.00)",
                Refused(Up, "6", "--parent", up, "Sppdetbup", "update", "Mtgkey=REK_UP", "Nilai=1200000"));
            Ok(Up, "6", "--parent", up, "Sppdetbup", "update", "Mtgkey=REK_UP", "Nilai=800000");
            // The request list shows the number, the date and the 800,000 now on its UP line.
            Assert.Contains("SPP-UP-SC\t2026-01-15\t0001-01-01\t\t001\t800000.00", Ok(Up, "6", "Sppup", "list", "Unitkey=SC"));

            // A GU request of a spending treasurer (02) is of status 22 with the GU text; its activity line is picked by key.
            Ok(Gu, "2", "Spp", "insert", "Unitkey=SC", "Nospp=SPP-GU-SC", "Tgspp=2026-02-10", "Idxsko=SCS", "Tglsko=2026-01-10", "Keybend=SCB");
            // The insert gave neither status nor purpose; the GU menu filled in both.
            Assert.Equal("22 Penggantian Uang Persediaan", Value("SELECT kdstatus || ' ' || keperluan FROM spp WHERE nospp = 'SPP-GU-SC'"));
            // The key names activity SCK and account SCR2.
            Ok(Gu, "2", "--parent", "Spp:Unitkey=SC,Nospp=SPP-GU-SC", "Sppdetkeg", "insert", "Parameter.Key=SCK-SCR2-D");
            // The account's value is set under the activity row, whose parent key adds Kdkegunit.
            // The activity list then totals 250,000.
            Ok(Gu, "2", "--parent", "Sppdetkeg:Unitkey=SC,Nospp=SPP-GU-SC,Kdkegunit=SCK", "Sppdetrkeg", "update", "Mtgkey=SCR2", "Nilai=250000");
            Assert.Contains("SC.001\tKegiatan SC\t250000.00", Ok(Gu, "2", "--parent", "Spp:Unitkey=SC,Nospp=SPP-GU-SC", "Sppdetkeg", "list"));
        }

        [Fact]
        public void ApprovedRequestIsCarriedIntoAnSpmAndIsThenRefusedDeletion()
        {
            Setup("SD");
            LsRequest("SD", "SPP-SD/1");
            // Approval dated 31 January precedes the request's 1 February and is refused. 2
            // February is accepted on the next call.
            Assert.Equal("Tanggal pengesahaan tidak boleh kurang dari tanggal SPP!",
                Refused(LsSah, "2", "Spp", "update", "Unitkey=SD", "Nospp=SPP-SD/1", "Tglvalid=2026-01-31"));
            Ok(LsSah, "2", "Spp", "update", "Unitkey=SD", "Nospp=SPP-SD/1", "Tglvalid=2026-02-02");

            // The SPM date of 31 January precedes the SPP's 1 February.
            Assert.Equal("Tanggal SPM tidak boleh mendahului tanggal SPP!",
                Refused(SpmLs, "2", "Antarbyr", "insert", "Unitkey=SD", "Nospm=SPM-SD/1", "Nospp=SPP-SD/1", "Tgspp=2026-02-01", "Tglspm=2026-01-31"));
            Ok(SpmLs, "2", "Antarbyr", "insert", "Unitkey=SD", "Nospm=SPM-SD/1", "Nospp=SPP-SD/1", "Tgspp=2026-02-01", "Tglspm=2026-02-03");
            // TransferSPPkeSPM: the SPP's purpose, lines, SPD and treasurer go to the SPM.
            Assert.Contains("SPM-SD/1\t2026-02-03\t0001-01-01\t\tSPP-SD/1\tBelanja SD", Ok(SpmLs, "2", "Antarbyr", "list", "Unitkey=SD"));
            // The SPM keeps SPD SDS, treasurer SDB and activity SDK. It has two lines summing
            // 1,000,000 + 500,000 = 1,500,000.
            Assert.Equal("SDS SDB SDK 2 1500000.00", Value("SELECT a.idxsko || ' ' || a.keybend || ' ' || a.kdkegunit || ' ' || count(*) || ' ' || sum(d.nilai) FROM antarbyr a JOIN spmdetr d ON d.unitkey = a.unitkey AND d.nospm = a.nospm WHERE a.nospm = 'SPM-SD/1' GROUP BY a.idxsko, a.keybend, a.kdkegunit"));

            // In use: neither deleted while drafting (tglspp on) nor taken back to draft in approval.
            Assert.Equal("SPP ini sudah digunakan di SPM!", Refused(Ls, "2", "Spp", "delete", "Unitkey=SD", "Nospp=SPP-SD/1"));
            // The approval screen's delete is refused as well while the SPM exists.
            Assert.Equal("SPP ini sudah digunakan di SPM!", Refused(LsSah, "2", "Spp", "delete", "Unitkey=SD", "Nospp=SPP-SD/1"));
            // The SPM deleted with its lines, the SPP goes back to draft.
            Ok(SpmLs, "2", "Antarbyr", "delete", "Unitkey=SD", "Nospm=SPM-SD/1");
            // No spmdetr rows remain for the unit.
            Assert.Equal("0", Value("SELECT count(*) FROM spmdetr WHERE unitkey = 'SD'"));
            Ok(LsSah, "2", "Spp", "delete", "Unitkey=SD", "Nospp=SPP-SD/1");
            // A cleared tglvalid reads back as "", because Sql.Scalar turns a database null into
            // an empty string.
            Assert.Equal("", Value("SELECT tglvalid FROM spp WHERE nospp = 'SPP-SD/1'"));
        }

        [Fact]
        public void UnusedRequestIsDeletedWithItsLinesAndApprovedOneWithoutTglsppIsFinal()
        {
            Setup("SE");
            LsRequest("SE", "SPP-SE/1");
            Ok(Ls, "2", "Spp", "delete", "Unitkey=SE", "Nospp=SPP-SE/1");
            // The delete also removed the request's lines.
            Assert.Equal("0", Value("SELECT count(*) FROM sppdetr WHERE unitkey = 'SE'"));

            LsRequest("SE", "SPP-SE/2");
            Ok(LsSah, "2", "Spp", "update", "Unitkey=SE", "Nospp=SPP-SE/2", "Tglvalid=2026-02-02");
            // The request was approved first, so with tglspp set to 'T' it counts as final. The
            // finally block restores 'Y' for the other tests.
            Sql.Run("UPDATE webset SET valset = 'T' WHERE kdset = 'tglspp'");
            try
            {
                Assert.Equal("SPP sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!",
                    Refused(Ls, "2", "Spp", "delete", "Unitkey=SE", "Nospp=SPP-SE/2"));
            }
            finally
            {
                Sql.Run("UPDATE webset SET valset = 'Y' WHERE kdset = 'tglspp'");
            }
        }

        [Fact]
        public void FundSourcesOfALineStayWithinTheDpaAndKeepTheLine()
        {
            Setup("SF");
            // Sets up fund source SF with 800,000 in the DPA for account SFR1 of the activity.
            Sql.Run("INSERT INTO jdana (kddana, nmdana) VALUES ('SF', 'Dana SF');" +
                "INSERT INTO sbdanar (unitkey, kdtahap, kdkegunit, mtgkey, kddana, nilai) VALUES ('SF', '2', 'SFK', 'SFR1', 'SF', 800000)");
            string parent = LsRequest("SF", "SPP-SF/1");
            string line = "Sppdetr:Unitkey=SF,Nospp=SPP-SF/1,Kdkegunit=SFK,Mtgkey=SFR1";
            // The fund source is added under line SFR1 before its value is set.
            Ok(Ls, "2", "--parent", line, "Sppdetrdana", "insert", "Parameter.Key=SF - Dana SF");
            Assert.Equal("Nilai Sumber Dana (900,000.00) melebihi sisa Sumber Dana Rekening DPA (800,000.00) !",
                Refused(Ls, "2", "--parent", line, "Sppdetrdana", "update", "Kddana=SF", "Nilai=900000"));
            // Within it, the line takes the sum of its fund sources.
            Ok(Ls, "2", "--parent", line, "Sppdetrdana", "update", "Kddana=SF", "Nilai=700000");
            // The line's 1,000,000 is replaced by 700,000, the sum of its one fund source.
            Assert.Equal("700000.00", Value("SELECT nilai FROM sppdetr WHERE unitkey = 'SF' AND mtgkey = 'SFR1'"));
            // A line that still has a fund source cannot be deleted.
            Assert.Equal("Hapus Sumber Dana terlebih dahulu!", Refused(Ls, "2", "--parent", parent, "Sppdetr", "delete", "Mtgkey=SFR1"));
        }

        [Fact]
        public void SalaryRequestTakesItsLinesFromThePayroll()
        {
            Setup("SG");
            // The payroll rows are: month 1 has SGR1 at 700,000 and SGR2 at 300,000; month 2 has
            // one row of 1.
            Sql.Run("INSERT INTO jgaji (kodegaji, uraigaji) VALUES ('SG', 'Gaji induk SG');" +
                "INSERT INTO gajirek (unitkey, kd_bulan, kodegaji, mtgkey, nojetra, nilai) VALUES ('SG', 1, 'SG', 'SGR1', '21', 700000), ('SG', 1, 'SG', 'SGR2', '21', 300000), ('SG', 2, 'SG', 'SGR1', '21', 1)");
            // With kode 4, the request takes its lines from the payroll for KodeGaji SG and
            // Kd_bulan 1. The test inserts no lines itself.
            Ok(Ls, "4", "Spp", "insert", "Unitkey=SG", "Nospp=SPP-GJ-SG", "Tgspp=2026-01-20", "Tglsko=2026-01-10", "KodeGaji=SG", "Kd_bulan=1");
            // There are two lines, 700,000 + 300,000 = 1,000,000, and the payroll code is saved in
            // sppgj. The month 2 row of 1 is left out.
            Assert.Equal("2 1000000.00 SG", Value("SELECT count(*) || ' ' || sum(l.nilai) || ' ' || (SELECT kodegaji FROM sppgj WHERE nospp = 'SPP-GJ-SG') FROM sppdetrtl l WHERE l.nospp = 'SPP-GJ-SG'"));
        }

        [Fact]
        public void AdvanceIsWithdrawnAndReturnedWithinItsLimits()
        {
            Setup("SH");
            // Advances are run without --menu. Status 31 is listed below as Tarik and 32 as
            // Kembali.
            Host.Ok("--query", "bend=02", "Panjar", "insert", "Unitkey=SH", "Nopanjar=PJ-SH/1", "Kdstatus=31", "Status=1", "Keybend=SHB", "Tglpanjar=2026-03-01");
            string take = "Panjar:Unitkey=SH,Nopanjar=PJ-SH/1";
            Host.Ok("--query", "bend=02", "--parent", take, "Panjardet", "insert", "Parameter.Key=SHK-D", "Nojetra=31");
            // The cash of the treasurer is 1,000,000.
            Assert.Equal("Total Nilai Penarikan (1,500,000.00) melebihi Total Saldo Kas Tunai yang bisa dibelanjakan (-500,000.00)!",
                Host.AsAdmin("--query", "bend=02", "--parent", take, "Panjardet", "update", "Kdkegunit=SHK", "Nojetra=31", "Nilai=1500000").Item2.Trim());
            // 600,000 fits within the treasurer's 1,000,000 cash.
            Host.Ok("--query", "bend=02", "--parent", take, "Panjardet", "update", "Kdkegunit=SHK", "Nojetra=31", "Nilai=600000");

            Host.Ok("--query", "bend=02", "Panjar", "insert", "Unitkey=SH", "Nopanjar=PJ-SH/2", "Kdstatus=32", "Status=1", "Keybend=SHB", "Tglpanjar=2026-03-05");
            string back = "Panjar:Unitkey=SH,Nopanjar=PJ-SH/2";
            Host.Ok("--query", "bend=02", "--parent", back, "Panjardet", "insert", "Parameter.Key=SHK-D", "Nojetra=32");
            // The return is checked against the withdrawal: 600,000 - 700,000 = -100,000. The
            // 200,000 on the next call is accepted.
            Assert.Equal("Total Nilai Pengembalian (700,000.00) melebihi Total Penarikan (-100,000.00)!",
                Host.AsAdmin("--query", "bend=02", "--parent", back, "Panjardet", "update", "Kdkegunit=SHK", "Nojetra=32", "Nilai=700000").Item2.Trim());
            Host.Ok("--query", "bend=02", "--parent", back, "Panjardet", "update", "Kdkegunit=SHK", "Nojetra=32", "Nilai=200000");
            // Both advances are listed under the unit and treasurer with their dates and kinds.
            string list = Host.Ok("--query", "bend=02", "Panjar", "list", "Unitkey=SH", "Keybend=SHB");
            Assert.Contains("PJ-SH/1\t2026-03-01\t0001-01-01\tTarik", list);
            Assert.Contains("PJ-SH/2\t2026-03-05\t0001-01-01\tKembali", list);
        }
    }
}
