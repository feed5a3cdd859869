/*
 * Tests the settings control directly, as WebsetControl objects on a page from Request.Start, and
 * through the start with Host. A saved value is read back with GetValset, which takes the page,
 * and with GetValsetDB, which takes only the key. A missing key makes GetValset throw.
 */
using System;
using CoreNET.Common.Base;
using Talteno.Valid49.BO;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The settings screen, through the database that db/setup loads.</summary>
    public class WebsetTests
    {
        [Fact]
        public void SavedSettingIsReadBackThroughGetValset()
        {
            var page = Request.Start();
            var setting = new WebsetControl { Kdset = "tstsave", Valdesc = "Uji", Valset = "lama" };
            setting.Insert("");
            Assert.Equal("lama", WebsetControl.GetValset(page, "tstsave"));

            // The page engine keeps the row as loaded before the edit, then saves the edited one.
            page.Session[ConstantApp.SESSION_CURRENT_OBJECT] = setting.Clone();
            setting.Valset = "baru";
            // Update returns 1 for the one row changed.
            Assert.Equal(1, setting.Update(""));

            Assert.Equal("baru", WebsetControl.GetValset(page, "tstsave"));
            Assert.Equal("baru", WebsetControl.GetValsetDB("tstsave"));
        }

        [Fact]
        public void ComboSettingChangedFromTheStartListsTheTextOfItsValue()
        {
            // Vallist pairs text with value, Ya=Y and Tidak=T. The list shows the text of the
            // stored value.
            Host.Ok("Webset", "insert", "Kdset=tstcombo", "Valdesc=Uji combo", "Valset=Y", "Modeentry=1", "Vallist=Ya=Y;Tidak=T");
            Assert.Contains("Uji combo\tYa", Host.Ok("Webset", "list"));
            Assert.Contains("1 baris", Host.Ok("Webset", "update", "Kdset=tstcombo", "Valset=T"));
            Assert.Contains("Uji combo\tTidak", Host.Ok("Webset", "list"));
            Assert.Equal("T", WebsetControl.GetValsetDB("tstcombo"));
        }

        [Fact]
        public void MissingSettingGivesTheScreensOwnMessage()
        {
            var page = Request.Start();
            // tstnone is never inserted.
            var e = Assert.Throws<Exception>(() => WebsetControl.GetValset(page, "tstnone"));
            Assert.StartsWith("Nilai di webset tidak boleh null!", e.Message);
        }
    }
}
