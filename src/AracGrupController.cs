/*
 * Lists, adds, edits and deletes AracGrubu records through one Context per controller instance.
 * After each successful change the user is sent back to Index, and on an exception the Error view
 * shows its message.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{  [Authorize]
    public class AracGrupController : Controller
    {
        // GET: AracGrup
        Context c = new Context();
        public ActionResult Index()
        {
            var degerler = c.AracGrubus.ToList();

            return View(degerler);
        }
        public ActionResult Aracgrupdetay()
        {
            // Loads the same full list as Index; the two actions differ only in the view they
            // render.
            var d = c.AracGrubus.ToList();
            return View(d);
        }
        [HttpGet]
        public ActionResult Aracgrupekle()
        {

            return View();
        }
        [HttpPost]

        public ActionResult Aracgrupekle(AracGrubu k)
        {

            try
            {

                // The record is inserted exactly as model binding built it from the posted form.
                c.AracGrubus.Add(k);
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
        public ActionResult Aracgrupsil(int id)
        {
            try
            {
                
                // An id with no matching record makes Remove throw, and the catch below turns that
                // into the Error view.
                var araccr = c.AracGrubus.Find(id);
                c.AracGrubus.Remove(araccr);
                c.SaveChanges();

                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }

        public ActionResult Aracgrupgetir(int id)
        {

            var araccr = c.AracGrubus.Find(id);
            return View("Aracgrupgetir", araccr);

        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Aracgrupguncelle(AracGrubu p)
        {
            try
            {
                // The stored entity is loaded and edited in place. Only AracGrubuname is copied,
                // so SaveChanges leaves its other columns unchanged.
                var cr = c.AracGrubus.Find(p.AracGrubuid);
                cr.AracGrubuname = p.AracGrubuname;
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
