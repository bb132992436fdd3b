/*
 * OdemeTuru sets the direction: 1 adds Tutar to the Kasa and to any linked Araclar and Cari, and 2
 * subtracts it. Aracid and Cariid are nullable, so an Odeme can affect only the Kasa.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Odeme
    {
        [Key]
        public int Odemeid { get; set; }
        public DateTime Tarih { get; set; }
        public int OdemeTuru { get; set; }
        public int Tutar { get; set; }
        public int Kasaid { get; set; }
        public int? Aracid { get; set; }
        public int? Cariid { get; set; }
    }
}
