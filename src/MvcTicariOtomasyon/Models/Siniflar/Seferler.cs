/*
 * Trip row that links a customer Cari, an Araclar, a Soforid and a Kasa by plain ids. The
 * Nakliyeci Cari and the Guzergah are reached through foreign-key navigations. KomisyonluSefer,
 * Carimi and the vehicle's group decide which of the money fields reach which balances. With the
 * SeferTests amounts, a komisyonlu sefer that is not Carimi puts only its Komisyon of 50 into the
 * Kasa. A sefer that is neither komisyonlu nor backed by a Kasa (Kasaid 0) is refused when it is
 * Carimi.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Seferler
    {
        [Key]
        public int Seferid { get; set; }
        public string Seferno { get; set; }
        public DateTime Tarih { get; set; }
        public int Aracid { get; set; }
        public int Soforid { get; set; }
        public int Nakliyeciid { get; set; }
        /// <summary>
        /// Nakliyeciid points at a Cari row, not a separate carrier table. Its Cariad is what
        /// masraf entries copy into AracHareket.AracNakliyeci.
        /// </summary>
        [ForeignKey("Nakliyeciid")]
        public virtual Cari Nakliyeci { get; set; }
        public int Güzergahid { get; set; }
        [ForeignKey("Güzergahid")]
        public virtual Guzergah Guzergah { get; set; }
        public int Cariid { get; set; }
        public int Kasaid { get; set; }
        public bool KomisyonluSefer { get; set; }
        public bool Carimi { get; set; }
        public int Nakliyefiyat { get; set; }
        public int Aracaödenentutar { get; set; }
        public int Komisyon { get; set; }
        public int NavlunBedel { get; set; }
        public int Alinantutar { get; set; }
        public string FaturaNo { get; set; }
        public string İrsaliyeNo { get; set; }
        public string tonaj { get; set; }
        public string Kargotakipno { get; set; }
        public string Yüklemeyeri { get; set; }
        public string Bosaltmayeri { get; set; }
        public string Teslimevrak { get; set; }
        public bool Teslimevrakvaryok { get; set; }
        public bool Faturadurum { get; set; }
        public string Aciklama { get; set; }
    }
}
