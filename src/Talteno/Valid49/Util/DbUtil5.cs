/*
 * Sets up the screens that send, receive, back up, restore and recompute data, and runs the work
 * behind them, mostly through named database procedures. SetCaption fills a page's title, button
 * text and data list from a numeric screen id, and GetMessage turns a mode string and a result
 * code into the text shown afterwards. Most Exec methods copy a few keys from the caller's
 * Hashtable into a new one and hand it to BaseDataControlUI.ExecuteQuery with a fixed procedure
 * name. Export file names are built as a base path, then the GetPrefix value for the mode, then
 * year and unit name joined by underscores. ExecExportSIKD is the one method that writes files
 * itself: a CSV from SikdpemdaControl rows, then a zip of that CSV.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.UI;
using Talteno.Valid49.BO;

using ICSharpCode.SharpZipLib.Zip;

namespace Talteno.Valid49.Util
{
    /// <summary>
    /// Holds only static methods and keeps no state; the only shared store it writes is the session
    /// "url" entry, set by ExecTransfer and ExecExportSIKD.
    /// </summary>
    public class DbUtil5 {
        /// <summary>
        /// Adds to the controls and never resets them, so an id with no case leaves the page
        /// untouched. Items are appended to uddl_data without clearing it first, so running this
        /// twice on the same list adds each entry twice. Visibility is only ever switched off here
        /// (or on for upnl_format), so the caller must set the starting state.
        /// </summary>
        public static void SetCaption(long id, Page page,  DropDownList uddl_data, Panel upnl_format, DropDownList uddl_format, Label ulbl_file, HtmlInputFile utxt_file, Button ubtn_exec) {
            switch (id) {
            case 40103:
                page.Title = "Kirim Data SPM";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data SPM");
                // Send screens hide the file label and upload box; receive screens leave both as
                // the caller set them.
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            case 40104:
                page.Title = "Terima Data SPD";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data SPD");
                break;
            case 40105:
                page.Title = "Terima Data SPM";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data SPM");
                break;
            case 40106:
                page.Title = "Kirim Data SP2D";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data SP2D");
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            case 40107:
                page.Title = "Terima Data SP2D";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data SP2D");
                break;
            case 40108:
                page.Title = "Kirim Data TBP-STS";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data TBP-STS");
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            case 40109:
                page.Title = "Terima Data TBP-STS";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data TBP-STS");
                break;
            case 40110:
                page.Title = "Kirim Data BPK-SPJ";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data BPK-SPJ");
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            case 40111:
                page.Title = "Terima Data BPK-SPJ";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data BPK-SPJ");
                break;
            case 40112:
                page.Title = "Kirim Data BKUJUR";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data BKUJUR");
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            case 40113:
                page.Title = "Terima Data BKUJUR";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data BKUJUR");
                break;
            case 40114:
                page.Title = "Kirim Data VALIDASIKAS BUD";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data VALIDASIKAS BUD");
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            case 40115:
                page.Title = "Terima Data VALIDASIKAS BUD";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data VALIDASIKAS BUD");
                break;
            case 40117:
                page.Title = "Terima Data Gaji";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data Gaji");
                break;
            // These screens and the database screens below set no button text, so the button keeps
            // whatever text it already had.
            case 107:
                page.Title = "Kirim Data Option";
                uddl_data.Items.Add("Data Option");
                // The four entries are listed in the same order as the INDEX values 0 to 3 that
                // ExecHitungSIKD and ExecExportSIKD switch on.
                break;
            case 108:
                page.Title = "Terima Data Option";
                uddl_data.Items.Add("Data Option");
                break;
            case 111:
                page.Title = "Siapkan Data SIKD";
                ubtn_exec.Text = "Hitung";
                uddl_data.Items.Add("Perda APBD");
                uddl_data.Items.Add("Perda Perubahan APBD");
                uddl_data.Items.Add("Realisasi APBD Semester 1");
                uddl_data.Items.Add("Realisasi APBD Akhir Tahun");
                break;
            case 112:
                page.Title = "Kirim Data SIKD";
                upnl_format.Visible = true;
                // The format list is cleared before ZIP is added, so this screen offers ZIP as its
                // only format, unlike uddl_data, which is never cleared.
                uddl_format.Items.Clear();
                uddl_format.Items.Add("ZIP");
                uddl_data.Items.Add("Perda APBD");
                uddl_data.Items.Add("Perda Perubahan APBD");
                uddl_data.Items.Add("Realisasi APBD Semester 1");
                uddl_data.Items.Add("Realisasi APBD Akhir Tahun");
                break;
            case 301:
                page.Title = "Database Baru";
                uddl_data.Items.Add("Database Baru");
                break;
            case 302:
                page.Title = "Backup Database";
                uddl_data.Items.Add("Backup Database");
                break;
            case 303:
                page.Title = "Restore";
                uddl_data.Items.Add("Restore Database");
                break;
            case 304:
                page.Title = "Clean Database";
                uddl_data.Items.Add("Clean Database");
                break;
            case 10106:
                page.Title = "Backup Data Setup";
                ubtn_exec.Text = "Kirim";
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                uddl_data.Items.Add("Backup Data Setup");
                break;
            case 10107:
                page.Title = "Restore Data Setup";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Restore Data Setup");
                break;
            case 10103:
                page.Title = "Kirim Data Setup";
                ubtn_exec.Text = "Kirim";
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                uddl_data.Items.Add("Data Setup");
                break;
            case 10104:
                page.Title = "Terima Data Setup";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data Setup");
                break;
            case 30105:
                page.Title = "Kirim Data RKA";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data RKA");
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            case 30106:
                page.Title = "Terima Data RKA";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data RKA");
                break;
            case 30107:
                page.Title = "Kirim Data DPA";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data DPA");
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            case 30108:
                page.Title = "Terima Data DPA";
                ubtn_exec.Text = "Terima";
                uddl_data.Items.Add("Data DPA");
                break;
            case 30109:
                page.Title = "Kirim Data SPD";
                ubtn_exec.Text = "Kirim";
                uddl_data.Items.Add("Data SPD");
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                break;
            }
        }

        /// <summary>
        /// Builds the download address from the request and the caller's table, stores it in the
        /// session, and then runs only the SPM export. For any other mode only the session entry is
        /// written.
        /// </summary>
        public static void ExecTransfer(HttpContext page, string mode, Hashtable param) {
            Hashtable hshVal =  new Hashtable();
            // The file name prefix comes from the request's "mode" value, not from the mode
            // argument, so the two must agree for the stored address to match the export.
            hshVal["MODE"] = page.Request["mode"];
            hshVal["THN"] = param["TAHUN"];
            hshVal["PATH"] = "../Temp/";
            hshVal["NMUNIT"] = param["NMUNIT"];
            
            string urldown = GetUrlDownload(hshVal);
            // Stored before the export runs, so the session holds the address even if
            // ExecExportSPM then throws.
            page.Session["url"] = urldown;
            
            // A null mode throws NullReferenceException here, and every mode except "exportspm"
            // does nothing further.
            if (mode.Equals("exportspm")) {
                DbUtil5.ExecExportSPM(page, param);
            }
            
        }

        /// <summary>
        /// Each key is cast to string, so a value of any other type, such as a boxed number for
        /// THN, throws InvalidCastException. A null value casts fine and adds nothing to the
        /// concatenation.
        /// </summary>
        public static string GetUrlDownload(Hashtable param) {
            string mode = (string) param["MODE"];
            string path = (string) param["PATH"];
            string thn = (string) param["THN"];
            string namaUnit = (string) param["NMUNIT"];
            // Example: MODE "exportrka", PATH "../Temp/", THN "2", NMUNIT "A" gives
            // "../Temp/V@LID49V6_RKA_2_A". An unknown mode gives "../Temp/_2_A".
            string url = path + GetPrefix(mode) + "_" + thn + "_" + namaUnit + "";
            return url;
        }

        /// <summary>
        /// Matches the mode exactly and case-sensitively against a fixed list and returns its
        /// prefix. Most of these strings share one stem, and "backupdm" maps to the stem alone. A
        /// null mode throws NullReferenceException at the first Equals.
        /// </summary>
        public static string GetPrefix(string mode) {
            if (mode.Equals("exsikd"))          return "V@LID49V6_SIKD";
            else if (mode.Equals("backupdm"))   return "V@LID49V6";
            else if (mode.Equals("exportdm"))   return "V@LID49V6_DM";
            else if (mode.Equals("exportrka"))  return "V@LID49V6_RKA";
            else if (mode.Equals("exportdpa"))  return "V@LID49V6_DPA";
            else if (mode.Equals("exportspd"))  return "V@LID49V6_SPD";
            else if (mode.Equals("exporttbpsts")) return "V@LID49V6_TBPSTS";
            else if (mode.Equals("exportbpkspj")) return "V@LID49V6_BPKSPJ";
            else if (mode.Equals("exportbkujur"))   return "V@LID49V6_BKUJUR";
            else if (mode.Equals("exportvalidasikas"))   return "V@LID49V6_VALIDASIKAS";
            else if (mode.Equals("exportspm"))      return "V@LID49V6_SPM";
            else if (mode.Equals("exportsp2d"))   return "V@LID49V6_SP2D";
            // Any mode not in the list gets an empty prefix, so the names built from it start
            // straight with "_" or with the bare path.
            return "";
        } 

        /// <summary>
        /// Passes an empty menu, which only matters for "importcsv": there it gives "Terima data
        /// berhasil!" with two spaces.
        /// </summary>
        public static String GetMessage(int kode, string mode) {
            return GetMessage(kode,mode,"");
        }

        /// <summary>
        /// Only kode 1 counts as success. Any other value, such as 0, -1 or 2, selects the failure
        /// text for the mode.
        /// </summary>
        public static String GetMessage(int kode, string mode, string menu) {
            // Modes are compared exactly and case-sensitively, and a null mode throws
            // NullReferenceException here.
            if (mode.Equals("exopt")) {
                if (kode == 1) return "Kirim data option berhasil!";
                else return "Kirim data option gagal";
            } else if (mode.Equals("imopt")) {
                if (kode == 1) return "Terima data option berhasil!";
                else return "Terima data option gagal";
            } else if (mode.Equals("hitsikd")) {
                if (kode == 1) return "Hitung data SIKD berhasil!";
                else return "Hitung data SIKD gagal";
            } else if (mode.Equals("exsikd")) {
                if (kode == 1) return "Kirim data SIKD berhasil!";
                else return "Kirim data SIKD gagal";
            } else if (mode.Equals("backupdm")) {
                if (kode == 1) return "Backup data master berhasil!";
                else return "Backup data master gagal";
            } else if (mode.Equals("restoredm")) {
                if (kode == 1) return "Backup data master berhasil!";
                else return "Backup data master gagal";
            } else if (mode.Equals("exportdm")) {
                if (kode == 1) return "Kirim data master berhasil!";
                else return "Kirim data master gagal";
            } else if (mode.Equals("importdm")) {
                if (kode == 1) return "Terima data master berhasil!";
                else return "Terima data master gagal";
            } else if (mode.Equals("exportrka")) {
                if (kode == 1) return "Kirim data RKA berhasil!";
                else return "Kirim data RKA gagal";
            } else if (mode.Equals("importrka")) {
                if (kode == 1) return "Terima data RKA berhasil!";
                else return "Terima data RKA gagal";
            } else if (mode.Equals("exportdpa")) {
                if (kode == 1) return "Kirim data DPA berhasil!";
                else return "Kirim data DPA gagal";
            } else if (mode.Equals("importdpa")) {
                if (kode == 1) return "Terima data DPA berhasil!";
                else return "Terima data DPA gagal";
            } else if (mode.Equals("exportspd")) {
                if (kode == 1) return "Kirim data SPD berhasil!";
                else return "Kirim data SPD gagal";
            } else if (mode.Equals("importspd")) {
                if (kode == 1) return "Terima data SPD berhasil!";
                else return "Terima data SPD gagal";
            } else if (mode.Equals("exporttbpsts")) {
                if (kode == 1) return "Kirim data TBPSTS berhasil!";
                else return "Kirim data TBPSTS gagal";
            } else if (mode.Equals("importtbpsts")) {
                if (kode == 1) return "Terima data TBPSTS berhasil!";
                else return "Terima data TBPSTS gagal";
            } else if (mode.Equals("exportbpkspj")) {
                if (kode == 1) return "Kirim data BPKSPJ berhasil!";
                else return "Kirim data BPKSPJ gagal";
            } else if (mode.Equals("importbpkspj")) {
                if (kode == 1) return "Terima data BPKSPJ berhasil!";
                else return "Terima data BPKSPJ gagal";
            } else if (mode.Equals("exportbkujur")) {
                if (kode == 1) return "Kirim data BKU berhasil!";
                else return "Kirim data BKU gagal";
            } else if (mode.Equals("importbkujur")) {
                if (kode == 1) return "Terima data BKU berhasil!";
                else return "Terima data BKU gagal";
            } else if (mode.Equals("exportvalidasikas")) {
                if (kode == 1) return "Kirim data VALIDASIKAS berhasil!";
                else return "Kirim data VALIDASIKAS gagal";
            } else if (mode.Equals("importvalidasikas")) {
                if (kode == 1) return "Terima data VALIDASIKAS berhasil!";
                else return "Terima data VALIDASIKAS gagal";
            } else if (mode.Equals("exportspm")) {
                if (kode == 1) return "Kirim data SPM berhasil!";
                else return "Kirim data SPM gagal";
            } else if (mode.Equals("importspm")) {
                if (kode == 1) return "Terima data SPM berhasil!";
                else return "Terima data SPM gagal";
            } else if (mode.Equals("exportsp2d")) {
                if (kode == 1) return "Kirim data SP2D berhasil!";
                else return "Kirim data SP2D gagal";
            } else if (mode.Equals("importsp2d")) {
                if (kode == 1) return "Terima data SP2D berhasil!";
                else return "Terima data SP2D gagal";
            } else if (mode.Equals("importcsv")) {
                // The menu text goes between the fixed words, so menu "X" with kode 1 gives
                // "Terima data X berhasil!".
                if (kode == 1) return "Terima data " + menu + " berhasil!";
                else return "Terima data " + menu + " gagal";
            } else {
                // Every mode not listed above, including an empty string, ends here whatever kode
                // is.
                return "Pesan tidak terdefinisi";
            }
        }

        /// <summary>
        /// Copies only KDTAHUN into a new table, so any other keys the caller passes never reach
        /// the procedure.
        /// </summary>
        public static void ExecExportOpt(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["KDTAHUN"] = values["KDTAHUN"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTKUA", hshDataValues);
        } 

        /// <summary>
        /// Builds the same single-key table and calls the same procedure as ExecExportOpt.
        /// </summary>
        public static void ExecImportOpt(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["KDTAHUN"] = values["KDTAHUN"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTKUA", hshDataValues);
        }

        /// <summary>
        /// Turns the list position in INDEX into a stage code and picks one of two procedures,
        /// always with level "3".
        /// </summary>
        public static void ExecHitungSIKD(HttpContext page, Hashtable values) {
            string kdtahap = "";
            // The unboxing cast needs a boxed int: a null value throws NullReferenceException and
            // a boxed long or string throws InvalidCastException.
            int index = (int) values["INDEX"];
            // Positions 0 to 3 map to "2", "4", "6" and "12". Any other index leaves kdtahap
            // empty.
            switch (index) {
                case 0: kdtahap = "2"; break;
                case 1: kdtahap = "4"; break;
                case 2: kdtahap = "6"; break;
                case 3: kdtahap = "12"; break;
            }

            Hashtable hsh = new Hashtable();
            hsh["kdtahap"] = kdtahap;
            hsh["kdlevel"] = "3";
            // Positions 0 and 1 go to WSP_SIKDANGPEMDA and everything else to WSP_SIKDLRAPEMDA, so
            // an out-of-range index such as 5 runs the second one with an empty stage code.
            if (index == 0 || index == 1)  BaseDataControlUI.ExecuteQuery(page, "WSP_SIKDANGPEMDA", hsh);
            else    BaseDataControlUI.ExecuteQuery(page, "WSP_SIKDLRAPEMDA", hsh);

        }

        /// <summary>
        /// The values argument is not read; the procedure gets an empty parameter table.
        /// </summary>
        public static void ExecExportSIE(HttpContext page, Hashtable values) {
            Hashtable hsh = new Hashtable();

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSIE", hsh);
        }

        /// <summary>
        /// Writes every SikdpemdaControl row to a CSV under the temp folder, then packs that one
        /// CSV into a zip with the same base name. The zip's relative path is stored in the session
        /// for download.
        /// </summary>
        public static void ExecExportSIKD(HttpContext page, Hashtable values) {
            // Prefixes a zero to the one-based position: INDEX 0 gives "01" and INDEX 3 gives
            // "04", but INDEX 9 would give "010".
            string idx = "0" + ((int)values["INDEX"]+1);
            // The name is the config values "cur_thang" and "sikdsatker" followed by idx and
            // "DT.csv". If both config values were "P" and "Q", INDEX 0 gives "PQ01DT.csv".
            string nmfile = PemdaControl.GetConfigVal("cur_thang") + PemdaControl.GetConfigVal("sikdsatker") + idx + "DT.csv";
            // MapPath resolves against the current request, so this needs a live
            // HttpContext.Current.
            string root = HttpContext.Current.Server.MapPath("..\\temp\\");
            string outfile = root + nmfile;

            try
            {
                SikdpemdaControl wDc = new SikdpemdaControl();
                IList wLisdt = wDc.View("All");
                // The column names are given in this order to GenerateCSV, so adding or reordering
                // a column means changing this list.
                UtilityUI.GenerateCSV(wLisdt, outfile, "Tahun", "Satker", "Kdpemda", "Kddata", "Kdakun", "Uraiakun", "Kdkel", "Uraikel", "Kdjns"
                    , "Uraijns", "Kdobj", "Uraiobj", "Kdrinci", "Urairinci", "Kdurus", "Uraiurus", "Kdkelurus", "Uraikelurus", "Kdorgan"
                    , "Uraiorgan", "Kdpgrm", "Uraipgrm", "Kdkeg", "Uraikeg", "Kdfung", "Uraifung", "Kdsubfung", "Uraisubfung", "Kdsubfungdet"
                    , "Uraisubfungdet", "Nilai");
            }
            catch (Exception errMsg)
            {
                // Any failure reading the rows or writing the CSV goes up to the caller, so no zip
                // is made and the session entry below is not set.
                throw errMsg;
            }

            //Pakai Zip
            //-algoritma Zip CSV data sikd
            string nmoutfile = PemdaControl.GetConfigVal("cur_thang") + PemdaControl.GetConfigVal("sikdsatker") + idx + "DT.zip";
            
            // Set before the zip is written, so if zipping throws, the session still points at a
            // file that may be missing or partial.
            page.Session["url"] = "..\\temp\\" + nmoutfile;
            
            // File.Create overwrites any earlier zip of the same name. Disposing the stream at the
            // end of the block finishes and closes the archive.
            using (ZipOutputStream zipFile = new ZipOutputStream(File.Create(HttpContext.Current.Server.MapPath("..\\temp\\" + nmoutfile))))
            {
                // Level 9 is SharpZipLib's highest compression setting.
                zipFile.SetLevel(9);
                byte[] buffer = new byte[4096];
                string fileToCompress = HttpContext.Current.Server.MapPath("..\\temp\\" + nmfile);
                // The entry uses only the file name, so the archive holds the CSV at its root with
                // no folder path.
                ZipEntry entry = new ZipEntry(Path.GetFileName(fileToCompress));
                entry.DateTime = DateTime.Now;

                // The entry must be opened before any bytes are written; everything written after
                // it becomes that entry's content.
                zipFile.PutNextEntry(entry);
                using (FileStream fs = File.OpenRead(fileToCompress))
                {
                    int sourceBytes;
                    // Copies in 4096-byte chunks until Read returns 0. The last pass writes zero
                    // bytes, which adds nothing, and an empty CSV gives an empty entry.
                    do
                    {
                        sourceBytes = fs.Read(buffer, 0, buffer.Length);
                        zipFile.Write(buffer, 0, sourceBytes);
                    } while (sourceBytes > 0);
                }
            }
            //end Zip
        }

        /// <summary>
        /// Passes the given name straight to WSP_DROPDB with no checks.
        /// </summary>
        public static void ExecDropDB(HttpContext page, String dbname) {
            Hashtable hshData = new Hashtable();
            hshData["DBNAME"] = dbname;
            BaseDataControlUI.ExecuteQuery(page, "WSP_DROPDB", hshData);
        }
        
        /// <summary>
        /// Builds the same one-key table and calls the same procedure as ExecImportOpt.
        /// </summary>
        public static void ExecImportPPAS(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["KDTAHUN"] = values["KDTAHUN"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTKUA", hshDataValues);
        }
        
        /// <summary>
        /// The backup file name is PATHTEMP plus the mode's prefix alone, with no year or unit. For
        /// example, "T/" with mode "backupdm" gives "T/V@LID49V6".
        /// </summary>
        public static void ExecBackupDataSetup(HttpContext page, Hashtable values){
            Hashtable hshExec1 = new Hashtable();
                // DBNAME is always passed as an empty string.
                hshExec1["DBNAME"] = "";
                // An unknown mode gives an empty prefix, leaving just PATHTEMP as the backup name.
                hshExec1["NMBACKUPDB"] = values["PATHTEMP"] + GetPrefix((string) values["MODE"]);
                
                BaseDataControlUI.ExecuteQuery(page, "WSP_BACKUPDB", hshExec1);
            
        }
        
        /// <summary>
        /// Runs two procedures in order: first the restore, then WSP_CREATEDMSKPD with UNITKEY.
        /// </summary>
        public static void ExecRestoreDataSetup(HttpContext page, Hashtable values){
            Hashtable hshExec1 = new Hashtable();
                hshExec1["BACKUPDB"] = values["PATHTEMP"] + GetPrefix((string) values["MODE"]);
                // The restored database name is the bare prefix. The second call passes this same
                // name as EXIMDB, so it depends on the restore having run first.
                hshExec1["RESTOREDB"] = GetPrefix((string) values["MODE"]);
                hshExec1["MDFLDFPATH"] = "";
                
                BaseDataControlUI.ExecuteQuery(page, "WSP_RESTOREDB", hshExec1);
                
                // This call runs only if the restore call returns without throwing.
                Hashtable hshExec2 = new Hashtable();
                hshExec2["UNITKEY"] = values["UNITKEY"];
                hshExec2["EXIMDB"] = GetPrefix((string) values["MODE"]);
                
                BaseDataControlUI.ExecuteQuery(page, "WSP_CREATEDMSKPD", hshExec2);
        }
        
        /// <summary>
        /// Sends UNITKEY and a backup name of PATHTEMP plus the mode prefix, the same shape used by
        /// ExecBackupDataSetup.
        /// </summary>
        public static void ExecExportDataMaster(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHTEMP"] + GetPrefix((string) values["MODE"]);
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPKDMASTER", hshDataValues);
        }

        /// <summary>
        /// Passes the uploaded file reference from FILEUPLOADED as NMBACKUP. Like the other
        /// imports, it reads no path or prefix.
        /// </summary>
        public static void ExecImportDataMaster(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPDMASTER", hshDataValues);
        }

        /// <summary>
        /// Sends the unit, stage code and a backup name built like GetUrlDownload's, but starting
        /// from PATHFINAL instead of a fixed path.
        /// </summary>
        public static void ExecExportRKA(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["KDTAHAP"] = values["KDTAHAP"];
            // Object-and-string concatenation turns null values into nothing, so a missing TAHUN
            // with PATHFINAL "F/" and NMUNIT "A" gives "F/V@LID49V6_RKA__A".
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDRKA", hshDataValues);
        }

        /// <summary>
        /// Unlike most imports, this one also passes KDTAHAP along with the unit and the uploaded
        /// file.
        /// </summary>
        public static void ExecImportRKA(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["KDTAHAP"] = values["KDTAHAP"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDRKA", hshDataValues);
        }

        /// <summary>
        /// Same naming rule as ExecExportRKA; only the procedure name and the mode's prefix differ.
        /// </summary>
        public static void ExecExportDPA(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["KDTAHAP"] = values["KDTAHAP"];
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDDPA", hshDataValues);
        }

        public static void ExecImportDPA(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["KDTAHAP"] = values["KDTAHAP"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDDPA", hshDataValues);
        }

        /// <summary>
        /// Same shape as the DPA export, with the stage code and unit.
        /// </summary>
        public static void ExecExportSPD(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["KDTAHAP"] = values["KDTAHAP"];
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTPPKDSPD", hshDataValues);
        }

        /// <summary>
        /// Unlike the RKA and DPA imports, this one sends no stage code.
        /// </summary>
        public static void ExecImportSPD(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPDSPD", hshDataValues);
        }

        /// <summary>
        /// From here on, the exports send only the unit and the PATHFINAL-based backup name.
        /// </summary>
        public static void ExecExportTBPSTS(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDTBPSTS", hshDataValues);
        }

        public static void ExecImportTBPSTS(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPDTBPSTS", hshDataValues);
        }

        /// <summary>
        /// Builds the same name pattern as the other exports; a mode not in GetPrefix gives a name
        /// that starts "_" right after PATHFINAL.
        /// </summary>
        public static void ExecExportBPKSPJ(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDBPKSPJ", hshDataValues);
        }

        public static void ExecImportBPKSPJ(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPDBPKSPJ", hshDataValues);
        }

        /// <summary>
        /// Same name pattern, with "exportbkujur" giving the BKUJUR prefix.
        /// </summary>
        public static void ExecExportBKUJUR(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDBKUJUR", hshDataValues);
        }

        public static void ExecImportBKUJUR(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDBKUJUR", hshDataValues);
        }

        /// <summary>
        /// Same name pattern, with "exportvalidasikas" giving the VALIDASIKAS prefix.
        /// </summary>
        public static void ExecExportVALIDASIKAS(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTVALIDASIKAS", hshDataValues);
        }

        public static void ExecImportVALIDASIKAS(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTVALIDASIKAS", hshDataValues);
        }

        /// <summary>
        /// The export that ExecTransfer runs for mode "exportspm".
        /// </summary>
        public static void ExecExportSPM(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXSKPDSPM", hshDataValues);
        }
        
        /// <summary>
        /// Sends only the unit and the uploaded file name.
        /// </summary>
        public static void ExecImportSPM(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDSPM", hshDataValues);
        }
        
        /// <summary>
        /// Same name pattern, with "exportsp2d" giving the SP2D prefix.
        /// </summary>
        public static void ExecExportSP2D(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string) values["MODE"]) + "_" + values["TAHUN"] + "_" + values["NMUNIT"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDSP2D", hshDataValues);
        }
             
        /// <summary>
        /// Sends only the unit and the uploaded file name.
        /// </summary>
        public static void ExecImportSP2D(HttpContext page, Hashtable values) {
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["UNITKEY"] = values["UNITKEY"];
            hshDataValues["NMBACKUP"] = values["FILEUPLOADED"];
            
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDSP2D", hshDataValues);
        }

        /// <summary>
        /// Picks the procedure from the KODE value and tells it whether the upload looks like a
        /// text file.
        /// </summary>
        public static void ExecImportCSV(HttpContext page, Hashtable values) {
            string menu = (string) values["KODE"];
            string nmfile = (string) values["FILEUPLOADED"];
            
            Hashtable hshDataValues = new Hashtable();
            hshDataValues["NMBACKUP"] = nmfile;
            // A substring test, so "a.csv" and "a.txt.bak" both give "1" while "a.xls" gives "0".
            // A null file name throws NullReferenceException.
            hshDataValues["MODE"] = (nmfile.Contains(".txt") || nmfile.Contains(".csv")) ? "1" : "0";
            
            // The procedure name is KODE appended to "WSP_IMPORT": KODE "ABC" calls
            // "WSP_IMPORTABC", and a null KODE calls plain "WSP_IMPORT".
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORT" + menu, hshDataValues);
        } 
    }
}
