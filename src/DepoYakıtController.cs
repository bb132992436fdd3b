/*
 * Records fuel drawn from storage depots against vehicles and keeps the linked totals in step.
 * Creating a record computes its total amount, its distance and liters per 100 of distance. It
 * then adds the distance to the vehicle, lowers the depot's remaining liters and, when the vehicle
 * card was used, lowers the vehicle's debt and balance. For vehicles whose group id is not 1 it
 * lowers the linked account's debt and balance too. Updating undoes the stored record's effects
 * and applies the new values inside one database transaction, while deleting undoes the effects
 * and removes the record. All actions share one context created with the controller and disposed
 * with it.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user.
    /// </summary>
    [Authorize]
    public class DepoYakıtController : Controller
    {
        /// <summary>
        /// One context is shared by all actions of this controller instance, so entities found in
        /// an action stay tracked until Dispose.
        /// </summary>
        Context c = new Context();   
        // GET: DepoYakıt
        public ActionResult Index()
        {
            // Loads every fuel record into memory for the list view.
            var degerler = c.Depoyakıt.ToList();
            return View(degerler);
        }
        [HttpGet]
        public ActionResult Yakıtekle()
        {
            // Each source table is read fully with ToList before projecting, so the ids become
            // strings in memory rather than in the query.
            List<SelectListItem> ddr1 = (from x in c.Araclars.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Aracplaka,
                                             Value = x.Aracid.ToString()
                                         }).ToList();
            ViewBag.dgr1 = ddr1;
            List<SelectListItem> ddr2 = (from x in c.Caris.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Cariad,
                                             Value = x.Cariid.ToString()
                                         }).ToList();
            ViewBag.dgr2 = ddr2;
            // Holds the same account entries as dgr2, under a second ViewBag key.
            List<SelectListItem> ddr4 = (from x in c.Caris.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Cariad,
                                             Value = x.Cariid.ToString()
                                         }).ToList();
            ViewBag.dgr4 = ddr4;
            List<SelectListItem> ddr5 = (from x in c.YakıtDepos.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.DepoAdi,
                                             Value = x.Yakitdepoid.ToString()
                                         }).ToList();
            ViewBag.dgr5 = ddr5;
            // The fifth list holds the routes, keyed by route id.
            List<SelectListItem> ddr6 = (from x in c.Guzergahs.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Guzergahadı,
                                             Value = x.Guzergahid.ToString()
                                         }).ToList();
            ViewBag.dgr6 = ddr6;
            return View();
        }
        [HttpPost]
        public ActionResult Yakıtekle(Depoyakıt p)
        {
            // No explicit transaction is opened here, unlike YakıtGüncelle, so each SaveChanges
            // below is written on its own.
            try
            {
                // The cast truncates: 33 liters at 12.75 gives 420.75, stored as 420.
                p.Toplamtutar = (int)(p.AlinanLt * p.Birimtutar);
                p.Yapılankm= p.Sonkm - p.İlkkm;
                // With İlkkm 1000 and Sonkm 1400, Yapılankm is 400, and 40 liters give 40*100/400
                // = 10. Equal readings make the divisor zero.
                p.Yakıtyüzde = p.AlinanLt*100 / p.Yapılankm;
                c.Depoyakıt.Add(p);
                // The record is stored at this point, before any lookup, so an exception further
                // down leaves it saved while the error view is shown.
                c.SaveChanges();
                var arc=c.Araclars.Find(p.Aracid);
                var yakıtdepo = c.YakıtDepos.Find(p.Yakıtdepoid);
                // The account is taken from the vehicle, not from any account chosen on the form.
                var cari = c.Caris.Find(arc.Cariid);
                // Group id 1 vehicles only change the vehicle and the depot; other groups also
                // charge the vehicle's account when the card is used.
                if(arc.Aracgrubuid == 1)
                {                   
                    arc.Km += p.Yapılankm;
                    c.SaveChanges();
                    if (p.Arackart == true)
                    {
                        arc.Aracborc -= p.Toplamtutar;
                        arc.AracBakiye -= p.Toplamtutar;
                        c.SaveChanges();
                    }                  
                    yakıtdepo.KalanLT -= p.AlinanLt;
                    // The remaining share is recomputed from the new level: a 10000-liter depot at
                    // 5040 liters, less 40 taken, holds 5000 and gives 50.
                    yakıtdepo.DepoYüzde = yakıtdepo.KalanLT * 100 / yakıtdepo.DepoLT;
                    c.SaveChanges();                   
                }
                else
                {
                    arc.Km += p.Yapılankm;
                    if(p.Arackart==true)
                    {
                        arc.Aracborc -= p.Toplamtutar;
                        arc.AracBakiye -= p.Toplamtutar;
                        c.SaveChanges();
                        cari.CariBorc -= p.Toplamtutar;
                        cari.CariBakiye -= p.Toplamtutar;
                        c.SaveChanges();
                    }                  
                    yakıtdepo.KalanLT -= p.AlinanLt;                
                    yakıtdepo.DepoYüzde = yakıtdepo.KalanLT * 100 / yakıtdepo.DepoLT;
                    c.SaveChanges();

                }
                return RedirectToAction("Index");

            }
            catch (Exception ex) 
            {
                // Any exception ends in the Error view, showing its message.
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
           
        }
        public ActionResult YakıtGetir(int id)
        {
            // The dropdown sources are built the same way as in the GET Yakıtekle.
            List<SelectListItem> ddr1 = (from x in c.Araclars.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Aracplaka,
                                             Value = x.Aracid.ToString()
                                         }).ToList();
            ViewBag.dgr1 = ddr1;
            List<SelectListItem> ddr2 = (from x in c.Caris.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Cariad,
                                             Value = x.Cariid.ToString()
                                         }).ToList();
            ViewBag.dgr2 = ddr2;
            List<SelectListItem> ddr4 = (from x in c.Caris.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Cariad,
                                             Value = x.Cariid.ToString()
                                         }).ToList();
            ViewBag.dgr4 = ddr4;
            List<SelectListItem> ddr5 = (from x in c.YakıtDepos.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.DepoAdi,
                                             Value = x.Yakitdepoid.ToString()
                                         }).ToList();
            ViewBag.dgr5 = ddr5;
            List<SelectListItem> ddr6 = (from x in c.Guzergahs.ToList()
                                         select new SelectListItem
                                         {
                                             Text = x.Guzergahadı,
                                             Value = x.Guzergahid.ToString()
                                         }).ToList();
            ViewBag.dgr6 = ddr6;
            // Find returns null for an unknown id, and that null is passed on as the view's model.
            var yakıtgetir = c.Depoyakıt.Find(id);
            return View("Yakıtgetir",yakıtgetir);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult YakıtGüncelle(Depoyakıt p)
        {
            try
            {
                // Every SaveChanges below runs inside this transaction, so the reversal of the old
                // record and the new charges commit or roll back together.
                var islem = c.Database.BeginTransaction();
                var yakit = c.Depoyakıt.Find(p.Depoyakıtid);
                var eskiarac = c.Araclars.Find(yakit.Aracid);
                var eskicari = c.Caris.Find(eskiarac.Cariid);
                var eskidepo = c.YakıtDepos.Find(yakit.Yakıtdepoid);
                // Recomputed from the stored values, before any posted value is copied, so the
                // reversal takes off what those values amount to.
                yakit.Toplamtutar = (int)(yakit.AlinanLt * yakit.Birimtutar);
                yakit.Yapılankm = yakit.Sonkm - yakit.İlkkm;
                // The reversal follows the stored vehicle's group, the same split the create path
                // used when charging it.
                if (eskiarac.Aracgrubuid == 1)
                {
                
                    eskiarac.Km -= yakit.Yapılankm;
                    c.SaveChanges();
                    if (yakit.Arackart == true)
                    {
                        eskiarac.Aracborc += yakit.Toplamtutar;
                        eskiarac.AracBakiye += yakit.Toplamtutar;
                        c.SaveChanges();
                    }
                
                    eskidepo.KalanLT += yakit.AlinanLt;
                    eskidepo.DepoYüzde = eskidepo.KalanLT * 100 / eskidepo.DepoLT;
                    c.SaveChanges();

                }
                else
                {
                   
                    eskiarac.Km -= yakit.Yapılankm;
                    if (yakit.Arackart == true)
                    {
                        eskiarac.Aracborc += yakit.Toplamtutar;
                        eskiarac.AracBakiye += yakit.Toplamtutar;
                        c.SaveChanges();
                        eskicari.CariBorc += yakit.Toplamtutar;
                        eskicari.CariBakiye += yakit.Toplamtutar;
                        c.SaveChanges();
                    }
                
                    eskidepo.KalanLT += yakit.AlinanLt;
                    eskidepo.DepoYüzde = eskidepo.KalanLT * 100 / eskidepo.DepoLT;
                    c.SaveChanges();

                }
               
                // Only these fields come from the posted form; every other field keeps its stored
                // value.
                yakit.AlinanLt = p.AlinanLt;               
                yakit.Birimtutar = p.Birimtutar;               
                yakit.İlkkm = p.İlkkm;                
                yakit.Sonkm = p.Sonkm;    
                yakit.Tarih = p.Tarih;                         
                yakit.Yakıtdepoid = p.Yakıtdepoid;
                yakit.Aracid=p.Aracid;
                yakit.Soforid = p.Soforid;
                yakit.Arackart = p.Arackart;
                yakit.Yapılankm=p.Sonkm-p.İlkkm;
                yakit.Toplamtutar = (int)(p.AlinanLt*p.Birimtutar);
                // Uses the freshly computed distance, so 40 liters over 400 again gives 10.
                yakit.Yakıtyüzde = p.AlinanLt*100 / yakit.Yapılankm;
                c.SaveChanges();
                // The lookups use the new ids, so moving a record to another vehicle or depot
                // credits the old ones above and charges the new ones here.
                var arc = c.Araclars.Find(yakit.Aracid);
                var yakıtdepo = c.YakıtDepos.Find(yakit.Yakıtdepoid);
                // The account again comes from the vehicle now on the record.
                var cari = c.Caris.Find(arc.Cariid);             
                c.SaveChanges();


                if (arc.Aracgrubuid == 1)
                {                   

                    arc.Km += yakit.Yapılankm;
                    c.SaveChanges();
                    if (yakit.Arackart == true)
                    {
                        arc.Aracborc -= yakit.Toplamtutar;
                        arc.AracBakiye -= yakit.Toplamtutar;
                        c.SaveChanges();
                    }                  
                    yakıtdepo.KalanLT -= yakit.AlinanLt;
                    yakıtdepo.DepoYüzde = yakıtdepo.KalanLT * 100 / yakıtdepo.DepoLT;
                    c.SaveChanges();
                }
                else
                {                   

                    arc.Km += yakit.Yapılankm;
                    if (yakit.Arackart == true)
                    {
                        arc.Aracborc -= yakit.Toplamtutar;
                        arc.AracBakiye -= yakit.Toplamtutar;
                        c.SaveChanges();
                        cari.CariBorc -= yakit.Toplamtutar;
                        cari.CariBakiye -= yakit.Toplamtutar;
                        c.SaveChanges();
                    }                  
                    yakıtdepo.KalanLT -= yakit.AlinanLt;                 
                    yakıtdepo.DepoYüzde = yakıtdepo.KalanLT * 100 / yakıtdepo.DepoLT;
                    c.SaveChanges();

                }
                // Reached only after every step succeeded; until then nothing in the transaction
                // is committed.
                islem.Commit();
                return RedirectToAction("Index");
            }
            catch (Exception ex) 
            {
                // The null-conditional call skips the rollback when no transaction is current, for
                // example when BeginTransaction itself failed.
                c.Database.CurrentTransaction?.Rollback();
                ViewBag.ErrorMessage=ex.Message;
                return View("Error");
            }
           
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Yakıtsil(int id)
        {
            // No explicit transaction is needed here, because all changes below are written by the
            // one SaveChanges at the end.
            var yakit=c.Depoyakıt.Find(id);
            if (yakit == null)
            {
                return HttpNotFound();
            }
            var arc = c.Araclars.Find(yakit.Aracid);
            var yakıtdepo = c.YakıtDepos.Find(yakit.Yakıtdepoid);
            // Reverses the create: the distance comes off the vehicle, and card charges are added
            // back to the vehicle.
            arc.Km -= yakit.Yapılankm;
            if (yakit.Arackart == true)
            {
                arc.Aracborc += yakit.Toplamtutar;
                arc.AracBakiye += yakit.Toplamtutar;
                // The account is credited only for vehicles outside group 1, the only ones whose
                // account was charged.
                if (arc.Aracgrubuid != 1)
                {
                    var cari = c.Caris.Find(arc.Cariid);
                    cari.CariBorc += yakit.Toplamtutar;
                    cari.CariBakiye += yakit.Toplamtutar;
                }
            }
            // Liters return to the depot stored on the record, and its percentage is recomputed as
            // in the create path.
            yakıtdepo.KalanLT += yakit.AlinanLt;
            yakıtdepo.DepoYüzde = yakıtdepo.KalanLT * 100 / yakıtdepo.DepoLT;
            c.Depoyakıt.Remove(yakit);
            c.SaveChanges();
            return RedirectToAction("Index");
        }

        /// <summary>
        /// Disposes the shared context along with the controller.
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
