using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using MvcTicariOtomasyon.Models.Siniflar;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MvcTicariOtomasyon.Tests
{
    /// <summary>Each test starts on a fresh SQLite file made from the site's schema.sql (with its first admin).</summary>
    public abstract class TestVeritabani
    {
        static TestVeritabani()
        {
            // EF reads the connection string once; read it before a System.Web HttpContext swaps in the web configuration.
            using (var c = new Context())
            {
                c.Database.Connection.ToString();
            }
        }

        protected TestVeritabani()
        {
            var klasor = AppDomain.CurrentDomain.BaseDirectory;
            File.Delete(Path.Combine(klasor, "test.db"));
            using (var baglanti = new SQLiteConnection("Data Source=" + Path.Combine(klasor, "test.db")))
            {
                baglanti.Open();
                new SQLiteCommand(File.ReadAllText(Path.Combine(klasor, "schema.sql")), baglanti).ExecuteNonQuery();
            }
        }

        /// <summary>A controller as a request signed in as the given user would get it.</summary>
        protected static T Yeni<T>(string kullanici = "admin") where T : Controller, new()
        {
            var http = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            http.User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, kullanici) }, "ApplicationCookie"));
            var controller = new T();
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(http), new RouteData(), controller);
            return controller;
        }

        /// <summary>The rows a list action hands to its view.</summary>
        protected static List<T> Liste<T>(ActionResult sonuc)
        {
            return (List<T>)((ViewResult)sonuc).Model;
        }

        protected static T Ekle<T>(T satir) where T : class
        {
            using (var c = new Context())
            {
                c.Set<T>().Add(satir);
                c.SaveChanges();
            }
            return satir;
        }

        protected static T Bul<T>(int id) where T : class
        {
            using (var c = new Context())
            {
                return c.Set<T>().Find(id);
            }
        }
    }
}
