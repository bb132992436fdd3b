/*
 * Account row whose CariBorc, CariAlacak and CariBakiye are running totals updated by Odeme and
 * sefer actions. Reports split on the sign of CariBakiye: -5 is listed as borçlu, 5 as alacaklı,
 * and 0 in neither list.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Cari
    {
        [Key]
        public int Cariid { get; set; }
        public string Cariad { get; set; }
        public int CariGrupid { get; set; }
        public int CariBorc { get; set; }
        public int CariAlacak { get; set; }
        public int CariBakiye { get; set; }
    }
}
