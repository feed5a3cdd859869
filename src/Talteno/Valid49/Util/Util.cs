/*
 * Decides which site-map menu items are enabled, using session values, the parsed "opsi" setting
 * and each node's roles and resource key. SetFilterMenuItem is called per menu item and reads the
 * session keys KDTAHAP, otor and MENU, so those must be set before the menu binds. It takes a
 * numeric code from the node key, grants access through the otor list or an ALL role, narrows by
 * stage, then narrows the listed codes by bits of Mode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.Util
{
    public class Option
    {
        public const int MODE_NORMAL = 0;
        public const int MODE_UP_BTL = 1;
        public const int MODE_RKA_NA = 2;
        public const int MODE_SUBKEGIATAN = 4;
        public const int MODE_SUBUNIT_BTL = 8;
        public const int MODE_JKN = 3;

        public const int OVIEW = 1;
        public const int OSELECT = 2;
        public const int OPAGEMODE_LIST = 1;
        public const int OPAGEMODE_SEARCH = 2;
        public const int OPAGEMODE_STACK = 4;
        public const int OPAGESTATE_NEW = 8;
        public const int OPAGESTATE_NEW_GRIS = 16;
        public const int OPAGESTATE_OLD_GRIS = 32;
        public const int OENTRYSTYLE_SINGLE = 1;

        /// <summary>The bits of Mode that say which office runs the application.</summary>
        public static class AppMode
        {
            public const int SKPKD = 16;
        }

        /// <summary>
        /// Re-read and parsed on every access, so a missing or non-numeric "opsi" value throws
        /// here.
        /// </summary>
        public static int Mode
        {
            get
            {
                return int.Parse(WebsetControl.GetValset(HttpContext.Current, "opsi"));
            }
        }

        public static void SetFilterMenuItem(Page page, MenuItem Node)
        {
            // When KDTAHAP is even, the item with id 303 is relabelled as APBD; only its text
            // changes, not its access.
            if ((int.Parse(page.Session["KDTAHAP"].ToString()) % 2 == 0) &&(((SiteMapNode)Node.DataItem).Url.Contains("Default.aspx?id=303")))
            {
                Node.Text = "APBD";
                Node.ToolTip = "Pencatatan APBD";
            }

            string KDTAHAP = (string)page.Session["KDTAHAP"];
            ArrayList otor = (ArrayList)page.Session["otor"];
            long KODETU;

            try
            {
                string strid = ((SiteMapNode)Node.DataItem).Key;
                // For example, the key "Default.aspx?id=30307&x=1" splits on '=' into three parts,
                // and the second part, "30307&x", is cut at '&' to give 30307. A key without '='
                // or with a non-numeric code falls through to 0.
                string[] id = strid.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                strid = id[1];
                if (strid.IndexOf('&') >= 0)
                {
                    strid = id[1].Remove(id[1].IndexOf('&'));
                }
                KODETU = long.Parse(strid);
            }
            catch (Exception)
            {
                KODETU = 0;
            }

            bool AllowShowAPBD = false;

            // A DEV-role item stays off unless it also carries the ALL role, which enables a node
            // whatever otor holds.
            AllowShowAPBD = otor.Contains(KODETU)
                    && !(((SiteMapNode)Node.DataItem).Roles.Contains("DEV"));
            Node.Enabled = AllowShowAPBD
                || ((SiteMapNode)Node.DataItem).Roles.Contains("ALL");

            try
            {
                string tmpStrRole = page.Session["MENU"].ToString();

                // A resource key such as "1-3" keeps the node enabled only when KDTAHAP is "1" or
                // "3". An empty key leaves it unchanged, and any exception, such as a missing MENU
                // entry, skips this stage check.
                string[] tmpRole = ((SiteMapNode)Node.DataItem).ResourceKey.Trim().Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (tmpRole.Length > 0)
                {
                    ArrayList tmpArrRole = new ArrayList(tmpRole);
                    Node.Enabled = Node.Enabled
                        && (!(tmpArrRole.IndexOf(KDTAHAP) == -1));
                }
            }
            catch (Exception)
            {
            }

            #region "Spesial Case"
            // Codes that are not listed return with Enabled as already set. For the listed codes,
            // the Mode test can only turn a node off, never on.
            switch (KODETU)
            {
                default:
                    return;
                case 41402L:
                case 50202L:
                case 50406L:
                case 4050108L:
                case 4050208L:
                case 4070102L:
                case 4100110L:
                case 4100210L:
                case 4150108L:
                case 4150208L:
                case 4160108L:
                case 4160208L:
                case 4170102L:
                case 413080101L:
                case 413080201L:
                    Node.Enabled &= ((Mode & 1) == 1);
                    break;
                case 4050106L:
                case 4050206L:
                    Node.Enabled &= ((Mode & 4) == 4);
                    break;
                case 30307L:
                case 30308L:
                case 3050103L:
                    Node.Enabled &= ((Mode & 2) == 2);
                    break;
                case 302077L:
                case 302078L:
                case 3600104L:
                    Node.Enabled &= ((Mode & 8) == 8);
                    break;
                case 413080104L:
                case 413080204L:
                case 413080301L:
                    // Both the 1 bit and the 2 bit must be set here. For example, Mode 5 passes
                    // the 1 and 4 tests but fails this test and the 2 test.
                    Node.Enabled &= ((Mode & 3) == 3);
                    break;
            }
            #endregion
        }
    }

    public class Message
    {
        public const string MSG_ERR_CONNECT_DB_MASTER = "Koneksi database master gagal!";
        public const string MSG_ERR_0_USER_IN_DB_MASTER = "Tidak ada user yang terdefinisi!";
    }
}
