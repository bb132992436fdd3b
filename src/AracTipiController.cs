/*
 * Serves list, add, edit and delete pages for AracTipi records to signed-in users, all through one
 * Context the controller creates and later disposes. Listing actions load the whole table. Each
 * write action saves through SaveChanges and then redirects to Index, so the list reloads after
 * every change. Any exception thrown while writing is caught, and its message is shown on the
 * shared Error view instead.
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
    public class AracTipiController : Controller
    {
        /// <summary>
        /// One context lives per controller instance and is released in Dispose when the request
        /// ends.
        /// </summary>
        Context c = new Context();



        public ActionResult Index()
        {
            var aractipleri = c.AracTipis.ToList();
            return View(aractipleri);
        }

        public ActionResult Aractipidetay()
        {
            var aractipleri = c.AracTipis.ToList();
            return View(aractipleri);
        }

        [HttpGet]
        public ActionResult Aractipekle()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Aractipekle(AracTipi k)
        {
            try
            {
                c.AracTipis.Add(k);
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
        public ActionResult Aractipsil(int id)
        {
            try
            {
                var aractipsil = c.AracTipis.Find(id);
                c.AracTipis.Remove(aractipsil);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }

        public ActionResult Aractipgetir(int id)
        {
            // Loads one row by key for the edit form; if no row matches, the view gets a null
            // model.
            var aractipgetir = c.AracTipis.Find(id);           
            return View("Aractipgetir", aractipgetir);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Aractipguncelle(AracTipi p)
        {
            try
            {
                // Only the name is copied onto the tracked row, so other posted fields are
                // ignored. If the id matches nothing, Find gives null and the next line throws
                // into the catch.
                var aractip = c.AracTipis.Find(p.Aractipiid);
                aractip.Aractipiname = p.Aractipiname;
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
        /// The context is released only on an explicit dispose, and base.Dispose runs in both
        /// cases.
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
