using System;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Data Control untuk Neraca musim Saldo awal
	/// </summary>
    [Serializable]
    public class SaldoawalControl : SaldoControl, IDataControlUIEntry
    {
    }
}
