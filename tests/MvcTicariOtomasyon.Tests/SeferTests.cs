/*
 * xUnit tests of sefer posting. Seferekle must spread one fixed set of amounts over the Kasa, the
 * vehicle, the customer and the owner according to KomisyonluSefer, Carimi and the vehicle's
 * group, and Sefersil must bring all of them back to zero. Other tests cover refusing a sefer with
 * no Kasa, update as undo-then-apply, the JSON lookups, and masraf entries that merge their lines
 * and post the total against the vehicle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MvcTicariOtomasyon.Controllers;
using MvcTicariOtomasyon.Models.Siniflar;
using Xunit;

namespace MvcTicariOtomasyon.Tests
{
    public class SeferTests : TestVeritabani
    {
        // Cari 1 the customer (group 1), cari 2 the carrier (group 4), cari 3 the owner of both vehicles;
        // araç 1 is in group 1, araç 2 in group 2.
        public SeferTests()
        {
            Ekle(new Cari { Cariad = "Müşteri", CariGrupid = 1 });
            Ekle(new Cari { Cariad = "Nakliyeci", CariGrupid = 4 });
            Ekle(new Cari { Cariad = "Sahibi", CariGrupid = 1 });
            Ekle(new Guzergah { Guzergahadı = "İstanbul-Ankara" });
            Ekle(new Kasa { Kasaadı = "Merkez" });
            Ekle(new Araclar { Aracplaka = "34 AB 1", Aracgrubuid = 1, Cariid = 3, Soforid = 3 });
            Ekle(new Araclar { Aracplaka = "06 XY 2", Aracgrubuid = 2, Cariid = 3, Soforid = 1 });
        }

        /// <summary>
        /// Every sefer uses the same figures, so each expected value can be checked by hand:
        /// Nakliyefiyat 1000, Aracaödenentutar 100, Komisyon 50, NavlunBedel 1200 and Alinantutar
        /// 200, with customer Cari 1, Nakliyeci Cari 2 and Kasa 1.
        /// </summary>
        static Seferler Sefer(bool komisyonlu, bool carimi, int aracid)
        {
            return new Seferler { Seferno = "S1", Aracid = aracid, Cariid = 1, Nakliyeciid = 2, Güzergahid = 1, Kasaid = 1, KomisyonluSefer = komisyonlu, Carimi = carimi, Nakliyefiyat = 1000, Aracaödenentutar = 100, Komisyon = 50, NavlunBedel = 1200, Alinantutar = 200 };
        }

        /// <summary>
        /// Snapshot in a fixed order: Kasa 1's Bakiye, the vehicle's AracBakiye, the balances of
        /// Cari 1 and Cari 3, then the counts of AracHareket, CariHareket and KasaHareket rows. A
        /// new Context makes it read saved values.
        /// </summary>
        static int[] Durum(int aracid)
        {
            var c = new Context();
            return new[] { c.Kasas.Find(1).Bakiye, c.Araclars.Find(aracid).AracBakiye, c.Caris.Find(1).CariBakiye, c.Caris.Find(3).CariBakiye, c.Arachareketler.Count(), c.CariHareketler.Count(), c.Kasahareketler.Count() };
        }

        /// <summary>
        /// In the komisyonlu rows, Carimi puts the 50 Komisyon against the vehicle as -50, and
        /// otherwise into the Kasa as +50. For group 2 vehicles, owner Cari 3 always mirrors the
        /// vehicle's balance: -50, 850 or 900. For group 1 it stays 0. The first row changes
        /// AracBakiye yet writes no hareket rows.
        /// </summary>
        [Theory]
        [InlineData(true, true, 1, 0, -50, 0, 0, 0, 0, 0)]
        [InlineData(true, true, 2, 0, -50, 0, -50, 1, 1, 0)]
        [InlineData(true, false, 1, 50, 0, 0, 0, 0, 0, 0)]
        [InlineData(false, true, 1, 200, 950, -950, 0, 2, 2, 1)]
        [InlineData(false, false, 1, 150, 950, -1000, 0, 2, 1, 2)]
        [InlineData(false, true, 2, 200, 850, -1000, 850, 3, 4, 1)]
        [InlineData(false, false, 2, 250, 900, -1000, 900, 2, 3, 2)]
        public void Seferekle_HerDalBakiyeleriVeHareketleriYazar(bool komisyonlu, bool carimi, int aracid, int kasa, int arac, int cari, int sahibi, int aracHareket, int cariHareket, int kasaHareket)
        {
            Assert.IsType<RedirectToRouteResult>(new SeferlerController().Seferekle(Sefer(komisyonlu, carimi, aracid)));
            Assert.Equal(new[] { kasa, arac, cari, sahibi, aracHareket, cariHareket, kasaHareket }, Durum(aracid));

            Assert.IsType<RedirectToRouteResult>(new SeferlerController().Sefersil(1));
            // new int[7] is seven zeros, so Sefersil must undo every balance and remove every
            // hareket row Seferekle wrote.
            Assert.Equal(new int[7], Durum(aracid));
        }

        [Fact]
        public void Sefer_KasasizCariliSeferHataVerirHicbirSeyYazmaz()
        {
            // A sefer that is not komisyonlu but is Carimi, with Kasaid 0, must return the Error
            // view and save nothing: no sefer, no balance change and no hareket.
            var kasasiz = Sefer(false, true, 2);
            kasasiz.Kasaid = 0;
            Assert.Equal("Error", ((ViewResult)new SeferlerController().Seferekle(kasasiz)).ViewName);
            Assert.Empty(new Context().Seferlers);
            Assert.Equal(new int[7], Durum(2));

            // Once a valid sefer exists, updating it to Kasaid 0 is refused as well. The snapshot
            // keeps exactly the values of the Theory's sixth row.
            new SeferlerController().Seferekle(Sefer(false, true, 2));
            kasasiz.Seferid = 1;
            Assert.Equal("Error", ((ViewResult)new SeferlerController().SeferGüncelle(kasasiz)).ViewName);
            Assert.Equal(new[] { 200, 850, -1000, 850, 3, 4, 1 }, Durum(2));
        }

        [Fact]
        public void SeferGüncelle_EskiEtkiyiGeriAlipYeniyiUygular()
        {
            new SeferlerController().Seferekle(Sefer(false, true, 2));
            var yeni = Sefer(true, false, 2);
            yeni.Seferid = 1;
            // Switching the sefer to komisyonlu and not Carimi undoes the whole old posting. Only
            // Kasa +50 and a single KasaHareket remain, and the stored sefer now has
            // KomisyonluSefer set.
            Assert.IsType<RedirectToRouteResult>(new SeferlerController().SeferGüncelle(yeni));
            Assert.Equal(new[] { 50, 0, 0, 0, 0, 0, 1 }, Durum(2));
            Assert.True(Bul<Seferler>(1).KomisyonluSefer);

            new SeferlerController().Sefersil(1);
            Assert.Empty(new Context().Seferlers);
        }

        [Fact]
        public void Seferler_JsonAracinDegerleriniVerir()
        {
            // Expected values follow from the constructor's rows: for vehicle 2, Getcariid gives 1
            // and Getarac gives 2. An unknown id gives null Data rather than an error.
            Assert.Equal(1, new SeferlerController().Getcariid(2).Data);
            Assert.Equal(2, new SeferlerController().Getarac(2).Data);
            Assert.Equal(1, ((JsonResult)new SeferlerController().GetAracgrup(1)).Data);
            Assert.Null(new SeferlerController().Getarac(99).Data);
        }

        [Fact]
        public void Masrafekle_SatirlariBirlestirirToplariAractanDuser()
        {
            new SeferlerController().Seferekle(Sefer(true, false, 1));
            // Only the first line carries Aracid and Seferid. The second line is merged into the
            // same Aracmasraf as "Lastik:250", and the amounts add up to 350.
            var satirlar = new List<Aracmasraf> { new Aracmasraf { Aracid = 2, Seferid = 1, Masraf = "Yağ", Tutar = 100 }, new Aracmasraf { Masraf = "Lastik", Tutar = 250 } };
            Assert.IsType<RedirectToRouteResult>(new AracmasrafController().Masrafekle(satirlar));

            var masraf = new Context().Aracmasraf.Single();
            Assert.Equal("Yağ:100,Lastik:250", masraf.Masraf);
            Assert.Equal(350, masraf.Tutar);
            // The vehicle's AracBakiye drops by the 350 total. Its AracHareket stores Borc as -350
            // and copies the sefer's Nakliyeci Cariad and Guzergahadı as text.
            Assert.Equal(-350, Bul<Araclar>(2).AracBakiye);
            var hareket = new Context().Arachareketler.Single();
            Assert.Equal(new object[] { 2, -350, "Nakliyeci", "İstanbul-Ankara" }, new object[] { hareket.Aracid, hareket.Borc, hareket.AracNakliyeci, hareket.AracGuzergah });
        }

        [Fact]
        public void MasrafDuzenle_EskiToplamiGeriAlipYenisiniYazar()
        {
            new SeferlerController().Seferekle(Sefer(true, false, 1));
            // A manual AracHareket with Alacak 10 sits beside the masraf's row, so the test can
            // check that the masraf and sefer paths leave it alone.
            Ekle(new AracHareket { Aracid = 2, Alacak = 10 });
            new AracmasrafController().Masrafekle(new List<Aracmasraf> { new Aracmasraf { Aracid = 2, Seferid = 1, Masraf = "Yağ", Tutar = 100 } });

            // The edit backs out the old 100 and charges 80 + 20, so AracBakiye stays at -100. The
            // lines are written again as "Yağ:80,Fren:20".
            Assert.IsType<RedirectToRouteResult>(new AracmasrafController().MasrafDuzenle(new List<Aracmasraf> { new Aracmasraf { Aracmasrafid = 1, Aracid = 2, Seferid = 1, Masraf = "Yağ", Tutar = 80 }, new Aracmasraf { Masraf = "Fren", Tutar = 20 } }));

            Assert.Equal("Yağ:80,Fren:20", Bul<Aracmasraf>(1).Masraf);
            Assert.Equal(-100, Bul<Araclar>(2).AracBakiye);
            var sefer = Sefer(true, false, 1);
            sefer.Seferid = 1;
            new SeferlerController().SeferGüncelle(sefer);
            // After SeferGüncelle both vehicle rows survive: Alacak plus Borc gives 10 for the
            // manual row and -100 for the masraf row.
            Assert.Equal(new[] { 10, -100 }, new Context().Arachareketler.Select(x => x.Alacak + x.Borc));
            Assert.Single(Liste<Aracmasraf>(new AracmasrafController().AracMasraf(2)));

            // Deleting the masraf gives back its 100, bringing AracBakiye to 0, and removes only
            // its own hareket, so the manual Alacak 10 row remains.
            new AracmasrafController().Aracmasrafsil(1);
            Assert.Empty(new Context().Aracmasraf);
            Assert.Equal(0, Bul<Araclar>(2).AracBakiye);
            Assert.Equal(10, new Context().Arachareketler.Single().Alacak);
        }

        [Fact]
        public void AracHareket_EkleAracaGoreListeleSil()
        {
            // Aracharaket saves each row as given. AracHareketi filters by Aracid and gives a 404
            // result for an unknown vehicle, Index lists all rows, and Hareketsil removes one row.
            new AracHareketController().Aracharaket(new AracHareket { Aracid = 1, Alacak = 10 });
            new AracHareketController().Aracharaket(new AracHareket { Aracid = 2, Alacak = 20 });

            Assert.Equal(20, Liste<AracHareket>(new AracHareketController().AracHareketi(2)).Single().Alacak);
            Assert.Equal(2, Liste<AracHareket>(new AracHareketController().Index()).Count);
            Assert.IsType<HttpNotFoundResult>(new AracHareketController().AracHareketi(99));

            new AracHareketController().Hareketsil(1);
            Assert.Single(new Context().Arachareketler);
        }
    }
}
