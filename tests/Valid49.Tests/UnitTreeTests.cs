/*
 * Exercises the unit tree screen Daftunit through Host. Units are added with insert, addchild and
 * addnode, looked up by code with Key, and refusals are checked by exit code and message.
 */
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The unit tree: codes by the structure's patterns, children and siblings added as the page engine adds them.</summary>
    public class UnitTreeTests
    {
        /// <summary>
        /// Inserts pass no Unitkey, so the tests find a new unit by its code. An unknown code gives
        /// "".
        /// </summary>
        static string Key(string kdunit)
        {
            return Sql.Scalar("SELECT unitkey FROM daftunit WHERE kdunit = '" + kdunit + "'");
        }

        [Fact]
        public void ChildAndSiblingAreAddedUnderTheChosenUnit()
        {
            Host.Ok("Daftunit", "insert", "Kdunit=7.", "Nmunit=Urusan Uji", "Kdlevel=1");
            Host.Ok("Daftunit", "addchild", "Unitkey=" + Key("7."), "Kdunit=7.01.", "Nmunit=Bidang Uji", "Kdlevel=2");
            // addnode on 7.01. adds 7.02. beside it at the same level 2.
            Host.Ok("Daftunit", "addnode", "Unitkey=" + Key("7.01."), "Kdunit=7.02.", "Nmunit=Bidang Dua", "Kdlevel=2");
            Host.Ok("Daftunit", "addchild", "Unitkey=" + Key("7.02."), "Kdunit=7.02.01.", "Nmunit=Dinas Uji", "Kdlevel=3");
            string list = Host.Ok("Daftunit", "list");
            // The last column shows H for both level-2 units and D for the level-3 unit.
            Assert.Contains("7.01.\tBidang Uji\tH", list);
            Assert.Contains("7.02.\tBidang Dua\tH", list);
            Assert.Contains("7.02.01.\tDinas Uji\tD", list);
        }

        [Fact]
        public void UnitCodesAreCheckedAgainstTheStructure()
        {
            Host.Ok("Daftunit", "insert", "Kdunit=9.", "Nmunit=Urusan Sembilan", "Kdlevel=1");
            // The child's code is left as the pattern's placeholder, "9.XX.", which is no code.
            Assert.Equal("Format Bidang Urusan tidak sesuai!", Host.AsAdmin("Daftunit", "addchild", "Unitkey=" + Key("9."), "Nmunit=Tanpa Kode", "Kdlevel=2").Item2);
            // A second unit with code 9. is refused as a duplicate.
            Assert.Equal("Kode urusan/unit harus unik!", Host.AsAdmin("Daftunit", "insert", "Kdunit=9.", "Nmunit=Lagi", "Kdlevel=1").Item2);
            // A code with five segments has no structure pattern.
            Assert.Equal("Struktur organisasi untuk kode 9.01.01.01.01. tidak terdefinisi!", Host.AsAdmin("Daftunit", "insert", "Kdunit=9.01.01.01.01.", "Nmunit=Terlalu Dalam", "Kdlevel=4").Item2);
            // None of the three refused units was saved.
            Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM daftunit WHERE nmunit IN ('Tanpa Kode', 'Lagi', 'Terlalu Dalam')"));
        }

        [Fact]
        public void LowestLevelTakesNoChild()
        {
            // A child at level 5 under unit 1 is refused with exit code 1.
            System.Tuple<int, string> refused = Host.AsAdmin("Daftunit", "addchild", "Unitkey=1", "Kdunit=1.20.05.01.01.", "Nmunit=Anak", "Kdlevel=5");
            Assert.Equal(1, refused.Item1);
            Assert.Equal("Tambah anak tidak diperbolehkan!", refused.Item2);
        }

        [Fact]
        public void RequestValuesReachTheScreen()
        {
            // SppControl.SetPageKey reads the kind of request from the query string's "kode".
            Assert.Equal(1, Host.AsAdmin("Spp", "list").Item1);
            Assert.StartsWith("Nomor\tTanggal", Host.Ok("--query", "kode=2&bend=01", "Spp", "list"));
        }
    }
}
