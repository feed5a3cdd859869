/*
 * Checks sign-in and the users screen by running the start through Host. Run takes the given user
 * and password, while Ok and AsAdmin make the admin's calls. A user added by a test is read back
 * by signing in as that user, and refusals are read from exit code 1 and the message.
 */
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>Sign-in and the users screen (WebuserControl), through the start.</summary>
    public class UserTests
    {
        [Fact]
        public void SignInRefusesWrongPasswordAndUnknownUser()
        {
            var wrong = Host.Run("--user", "admin", "--password", "salah", "Webuser", "list");
            Assert.Equal(1, wrong.Item1);
            Assert.Equal("User ID atau password salah!", wrong.Item2);
            // An unknown user is also refused with exit code 1.
            Assert.Equal(1, Host.Run("--user", "tidakada", "--password", "admin123", "Webuser", "list").Item1);
        }

        [Fact]
        public void AddedUserSignsInWithItsPasswordAndCanBeChangedAndDeleted()
        {
            // Under menu 204, group 12 shows as Operator SKPD and unit 1 by its name in the row
            // read back below.
            Host.Ok("--menu", "204", "Webuser", "insert", "Userid=usr1", "Pwd1=rahasia1", "Pwd2=rahasia1",
                "Namauser=Satu", "Groupid=12", "Unitkey=1");
            var own = Host.Run("--user", "usr1", "--password", "rahasia1", "--menu", "204", "Webuser", "list");
            Assert.Equal(0, own.Item1);
            Assert.Contains("usr1\tSatu\tBadan Pengelola Keuangan Daerah\tOperator SKPD", own.Item2);

            Host.Ok("Webuser", "update", "Userid=usr1", "Email=satu@contoh.id");
            Assert.Contains("satu@contoh.id", Host.Ok("Webuser", "load", "Userid=usr1"));
            // The delete reports one row, and loading the user afterwards fails.
            Assert.Contains("1 baris", Host.Ok("Webuser", "delete", "Userid=usr1"));
            Assert.Equal(1, Host.AsAdmin("Webuser", "load", "Userid=usr1").Item1);
        }

        [Fact]
        public void UserIdLengthAndPasswordRulesRefuseTheInsert()
        {
            // Two characters and eleven characters both fall outside 4 to 10.
            var shortId = Host.AsAdmin("Webuser", "insert", "Userid=ab", "Pwd1=rahasia1", "Pwd2=rahasia1");
            Assert.Equal("Jumlah karakter User ID harus 4-10 karakter!", shortId.Item2);
            var longId = Host.AsAdmin("Webuser", "insert", "Userid=abcdefghijk", "Pwd1=rahasia1", "Pwd2=rahasia1");
            Assert.Equal("Jumlah karakter User ID harus 4-10 karakter!", longId.Item2);
            var mismatch = Host.AsAdmin("Webuser", "insert", "Userid=usr2", "Pwd1=rahasia1", "Pwd2=rahasia2");
            Assert.Equal(1, mismatch.Item1);
            Assert.Equal("Password dan ulangan password tidak sama!", mismatch.Item2);
            // The mismatched passwords left no user usr2.
            Assert.Equal(1, Host.AsAdmin("Webuser", "load", "Userid=usr2").Item1);
        }

        [Fact]
        public void ActiveUserListShowsOnlyTheSignedInUser()
        {
            Host.Ok("Webuser", "insert", "Userid=usr3", "Pwd1=rahasia3", "Pwd2=rahasia3", "Namauser=Tiga");
            // Menu 205 lists admin, who runs the call, but not usr3, who never signed in. Menu 204
            // lists usr3.
            string active = Host.Ok("--menu", "205", "Webuser", "list");
            Assert.Contains("admin\t", active);
            Assert.DoesNotContain("usr3", active);
            Assert.Contains("usr3", Host.Ok("--menu", "204", "Webuser", "list"));
        }
    }
}
