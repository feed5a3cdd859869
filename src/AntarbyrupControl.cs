/*
 * Caps added records per unit through a web setting, and swaps the session list objects when the
 * record belongs to the SKPKD unit. In draft mode Delete removes the Spmdetb and Spmdetr details
 * before the record. In final mode it only reverts the record to draft when no Sp2d row uses it.
 */
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using System;
using System.Collections;

namespace Talteno.Valid49.BO
{
    using CoreNET.Common;
    using System.Web;

    [Serializable]
    public class AntarbyrupControl : AntarbyrControl, IDataControlUIEntry
    {
        #region Constructors (1) 

        public AntarbyrupControl()
        {
            XMLName = "Antarbyr";
        }
        #endregion Constructors 

        #region Methods (4) 

        public bool AllowAdd()
        {
            // The "upnx" setting must parse as an integer or int.Parse throws. Records with this
            // Unitkey and Idxkode 6 are counted, so with a limit of 2 and two existing rows, 2 < 2
            // is false and adding is refused.
            int jx = int.Parse(Talteno.Valid49.BO.WebsetControl.GetValset(GetAdapter(), "upnx"));
            AntarbyrupControl m = new AntarbyrupControl();
            m.Unitkey = Unitkey;
            m.Idxkode = 6;
            IList jo = m.View(XMLName, "Idxkode", this);
            return (jo.Count < jx);
        }
        public void SetLinkKey(HttpContext page, int i)
        {
            if (Unitkey != null)
            {
                // Only when the trimmed Unitkey equals the SKPKD unit key are the list and
                // detail-list session objects replaced; otherwise the session is left as is.
                if (PemdaControl.GetSKPKD(page).Unitkey.Equals(Unitkey.Trim()))
                {
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new AntarbyrControl();
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SpmdetbupControl();
                }
            }
        }
        public void Insert(string label)
        {
            base.Insert(label);
        }
        public int Delete(String label)
        {
            if (ModeDraft(this))
            {
                // menghapus SPM hanya jika belum disahkan
                if (Tglvalid == default(DateTime))
                {
                    // menghapus detil objek peruntukan terlebih dahulu
                    SpmdetbControl o = new SpmdetbControl();
                    // Both detail sets are removed with the "All" statement before the record
                    // itself, and only while Tglvalid is unset.
                    o.Unitkey = Unitkey;
                    o.Nospm = Nospm;
                    o.Delete("All");

                    // menghapus detil rekening korek terlebih dahulu
                    SpmdetrControl o2 = new SpmdetrControl();
                    o2.Unitkey = Unitkey;
                    o2.Nospm = Nospm;
                    ((BaseDataControlUI)o2).Delete("All");
                    return base.Delete(label);
                }
                else
                {
                    throw new Exception("SPM sudah final! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
                }
            }
            else
            {
                // In final mode the record is returned to draft with Update("Draft") when no Sp2d
                // row matches Unitkey and Nospm or AllowSuperUser is set; otherwise an exception
                // is thrown.
                Sp2dControl sp2d = new Sp2dControl();
                sp2d.Nospm = Nospm;
                sp2d.Unitkey = Unitkey;
                IList list = sp2d.View("Nospm");
                if (list.Count == 0 || AllowSuperUser)
                {
                    return this.Update("Draft");
                }
                else
                {
                    throw new Exception("SPM ini sudah digunakan di SP2D!");
                }
            }
        }
        #endregion Methods 
    }
}
