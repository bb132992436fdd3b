/*
 * Records freight trips and keeps the totals of vehicles (Araclar), accounts (Cari) and cash boxes
 * (Kasa) in step with each trip. Creating a trip saves the Seferler row and then, inside one
 * database transaction, changes those totals and writes AracHareket, CariHareket and KasaHareket
 * rows tagged with the trip id. Which totals move depends on KomisyonluSefer, Carimi and whether
 * the vehicle's Aracgrubuid is 1. Editing deletes the trip's movement rows, undoes the old
 * amounts, copies the posted fields and posts the new amounts by the same rules. Deleting undoes
 * the amounts and removes the rows in one save, and every action works through the single Context
 * the controller owns and disposes.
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
    /// The attribute sits on the class, so every action needs a signed-in user, including the JSON
    /// lookups near the end. No role or user name is given, so any authenticated user may create,
    /// edit or delete trips.
    /// </summary>
    [Authorize]
    public class SeferlerController : Controller
    {
        /// <summary>
        /// One context per controller instance. MVC builds a controller for each request, so this
        /// change tracker lives for one request and is released in Dispose. Entities loaded with
        /// Find stay tracked for the rest of an action, and the edit action relies on that when it
        /// looks up the same ids a second time.
        /// </summary>
        Context c = new Context();
        // GET: Seferler
        public ActionResult Index()
        {
            // Loads every trip row with no filter or paging and passes the list to the Index view.
            // The create, edit and delete actions redirect here when they succeed.
            var degerler = c.Seferlers.ToList();
            return View(degerler);
        }
        public ActionResult Seferlerdetay()
        {
            // Runs the same query as Index; only the view template differs.
            var degerler = c.Seferlers.ToList();
            return View(degerler);
        }



        /// <summary>
        /// Fills six dropdown lists for the create form under the ViewBag keys dgr1 to dgr6. These
        /// keys are what the view reads, and Sefergetir fills the same keys for the edit form, so
        /// renaming one means changing both actions and both views.
        /// </summary>
        [HttpGet]
        public ActionResult Seferekle()
        {
            // AsEnumerable().ToList() reads every Cari row from the database before the CariGrupid
            // == 1 filter runs, so the filter runs in memory over the whole table. Each item shows
            // Cariad and carries Cariid as its string value.
            List<SelectListItem> degerler2 = (from x in c.Caris.AsEnumerable().ToList().Where(x => x.CariGrupid == 1)
                                              select new SelectListItem
                                              {
                                                  Text = x.Cariad,
                                                  Value = x.Cariid.ToString()
                                              }).ToList();
            // Every vehicle is listed by plate, with no group filter, so vehicles of any
            // Aracgrubuid can be picked. The group of the vehicle picked here later decides which
            // posting path the POST action takes.
            List<SelectListItem> degerda4 = (from x in c.Araclars.AsEnumerable().ToList()
                                             select new SelectListItem
                                             {
                                                 Text = x.Aracplaka,
                                                 Value = x.Aracid.ToString()
                                             }).ToList();
            // All accounts, unfiltered, built the same in-memory way as the list above.
            List<SelectListItem> degerda6 = (from x in c.Caris.AsEnumerable().ToList()
                                             select new SelectListItem
                                             {
                                                 Text = x.Cariad,
                                                 Value = x.Cariid.ToString()
                                             }).ToList();


            ViewBag.dgr1 = degerler2;
            ViewBag.dgr2 = degerda4;
            ViewBag.dgr3 = degerda6;
            // The cash boxes are read with ToList and the projection then runs in memory, as with
            // the other lists.
            List<SelectListItem> degerler4 = (from x in c.Kasas.ToList()
                                              select new SelectListItem
                                              {
                                                  Text = x.Kasaadı,
                                                  Value = x.Kasaid.ToString()
                                              }).ToList();
            ViewBag.dgr4 = degerler4;
            // Only accounts with CariGrupid == 4, again filtered in memory after every Cari row
            // has been loaded.
            List<SelectListItem> degerler6 = (from x in c.Caris.AsEnumerable().ToList().Where(x => x.CariGrupid == 4)
                                              select new SelectListItem
                                              {
                                                  Text = x.Cariad,
                                                  Value = x.Cariid.ToString()
                                              }).ToList();
            ViewBag.dgr5 = degerler6;
            // Routes are listed by Guzergahadı. The POST action looks the chosen route up again by
            // Güzergahid and copies its name onto each vehicle movement row it writes.
            List<SelectListItem> degerler8 = (from x in c.Guzergahs.AsEnumerable().ToList()
                                              select new SelectListItem
                                              {
                                                  Text = x.Guzergahadı,
                                                  Value = x.Guzergahid.ToString()
                                              }).ToList();
            ViewBag.dgr6 = degerler8;

            // No model is passed, so the form starts empty.
            return View();
        }




        /// <summary>
        /// Saves a new trip and posts its amounts. The trip is saved before any movement row is
        /// built, and every row copies p.Seferid, so that save must come first for the rows to
        /// carry the stored trip's key. The balances are then changed on the tracked entities, each
        /// path saves, and Commit runs only after the path finishes. Any exception rolls back
        /// everything, the trip row included. ModelState is not checked, so the values are used
        /// exactly as bound.
        /// </summary>
        [HttpPost]
        public ActionResult Seferekle(Seferler p)
        {


            try
            {
                // The transaction covers the insert and every later SaveChanges in this action.
                // The catch block reaches it through CurrentTransaction, so this variable is used
                // only for Commit.
                var islem = c.Database.BeginTransaction();
                c.Seferlers.Add(p);
                c.SaveChanges();
                // Find returns null for an id with no row. A null vehicle throws on the next use
                // of araclar. A null kasa is harmless on commission trips, where the account path
                // never reads it and the cash path checks it, but on freight trips its first use
                // throws. A null nakliyeci or guzergah throws wherever a vehicle row reads Cariad
                // or Guzergahadı. In every throwing case the catch rolls back the whole
                // transaction.
                Kasa kasa = c.Kasas.Find(p.Kasaid);
                Araclar araclar = c.Araclars.Find(p.Aracid);
                // The vehicle's group is read once here and decides the path together with the
                // trip's two flags.
                int aracgrup = araclar.Aracgrubuid;
                Cari cari = c.Caris.Find(p.Cariid);
                // araccari is the account linked to the vehicle through Araclar.Cariid, separate
                // from cari, the account picked on the trip. The paths for vehicles outside group
                // 1 post to both, and a vehicle Cariid with no account makes araccari null, which
                // throws on those paths.
                Cari araccari = c.Caris.Find(araclar.Cariid);
                Guzergah guzergah = c.Guzergahs.Find(p.Güzergahid);
                Cari nakliyeci = c.Caris.Find(p.Nakliyeciid);

                // Three tests pick one of seven posting paths: KomisyonluSefer, then Carimi, then
                // whether Aracgrubuid equals 1 (the cash commission path ignores the group).
                // SeferGüncelle and Sefersil undo these paths amount for amount with opposite
                // signs, so a change to any amount posted here needs the matching change in both.
                if (p.KomisyonluSefer)
                {

                    // On a commission trip booked to an account, only the commission is posted. It
                    // is added to the vehicle's Aracborc and taken off AracBakiye, and no freight,
                    // payment or cash amount moves.
                    if (p.Carimi)
                    {
                        int komisyon = p.Komisyon;

                        // For group 1 vehicles only the two vehicle totals change and no movement
                        // row is written. The commission therefore shows in AracBakiye but not in
                        // the vehicle's movement history.
                        if (aracgrup == 1)
                        {

                            araclar.Aracborc += komisyon;
                            araclar.AracBakiye -= komisyon;
                            c.SaveChanges();

                        }
                        else
                        {
                            // For other groups the vehicle and its linked account are both
                            // charged, and one row of each kind is written without checking that
                            // the commission is positive, so a zero commission still leaves two
                            // rows. Example: a commission of 150 on AracBakiye 1000 gives 850, and
                            // the row stores Borc -150, Komisyon -150 and Bakiye 850.
                            araclar.Aracborc += komisyon;
                            araclar.AracBakiye -= komisyon;
                            AracHareket hareket = new AracHareket
                            {
                                Aracid = p.Aracid,
                                Tarih = DateTime.Now,
                                Borc = -p.Komisyon,
                                Alacak = 0,
                                Bakiye = araclar.AracBakiye,
                                Komisyon = -p.Komisyon,
                                AracNakliyeci = nakliyeci.Cariad,
                                AracGuzergah = guzergah.Guzergahadı,
                                Acıklama = "Komisyon",
                                seferid = p.Seferid
                            };
                            c.Arachareketler.Add(hareket);

                            // In the same example the vehicle's account gets CariBorc +150 and
                            // CariBakiye -150. The CariHareket row records the 150 as Alacak with
                            // Borc 0, next to the new balance.
                            araccari.CariBorc += komisyon;
                            araccari.CariBakiye -= komisyon;
                            CariHareket cariHareket = new CariHareket
                            {
                                Cariid = araccari.Cariid,
                                Tarih = DateTime.Now,
                                Borc = 0,
                                Alacak = p.Komisyon,
                                Bakiye = araccari.CariBakiye,
                                Acıklama = "Komisyon",
                                Seferid = p.Seferid,
                            };
                            c.CariHareketler.Add(cariHareket);

                            // One save writes both balance changes and both new rows. They stay
                            // inside the open transaction until Commit.
                            c.SaveChanges();
                        }
                    }
                    else
                    {
                        // Commission trips not booked to an account add the commission to the
                        // chosen cash box's Giren and Bakiye. Only the Kasa totals change here and
                        // no KasaHareket row is written; the edit action's matching path does
                        // write one.
                        int komisyon = p.Komisyon;

                        // If no cash box is found, the commission is not posted anywhere, and the
                        // trip row still commits.
                        if (kasa != null)
                        {
                            kasa.Giren += komisyon;
                            kasa.Bakiye += komisyon;
                            c.SaveChanges();

                        }
                    }
                }
                else
                {
                    // Freight trips with a group 1 vehicle: the vehicle earns Nakliyefiyat and is
                    // charged the commission, the trip's account is charged NavlunBedel less the
                    // amount paid, and Alinantutar enters the cash box. Carimi then decides
                    // whether the commission is credited to the account or taken out of the cash
                    // box.
                    if (aracgrup == 1)
                    {


                        if (p.Carimi)
                        {
                            // Each amount follows one pattern: the matching total and the running
                            // balance move together, and a movement row is added only when the
                            // amount is above zero, carrying the balance after the change.
                            // Example: Nakliyefiyat 2000 on AracBakiye 500 gives Aracalacak +2000,
                            // AracBakiye 2500 and a row with Alacak 2000 and Bakiye 2500.
                            araclar.Aracalacak += p.Nakliyefiyat;
                            araclar.AracBakiye += p.Nakliyefiyat;
                            if (p.Nakliyefiyat > 0)
                            {
                                // On this path the vehicle rows store the commission negated in
                                // their Komisyon column, even on the freight row.
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = p.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = p.Nakliyefiyat,
                                    Bakiye = araclar.AracBakiye,
                                    Komisyon = -p.Komisyon,
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                    Acıklama = "Nakliye",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            // CariBorc falls by the whole NavlunBedel and CariAlacak rises by
                            // Alinantutar, while the balance moves only by the unpaid part.
                            // Example: NavlunBedel 1000 and Alinantutar 400 give carikalan 600, so
                            // CariBakiye drops by 600. If more was paid than billed, carikalan is
                            // negative and the balance rises.
                            cari.CariBorc -= p.NavlunBedel;
                            cari.CariAlacak += p.Alinantutar;
                            int carikalan = p.NavlunBedel - p.Alinantutar;
                            cari.CariBakiye -= carikalan;
                            // The row depends on NavlunBedel, not Alinantutar, so a payment with
                            // no freight charge changes CariAlacak and CariBakiye but leaves no
                            // CariHareket. On this path Borc is stored as the positive
                            // NavlunBedel.
                            if (p.NavlunBedel > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = p.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = p.NavlunBedel,
                                    Alacak = p.Alinantutar,
                                    Bakiye = cari.CariBakiye,
                                    Acıklama = "Nakliye",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            // On this path the commission is first credited to the trip's account,
                            // with CariAlacak and CariBakiye both up. It is then charged to the
                            // vehicle, with Aracborc and AracBakiye both lowered. Each step gets
                            // its own row when the commission is positive.
                            cari.CariAlacak += p.Komisyon;
                            cari.CariBakiye += p.Komisyon;
                            if (p.Komisyon > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = p.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = p.Komisyon,
                                    Bakiye = cari.CariBakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            araclar.Aracborc -= p.Komisyon;
                            araclar.AracBakiye -= p.Komisyon;

                            if (p.Komisyon > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = p.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araclar.AracBakiye,
                                    Komisyon = -p.Komisyon,
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                    Acıklama = "Komisyon",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            // The received amount enters the cash box. kasa is used without a null
                            // check, so a trip on this path with no valid Kasaid throws and the
                            // whole insert rolls back.
                            kasa.Giren += p.Alinantutar;
                            kasa.Bakiye += p.Alinantutar;
                            if (p.Alinantutar > 0)
                            {
                                // The cash row records the payment as Giren with Cıkan 0 and the
                                // box's balance after the payment.
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = p.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = p.Alinantutar,
                                    Bakiye = kasa.Bakiye,
                                    Acıklama = "Nakliye",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }

                            // One save writes all balance changes and every row added on this
                            // path.
                            c.SaveChanges();
                        }
                        else
                        {
                            // Without an account, the vehicle and customer postings match the path
                            // above, with three differences: the vehicle rows store Komisyon
                            // positive, the customer row is labelled Nakit with Borc negated, and
                            // the commission comes out of the cash box instead of being credited
                            // to the account.
                            araclar.Aracalacak += p.Nakliyefiyat;
                            araclar.AracBakiye += p.Nakliyefiyat;
                            if (p.Nakliyefiyat > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = p.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = p.Nakliyefiyat,
                                    Bakiye = araclar.AracBakiye,
                                    Komisyon = p.Komisyon,
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                    Acıklama = "Nakliye",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            cari.CariBorc -= p.NavlunBedel;
                            cari.CariAlacak += p.Alinantutar;
                            // Same arithmetic as above: the balance drops by NavlunBedel minus
                            // Alinantutar.
                            int carikalan = p.NavlunBedel - p.Alinantutar;
                            cari.CariBakiye -= carikalan;
                            if (p.NavlunBedel > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = p.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.NavlunBedel,
                                    Alacak = p.Alinantutar,
                                    Bakiye = cari.CariBakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            // The vehicle is charged the commission exactly as on the account
                            // path.
                            araclar.Aracborc -= p.Komisyon;
                            araclar.AracBakiye -= p.Komisyon;

                            if (p.Komisyon > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = p.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araclar.AracBakiye,
                                    Komisyon = p.Komisyon,
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                    Acıklama = "Komisyon",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            // Alinantutar goes into the cash box first, so the commission row
                            // below shows the balance after both steps.
                            kasa.Giren += p.Alinantutar;
                            kasa.Bakiye += p.Alinantutar;
                            if (p.Alinantutar > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = p.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = p.Alinantutar,
                                    Bakiye = kasa.Bakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);

                            }
                            // Cikan and Bakiye are both lowered by the commission, and the row
                            // stores Cıkan as the negated amount. Example: Alinantutar 400 and
                            // Komisyon 50 on Bakiye 300 give 700 and then 650, with rows Giren 400
                            // and Cıkan -50.
                            kasa.Cikan -= p.Komisyon;
                            kasa.Bakiye -= p.Komisyon;
                            if (p.Komisyon > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = p.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = -p.Komisyon,
                                    Giren = 0,
                                    Bakiye = kasa.Bakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }

                            c.SaveChanges();
                        }
                    }
                    else
                    {
                        // For vehicles outside group 1 booked to an account, both the vehicle and
                        // its linked account are posted. Nakliyefiyat raises them, while
                        // Aracaödenentutar and the commission lower them, each with a row when
                        // positive. The trip's account is charged as on the other freight paths,
                        // and only Alinantutar enters the cash box.
                        if (p.Carimi)
                        {
                            araclar.Aracalacak += p.Nakliyefiyat;
                            araclar.AracBakiye += p.Nakliyefiyat;

                            if (p.Nakliyefiyat > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = araclar.Aracid,
                                    Acıklama = "Nakliye",
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = p.Nakliyefiyat,
                                    Bakiye = araclar.AracBakiye,
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                    Komisyon = 0,
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            // Example: Nakliyefiyat 1000, Aracaödenentutar 600 and Komisyon 100 on
                            // AracBakiye 0 take the balance to 1000, then 400, then 300. The three
                            // vehicle rows carry those running balances in that order.
                            araclar.Aracborc -= p.Aracaödenentutar;
                            araclar.AracBakiye -= p.Aracaödenentutar;
                            if (p.Aracaödenentutar > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = p.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.Aracaödenentutar,
                                    Alacak = 0,
                                    Bakiye = araclar.AracBakiye,
                                    Komisyon = 0,
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                    Acıklama = "Araca Ödenen",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            araclar.Aracborc -= p.Komisyon;
                            araclar.AracBakiye -= p.Komisyon;
                            if (p.Komisyon > 0)
                            {
                                // This is the only row written with the description "Arac
                                // komisyon". The cash-box and account rows for commissions use
                                // "Komisyon".
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = p.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.Komisyon,
                                    Komisyon = p.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araclar.AracBakiye,
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                    Acıklama = "Arac komisyon",
                                    seferid = p.Seferid
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            // The vehicle's account moves by the same three amounts in the same
                            // order. Its balance therefore ends Nakliyefiyat minus
                            // Aracaödenentutar minus Komisyon away from where it started, 300 in
                            // the example above.
                            araccari.CariAlacak += p.Nakliyefiyat;
                            araccari.CariBakiye += p.Nakliyefiyat;
                            if (p.Nakliyefiyat > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccari.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = p.Nakliyefiyat,
                                    Bakiye = araccari.CariBakiye,
                                    Acıklama = "Nakliye Alacak",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            araccari.CariBorc -= p.Aracaödenentutar;
                            araccari.CariBakiye -= p.Aracaödenentutar;
                            if (p.Aracaödenentutar > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccari.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.Aracaödenentutar,
                                    Alacak = 0,
                                    Bakiye = araccari.CariBakiye,
                                    Acıklama = "Araca ödenen tutar ",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            araccari.CariBorc -= p.Komisyon;
                            araccari.CariBakiye -= p.Komisyon;
                            if (p.Komisyon > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccari.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araccari.CariBakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            // The trip's account gets CariBorc down by NavlunBedel, CariAlacak up
                            // by Alinantutar and CariBakiye down by the difference, the same
                            // arithmetic as on the group 1 paths.
                            cari.CariBorc -= p.NavlunBedel;
                            cari.CariAlacak += p.Alinantutar;
                            int carikalan = p.NavlunBedel - p.Alinantutar;
                            cari.CariBakiye -= carikalan;
                            if (p.NavlunBedel > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = p.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.NavlunBedel,
                                    Alacak = p.Alinantutar,
                                    Bakiye = cari.CariBakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            // On this path only the received amount enters the cash box. The
                            // commission has already been charged to the vehicle and its account.
                            kasa.Giren += p.Alinantutar;
                            kasa.Bakiye += p.Alinantutar;
                            if (p.Alinantutar > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = p.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = p.Alinantutar,
                                    Bakiye = kasa.Bakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }
                            c.SaveChanges();
                        }
                        else
                        {
                            // Without an account, the vehicle and its linked account take
                            // Nakliyefiyat and Aracaödenentutar but not the commission. The
                            // commission is instead added to the cash box as income, after
                            // Alinantutar.
                            araclar.Aracalacak += p.Nakliyefiyat;
                            araclar.AracBakiye += p.Nakliyefiyat;
                            if (p.Nakliyefiyat > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = p.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = p.Nakliyefiyat,
                                    Bakiye = araclar.AracBakiye,
                                    Komisyon = 0,
                                    Acıklama = "Nakliye",
                                    seferid = p.Seferid,
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            araclar.Aracborc -= p.Aracaödenentutar;
                            araclar.AracBakiye -= p.Aracaödenentutar;
                            if (p.Aracaödenentutar > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = p.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.Aracaödenentutar,
                                    Alacak = 0,
                                    Bakiye = araclar.AracBakiye,
                                    Acıklama = "Araca Ödenen",
                                    AracNakliyeci = nakliyeci.Cariad,
                                    AracGuzergah = guzergah.Guzergahadı,
                                    Komisyon = 0,
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            // The linked account mirrors the vehicle: up by Nakliyefiyat, then
                            // down by Aracaödenentutar.
                            araccari.CariAlacak += p.Nakliyefiyat;
                            araccari.CariBakiye += p.Nakliyefiyat;
                            if (p.Nakliyefiyat > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccari.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = p.Nakliyefiyat,
                                    Bakiye = araccari.CariBakiye,
                                    Acıklama = "Nakliye",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            araccari.CariBorc -= p.Aracaödenentutar;
                            araccari.CariBakiye -= p.Aracaödenentutar;
                            if (p.Aracaödenentutar > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccari.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.Aracaödenentutar,
                                    Alacak = 0,
                                    Bakiye = araccari.CariBakiye,
                                    Acıklama = "Araca ödenen tutar",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            cari.CariBorc -= p.NavlunBedel;
                            cari.CariAlacak += p.Alinantutar;
                            int carikalan = p.NavlunBedel - p.Alinantutar;
                            cari.CariBakiye -= carikalan;
                            if (p.NavlunBedel > 0)
                            {
                                // This row stores Alacak 0, although the balance above already
                                // includes Alinantutar. The payment shows only on the cash row
                                // below.
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = cari.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -p.NavlunBedel,
                                    Alacak = 0,
                                    Bakiye = cari.CariBakiye,
                                    Acıklama = "Nakliye",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            kasa.Giren += p.Alinantutar;
                            kasa.Bakiye += p.Alinantutar;
                            if (p.Alinantutar > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = p.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = p.Alinantutar,
                                    Bakiye = kasa.Bakiye,
                                    Acıklama = "Nakliye",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }
                            // Example: Alinantutar 400 and Komisyon 100 on cash Bakiye 1000 give
                            // rows with balances 1400 and 1500, and Giren rises by 500 in total.
                            kasa.Giren += p.Komisyon;
                            kasa.Bakiye += p.Komisyon;
                            if (p.Komisyon > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = p.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = p.Komisyon,
                                    Bakiye = kasa.Bakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid,
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }
               



                            c.SaveChanges();
                        }
                    }
                }

                // Commit runs only after the chosen path has saved, and the redirect then lands on
                // the trip list.
                islem.Commit();
                return RedirectToAction("Index");
            }
            catch (Exception e)
            {
                // CurrentTransaction is null if BeginTransaction itself threw, hence the
                // null-conditional call. The exception message is passed to the shared Error view
                // through ViewBag.ErrorMessage, and the exception is not rethrown.
                c.Database.CurrentTransaction?.Rollback();
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }
        }




        /// <summary>
        /// Loads one trip for the edit form and fills the same six ViewBag keys as the create form.
        /// </summary>
        public ActionResult Sefergetir(int id)
        {
            // Here dgr1 holds every account, with no CariGrupid == 1 filter, unlike the create
            // form.
            List<SelectListItem> degerler = (from x in c.Caris.AsEnumerable().ToList()
                                             select new SelectListItem
                                             {
                                                 Text = x.Cariad,
                                                 Value = x.Cariid.ToString()
                                             }).ToList();
            ViewBag.dgr1 = degerler;
            List<SelectListItem> degerler3 = (from x in c.Araclars.AsEnumerable().ToList()
                                              select new SelectListItem
                                              {
                                                  Text = x.Aracplaka,
                                                  Value = x.Aracid.ToString()
                                              }).ToList();
            ViewBag.dgr2 = degerler3;


            List<SelectListItem> degerler5 = (from x in c.Caris.AsEnumerable().ToList()
                                              select new SelectListItem
                                              {
                                                  Text = x.Cariad,
                                                  Value = x.Cariid.ToString()
                                              }).ToList();
            ViewBag.dgr3 = degerler5;
            List<SelectListItem> degerler7 = (from x in c.Kasas.ToList()
                                              select new SelectListItem
                                              {
                                                  Text = x.Kasaadı,
                                                  Value = x.Kasaid.ToString()
                                              }).ToList();
            ViewBag.dgr4 = degerler7;
            // dgr5 is also unfiltered here, where the create form keeps only CariGrupid == 4.
            List<SelectListItem> degerler9 = (from x in c.Caris.AsEnumerable().ToList()
                                              select new SelectListItem
                                              {
                                                  Text = x.Cariad,
                                                  Value = x.Cariid.ToString()
                                              }).ToList();
            ViewBag.dgr5 = degerler9;
            List<SelectListItem> degerler12 = (from x in c.Guzergahs.AsEnumerable().ToList()
                                               select new SelectListItem
                                               {
                                                   Text = x.Guzergahadı,
                                                   Value = x.Guzergahid.ToString()
                                               }).ToList();
            ViewBag.dgr6 = degerler12;
            // Find checks the change tracker first, then the database. A missing id gives the
            // SeferGetir view a null model.
            var deger = c.Seferlers.Find(id);
            return View("SeferGetir", deger);
        }
        /// <summary>
        /// Edits a trip in four stages inside one transaction. It deletes the trip's movement rows,
        /// undoes the old amounts on the old vehicle, account and cash box, copies the posted
        /// fields onto the stored trip, then posts the new amounts with fresh rows. The undo must
        /// come before the copy because it reads the old amounts from esksfr; after the copy it
        /// would subtract the new ones. The anti-forgery token is required.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SeferGüncelle(Seferler p)
        {

            try
            {
                var islem = c.Database.BeginTransaction();
                // esksfr is the tracked stored trip, found by the posted Seferid. p only carries
                // the posted values and is never attached to the context.
                var esksfr = c.Seferlers.Find(p.Seferid);


                // Vehicle rows whose Acıklama begins with "Araç Masraf" are kept, so expenses
                // recorded against this trip survive an edit, and their amounts are not part of
                // the undo below. Every other vehicle, cash and account row with this trip id is
                // deleted.
                var sefhrk = c.Arachareketler.Where(x => x.seferid == esksfr.Seferid && !x.Acıklama.StartsWith("Araç Masraf")).ToList();


                foreach (var item in sefhrk)
                {
                    c.Arachareketler.Remove(item);
                }
                // Each kind of row is deleted and saved in turn. All three saves stay inside the
                // transaction, so a later failure restores the rows.
                c.SaveChanges();

                var ksfhrk = c.Kasahareketler.Where(x => x.Seferid == esksfr.Seferid).ToList();
                foreach (var item in ksfhrk)
                {
                    c.Kasahareketler.Remove(item);
                }
                c.SaveChanges();
                var crhrk = c.CariHareketler.Where(x => x.Seferid == esksfr.Seferid).ToList();
                foreach (var item in crhrk)
                {
                    c.CariHareketler.Remove(item);
                }
                c.SaveChanges();
                // bu seferin tüm öeşnosuyla ilgili hareketleri sildim

                /// Distroy başlıyor
                Kasa kasa = c.Kasas.Find(esksfr.Kasaid);
                // The undo uses entities found by the trip's stored ids, so the old vehicle,
                // account and cash box are restored even when the form picked different ones.
                Araclar araclar = c.Araclars.Find(esksfr.Aracid);
                int aracgrup = araclar.Aracgrubuid;
                Cari cari = c.Caris.Find(esksfr.Cariid);
                Cari araccari = c.Caris.Find(araclar.Cariid);
                Guzergah guzergah = c.Guzergahs.Find(esksfr.Güzergahid);
                Cari nakliyeci = c.Caris.Find(esksfr.Nakliyeciid);

                // Each path below mirrors a create path with every sign flipped and writes no
                // rows, because the old rows are already gone. Example: a group 1 freight trip
                // saved with Nakliyefiyat 2000 raised AracBakiye by 2000; here the same 2000 is
                // taken back off.
                if (esksfr.KomisyonluSefer)
                {

                    if (esksfr.Carimi)
                    {
                        int komisyon = esksfr.Komisyon;

                        if (aracgrup == 1)
                        {

                            // Undoes the commission charge: Aracborc down and AracBakiye up by the
                            // stored Komisyon.
                            araclar.Aracborc -= komisyon;
                            araclar.AracBakiye += komisyon;
                            c.SaveChanges();

                        }
                        else
                        {
                            araclar.Aracborc -= komisyon;
                            araclar.AracBakiye += komisyon;


                            // The linked account is restored in the same way for vehicles outside
                            // group 1.
                            araccari.CariBorc -= komisyon;
                            araccari.CariBakiye += komisyon;
                            c.SaveChanges();
                        }
                    }
                    else
                    {
                        int komisyon = esksfr.Komisyon;

                        // Same null check as on creation; with no stored cash box, nothing is
                        // undone.
                        if (kasa != null)
                        {
                            kasa.Giren -= komisyon;
                            kasa.Bakiye -= komisyon;
                            c.SaveChanges();

                        }
                    }
                }
                else
                {
                    if (aracgrup == 1)
                    {


                        if (esksfr.Carimi)
                        {
                            araclar.Aracalacak -= esksfr.Nakliyefiyat;
                            araclar.AracBakiye -= esksfr.Nakliyefiyat;

                            cari.CariBorc += esksfr.NavlunBedel;
                            cari.CariAlacak -= esksfr.Alinantutar;
                            // carikalan is worked out again from the stored amounts and added
                            // back, undoing the earlier subtraction. Example: NavlunBedel 1000 and
                            // Alinantutar 400 restore 600 to CariBakiye.
                            int carikalan = esksfr.NavlunBedel - esksfr.Alinantutar;
                            cari.CariBakiye += carikalan;

                            // Takes back the commission that the account path credited to the
                            // trip's account.
                            cari.CariAlacak -= esksfr.Komisyon;
                            cari.CariBakiye -= esksfr.Komisyon;

                            araclar.Aracborc += esksfr.Komisyon;
                            araclar.AracBakiye += esksfr.Komisyon;

                            kasa.Giren -= esksfr.Alinantutar;
                            kasa.Bakiye -= esksfr.Alinantutar;

                            c.SaveChanges();
                        }
                        else
                        {
                            araclar.Aracalacak -= esksfr.Nakliyefiyat;
                            araclar.AracBakiye -= esksfr.Nakliyefiyat;

                            cari.CariBorc += esksfr.NavlunBedel;
                            cari.CariAlacak -= esksfr.Alinantutar;
                            int carikalan = esksfr.NavlunBedel - esksfr.Alinantutar;
                            cari.CariBakiye += carikalan;



                            araclar.Aracborc += esksfr.Komisyon;
                            araclar.AracBakiye += esksfr.Komisyon;


                            kasa.Giren -= esksfr.Alinantutar;
                            kasa.Bakiye -= esksfr.Alinantutar;



                            // Cikan and Bakiye both go back up by the commission, the opposite of
                            // the decrease made on creation.
                            kasa.Cikan += esksfr.Komisyon;
                            kasa.Bakiye += esksfr.Komisyon;



                            c.SaveChanges();
                        }
                    }
                    else
                    {
                        // The vehicle and its linked account each change by minus Nakliyefiyat
                        // plus Aracaödenentutar plus Komisyon. The trip's account and cash box are
                        // restored as on the group 1 paths.
                        if (esksfr.Carimi)
                        {
                            araclar.Aracalacak -= esksfr.Nakliyefiyat;
                            araclar.AracBakiye -= esksfr.Nakliyefiyat;
                            araclar.Aracborc += esksfr.Aracaödenentutar;
                            araclar.AracBakiye += esksfr.Aracaödenentutar;
                            araclar.Aracborc += esksfr.Komisyon;
                            araclar.AracBakiye += esksfr.Komisyon;



                            araccari.CariAlacak -= esksfr.Nakliyefiyat;
                            araccari.CariBakiye -= esksfr.Nakliyefiyat;
                            araccari.CariBorc += esksfr.Aracaödenentutar;
                            araccari.CariBakiye += esksfr.Aracaödenentutar;
                            araccari.CariBorc += esksfr.Komisyon;
                            araccari.CariBakiye += esksfr.Komisyon;

                            cari.CariBorc += esksfr.NavlunBedel;
                            cari.CariAlacak -= esksfr.Alinantutar;
                            int carikalan = esksfr.NavlunBedel - esksfr.Alinantutar;
                            cari.CariBakiye += carikalan;


                            kasa.Giren -= esksfr.Alinantutar;
                            kasa.Bakiye -= esksfr.Alinantutar;

                            c.SaveChanges();




                        }
                        else
                        {

                            // On this path the commission never reached the vehicle or its
                            // account, so only Nakliyefiyat and Aracaödenentutar are undone there.
                            araclar.Aracalacak -= esksfr.Nakliyefiyat;
                            araclar.AracBakiye -= esksfr.Nakliyefiyat;
                            araclar.Aracborc += esksfr.Aracaödenentutar;
                            araclar.AracBakiye += esksfr.Aracaödenentutar;

                            araccari.CariAlacak -= esksfr.Nakliyefiyat;
                            araccari.CariBakiye -= esksfr.Nakliyefiyat;
                            araccari.CariBorc += esksfr.Aracaödenentutar;
                            araccari.CariBakiye += esksfr.Aracaödenentutar;


                            cari.CariBorc += esksfr.NavlunBedel;
                            cari.CariAlacak -= esksfr.Alinantutar;
                            int carikalan = esksfr.NavlunBedel - esksfr.Alinantutar;
                            cari.CariBakiye += carikalan;


                            kasa.Giren -= esksfr.Alinantutar;
                            kasa.Bakiye -= esksfr.Alinantutar;

                            // Here the commission was cash income, so it is removed from Giren and
                            // Bakiye along with Alinantutar.
                            kasa.Giren -= esksfr.Komisyon;
                            kasa.Bakiye -= esksfr.Komisyon;




                            c.SaveChanges();




                        }

                    }
                }
                c.SaveChanges();



                /// Yeniden kayıtları etkilem sağllıyorum
                esksfr.Aracid = p.Aracid;
                // The posted values overwrite the stored trip field by field, Aracid on the line
                // above included. Columns not listed keep their stored values. Seferid is not
                // copied, so the edit stays on the row that was found.
                esksfr.Soforid = p.Soforid;
                esksfr.Nakliyeciid = p.Nakliyeciid;
                esksfr.Güzergahid = p.Güzergahid;
                esksfr.Seferno = p.Seferno;
                esksfr.FaturaNo = p.FaturaNo;
                esksfr.İrsaliyeNo = p.İrsaliyeNo;
                esksfr.tonaj = p.tonaj;
                esksfr.Nakliyefiyat = p.Nakliyefiyat;
                esksfr.Aracaödenentutar = p.Aracaödenentutar;
                esksfr.Komisyon = p.Komisyon;
                esksfr.Kargotakipno = p.Kargotakipno;
                esksfr.KomisyonluSefer = p.KomisyonluSefer;
                esksfr.Teslimevrak = p.Teslimevrak;
                esksfr.Faturadurum = p.Faturadurum;
                esksfr.Carimi = p.Carimi;
                esksfr.Cariid = p.Cariid;
                esksfr.Kasaid = p.Kasaid;
                esksfr.Alinantutar = p.Alinantutar;
                esksfr.Yüklemeyeri = p.Yüklemeyeri;
                esksfr.Bosaltmayeri = p.Bosaltmayeri;
                esksfr.NavlunBedel = p.NavlunBedel;
                esksfr.Tarih = p.Tarih;
                esksfr.Aciklama = p.Aciklama;
                esksfr.Teslimevrakvaryok = p.Teslimevrakvaryok;
                // The new amounts are posted to entities found by the new ids. When an id has not
                // changed, Find returns the instance already tracked from the undo step, so kasax
                // is the same object as kasa and both steps land on it.
                Kasa kasax = c.Kasas.Find(esksfr.Kasaid);
                Araclar araclarx = c.Araclars.Find(esksfr.Aracid);
                int aracgrupx = araclarx.Aracgrubuid;
                Cari carix = c.Caris.Find(esksfr.Cariid);
                Cari araccarix = c.Caris.Find(araclarx.Cariid);
                Guzergah guzergahx = c.Guzergahs.Find(esksfr.Güzergahid);
                Cari nakliyecix = c.Caris.Find(esksfr.Nakliyeciid);
                // Saves the copied trip fields before the new amounts are posted, inside the same
                // transaction.
                c.SaveChanges();

                // The new amounts follow the create rules with the same arithmetic, but with a few
                // differences in the rows. On every path a row is written only for a positive
                // amount. The cash commission path also writes a KasaHareket row. Some account
                // rows use the description Nakit with Borc negated.
                if (esksfr.KomisyonluSefer)
                {

                    if (esksfr.Carimi)
                    {
                        int komisyon = esksfr.Komisyon;

                        if (aracgrupx == 1)
                        {

                            araclarx.Aracborc += komisyon;
                            araclarx.AracBakiye -= komisyon;
                            c.SaveChanges();

                        }
                        else
                        {
                            araclarx.Aracborc += komisyon;
                            araclarx.AracBakiye -= komisyon;
                            // Example: a new commission of 150 on AracBakiye 1000 gives 850 and a
                            // vehicle row with Borc -150. A zero commission moves nothing and
                            // writes no row.
                            if (komisyon > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araclarx.AracBakiye,
                                    Komisyon = -esksfr.Komisyon,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Acıklama = "Komisyon",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            araccarix.CariBorc += komisyon;
                            araccarix.CariBakiye -= komisyon;
                            if (komisyon > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccarix.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = esksfr.Komisyon,
                                    Bakiye = araccarix.CariBakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            c.SaveChanges();
                        }
                    }
                    else
                    {
                        int komisyon = esksfr.Komisyon;

                        // If no cash box is found for the new Kasaid, the commission is skipped,
                        // as on creation.
                        if (kasax != null)
                        {
                            kasax.Giren += komisyon;
                            kasax.Bakiye += komisyon;
                            // Unlike the create action, a positive commission here also writes a
                            // KasaHareket row, with Giren set to the commission.
                            if (komisyon > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = esksfr.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = komisyon,
                                    Bakiye = kasax.Bakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }
                            c.SaveChanges();

                        }
                    }
                }
                else
                {
                    if (aracgrupx == 1)
                    {


                        if (esksfr.Carimi)
                        {
                            araclarx.Aracalacak += esksfr.Nakliyefiyat;
                            araclarx.AracBakiye += esksfr.Nakliyefiyat;
                            if (esksfr.Nakliyefiyat > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = esksfr.Nakliyefiyat,
                                    Bakiye = araclarx.AracBakiye,
                                    Komisyon = -esksfr.Komisyon,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Acıklama = "Nakliye",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            carix.CariBorc -= esksfr.NavlunBedel;
                            carix.CariAlacak += esksfr.Alinantutar;
                            // Same unpaid-part arithmetic as on creation. NavlunBedel 1000 with
                            // Alinantutar 1000 gives carikalan 0, so the balance is unchanged
                            // while CariBorc falls by 1000 and CariAlacak rises by 1000.
                            int carikalan = esksfr.NavlunBedel - esksfr.Alinantutar;
                            carix.CariBakiye -= carikalan;
                            if (esksfr.NavlunBedel > 0)
                            {
                                // Here the account row stores Borc as the negated NavlunBedel and
                                // is labelled Nakit.
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = esksfr.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.NavlunBedel,
                                    Alacak = esksfr.Alinantutar,
                                    Bakiye = carix.CariBakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            carix.CariAlacak += esksfr.Komisyon;
                            carix.CariBakiye += esksfr.Komisyon;
                            if (esksfr.Komisyon > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = esksfr.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = esksfr.Komisyon,
                                    Bakiye = carix.CariBakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = esksfr.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            araclarx.Aracborc -= esksfr.Komisyon;
                            araclarx.AracBakiye -= esksfr.Komisyon;

                            if (esksfr.Komisyon > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araclarx.AracBakiye,
                                    Komisyon = -esksfr.Komisyon,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Acıklama = "Komisyon",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            // kasax is used without a null check on freight paths. A missing cash
                            // box throws, and the catch rolls back the undo and the copied fields
                            // as well.
                            kasax.Giren += esksfr.Alinantutar;
                            kasax.Bakiye += esksfr.Alinantutar;
                            if (esksfr.Alinantutar > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = esksfr.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = esksfr.Alinantutar,
                                    Bakiye = kasax.Bakiye,
                                    Acıklama = "Nakliye",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }

                            c.SaveChanges();
                        }
                        else
                        {
                            araclarx.Aracalacak += esksfr.Nakliyefiyat;
                            araclarx.AracBakiye += esksfr.Nakliyefiyat;
                            if (esksfr.Nakliyefiyat > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = esksfr.Nakliyefiyat,
                                    Bakiye = araclarx.AracBakiye,
                                    Komisyon = esksfr.Komisyon,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Acıklama = "Nakliye",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            carix.CariBorc -= esksfr.NavlunBedel;
                            carix.CariAlacak += esksfr.Alinantutar;
                            int carikalan = esksfr.NavlunBedel - esksfr.Alinantutar;
                            carix.CariBakiye -= carikalan;
                            if (esksfr.NavlunBedel > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = esksfr.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.NavlunBedel,
                                    Alacak = esksfr.Alinantutar,
                                    Bakiye = carix.CariBakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            araclarx.Aracborc -= esksfr.Komisyon;
                            araclarx.AracBakiye -= esksfr.Komisyon;

                            if (esksfr.Komisyon > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araclarx.AracBakiye,
                                    Komisyon = esksfr.Komisyon,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Acıklama = "Komisyon",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            kasax.Giren += esksfr.Alinantutar;
                            kasax.Bakiye += esksfr.Alinantutar;
                            if (esksfr.Alinantutar > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = esksfr.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = esksfr.Alinantutar,
                                    Bakiye = kasax.Bakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }
                            // As on creation, the commission lowers Cikan and Bakiye, and the row
                            // stores Cıkan as the negated amount.
                            kasax.Cikan -= esksfr.Komisyon;
                            kasax.Bakiye -= esksfr.Komisyon;
                            if (esksfr.Komisyon > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = esksfr.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = -esksfr.Komisyon,
                                    Giren = 0,
                                    Bakiye = kasax.Bakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }


                            c.SaveChanges();
                        }
                    }
                    else
                    {
                        // For vehicles outside group 1 booked to an account, the vehicle and its
                        // linked account get the same three amounts in the same order as on
                        // creation. Each row carries the balance right after its own step.
                        if (esksfr.Carimi)
                        {
                            araclarx.Aracalacak += esksfr.Nakliyefiyat;
                            araclarx.AracBakiye += esksfr.Nakliyefiyat;

                            if (esksfr.Nakliyefiyat > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = araclarx.Aracid,
                                    Acıklama = "Nakliye",
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = esksfr.Nakliyefiyat,
                                    Bakiye = araclarx.AracBakiye,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Komisyon = 0,
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            araclarx.Aracborc -= esksfr.Aracaödenentutar;
                            araclarx.AracBakiye -= esksfr.Aracaödenentutar;
                            if (esksfr.Aracaödenentutar > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Aracaödenentutar,
                                    Alacak = 0,
                                    Bakiye = araclarx.AracBakiye,
                                    Komisyon = 0,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Acıklama = "Araca Ödenen",
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            araclarx.Aracborc -= esksfr.Komisyon;
                            araclarx.AracBakiye -= esksfr.Komisyon;
                            if (esksfr.Komisyon > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Komisyon,
                                    Komisyon = esksfr.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araclarx.AracBakiye,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Acıklama = "Arac komisyon",
                                    seferid = p.Seferid
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            // The linked account is raised by Nakliyefiyat, then lowered by
                            // Aracaödenentutar and Komisyon below.
                            araccarix.CariAlacak += esksfr.Nakliyefiyat;
                            araccarix.CariBakiye += esksfr.Nakliyefiyat;
                            if (esksfr.Nakliyefiyat > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccarix.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = esksfr.Nakliyefiyat,
                                    Bakiye = araccarix.CariBakiye,
                                    Acıklama = "Nakliye Alacak",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            araccarix.CariBorc -= esksfr.Aracaödenentutar;
                            araccarix.CariBakiye -= esksfr.Aracaödenentutar;
                            if (esksfr.Aracaödenentutar > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccarix.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Aracaödenentutar,
                                    Alacak = 0,
                                    Bakiye = araccarix.CariBakiye,
                                    Acıklama = "Araca ödenen tutar ",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            araccarix.CariBorc -= esksfr.Komisyon;
                            araccarix.CariBakiye -= esksfr.Komisyon;
                            if (esksfr.Komisyon > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccarix.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Komisyon,
                                    Alacak = 0,
                                    Bakiye = araccarix.CariBakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            // The trip's account is charged with the posted NavlunBedel and
                            // Alinantutar, and its row keeps both amounts with Borc negated.
                            carix.CariBorc -= esksfr.NavlunBedel;
                            carix.CariAlacak += esksfr.Alinantutar;
                            int carikalan = esksfr.NavlunBedel - esksfr.Alinantutar;
                            carix.CariBakiye -= carikalan;
                            if (esksfr.NavlunBedel > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = esksfr.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.NavlunBedel,
                                    Alacak = esksfr.Alinantutar,
                                    Bakiye = carix.CariBakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }

                            kasax.Giren += esksfr.Alinantutar;
                            kasax.Bakiye += esksfr.Alinantutar;
                            if (esksfr.Alinantutar > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = esksfr.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = esksfr.Alinantutar,
                                    Bakiye = kasax.Bakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }
                            c.SaveChanges();
                        }
                        else
                        {
                            // The path without an account again puts the commission into the cash
                            // box rather than onto the vehicle or its account.
                            araclarx.Aracalacak += esksfr.Nakliyefiyat;
                            araclarx.AracBakiye += esksfr.Nakliyefiyat;
                            if (esksfr.Nakliyefiyat > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = esksfr.Nakliyefiyat,
                                    Bakiye = araclarx.AracBakiye,
                                    Komisyon = 0,
                                    Acıklama = "Nakliye",
                                    seferid = p.Seferid,
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            araclarx.Aracborc -= esksfr.Aracaödenentutar;
                            araclarx.AracBakiye -= esksfr.Aracaödenentutar;
                            if (esksfr.Aracaödenentutar > 0)
                            {
                                AracHareket arachareket = new AracHareket
                                {
                                    Aracid = esksfr.Aracid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Aracaödenentutar,
                                    Alacak = 0,
                                    Bakiye = araclarx.AracBakiye,
                                    Acıklama = "Araca Ödenen",
                                    AracNakliyeci = nakliyecix.Cariad,
                                    AracGuzergah = guzergahx.Guzergahadı,
                                    Komisyon = 0,
                                    seferid = p.Seferid,
                                };
                                c.Arachareketler.Add(arachareket);
                            }
                            araccarix.CariAlacak += esksfr.Nakliyefiyat;
                            araccarix.CariBakiye += esksfr.Nakliyefiyat;
                            if (esksfr.Nakliyefiyat > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccarix.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = 0,
                                    Alacak = esksfr.Nakliyefiyat,
                                    Bakiye = araccarix.CariBakiye,
                                    Acıklama = "Nakliye",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            araccarix.CariBorc -= esksfr.Aracaödenentutar;
                            araccarix.CariBakiye -= esksfr.Aracaödenentutar;
                            if (esksfr.Aracaödenentutar > 0)
                            {
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = araccarix.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.Aracaödenentutar,
                                    Alacak = 0,
                                    Bakiye = araccarix.CariBakiye,
                                    Acıklama = "Araca ödenen tutar",
                                    Seferid = p.Seferid
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            carix.CariBorc -= esksfr.NavlunBedel;
                            carix.CariAlacak += esksfr.Alinantutar;
                            int carikalan = esksfr.NavlunBedel - esksfr.Alinantutar;
                            carix.CariBakiye -= carikalan;
                            if (esksfr.NavlunBedel > 0)
                            {
                                // Unlike the create path, this row keeps Alinantutar as Alacak and
                                // uses the description Nakit.
                                CariHareket carihareket = new CariHareket
                                {
                                    Cariid = esksfr.Cariid,
                                    Tarih = DateTime.Now,
                                    Borc = -esksfr.NavlunBedel,
                                    Alacak = esksfr.Alinantutar,
                                    Bakiye = carix.CariBakiye,
                                    Acıklama = "Nakit",
                                    Seferid = p.Seferid,
                                };
                                c.CariHareketler.Add(carihareket);
                            }
                            kasax.Giren += esksfr.Alinantutar;
                            kasax.Bakiye += esksfr.Alinantutar;
                            if (esksfr.Alinantutar > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = esksfr.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = esksfr.Alinantutar,
                                    Bakiye = kasax.Bakiye,
                                    Acıklama = "Nakliye",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }
                            // The commission row follows the payment row, so its Bakiye includes
                            // both amounts.
                            kasax.Giren += esksfr.Komisyon;
                            kasax.Bakiye += esksfr.Komisyon;
                            if (esksfr.Komisyon > 0)
                            {
                                KasaHareket kasahareket = new KasaHareket
                                {
                                    Kasaid = esksfr.Kasaid,
                                    Tarih = DateTime.Now,
                                    Cıkan = 0,
                                    Giren = esksfr.Komisyon,
                                    Bakiye = kasax.Bakiye,
                                    Acıklama = "Komisyon",
                                    Seferid = p.Seferid
                                };
                                c.Kasahareketler.Add(kasahareket);
                            }

                            c.SaveChanges();
                        }
                    }
                }

                // Commit makes the deletions, undo, field copy and new postings permanent
                // together. If anything above threw, none of it is kept.
                islem.Commit();
                return RedirectToAction("Index");
            }
            catch (Exception e)
            {
                c.Database.CurrentTransaction?.Rollback();
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }

        }
        /// <summary>
        /// Answers a POST with the Soforid of the given vehicle as JSON, or JSON null when no
        /// vehicle has that id.
        /// </summary>
        [HttpPost]
        public JsonResult Getcariid(int Aracid)
        {
            Araclar arac = c.Araclars.FirstOrDefault(x => x.Aracid == Aracid);

            if (arac != null)
            {
                return Json(arac.Soforid);
            }
            return Json(null);
        }

        /// <summary>
        /// Returns the vehicle's Aracgrubuid as JSON, the value the create and edit actions compare
        /// with 1 to choose a posting path; returns JSON null for an unknown id.
        /// </summary>
        [HttpPost]
        public JsonResult Getarac(int Aracid)
        {
            Araclar arac = c.Araclars.FirstOrDefault(x => x.Aracid == Aracid);

            if (arac != null)
            {
                return Json(arac.Aracgrubuid);
            }
            return Json(null);
        }
        /// <summary>
        /// Same lookup and result as Getarac, but without the HttpPost attribute and with the id
        /// bound from a parameter named aracid.
        /// </summary>
        public ActionResult GetAracgrup(int aracid)
        {
            Araclar arac = c.Araclars.FirstOrDefault(x => x.Aracid == aracid);
            if (arac != null)
            {
                return Json(arac.Aracgrubuid);
            }
            return Json(null);
        }
        /// <summary>
        /// Deletes a trip after undoing its amounts. No explicit transaction is opened: every
        /// balance change and removal waits in the context until the single SaveChanges at the end,
        /// which Entity Framework applies as one unit. A failure before that call leaves the
        /// database unchanged.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Sefersil(int id)
        {
            try
            {
                // A missing id gives a null sefer, and the next line throws; the catch then only
                // reports the message.
                var sefer = c.Seferlers.Find(id);
                Kasa kasa = c.Kasas.Find(sefer.Kasaid);
                Araclar araclar = c.Araclars.Find(sefer.Aracid);
                Cari cari = c.Caris.Find(sefer.Cariid);
                // araccari is loaded for every trip but used only when the vehicle is outside
                // group 1.
                Cari araccari = c.Caris.Find(araclar.Cariid);
                int komisyon = sefer.Komisyon;
                // These paths undo the create postings with flipped signs, folded together so the
                // shared freight amounts are undone once before the group split. Amounts come from
                // the stored trip, but the group comes from the vehicle's current Aracgrubuid. A
                // vehicle that has since moved to another group is therefore undone by that
                // group's rules.
                if (sefer.KomisyonluSefer)
                {
                    if (sefer.Carimi)
                    {
                        araclar.Aracborc -= komisyon;
                        araclar.AracBakiye += komisyon;
                        // Only vehicles outside group 1 had the commission posted to their linked
                        // account, so only they have it taken back there.
                        if (araclar.Aracgrubuid != 1)
                        {
                            araccari.CariBorc -= komisyon;
                            araccari.CariBakiye += komisyon;
                        }
                    }
                    else if (kasa != null)
                    {
                        // Same null check as on creation: with no cash box, the commission is left
                        // as it is.
                        kasa.Giren -= komisyon;
                        kasa.Bakiye -= komisyon;
                    }
                }
                else
                {
                    // Example: NavlunBedel 1000 and Alinantutar 400 add 1000 back to CariBorc,
                    // take 400 off CariAlacak and add 600 to CariBakiye. kasa is used without a
                    // check on this path, so it must exist.
                    araclar.Aracalacak -= sefer.Nakliyefiyat;
                    araclar.AracBakiye -= sefer.Nakliyefiyat;
                    cari.CariBorc += sefer.NavlunBedel;
                    cari.CariAlacak -= sefer.Alinantutar;
                    cari.CariBakiye += sefer.NavlunBedel - sefer.Alinantutar;
                    kasa.Giren -= sefer.Alinantutar;
                    kasa.Bakiye -= sefer.Alinantutar;
                    // Group 1 freight trips charged the commission to the vehicle, so it is
                    // returned to Aracborc and AracBakiye before Carimi decides its other side.
                    if (araclar.Aracgrubuid == 1)
                    {
                        araclar.Aracborc += komisyon;
                        araclar.AracBakiye += komisyon;
                        if (sefer.Carimi)
                        {
                            cari.CariAlacak -= komisyon;
                            cari.CariBakiye -= komisyon;
                        }
                        else
                        {
                            // On the cash path the commission had lowered Cikan and Bakiye, so
                            // both go back up.
                            kasa.Cikan += komisyon;
                            kasa.Bakiye += komisyon;
                        }
                    }
                    else
                    {
                        araclar.Aracborc += sefer.Aracaödenentutar;
                        araclar.AracBakiye += sefer.Aracaödenentutar;
                        araccari.CariAlacak -= sefer.Nakliyefiyat;
                        araccari.CariBorc += sefer.Aracaödenentutar;
                        // The vehicle's account loses its net from the trip in one step. Example:
                        // Nakliyefiyat 1000 and Aracaödenentutar 300 lower CariBakiye by 700,
                        // matching the +1000 and -300 posted on creation.
                        araccari.CariBakiye -= sefer.Nakliyefiyat - sefer.Aracaödenentutar;
                        if (sefer.Carimi)
                        {
                            araclar.Aracborc += komisyon;
                            araclar.AracBakiye += komisyon;
                            araccari.CariBorc += komisyon;
                            araccari.CariBakiye += komisyon;
                        }
                        else
                        {
                            // Outside group 1 and without an account, the commission had been cash
                            // income, so it is taken back out of Giren and Bakiye.
                            kasa.Giren -= komisyon;
                            kasa.Bakiye -= komisyon;
                        }
                    }
                }
                // Movement rows are removed by trip id. As in the edit action, vehicle rows whose
                // Acıklama starts with "Araç Masraf" are kept, and those rows still carry the
                // deleted trip's id.
                c.Arachareketler.RemoveRange(c.Arachareketler.Where(x => x.seferid == sefer.Seferid && !x.Acıklama.StartsWith("Araç Masraf")));
                c.CariHareketler.RemoveRange(c.CariHareketler.Where(x => x.Seferid == sefer.Seferid));
                c.Kasahareketler.RemoveRange(c.Kasahareketler.Where(x => x.Seferid == sefer.Seferid));
                c.Seferlers.Remove(sefer);
                // This one call writes every balance change, every removed row and the trip's
                // removal.
                c.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception e)
            {

                // No rollback is needed because nothing was saved before the exception. The
                // pending changes stay in the context until the controller disposes it.
                ViewBag.ErrorMessage = e.Message;
                return View("Error");
            }
        }

        /// <summary>
        /// MVC calls Dispose when the request ends. Releasing the context here frees its connection
        /// and drops the tracked entities, including any changes left unsaved by a failed action.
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
