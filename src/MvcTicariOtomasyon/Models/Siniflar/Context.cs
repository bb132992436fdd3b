/*
 * EF6 context that maps each entity class through its own DbSet property. Because no initializer
 * is set, the context only reads and writes tables that already exist. It neither creates nor
 * checks the schema.
 */
using System.Data.Entity;

namespace MvcTicariOtomasyon.Models.Siniflar
{
    public class Context : DbContext
    {
        /// <summary>
        /// A static constructor runs once per process, before the first Context is used, so the
        /// null initializer applies to every instance without being set again.
        /// </summary>
        static Context()
        {
            // The tables come from App_Data/schema.sql: EF6 cannot create them in SQLite.
            Database.SetInitializer<Context>(null);
        }

        public DbSet<Admin> Admins { get; set; }
        public DbSet<Kasa> Kasas { get; set; }
        public DbSet<AracGrubu> AracGrubus { get; set; }
        public DbSet<AracTipi> AracTipis { get; set; }
        public DbSet<CariGrup> CariGrups { get; set; }
        public DbSet<Guzergah> Guzergahs { get; set; }
        public DbSet<Cari> Caris { get; set; }
        public DbSet<Araclar> Araclars { get; set; }
        public DbSet<Seferler> Seferlers { get; set; }
        public DbSet<AracHareket> Arachareketler { get; set; }
        public DbSet<CariHareket> CariHareketler { get; set; }
        public DbSet<KasaHareket> Kasahareketler { get; set; }
        public DbSet<Gelir> Gelirs { get; set; }
        public DbSet<Gider> Giders { get; set; }
        public DbSet<Odeme> Odemes { get; set; }
        public DbSet<Aracmasraf> Aracmasraf { get; set; }
        public DbSet<Yakıt> Yakıts { get; set; }
        public DbSet<YakıtDepo> YakıtDepos { get; set; }
        public DbSet<Depoyakıt> Depoyakıt { get; set; }
        public DbSet<DepoyaYakit> DepoyaYakits { get; set; }
    }
}
