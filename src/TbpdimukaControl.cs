/*
 * Reuses the TBP control and its "Tbp" mapping, changing only the page titles and the entry form.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;
using Talteno.Valid49.BO;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class TbpdimukaControl : TbpControl
    {
        public TbpdimukaControl()
        {
            XMLName = "Tbp";
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitlePage = "Penerimaan - Dibayar Dimuka";
            prop.TitleList = "Penerimaan - Dibayar Dimuka";

            return prop;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            long id = Int64.Parse(GetAdapter().Request["id"]);
            // && binds tighter than ||, so a super user may always edit; anyone else needs draft
            // mode and a Tglvalid that IsSah rejects. A super user in final mode gets true, while
            // a normal user with a validated Tglvalid gets false.
            bool allowedit = TbpControl.ModeDraft(this) && (!CommonMethods.IsSah(Tglvalid)) || base.AllowSuperUser;
            // The number box is enabled only when GetFormatNoTBP returns an empty string.
            bool enableEditNoTBP = GetFormatNoTBP().Equals("");
            HashTableofParameterRow row = new HashTableofParameterRow();

            // Jenis Bukti choices come from StattrsControl's "Tbpdimuka" list; the field cannot be
            // edited but refreshes the form.
            row.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Tbpdimuka"), "Kdstatus=Lblstatus", 0)
                .SetEditable(false).SetAllowRefresh(true));
            row.Add(new ParameterRowTextBox(page, this, "Notbp=Nomor", false, 0)
                .SetEnable(enableEditNoTBP));

            // Changing the date refreshes the form only when Mode is 1.
            if (this.Mode == 1)
            {
                row.Add(new ParameterRowDate("Tgltbp=Tanggal", this, allowedit)
                .SetAllowRefresh(true));
            }
            else
            {
                row.Add(new ParameterRowDate("Tgltbp=Tanggal", this, allowedit));
            }

            row.Add(new ParameterRowTextBox(page, this, "Penyetor", allowedit, 0));
            row.Add(new ParameterRowMemo(page, this, "Alamat", allowedit, 0)
                .SetAllowEmpty(true));
            row.Add(new ParameterRowMemo(page, this, "Uraitbp=Uraian", allowedit, 0)
                .SetAllowEmpty(true));

            // The validation date is shown only in final mode.
            if (TbpControl.ModeFinal(this))
            {
                row.Add(new ParameterRowDate("Tglvalid=Tanggal Sah", this));
	        }
            
            return row;
        }
    }
}
