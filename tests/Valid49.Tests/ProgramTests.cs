/*
 * Drives the budgeting screens through the host's command line and checks their rules by reading
 * the database back with Sql. Ok and Refused put stage 1 and kode=0 in front of every call, so a
 * test that needs another stage calls Host itself. Setup builds a unit, a master program with its
 * activities and the program's assignment to the unit. It returns the keys that later calls put
 * into parent paths such as "Pgrmunit:Unitkey=...,Idprgrm=...". Each test uses its own unit code
 * and names, because rows are found again by name. Tests that switch a webset flag to Y set it
 * back to T in a finally block, whether they pass or fail.
 */
using System;
using System.Linq;
using Xunit;

namespace Talteno.Valid49.Tests
{
    /// <summary>Programs and activities: the master list, a unit's share with its ceilings, indicators, fund sources, priorities.</summary>
    public class ProgramTests
    {
        /// <summary>As admin in the draft stage 1, with the request value kode the unit screens read.</summary>
        static string Ok(params string[] args)
        {
            // The caller's arguments follow the fixed stage and query options, so a call reads as
            // an optional --parent path, then screen, verb and field=value pairs.
            return Host.Ok(new[] { "--tahap", "1", "--query", "kode=0" }.Concat(args).ToArray());
        }

        /// <summary>
        /// Uses the same prefix as Ok but goes through Host.AsAdmin, which gives back the exit code
        /// and the output. The call must end with exit code 1, and the pair is returned so the test
        /// can compare the message in Item2.
        /// </summary>
        static Tuple<int, string> Refused(params string[] args)
        {
            Tuple<int, string> r = Host.AsAdmin(new[] { "--tahap", "1", "--query", "kode=0" }.Concat(args).ToArray());
            Assert.Equal(1, r.Item1);
            return r;
        }

        /// <summary>A unit of its own, a program of the master list with one activity a name, the program given to the unit.</summary>
        static string[] Setup(string unit, string program, params string[] activities)
        {
            // The unit is written straight into daftunit, with kdunit and name built from the
            // code: PA1 gives '9.PA1.' and 'Dinas PA1'.
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('" + unit + "', '9." + unit + ".', 'Dinas " + unit + "', '4', 'D')");
            Ok("Mpgrm", "insert", "Nmprgrm=" + program);
            // The new program's key is read back by its name, which is why each test passes a
            // program name of its own.
            string idprgrm = Sql.Scalar("SELECT idprgrm FROM mpgrm WHERE nmprgrm = '" + program + "'");
            // Parameter.Key carries the program's id into the unit's program list.
            Ok("Pgrmunit", "insert", "Unitkey=" + unit, "Parameter.Key=" + idprgrm);
            // The program id goes at index 0 and the activity codes at 1..n in the order given, so
            // two activities give an array of length 3.
            string[] keys = new string[activities.Length + 1];
            keys[0] = idprgrm;
            for (int i = 0; i < activities.Length; i++)
            {
                // Each activity is inserted under the program through the Mpgrm parent path, and
                // its generated code is then looked up by its name.
                Ok("--parent", "Mpgrm:Idprgrm=" + idprgrm, "Mkegiatan", "insert", "Nmkegunit=" + activities[i]);
                keys[i + 1] = Sql.Scalar("SELECT kdkegunit FROM mkegiatan WHERE nmkegunit = '" + activities[i] + "'");
            }
            return keys;
        }

        static void Setting(string kdset, string valset)
        {
            // Changes a webset switch directly in the table, so every later screen call sees it
            // until it is written again.
            Sql.Run("UPDATE webset SET valset = '" + valset + "' WHERE kdset = '" + kdset + "'");
        }

