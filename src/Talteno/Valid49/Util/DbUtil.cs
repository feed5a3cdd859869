/*
 * Maps numeric menu ids and mode strings onto page controls, file names, messages and named
 * database calls for a data transfer page. A page first calls SetCaption with its menu id to set
 * the title, button text, file picker visibility and dropdown entries. It then calls ExecTransfer
 * with a mode string, which stores a download path in Session["url"] and dispatches to the
 * matching Tarik or Exec methods. Most of those methods copy a few keys from the caller's
 * Hashtable into a fresh Hashtable under the names the target call expects, then pass it with a
 * fixed name to BaseDataControlUI.ExecuteQuery. GetPrefix supplies the file-name prefix that both
 * GetUrlDownload and the export methods use, so the session path and the exported name follow one
 * pattern. GetMessage turns a mode and result code into display text.
 */
using System;
using System.IO;
using CoreNET.Common.UI;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;

using ICSharpCode.SharpZipLib.Zip;
using System.Collections;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.Util
{
    /// <summary>
    /// Has only static members and no fields. All state it reads or writes lives in the controls,
    /// HttpContext, session and Hashtables passed in, plus HttpContext.Current and PemdaControl
    /// configuration, which only the SIKD export uses.
    /// </summary>
    public class DbUtil
    {
        #region Mode
        /// <summary>
        /// Each matched case sets some of the page title, button text, file label and input
        /// visibility, and the entries of uddl_data. An id that matches no case leaves every
        /// control untouched. Entries are appended with Items.Add and only uddl_format is ever
        /// cleared (case 112), so calling this twice on the same controls adds every uddl_data
        /// entry a second time.
        /// </summary>
        public static void SetCaption(long id, Page page, DropDownList uddl_data, Panel upnl_format, DropDownList uddl_format,
            Label ulbl_file, HtmlInputFile utxt_file, Button ubtn_exec, Label Label11)
        {
            // The id is a long and every case, including the seven-digit ones such as 4013301, is
            // an exact value match; there is no range or prefix logic.
            switch (id)
            {
                #region Group 1
                // Group 1 cases set only the title and the dropdown entries (plus the button text
                // for 111), so the file label and input keep whatever visibility the markup gave
                // them.
                case 107:
                    page.Title = "Kirim Data Option";
                    uddl_data.Items.Add("Data Option");
                    break;
                case 108:
                    page.Title = "Terima Data Option";
                    uddl_data.Items.Add("Data Option");
                    break;
                // Case 111 offers four entries in a fixed order. ExecHitungSIKD and ExecExportSIKD
                // branch on an INDEX of 0 to 3, so if the page takes INDEX from this list's
                // position, reordering these Add calls changes which calculation and file number
                // each entry selects.
                case 111:
                    page.Title = "Siapkan Data SIKD";
                    ubtn_exec.Text = "Hitung";
                    uddl_data.Items.Add("Perda APBD");
                    uddl_data.Items.Add("Perda Perubahan APBD");
                    uddl_data.Items.Add("Realisasi APBD Semester 1");
                    uddl_data.Items.Add("Realisasi APBD Akhir Tahun");
                    break;
                // Case 112 is the only case that shows the format panel. It clears uddl_format
                // first so that ZIP becomes its only entry, then adds the same four uddl_data
                // entries as case 111, in the same order.
                case 112:
                    page.Title = "Kirim Data SIKD";
                    upnl_format.Visible = true;
                    uddl_format.Items.Clear();
                    uddl_format.Items.Add("ZIP");
                    uddl_data.Items.Add("Perda APBD");
                    uddl_data.Items.Add("Perda Perubahan APBD");
                    uddl_data.Items.Add("Realisasi APBD Semester 1");
                    uddl_data.Items.Add("Realisasi APBD Akhir Tahun");
                    break;
                #endregion
                #region Group 2
                // Group 2 ids set just the title and one matching entry; button text and file
                // controls are left as declared in the markup.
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
                #endregion
                #region Group 3
                // Cases whose button becomes "Kirim" hide the file label and input, because the
                // sending methods build their file name from PATHTEMP or PATHFINAL plus GetPrefix
                // rather than from an upload. Cases whose button becomes "Terima" leave both
                // visible, because the receiving methods read FILEUPLOADED.
                case 10106:
                    page.Title = "Backup Data Setup";
                    ubtn_exec.Text = "Kirim";
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    uddl_data.Items.Add("Backup Data Setup");
                    break;
                // Restore sets the button to "Terima" and, like every other Terima case here,
                // keeps the file label and input visible.
                case 10107:
                    page.Title = "Restore Data Setup";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add("Restore Data Setup");
                    break;
                // 10103 and 40130 differ only in title and entry text; both rename the button to
                // "Kirim" and hide the file controls.
                case 10103:
                    page.Title = "Kirim Data Setup";
                    ubtn_exec.Text = "Kirim";
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    uddl_data.Items.Add("Data Setup");
                    break;
                case 40130:
                    page.Title = "Kirim Data Master";
                    ubtn_exec.Text = "Kirim";
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    uddl_data.Items.Add("Data Master");
                    break;
                case 10104:
                    page.Title = "Terima Data Setup";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add("Data Setup");
                    break;
                // From here on, data sets come in Kirim/Terima pairs: the Kirim id hides the
                // upload controls and the Terima id keeps them, and both halves of a pair add the
                // same uddl_data text.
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
                // The SPM pair is split across 40103 and 40105, with the SPD receive case 40104
                // between them; the case order in the switch has no effect on matching.
                case 40103:
                    page.Title = "Kirim Data SPM";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add("Data SPM");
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
                // 40131 has its own title but adds the same "Data SP2D" entry as 40106 and 40107,
                // so the dropdown text alone does not tell these pages apart.
                case 40131:
                    page.Title = "Kirim Data SP2DMS";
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
                #endregion
                #region Group 4
                // Group 4 keeps the same Kirim/Terima pattern: sending ids hide the file controls,
                // receiving ids keep them.
                case 50119:
                    page.Title = "Kirim Data KOROLARI";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add("Data KOROLARI");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    break;
                case 50120:
                    page.Title = "Terima Data KOROLARI";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add("Data KOROLARI");
                    break;
                case 50121:
                    page.Title = "Kirim Data MEMORIAL";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add("Data MEMORIAL");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    break;
                case 50122:
                    page.Title = "Terima Data MEMORIAL";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add("Data MEMORIAL");
                    break;
                case 50123:
                    page.Title = "Kirim Data Saldo Awal";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add("Data Saldo Awal");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    break;
                case 50124:
                    page.Title = "Terima Data Saldo Awal";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add("Data Saldo Awal");
                    break;
                // 50125 is a send case with no receiving partner among these cases, matching
                // ExecTransfer, which has an exportsaldoakhir branch but no import for it.
                case 50125:
                    page.Title = "Kirim Data Saldo Akhir";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add("Data Saldo Akhir");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    break;
                // 10108 sets exactly the same title, button text and entry as 50124, so both ids
                // render identically.
                case 10108:
                    page.Title = "Terima Data Saldo Awal";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add("Data Saldo Awal");
                    break;
                #endregion
                #region Group 5
                // Group 5 cases set the button text and, in most cases, one entry, but never
                // page.Title, so the title stays whatever the page declared.
                case 30117:
                    ubtn_exec.Text = "Tarik Data RKA JKN";
                    uddl_data.Items.Add("Tarik Data RKA JKN");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    break;
                case 30118:
                    ubtn_exec.Text = "Tarik Data RBA BLUD";
                    uddl_data.Items.Add("Tarik Data RBA BLUD");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    break;
                case 40134:
                    ubtn_exec.Text = "Tarik Data SPJ JKN";
                    uddl_data.Items.Add("Tarik Data SPJ JKN");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    break;
                case 40117:
                    ubtn_exec.Text = "Tarik Data GAJI";
                    uddl_data.Items.Add("Tarik Data GAJI");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    break;
                // From this case on, ulbl_file and utxt_file are left untouched, unlike the four
                // cases above this one, which hide them.
                case 4013301:
                    ubtn_exec.Text = "Tarik Data BAST";
                    uddl_data.Items.Add("Tarik Data BAST");
                    break;
                case 4013202:
                    ubtn_exec.Text = "Tarik Data BAST Persediaan";
                    uddl_data.Items.Add("Tarik Data BAST Persediaan");
                    break;
                case 4013001:
                    ubtn_exec.Text = "Tarik Data Piutang";
                    uddl_data.Items.Add("Tarik Data Piutang");
                    break;
                case 4013002:
                    ubtn_exec.Text = "Kirim Data Piutang";
                    uddl_data.Items.Add("Kirim Data Piutang");
                    break;
                // 30119 is the only case that writes Label11 together with the button and
                // dropdown, giving all three the same text.
                case 30119:
                    ubtn_exec.Text = "Tarik Data KUA/PPAS";
                    Label11.Text = "Tarik Data KUA/PPAS";
                    uddl_data.Items.Add("Tarik Data KUA/PPAS");
                    break;
                // 30120 changes only Label11; no title, button text or dropdown entry is set, so
                // uddl_data stays empty unless the markup filled it.
                case 30120:
                    Label11.Text = "Tarik Data KUA/PPAS STAGING";
                    break;
                case 5030901:
                    ubtn_exec.Text = "Tarik Data Realisasi BLUD";
                    uddl_data.Items.Add("Tarik Data Realisasi BLUD");
                    break;
                case 5030902:
                    ubtn_exec.Text = "Tarik Data Penyusutan";
                    uddl_data.Items.Add("Tarik Data Penyusutan");
                    break;
                case 5030903:
                    ubtn_exec.Text = "Tarik Data Persediaan";
                    uddl_data.Items.Add("Tarik Data Persediaan");
                    break;
                case 5030904:
                    ubtn_exec.Text = "Tarik Data Penyisihan";
                    uddl_data.Items.Add("Tarik Data Penyisihan");
                    break;
                #endregion
            }
        }
        /// <summary>
        /// Runs the operation named by mode against the values in param. Before dispatching, it
        /// stores a download path in Session["url"], so the path is set even for modes with no
        /// branch and even if the dispatched call throws. Matching uses string.Equals, which is
        /// exact and case-sensitive, and a null mode throws NullReferenceException at the first
        /// comparison. A mode that matches no branch does nothing beyond setting the session path.
        /// </summary>
        public static void ExecTransfer(HttpContext page, string mode, Hashtable param)
        {
            // A separate table feeds GetUrlDownload so that the fixed PATH and the renamed keys
            // THN and NMUNIT are never written into param.
            Hashtable data = new Hashtable();
            // The prefix comes from the request's own "mode" value, not from the mode argument.
            // HttpRequest's indexer returns null when no such value exists, and GetPrefix then
            // throws on mode.Equals.
            data["MODE"] = page.Request["mode"];
            // GetUrlDownload casts these to string, so param must hold TAHUN and NMUNIT as strings
            // or null; any other boxed type throws InvalidCastException there.
            data["THN"] = param["TAHUN"];
            data["PATH"] = "../Temp/";
            data["NMUNIT"] = param["NMUNIT"];
            // Example: request mode "exportrka", TAHUN "T" and NMUNIT "U" give
            // "../Temp/V@LID49V6_RKA_T_U". A mode that GetPrefix does not list, such as
            // "importrka", gives "../Temp/_T_U".
            string url = GetUrlDownload(data);
            // ExecExportSIKD later replaces this value with its zip path, so in the exsikd mode
            // the later value is what remains in the session.
            page.Session["url"] = url;

            // The tarik modes pull data through the Tarik methods. None of them has a GetPrefix
            // entry, so their session path gets an empty prefix whenever the request mode matches
            // mode.
            if (mode.Equals("tarikrkajkn"))
                TarikRKAJKN(page, param);
            else if (mode.Equals("tarikrbablud"))
                TarikRBABLUD(page, param);
            else if (mode.Equals("tarikspjjkn"))
                TarikSPJJKN(page, param);
            else if (mode.Equals("tarikgaji"))
                TarikGAJI(page, param);
            else if (mode.Equals("tarikblud"))
                TarikBLUD(page, param);
            else if (mode.Equals("tarikaset"))
                TarikBAST(page, param);
            else if (mode.Equals("tarikinv"))
                TarikINV(page, param);
            else if (mode.Equals("tarikpenyusutan"))
                TarikPENYUSUTAN(page, param);
            else if (mode.Equals("tarikpersediaan"))
                TarikINVENTORY(page, param);
            else if (mode.Equals("tarikpiutang"))
                TarikPIUTANG(page, param);
            else if (mode.Equals("tarikpenyisihan"))
                TarikPENYISIHAN(page, param);
            else if (mode.Equals("tarikuappas"))
                TarikKUAPPAS(page, param);
            else if (mode.Equals("tarikuappasstaging"))
                TarikKUAPPASSTAGING(page, param);
            else if (mode.Equals("exopt"))
            {
                ExecExportOpt(page, param);
            }
            else if (mode.Equals("imopt"))
            {
                ExecImportOpt(page, param);
            }
            else if (mode.Equals("hitsikd"))
            {
                // hitsikd runs the calculation for param["INDEX"] and then the SIE export. The
                // second call takes no values from param, so the only link between them is that it
                // runs after the first returns.
                ExecHitungSIKD(page, param);
                ExecExportSIE(page, param);
            }
            else if (mode.Equals("exsikd"))
            {
                // exsikd runs the same calculation before writing the CSV and zip, so the file is
                // only built after a fresh calculation call for the same INDEX has completed.
                ExecHitungSIKD(page, param);
                ExecExportSIKD(page, param);

            }
            else if (mode.Equals("backupdm"))
            {
                // Setup backup and restore build their names from PATHTEMP and the bare prefix,
                // with no year or unit suffix.
                ExecBackupDataSetup(page, param);
            }
            else if (mode.Equals("restoredm"))
            {
                ExecRestoreDataSetup(page, param);
            }
            else if (mode.Equals("exportdm"))
            {
                // exportdm and exportdmms dispatch to separate methods whose tables are identical;
                // only the called name and the GetPrefix result differ.
                ExecExportDataMaster(page, param);
            }
            else if (mode.Equals("exportdmms"))
            {
                ExecExportDataMasterms(page, param);
            }
            else if (mode.Equals("importdm"))
            {
                // Import branches hand over the uploaded file reference stored in
                // param["FILEUPLOADED"] without changing it.
                ExecImportDataMaster(page, param);
            }
            else if (mode.Equals("exportrka"))
            {
                ExecExportRKA(page, param);
            }
            else if (mode.Equals("importrka"))
            {
                ExecImportRKA(page, param);
            }
            else if (mode.Equals("exportdpa"))
            {
                ExecExportDPA(page, param);
            }
            else if (mode.Equals("importdpa"))
            {
                ExecImportDPA(page, param);
            }
            else if (mode.Equals("exportspd"))
            {
                ExecExportSPD(page, param);
            }
            else if (mode.Equals("importspd"))
            {
                ExecImportSPD(page, param);
            }
            else if (mode.Equals("exporttbpsts"))
            {
                ExecExportTBPSTS(page, param);
            }
            else if (mode.Equals("importtbpsts"))
            {
                ExecImportTBPSTS(page, param);
            }
            else if (mode.Equals("exportbpkspj"))
            {
                ExecExportBPKSPJ(page, param);
            }
            else if (mode.Equals("importbpkspj"))
            {
                ExecImportBPKSPJ(page, param);
            }
            else if (mode.Equals("exportbkujur"))
            {
                ExecExportBKUJUR(page, param);
            }
            else if (mode.Equals("importbkujur"))
            {
                ExecImportBKUJUR(page, param);
            }
            else if (mode.Equals("exportvalidasikas"))
            {
                ExecExportVALIDASIKAS(page, param);
            }
            else if (mode.Equals("importvalidasikas"))
            {
                ExecImportVALIDASIKAS(page, param);
            }
            else if (mode.Equals("exportspm"))
            {
                ExecExportSPM(page, param);
            }
            else if (mode.Equals("importspm"))
            {
                ExecImportSPM(page, param);
            }
            else if (mode.Equals("exportsp2d"))
            {
                ExecExportSP2D(page, param);
            }
            else if (mode.Equals("exportsp2dms"))
            {
                ExecExportSP2DMS(page, param);
            }
            else if (mode.Equals("importsp2d"))
            {
                ExecImportSP2D(page, param);
            }
            else if (mode.Equals("importcsv"))
            {
                // importcsv chooses its target call from param["KODE"] rather than from the mode,
                // so this one branch serves several data sets.
                ExecImportCSV(page, param);
            }
            else if (mode.Equals("exportkorolari"))
            {
                ExecExportKOROLARI(page, param);
            }
            else if (mode.Equals("importkorolari"))
            {
                ExecImportKOROLARI(page, param);
            }
            else if (mode.Equals("exportmemorial"))
            {
                ExecExportMEMORIAL(page, param);
            }
            else if (mode.Equals("importmemorial"))
            {
                ExecImportMEMORIAL(page, param);
            }
            else if (mode.Equals("exportsaldoawal"))
            {
                ExecExportSaldoAwal(page, param);
            }
            else if (mode.Equals("importsaldoawal"))
            {
                ExecImportSaldoAwal(page, param);
            }
            else if (mode.Equals("exportsaldoakhir"))
            {
                ExecExportSaldoAkhir(page, param);
            }
            else if (mode.Equals("importsaldoawalnew"))
            {
                // importsaldoawalnew has no GetPrefix entry and shares its message texts with
                // importsaldoawal; only the called name differs.
                ExecImportSaldoAwalNew(page, param);
            }
        }

        /// <summary>
        /// Builds PATH + prefix + "_" + THN + "_" + NMUNIT, with no file extension. Every value is
        /// cast to string, so a missing key becomes null and concatenates as nothing, while a
        /// non-string value throws InvalidCastException. The export methods build NMBACKUPDB in the
        /// same shape, using PATHFINAL and TAHUN instead.
        /// </summary>
        public static string GetUrlDownload(Hashtable param)
        {
            string key = (string)param["MODE"];
            string path = (string)param["PATH"];
            string thn = (string)param["THN"];
            string unit = (string)param["NMUNIT"];
            // With THN and NMUNIT both null and mode "exportdm", the result still keeps both
            // separators: "../Temp/V@LID49V6_DM__".
            return path + GetPrefix(key) + "_" + thn + "_" + unit;
        }

        /// <summary>
        /// Returns the fixed file-name prefix for each export and backup mode listed, and an empty
        /// string for every other mode, including all import, tarik and restore modes. Comparison
        /// is exact and case-sensitive, and a null mode throws NullReferenceException. The same
        /// value feeds the session download path and the names passed to database calls, so editing
        /// one entry changes both sides together.
        /// </summary>
        public static string GetPrefix(string mode)
        {

            if (mode.Equals("exsikd"))
            {
                return "V@LID49V6_SIKD";
            }
            else if (mode.Equals("backupdm"))
            {
                // backupdm gets the bare prefix without a data-set suffix. ExecBackupDataSetup
                // appends it directly to PATHTEMP, and ExecRestoreDataSetup also uses a GetPrefix
                // result as a database name.
                return "V@LID49V6";
            }
            else if (mode.Equals("exportdm"))
            {
                return "V@LID49V6_DM";
            }
            else if (mode.Equals("exportdmms"))
            {
                // The MS variants differ from their plain counterparts only by the suffix, which
                // keeps the two output names apart in the same folder.
                return "V@LID49V6_DMMS";
            }
            else if (mode.Equals("exportrka"))
            {
                return "V@LID49V6_RKA";
            }
            else if (mode.Equals("exportdpa"))
            {
                return "V@LID49V6_DPA";
            }
            else if (mode.Equals("exportspd"))
            {
                return "V@LID49V6_SPD";
            }
            else if (mode.Equals("exporttbpsts"))
            {
                return "V@LID49V6_TBPSTS";
            }
            else if (mode.Equals("exportbpkspj"))
            {
                return "V@LID49V6_BPKSPJ";
            }
            else if (mode.Equals("exportbkujur"))
            {
                return "V@LID49V6_BKUJUR";
            }
            else if (mode.Equals("exportvalidasikas"))
            {
                return "V@LID49V6_VALIDASIKAS";
            }
            else if (mode.Equals("exportspm"))
            {
                return "V@LID49V6_SPM";
            }
            else if (mode.Equals("exportsp2d"))
            {
                return "V@LID49V6_SP2D";
            }
            else if (mode.Equals("exportsp2dms"))
            {
                return "V@LID49V6_SP2DMS";
            }
            else if (mode.Equals("exportkorolari"))
            {
                return "V@LID49V6_KOROLARI";
            }
            else if (mode.Equals("exportmemorial"))
            {
                return "V@LID49V6_MEMORIAL";
            }
            else if (mode.Equals("exportsaldoawal"))
            {
                return "V@LID49V6_SALDOAWAL";
            }
            else if (mode.Equals("exportsaldoakhir"))
            {
                return "V@LID49V6_SALDOAKHIR";
            }

            // Every mode not matched above lands here. Callers concatenate the result, so an empty
            // prefix still gives names such as PATH + "_" + year + "_" + unit rather than failing.
            return "";
        }

        /// <summary>
        /// Passes an empty menu, which only the importcsv text ever inserts.
        /// </summary>
        public static string GetMessage(int kode, string mode)
        {
            return GetMessage(kode, mode, "");
        }
        /// <summary>
        /// For each known mode, kode 1 selects the text ending in "berhasil!" and every other kode,
        /// including 0 and negative values, selects the text ending in "gagal". Modes are compared
        /// exactly and a null mode throws NullReferenceException. An unknown mode returns "Pesan
        /// tidak terdefinisi". Only importcsv uses menu, inserting it into both of its texts.
        /// </summary>
        public static string GetMessage(int kode, string mode, string menu)
        {
            // Each mode string matches at most one branch, so the order of branches does not
            // affect the result.
            if (mode.Equals("tarikspjjkn"))
            {
                if (kode == 1)
                    return "Tarik Data SPJ JKN berhasil!";
                return "Tarik Data SPJ JKN gagal";
            }
            else if (mode.Equals("tarikgaji"))
            {
                if (kode == 1)
                    return "Tarik Data GAJI berhasil!";
                return "Tarik Data GAJI gagal";
            }
            else if (mode.Equals("tarikpiutang"))
            {
                if (kode == 1)
                    return "Tarik Data Piutang berhasil!";
                return "Tarik Data Piutang gagal";
            }
            else if (mode.Equals("tarikpenyisihan"))
            {
                if (kode == 1)
                    return "Tarik Data Penyisihan berhasil!";
                return "Tarik Data Penyisihan gagal";
            }
            else if (mode.Equals("tarikrbablud"))
            {
                if (kode == 1)
                    return "Tarik Data RBA BLUD berhasil!";
                return "Tarik Data RBA BLUD gagal";
            }
            else if (mode.Equals("tarikblud"))
            {
                if (kode == 1)
                    return "Tarik Data BLUD berhasil!";
                return "Tarik Data BLUD gagal";
            }
            else if (mode.Equals("tarikpersediaan"))
            {
                if (kode == 1)
                    return "Tarik Data Persediaan berhasil!";
                return "Tarik Data Persediaan gagal";
            }
            else if (mode.Equals("tarikaset"))
            {
                if (kode == 1)
                    return "Tarik Data BAST berhasil!";
                return "Tarik Data BAST gagal";
            }
            else if (mode.Equals("tarikinv"))
            {
                if (kode == 1)
                    return "Tarik Data BAST Persediaan berhasil!";
                return "Tarik Data BAST Persediaan gagal";
            }
            else if (mode.Equals("tarikpenyusutan"))
            {
                if (kode == 1)
                    return "Tarik Data Penyusutan berhasil!";
                return "Tarik Data Penyusutan gagal";
            }
            else if (mode.Equals("tarikuappas"))
            {
                if (kode == 1)
                    return "Tarik Data KUA/PPAS berhasil!";
                return "Tarik Data KUA/PPAS gagal";
            }
            else if (mode.Equals("tarikuappasstaging"))
            {
                if (kode == 1)
                    return "Tarik Data KUA/PPAS STAGING berhasil!";
                return "Tarik Data KUA/PPAS STAGING gagal";
            }

            else if (mode.Equals("exopt"))
            {
                if (kode == 1)
                    return "Kirim data option berhasil!";
                return "Kirim data option gagal";
            }
            else if (mode.Equals("imopt"))
            {
                if (kode == 1)
                    return "Terima data option berhasil!";
                return "Terima data option gagal";
            }
            else if (mode.Equals("hitsikd"))
            {
                if (kode == 1)
                    return "Hitung data SIKD berhasil!";
                return "Hitung data SIKD gagal";
            }
            else if (mode.Equals("exsikd"))
            {
                if (kode == 1)
                    return "Kirim data SIKD berhasil!";
                return "Kirim data SIKD gagal";
            }
            else if (mode.Equals("backupdm"))
            {
                if (kode == 1)
                    return "Backup data master berhasil!";
                return "Backup data master gagal";
            }
            else if (mode.Equals("restoredm"))
            {
                // The restoredm branch returns the same texts as backupdm.
                if (kode == 1)
                    return "Backup data master berhasil!";
                return "Backup data master gagal";
            }
            else if (mode.Equals("exportdm"))
            {
                if (kode == 1)
                    return "Kirim data master berhasil!";
                return "Kirim data master gagal";
            }
            else if (mode.Equals("exportdmms"))
            {
                if (kode == 1)
                    return "Kirim data master berhasil!";
                return "Kirim data master gagal";
            }
            else if (mode.Equals("importdm"))
            {
                if (kode == 1)
                    return "Terima data master berhasil!";
                return "Terima data master gagal";
            }
            else if (mode.Equals("exportrka"))
            {
                if (kode == 1)
                    return "Kirim data RKA berhasil!";
                return "Kirim data RKA gagal";
            }
            else if (mode.Equals("importrka"))
            {
                if (kode == 1)
                    return "Terima data RKA berhasil!";
                return "Terima data RKA gagal";
            }
            else if (mode.Equals("exportdpa"))
            {
                if (kode == 1)
                    return "Kirim data DPA berhasil!";
                return "Kirim data DPA gagal";
            }
            else if (mode.Equals("importdpa"))
            {
                if (kode == 1)
                    return "Terima data DPA berhasil!";
                return "Terima data DPA gagal";
            }
            else if (mode.Equals("exportspd"))
            {
                if (kode == 1)
                    return "Kirim data SPD berhasil!";
                return "Kirim data SPD gagal";
            }
            else if (mode.Equals("importspd"))
            {
                if (kode == 1)
                    return "Terima data SPD berhasil!";
                return "Terima data SPD gagal";
            }
            else if (mode.Equals("exporttbpsts"))
            {
                if (kode == 1)
                    return "Kirim data TBPSTS berhasil!";
                return "Kirim data TBPSTS gagal";
            }
            else if (mode.Equals("importtbpsts"))
            {
                if (kode == 1)
                    return "Terima data TBPSTS berhasil!";
                return "Terima data TBPSTS gagal";
            }
            else if (mode.Equals("exportbpkspj"))
            {
                if (kode == 1)
                    return "Kirim data BPKSPJ berhasil!";
                return "Kirim data BPKSPJ gagal";
            }
            else if (mode.Equals("importbpkspj"))
            {
                if (kode == 1)
                    return "Terima data BPKSPJ berhasil!";
                return "Terima data BPKSPJ gagal";
            }
            else if (mode.Equals("exportbkujur"))
            {
                if (kode == 1)
                    return "Kirim data BKU berhasil!";
                return "Kirim data BKU gagal";
            }
            else if (mode.Equals("importbkujur"))
            {
                if (kode == 1)
                    return "Terima data BKU berhasil!";
                return "Terima data BKU gagal";
            }
            else if (mode.Equals("exportvalidasikas"))
            {
                if (kode == 1)
                    return "Kirim data VALIDASIKAS berhasil!";
                return "Kirim data VALIDASIKAS gagal";
            }
            else if (mode.Equals("importvalidasikas"))
            {
                if (kode == 1)
                    return "Terima data VALIDASIKAS berhasil!";
                return "Terima data VALIDASIKAS gagal";
            }
            else if (mode.Equals("exportspm"))
            {
                if (kode == 1)
                    return "Kirim data SPM berhasil!";
                return "Kirim data SPM gagal";
            }
            else if (mode.Equals("importspm"))
            {
                if (kode == 1)
                    return "Terima data SPM berhasil!";
                return "Terima data SPM gagal";
            }
            else if (mode.Equals("exportsp2d"))
            {
                if (kode == 1)
                    return "Kirim data SP2D berhasil!";
                return "Kirim data SP2D gagal";
            }
            else if (mode.Equals("exportsp2dms"))
            {
                if (kode == 1)
                    return "Kirim data SP2D berhasil!";
                return "Kirim data SP2D gagal";
            }
            else if (mode.Equals("importsp2d"))
            {
                if (kode == 1)
                    return "Terima data SP2D berhasil!";
                return "Terima data SP2D gagal";
            }
            else if (mode.Equals("importcsv"))
            {
                // Example: menu "X" with kode 1 gives "Terima data X berhasil!". An empty or null
                // menu leaves two spaces between "data" and "berhasil!".
                if (kode == 1)
                    return "Terima data " + menu + " berhasil!";
                return "Terima data " + menu + " gagal";
            }
            else if (mode.Equals("exportkorolari"))
            {
                if (kode == 1)
                    return "Kirim data KOROLARI berhasil!";
                return "Kirim data KOROLARI gagal";
            }
            else if (mode.Equals("importkorolari"))
            {
                if (kode == 1)
                    return "Terima data KOROLARI berhasil!";
                return "Terima data KOROLARI gagal";
            }
            else if (mode.Equals("exportmemorial"))
            {
                if (kode == 1)
                    return "Kirim data MEMORIAL berhasil!";
                return "Kirim data MEMORIAL gagal";
            }
            else if (mode.Equals("importmemorial"))
            {
                if (kode == 1)
                    return "Terima data MEMORIAL berhasil!";
                return "Terima data MEMORIAL gagal";
            }
            else if (mode.Equals("exportsaldoawal"))
            {
                if (kode == 1)
                    return "Kirim data Saldo Awal berhasil!";
                return "Kirim data Saldo Awal gagal";
            }
            else if (mode.Equals("importsaldoawal"))
            {
                if (kode == 1)
                    return "Terima data Saldo Awal berhasil!";
                return "Terima data Saldo Awal gagal";
            }
            else if (mode.Equals("exportsaldoakhir"))
            {
                if (kode == 1)
                    return "Kirim data Saldo Akhir berhasil!";
                return "Kirim data Saldo Akhir gagal";
            }
            else if (mode.Equals("importsaldoawalnew"))
            {
                if (kode == 1)
                    return "Terima data Saldo Awal berhasil!";
                return "Terima data Saldo Awal gagal";
            }
            return "Pesan tidak terdefinisi";
        }
        #endregion

        #region Tarik Data
        /// <summary>
        /// The pull methods share one shape: copy a few keys from values into a new table, renaming
        /// some to the parameter names the call expects, then pass it to
        /// BaseDataControlUI.ExecuteQuery. Here NMDBINTER becomes NMDBJKN, while UNITKEY and
        /// KDTAHAP keep their names. A key missing from values is copied as null rather than
        /// skipped, because the Hashtable indexer returns null for an absent key.
        /// </summary>
        public static void TarikRKAJKN(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBJKN"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["KDTAHAP"] = values["KDTAHAP"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETRKAJKN", data);
        }

        /// <summary>
        /// Same as TarikRKAJKN but without UNITKEY, so the call receives only the database name and
        /// KDTAHAP.
        /// </summary>
        public static void TarikRBABLUD(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBJKN"] = values["NMDBINTER"];
            data["KDTAHAP"] = values["KDTAHAP"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETRBABLUD", data);
        }

        /// <summary>
        /// BULAN is forwarded as KD_BULAN and no KDTAHAP is sent, unlike the RKA pull that uses the
        /// same NMDBJKN name.
        /// </summary>
        public static void TarikSPJJKN(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBJKN"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["KD_BULAN"] = values["BULAN"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETSPJJKN", data);
        }

        /// <summary>
        /// Renames every key it sends: KDUNIT to KDSKPD, BULAN to KD_BULAN, KDGAJI to KODEGAJI,
        /// TAHUN to KD_TAHUN and NMDBINTER to NMDBGJ. It is the only pull that selects the unit by
        /// KDUNIT rather than UNITKEY.
        /// </summary>
        public static void TarikGAJI(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["KDSKPD"] = values["KDUNIT"];
            data["KD_BULAN"] = values["BULAN"];
            data["KODEGAJI"] = values["KDGAJI"];
            data["KD_TAHUN"] = values["TAHUN"];
            data["NMDBGJ"] = values["NMDBINTER"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETGAJI", data);
        }

        /// <summary>
        /// Sends no unit key, only the database name as NMDBBLUD and TANGGAL.
        /// </summary>
        public static void TarikBLUD(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBBLUD"] = values["NMDBINTER"];
            data["TANGGAL"] = values["TANGGAL"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETBLUD", data);
        }

        /// <summary>
        /// TarikBAST and TarikPENYUSUTAN build identical tables (NMDBASET, UNITKEY, TANGGAL) and
        /// differ only in the called name.
        /// </summary>
        public static void TarikBAST(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBASET"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["TANGGAL"] = values["TANGGAL"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETBAST", data);
        }

        /// <summary>
        /// Adds TAHUN as TAHUNANG, which TarikINVENTORY does not send even though both pass the
        /// database name as NMDBINV.
        /// </summary>
        public static void TarikINV(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBINV"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["TANGGAL"] = values["TANGGAL"];
            data["TAHUNANG"] = values["TAHUN"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_GETINVBAST", data);
        }
        public static void TarikPENYUSUTAN(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBASET"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["TANGGAL"] = values["TANGGAL"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETPENYUSUTAN", data);
        }
        public static void TarikINVENTORY(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBINV"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["TANGGAL"] = values["TANGGAL"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETINV", data);
        }
        /// <summary>
        /// TarikPIUTANG and TarikPENYISIHAN send the same three keys, with the database name as
        /// NMDBMP, and differ only in the called name.
        /// </summary>
        public static void TarikPIUTANG(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBMP"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["TANGGAL"] = values["TANGGAL"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETPIUTANG", data);
        }
        /// <summary>
        /// FLAG1 and FLAG2 are forwarded unchanged; nothing in this method reads or checks their
        /// values.
        /// </summary>
        public static void TarikKUAPPAS(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBMR"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["KDTAHAP"] = values["KDTAHAP"];
            data["TAHUN"] = values["TAHUN"];
            data["FLAG1"] = values["FLAG1"];
            data["FLAG2"] = values["FLAG2"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_GETMRKEG", data);
        }
        /// <summary>
        /// The only pull that sends no database name from NMDBINTER. It also maps THNMR, not TAHUN,
        /// to NMTAHUN.
        /// </summary>
        public static void TarikKUAPPASSTAGING(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["KDTAHAP"] = values["KDTAHAP"];
            data["NMTAHUN"] = values["THNMR"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETSTAGING", data);
        }
        public static void TarikPENYISIHAN(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["NMDBMP"] = values["NMDBINTER"];
            data["UNITKEY"] = values["UNITKEY"];
            data["TANGGAL"] = values["TANGGAL"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_GETPENYISIHAN", data);
        }
        #endregion

        #region Importexport
        /// <summary>
        /// Sends only KDTAHUN and ignores every other key in values.
        /// </summary>
        public static void ExecExportOpt(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["KDTAHUN"] = values["KDTAHUN"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTKUA", data);
        }

        public static void ExecImportOpt(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["KDTAHUN"] = values["KDTAHUN"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTKUA", data);
        }

        /// <summary>
        /// Most exports build NMBACKUPDB as PATHFINAL + GetPrefix(MODE) + "_" + TAHUN + "_" +
        /// NMUNIT, the same shape GetUrlDownload gives the session path. Example: PATHFINAL "P/",
        /// MODE "exportrka", TAHUN "T" and NMUNIT "U" give "P/V@LID49V6_RKA_T_U". values["MODE"]
        /// must be a string or null for the cast; any mode outside GetPrefix's list yields an empty
        /// prefix.
        /// </summary>
        public static void ExecExportRKA(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["KDTAHAP"] = values["KDTAHAP"];
            // The object + string operator concatenates through String.Concat, so a null
            // PATHFINAL, TAHUN or NMUNIT simply drops out of the name instead of throwing.
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDRKA", data);

        }

        /// <summary>
        /// Turns the selected position values["INDEX"] into a kdtahap code and runs one of two
        /// calculations with kdlevel "3". INDEX must be a boxed int; the unboxing cast throws
        /// InvalidCastException for a long, a string or null. Positions 0 and 1 go to
        /// WSP_SIKDANGPEMDA, and every other value, including anything outside 0 to 3, goes to
        /// WSP_SIKDLRAPEMDA.
        /// </summary>
        public static void ExecHitungSIKD(HttpContext page, Hashtable values)
        {
            string kode = "";
            int kondisi = (int)values["INDEX"];

            // Mapping: 0 to "2", 1 to "4", 2 to "6", 3 to "12". Any other INDEX matches no case
            // and leaves kode as the empty string it started with.
            switch (kondisi)
            {
                case 0:
                    kode = "2";
                    break;
                case 1:
                    kode = "4";
                    break;
                case 2:
                    kode = "6";
                    break;
                case 3:
                    kode = "12";
                    break;
            }

            Hashtable data = new Hashtable();
            // These parameter keys are lowercase, while every other method in this class sends
            // upper-case keys.
            data["kdtahap"] = kode;
            data["kdlevel"] = "3";
            // Example: INDEX 1 sends kdtahap "4" to WSP_SIKDANGPEMDA; INDEX 3 sends kdtahap "12"
            // to WSP_SIKDLRAPEMDA.
            if (kondisi == 0 || kondisi == 1)
            {
                BaseDataControlUI.ExecuteQuery(page, "WSP_SIKDANGPEMDA", data);
            }
            else
            {
                BaseDataControlUI.ExecuteQuery(page, "WSP_SIKDLRAPEMDA", data);

            }

        }

        /// <summary>
        /// Ignores values and passes an empty parameter table.
        /// </summary>
        public static void ExecExportSIE(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSIE", data);
        }

        /// <summary>
        /// Writes the rows from SikdpemdaControl to a CSV in the temp folder, packs that single
        /// file into a zip with the same base name, and points Session["url"] at the zip. The base
        /// name is config cur_thang + config sikdsatker + a position number + "DT". Paths are
        /// mapped through HttpContext.Current rather than page, so this must run on a request
        /// thread. The CSV must be complete before the zip step reads it back.
        /// </summary>
        public static void ExecExportSIKD(HttpContext page, Hashtable values)
        {
            // The position number is "0" + (INDEX + 1): INDEX 0 gives "01" and INDEX 3 gives "04".
            // There is no padding logic beyond the fixed leading zero, so INDEX 9 would give
            // "010". INDEX must be a boxed int, as in ExecHitungSIKD.
            string num = "0" + ((int)values["INDEX"] + 1);
            string path = PemdaControl.GetConfigVal("cur_thang") +
                PemdaControl.GetConfigVal("sikdsatker") + num + "DT.csv";

            // MapPath resolves "..\\temp\\" relative to the current request's path, so the
            // physical folder depends on where the calling page sits.
            string fullPath = HttpContext.Current.Server.MapPath("..\\temp\\");
            string pathTemp = fullPath + path;

            try
            {
                SikdpemdaControl control = new SikdpemdaControl();
                // Every row from View("All"), the 31 names from Tahun to Nilai, and the full temp
                // path are handed together to UtilityUI.GenerateCSV.
                IList list = control.View("All");
                UtilityUI.GenerateCSV(list, pathTemp, new string[] {
                    "Tahun", "Satker", "Kdpemda", "Kddata", "Kdakun", "Uraiakun",
                    "Kdkel", "Uraikel", "Kdjns", "Uraijns", "Kdobj", "Uraiobj",
                    "Kdrinci", "Urairinci", "Kdurus", "Uraiurus", "Kdkelurus", "Uraikelurus",
                    "Kdorgan", "Uraiorgan", "Kdpgrm", "Uraipgrm", "Kdkeg", "Uraikeg",
                    "Kdfung", "Uraifung", "Kdsubfung", "Uraisubfung", "Kdsubfungdet", "Uraisubfungdet",
                    "Nilai" });
            }
            catch (Exception ex)
            {
                // A failure while reading rows or writing the CSV leaves the method here, so no
                // zip is built and Session["url"] keeps the path ExecTransfer stored.
                throw ex;
            }
            System.IO.Stream destination;
            // path2 differs from path only in its extension, so the zip sits beside the CSV in the
            // same folder.
            string path2 = PemdaControl.GetConfigVal("cur_thang") +
                PemdaControl.GetConfigVal("sikdsatker") + num + "DT.zip";

            // This is a relative path with backslashes, and it replaces the forward-slash
            // "../Temp/" path that ExecTransfer stored earlier in the same request.
            page.Session["url"] = "..\\temp\\" + path2;
            // File.Create overwrites an existing zip of the same name. The nested using statements
            // dispose the zip stream before the file stream, so the archive is finished before the
            // file is released.
            using (destination = System.IO.File.Create(
              HttpContext.Current.Server.MapPath("..\\temp\\" + path2)))
            using (ZipOutputStream zipOutput = new ZipOutputStream(destination))
            {
                // Level 9 is the highest deflate compression level SharpZipLib accepts.
                zipOutput.SetLevel(9);
                byte[] buffer = new byte[4096];

                string source = HttpContext.Current.Server.MapPath("..\\temp\\" + path);


                // Path.GetFileName keeps only the CSV's file name, so the archive holds one entry
                // with no folder path.
                ZipEntry entry = new ZipEntry(Path.GetFileName(source));

                // The entry gets the server's local time at zipping, not the CSV's last write
                // time.
                entry.DateTime = DateTime.Now;
                zipOutput.PutNextEntry(entry);
                using (FileStream file = File.OpenRead(source))
                {
                    int readBytes;
                    // Copies the CSV in 4096-byte chunks. The loop ends after the read that
                    // returns 0, and the zero-length Write for that read adds nothing.
                    do
                    {
                        readBytes = file.Read(buffer, 0, buffer.Length);
                        zipOutput.Write(buffer, 0, readBytes);
                    } while (readBytes > 0);
                }
            }
        }

        /// <summary>
        /// No ExecTransfer branch calls this. It takes the database name directly as a string and
        /// passes it as DBNAME.
        /// </summary>
        public static void ExecDropDB(HttpContext page, string dbname)
        {
            Hashtable data = new Hashtable();
            data["DBNAME"] = dbname;
            BaseDataControlUI.ExecuteQuery(page, "WSP_DROPDB", data);
        }

        /// <summary>
        /// No ExecTransfer branch calls this either. It builds the same KDTAHUN-only table as
        /// ExecExportOpt and ExecImportOpt.
        /// </summary>
        public static void ExecImportPPAS(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["KDTAHUN"] = values["KDTAHUN"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTKUA", data);
        }

        /// <summary>
        /// The backup name is PATHTEMP + GetPrefix(MODE) with no year or unit suffix, so each
        /// backup for the same mode reuses one name.
        /// </summary>
        public static void ExecBackupDataSetup(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["DBNAME"] = "";
            data["NMBACKUPDB"] = values["PATHTEMP"] + GetPrefix((string)values["MODE"]);
            BaseDataControlUI.ExecuteQuery(page, "WSP_BACKUPDB", data);

        }

        /// <summary>
        /// Makes two calls in a fixed order. The first receives the backup path and the bare prefix
        /// as RESTOREDB. The second receives that same prefix as EXIMDB together with UNITKEY, so
        /// both calls name one database, and the second runs only after the first returns.
        /// </summary>
        public static void ExecRestoreDataSetup(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["BACKUPDB"] = values["PATHTEMP"] + GetPrefix((string)values["MODE"]);
            data["RESTOREDB"] = GetPrefix((string)values["MODE"]);
            data["MDFLDFPATH"] = "";
            BaseDataControlUI.ExecuteQuery(page, "WSP_RESTOREDB", data);

            // Clearing the reused table drops BACKUPDB, RESTOREDB and MDFLDFPATH, so the second
            // call gets exactly UNITKEY and EXIMDB.
            data.Clear();
            data["UNITKEY"] = values["UNITKEY"];
            data["EXIMDB"] = GetPrefix((string)values["MODE"]);
            BaseDataControlUI.ExecuteQuery(page, "WSP_CREATEDMSKPD", data);

        }

        /// <summary>
        /// Unlike the other exports, both master-data exports use PATHTEMP and a name without year
        /// or unit.
        /// </summary>
        public static void ExecExportDataMaster(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHTEMP"] + GetPrefix((string)values["MODE"]);

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPKDMASTER", data);
        }

        /// <summary>
        /// Builds the same table as ExecExportDataMaster; only the called name and, through
        /// GetPrefix, the file prefix differ.
        /// </summary>
        public static void ExecExportDataMasterms(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHTEMP"] + GetPrefix((string)values["MODE"]);

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPKDMASTERMS", data);
        }

        /// <summary>
        /// Each import passes values["FILEUPLOADED"] unchanged as NMBACKUP, so the call receives
        /// whatever path form the upload step stored.
        /// </summary>
        public static void ExecImportDataMaster(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPDMASTER", data);
        }

        /// <summary>
        /// The RKA and DPA imports also send KDTAHAP. The KOROLARI, MEMORIAL and both saldo-awal
        /// imports send CREPL instead, and the other imports send only UNITKEY and the file.
        /// </summary>
        public static void ExecImportRKA(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["KDTAHAP"] = values["KDTAHAP"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDRKA", data);
        }

        /// <summary>
        /// The RKA, DPA and SPD exports send KDTAHAP alongside the built name. The remaining
        /// exports from PATHFINAL send only UNITKEY and NMBACKUPDB.
        /// </summary>
        public static void ExecExportDPA(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["KDTAHAP"] = values["KDTAHAP"];
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDDPA", data);
        }

        public static void ExecImportDPA(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["KDTAHAP"] = values["KDTAHAP"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDDPA", data);
        }

        public static void ExecExportSPD(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["KDTAHAP"] = values["KDTAHAP"];
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTPPKDSPD", data);
        }

        /// <summary>
        /// The SPD import sends no KDTAHAP, even though ExecExportSPD does.
        /// </summary>
        public static void ExecImportSPD(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPDSPD", data);
        }

        public static void ExecExportTBPSTS(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDTBPSTS", data);
        }

        public static void ExecImportTBPSTS(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();

            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPDTBPSTS", data);
        }

        public static void ExecExportBPKSPJ(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDBPKSPJ", data);
        }

        public static void ExecImportBPKSPJ(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();

            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPDBPKSPJ", data);
        }

        /// <summary>
        /// The BKUJUR export uses GetPrefix("exportbkujur"), while its GetMessage texts name the
        /// data set BKU.
        /// </summary>
        public static void ExecExportBKUJUR(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDBKUJUR", data);
        }

        public static void ExecImportBKUJUR(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDBKUJUR", data);
        }

        public static void ExecExportVALIDASIKAS(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTVALIDASIKAS", data);
        }
        public static void ExecImportVALIDASIKAS(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTVALIDASIKAS", data);
        }


        public static void ExecExportSPM(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDSPM", data);
        }

        public static void ExecImportSPM(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();

            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDSPM", data);
        }

        /// <summary>
        /// Both SP2D export variants have a single receiving counterpart, ExecImportSP2D; no SP2DMS
        /// import is dispatched by ExecTransfer.
        /// </summary>
        public static void ExecExportSP2D(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDSP2D", data);
        }

        public static void ExecExportSP2DMS(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSKPDSP2DMS", data);
        }

        public static void ExecImportSP2D(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();

            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSKPKDSP2D", data);
        }

        /// <summary>
        /// Chooses the call by appending values["KODE"] to "WSP_IMPORT". For example, KODE "X"
        /// calls WSP_IMPORTX, and a null KODE yields plain "WSP_IMPORT". The uploaded file goes as
        /// NMBACKUP, and MODE tells the call whether the name looks like a text file. KODE and
        /// FILEUPLOADED must be strings or null for the casts.
        /// </summary>
        public static void ExecImportCSV(HttpContext page, Hashtable values)
        {
            string kode = (string)values["KODE"];

            string source = (string)values["FILEUPLOADED"];
            Hashtable data = new Hashtable();
            data["NMBACKUP"] = source;
            // The test is a case-sensitive substring search anywhere in the name. "a.csv" and
            // "a.txt.zip" give "1", while "A.CSV" gives "0". A null FILEUPLOADED throws
            // NullReferenceException here.
            data["MODE"] = source.Contains(".txt") || source.Contains(".csv") ? "1" : "0";
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORT" + kode, data);
        }
        public static void ExecExportKOROLARI(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTKOROLARI", data);
        }

        /// <summary>
        /// CREPL is forwarded unchanged. The KOROLARI, MEMORIAL and both saldo-awal imports are the
        /// only calls that receive it.
        /// </summary>
        public static void ExecImportKOROLARI(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["CREPL"] = values["CREPL"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTKOROLARI", data);
        }

        public static void ExecExportMEMORIAL(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTMEMORIAL", data);
        }

        public static void ExecImportMEMORIAL(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["CREPL"] = values["CREPL"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTMEMORIAL", data);
        }
        
        /// <summary>
        /// Uses the shared PATHFINAL + prefix + year + unit name with the SALDOAWAL prefix.
        /// </summary>
        public static void ExecExportSaldoAwal(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSALDOAWAL", data);
        }

        public static void ExecImportSaldoAwal(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["CREPL"] = values["CREPL"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSALDOAWAL", data);
        }

        /// <summary>
        /// Saldo akhir has only this export; ExecTransfer has no import branch for it.
        /// </summary>
        public static void ExecExportSaldoAkhir(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["NMBACKUPDB"] = values["PATHFINAL"] + GetPrefix((string)values["MODE"]) + "_" +
                values["TAHUN"] + "_" + values["NMUNIT"];

            BaseDataControlUI.ExecuteQuery(page, "WSP_EXPORTSALDOAKHIR", data);
        }

        /// <summary>
        /// Builds the same table as ExecImportSaldoAwal; only the called name differs.
        /// </summary>
        public static void ExecImportSaldoAwalNew(HttpContext page, Hashtable values)
        {
            Hashtable data = new Hashtable();
            data["UNITKEY"] = values["UNITKEY"];
            data["CREPL"] = values["CREPL"];
            data["NMBACKUP"] = values["FILEUPLOADED"];
            BaseDataControlUI.ExecuteQuery(page, "WSP_IMPORTSALDOAWALNEW", data);
        }
        #endregion


    }
}
