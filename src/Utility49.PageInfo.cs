using System;
using System.Web;

public partial class Utility49
{
    public const int PageEntryMode21 = 21;
    public const int PageEntryMode22 = 22;
    public const int GridEntryMode14 = 14;

    /// <summary>
    /// Puts the menu being run and its title in the session, and, when asked, checks first that
    /// the books of that menu balance.
    /// </summary>
    public static void ProcessInfo(HttpContext page, String id, bool cekBalance, bool showTitle)
    {
        page.Session["id"] = id;
        if (showTitle)
            page.Session["title"] = Talteno.Valid49.Util.MenuID.GetTitle(id);
        if (cekBalance)
            CekBalance(page, long.Parse(id));
    }
}
