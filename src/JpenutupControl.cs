/*
 * Reuses BktmemControl for the "Jurnal Penutup Anggaran" page, hiding several of its methods with
 * new. SetPageKey must run first, because it fills Kdbm from the kode request value and Pemdaid
 * from session, and Insert relies on both. The hidden versions apply only to calls made through a
 * JpenutupControl reference; through a BktmemControl reference the base versions run.
 */
using System;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class JpenutupControl : BktmemControl
    {
        public JpenutupControl()
        {
            base.XMLName = "Bktmem";
        }
        public new void SetPageKey(System.Web.HttpContext page)
        {
            Kdbm = page.Request["kode"];
            Kdtahap = TahapControl.GetTahapan(page);
            // Unboxing throws when pemdaid is absent from session, because null cannot become a
            // bool.
            Pemdaid = (bool)page.Session["pemdaid"];
        }
        public new void Insert(string label)
        {
            // base.Insert is BktmemControl.Insert, so a kode of 90 also triggers TransferAset
            // before TransferJoto runs.
            base.Insert(label);
            if (Pemdaid)
            {
                ExecSP("TransferJoto");
            }

        }

        public new int Delete(string label)
        {
            // Deletes through the "Joto" label only when Validbm is earlier than Tglbm. With both
            // dates at their initial value of today, the row is instead saved as "Draft".
            if (Validbm < Tglbm)
            {
                return base.Delete("Joto");
            }
            return base.Update("Draft");
        }

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Jurnal Penutup Anggaran";
            properties.TitleList = "Jurnal Penutup Anggaran";
            return properties;
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            bool editable = ((page.Request["id"].StartsWith("5030") && !CommonMethods.IsSah(Validbm)) || AllowSuperUser);

            HashTableofParameterRow hps = new HashTableofParameterRow();
            // There is no Kdbm row here, since SetPageKey takes Kdbm from the request. The Validbm
            // row is always shown.
            hps.Add(new ParameterRowTextBox(page, this, "Nobm=No BM", false, 50));
            hps.Add(new ParameterRowDate("Tglbm=Tanggal BM", this, editable));
            hps.Add(new ParameterRowMemo(page, this, "Referensi", editable, 0));
            hps.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", editable, 0));
            hps.Add(new ParameterRow("Idxttd=Penandatangan", 12, JabttdControl.GetList("05.115"), "Idxttd=Nipnama", 0).SetEditable(editable));
            hps.Add(new ParameterRowDate("Validbm=Tanggal Valid", this));
            return hps;
        }
    }
}
