/*
 * A PspjControl variant that loads and inserts under the "Pspj" XML name and saves under "Pspjr".
 * When Idxkode is 2, View switches to an activity list. There, unit data loaded once from the
 * first row's Unitkey and activity data loaded per row are written onto each row, provided an
 * activity is selected. Update and Delete branch on ModeFinal and ModeDraft, and SetParamKey hands
 * user, unit and stage keys to Kegunit lookups.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections;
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
    public class PspjrControl : PspjControl, IDataControlUIEntry
    {
        public PspjrControl()
            : base()
        {
            XMLName = "Pspj";
        }

        public void Insert(string label)
        {
            base.Insert("Pspj", label);
        }

        public BaseBO Load(string label)
        {
            return (base.Load("Pspj", label));
        }

        /// <summary>
        /// With Idxkode 2 the label is ignored and rows come from the "Keg" view; otherwise they
        /// come from the "Pspj" view with the given label.
        /// </summary>
        public IList View(string label)
        {
            IList list = null;
            if (this.Idxkode == 2)
            {
                list = base.View("Keg");
                if (list.Count > 0)
                {
                    // An exception outside the inner try ends the enrichment, and the list is
                    // returned with rows filled up to that point.
                    try
                    {
                        // The unit is loaded once from the first row's Unitkey and then applied to
                        // every row.
                        string skey = (string)list[0].GetType().GetProperty("Unitkey").GetValue(list[0], null);
                        DaftunitControl sbo = new DaftunitControl();
                        sbo.Unitkey = skey;
                        sbo = (DaftunitControl)sbo.Load("PK");
                        for (int i = 0; i < list.Count; i++)
                        {
                            // With no activity selected, each listed row is shown as it is.
                            if (this.Kdkegunit == null)
                            {
                                continue;
                            }
                            else
                            {
                                // Each row costs one MkegiatanControl load by its own Kdkegunit.
                                MkegiatanControl skeg = new MkegiatanControl();
                                string skdkeg = (string)list[i].GetType().GetProperty("Kdkegunit").GetValue(list[i], null);
                                skeg.Kdkegunit = skdkeg;
                                skeg = (MkegiatanControl)skeg.Load("PK");
                                BaseBO bo = (BaseBO)list[i];
                                bo.GetProperty("Unitkey").SetValue(bo, sbo.Unitkey, null);
                                bo.GetProperty("Kdunit").SetValue(bo, sbo.Kdunit, null);
                                bo.GetProperty("Nmunit").SetValue(bo, sbo.Nmunit, null);
                                // A failure here leaves this row with unit fields only, and the
                                // loop moves on to the next row.
                                try
                                {
                                    bo.GetProperty("Kdkegunit").SetValue(bo, skeg.Kdkegunit, null);
                                    bo.GetProperty("Nukeg").SetValue(bo, skeg.Nukeg, null);
                                    bo.GetProperty("Nmkegunit").SetValue(bo, skeg.Nmkegunit, null);
                                }
                                catch (Exception ex) { }
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
            }
            else
            {
                list = base.View("Pspj", label);
            }
            return list;
        }

        /// <summary>
        /// In final mode ValidateValue runs first, a returned exception stops the save, and the
        /// statement label becomes "Sah". Otherwise the caller's label is used, always under the
        /// "Pspjr" XML name.
        /// </summary>
        public int Update(string label)
        {
            string mode = label;
            if (ModeFinal(this))
            {
                mode = "Sah";
                Exception ex = ValidateValue(GetAdapter());
                if (ex != null) { throw ex; }
            }
            int i = base.Update("Pspjr", mode);
            return (i);
        }
        
        /// <summary>
        /// In draft mode the row is deleted only while Tglvalid still has DateTime's default value;
        /// otherwise an exception is thrown. Outside draft mode nothing is deleted, and an update
        /// with the "Draftsah" label runs instead.
        /// </summary>
        public int Delete(string label)
        {
            if (ModeDraft(this))
            {
                if (this.Tglvalid == new DateTime())
                {
                    return (base.Delete(label));
                }
                else
                {
                    throw new Exception("SK sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
                }
            }
            else
            {
                return (base.Update("Draftsah"));
            }
        }

        #region filter tree
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hash = new HashTableofParameterRow();
            hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this));
            hash.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this).SetAllowRefresh(true));
            hash.Add(ParameterRowValid49.GetRowLookupBend(page, this).SetAllowRefresh(true), 1);
            return (hash);
        }

        /// <summary>
        /// sender must be an ImageButton. When its CommandArgument contains "Kdunit", the activity
        /// fields are cleared so an activity chosen under the previous unit does not carry over.
        /// </summary>
        public void FilterClick(object sender)
        {
            base.FilterClick(sender);
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
        }
        #endregion

        /// <summary>
        /// Acts only on controls whose type name contains "Kegunit". The current user's
        /// UserkegControl is loaded to get Unituserid, and a null value becomes an empty string.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl wbc = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl uc = new UserkegControl();
                    uc.Userid = wbc.Userid.Trim();
                    uc.Load("PK");
                    string uid = wbc.Userid.Trim();
                    string userpuskesmasid = uc.Unituserid ?? "";
                    // Userid and Unituserid are passed only when the "userkeg" setting is "Y" and
                    // the trimmed Groupid is not "1"; otherwise both are set to empty strings.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && wbc.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, uid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, userpuskesmasid, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }
                    // Unitkey, Kdunit and Kdtahap are copied in either case. A missing property or
                    // any other exception is absorbed, which can leave dc partly set.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
                }
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// RefreshFilter is on only when Idxkode is 2, the same value that switches View to the
        /// activity list.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.RefreshFilter = this.Idxkode == 2;
            return (prop);
        }
    }
}
