/*
 * Tests the add, update and delete actions of the definition controllers against the SQLite file
 * that the base class rebuilds before each test, so new rows get ids starting at 1. Admin actions
 * are built through Yeni so they run as a signed-in user, while the other controllers are
 * constructed bare. Results are read back through a new Context, or through Bul and Liste, so each
 * assertion sees what was actually saved rather than the object that was passed in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MvcTicariOtomasyon.Controllers;
using MvcTicariOtomasyon.Models.Siniflar;
using Xunit;

namespace MvcTicariOtomasyon.Tests
{
    public class TanimTests : TestVeritabani
    {
        [Fact]
        public void Admin_EkleGuncelleSil()
        {
            // The password is given in PasswordHash, yet the stored value must differ from it, and
            // Yetki comes back as "1" although the test never sets it.
            Assert.IsType<RedirectToRouteResult>(Yeni<AdminController>().Adminekle(new Admin { Kullaniciadi = "mehmet", PasswordHash = "m123" }));
            var mehmet = new Context().Admins.Single(x => x.Kullaniciadi == "mehmet");
            Assert.NotEqual("m123", mehmet.PasswordHash);
            Assert.Equal("1", mehmet.Yetki);

            // The update carries the matching CurrentPassword, and the sign-in that follows proves
            // NewPassword replaced the old one.
            Yeni<AdminController>().AdminGüncelle(new Admin { Adminid = mehmet.Adminid, Kullaniciadi = "mehmet", İsimSoyisim = "Mehmet", CurrentPassword = "m123", NewPassword = "yeni" });
            Assert.IsType<RedirectToRouteResult>(Yeni<AdminController>().GirisYap("mehmet", "yeni", null));

            Yeni<AdminController>().Adminsil(mehmet.Adminid);
            Assert.Null(Bul<Admin>(mehmet.Adminid));
        }

        [Fact]
        public void Adminekle_AlinmisAdVeDemoHesapReddedilir()
        {
            var ayni = Yeni<AdminController>();
            // "admin" already exists from the schema, so the action returns the form with an error
            // keyed to Kullaniciadi instead of saving.
            Assert.IsType<ViewResult>(ayni.Adminekle(new Admin { Kullaniciadi = "admin", PasswordHash = "x" }));
            Assert.True(ayni.ModelState.ContainsKey("Kullaniciadi"));

            // Creates a user whose Yetki is "0". Adding as that user redirects back to Adminekle
            // with an error in TempData, and the count of 2 (the schema admin plus demo) shows
            // nothing was inserted.
            Ekle(new Admin { Kullaniciadi = "demo", Yetki = "0" });
            var demo = Yeni<AdminController>("demo");
            var sonuc = Assert.IsType<RedirectToRouteResult>(demo.Adminekle(new Admin { Kullaniciadi = "yeni", PasswordHash = "x" }));
            Assert.Equal("Adminekle", sonuc.RouteValues["action"]);
            Assert.NotNull(demo.TempData["ErrorMessage"]);
            Assert.Equal(2, new Context().Admins.Count());
        }

        [Fact]
        public void AdminGüncelle_YanlisMevcutSifreReddedilir()
        {
            var controller = Yeni<AdminController>();
            // A wrong CurrentPassword re-renders the AdminGetir view with a CurrentPassword error.
            // The sign-in that follows shows the schema admin's password was left unchanged.
            var sonuc = Assert.IsType<ViewResult>(controller.AdminGüncelle(new Admin { Adminid = 1, Kullaniciadi = "admin", CurrentPassword = "yanlis", NewPassword = "x" }));
            Assert.Equal("AdminGetir", sonuc.ViewName);
            Assert.True(controller.ModelState.ContainsKey("CurrentPassword"));
            Assert.IsType<RedirectToRouteResult>(Yeni<AdminController>().GirisYap("admin", "admin123", null));
        }

        [Fact]
        public void AracGrup_EkleGuncelleSil()
        {
            // On the fresh file the group just added is id 1, which is the row the update targets.
            var c = new AracGrupController();
            c.Aracgrupekle(new AracGrubu { AracGrubuname = "Kendi" });
            c.Aracgrupguncelle(new AracGrubu { AracGrubuid = 1, AracGrubuname = "Taşeron" });
            // The list action's model holds exactly one row, so the update changed the row rather
            // than adding a second one.
            Assert.Equal("Taşeron", Liste<AracGrubu>(new AracGrupController().Aracgrupdetay()).Single().AracGrubuname);
            new AracGrupController().Aracgrupsil(1);
            Assert.Empty(new Context().AracGrubus);
        }

        [Fact]
        public void AracTipi_EkleGuncelleSil()
        {
            new AracTipiController().Aractipekle(new AracTipi { Aractipiname = "Tır" });
            new AracTipiController().Aractipguncelle(new AracTipi { Aractipiid = 1, Aractipiname = "Kamyon" });
            Assert.Equal("Kamyon", Bul<AracTipi>(1).Aractipiname);
            new AracTipiController().Aractipsil(1);
            Assert.Empty(new Context().AracTipis);
        }

        [Fact]
        public void CariGrup_EkleGuncelleSil()
        {
            new CariGrupController().Carigrupekle(new CariGrup { CariGrupName = "Müşteri" });
            new CariGrupController().Carigrupgüncelle(new CariGrup { CariGrupid = 1, CariGrupName = "Nakliyeci", Carigrup = "N" });
            Assert.Equal("N", Bul<CariGrup>(1).Carigrup);
            new CariGrupController().Carigrupsil(1);
            Assert.Empty(new Context().CariGrups);
        }

        [Fact]
        public void Guzergah_EkleGuncelleSil()
        {
            new GuzergahController().Guzergahekle(new Guzergah { Guzergahadı = "İstanbul" });
            new GuzergahController().Guzergahguncelle(new Guzergah { Guzergahid = 1, Guzergahadı = "Ankara" });
            Assert.Equal("Ankara", Bul<Guzergah>(1).Guzergahadı);
            new GuzergahController().Guzergahsil(1);
            Assert.Empty(new Context().Guzergahs);
        }

        [Fact]
        public void Kasa_EkleGuncelleSil()
        {
            new KasaController().Kasaekle(new Kasa { Kasaadı = "Merkez" });
            // Balance fields sent with the update are stored as given: Bakiye 10 is read back.
            new KasaController().Kasaguncelle(new Kasa { Kasaid = 1, Kasaadı = "Şube", Giren = 10, Bakiye = 10 });
            Assert.Equal(10, Bul<Kasa>(1).Bakiye);
            new KasaController().Kasasil(1);
            Assert.Empty(new Context().Kasas);
        }

        [Fact]
        public void Araclar_GrupSecimiGrupIdsiniTasir()
        {
            // A first group takes id 1, so "Taşeron" gets id 2 and the option value can't match
            // its id by coincidence.
            Ekle(new AracGrubu { AracGrubuname = "Boş" });
            var grup = Ekle(new AracGrubu { AracGrubuname = "Taşeron" });
            // ViewBag.dgr2 holds the group options, each carrying the group id as its Value.
            var secenekler = (List<SelectListItem>)((ViewResult)new AraclarController().Aracekle()).ViewBag.dgr2;
            Assert.Equal(grup.AracGrubuid.ToString(), secenekler.Single(x => x.Text == "Taşeron").Value);

            // Aracborc 5 is sent, but the saved vehicle has 0, so adding never takes a debt from
            // the form.
            new AraclarController().Aracekle(new Araclar { Aracplaka = "34 AB 1", Aracgrubuid = grup.AracGrubuid, Aracborc = 5 });
            var arac = Bul<Araclar>(1);
            Assert.Equal(grup.AracGrubuid, arac.Aracgrubuid);
            Assert.Equal(0, arac.Aracborc);

            new AraclarController().Aracgüncelle(new Araclar { Aracid = 1, Aracplaka = "34 AB 2", Aracgrubuid = 1, Km = 700 });
            Assert.Equal(700, Bul<Araclar>(1).Km);
            new AraclarController().Aracsil(1);
            Assert.Empty(new Context().Araclars);
        }

        [Fact]
        public void YakıtDepo_EkleYuzdeSil()
        {
            // KalanLT 400 is sent on add, but the depot is stored empty (0).
            new YakıtDepoController().Depoekle(new YakıtDepo { DepoAdi = "Ana", DepoLT = 1000, KalanLT = 400 });
            Assert.Equal(0, Bul<YakıtDepo>(1).KalanLT);

            new YakıtDepoController().Depogüncelle(new YakıtDepo { Yakitdepoid = 1, DepoAdi = "Ana", DepoLT = 800, KalanLT = 200 });
            // DepoYüzde is KalanLT / DepoLT × 100: 200 / 800 × 100 = 25.
            Assert.Equal(25m, Bul<YakıtDepo>(1).DepoYüzde);

            new YakıtDepoController().Yakıtdeposil(1);
            Assert.Empty(new Context().YakıtDepos);
        }
    }
}
