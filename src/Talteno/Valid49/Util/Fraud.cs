/*
 * Ends the request with a redirect to an external site unless the session holds a SoftwareBit2
 * under SAVE_PEMDA whose NamaPemda equals the trimmed value of the "pemda_l" configuration row.
 */
using System;
using System.Web;
using System.Web.UI;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.Util
{
    public class Fraud : BaseBO
    {
        public const String SAVE_PEMDA = "SAVE_PEMDA";
        public static void CekFraud(Page page)
        {
            String url = "http://www.vendor.example";
            if (page.Session[SAVE_PEMDA] == null)
            {
                // Response.Redirect(url) ends the response by default, so the cast below is
                // reached only when a session value exists.
                page.Response.Redirect(url);
            }
            SoftwareBit2 login = (SoftwareBit2)page.Session[SAVE_PEMDA];
            String namaPemda = login.NamaPemda;
            PemdaControl pemda = new PemdaControl();
            pemda.Configid = "pemda_l";
            pemda = (PemdaControl)pemda.Load("PK");
            if (pemda != null)
            {
                String namaPemdaX = pemda.Configval.Trim();
                // The comparison is case-sensitive and trims only the stored configuration value.
                if (!namaPemdaX.Equals(namaPemda)) {
                    UtilityUI.AddMessage(page, "Aplikasi untuk daerah " + namaPemda + " error!");
                    page.Response.Redirect(url);
                    return;
                }
            }
            else {
                UtilityUI.AddMessage(page, "Aplikasi untuk daerah " + namaPemda + " error!");
                page.Response.Redirect(url);
                return;
            }
        }
    }
}
