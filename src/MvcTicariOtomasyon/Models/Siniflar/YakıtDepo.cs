/*
 * Row holding DepoLT, KalanLT and a decimal DepoYüzde. DepoyaYakit rows point here through their
 * YakıtDepoid foreign key, although this class spells its own key Yakitdepoid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class YakıtDepo
    {
        [Key]
        public int Yakitdepoid { get; set; }
        public string DepoAdi { get; set; }
        public int DepoLT { get; set; }
        public int KalanLT { get; set; }
        public decimal DepoYüzde { get; set; }
        public DateTime Tarih { get; set; }
    }
}
