/*
 * Reuses all BktmemControl behaviour unchanged, only setting the inherited XMLName to "Bktmem" on
 * construction.
 */
using System;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Bktmem64Control:BktmemControl
    {
        public Bktmem64Control()
        {
            base.XMLName = "Bktmem";

        }


    }
}
