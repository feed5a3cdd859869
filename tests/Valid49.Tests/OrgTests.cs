/*
 * Exercises the organisation screens through the host as admin, checking both what each screen
 * lists and the rows left in the database. The static constructor runs once for the class. It
 * inserts a three-level unit tree under code 8 and two employees, and keeps the keys of the
 * level-2 and level-3 units for every test. SubUnit adds a working unit under the level-3 unit and
 * finds its key by name, so each test passes a name of its own. Refusals are checked by the exact
 * message in the second item of the AsAdmin tuple.
 */
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The organisation screens: units and working units, employees, treasurers, officers, banks and third parties.</summary>
    public class OrgTests
    {
        /// <summary>
        /// Urusan holds the key of the level-2 unit 8.01., not of the level-1 one; Dinas holds the
        /// key of 8.01.01.
        /// </summary>
        static readonly string Urusan, Dinas;

        static OrgTests()
        {
            // Levels are inserted top down, 8., 8.01. and 8.01.01., with level numbers 1 to 3.
            Host.Ok("Daftunit", "insert", "Kdunit=8.", "Nmunit=Urusan Uji", "Kdlevel=1");
            Host.Ok("Daftunit", "insert", "Kdunit=8.01.", "Nmunit=Bidang Uji", "Kdlevel=2");
            Host.Ok("Daftunit", "insert", "Kdunit=8.01.01.", "Nmunit=Dinas Uji", "Kdlevel=3");
            Urusan = Sql.Scalar("SELECT unitkey FROM daftunit WHERE kdunit = '8.01.'");
            Dinas = Sql.Scalar("SELECT unitkey FROM daftunit WHERE kdunit = '8.01.01.'");
            // ORG01 and ORG02 are the employees the tests later name as head, treasurer, officers
            // and signers.
            Host.Ok("Pegawai", "insert", "Nip=ORG01", "Unitkey=" + Dinas, "Nama=Kepala Uji", "Jabatan=Kepala Dinas");
            Host.Ok("Pegawai", "insert", "Nip=ORG02", "Unitkey=" + Dinas, "Nama=Bendahara Uji", "Jabatan=Staf");
        }

        static string SubUnit(string name)
        {
            // No code of the working unit is passed here; the screen numbers it under the unit's
            // code.
            Host.Ok("Unitkerja", "insert", "Unitkey=" + Dinas, "Kdunit=8.01.01.", "Nmunituk=" + name);
            // The key is found by name, which picks one row only while each caller uses a fresh
            // name.
            return Sql.Scalar("SELECT unitkey FROM daftunit WHERE nmunit = '" + name + "'");
        }

        [Fact]
        public void UnitGetsNumberedSubUnitsAndTheAffairsItManages()
        {
            string uk = SubUnit("Puskesmas Uji");
            // The next two-digit number under the unit's code, at level 4.
            Assert.Equal("True", Sql.Scalar("SELECT kdunit ~ '^8[.]01[.]01[.][0-9]{2}[.]$' AND kdlevel = '4' FROM daftunit WHERE unitkey = '" + uk + "'"));
            // The new working unit is listed under its unit with type D.
            Assert.Contains("\tPuskesmas Uji\tD", Host.Ok("Unitkerja", "list", "Unitkey=" + Dinas));

            // Uruskey takes the level-2 unit's key, and the unit's list then shows that affair by
            // code and name.
            Host.Ok("Urusanunit", "insert", "Unitkey=" + Dinas, "Uruskey=" + Urusan);
            Assert.Contains("8.01.\tBidang Uji", Host.Ok("Urusanunit", "list", "Unitkey=" + Dinas));
            // Links the working unit to its unit by their two keys, after which it shows in the
            // unit's list.
            Host.Ok("Daftunituk", "insert", "Unitkeyskpd=" + Dinas, "Unitkeyuk=" + uk);
            Assert.Contains("\tPuskesmas Uji", Host.Ok("Daftunituk", "list", "Unitkeyskpd=" + Dinas));
        }

        [Fact]
        public void SubUnitCodeOfWrongWidthOrTakenIsRefused()
        {
            string uk = SubUnit("Pustu Uji");
            // A code of three digits without a trailing dot is refused. Two digits with a dot are
            // accepted and appended to the unit's code, giving 8.01.01.77.
            var wide = Host.AsAdmin("Unitkerja", "update", "Unitkeyuk=" + uk, "Kdunituk=123");
            Assert.Equal("Format Sub Unit tidak sesuai!", wide.Item2);
            Host.Ok("Unitkerja", "update", "Unitkeyuk=" + uk, "Kdunituk=77.");
            Assert.Equal("8.01.01.77.", Sql.Scalar("SELECT kdunit FROM daftunit WHERE unitkey = '" + uk + "'"));

            string other = SubUnit("Labkes Uji");
            // The same code on another working unit, or an existing unit code on a new unit, gets
            // the uniqueness message.
            Assert.Equal("Kode urusan/unit harus unik!", Host.AsAdmin("Unitkerja", "update", "Unitkeyuk=" + other, "Kdunituk=77.").Item2);
            Assert.Equal("Kode urusan/unit harus unik!", Host.AsAdmin("Daftunit", "insert", "Kdunit=8.01.01.", "Nmunit=Lagi", "Kdlevel=3").Item2);
        }

        [Fact]
        public void TreasurerOfTheUnitWithItsSuperior()
        {
            // The code's first letter names the kind: A receipts, B spending.
            Assert.Equal("Huruf pertama kode untuk bendahara penerimaan A dan bendahara pengeluaran B!",
                Host.AsAdmin("Bend", "insert", "Unitkey=" + Dinas, "Nip=ORG02", "Jns_bend=12", "Jab_bend=A01").Item2);
            // With B the insert goes through; kind 12 is later listed as Bendahara Pengeluaran
            // Pembantu.
            Host.Ok("Bend", "insert", "Unitkey=" + Dinas, "Nip=ORG02", "Jns_bend=12", "Jab_bend=B01", "Rekbend=111");
            string keybend = Sql.Scalar("SELECT keybend FROM bend WHERE unitkey = '" + Dinas + "' AND jab_bend = 'B01'");
            Host.Ok("Daftbank", "insert", "Nmbank=Bank Uji Bendahara");
            string bank = Sql.Scalar("SELECT kdbank FROM daftbank WHERE nmbank = 'Bank Uji Bendahara'");
            // The update is found by keybend and reports one row; account 222 replaces 111.
            Assert.Contains("1 baris", Host.Ok("Bend", "update", "Keybend=" + keybend, "Kdbank=" + bank, "Rekbend=222"));
            Assert.Contains("ORG02\tBendahara Uji\tBendahara Pengeluaran Pembantu\tB01\t222", Host.Ok("Bend", "list", "Unitkey=" + Dinas));

            // The superior is the unit's head, listed with the unit's code and name.
            Host.Ok("Atasbend", "insert", "Unitkey=" + Dinas, "Nip=ORG01");
            Assert.Contains("8.01.01.\tDinas Uji\tORG01\tKepala Uji", Host.Ok("Atasbend", "list"));
        }

        [Fact]
        public void BudgetUserWithItsAssistantTreasurerAndTheOfficers()
        {
            string uk = SubUnit("Rumah Sakit Uji");
            Host.Ok("Kpa", "insert", "Unitkey=" + Dinas, "Unitkeyuk=" + uk, "Nip=ORG01", "Jabatan=Direktur");
            // A KPA without a working unit is the KPA of the unit itself.
            Host.Ok("Kpa", "insert", "Unitkey=" + Dinas, "Unitkeyuk=", "Nip=ORG01", "Jabatan=Kepala Dinas");
            // Both KPA rows of ORG01 show in the unit's list, told apart by their unit column and
            // post.
            string kpa = Host.Ok("Kpa", "list", "Unitkey=" + Dinas);
            Assert.Contains("8.01.01.\tDinas Uji\tORG01\tKepala Uji\tKepala Dinas", kpa);
            Assert.Contains("\tRumah Sakit Uji\tORG01\tKepala Uji\tDirektur", kpa);

            // The working unit's treasurer is made first, and the KPA link afterwards records kind
            // 12 in bend.
            Host.Ok("Bend", "insert", "Unitkey=" + uk, "Nip=ORG02", "Jns_bend=12", "Jab_bend=B02");
            Host.Ok("Bendkpa", "insert", "Unitkey=" + Dinas, "Unitkeyuk=" + uk, "Nip=ORG01", "Nipb=ORG02");
            Assert.Equal("12", Sql.Scalar("SELECT bend FROM bendkpa WHERE unitkeyuk = '" + uk + "'"));
            Assert.Contains("\tRumah Sakit Uji\tORG02\tBendahara Uji\tB02", Host.Ok("Bendkpa", "list", "Unitkey=" + Dinas));

            // The finance officer is listed with the unit's code and name.
            Host.Ok("Ppk", "insert", "Unitkey=" + Dinas, "Nip=ORG02");
            Assert.Contains("8.01.01.\tDinas Uji\tORG02\tBendahara Uji", Host.Ok("Ppk", "list"));

            // Each activity of the unit is listed; saving names its technical officer at the stage.
            Sql.Run("INSERT INTO kegunit (kdkegunit, unitkey, nukeg, nmkegunit, kdtahap) VALUES ('ORGK1', '" + Dinas + "', '8.01.01.01', 'Kegiatan Org', '2')");
            // Before saving, the activity's row has empty officer columns.
            Assert.Contains("8.01.01.01\t\tKegiatan Org\t\t", Host.Ok("Pptk", "list", "Unitkey=" + Dinas));
            Host.Ok("Pptk", "update", "Unitkey=" + Dinas, "Kdkegunit=ORGK1", "Nip=ORG02");
            Assert.Contains("Kegiatan Org\tORG02\tBendahara Uji", Host.Ok("Pptk", "list", "Unitkey=" + Dinas));
            Assert.Equal("ORG02", Sql.Scalar("SELECT nip FROM pptk WHERE kdtahap = '2' AND kdkegunit = 'ORGK1'"));
            // Deleting by activity leaves no pptk row for it.
            Host.Ok("Pptk", "delete", "Unitkey=" + Dinas, "Kdkegunit=ORGK1");
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM pptk WHERE kdkegunit = 'ORGK1'"));
        }

        [Fact]
        public void BudgetTeamSignsByStageAndIsChangedByItsPreviousNip()
        {
            // Two members at stage 3 under index 1, numbered 1 and 2.
            Host.Ok("Ttapdr", "insert", "Kdtahap=3", "Unitkey=" + Dinas, "Idxkode=1", "No=1", "Nip=ORG01", "Jab=Ketua");
            Host.Ok("Ttapdr", "insert", "Kdtahap=3", "Unitkey=" + Dinas, "Idxkode=1", "No=2", "Nip=ORG02", "Jab=Anggota");
            // The update names ORG02 and reports one row; ORG01 keeps the post Ketua.
            Assert.Contains("1 baris", Host.Ok("Ttapdr", "update", "Kdtahap=3", "Unitkey=" + Dinas, "Idxkode=1", "Nip=ORG02", "Jab=Sekretaris"));
            string team = Host.Ok("Ttapdr", "list", "Kdtahap=3", "Unitkey=" + Dinas);
            Assert.Contains("1\tORG01\tKepala Uji\tKetua\t8.01.01.", team);
            Assert.Contains("2\tORG02\tBendahara Uji\tSekretaris\t8.01.01.", team);
            // Ttapd at stage 3 shows the new post. At stage 4, ORG01 is not listed, since the rows
            // were made at stage 3.
            Assert.Contains("ORG02\tBendahara Uji\tSekretaris", Host.Ok("Ttapd", "list", "Kdtahap=3", "Unitkey=" + Dinas));
            Assert.DoesNotContain("ORG01", Host.Ok("Ttapd", "list", "Kdtahap=4", "Unitkey=" + Dinas));

            Sql.Run("INSERT INTO daftdok (kddok, nmdok) VALUES ('ORGD', 'SPM Uji')");
            // kode=1 goes in the query string; the signer is kept for the document and unit with
            // decree number SK-9.
            Host.Ok("--query", "kode=1", "Jabttd", "insert", "Kddok=ORGD", "Unitkey=" + Dinas, "Nip=ORG01", "Noskpttd=SK-9");
            Assert.Contains("ORG01\tKepala Uji\t\tSK-9", Host.Ok("--query", "kode=1", "Jabttd", "list", "Kddok=ORGD", "Unitkey=" + Dinas));
        }

        [Fact]
        public void BankAndThirdPartyAreNumberedAfterTheHighestCode()
        {
            Host.Ok("Daftbank", "insert", "Nmbank=Bank Uji Satu", "Akbank=BU1");
            Host.Ok("Daftbank", "insert", "Nmbank=Bank Uji Dua", "Akbank=BU2");
            // The codes are cast to integers, so the second bank's code must be exactly one above
            // the first's.
            Assert.Equal("1", Sql.Scalar("SELECT (SELECT kdbank FROM daftbank WHERE nmbank = 'Bank Uji Dua')::int - (SELECT kdbank FROM daftbank WHERE nmbank = 'Bank Uji Satu')::int"));
            Assert.Contains("\tBank Uji Dua\tBU2", Host.Ok("Daftbank", "list"));

            // The bank is given by name, not by code.
            Host.Ok("Daftphk3", "insert", "Nmp3=CV Uji", "Nminst=CV Uji", "Nmbank=Bank Uji Satu", "Norcp3=123-456");
            string kdp3 = Sql.Scalar("SELECT kdp3 FROM daftphk3 WHERE nmp3 = 'CV Uji'");
            Assert.Contains(kdp3 + "\tCV Uji\tCV Uji", Host.Ok("Daftphk3", "list"));
            // The update is found by kdp3 and reports one row.
            Assert.Contains("1 baris", Host.Ok("Daftphk3", "update", "Kdp3=" + kdp3, "Norcp3=999"));
            Assert.Equal("999", Sql.Scalar("SELECT norcp3 FROM daftphk3 WHERE kdp3 = '" + kdp3 + "'"));
        }

        [Fact]
        public void ThirdPartyNamedInAnSp2dCannotBeChangedOrDeleted()
        {
            Host.Ok("Daftphk3", "insert", "Nmp3=PT Uji Sp2d", "Nminst=PT Uji");
            string kdp3 = Sql.Scalar("SELECT kdp3 FROM daftphk3 WHERE nmp3 = 'PT Uji Sp2d'");
            // An SP2D naming the third party blocks both update and delete; once that SP2D is
            // gone, the delete goes through.
            Sql.Run("INSERT INTO sp2d (unitkey, nosp2d, kdp3) VALUES ('" + Dinas + "', 'ORG-SP2D-1', '" + kdp3 + "')");
            Assert.Equal("Rekanan tidak bisa diubah! sudah ada di dokumen SP2D", Host.AsAdmin("Daftphk3", "update", "Kdp3=" + kdp3, "Npwp=1").Item2);
            Assert.Equal("Rekanan tidak bisa dihapus! sudah ada di dokumen SP2D", Host.AsAdmin("Daftphk3", "delete", "Kdp3=" + kdp3).Item2);
            Sql.Run("DELETE FROM sp2d WHERE nosp2d = 'ORG-SP2D-1'");
            Assert.Contains("1 baris", Host.Ok("Daftphk3", "delete", "Kdp3=" + kdp3));
        }

        [Fact]
        public void AffairTakesItsIndirectSpendingAccountFromTheParentKey()
        {
            Sql.Run("INSERT INTO matangr (mtgkey, kdper, nmper, type) VALUES ('ORGM1', '5.1.9.', 'Belanja Uji', 'D')");
            // The parent hands on "Mtgkey-Type"; the account key is its first part.
            Host.Ok("Urusrtl", "insert", "Unitkey=" + Urusan, "Parameter.Key=ORGM1-D");
            // The listed account shows that only the ORGM1 part of the key was stored.
            Assert.Contains("5.1.9.\tBelanja Uji", Host.Ok("Urusrtl", "list", "Unitkey=" + Urusan));
            // The delete takes the bare account key, not the combined one.
            Assert.Contains("1 baris", Host.Ok("Urusrtl", "delete", "Unitkey=" + Urusan, "Mtgkey=ORGM1"));
        }
    }
}
