/*
 * Ledger row for one Araclar record, holding a Borc or Alacak amount and a Bakiye. seferid or
 * Odemeid link it to the sefer or Odeme that wrote it, so later edits and deletes can find it.
 * AracNakliyeci and AracGuzergah hold copied names as text, not ids.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class AracHareket
    {
        [Key]
        public int AracHareketid { get; set; }
        public int Aracid { get; set; }
        public DateTime Tarih { get; set; }
        public string Acıklama { get; set; }
        public int Borc { get; set; }
        public int Alacak { get; set; }
        public int Bakiye { get; set; }
        public int Komisyon { get; set; }
        public string AracNakliyeci { get; set; }
        public string AracGuzergah { get; set; }
        public int seferid { get; set; }
        public int Odemeid { get; set; }
    }
}
