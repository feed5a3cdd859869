/*
 * Drives the role, feature and error screens through the Host helper by screen name, action and
 * Field=value arguments, reads its tab-separated list output, and checks saved rows directly with
 * Sql.Scalar. The last test sets the session user's group on a started page and asks Utility49
 * whether that group is standard.
 */
using System.Web;
using CoreNET.Common.BO;
using Talteno.Valid49.BO;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>Roles (through TreeViewObject), their features and errors, and the standard-group rule.</summary>
    public class RoleTests
    {
        [Fact]
        public void RoleIsMadeThroughTreeViewObjectChangedAndDeleted()
        {
            Request.Start();
            // The name Webrole must resolve to WebroleControl through TreeViewObject before the
            // screen calls below work on it.
            Assert.IsType<WebroleControl>(new TreeViewObject().GetDao("Webrole"));
            Host.Ok("Webrole", "insert", "Roleid=R7", "Role=Operator");
            Host.Ok("Webrole", "update", "Roleid=R7", "Role=Verifikator");
            // List rows are tab-separated, so the update shows as the key, a tab and the new name.
            Assert.Contains("R7\tVerifikator", Host.Ok("Webrole", "list"));
            Host.Ok("Webrole", "delete", "Roleid=R7");
            Assert.DoesNotContain("R7", Host.Ok("Webrole", "list"));
        }

        [Fact]
        public void EachNewFeatureAndErrorGetsAKeyOfItsOwn()
        {
            Host.Ok("Webrole", "insert", "Roleid=R8", "Role=Uji");
            Host.Ok("Webfitur", "insert", "Roleid=R8", "Kdfitur=01.", "Nmfitur=Anggaran", "Type=H");
            Host.Ok("Webfitur", "insert", "Roleid=R8", "Kdfitur=02.", "Nmfitur=Kas", "Type=H");
            // Counting distinct fiturid values shows that the two features of R8 were not given
            // the same generated key.
            Assert.Equal("2", Sql.Scalar("SELECT count(DISTINCT fiturid) FROM webfitur WHERE roleid = 'R8'"));
            Assert.Contains("02.\tKas\t\tH\tFalse", Host.Ok("Webfitur", "list", "Roleid=R8"));

            Host.Ok("Weberror", "insert", "Roleid=R8", "Errnm=Galat", "Tglerr=2026-12-01");
            // The errid is generated, so it is read back for the update to address the row.
            string errid = Sql.Scalar("SELECT errid FROM weberror WHERE roleid = 'R8'");
            Host.Ok("Weberror", "update", "Errid=" + errid, "Corrected=true");
            Assert.Contains("Galat\t2026-12-01\t", Host.Ok("Weberror", "list", "Roleid=R8"));
            Assert.Equal("True", Sql.Scalar("SELECT corrected FROM weberror WHERE errid = '" + errid + "'"));
        }

        [Fact]
        public void GroupOneAndGroupsFromNinetyAreNotStandard()
        {
            var page = Request.Start();
            foreach (var g in new[] { "1", "_95", "12" })
            {
                page.Session["DataUser"] = new AppuserControl { Groupid = g };
                // Of the three groups tried, the test expects a standard group for "12" alone.
                Assert.Equal(g == "12", Utility49.IsStandarGroup(page));
            }
        }
    }
}
