/*
 * Provides shared helpers for checking that detail rows balance and for building formatted
 * document numbers. CekBalance picks a detail list by menu id, sums its Debet and Kredit values by
 * reflection, and reports the result through the session, the master page menu and the ENABLE_MENU
 * field. SetFormatNomor reads and writes data-control properties by name. It fills a bracketed
 * format template with a sequence number, unit code, treasurer label, status label and date parts.
 * It also writes the shared _cBend field while it runs.
 */
using System;
using System.Collections;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using System.Web.UI;

public partial class Utility49
{
    #region nama class assembly dan nama method

    public static string GetAssemblyClassName(string fullasname)
    {
        // Needs at least two comma-separated parts, and any space after the comma is kept. For
        // example, "A.B, Asm, Version=x" gives "A.B, Asm".
        string[] arr = fullasname.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        return arr[0] + "," + arr[1];
    }

    #endregion

    #region Auto Number

    /// <summary>
    /// The id selects the detail list whose rows must balance, and the check is then delegated to
    /// the overload below.
    /// </summary>
    public static Exception CekBalance(HttpContext page, long id)
    {
        IList list = null;
        switch (id)
        {
            case 50301://RMK | UraianBarang | Bukti-Mutasi
                list = RbmdetControl.ViewAll();
                break;
            case 5030201://SP | Kegiatan | Bkrkk
                list = BkrkkdetControl.ViewAll();
                break;
            case 5030202://SP | Kegiatan | Bkrkm
                list = BkrkmdetControl.ViewAll();
                break;
            case 5030203://SP | Kegiatan | Blnspj
                list = BkspjdetControl.ViewAll();
                break;
            case 5030204://SP | Output | BKU
                list = BkbmdetControl.ViewAll();
                break;
        }

        return CekBalance(page, id, list);
    }

    /// <summary>
    /// Returns an exception rather than throwing it, so the caller decides how to report an
    /// unbalanced list; a null result means the list balanced.
    /// </summary>
    public static Exception CekBalance(HttpContext page, long id, IList list)
    {
        decimal debet = 0;
        decimal kredit = 0;
        // Each row must expose decimal properties named Debet and Kredit. For example, rows (100,
        // 0) and (0, 100) give debet 100 and kredit 100, so the list balances.
        for (int i = 0; i < list.Count; i++)
        {
            //di list field debet/kredit belum bankir,
            //maka perlu diconvert disini
            debet += (decimal)list[i].GetType().GetProperty("Debet").GetValue(list[i], null);
            kredit += (decimal)list[i].GetType().GetProperty("Kredit").GetValue(list[i], null);
        }

        if (debet == kredit)
        {
            // Balanced data clears the session message and re-enables Menu1 on the master page
            // when the handler has one.
            ENABLE_MENU = true;

            page.Session["message"] = "";
            if (((Page)page.CurrentHandler).Master != null)
                ((System.Web.UI.WebControls.Menu)((Page)page.CurrentHandler).Master.FindControl("Menu1")).Enabled = ENABLE_MENU;

            return null;//pengkondisian valid
        }

        ENABLE_MENU = false;

        string str =
            "Data tidak balance, cek menu " +
            Talteno.Valid49.Util.MenuID.GetTitle(id.ToString()) + ", id = " + id + "!";

        // The message is also left in the session so the page can show it.
        page.Session["message"] = str;
        string par1 = page.Request["id"] == null ? "0" : page.Request["id"];
        long.Parse(par1);

        return new Exception(str);
    }
    #endregion

    public static bool IsSah(DateTime tglvalid)
    {
        return tglvalid != default(DateTime);
    }    

    public static string SetFormatNomor(string format, string field, IDataControlUI dc, DateTime tgl)
    {
        return SetFormatNomor(format, field, dc, tgl, true);
    }

