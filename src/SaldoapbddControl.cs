/*
 * Reuses SaldoapbdControl unchanged under a separate type name, adding no members.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [ Serializable ]
    public class SaldoapbddControl : SaldoapbdControl
    {

    }

}
