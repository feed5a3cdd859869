/*
 * Exercises the account screens through Host. Host.Ok is used where a step is meant to go through,
 * and Host.AsAdmin where the returned message in Item2 is compared; stored rows are read through
 * Sql. The static constructor seeds shared rows once, and Key turns a code into the mtgkey that
 * the screens take as a parent or parameter. Each test works under codes of its own. The two tests
 * that change a webset setting write a value back in finally.
 */
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The chart of accounts: the structure levels, the account trees, and the maps between accounts.</summary>
    public class CoaTests
    {
        /// <summary>
        /// Runs once before the class's first test. The 5. and 4. accounts are the parents that Key
        /// looks up for addchild, and UC2 is the level 2 header unit that the mapping test refuses.
        /// </summary>
        static CoaTests()
        {
            Host.Ok("Matangr", "insert", "Kdper=5.", "Nmper=Belanja", "Type=H");
            Host.Ok("Matangd", "insert", "Kdper=4.", "Nmper=Pendapatan", "Type=H");
            Sql.Run("INSERT INTO jdana (kddana, nmdana) VALUES ('07', 'Dana Uji')");
            Sql.Run("INSERT INTO jakas (kdakas, labelkas, nmakas) VALUES ('A7', 'Arus Kas Investasi', 'Investasi')");
            Sql.Run("INSERT INTO mkegiatan (kdkegunit, nukeg, nmkegunit) VALUES ('KC1', '1.20.07', 'Kegiatan Rekening')");
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('UC2', '1.20.', 'Bidang Uji', '2', 'H')");
        }

        static string Key(string table, string kdper)
        {
            // Finds the key of the row with exactly this kdper; codes carry their trailing dot, as
            // in '5.1.'.
            return Sql.Scalar("SELECT mtgkey FROM " + table + " WHERE kdper = '" + kdper + "'");
        }

        static void Detail(string screen, string kdper, string nmper)
        {
            Host.Ok(screen, "insert", "Kdper=" + kdper, "Nmper=" + nmper, "Type=D");
        }

        [Fact]
        public void StructureLevelsAreSeededAndANewLevelTakesTheNextNumber()
        {
            Assert.Contains("5\tRincian Objek", Host.Ok("Strurek", "list"));
            // A new level takes the next number, 06, after the seeded five.
            Assert.Contains("06\tSub Rincian", Host.Ok("Strurek", "insert", "Nmlevel=Sub Rincian"));
            // Removing the level again matters, because AccountCodeChecksRefuseBadCodes expects a
            // six-part code to have no defined level.
            Assert.Contains("1 baris", Host.Ok("Strurek", "delete", "Mtglevel=06"));
        }

        [Fact]
        public void ExpenditureTreeIsBuiltWithAddchildDownToADetailAccount()
        {
            string[] codes = { "5.1.", "5.1.1.", "5.1.1.01.", "5.1.1.01.01." };
            // Each pass adds the next code under the previous one, then looks up its key to serve
            // as the next parent.
            string parent = Key("matangr", "5.");
            foreach (string code in codes)
            {
                Host.Ok("Matangr", "addchild", "Mtgkey=" + parent, "Kdper=" + code, "Nmper=Rekening " + code);
                parent = Key("matangr", code);
            }
            // 5.1.1.01. was made as a child, but it is listed as a header once 5.1.1.01.01. has
            // gone under it.
            Assert.Contains("5.1.1.01.\tRekening 5.1.1.01.\tH", Host.Ok("Matangr", "list"));
            Assert.Equal("5|D|1", Sql.Scalar("SELECT mtglevel || '|' || type || '|' || kdkhusus FROM matangr WHERE kdper = '5.1.1.01.01.'"));
        }

        [Fact]
        public void RevenueAccountIsBuiltTheSameWayAndASiblingIsAdded()
        {
            Host.Ok("Matangd", "addchild", "Mtgkey=" + Key("matangd", "4."), "Kdper=4.1.", "Nmper=Pendapatan Asli Daerah");
            Detail("Matangd", "4.1.1.01.01.", "Pajak Hotel");
            // A sibling of a detail account stays at its level, a detail too; a detail account given a child becomes a header.
            Host.Ok("Matangd", "addnode", "Mtgkey=" + Key("matangd", "4.1.1.01.01."), "Kdper=4.1.1.01.02.", "Nmper=Pajak Restoran");
            Assert.Equal("5|D", Sql.Scalar("SELECT mtglevel || '|' || type FROM matangd WHERE kdper = '4.1.1.01.02.'"));
            // 4.1.2. goes in as a detail account, and adding 4.1.2.01. under it turns it into a
            // header.
            Detail("Matangd", "4.1.2.", "Retribusi Daerah");
            Host.Ok("Matangd", "addchild", "Mtgkey=" + Key("matangd", "4.1.2."), "Kdper=4.1.2.01.", "Nmper=Retribusi Jasa Umum");
            Assert.Equal("H", Sql.Scalar("SELECT type FROM matangd WHERE kdper = '4.1.2.'"));
        }

        [Fact]
        public void BalanceSheetAndLraAccountsEachGetABudgetAccountMapped()
        {
            Detail("Matangnrc", "1.3.6.01.01.", "KDP Gedung");
            Detail("Matangr", "5.2.3.26.01.", "Belanja Modal Gedung");
            // Parameter.Key is the chosen account's key followed by -D, the type letter that
            // Detail gave it.
            Host.Ok("--parent", "Matangkdp:Mtgkey=" + Key("matangnrc", "1.3.6.01.01."), "Setkdp", "insert", "Parameter.Key=" + Key("matangr", "5.2.3.26.01.") + "-D");
            Assert.Contains("5.2.3.26.01.\tBelanja Modal Gedung", Host.Ok("--parent", "Matangkdp:Mtgkey=" + Key("matangnrc", "1.3.6.01.01."), "Setkdp", "list"));

            Detail("Matangdlra", "4.2.1.01.01.", "Pajak Hotel LRA");
            Detail("Matangd", "4.2.1.01.01.", "Pajak Hotel APBD");
            Host.Ok("--parent", "Matangd:Mtgkey=" + Key("matangd", "4.2.1.01.01."), "Setdlra", "insert", "Parameter.Key=" + Key("matangdlra", "4.2.1.01.01.") + "-D");
            Assert.Contains("4.2.1.01.01.\tPajak Hotel LRA", Host.Ok("--parent", "Matangd:Mtgkey=" + Key("matangd", "4.2.1.01.01."), "Setdlra", "list"));
        }

        [Fact]
        public void AccountIsTiedToAUnitAndAFundSource()
        {
            Detail("Matangd", "4.4.1.01.01.", "Retribusi Parkir");
            string key = Key("matangd", "4.4.1.01.01.");
            Host.Ok("--parent", "Daftunit:Unitkey=1", "Mtgdunit", "insert", "Parameter.Key=" + key + "-D");
            Assert.Contains("4.4.1.01.01.\tRetribusi Parkir", Host.Ok("--parent", "Daftunit:Unitkey=1", "Mtgdunit", "list"));
            // The fund source is picked by its code and name joined with ' - ', and Ket is the
            // note listed after them.
            Host.Ok("--parent", "Matangdsbdana:Mtgkey=" + key, "Mtgsbdana", "insert", "Parameter.Key=07 - Dana Uji", "Ket=Utama");
            Assert.Contains("07\tDana Uji\tUtama", Host.Ok("--parent", "Matangdsbdana:Mtgkey=" + key, "Mtgsbdana", "list"));
        }

        [Fact]
        public void AccountCodeChecksRefuseBadCodes()
        {
            Detail("Matangr", "5.3.1.01.01.", "Belanja Uji");
            string detail = Key("matangr", "5.3.1.01.01.");
            // Refusals read from Item2: a duplicate code, a child under a detail account, a
            // one-digit fourth level, and a sixth level that has no structure.
            Assert.Equal("Kode rekening harus unik!", Host.AsAdmin("Matangr", "insert", "Kdper=5.3.1.01.01.", "Nmper=Lagi").Item2);
            Assert.Equal("Tambah anak tidak diperbolehkan!", Host.AsAdmin("Matangr", "addchild", "Mtgkey=" + detail, "Kdper=5.3.1.01.01.01.", "Nmper=Anak").Item2);
            Assert.Equal("Format Objek tidak sesuai!", Host.AsAdmin("Matangr", "insert", "Kdper=5.3.1.1.", "Nmper=Objek").Item2);
            Assert.Equal("Struktur rekening untuk kode 5.3.1.01.01.01. tidak terdefinisi!", Host.AsAdmin("Matangr", "insert", "Kdper=5.3.1.01.01.01.", "Nmper=Dalam").Item2);
            // A child given no code of its own keeps the placeholder of its level, which the format refuses.
            Assert.Equal("Format Kelompok tidak sesuai!", Host.AsAdmin("Matangr", "addchild", "Mtgkey=" + Key("matangr", "5."), "Nmper=Tanpa Kode").Item2);
            // None of the refused names reached the table.
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM matangr WHERE nmper IN ('Lagi', 'Anak', 'Objek', 'Dalam', 'Tanpa Kode')"));
        }

        [Fact]
        public void ExpenditureCodesFollowTheirOwnFormatSetting()
        {
            // The expenditure format gets two digits at the third level, so 5.6.01. passes while
            // the revenue code 4.6.01. is still refused at that level.
            Sql.Run("UPDATE webset SET valset = '0.0.00.00.00.' WHERE kdset = 'frmtrekr'");
            try
            {
                Host.Ok("Matangr", "insert", "Kdper=5.6.01.", "Nmper=Belanja Jenis Dua Digit", "Type=H");
                Assert.Equal("Format Jenis tidak sesuai!", Host.AsAdmin("Matangd", "insert", "Kdper=4.6.01.", "Nmper=Jenis Dua Digit").Item2);
            }
            finally
            {
                // Written in finally, so it runs even when an assertion fails; later codes such as
                // 5.3.1.01.01. use one digit at the third level.
                Sql.Run("UPDATE webset SET valset = '0.0.0.00.00.' WHERE kdset = 'frmtrekr'");
            }
        }

        [Fact]
        public void StrictNamesRefuseTheParentsNameAndStopWords()
        {
            Sql.Run("UPDATE webset SET valset = 'Y' WHERE kdset = 'strictnmpr'");
            try
            {
                // With strictnmpr at Y, a name equal to its parent's ("Belanja" under 5.) is
                // refused. A name holding "Lain-lain" with a capital L is refused as well.
                Assert.Equal("Uraian rekening tidak boleh sama dengan rekening level di atasnya!", Host.AsAdmin("Matangr", "insert", "Kdper=5.4.", "Nmper=Belanja").Item2);
                // Each level gets a name different from its parent's, so the chain down to
                // 5.4.1.01. is accepted.
                Host.Ok("Matangr", "insert", "Kdper=5.4.", "Nmper=Belanja Tak Langsung", "Type=H");
                Host.Ok("Matangr", "insert", "Kdper=5.4.1.", "Nmper=Belanja Hibah", "Type=H");
                Host.Ok("Matangr", "insert", "Kdper=5.4.1.01.", "Nmper=Hibah Uang", "Type=H");
                Assert.Equal("Kode rekening 5.4.1.01.01. tidak boleh mengandung kata \"lain-lain\"", Host.AsAdmin("Matangr", "insert", "Kdper=5.4.1.01.01.", "Nmper=Hibah Lain-lain").Item2);
            }
            finally
            {
                Sql.Run("UPDATE webset SET valset = 'T' WHERE kdset = 'strictnmpr'");
            }
        }

        [Fact]
        public void MappingsTakeOnlyDetailAccounts()
        {
            Detail("Matangr", "5.5.1.01.01.", "Belanja Peralatan");
            string detail = Key("matangr", "5.5.1.01.01."), header = Key("matangr", "5.");
            Host.Ok("Rekakas", "insert", "Kdakas=A7", "Parameter.Key=" + detail + "-D");
            Assert.Contains("5.5.1.01.01.\tBelanja Peralatan", Host.Ok("Rekakas", "list", "Kdakas=A7"));
            // The same cash-flow mapping refuses the seeded 5. header passed with -H.
            Assert.Equal("Rekening yang anda pilih bukan rincian obyek!", Host.AsAdmin("Rekakas", "insert", "Kdakas=A7", "Parameter.Key=" + header + "-H").Item2);
            Host.Ok("Rekkeg", "insert", "Kdkegunit=KC1", "Parameter.Key=" + detail + "-D");
            Assert.Contains("5.5.1.01.01.\tBelanja Peralatan", Host.Ok("Rekkeg", "list", "Kdkegunit=KC1"));
            // Under the revenue header 4., the LRA mapping is refused with the level message.
            Assert.Equal("Mapping hanya bisa pada level rincian!", Host.AsAdmin("--parent", "Matangd:Mtgkey=" + Key("matangd", "4."), "Setdlra", "insert", "Parameter.Key=1-D").Item2);
            // UC2 is a level 2 header unit, and even listing its accounts is refused.
            Assert.Equal("Hanya dinas/sub dinas yang bisa di set rekening unitnya!", Host.AsAdmin("--parent", "Daftunit:Unitkey=UC2", "Mtgdunit", "list").Item2);
        }

        [Fact]
        public void PayableAccountGetsItsDeductionAccount()
        {
            Detail("Matangnrc", "2.1.1.01.01.", "Utang PFK");
            Detail("Matangnrc", "2.1.1.01.02.", "Utang Taspen");
            string parent = "Matangpfk:Mtgkey=" + Key("matangnrc", "2.1.1.01.01.");
            // 2.1.1.01.02. is already listed among the payable accounts before any mapping is
            // made.
            Assert.Contains("2.1.1.01.02.\tUtang Taspen", Host.Ok("Matangpfk", "list"));
            Host.Ok("--parent", parent, "Mappfk", "insert", "Parameter.Key=" + Key("matangnrc", "2.1.1.01.02.") + "-D");
            Assert.Contains("2.1.1.01.02.\tUtang Taspen", Host.Ok("--parent", parent, "Mappfk", "list"));
        }

        [Fact]
        public void PpkdAccountIsMarkedAndSetBack()
        {
            Detail("Matangd", "4.3.1.01.01.", "Dana Bagi Hasil");
            string key = Key("matangd", "4.3.1.01.01.");
            // Kdkhusus=2 puts the account on the PPKD list, while the tree test shows new detail
            // accounts at kdkhusus 1.
            Host.Ok("Matangdppkd", "update", "Mtgkey=" + key, "Kdkhusus=2");
            Assert.Contains("4.3.1.01.01.\tDana Bagi Hasil", Host.Ok("Matangdppkd", "list"));
            // Taking an account off the PPKD list keeps the account and sets it back to SKPD.
            Host.Ok("Matangdppkd", "delete", "Mtgkey=" + key);
            Assert.Equal("1", Sql.Scalar("SELECT kdkhusus FROM matangd WHERE mtgkey = '" + key + "'"));
        }

        [Fact]
        public void SurplusBalanceIsKeptOnlyOnADetailAccount()
        {
            Detail("Matangb", "6.1.1.01.01.", "SiLPA");
            // The 6. header gives a header key for the refusal below, which comes back with the
            // same message as the cash-flow mapping's refusal.
            Host.Ok("Matangb", "insert", "Kdper=6.", "Nmper=Pembiayaan", "Type=H");
            Host.Ok("Matangsal", "update", "Mtgkey=" + Key("matangb", "6.1.1.01.01."), "Nsalawal=1500000");
            Assert.Contains("6.1.1.01.01.\tSiLPA\t1500000.00", Host.Ok("Matangsal", "list"));
            Assert.Equal("Rekening yang anda pilih bukan rincian obyek!", Host.AsAdmin("Matangsal", "update", "Mtgkey=" + Key("matangb", "6."), "Nsalawal=5").Item2);
        }
    }
}
