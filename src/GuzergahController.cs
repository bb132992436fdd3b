/*
 * Lists, adds, edits and deletes route records through one Context field: Guzergahgetir loads a
 * route into an edit form that posts to Guzergahguncelle, each successful write redirects to
 * Index, and insert or update failures show their exception message in the Error view.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Linq;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class GuzergahController : Controller
    {
        /// <summary>
        /// Created with the controller and released in Dispose; entities returned by Find stay
        /// tracked here, so SaveChanges persists edits made to them.
        /// </summary>
        Context c = new Context();
        public ActionResult Index()
        {
            var degerler = c.Guzergahs.ToList();
            return View(degerler);
        }
        public ActionResult Guzergahdetay()
        {
            var degerler = c.Guzergahs.ToList();
            return View(degerler);
        }
        [HttpGet]
        public ActionResult Guzergahekle()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Guzergahekle(Guzergah p)
        {
            try
            {
                c.Guzergahs.Add(p);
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
        public ActionResult Guzergahsil(int id)
        {
            var ad = c.Guzergahs.Find(id);
            if (ad == null)
            {
                // An unknown id gets a 404 instead of reaching Remove.
                return HttpNotFound();
            }
            c.Guzergahs.Remove(ad);
            c.SaveChanges();
            return RedirectToAction("Index");
        }
        public ActionResult Guzergahgetir(int id)
        {
            var ad = c.Guzergahs.Find(id);
            return View("Guzergahgetir", ad);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Guzergahguncelle(Guzergah p)
        {
            try
            {
                // Only the name is copied onto the tracked row, so other posted fields never reach
                // the database.
                var g = c.Guzergahs.Find(p.Guzergahid);
                g.Guzergahadı = p.Guzergahadı;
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
            // Runs after the context is disposed so the base controller's cleanup still happens.
            base.Dispose(disposing);
        }
    }
}
