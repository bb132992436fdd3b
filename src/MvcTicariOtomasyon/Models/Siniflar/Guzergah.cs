/*
 * Key-and-name lookup row; Seferler reaches it through its Güzergahid foreign key and Guzergah
 * navigation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Guzergah
    {
        [Key]
        public int Guzergahid { get; set; }
        public string Guzergahadı { get; set; }
    }
}
