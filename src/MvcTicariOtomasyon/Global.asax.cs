/*
 * Runs once at startup: maps the single {controller}/{action}/{id} route, which defaults to
 * Home/Index with an optional id, and ties anti-forgery tokens to the user's Name claim.
 */
using System.Security.Claims;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Routing;

namespace MvcTicariOtomasyon
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            AntiForgeryConfig.UniqueClaimTypeIdentifier = ClaimTypes.Name;
        }
    }
}
