/*
 * GetDetil creates this for Jenis 3 and 4; it inherits SaldoapbdControl unchanged.
 */
using System;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SaldoapbdrtlControl : SaldoapbdControl
    {
    }
}
