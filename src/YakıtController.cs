/*
 * Manages the records in the context's Yakıts set: it lists them, creates them, edits them and
 * deletes them, and it also answers JSON lookups about vehicles. Each record moves several
 * balances. It changes the vehicle's Km and its Aracborc/AracBakiye, the Cari accounts chosen by
 * Petrolid and by the vehicle's Cariid, and the Kasa chosen by Kasaid. Which accounts move depends
 * on Arackart, on Petrolkart and on whether the vehicle's Aracgrubuid is 1. Deleting applies the
 * opposite change for each of these effects. Updating first reverses the stored record's effects,
 * then overwrites its fields, then applies the new effects, all inside one database transaction.
 * Every action shares the single Context field.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    /// <summary>
    /// Every action in this controller, the JSON lookups included, requires an authenticated user.
    /// </summary>
    [Authorize]
    public class YakıtController : Controller
    {
        /// <summary>
        /// This one Context serves every action of the controller instance and is released in
        /// Dispose. Entities loaded with Find stay tracked, so changing their properties and then
        /// calling SaveChanges writes those changes.
        /// </summary>
        Context c = new Context();
        
        // GET: Yakıt
        public ActionResult Index()
        {
          
            // Loads the whole set into memory without filtering or paging.
            var degerler = c.Yakıts.ToList();
            return View(degerler);
        }

        public ActionResult Yakıtdetay()
        {
            // Returns the same full list as Index, rendered by a different view.
            var degerler = c.Yakıts.ToList();
            return View(degerler);
        }

        [HttpGet]
        public ActionResult Yakıtekle()
        {
            // Each list feeds a dropdown in the form. Here the value is the vehicle id and the
            // text is the plate.
            List<SelectListItem> deger1 = (from x in c.Araclars.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Aracplaka,
                                               Value = x.Aracid.ToString()

                                           }).ToList();
            ViewBag.dgr1 = deger1;

            // dgr2 and dgr4 are built by the same query over Caris, so both dropdowns offer the
            // same accounts.
            List<SelectListItem> deger2 = (from x in c.Caris.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Cariad,
                                               Value = x.Cariid.ToString()

                                           }).ToList();
            ViewBag.dgr2 = deger2;

            List<SelectListItem> deger3 = (from x in c.Kasas.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Kasaadı,
                                               Value = x.Kasaid.ToString()

                                           }).ToList();
            ViewBag.dgr3 = deger3;

            List<SelectListItem> deger4 = (from x in c.Caris.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Cariad,
                                               Value = x.Cariid.ToString()

                                           }).ToList();
            ViewBag.dgr4 = deger4;

            // Unlike dgr1, this list uses the vehicle's current Km as the value instead of its id,
            // so the selected value is a kilometre reading.
            List<SelectListItem> deger5 = (from x in c.Araclars.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Aracplaka,
                                               Value = x.Km.ToString()

                                           }).ToList();
            ViewBag.dgr5 = deger5;

            List<SelectListItem> deger6 = (from x in c.Guzergahs.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Guzergahadı,
                                               Value = x.Guzergahid.ToString()

                                           }).ToList();
            ViewBag.dgr6 = deger6;
            return View();

        }

        [HttpPost]
        public ActionResult Yakıtekle(Yakıt p)
        {
            try
            {

               
                // The (int) cast drops any fractional part. For example, 40 × 12.34 = 493.6 is
                // stored as 493.
                p.Toplamtutar = (int)(p.AlinanLt * p.Birimtutar);

                // Distance comes from the two readings. For example, Sonkm 15200 minus İlkkm 14800
                // gives 400.
                p.Yapılankm = p.Sonkm - p.İlkkm;

                // With 40 and 400 from the examples above, this gives 40 × 100 / 400 = 10, the
                // amount per 100 km.
                p.Yakıtyüzde = p.AlinanLt * 100 / p.Yapılankm;     //yakıt hesabı bu sabah otomobilin 100 km de kaç lt yakıt içtiğini hesaplıyacağız



                // The record is saved here, and the balance changes are saved later by a separate
                // SaveChanges call, so the record reaches the database before its effects do.
                c.Yakıts.Add(p);
                c.SaveChanges();

                var arac = c.Araclars.Find(p.Aracid);
                var cari = c.Caris.Find(p.Petrolid);
                // This is the Cari account linked to the vehicle itself, which is different from
                // the one chosen by Petrolid. If arac is null, reading arac.Cariid throws and the
                // catch below shows the Error view.
                var cari1 = c.Caris.Find(arac.Cariid);
                var kasa = c.Kasas.Find(p.Kasaid);
                // For group 1, a Petrolkart purchase charges the Petrolid account the full amount
                // and credits Odenentutar as Alacak. Its Bakiye therefore falls only by the unpaid
                // part: 493 - 100 = 393.
                if (arac.Aracgrubuid == 1) //otomobil
                {
                    arac.Km += p.Yapılankm; //km arttı 

                    if (p.Arackart == true)
                    {
                        arac.Aracborc -= p.Toplamtutar;
                        arac.AracBakiye -= p.Toplamtutar;

                    }
                    if (p.Petrolkart == true)
                    {
                        cari.CariBorc -= p.Toplamtutar;
                        cari.CariAlacak += p.Odenentutar;
                        cari.CariBakiye -= p.Toplamtutar - p.Odenentutar;
                    }
                    // Both Cikan and Bakiye of the Kasa drop by the paid amount, whatever the card
                    // flags are.
                    kasa.Cikan -= p.Odenentutar;
                    kasa.Bakiye -= p.Odenentutar;
                    c.SaveChanges();
                }
                else
                {
                    arac.Km += p.Yapılankm; //km arttı 

                    if (p.Arackart == true)
                    {
                        arac.Aracborc -= p.Toplamtutar;
                        arac.AracBakiye -= p.Toplamtutar;

                    }
                    // For vehicles outside group 1, an Arackart purchase also charges the
                    // vehicle's own Cari, reducing its Bakiye by the unpaid part.
                    if (p.Arackart == true)
                    {
                        cari1.CariBorc -= p.Toplamtutar;
                        cari1.CariBakiye -= p.Toplamtutar - p.Odenentutar;
                    }
                    // In this branch the Petrolid account's Bakiye falls by the full amount and
                    // its CariAlacak is left unchanged.
                    if (p.Petrolkart == true)
                    {
                        cari.CariBorc -= p.Toplamtutar;
                        cari.CariBakiye -= p.Toplamtutar;
                    }
                    kasa.Cikan -= p.Odenentutar;
                    kasa.Bakiye -= p.Odenentutar;
                    c.SaveChanges();
                }


                return RedirectToAction("Index");

            }
            catch (Exception hata)
            {
                // Any exception, including a null lookup result being dereferenced, is shown
                // through the Error view with its message.
                ViewBag.ErrorMessage = hata.Message;
                return View("Error");
            }

        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Yakıtsil(int id)
        {
            // Each step below applies the opposite of the change that Yakıtekle made, using the
            // values stored on the record.
            var yakit = c.Yakıts.Find(id);
            if (yakit == null)
            {
                return HttpNotFound();
            }
            var arac = c.Araclars.Find(yakit.Aracid);
            var cari = c.Caris.Find(yakit.Petrolid);
            var cari1 = c.Caris.Find(arac.Cariid);
            var kasa = c.Kasas.Find(yakit.Kasaid);
            arac.Km -= yakit.Yapılankm;
            if (yakit.Arackart == true)
            {
                arac.Aracborc += yakit.Toplamtutar;
                arac.AracBakiye += yakit.Toplamtutar;
                // This matches the extra charge that creation puts on the vehicle's own Cari for
                // vehicles outside group 1.
                if (arac.Aracgrubuid != 1)
                {
                    cari1.CariBorc += yakit.Toplamtutar;
                    cari1.CariBakiye += yakit.Toplamtutar - yakit.Odenentutar;
                }
            }
            if (yakit.Petrolkart == true)
            {
                cari.CariBorc += yakit.Toplamtutar;
                cari.CariBakiye += yakit.Toplamtutar;
                // Together with the two lines above, a group-1 vehicle's Petrolid account gets
                // Toplamtutar - Odenentutar added back to its Bakiye. This mirrors the net change
                // made at creation.
                if (arac.Aracgrubuid == 1)
                {
                    cari.CariAlacak -= yakit.Odenentutar;
                    cari.CariBakiye -= yakit.Odenentutar;
                }
            }
            kasa.Cikan += yakit.Odenentutar;
            kasa.Bakiye += yakit.Odenentutar;
            // The removal and all the balance reversals are written by the single SaveChanges call
            // below.
            c.Yakıts.Remove(yakit);
            c.SaveChanges();

            return RedirectToAction("Index");
        }

        public ActionResult Yakıtgetir(int id)
        {

            // Builds the same six dropdown lists as the GET form of Yakıtekle, so the edit view
            // can preselect the record's current values.
            List<SelectListItem> deger1 = (from x in c.Araclars.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Aracplaka,
                                               Value = x.Aracid.ToString()

                                           }).ToList();
            ViewBag.dgr1 = deger1;

            List<SelectListItem> deger2 = (from x in c.Caris.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Cariad,
                                               Value = x.Cariid.ToString()

                                           }).ToList();
            ViewBag.dgr2 = deger2;

            List<SelectListItem> deger3 = (from x in c.Kasas.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Kasaadı,
                                               Value = x.Kasaid.ToString()

                                           }).ToList();
            ViewBag.dgr3 = deger3;

            List<SelectListItem> deger4 = (from x in c.Caris.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Cariad,
                                               Value = x.Cariid.ToString()

                                           }).ToList();
            ViewBag.dgr4 = deger4;

            List<SelectListItem> deger5 = (from x in c.Araclars.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Aracplaka,
                                               Value = x.Km.ToString()

                                           }).ToList();
            ViewBag.dgr5 = deger5;

            List<SelectListItem> deger6 = (from x in c.Guzergahs.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Guzergahadı,
                                               Value = x.Guzergahid.ToString()

                                           }).ToList();
            ViewBag.dgr6 = deger6;

            // If no record has this id, Find returns null and the view receives a null model.
            var yakit = c.Yakıts.Find(id);

            return View("Yakıtgetir", yakit);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult YakıtGüncelle(Yakıt p)
        {
            try
            {
                // The SaveChanges calls below all run inside this transaction. Nothing becomes
                // permanent until Commit, and the catch rolls everything back.
                var islem = c.Database.BeginTransaction();
                // Until the field copy further down, yak holds the values that were stored before
                // the edit, so this first phase undoes the effects of those old values.
                var yak = c.Yakıts.Find(p.Yakitid);
                var arac = c.Araclars.Find(yak.Aracid);
                var cari = c.Caris.Find(yak.Petrolid);
                var cari1 = c.Caris.Find(arac.Cariid);
                var kasa = c.Kasas.Find(yak.Kasaid);

                //iade giriyoruz bilgileri bunun için toollqarını azatırptmaya çalıştık

                yak.Toplamtutar = (int)(yak.AlinanLt * yak.Birimtutar);

                yak.Yapılankm = yak.Sonkm - yak.İlkkm;

                // The reversal branches on the group of the vehicle the record had before the
                // edit. The new vehicle's group decides the re-application later.
                if (arac.Aracgrubuid == 1) //otomobil
                {
                    arac.Km -= yak.Yapılankm;

                    if (yak.Arackart == true)
                    {
                        arac.Aracborc += yak.Toplamtutar;
                        arac.AracBakiye += yak.Toplamtutar;
                        c.SaveChanges();
                    }
                    if (yak.Petrolkart == true)
                    {
                        cari.CariBorc += yak.Toplamtutar;
                        // This reverses the group-1 creation rule, so the net change to Bakiye is
                        // + (Toplamtutar - Odenentutar).
                        cari.CariAlacak -= yak.Odenentutar;
                        cari.CariBakiye += yak.Toplamtutar - yak.Odenentutar;
                        c.SaveChanges();


                    }
                    kasa.Cikan += yak.Odenentutar;
                    kasa.Bakiye += yak.Odenentutar;
                    c.SaveChanges();
                }
                else
                {
                    arac.Km -= yak.Yapılankm;

                    if (yak.Arackart == true)
                    {
                        arac.Aracborc += yak.Toplamtutar;
                        arac.AracBakiye += yak.Toplamtutar;
                        c.SaveChanges();
                    }
                    if (yak.Petrolkart == true)
                    {
                        cari.CariBorc += yak.Toplamtutar;
                        cari.CariBakiye += yak.Toplamtutar;
                        c.SaveChanges();

                    }
                    // This reverses the charge to the vehicle's own Cari that is made for vehicles
                    // outside group 1.
                    if (yak.Arackart == true)
                    {
                        cari1.CariBorc += yak.Toplamtutar;
                        cari1.CariBakiye += yak.Toplamtutar - yak.Odenentutar;
                        c.SaveChanges();
                    }
                 
                    kasa.Cikan += yak.Odenentutar;
                    kasa.Bakiye += yak.Odenentutar;
                    c.SaveChanges();
                }


                // Copies the edited values from the form onto the tracked entity. Toplamtutar,
                // Yapılankm and Yakıtyüzde are recomputed below instead of being taken from the
                // form.
                yak.AlinanLt = p.AlinanLt;
                yak.Birimtutar = p.Birimtutar;
                yak.İlkkm = p.İlkkm;
                yak.Sonkm = p.Sonkm;
                yak.Aracid = p.Aracid;
                yak.Petrolid = p.Petrolid;
                yak.Kasaid = p.Kasaid;
                yak.Arackart = p.Arackart;
                yak.Petrolkart = p.Petrolkart;
                yak.Odenentutar = p.Odenentutar;
                yak.Tarih = p.Tarih;
                yak.Güzergahid = p.Güzergahid;
                c.SaveChanges();

                // These are looked up again because Aracid, Petrolid or Kasaid may have changed,
                // and the new effects must land on the newly chosen entities.
                var arac1 = c.Araclars.Find(yak.Aracid);
                var cari3 = c.Caris.Find(yak.Petrolid);
                var cari4 = c.Caris.Find(arac1.Cariid);
                var kasa1 = c.Kasas.Find(yak.Kasaid);

                // Uses the same formulas as creation, now applied to the edited litres, price and
                // kilometre readings.
                yak.Toplamtutar = (int)(yak.AlinanLt * yak.Birimtutar);

                yak.Yapılankm = yak.Sonkm - yak.İlkkm;

                yak.Yakıtyüzde = yak.AlinanLt * 100 / yak.Yapılankm;


                // This phase applies the same balance rules as Yakıtekle, this time to the edited
                // record.
                if (arac1.Aracgrubuid == 1) //otomobil
                {
                    arac1.Km += yak.Yapılankm; //km arttı 

                    if (yak.Arackart == true)
                    {
                        arac1.Aracborc -= yak.Toplamtutar;
                        arac1.AracBakiye -= yak.Toplamtutar;
                        c.SaveChanges();
                    }
                    if (yak.Petrolkart == true)
                    {
                        cari3.CariBorc -= yak.Toplamtutar;
                        cari3.CariAlacak += yak.Odenentutar;
                        cari3.CariBakiye -= yak.Toplamtutar - yak.Odenentutar;
                        c.SaveChanges();


                    }
                    kasa1.Cikan -= yak.Odenentutar;
                    kasa1.Bakiye -= yak.Odenentutar;
                    c.SaveChanges();

                }
                else
                {
                    arac1.Km += yak.Yapılankm; //km arttı 

                    if (yak.Arackart == true)
                    {
                        arac1.Aracborc -= yak.Toplamtutar;
                        arac1.AracBakiye -= yak.Toplamtutar;
                        cari4.CariBorc -= yak.Toplamtutar;
                        cari4.CariBakiye -= yak.Toplamtutar - yak.Odenentutar;
                        c.SaveChanges();
                    }
                    if (yak.Petrolkart == true)
                    {
                        cari3.CariBorc -= yak.Toplamtutar;
                        cari3.CariBakiye -= yak.Toplamtutar;
                        c.SaveChanges();

                    }
                    kasa1.Cikan -= yak.Odenentutar;
                    kasa1.Bakiye -= yak.Odenentutar;
                    c.SaveChanges();
                }
                c.SaveChanges();
                // Commit makes permanent the reversal, the field update and the re-application
                // together.
                islem.Commit();
                return RedirectToAction("Index");
            }
            catch (Exception hata)
            {
                // CurrentTransaction can be null if the exception happens before BeginTransaction
                // returns, which is why the null-conditional call is used.
                c.Database.CurrentTransaction?.Rollback();
                ViewBag.ErrorMessage = hata.Message;
                return View("Error");
            }


        }
        /// <summary>
        /// Returns the vehicle's Km as JSON, or a JSON null when no vehicle matches. It accepts
        /// only POST requests.
        /// </summary>
        [HttpPost]
        public JsonResult GetKm(int aracId)
        {
            var arac = c.Araclars.FirstOrDefault(x => x.Aracid == aracId);

            if (arac != null)
            {
                return Json(arac.Km);
            }

            return Json(null);
        }






        /// <summary>
        /// The Json call here passes no JsonRequestBehavior.AllowGet, so ASP.NET MVC rejects GET
        /// requests and callers must use POST to get the group id.
        /// </summary>
        public ActionResult GetAracgrup(int aracid)
        {
            var arac = c.Araclars.FirstOrDefault(x => x.Aracid == aracid);

            if (arac != null)
            {
                return Json(arac.Aracgrubuid);
            }
            return Json(null);
        }

        public ActionResult GetAraclar(string plaka)
        {
            List<Araclar> veriler;

            // The string "all" returns every vehicle. Any other value must match a plate exactly
            // and can return an empty list.
            if (plaka == "all")
            {
                veriler = c.Araclars.ToList();
            }
            else
            {
                veriler = c.Araclars.Where(a => a.Aracplaka == plaka).ToList();
            }

            // Serializes whole Araclar entities, and AllowGet lets plain GET requests read them.
            return Json(veriler, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the vehicle's Soforid, or null when the vehicle is not found. Like GetAracgrup,
        /// it needs a POST request because AllowGet is not passed.
        /// </summary>
        public JsonResult Getsofor(int Aracid)
        {
            var arc = c.Araclars.FirstOrDefault(x => x.Aracid == Aracid);
            if (arc != null)
            {
                return Json(arc.Soforid);
            }
            return Json(null);
        }



        /// <summary>
        /// When the controller is disposed, the shared Context is disposed with it, and only when
        /// disposing is true.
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