    public static string SetFormatNomor(string format, string field, IDataControlUI dc, DateTime tgl, bool editno)
    {
        #region init

        // Only a new record in Add mode gets a generated number; in any other mode the stored
        // number is returned trimmed and unchanged.
        string nonew = ((string)dc.GetType().GetProperty(field).GetValue(dc, null)).Trim();
        if (((BaseDataControl)dc).Mode != BaseDataControl.StatMode.Add) return nonew;

        string no = nonew;
        string[] arrno = no.Split(new string[] { "/", "-" }, StringSplitOptions.RemoveEmptyEntries);

        DateTime dt = tgl == default(DateTime) ? DateTime.Now : tgl;

        string str = format;
        string[] arrnofmt = format.Split(new string[] { "/", "-" }, StringSplitOptions.RemoveEmptyEntries);

        // The first template segment is the counter placeholder, and its length sets the counter
        // width. For example, "[00000]/[SKPD]/[YYYY]" gives strkey "00000" and key 5.
        string strkey = arrnofmt[0].Replace("[", "").Replace("]", "");
        int key = strkey.Length;
        
        // The field is cleared before the counter lookup.
        dc.GetType().GetProperty(field).SetValue(dc, "", null);
        string auto = "";
        if (format.Contains("[BEND]"))
            auto = BaseDataControlUIEntry.GetNoUrut(dc, field, key, field);
        else
        {
            try
            {
                // The lookup is tried first with the field name plus "1", and it falls back to the
                // plain field name if that throws.
                auto = BaseDataControlUIEntry.GetNoUrut(dc, field, key, field + "1");//forced generate
            }
            catch (Exception)
            {
                auto = BaseDataControlUIEntry.GetNoUrut(dc, field, key, field);
            }
        }

        string kdunit = ((string)dc.GetType().GetProperty("Kdunit").GetValue(dc, null)).Trim();
        string lblstatus = "";
        string kdunitstatus = "";
        // Status and treasurer lookups are optional: if a property or lookup fails, the matching
        // placeholder becomes empty.
        try
        {
            kdunitstatus = ((string)dc.GetType().GetProperty("Kdstatus").GetValue(dc, null)).Trim();
            lblstatus = StattrsControl.GetLblstatus(kdunitstatus);
        }
        catch (Exception) { /*no process*/ }

        string lblpptk = "";
        try
        {
            string keybend = ((string)dc.GetType().GetProperty("Keybend").GetValue(dc, null)).Trim();
            _cBend.Keybend = keybend;
            ((BaseDataControl)_cBend).Load("PK");
            lblpptk = _cBend.Jab_bend;
        }
        catch (Exception) { /*no process*/ }

        try
        {
            // A trailing dot on the unit code is dropped, so "1.01." becomes "1.01".
            if (kdunit.Substring(kdunit.Length - 1) == ".")
                kdunit = kdunit.Substring(0, kdunit.Length - 1);
        }
        catch (Exception) { }

        int intmonth = dt.Month;
        int intraw = UtilityUI.GetTriwulan(intmonth);

        // When editno is false, the first segment of the existing number is kept if there is one,
        // and the new counter is used otherwise.
        if (editno)
            str = str.Replace("[" + strkey + "]", auto);
        else
            str = str.Replace("[" + strkey + "]", arrno.Length > 0 ? arrno[0] : auto);

        str = str.Replace("[SKPD]", kdunit);
        str = str.Replace("[BEND]", lblpptk);
        str = str.Replace("[YYYY]", dt.ToString("yyyy"));
        str = str.Replace("[YY]", dt.ToString("yy"));
        str = str.Replace("[M]", dt.ToString("M"));
        str = str.Replace("[MM]", dt.ToString("MM"));
        str = str.Replace("[MMM]", dt.ToString("MMM"));
        str = str.Replace("[MMMM]", dt.ToString("MMMM"));
        str = str.Replace("[JENIS]", lblstatus);
        // The quarter becomes a Roman numeral, and any value other than 1, 2 or 3 becomes "IV".
        str = str.Replace("[TRW]", (intraw == 1 ? "I" : (intraw == 2 ? "II" : (
            intraw == 3 ? "III" : "IV"))));

        return str;

        #endregion
    }
}
