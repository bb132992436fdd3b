/*
 * Key-and-name lookup row; Araclar stores its id in Aracgrubuid as a plain integer, with no
 * navigation property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class AracGrubu
    {
        [Key]
        public int AracGrubuid { get; set; }
        public string AracGrubuname { get; set; }
    }
}
