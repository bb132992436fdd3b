using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    [Authorize]
    public class DepoYakıtController : Controller
    {
        Context c = new Context();   
        // GET: DepoYakıt
        public ActionResult Index()
        {
            var degerler = c.Depoyakıt.ToList();
            return View(degerler);
        }
        [HttpGet]
        public ActionResult Yakıtekle()
        {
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
            return View();
        }
        [HttpPost]
        public ActionResult Yakıtekle(Depoyakıt p)
        {
            try
            {
                p.Toplamtutar = (int)(p.AlinanLt * p.Birimtutar);
                p.Yapılankm= p.Sonkm - p.İlkkm;
                p.Yakıtyüzde = p.AlinanLt*100 / p.Yapılankm;
                c.Depoyakıt.Add(p);
                c.SaveChanges();
                var arc=c.Araclars.Find(p.Aracid);
                var yakıtdepo = c.YakıtDepos.Find(p.Yakıtdepoid);
                var cari = c.Caris.Find(arc.Cariid);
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
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
           
        }
        public ActionResult YakıtGetir(int id)
        {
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
            var yakıtgetir = c.Depoyakıt.Find(id);
            return View("Yakıtgetir",yakıtgetir);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult YakıtGüncelle(Depoyakıt p)
        {
            try
            {
                var islem = c.Database.BeginTransaction();
                var drm = c.Depoyakıt.Find(p.Depoyakıtid);
                var drm1 = c.Araclars.Find(drm.Aracid);
                var drm2 = c.Caris.Find(drm1.Cariid);
                var drm3 = c.YakıtDepos.Find(drm.Yakıtdepoid);
                drm.Toplamtutar = (int)(drm.AlinanLt * drm.Birimtutar);
                drm.Yapılankm = drm.Sonkm - drm.İlkkm;
                if (drm1.Aracgrubuid == 1)
                {
                
                    drm1.Km -= drm.Yapılankm;
                    c.SaveChanges();
                    if (drm.Arackart == true)
                    {
                        drm1.Aracborc += drm.Toplamtutar;
                        drm1.AracBakiye += drm.Toplamtutar;
                        c.SaveChanges();
                    }
                
                    drm3.KalanLT += drm.AlinanLt;
                    drm3.DepoYüzde = drm3.KalanLT * 100 / drm3.DepoLT;
                    c.SaveChanges();

                }
                else
                {
                   
                    drm1.Km -= drm.Yapılankm;
                    if (drm.Arackart == true)
                    {
                        drm1.Aracborc += drm.Toplamtutar;
                        drm1.AracBakiye += drm.Toplamtutar;
                        c.SaveChanges();
                        drm2.CariBorc += drm.Toplamtutar;
                        drm2.CariBakiye += drm.Toplamtutar;
                        c.SaveChanges();
                    }
                
                    drm3.KalanLT += drm.AlinanLt;
                    drm3.DepoYüzde = drm3.KalanLT * 100 / drm3.DepoLT;
                    c.SaveChanges();

                }
               
                drm.AlinanLt = p.AlinanLt;               
                drm.Birimtutar = p.Birimtutar;               
                drm.İlkkm = p.İlkkm;                
                drm.Sonkm = p.Sonkm;    
                drm.Tarih = p.Tarih;                         
                drm.Yakıtdepoid = p.Yakıtdepoid;
                drm.Aracid=p.Aracid;
                drm.Soforid = p.Soforid;
                drm.Arackart = p.Arackart;
                drm.Yapılankm=p.Sonkm-p.İlkkm;
                drm.Toplamtutar = (int)(p.AlinanLt*p.Birimtutar);
                drm.Yakıtyüzde = p.AlinanLt*100 / drm.Yapılankm;
                c.SaveChanges();
                var arc = c.Araclars.Find(drm.Aracid);
                var yakıtdepo = c.YakıtDepos.Find(drm.Yakıtdepoid);
                var cari = c.Caris.Find(arc.Cariid);             
                c.SaveChanges();


                if (arc.Aracgrubuid == 1)
                {                   

                    arc.Km += drm.Yapılankm;
                    c.SaveChanges();
                    if (drm.Arackart == true)
                    {
                        arc.Aracborc -= drm.Toplamtutar;
                        arc.AracBakiye -= drm.Toplamtutar;
                        c.SaveChanges();
                    }                  
                    yakıtdepo.KalanLT -= drm.AlinanLt;
                    yakıtdepo.DepoYüzde = yakıtdepo.KalanLT * 100 / yakıtdepo.DepoLT;
                    c.SaveChanges();
                }
                else
                {                   

                    arc.Km += drm.Yapılankm;
                    if (drm.Arackart == true)
                    {
                        arc.Aracborc -= drm.Toplamtutar;
                        arc.AracBakiye -= drm.Toplamtutar;
                        c.SaveChanges();
                        cari.CariBorc -= drm.Toplamtutar;
                        cari.CariBakiye -= drm.Toplamtutar;
                        c.SaveChanges();
                    }                  
                    yakıtdepo.KalanLT -= drm.AlinanLt;                 
                    yakıtdepo.DepoYüzde = yakıtdepo.KalanLT * 100 / yakıtdepo.DepoLT;
                    c.SaveChanges();

                }
                islem.Commit();
                return RedirectToAction("Index");
            }
            catch (Exception ex) 
            {
                c.Database.CurrentTransaction?.Rollback();
                ViewBag.ErrorMessage=ex.Message;
                return View("Error");
            }
           
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Yakıtsil(int id)
        {
            var drm=c.Depoyakıt.Find(id);
            if (drm == null)
            {
                return HttpNotFound();
            }
            var arc = c.Araclars.Find(drm.Aracid);
            var yakıtdepo = c.YakıtDepos.Find(drm.Yakıtdepoid);
            arc.Km -= drm.Yapılankm;
            if (drm.Arackart == true)
            {
                arc.Aracborc += drm.Toplamtutar;
                arc.AracBakiye += drm.Toplamtutar;
                if (arc.Aracgrubuid != 1)
                {
                    var cari = c.Caris.Find(arc.Cariid);
                    cari.CariBorc += drm.Toplamtutar;
                    cari.CariBakiye += drm.Toplamtutar;
                }
            }
            yakıtdepo.KalanLT += drm.AlinanLt;
            yakıtdepo.DepoYüzde = yakıtdepo.KalanLT * 100 / yakıtdepo.DepoLT;
            c.Depoyakıt.Remove(drm);
            c.SaveChanges();
            return RedirectToAction("Index");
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
