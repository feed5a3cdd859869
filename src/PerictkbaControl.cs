/*
 * Serves as the header-level Berita Acara row that lists its detail lines, reusing
 * PerictkControl's fields and insert and update logic. SetFilterKey copies unit, number, contract,
 * dates, activity and status from the parent BeritaControl. GetProperties then uses the dates, the
 * status and the intaset setting to lock or open the grid and to decide on a second link. Delete
 * refuses to run while detail rows remain.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Reflection;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class PerictkbaControl : PerictkControl, IDataControlUI
    {
        public PerictkbaControl()
        {
            XMLName = "Perictk";
        }
        /// <summary>
        /// The label argument is ignored: the list always uses the "BA" statement with this object
        /// as the filter.
        /// </summary>
        public new IList View(string label)
        {
            return base.View("BA", this);
        }
        public void Insert(string label)
        {
            string kunci = this.Parameter.Key;
            string[] arrMystring;
            arrMystring = kunci.Split(new Char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            // Parses the key the same way as PerictkControl.Insert, but the follow-up goes through
            // this.Update. That call resolves to PerictkControl.Update, so it applies the contract
            // check and may also write "UPeribr".
            this.Mtgkey = arrMystring[0];
            base.Insert(label);
            try
            {
                this.Update("Peribr");
            }
            catch (Exception e) { }
        }
        public new int Delete(string label)
        {
            int iresult = 0;
            PerictkbaControl rbnCon = new PerictkbaControl();
            rbnCon.Noba = Noba;
            rbnCon.Unitkey = Unitkey;
            rbnCon.Mtgkey = Mtgkey;
            IList ilist = rbnCon.View("Noba", rbnCon);
            if (ilist.Count == 0)
            {
                iresult = base.Update("BA");
            }
            else
            {
                throw new Exception("Hapus Rincian terlebih dahulu!");
            }
            return iresult;
        }

        public new void SetFilterKey(BaseBO bo)
        {
            try {
            base.SetFilterKey(bo);
            Unitkey = ((BeritaControl)bo).Unitkey.Trim();
            Noba = ((BeritaControl)bo).Noba.Trim();
            Nokon = ((BeritaControl)bo).Nokon.Trim();
            Tglvalid = ((BeritaControl)bo).Tglvalid;
            Tglba = ((BeritaControl)bo).Tglba;
            Kdkegunit = ((BeritaControl)bo).Kdkegunit.Trim();
            // Nobukti takes the parent's Noba value.
            Nobukti = ((BeritaControl)bo).Noba.Trim();
            Kdstatus = ((BeritaControl)bo).Kdstatus.Trim();
            } catch(Exception e) { }

        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            // When intaset is "Y" the code column becomes a link; otherwise it is plain text.
            if (WebsetControl.GetValset(GetAdapter(), "intaset").Equals("Y"))
            {
                dcf.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            }
            else
            {
                dcf.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            }
            dcf.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            dcf.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return dcf;
        }

        public new IProperties GetProperties()
        {
            // base resolves to PerictkControl.GetProperties, so RefreshParent stays true from
            // there while the titles and modes are set again here.
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            vlp.TitlePage = "Berita Acara";
            vlp.TitleList = "Rincian Berita Acara";
            vlp.TitleFilter = "Berita Acara";
            vlp.FindFields = new string[] { "Kode", "Uraian" };
            vlp.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Noba" };
            vlp.ReadOnlyFields = new string[] { "Unitkey", "Noba", "Nokon", "Kdper", "Nmper", "Mgkey", "Kdkegunit", "Kdstatus" };
            vlp.WidthForm = "80%";
            // Precedence: intaset "Y" locks the grid whatever the dates. Otherwise, a validation
            // date earlier than Tglba gives page mode 21, with grid mode 6 only for status "74"
            // and LockedView for any other status; an equal or later date gives 0 and 0. Example:
            // intaset "N", Tglvalid before Tglba, Kdstatus "73" → page 21, LockedView.
            if (WebsetControl.GetValset(GetAdapter(), "intaset").Equals("Y"))
            {
                vlp.ModeGrid = ConstantApp.GridMode.LockedView;
                vlp.ModePage = 0;
            }
            else
            {
                if (Tglvalid < Tglba)
                {
                    vlp.ModePage = 21;
                    if (Kdstatus == "74")
                    {
                        vlp.ModeGrid = 6;
                    }
                    else
                    {
                        vlp.ModeGrid = ConstantApp.GridMode.LockedView;
                    }
                }
                else
                {
                    vlp.ModePage = 0;
                    vlp.ModeGrid = 0;
                }
            }
            // Status "74" adds a second link titled "Potongan" next to the detail link.
            if (Kdstatus == "74")
            {
                vlp.TitleLinks = new string[] { "Rincian Berita Acara", "Potongan" };
            }
            else
            {
                vlp.TitleLinks = new string[] { "Rincian Berita Acara" };
            }
            vlp.EntryStyle = ConstantApp.EntryStyle.Standard;
            vlp.Footers = new int[] { 0, 2, 1 };
            return vlp;
        }
    }
}
