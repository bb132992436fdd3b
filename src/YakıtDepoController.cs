/*
 * Handles listing, adding, editing and deleting fuel tank records through one data context shared
 * by all actions of a controller instance. Every action requires an authenticated user. Writes go
 * through SaveChanges, and any exception during a write is caught and its message passed to the
 * Error view instead of propagating.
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
    public class YakıtDepoController : Controller
    {
        /// <summary>
        /// Created per controller instance and released in Dispose below.
        /// </summary>
        Context c = new Context();
        // GET: YakıtDepo
        public ActionResult Index()
        {
            var depolars = c.YakıtDepos.ToList();
            return View(depolars);
        }
        public ActionResult Depoekle()
        {
            return View();

        }
        [HttpPost]
        public ActionResult Depoekle(YakıtDepo p)
        {
            try
            {
                // New tanks start empty: remaining litres and fill percentage are zeroed and the
                // creation time set, whatever the form sent.
                p.KalanLT = 0;
                p.DepoYüzde = 0;
                p.Tarih = DateTime.Now;
                c.YakıtDepos.Add(p);
                c.SaveChanges();
                return RedirectToAction("Index");

            }
            catch (Exception hata)
            {
                ViewBag.ErrorMessage = hata.Message;
                return View("Error");

            }
        }
        public ActionResult Depogetir(int id)
        {
            var depogetir = c.YakıtDepos.Find(id);
            return View("Depogetir", depogetir);
        }

        [HttpPost]
        public ActionResult Depogüncelle(YakıtDepo p)
        {
            try
            {
                // Copies only name, capacity and remaining litres onto the tracked record; Tarih
                // keeps its stored value.
                var dep = c.YakıtDepos.Find(p.Yakitdepoid);
                dep.DepoAdi = p.DepoAdi;
                dep.DepoLT = p.DepoLT;

                dep.KalanLT = p.KalanLT;
                // Fill percentage by integer division, truncating: 45 litres left of 120 gives
                // 4500 / 120 = 37.
                int dayüz = ((p.KalanLT * 100) / p.DepoLT);
                dep.DepoYüzde = dayüz;
                c.SaveChanges();
                return RedirectToAction("Index");

            }
            catch (Exception hata)
            {
                ViewBag.ErrorMessage = hata.Message;
                return View("Error");

            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Yakıtdeposil(int id)
        {
            try
            {
                var depsil = c.YakıtDepos.Find(id);
                c.YakıtDepos.Remove(depsil);
                c.SaveChanges();
                return RedirectToAction("Index");

            }
            catch (Exception hata)
            {
                ViewBag.ErrorMessage = hata.Message;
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
