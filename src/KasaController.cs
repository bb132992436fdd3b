/*
 * Handles cash register records with list, add, fetch, update and delete actions over one Context
 * field per controller; Kasagetir feeds the edit form that posts to Kasaguncelle, and every
 * successful write redirects to Index.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class KasaController : Controller
    {
        Context c = new Context();
        public ActionResult Index()
        {
            var degerler = c.Kasas.ToList();
            return View(degerler);
        }
        public ActionResult Kasadetay()
        {
            var degerler = c.Kasas.ToList();
            return View(degerler);
        }
        [HttpGet]
        public ActionResult Kasaekle()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Kasaekle(Kasa p)
        {
            try
            {
                // Add then SaveChanges inserts the posted register; a database error lands in the
                // catch and its message goes to the Error view.
                c.Kasas.Add(p);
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
        public ActionResult Kasasil(int id)
        {
            var ad = c.Kasas.Find(id);
            if (ad == null)
            {
                // A missing id answers 404 before any delete is attempted.
                return HttpNotFound();
            }
            c.Kasas.Remove(ad);
            c.SaveChanges();
            return RedirectToAction("Index");
        }
        public ActionResult Kasagetir(int id)
        {
            var ad = c.Kasas.Find(id);
            return View("Kasagetir", ad);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Kasaguncelle(Kasa p)
        {
            try
            {
                // Name, incoming, outgoing and balance are copied field by field onto the tracked
                // row; the balance is taken as posted, not computed from Giren and Cikan here.
                var k = c.Kasas.Find(p.Kasaid);
                k.Kasaadı = p.Kasaadı;
                k.Giren = p.Giren;
                k.Cikan = p.Cikan;
                k.Bakiye = p.Bakiye;
                c.SaveChanges();
                return RedirectToAction("Index");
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
