/*
 * Shows every cash movement row from the Kasahareketler set in one unfiltered list, with the
 * Context disposed along with the controller.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class KasaHareketController : Controller
    {
        Context c = new Context();
        // GET: KasaHareket
        public ActionResult Index()
        {
            var degerler = c.Kasahareketler.ToList();
            return View(degerler);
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
