/*
 * Sets up OWIN cookie authentication under the type name ApplicationCookie, sending
 * unauthenticated requests that need a login to /Admin/GirisYap.
 */
using System.Web;
using Owin;

namespace MvcTicariOtomasyon.App_Start
{
    public class IdentityConfig
    {
        public void Configuration(Owin.IAppBuilder app)
        {
            app.UseCookieAuthentication(new Microsoft.Owin.Security.Cookies.CookieAuthenticationOptions
            {
                AuthenticationType = "ApplicationCookie",
                LoginPath = new Microsoft.Owin.PathString("/Admin/GirisYap")
            });
        }
    }
}
