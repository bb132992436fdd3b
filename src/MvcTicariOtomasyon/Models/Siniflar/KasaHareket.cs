/*
 * Ledger row for one Kasa, holding a Giren amount or a negative Cıkan amount, the Kasa's Bakiye
 * after that change, and the id of the sefer, Odeme, Gelir or Gider that produced it. For example,
 * a 500 Gelir into a Kasa at 10 writes Giren 500 and Bakiye 510.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class KasaHareket
    {
        [Key]
        public int KasaHareketid { get; set; }
        public int Kasaid { get; set; }
        public DateTime Tarih { get; set; }
        public string Acıklama { get; set; }
        public int Giren { get; set; }
        public int Cıkan { get; set; }
        public int Bakiye { get; set; }
        public int Seferid { get; set; }
        public int Odemeid { get; set; }
        public int gelirid { get; set; }
        public int giderid { get; set; }
    }
}
