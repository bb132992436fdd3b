/*
 * Manages income records (Gelir) and keeps the cash box (Kasa) each one points to in step with it.
 * Adding an income raises the box's Giren and Bakiye and writes a KasaHareket movement tagged with
 * the income id. Updating takes the old amount off the old box, deletes the tagged movements, then
 * applies the new amount to the chosen box with a fresh movement. Deleting takes the amount off
 * and removes the movements. All actions share one Context, so entities returned by Find stay
 * tracked until a later SaveChanges, and any exception, including a null from Find, is shown
 * through the Error view.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class GelirController : Controller
    {
        /// <summary>
        /// A single context serves every action of this controller instance and is released in
        /// Dispose.
        /// </summary>
        Context c = new Context();
        // GET: Gelir
        public ActionResult Index()
        {
            var gelirler = c.Gelirs.ToList();
            return View(gelirler);
        }

        public ActionResult Gelirekle()
        {

            // Every box is loaded into memory and becomes a dropdown option, with the box name as
            // its text and its id as a string value.
            List<SelectListItem> dgr1 = (from x in c.Kasas.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Kasaadı,
                                             Value = x.Kasaid.ToString(),
                                         }).ToList();
            ViewBag.dgr1 = dgr1;

            return View();
        }

        [HttpPost]
        public ActionResult Gelirekle(Gelir p)
        {
            try
            {
                c.Gelirs.Add(p);
                // This save runs before the balance change so that the new income has its database
                // key, which the movement below stores in gelirid.
                c.SaveChanges();
                var birkasa = c.Kasas.Find(p.kasaid);
                // Example: a box at Giren 1000 and Bakiye 500 receiving 200 ends at Giren 1200 and
                // Bakiye 700, and the movement records Bakiye 700.
                birkasa.Giren += p.Tutar;
                birkasa.Bakiye += p.Tutar;
                c.SaveChanges();
                KasaHareket kh = new KasaHareket()
                {
                    Kasaid = p.kasaid,
                    Tarih = DateTime.Now,
                    Cıkan = 0,
                    Giren = p.Tutar,
                    Bakiye = birkasa.Bakiye,
                    Acıklama = p.GelirAciklama + " Geliri",
                    Seferid = 0,
                    gelirid = p.Gelirid,

                };
                c.Kasahareketler.Add(kh);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }

        public ActionResult Gelirgetir(int id)

        {
            List<SelectListItem> dgr1 = (from x in c.Kasas.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Kasaadı,
                                             Value = x.Kasaid.ToString(),
                                         }).ToList();
            ViewBag.dgr1 = dgr1;
            var degergetir = c.Gelirs.Find(id);
            return View("Gelirgetir", degergetir);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Gelirguncelle(Gelir p)
        {
            try
            {
                // The stored income and its current box are looked up before any posted value is
                // copied in, so the reversal uses the old amount on the old box.
                var glr = c.Gelirs.Find(p.Gelirid);
                var birkasa = c.Kasas.Find(glr.kasaid);
                // Every movement tagged with this income is removed, and one replacement is
                // written after the new amount is applied.
                var hareketler = c.Kasahareketler.Where(x => x.gelirid == glr.Gelirid).ToList();
                foreach (var item in hareketler)
                {
                    c.Kasahareketler.Remove(item);
                }
                birkasa.Giren -= glr.Tutar;
                birkasa.Bakiye -= glr.Tutar;
                c.SaveChanges();
                c.SaveChanges();
                glr.GelirAciklama = p.GelirAciklama;
                glr.Tutar = p.Tutar;
                glr.kasaid = p.kasaid;
                c.SaveChanges();

                // When kasaid is unchanged, Find returns the box already tracked above, so the net
                // change is new minus old. Example: 200 in box A (Bakiye 700) edited to 300 in box
                // B (Bakiye 100) leaves A at 500 and B at 400.
                var hesap = c.Kasas.Find(glr.kasaid);
                hesap.Giren += glr.Tutar;
                hesap.Bakiye += glr.Tutar;
                c.SaveChanges();

                KasaHareket kh = new KasaHareket()
                {
                    Kasaid = glr.kasaid,
                    Tarih = DateTime.Now,
                    Cıkan = 0,
                    Giren = glr.Tutar,
                    Bakiye = hesap.Bakiye,
                    Acıklama = glr.GelirAciklama + " Geliri",
                    Seferid = 0,
                    gelirid = glr.Gelirid,

                };
                c.Kasahareketler.Add(kh);
                c.SaveChanges();
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }

        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Gelirsil(int id)
        {
            try
            {
                var g = c.Gelirs.Find(id);
                var birkasa = c.Kasas.Find(g.kasaid);
                birkasa.Giren -= g.Tutar;
                birkasa.Bakiye -= g.Tutar;
                // The balance reversal, the movement removal and the income deletion are all
                // committed by the single SaveChanges below.
                c.Kasahareketler.RemoveRange(c.Kasahareketler.Where(x => x.gelirid == g.Gelirid));
                c.Gelirs.Remove(g);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }





        /// <summary>
        /// The shared context is disposed together with the controller.
        /// </summary>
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
