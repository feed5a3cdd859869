/*
 * Lists, adds and removes detail rows of an SPP, reusing the SppdetrControl base with the
 * "Sppdetr" name. One test picks the query filter in View, the path in Insert and the lookup query
 * in GetProperties. The test is: Idxkode 2, Kdstatus "23" and the "pgrmtu" setting equal to "Y".
 * View keeps only Type "D" rows, copies this control's context onto them and recomputes each Nilai
 * from two totals. Insert decodes a dash-separated key and either updates this object or inserts a
 * new detail, computing a starting Nilai when Idxkode is 6.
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
    public class SppdetkegControl : SppdetrControl, IDataControlUI
    {
        public SppdetkegControl() : base()
        {
            // Uses the same name that the other SppdetrControl subclasses in this document set,
            // and it is passed to base View, Insert and GetTotal lookups.
            XMLName = "Sppdetr";
        }

        /// <summary>
        /// This and ValidateValue both return null, so neither reports an error.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            Exception ret = null;
            return ret;
        }

        public Exception ValidateValue(HttpContext page)
        {
            Exception ret = null;
            return ret;
        }

        /// <summary>
        /// Declared new, so only callers typed as this class get the filtering and recomputed
        /// totals.
        /// </summary>
        public new IList View(string label)
        {
            IList ret = null;
            // GetValset runs only when the first two tests pass. When all three hold, rows come
            // from "Filter2"; otherwise they come from "Filter".
            if (Idxkode == 2 && Kdstatus == "23" && WebsetControl.GetValset(GetAdapter(), "pgrmtu").Equals("Y"))
                ret = base.View(XMLName, "Filter2", this);
            else
                ret = base.View(XMLName, "Filter", this);
            ArrayList rettmp = new ArrayList();
            SppdetrControl detr;
            decimal nilai21, nilai23;
            // foreach casts each element to SppdetrControl, so an element of another type throws
            // InvalidCastException. Rows whose Type is not "D" are left out of the result.
            foreach (SppdetrControl tmp in ret)
                if (tmp.Type == "D")
                {
                    // Overwrites each kept row's context with this control's values, so the rows
                    // match the parent rather than what the query loaded.
                    tmp.Tglvalid = this.Tglvalid;
                    tmp.Tgspp = this.Tgspp;
                    tmp.Idxsko = this.Idxsko;
                    tmp.Tglsko = this.Tglsko;
                    tmp.Kdstatus = this.Kdstatus;
                    // A fresh object serves only as criteria for GetTotal. Just the three keys and
                    // Nojetra are set, and it is reused for the second total by changing Nojetra.
                    detr = new SppdetrControl();
                    detr.Unitkey = tmp.Unitkey;
                    detr.Nospp = tmp.Nospp;
                    detr.Kdkegunit = tmp.Kdkegunit;
                    detr.Nojetra = "21";
                    nilai21 = CoreNET.Common.Base.UtilityBO.GetTotal("All", detr, "Nilai");

                    detr.Nojetra = "23";
                    nilai23 = CoreNET.Common.Base.UtilityBO.GetTotal("All", detr, "Nilai");

                    // Example: rows summing to 1,000,000 under "21" and 250,000 under "23" give
                    // Nilai 750,000, and the loaded Nilai is discarded. A larger "23" total gives
                    // a negative Nilai.
                    tmp.Nilai = nilai21 - nilai23;
                    rettmp.Add(tmp);
                }
            // Always a new list, so when no row has Type "D" the caller gets an empty list.
            return rettmp;
        }

        /// <summary>
        /// Any exception here, including the "not a detail object" message, is passed on to the
        /// caller, so a rejected pick adds nothing and is reported.
        /// </summary>
        public void Insert(string label)
        {
            try
            {
                if (Idxkode == 2 && Kdstatus == "23" && WebsetControl.GetValset(GetAdapter(), "pgrmtu").Equals("Y"))
                {
                    // Empty parts are dropped, so "K1--M" gives two parts, and an empty or
                    // all-dash key gives none and returns without writing anything.
                    string[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                    if (keys.Length == 0) return;
                    Kdkegunit = keys[0];
                    // A missing session value or "1" selects Nojetra "21", and any other string
                    // selects "23". A non-string session value makes the cast throw.
                    if (GetAdapter().Session[CoreNET.Common.Base.ConstantApp.SESSION_LINK3] == null || ((string)GetAdapter().Session[CoreNET.Common.Base.ConstantApp.SESSION_LINK3]) == "1")
                        Nojetra = "21";
                    else
                        Nojetra = "23";
                    // No new row is added on this path; this object, now carrying the picked
                    // Kdkegunit and Nojetra, is written through Update with the "Sppkeg" label.
                    this.Update("Sppkeg");
                }
                else
                {

                    string[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                    if (keys.Length == 0) return;
                    Kdkegunit = keys[0];
                    // keys[1] and keys[2] assume a key of at least three parts; a shorter key
                    // throws and the insert is not made.
                    Mtgkey = keys[1];
                    Type = keys[2];
                    // Only a Type "D" pick is inserted; any other type throws the message below.
                    if (Type == "D")
                    {
                        Exception ex = null;
                        if (GetAdapter().Session[CoreNET.Common.Base.ConstantApp.SESSION_LINK3] == null || ((string)GetAdapter().Session[CoreNET.Common.Base.ConstantApp.SESSION_LINK3]) == "1")
                            Nojetra = "21";
                        else
                            Nojetra = "23";
                        if (ex == null)
                        {
                            // Starts at zero, so every insert with Idxkode other than 6 is saved
                            // with Nilai 0.
                            Nilai = 0;
                            if (Idxkode == 6)
                            {
                                #region Siskeudes
                                // Loads the DaskrControl matching the session's KDTAHAP value and
                                // this row's Unitkey, Mtgkey and Kdkegunit through the "Kdtahap"
                                // label; its Nilai drives the new amount.
                                DaskrControl l = new DaskrControl();
                                l.Kdtahap = (string)GetAdapter().Session["KDTAHAP"];
                                l.Unitkey = Unitkey;
                                l.Mtgkey = Mtgkey;
                                l.Kdkegunit = Kdkegunit;
                                l.Load("Kdtahap");
                                // Format "0" drops the fraction with rounding, so l.Nilai
                                // 2,000,000.40 with "prosenup" set to "10" gives the text "2000000
                                // * 10", which ParseEkspresi evaluates.
                                string ekspresi = (l.Nilai).ToString("0") + " * " + WebsetControl.GetValset(GetAdapter(), "prosenup");
                                Nilai = (decimal)(double)CoreNET.Common.UI.UtilityUI.ParseEkspresi(ekspresi);
                                // When "validreceh" is not "Y", Nilai is rounded to the digit
                                // position that GetMinDigit returns for it.
                                if (!WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                                    Nilai = (decimal)CoreNET.Common.UI.UtilityUI.Round(Nilai, CoreNET.Common.UI.UtilityUI.GetMinDigit(Nilai));
                                #endregion
                            }

                            // Writes the row with the Kdkegunit, Mtgkey, Type, Nojetra and Nilai
                            // set above.
                            base.Insert(XMLName, label);
                        }
                        else
                            throw ex;
                    }
                    else
                        throw new Exception("Data yang anda pilih bukan rincian obyek!");
                }
            }
            catch (Exception) { throw; }
        }

        public new int Delete(string label)
        {
            // The label argument is ignored; deletes always use the "Keg" label.
            return base.Delete("Keg");
        }

        public new IProperties GetProperties()
        {
            ViewListProperties ret = (ViewListProperties)base.GetProperties();
            ret.TitleList = "Rincian SPP";
            ret.TitleLinks = new string[] { "SPJ", "Rincian Kegiatan" };
            ret.ModeGrid = 0;
            // Both arms give 22, so the default page mode is 22 whatever IsSah returns. Every
            // branch below overwrites these defaults.
            ret.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 22 : 22;
            ret.EntryStyle = 4;
            ret.PrimaryKeys = new string[] { "Unitkey","Nospp", "Kdkegunit" };
            ret.ReadOnlyFields = new string[] { "Unitkey", "Nospp", "Jns_bend", "Tgspp", "Kdstatus", "Position", "Tglsko", "Idprgrm", "Nuprgrm", "Kdunit" };
            // The branches are checked in order: Idxkode 6, then Idxkode 2 with Kdstatus "22",
            // then Idxkode 2 with "23". Anything else keeps grid 0 and page 22. With Idxkode 6 in
            // draft mode the modes are 2/21, turning 0/22 once IsSah(Tglvalid) is true for a
            // non-super user.
            if (Idxkode == 6)
            {
                ret.RefreshParent = true;
                ret.TitleList = "Rincian SPP UP";
                ret.TitleLinks = new string[] { "Rincian SPP" };
                if (SppControl.ModeDraft(this))
                {
                    ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) && !AllowSuperUser ? 0 : 2;
                    ret.ModePage = CommonMethods.IsSah(this.Tglvalid) && !AllowSuperUser ? 22 : 21;
                }
                else
                {
                    ret.ModeGrid = 0;
                    ret.ModePage = 22;
                }
            }
            else
                if (Idxkode == 2 && Kdstatus == "22")
                {
                    ret.TitleList = "Rincian SPP GU";
                    ret.TitleLinks = new string[] { "SPJ", "Rincian SPP" };
                    // For Kdstatus "22" the modes follow the "sppnonspj" setting rather than
                    // ModeDraft, and AllowSuperUser is not checked.
                    if (WebsetControl.GetValset(GetAdapter(), "sppnonspj").Equals("Y"))
                    {
                        ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) ? 0 : 2;
                        ret.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 22 : 21;
                    }
                    else
                    {
                        ret.ModeGrid = 0;
                        ret.ModePage = 22;
                    }
                }
                else
                    if (Idxkode == 2 && Kdstatus == "23")
                    {
                        ret.TitleList = "Rincian SPP TU";
                        ret.TitleLinks = new string[] { "Rincian SPP" };
                        // In draft mode the modes are 2/21 until IsSah(Tglvalid) is true, then
                        // 0/22, with no super-user exception.
                        if (SppControl.ModeDraft(this))
                        {
                            ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) ? 0 : 2;
                            ret.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 22 : 21;
                        }
                        else
                        {
                            ret.ModeGrid = 0;
                            ret.ModePage = 22;
                        }
                    }
                    else
                    {
                        ret.TitleList = "Rincian SPP";
                        ret.TitleLinks = new string[] { "SPJ", "Rincian SPP" };
                        ret.ModeGrid = 0;
                        ret.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 22 : 22;
                    }
            // Uses the same three-part test as View and Insert, so the lookup list matches the
            // path Insert will take.
            if (Idxkode == 2 && Kdstatus == "23" && WebsetControl.GetValset(GetAdapter(), "pgrmtu").Equals("Y"))
                ret.LookupLabelQuery = "Sppdetkeg3";
            else
                ret.LookupLabelQuery = "Sppdetkeg";
            ret.Footers = new int[] { 0,2,1 };
            return ret;
        }

        /// <summary>
        /// Kdper is a link column, while Nmper and Nilai are plain text columns with the headers
        /// given after "=".
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection ret = new DataControlFieldCollection();

            ret.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            ret.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            ret.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return ret;
        }
    }
}
