/*
 * Records vehicle expenses and keeps each vehicle's debt, balance and movement log in step with
 * them. A posted list of expense lines is folded into one Aracmasraf row: the names and amounts
 * are joined into one string, and the amounts are summed into Tutar. That sum is subtracted from
 * the vehicle's Aracborc and AracBakiye, and a matching AracHareket movement is written. Editing
 * and deleting first undo the old amount and remove the old movement, which MasrafHareketi finds
 * by the expense's vehicle, trip, negated amount and description prefix. All actions share one
 * context per controller instance, which Dispose releases.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    /// <summary>
    /// Every action here needs an authenticated user.
    /// </summary>
    [Authorize]
    public class AracmasrafController : Controller
    {
        /// <summary>
        /// This one context serves all actions of the request, so repeated Find calls on the same
        /// key return the same tracked entity.
        /// </summary>
        Context c = new Context();


        // GET: Aracmasraf
        public ActionResult Index()
        {
            var masraflar = c.Aracmasraf.ToList();
            return View(masraflar);
        }

        [HttpGet]
        public ActionResult Masrafekle()
        {
            // Trip dropdown: the trip number is shown and the trip id is posted back.
            List<SelectListItem> dgr1 = (from x in c.Seferlers.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Seferno.ToString(),
                                             Value = x.Seferid.ToString()
                                         }).ToList();
            ViewBag.dgr1 = dgr1;
            // Vehicle dropdown: the plate is shown and the vehicle id is posted back.
            List<SelectListItem> dgr2 = (from x in c.Araclars.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Aracplaka,
                                             Value = x.Aracid.ToString()
                                         }).ToList();
            ViewBag.dgr2 = dgr2;
            return View();
        }

        public ActionResult MasrafGetir(int id)
        {
            List<SelectListItem> dgr1 = (from x in c.Seferlers.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Seferno.ToString(),
                                             Value = x.Seferid.ToString()
                                         }).ToList();
            ViewBag.dgr1 = dgr1;
            List<SelectListItem> dgr2 = (from x in c.Araclars.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Aracplaka,
                                             Value = x.Aracid.ToString()
                                         }).ToList();
            ViewBag.dgr2 = dgr2;
            // Find returns null for an unknown id, and the view then gets a null model.
            var masraf = c.Aracmasraf.Find(id);
            return View("Masrafgetir", masraf);
        }

        [HttpPost]
        public ActionResult Masrafekle(List<Aracmasraf> expenses)
        {
            try
            {
                string masraflar = "";
                int toplamTutar = 0;

                // Tüm masraf bilgilerini string formatına dönüştür ve toplam tutarı hesapla
                foreach (Aracmasraf expense in expenses)
                {
                    string masrafAdi = expense.Masraf;
                    int tutar = expense.Tutar;
                    // Two lines such as ("Yakit", 500) and ("Otoyol", 120) build
                    // "Yakit:500,Otoyol:120," here, with a total of 620; the trailing comma is
                    // trimmed below.
                    masraflar += masrafAdi + ":" + tutar.ToString() + ",";
                    toplamTutar += tutar;
                }

                // En sondaki virgülü kaldır
                if (!string.IsNullOrEmpty(masraflar))
                {
                    masraflar = masraflar.TrimEnd(',');
                }

                // Veritabanına kaydet
                Aracmasraf masraf = new Aracmasraf
                {
                    Masraf = masraflar,
                    Tutar = toplamTutar
                };

                // The vehicle and trip come only from the first line, and the other lines' ids are
                // ignored. An empty list throws here and ends in the Error view.
                masraf.Aracid = expenses[0].Aracid;
                masraf.Seferid = expenses[0].Seferid;
                masraf.Tarih = DateTime.Now;
                c.Aracmasraf.Add(masraf);
                // The expense row is committed before the balance change and the movement, so a
                // failure after this point leaves the row saved without them.
                c.SaveChanges();

                var arac = c.Araclars.Find(expenses[0].Aracid);
                var sefer = c.Seferlers.Find(expenses[0].Seferid);
                arac.Aracborc -= toplamTutar;
                // With a total of 620, both the debt and the balance drop by 620. The movement
                // below stores Borc = -620 and the balance after the drop.
                arac.AracBakiye -= toplamTutar;
                // Aktivitelere ekle
                AracHareket ch = new AracHareket
                {
                    Aracid = arac.Aracid,
                    Tarih = DateTime.Now,
                    Borc = -toplamTutar,
                    Alacak = 0,
                    Bakiye = arac.AracBakiye,
                    Komisyon = 0,
                    AracNakliyeci = sefer.Nakliyeci.Cariad,
                    AracGuzergah = sefer.Guzergah.Guzergahadı,
                    Acıklama = "Araç Masraf",
                    seferid = sefer.Seferid

                };
                c.Arachareketler.Add(ch);

                // This second save commits the vehicle's new figures and the movement together.
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                // Hata yönetimi
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }

        }

        public ActionResult AracMasraf(int id)
        {
            var arac = c.Araclars.Find(id);
            if (arac == null)
            {
                return HttpNotFound();
            }
            // Lists only the expenses of this vehicle. ViewBag.Arac lets the view show the vehicle
            // itself.
            var masrafarac = c.Aracmasraf.Where(ch => ch.Aracid == id).ToList();
            ViewBag.Arac = arac;
            return View(masrafarac);
        }

        public ActionResult MasrafDuzenle(int id)
        {
            List<SelectListItem> dgr1 = (from x in c.Seferlers.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Seferno.ToString(),
                                             Value = x.Seferid.ToString()
                                         }).ToList();
            ViewBag.dgr1 = dgr1;
            List<SelectListItem> dgr2 = (from x in c.Araclars.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Aracplaka,
                                             Value = x.Aracid.ToString()
                                         }).ToList();
            ViewBag.dgr2 = dgr2;
            var masraf = c.Aracmasraf.Find(id);

            return View("MasrafDuzenle", masraf);
        }

        [HttpPost]
        public ActionResult MasrafDuzenle(List<Aracmasraf> expenses)
        {
            try
            {

                // The record to edit is found through the first line's Aracmasrafid alone.
                int masrafid = expenses[0].Aracmasrafid;
                var masraf = c.Aracmasraf.Find(masrafid);
                //Restanslardan sil
                var eskiarac = c.Araclars.Find(masraf.Aracid);
                // Gives the old amount back to the vehicle the expense was first booked on, before
                // anything is changed.
                eskiarac.Aracborc += masraf.Tutar;
                eskiarac.AracBakiye += masraf.Tutar;
                // Has to run while masraf still holds its old vehicle, trip and amount, because
                // MasrafHareketi matches on those. ToList fixes the result before the fields are
                // reassigned.
                var chs = MasrafHareketi(masraf).ToList();
                foreach (var i in chs)
                {
                    c.Arachareketler.Remove(i);
                }

                string masraflar = "";
                int toplamTutar = 0;

                // Tüm masraf bilgilerini string formatına dönüştür ve toplam tutarı hesapla
                foreach (Aracmasraf expense in expenses)
                {
                    string masrafAdi = expense.Masraf;
                    int tutar = expense.Tutar;
                    masraflar += masrafAdi + ":" + tutar.ToString() + ",";
                    toplamTutar += tutar;
                }

                // En sondaki virgülü kaldır
                if (!string.IsNullOrEmpty(masraflar))
                {
                    masraflar = masraflar.TrimEnd(',');
                }

                // Veritabanına kaydet

                var arac = c.Araclars.Find(expenses[0].Aracid);
                // The new vehicle and trip may differ from the old ones. If the vehicle is the
                // same, eskiarac and arac are one tracked object, so an old 620 and a new 700
                // change the balance by +620 then -700, a net -80.
                var sefer = c.Seferlers.Find(expenses[0].Seferid);
                //Yeni bilgiler



                masraf.Masraf = masraflar;
                masraf.Tutar = toplamTutar;


                masraf.Aracid = arac.Aracid;
                masraf.Seferid = sefer.Seferid;
                masraf.Tarih = DateTime.Now;

                // This save stores the edited row and the reversal on the old vehicle; the new
                // deduction and movement are saved by the second call.
                c.SaveChanges();
                //Bakiyeye ekleme
                arac.Aracborc -= toplamTutar;
                // Whatever the description ("Araç Masrafları" here or "Araç Masraf" on create), it
                // must begin with "Araç Masraf" so that MasrafHareketi can still find this
                // movement later.
                arac.AracBakiye -= toplamTutar;
                //Aktivite
                AracHareket ch = new AracHareket
                {
                    Aracid = arac.Aracid,
                    Tarih = DateTime.Now,
                    Borc = -toplamTutar,
                    Alacak = 0,
                    Bakiye = arac.AracBakiye,
                    Komisyon = 0,
                    AracNakliyeci = c.Seferlers.Find(masraf.Seferid).Nakliyeci.Cariad,
                    AracGuzergah = c.Seferlers.Find(masraf.Seferid).Guzergah.Guzergahadı,
                    Acıklama = "Araç Masrafları",
                    seferid = masraf.Seferid
                };
                c.Arachareketler.Add(ch);

                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                // Hata yönetimi
                ViewBag.ErrorMessage = "Aldığınız hata: " + ex.Message;
                // Database errors often carry the useful detail in the inner exception, so that
                // message is shown as well.
                if (ex.InnerException != null)
                {
                    ViewBag.InnerErrorMessage = "Detaylı Hata: " + ex.InnerException.Message;
                }
                return View("Error");
            }

        }

        /// <summary>
        /// Deletes only on a POST that carries a valid anti-forgery token.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Aracmasrafsil(int id)
        {
            try
            {
                var masraf = c.Aracmasraf.Find(id);
                var arac = c.Araclars.Find(masraf.Aracid);
                arac.Aracborc += masraf.Tutar;
                arac.AracBakiye += masraf.Tutar;
                // The movement is looked up before the expense is removed. The give-back, the
                // movement removal and the row deletion are then committed by the single save
                // below.
                c.Arachareketler.RemoveRange(MasrafHareketi(masraf));
                c.Aracmasraf.Remove(masraf);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                // Hata yönetimi
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }


        // The AracHareket row that Masrafekle or MasrafDuzenle wrote for this expense
        IQueryable<AracHareket> MasrafHareketi(Aracmasraf masraf)
        {
            // A movement matches only if its Borc equals the negated expense total. Take(1)
            // removes at most one movement, even if several movements of the same trip share that
            // amount and prefix.
            return c.Arachareketler.Where(x => x.Aracid == masraf.Aracid && x.seferid == masraf.Seferid && x.Borc == -masraf.Tutar && x.Acıklama.StartsWith("Araç Masraf")).Take(1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the shared context when MVC disposes the controller.
                c.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
