/*
 * Checks the balance screens against accounts, units and journal vouchers that the static
 * constructor writes once with plain SQL. Units BL1 and BL2, balance sheet accounts, revenue
 * accounts with their LRA and LAK counterparts, a 10,000,000 budget and three March vouchers feed
 * every expected figure. Tests read the tab-separated lists the screens print and compare exact
 * amounts, so any change to this seed changes the numbers the tests expect.
 */
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>
    /// Area acct, part 2: opening and closing balances, the breakdown trees, the statement mappings,
    /// the LRA and LAK balances computed from the journals, and the notes (Calk).
    /// </summary>
    public class BalanceTests
    {
        static BalanceTests()
        {
            // BL1 and BL2 are reused as keys in several tables, as units and as account keys in
            // each chart, so a value's meaning depends on the table it is looked up in.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('BL1', '1.97.07.', 'Dinas Saldo', '3', 'D'), ('BL2', '1.97.08.', 'Dinas Saldo Akhir', '3', 'D')");
            // BL3 is a level 3 header of type H, used to show that headers are refused; BL1 and
            // BL2 are level 5 detail accounts.
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('BL1', '1.9.7.01.01.', 'Kas Uji', '5', 'D'), " +
                "('BL2', '1.9.7.02.01.', 'Gedung Uji', '5', 'D'), ('BL3', '1.9.7.', 'Aset Uji', '3', 'H')");
            Sql.Run("INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('BL1', '4.7.7.01.01.', 'Pajak Uji', '5', 'D'), ('BL2', '4.7.7.01.02.', 'Retribusi Uji', '5', 'D')");
            Sql.Run("INSERT INTO matangdlra (mtgkey, kdper, nmper, mtglevel, type) VALUES ('BL1', '4.7.7.01.01.', 'Pajak LRA Uji', '5', 'D'), ('BL2', '4.7.7.', 'Pajak LRA Induk', '3', 'H')");
            Sql.Run("INSERT INTO matangdlak (mtgkey, kdper, nmper, mtglevel, type) VALUES ('BL1', '7.7.7.01.', 'Arus Masuk Uji', '4', 'D')");
            // This 10,000,000 budget for revenue account BL1 in unit BL1 is the first amount the
            // LRA list shows.
            Sql.Run("INSERT INTO daskd (unitkey, kdtahap, idxdask, mtgkey, nilai) VALUES ('BL1', '2', '1', 'BL1', 10000000)");
            // A validated voucher in March: cash in, tax revenue; and one never validated, which counts nowhere.
            Sql.Run("INSERT INTO bktmem (unitkey, nobm, tglbm, validbm) VALUES ('BL1', 'BM-BL1', '2026-03-10', '2026-03-10'), ('BL1', 'BM-BL2', '2026-03-11', NULL), ('BL2', 'BM-BL3', '2026-03-10', '2026-03-10')");
            // The rows are given without a column list, so they follow the tables' column order;
            // BM-BL3 of unit BL2 has a row here but none in rbmdetd, and the 999 rows belong to
            // the voucher never validated.
            Sql.Run("INSERT INTO rbmdetn VALUES ('BL1', 'BM-BL1', 'BL1', 'D', 1500000), ('BL1', 'BM-BL2', 'BL1', 'D', 999), ('BL2', 'BM-BL3', 'BL1', 'D', 1500000)");
            Sql.Run("INSERT INTO rbmdetd VALUES ('BL1', 'BM-BL1', 'BL1', 'K', 1500000), ('BL1', 'BM-BL2', 'BL1', 'K', 999)");
        }

        [Fact]
        public void OpeningBalancesOfACashAndABalanceSheetAccountAreListedAndAHeaderIsRefused()
        {
            // The parent key is the account key, a dash, then its type; Kdpers=D puts the
            // 5,000,000 on the debit side, so the list shows a credit of 0.
            Host.Ok("Saldoawal", "insert", "Unitkey=BL1", "Parameter.Key=BL1-D", "Kdpers=D", "Soawal=5000000");
            Host.Ok("Saldoawal", "insert", "Unitkey=BL1", "Parameter.Key=BL2-D", "Kdpers=D", "Soawal=250000000");
            string list = Host.Ok("Saldoawal", "list", "Unitkey=BL1");
            Assert.Contains("1.9.7.01.01.\tKas Uji\t5000000.00\t0", list);
            Assert.Contains("1.9.7.02.01.\tGedung Uji\t250000000.00\t0", list);
            // BL3 is the header account of type H, so AsAdmin gets the refusal message back
            // instead of a saved row.
            Assert.Equal("Rekening yang anda pilih bukan rincian obyek!",
                Host.AsAdmin("Saldoawal", "insert", "Unitkey=BL1", "Parameter.Key=BL3-H", "Soawal=1").Item2.Trim());
            // A credit entered on update moves the balance to the credit side.
            Host.Ok("Saldoawal", "update", "Unitkey=BL1", "Mtgkey=BL2", "Kredit=7");
            // The Saldo list, not Saldoawal, is read here; it shows the 7.00 in the credit column
            // with a debit of 0.
            Assert.Contains("Gedung Uji\t0\t7.00", Host.Ok("Saldo", "list", "Unitkey=BL1"));
            // Sets the debit back to the 250,000,000 inserted above.
            Host.Ok("Saldoawal", "update", "Unitkey=BL1", "Mtgkey=BL2", "Debet=250000000");
        }

        [Fact]
        public void ClosingBalanceAddsOnlyValidatedJournalsUpToTheDate()
        {
            // Unit BL2 starts with 5,000,000 debit on the cash account and 100 credit on the
            // building account.
            Sql.Run("INSERT INTO saldoawal (unitkey, mtgkey, kdpers, soawal) VALUES ('BL2', 'BL1', 'D', 5000000), ('BL2', 'BL2', 'K', 100)");
            // By 31 December the validated BM-BL3 debit of 1,500,000 is added: 5,000,000 +
            // 1,500,000 = 6,500,000.
            Assert.Contains("Kas Uji\t6500000.00\t0", Host.Ok("Saldoakhir", "list", "Unitkey=BL2", "Tgl1=2026-12-31"));
            // On 1 March the voucher of 10 March lies after the date, so only the opening balances
            // appear.
            string before = Host.Ok("Saldoakhir", "list", "Unitkey=BL2", "Tgl1=2026-03-01");
            Assert.Contains("Kas Uji\t5000000.00\t0", before);
            Assert.Contains("Gedung Uji\t0\t100.00", before);
        }

        [Fact]
        public void BreakdownLineAddedWithAddchildMakesItsParentAHeaderOfTheirTotal()
        {
            string parent = "--parent";
            Host.Ok(parent, "Saldolrad:Unitkey=BL1,Kd_bulan=3,Mtgkey=BL1", "Saldodetd", "insert", "Kdjabar=01.", "Uraian=Hotel", "Ekspresi=1", "Tarif=0");
            // The generated kdnilai of the new line is read from the table so that the next
            // commands can address it.
            string key = Sql.Scalar("SELECT kdnilai FROM saldodetd WHERE unitkey = 'BL1' AND kdjabar = '01.'");
            // addchild places 01.01. under the line named by Kdnilai; its value is 2*3 = 6 units
            // at 100,000, which makes 600,000.
            Host.Ok("Saldodetd", "addchild", "Unitkey=BL1", "Kdtahap=2", "Mtgkey=BL1", "Kdnilai=" + key, "Kdjabar=01.01.", "Uraian=Hotel Melati", "Ekspresi=2*3", "Satuan=Kamar", "Tarif=100000");
            // The parent becomes a header; its total is summed when the next line below it is saved.
            string child = Sql.Scalar("SELECT kdnilai FROM saldodetd WHERE unitkey = 'BL1' AND kdjabar = '01.01.'");
            // addnode adds a sibling after the child named by Kdnilai: 1 unit at 400,000.
            Host.Ok("Saldodetd", "addnode", "Unitkey=BL1", "Kdtahap=2", "Mtgkey=BL1", "Kdnilai=" + child, "Kdjabar=01.02.", "Uraian=Hotel Mawar", "Ekspresi=1", "Tarif=400000");
            string list = Host.Ok(parent, "Saldolrad:Unitkey=BL1,Kd_bulan=3,Mtgkey=BL1", "Saldodetd", "list");
            // The header shows its expression as -, a volume of 0.00, and the sum of its children,
            // 600,000 + 400,000 = 1,000,000, with type H.
            Assert.Contains("01.\tHotel\t-\t0.00\t-\t0.00\t1000000.00\tH", list);
            Assert.Contains("01.01.\tHotel Melati\t2*3\t6.00\tKamar\t100000.00\t600000.00\tD", list);
            // Code 01.01. already exists, so a second line with that code is refused.
            Assert.Equal("Kode penjabaran harus unik!", Host.AsAdmin("Saldodetd", "addnode", "Unitkey=BL1", "Kdtahap=2", "Mtgkey=BL1", "Kdnilai=" + key,
                "Kdjabar=01.01.", "Uraian=Lagi", "Ekspresi=1", "Tarif=1").Item2.Trim());
        }

        [Fact]
        public void LraAccountIsMappedToADetailAccountOnlyAndTheNotesShowItsRealisation()
        {
            // The parent is LRA account BL1, a level 5 detail account, and revenue account BL1 is
            // mapped to it.
            Host.Ok("--menu", "10412", "--parent", "Matangdlra:Mtgkey=BL1", "Setdlra", "insert", "Parameter.Key=BL1-D");
            Assert.Contains("4.7.7.01.01.\tPajak Uji", Host.Ok("--menu", "10412", "--parent", "Matangdlra:Mtgkey=BL1", "Setdlra", "list"));
            // LRA account BL2 is a level 3 header of type H, so nothing can be mapped to it.
            Assert.Equal("Mapping hanya bisa pada level rincian!",
                Host.AsAdmin("--menu", "10412", "--parent", "Matangdlra:Mtgkey=BL2", "Setdlra", "insert", "Parameter.Key=BL2-D").Item2.Trim());
            // Here the parent is valid but the key carries type H, and the insert is refused with
            // the same message as the opening balance of a header.
            Assert.Equal("Rekening yang anda pilih bukan rincian obyek!",
                Host.AsAdmin("--menu", "10412", "--parent", "Matangdlra:Mtgkey=BL1", "Setdlra", "insert", "Parameter.Key=BL2-H").Item2.Trim());
            // The notes: the LRA account with the realisation of the revenue account mapped to it, as credit.
            Assert.Contains("4.7.7.01.01.\tPajak LRA Uji\t0\t1500000.00", Host.Ok("Calk", "list", "Unitkey=BL1", "Tgl=2026-12-31"));
        }

        [Fact]
        public void LraListsTheBudgetAndTheJournalRealisationAndSavesTheForecastFromAPercentage()
        {
            // Month 3 shows the 10,000,000 budget and a realisation of 1,500,000 from the
            // validated BM-BL1 only; the 999 on BM-BL2 is left out.
            Assert.Contains("4.7.7.01.01.\tPajak Uji\t10000000.00\t1500000.00\t0\t0", Host.Ok("Saldolrad", "list", "Unitkey=BL1", "Kd_bulan=3"));
            // In month 2 the March voucher is not yet counted, so the realisation is 0.
            Assert.Contains("Pajak Uji\t10000000.00\t0\t0\t0", Host.Ok("Saldolrad", "list", "Unitkey=BL1", "Kd_bulan=2"));
            Host.Ok("Saldolrad", "update", "Unitkey=BL1", "Kd_bulan=3", "Mtgkey=BL1", "Prosentase=50");
            // 4,250,000 equals 50 percent of what remains of the budget: (10,000,000 - 1,500,000)
            // x 0.5.
            Assert.Contains("Pajak Uji\t10000000.00\t1500000.00\t0.00\t4250000.00", Host.Ok("Saldolrad", "list", "Unitkey=BL1", "Kd_bulan=3"));
        }

        [Fact]
        public void LakListsTheMonthFlowOfTheMappedAccountsAndAHandSetBalanceStandsInItsPlace()
        {
            // Maps revenue account BL1 to LAK account BL1; after this its monthly flow appears in
            // the LAK list.
            Host.Ok("--parent", "Matangdlak:Mtgkey=BL1", "Setdlak", "insert", "Parameter.Key=BL1-D");
            // Month 3, LAK account BL1, and the 1,500,000 March flow of the mapped account.
            Assert.Contains("3\tBL1\t1500000.00", Host.Ok("Saldolakd", "list"));
            // A balance entered by hand replaces the computed flow in the list.
            Host.Ok("Saldolakd", "update", "Kd_bulan=3", "Mtgkey=BL1", "Soakhir=1400000");
            Assert.Contains("3\tBL1\t1400000.00", Host.Ok("Saldolakd", "list"));
            // Deleting the hand-set value brings back the computed 1,500,000.
            Host.Ok("Saldolakd", "delete", "Kd_bulan=3", "Mtgkey=BL1");
            Assert.Contains("3\tBL1\t1500000.00", Host.Ok("Saldolakd", "list"));
        }

        [Fact]
        public void ApbdBalanceIsSavedByTheScreenOfItsKind()
        {
            // With Jenis=1 the value lands in saldoapbdd, as the query below checks.
            Host.Ok("Saldoapbd", "insert", "Jenis=1", "Unitkey=BL1", "Mtgkey=BL2", "Soakhir=300");
            Assert.Equal("300.00", Sql.Scalar("SELECT soakhir FROM saldoapbdd WHERE unitkey = 'BL1' AND mtgkey = 'BL2'"));
            // Account BL2 of matangd is listed with its type D and an empty column before the
            // 300.00.
            Assert.Contains("Retribusi Uji\tD\t\t300.00", Host.Ok("Saldoapbd", "list", "Unitkey=BL1"));
            Assert.Contains("1 baris", Host.Ok("Saldoapbd", "delete", "Unitkey=BL1", "Mtgkey=BL2"));
        }
    }
}
