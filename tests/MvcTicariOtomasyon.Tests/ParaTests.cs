/*
 * xUnit tests of the money paths. Gelir, Gider and Odeme actions must move Kasa, Araclar and Cari
 * balances and write or remove matching hareket rows. An update must undo the old effect before
 * applying the new one, and a delete must undo it completely. Other tests cover the listing,
 * detail and delete actions for KasaHareket and CariHareket, the Rapor lists split by balance sign
 * or owner, and the same-day filter. Each check reads through a new Context so it sees saved rows
 * rather than entities tracked by the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MvcTicariOtomasyon.Controllers;
using MvcTicariOtomasyon.Models.Siniflar;
using Xunit;

namespace MvcTicariOtomasyon.Tests
{
    public class ParaTests : TestVeritabani
    {
        [Fact]
        public void Gelir_EkleKasayaGirerGuncelleBaskaKasayaTasir()
        {
            // Kasa 1 starts at Giren 10 and Bakiye 10, so a result of 510 can only come from
            // adding 500, not from overwriting. Kasa 2 starts empty.
            Ekle(new Kasa { Kasaadı = "A", Giren = 10, Bakiye = 10 });
            Ekle(new Kasa { Kasaadı = "B" });

            new GelirController().Gelirekle(new Gelir { GelirAciklama = "Kira", Tutar = 500, kasaid = 1 });
            Assert.Equal(510, Bul<Kasa>(1).Bakiye);
            Assert.Equal(510, Bul<Kasa>(1).Giren);
            var kh = new Context().Kasahareketler.Single();
            // The hareket copies the Kasa's new Bakiye of 510, keeps Cıkan at 0, builds Acıklama
            // as the Gelir text plus " Geliri", and links back through gelirid 1.
            Assert.Equal(new object[] { 1, 500, 0, 510, "Kira Geliri", 1 }, new object[] { kh.Kasaid, kh.Giren, kh.Cıkan, kh.Bakiye, kh.Acıklama, kh.gelirid });

            // Moving the Gelir to Kasa 2 with 300 takes the old 500 off Kasa 1 (510 − 500 = 10)
            // and adds 300 to Kasa 2. The single hareket is moved, not duplicated.
            new GelirController().Gelirguncelle(new Gelir { Gelirid = 1, GelirAciklama = "Kira", Tutar = 300, kasaid = 2 });
            Assert.Equal(10, Bul<Kasa>(1).Bakiye);
            Assert.Equal(300, Bul<Kasa>(2).Bakiye);
            Assert.Equal(2, new Context().Kasahareketler.Single().Kasaid);

            // Deleting takes the 300 back out of Kasa 2, so both Bakiye and Giren return to 0, and
            // removes the hareket together with the Gelir.
            new GelirController().Gelirsil(1);
            Assert.Empty(new Context().Gelirs);
            Assert.Equal(new[] { 0, 0 }, new[] { Bul<Kasa>(2).Bakiye, Bul<Kasa>(2).Giren });
            Assert.Empty(new Context().Kasahareketler);
        }

        [Fact]
        public void Gider_EkleKasadanCikarGuncelleBaskaKasayaTasir()
        {
            Ekle(new Kasa { Kasaadı = "A", Bakiye = 100 });
            Ekle(new Kasa { Kasaadı = "B" });

            // A 40 Gider on Bakiye 100 leaves 60 and records Cikan as -40, so outflows are
            // negative in both Kasa and KasaHareket. Acıklama gets " Gideri" appended.
            new GiderController().Giderekle(new Gider { GiderAciklama = "Yemek", Tutar = 40, kasaid = 1 });
            Assert.Equal(60, Bul<Kasa>(1).Bakiye);
            Assert.Equal(-40, Bul<Kasa>(1).Cikan);
            var kh = new Context().Kasahareketler.Single();
            Assert.Equal(new object[] { -40, 60, "Yemek Gideri", 1 }, new object[] { kh.Cıkan, kh.Bakiye, kh.Acıklama, kh.giderid });

            // The update returns 40 to Kasa 1 (back to 100) and charges 25 to the empty Kasa 2,
            // leaving -25, so a Kasa balance may drop below zero.
            new GiderController().Giderguncelle(new Gider { Giderid = 1, GiderAciklama = "Yemek", Tutar = 25, kasaid = 2 });
            Assert.Equal(100, Bul<Kasa>(1).Bakiye);
            Assert.Equal(-25, Bul<Kasa>(2).Bakiye);
            Assert.Equal(2, new Context().Kasahareketler.Single().Kasaid);

            // Deleting the Gider restores Kasa 2 to 0 on both Bakiye and Cikan and removes its
            // hareket.
            new GiderController().Gidersil(1);
            Assert.Empty(new Context().Giders);
            Assert.Equal(new[] { 0, 0 }, new[] { Bul<Kasa>(2).Bakiye, Bul<Kasa>(2).Cikan });
            Assert.Empty(new Context().Kasahareketler);
        }

        [Fact]
        public void Odeme_TahsilatArtirirOdemeAzaltir_SilGeriAlir()
        {
            Ekle(new Kasa { Kasaadı = "A" });
            Ekle(new Araclar { Aracplaka = "34 AB 1" });
            Ekle(new Cari { Cariad = "Ali" });

            // OdemeTuru 1 with both links adds 100 to the Kasa, the Araclar and the Cari. It
            // writes one AracHareket and one CariHareket, each on the Alacak side.
            new OdemeController().Odeme(new Odeme { OdemeTuru = 1, Tutar = 100, Kasaid = 1, Aracid = 1, Cariid = 1 });
            Assert.Equal(100, Bul<Kasa>(1).Bakiye);
            Assert.Equal(100, Bul<Araclar>(1).AracBakiye);
            Assert.Equal(100, Bul<Cari>(1).CariBakiye);
            Assert.Equal(100, new Context().Arachareketler.Single().Alacak);
            Assert.Equal(100, new Context().CariHareketler.Single().Alacak);

            // OdemeTuru 2 with no Aracid or Cariid affects only the Kasa: 100 − 30 = 70 with Cikan
            // -30. It adds a second KasaHareket while still leaving a single CariHareket.
            new OdemeController().Odeme(new Odeme { OdemeTuru = 2, Tutar = 30, Kasaid = 1 });
            Assert.Equal(70, Bul<Kasa>(1).Bakiye);
            Assert.Equal(-30, Bul<Kasa>(1).Cikan);
            Assert.Equal(100, Bul<Araclar>(1).AracBakiye);
            Assert.Equal(2, new Context().Kasahareketler.Count());
            Assert.Single(new Context().CariHareketler);

            // Deleting Odeme 2 reverses only its own effect: the Kasa returns to 100 with Cikan 0,
            // and its KasaHareket goes while Odeme 1 and its rows stay.
            new OdemeController().Odemesil(2);
            Assert.Single(new Context().Odemes);
            Assert.Equal(new[] { 100, 0 }, new[] { Bul<Kasa>(1).Bakiye, Bul<Kasa>(1).Cikan });
            Assert.Single(new Context().Kasahareketler);

            // A type 2 Odeme with links subtracts from the Araclar and the Cari as well, giving
            // 100 − 30 = 70 for each.
            new OdemeController().Odeme(new Odeme { OdemeTuru = 2, Tutar = 30, Kasaid = 1, Aracid = 1, Cariid = 1 });
            Assert.Equal(new[] { 70, 70 }, new[] { Bul<Araclar>(1).AracBakiye, Bul<Cari>(1).CariBakiye });
        }

        [Fact]
        public void OdemeGuncelle_EskiEtkiyiGeriAlipYeniyiUygular()
        {
            Ekle(new Kasa { Kasaadı = "A" });
            Ekle(new Araclar { Aracplaka = "34 AB 1" });
            Ekle(new Cari { Cariad = "Ali" });
            Ekle(new Cari { Cariad = "Veli" });
            Ekle(new Kasa { Kasaadı = "B" });
            new OdemeController().Odeme(new Odeme { OdemeTuru = 1, Tutar = 100, Kasaid = 1, Aracid = 1, Cariid = 1 });

            // The update changes type, amount, Kasa and Cari and drops Aracid. The old +100 comes
            // off Kasa 1, Araclar 1 and Cari 1, bringing them all to 0 with Giren 0. Then -50 goes
            // to Kasa 2 and Cari 2. The AracHareket is removed and not written again.
            new OdemeController().OdemeGuncelle(new Odeme { Odemeid = 1, OdemeTuru = 2, Tutar = 50, Kasaid = 2, Cariid = 2 });

            Assert.Equal(0, Bul<Kasa>(1).Bakiye);
            Assert.Equal(0, Bul<Kasa>(1).Giren);
            Assert.Equal(-50, Bul<Kasa>(2).Bakiye);
            Assert.Equal(0, Bul<Araclar>(1).AracBakiye);
            Assert.Equal(0, Bul<Cari>(1).CariBakiye);
            Assert.Equal(-50, Bul<Cari>(2).CariBakiye);
            Assert.Empty(new Context().Arachareketler);
            var ch = new Context().CariHareketler.Single();
            // For type 2 the CariHareket records a positive Borc of 50 with Acıklama "Ödeme",
            // while the KasaHareket records Cıkan -50 and Bakiye -50.
            Assert.Equal(new object[] { 2, 50, "Ödeme" }, new object[] { ch.Cariid, ch.Borc, ch.Acıklama });
            var kh = new Context().Kasahareketler.Single();
            Assert.Equal(new object[] { 2, -50, -50 }, new object[] { kh.Kasaid, kh.Cıkan, kh.Bakiye });
            // An update without Aracid stores null, not 0.
            Assert.Null(Bul<Odeme>(1).Aracid);

            // Moving 20 from Cari 2 to Cari 1 undoes Cari 2's -50 back to 0, and the one
            // CariHareket follows to Cari 1.
            new OdemeController().OdemeGuncelle(new Odeme { Odemeid = 1, OdemeTuru = 2, Tutar = 20, Kasaid = 2, Cariid = 1 });
            Assert.Equal(0, Bul<Cari>(2).CariBakiye);
            Assert.Equal(1, new Context().CariHareketler.Single().Cariid);

            // Deleting undoes the current state: Kasa 2's Bakiye and Cikan and Cari 1's balance
            // all return to 0, and every hareket row is removed.
            new OdemeController().Odemesil(1);
            Assert.Equal(new[] { 0, 0, 0 }, new[] { Bul<Kasa>(2).Bakiye, Bul<Kasa>(2).Cikan, Bul<Cari>(1).CariBakiye });
            Assert.Empty(new Context().CariHareketler);
            Assert.Empty(new Context().Kasahareketler);
        }

        [Fact]
        public void Kasadetay_HareketEkleListeleSil()
        {
            Ekle(new Kasa { Kasaadı = "A" });
            Ekle(new Kasa { Kasaadı = "B" });
            // Manual hareket rows for two Kasas; the second has no Acıklama.
            new KasadetayController().Kasahareket(new KasaHareket { Kasaid = 1, Giren = 5, Acıklama = "Elle" });
            new KasadetayController().Kasahareket(new KasaHareket { Kasaid = 2, Giren = 7 });

            // Index and Kasahareketdetay both filter by Kasa id, KasaHareketController.Index lists
            // all rows, and an unknown Kasa id gives a 404 result instead of an empty list.
            Assert.Equal(5, Liste<KasaHareket>(new KasadetayController().Index(1)).Single().Giren);
            Assert.Equal(7, Liste<KasaHareket>(new KasadetayController().Kasahareketdetay(2)).Single().Giren);
            Assert.Equal(2, Liste<KasaHareket>(new KasaHareketController().Index()).Count);
            Assert.IsType<HttpNotFoundResult>(new KasadetayController().Index(99));

            // Deleting hareket 1 redirects with id 1 in the route values and leaves the other
            // Kasa's row.
            var sonuc = (RedirectToRouteResult)new KasadetayController().Hareketsil(1);
            Assert.Equal(1, sonuc.RouteValues["id"]);
            Assert.Single(new Context().Kasahareketler);
        }

        [Fact]
        public void CariHareket_EkleDetaydaListeleSil()
        {
            Ekle(new Cari { Cariad = "Ali" });
            Ekle(new Cari { Cariad = "Veli" });
            new CariHareketController().Carihareket(new CariHareket { Cariid = 1, Borc = 5 });
            new CariHareketController().Carihareket(new CariHareket { Cariid = 2, Borc = 7 });

            // Index and Carihareketdata filter by Cari id, CariHareketController.Index lists both
            // rows, and an unknown Cari id gives a 404 result.
            Assert.Equal(5, Liste<CariHareket>(new CariHareketDetayController().Index(1)).Single().Borc);
            Assert.Equal(7, Liste<CariHareket>(new CariHareketDetayController().Carihareketdata(2)).Single().Borc);
            Assert.Equal(2, Liste<CariHareket>(new CariHareketController().Index()).Count);
            Assert.IsType<HttpNotFoundResult>(new CariHareketDetayController().Carihareketdata(99));

            new CariHareketController().Hareketsil(1);
            Assert.Single(new Context().CariHareketler);
        }

        [Fact]
        public void Rapor_BakiyeninIsaretineGoreAyirir()
        {
            // Balances of -5, 0 and 5 show that the reports split strictly by sign, so the Cari at
            // 0 is in neither list.
            Ekle(new Cari { Cariad = "Borçlu", CariBakiye = -5 });
            Ekle(new Cari { Cariad = "Sıfır", CariBakiye = 0 });
            Ekle(new Cari { Cariad = "Alacaklı", CariBakiye = 5 });
            Ekle(new Araclar { Aracplaka = "34 AB 1", Cariid = 3 });
            Ekle(new Araclar { Aracplaka = "34 AB 2", Cariid = 1 });

            Assert.Equal("Borçlu", Liste<Cari>(new RaporController().Borclular()).Single().Cariad);
            Assert.Equal("Alacaklı", Liste<Cari>(new RaporController().Alacaklılar()).Single().Cariad);
            // Cariaraclar filters Araclar by owning Cariid: Cari 3 owns only "34 AB 1", and Cari 2
            // owns none, so it gets an empty list rather than a 404.
            Assert.Equal("34 AB 1", Liste<Araclar>(new RaporController().Cariaraclar(3)).Single().Aracplaka);
            Assert.Empty(Liste<Araclar>(new RaporController().Cariaraclar(2)));
        }

        [Fact]
        public void GünlükKasaHareketleri_YalnizBugunuGosterir()
        {
            // DateTime.Today is local midnight. The four rows probe the edges of the day: one
            // second before it, exactly at it, at 23:59:59, and the next midnight.
            var bugun = DateTime.Today;
            Ekle(new KasaHareket { Acıklama = "dün", Tarih = bugun.AddSeconds(-1) });
            Ekle(new KasaHareket { Acıklama = "gece", Tarih = bugun });
            Ekle(new KasaHareket { Acıklama = "akşam", Tarih = bugun.AddHours(23).AddMinutes(59).AddSeconds(59) });
            Ekle(new KasaHareket { Acıklama = "yarın", Tarih = bugun.AddDays(1) });

            var liste = Liste<KasaHareket>(new RaporController().GünlükKasaHareketleri());
            // Only the half-open range from today's midnight up to tomorrow's is kept, so "dün"
            // and "yarın" drop out, and the two results come back in time order.
            Assert.Equal(new[] { "gece", "akşam" }, liste.Select(x => x.Acıklama));
        }
    }
}
