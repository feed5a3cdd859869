/*
 * Detail rows of a StsControl header, with every write routed by the first character of Kdper.
 * Codes starting with "5" go to the RkmdetControl base; any other code is written through a new
 * RkmdetbControl that carries the same key and amount fields. The SESSION_LINK2 session value and
 * the kode request parameter decide the view label and, in SetPageKey, the Nojetra value.
 * SetFilterKey copies Kdstatus and Tglvalid from the header; View stamps them onto every row, and
 * GetProperties uses them to choose modes.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RkmdetrtlControl : RkmdetControl, IDataControlUI
    {
        /// <summary>
        /// When the SESSION_LINK2 value is 1, the given label is used. Otherwise kode from the
        /// request selects "Pot" for 3 and "PotGj" for any other value. A missing session or
        /// request value makes int.Parse throw. Each returned row then receives this control's
        /// Tglvalid and Kdstatus through reflection.
        /// </summary>
        public IList View(String label)
        {
            IList list = null;
            int position = int.Parse((string)GetAdapter().Session[ConstantApp.SESSION_LINK2]);
            if (position == 1)
                list = base.View(label);
            else
            {
                Idxkode = int.Parse(GetAdapter().Request["kode"]);
                if (Idxkode == 3)
                    list = base.View("Pot");
                else
                    list = base.View("PotGj");
            }
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], Tglvalid, null);
                list[i].GetType().GetProperty("Kdstatus").SetValue(list[i], Kdstatus, null);
            }
            return list;
        }

        /// <summary>
        /// Mtgkey is the trimmed text before the first "-" in Parameter.Key, so "ABC - 01" gives
        /// "ABC". Empty pieces are dropped, so a key made only of dashes leaves keys empty and
        /// keys[0] throws. Kdper comes from Parameter.Field and must be non-empty for Substring to
        /// work. Codes not starting with "5" are inserted through RkmdetbControl with an empty
        /// label.
        /// </summary>
        public void Insert(string label)
        {
            String[] keys = Parameter.Key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = keys[0].Trim();
            Kdper = Parameter.Field;
            string sub = Kdper.Substring(0, 1);
            if (sub == "5")
                base.Insert(label);
            else
            {
                RkmdetbControl bud = new RkmdetbControl();
                bud.Unitkey = Unitkey;
                bud.Nosts = Nosts;
                bud.Mtgkey = Mtgkey;
                bud.Nojetra = Nojetra;
                bud.Nilai = Nilai;
                bud.Kddana = Kddana;
                bud.Insert("");
            }
        }

        /// <summary>
        /// Uses the same routing as Insert, but relies on Kdper already being set on this control.
        /// The count returned comes from whichever object performs the write.
        /// </summary>
        public int Update(String label)
        {
            string sub = Kdper.Substring(0, 1);
            if (sub == "5")
                return base.Update(label);
            else
            {
                RkmdetbControl bud = new RkmdetbControl();
                bud.Unitkey = Unitkey;
                bud.Nosts = Nosts;
                bud.Mtgkey = Mtgkey;
                bud.Nojetra = Nojetra;
                bud.Nilai = Nilai;
                bud.Kddana = Kddana;
                return bud.Update("");
            }
        }

        /// <summary>
        /// Deletes by the same rule. The RkmdetbControl copy receives Unitkey, Nosts, Mtgkey,
        /// Nojetra, Nilai and Kddana, but not Kdper.
        /// </summary>
        public int Delete(string label)
        {
            string sub = Kdper.Substring(0, 1);
            if (sub == "5")
                return base.Delete(label);
            else
            {
                RkmdetbControl bud = new RkmdetbControl();
                bud.Unitkey = Unitkey;
                bud.Nosts = Nosts;
                bud.Mtgkey = Mtgkey;
                bud.Nojetra = Nojetra;
                bud.Nilai = Nilai;
                bud.Kddana = Kddana;
                return bud.Delete("");
            }
        }

        /// <summary>
        /// kode is read before anything else, so a missing value throws here. When
        /// StsControl.ModePBB holds and the tglstskbl setting is "Y", the page gets mode 21 with
        /// grid 6 regardless of Tglvalid. Otherwise a draft without Tglvalid also gets 21 and 6,
        /// and every other case gets 22 and 0. A kode of 4 adds a second title link.
        /// </summary>
        public IProperties GetProperties()
        {
            Idxkode = int.Parse(GetAdapter().Request["kode"]);

            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            if (Idxkode == 3)
            {
                prop.TitlePage = "STS - Belanja Tidak Langsung Non Gaji";
                prop.TitleList = "Rincian STS Belanja Tidak Langsung Non Gaji";
            }
            else
            {
                prop.TitlePage = "STS - Belanja Tidak Langsung Gaji";
                prop.TitleList = "Rincian STS Belanja Tidak Langsung Gaji";
            }
            prop.TitleFilter = "";
            prop.StatementLabelForDeleteList = string.Empty;
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = string.Empty;
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new String[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new String[] { "Unitkey", "Nosts", "Kdper", "Nmper", "Kddana", "Nojetra" };
            prop.WidthForm = "80%";

            if (StsControl.ModePBB(this) && WebsetControl.GetValset(GetAdapter(), "tglstskbl").Equals("Y"))
            {
                prop.ModePage = 21;
                prop.ModeGrid = 6;
            }
            else if (StsControl.ModeDraft(this))
            {
                if (Tglvalid != new DateTime())
                {
                    prop.ModePage = 22;
                    prop.ModeGrid = 0;
                }
                else
                {
                    prop.ModePage = 21;
                    prop.ModeGrid = 6;
                }
            }
            else
            {
                prop.ModePage = 22;
                prop.ModeGrid = 0;
            }
            prop.Footers = new int[] { 0, 2, 1 };
            if (Idxkode == 4)
            {
                prop.TitleLinks = new string[] { "Pembebanan", "Potongan" };
            }
            else
            {
                prop.TitleLinks = new string[] { "Pembebanan" };
            }
            prop.EntryStyle = EntryStyle.Modal;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection(); 
                        columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));

            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
            return columns;
        }

        /// <summary>
        /// Nojetra becomes "12" when the SESSION_LINK2 value is 1 and "13" otherwise. A parse
        /// failure is swallowed and leaves Position and Nojetra unchanged.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
            try
            {
                Kdtahap = TahapControl.GetTahapan(page); 
                Idxkode = int.Parse(page.Request["kode"]);
                int position = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                Position = position;
                if (position == 1)
                    Nojetra = "12";
                else
                    Nojetra = "13";
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Casts the parent to StsControl, so any other BaseBO throws InvalidCastException, after
        /// the base call has already run.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = ((StsControl)bo).Unitkey;
            Nosts = ((StsControl)bo).Nosts;
            Kdstatus = ((StsControl)bo).Kdstatus;
            Tglvalid = ((StsControl)bo).Tglvalid;
        }
    }
}
