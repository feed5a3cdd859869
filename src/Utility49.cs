/*
 * Holds shared constants and session-based helpers: a key read from the pemda object kept in
 * session, a group check on the logged-in user, and ProcessInfo overloads that forward to a
 * four-argument form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Security.Cryptography;
using CoreNET.Common.UI;
using System.Data.OleDb;
using System.Web.Configuration;
using ICSharpCode.SharpZipLib.Zip;
using CoreNET.Common.BO;
using System.Runtime.InteropServices;

    public partial class Utility49
    {
        public const String VERSI = "1.0";
        public const Boolean PASSWORD_FROM_WEBCONFIG = false;
        public const String PREFIX_DB = "V@LID49V6";
        public const String FILE_SBT = "~\\log.sbt";
        public const String FILE_CPUID = "~\\pemidList.lst";
        public const String SESSION_PEMDAID = "pemdaid";
        public const String CPUID_PEMDA = "pemdaid";
        public const String SESSION_CURRENT_UNIT = "curunit";
        /// <summary>
        /// Reads Initpwd from the SoftwareBit2 stored under "SAVE_PEMDA", so that session entry
        /// must be set before Key is read.
        /// </summary>
        public static String Key
        {
            get
            {
                SoftwareBit2 swbit = (SoftwareBit2)HttpContext.Current.Session["SAVE_PEMDA"];
                return swbit.Initpwd;
            }
        }
        public static Boolean IsStandarGroup(HttpContext page)
        {
            AppuserControl usercontrol = (AppuserControl)page.Session["DataUser"];
            // Underscores are removed before parsing, so "_95" gives 95; a non-numeric group id
            // makes Int32.Parse throw.
            int grp = Int32.Parse(usercontrol.Groupid.Trim().Replace("_", ""));
            // Group 1 and groups 90 and above count as non-standard: "12" returns true, "95"
            // returns false.
            return (usercontrol.Groupid.Replace("_", "").Trim() == "1" || grp >= 90 ? false : true);
        }

        public static void ProcessInfo(HttpContext page)
        {
            // Takes the id from the request and passes both flags false.
            String id = page.Request["id"];
            ProcessInfo(page, id, false, false);
        }

        public static void ProcessInfo(HttpContext page, String id)
        {
            // Unlike the request-based overload, passes the caller's id with the second flag true.
            ProcessInfo(page, id, false, true);
        }
    }
