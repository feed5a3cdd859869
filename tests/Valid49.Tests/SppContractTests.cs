/*
 * Integration tests that drive the budgeting host through its command-line arguments and check the
 * refusal messages it returns, the listings it prints and the rows it leaves in the database. Each
 * test uses its own unit key, builds a unit, activity and DPA with SQL, and then works through
 * contracts, their monthly lines, handover minutes, addenda, SPP lines and treasurer SPJs through
 * the host. The helpers build on one another: a contract must exist before its months, and minutes
 * need a contract. The tests that turn on the vldspddpa setting set it back in a finally block,
 * because that setting lives in a shared table.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>Contracts and their addenda, handover minutes, and the treasurer's SPJ carried into an SPP.</summary>
    public class SppContractTests
    {
        /// <summary>
        /// Passed after "--menu" to choose between the SPJ draft screen and the SPJ approval
        /// screen; the same SPJ verb means different things on each, as the delete tests show.
        /// </summary>
        const string Draft = "4130801", Approval = "4130802";

        /// <summary>
        /// Puts "--query kode=2" before the caller's arguments and returns whatever Host.Ok
        /// returns, which the tests search for listing rows.
        /// </summary>
        static string Ok(params string[] args)
        {
            return Host.Ok(new[] { "--query", "kode=2" }.Concat(args).ToArray());
        }

        /// <summary>
        /// Builds the same arguments as Ok, then passes them through Host.AsAdmin and Host.Expect
        /// with 1; the text that comes back is compared with the expected refusal message.
        /// </summary>
        static string Refused(params string[] args)
        {
            return Host.Expect(1, Host.AsAdmin(new[] { "--query", "kode=2" }.Concat(args).ToArray()));
        }

        /// <summary>
        /// A unit of its own with one activity (K+unit) and its DPA in stage 2: account A (unit+A)
        /// of 10,000,000 and account B (unit+B) of 50,000,000; the DPA is another area's, made here with SQL.
        /// </summary>
        static void Setup(string u, int n)
        {
            // The number n goes into the program number and both account codes, so n=9 gives
            // account A the code 5.2.2.99.01., which appears in the SPJ refusal text. The
            // activity's pagu of 60,000,000 equals the two DPA lines together, and the cross-unit
            // checks in the addendum test depend on that total.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '6." + u + ".', 'Dinas " + u + "', '4', 'D');" +
                "INSERT INTO mpgrm (idprgrm, nuprgrm, nmprgrm) VALUES ('P" + u + "', '9" + n + ".', 'Program " + u + "');" +
                "INSERT INTO mkegiatan (kdkegunit, idprgrm, nukeg, nmkegunit, type) VALUES ('K" + u + "', 'P" + u + "', '001.', 'Kegiatan " + u + "', 'D');" +
                "INSERT INTO kegunit (kdkegunit, unitkey, kdtahap, idprgrm, pagu) VALUES ('K" + u + "', '" + u + "', '2', 'P" + u + "', 60000000);" +
                "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('" + u + "A', '5.2.2.9" + n + ".01.', 'Belanja A " + u + "', '5', 'D'), ('" + u + "B', '5.2.3.9" + n + ".01.', 'Belanja Modal " + u + "', '5', 'D');" +
                "INSERT INTO daskr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, nilai) VALUES ('" + u + "', '2', '1', 'K" + u + "', '" + u + "A', 10000000), ('" + u + "', '2', '2', 'K" + u + "', '" + u + "B', 50000000);");
        }

        /// <summary>
        /// Starts a contract with no value. Its lines and months are added afterwards, and the
        /// contract's value follows from them.
        /// </summary>
        static void Contract(string u, string nokon)
        {
            Ok("Kontrak", "insert", "Unitkey=" + u, "Kdkegunit=K" + u, "Nokon=" + nokon, "Tglkon=2026-03-02", "Tglslskonk=2026-06-30", "Uraian=Kontrak " + nokon);
        }

        /// <summary>
        /// Returns a single '|'-joined string that callers Split back into arguments. The parent
        /// part names one contract line by unit, contract number and account, and the child part
        /// updates one month of that line.
        /// </summary>
        static string Month(string u, string nokon, string account, int month, string nilai)
        {
            return "--parent|Kontrakdetr:Unitkey=" + u + ",Nokon=" + nokon + ",Mtgkey=" + account + "|Kontrakdetblnr|update|Kd_bulan=" + month + "|Nilai=" + nilai;
        }

        /// <summary>A contract with its lines by month, and the minutes for it with a line of each account.</summary>
        static void ContractWithMinutes(string u, string nokon, string noba)
        {
            // With the months set, the contract holds 30,000,000 on B and 2,000,000 on A,
            // 32,000,000 in all, and the minutes hold 30,000,000 on B and 1,500,000 on A,
            // 31,500,000 in all. Later tests reckon their limits from these figures.
            Contract(u, nokon);
            Ok(Month(u, nokon, u + "B", 3, "30000000").Split('|'));
            Ok(Month(u, nokon, u + "A", 4, "2000000").Split('|'));
            // The minutes must come after the contract months, because their lines are checked
            // against what the contract holds on each account.
            Ok("Berita", "insert", "Unitkey=" + u, "Noba=" + noba, "Nokon=" + nokon, "Kdstatus=74", "Tglba=2026-04-10", "Uraiba=Serah terima");
            Ok("--parent", "Berita:Unitkey=" + u + ",Noba=" + noba, "Beritadetr", "update", "Mtgkey=" + u + "B", "Nilai=30000000");
            Ok("--parent", "Berita:Unitkey=" + u + ",Noba=" + noba, "Beritadetr", "update", "Mtgkey=" + u + "A", "Nilai=1500000");
        }

        [Fact]
        public void ContractLinesByMonthAndALinePastTheDpaIsRefused()
        {
            // Account B's DPA is 50,000,000, and B's months reach 45,000,000 by the end of April.
            Setup("SC1", 1);
            Contract("SC1", "KTR-SC1");
            // A new contract already lists account A at zero before any month is set.
            Assert.Contains("Belanja A SC1\t0.00", Ok("Kontrakdetr", "list", "Unitkey=SC1", "Nokon=KTR-SC1"));
            Ok(Month("SC1", "KTR-SC1", "SC1B", 3, "30000000").Split('|'));
            Ok(Month("SC1", "KTR-SC1", "SC1B", 4, "15000000").Split('|'));
            Ok(Month("SC1", "KTR-SC1", "SC1A", 4, "2500000").Split('|'));

            // Adding 6,000,000 in May would take B to 45,000,000 plus 6,000,000, which is
            // 51,000,000. That is past the 50,000,000 DPA, so the update is refused.
            Assert.Equal("Realisasi DPA = 51,000,000.00 melebihi Nilai DPA = 50,000,000.00", Refused(Month("SC1", "KTR-SC1", "SC1B", 5, "6000000").Split('|')));
            // The month goes back to what it was; the line is the sum of its months, the contract of its lines.
            Assert.Contains("Mei\t0.00", Ok(("--parent|Kontrakdetr:Unitkey=SC1,Nokon=KTR-SC1,Mtgkey=SC1B|Kontrakdetblnr|list").Split('|')));
            // The contract's 47,500,000 is B's 45,000,000 plus A's 2,500,000, so the refused May
            // value was left out of both sums.
            Assert.Contains("Belanja Modal SC1\t45000000.00", Ok("Kontrakdetr", "list", "Unitkey=SC1", "Nokon=KTR-SC1"));
            Assert.Contains("Kontrak KTR-SC1\t47500000.00", Ok("Kontrak", "list", "Unitkey=SC1", "Kdkegunit=KSC1"));
        }

        [Fact]
        public void AContractsValueMayNotPassWhatTheDpaLeavesAndALineDeletedLeavesTheSum()
        {
            // The first contract reaches 41,000,000 of the activity's 60,000,000, which leaves
            // 19,000,000.
            Setup("SC2", 2);
            Contract("SC2", "KTR-SC2A");
            Ok(Month("SC2", "KTR-SC2A", "SC2B", 3, "40000000").Split('|'));
            Ok(Month("SC2", "KTR-SC2A", "SC2A", 3, "1000000").Split('|'));
            // A second contract of 20,000,000 goes past the 19,000,000 left, so it is refused.
            Assert.Equal("Total Nilai Kontrak Melebihi DPA, Sisa DPA(19,000,000.00)",
                Refused("Kontrak", "insert", "Unitkey=SC2", "Kdkegunit=KSC2", "Nokon=KTR-SC2B", "Tglkon=2026-03-02", "Uraian=x", "Nilai=20000000"));
            // No contract row is left behind by the refused insert.
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM kontrak WHERE nokon = 'KTR-SC2B'"));

            // Deleting account A's line also removes its months, and the contract value drops from
            // 41,000,000 to 40,000,000.
            Ok("Kontrakdetr", "delete", "Unitkey=SC2", "Nokon=KTR-SC2A", "Mtgkey=SC2A");
            Assert.Equal("40000000.00 0", Sql.Scalar("SELECT k.nilai || ' ' || (SELECT count(*) FROM kontrakdetblnr m WHERE m.nokon = k.nokon AND m.mtgkey = 'SC2A') FROM kontrak k WHERE k.nokon = 'KTR-SC2A'"));
        }

        [Fact]
        public void AnAddendumChangesTheContractsValueAndMayNotFallBelowTheMinutes()
        {
            Setup("SC3", 3);
            ContractWithMinutes("SC3", "KTR-SC3", "BA-SC3");
            // The addendum raises the contract from 32,000,000 to 35,000,000. Its listing shows
            // both values, and it writes the new value back to the contract.
            Ok("Adendum", "insert", "Unitkey=SC3", "Noadm=ADM-SC3", "Nokon=KTR-SC3", "Tgladm=2026-04-20", "Nilai2=35000000");
            Assert.Contains("ADM-SC3\tKTR-SC3\t2026-04-20\t32000000.00\t35000000.00", Ok("Adendum", "list", "Unitkey=SC3"));
            Assert.Equal("35000000.00", Sql.Scalar("SELECT nilai FROM kontrak WHERE nokon = 'KTR-SC3'"));

            // The minutes hold 31,500,000: an addendum below it is refused and keeps its value.
            Assert.Equal("Nilai Adendum Kurang Dari Realisasi!", Refused("Adendum", "update", "Unitkey=SC3", "Noadm=ADM-SC3", "Nilai2=31000000"));
            // The refused update leaves the addendum's stored value unchanged.
            Assert.Equal("35000000.00", Sql.Scalar("SELECT nilai2 FROM adendum WHERE noadm = 'ADM-SC3'"));
            // Nor may it pass the activity's DPA.
            Assert.StartsWith("Nilai Adendum = 61,000,000.00) Melebihi Rekening DPA (-1,000,000.00)!", Refused("Adendum", "update", "Unitkey=SC3", "Noadm=ADM-SC3", "Nilai2=61000000"));
            // The addendum cannot be deleted while minutes use its contract.
            Assert.Equal("Nomor Kontrak Masih di digunakan di BAST/BAKF!", Refused("Adendum", "delete", "Unitkey=SC3", "Noadm=ADM-SC3"));
        }

        [Fact]
        public void MinutesAttachedToAnSppLineAreCheckedAndRefusedDeletion()
        {
            Setup("SC4", 4);
            // The contract has 2,000,000 on account A, so minutes of 3,000,000 on A leave
            // -1,000,000 and are refused. The earlier 1,500,000 line stays.
            ContractWithMinutes("SC4", "KTR-SC4", "BA-SC4");
            string parent = "Berita:Unitkey=SC4,Noba=BA-SC4";
            Assert.Equal("Nilai Berita = 3,000,000.00) Melebihi Nilai Kontrak (-1,000,000.00)!",
                Refused("--parent", parent, "Beritadetr", "update", "Mtgkey=SC4A", "Nilai=3000000"));
            Assert.Contains("Belanja A SC4\t1500000.00", Ok("--parent", parent, "Beritadetr", "list"));
            // A contract with minutes cannot be deleted.
            Assert.Equal("Kontrak ini sudah digunakan di Berita Acara!", Refused("Kontrak", "delete", "Unitkey=SC4", "Nokon=KTR-SC4"));
            // The validation date of 12 April falls after the minutes' date of 10 April, so it is
            // accepted. An earlier date is refused, as the draft test shows.
            Ok("Berita", "update", "Unitkey=SC4", "Noba=BA-SC4", "Tglvalid=2026-04-12");

            // An SPP-LS line (another area's screen, made here with SQL) takes 20,000,000 of the minutes' 30,000,000.
            Sql.Run("INSERT INTO spp (unitkey, nospp, kdtahap, idxkode, kdstatus, tgspp, noba) VALUES ('SC4', 'SPP-SC4A', '2', 2, '24', '2026-04-15', 'BA-SC4'); INSERT INTO sppdetr (unitkey, nospp, kdkegunit, mtgkey, nojetra, noba, nilai) VALUES ('SC4', 'SPP-SC4A', 'KSC4', 'SC4B', '21', 'BA-SC4', 20000000)");
            // Raised past the minutes' 30,000,000, the line is refused on its save (checked against the DPA, then the minutes).
            Sql.Run("UPDATE webset SET valset = '1' WHERE kdset = 'vldspddpa'");
            // Setting vldspddpa to '1' turns on the check of SPP lines against the DPA and the
            // minutes. The finally block sets it back so that a failed assertion cannot leave it
            // on for other tests.
            try
            {
                // The minutes hold 30,000,000 on B, and raising the SPP line to 35,000,000 goes
                // past that.
                Assert.StartsWith("Nilai Berita Acara = 30,000,000.00. Realisasi Berita Acara = 35,000,000.00.",
                    Refused("--parent", "Spp:Unitkey=SC4,Nospp=SPP-SC4A", "Sppdetr", "update", "Kdkegunit=KSC4", "Mtgkey=SC4B", "Nilai=35000000"));
            }
            finally
            {
                Sql.Run("UPDATE webset SET valset = '0' WHERE kdset = 'vldspddpa'");
            }
            // The SPP line keeps its 20,000,000 after the refused update.
            Assert.Equal("20000000.00", Sql.Scalar("SELECT nilai FROM sppdetr WHERE nospp = 'SPP-SC4A'"));
            // The minutes cannot be deleted once an SPP line refers to them.
            Assert.Equal("Berita Acara ini sudah dilekatkan di SPP!", Refused("Berita", "delete", "Unitkey=SC4", "Noba=BA-SC4"));
        }

        [Fact]
        public void MinutesHeldByAnSppMadeFromThemAreCountedAndRefusedDeletion()
        {
            Setup("SC10", 10);
            ContractWithMinutes("SC10", "KTR-SC10", "BA-SC10");
            // The minutes are validated before the SPP-LS screen is used to make SPPs from them.
            Ok("Berita", "update", "Unitkey=SC10", "Noba=BA-SC10", "Tglvalid=2026-04-12");
            // These are the menu and query for the SPP-LS screen. They take the place of Ok's
            // default query, so these calls go straight to Host.
            string[] ls = { "--menu", "4150104", "--query", "kode=2&bend=02" };
            Host.Ok(ls.Concat(new[] { "Sppr", "insert", "Unitkey=SC10", "Nospp=SPP-SC10", "Tgspp=2026-04-15", "Tglsko=2026-04-01", "Kdkegunit=KSC10", "Noba=BA-SC10" }).ToArray());
            // Inserting the SPP with Noba also records the link in sppba.
            Assert.Equal("SPP-SC10", Sql.Scalar("SELECT nospp FROM sppba WHERE noba = 'BA-SC10'"));
            Host.Ok(ls.Concat(new[] { "--parent", "Sppr:Unitkey=SC10,Nospp=SPP-SC10", "Sppdetr", "insert", "Parameter.Key=SC10B", "Nilai=20000000" }).ToArray());
            // A second SPP of the same minutes may take only what the first left.
            Host.Ok(ls.Concat(new[] { "Sppr", "insert", "Unitkey=SC10", "Nospp=SPP-SC10B", "Tgspp=2026-04-16", "Tglsko=2026-04-01", "Kdkegunit=KSC10", "Noba=BA-SC10" }).ToArray());
            // The second SPP takes 5,000,000 of the 10,000,000 that the first SPP's 20,000,000
            // leaves on B's 30,000,000.
            Host.Ok(ls.Concat(new[] { "--parent", "Sppr:Unitkey=SC10,Nospp=SPP-SC10B", "Sppdetr", "insert", "Parameter.Key=SC10B", "Nilai=5000000" }).ToArray());
            Sql.Run("UPDATE webset SET valset = '1' WHERE kdset = 'vldspddpa'");
            try
            {
                // Raising the line to 15,000,000 goes past the 10,000,000 left by the first SPP,
                // and the message reports both figures.
                Assert.StartsWith("Nilai Berita Acara = 10,000,000.00. Realisasi Berita Acara = 15,000,000.00.",
                    Host.Expect(1, Host.AsAdmin(ls.Concat(new[] { "--parent", "Sppr:Unitkey=SC10,Nospp=SPP-SC10B", "Sppdetr", "update", "Mtgkey=SC10B", "Nilai=15000000" }).ToArray())));
            }
            finally
            {
                Sql.Run("UPDATE webset SET valset = '0' WHERE kdset = 'vldspddpa'");
            }
            // Minutes held through sppba cannot be deleted, just as minutes named on an SPP line
            // cannot.
            Assert.Equal("Berita Acara ini sudah dilekatkan di SPP!", Refused("Berita", "delete", "Unitkey=SC10", "Noba=BA-SC10"));
        }

        [Fact]
        public void MinutesAreDeletedWhileDraftAndTakenBackToDraftOnceApproved()
        {
            Setup("SC5", 5);
            // The form of a new report, with no number yet.
            Assert.Contains("Entri: No. BA", Ok("Berita", "form", "Unitkey=SC5"));
            // A validation date of 1 April falls before the minutes' date of 10 April and is
            // refused.
            ContractWithMinutes("SC5", "KTR-SC5", "BA-SC5");
            Assert.Equal("Tanggal Sah melebihi Tanggal Berita Acara!", Refused("Berita", "update", "Unitkey=SC5", "Noba=BA-SC5", "Tglvalid=2026-04-01"));
            Ok("Berita", "update", "Unitkey=SC5", "Noba=BA-SC5", "Tglvalid=2026-04-12");
            // On validated minutes, delete only clears the validation date, which takes them back
            // to draft.
            Ok("Berita", "delete", "Unitkey=SC5", "Noba=BA-SC5");
            Assert.Equal("", Sql.Scalar("SELECT tglvalid FROM berita WHERE noba = 'BA-SC5'"));
            // Deleted a second time, while in draft, the minutes go with their lines.
            Ok("Berita", "delete", "Unitkey=SC5", "Noba=BA-SC5");
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM beritadetr WHERE noba = 'BA-SC5'"));
        }

        [Fact]
        public void TheMinutesTakeTheDeductionsOfAnSp2d()
        {
            Setup("SC6", 6);
            ContractWithMinutes("SC6", "KTR-SC6", "BA-SC6");
            // A deduction account and an SP2D with one 450,000 deduction line are made with SQL.
            Sql.Run("INSERT INTO matangb (mtgkey, kdper, nmper, mtglevel, type) VALUES ('SC6P', '7.1.1.96.01.', 'PPh SC6', '5', 'D');" +
                "INSERT INTO sp2d (unitkey, nosp2d, tglsp2d, idxkode) VALUES ('SC6', 'SP2D-SC6', '2026-05-01', 2); INSERT INTO sp2ddetb (unitkey, nosp2d, mtgkey, nojetra, nilai) VALUES ('SC6', 'SP2D-SC6', 'SC6P', '41', 450000)");
            string parent = "Berita:Unitkey=SC6,Noba=BA-SC6";
            Ok("--parent", parent, "Beritapot", "insert", "Parameter.Key=SP2D-SC6");
            // Inserting the same SP2D a second time is also accepted.
            Ok("--parent", parent, "Beritapot", "insert", "Parameter.Key=SP2D-SC6");
            Assert.Contains("7.1.1.96.01.\tPPh SC6\t450000.00", Ok("--parent", parent, "Beritapot", "list"));
            // The LOPOT listing of the minutes shows the deduction with a 0 column beside it.
            Assert.Contains("PPh SC6\t0\t450000.00", Ok("--parent", parent, "BeritaLOPOT", "list"));
        }

        /// <summary>An SPJ of the activity with two lines: 1,500,000 on account A, 750,000 on B.</summary>
        static void Spj(string u, string nospj)
        {
            // The SPJ is made on the draft screen. Its lines come to 1,500,000 plus 750,000, which
            // is 2,250,000.
            Ok("--menu", Draft, "Pspj", "insert", "Unitkey=" + u, "Nospj=" + nospj, "Tglspj=2026-05-04", "Kdkegunit=K" + u, "Keterangan=SPJ " + nospj);
            Ok("--menu", Draft, "--parent", "Pspj:Unitkey=" + u + ",Nospj=" + nospj, "Spjdetr", "insert", "Parameter.Key=" + u + "A", "Nilai=1500000");
            Ok("--menu", Draft, "--parent", "Pspj:Unitkey=" + u + ",Nospj=" + nospj, "Spjdetr", "insert", "Parameter.Key=" + u + "B", "Nilai=750000");
        }

        [Fact]
        public void AnApprovedSpjIsCarriedIntoAnSppGu()
        {
            Setup("SC7", 7);
            Spj("SC7", "SPJ-SC7");
            // The report list of the treasurer's SPJs, with no activity chosen, only shows them.
            Assert.Contains("SPJ-SC7", Ok("--menu", Draft, "Pspjr", "list", "Unitkey=SC7"));
            // Approval is an update on the approval screen that sets the approval number and date.
            Ok("--menu", Approval, "Pspj", "update", "Unitkey=SC7", "Nospj=SPJ-SC7", "Nosah=SAH-SC7", "Tglsah=2026-05-06");
            Assert.Contains("SPJ-SC7\t2026-05-04\tSAH-SC7\t2026-05-06", Ok("--menu", Approval, "Pspj", "list", "Unitkey=SC7"));

            // The SPP-GU is another area's screen, made here with SQL.
            Sql.Run("INSERT INTO spp (unitkey, nospp, kdtahap, idxkode, kdstatus, tgspp) VALUES ('SC7', 'SPP-SC7', '2', 2, '22', '2026-05-10')");
            // Attaching the approved SPJ to the SPP-GU copies its lines into sppdetr, one row for
            // each activity and account.
            Ok("Spjspp", "insert", "Unitkey=SC7", "Nospp=SPP-SC7", "Parameter.Key=SPJ-SC7");
            // The listed 2,250,000 is the total of the SPJ's two lines.
            Assert.Contains("SPJ-SC7\t2026-05-04\tSPJ SPJ-SC7\t2250000.00", Ok("Spjspp", "list", "Unitkey=SC7", "Nospp=SPP-SC7"));
            Assert.Equal("KSC7 SC7A 1500000.00;KSC7 SC7B 750000.00", Sql.Scalar("SELECT string_agg(kdkegunit || ' ' || mtgkey || ' ' || nilai, ';' ORDER BY mtgkey) FROM sppdetr WHERE nospp = 'SPP-SC7'"));

            // Taken out of the SPP, the SPJ takes its lines with it.
            Ok("Spjspp", "delete", "Unitkey=SC7", "Nospp=SPP-SC7", "Nospj=SPJ-SC7");
            // Detaching the SPJ removes the SPP lines that came from it.
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM sppdetr WHERE nospp = 'SPP-SC7'"));
        }

        [Fact]
        public void AnApprovedSpjIsRefusedDeletionUntilItsApprovalIsTakenBack()
        {
            Setup("SC8", 8);
            Spj("SC8", "SPJ-SC8");
            // An approval date of 1 May falls before the SPJ's date of 4 May and is refused.
            Assert.Equal("Tanggal pengesahaan tidak boleh melebihi tanggal SPJ!", Refused("--menu", Approval, "Pspj", "update", "Unitkey=SC8", "Nospj=SPJ-SC8", "Nosah=S", "Tglsah=2026-05-01"));
            Ok("--menu", Approval, "Pspj", "update", "Unitkey=SC8", "Nospj=SPJ-SC8", "Nosah=SAH-SC8", "Tglsah=2026-05-06");
            // On the draft screen, an approved SPJ cannot be deleted.
            Assert.Equal("SPJ sudah disahkan! Batalkan Pengesahan SPJ pada Modul Pembukuan Menu SPJ!", Refused("--menu", Draft, "Pspj", "delete", "Unitkey=SC8", "Nospj=SPJ-SC8"));

            // The approval page takes the approval back; the draft page may then delete it, lines and all.
            Ok("--menu", Approval, "Pspj", "delete", "Unitkey=SC8", "Nospj=SPJ-SC8");
            Ok("--menu", Draft, "Pspj", "delete", "Unitkey=SC8", "Nospj=SPJ-SC8");
            // Both counts are zero, so the SPJ and its lines were removed together.
            Assert.Equal("0 0", Sql.Scalar("SELECT (SELECT count(*) FROM pspj WHERE nospj = 'SPJ-SC8') || ' ' || (SELECT count(*) FROM spjdetr WHERE nospj = 'SPJ-SC8')"));
        }

        [Fact]
        public void AnSpjLineMayNotPassWhatTheDpaLeaves()
        {
            Setup("SC9", 9);
            Spj("SC9", "SPJ-SC9A");
            // Each SPJ puts 1,500,000 on account A, and account A's DPA is 10,000,000.
            Spj("SC9", "SPJ-SC9B");
            string parent = "Pspj:Unitkey=SC9,Nospj=SPJ-SC9B";
            // When SPJ B's own line is updated, it is not counted, so only SPJ A's 1,500,000 is
            // realised. That leaves 8,500,000, and 9,000,000 goes past it.
            Assert.Equal("Nilai DPA = 10,000,000.00. Realisasi DPA = 1,500,000.00. Nilai rekening 5.2.2.99.01. (9,000,000.00) melebihi sisa DPA yang belum direalisasikan (8,500,000.00)!",
                Refused("--menu", Draft, "--parent", parent, "Spjdetr", "update", "Kdkegunit=KSC9", "Mtgkey=SC9A", "Nilai=9000000"));
            // Exactly 8,500,000 fills what is left and is accepted.
            Ok("--menu", Draft, "--parent", parent, "Spjdetr", "update", "Kdkegunit=KSC9", "Mtgkey=SC9A", "Nilai=8500000");
            Assert.Contains("5.2.2.99.01.\tBelanja A SC9\t\t8500000.00", Ok("--menu", Draft, "--parent", parent, "Spjdetr", "list"));
        }
    }
}
