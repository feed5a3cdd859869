/*
 * Tests the treasury and unit cash books end to end: screens run under an explicit menu as
 * administrator, and the tests read the tab-separated lists and the tables. Run, Ok and Refused
 * wrap Host.AsAdmin so that every call carries its menu; Ok expects exit code 0, and Refused
 * expects 1 together with the given message. Setup seeds a unit with one SP2D, its deductions, the
 * tax of its SPM and a spending voucher, and each test that calls it passes its own unit key, so
 * one test's rows never meet another's. The same screen can act differently under another menu, as
 * Bkuk does under 40404 and 50503.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>
    /// The treasurers' books: the regional treasury's book of SP2Ds out and STSs in, the unit's BKU,
    /// the bank and tax books, the non-cash entries; their checks, journals and delete rules.
    /// </summary>
    public class BkuTests
    {
        /// <summary>
        /// Prepends --menu and its code to the screen arguments, runs them as administrator, and
        /// returns the exit code with the output.
        /// </summary>
        static Tuple<int, string> Run(string menu, params string[] args)
        {
            return Host.AsAdmin(new[] { "--menu", menu }.Concat(args).ToArray());
        }

        static string Ok(string menu, params string[] args)
        {
            // Returns what Host.Expect gives for exit code 0 and this result; callers use it as
            // the screen output.
            return Host.Expect(0, Run(menu, args));
        }

        static void Refused(string message, string menu, params string[] args)
        {
            // Checks both the exit code 1 and the message, so a command refused for some other
            // reason does not pass.
            Tuple<int, string> r = Run(menu, args);
            Assert.Equal(1, r.Item1);
            Assert.Contains(message, r.Item2);
        }

        static string Scalar(string sql) { return Sql.Scalar(sql); }

        /// <summary>
        /// A unit u with an SP2D u/SP2D of 5 March: 2,000,000 charged, 100,000 deducted, and the
        /// 50,000 tax of its SPM; a voucher u/BPK of 8 March of 400,000.
        /// </summary>
        static void Setup(string u)
        {
            // Values are concatenated straight into the SQL, so u must contain no quote; the
            // spending account key is u followed by R, which keeps it distinct for each unit.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '7." + u + ".', 'Dinas " + u + "', '3', 'D');"
                + "INSERT INTO sp2d (unitkey, nosp2d, tglsp2d, nospm, kdstatus, keperluan, idxkode) VALUES ('" + u + "', '" + u + "/SP2D', '2026-03-05', '" + u + "/SPM', '24', 'Belanja', 2);"
                + "INSERT INTO sp2ddetrtl (unitkey, nosp2d, mtgkey, nojetra, nilai) VALUES ('" + u + "', '" + u + "/SP2D', 'R1', '21', 2000000);"
                + "INSERT INTO sp2ddetb (unitkey, nosp2d, mtgkey, nojetra, nilai) VALUES ('" + u + "', '" + u + "/SP2D', 'B1', '23', 100000);"
                + "INSERT INTO spmpjk (unitkey, nospm, pjkkey, nilai) VALUES ('" + u + "', '" + u + "/SPM', 'P1', 50000);"
                + "INSERT INTO bpk (unitkey, nobpk, tglbpk, uraibpk) VALUES ('" + u + "', '" + u + "/BPK', '2026-03-08', 'Beli ATK');"
                + "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "R', '5.2.7." + u + ".', 'Belanja " + u + "', '5', 'D');"
                + "INSERT INTO bpkdetr (unitkey, nobpk, kdkegunit, mtgkey, nilai) VALUES ('" + u + "', '" + u + "/BPK', 'K1', '" + u + "R', 400000);");
        }

        /// <summary>The unit's SP2D booked in its BKU on the given date.</summary>
        static Tuple<int, string> BookSp2d(string u, string nobku, string date)
        {
            // Tglbukti and Tglkas are fixed to the SP2D date and the day after; only the book
            // number and book date vary, which is what the callers' uniqueness and date checks
            // exercise.
            return Run("40901", "Bkupengeluaran", "insert", "Unitkey=" + u, "Jenis=SP2D", "Nobkuskpd=" + nobku, "Nobukti=" + u + "/SP2D",
                "Tglbukti=2026-03-05", "Tglkas=2026-03-06", "Tglbkuskpd=" + date);
        }

        [Fact]
        public void TreasuryPaysAnSp2dOutAndReceivesAnSts()
        {
            Setup("BK1A");
            // The STS brings in 750,000 + 250,000 = 1,000,000 over two lines.
            Sql.Run("INSERT INTO sts (unitkey, nosts, tglsts, uraian) VALUES ('BK1A', 'BK1A/STS', '2026-03-10', 'Setoran');"
                + "INSERT INTO rkmdetd (unitkey, nosts, mtgkey, nojetra, nilai) VALUES ('BK1A', 'BK1A/STS', 'D1', '11', 750000), ('BK1A', 'BK1A/STS', 'D2', '11', 250000);");

            // A cash date of 4 March is before the SP2D's 5 March, so the booking is refused.
            Refused("Tanggal BKU tidak boleh mendahului tanggal SP2D!", "40404", "Bkuk", "insert", "Unitkey=BK1A", "Nosp2d=BK1A/SP2D", "Tglsp2d=2026-03-05", "Tglkas=2026-03-04");
            Ok("40404", "Bkuk", "insert", "Unitkey=BK1A", "Nosp2d=BK1A/SP2D", "Tglsp2d=2026-03-05", "Tglkas=2026-03-06");
            // The SP2D's charge, its deductions, its SPM's tax and what was paid.
            string nobukas = Scalar("SELECT nobukas FROM bkuk WHERE nosp2d = 'BK1A/SP2D'");
            // The amount paid is 2,000,000 less the 100,000 deduction and the 50,000 tax:
            // 1,850,000.
            Assert.Contains(nobukas + "\t2026-03-06\tBK1A/SP2D\t0001-01-01\t2000000.00\t100000.00\t50000.00\t1850000.00", Ok("40404", "Bkuk", "list"));

            Ok("40404", "Bkud", "insert", "Unitkey=BK1A", "Nosts=BK1A/STS", "Tglsts=2026-03-10", "Tglkas=2026-03-11");
            // The STS total is the sum of its two detail lines, 1,000,000.
            Assert.Contains("\t2026-03-11\tBK1A/STS\t0001-01-01\t1000000.00", Ok("40404", "Bkud", "list"));
            // The slip is stamped with the booking's date; the book numbers run on across both sides.
            Assert.Equal("2026-03-11", Scalar("SELECT tglvalid::text FROM sts WHERE nosts = 'BK1A/STS'"));
            // Book numbers are five-digit strings: if the SP2D got 00004, the STS must get 00005.
            Assert.Equal((int.Parse(nobukas) + 1).ToString("00000"), Scalar("SELECT nobukas FROM bkud WHERE nosts = 'BK1A/STS'"));
            // Booking on 9 March, before the STS date of 10 March, is refused.
            Refused("Tanggal BKU tidak boleh mendahului tanggal STS!", "40404", "Bkud", "insert", "Unitkey=BK1A", "Nosts=BK1A/STS", "Tglsts=2026-03-10", "Tglkas=2026-03-09");
        }

        [Fact]
        public void AJournalledTreasuryEntryIsNotDeletedAndItsJournalNotBeforeTheBook()
        {
            Setup("BK1B");
            Ok("40404", "Bkuk", "insert", "Unitkey=BK1B", "Nosp2d=BK1B/SP2D", "Tglsp2d=2026-03-05", "Tglkas=2026-03-06");
            string nobukas = Scalar("SELECT nobukas FROM bkuk WHERE nosp2d = 'BK1B/SP2D'");

            // A journal date of 5 March falls before the book date of 6 March and is refused; 7
            // March on the next line is accepted.
            Refused("Tanggal jurnal tidak boleh melebihi tanggal BKU!", "50503", "Bkuk", "update", "Nobukas=" + nobukas, "Tglvalid=2026-03-05");
            Ok("50503", "Bkuk", "update", "Nobukas=" + nobukas, "Tglvalid=2026-03-07");
            // Once the entry is journalled, deleting it under the booking menu is refused.
            Refused("BKU sudah dijurnal! Batalkan jurnal terlebih dahulu sebelum menghapus!", "40404", "Bkuk", "delete", "Nobukas=" + nobukas);
            // On the journal screen a delete takes the journal back; then the entry goes.
            Ok("50503", "Bkuk", "delete", "Nobukas=" + nobukas);
            Ok("40404", "Bkuk", "delete", "Nobukas=" + nobukas);
            // After both deletes nothing of the SP2D remains in bkuk.
            Assert.Equal("0", Scalar("SELECT count(*) FROM bkuk WHERE nosp2d = 'BK1B/SP2D'"));
        }

        [Fact]
        public void UnitBooksItsSp2dAsReceiptAndAVoucherAsExpense()
        {
            Setup("BK1C");
            // The unit's book takes the SP2D on 6 March, the day after it was issued.
            Assert.Equal(0, BookSp2d("BK1C", "00001", "2026-03-06").Item1);
            // The BPK entry is given no book number, and the list below expects 00002, the one
            // after the unit's last.
            Ok("40901", "Bkupengeluaran", "insert", "Unitkey=BK1C", "Jenis=BPK", "Nobukti=BK1C/BPK", "Tglbukti=2026-03-08", "Tglbkuskpd=2026-03-08");

            string list = Ok("40901", "Bkupengeluaran", "list", "Unitkey=BK1C");
            // For the unit, the 100,000 deduction and the 50,000 tax make 150,000, which leaves
            // the same net 1,850,000.
            Assert.Contains("00001\t2026-03-06\tSP2D\tBK1C/SP2D\t2000000.00\t150000.00\t1850000.00", list);
            // The next number follows the last of the unit's book; the voucher is stamped as booked.
            Assert.Contains("00002\t2026-03-08\tBPK\tBK1C/BPK\t400000.00\t0\t400000.00", list);
            // tglvalid is read as text so that the date compares as a plain string.
            Assert.Equal("2026-03-08", Scalar("SELECT tglvalid::text FROM bpk WHERE nobpk = 'BK1C/BPK'"));

            // Number 00002 is already held by the voucher in this unit's book.
            Assert.Contains("Nomor buku penerimaan dan penyetoran harus unik!", BookSp2d("BK1C", "00002", "2026-03-09").Item2);
            Assert.Contains("Tanggal BKU tidak boleh mendahului tanggal BKU BUD!", BookSp2d("BK1C", "00003", "2026-03-05").Item2);
            // A book date of 7 March is before the voucher's 8 March.
            Refused("Tanggal BKU tidak boleh mendahului tanggal bukti!", "40901", "Bkupengeluaran", "insert", "Unitkey=BK1C", "Jenis=BPK", "Nobukti=BK1C/BPK", "Tglbukti=2026-03-08", "Tglbkuskpd=2026-03-07");
        }

        [Fact]
        public void DeductionOfAnActivityLineIsTakenOffInBothBooks()
        {
            Setup("BK1H");
            // Adds a 25,000 deduction on activity line B2 on top of the 100,000 from Setup.
            Sql.Run("INSERT INTO sp2ddetr (unitkey, nosp2d, kdkegunit, mtgkey, nojetra, nilai) VALUES ('BK1H', 'BK1H/SP2D', 'K1', 'B2', '23', 25000)");
            Ok("40404", "Bkuk", "insert", "Unitkey=BK1H", "Nosp2d=BK1H/SP2D", "Tglsp2d=2026-03-05", "Tglkas=2026-03-06");
            // The treasury deducts 100,000 + 25,000 = 125,000 and pays 2,000,000 - 125,000 -
            // 50,000 = 1,825,000.
            Assert.Contains("\tBK1H/SP2D\t0001-01-01\t2000000.00\t125000.00\t50000.00\t1825000.00", Ok("40404", "Bkuk", "list"));
            Assert.Equal(0, BookSp2d("BK1H", "00001", "2026-03-06").Item1);
            // The unit takes off 125,000 plus 50,000 tax, 175,000 in all, for the same net
            // 1,825,000.
            Assert.Contains("00001\t2026-03-06\tSP2D\tBK1H/SP2D\t2000000.00\t175000.00\t1825000.00", Ok("40901", "Bkupengeluaran", "list", "Unitkey=BK1H"));
        }

        [Fact]
        public void BankWithdrawalIsCheckedAgainstTheBank()
        {
            Setup("BK1D");
            Assert.Equal(0, BookSp2d("BK1D", "00001", "2026-03-06").Item1);
            Ok("40801", "Bkbank", "insert", "Unitkey=BK1D", "Nobuku=BK1D/BB", "Tglbuku=2026-03-07", "Kdstatus=33");
            // These are the base arguments of the bank line update; each attempt appends its own
            // Nilai.
            string[] line = { "--parent", "Bkbank:Unitkey=BK1D,Nobuku=BK1D/BB", "Bkbankdet", "update", "Nojetra=31" };

            // The bank holds the SP2D received, net: 1,850,000.
            Refused("Total Nilai Penarikan (2,000,000.00) melebihi saldo Kas Bank  yang bisa ditarik sebesar (1,850,000.00)!", "40801", line.Concat(new[] { "Nilai=2000000" }).ToArray());
            // The refused update leaves the stored value at 0.00.
            Assert.Equal("0.00", Scalar("SELECT nilai FROM bkbankdet WHERE nobuku = 'BK1D/BB'"));
            // 500,000 is within the 1,850,000 and is saved.
            Ok("40801", line.Concat(new[] { "Nilai=500000" }).ToArray());
            Assert.Contains("Penarikan Bank\t500000.00", Ok("40801", "--parent", "Bkbank:Unitkey=BK1D,Nobuku=BK1D/BB", "Bkbankdet", "list"));
        }

        [Fact]
        public void TaxWithheldAndPaidOutIsCarriedToTheSpm()
        {
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('BK1E', '7.BK1E.', 'Dinas BK1E', '3', 'D');"
                + "INSERT INTO jpajak (pjkkey, kdpajak, nmpajak) VALUES ('BK1E1', 'BK1E.21', 'PPh 21 BK1E'), ('BK1E2', 'BK1E.PPN', 'PPN BK1E');");
            // Bkpajak35 is saved without an Ntpn, while the Bkpajak36 on the next line gets Ntpn
            // N1.
            Ok("4030601", "Bkpajak35", "insert", "Unitkey=BK1E", "Nobkpajak=BK1E/P1", "Tglbkpajak=2026-03-08");
            Ok("4030602", "Bkpajak36", "insert", "Unitkey=BK1E", "Nobkpajak=BK1E/P2", "Tglbkpajak=2026-03-10", "Ntpn=N1");
            Ok("4030602", "--parent", "Bkpajak36:Unitkey=BK1E,Nobkpajak=BK1E/P2", "Bkpajakdet", "insert", "Pjkkey=BK1E1", "Nilai=50000");
            Ok("4030602", "--parent", "Bkpajak36:Unitkey=BK1E,Nobkpajak=BK1E/P2", "Bkpajakdet", "insert", "Pjkkey=BK1E2", "Nilai=20000");
            // The P1 book is listed with empty columns after its dates, and it does not appear in
            // the list of the other kind.
            Assert.Contains("BK1E/P1\t2026-03-08\t0001-01-01\t\t", Ok("4030601", "Bkpajak35", "list", "Unitkey=BK1E"));
            Assert.DoesNotContain("BK1E/P1", Ok("4030602", "Bkpajak36", "list", "Unitkey=BK1E"));

            // Parameter.Key names tax book P2, whose lines are carried onto SPM BK1E/SPM.
            Ok("4160107", "Bkpajakspm", "insert", "Unitkey=BK1E", "Nospm=BK1E/SPM", "Parameter.Key=BK1E/P2");
            // Each tax key with its value, in key order: the 50,000 and 20,000 of the two detail
            // lines.
            Assert.Equal("BK1E1=50000.00 BK1E2=20000.00", Scalar("SELECT string_agg(pjkkey || '=' || nilai, ' ' ORDER BY pjkkey) FROM spmpjk WHERE nospm = 'BK1E/SPM'"));
            // Deleting the link by its tax book removes the SPM's tax rows again.
            Ok("4160107", "Bkpajakspm", "delete", "Unitkey=BK1E", "Nobkpajak=BK1E/P2");
            Assert.Equal("0", Scalar("SELECT count(*) FROM spmpjk WHERE nospm = 'BK1E/SPM'"));
        }

        [Fact]
        public void NonCashEntryIsJournalledOnlyWhenBalanced()
        {
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('BK1F', '7.BK1F.', 'Dinas BK1F', '3', 'D');"
                + "INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('BK1F1', '1.3.2.BK1F.01', 'Peralatan BK1F', '5', 'D'), ('BK1F2', '2.1.5.BK1F.01', 'Utang BK1F', '5', 'D');");
            // With Tglbk one day before Tglbm the insert is refused; with equal dates on the next
            // line it passes.
            Refused("Tanggal bukti kolorari tidak boleh melebihi tanggal bukti memorial!", "50302", "Bkbm", "insert", "Unitkey=BK1F", "Nobk=BK1F/BM", "Tglbm=2026-03-15", "Tglbk=2026-03-14");
            Ok("50302", "Bkbm", "insert", "Unitkey=BK1F", "Nobk=BK1F/BM", "Nobm=M1", "Tglbm=2026-03-15", "Tglbk=2026-03-15");
            string[] lines = { "--parent", "Bkbm:Unitkey=BK1F,Nobk=BK1F/BM", "Bkbmdet" };
            // A debit of 1,500,000 against the credit of 1,000,000 below leaves the entry 500,000
            // out of balance.
            Ok("50302", lines.Concat(new[] { "insert", "Mtgkey=BK1F1", "Kdpers=D", "Nilai=1500000" }).ToArray());
            Ok("50302", lines.Concat(new[] { "insert", "Mtgkey=BK1F2", "Kdpers=K", "Nilai=1000000" }).ToArray());

            // Journalling under the other menu is refused while debit and credit differ.
            Refused("Transaksi non kas belum balance. Tidak bisa dijurnal!", "50303", "Bkbm", "update", "Unitkey=BK1F", "Nobk=BK1F/BM", "Tglvalid=2026-03-16");
            // Raising the credit to 1,500,000 balances both sides, and the journal on the next
            // line goes through.
            Ok("50302", lines.Concat(new[] { "update", "Mtgkey=BK1F2", "Kdpers=K", "Nilai=1500000" }).ToArray());
            Ok("50303", "Bkbm", "update", "Unitkey=BK1F", "Nobk=BK1F/BM", "Tglvalid=2026-03-16");
            // The list shows the entry date followed by the journal date.
            Assert.Contains("BK1F/BM\t2026-03-15\t2026-03-16", Ok("50302", "Bkbm", "list", "Unitkey=BK1F"));
            // A journalled entry cannot be deleted.
            Refused("Sudah disahkan! Batalkan Tanggal Valid terlebih dahulu sebelum dihapus!", "50302", "Bkbm", "delete", "Unitkey=BK1F", "Nobk=BK1F/BM");
        }

        [Fact]
        public void EntryOfTheUnitBookIsEditedAsLoadedFromItsKind()
        {
            Setup("BK1G");
            // Its result is not checked; the entry only has to exist for the edits below.
            BookSp2d("BK1G", "00001", "2026-03-06");
            // The entry is addressed by unit, kind and book number.
            string[] entry = { "Unitkey=BK1G", "Jenis=SP2D", "Nobkuskpd=00001" };
            // Journalled against the entry's own date, not today's: before it is refused, after it is saved.
            Refused("Tanggal jurnal tidak boleh melebihi tanggal BKU!", "50402", new[] { "Bkupengeluaran", "update" }.Concat(entry).Concat(new[] { "Tglvalid=2026-03-05" }).ToArray());
            Ok("50402", new[] { "Bkupengeluaran", "update" }.Concat(entry).Concat(new[] { "Tglvalid=2026-03-07" }).ToArray());
            // Under the booking menu the delete is refused once the entry is journalled, and the
            // count below shows the row stayed.
            Refused("Data BKU ini sudah dijurnal!", "40901", new[] { "Bkupengeluaran", "delete" }.Concat(entry).ToArray());
            Assert.Equal("1", Scalar("SELECT count(*) FROM bkusp2d WHERE unitkey = 'BK1G'"));
            // The tax book's payments, a class named without the Control at its end.
            Assert.Contains("NTPN", Ok("4030602", "BkpajakdetControl36", "list", "Unitkey=BK1G", "Nobkpajak=BK1G/PJ"));
        }
    }
}
