/*
 * Exercises the SP2D screens end to end. Each test writes a unit's budget rows straight into the
 * database, then drives the draft (Draft) or approval (Final) menu through Host and checks both
 * the refusal messages and the rows left behind. Ok runs a screen call and returns its output.
 * Refused runs the call as admin and hands the result to Host.Expect with 1, returning the message
 * text. The vldspddpa and vldkontrak rows of webset switch which checks apply, so tests that
 * change them set them back.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>SP2Ds made from SPMs, their lines and checks, test lists, approval, SK PPKD, SP3B and SP2B.</summary>
    public class Sp2dTests
    {
        /// <summary>The menu of a draft (41001..) or of an approval (41002..) of an SP2D of one kind of account.</summary>
        static string[] Page(string menu, int kode)
        {
            // The query carries the account kind as kode, together with a fixed bend=02.
            return new[] { "--menu", menu, "--query", "kode=" + kode + "&bend=02" };
        }

        static string Ok(string[] page, params string[] args)
        {
            return Host.Ok(page.Concat(args).ToArray());
        }

        static string Refused(string[] page, params string[] args)
        {
            // Exit code 1 is expected, and the text returned is the message that the tests
            // compare.
            return Host.Expect(1, Host.AsAdmin(page.Concat(args).ToArray()));
        }

        /// <summary>
        /// Both menus use kind 2, while the indirect-spending tests build their own page with kind
        /// 3.
        /// </summary>
        static readonly string[] Draft = Page("4100104", 2), Final = Page("4100204", 2);

        /// <summary>
        /// A unit U with an activity, two spending accounts with a DPA of 1,000,000 and 500,000, an
        /// approved SPD of 800,000 and 400,000, and an approved SPM of 600,000 and 300,000 (Nospm SPM/U).
        /// </summary>
        static void Setup(string u, string nokontrak = null)
        {
            // Every key is built from u, so each test works on rows of its own unit. The SPM
            // counts as approved through its tglvalid, and nokontrak is written as NULL unless a
            // contract is given.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + u + "', '7." + u + ".', 'Dinas " + u + "', '3', 'D');" +
                "INSERT INTO mpgrm (idprgrm, unitkey, nuprgrm, nmprgrm) VALUES ('P" + u + "', '" + u + "', '01.', 'Program " + u + "');" +
                "INSERT INTO mkegiatan (kdkegunit, idprgrm, nukeg, nmkegunit, type) VALUES ('K" + u + "', 'P" + u + "', '001', 'Kegiatan " + u + "', 'D');" +
                "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('A" + u + "', '5.2.2." + u + ".01.', 'Belanja ATK " + u + "', '5', 'D'), ('B" + u + "', '5.2.2." + u + ".02.', 'Belanja Cetak " + u + "', '5', 'D');" +
                "INSERT INTO daskr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, nilai) VALUES ('" + u + "', '2', '1', 'K" + u + "', 'A" + u + "', 1000000), ('" + u + "', '2', '1', 'K" + u + "', 'B" + u + "', 500000);" +
                "INSERT INTO sko (unitkey, idxsko, nosko, tglsko, idxkode, kdtahap, tglvalid) VALUES ('" + u + "', '" + u + "S', 'SPD/" + u + "', '2026-01-10', 2, '2', '2026-01-10');" +
                "INSERT INTO skordet (unitkey, idxsko, kdkegunit, mtgkey, nilai) VALUES ('" + u + "', '" + u + "S', 'K" + u + "', 'A" + u + "', 800000), ('" + u + "', '" + u + "S', 'K" + u + "', 'B" + u + "', 400000);" +
                "INSERT INTO antarbyr (unitkey, nospm, tglspm, idxkode, kdstatus, idxsko, kdkegunit, nokontrak, keperluan, tglvalid) VALUES ('" + u + "', 'SPM/" + u + "', '2026-02-02', 2, '24', '" + u + "S', 'K" + u + "', " + (nokontrak == null ? "NULL" : "'" + nokontrak + "'") + ", 'Belanja ATK', '2026-02-02');" +
                "INSERT INTO spmdetr (unitkey, nospm, kdkegunit, mtgkey, nojetra, nilai) VALUES ('" + u + "', 'SPM/" + u + "', 'K" + u + "', 'A" + u + "', '21', 600000), ('" + u + "', 'SPM/" + u + "', 'K" + u + "', 'B" + u + "', '21', 300000)");
        }

        /// <summary>The SP2D 001/U of 3 February 2026, made from the unit's SPM.</summary>
        static void Sp2d(string u)
        {
            // The SP2D is dated one day after the SPM, so it passes the date check that a later
            // call breaks on purpose.
            Ok(Draft, "Sp2d", "insert", "Unitkey=" + u, "Nosp2d=001/" + u, "Tglsp2d=2026-02-03", "Nospm=SPM/" + u, "Tglspm=2026-02-02");
        }

        static void Setting(string kdset, string valset)
        {
            // Settings live in webset by kdset, and a change holds for every later call until it
            // is set back.
            Sql.Run("UPDATE webset SET valset = '" + valset + "' WHERE kdset = '" + kdset + "'");
        }

        [Fact]
        public void AnSp2dMadeFromAnApprovedSpmTakesItsLinesButNotADateBeforeIt()
        {
            Setup("T1");
            Sp2d("T1");
            // Splitting once on the line break drops the list's first line, and the rest must be
            // exactly the SPM's two lines of 600,000 and 300,000.
            Assert.Equal("5.2.2.T1.01.\tBelanja ATK T1\t600000.00\n5.2.2.T1.02.\tBelanja Cetak T1\t300000.00\n",
                Ok(Draft, "Sp2djur", "list", "Unitkey=T1", "Nosp2d=001/T1").Split(new[] { '\n' }, 2)[1]);
            // The header takes from the SPM what it left empty: the SPD and the activity.
            Assert.Equal("T1S KT1", Sql.Scalar("SELECT idxsko || ' ' || kdkegunit FROM sp2d WHERE unitkey = 'T1' AND nosp2d = '001/T1'"));

            // An SP2D dated 1 February against an SPM of 2 February is refused.
            Assert.Equal("Tanggal SP2D tidak boleh mendahului tanggal SPM!",
                Refused(Draft, "Sp2d", "insert", "Unitkey=T1", "Nosp2d=002/T1", "Tglsp2d=2026-02-01", "Nospm=SPM/T1", "Tglspm=2026-02-02"));
            Assert.Equal("Nomor SP2D harus unik!",
                Refused(Draft, "Sp2d", "insert", "Unitkey=T1", "Nosp2d=001/T1", "Tglsp2d=2026-02-03", "Nospm=SPM/T1", "Tglspm=2026-02-02"));
            // Neither refusal leaves a row behind.
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM sp2d WHERE unitkey = 'T1' AND nosp2d = '002/T1'"));
        }

        [Fact]
        public void AnSp2dFromAnSpmNotYetApprovedIsNotGivenItsLines()
        {
            Setup("T2");
            // Clearing tglvalid turns the SPM into one that is not yet approved.
            Sql.Run("UPDATE antarbyr SET tglvalid = NULL WHERE unitkey = 'T2'");
            Assert.Equal("Transfer SPM gagal!", Refused(Draft, "Sp2d", "insert", "Unitkey=T2", "Nosp2d=001/T2", "Tglsp2d=2026-02-03", "Nospm=SPM/T2", "Tglspm=2026-02-02"));
            // The refusal leaves no lines at all for the unit.
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM sp2ddetr WHERE unitkey = 'T2'"));
        }

        [Fact]
        public void ALinePassingTheRemainingDpaOrSpdIsRefusedAndKeepsItsValue()
        {
            Setup("T3");
            Sp2d("T3");
            Setting("vldspddpa", "1");
            // The update targets line AT3 of SP2D 001/T3, which the transfer gave 600,000.
            string[] line = { "--parent", "Sp2d:Unitkey=T3,Nosp2d=001/T3", "Sp2ddetr", "update", "Kdkegunit=KT3", "Mtgkey=AT3", "Nojetra=21" };
            // With vldspddpa set to 1, the line is held to the DPA of 1,000,000; the new 1,200,000
            // counts as the realisation, which leaves 1,000,000 - 1,200,000 = -200,000.
            Assert.Equal("Nilai DPA = 1,000,000.00. Realisasi DPA = 1,200,000.00. Nilai rekening 5.2.2.T3.01. (1,200,000.00) melebihi sisa DPA yang belum direalisasikan (-200,000.00)!",
                Refused(Draft, line.Concat(new[] { "Nilai=1200000" }).ToArray()));
            // The refused update leaves the saved 600,000 in place.
            Assert.Equal("600000.00", Sql.Scalar("SELECT nilai FROM sp2ddetr WHERE unitkey = 'T3' AND mtgkey = 'AT3'"));
            Ok(Draft, line.Concat(new[] { "Nilai=900000" }).ToArray());

            // Checked against the SPD instead: 800,000 of it for the account.
            Setting("vldspddpa", "2");
            try
            {
                // With the setting at 2, the limit is the SPD's 800,000, so 950,000 is refused,
                // even though 900,000 was taken under the DPA check.
                Assert.StartsWith("Nilai DPA = 800,000.00. Realisasi DPA = 950,000.00.", Refused(Draft, line.Concat(new[] { "Nilai=950000" }).ToArray()));
            }
            finally
            {
                // The finally block restores 0 even when the assertion fails, so later tests run
                // without this check.
                Setting("vldspddpa", "0");
            }
            Assert.Equal("900000.00", Sql.Scalar("SELECT nilai FROM sp2ddetr WHERE unitkey = 'T3' AND mtgkey = 'AT3'"));
        }

        [Fact]
        public void ALinePassingItsContractIsRefused()
        {
            Setup("T4", "KON/T4");
            // The contract of 950,000 sits on activity KT4, which holds both SPM lines.
            Sql.Run("INSERT INTO kontrak (unitkey, nokon, kdkegunit, nilai) VALUES ('T4', 'KON/T4', 'KT4', 950000)");
            Sp2d("T4");
            // A contract checked by its value (vldkontrak empty), not by its months (2).
            Sql.Run("UPDATE webset SET valset = '' WHERE kdset = 'vldkontrak'");
            try
            {
                // Raising AT4 from 600,000 to 700,000, with BT4 at 300,000, gives 1,000,000, which
                // passes the contract's 950,000.
                Assert.StartsWith("Nilai Kontrak = 950,000.00. Realisasi Kontrak = 1,000,000.00.",
                    Refused(Draft, "--parent", "Sp2d:Unitkey=T4,Nosp2d=001/T4", "Sp2ddetr", "update", "Kdkegunit=KT4", "Mtgkey=AT4", "Nojetra=21", "Nilai=700000"));
            }
            finally
            {
                // The value 2 is put back in finally so that the value check does not reach later
                // tests.
                Sql.Run("UPDATE webset SET valset = '2' WHERE kdset = 'vldkontrak'");
            }
        }

        [Fact]
        public void FundSourcesOfALineAreCheckedAgainstTheBudgetsFundSources()
        {
            Setup("T9");
            // The budget splits account AT9 into fund T9 at 400,000 and fund U9 at 600,000.
            Sql.Run("INSERT INTO jdana (kddana, nmdana) VALUES ('T9', 'Dana T9'), ('U9', 'Dana U9');" +
                "INSERT INTO sbdanar (unitkey, kdtahap, kdkegunit, mtgkey, kddana, nilai) VALUES ('T9', '2', 'KT9', 'AT9', 'T9', 400000), ('T9', '2', 'KT9', 'AT9', 'U9', 600000)");
            Sp2d("T9");
            // The parent names the whole key of the SP2D line: unit, number, activity, account and
            // nojetra.
            string[] dana = { "--parent", "Sp2ddetr:Unitkey=T9,Nosp2d=001/T9,Kdkegunit=KT9,Mtgkey=AT9,Nojetra=21", "Sp2ddetrdana" };
            Ok(Draft, dana.Concat(new[] { "insert", "Parameter.Key=T9", "Nilai=100000" }).ToArray());
            Ok(Draft, dana.Concat(new[] { "insert", "Parameter.Key=U9", "Nilai=500000" }).ToArray());
            // Fund T9 is held to its own 400,000 share, so 450,000 is refused.
            Assert.Equal("Nilai Sumber Dana (450,000.00) melebihi sisa Sumber Dana Rekening DPA (400,000.00) !",
                Refused(Draft, dana.Concat(new[] { "update", "Kddana=T9", "Nilai=450000" }).ToArray()));
            // A saved fund source gives the line the one that carries the most of it.
            Ok(Draft, dana.Concat(new[] { "update", "Kddana=T9", "Nilai=300000" }).ToArray());
            // With T9 at 300,000 and U9 at 500,000, U9 carries the most and becomes the line's
            // kddana. The line is then held to U9's 600,000, so a line of 700,000 is refused.
            Assert.Equal("U9", Sql.Scalar("SELECT kddana FROM sp2ddetr WHERE unitkey = 'T9' AND mtgkey = 'AT9'"));

            // The line itself may not pass what the budget gives its fund source.
            Assert.Equal("Nilai Sumberdana (700,000.00) melebihi Sumber Dana RKA (600,000.00) !",
                Refused(Draft, "--parent", "Sp2d:Unitkey=T9,Nosp2d=001/T9", "Sp2ddetr", "update", "Kdkegunit=KT9", "Mtgkey=AT9", "Nojetra=21", "Nilai=700000"));
        }

        [Fact]
        public void AnIndirectSpendingLineIsRefusedOnceTheDpaIsPassed()
        {
            // The unit has indirect account GT5 with a DPA of 5,000,000, plus two SP2Ds of kind 3
            // that have no lines yet.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('T5', '7.T5.', 'Dinas T5', '3', 'D');" +
                "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('GT5', '5.1.5.T5.01.', 'Hibah T5', '5', 'D');" +
                "INSERT INTO daskrtl (unitkey, kdtahap, idxdask, mtgkey, nilai) VALUES ('T5', '2', '1', 'GT5', 5000000);" +
                "INSERT INTO sp2d (unitkey, nosp2d, tglsp2d, idxkode, kdstatus) VALUES ('T5', '001/T5', '2026-03-03', 3, '24'), ('T5', '002/T5', '2026-03-03', 3, '24')");
            // Indirect lines are kept on the kind 3 page of menu 4100103.
            string[] btl = Page("4100103", 3);
            Setting("vldspddpa", "1");
            // A new line is not checked; a line is checked, before it is saved, against what the
            // unit's SP2Ds have charged to its account.
            Ok(btl, "--parent", "Sp2d:Unitkey=T5,Nosp2d=001/T5", "Sp2ddetrtl", "insert", "Parameter.Key=GT5", "Parameter.Field=5.1.5.T5.01.", "Nilai=4000000");
            // Before saving, 4,000,000 is charged, and after saving 4,500,000 is; both stay within
            // the 5,000,000 DPA.
            Ok(btl, "--parent", "Sp2d:Unitkey=T5,Nosp2d=001/T5", "Sp2ddetrtl", "update", "Mtgkey=GT5", "Nojetra=21", "Nilai=4500000");
            // An amount past the DPA is checked again once saved, and put back.
            Assert.Equal("Nilai DPA = 5,000,000.00. Realisasi DPA = 6,000,000.00. Nilai rekening 5.1.5.T5.01. (6,000,000.00) melebihi sisa DPA yang belum direalisasikan (-1,000,000.00)!",
                Refused(btl, "--parent", "Sp2d:Unitkey=T5,Nosp2d=001/T5", "Sp2ddetrtl", "update", "Mtgkey=GT5", "Nojetra=21", "Nilai=6000000"));
            // The 6,000,000 update passed the check before saving, with 4,500,000 charged, but
            // failed after it with 5,000,000 - 6,000,000 = -1,000,000, so the line is back at
            // 4,500,000.
            Assert.Equal("4500000.00", Sql.Scalar("SELECT nilai FROM sp2ddetrtl WHERE unitkey = 'T5' AND nosp2d = '001/T5'"));
            // A second SP2D adds 1,000,000 to the same account.
            Ok(btl, "--parent", "Sp2d:Unitkey=T5,Nosp2d=002/T5", "Sp2ddetrtl", "insert", "Parameter.Key=GT5", "Parameter.Field=5.1.5.T5.01.", "Nilai=1000000");
            // Before saving, the 4,500,000 of 001/T5 plus the 1,000,000 of 002/T5 gives 5,500,000,
            // so even lowering the line to 4,000,000 is refused, with -500,000 left.
            Assert.Equal("Nilai DPA = 5,000,000.00. Realisasi DPA = 5,500,000.00. Nilai rekening 5.1.5.T5.01. (4,000,000.00) melebihi sisa DPA yang belum direalisasikan (-500,000.00)!",
                Refused(btl, "--parent", "Sp2d:Unitkey=T5,Nosp2d=001/T5", "Sp2ddetrtl", "update", "Mtgkey=GT5", "Nojetra=21", "Nilai=4000000"));
            // The refusal leaves the saved 4,500,000 unchanged.
            Assert.Equal("4500000.00", Sql.Scalar("SELECT nilai FROM sp2ddetrtl WHERE unitkey = 'T5' AND nosp2d = '001/T5'"));
            // The check is turned off again for the tests that follow.
            Setting("vldspddpa", "0");
        }

        [Fact]
        public void AnSp2dOnATestListIsCheckedApprovedAndThenNotDeleted()
        {
            Setup("T6");
            Sp2d("T6");
            // The test list DPT6 holds SP2D 001/T6 and is approved on 4 February.
            Ok(Draft, "Dp", "insert", "Nodp=DPT6", "Tgldp=2026-02-04", "Berita=Penguji T6");
            Ok(Draft, "--parent", "Dp:Nodp=DPT6", "Dpdet", "insert", "Unitkey=T6", "Nosp2d=001/T6", "Uraidp=ATK");
            Ok(Draft, "Dpvalid", "insert", "Parameter.Key=DPT6", "Tglvalid=2026-02-04");
            Assert.Contains("DPT6\t2026-02-04\t\tPenguji T6", Ok(Draft, "Dpvalid", "list", "Tglvalid=2026-02-04"));

            Sql.Run("INSERT INTO pegawai (nip, unitkey, nama) VALUES ('T6001', 'T6', 'Penguji T6')");
            // The completeness document names the SP2D, and its check row names the clerk T6001
            // added just before.
            Ok(Draft, "Doklkp", "insert", "Nodoklkp=LK/T6", "Nosp2d=001/T6", "Tgldoklkp=2026-02-04", "Uraian=Lengkap", "Tglvalid=2026-02-04");
            Ok(Draft, "--parent", "Doklkp:Nodoklkp=LK/T6", "Ujilkp", "insert", "Nip=T6001", "Tglperiksa=2026-02-04", "Tglditeruskan=2026-02-04");
            Assert.Contains("T6001\tPenguji T6\t2026-02-04\t2026-02-04", Ok(Draft, "--parent", "Doklkp:Nodoklkp=LK/T6", "Ujilkp", "list"));

            // An approval dated 1 February, before the SP2D of 3 February, is refused.
            Assert.Equal("Tanggal pengesahaan tidak boleh melebihi tanggal SP2D!",
                Refused(Final, "Sp2d", "update", "Unitkey=T6", "Nosp2d=001/T6", "Tglvalid=2026-02-01"));
            Ok(Final, "Sp2d", "update", "Unitkey=T6", "Nosp2d=001/T6", "Tglvalid=2026-02-05");
            Assert.Equal("2026-02-05", Sql.Scalar("SELECT to_char(tglvalid, 'YYYY-MM-DD') FROM sp2d WHERE unitkey = 'T6'"));
            // Once the SP2D is approved, its deletion is refused even on the draft menu.
            Assert.Equal("SP2D sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!",
                Refused(Draft, "Sp2d", "delete", "Unitkey=T6", "Nosp2d=001/T6"));
        }

        [Fact]
        public void ADecreeLinePassingTheDpaIsRefusedAndAnAttachedDecreeIsNotDeleted()
        {
            // The unit has indirect account GT7 with a DPA of 5,000,000, and an SPP for the decree
            // to be attached to.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('T7', '7.T7.', 'Dinas T7', '3', 'D');" +
                "INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('GT7', '5.1.5.T7.01.', 'Hibah T7', '5', 'D');" +
                "INSERT INTO daskrtl (unitkey, kdtahap, idxdask, mtgkey, nilai) VALUES ('T7', '2', '1', 'GT7', 5000000);" +
                "INSERT INTO spp (unitkey, nospp, tgspp, idxkode) VALUES ('T7', 'SPP/T7', '2026-02-01', 3)");
            string[] page = Page("4100103", 3);
            string parent = "Skppkd:Unitkey=T7,Nosk=SK/T7";
            Ok(page, "Skppkd", "insert", "Unitkey=T7", "Nosk=SK/T7", "Tglsk=2026-02-01", "Ket=Hibah");
            Ok(page, "--parent", parent, "Skppkddet", "insert", "Parameter.Key=GT7", "Parameter.Field=5.1.5.T7.01.", "Nilai=100");
            // Raising the decree line from 100 to 5,500,000 gives a realisation of 5,500,000
            // against the 5,000,000 DPA.
            Assert.StartsWith("Nilai DPA = 5,000,000.00. Realisasi DPA = 5,500,000.00.",
                Refused(page, "--parent", parent, "Skppkddet", "update", "Mtgkey=GT7", "Nilai=5500000"));
            // Once the SPP is attached and the decree approved, deleting the decree is refused
            // with the attachment message.
            Ok(page, "--parent", parent, "Skppkdspp", "insert", "Parameter.Key=SPP/T7");
            Ok(page, "Skppkd", "update", "Unitkey=T7", "Nosk=SK/T7", "Tglvalid=2026-02-02");
            Assert.Equal("SKP ini sudah dilekatkan di SPP!", Refused(page, "Skppkd", "delete", "Unitkey=T7", "Nosk=SK/T7"));
        }

        [Fact]
        public void AnSp3bInAnSp2bIsNotDeleted()
        {
            // The SPJ has two lines, 250,000 and 50,000, which the SP3B lists as a single total of
            // 300,000.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('T8', '7.T8.', 'Puskesmas T8', '3', 'D');" +
                "INSERT INTO pspj (unitkey, nospj, tglspj, keterangan) VALUES ('T8', 'SPJ/T8', '2026-02-10', 'SPJ T8');" +
                "INSERT INTO spjdetr (unitkey, nospj, kdkegunit, mtgkey, nojetra, nilai) VALUES ('T8', 'SPJ/T8', 'K', 'A', '21', 250000), ('T8', 'SPJ/T8', 'K', 'B', '21', 50000)");
            // The SP3B has its own draft and approval menus, and their query passes bend=02 with
            // no kind.
            string[] draft = { "--menu", "413080104", "--query", "bend=02" }, final = { "--menu", "413080204", "--query", "bend=02" };
            Ok(draft, "Sp3b", "insert", "Unitkey=T8", "Nosp3b=SP3B/T8", "Tglsp3b=2026-02-11", "Uraisp3b=Februari T8");
            Ok(draft, "--parent", "Sp3b:Unitkey=T8,Nosp3b=SP3B/T8", "Sp3bdet", "insert", "Parameter.Key=SPJ/T8");
            Assert.Contains("SPJ/T8\tSPJ T8\t2026-02-10\t300000.00", Ok(draft, "--parent", "Sp3b:Unitkey=T8,Nosp3b=SP3B/T8", "Sp3bdet", "list"));

            // The SP2B screens are those of the health unit that the region names.
            Sql.Run("UPDATE pemda SET configval = 'T8' WHERE configid = 'dinkes'");
            // The SP2B menu is given no query string.
            string[] sp2b = { "--menu", "410011101" };
            Ok(sp2b, "Sp2b", "insert", "Unitkey=T8", "Nosp2b=SP2B/T8", "Tglsp2b=2026-02-12", "Uraisp2b=Pengesahan T8");
            Ok(sp2b, "--parent", "Sp2b:Unitkey=T8,Nosp2b=SP2B/T8", "Sp2bdet", "insert", "Parameter.Key=SP3B/T8");
            // The SP2B line shows the SP3B's description and the 300,000 it carries over from the
            // SPJ.
            Assert.Contains("SP3B/T8\tFebruari T8\t300000.00", Ok(sp2b, "--parent", "Sp2b:Unitkey=T8,Nosp2b=SP2B/T8", "Sp2bdet", "list"));

            // Once the SP3B is in an SP2B, the approval menu refuses both its deletion and any
            // change to its approval.
            Assert.Equal("SP3B ini sudah digunakan di SP2B!", Refused(final, "Sp3b", "delete", "Unitkey=T8", "Nosp3b=SP3B/T8"));
            Assert.Equal("Persetujuan Tidak bisa dirubah, SP3B ini sudah digunakan di SP2B!",
                Refused(final, "Sp3b", "update", "Unitkey=T8", "Nosp3b=SP3B/T8", "Tglvalid=2026-02-12"));
        }
    }
}
