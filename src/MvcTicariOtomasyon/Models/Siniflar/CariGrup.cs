/*
 * Lookup row for CariGrup; Cari rows store its id in CariGrupid as a plain integer. It has two
 * separate text columns, CariGrupName and Carigrup.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class CariGrup
    {
        [Key]
        public int CariGrupid { get; set; }
        public string CariGrupName { get; set; }
        public string Carigrup { get; set; }
    }
}
