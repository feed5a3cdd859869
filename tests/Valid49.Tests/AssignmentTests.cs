/*
 * Exercises the screens that link a web user or a treasurer key to a unit or an activity, running
 * each screen command through Host and checking either its tab-separated output or the table
 * itself through Sql. The static constructor creates user usr5 and activity KT1 of unit 1 once,
 * and every test builds on those two rows.
 */
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The screens that tie users and treasurers to units and activities.</summary>
    public class AssignmentTests
    {
        /// <summary>
        /// Runs once, before the first test of the class, so usr5 and KT1 exist whatever order the
        /// four tests run in.
        /// </summary>
        static AssignmentTests()
        {
            Host.Ok("Webuser", "insert", "Userid=usr5", "Pwd1=rahasia5", "Pwd2=rahasia5", "Namauser=Lima", "Unitkey=1");
            Sql.Run("INSERT INTO kegunit (kdkegunit, unitkey, nukeg, nmkegunit, kdtahap) VALUES ('KT1', '1', '1.20.01', 'Kegiatan Uji', '2')");
        }

        [Fact]
        public void UserUnitIsAddedListedAndDeleted()
        {
            Host.Ok("Userskpd", "insert", "Userid=usr5", "Unitkey=1");
            // Unit 1 is expected in the list under code 1.20.05.01., with code and name separated
            // by a tab.
            Assert.Contains("1.20.05.01.\tBadan Pengelola Keuangan Daerah", Host.Ok("Userskpd", "list", "Userid=usr5"));
            // The delete is keyed by both user and unit, and its output reports one row removed.
            Assert.Contains("1 baris", Host.Ok("Userskpd", "delete", "Userid=usr5", "Unitkey=1"));
            Assert.DoesNotContain("Badan", Host.Ok("Userskpd", "list", "Userid=usr5"));
        }

        [Fact]
        public void UserActivityTakesItsKeyFromTheParentAndTheUsersUnit()
        {
            // The parent hands on "Kdkegunit-Mtgkey-Type"; the owning unit is the user's unit.
            Host.Ok("Userkeg", "insert", "Userid=usr5", "Unitkey=1", "Parameter.Key=KT1-M1-D");
            Assert.Contains("1.20.01\tKegiatan Uji", Host.Ok("Userkeg", "list", "Userid=usr5"));
            // The saved row is deleted by the user's unit, passed as Unituserid, which is unit 1
            // from the insert above.
            Assert.Contains("1 baris", Host.Ok("Userkeg", "delete", "Userid=usr5", "Kdkegunit=KT1", "Unituserid=1"));
        }

        [Fact]
        public void TreasurerActivityIsAddedFromTheParentKeyAndChanged()
        {
            Host.Ok("Bendkeg", "insert", "Keybend=BT1", "Unitkey=1", "Parameter.Key=KT1-M1-D");
            Assert.Contains("1.20.01\tKegiatan Uji", Host.Ok("Bendkeg", "list", "Keybend=BT1", "Unitkey=1"));
            // Only Type changes, from the D carried in the parent key to H, which the query below
            // reads back.
            Assert.Contains("1 baris", Host.Ok("Bendkeg", "update", "Keybend=BT1", "Unitkey=1", "Kdkegunit=KT1", "Type=H"));
            Assert.Equal("H", Sql.Scalar("SELECT type FROM bendkeg WHERE keybend = 'BT1'"));
            Assert.Contains("1 baris", Host.Ok("Bendkeg", "delete", "Keybend=BT1", "Unitkey=1", "Kdkegunit=KT1"));
        }

        [Fact]
        public void ShortParentKeySavesNothing()
        {
            // The key has two parts instead of three; the command still goes through Host.Ok like
            // the others, yet no BT2 row is written.
            Host.Ok("Bendkeg", "insert", "Keybend=BT2", "Unitkey=1", "Parameter.Key=KT1-M1");
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM bendkeg WHERE keybend = 'BT2'"));
        }
    }
}
