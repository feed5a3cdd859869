/*
 * Edits the rows under one selected SPP detail, keyed by Unitkey, Nospp, Kdkegunit, Nojetra and
 * Mtgkey. SetFilterKey copies keys from the parent, which must be a SppdetkegControl. SetPageKey
 * derives Position and Nojetra from the SESSION_LINK3 session value. Insert takes Mtgkey from the
 * selected key. GetProperties chooses grid and page modes from ModeDraft, ModeFinal, Idxkode,
 * Kdstatus, Tglvalid and settings.
 */
using System.Collections;
using System;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SppdetrkegControl : SppdetrControl, IDataControlUI
    {
        public SppdetrkegControl() : base()
        {
            XMLName = "Sppdetr";
        }

        public new IList View(string label)
        {
            return base.View(label);
        }

        public new void SetFilterKey(BaseBO bo)
        {
            // Every exception is swallowed. If bo is not a SppdetkegControl, the first cast throws
            // and all six fields keep their earlier values. If bo lacks an Idxsko property, only
            // Unitkey has changed.
            try
            {
                base.SetFilterKey(bo);
                this.Unitkey = ((SppdetkegControl)bo).Unitkey;
                this.Idxsko = (string)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
                this.Nospp = ((SppdetkegControl)bo).Nospp;
                this.Kdstatus = ((SppdetkegControl)bo).Kdstatus;
                this.Kdkegunit = ((SppdetkegControl)bo).Kdkegunit;
                this.Kdunit = ((SppdetkegControl)bo).Kdunit;
            }
            catch (Exception)
            { 
            }
        }

        public new void SetPageKey(HttpContext page)
        {
            try
            {
                // The base call receives HttpContext.Current, while the session value below is
                // read from the page argument.
                base.SetPageKey(HttpContext.Current);
                // "1" gives Position 1 and Nojetra "21", and "2" gives 2 and "23". A missing or
                // non-numeric value makes int.Parse throw, which is swallowed, leaving Position
                // and Nojetra unchanged. SppdetkegControl.Insert instead treats a missing value as
                // "21".
                int existing = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
                Position = existing;
                Nojetra = existing == 1 ? "21" : "23";
            }
            catch (Exception)
            {
            }
        }

        public void Insert(string label)
        {
            // The whole selected key becomes Mtgkey, with no splitting, before the base insert.
            Mtgkey = Parameter.Key;
            base.Insert(label);
        }

        public new IProperties GetProperties()
        {
            ViewListProperties ret = (ViewListProperties)base.GetProperties();
            ret.TitleList = "Rincian Rekening";
            ret.TitleLinks = new string[] { "Rincian" };
            ret.PrimaryKeys = new string[] { "Unitkey", "Nospp", "Kdkegunit", "Nojetra", "Mtgkey" };
            ret.ReadOnlyFields = new string[] { "Unitkey", "Nospp", "Jns_bend", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tgspp", "Tglsko", "Kdtahap", "Kdkegunit", "Kdunit" };
            ret.RefreshParent = true;
            // Outside draft mode everything is grid 0, page 22. In draft mode the grid is 6, or 4
            // for Idxkode 6 when not final, and drops to 0 once IsSah(Tglvalid) is true. For
            // Kdstatus "22", the grid stays 0 unless "sppnonspj" is "Y", where a super user keeps
            // 6.
            if (SppControl.ModeDraft(this))
            {
                if (Idxkode == 6)
                {
                    if (SppControl.ModeFinal(this))
                        ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) ? 0 : 6;
                    else
                        ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) ? 0 : 4;
                    ret.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 22 : 22;
                }
                else
                    if (Idxkode == 2 && Kdstatus == "22")
                    {
                        if (WebsetControl.GetValset(GetAdapter(), "sppnonspj").Equals("Y"))
                        {
                            ret.ModePage = CommonMethods.IsSah(this.Tglvalid) && !AllowSuperUser ? 22 : 22;
                            ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) && !AllowSuperUser ? 0 : 6;
                        }
                        else {
                            ret.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 22 : 22;
                            ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) ? 0 : 0;
                        }
                    }
                    else
                        if (Idxkode == 2 && Kdstatus == "23" && WebsetControl.GetValset(GetAdapter(), "pgrmtu").Equals("Y"))
                        {
                            // On the pgrmtu path, page mode 27 applies until IsSah(Tglvalid) is
                            // true, and EntryStyle becomes 2.
                            ret.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 22 : 27;
                            ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) ? 0 : 6;
                            ret.EntryStyle = 2;
                        }
                        else
                        {
                            ret.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 22 : 22;
                            ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) ? 0 : 6;
                        }
            }
            else
            {
                ret.ModePage = 22;
                ret.ModeGrid = 0;
            }
            return ret;
        }
    }
}
