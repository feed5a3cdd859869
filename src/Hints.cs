/*
 * Produces the hint text for one control id on a list page. GetHint builds a fresh Hashtable on
 * every call, mapping control ids to texts. Several of the texts are built from the list title,
 * filter title and link titles that it reads from the data control's properties. It then looks up
 * the requested id. Ids missing from the table fall back to the control's type name with "Control"
 * removed, a dot, and the id. The constants are menu id strings that callers pass to switch on the
 * extra account label and total hints.
 */
using System;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

/// <summary>
/// Hint texts for the controls of a list page.
/// </summary>
public class Hints
{
    /// <summary>
    /// Menu id strings for the strmenuid argument. Only an exact "11" (RKA) is compared in GetHint.
    /// </summary>
    public const string RKA = "11";
    public const string RKADET = "21";
    public const string DPA = "12";
    public const string DPADET = "22";

    /// <summary>
    /// Passes an empty menu id, which GetHint turns into 0, so the account label and total hints
    /// are left out.
    /// </summary>
    public static string GetHint(IDataControl dc, string id)
    {
        return GetHint(dc, id, "");
    }

    public static string GetHint(IDataControl dc, string id, string strmenuid)
    {
        // An empty string maps to 0. Any other value must parse as a long, or long.Parse throws.
        // For example, "30302" becomes 30302.
        long menuid = strmenuid == "" ? 0L : long.Parse(strmenuid);
        // dc must implement IDataControlUI and return ViewListProperties from GetProperties,
        // otherwise these casts throw.
        string titleList = ((ViewListProperties)((IDataControlUI)dc).GetProperties()).TitleList;
        string titleFilter = ((ViewListProperties)((IDataControlUI)dc).GetProperties()).TitleFilter;
        string[] titleLinks = ((ViewListProperties)((IDataControlUI)dc).GetProperties()).TitleLinks;

        // Hashtable.Add throws on a duplicate key, so each id may be added only once; every key
        // added below is distinct.
        Hashtable hints = new Hashtable();
        hints.Add("Kddana", "Masukkan kode jenis dana!");
        hints.Add("Nmdana", "Masukkan uraian jenis dana!");
        // The string test is separate because "11" parses to 11, which lies outside the numeric
        // range 30301 to 30304 inclusive.
        if (strmenuid.Equals(RKA) || (menuid >= 30301L && menuid <= 30304L))
        {
            hints.Add("ulbl_LabelVal1", "Klik kode rekening untuk menampilkan rincian!");
            hints.Add("ulbl_LabelVal2", "Uraian Rekening");
            hints.Add("ulbl_LabelVal3", "Nilai RKA pada anggaran semula!");
            hints.Add("ulbl_LabelVal4", "Nilai RKA pada perubahan anggaran!");
            hints.Add("ulbl_SubTotal2", "Total jumlah dalam 1 halaman");
            hints.Add("ulbl_GrandTotal2", "Total jumlah seluruh data");
            hints.Add("ulbl_SubTotal3", "Total jumlah RKA anggaran semula dalam 1 halaman");
            hints.Add("ulbl_GrandTotal3", "Total jumlah seluruh data RKA anggaran semula");
            hints.Add("ulbl_SubTotal4", "Total jumlah RKA anggaran perubahan dalam 1 halaman");
            hints.Add("ulbl_GrandTotal4", "Total jumlah seluruh data RKA anggaran perubahan");
        }
        hints.Add("ubtn_Delete", "Ceklist data yang akan dihapus, lalu tekan tombol ini untuk menghapus!");
        hints.Add("upnl_help", "Panel Bantuan " + titleList);
        hints.Add("upnl_find", "Panel Pencarian");
        hints.Add("utxt_value", "Isikan nilai dari kolom pencarian!");
        hints.Add("uddl_field", "Pilih kolom pencarian!");
        hints.Add("uimg_help", "Klik di sini untuk menampilkan bantuan!");
        hints.Add("ubtn_Find", "Klik tombol ini untuk mencari data " + titleList + "!");
        hints.Add("ubtn_Find2", "Klik tombol ini untuk mencari data " + titleList + "!");
        hints.Add("ubtn_Add", "Klik tombol ini untuk menambah data " + titleList + "!");
        hints.Add("ubtn_Add2", "Klik tombol ini untuk menambah data " + titleList + "!");
        // Each link button gets a hint only if titleLinks has an entry at its index. With two link
        // titles, only ubtn_Neraca and ubtn_Pendapatan get hints.
        if (titleLinks.Length > 0)
        {
            hints.Add("ubtn_Neraca", "Klik tombol ini untuk menampilkan " + titleLinks[0] + "!");
        }
        if (titleLinks.Length > 1)
        {
            hints.Add("ubtn_Pendapatan", "Klik tombol ini untuk menampilkan " + titleLinks[1] + "!");
        }
        if (titleLinks.Length > 2)
        {
            hints.Add("ubtn_Belanja", "Klik tombol ini untuk menampilkan " + titleLinks[2] + "!");
        }
        if (titleLinks.Length > 3)
        {
            hints.Add("ubtn_Pembiayaan", "Klik tombol ini untuk menampilkan " + titleLinks[3] + "!");
        }
        hints.Add("ugrv_form", "Isikan " + titleFilter + "!");
        hints.Add("upnl_form_filter", "Panel filter " + titleFilter);
        hints.Add("ulbl_title_filter", "Filter " + titleFilter);
        hints.Add("pnl_list_detil", "Panel " + titleList);
        hints.Add("ugrv_list", "Data " + titleList);

        // The indexer returns null for a missing key, which selects the fallback. For example, id
        // "ubtn_Save" on a RaskdControl gives "Raskd.ubtn_Save".
        string hint = (string)hints[id];
        if (hint == null)
        {
            hint = dc.GetType().Name.Replace("Control", "") + "." + id;
        }
        return hint;
    }
}