        [Fact]
        public void ProgramAndActivitiesAreGivenToAUnitWithACeilingEach()
        {
            string[] k = Setup("PA1", "Program PA1", "Kegiatan PA1 satu", "Kegiatan PA1 dua");
            // The program assigned in Setup must appear in the unit's program list.
            Assert.Contains("Program PA1", Ok("Pgrmunit", "list", "Unitkey=PA1"));
            string parent = "Pgrmunit:Unitkey=PA1,Idprgrm=" + k[0];
            // Inserting an activity under the unit's program also writes its cash plan to kaskeg,
            // as the count below shows.
            Ok("--parent", parent, "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=1200000");
            // 1000003 does not divide by 12 (about 83333.58 a month), so the check below proves
            // the twelve months still total the ceiling to the cent.
            Ok("--parent", parent, "Kegunit", "insert", "Kdkegunit=" + k[2], "Pagu=1000003");

            string list = Ok("--parent", parent, "Kegunit", "list");
            // Activities are listed with running numbers 001. and 002. before their names,
            // separated by a tab.
            Assert.Contains("001.\tKegiatan PA1 satu", list);
            Assert.Contains("002.\tKegiatan PA1 dua", list);
            // The cash plan: twelve months that add up to the ceiling.
            Assert.Equal("12 1000003.00", Sql.Scalar("SELECT count(*) || ' ' || sum(nilai) FROM kaskeg WHERE unitkey = 'PA1' AND kdkegunit = '" + k[2] + "'"));
        }

        [Fact]
        public void ActivityCeilingsMayNotPassTheUnitCeiling()
        {
            string[] k = Setup("PA2", "Program PA2", "Kegiatan PA2 satu", "Kegiatan PA2 dua");
            string parent = "Pgrmunit:Unitkey=PA2,Idprgrm=" + k[0];
            // With paguskpd at Y, activity ceilings are checked against the unit ceiling.
            Setting("paguskpd", "Y");
            try
            {
                // The ceilings' detail list gives every unit its row of the stage.
                Ok("NskuppaguDet", "list");
                // The ceiling of 1000 is set on the row that the list call above created for PA2.
                Assert.Contains("1 baris", Ok("Nskuppagu", "update", "Unitkey=PA2", "Pagu=1000"));
                // 600 fits, leaving 400 of the unit's 1000.
                Ok("--parent", parent, "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=600");

                // A new activity past the ceiling is refused and not kept.
                Assert.Contains("Realisasi Pagu = 1,100.00) melebihi sisa PAGU SKPD(1,000.00)!", Refused("--parent", parent, "Kegunit", "insert", "Kdkegunit=" + k[2], "Pagu=500").Item2);
                // The 600 already given plus the 500 asked make the 1,100.00 in the message. The
                // count of 0 shows no kegunit row was kept for the second activity.
                Assert.Equal("0", Sql.Scalar("SELECT count(*) FROM kegunit WHERE kdkegunit = '" + k[2] + "'"));
                // A raised ceiling past it is refused and the old one kept; one within it is saved.
                Refused("Kegunit", "update", "Unitkey=PA2", "Kdkegunit=" + k[1], "Pagu=1001");
                Assert.Equal("600.00", Sql.Scalar("SELECT pagu FROM kegunit WHERE kdkegunit = '" + k[1] + "'"));
                Assert.Contains("1 baris", Ok("Kegunit", "update", "Unitkey=PA2", "Kdkegunit=" + k[1], "Pagu=1000"));
            }
            finally
            {
                Setting("paguskpd", "T");
            }
        }

