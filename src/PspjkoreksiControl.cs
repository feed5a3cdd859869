/*
 * A PspjControl variant under the "Pspj" XML name whose GetEntries builds the entry rows. Final
 * mode puts Nosah and Tglsah first. Then come a fixed Kdstatus dropdown from the "Spjkoreksi"
 * list, the Nospj box, the dates and Keterangan.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class PspjkoreksiControl : PspjControl, IDataControlUIEntry
    {
        public PspjkoreksiControl()
            : base()
        {
            XMLName = "Pspj";
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            bool draftsah = true;
            // True when the record is in draft mode and Tglsah does not pass CommonMethods.IsSah,
            // or when AllowSuperUser is set. It is the last argument of the Tglspj, Keterangan and
            // Tglbuku rows.
            draftsah = (ModeDraft(this) && !CommonMethods.IsSah(this.Tglsah)) || AllowSuperUser;
            // The Nospj box is enabled only when GetFormatNoSPJ returns an empty string.
            bool format = GetFormatNoSPJ().Equals("");
            HashTableofParameterRow hash = new HashTableofParameterRow();
            if (ModeFinal(this))
            {
                hash.Add(new ParameterRowTextBox(page, this, "Nosah=No Pengesahaan", true, 50));
                hash.Add(new ParameterRowDate("Tglsah=Tanggal Sah", this));
            }
            // The dropdown is not editable but is marked to refresh, and is preset to the current
            // Kdstatus.
            hash.Add(new ParameterRow("Kdstatus=Jenis Bukti", ControlType.DropDownList, StattrsControl.GetList("Spjkoreksi"), "Kdstatus=Lblstatus", 0)
                                .SetEditable(false).SetAllowRefresh(true).SetValue(this.Kdstatus));
            hash.Add(new ParameterRowTextBox(page, this, "Nospj=Nomor", false, 0).SetEnable(format));
            if (this.Mode == 1)// new
            {
                // Only for a new record is the Tglspj row marked to refresh.
                hash.Add(new ParameterRowDate("Tglspj=Tanggal SPJ", this, draftsah).SetAllowRefresh(true));
            }
            else
            {
                hash.Add(new ParameterRowDate("Tglspj=Tanggal SPJ", this, draftsah));
            }
            hash.Add(new ParameterRowMemo(page, this, "Keterangan", draftsah));
            hash.Add(new ParameterRowDate("Tglbuku=Tanggal Buku", this, draftsah));
            return (hash);
        }
    }
}
