/*
 * Lists AracHareket records, adds and deletes them, and shows the records for one Araclar entry.
 * The Context field c is declared after the actions, is shared by all of them and is disposed with
 * the controller.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Linq;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class AracHareketController : Controller
    {

        public ActionResult Index()
        {

            var degerler = c.Arachareketler.ToList();
            return View(degerler);
        }

        [HttpPost]

        public ActionResult Aracharaket(AracHareket k)
        {
            try
            {
                // The posted AracHareket is saved as bound, with no check that its Aracid refers
                // to an existing entry.
                c.Arachareketler.Add(k);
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
        public ActionResult Hareketsil(int id)
        {
            try
            {
                var arachr = c.Arachareketler.Find(id);
                c.Arachareketler.Remove(arachr);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }
        public ActionResult AracHareketi(int id)
        {
            var arac = c.Araclars.Find(id);
            if (arac == null)
            {
                // A missing Araclar entry returns 404 before any AracHareket rows are queried.
                return HttpNotFound();
            }

            // Loads only rows whose Aracid equals the route id. An existing entry with no rows
            // gives an empty list, not a 404.
            var arachareketleri = c.Arachareketler.Where(ch => ch.Aracid == id).ToList();
            // The model is the list of rows, so the parent record reaches the view through
            // ViewBag.
            ViewBag.Arac = arac;

            return View(arachareketleri);
        }
        /// <summary>
        /// Declared after the actions; field placement does not matter, because the initializer
        /// runs when the controller is constructed.
        /// </summary>
        Context c = new Context();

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