        [Fact]
        public void RevisionStageRefusesACeilingBelowTheActivitysBudget()
        {
            string[] k = Setup("PA3", "Program PA3", "Kegiatan PA3");
            // Stage 3 rows are written by SQL: a unit ceiling of 5000, an activity ceiling of 900
            // and a budget line of 800 for that activity.
            Sql.Run("INSERT INTO nskup (unitkey, kdtahap, pagu) VALUES ('PA3', '3', 5000)");
            Sql.Run("INSERT INTO kegunit (kdkegunit, unitkey, kdtahap, idprgrm, pagu) VALUES ('" + k[1] + "', 'PA3', '3', '" + k[0] + "', 900)");
            Sql.Run("INSERT INTO raskr (unitkey, kdtahap, kdkegunit, mtgkey, nilai) VALUES ('PA3', '3', '" + k[1] + "', 'M1', 800)");
            Setting("paguskpd", "Y");
            try
            {
                // Ok and Refused are fixed to stage 1, so this call passes --tahap 3 to
                // Host.AsAdmin itself. 700 is below the 800 already budgeted, so it is refused
                // even though it lies within the unit's 5000.
                Tuple<int, string> r = Host.AsAdmin("--tahap", "3", "--query", "kode=0", "Kegunit", "update", "Unitkey=PA3", "Kdkegunit=" + k[1], "Pagu=700");
                Assert.Equal(1, r.Item1);
                Assert.Equal("Nilai total RKA melebihi pagu kegiatan (700.00) !", r.Item2);
                // The refused update leaves the activity's ceiling at 900.
                Assert.Equal("900.00", Sql.Scalar("SELECT pagu FROM kegunit WHERE kdkegunit = '" + k[1] + "'"));
            }
            finally
            {
                Setting("paguskpd", "T");
            }
        }

        [Fact]
        public void ActivityGetsIndicatorsAndAFundSource()
        {
            string[] k = Setup("PA4", "Program PA4", "Kegiatan PA4");
            Ok("--parent", "Pgrmunit:Unitkey=PA4,Idprgrm=" + k[0], "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=100");
            Ok("Jkinkeg", "insert", "Urjkk=Keluaran PA4");
            // The indicator kind's code is generated on insert, so it is read back from jkinkeg by
            // its name.
            string kdjkk = Sql.Scalar("SELECT kdjkk FROM jkinkeg WHERE urjkk = 'Keluaran PA4'");
            // The target is free text, and "1.200 surat" comes back unchanged in the list.
            Ok("Kinkeg", "insert", "Unitkey=PA4", "Kdkegunit=" + k[1], "Kdjkk=" + kdjkk, "Tolokur=Surat terkirim", "Target=1.200 surat");
            // The list gives kind name, measure and target, separated by tabs.
            Assert.Contains("Keluaran PA4\tSurat terkirim\t1.200 surat", Ok("Kinkeg", "list", "Unitkey=PA4", "Kdkegunit=" + k[1]));

            // The fund source P4 is written to jdana by SQL and then attached to the activity
            // through Sbdanakeg.
            Sql.Run("INSERT INTO jdana (kddana, nmdana) VALUES ('P4', 'Dana P4')");
            Ok("Sbdanakeg", "insert", "Unitkey=PA4", "Kdkegunit=" + k[1], "Kddana=P4");
            Assert.Contains("P4\tDana P4", Ok("Sbdanakeg", "list", "Unitkey=PA4", "Kdkegunit=" + k[1]));
        }

        [Fact]
        public void PriorityTreeGrowsChildrenUnderHeadersOnly()
        {
            Ok("Jprioritas", "insert", "Kdprio=91.", "Nmprio=Prioritas 91", "Type=H");
            string root = Sql.Scalar("SELECT priokey FROM jprioritas WHERE kdprio = '91.'");
            // addchild under the header root answers with the new row, here of type D.
            Assert.Contains("91.01.\tLayanan 91\tD", Ok("Jprioritas", "addchild", "Priokey=" + root, "Kdprio=91.01.", "Nmprio=Layanan 91"));

            string child = Sql.Scalar("SELECT priokey FROM jprioritas WHERE kdprio = '91.01.'");
            // The child of type D takes no children of its own, so addchild under it ends with
            // exit code 1.
            Assert.Equal("Tambah anak tidak diperbolehkan!", Refused("Jprioritas", "addchild", "Priokey=" + child, "Kdprio=91.01.01.", "Nmprio=x").Item2);
        }

