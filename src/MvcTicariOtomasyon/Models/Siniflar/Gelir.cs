/*
 * Entry whose Tutar, once added, raises the Kasa given by kasaid and writes a KasaHareket with
 * gelirid set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Gelir
    {
        [Key]
        public int Gelirid { get; set; }
        public string GelirAciklama { get; set; }
        public int Tutar { get; set; }
        public int kasaid { get; set; }
    }
}
