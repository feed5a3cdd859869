using System.IO;
using System.Web;
using System.Web.SessionState;

namespace Talteno.Valid49.Tests
{
    /// <summary>One request of the page engine: a context with a session, the menu id in its query string.</summary>
    public static class Request
    {
        public static HttpContext Start(string menu = "0")
        {
            HttpContext context = new HttpContext(
                new HttpRequest("", "http://localhost/Default.aspx", "id=" + menu),
                new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(
                "test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return context;
        }
    }
}
