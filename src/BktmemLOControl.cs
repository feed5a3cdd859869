/*
 * Inherits every BktmemControl member as is; its constructor only assigns "Bktmem" to the
 * inherited XMLName.
 */
using System;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BktmemLOControl : BktmemControl
    {
        public BktmemLOControl()
        {
            base.XMLName = "Bktmem";
        }
    }
}
