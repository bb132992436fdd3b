/*
 * Builds the dashboard by putting counts of accounts, trips and vehicles and the total cash
 * balance into ViewBag, and sends any query error to the Error view.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Linq;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class HomeController : Controller
    {
        Context c = new Context();
        // GET: Home
        public ActionResult Index()
        {
            try
            {
                int carisayisi = c.Caris.Count();
                ViewBag.CariHesapSayisi = carisayisi;
                // Casting to int? lets Sum return null for an empty table instead of throwing, and
                // ?? turns that null into 0.
                decimal bakiye = c.Kasas.Sum(x => (int?)x.Bakiye) ?? 0;
                ViewBag.Kasabakiyesi = bakiye;
                int seferlersayı = c.Seferlers.Count();
                ViewBag.toplamseferler = seferlersayı;
                int arac = c.Araclars.Count();
                ViewBag.toplamarac = arac;
                return View();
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
