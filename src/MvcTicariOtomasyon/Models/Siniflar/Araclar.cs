/*
 * Master row for one Araclar record. It holds text fields, the Km and sonbakımkm counters, four
 * nullable dates that stay null when unset, and plain integer ids for its AracTipi, AracGrubu,
 * owning Cari and Soforid. Aracborc, Aracalacak and AracBakiye are running totals that Odeme,
 * sefer and masraf actions update. AracBakiye may go negative, for example -350 after masraf lines
 * of 100 and 250.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Araclar
    {
        [Key]
        public int Aracid { get; set; }
        public string Aracplaka { get; set; }
        public string Aracdorseplaka { get; set; }
        public string Marka { get; set; }
        public string Model { get; set; }
        public int Km { get; set; }
        public int sonbakımkm { get; set; }
        public string ruhsat { get; set; }
        public string telefon { get; set; }
        public DateTime? SigortaTarihi { get; set; }
        public DateTime? MuayeneTarihi { get; set; }
        public DateTime? KaskoTarihi { get; set; }
        public DateTime? BakımTarihi { get; set; }
        public int Aractipiid { get; set; }
        public int Aracgrubuid { get; set; }
        public int Cariid { get; set; }
        public int Soforid { get; set; }
        public int Aracborc { get; set; }
        public int Aracalacak { get; set; }
        public int AracBakiye { get; set; }
        public string Aciklama { get; set; }
    }
}
