/*
 * Entity for an administrator account. The password is kept only as a hash plus a salt, while
 * CurrentPassword and NewPassword are NotMapped form fields that are not stored in the table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Admin
    {
        [Key]
        public int Adminid { get; set; }
        public string Kullaniciadi { get; set; }
        public string İsimSoyisim { get; set; }
        public string PasswordHash { get; set; }
        public string PasswordSalt { get; set; }
        public string Yetki { get; set; }
        [NotMapped]
        public string CurrentPassword { get; set; }
        [NotMapped]
        public string NewPassword { get; set; }
    }
}
