/*
 * Running totals for one Kasa. Giren sums inflows and Cikan sums outflows as negatives. Bakiye
 * moves by each signed amount: a 40 Gider on 100 gives 60 with Cikan -40.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Kasa
    {
        [Key]
        public int Kasaid { get; set; }
        public string Kasaadı { get; set; }
        public int Giren { get; set; }
        public int Cikan { get; set; }
        public int Bakiye { get; set; }
    }
}
