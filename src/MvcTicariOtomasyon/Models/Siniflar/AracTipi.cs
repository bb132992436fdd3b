/*
 * Key-and-name lookup row; Araclar stores its id in Aractipiid as a plain integer.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class AracTipi
    {
        [Key]
        public int Aractipiid { get; set; }
        public string Aractipiname { get; set; }
    }
}
