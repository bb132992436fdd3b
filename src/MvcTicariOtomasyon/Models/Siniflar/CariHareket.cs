/*
 * Ledger row for one Cari, holding a Borc or Alacak amount and a Bakiye. Seferid or Odemeid link
 * it to the sefer or Odeme that wrote it, so updating or deleting that source moves or removes
 * this row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class CariHareket
    {
        [Key]
        public int CariHareketid { get; set; }
        public int Cariid { get; set; }
        public DateTime Tarih { get; set; }
        public string Acıklama { get; set; }
        public int Borc { get; set; }
        public int Alacak { get; set; }
        public int Bakiye { get; set; }
        public int Seferid { get; set; }
        public int Odemeid { get; set; }
    }
}
