/*
 * Drives the exim screen as admin, one mode at a time, and checks the database rows and files each
 * mode leaves behind. Exim builds the argument list and returns the exit code with the message. Ok
 * insists on exit code 0, while tests that expect a refusal read the message from Exim's tuple.
 * Exports go into a fresh folder from Temp, and a later import in the same test reads the file
 * back from it, so each export must run before its import. Each test seeds its own unit under a
 * key of its own, so its counts and sums see only its rows.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>
    /// Export and import between a unit and the finance office, the SIKD figures and their file, the
    /// backup and restore of set-up data, the CSV imports and the pulls from the other systems (sistemlain).
    /// </summary>
    public class EximTests
    {
        /// <summary>A folder of the test's own that the database server writes the exports into.</summary>
        static string Temp()
        {
            // A GUID in the name keeps each call's folder apart. The trailing slash matters
            // because callers append file names straight onto the returned string, e.g. dir +
            // "pegawai.csv".
            string dir = Path.Combine(Path.GetTempPath(), "exim-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            // Mode 777 lets any user, the server's process included, write into a folder this
            // process created. WaitForExit makes sure the mode is set before the path is returned.
            Process.Start("chmod", "777 " + dir).WaitForExit();
            return dir;
        }

        static Tuple<int, string> Exim(string mode, params string[] values)
        {
            // Four fixed arguments come first: the query string with mode and name, the screen
            // name exim, and the mode. The caller's Key=Value pairs follow from index 4, so two
            // values give an array of six.
            string[] args = new string[values.Length + 4];
            args[0] = "--query"; args[1] = "mode=" + mode + "&name=" + mode; args[2] = "exim"; args[3] = mode;
            values.CopyTo(args, 4);
            // Runs as admin. The tuple holds the exit code and the printed text or error message,
            // which refusal checks compare whole.
            return Host.AsAdmin(args);
        }

        static string Ok(string mode, params string[] values)
        {
            // Fails the test, showing the printed message, unless the exit code is 0.
            return Host.Expect(0, Exim(mode, values));
        }

        static void Unit(string u)
        {
            // The unit's code is "8." plus the key plus a dot, e.g. 8.EXS., which the SIKD and
            // pull tests later match as kdorgan or Kdunit.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '8." + u + ".', 'Dinas " + u + "', '3', 'D')");
        }

        [Fact]
        public void SpmSentByTheUnitIsReceivedBackInPlaceOfItsRows()
        {
            Unit("EXA"); Unit("EXB");
            // Each unit has one SPM, but only EXA has detail lines, of 1,000,000 and 500,000.
            Sql.Run("INSERT INTO antarbyr (unitkey, nospm, nospp, tglspm, keperluan) VALUES ('EXA', 'SPM-EXA/1', 'SPP-EXA/1', '2026-02-03', 'Belanja EXA'), ('EXB', 'SPM-EXB/1', 'SPP-EXB/1', '2026-02-04', 'Belanja EXB');" +
                "INSERT INTO spmdetr VALUES ('EXA', 'SPM-EXA/1', 'K', 'R1', '21', 1000000), ('EXA', 'SPM-EXA/1', 'K', 'R2', '21', 500000)");
            string dir = Temp();
            // The second line of the message is the path the export reports, not the folder passed
            // in. Carriage returns are removed so the check holds with either line ending.
            Assert.Equal("Kirim data SPM berhasil!\n../Temp/V@LID49V6_SPM_2026_EXA\n",
                Ok("exportspm", "Unitkey=EXA", "Nmunit=EXA", "PATHFINAL=" + dir).Replace("\r", ""));
            string file = dir + "V@LID49V6_SPM_2026_EXA";
            // Only the file's count of lines is checked, not its contents.
            Assert.Equal(5, File.ReadAllLines(file).Length);

            // At the finance office the unit's rows are replaced by the file's; another unit's stay.
            Sql.Run("UPDATE antarbyr SET keperluan = 'diubah' WHERE unitkey = 'EXA'; DELETE FROM spmdetr WHERE unitkey = 'EXA' AND mtgkey = 'R2';" +
                "INSERT INTO spmdetr VALUES ('EXA', 'SPM-EXA/1', 'K', 'R3', '21', 1)");
            // The import undoes all three changes made after the export: the changed purpose, the
            // deleted R2 and the added R3.
            Assert.StartsWith("Terima data SPM berhasil!", Ok("importspm", "Unitkey=EXA", "FILEUPLOADED=" + file));
            // Traced: EXA keeps its exported purpose and two detail lines, 1,000,000 + 500,000 =
            // 1,500,000. A leftover R3 row would give 3 and 1,500,001.
            Assert.Equal("Belanja EXA 2 1500000.00", Sql.Scalar("SELECT a.keperluan || ' ' || count(*) || ' ' || sum(d.nilai) FROM antarbyr a JOIN spmdetr d USING (unitkey, nospm) WHERE a.unitkey = 'EXA' GROUP BY a.keperluan"));
            // EXB was never in the file, so its row keeps its own purpose.
            Assert.Equal("Belanja EXB", Sql.Scalar("SELECT keperluan FROM antarbyr WHERE unitkey = 'EXB'"));

            // A file of another kind, or none, is refused with the mode's message.
            Tuple<int, string> r = Exim("importdpa", "Unitkey=EXA", "FILEUPLOADED=" + file);
            // Exit code 1 and the whole message are compared at once. The message names the mode's
            // kind, DPA, and the file given.
            Assert.Equal(Tuple.Create(1, "Terima data DPA gagal: File " + file + " bukan data DPA!"), r);
            // A path to a file that does not exist is refused too; only the start of that message
            // is fixed.
            Assert.StartsWith("Terima data SPM gagal: ", Exim("importspm", "Unitkey=EXA", "FILEUPLOADED=" + dir + "none").Item2);
        }

        [Fact]
        public void MemorialIsSentWithItsLinesAndClosingBalancesAsOpeningOnes()
        {
            Unit("EXM");
            // Opening balance of 2,500,000 on the cash account, and a memorial with two
            // balance-sheet lines (debit 1,350,000, credit 1,000,000) and one spending line of
            // 350,000.
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('EXM1', '1.9.6.01.01.', 'Kas EXM', '5', 'D'), ('EXM2', '1.9.6.02.01.', 'Utang EXM', '5', 'D');" +
                "INSERT INTO saldoawal (unitkey, mtgkey, kdpers, soawal) VALUES ('EXM', 'EXM1', 'D', 2500000);" +
                "INSERT INTO bktmem (unitkey, nobm, tglbm, validbm) VALUES ('EXM', 'BM-EXM', '2026-04-02', '2026-04-02');" +
                "INSERT INTO rbmdetn VALUES ('EXM', 'BM-EXM', 'EXM1', 'D', 1350000), ('EXM', 'BM-EXM', 'EXM2', 'K', 1000000); INSERT INTO rbmdetr VALUES ('EXM', 'BM-EXM', 'K', 'R1', 'K', 350000)");
            string dir = Temp();
            // The memorial export's message is not checked; only its file is read back later.
            Ok("exportmemorial", "Unitkey=EXM", "Nmunit=EXM", "PATHFINAL=" + dir);
            Assert.StartsWith("Kirim data Saldo Akhir berhasil!", Ok("exportsaldoakhir", "Unitkey=EXM", "Nmunit=EXM", "PATHFINAL=" + dir));
            // Everything exported is deleted first, so the values found after the imports can only
            // come from the two files.
            Sql.Run("DELETE FROM bktmem WHERE unitkey = 'EXM'; DELETE FROM rbmdetn WHERE unitkey = 'EXM'; DELETE FROM rbmdetr WHERE unitkey = 'EXM'; DELETE FROM saldoawal WHERE unitkey = 'EXM'");

            // The closing balances come back as the opening ones; the memorial with its three lines.
            Ok("importsaldoawalnew", "Unitkey=EXM", "CREPL=1", "FILEUPLOADED=" + dir + "V@LID49V6_SALDOAKHIR_2026_EXM");
            // The debit account closes at 2,500,000 + 1,350,000 = 3,850,000. The credit account,
            // with no opening balance, closes at 1,000,000 on K. Both now stand as opening
            // balances.
            Assert.Equal("EXM1 D 3850000.00|EXM2 K 1000000.00", Sql.Scalar("SELECT string_agg(mtgkey || ' ' || kdpers || ' ' || soawal, '|' ORDER BY mtgkey) FROM saldoawal WHERE unitkey = 'EXM'"));
            Ok("importmemorial", "Unitkey=EXM", "FILEUPLOADED=" + dir + "V@LID49V6_MEMORIAL_2026_EXM");
            // Three lines across both detail tables: 1,350,000 + 1,000,000 + 350,000 = 2,700,000.
            Assert.Equal("3 2700000.00", Sql.Scalar("SELECT count(*) || ' ' || sum(nilai) FROM (SELECT nilai FROM rbmdetn WHERE unitkey = 'EXM' UNION ALL SELECT nilai FROM rbmdetr WHERE unitkey = 'EXM') x"));
        }

        [Fact]
        public void SikdFiguresAreSummedByTypeOfAccountAndSentZipped()
        {
            Unit("EXS");
            // A header account with two detail accounts. The stage 2 DPA lines total 6,000,000 +
            // 4,000,000 = 10,000,000, one stage 4 line holds 7,000,000, and one disbursement pays
            // 2,500,000.
            Sql.Run("INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('EXS0', '5.9.7.', 'Belanja EXS', '3', 'H'), ('EXS1', '5.9.7.01.', 'Belanja EXS satu', '4', 'D'), ('EXS2', '5.9.7.02.', 'Belanja EXS dua', '4', 'D');" +
                "INSERT INTO daskr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, nilai) VALUES ('EXS', '2', '1', 'K', 'EXS1', 6000000), ('EXS', '2', '1', 'K', 'EXS2', 4000000), ('EXS', '4', '1', 'K', 'EXS1', 7000000);" +
                "INSERT INTO sp2d (unitkey, nosp2d) VALUES ('EXS', 'SP2D-EXS/1'); INSERT INTO sp2ddetr (unitkey, nosp2d, kdkegunit, mtgkey, nojetra, nilai) VALUES ('EXS', 'SP2D-EXS/1', 'K', 'EXS1', '21', 2500000)");
            // The path in the message uses backslashes, while the file is checked under temp in
            // the test's base folder.
            Assert.Equal("Kirim data SIKD berhasil!\n..\\temp\\2026010001DT.zip\n", Ok("exsikd", "INDEX=0").Replace("\r", ""));
            // With index 0 the stage 2 lines are summed under the level-3 account 5.9.7., whose
            // parts 5, 9 and 7 fill separate columns, as data kind 1: 10,000,000.
            Assert.Equal("1 8.EXS. 5 9 7 Belanja EXS 10000000.00", Sql.Scalar("SELECT concat_ws(' ', kddata, kdorgan, kdakun, kdkel, kdjns, uraijns, kdobj, nilai) FROM sikdpemda WHERE kdorgan = '8.EXS.'"));
            Assert.True(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp", "2026010001DT.zip")).Length > 0);

            // The revised budget (index 1) and the year's realisation (index 3) from the disbursements.
            Ok("hitsikd", "INDEX=1");
            // After index 1 the unit's figure reads data kind 2 with the stage 4 total, 7,000,000.
            Assert.Equal("2 7000000.00", Sql.Scalar("SELECT kddata || ' ' || nilai FROM sikdpemda WHERE kdorgan = '8.EXS.'"));
            // The same figure is also found in the sie schema's table.
            Assert.Equal("7000000.00", Sql.Scalar("SELECT nilai FROM sie.sikdpemda WHERE kddata = '2' AND kdorgan = '8.EXS.'"));
            Ok("hitsikd", "INDEX=3");
            // Index 3 gives data kind 4, taking the disbursement of 2,500,000.
            Assert.Equal("4 2500000.00", Sql.Scalar("SELECT kddata || ' ' || nilai FROM sikdpemda WHERE kdorgan = '8.EXS.'"));
        }

        [Fact]
        public void SetUpDataIsBackedUpAndRestoredForAUnit()
        {
            Unit("EXR");
            Sql.Run("INSERT INTO pegawai (nip, unitkey, nama) VALUES ('EXR1', 'EXR', 'Pegawai EXR')");
            string dir = Temp();
            // PATHTEMP names the folder for the backup; the restore is pointed at the V@LID49V6
            // entry inside it.
            Ok("backupdm", "PATHTEMP=" + dir);
            Sql.Run("UPDATE pegawai SET nama = 'diubah' WHERE nip = 'EXR1'; INSERT INTO pegawai (nip, unitkey, nama) VALUES ('EXR2', 'EXR', 'Baru')");
            Ok("restoredm", "Unitkey=EXR", "PATHTEMP=" + dir + "V@LID49V6");
            // The restore brings back the backed-up name and leaves no EXR2, which was added after
            // the backup.
            Assert.Equal("EXR1 Pegawai EXR", Sql.Scalar("SELECT string_agg(nip || ' ' || nama, ',') FROM pegawai WHERE unitkey = 'EXR'"));
        }

        [Fact]
        public void CsvFilesAreReadIntoTheirTableAndOtherFilesRefused()
        {
            Unit("EXC");
            string dir = Temp(), file = dir + "pegawai.csv";
            // A header line and two rows, read into the table named by Kode.
            File.WriteAllText(file, "nip,unitkey,nama\nEXC1,EXC,Satu\nEXC2,EXC,Dua\n");
            Assert.StartsWith("Terima data PEGAWAI berhasil!", Ok("importcsv", "Kode=PEGAWAI", "FILEUPLOADED=" + file));
            Assert.Equal("2", Sql.Scalar("SELECT count(*) FROM pegawai WHERE unitkey = 'EXC'"));
            // A path ending in .xls, which is never written, is refused with a message naming that
            // path.
            Assert.Equal("Terima data PEGAWAI gagal: File " + dir + "pegawai.xls bukan file teks atau CSV!",
                Exim("importcsv", "Kode=PEGAWAI", "FILEUPLOADED=" + dir + "pegawai.xls").Item2);
        }

        [Fact]
        public void PullsReadTheOtherSystemsSchema()
        {
            Unit("EXP");
            // Salary rows for month 3 (700 and 300) and month 4 (99), a pagu of 1,250,000 in the
            // other system's activity table, and receivables with an allowance under SK-1 plus a
            // later one under SK-2.
            Sql.Run("INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('EXP1', '5.9.8.01.', 'Gaji EXP', '4', 'D');" +
                "INSERT INTO sistemlain.gaji VALUES ('8.EXP.', '2026', 3, 'G1', '5.9.8.01.', 700), ('8.EXP.', '2026', 3, 'G1', '5.9.8.01.', 300), ('8.EXP.', '2026', 4, 'G1', '5.9.8.01.', 99);" +
                "INSERT INTO mkegiatan (kdkegunit, nukeg, nmkegunit) VALUES ('EXPK', 'EXP.01', 'Kegiatan EXP');" +
                "INSERT INTO kegunit (kdkegunit, unitkey, nukeg, kdtahap, pagu) VALUES ('EXPK', 'EXP', 'EXP.01', '2', 0);" +
                "INSERT INTO sistemlain.mrkeg VALUES ('8.EXP.', '2026', '2', 'EXP.01', 1250000);" +
                "INSERT INTO sistemlain.aset (jenis, kdskpd, tanggal, nobukti, kdper, nilai) VALUES ('PIUTANG', '8.EXP.', '2026-03-01', 'SK-1', '1.1.3', 900), ('SISIH', '8.EXP.', '2026-03-02', 'SK-1', '1.1.3', 90), ('PIUTANG', '8.EXP.', '2026-05-01', 'SK-2', '1.1.3', 1)");
            // NMDBINTER names the schema the pull reads from, here sistemlain.
            Assert.StartsWith("Tarik Data GAJI berhasil!", Ok("tarikgaji", "Unitkey=EXP", "Kdunit=8.EXP.", "Kd_bulan=3", "KDGAJI=G1", "NMDBINTER=sistemlain"));
            // Only month 3 is pulled, and its two rows are summed, 700 + 300 = 1,000, under the
            // account whose kdper matches.
            Assert.Equal("3 G1 EXP1 1000.00", Sql.Scalar("SELECT string_agg(kd_bulan || ' ' || kodegaji || ' ' || mtgkey || ' ' || nilai, ',') FROM gajirek WHERE unitkey = 'EXP'"));
            Ok("tarikuappas", "Unitkey=EXP", "Kdtahap=2", "NMDBINTER=sistemlain");
            // The activity's pagu, seeded at 0, now holds the figure from the other system.
            Assert.Equal("1250000.00", Sql.Scalar("SELECT pagu FROM kegunit WHERE kdkegunit = 'EXPK'"));
            Ok("tarikpiutang", "Unitkey=EXP", "Tanggal=2026-03-31");
            Ok("tarikpenyisihan", "Unitkey=EXP", "Tanggal=2026-03-31");
            // With the cut-off at the end of month 3, only SK-1 is pulled, with its receivable of
            // 900 and its allowance of 90. SK-2, dated later, is left out.
            Assert.Equal("SK-1 900.00 90.00", Sql.Scalar("SELECT string_agg(nosk || ' ' || nilaisk || ' ' || nilai_sisih, ',') FROM integrasi_piutang WHERE unitkey = 'EXP'"));
            // A schema that does not exist is refused with a message naming it.
            Assert.Equal("Tarik Data GAJI gagal: Database gajilain tidak ada!",
                Exim("tarikgaji", "Kdunit=8.EXP.", "Kd_bulan=3", "NMDBINTER=gajilain").Item2);
        }
    }
}
