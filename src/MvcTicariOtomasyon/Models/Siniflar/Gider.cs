/*
 * Entry whose Tutar, once added, lowers the Kasa given by kasaid, stored there as a negative
 * Cikan, and writes a KasaHareket with giderid set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Gider
    {
        [Key]
        public int Giderid { get; set; }
        public string GiderAciklama { get; set; }
        public int Tutar { get; set; }
        public int kasaid { get; set; }
    }
}
