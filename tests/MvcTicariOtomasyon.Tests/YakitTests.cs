/*
 * Tests how fuel records move kilometres and money: purchases at a petrol firm paid from a cash
 * box (Yakıt), fuel drawn from a depot (Depoyakıt), and depot refills (DepoyaYakit). The
 * constructor seeds the same caris, cash box, depot and vehicles for every test. Durum takes a
 * fresh snapshot after each action. Each case checks that add applies its effects, that update
 * reverses the old record before applying the new one, that delete restores the seeded state, and
 * that an error writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MvcTicariOtomasyon.Controllers;
using MvcTicariOtomasyon.Models.Siniflar;
using Xunit;

namespace MvcTicariOtomasyon.Tests
{
    public class YakitTests : TestVeritabani
    {
        // Cari 1 the petrol firm, cari 2 the owner of both vehicles; araç 1 is in group 1, araç 2 in group 2.
        public YakitTests()
        {
            Ekle(new Cari { Cariad = "Petrol" });
            Ekle(new Cari { Cariad = "Sahibi" });
            Ekle(new Kasa { Kasaadı = "Merkez" });
            Ekle(new YakıtDepo { DepoAdi = "Ana", DepoLT = 1000, KalanLT = 500 });
            Ekle(new Araclar { Aracplaka = "34 AB 1", Aracgrubuid = 1, Cariid = 2, Soforid = 1, Km = 1000 });
            Ekle(new Araclar { Aracplaka = "06 XY 2", Aracgrubuid = 2, Cariid = 2, Soforid = 2, Km = 1000 });
        }

        /// <summary>
        /// With the defaults, 100 L × 40 gives a total of 4000 with 1000 paid. The trip is 1000 →
        /// 1400, which is 400 km, and 100 L / 400 km × 100 gives 25.
        /// </summary>
        static Yakıt Yakit(int aracid, bool arackart, int sonkm = 1400)
        {
            return new Yakıt { Aracid = aracid, Petrolid = 1, Kasaid = 1, İlkkm = 1000, Sonkm = sonkm, AlinanLt = 100, Birimtutar = 40, Odenentutar = 1000, Arackart = arackart };
        }

        /// <summary>
        /// Returns { vehicle Km, vehicle AracBakiye, owner cari 2 CariBakiye, kasa 1 Bakiye }, in
        /// that order, from a new Context so it sees saved values.
        /// </summary>
        static int[] Durum(int aracid)
        {
            var c = new Context();
            return new[] { c.Araclars.Find(aracid).Km, c.Araclars.Find(aracid).AracBakiye, c.Caris.Find(2).CariBakiye, c.Kasas.Find(1).Bakiye };
        }

        /// <summary>
        /// The cash box always drops by the 1000 paid. With the card, the vehicle balance is
        /// charged the full -4000, but only the group 2 vehicle also charges its owner: -(4000 −
        /// 1000) = -3000. Without the card, neither balance moves.
        /// </summary>
        [Theory]
        [InlineData(1, true, -4000, 0)]
        [InlineData(1, false, 0, 0)]
        [InlineData(2, true, -4000, -3000)]
        [InlineData(2, false, 0, 0)]
        public void Yakıtekle_KmKasaVeKartlaBakiyeler(int aracid, bool arackart, int arac, int sahibi)
        {
            Assert.IsType<RedirectToRouteResult>(new YakıtController().Yakıtekle(Yakit(aracid, arackart)));
            Assert.Equal(new[] { 1400, arac, sahibi, -1000 }, Durum(aracid));
            var yakit = Bul<Yakıt>(1);
            Assert.Equal(4000, yakit.Toplamtutar);
            Assert.Equal(400, yakit.Yapılankm);
            Assert.Equal(25, yakit.Yakıtyüzde);
        }

        /// <summary>
        /// With the petrol card the firm's CariBorc is -4000 in both cases. For vehicle 1 the 1000
        /// paid lands in CariAlacak, leaving -3000. For vehicle 2 it does not, leaving -4000.
        /// </summary>
        [Theory]
        [InlineData(1, -4000, 1000, -3000)]
        [InlineData(2, -4000, 0, -4000)]
        public void Yakıt_PetrolKartiFirmayiBorclandirirSilGeriAlir(int aracid, int borc, int alacak, int bakiye)
        {
            var yakit = Yakit(aracid, true);
            yakit.Petrolkart = true;
            new YakıtController().Yakıtekle(yakit);
            var firma = Bul<Cari>(1);
            Assert.Equal(new[] { borc, alacak, bakiye }, new[] { firma.CariBorc, firma.CariAlacak, firma.CariBakiye });

            // Deleting restores Km 1000, zero balances and the firm's balance. A second delete of
            // the same id gets HttpNotFound.
            Assert.IsType<RedirectToRouteResult>(new YakıtController().Yakıtsil(1));
            Assert.Equal(new[] { 1000, 0, 0, 0 }, Durum(aracid));
            Assert.Equal(0, Bul<Cari>(1).CariBakiye + Bul<Cari>(1).CariAlacak);
            Assert.Empty(new Context().Yakıts);
            Assert.IsType<HttpNotFoundResult>(new YakıtController().Yakıtsil(1));
        }

        [Fact]
        public void YakıtGüncelle_YeniAracinSahibiniBorclandirir_HatadaHicbirSeyYazilmaz()
        {
            // Vehicle 3 is in group 2 and owned by cari 3. Moving the record to it expects Km 1400
            // and -4000 on vehicle 3, the old owner back to 0, the cash box still at -1000
            // (charged once), and the new owner at -3000.
            Ekle(new Cari { Cariad = "Yeni Sahip" });
            Ekle(new Araclar { Aracplaka = "35 CD 3", Aracgrubuid = 2, Cariid = 3, Km = 1000 });
            new YakıtController().Yakıtekle(Yakit(2, true));
            var yeni = Yakit(3, true);
            yeni.Yakitid = 1;
            new YakıtController().YakıtGüncelle(yeni);
            var sonra = Durum(3).Concat(new[] { Bul<Cari>(3).CariBakiye }).ToArray();
            Assert.Equal(new[] { 1400, -4000, 0, -1000, -3000 }, sonra);

            // A zero-km trip (Sonkm = İlkkm) returns the Error view and leaves every balance as it
            // was.
            yeni.Sonkm = yeni.İlkkm;
            Assert.Equal("Error", ((ViewResult)new YakıtController().YakıtGüncelle(yeni)).ViewName);
            Assert.Equal(sonra, Durum(3).Concat(new[] { Bul<Cari>(3).CariBakiye }));
        }

        [Fact]
        public void Yakıtekle_AyniKmHataSayfasinaGider()
        {
            var sonuc = Assert.IsType<ViewResult>(new YakıtController().Yakıtekle(Yakit(1, true, 1000)));
            Assert.Equal("Error", sonuc.ViewName);
            Assert.Empty(new Context().Yakıts);
        }

        [Fact]
        public void YakıtGüncelle_EskiEtkiyiGeriAlipYeniyiUygular()
        {
            // The update to 50 L × 40 = 2000 over 1000 → 1500 km leaves vehicle -2000, owner
            // -(2000 − 1000) = -1000, and cash -1000 (not doubled), with Yapılankm 500.
            new YakıtController().Yakıtekle(Yakit(2, true));
            var yeni = Yakit(2, true, 1500);
            yeni.Yakitid = 1;
            yeni.AlinanLt = 50;
            Assert.IsType<RedirectToRouteResult>(new YakıtController().YakıtGüncelle(yeni));

            Assert.Equal(new[] { 1500, -2000, -1000, -1000 }, Durum(2));
            Assert.Equal(500, Bul<Yakıt>(1).Yapılankm);

            new YakıtController().Yakıtsil(1);
            Assert.Empty(new Context().Yakıts);
        }

        [Fact]
        public void Yakıt_JsonAracinDegerleriniVerir()
        {
            Assert.Equal(1000, new YakıtController().GetKm(2).Data);
            Assert.Equal(2, ((JsonResult)new YakıtController().GetAracgrup(2)).Data);
            Assert.Equal(2, new YakıtController().Getsofor(2).Data);
            Assert.Equal("06 XY 2", ((List<Araclar>)((JsonResult)new YakıtController().GetAraclar("06 XY 2")).Data).Single().Aracplaka);
            Assert.Equal(2, ((List<Araclar>)((JsonResult)new YakıtController().GetAraclar("all")).Data).Count);
        }

        [Fact]
        public void DepoYakıt_DepoyuDusururGuncelleGeriAlir()
        {
            // 100 L × 30 = 3000 drawn from the depot, so 500 → 400 L, or 40% of 1000. The vehicle
            // and owner are each charged -3000. No cash box is involved, so Kasa stays 0.
            var yakit = new Depoyakıt { Aracid = 2, Yakıtdepoid = 1, İlkkm = 1000, Sonkm = 1200, AlinanLt = 100, Birimtutar = 30, Arackart = true };
            Assert.IsType<RedirectToRouteResult>(new DepoYakıtController().Yakıtekle(yakit));
            var depo = Bul<YakıtDepo>(1);
            Assert.Equal(400, depo.KalanLT);
            Assert.Equal(40m, depo.DepoYüzde);
            Assert.Equal(new[] { 1200, -3000, -3000, 0 }, Durum(2));

            // The update to 50 L puts 50 L back in the depot (450) and halves both charges to
            // -1500.
            yakit.Depoyakıtid = 1;
            yakit.AlinanLt = 50;
            yakit.Sonkm = 1100;
            new DepoYakıtController().YakıtGüncelle(yakit);
            Assert.Equal(450, Bul<YakıtDepo>(1).KalanLT);
            Assert.Equal(new[] { 1100, -1500, -1500, 0 }, Durum(2));

            yakit.Arackart = false;
            new DepoYakıtController().YakıtGüncelle(yakit);
            Assert.Equal(new[] { 1100, 0, 0, 0 }, Durum(2));
            // The zero-km error must leave the depot at 450.
            yakit.Sonkm = 1000;
            Assert.Equal("Error", ((ViewResult)new DepoYakıtController().YakıtGüncelle(yakit)).ViewName);
            Assert.Equal(450, Bul<YakıtDepo>(1).KalanLT);

            // The card is restored before the delete, so the delete reverses a charged record. The
            // depot returns to 500 L, which is 50%.
            yakit.Arackart = true;
            yakit.Sonkm = 1100;
            new DepoYakıtController().YakıtGüncelle(yakit);
            new DepoYakıtController().Yakıtsil(1);
            Assert.Empty(new Context().Depoyakıt);
            Assert.Equal(new[] { 1000, 0, 0, 0 }, Durum(2));
            Assert.Equal(50m, Bul<YakıtDepo>(1).DepoYüzde);
        }

        /// <summary>
        /// The refill is 200 L × 30 = 6000. The depot goes 500 → 700 (70%) and the cash box goes to
        /// -1000. The firm is charged -(6000 − 1000) = -5000 only when Firmaisle is set.
        /// </summary>
        [Theory]
        [InlineData(true, -5000)]
        [InlineData(false, 0)]
        public void DepoyaYakit_DepoyuDoldururFirmaylaCariyiIsler(bool firmaisle, int firma)
        {
            Assert.IsType<RedirectToRouteResult>(new DepoyaYakitController().Yakıtekle(new DepoyaYakit { YakıtDepoid = 1, Firmaid = 1, Kasaid = 1, AlınanLT = 200, BirimFiyat = 30, OdenenFiyat = 1000, Firmaisle = firmaisle }));
            Assert.Equal(700, Bul<YakıtDepo>(1).KalanLT);
            Assert.Equal(70m, Bul<YakıtDepo>(1).DepoYüzde);
            Assert.Equal(-1000, Bul<Kasa>(1).Bakiye);
            Assert.Equal(firma, Bul<Cari>(1).CariBakiye);
            Assert.Equal(6000, Bul<DepoyaYakit>(1).ToplamFiyat);
        }

        [Fact]
        public void YakıtDepogüncelle_EskiEtkiyiGeriAlipYeniyiUygular()
        {
            Ekle(new Kasa { Kasaadı = "Şube" });
            new DepoyaYakitController().Yakıtekle(new DepoyaYakit { YakıtDepoid = 1, Firmaid = 1, Kasaid = 1, AlınanLT = 200, BirimFiyat = 30, OdenenFiyat = 1000, Firmaisle = true });

            // Reversing the first refill and applying 100 L paid 500 without the firm leaves 600
            // L, cash -500 and firm 0.
            new DepoyaYakitController().YakıtDepogüncelle(new DepoyaYakit { Depoyayakitid = 1, YakıtDepoid = 1, Firmaid = 1, Kasaid = 1, AlınanLT = 100, BirimFiyat = 30, OdenenFiyat = 500, Firmaisle = false });

            Assert.Equal(600, Bul<YakıtDepo>(1).KalanLT);
            Assert.Equal(-500, Bul<Kasa>(1).Bakiye);
            Assert.Equal(0, Bul<Cari>(1).CariBakiye);

            // Moving to firm 2 and kasa 2 returns kasa 1 to 0, charges firm 2 -(3000 − 500) =
            // -2500, and takes 500 from kasa 2.
            new DepoyaYakitController().YakıtDepogüncelle(new DepoyaYakit { Depoyayakitid = 1, YakıtDepoid = 1, Firmaid = 2, Kasaid = 2, AlınanLT = 100, BirimFiyat = 30, OdenenFiyat = 500, Firmaisle = true });
            Assert.Equal(new[] { 0, -2500, -500 }, new[] { Bul<Kasa>(1).Bakiye, Bul<Cari>(2).CariBakiye, Bul<Kasa>(2).Bakiye });

            new DepoyaYakitController().Depoyayakitsil(1);
            Assert.Empty(new Context().DepoyaYakits);
            Assert.Equal(new[] { 500, 0, 0, 0 }, new[] { Bul<YakıtDepo>(1).KalanLT, Bul<Cari>(2).CariBakiye, Bul<Cari>(2).CariAlacak, Bul<Kasa>(2).Bakiye });
        }
    }
}
