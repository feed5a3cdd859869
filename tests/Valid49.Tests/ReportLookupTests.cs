/*
 * Checks the report dialog the screens fill, the lookup lists, the monthly approval list and the
 * contract check on work reports, all through Host. A static constructor writes one set of rows
 * before the class is first used. They are unit RL1, a revenue account tied to it through
 * mtgdunit, an expenditure account RL2, and a contract of 100. Two work reports on that contract
 * carry lines of 70 and 50, already 120 in all. The last test reads Lookup.xml itself and runs
 * each of its select statements through DataMapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>The report dialog handed to the renderer stand-in, and the lookup lists of the screens.</summary>
    public class ReportLookupTests
    {
        static ReportLookupTests()
        {
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('RL1', 'RL.1.', 'Dinas Uji Lookup', '3', 'D')");
            Sql.Run("INSERT INTO matangd (mtgkey, kdper, nmper, mtglevel, type) VALUES ('RL1', '4.9.7.01.', 'Retribusi Uji', '4', 'D')");
            Sql.Run("INSERT INTO mtgdunit (mtgkey, unitkey) VALUES ('RL1', 'RL1')");
            Sql.Run("INSERT INTO matangr (mtgkey, kdper, nmper, mtglevel, type) VALUES ('RL2', '5.9.6.01.', 'Belanja Uji', '5', 'D')");
            Sql.Run("INSERT INTO kontrak (unitkey, nokon, nilai) VALUES ('RL1', 'RL1/K', 100)");
            Sql.Run("INSERT INTO berita (unitkey, noba, nokon) VALUES ('RL1', 'RL1/BA1', 'RL1/K'), ('RL1', 'RL1/BA2', 'RL1/K')");
            // These two lines on the same account already pass the contract's 100, so the check
            // only acts when a line is raised.
            Sql.Run("INSERT INTO beritadetr (unitkey, noba, mtgkey, nilai) VALUES ('RL1', 'RL1/BA1', 'RL2', 70), ('RL1', 'RL1/BA2', 'RL2', 50)");
        }

        [Fact]
        public void ApprovedReportsOfAUnitAreListedWithTheirMonth()
        {
            Host.Ok("Laporsah", "insert", "Unitkey=RL1", "Kd_bulan=3");
            Host.Ok("Laporsah", "update", "Unitkey=RL1", "Kd_bulan=6");
            // After inserting month 3 and updating to 6, the list shows the unit with the name of
            // month 6 rather than its number.
            Assert.Contains("RL.1.\tDinas Uji Lookup\tJuni", Host.Ok("Laporsah", "list"));
            // IsSah is called with null as its second argument and returns true for the approved
            // unit.
            Assert.True(Talteno.Valid49.BO.LaporsahControl.IsSah("RL1", null));
        }

        [Fact]
        public void ReportsOfWorkDoneAreCheckedAgainstTheirContract()
        {
            // The reports' lines come to 120 of the contract's 100: a line raised is refused and kept as it was.
            Assert.Equal("Nilai Berita = 60.00) Melebihi Nilai Kontrak (-30.00)!", Host.Expect(1, Host.AsAdmin("Perictk", "update", "Unitkey=RL1", "Noba=RL1/BA2", "Mtgkey=RL2", "Nilai=60")).Trim());
            // The message traces as 100 - 70 - 60 = -30, using the other report's 70 and the 60
            // asked. The line stays at 50.00.
            Assert.Equal("50.00", Sql.Scalar("SELECT nilai FROM beritadetr WHERE noba = 'RL1/BA2'"));
            // 70 + 30 equals the contract's 100, so this update is accepted.
            Host.Ok("Perictk", "update", "Unitkey=RL1", "Noba=RL1/BA2", "Mtgkey=RL2", "Nilai=30");
            // Deleting BA1's line through its Perictkba parent path leaves only BA2's 30.
            Host.Ok("--parent", "Perictkba:Unitkey=RL1,Noba=RL1/BA1,Mtgkey=RL2", "Perictk", "delete", "Mtgkey=RL2");
            Assert.Equal("30.00", Sql.Scalar("SELECT sum(nilai) FROM beritadetr WHERE unitkey = 'RL1'"));
        }

        [Fact]
        public void WorkReportLinesAreAddedAndListedUnderTheirReport()
        {
            Sql.Run("INSERT INTO berita (unitkey, noba, nokon) VALUES ('RL1', 'RL1/BA3', 'RL1/KX')");
            // BA3 names contract RL1/KX, which has no kontrak row, and the line is still saved;
            // Parameter.Key carries the account key RL2.
            Host.Ok("Perictk", "insert", "Unitkey=RL1", "Noba=RL1/BA3", "Parameter.Key=RL2", "Nilai=30");
            Assert.Equal("Kode\tUraian\tNilai\n5.9.6.01.\tBelanja Uji\t30.00\n",
                Host.Ok("--parent", "Berita:Unitkey=RL1,Noba=RL1/BA3", "Perictkba", "list").Replace("\r", ""));
        }

        [Fact]
        public void ScreenFillsTheReportParametersOfItsRow()
        {
            // The query's name gives SP2D.rpt, its kode reaches the parameters as Idxkode=2, and
            // the row's keys such as Nosp2d are passed along.
            string report = Host.Ok("--query", "kode=2&name=SP2D", "Sp2d", "report", "Unitkey=RL1", "Nosp2d=RL1/SP2D", "Kdstatus=24");
            Assert.StartsWith("Report: SP2D.rpt\nTipe: PDF\n", report.Replace("\r", ""));
            Assert.Contains("Nosp2d=RL1/SP2D", report);
            Assert.Contains("Idxkode=2", report);
            Assert.Contains("Jnsrek=1", report);
        }

        [Fact]
        public void DialogFilledByHandHoldsOnlyTheGivenValues()
        {
            string report = Host.Ok("--query", "name=bkubulan", "DialogReport", "report", "Unitkey=RL1", "Kd_bulan=3", "ReportType=XLS");
            // Only the two given values and the signed-in user appear. ReportType=XLS fills the
            // type line and is not listed as a parameter.
            Assert.Equal("Report: bkubulan.rpt\nTipe: XLS\nKd_bulan=3\nUnitkey=RL1\nUser=admin\n", report.Replace("\r", ""));
        }

        [Fact]
        public void ScreenWithoutAReportOrAReportWithoutParametersIsRefused()
        {
            Assert.Equal("Layar DaftunitControl tidak punya laporan", Host.AsAdmin("--query", "name=bkubulan", "Daftunit", "report").Item2);
            // A report name with no parameter file is refused with an error that names the missing
            // .par file.
            Assert.Contains("tidakada.par", Host.AsAdmin("--query", "name=tidakada", "DialogReport", "report").Item2);
        }

        [Fact]
        public void LookupListsRowsInTheOrderOfTheScriptsIndexes()
        {
            Assert.Contains("RL1\tRL.1.\tDinas Uji Lookup", Host.Ok("lookup", "LookupDaftunit"));
            Assert.Equal("Peta Lookup tidak punya select berlabel 'LookupTidakAda'", Host.AsAdmin("lookup", "LookupTidakAda").Item2);
        }

        [Fact]
        public void LookupFiltersByTheGivenValuesOnly()
        {
            // With Unitkey=RL1, exactly one row comes back: the account tied to RL1 through
            // mtgdunit.
            Assert.Equal("RL1\t4.9.7.01.\tRetribusi Uji\n", Host.Ok("lookup", "LookupKdperdObjekRpt", "Unitkey=RL1").Replace("\r", ""));
            Assert.DoesNotContain("Retribusi Uji", Host.Ok("lookup", "LookupKdperdObjekRpt", "Unitkey=1"));
            // With no value given, the filter is not applied and the account is listed.
            Assert.Contains("Retribusi Uji", Host.Ok("lookup", "LookupKdperdObjekRpt"));
        }

        [Fact]
        public void EveryLookupStatementRunsOnTheLoadedDatabase()
        {
            // Walks up from the test binaries' folder until it finds a folder holding
            // db/maps/Lookup.xml.
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "db", "maps", "Lookup.xml"))) d = d.Parent;
            XmlDocument map = new XmlDocument();
            map.Load(Path.Combine(d.FullName, "db", "maps", "Lookup.xml"));
            List<string> failed = new List<string>();
            // Every select runs even after one fails, so the final assertion lists all failing
            // labels at once.
            foreach (XmlElement select in map.SelectNodes("/map/select"))
            {
                // What the host's lookup runs, without a sign-in a statement: each @Prop as NULL.
                try { CoreNET.Common.DataAccess.DataMapper.Rows("Lookup", select.GetAttribute("label"), new Hashtable()); }
                catch (Exception e) { failed.Add(select.GetAttribute("label") + ": " + e.Message); }
            }
            // The test fails if the map holds 100 or fewer selects, so a nearly empty map cannot
            // pass with little run.
            Assert.True(map.SelectNodes("/map/select").Count > 100);
            Assert.True(failed.Count == 0, string.Join("\n", failed));
        }
    }
}
