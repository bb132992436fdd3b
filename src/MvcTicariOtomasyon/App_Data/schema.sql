-- Tables and columns as Entity Framework maps Models/Siniflar (EF6 cannot create SQLite tables).

CREATE TABLE "Admins" (
    "Adminid" integer PRIMARY KEY AUTOINCREMENT,
    "Kullaniciadi" nvarchar,
    "İsimSoyisim" nvarchar,
    "PasswordHash" nvarchar,
    "PasswordSalt" nvarchar,
    "Yetki" nvarchar
);
CREATE TABLE "AracGrubus" (
    "AracGrubuid" integer PRIMARY KEY AUTOINCREMENT,
    "AracGrubuname" nvarchar
);
CREATE TABLE "AracHarekets" (
    "AracHareketid" integer PRIMARY KEY AUTOINCREMENT,
    "Aracid" integer NOT NULL,
    "Tarih" datetime NOT NULL,
    "Acıklama" nvarchar,
    "Borc" integer NOT NULL,
    "Alacak" integer NOT NULL,
    "Bakiye" integer NOT NULL,
    "Komisyon" integer NOT NULL,
    "AracNakliyeci" nvarchar,
    "AracGuzergah" nvarchar,
    "seferid" integer NOT NULL,
    "Odemeid" integer NOT NULL
);
CREATE TABLE "AracTipis" (
    "Aractipiid" integer PRIMARY KEY AUTOINCREMENT,
    "Aractipiname" nvarchar
);
CREATE TABLE "Araclars" (
    "Aracid" integer PRIMARY KEY AUTOINCREMENT,
    "Aracplaka" nvarchar,
    "Aracdorseplaka" nvarchar,
    "Marka" nvarchar,
    "Model" nvarchar,
    "Km" integer NOT NULL,
    "sonbakımkm" integer NOT NULL,
    "ruhsat" nvarchar,
    "telefon" nvarchar,
    "SigortaTarihi" datetime,
    "MuayeneTarihi" datetime,
    "KaskoTarihi" datetime,
    "BakımTarihi" datetime,
    "Aractipiid" integer NOT NULL,
    "Aracgrubuid" integer NOT NULL,
    "Cariid" integer NOT NULL,
    "Soforid" integer NOT NULL,
    "Aracborc" integer NOT NULL,
    "Aracalacak" integer NOT NULL,
    "AracBakiye" integer NOT NULL,
    "Aciklama" nvarchar
);
CREATE TABLE "Aracmasrafs" (
    "Aracmasrafid" integer PRIMARY KEY AUTOINCREMENT,
    "Aracid" integer NOT NULL,
    "Seferid" integer NOT NULL,
    "Tarih" datetime NOT NULL,
    "Masraf" nvarchar,
    "Tutar" integer NOT NULL
);
CREATE TABLE "Caris" (
    "Cariid" integer PRIMARY KEY AUTOINCREMENT,
    "Cariad" nvarchar,
    "CariGrupid" integer NOT NULL,
    "CariBorc" integer NOT NULL,
    "CariAlacak" integer NOT NULL,
    "CariBakiye" integer NOT NULL
);
CREATE TABLE "CariGrups" (
    "CariGrupid" integer PRIMARY KEY AUTOINCREMENT,
    "CariGrupName" nvarchar,
    "Carigrup" nvarchar
);
CREATE TABLE "CariHarekets" (
    "CariHareketid" integer PRIMARY KEY AUTOINCREMENT,
    "Cariid" integer NOT NULL,
    "Tarih" datetime NOT NULL,
    "Acıklama" nvarchar,
    "Borc" integer NOT NULL,
    "Alacak" integer NOT NULL,
    "Bakiye" integer NOT NULL,
    "Seferid" integer NOT NULL,
    "Odemeid" integer NOT NULL
);
CREATE TABLE "DepoyaYakits" (
    "Depoyayakitid" integer PRIMARY KEY AUTOINCREMENT,
    "YakıtDepoid" integer NOT NULL,
    "Firmaid" integer NOT NULL,
    "Kasaid" integer NOT NULL,
    "AlınanLT" integer NOT NULL,
    "BirimFiyat" integer NOT NULL,
    "ToplamFiyat" integer NOT NULL,
    "OdenenFiyat" integer NOT NULL,
    "KalanLT" integer NOT NULL,
    "DepoYüzde" integer NOT NULL,
    "Firmaisle" bit NOT NULL
);
CREATE TABLE "Depoyakıt" (
    "Depoyakıtid" integer PRIMARY KEY AUTOINCREMENT,
    "Tarih" datetime NOT NULL,
    "Aracid" integer NOT NULL,
    "Soforid" integer NOT NULL,
    "Yakıtdepoid" integer NOT NULL,
    "İlkkm" integer NOT NULL,
    "Sonkm" integer NOT NULL,
    "Yapılankm" integer NOT NULL,
    "AlinanLt" integer NOT NULL,
    "Birimtutar" decimal NOT NULL,
    "Toplamtutar" integer NOT NULL,
    "Yakıtyüzde" decimal NOT NULL,
    "Arackart" bit NOT NULL
);
CREATE TABLE "Gelirs" (
    "Gelirid" integer PRIMARY KEY AUTOINCREMENT,
    "GelirAciklama" nvarchar,
    "Tutar" integer NOT NULL,
    "kasaid" integer NOT NULL
);
CREATE TABLE "Giders" (
    "Giderid" integer PRIMARY KEY AUTOINCREMENT,
    "GiderAciklama" nvarchar,
    "Tutar" integer NOT NULL,
    "kasaid" integer NOT NULL
);
CREATE TABLE "Guzergahs" (
    "Guzergahid" integer PRIMARY KEY AUTOINCREMENT,
    "Guzergahadı" nvarchar
);
CREATE TABLE "Kasas" (
    "Kasaid" integer PRIMARY KEY AUTOINCREMENT,
    "Kasaadı" nvarchar,
    "Giren" integer NOT NULL,
    "Cikan" integer NOT NULL,
    "Bakiye" integer NOT NULL
);
CREATE TABLE "KasaHarekets" (
    "KasaHareketid" integer PRIMARY KEY AUTOINCREMENT,
    "Kasaid" integer NOT NULL,
    "Tarih" datetime NOT NULL,
    "Acıklama" nvarchar,
    "Giren" integer NOT NULL,
    "Cıkan" integer NOT NULL,
    "Bakiye" integer NOT NULL,
    "Seferid" integer NOT NULL,
    "Odemeid" integer NOT NULL,
    "gelirid" integer NOT NULL,
    "giderid" integer NOT NULL
);
CREATE TABLE "Odemes" (
    "Odemeid" integer PRIMARY KEY AUTOINCREMENT,
    "Tarih" datetime NOT NULL,
    "OdemeTuru" integer NOT NULL,
    "Tutar" integer NOT NULL,
    "Kasaid" integer NOT NULL,
    "Aracid" integer,
    "Cariid" integer
);
CREATE TABLE "Seferlers" (
    "Seferid" integer PRIMARY KEY AUTOINCREMENT,
    "Seferno" nvarchar,
    "Tarih" datetime NOT NULL,
    "Aracid" integer NOT NULL,
    "Soforid" integer NOT NULL,
    "Nakliyeciid" integer NOT NULL,
    "Güzergahid" integer NOT NULL,
    "Cariid" integer NOT NULL,
    "Kasaid" integer NOT NULL,
    "KomisyonluSefer" bit NOT NULL,
    "Carimi" bit NOT NULL,
    "Nakliyefiyat" integer NOT NULL,
    "Aracaödenentutar" integer NOT NULL,
    "Komisyon" integer NOT NULL,
    "NavlunBedel" integer NOT NULL,
    "Alinantutar" integer NOT NULL,
    "FaturaNo" nvarchar,
    "İrsaliyeNo" nvarchar,
    "tonaj" nvarchar,
    "Kargotakipno" nvarchar,
    "Yüklemeyeri" nvarchar,
    "Bosaltmayeri" nvarchar,
    "Teslimevrak" nvarchar,
    "Teslimevrakvaryok" bit NOT NULL,
    "Faturadurum" bit NOT NULL,
    "Aciklama" nvarchar
);
CREATE TABLE "Yakıt" (
    "Yakitid" integer PRIMARY KEY AUTOINCREMENT,
    "Tarih" datetime NOT NULL,
    "Aracid" integer NOT NULL,
    "Soforid" integer NOT NULL,
    "Petrolid" integer NOT NULL,
    "Kasaid" integer NOT NULL,
    "Güzergahid" integer NOT NULL,
    "İlkkm" integer NOT NULL,
    "Sonkm" integer NOT NULL,
    "Yapılankm" integer NOT NULL,
    "AlinanLt" integer NOT NULL,
    "Birimtutar" decimal NOT NULL,
    "Toplamtutar" integer NOT NULL,
    "Odenentutar" integer NOT NULL,
    "Yakıtyüzde" integer NOT NULL,
    "Arackart" bit NOT NULL,
    "Petrolkart" bit NOT NULL
);
CREATE TABLE "YakıtDepo" (
    "Yakitdepoid" integer PRIMARY KEY AUTOINCREMENT,
    "DepoAdi" nvarchar,
    "DepoLT" integer NOT NULL,
    "KalanLT" integer NOT NULL,
    "DepoYüzde" decimal NOT NULL,
    "Tarih" datetime NOT NULL
);

-- The first admin: user admin, password admin123 (PBKDF2 as AdminController.Adminekle hashes it).
INSERT INTO "Admins" ("Kullaniciadi", "İsimSoyisim", "PasswordHash", "PasswordSalt", "Yetki") VALUES ('admin', 'Yönetici', '5JiSjyWxoCT8AA884BFz/NcAgBc=', 'AQIDBAUGBwgJCgsMDQ4PEA==', '1');
