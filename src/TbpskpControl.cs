/*
 * Entry page for the receipt variant tied to an SKP. It adds an SKP lookup row and a "Nomor SKP"
 * column, and its delete removes SkptbpControl detail rows before the main row. All other
 * behaviour comes from TbpControl through the shared "Tbp" XML name.
 */
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class TbpskpControl : TbpControl
    {
        public TbpskpControl()
        {
            XMLName = "Tbp";
        }

        /// <summary>
        /// The Nomor SKP column is added before Tglvalid, whose header becomes "Tanggal BKU" for id
        /// 4091001 and "Tanggal Sah" otherwise. There are always six columns.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            long id = long.Parse(GetAdapter().Request["id"]);
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetLinkBoundField("Notbp=Nomor", typeof(string), 20));
            columns.Add(Fields.GetTextBoundField("Tgltbp=Tanggal", typeof(DateTime), 12));
            columns.Add(Fields.GetTextBoundField("Penyetor",typeof(string)));
            columns.Add(Fields.GetTextBoundField("Uraitbp=Uraian",typeof(string)));
            columns.Add(Fields.GetTextBoundField("Noskp=Nomor SKP",typeof(DateTime),12));
            if (id == 4091001)
            {
                columns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal BKU", typeof(DateTime), 12));
            }
            else
            {
                columns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Sah", typeof(DateTime), 12));
            }
            return columns;
        }

        /// <summary>
        /// Removes every SkptbpControl row for this Unitkey and Notbp through the "All" delete
        /// statement.
        /// </summary>
        public void DeleteDetil()
        {
            SkptbpControl skptbp = new SkptbpControl();
            skptbp.Unitkey = Unitkey;
            skptbp.Notbp = Notbp;
            skptbp.Delete("All");
        }

        /// <summary>
        /// Same rules as the base Delete. In draft mode the detail rows are removed before the main
        /// row. Final mode only reverts to "Draft" and leaves the detail rows in place.
        /// </summary>
        public int Delete(string label)
        {
            if (ModeDraft(this))
            {
                if (Tglvalid == default(DateTime) || (WebsetControl.GetValset(GetAdapter(), "tgltbp").Equals("Y") && GetAdapter().Request["id"].StartsWith("402010101")))
                {
                    DeleteDetil();
                    return base.Delete(label);
                }
                else
                {
                    throw new Exception("Data sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
                }
            }
            else
            {
                IList stsls;
                TbpstsControl tbpsts = new TbpstsControl();
                tbpsts.Notbp = Notbp;
                tbpsts.Unitkey = Unitkey;
                stsls = tbpsts.View("Notbp", tbpsts);
                if (stsls.Count == 0)
                {
                    IList bkutbpls;
                    BkutbpControl bkutbp = new BkutbpControl();
                    bkutbp.Nobukti = Notbp;
                    bkutbp.Unitkey = Unitkey;
                    bkutbpls = bkutbp.View("Notbp", bkutbp);
                    if (bkutbpls.Count == 0)
                    {
                        return base.Update("Draft");
                    }
                    else
                    {
                        throw new Exception("TBP ini sudah dicatat di buku penerimaan dan pengeluaran!");
                    }
                }
                else
                {
                    throw new Exception("TBP ini sudah digunakan di STS!");
                }
            }
        }
 
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Penerimaan - Penetapan";
            prop.TitleList = "Penerimaan - Penetapan";
            return prop;
        }

        /// <summary>
        /// Same enable and autonumber rules as the base. The status list always comes from
        /// "Tbpskp", and an SKP lookup row follows it.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            long id = long.Parse(GetAdapter().Request["id"]);
            bool enable = (ModeDraft(this) && !CommonMethods.IsSah(Tglvalid)) || AllowSuperUser;
            bool autonumber = GetFormatNoTBP().Equals("");
            HashTableofParameterRow prows = new HashTableofParameterRow();
            prows.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12,
                StattrsControl.GetList("Tbpskp"), "Kdstatus=Lblstatus", 0)
                .SetEditable(false).SetAllowRefresh(true));
            // Picking an SKP refreshes the form, which routes through FilterClick's "Noskp" branch
            // to copy the payer fields. The lookup may stay empty and is locked once the record is
            // validated.
            prows.Add(ParameterRowValid49.GetRowLookupSkp(page, this, false).SetAllowRefresh(true).SetEnable(enable).SetAllowEmpty(true));

            prows.Add(new ParameterRowTextBox(page, this, "Notbp=Nomor", false, 0).SetEnable(autonumber));
            if (Mode == 1)
            {
                prows.Add(new ParameterRowDate("Tgltbp=Tanggal", this,enable).SetAllowRefresh(true));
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
