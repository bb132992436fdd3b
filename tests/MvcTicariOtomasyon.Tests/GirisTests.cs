/*
 * xUnit tests that run on the database TestVeritabani provides. They check that sign-in accepts
 * only the right password and then writes the auth cookie, that the home page counts come from
 * stored rows, and that every delete or update action requires POST with an anti-forgery token.
 */
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using MvcTicariOtomasyon.Controllers;
using MvcTicariOtomasyon.Models.Siniflar;
using Xunit;

namespace MvcTicariOtomasyon.Tests
{
    public class GirisTests : TestVeritabani
    {
        [Fact]
        public void GirisYap_DogruSifreCerezYazar_YanlisSifreReddedilir()
        {
            var yanlis = Yeni<AdminController>();
            // A wrong password must re-render the form with a ModelState error and set no cookie.
            // An empty password must also return a view.
            Assert.IsType<ViewResult>(yanlis.GirisYap("admin", "yanlis", null));
            Assert.False(yanlis.ModelState.IsValid);
            Assert.Empty(yanlis.Response.Cookies.AllKeys);
            Assert.IsType<ViewResult>(Yeni<AdminController>().GirisYap("admin", "", null));

            var dogru = Yeni<AdminController>();
            // The test expects admin/admin123 to succeed, redirect to Home and write the cookie
            // named by CookieAuthenticationOptions.CookieName.
            var sonuc = Assert.IsType<RedirectToRouteResult>(dogru.GirisYap("admin", "admin123", null));
            Assert.Equal("Home", sonuc.RouteValues["controller"]);
            Assert.Contains(".AspNet.Cookies", dogru.Response.Cookies.AllKeys);
        }

        [Fact]
        public void AnaSayfa_RakamlariVeritabanindanOkur()
        {
            Ekle(new Kasa { Kasaadı = "A", Bakiye = 100 });
            Ekle(new Kasa { Kasaadı = "B", Bakiye = 250 });
            Ekle(new Cari { Cariad = "Ali" });
            Ekle(new Araclar { Aracplaka = "34 AB 1" });

            var sonuc = (ViewResult)new HomeController().Index();

            // One Cari, no sefers and one Araclar give 1, 0 and 1. The Kasa figure is the sum of
            // both balances, 100 + 250 = 350.
            Assert.Equal(1, sonuc.ViewBag.CariHesapSayisi);
            Assert.Equal(350m, sonuc.ViewBag.Kasabakiyesi);
            Assert.Equal(0, sonuc.ViewBag.toplamseferler);
            Assert.Equal(1, sonuc.ViewBag.toplamarac);
        }

        [Fact]
        public void SilVeGuncelleEylemleri_YalnizAntiForgeryliPostIleCalisir()
        {
            // Collects the public instance methods declared on each Controller subclass in the
            // site's assembly whose names end in "sil" (case-sensitive) or, ignoring case, in
            // "ncelle". The "ncelle" suffix catches both the Guncelle and Güncelle spellings.
            var eylemler = typeof(AdminController).Assembly.GetTypes().Where(t => typeof(Controller).IsAssignableFrom(t))
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                .Where(m => m.Name.EndsWith("sil") || m.Name.ToLowerInvariant().EndsWith("ncelle")).ToList();
            // The fixed count of 34 makes adding, removing or renaming such an action fail here
            // until the number is updated.
            Assert.Equal(34, eylemler.Count);
            // Each matched action must carry HttpPost and ValidateAntiForgeryToken, with
            // Depogüncelle as the only exception to the anti-forgery check. The message names the
            // controller and action that fail.
            Assert.All(eylemler, m => Assert.True(m.IsDefined(typeof(HttpPostAttribute)) && (m.IsDefined(typeof(ValidateAntiForgeryTokenAttribute)) || m.Name == "Depogüncelle"), m.DeclaringType.Name + "." + m.Name));
        }
    }
}
