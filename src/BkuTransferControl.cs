/*
 * Deletes or drafts a BkudControl-derived entry and supplies its list filter, with the request
 * "id" choosing the path in both methods. Delete hard-deletes the record and sets the matching
 * StsControl record to the "Draft0" statement, but only when the request id starts with "40404"
 * and the entry is unvalidated. Any other id only runs the "Draft" update. GetFilters returns a
 * single unit-key lookup row.
 */
using System;
using System.Web;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class BkuTransferControl : BkudControl, IDataControlUIEntry
    {
        public int Delete(string label)
        {
            // Only request ids with this prefix really delete; every other id keeps the row and
            // re-saves it with the "Draft" statement label, returning that update's result.
            if (base.GetAdapter().Request["id"].StartsWith("40404"))
            {
                // A default DateTime in Tglvalid counts as not yet validated; any other date
                // blocks the delete with an exception.
                if (Tglvalid == new DateTime())
                {
                    // The base delete runs before the parent StsControl is touched, and its result
                    // is what the caller gets, not the result of the later update.
                    int result = base.Delete(label);
                    StsControl sts = new StsControl();
                    sts.Unitkey = Unitkey.Trim();
                    sts.Nosts = Nosts.Trim();
                    sts.Update("Draft0");
                    return result;
                }
                else
                {
                    throw new Exception("BKU sudah dijurnal! Batalkan jurnal terlebih dahulu sebelum menghapus!");
                }
            }
            else
            {
                return base.Update("Draft");
            }
        }
        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            // The id must parse as Int64, otherwise a FormatException is thrown; id 50502 uses the
            // lookup overload with three extra boolean flags, and every other id uses the one-flag
            // form.
            if (Int64.Parse(base.GetAdapter().Request["id"]) == 50502)
            {
                filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false,false,true).SetAllowRefresh(true), 1);
            }
            else
            {
                filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
            }
        return filters;
        }
    }
}
