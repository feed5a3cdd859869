/*
 * Drives the voucher screens through Host at a fixed stage, menu and query, seeds each test's unit
 * straight into the database through Sql, and checks both the returned text and the stored rows.
 * Setup must run before Bpk, because the voucher header names the unit, activity and treasurer
 * keys that Setup builds from the prefix. Lines are then added one by one under that header. Each
 * test uses its own prefix (BK2A to BK2E), so rows left by one test stay apart from another's.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>Spending vouchers (BPK): their lines and checks, made from minutes, carried into an SPJ, corrected.</summary>
    public class BpkTests
    {
        /// <summary>
        /// Menu codes handed to --menu: vouchers are made on Draft and corrections on Koreksi, and
        /// the deletion test also passes a third code inline.
        /// </summary>
        const string Draft = "4170101", Koreksi = "4130901";

        /// <summary>
        /// Every call runs at stage 2 with the query kode=2&amp;bend=02, the same values Setup
        /// gives the SPD's idxkode and the treasurer's jns_bend; the test's own arguments follow
        /// after these.
        /// </summary>
        static Tuple<int, string> Run(string menu, params string[] args)
        {
            return Host.AsAdmin(new[] { "--tahap", "2", "--menu", menu, "--query", "kode=2&bend=02" }.Concat(args).ToArray());
        }

        /// <summary>
        /// Ok and Refused differ only in the number they give Host.Expect along with the run's
        /// tuple: 0 where the step must go through, 1 where the test reads back a refusal message.
        /// </summary>
        static string Ok(string menu, params string[] args)
        {
            return Host.Expect(0, Run(menu, args));
        }

        static string Refused(string menu, params string[] args)
        {
            return Host.Expect(1, Run(menu, args));
        }

        /// <summary>
        /// A unit u with an activity uK, accounts uR1 and uR2, a treasurer uB with 5,000 in the bank and
        /// 1,000 in cash, and an approved SPD of 10,000 on each account of the activity.
        /// </summary>
        static void Setup(string u)
        {
            // The SPD lines give R1 10,000 and R2 3,000, and the treasurer holds 5,000 in
            // saldobend and 1,000 in saldobendt, the bank and cash limits that the first test's
            // refusals quote. Keys are the prefix plus a suffix (K, R1, R2, NIP, B, S), which Bpk
            // and the tests rebuild the same way.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '7." + u + ".', 'Dinas " + u + "', '4', 'D');"
                + "INSERT INTO kegunit (kdkegunit, unitkey, nukeg, nmkegunit, kdtahap) VALUES ('" + u + "K', '" + u + "', '1." + u + "', 'Kegiatan " + u + "', '2');"
                + "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "R1', '5.2.2." + u + ".01', 'ATK " + u + "', '5', 'D'), ('" + u + "R2', '5.2.2." + u + ".02', 'Cetak " + u + "', '5', 'D');"
                + "INSERT INTO pegawai (nip, unitkey, nama) VALUES ('" + u + "NIP', '" + u + "', 'Bendahara " + u + "');"
                + "INSERT INTO bend (keybend, unitkey, nip, jns_bend, saldobend, saldobendt) VALUES ('" + u + "B', '" + u + "', '" + u + "NIP', '02', 5000, 1000);"
                + "INSERT INTO sko (idxsko, unitkey, kdtahap, idxkode, nosko, tglsko, tglvalid) VALUES ('" + u + "S', '" + u + "', '2', 2, 'SPD/" + u + "', '2026-01-05', '2026-01-06');"
                + "INSERT INTO skordet (idxsko, unitkey, kdkegunit, mtgkey, nilai) VALUES ('" + u + "S', '" + u + "', '" + u + "K', '" + u + "R1', 10000), ('" + u + "S', '" + u + "', '" + u + "K', '" + u + "R2', 3000);");
        }

        /// <summary>A voucher of the activity, paid by bank (2) or in cash (1), with the lines given as account=value.</summary>
        static void Bpk(string menu, string screen, string u, string nobpk, string status, params string[] lines)
        {
            // The header goes in first, because every line is inserted under its parent key of
            // Unitkey and Nobpk; the voucher date is always 2026-03-02.
            Ok(menu, screen, "insert", "Unitkey=" + u, "Kdkegunit=" + u + "K", "Keybend=" + u + "B", "Nobpk=" + nobpk, "Tglbpk=2026-03-02", "Penerima=Toko", "Status=" + status);
            // A line such as "R2=500" is split on '=': the left part is appended to the prefix to
            // make the account key (BK2AR2) and the right part is the value. A line with no '='
            // has no second part and throws. Bpkr headers take Bpkdetr lines, and any other screen
            // takes Bpkdetrkoreksi.
            foreach (string l in lines)
                Ok(menu, "--parent", screen + ":Unitkey=" + u + ",Nobpk=" + nobpk, screen == "Bpkr" ? "Bpkdetr" : "Bpkdetrkoreksi", "insert",
                    "Parameter.Key=" + u + l.Split('=')[0], "Nilai=" + l.Split('=')[1]);
        }

        static string Lines(string menu, string screen, string u, string nobpk)
        {
            return Ok(menu, "--parent", screen + ":Unitkey=" + u + ",Nobpk=" + nobpk, screen == "Bpkr" ? "Bpkdetr" : "Bpkdetrkoreksi", "list");
        }

        [Fact]
        public void VoucherOfTwoLinesIsCheckedAgainstTheSpdAndTheCashInHand()
        {
            Setup("BK2A");
            // A bank voucher of 1,500 + 500 = 2,000 and a cash voucher of 400.
            Bpk(Draft, "Bpkr", "BK2A", "BK2A/1", "2", "R1=1500", "R2=500");
            Bpk(Draft, "Bpkr", "BK2A", "BK2A/2", "1", "R1=400");
            Assert.Contains("5.2.2.BK2A.01\tATK BK2A\t1500.00\n5.2.2.BK2A.02\tCetak BK2A\t500.00", Lines(Draft, "Bpkr", "BK2A", "BK2A/1"));
            Assert.Contains("BK2A/2\t2026-03-02", Ok(Draft, "Bpkr", "list", "Unitkey=BK2A", "Kdkegunit=BK2AK"));
            // This targets the R2 line of the bank voucher, and each check appends its own Nilai.
            // At 3,500 the line is refused because its SPD is 3,000, and 3,000 − 3,500 leaves
            // −500.
            string[] line = { "--parent", "Bpkr:Unitkey=BK2A,Nobpk=BK2A/1", "Bpkdetr", "update", "Mtgkey=BK2AR2", "Kdkegunit=BK2AK" };
            // past the SPD of the account: 3,000
            Assert.Equal("Nilai SPD = 3,000.00. Realisasi SPD = 3,500.00. Nilai rekening 5.2.2.BK2A.02 (3,500.00) melebihi sisa SPD yang belum direalisasikan (-500.00)!",
                Refused(Draft, line.Concat(new[] { "Nilai=3500" }).ToArray()).Trim());
            // within the SPD, past the bank: 5,000
            Ok(Draft, "--parent", "Bpkr:Unitkey=BK2A,Nobpk=BK2A/1", "Bpkdetr", "update", "Mtgkey=BK2AR1", "Kdkegunit=BK2AK", "Nilai=4000");
            // With R1 raised to 4,000, setting R2 to 2,500 makes the bank voucher 4,000 + 2,500 =
            // 6,500. That is over the 5,000 in saldobend, although both accounts stay inside their
            // SPD.
            Assert.Equal("Total Nilai BPK (6,500.00) melebihi Total Kas Bank yang bisa dibelanjakan (5,000.00)!",
                Refused(Draft, line.Concat(new[] { "Nilai=2500" }).ToArray()).Trim());
            // the refused values are put back
            Assert.Equal("500.00", Sql.Scalar("SELECT nilai FROM bpkdetr WHERE nobpk = 'BK2A/1' AND mtgkey = 'BK2AR2'"));
            // the cash voucher against the cash in hand: 1,000
            Assert.Contains("melebihi Total Kas Tunai yang bisa dibelanjakan (1,000.00)!",
                Refused(Draft, "--parent", "Bpkr:Unitkey=BK2A,Nobpk=BK2A/2", "Bpkdetr", "update", "Mtgkey=BK2AR1", "Kdkegunit=BK2AK", "Nilai=1200"));
        }

        [Fact]
        public void VoucherMadeFromMinutesTakesTheirLines()
        {
            Setup("BK2B");
            Sql.Run("INSERT INTO berita (unitkey, noba, kdtahap, kdkegunit, tglba, uraiba) VALUES ('BK2B', 'BA/BK2B', '2', 'BK2BK', '2026-03-10', 'Serah terima');"
                + "INSERT INTO beritadetr (unitkey, noba, mtgkey, nilai) VALUES ('BK2B', 'BA/BK2B', 'BK2BR1', 800), ('BK2B', 'BA/BK2B', 'BK2BR2', 200);");
            // Naming minutes in Noba makes the insert copy their lines (800 on R1 and 200 on R2)
            // onto the new voucher, so no lines are added by hand.
            Ok(Draft, "Bpkr", "insert", "Unitkey=BK2B", "Kdkegunit=BK2BK", "Keybend=BK2BB", "Nobpk=BK2B/1", "Noba=BA/BK2B", "Status=2");
            Assert.Contains("5.2.2.BK2B.01\tATK BK2B\t800.00\n5.2.2.BK2B.02\tCetak BK2B\t200.00", Lines(Draft, "Bpkr", "BK2B", "BK2B/1"));
            // minutes that are not there
            Assert.Equal("Transfer Berita Acara Gagal!", Refused(Draft, "Bpkr", "insert", "Unitkey=BK2B", "Kdkegunit=BK2BK", "Nobpk=BK2B/2", "Noba=BA/NONE", "Status=2").Trim());
        }

        [Fact]
        public void VouchersCarriedIntoAnSpjOrTheBkuCannotBeDeleted()
        {
            Setup("BK2C");
            // Voucher 1 totals 1,200, voucher 2 totals 300 and voucher 3 totals 50.
            Bpk(Draft, "Bpkr", "BK2C", "BK2C/1", "2", "R1=1000", "R2=200");
            Bpk(Draft, "Bpkr", "BK2C", "BK2C/2", "2", "R1=300");
            Bpk(Draft, "Bpkr", "BK2C", "BK2C/3", "2", "R1=50");
            // An SPJ dated 2026-03-31 for the same activity and treasurer, plus a BKU entry naming
            // voucher 3, which never goes into the SPJ.
            Sql.Run("INSERT INTO pspj (unitkey, nospj, kdtahap, idxkode, kdstatus, keybend, kdkegunit, tglspj) VALUES ('BK2C', 'SPJ/BK2C', '2', 2, '42', 'BK2CB', 'BK2CK', '2026-03-31');"
                + "INSERT INTO bkubpk (unitkey, nobkuskpd, nobukti) VALUES ('BK2C', '00001', 'BK2C/3');");
            string[] spj = { "--parent", "Pspj:Unitkey=BK2C,Nospj=SPJ/BK2C", "Bpkspj" };
            Ok(Draft, spj.Concat(new[] { "insert", "Parameter.Key=BK2C/1" }).ToArray());
            Ok(Draft, spj.Concat(new[] { "insert", "Parameter.Key=BK2C/2" }).ToArray());
            Assert.Contains("BK2C/1\t2026-03-02\t\t1200.00\nBK2C/2\t2026-03-02\t\t300.00", Ok(Draft, spj.Concat(new[] { "list" }).ToArray()));
            // The SPJ's account lines are sums over its vouchers: R1 is 1,000 + 300 = 1,300, and
            // R2 is 200 from voucher 1 alone.
            Assert.Equal("BK2CR1 1300.00|BK2CR2 200.00", Sql.Scalar("SELECT string_agg(mtgkey || ' ' || nilai, '|' ORDER BY mtgkey) FROM spjdetr WHERE nospj = 'SPJ/BK2C'"));
            // Adding a voucher to the SPJ gives it the SPJ's date as tglvalid.
            Assert.Equal("2026-03-31", Sql.Scalar("SELECT tglvalid::text FROM bpk WHERE nobpk = 'BK2C/1'"));
            // Voucher 1 is held by the SPJ and voucher 3 by the BKU entry, and each refusal has
            // its own message.
            Assert.Equal("TBP sudah digunakan di SPJ!", Refused(Draft, "Bpkr", "delete", "Unitkey=BK2C", "Nobpk=BK2C/1").Trim());
            Assert.Equal("TBP sudah dicatat di BKU!", Refused(Draft, "Bpkr", "delete", "Unitkey=BK2C", "Nobpk=BK2C/3").Trim());
            // out of the SPJ: its lines are made anew, the voucher is a draft again and may go
            Ok(Draft, spj.Concat(new[] { "delete", "Unitkey=BK2C", "Nobpk=BK2C/2" }).ToArray());
            // Once voucher 2 has left the SPJ, R1 is back to 1,000 while R2 stays at 200.
            Assert.Equal("BK2CR1 1000.00|BK2CR2 200.00", Sql.Scalar("SELECT string_agg(mtgkey || ' ' || nilai, '|' ORDER BY mtgkey) FROM spjdetr WHERE nospj = 'SPJ/BK2C'"));
            Ok(Draft, "Bpkr", "delete", "Unitkey=BK2C", "Nobpk=BK2C/2");
            // not on a draft menu
            Assert.Equal("TBP ini sudah di SPJ kan", Refused("4170201", "Bpkr", "delete", "Unitkey=BK2C", "Nobpk=BK2C/3").Trim());
        }

        [Fact]
        public void CapitalisationPutsNoMoreThanTheVoucherLineOnAssets()
        {
            Setup("BK2E");
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('BK2EN', '1.3.2.BK2E.', 'Peralatan BK2E', '5', 'D');");
            Bpk(Draft, "Bpkr", "BK2E", "BK2E/1", "2", "R1=1500");
            // A capitalisation document for the activity. The voucher is attached under it, and
            // then its R1 line is given an asset account and value.
            Ok(Draft, "Bubam", "insert", "Unitkey=BK2E", "Kdkegunit=BK2EK", "Nobu=BU/BK2E", "Tglbu=2026-03-05");
            Ok(Draft, "--parent", "Bubam:Unitkey=BK2E,Nobu=BU/BK2E", "Bpkbu", "insert", "Parameter.Key=BK2E/1");
            string[] bu = { "--parent", "Bpkbu:Unitkey=BK2E,Nobu=BU/BK2E,Nobpk=BK2E/1,Mtgkey=BK2ER1", "Bu", "update", "Mtgkey=BK2ER1", "Kdkegunit=BK2EK", "Mtgkeynrc=BK2EN" };
            // 2,000 is more than the 1,500 on the voucher's R1 line, while the 1,200 tried next
            // fits.
            Assert.Equal("Nilai Kapitasi (2,000.00) melebihi Rekening (1,500.00) !", Refused(Draft, bu.Concat(new[] { "Nilai=2000" }).ToArray()).Trim());
            Ok(Draft, bu.Concat(new[] { "Nilai=1200" }).ToArray());
            Assert.Contains("5.2.2.BK2E.01\tATK BK2E\t1.3.2.BK2E.\tPeralatan BK2E\t1200.00",
                Ok(Draft, "--parent", "Bpkbu:Unitkey=BK2E,Nobu=BU/BK2E,Nobpk=BK2E/1,Mtgkey=BK2ER1", "Bu", "list"));
        }

        [Fact]
        public void CorrectionTakesBackNoMoreThanWasSpent()
        {
            Setup("BK2D");
            // A spent voucher of 700 on R1, followed by a correction of 300 on the same account
            // under the Koreksi menu.
            Bpk(Draft, "Bpkr", "BK2D", "BK2D/1", "2", "R1=700");
            Bpk(Koreksi, "Bpkkoreksi", "BK2D", "BK2D/K1", "2", "R1=300");
            // Corrections are listed on their own menu and are absent from the Draft list.
            Assert.Contains("BK2D/K1", Ok(Koreksi, "Bpkkoreksi", "list", "Unitkey=BK2D", "Kdkegunit=BK2DK"));
            Assert.DoesNotContain("BK2D/K1", Ok(Draft, "Bpkr", "list", "Unitkey=BK2D", "Kdkegunit=BK2DK"));
            // The correction's line is stored in bpkdetr like any voucher line, carrying nojetra
            // 22.
            Assert.Equal("22", Sql.Scalar("SELECT nojetra FROM bpkdetr WHERE nobpk = 'BK2D/K1'"));
            // Raising the correction to 900 passes the 700 spent on R1; only the tail of the
            // message is checked.
            Assert.Contains("melebihi Total  yang bisa dibelanjakan",
                Refused(Koreksi, "--parent", "Bpkkoreksi:Unitkey=BK2D,Nobpk=BK2D/K1", "Bpkdetrkoreksi", "update", "Mtgkey=BK2DR1", "Kdkegunit=BK2DK", "Nojetra=22", "Nilai=900"));
        }
    }
}
