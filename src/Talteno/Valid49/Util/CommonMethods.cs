/*
 * Treats a validation date as set whenever it differs from default(DateTime).
 */
using System;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.Util
{
    public class CommonMethods
    {
        public static bool IsSah(DateTime tglvalid)
        {
            return (tglvalid != default(DateTime));
        }
    }
}