        [Fact]
        public void DeleteKegunitRemovesWhatHangsOnTheActivityUnlessItHasADpa()
        {
            string[] k = Setup("PA5", "Program PA5", "Kegiatan PA5 satu", "Kegiatan PA5 dua");
            string parent = "Pgrmunit:Unitkey=PA5,Idprgrm=" + k[0];
            Ok("--parent", parent, "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=120");
            Ok("--parent", parent, "Kegunit", "insert", "Kdkegunit=" + k[2], "Pagu=120");
            Sql.Run("INSERT INTO jkinkeg (kdjkk, urjkk) VALUES ('P5', 'Hasil PA5')");
            Ok("Kinkeg", "insert", "Unitkey=PA5", "Kdkegunit=" + k[1], "Kdjkk=P5", "Tolokur=a", "Target=b");
            Sql.Run("INSERT INTO jdana (kddana, nmdana) VALUES ('P5', 'Dana P5')");
            Ok("Sbdanakeg", "insert", "Unitkey=PA5", "Kdkegunit=" + k[1], "Kddana=P5");
            Sql.Run("INSERT INTO pegawai (nip, unitkey, nama) VALUES ('PA5N', 'PA5', 'Pptk PA5')");
            // The PPTK is set through an update of Pptk, naming an employee written to pegawai
            // just before.
            Ok("Pptk", "update", "Unitkey=PA5", "Kdkegunit=" + k[1], "Nip=PA5N");

            // Only the first activity carries an indicator, a fund source and a PPTK; the delete
            // is sent with AllowSuperUser=1.
            Assert.Contains("1 baris", Ok("Kegunit", "delete", "Unitkey=PA5", "Kdkegunit=" + k[1], "AllowSuperUser=1"));
            // The five counts, joined by spaces, cover the activity row, its indicators, fund
            // sources, cash plan and PPTK, so "0 0 0 0 0" means the delete took all of them. The
            // indicator, fund source and PPTK counts are for the whole unit PA5, which only the
            // first activity used.
            Assert.Equal("0 0 0 0 0", Sql.Scalar("SELECT (SELECT count(*) FROM kegunit WHERE kdkegunit = '" + k[1] + "') || ' ' || (SELECT count(*) FROM kinkeg WHERE unitkey = 'PA5') || ' ' || (SELECT count(*) FROM sbdanakeg WHERE unitkey = 'PA5') || ' ' || (SELECT count(*) FROM kaskeg WHERE kdkegunit = '" + k[1] + "') || ' ' || (SELECT count(*) FROM pptk WHERE unitkey = 'PA5')"));

            // A single DPA line in daskr for the second activity is enough to block its delete.
            Sql.Run("INSERT INTO daskr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, nilai) VALUES ('PA5', '1', '1', '" + k[2] + "', 'M1', 10)");
            Assert.Equal("Kegiatan ini sudah diisi di DPA. Hapus terlebih dahulu DPA-nya!", Refused("Kegunit", "delete", "Unitkey=PA5", "Kdkegunit=" + k[2], "AllowSuperUser=1").Item2);
        }

