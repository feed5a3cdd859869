/*
 * Handles TBP rows under the "Tbp" mapping and, when listing them, fills each row's unit and
 * activity fields from the unit and activity records. The filters offer unit, activity and bend
 * lookups, and choosing a new unit clears the activity. SetParamKey passes the current unit and
 * stage to an activity lookup control, and passes the user only when the userkeg setting is "Y"
 * and the user's group is not "1".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.SessionState;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.BO;
using Talteno.Valid49.Util;
using System.Collections;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class TbprControl : TbpControl
    {
        public void Insert(string label)
        {
            this.Insert("Tbp", label);
        }

        public BaseBO Load(string label)
        {
            return this.Load("Tbp", label);
        }

        public IList View(string label)
        {
            IList rows = this.View("Tbp", label);
            int i;

            if (rows.Count > 0)
            {
                try
                {
                    // The unit is read from the first row only and loaded once, so every enriched
                    // row receives that unit's key, code and name.
                    string unitkey = (string)rows[0].GetType().GetProperty("Unitkey").GetValue(rows[0], null);

                    DaftunitControl daftunit = new DaftunitControl();
                    daftunit.Unitkey = unitkey;
                    daftunit = (DaftunitControl)daftunit.Load("PK");

                    // While no activity filter is chosen, each listed receipt is skipped and shown
                    // as it is.
                    for (i = 0; i < rows.Count; i++)
                    {
                        // Only null skips; FilterClick sets Kdkegunit to an empty string, so after
                        // a unit change the loop still runs.
                        if (Kdkegunit == null)
                        {
                            continue;
                        }

                        MkegiatanControl mk = new MkegiatanControl();
                        string kdkegunit = (string)rows[i].GetType().GetProperty("Kdkegunit").GetValue(rows[i], null);
                        mk.Kdkegunit = kdkegunit;
                        // Each row triggers its own activity load by primary key.
                        mk = (MkegiatanControl)mk.Load("PK");

                        BaseBO o = (BaseBO)rows[i];
                        o.GetProperty("Unitkey").SetValue(o, daftunit.Unitkey, null);
                        o.GetProperty("Kdunit").SetValue(o, daftunit.Kdunit, null);
                        o.GetProperty("Nmunit").SetValue(o, daftunit.Nmunit, null);

                        // A failure while copying activity fields is ignored and leaves the unit
                        // fields already set; a failure outside it ends the loop, and the rows are
                        // returned as far as they were filled.
                        try
                        {
                            o.GetProperty("Kdkegunit").SetValue(o, mk.Kdkegunit, null);
                            o.GetProperty("Nukeg").SetValue(o, mk.Nukeg, null);
                            o.GetProperty("Nmkegunit").SetValue(o, mk.Nmkegunit, null);
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
            return rows;
        }

        public int Update(string label)
        {
            string st = label;
            // Final mode always saves with the "Sah" statement; other modes use the label given.
            if (TbpControl.ModeFinal(this))
            {
                st = "Sah";
            }
            int ret = this.Update("Tbp", st);
            return ret;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();

            row.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            row.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false)
                .SetAllowRefresh(true));
            row.Add(ParameterRowValid49.GetRowLookupBend(page, this, false)
                .SetAllowRefresh(true), 1);

            return row;
        }

        public void FilterClick(object sender)
        {
            base.FilterClick(sender);

            // The button's CommandArgument names the filter that changed; one containing "Kdunit"
            // clears the activity so it cannot stay set for a different unit.
            String b = ((ImageButton)sender).CommandArgument;
            if (b.Contains("Kdunit"))
            {
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
        }

        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // Only controls whose type name contains "Kegunit" are filled, and the user comes
                // from the "DataUser" session entry.
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl u = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl userkeg = new UserkegControl();
                    userkeg.Userid = u.Userid.Trim();
                    userkeg.Load("PK");

                    string userid = u.Userid.Trim();
                    // A null Unituserid becomes an empty string.
                    string unituserid = (userkeg.Unituserid == null) ? "" : userkeg.Unituserid;

                    // The user filter applies only when the userkeg setting is "Y" and the group
                    // is not "1"; otherwise both fields are blanked.
                    if ((WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y"))
                        && u.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    // The lookup gets this control's unit and stage whichever branch ran; any
                    // exception in this method skips the remaining steps.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception e)
            {
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            // The filter refreshes only when Idxkode is 2.
            prop.RefreshFilter = Idxkode == 2;

            return prop;
        }
    }
}
