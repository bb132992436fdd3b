using MvcTicariOtomasyon.Models.Siniflar; // Model sınıfları için namespace
using System; // DateTime ve diğer temel yapılar için
using System.Collections.Generic; // List ve Enumerable için
using System.Linq; // LINQ metotları (Where, ToList vb.) için
using System.Web.Mvc; // MVC Controller yapıları için

namespace MvcTicariOtomasyon.Controllers
{
    /// <summary>
    /// Applies to every action below, so unauthenticated requests never reach any report.
    /// </summary>
    [Authorize] // Bu controller'daki tüm işlemler için yetki gerekli
    public class RaporController : Controller
    {
        // Veritabanı bağlantı nesnesi (Entity Framework context)
        Context c = new Context();

        // Ana rapor sayfasını gösterir
        public ActionResult Index()
        {
            return View();
        }

        // Borçlu carileri listeler (Bakiyesi eksi olanlar)
        [HttpGet]
        public ActionResult Borclular()
        {
            // Sadece bakiyesi negatif (eksi) olan carileri getirir
            List<Cari> borclular = c.Caris.Where(x => x.CariBakiye < 0).ToList();
            return View(borclular);
        }

        // Alacaklı carileri listeler (Bakiyesi artı olanlar)
        public ActionResult Alacaklılar()
        {
            // Sadece bakiyesi pozitif (artı) olan carileri getirir
            List<Cari> alacaklilar = c.Caris.Where(x => x.CariBakiye > 0).ToList();
            // Accounts with a balance of exactly zero appear in neither this list nor the debtors
            // list.
            return View(alacaklilar);
        }

        // Günlük kasa hareketlerini listeler
        public ActionResult GünlükKasaHareketleri()
        {
            // The day comes from the server's local clock, so "today" follows the server's time
            // zone, not the user's.
            DateTime bugun = DateTime.Today; // Bugünün tarihi
            // Günün başlangıcını (00:00:00) ve bitişini (ertesi günün 00:00:00'ı) belirle
            DateTime baslangicSaat = new DateTime(bugun.Year, bugun.Month, bugun.Day, 0, 0, 0);
            // The start is compared inclusively and the next midnight exclusively, so the whole
            // last second of the day is included.
            DateTime bitisSaat = baslangicSaat.AddDays(1);

            // Bugünden kasa hareketlerini çeker
            List<KasaHareket> kasaHarekets = c.Kasahareketler
                .Where(x => x.Tarih >= baslangicSaat && x.Tarih < bitisSaat)
                .ToList();

            return View(kasaHarekets); // Raporu gösterir
        }

        // Bir carinin araçlarını listeler
        public ActionResult Cariaraclar(int id)
        {
            // Belirtilen carinin araçlarını getirir
            var values = c.Araclars.Where(x => x.Cariid == id).ToList();
            // An id with no matching vehicles, or with no matching account, gives an empty list
            // rather than an error.
            return View(values);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                c.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
