/*
 * Lists every CariHareket row and lets signed-in users add or delete them through the shared
 * Context. Each write action redirects to Index on success; on an exception, it shows the message
 * on the Error view.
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
    public class CariHareketController : Controller
    {
        Context c = new Context();
        public ActionResult Index()
        {
            var carihareketleri = c.CariHareketler.ToList();
            return View(carihareketleri);
        }

        [HttpPost]
        public ActionResult Carihareket(CariHareket k)
        {
            try
            {
                c.CariHareketler.Add(k);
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
                // The row is looked up by key. A failure at any step goes to the catch instead of
                // the redirect.
                var hareketsil = c.CariHareketler.Find(id);
                c.CariHareketler.Remove(hareketsil);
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
