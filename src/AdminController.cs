/*
 * Handles admin sign-in and the list, add, update and delete actions for admin accounts, all using
 * one Context per controller instance that Dispose releases. Passwords are not stored as typed.
 * Each one goes through PBKDF2 with a random 16-byte salt and 10000 iterations, and the 20-byte
 * result and the salt are kept as Base64 strings. Sign-in repeats that derivation with the stored
 * salt, compares the strings, then issues a cookie identity whose Name claim is the user name. The
 * add, update and delete actions look the caller up again by that name and act only when their
 * Yetki value is "1".
 */
using MvcTicariOtomasyon.Models.Siniflar;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;

namespace MvcTicariOtomasyon.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user except the two GirisYap actions, which opt out
    /// with AllowAnonymous.
    /// </summary>
    [Authorize]
    public class AdminController : Controller
    {
        /// <summary>
        /// Shared by every action of this controller instance and released in Dispose.
        /// </summary>
        Context c = new Context();
     
        [AllowAnonymous]
        public ActionResult GirisYap()
        {
            return View();
        }
        [HttpPost]
        [AllowAnonymous]
        public ActionResult GirisYap(string Kullaniciadi, string Sifre, string ReturnUrl)
        {
            // The user name is the only lookup key, so FirstOrDefault picks the first stored admin
            // with exactly that name.
            var admin = c.Admins.FirstOrDefault(x => x.Kullaniciadi == Kullaniciadi);
            if (admin != null && !string.IsNullOrEmpty(Sifre))
            {
                // Uses the same salt source, iteration count and output length as Adminekle and
                // AdminGüncelle; changing any of them here alone makes every stored hash
                // unmatchable.
                Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(Sifre, Convert.FromBase64String(admin.PasswordSalt), 10000);
                // A 20-byte hash encodes to a 28-character Base64 string, which is the form kept
                // in PasswordHash.
                if (Convert.ToBase64String(pbkdf2.GetBytes(20)) == admin.PasswordHash)
                {
                    // This Name claim is what User.Identity.Name returns later, and the other
                    // actions use it to find the signed-in admin.
                    var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, admin.Kullaniciadi) }, "ApplicationCookie");
                    HttpContext.GetOwinContext().Authentication.SignIn(identity);
                    // ReturnUrl is followed only when it is local, so the redirect after sign-in
                    // stays within this site.
                    if (!string.IsNullOrEmpty(ReturnUrl) && Url.IsLocalUrl(ReturnUrl))
                    {
                        return Redirect(ReturnUrl);
                    }
                    return RedirectToAction("Index", "Home");
                }
            }
            // An unknown user, an empty password and a wrong password all end here with the same
            // message, so the response does not show which part failed.
            ModelState.AddModelError("", "Kullanıcı adı veya şifre hatalı.");
            return View();
        }
        public ActionResult Index()
        {
            var degerler = c.Admins.ToList();
            return View(degerler);
        }
        [HttpGet]
        public ActionResult Adminekle()
        {

            return View();
        }
        [HttpPost]

        public ActionResult Adminekle(Admin k)
        {
            try
            {
                string kullaniciAdis = User.Identity.Name;
                var girisYapan = c.Admins.FirstOrDefault(a => a.Kullaniciadi == kullaniciAdis);
                // Yetki comes from the stored record of the signed-in admin, not from the posted
                // form.
                string b = girisYapan.Yetki;
                // Callers with any other Yetki value get a TempData message instead; TempData
                // keeps it across the redirect back to the form.
                if (b == "1")
                {
                    // Kullanıcı adı zaten kullanılıyor mu kontrol et
                    string kullaniciAdi = k.Kullaniciadi;
                    var existingAdmin = c.Admins.FirstOrDefault(x => x.Kullaniciadi == kullaniciAdi);
                    if (existingAdmin != null)
                    {
                        ModelState.AddModelError("Kullaniciadi", "Bu kullanıcı adı zaten kullanılmaktadır.");
                        return View();
                    }

                    byte[] salt = new byte[16];
                    new RNGCryptoServiceProvider().GetBytes(salt);

                    // On entry k.PasswordHash holds the password typed into the form, and the next
                    // lines replace it with the derived hash before saving.
                    Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(k.PasswordHash, salt, 10000);
                    byte[] hash = pbkdf2.GetBytes(20);
                    k.PasswordHash = Convert.ToBase64String(hash);
                    k.PasswordSalt = Convert.ToBase64String(salt);
                    // A new admin always gets Yetki "1", whatever the form posted.
                    k.Yetki = "1";



                    c.Admins.Add(k);
                    c.SaveChanges();
                    return RedirectToAction("Index");

                }
                else
                {
                    TempData["ErrorMessage"] = "Demo Hesabında Admin Ekleyemezsiniz..";
                    return RedirectToAction("Adminekle");
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the caller lookup through SaveChanges, ends on the shared
                // Error view with its message.
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }

        public ActionResult AdminGetir(int id)
        {
            var admin = c.Admins.Find(id);
            return View("AdminGetir", admin);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AdminGüncelle(Admin p)
        {
            try
            {
                string kullaniciAdi = User.Identity.Name;
                var girisYapan = c.Admins.FirstOrDefault(a => a.Kullaniciadi == kullaniciAdi);
                string b = girisYapan.Yetki;
                if (b == "1")
                {
                    // p.Adminid chooses the account to change, and it need not be the signed-in
                    // admin's own.
                    var admin = c.Admins.Find(p.Adminid);
                    if (admin == null)
                    {
                        return HttpNotFound();
                    }

                    byte[] salt = Convert.FromBase64String(admin.PasswordSalt);
                    // The current password is checked against the target account's own salt and
                    // hash, in the same way GirisYap does it.
                    Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(p.CurrentPassword, salt, 10000);
                    byte[] hash = pbkdf2.GetBytes(20);
                    string currentPasswordHash = Convert.ToBase64String(hash);
                    if (currentPasswordHash != admin.PasswordHash)
                    {
                        ModelState.AddModelError("CurrentPassword", "Mevcut şifre yanlış.");
                        return View("AdminGetir", admin);
                    }

                    // A new salt is made on every update, so the stored salt changes even when the
                    // new password equals the old one.
                    byte[] newSalt = new byte[16];
                    new RNGCryptoServiceProvider().GetBytes(newSalt);
                    Rfc2898DeriveBytes newPbkdf2 = new Rfc2898DeriveBytes(p.NewPassword, newSalt, 10000);
                    byte[] newHash = newPbkdf2.GetBytes(20);

                    admin.PasswordHash = Convert.ToBase64String(newHash);
                    admin.PasswordSalt = Convert.ToBase64String(newSalt);
                    admin.İsimSoyisim = p.İsimSoyisim;
                    // Only the password, İsimSoyisim and Kullaniciadi are copied, so Yetki and the
                    // other stored fields keep their values.
                    admin.Kullaniciadi = p.Kullaniciadi;

                    c.SaveChanges();
                    return RedirectToAction("Index");
                }
                else
                {
                    TempData["ErrorMessage"] = "Demo hesabında Admin Guncelleyemezsiniz.";
                    // Goes to the GET AdminGetir action so the edit form reloads for the same
                    // account.
                    return RedirectToAction("AdminGetir", new { id = p.Adminid });
                }
            }
            catch (System.Exception ex)
            {
                ViewBag.ErrorMessage = ex.Message;
                return View("Error");
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Adminsil(int id)
        {
            try
            {
                string kullaniciAdis = User.Identity.Name;
                var girisYapan = c.Admins.FirstOrDefault(a => a.Kullaniciadi == kullaniciAdis);
                string b = girisYapan.Yetki;
                if (b == "1")
                {
                    var admin = c.Admins.Find(id);
                    if (admin == null)
                    {
                        return HttpNotFound();
                    }

                    // The caller's own record can also be removed if its id is passed.
                    c.Admins.Remove(admin);
                    c.SaveChanges();
                    return RedirectToAction("Index");
                }
                else
                {
                    TempData["ErrorMessage"] = "Demo hesabında Admin Silemezsiniz.";
                    return RedirectToAction("Index");
                }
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
                // Disposing the context releases its database connection together with the
                // controller.
                c.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
