// Stand-in for the OWIN packages (Owin, Microsoft.Owin.Security.Cookies, Microsoft.Owin.Host.SystemWeb), which NuGet
// here does not serve: only the members the site calls, doing real cookie authentication.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Web;
using System.Web.Security;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Cookies;

namespace Owin
{
    public interface IAppBuilder
    {
    }

    public class AppBuilder : IAppBuilder
    {
    }

    public static class CookieAuthenticationExtensions
    {
        public static IAppBuilder UseCookieAuthentication(this IAppBuilder app, CookieAuthenticationOptions options)
        {
            // Only stores the options in a static field shared by the whole process, whereas the
            // OWIN package adds cookie middleware to the pipeline. Here CookieAuthenticationModule
            // does that work and reads Current on each request.
            CookieAuthenticationOptions.Current = options;
            return app;
        }
    }
}

namespace Microsoft.Owin
{
    public struct PathString
    {
        public PathString(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    public interface IOwinContext
    {
        IAuthenticationManager Authentication { get; }
    }

    class OwinContext : IOwinContext
    {
        public IAuthenticationManager Authentication { get; set; }
    }
}

namespace Microsoft.Owin.Security
{
    public interface IAuthenticationManager
    {
        void SignIn(params ClaimsIdentity[] identities);
    }
}

namespace Microsoft.Owin.Security.Cookies
{
    public class CookieAuthenticationOptions
    {
        /// <summary>
        /// The package's default AuthenticationType is "Cookies", but this stub starts at
        /// "ApplicationCookie". Its cookie name is fixed at ".AspNet.Cookies", whereas the package
        /// builds the name from ".AspNet." plus the AuthenticationType.
        /// </summary>
        internal static CookieAuthenticationOptions Current = new CookieAuthenticationOptions { AuthenticationType = "ApplicationCookie" };
        internal const string CookieName = ".AspNet.Cookies";
        const string Purpose = "Owin.Cookies";

        public string AuthenticationType { get; set; }
        public PathString LoginPath { get; set; }

        internal static string Protect(ClaimsIdentity identity)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            var claims = identity.Claims.ToList();
            writer.Write(claims.Count);
            foreach (var claim in claims)
            {
                writer.Write(claim.Type);
                writer.Write(claim.Value);
            }
            writer.Flush();
            return HttpServerUtility.UrlTokenEncode(MachineKey.Protect(stream.ToArray(), Purpose));
        }

        internal static ClaimsIdentity Unprotect(string value, string authenticationType)
        {
            try
            {
                var reader = new BinaryReader(new MemoryStream(MachineKey.Unprotect(HttpServerUtility.UrlTokenDecode(value), Purpose)));
                var claims = new List<Claim>();
                for (int i = reader.ReadInt32(); i > 0; i--)
                {
                    claims.Add(new Claim(reader.ReadString(), reader.ReadString()));
                }
                return new ClaimsIdentity(claims, authenticationType);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    class CookieAuthenticationManager : IAuthenticationManager
    {
        readonly HttpContextBase context;

        public CookieAuthenticationManager(HttpContextBase context)
        {
            this.context = context;
        }

        public void SignIn(params ClaimsIdentity[] identities)
        {
            // Writes only the first identity and only its claim types and values, without checking
            // its AuthenticationType, unlike the OWIN middleware, which picks the identity whose
            // type matches its own.
            context.Response.Cookies.Add(new HttpCookie(CookieAuthenticationOptions.CookieName, CookieAuthenticationOptions.Protect(identities[0])) { HttpOnly = true, Path = "/" });
        }
    }

    /// <summary>The host's part: runs the owin:appStartup class once, reads the sign-in cookie on each request and turns a 401 into a redirect to LoginPath.</summary>
    public class CookieAuthenticationModule : IHttpModule
    {
        static bool started;

        public void Init(HttpApplication application)
        {
            lock (typeof(CookieAuthenticationModule))
            {
                if (!started)
                {
                    var startup = Type.GetType(ConfigurationManager.AppSettings["owin:appStartup"], true);
                    startup.GetMethod("Configuration").Invoke(Activator.CreateInstance(startup), new object[] { new global::Owin.AppBuilder() });
                    started = true;
                }
            }
            application.AuthenticateRequest += (sender, e) =>
            {
                var options = CookieAuthenticationOptions.Current;
                var cookie = application.Request.Cookies[CookieAuthenticationOptions.CookieName];
                var identity = cookie == null ? null : CookieAuthenticationOptions.Unprotect(cookie.Value, options.AuthenticationType);
                if (identity != null)
                {
                    application.Context.User = new ClaimsPrincipal(identity);
                }
            };
            application.EndRequest += (sender, e) =>
            {
                var response = application.Response;
                var loginPath = CookieAuthenticationOptions.Current.LoginPath.Value;
                if (response.StatusCode == 401 && loginPath != null)
                {
                    response.ClearContent();
                    response.Redirect(loginPath + "?ReturnUrl=" + HttpUtility.UrlEncode(application.Request.RawUrl), false);
                }
            };
        }

        public void Dispose()
        {
        }
    }
}

namespace System.Web
{
    public static class HttpContextBaseExtensions
    {
        public static IOwinContext GetOwinContext(this HttpContextBase context)
        {
            return new OwinContext { Authentication = new CookieAuthenticationManager(context) };
        }
    }
}