        [Fact]
        public void SubActivitiesTakeTheirParentsCodeAndCeiling()
        {
            string[] k = Setup("PA6", "Program PA6", "Kegiatan PA6");
            string master = "Mkegiatan:Kdkegunit=" + k[1];
            Ok("--parent", master, "Msubkegiatan", "insert", "Nmkegunit=Sub PA6 satu");
            // The second sub-activity takes the parent's segment 001. plus its own 02., giving
            // 001.02.
            Assert.Contains("001.02.\tSub PA6 dua", Ok("--parent", master, "Msubkegiatan", "insert", "Nmkegunit=Sub PA6 dua"));
            // Adding a sub-activity turns its parent activity into type H.
            Assert.Equal("H", Sql.Scalar("SELECT type FROM mkegiatan WHERE kdkegunit = '" + k[1] + "'"));
            string sub1 = Sql.Scalar("SELECT kdkegunit FROM mkegiatan WHERE nmkegunit = 'Sub PA6 satu'");
            string sub2 = Sql.Scalar("SELECT kdkegunit FROM mkegiatan WHERE nmkegunit = 'Sub PA6 dua'");
            // The screen shows only the sub-activity's own segment; a save puts the parent's code back.
            Ok("--parent", master, "Msubkegiatan", "update", "Kdkegunit=" + sub1, "Nmkegunit=Sub PA6 pertama");
            // The update sent no code, and nukeg still holds 001.01.
            Assert.Equal("001.01.", Sql.Scalar("SELECT nukeg FROM mkegiatan WHERE kdkegunit = '" + sub1 + "'"));

            Ok("--parent", "Pgrmunit:Unitkey=PA6,Idprgrm=" + k[0], "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=1000");
            string activity = "Kegunit:Unitkey=PA6,Kdkegunit=" + k[1];
            // With validkeg at Y, sub-activity ceilings are checked against the activity's; the
            // finally block sets it back to T.
            Setting("validkeg", "Y");
            try
            {
                Ok("--parent", activity, "Subkegunit", "insert", "Kdkegunit=" + sub1, "Pagu=600");
                Ok("--parent", activity, "Subkegunit", "insert", "Kdkegunit=" + sub2, "Pagu=400");
                // The new 500 replaces sub2's 400 in the sum, so 600 + 500 = 1,100.00 passes the
                // activity's 1,000.00.
                Assert.Contains("Jumlah pagu sub kegiatan (1,100.00) melebihi pagu kegiatan (1,000.00)!", Refused("--parent", activity, "Subkegunit", "update", "Kdkegunit=" + sub2, "Pagu=500").Item2);
            }
            finally
            {
                Setting("validkeg", "T");
            }

            // An activity whose only sub-activity is deleted is a detail again.
            Ok("--parent", "Mpgrm:Idprgrm=" + k[0], "Mkegiatan", "insert", "Nmkegunit=Kegiatan PA6 b");
            string master2 = "Mkegiatan:Kdkegunit=" + Sql.Scalar("SELECT kdkegunit FROM mkegiatan WHERE nmkegunit = 'Kegiatan PA6 b'");
            Ok("--parent", master2, "Msubkegiatan", "insert", "Nmkegunit=Sub PA6 tiga");
            Ok("--parent", master2, "Msubkegiatan", "delete", "Kdkegunit=" + Sql.Scalar("SELECT kdkegunit FROM mkegiatan WHERE nmkegunit = 'Sub PA6 tiga'"));
            // With its only sub-activity deleted, the second activity's type is back to D.
            Assert.Equal("D", Sql.Scalar("SELECT type FROM mkegiatan WHERE nmkegunit = 'Kegiatan PA6 b'"));
        }

        [Fact]
        public void AnActivityIsGivenToASecondUnitAndAnotherStageAndItsPptkListedByStage()
        {
            string[] k = Setup("PB1", "Program PB1", "Kegiatan PB1");
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('PB2', '9.PB2.', 'Dinas PB2', '4', 'D')");
            Ok("Pgrmunit", "insert", "Unitkey=PB2", "Parameter.Key=" + k[0]);
            Ok("--parent", "Pgrmunit:Unitkey=PB1,Idprgrm=" + k[0], "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=100");
            Ok("--parent", "Pgrmunit:Unitkey=PB2,Idprgrm=" + k[0], "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=200");
            // Stage 2 is not reachable through Ok, so Host.Ok gets --tahap 2 directly to give the
            // program and activity to PB1 in that stage.
            Host.Ok("--tahap", "2", "--query", "kode=0", "Pgrmunit", "insert", "Unitkey=PB1", "Parameter.Key=" + k[0]);
            Host.Ok("--tahap", "2", "--query", "kode=0", "--parent", "Pgrmunit:Unitkey=PB1,Idprgrm=" + k[0], "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=300");
            // Ordered by stage and then unit, one activity code holds three separate kegunit rows:
            // two in stage 1 and one in stage 2, each with its own ceiling.
            Assert.Equal("1 PB1 100.00, 1 PB2 200.00, 2 PB1 300.00", Sql.Scalar("SELECT string_agg(kdtahap || ' ' || unitkey || ' ' || pagu, ', ' ORDER BY kdtahap, unitkey) FROM kegunit WHERE kdkegunit = '" + k[1] + "'"));
            // The PPTK list of a unit holds the stage's activities only, each with its program's name.
            Assert.Equal("001.\tProgram PB1\tKegiatan PB1\t\t", Ok("Pptk", "list", "Unitkey=PB1").Trim('\n').Split('\n')[1]);
            // The activity's row comes after one other line, and two lines in all show the stage-2
            // row of PB1 is not listed under stage 1. The two empty trailing columns follow from
            // no PPTK having been set.
            Assert.Equal(2, Ok("Pptk", "list", "Unitkey=PB1").Trim('\n').Split('\n').Length);
        }

