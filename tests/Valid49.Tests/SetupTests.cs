/*
 * Checks the set-up screens through the Host helper: the region settings, years, stages, months
 * and periods that a fresh install lists, and the standard prices, their numbering within each
 * kind, and the accounts that hang under a price. Price keys are generated, so PriceKey looks them
 * up again by name. Those keys then reach the child screens either as a --parent row or as
 * Parameter.Key.
 */
using Talteno.Valid49.BO;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The set-up screens: region, years, stages, months, periods, documents and standard prices.</summary>
    public class SetupTests
    {
        /// <summary>
        /// Runs once for the class and adds the accounts the price tests attach: financing SB1 and
        /// SB2, revenue SD1 and spending SR1.
        /// </summary>
        static SetupTests()
        {
            Sql.Run("INSERT INTO matangb (mtgkey, kdper, nmper, mtglevel, type) VALUES ('SB1', '6.2.02.', 'Penyertaan Modal', '3', 'D'), ('SB2', '6.2.03.', 'Pokok Utang', '3', 'D')");
            Sql.Run("INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('SD1', '4.1.02.', 'Retribusi Daerah', '3', 'D')");
            Sql.Run("INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('SR1', '5.2.02.', 'Belanja Barang', '3', 'D')");
        }

        /// <summary>The key of the price of that name.</summary>
        static string PriceKey(string name)
        {
            // Each test gives its price a name of its own, so this lookup finds that test's row.
            return Sql.Scalar("SELECT idstdharga FROM stdharga WHERE nmstd = '" + name + "'");
        }

        [Fact]
        public void FreshInstallStartsFromRegionYearsStagesMonthsAndPeriods()
        {
            string pemda = Host.Ok("Pemda", "list");
            Assert.Contains("Tahun anggaran\t2026", pemda);
            Assert.Contains("SKPKD\t1.20.05.01. Badan Pengelola Keuangan Daerah", pemda);
            Assert.Contains("2026\tTahun 2026", Host.Ok("Tahun", "list"));
            Assert.Contains("1\tRancangan Anggaran Semula", Host.Ok("Tahap", "list"));
            // The output is trimmed and split on line breaks, so 13 counts every line the month
            // list prints.
            Assert.Equal(13, Host.Ok("Bulan", "list").Trim().Split('\n').Length);
            Assert.Contains("4\tTriwulan IV\t2026-10-01\t2026-12-31", Host.Ok("Periode", "list"));
        }

        [Fact]
        public void UnitSettingIsShownAsTheUnitButKeptAsItsKey()
        {
            // The list shows "code name" of the unit; a load keeps the key, with code and name beside it.
            Assert.Contains("Sub unit SKPKD\t1.20.05.01. Badan Pengelola Keuangan Daerah", Host.Ok("Pemda", "list"));
            // The stored value of cur_uskpkd is the unit's key "1", not the code and name that the
            // list shows.
            Assert.Equal("1", PemdaControl.GetConfigVal(PemdaControl.CUR_USKPKD));
            // The entry form depends on the setting: cur_uskpkd opens a unit entry, and pemda_l a
            // plain value entry.
            Assert.Contains("Entri: Unit Organisasi", Host.Ok("Pemda", "form", "Configid=cur_uskpkd"));
            Assert.Contains("Entri: Nilai", Host.Ok("Pemda", "form", "Configid=pemda_l"));
        }

        [Fact]
        public void MonthsFromAGivenMonthRunToTheYearsEnd()
        {
            // Kd_bulan=10 limits the list to October through December, so September must be
            // absent.
            string months = Host.Ok("Bulan", "list", "Kdbulan", "Kd_bulan=10");
            Assert.Contains("10\t4\tOktober", months);
            Assert.Contains("12\t4\tDesember", months);
            Assert.DoesNotContain("September", months);
        }

        [Fact]
        public void StandardPriceIsNumberedAndChanged()
        {
            string first = Host.Ok("Stdharga", "insert", "Kdjnsstd=1", "Nmstd=Kertas Uji", "Spekstd=80 gram", "Satuan=Rim", "Hrgstd=55000");
            // The second output line is the new row, and its first column is the code, read here
            // as a number.
            int code = int.Parse(first.Split('\n')[1].Split('\t')[0]);
            // A typed code is replaced by the next number.
            string next = (code + 1).ToString("00000");
            // If the first price got 00007, the second one, typed as 99999, must be listed as
            // 00008 Tinta Uji.
            Assert.Contains(next + "\tTinta Uji", Host.Ok("Stdharga", "insert", "Kdjnsstd=1", "Nostd=99999", "Nmstd=Tinta Uji", "Satuan=Botol", "Hrgstd=120000"));
            Host.Ok("Stdharga", "update", "Idstdharga=" + PriceKey("Tinta Uji"), "Kdjnsstd=1", "Hrgstd=125000");
            string list = Host.Ok("Stdharga", "list", "Kdjnsstd=1");
            // The update changes the price alone: the empty specification column stays, and 125000
            // is listed with two decimals as 125000.00.
            Assert.Contains(next + "\tTinta Uji\t\tBotol\t125000.00", list);
            Assert.Contains(code.ToString("00000") + "\tKertas Uji\t80 gram\tRim\t55000.00", list);
        }

        [Fact]
        public void PriceCodeIsNumberedAndCheckedWithinItsKind()
        {
            // The first price of kind 2 is numbered 00001, which kind 1 holds too.
            Host.Ok("Stdharga", "insert", "Kdjnsstd=1", "Nmstd=Harga Satu", "Hrgstd=1");
            // If numbering ran across kinds, this code would follow the kind 1 price instead of
            // being 00001.
            Assert.Contains("00001\tHarga Dua", Host.Ok("Stdharga", "insert", "Kdjnsstd=2", "Nmstd=Harga Dua", "Hrgstd=1"));
        }

        [Fact]
        public void FinancingAccountsOfAPriceRunUnderThePriceThroughParent()
        {
            Host.Ok("Stdharga", "insert", "Kdjnsstd=1", "Nmstd=Harga Pembiayaan", "Hrgstd=10");
            // The parent is written as the screen name, a colon, and the key of the row, here the
            // generated price key.
            string parent = "Stdharga:Idstdharga=" + PriceKey("Harga Pembiayaan");
            // SetFilterKey copies Idstdharga from the parent row.
            Host.Ok("--parent", parent, "Stdhargab", "insert", "Mtgkey=SB1");
            Host.Ok("--parent", parent, "Stdhargab", "insert", "Mtgkey=SB2");
            string list = Host.Ok("--parent", parent, "Stdhargab", "list");
            Assert.Contains("6.2.02.\tPenyertaan Modal", list);
            Assert.Contains("6.2.03.\tPokok Utang", list);
            // The delete answers with the number of rows it removed, here one.
            Assert.Contains("1 baris", Host.Ok("--parent", parent, "Stdhargab", "delete", "Mtgkey=SB2"));
            Assert.DoesNotContain("Pokok Utang", Host.Ok("--parent", parent, "Stdhargab", "list"));
        }

        [Fact]
        public void PricesOfARevenueOrSpendingAccountTakeThePriceFromTheParentKey()
        {
            Host.Ok("Stdharga", "insert", "Kdjnsstd=1", "Nmstd=Harga Akun", "Satuan=OH", "Hrgstd=750");
            string key = PriceKey("Harga Akun");
            // Parameter.Key carries the price key into the account price rows: SD1 goes to the
            // revenue screen and SR1 to the spending one.
            Host.Ok("Stdhargad", "insert", "Mtgkey=SD1", "Parameter.Key=" + key);
            Host.Ok("Stdhargar", "insert", "Mtgkey=SR1", "Parameter.Key=" + key);
            Assert.Contains("\tHarga Akun\t\tOH\t750.00", Host.Ok("Stdhargad", "list", "Mtgkey=SD1"));
            Assert.Contains("Harga Akun", Host.Ok("Stdhargar", "list", "Mtgkey=SR1"));
            // A revenue price row is deleted by both its account and its price key.
            Assert.Contains("1 baris", Host.Ok("Stdhargad", "delete", "Mtgkey=SD1", "Idstdharga=" + key));
        }

        [Fact]
        public void DocumentKindsHoldTheCodesTheScreensNumberWithAndApprovalsAreNumbered()
        {
            // The SP2D document kind is listed under the code held in DaftdokControl.SP2D.
            Assert.Contains(DaftdokControl.SP2D + "\tSurat Perintah Pencairan Dana (SP2D)", Host.Ok("Daftdok", "list"));
            string first = Host.Ok("Doksah", "insert", "Kddoksah=77", "Nmdoksah=Pengesahan Uji A");
            string code = first.Split('\n')[1].Split('\t')[0];
            // The approval code read back is two characters long.
            Assert.Equal(2, code.Length);
            string second = Host.Ok("Doksah", "insert", "Nmdoksah=Pengesahan Uji B");
            // The second approval is given no code and takes the next number, padded to two
            // digits, so 05 would be followed by 06.
            Assert.StartsWith((int.Parse(code) + 1).ToString("00") + "\tPengesahan Uji B", second.Split('\n')[1]);
            Assert.Contains("1 baris", Host.Ok("Doksah", "delete", "Kddoksah=" + code));
        }
    }
}
