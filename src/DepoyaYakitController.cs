/*
 * Records fuel deliveries into storage tanks and keeps other ledgers in step with each delivery:
 * the tank's fill level and percentage, and the cash box's balance and outflow. When the Firmaisle
 * flag is set, it also updates the supplier account's debt, credit and balance. Adding applies a
 * delivery's effects. Updating first reverses the stored delivery's effects against its old tank,
 * box and account, then applies the edited values. Deleting reverses the effects and then removes
 * the row. All actions share one Context per controller instance, and any exception becomes the
 * Error view showing its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcTicariOtomasyon.Models.Siniflar;
using System.Data.Entity.Validation;
using static System.Collections.Specialized.BitVector32;
using System.Data.Entity;

namespace MvcTicariOtomasyon.Controllers
{
    /// <summary>
    /// Every action in this controller requires an authenticated user.
    /// </summary>
    [Authorize]
    public class DepoyaYakitController : Controller
    {
        /// <summary>
        /// One context serves the whole request, and entities found through it are tracked, so the
        /// next SaveChanges writes any change made to them.
        /// </summary>
        Context c = new Context();
        // GET: DepoyaYakit
        public ActionResult Index()
        {
            // Loads every delivery row into memory for the list view.
            var degerler = c.DepoyaYakits.ToList();
            return View(degerler);

        }
        [HttpGet]
        public ActionResult Yakıtekle()
        {
            // Fills three dropdown sources for the form: tanks in dgr1, accounts in dgr2 and cash
            // boxes in dgr3, each posting the entity's id as its value.
            List<SelectListItem> degerler = (from x in c.YakıtDepos.ToList()
                                             select new SelectListItem
                                             {
                                                 Text = x.DepoAdi,
                                                 Value = x.Yakitdepoid.ToString()
                                             }).ToList();
            ViewBag.dgr1 = degerler;

            List<SelectListItem> degerlerCari = (from x in c.Caris.ToList()
                                                 select new SelectListItem
                                                 {
                                                     Text = x.Cariad,
                                                     Value = x.Cariid.ToString()
                                                 }).ToList();
            ViewBag.dgr2 = degerlerCari;
            List<SelectListItem> degerlerkasa = (from x in c.Kasas.ToList()
                                                 select new SelectListItem
                                                 {
                                                     Text = x.Kasaadı,
                                                     Value = x.Kasaid.ToString()
                                                 }).ToList();
            ViewBag.dgr3 = degerlerkasa;
            return View();
        }
        [HttpPost]
        public ActionResult Yakıtekle(DepoyaYakit p)
        {
            try
            {
                // Find returns null for an unknown id, so a later dereference throws and lands in
                // the catch below.
                var firma = c.Caris.Find(p.Firmaid);
                var depok = c.YakıtDepos.Find(p.YakıtDepoid);
                var kasan = c.Kasas.Find(p.Kasaid);
                // The row stores the tank level after this delivery; for example, a tank at 200 L
                // receiving 300 L records 500.
                p.KalanLT = depok.KalanLT + p.AlınanLT;
                // With DepoLT 1000, the example above gives 500 * 100 / 1000 = 50 percent.
                p.DepoYüzde = ((p.KalanLT) * 100) / (depok.DepoLT);
                p.ToplamFiyat = p.AlınanLT * p.BirimFiyat;

                // The row is committed before any balance changes, so a failure in the steps below
                // leaves it stored while the tank, box and account stay as they were.
                c.DepoyaYakits.Add(p);
                c.SaveChanges();

                // Only a flagged delivery touches the supplier account, while tank and cash
                // updates happen in both branches; for example, ToplamFiyat 3000 and OdenenFiyat
                // 1000 lower CariBorc by 3000, raise CariAlacak by 1000 and lower CariBakiye by
                // 2000.
                if (p.Firmaisle)
                {

                    firma.CariBorc -= p.ToplamFiyat;
                    firma.CariAlacak += p.OdenenFiyat;
                    firma.CariBakiye -= p.ToplamFiyat - p.OdenenFiyat;
                    // Raises the tracked tank by the same litres, so it matches the KalanLT
                    // already stored on the row.
                    depok.KalanLT += p.AlınanLT;
                    depok.DepoYüzde = ((depok.KalanLT) * 100) / (depok.DepoLT);
                    kasan.Bakiye -= p.OdenenFiyat;
                    kasan.Cikan -= p.OdenenFiyat;
                    c.SaveChanges();

                }
                else
                {
                    depok.KalanLT += p.AlınanLT;
                    depok.DepoYüzde = ((depok.KalanLT) * 100) / (depok.DepoLT);
                    kasan.Bakiye -= p.OdenenFiyat;
                    kasan.Cikan -= p.OdenenFiyat;
                    c.SaveChanges();
                }

                return RedirectToAction("Index");
            }
            catch (Exception e)
            {
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }
        }
        /// <summary>
        /// This serves the edit form: it rebuilds the same three dropdowns as Yakıtekle and passes
        /// the delivery with the given id, which is null if none exists.
        /// </summary>
        public ActionResult YakıtDepogetir(int id)
        {
            List<SelectListItem> degerler = (from x in c.YakıtDepos.ToList()
                                             select new SelectListItem
                                             {
                                                 Text = x.DepoAdi,
                                                 Value = x.Yakitdepoid.ToString()
                                             }).ToList();
            ViewBag.dgr1 = degerler;

            List<SelectListItem> degerlerCari = (from x in c.Caris.ToList()
                                                 select new SelectListItem
                                                 {
                                                     Text = x.Cariad,
                                                     Value = x.Cariid.ToString()
                                                 }).ToList();
            ViewBag.dgr2 = degerlerCari;
            List<SelectListItem> degerlerkasa = (from x in c.Kasas.ToList()
                                                 select new SelectListItem
                                                 {
                                                     Text = x.Kasaadı,
                                                     Value = x.Kasaid.ToString()
                                                 }).ToList();
            ViewBag.dgr3 = degerlerkasa;
            var depoyayakit = c.DepoyaYakits.Find(id);
            return View("YakıtDepogetir", depoyayakit);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult YakıtDepogüncelle(DepoyaYakit updatedData)
        {
            try
            {
                // Reversal reads the stored row, not the posted one, so old effects are undone
                // against the old tank, box and account even when the form changed those ids.
                DepoyaYakit depoyayakit = c.DepoyaYakits.Find(updatedData.Depoyayakitid);
                var fir = c.Caris.Find(depoyayakit.Firmaid);
                var depok = c.YakıtDepos.Find(depoyayakit.YakıtDepoid);
                var kasan = c.Kasas.Find(depoyayakit.Kasaid);

                // The old total is recomputed from litres and unit price instead of being read
                // from ToplamFiyat, and the flagged branch adds it back to the account.
                var eskiToplamFiyat = depoyayakit.AlınanLT * depoyayakit.BirimFiyat;

                // Mirrors the add step's signs in reverse: each += here undoes a -= there, and
                // vice versa.
                if (depoyayakit.Firmaisle)
                {
                    fir.CariBorc += eskiToplamFiyat;
                    fir.CariAlacak -= depoyayakit.OdenenFiyat;
                    fir.CariBakiye += eskiToplamFiyat - depoyayakit.OdenenFiyat;
                    depok.KalanLT -= depoyayakit.AlınanLT;
   
                    kasan.Bakiye += depoyayakit.OdenenFiyat;
                    kasan.Cikan += depoyayakit.OdenenFiyat;
                    c.SaveChanges();
                }
                else
                {
                   
                    depok.KalanLT -= depoyayakit.AlınanLT;

                    kasan.Bakiye += depoyayakit.OdenenFiyat;
                    kasan.Cikan += depoyayakit.OdenenFiyat;
                    c.SaveChanges();
                }
                // The percentage is refreshed after the reversal has already been saved, and the
                // next SaveChanges writes it.
                depok.DepoYüzde = ((depok.KalanLT) * 100) / (depok.DepoLT);


                // Copies only the editable fields; ToplamFiyat is recomputed below, while the
                // row's own KalanLT and DepoYüzde keep their original values.
                depoyayakit.Firmaid = updatedData.Firmaid;
                depoyayakit.YakıtDepoid = updatedData.YakıtDepoid;
                depoyayakit.Kasaid = updatedData.Kasaid;
                depoyayakit.BirimFiyat = updatedData.BirimFiyat;
                depoyayakit.AlınanLT = updatedData.AlınanLT;
      
                depoyayakit.OdenenFiyat = updatedData.OdenenFiyat;
                depoyayakit.Firmaisle = updatedData.Firmaisle;
                // The entities are fetched again because the ids may have changed; if an id is
                // unchanged, Find returns the same tracked instance already adjusted above.
                fir = c.Caris.Find(depoyayakit.Firmaid);
                depok = c.YakıtDepos.Find(depoyayakit.YakıtDepoid);
                kasan = c.Kasas.Find(depoyayakit.Kasaid);

                depoyayakit.ToplamFiyat = updatedData.AlınanLT * updatedData.BirimFiyat;
                // Applies the new values with the same signs Yakıtekle uses, so the three ledgers
                // end up reflecting only the edited delivery.
                if (depoyayakit.Firmaisle)
                {
                    fir.CariBorc -= depoyayakit.ToplamFiyat;
                    fir.CariAlacak += depoyayakit.OdenenFiyat;
                    fir.CariBakiye -= depoyayakit.ToplamFiyat - depoyayakit.OdenenFiyat;
                    depok.KalanLT += depoyayakit.AlınanLT;
                    depok.DepoYüzde = ((depok.KalanLT) * 100) / (depok.DepoLT);
                    kasan.Bakiye -= depoyayakit.OdenenFiyat;
                    kasan.Cikan -= depoyayakit.OdenenFiyat;
                    c.SaveChanges();
                }
                else
                {
                    depok.KalanLT += depoyayakit.AlınanLT;
                    depok.DepoYüzde = ((depok.KalanLT) * 100) / (depok.DepoLT);
                    kasan.Bakiye -= depoyayakit.OdenenFiyat;
                    kasan.Cikan -= depoyayakit.OdenenFiyat;
                    c.SaveChanges();
                }
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception e)
            {
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }

          
        }

        /// <summary>
        /// Deletion reverses the row's effects using the stored ToplamFiyat, whereas the update
        /// recomputes the old total from litres and price.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Depoyayakitsil(int id)
        {
            try
            {
                DepoyaYakit depoyayakit = c.DepoyaYakits.Find(id);
                var fir = c.Caris.Find(depoyayakit.Firmaid);
                var depok = c.YakıtDepos.Find(depoyayakit.YakıtDepoid);
                var kasan = c.Kasas.Find(depoyayakit.Kasaid);
                // Only flagged rows reverse the account, while the tank and cash box are reversed
                // for every row.
                if (depoyayakit.Firmaisle)
                {
                    fir.CariBorc += depoyayakit.ToplamFiyat;
                    fir.CariAlacak -= depoyayakit.OdenenFiyat;
                    fir.CariBakiye += depoyayakit.ToplamFiyat - depoyayakit.OdenenFiyat;
                }
                depok.KalanLT -= depoyayakit.AlınanLT;
                depok.DepoYüzde = ((depok.KalanLT) * 100) / (depok.DepoLT);
                kasan.Bakiye += depoyayakit.OdenenFiyat;
                kasan.Cikan += depoyayakit.OdenenFiyat;
                // One SaveChanges writes the removal and all balance reversals, so they commit
                // together.
                c.DepoyaYakits.Remove(depoyayakit);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception e)
            {
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }
        }

        /// <summary>
        /// Releases the shared context when MVC disposes the controller at the end of the request.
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