        [Fact]
        public void SubActivitiesAreNotCountedAgainAgainstTheUnitCeiling()
        {
            string[] k = Setup("PB3", "Program PB3", "Kegiatan PB3");
            Ok("--parent", "Mkegiatan:Kdkegunit=" + k[1], "Msubkegiatan", "insert", "Nmkegunit=Sub PB3");
            string sub = Sql.Scalar("SELECT kdkegunit FROM mkegiatan WHERE nmkegunit = 'Sub PB3'");
            Sql.Run("INSERT INTO nskup (unitkey, kdtahap, pagu) VALUES ('PB3', '1', 1000)");
            Setting("paguskpd", "Y");
            try
            {
                // The parent takes 800 of the unit's 1000.
                Ok("--parent", "Pgrmunit:Unitkey=PB3,Idprgrm=" + k[0], "Kegunit", "insert", "Kdkegunit=" + k[1], "Pagu=800");
                // The sub-activity's 500 lies within its parent's 800, so the unit's activities come to 800 of 1,000.
                Ok("--parent", "Kegunit:Unitkey=PB3,Kdkegunit=" + k[1], "Subkegunit", "insert", "Kdkegunit=" + sub, "Pagu=500");
                // The stored 500.00 shows the sub-activity insert went through with paguskpd on.
                Assert.Equal("500.00", Sql.Scalar("SELECT pagu FROM kegunit WHERE kdkegunit = '" + sub + "'"));
            }
            finally
            {
                Setting("paguskpd", "T");
            }
        }

        [Fact]
        public void FundSourcesMayNotPassTheirBudgetAccount()
        {
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('PA7', '9.PA7.', 'Dinas PA7', '4', 'D')");
            // Each budget table gets one stage-1 row for PA7: 1000 on activity account R7, 500 on
            // B7 and 300 on T7.
            Sql.Run("INSERT INTO raskr (unitkey, kdtahap, kdkegunit, mtgkey, nilai) VALUES ('PA7', '1', 'K7', 'R7', 1000)");
            Sql.Run("INSERT INTO raskb (unitkey, kdtahap, mtgkey, nilai) VALUES ('PA7', '1', 'B7', 500)");
            Sql.Run("INSERT INTO raskrtl (unitkey, kdtahap, mtgkey, nilai) VALUES ('PA7', '1', 'T7', 300)");
            // Each row holds the screen name, two key fields, the account's value and that value
            // as the message formats it. The second and third rows repeat Mtgkey so every call has
            // the same number of arguments.
            string[][] screens =
            {
                new[] { "Sbdanar", "Kdkegunit=K7", "Mtgkey=R7", "1000", "1,000.00" },
                new[] { "Sbdanab", "Mtgkey=B7", "Mtgkey=B7", "500", "500.00" },
                new[] { "Sbdanartl", "Mtgkey=T7", "Mtgkey=T7", "300", "300.00" },
            };
            foreach (string[] s in screens)
            {
                // The table read below is the screen name in lower case; Sbdanar reads sbdanar.
                string table = s[0].ToLowerInvariant();
                // A fund source equal to the account's value is accepted.
                Ok(s[0], "insert", "Unitkey=PA7", "Kdtahap=1", s[1], s[2], "Kddana=D7", "Nilai=" + s[3]);
                // One more than the account's value is refused: 1000 becomes 1001, which the
                // message shows as 1,001.00.
                decimal more = decimal.Parse(s[3]) + 1;
                Assert.Equal("Nilai Sumber Dana (" + more.ToString("#,##0.00") + ") melebihi Rekening SKPD (" + s[4] + ") !",
                    Refused(s[0], "update", "Unitkey=PA7", "Kdtahap=1", s[1], s[2], "Kddana=D7", "Nilai=" + more).Item2);
                // The row keeps the value first saved, such as 1000.00.
                Assert.Equal(s[3] + ".00", Sql.Scalar("SELECT nilai FROM " + table + " WHERE unitkey = 'PA7'"));
            }
        }

