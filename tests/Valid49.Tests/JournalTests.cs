/*
 * Each test seeds its own unit and accounts straight into the database through Sql, then drives
 * the screens either through the command-line start (Run, Ok, Refused, or Host with menu 50404)
 * or, where the licence must answer yes, by building a voucher control directly with Licensed and
 * calling Insert. The helpers share one order: Unit first creates the accounts that every later
 * row refers to, Opened adds balances on top, and the screen call comes last. Results are read
 * back as tab-separated rows or as single values from Sql.Scalar, with codes distinct per test so
 * the tests do not read each other's rows.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>
    /// Journals: the budget journal made from the DPA (TransferJurang) and the closing entries that close
    /// its balances (TransferJoto) on their save where the licence answers yes, the prognosis run
    /// (Tglposting), the elimination accounts, the corollaries and the journal of the entries that
    /// other systems feed.
    /// </summary>
    public class JournalTests
    {
        /// <summary>
        /// Puts stage 2 and menu 50306 in front of every command, so the local Run and Ok reach the
        /// journal screens; the tests that use Host directly with menu 50404 get neither.
        /// </summary>
        static Tuple<int, string> Run(params string[] args)
        {
            return Host.AsAdmin(new[] { "--tahap", "2", "--menu", "50306" }.Concat(args).ToArray());
        }

        /// <summary>
        /// Fails with the printed message unless the exit code is 0, and gives the printed rows.
        /// </summary>
        static string Ok(params string[] args)
        {
            return Host.Expect(0, Run(args));
        }

        /// <summary>
        /// Asserts exit code 1 and gives the message trimmed, so Assert.Equal can match it exactly;
        /// the posting run also ends with 1 when it succeeds, so its success message is read here
        /// too.
        /// </summary>
        static string Refused(params string[] args)
        {
            Tuple<int, string> r = Run(args);
            Assert.Equal(1, r.Item1);
            return r.Item2.Trim();
        }

        /// <summary>A unit u with a revenue account uP and two spending accounts uR1, uR2; its DPA in stage 2 when given.</summary>
        static void Unit(string u, decimal pendapatan, decimal belanja1, decimal belanja2)
        {
            // The three inserts go in one Sql.Run, separated by semicolons; the unit code and the
            // account codes embed u, so each unit's accounts stay apart.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '8." + u + ".', 'Dinas " + u + "', '4', 'D');"
                + "INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "P', '4.1.9." + u + ".01', 'Retribusi " + u + "', '5', 'D');"
                + "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "R1', '5.2.9." + u + ".01', 'Belanja ATK " + u + "', '5', 'D'), ('" + u + "R2', '5.2.9." + u + ".02', 'Belanja Cetak " + u + "', '5', 'D');");
            // Only the revenue amount decides whether the DPA lines are made, so a call with
            // revenue 0 makes no spending lines either, whatever belanja1 and belanja2 are; all
            // lines use idxdask 1 and activity uK.
            if (pendapatan > 0)
                Sql.Run("INSERT INTO daskd (unitkey, kdtahap, idxdask, mtgkey, nilai) VALUES ('" + u + "', '2', '1', '" + u + "P', " + pendapatan + ");"
                    + "INSERT INTO daskr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, nilai) VALUES ('" + u + "', '2', '1', '" + u + "K', '" + u + "R1', " + belanja1 + "), ('" + u + "', '2', '1', '" + u + "K', '" + u + "R2', " + belanja2 + ");");
        }

        /// <summary>A memorial of the unit with a balance of 100 on its revenue and first spending account, for the closing entries to close.</summary>
        static void Opened(string u)
        {
            // Revenue is credited (K) and the first spending account debited (D), each by 100, so
            // the closing entries have something to close on both sides.
            Sql.Run("INSERT INTO bktmem (unitkey, nobm, kdbm, tglbm) VALUES ('" + u + "', '" + u + "-M', '99', '2026-01-01');"
                + "INSERT INTO rbmdetd (unitkey, nobm, mtgkey, kdpers, nilai) VALUES ('" + u + "', '" + u + "-M', '" + u + "P', 'K', 100);"
                + "INSERT INTO rbmdetr (unitkey, nobm, kdkegunit, mtgkey, kdpers, nilai) VALUES ('" + u + "', '" + u + "-M', '" + u + "K', '" + u + "R1', 'D', 100)");
        }

        /// <summary>The screen of a voucher in this test's own session, where the licence answers yes, ready to save.</summary>
        static T Licensed<T>(T screen, string u, string nobm, string tgl) where T : Talteno.Valid49.BO.JpenutupControl
        {
            // Request.Start gives a fresh context for menu 50306 whose session, not the start's,
            // is the one the screen reads.
            System.Web.HttpContext page = Request.Start("50306");
            page.Session["pemdaid"] = true;
            page.Session[Talteno.Valid49.Util.Constant.SESSION_KDTAHAP] = "2";
            screen.Unitkey = u; screen.Nobm = nobm; screen.Tglbm = DateTime.Parse(tgl);
            // The session entries are set before SetPageKey so the screen picks up the yes and
            // stage 2 with the page.
            screen.SetPageKey(page);
            screen.Kdbm = "99";
            return screen;
        }

        [Fact]
        public void TransfersRefuseWithoutDpaBalancesOrSilpaAccount()
        {
            // Revenue 0 here means JA2 has no DPA at all, so both transfers below find nothing.
            Unit("JA2", 0, 0, 0);
            Assert.Equal("Tidak ada saldo yang ditutup!", Assert.ThrowsAny<Exception>(() => Licensed(new Talteno.Valid49.BO.JpenutupControl(), "JA2", "JA2-TUT", "2026-12-31").Insert("")).Message);
            Assert.Equal("DPA unit ini belum ada, jurnal anggaran tidak dibuat!", Assert.ThrowsAny<Exception>(() => Licensed(new Talteno.Valid49.BO.JanggaranControl(), "JA2", "JA2-ANG", "2026-01-02").Insert("")).Message);
            // JA3's DPA: revenue 1000 against spending 300 + 200, an estimated surplus of 500.
            Unit("JA3", 1000, 300, 200);
            Opened("JA3");
            // An estimated surplus goes to the SiLPA account, which a fresh install leaves unset.
            Assert.Equal("Rekening SiLPA belum diisi!", Assert.ThrowsAny<Exception>(() => Licensed(new Talteno.Valid49.BO.Jpenutup1Control(), "JA3", "JA3-ANG", "2026-01-02").Insert("")).Message);
        }

        [Fact]
        public void PostingRunComputesThePrognosisAndSaysSo()
        {
            // A DPA of 1200 revenue and 600 on the first spending account; the second account is
            // set to 0.
            Unit("JA4", 1200, 600, 0);
            // A memorial ratified in March (validbm set) spending 150 on JA4R1.
            Sql.Run("INSERT INTO bktmem (unitkey, nobm, kdbm, tglbm, validbm) VALUES ('JA4', 'JA4-R', '98', '2026-03-10', '2026-03-10');"
                + "INSERT INTO rbmdetr (unitkey, nobm, kdkegunit, mtgkey, kdpers, nilai) VALUES ('JA4', 'JA4-R', 'JA4K', 'JA4R1', 'D', 150)");
            Assert.Equal("Perhitungan berhasil!", Refused("Tglposting", "insert", "Unitkey=JA4", "Kd_bulan=3", "Keterangan=Prognosis JA4"));
            // The prognosis stored for JA4R1 in March is 600.00, the DPA amount, not the 150
            // spent.
            Assert.Equal("600.00", Sql.Scalar("SELECT prognosis FROM jurnalprognosis WHERE unitkey = 'JA4' AND kd_bulan = 3 AND mtgkey = 'JA4R1'"));
            Assert.Contains("Prognosis JA4", Ok("Tglposting", "list", "Unitkey=JA4"));
            // A month outside 1 to 12 fails with its reason, and the count below shows it left no
            // posting row behind.
            Assert.Equal("Perhitungan gagal karena : Bulan 13 tidak sah!", Refused("Tglposting", "insert", "Unitkey=JA4", "Kd_bulan=13", "Keterangan=Salah JA4"));
            Assert.Equal("1", Sql.Scalar("SELECT count(*) FROM tglposting WHERE unitkey = 'JA4'"));
        }

        [Fact]
        public void EliminationAccountsAndCorollariesTakeOnlyDetailAccounts()
        {
            // JAB1 is a header account (type H, level 4) and JAB2 a detail account (type D, level
            // 5) under it; only the detail one may carry a corollary.
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('JAN1', '1.1.9.JA.01', 'Piutang antar unit JA', '5', 'D');"
                + "INSERT INTO matangb (mtgkey, kdper, nmper, mtglevel, type) VALUES ('JAB1', '6.1.9.JA.', 'Pembiayaan JA', '4', 'H'), ('JAB2', '6.1.9.JA.01', 'Penerimaan pinjaman JA', '5', 'D');"
                + "INSERT INTO jurtup (notutup, nmtutup) VALUES ('JA1', 'Eliminasi JA')");
            // Kdpers D is listed as "Debet".
            Ok("--parent", "Jurtup:Notutup=JA1", "Nrceliminasi", "insert", "Mtgkey=JAN1", "Kdpers=D");
            Assert.Contains("1.1.9.JA.01\tPiutang antar unit JA\tDebet", Ok("--parent", "Jurtup:Notutup=JA1", "Nrceliminasi", "list"));
            // Parameter.Key joins the account key and its type; the H of JAB1 gets the refusal.
            Assert.Equal("Rekening yang anda pilih bukan rincian obyek!", Refused("Otokorolarib", "insert", "Parameter.Key=JAB1-H", "Kdpers=K", "Mtgkeynrc=JAN1"));
            Ok("Otokorolarib", "insert", "Parameter.Key=JAB2-D", "Kdpers=K", "Mtgkeynrc=JAN1");
            Assert.Contains("6.1.9.JA.01\tPenerimaan pinjaman JA", Ok("Otokorolarib", "list", "Mtgkeynrc=JAN1", "Kdpers=K"));
        }

        [Fact]
        public void FedGoodsAreJournalledOnceRatified()
        {
            Unit("JA5", 0, 0, 0);
            // The goods' receipt is dated 10 April, worth 250, with no ratifying date yet.
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('JAN5', '1.1.7.JA5.01', 'Persediaan JA5', '5', 'D');"
                + "INSERT INTO realisasi_inv (unitkey, nobkuskpd, mtgkey, kdperbrg, kodeinv, nobukti, tglbukti, nilai) VALUES ('JA5', 'JA5-B1', 'JA5R1', '1.1.7.JA5.01', 1, 'JA5-INV', '2026-04-10', 250)");
            string[] key = { "Unitkey=JA5", "Nobkuskpd=JA5-B1", "Mtgkey=JA5R1", "Kdperbrg=1.1.7.JA5.01", "Kodeinv=1" };
            // A ratifying date before the receipt's date is refused, and the check below shows no
            // journal line was made.
            Assert.Equal("Tanggal pengesahaan tidak boleh lebih kecil tanggal TGL bukti!", Refused(new[] { "Realisasi_inv", "update" }.Concat(key).Concat(new[] { "Tglvalid=2026-04-01" }).ToArray()));
            Assert.DoesNotContain("JA5", Ok("JurnaldetINV", "list", "Unitkey=JA5", "Nobukti=JA5-B1"));
            // Ratified two days after the receipt, the goods are journalled: inventory debited 250
            // and the spending account credited 250.
            Ok(new[] { "Realisasi_inv", "update" }.Concat(key).Concat(new[] { "Tglvalid=2026-04-12" }).ToArray());
            string lines = Ok("JurnaldetINV", "list", "Unitkey=JA5", "Nobukti=JA5-B1");
            Assert.Contains("1.1.7.JA5.01\tPersediaan JA5\t250.00\t0", lines);
            Assert.Contains("5.2.9.JA5.01\tBelanja ATK JA5\t0\t250.00", lines);
            Assert.Equal("3", Sql.Scalar("SELECT integst FROM realisasi_inv WHERE unitkey = 'JA5'"));
        }

        [Fact]
        public void DocumentsOfTheBooksAreJournalledByTheirKind()
        {
            Unit("JA6", 0, 0, 0);
            // The cash account is set on the settings only where they are still null, so seeded
            // values stay; then one SP2D of 300, one BPK of 450 and one STS of 800.
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('JAN6', '1.1.1.JA6.01', 'Kas JA6', '5', 'D');"
                + "UPDATE pemda SET configval = 'JAN6' WHERE configid = 'rkppkd' AND configval IS NULL; UPDATE jbend SET mtgkey = 'JAN6' WHERE jns_bend = '02' AND mtgkey IS NULL;"
                + "INSERT INTO sp2d (unitkey, nosp2d, kdstatus, idxkode) VALUES ('JA6', 'JA6-D', '24', 2); INSERT INTO sp2ddetr (unitkey, nosp2d, kdkegunit, mtgkey, nojetra, nilai) VALUES ('JA6', 'JA6-D', 'JA6K', 'JA6R1', '21', 300);"
                + "INSERT INTO bpk (unitkey, nobpk, kdstatus, kdkegunit, idxkode) VALUES ('JA6', 'JA6-B', '21', 'JA6K', 2); INSERT INTO bpkdetr (unitkey, nobpk, kdkegunit, mtgkey, nilai) VALUES ('JA6', 'JA6-B', 'JA6K', 'JA6R1', 450);"
                + "INSERT INTO sts (unitkey, nosts, kdstatus, idxkode) VALUES ('JA6', 'JA6-S', '16', 1); INSERT INTO rkmdetd (unitkey, nosts, mtgkey, nojetra, nilai) VALUES ('JA6', 'JA6-S', 'JA6P', '11', 800);");
            // Runs on menu 50404 with the session entry SESSION_LINK2 set to 1 on the start.
            Func<string, string, string> journal = (jenis, nobukti) => Host.Ok("--menu", "50404", "--session", "SESSION_LINK2=1", "Jurnaldetjur", "list", "Unitkey=JA6", "Idxkode=1", "Jenis=" + jenis, "Nobukti=" + nobukti);
            string lines = journal("SP2D", "JA6-D");
            Assert.Contains("5.2.9.JA6.01\tBelanja ATK JA6\t300.00\t0", lines);
            // The SP2D's other side: a line credited 300, whichever account it is.
            Assert.Contains("\t0\t300.00", lines);
            lines = journal("BPK", "JA6-B");
            Assert.Contains("5.2.9.JA6.01\tBelanja ATK JA6\t450.00\t0", lines);
            Assert.Contains("\t0\t450.00", lines);
            lines = journal("STS", "JA6-S");
            // The STS is the other way round: a debit of 800 and the revenue account credited 800.
            Assert.Contains("\t800.00\t0", lines);
            Assert.Contains("4.1.9.JA6.01\tRetribusi JA6\t0\t800.00", lines);
        }

        [Fact]
        public void MemorialLinesOfEachKindAreEnteredOnTheirScreensAndJournalledOnceBalanced()
        {
            Unit("JC8", 0, 0, 0);
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('JCN8', '2.1.5.JC8.01', 'Utang JC8', '5', 'D')");
            // Host is called directly so the memorial is made on menu 50404 without the stage.
            Host.Ok("--menu", "50404", "Bktmem", "insert", "Unitkey=JC8", "Nobm=JC8-JU", "Kdbm=99", "Tglbm=2026-03-20");
            string[] lines = { "--menu", "50404", "--parent", "Bktmem:Unitkey=JC8,Nobm=JC8-JU" };
            // Jenis 2 puts a spending line (with its activity) on the Rbmdet screen, Jenis 0 a
            // balance-sheet line; both then show in one Rbmdet list.
            Host.Ok(lines.Concat(new[] { "Rbmdet", "insert", "Jenis=2", "Kdkegunit=JC8K", "Mtgkey=JC8R1", "Kdpers=D", "Nilai=750" }).ToArray());
            Host.Ok(lines.Concat(new[] { "Rbmdetn", "insert", "Jenis=0", "Mtgkey=JCN8", "Kdpers=K", "Nilai=500" }).ToArray());
            string list = Host.Ok(lines.Concat(new[] { "Rbmdet", "list" }).ToArray());
            Assert.Contains("5.2.9.JC8.01\tBelanja ATK JC8\t750.00\t0", list);
            Assert.Contains("2.1.5.JC8.01\tUtang JC8\t0\t500.00", list);
            string[] journal = { "--menu", "50404", "Bktmem", "update", "Unitkey=JC8", "Nobm=JC8-JU", "Validbm=2026-03-20" };
            // Debits 750 against credits 500: ratifying is refused until the two match.
            Assert.Equal("Transaksi non kas belum balance. Tidak bisa dijurnal!", Host.Expect(1, Host.AsAdmin(journal)));
            // The line is found by the account it had, whatever the kind's screen.
            Host.Ok(lines.Concat(new[] { "Rbmdet", "update", "Jenis=0", "Mtgkey=JCN8", "Nilai=750" }).ToArray());
            // The update gave no Kdpers, and the line keeps its K while its value becomes 750, so
            // the memorial now balances at 750 each side.
            Assert.Equal("K 750.00", Sql.Scalar("SELECT kdpers || ' ' || nilai FROM rbmdetn WHERE nobm = 'JC8-JU'"));
            Host.Ok(journal);
            // The spending line is deleted through the Rbmdetr screen with its kind, activity and
            // account.
            Host.Ok(lines.Concat(new[] { "Rbmdetr", "delete", "Jenis=2", "Kdkegunit=JC8K", "Mtgkey=JC8R1" }).ToArray());
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM rbmdetr WHERE nobm = 'JC8-JU'"));
        }

        [Fact]
        public void BudgetJournalIsMadeOnItsSaveOnlyWhereTheLicenceAnswersYes()
        {
            Unit("JA9", 1000, 600, 400);
            // The start's session: the licence answers no, the voucher is saved without its lines.
            Ok("Janggaran", "insert", "Unitkey=JA9", "Nobm=JA9-NO", "Kdbm=99", "Tglbm=2026-01-02");
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM rbmdetd WHERE nobm = 'JA9-NO'"));
            // This test's own session holds the yes; the budget journal runs no closing entries, so a unit with nothing to close yet gets its lines.
            Func<string, string> lines = nobm => Sql.Scalar("SELECT string_agg(mtgkey || ' ' || kdpers || ' ' || nilai, '|' ORDER BY mtgkey) FROM (SELECT mtgkey, kdpers, nilai FROM rbmdetd WHERE nobm = '" + nobm + "' UNION ALL SELECT mtgkey, kdpers, nilai FROM rbmdetr WHERE nobm = '" + nobm + "') x");
            // The voucher goes through Licensed, whose session answers yes, unlike the start's
            // session above.
            Licensed(new Talteno.Valid49.BO.JanggaranControl(), "JA9", "JA9-ANG", "2026-01-02").Insert("");
            // The budget journal puts the DPA on the reverse sides: revenue debited 1000, the two
            // spending accounts credited 600 and 400.
            Assert.Equal("JA9P D 1000.00|JA9R1 K 600.00|JA9R2 K 400.00", lines("JA9-ANG"));
            Opened("JA9");
            // The closing entries' save closes what the budget journal left open: every account is back to nil.
            Licensed(new Talteno.Valid49.BO.JpenutupControl(), "JA9", "JA9-TUT", "2026-12-31").Insert("");
            // Worked out per account: JA9P has D 1000 and K 100 from Opened, net D 900, closed by
            // K 900; JA9R1 has K 600 and D 100, net K 500, closed by D 500; JA9R2 K 400 closed by
            // D 400.
            Assert.Equal("JA9P K 900.00|JA9R1 D 500.00|JA9R2 D 400.00", lines("JA9-TUT"));
            // Counts the spending accounts of JA9 whose debits less credits are not nil; 0 means
            // every one is closed.
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM (SELECT mtgkey FROM rbmdetr WHERE unitkey = 'JA9' GROUP BY mtgkey HAVING sum(CASE kdpers WHEN 'D' THEN nilai ELSE -nilai END) <> 0) x"));
        }

        [Fact]
        public void IndirectSpendingTaxesAndTransfersHaveTheirJournalTabs()
        {
            Unit("JA8", 0, 0, 0);
            // An SP2D of kind 3 (indirect spending) paying 640 on the second spending account with
            // a tax of 32, and a deposit of 275 on bank account JA8-REK tied to the cash account.
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('JAN8', '1.1.1.JA8.01', 'Kas JA8', '5', 'D');"
                + "UPDATE pemda SET configval = 'JAN8' WHERE configid = 'rkppkd' AND configval IS NULL; INSERT INTO jpajak (pjkkey, kdpajak, nmpajak) VALUES ('JA8T', 'JA8.21', 'PPh 21 JA8');"
                + "INSERT INTO sp2d (unitkey, nosp2d, kdstatus, idxkode) VALUES ('JA8', 'JA8-D', '24', 3); INSERT INTO sp2ddetrtl (unitkey, nosp2d, mtgkey, nojetra, nilai) VALUES ('JA8', 'JA8-D', 'JA8R2', '21', 640);"
                + "INSERT INTO sp2dpjk (unitkey, nosp2d, pjkkey, nilai) VALUES ('JA8', 'JA8-D', 'JA8T', 32);"
                + "INSERT INTO bkbkas (nobbantu, unitkey, norekb, mtgkey) VALUES ('JA8B', 'JA8', 'JA8-REK', 'JAN8'); INSERT INTO rkmdett (unitkey, nosts, nobbantu, nilai) VALUES ('JA8', 'JA8-S', 'JA8B', 275)");
            // The link value picks the journal tab: 1 the document's lines, 2 its taxes.
            Func<string, string, string[], string> journal = (link, screen, values) => Host.Ok(new[] { "--menu", "50404", "--session", "SESSION_LINK2=" + link, screen, "list", "Unitkey=JA8" }.Concat(values).ToArray());
            string lines = journal("1", "Jurnaldetjur", new[] { "Jenis=SP2D", "Nobukti=JA8-D", "Kdstatus=24", "Idxkode=3" });
            Assert.Contains("5.2.9.JA8.02\tBelanja Cetak JA8\t640.00\t0", lines);
            Assert.Contains("\t0\t640.00", lines);
            // On the tax tab the 32 withheld is credited to the tax's own code.
            Assert.Contains("JA8.21\tPPh 21 JA8\t0\t32.00", journal("2", "Jurnaldetjur", new[] { "Jenis=SP2D", "Nobukti=JA8-D", "Kdstatus=24", "Idxkode=3" }));
            // With no kind chosen the document of that number is found; a transfer deposit by its bank account.
            Assert.Contains("Belanja Cetak JA8\t640.00", journal("1", "Jurnaldet64", new[] { "Nobukti=JA8-D" }));
            // The deposit's line shows the bank account's number before the cash account it is
            // tied to.
            Assert.Contains("JA8-REK\t1.1.1.JA8.01\tKas JA8\t275.00", journal("1", "Jurnaldetlo", new[] { "Jenis=STS", "Nobukti=JA8-S", "Idxkode=0" }));
        }

        [Fact]
        public void AssetTransferVoucherTakesTheRatifiedAssetsHandedOver()
        {
            Unit("JA7", 0, 0, 0);
            // Two handovers of the same asset: 900 ratified on 12 April and 100 with no ratifying
            // date.
            Sql.Run("INSERT INTO matangnrc (mtgkey, kdper, nmper, mtglevel, type) VALUES ('JAN7', '1.3.2.JA7.01', 'Peralatan JA7', '5', 'D');"
                + "INSERT INTO realisasi_inv (unitkey, nobkuskpd, mtgkey, kdperbrg, kodeinv, nobukti, tglbukti, nilai, tglvalid) VALUES"
                + " ('JA7', 'JA7-B1', 'JA7R1', '1.3.2.JA7.01', 1, 'JA7-BAST', '2026-04-10', 900, '2026-04-12'), ('JA7', 'JA7-B2', 'JA7R1', '1.3.2.JA7.01', 1, 'JA7-BAST2', '2026-05-10', 100, NULL)");
            Ok("Bktmem", "insert", "Unitkey=JA7", "Nobm=JA7-TA", "Kdbm=90", "Tglbm=2026-04-30");
            // Only the ratified 900 is taken, the asset account debited and the spending account
            // credited; ordering by kdpers puts D before K.
            Assert.Equal("JAN7 D 900.00|JA7R1 K 900.00", Sql.Scalar("SELECT string_agg(mtgkey || ' ' || kdpers || ' ' || nilai, '|' ORDER BY kdpers) FROM (SELECT mtgkey, kdpers, nilai FROM rbmdetn WHERE nobm = 'JA7-TA' UNION ALL SELECT mtgkey, kdpers, nilai FROM rbmdetr WHERE nobm = 'JA7-TA') x"));
        }
    }
}
