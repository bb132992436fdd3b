/*
 * Shows the CariHareket rows of one Cari account, passing the account through ViewBag. Both
 * actions answer 404 when the account id is unknown.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class CariHareketDetayController : Controller
    {
        Context c = new Context();
        public ActionResult Index(int id)
        {
            var cari = c.Caris.Find(id);
            // Checking the account first gives an unknown id a 404 rather than an empty movement
            // list.
            if (cari == null)
            {
                return HttpNotFound();
            }

            // The query filters on the foreign key Cariid, so only this account's movements are
            // loaded.
            var caridetay = c.CariHareketler.Where(ch => ch.Cariid == id).ToList();
            ViewBag.Cari = cari;
            return View(caridetay);
        }

        /// <summary>
        /// Builds the same model and ViewBag as Index but renders its own view.
        /// </summary>
        public ActionResult Carihareketdata(int id)
        {

            var cari = c.Caris.Find(id);
            if (cari == null)
            {
                return HttpNotFound();
            }
            
            var caridetay = c.CariHareketler.Where(ch => ch.Cariid == id).ToList();
            ViewBag.Cari = cari;
            return View(caridetay);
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