        [Fact]
        public void CodesMustBeUnique()
        {
            Ok("Mpgrm", "insert", "Nmprgrm=Program PA8");
            string idprgrm = Sql.Scalar("SELECT idprgrm FROM mpgrm WHERE nmprgrm = 'Program PA8'");
            // The insert sent no code, so the code the screen assigned is read back from nuprgrm.
            string code = Sql.Scalar("SELECT nuprgrm FROM mpgrm WHERE idprgrm = '" + idprgrm + "'");
            // An update that sends only a name is refused with the uniqueness message, while one
            // that sends the old code with a 9 appended is saved.
            Assert.Equal("Kode Program harus unik!", Refused("Mpgrm", "update", "Idprgrm=" + idprgrm, "Nmprgrm=Lain").Item2);
            Assert.Contains("1 baris", Ok("Mpgrm", "update", "Idprgrm=" + idprgrm, "Nuprgrm=" + code + "9"));

            Ok("--parent", "Mpgrm:Idprgrm=" + idprgrm, "Mkegiatan", "insert", "Nmkegunit=Kegiatan PA8");
            // An activity update that sends only a name is refused in the same way.
            Assert.Equal("Kode Kegiatan harus unik!", Refused("--parent", "Mpgrm:Idprgrm=" + idprgrm, "Mkegiatan", "update",
                "Kdkegunit=" + Sql.Scalar("SELECT kdkegunit FROM mkegiatan WHERE nmkegunit = 'Kegiatan PA8'"), "Nmkegunit=Lain").Item2);

            Ok("Jprioritas", "insert", "Kdprio=98.", "Nmprio=Prioritas 98", "Type=H");
            // A second priority with the code 98. is refused.
            Assert.Equal("Kode Prioritas harus unik!", Refused("Jprioritas", "insert", "Kdprio=98.", "Nmprio=Lagi").Item2);
        }

        [Fact]
        public void EveryUnitGetsItsFiguresAndItsSkUpIsCleared()
        {
            Sql.Run("INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES ('PA9', '9.PA9.', 'Dinas PA9', '4', 'D')");
            // The list call creates the stage's rows, so the new unit PA9 appears with 0.00.
            Ok("NskuppaguDet", "list");
            Assert.Contains("9.PA9.\tDinas PA9\t0.00", Ok("Nskup", "list"));
            Ok("Nskup", "update", "Unitkey=PA9", "Nilai=2500");
            Assert.Contains("9.PA9.\tDinas PA9\t2500.00", Ok("Nskup", "list"));
            Ok("Nskup", "delete", "Unitkey=PA9");
            // count(*) OVER () counts every row the query returns, so "0.00 1" means exactly one
            // stage-1 row for PA9 is left after the delete, with its value back at 0.
            Assert.Equal("0.00 1", Sql.Scalar("SELECT nilai || ' ' || count(*) OVER () FROM nskup WHERE unitkey = 'PA9' AND kdtahap = '1'"));
        }
    }
}
