/*
 * Manages CariGrup records for signed-in users in the same pattern: full-table lists, a GET/POST
 * pair for adding, and posted delete and update actions. Each write action saves through the
 * shared Context and redirects to Index. On an exception, the write action shows the message on
 * the Error view instead.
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
    public class CariGrupController : Controller
    {
        /// <summary>
        /// Each request's controller owns this context, and Dispose releases it.
        /// </summary>
        Context c = new Context();
        public ActionResult Index()
        {
            var carigrup = c.CariGrups.ToList();
            return View(carigrup);
        }
        public ActionResult Carigrupdetay()
        {
            var carigrup = c.CariGrups.ToList();
            return View(carigrup);
        }

        [HttpGet]
        public ActionResult Carigrupekle()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Carigrupekle(CariGrup k)
        {
            try
            {
                c.CariGrups.Add(k);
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
        public ActionResult Carigrupsil(int id)
        {
            try
            {
                // Any failure in finding, removing or saving this group lands in the catch, which
                // shows its message on the Error view.
                var carigs = c.CariGrups.Find(id);
                c.CariGrups.Remove(carigs);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }

        public ActionResult Carigrupgetir(int id)
        {
            // The edit form receives the group found by key, or null when none matches.
            var carigrupgetir = c.CariGrups.Find(id);
            return View("Carigrupgetir", carigrupgetir);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Carigrupgüncelle(CariGrup p)
        {
            try
            {
                // Only CariGrupName and Carigrup are copied onto the tracked row, so SaveChanges
                // writes just those two values. A missing id makes Find return null and the next
                // line throw.
                var crgrup = c.CariGrups.Find(p.CariGrupid);
                crgrup.CariGrupName = p.CariGrupName;
                crgrup.Carigrup = p.Carigrup;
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
        /// Disposing the controller also releases its context.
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
