/*
 * Row for an amount added to a YakıtDepo, with plain integer ids for Firmaid and Kasaid. Every
 * price and amount column is int, so fractional values cannot be stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class DepoyaYakit
    {
        [Key]
        public int Depoyayakitid { get; set; }
        public int YakıtDepoid { get; set; }
        /// <summary>
        /// ForeignKey names the property on this class that holds the key. The virtual YakıtDepo
        /// navigation is resolved through YakıtDepoid, and EF can lazy-load it because it is
        /// virtual.
        /// </summary>
        [ForeignKey("YakıtDepoid")]
        public virtual YakıtDepo YakıtDepo { get; set; }
        public int Firmaid { get; set; }
        public int Kasaid { get; set; }
        public int AlınanLT { get; set; }
        public int BirimFiyat { get; set; }
        public int ToplamFiyat { get; set; }
        public int OdenenFiyat { get; set; }
        public int KalanLT { get; set; }
        public int DepoYüzde { get; set; }
        public bool Firmaisle { get; set; }
    }
}
