/*
 * Entry page for the receipt variant without an SKP. It keeps every rule of TbpControl, reuses its
 * "Tbp" XML name and changes only the titles and the entry rows.
 */
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System;
using System.Web;
using System.Web.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class TbpnonskpControl : TbpControl
    {
        public TbpnonskpControl()
        {
            // Uses the same "Tbp" XML name as its siblings, so it shares their statement
            // definitions.
            XMLName = "Tbp";
        }

        /// <summary>
        /// Keeps every base property and replaces only the two titles.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Penerimaan - Tanpa Penetapan";
            prop.TitleList = "Penerimaan - Tanpa Penetapan";
            return prop;
        }

        /// <summary>
        /// Same rows and enable rules as the base GetEntries, but the status list always comes from
        /// "Tbpnonskp" and refreshes on change whatever the id.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            long id = long.Parse(GetAdapter().Request["id"]);
            bool enable = (ModeDraft(this) && !CommonMethods.IsSah(Tglvalid)) || AllowSuperUser;
            bool autonumber = GetFormatNoTBP().Equals("");
            HashTableofParameterRow prows = new HashTableofParameterRow();
            prows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12,
                StattrsControl.GetList("Tbpnonskp"), "Kdstatus=Lblstatus", 0)
                .SetEditable(false).SetAllowRefresh(true));
            prows.Add(new ParameterRowTextBox(page, this, "Notbp=Nomor", false, 0).SetEnable(autonumber));
            if (Mode == 1)
            {
                prows.Add(new ParameterRowDate("Tgltbp=Tanggal", this, enable).SetAllowRefresh(true));
            }
            else
            {
                prows.Add(new ParameterRowDate("Tgltbp=Tanggal", this, enable));
            }

            prows.Add(new ParameterRowTextBox(page, this, "Penyetor", enable, 0));
            prows.Add(new ParameterRowMemo(page, this, "Alamat", enable, 0).SetAllowEmpty(true));
            prows.Add(new ParameterRowMemo(page, this, "Uraitbp=Uraian", enable, 0).SetAllowEmpty(true));
            if (ModeFinal(this))
            {
                prows.Add(new ParameterRowDate("Tglvalid=Tanggal Sah", this));
            }
            return prows;
        }

    }
}
