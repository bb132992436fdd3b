/*
 * Shows and records the movements of one cash register: Index and Kasahareketdetay return 404 for
 * an unknown register, otherwise pass the register in ViewBag and its movements as the model,
 * while Kasahareket and Hareketsil insert or delete a movement and redirect back to Index for that
 * movement's register.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class KasadetayController : Controller
    {
        Context c = new Context();
        public ActionResult Index(int id)
        {
            var kasa = c.Kasas.Find(id);
            if (kasa == null)
            {
                return HttpNotFound();
            }
              // Filters movements by foreign key, so a register with no movements yields an empty
              // list, not a 404.
              var degerler = c.Kasahareketler.Where(ch => ch.Kasaid == id).ToList();
              ViewBag.Kasa = kasa;
              return View(degerler);
        }
        public ActionResult Kasahareketdetay(int id)
        {
            var kasa = c.Kasas.Find(id);
            if (kasa == null)
            {
                return HttpNotFound();
            }
            var degerler = c.Kasahareketler.Where(ch => ch.Kasaid == id).ToList();
            ViewBag.Kasa = kasa;
            return View(degerler);
        }
        [HttpPost]
        public ActionResult Kasahareket(KasaHareket k)
        {
            try
            {
                c.Kasahareketler.Add(k);
                c.SaveChanges();
                // The new movement's Kasaid chooses which register's page follows, e.g. a movement
                // with Kasaid 3 redirects to Index with id 3.
                return RedirectToAction("Index", new { id = k.Kasaid });
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Hareketsil(int id)
        {
            try
            {
                var ad = c.Kasahareketler.Find(id);
                c.Kasahareketler.Remove(ad);
                c.SaveChanges();
                // Kasaid is read from the removed entity after SaveChanges, so the redirect still
                // knows its register.
                return RedirectToAction("Index", new { id = ad.Kasaid });
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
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
