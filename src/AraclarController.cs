/*
 * Controller for Araclar records that lists them, adds new ones, deletes them and edits them
 * through one shared Context. The GET actions for adding and editing fill four ViewBag dropdown
 * lists from AracTipis, AracGrubus and Caris before the view is rendered. The three POST actions
 * change the Context, call SaveChanges and redirect to Index. If any of them throws, the Error
 * view is shown with the exception message. The Context is released in the Dispose override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcTicariOtomasyon.Models.Siniflar;

namespace MvcTicariOtomasyon.Controllers
{
    /// <summary>
    /// Every action in this controller requires an authenticated user.
    /// </summary>
    [Authorize]
    public class AraclarController : Controller
    {
        // GET: Araclar
        Context c = new Context();
        public ActionResult Index()
        {
            // Loads every Araclar row with no filtering or paging.
            var deger = c.Araclars.ToList();
            return View(deger);
        }
        /// <summary>
        /// Runs the same query as Index and differs only in the view it renders.
        /// </summary>
        public ActionResult Araclardetay()
        {
            var deger = c.Araclars.ToList();
            return View(deger);

        }
        [HttpGet]
        public ActionResult Aracekle()
        {
           
            // ToList loads the whole AracTipis table first, so the projection to SelectListItem
            // runs in memory.
            List<SelectListItem> deger = (from x in c.AracTipis.ToList()
                                          select new SelectListItem
                                          {
                                              Text = x.Aractipiname,
                                              Value = x.Aractipiid.ToString()
                                          }).ToList();
            // The keys dgr1, dgr2, dgr3 and dgr5 (there is no dgr4) must match the keys the view
            // reads.
            ViewBag.dgr1 = deger;
            List<SelectListItem> deger2 = (from x in c.AracGrubus.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.AracGrubuname,
                                               Value = x.AracGrubuid.ToString()
                                           }).ToList();
            ViewBag.dgr2 = deger2;
            List<SelectListItem> deger3 = (from x in c.Caris.ToList()
                                          select new SelectListItem
                                          {
                                              Text = x.Cariad,
                                              Value = x.Cariid.ToString()
                                          }).ToList();
            ViewBag.dgr3 = deger3;
            // Built from the same Caris table as deger3, so both dropdowns offer the same Cari
            // entries.
            List<SelectListItem> deger5 = (from x in c.Caris.ToList()
                                          select new SelectListItem
                                          {
                                              Text = x.Cariad,
                                              Value = x.Cariid.ToString()
                                          }).ToList();
            ViewBag.dgr5 = deger5;

            return View();
        }

        [HttpPost]
        public ActionResult Aracekle(Araclar p)
        {
            try
            {
                // The three balance fields are set to zero whatever the form posted, so a new
                // record starts with zero balances.
                p.Aracalacak = 0;
                p.Aracborc = 0;
                p.AracBakiye = 0;
                c.Araclars.Add(p);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (System.Exception e)
            {
                // Any exception from Add or SaveChanges, such as a database constraint error, is
                // shown in the Error view instead of propagating.
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Aracsil(int id)
        {
            try
            {
                // Find returns null for an unknown id. Remove(null) then throws, and the catch
                // shows the Error view.
                var arac = c.Araclars.Find(id);
                c.Araclars.Remove(arac);
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (System.Exception e)
            {
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }
        }

        /// <summary>
        /// Rebuilds the same four dropdown lists as the GET Aracekle so the edit form can preselect
        /// the current values.
        /// </summary>
        public ActionResult Aracgetir(int id)
        {

            List<SelectListItem> deger = (from x in c.AracTipis.ToList()
                                          select new SelectListItem
                                          {
                                              Text = x.Aractipiname,
                                              Value = x.Aractipiid.ToString()
                                          }).ToList();
            ViewBag.dgr1 = deger;
            List<SelectListItem> deger2 = (from x in c.AracGrubus.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.AracGrubuname,
                                               Value = x.AracGrubuid.ToString()
                                           }).ToList();
            ViewBag.dgr2 = deger2;
            List<SelectListItem> deger3 = (from x in c.Caris.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Cariad,
                                               Value = x.Cariid.ToString()
                                           }).ToList();
            ViewBag.dgr3 = deger3;
            List<SelectListItem> deger5 = (from x in c.Caris.ToList()
                                           select new SelectListItem
                                           {
                                               Text = x.Cariad,
                                               Value = x.Cariid.ToString()
                                           }).ToList();
            ViewBag.dgr5 = deger5;
            // Outside any try block, so an unknown id passes a null model to the view.
            var aracbul = c.Araclars.Find(id);
            return View("Aracgetir", aracbul);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Aracgüncelle(Araclar p)
        {
            try
            {
                // Loads the tracked entity and copies the posted fields onto it, so SaveChanges
                // updates only that row. AracBakiye is not copied and keeps its stored value. An
                // unknown Aracid leaves arac null, and the first assignment throws into the catch.
                var arac = c.Araclars.Find(p.Aracid);
                arac.Aracplaka = p.Aracplaka;
                arac.Aracdorseplaka = p.Aracdorseplaka;
                arac.Aracalacak = p.Aracalacak;
                arac.Aracborc = p.Aracborc;
                arac.Aciklama = p.Aciklama;
                arac.Marka = p.Marka;
                arac.Model = p.Model;
                arac.Km = p.Km;
                arac.SigortaTarihi = p.SigortaTarihi;
                arac.MuayeneTarihi = p.MuayeneTarihi;
                arac.KaskoTarihi = p.KaskoTarihi;
                arac.BakımTarihi = p.BakımTarihi;
                arac.Aracgrubuid = p.Aracgrubuid;
                arac.Aractipiid = p.Aractipiid;
                arac.Soforid = p.Soforid;
                arac.Cariid = p.Cariid;
                arac.ruhsat = p.ruhsat;
                arac.telefon = p.telefon;
                arac.sonbakımkm = p.sonbakımkm;
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (System.Exception e)
            {
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }
        }

        /// <summary>
        /// When the framework disposes the controller with disposing true, the Context is disposed
        /// before the base cleanup runs.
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
