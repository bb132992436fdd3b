/*
 * One masraf entry for an Araclar row and a sefer. Masraf holds several name:amount pairs joined
 * as "Yağ:100,Lastik:250", and Tutar holds their sum, here 350.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Aracmasraf
    {
        [Key]
        public int Aracmasrafid { get; set; }
        public int Aracid { get; set; }
        public int Seferid { get; set; }
        public DateTime Tarih { get; set; }
        public string Masraf { get; set; }
        public int Tutar { get; set; }
    }
}
