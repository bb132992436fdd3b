/*
 * Manages expense records (Gider) and keeps the cash box (Kasa) each one points to in step with
 * it. Adding an expense lowers the box's Bakiye and also subtracts from Cikan, so Cikan grows as a
 * negative total, and it writes a KasaHareket movement with a negative Cıkan tagged with the
 * expense id. Updating reverses the old amount on the old box, deletes the tagged movements and
 * reapplies the new amount to the chosen box. Deleting adds the amount back and removes the
 * movements. Failures, including a null from Find, end in the Error view.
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
    public class GiderController : Controller
    {
        /// <summary>
        /// A single context serves every action of this controller instance and is released in
        /// Dispose.
        /// </summary>
        Context c = new Context();
        // GET: Gider
        public ActionResult Index()
        {
            var giderler = c.Giders.ToList();
            return View(giderler);
        }

        public ActionResult Giderekle()

        {
            // Every box is loaded into memory and becomes a dropdown option, with the box name as
            // its text and its id as a string value.
            List<SelectListItem> dgr1 = (from x in c.Kasas.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Kasaadı,
                                             Value = x.Kasaid.ToString(),
                                         }).ToList();
            ViewBag.dgr1 = dgr1;



            return View();
        }
        [HttpPost]
        public ActionResult Giderekle(Gider p)
        {
            try
            {
                c.Giders.Add(p);
                // This save gives the expense its database key before the movement below stores it
                // in giderid.
                c.SaveChanges();
                var hesap = c.Kasas.Find(p.kasaid);
                // Example: an expense of 50 on a box with Cikan 0 and Bakiye 700 leaves Cikan at
                // -50 and Bakiye at 650, and the movement stores Cıkan as -50 and Bakiye as 650.
                hesap.Cikan -= p.Tutar;
                hesap.Bakiye -= p.Tutar;
                c.SaveChanges();
                KasaHareket kh = new KasaHareket()
                {
                    Kasaid = p.kasaid,
                    Tarih = DateTime.Now,
                    Cıkan = -p.Tutar,
                    Giren = 0,
                    Bakiye = hesap.Bakiye,
                    Acıklama = p.GiderAciklama + " Gideri",
                    Seferid = 0,
                    giderid = p.Giderid,

                };
                c.Kasahareketler.Add(kh);
                c.SaveChanges();



                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }
        public ActionResult Gidergetir(int id)

        {
            List<SelectListItem> dgr1 = (from x in c.Kasas.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Kasaadı,
                                             Value = x.Kasaid.ToString(),
                                         }).ToList();
            ViewBag.dgr1 = dgr1;
            var degergetir = c.Giders.Find(id);
            return View("Gidergetir", degergetir);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Giderguncelle(Gider p)
        {
            try
            {
                //ıd'yi yakala
                var grd = c.Giders.Find(p.Giderid);

                //parayı eski kasadan düşürmek için kasayı bul
                var hesap = c.Kasas.Find(grd.kasaid);

                // Every movement tagged with this expense is deleted, and one replacement is added
                // after the new amount is booked.
                var hareketler = c.Kasahareketler.Where(x => x.giderid == grd.Giderid).ToList();
                foreach (var item in hareketler)
                {
                    c.Kasahareketler.Remove(item);
                }

                c.SaveChanges();

                // Adding the stored amount back cancels the subtraction made when the expense was
                // recorded, on the box it was recorded against.
                hesap.Cikan += grd.Tutar;
                hesap.Bakiye += grd.Tutar;
                c.SaveChanges();
                grd.GiderAciklama = p.GiderAciklama;
                grd.Tutar = p.Tutar;
                grd.kasaid = p.kasaid;
                c.SaveChanges();

                //yeni kasa
                var yenikasa = c.Kasas.Find(grd.kasaid);
                //Parayı yeni kasadan çıkart
                yenikasa.Cikan -= grd.Tutar;
                // When the box is unchanged, Find returns the same tracked object as hesap, so the
                // net effect is old minus new. Example: Bakiye 650 after a 50 expense, edited to
                // 80, becomes 700 and then 620.
                yenikasa.Bakiye -= grd.Tutar;
                c.SaveChanges();

                // The replacement movement takes the new box's balance after the change and keeps
                // the posted Giderid, so later updates and deletes can find it again.
                KasaHareket kh = new KasaHareket()
                {
                    Kasaid = grd.kasaid,
                    Tarih = DateTime.Now,
                    Cıkan = -grd.Tutar,
                    Giren = 0,
                    Bakiye = yenikasa.Bakiye,
                    Acıklama = grd.GiderAciklama + " Gideri",
                    Seferid = 0,
                    giderid = p.Giderid,

                };
                c.Kasahareketler.Add(kh);
                c.SaveChanges();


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
        public ActionResult Gidersil(int id)
        {
            try
            {
                var g = c.Giders.Find(id);
                var hesap = c.Kasas.Find(g.kasaid);
                // The amount is added back to both Cikan and Bakiye, and together with the removal
                // of the movements and the expense it is committed by one SaveChanges.
                hesap.Cikan += g.Tutar;
                hesap.Bakiye += g.Tutar;
                c.Kasahareketler.RemoveRange(c.Kasahareketler.Where(x => x.giderid == g.Giderid));
                c.Giders.Remove(g);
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
        /// The shared context is disposed together with the controller.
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
