/*
 * Lists Odeme records and creates, edits and deletes them, keeping the linked Kasa, Araclar and
 * Cari totals and their movement rows (KasaHareket, AracHareket, CariHareket) in step. A posted
 * Odeme is saved first so it has an Odemeid. Then, by OdemeTuru (1 adds Tutar, 2 subtracts it),
 * the Kasa totals are adjusted and a movement row tagged with that Odemeid is written, followed by
 * the same for an optional vehicle and an optional Cari. Editing reverses the stored effects,
 * removes the tagged movement rows, overwrites the Odeme and replays the new values; deletion
 * reverses and removes everything in a single save. Every action uses one shared Context field,
 * which is disposed with the controller.
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Web.Mvc;










namespace MvcTicariOtomasyon.Controllers
{
    /// <summary>
    /// Every action here requires an authenticated user; MVC rejects other requests before any
    /// action code runs.
    /// </summary>
    [Authorize]
    public class OdemeController : Controller
    {
        // GET: Odeme
        Context c = new Context();
        public ActionResult Index()
        {
            // Loads every Odeme row into memory; the same list is both the view model and
            // ViewBag.Kasa.
            var degerler = c.Odemes.ToList();
            ViewBag.Kasa = degerler;
            // All Cari rows also reach the view, through ViewBag.CariList.
            var degerler1 = c.Caris.ToList();
            ViewBag.CariList = degerler1;


            return View(degerler);
        }

        /// <summary>
        /// Shows the create form, building three dropdown sources: Cari rows labelled by Cariad,
        /// Araclar rows by Aracplaka and Kasa rows by Kasaadı, each value being the row's id as
        /// text.
        /// </summary>
        public ActionResult Odeme()
        {
            // ToList loads the whole table before the select, so the projection and the id-to-text
            // conversion run in memory.
            List<SelectListItem> degerlerr1 = (from x in c.Caris.ToList()
                                               select new SelectListItem
                                               {
                                                   Text = x.Cariad,
                                                   Value = x.Cariid.ToString()
                                               }).ToList();
            ViewBag.dgr1 = degerlerr1;


            List<SelectListItem> degerlerr2 = (from x in c.Araclars.ToList()
                                               select new SelectListItem
                                               {
                                                   Text = x.Aracplaka,
                                                   Value = x.Aracid.ToString()
                                               }).ToList();
            ViewBag.dgr2 = degerlerr2;

            List<SelectListItem> degerlerr3 = (from x in c.Kasas.ToList()
                                               select new SelectListItem
                                               {
                                                   Text = x.Kasaadı,
                                                   Value = x.Kasaid.ToString()
                                               }).ToList();
            ViewBag.dgr3 = degerlerr3;


            return View();
        }


        /// <summary>
        /// Saves a new Odeme and applies its effect to the chosen Kasa and, when given, to a
        /// vehicle and a Cari, writing one movement row per account that is touched.
        /// </summary>
        [HttpPost]
        public ActionResult Odeme(Odeme p)
        {
            // Each SaveChanges below commits separately. If an exception occurs after the first
            // save, changes already saved stay in the database while the user sees the Error view.
            try
            {

                // A Kasaid that matches no row leaves kasa null. For OdemeTuru 1 or 2 the first
                // use of kasa then throws, after the Odeme itself has been saved, and the catch
                // shows the Error view.
                var kasa = c.Kasas.Find(p.Kasaid);
                Araclar arac = null;
                Cari cari = null;
                c.Odemes.Add(p);

                // Saving before any movement row is built means p.Odemeid holds the stored key
                // (when the database generates it), so each movement row can copy it and be found
                // again on edit or delete.
                c.SaveChanges();





                //TAHSİLAT
                if (p.OdemeTuru == 1)

                {

                    // OdemeTuru 1 raises both Giren and Bakiye. Example: Bakiye 1000, Tutar 250
                    // gives Giren +250 and Bakiye 1250.
                    kasa.Giren += p.Tutar;
                    kasa.Bakiye += p.Tutar;
                    c.SaveChanges();


                    // The movement row captures kasa.Bakiye after the update, so it records the
                    // running balance at this point, 1250 in the example.
                    KasaHareket kasahareket = new KasaHareket
                    {
                        Kasaid = p.Kasaid,
                        Tarih = DateTime.Now,
                        Cıkan = 0,
                        Giren = p.Tutar,

                        Bakiye = kasa.Bakiye,
                        Acıklama = "Tahsilat",
                        Odemeid = p.Odemeid,
                        Seferid = 0
                    };

                    c.Kasahareketler.Add(kasahareket);
                    c.SaveChanges();


                    // Aracid is nullable. The vehicle step runs only when one was posted, and an
                    // id matching no row makes arac null and throws.
                    if (p.Aracid != null)
                    {
                        arac = c.Araclars.Find(p.Aracid);
                        // Borc, alacak and balance on the vehicle all rise by Tutar, and the
                        // AracHareket logs the amount as Alacak.
                        arac.Aracborc += p.Tutar;
                        arac.Aracalacak += p.Tutar;
                        arac.AracBakiye += p.Tutar;

                        c.SaveChanges();
                        AracHareket aracHareket = new AracHareket
                        {
                            Aracid = (int)p.Aracid,
                            Tarih = DateTime.Now,
                            Borc = 0,
                            Alacak = p.Tutar,
                            Bakiye = arac.AracBakiye,
                            Komisyon = 0,
                            AracNakliyeci = "",
                            AracGuzergah = "",
                            Odemeid = p.Odemeid,
                            Acıklama = "Tahsilat",
                            seferid = 0
                        };

                        c.Arachareketler.Add(aracHareket);
                        c.SaveChanges();
                        
                    }







                    // The Cari step mirrors the vehicle step: three totals rise by Tutar and the
                    // CariHareket records Alacak with the new CariBakiye.
                    if (p.Cariid != null)
                    {
                        cari = c.Caris.Find(p.Cariid);
                        cari.CariBorc += p.Tutar;
                        cari.CariAlacak += p.Tutar;
                        cari.CariBakiye += p.Tutar;
                        
                        c.SaveChanges();
                        CariHareket cariHareket = new CariHareket
                        {
                            Cariid = (int)p.Cariid,
                            Tarih = DateTime.Now,
                            Borc = 0,
                            Alacak = p.Tutar,
                            Bakiye = cari.CariBakiye,
                            Odemeid = p.Odemeid,
                            Acıklama = "Tahsilat",
                            Seferid = 0
                        };
                        c.CariHareketler.Add(cariHareket);
                        c.SaveChanges();



                    }
                }



                // OdemeTuru 2 mirrors type 1 with subtraction. Any other OdemeTuru value leaves
                // only the saved Odeme row, with no totals changed and no movement rows written.
                if (p.OdemeTuru == 2)
                {
                    // Cikan is decreased, so it builds up as a negative total. Example: Cikan 0,
                    // Bakiye 1000, Tutar 300 gives Cikan -300 and Bakiye 700.
                    kasa.Cikan -= p.Tutar;
                    kasa.Bakiye -= p.Tutar;

                    c.SaveChanges();
                    KasaHareket kasahareket = new KasaHareket();

                    kasahareket.Kasaid = p.Kasaid;
                    kasahareket.Tarih = DateTime.Now;
                    // The movement row stores the outflow as a negative amount, matching the sign
                    // kept in kasa.Cikan.
                    kasahareket.Cıkan = -p.Tutar;
                    kasahareket.Giren = 0;

                    kasahareket.Bakiye = kasa.Bakiye;
                    kasahareket.Odemeid = p.Odemeid;
                    kasahareket.Acıklama = "Ödeme";
                    kasahareket.Seferid = 0;
                    c.Kasahareketler.Add(kasahareket);
                    c.SaveChanges();

                    if (p.Aracid != null)
                    {
                        arac = c.Araclars.Find(p.Aracid);
                        // All three vehicle totals drop by Tutar, and the AracHareket logs the
                        // amount as Borc rather than Alacak.
                        arac.Aracborc -= p.Tutar;
                        arac.Aracalacak -= p.Tutar;
                        arac.AracBakiye -= p.Tutar;

                        c.SaveChanges();
                        
                        AracHareket aracHareket = new AracHareket
                        {
                            Aracid = (int)p.Aracid,
                            Tarih = DateTime.Now,
                            Borc = p.Tutar,
                            Alacak = 0,
                            Bakiye = arac.AracBakiye,
                            Komisyon = 0,
                            AracNakliyeci = "",
                            AracGuzergah = "",
                            Odemeid = p.Odemeid,
                            Acıklama = "Ödeme",
                            seferid = 0
                        };

                        c.Arachareketler.Add(aracHareket);
                        c.SaveChanges();
                    }



                    // The Cari side drops its three totals by Tutar and records Borc, mirroring
                    // the vehicle branch.
                    if (p.Cariid != null)
                    {
                        cari = c.Caris.Find(p.Cariid);
                        cari.CariBorc -= p.Tutar;
                        cari.CariAlacak -= p.Tutar;
                        cari.CariBakiye -= p.Tutar;

                        c.SaveChanges();
                        CariHareket cariHareket = new CariHareket
                        {
                            Cariid = (int)p.Cariid,
                            Tarih = DateTime.Now,
                            Borc = p.Tutar,
                            Alacak = 0,
                            Bakiye = cari.CariBakiye,
                            Acıklama = "Ödeme",
                            Odemeid = p.Odemeid,
                            Seferid = 0
                        };
                        c.CariHareketler.Add(cariHareket);
                        c.SaveChanges();
                    }




                }



                // Reached only when every save succeeded; the user is sent back to the list.
                return RedirectToAction("Index");
            }



            // --- CATCH BLOĞU ---
            // Eğer 'try' bloğu içinde herhangi bir hata olursa (örn: veritabanı hatası),
            // kod buraya gelir.
            catch (Exception ex)
            {
                // Hatanın ne olduğunu ViewBag'e atıyoruz
                ViewBag.ErrorMessage = ex.Message;

                // Kullanıcıyı, hatayı gösterecek olan Error.cshtml sayfasına yönlendiriyoruz
                return View("Error");
            }
        }










        /// <summary>
        /// Shows the edit form with the same three dropdown sources as the create form, plus the
        /// stored Odeme as its model.
        /// </summary>
        public ActionResult Odemegetir(int id)
        {
            List<SelectListItem> degerlerr1 = (from x in c.Caris.ToList()
                                               select new SelectListItem
                                               {
                                                   Text = x.Cariad,
                                                   Value = x.Cariid.ToString()
                                               }).ToList();
            ViewBag.dgr1 = degerlerr1;


            List<SelectListItem> degerlerr2 = (from x in c.Araclars.ToList()
                                               select new SelectListItem
                                               {
                                                   Text = x.Aracplaka,
                                                   Value = x.Aracid.ToString()
                                               }).ToList();
            ViewBag.dgr2 = degerlerr2;

            List<SelectListItem> degerlerr3 = (from x in c.Kasas.ToList()
                                               select new SelectListItem
                                               {
                                                   Text = x.Kasaadı,
                                                   Value = x.Kasaid.ToString()
                                               }).ToList();
            ViewBag.dgr3 = degerlerr3;
            // An id with no matching row gives a null model to the view.
            var odeme = c.Odemes.Find(id);
            return View("Odemegetir", odeme);

        }



        /// <summary>
        /// Edits a payment in three stages: undo the stored payment's effects, overwrite its
        /// fields, then apply the new values as the create action does. The form must carry a valid
        /// anti-forgery token.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult OdemeGuncelle(Odeme p)
        {
            // This lookup sits outside the try. An unknown Odemeid gives null here, and the first
            // dereference inside the try then throws into the catch.
            var odm = c.Odemes.Find(p.Odemeid);

            try // <-- Ana "try" başlangıcı
            {
                // The reversal must use the stored odm values, not the posted p. The Kasa, amount,
                // type and links may all differ in the new values.
                var kasa = c.Kasas.Find(odm.Kasaid);

                // 1. ADIM: ESKİ ÇALIŞMALARIN SİLİNMESİ
                var sil = c.Kasahareketler.Where(x => x.Odemeid == odm.Odemeid).ToList();
                // Every KasaHareket tagged with this Odemeid is removed, whatever the old
                // OdemeTuru was.
                foreach (var item in sil)
                {
                    c.Kasahareketler.Remove(item);
                }
                c.SaveChanges();






                // Undoes a type 1 entry by subtracting the old Tutar. Example: Giren 250 and
                // Bakiye 1250 return to 0 and 1000.
                if (odm.OdemeTuru == 1) // Eski işlem: TAHSİLAT
                {
                    kasa.Giren -= odm.Tutar;
                    kasa.Bakiye -= odm.Tutar;
                    c.SaveChanges();

                    if (odm.Aracid != null)
                    {
                        // Vehicle movement rows are removed only inside this branch, so they
                        // depend on odm.Aracid still holding the old link.
                        var hareket = c.Arachareketler.Where(x => x.Odemeid == odm.Odemeid).ToList();
                        foreach (var item in hareket)
                        {
                            c.Arachareketler.Remove(item);
                        }

                        var arac1 = c.Araclars.Find(odm.Aracid);
                        arac1.Aracborc -= odm.Tutar;
                        arac1.Aracalacak -= odm.Tutar;
                        arac1.AracBakiye -= odm.Tutar;
                        c.SaveChanges();
                    }

                    if (odm.Cariid != null)
                    {
                        var hareket = c.CariHareketler.Where(x => x.Odemeid == odm.Odemeid).ToList();
                        foreach (var item in hareket)
                        {
                            c.CariHareketler.Remove(item);
                        }

                        var cari1 = c.Caris.Find(odm.Cariid);
                        cari1.CariBorc -= odm.Tutar;
                        cari1.CariAlacak -= odm.Tutar;
                        cari1.CariBakiye -= odm.Tutar;
                        c.SaveChanges();
                    }
                }

                // Undoes a type 2 entry by adding the old Tutar back. Example: Cikan -300 and
                // Bakiye 700 return to 0 and 1000.
                if (odm.OdemeTuru == 2) // Eski işlem: ÖDEME
                {
                    kasa.Cikan += odm.Tutar;
                    kasa.Bakiye += odm.Tutar;
                    c.SaveChanges();

                    if (odm.Aracid != null)
                    {
                        // RemoveRange runs the query to load the matching rows and marks them
                        // deleted; the following SaveChanges deletes them.
                        c.Arachareketler.RemoveRange(c.Arachareketler.Where(x => x.Odemeid == odm.Odemeid));
                        var arac1 = c.Araclars.Find(odm.Aracid);
                        arac1.Aracborc += odm.Tutar;
                        arac1.Aracalacak += odm.Tutar;
                        arac1.AracBakiye += odm.Tutar;
                        c.SaveChanges();
                    }

                    if (odm.Cariid != null)
                    {
                        c.CariHareketler.RemoveRange(c.CariHareketler.Where(x => x.Odemeid == odm.Odemeid));
                        var cari1 = c.Caris.Find(odm.Cariid);
                        cari1.CariBorc += odm.Tutar;
                        cari1.CariAlacak += odm.Tutar;
                        cari1.CariBakiye += odm.Tutar;
                        c.SaveChanges();
                    }
                }

                // 2. ADIM: ÖDEMEYİ GÜNCELLEME
                c.SaveChanges();
                // The posted values overwrite the tracked entity, so its key and identity do not
                // change.
                odm.OdemeTuru = p.OdemeTuru;
                odm.Tarih = p.Tarih;
                odm.Tutar = p.Tutar;
                odm.Kasaid = p.Kasaid;
                // Both links are cleared first, so a posted form without a vehicle or Cari removes
                // the old link instead of keeping it.
                odm.Aracid = null;
                odm.Cariid = null;

                if (p.Aracid != null) { odm.Aracid = p.Aracid; }
                if (p.Cariid != null) { odm.Cariid = p.Cariid; }
                // Saves the new fields before the replay below reads them back from odm.
                c.SaveChanges(); // Değişiklikleri ödeme tablosuna kaydet
                // Looked up again because Kasaid may now name a different Kasa. The same id
                // returns the already tracked entity with its reversed totals.
                kasa = c.Kasas.Find(odm.Kasaid);


                // 3. ADIM: YENİ ÇALIŞMAYI YAZMA
                if (odm.OdemeTuru == 1) // Yeni işlem: TAHSİLAT
                {
                    // Kasa İşlemi
                    kasa.Giren += odm.Tutar;
                    // The new type 1 effect is applied to the possibly different Kasa, the same
                    // way the create action does it.
                    kasa.Bakiye += odm.Tutar;

                    c.SaveChanges();

                    KasaHareket kasahareket = new KasaHareket
                    {
                        Kasaid = odm.Kasaid,
                        Tarih = DateTime.Now,
                        Cıkan = 0,
                        Giren = odm.Tutar,
                        Bakiye = kasa.Bakiye,
                        Acıklama = "Tahsilat",
                        Odemeid = odm.Odemeid,
                        Seferid = 0
                    };

                    c.Kasahareketler.Add(kasahareket);
                    c.SaveChanges();




                    // The replay uses odm.Aracid, now the posted value, so the new movement goes
                    // to the newly chosen vehicle.
                    if (odm.Aracid != null)
                    {
                        var arac1 = c.Araclars.Find(odm.Aracid);
                        arac1.Aracborc += odm.Tutar;
                        arac1.Aracalacak += odm.Tutar;
                        arac1.AracBakiye += odm.Tutar;
                        c.SaveChanges();

                        AracHareket aracHareket = new AracHareket
                        {
                            Aracid = odm.Aracid.Value,
                            Tarih = DateTime.Now,
                            Borc = 0,
                            Alacak = odm.Tutar,
                            Bakiye = arac1.AracBakiye,
                            Komisyon = 0,
                            AracNakliyeci = "",
                            AracGuzergah = "",
                            Acıklama = "Tahsilat",
                            Odemeid = odm.Odemeid,
                            seferid = 0
                        };

                        c.Arachareketler.Add(aracHareket);
                        c.SaveChanges();
                    }
                    // Cari replay for type 1 credits the newly chosen Cari and logs Alacak with
                    // the updated balance.
                    if (odm.Cariid != null)
                    {
                        var cari1 = c.Caris.Find(odm.Cariid);
                        cari1.CariBorc += odm.Tutar;
                        cari1.CariAlacak += odm.Tutar;
                        cari1.CariBakiye += odm.Tutar;
                        c.SaveChanges();

                        CariHareket cariHareket = new CariHareket
                        {
                            Cariid = odm.Cariid.Value,
                            Tarih = DateTime.Now,
                            Borc = 0,
                            Alacak = odm.Tutar,
                            Bakiye = cari1.CariBakiye,
                            Acıklama = "Tahsilat",
                            Odemeid = odm.Odemeid,
                            Seferid = 0
                        };
                        c.CariHareketler.Add(cariHareket);
                        c.SaveChanges();
                    }
                }
                // The new type 2 effect subtracts from the Kasa and stores a negative Cıkan, as in
                // the create action.
                if (odm.OdemeTuru == 2) // Yeni işlem: ÖDEME
                {
                    // Kasa İşlemi
                    kasa.Cikan -= odm.Tutar;
                    kasa.Bakiye -= odm.Tutar;
                    c.SaveChanges();

                    KasaHareket kasahareket = new KasaHareket
                    {
                        Kasaid = odm.Kasaid,
                        Tarih = DateTime.Now,
                        Cıkan = -odm.Tutar,
                        Giren = 0,
                        Bakiye = kasa.Bakiye,
                        Acıklama = "Ödeme",
                        Odemeid = odm.Odemeid,
                        Seferid = 0
                    };
                    c.Kasahareketler.Add(kasahareket);
                    c.SaveChanges();


                    // The vehicle's totals drop and the AracHareket records Borc.
                    if (odm.Aracid != null)
                    {
                        var arac1 = c.Araclars.Find(odm.Aracid);
                        arac1.Aracborc -= odm.Tutar;
                        arac1.Aracalacak -= odm.Tutar;
                        arac1.AracBakiye -= odm.Tutar;
                        c.SaveChanges();


                        AracHareket aracHareket = new AracHareket
                        {
                            Aracid = odm.Aracid.Value,
                            Tarih = DateTime.Now,
                            Borc = odm.Tutar,
                            Alacak = 0,
                            Bakiye = arac1.AracBakiye,
                            Komisyon = 0,
                            AracNakliyeci = "",
                            AracGuzergah = "",
                            Acıklama = "Ödeme",
                            Odemeid = odm.Odemeid,
                            seferid = 0
                        };

                        c.Arachareketler.Add(aracHareket);
                        c.SaveChanges();
                    }
                    // The Cari's totals drop and the CariHareket records Borc with the reduced
                    // CariBakiye.
                    if (odm.Cariid != null)
                    {
                        var cari1 = c.Caris.Find(odm.Cariid);
                        cari1.CariBorc -= odm.Tutar;
                        cari1.CariAlacak -= odm.Tutar;
                        cari1.CariBakiye -= odm.Tutar;
                        c.SaveChanges();

                        CariHareket cariHareket = new CariHareket
                        {
                            Cariid = odm.Cariid.Value,
                            Tarih = DateTime.Now,
                            Borc = odm.Tutar,
                            Alacak = 0,
                            Bakiye = cari1.CariBakiye,
                            Odemeid = odm.Odemeid,
                            Acıklama = "Ödeme",
                            Seferid = 0
                        };
                        c.CariHareketler.Add(cariHareket);
                        c.SaveChanges();
                    }
                }



                // Reached only after every step above finished without an exception.
                return RedirectToAction("Index"); // <-- Hata yoksa buraya ulaşılır

            } // <-- Ana "try" bloğu BU SATIRDA BİTER
            catch (Exception ex)
            {
                // Hatanın ne olduğunu ViewBag'e atıyoruz
                ViewBag.ErrorMessage = ex.Message;

                // Kullanıcıyı, hatayı gösterecek olan Error.cshtml sayfasına yönlendiriyoruz
                return View("Error");
            }
        }
        /// <summary>
        /// Deletes a payment after reversing its effects. All changes are saved in one SaveChanges
        /// call, so they commit together or not at all.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Odemesil(int id)
        {
            try
            {
                // An unknown id leaves odeme null. The next line then throws and the Error view is
                // shown.
                var odeme = c.Odemes.Find(id);
                var kasa = c.Kasas.Find(odeme.Kasaid);
                // geri is the signed reversal amount: -Tutar for type 1, +Tutar for type 2, and 0
                // for any other type, so other types change nothing.
                var geri = odeme.OdemeTuru == 1 ? -odeme.Tutar : odeme.OdemeTuru == 2 ? odeme.Tutar : 0;
                // The else branch covers type 2 and every other type; for other types geri is 0
                // and Cikan stays the same.
                if (odeme.OdemeTuru == 1)
                {
                    kasa.Giren += geri;
                }
                else
                {
                    kasa.Cikan += geri;
                }
                // Example for type 2 with Tutar 300: Cikan -300 becomes 0, and Bakiye 700 becomes
                // 1000.
                kasa.Bakiye += geri;
                if (odeme.Aracid != null)
                {
                    var arac = c.Araclars.Find(odeme.Aracid);
                    // The same signed amount cancels the delta that create applied to each vehicle
                    // total.
                    arac.Aracborc += geri;
                    arac.Aracalacak += geri;
                    arac.AracBakiye += geri;
                }
                if (odeme.Cariid != null)
                {
                    // The Cari totals are reversed the same way.
                    var cari = c.Caris.Find(odeme.Cariid);
                    cari.CariBorc += geri;
                    cari.CariAlacak += geri;
                    cari.CariBakiye += geri;
                }
                // All movement rows tagged with this Odemeid are marked for removal across the
                // three movement tables.
                c.Kasahareketler.RemoveRange(c.Kasahareketler.Where(x => x.Odemeid == odeme.Odemeid));
                c.Arachareketler.RemoveRange(c.Arachareketler.Where(x => x.Odemeid == odeme.Odemeid));
                c.CariHareketler.RemoveRange(c.CariHareketler.Where(x => x.Odemeid == odeme.Odemeid));
                // The Odeme row is removed in the same save, so no movement row is left pointing
                // at a deleted payment.
                c.Odemes.Remove(odeme);
                c.SaveChanges();
                return RedirectToAction("Index");
            }

            
            catch (Exception ex)
            {
                // Hatanın ne olduğunu ViewBag'e atıyoruz
                ViewBag.ErrorMessage = ex.Message;

                // Kullanıcıyı, hatayı gösterecek olan Error.cshtml sayfasına yönlendiriyoruz
                return View("Error");
            }
        }

        /// <summary>
        /// Disposes the shared Context when MVC disposes the controller after the request.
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
