/*
 * Row tied to an Araclar, a Soforid and a YakıtDepo by plain integer ids, with no navigation
 * property. İlkkm, Sonkm and Yapılankm are integer counters. Birimtutar and Yakıtyüzde are decimal
 * while Toplamtutar is int, so a total computed from decimal inputs must be converted before it is
 * stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Depoyakıt
    {
        [Key]
        public int Depoyakıtid { get; set; }
        public DateTime Tarih { get; set; }
        public int Aracid { get; set; }
        public int Soforid { get; set; }
        public int Yakıtdepoid { get; set; }
        public int İlkkm { get; set; }
        public int Sonkm { get; set; }
        public int Yapılankm { get; set; }
        public int AlinanLt { get; set; }
        public decimal Birimtutar { get; set; }
        public int Toplamtutar { get; set; }
        public decimal Yakıtyüzde { get; set; }
        public bool Arackart { get; set; }
    }
}
