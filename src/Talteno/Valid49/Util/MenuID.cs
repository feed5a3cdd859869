/*
 * Holds the program's menu identifiers as compile-time constants, some only as a long, some only
 * as a string and many as both, and maps string identifiers to display titles. GetTitle builds a
 * new Hashtable on every call, keyed by decimal id strings, and returns the title stored under the
 * requested id, or null when there is none. The optional HttpContext only affects the entries
 * keyed "30301" to "30304", which get either RKA or APBD wording depending on a call into
 * TahapControl. Nothing is kept between calls, so calls can come in any order.
 */
namespace Talteno.Valid49.Util
{
    /// <summary>
    /// The class has only const fields and static methods, so it is used without an instance. A C#
    /// const value is copied into each calling assembly when that assembly is compiled, so changing
    /// a number here only reaches other assemblies after they are rebuilt.
    /// </summary>
    public class MenuID
    {
        /// <summary>
        /// A string and a long constant with the same digits name the same id in two forms.
        /// GetTitle looks ids up as strings, so a long id has to be turned into its decimal text
        /// first: LONG_RESET_USER 104 becomes "104". Neither "104" nor "105" is a key in GetTitle's
        /// table, so both give null.
        /// </summary>
        public const string RESET_USER = "104";
        public const long LONG_RESET_USER = 104;
        public const string RESET_PASSWORD = "105";
        public const long LONG_RESET_PASSWORD = 105;        
        /// <summary>
        /// These two ids exist only as longs and GetTitle's table has no "108" or "107" key, so a
        /// title lookup for either returns null.
        /// </summary>
        public const long LONG_EXPORTIMPORT = 108;
        public const long LONG_EXPORTIMPORT2 = 107;

        //Master
        public const string PENGATURAN_FITUR = "201";
        /// <summary>
        /// GetTitle adds these 2xx string constants as table keys, so changing a value here moves
        /// the title to the new id. The title comes from the table, not from the name:
        /// GetTitle(USER) returns "Renstra" and GetTitle(ACTIVE_USER) returns "Renja". USERSKPD,
        /// USERKEG and BENDKEG (208 to 210) are not added to the table.
        /// </summary>
        public const long LONG_PENGATURAN_FITUR = 201;
        public const string PENGATURAN_KELOMPOK = "202";
        public const long LONG_PENGATURAN_KELOMPOK = 202;
        public const string ATUR_HAK_AKSES_KELOMPOK = "203";
        public const long LONG_ATUR_HAK_AKSES_KELOMPOK = 203;
        public const string USER = "204";
        public const long LONG_USER = 204;
        public const string USERSKPD = "208";
        public const long LONG_USERSKPD = 208;
        public const string USERKEG = "209";
        public const long LONG_USERKEG = 209;
        public const string BENDKEG = "210";
        public const long LONG_BENDKEG = 210;
        public const string ACTIVE_USER = "205";
        public const long LONG_ACTIVE_USER = 205;
        public const string ATUR_WEB_FITUR = "206";
        public const long LONG_ATUR_WEB_FITUR = 206;
        public const string ATUR_WEB_ERROR = "207";
        public const long LONG_ATUR_WEB_ERROR = 207;
        //DatabaseROP
        public const string DATABASE_BARU = "301";
        /// <summary>
        /// None of these 30x ids is a key in GetTitle's table, so their titles come back null.
        /// LONG_DB_BARU, LONG_BACKUP_DB, LONG_RESTORE_DB and LONG_CLEAN_DB further down reuse 301
        /// to 304, and LONG_RKA is also 303. C# rejects two case labels with equal constant values,
        /// so one switch over a long id cannot branch on these names separately.
        /// </summary>
        public const long LONG_DATABASE_BARU = 301;
        public const string BACKUP_EXPORT = "301";
        public const long LONG_BACKUP_EXPORT = 302;
        public const string CEK_INTEGRASI = "304";
        public const long LONG_CEK_INTEGRASI = 304;
        public const long LONG_IMPORT = 303;
        public const string RESTORE = "305";
        public const long LONG_RESTORE = 305;
        public const long LONG_CLEAN = 306;
        //Prasetup
        public const long LONG_TAHAPAN = 401;
        public const long LONG_BULAN = 402;
        public const long LONG_TRIWULAN = 403;
        public const long LONG_TAHUN = 404;
        public const long LONG_ZONA_KODE = 405;
        public const long LONG_KUNCI = 406;
        public const long LONG_PEMDA = 407;
        public const long LONG_SET_WEB = 408;
        public const long LONG_JEN_EXPORTIMPORT = 409;
        //Setup
        public const long LONG_WEBSET_CONTROL = 999;

		/// <summary>
		/// The 102xx reference ids match the literal keys "10201" to "10217" in GetTitle, for
		/// example 10213 gives "Bank". LONG_MLKPSP2DCONTROL (10218) has no key, so its lookup
		/// returns null.
		/// </summary>
		public const long LONG_FUNGSICONTROL = 10201;
        public const long LONG_PROFILCONTROL = 10202;
        public const long LONG_GOLONGANCONTROL = 10203;
        public const long LONG_JKINKEGNCONTROL = 10204;
        public const long LONG_SIFATKEGNCONTROL = 10205;
        public const long LONG_STRUKTURUNIT = 10206;
        public const long LONG_STRUKREKCONTROL = 10207;
        public const long LONG_PUSNORMALCONTROL = 10208;
        public const long LONG_STATTRSCONTROL = 10209;
        public const long LONG_DAFTDOKCONTROL = 10210;
        public const long LONG_DOKSAHCONTROL = 10211;
        public const long LONG_JPERPEKSTIFCONT = 10212;
        public const long LONG_DAFTBANKCONTROL = 10213;
        
        /// <summary>
        /// These values continue the 102xx run and have title keys up to 10217.
        /// </summary>
        public const long LONG_BKBKASCONTROL = 10214;
        public const long LONG_STDHRGCONTROL = 10215;
        public const long LONG_DAFTPH3CONTROL = 10216;
        public const long LONG_JPAJAKCONTROL = 10217;
        public const long LONG_MLKPSP2DCONTROL = 10218;

        /// <summary>
        /// Ids are compared by value, not by their place in the file. LONG_JKELOLACONTROL is 10308
        /// although it is listed between 10302 and 10303. GetTitle has keys 10301 to 10307 but not
        /// 10308.
        /// </summary>
        public const long LONG_JBENDCONTROL = 10301;
        public const long LONG_JDANACONTROL = 10302;
        public const long LONG_JKELOLACONTROL = 10308;
        public const long LONG_JAKASCONTROL = 10303;
        public const long LONG_JTRNLKASCONTROL = 10304;
        public const long LONG_JBKASCONTROL = 10305;
        public const long LONG_JBMCONTROL = 10306;
        public const long LONG_JDSRSKOCONTROL = 10307;
        
        /// <summary>
        /// LONG_REK_ARUS_KAS has the same value 10404 as LONG_MAPPING_ARUS_KAS. Converting it to
        /// "10404" finds the table entry added under MAPPING_ARUS_KAS, "Rekening Arus Kas".
        /// LONG_MATANGBNACONTROL (10409) and LONG_BENDAHARA_KPA (10520) have no title entry.
        /// </summary>
        public const long LONG_MATANGBNACONTROL = 10409;
        public const long LONG_MATANG_DBNRC_CONTROL = 10401;
        public const long LONG_MATANGPPKDCONTROL = 10402;
        public const long LONG_REK_ARUS_KAS = 10404;
        public const long LONG_UNIT_ORGANISASI = 10405;
        public const long LONG_PEGAWAI = 10406;
        public const long LONG_BENDAHARA = 10407;
        public const long LONG_BENDAHARA_KPA = 10520;
        public const long LONG_MPROGKEGIATAN_CONTROL = 10408;

        /// <summary>
        /// LONG_PPTKSKPD is six digits, the digits of LONG_PPKSKPD (10504) followed by 1, and
        /// GetTitle maps "105041" to "PPTK SKPD". LONG_STD_HARGA has the same value 10511 as
        /// LONG_SET_STANDARD_KERJA. A lookup on its text returns "Set Saldo Arus Kas", the entry
        /// added under SET_STANDARD_KERJA.
        /// </summary>
        public const long LONG_URUSANFUNGSI = 10501;
        public const long LONG_URUSANSKPD = 10502;
        public const long LONG_ATASBEND = 10503;
        public const long LONG_KPA = 10521;
        public const long LONG_UNITKERJA = 10522;
        public const long LONG_PPKSKPD = 10504;
        public const long LONG_PPTKSKPD = 105041;
        public const long LONG_DASARHUKUM = 10505;
        public const long LONG_NERACA_BEND = 10506;
        public const long LONG_TTD_DOKUMEN = 10507;
        public const long LONG_TIM_TAPD = 10508;
        public const long LONG_SETSALDO_AKAS = 10509;
        public const long LONG_SET_PENUTUP = 10510;
        public const long LONG_STD_HARGA = 10511;
        public const long LONG_SET_REKLAK = 10513;
        public const long LONG_DASARPEMBIAYAAN = 10515;
        public const long LONG_KELOLAUNIT = 10517;
        public const long LONG_SET_KOROLARI = 10516;

        /// <summary>
        /// TERIMA_DATA_PPAS_STAGGING has no long form. None of the three is a title key, so
        /// GetTitle returns null for each.
        /// </summary>
        public const string TERIMA_DATA_PPAS = "30119";
        public const long LONG_TERIMA_DATA_PPAS = 30119;
        public const string TERIMA_DATA_PPAS_STAGGING = "30120";

        /// <summary>
        /// Neither "10103" nor "10104" is in GetTitle's table.
        /// </summary>
        public const string KIRIM_DATA_SETUP = "10103";
        public const long LONG_KIRIM_DATA_SETUP = 10103;
        public const string TERIMA_DATA_SETUP = "10104";
        public const long LONG_TERIMA_DATA_SETUP = 10104;
        //Mapping
        public const string MAPPING_SAP = "10403";
        /// <summary>
        /// The long form of MAPPING_SAP has a different name but the same 10403. GetTitle keys
        /// MAPPING_SAP to "Rekening LRA", so converting this long to text reaches that title. The
        /// mapping ids 10411 to 10417 below have no title entry.
        /// </summary>
        public const long LONG_MATANGLRACONTROL = 10403;
        public const string MATANGLRA64 = "10415";
        public const long LONG_MATANGLRA64 = 10415;
        public const string MAPPING_LO = "10411";
        public const long LONG_MAPPING_LO = 10411;

        public const string MAPPING_PIUTANG = "10412";
        public const long LONG_MAPPING_PIUTANG = 10412;

        public const string MAPPING_NRC = "10413";
        public const long LONG_MAPPING_NRC = 10413;
        public const string MAPPING_PFK = "10414";
        public const long LONG_MAPPING_PFK = 10414;
        public const string MAPPING_UANGMUKA = "10416";
        public const long LONG_MAPPING_UANGMUKA = 10416;
        public const string MAPPING_KDPBM = "10417";
        public const long LONG_MAPPING_KDPBM = 10417;

        public const string MAPPING_ARUS_KAS = "10404";
        public const long LONG_MAPPING_ARUS_KAS = 10404;

        /// <summary>
        /// SET_STANDARD_KERJA is a key in GetTitle, so changing its digits moves the "Set Saldo
        /// Arus Kas" title with it.
        /// </summary>
        public const string SET_STANDARD_KERJA = "10511";
        public const long LONG_SET_STANDARD_KERJA = 10511;

        //RKA
        public const string RKA = "303";
        public const long LONG_RKA = 303;
        /// <summary>
        /// The draft and final ids share the first five digits 30401 and end in 01 and 02. GetTitle
        /// maps DPA_DRAFT to "Draft" and DPA_FINAL to "Pengesahaan".
        /// </summary>
        public const string DPA_DRAFT = "3040101";
        public const string DPA_FINAL = "3040102";
        public const long LONG_DPA_DRAFT = 3040101;
        public const long LONG_DPA_FINAL = 3040102;

        /// <summary>
        /// GetTitle has entries for both "30402" ("DPA Lanjutan*") and "30403" ("DPA Lanjutan").
        /// The asterisk is part of the returned text.
        /// </summary>
        public const long LONG_PERGESERAN_REK = 30402;
        public const long LONG_DPA_LANJUTAN = 30403;

        /// <summary>
        /// The unit-level DPA ids extend the digits of LONG_DPA_UNITKERJA. 30404 followed by 0101
        /// gives LONG_DPA_UK_DRAFT 304040101, and 30404 followed by 02 gives LONG_PERGESERAN_REK_UK
        /// 3040402. All of these fit in a 32-bit int.
        /// </summary>
        public const long LONG_DPA_UNITKERJA = 30404;
        public const long LONG_DPA_UK_DRAFT = 304040101;
        public const long LONG_DPA_UK_FINAL = 304040102;
        public const long LONG_PERGESERAN_REK_UK = 3040402;
        public const long LONG_KOMPILASI_DPA_UK = 3040403;

        /// <summary>
        /// Only LONG_PROFILUNIT has a title ("30201" gives "Profil"). PAGUSKPD's "30208" is not a
        /// key.
        /// </summary>
        public const long LONG_PROFILUNIT = 30201;
        public const long LONG_PAGUSKPD = 30208;
        public const string PAGUSKPD = "30208";

        /// <summary>
        /// SPD_DRAFT and SPD_FINAL are GetTitle keys, returning "Draft*" and "Pengesahaan*" with
        /// the asterisk included. SPD and REPORT_SPD are not keys, and REPORT_SPD has no long form.
        /// </summary>
        public const string SPD = "30501";
        public const string REPORT_SPD = "35009";
        public const long LONG_SPD = 30501;
        public const string SPD_DRAFT = "3050101";
        public const long LONG_SPD_DRAFT = 3050101;
        public const string SPD_FINAL = "3050102";
        public const long LONG_SPD_FINAL = 3050102;

        /// <summary>
        /// None of the transfer, send and receive ids from here through KIRIM_DATA_DPA is a key in
        /// GetTitle's table.
        /// </summary>
        public const string TRANSFER_RKA = "30104";
        public const long LONG_TRANSFER_RKA = 30104;

        public const string TRANSFER_DPA = "30115";
        public const long LONG_TRANSFER_DPA = 30115;

        public const string TERIMA_DATA_RKA = "30106";
        public const long LONG_TERIMA_DATA_RKA = 30106;

        public const string KIRIM_DATA_RKA = "30105";
        public const long LONG_KIRIM_DATA_RKA = 30105;

        public const string TERIMA_DATA_DPA = "30108";
        public const long LONG_TERIMA_DATA_DPA = 30108;
        public const long LONG_KIRIM_DATA_SPD = 30109;

        public const string KIRIM_DATA_DPA = "30107";
        public const long LONG_KIRIM_DATA_DPA = 30107;

        /// <summary>
        /// The string form is the five-digit 30205, while the two longs add 01 and 02. Converting
        /// LONG_RENC_ANG_KAS_KEGIATAN to text gives "3020501", which does not equal
        /// RENC_ANG_KAS_KEGIATAN.
        /// </summary>
        public const string RENC_ANG_KAS_KEGIATAN = "30205";
        public const long LONG_RENC_ANG_KAS_KEGIATAN = 3020501;
        public const long LONG_RENC_ANG_KAS = 3020502;

        /// <summary>
        /// The unit-level ids 302071 to 302078 are six digits and are not in GetTitle's table.
        /// LONG_TRANSFER_ANGGARAN_SUB (30309) sits among them but falls in the 303xx range.
        /// </summary>
        public const string PROG_DAN_KEGIATAN = "30202";
        public const long LONG_PROG_DAN_KEGIATAN = 30202;
        public const long LONG_PROG_DAN_KEGIATAN_UK = 302071;
        public const long LONG_KINERJA_KEGIATAN_UK = 302072;
        public const long LONG_SUMBER_DANA_KEGIATAN_UK = 302073;
        public const long LONG_RENC_ANG_KAS_KEGIATAN_UK = 302074;
        public const long LONG_ANGGARAN_UK = 302075;
        public const long LONG_TRANSFER_ANGGARAN_SUB = 30309;
        public const long LONG_RENC_ANG_KAS_UK = 302077;
        public const long LONG_ANGGARAN_BTL_UK = 302078;

        /// <summary>
        /// KINERJA_KEGIATAN and SUMBER_DANA_KEGIATAN below are GetTitle keys. The latter's title
        /// has a double space that is returned unchanged. KINERJA_NONKEGIATAN is not a key.
        /// </summary>
        public const string KINERJA_KEGIATAN = "30203";
        public const long LONG_KINERJA_KEGIATAN = 30203;

        public const string KINERJA_NONKEGIATAN = "30206";
        public const long LONG_KINERJA_NONKEGIATAN = 30206;

        public const string SUMBER_DANA_KEGIATAN = "30204";
        public const long LONG_SUMBER_DANA_KEGIATAN = 30204;

        /// <summary>
        /// "35006" is not a key in GetTitle's table.
        /// </summary>
        public const string CETAK_DPA_SKPD = "35006";
        public const long LONG_CETAK_DPA_SKPD = 35006;
        
        /// <summary>
        /// None of the 10525 to 10528 strings, nor JENIS_PRIORITAS, is a title key.
        /// </summary>
        public const string REKENING_KEGIATAN = "10525";
        public const long LONG_REKENING_KEGIATAN = 10525;
        
        public const string URUSAN_REKENING_BTL = "10526";
        public const long LONG_URUSAN_REKENING_BTL = 10526;

        public const string PRIORITAS_KEGIATAN = "10527";
        public const long LONG_PRIORITAS_KEGIATAN = 10527;

        public const string MTGSBDANA = "10528";
        public const long LONG_MTGSBDANA = 10528;

        public const string JENIS_PRIORITAS = "10309";
        public const long LONG_JENIS_PRIORITAS = 10309;
        
        public const long LONG_JENIS_SET = 10310;

        /// <summary>
        /// For 30301 to 30304, GetTitle picks the title prefix from the page argument, RKA or APBD.
        /// 30305 and 30306 get fixed titles: LONG_RKA_PENGELUARAN_PEMBIYAAN (30305) looks up "Tahap
        /// Pengesahan". The 30307 to 30312 ids have no entry.
        /// </summary>
        public const long LONG_RKA_PEND = 30301;
        public const long LONG_RKA_PEND_PPKD = 30311;
        public const long LONG_RKA_BTL = 30302;
        public const long LONG_RKA_BTL_PPKD = 30312;
        public const long LONG_RKA_BL = 30303;
        public const long LONG_RKA_PENERIMAAN_PEMBIYAAN = 30304;
        public const long LONG_RKA_PENGELUARAN_PEMBIYAAN = 30305;
        public const long LONG_RKA_PENERIMAAN_NONANGGARAN = 30307;
        public const long LONG_RKA_PENGELUARAN_NONANGGARAN = 30308;
        public const long LONG_RKA_TAHAPPENGESAHAN = 30306;
        public const long LONG_RKA_RKAPENGESAHAN = 30310;
        public const string RKA_RKAPENGESAHAN = "30310";

        /// <summary>
        /// KONTRAK and ADENDUM are long constants without the LONG_ prefix used elsewhere, so both
        /// naming styles occur for numeric ids.
        /// </summary>
        public const long KONTRAK = 40116;
        public const long ADENDUM = 41106;
        public const long LONG_JURNAL_SP2B_LRA = 50408;
        public const long LONG_JURNAL_SP2B_LO = 50709;

        //Penatausahaan Penerimaan SKPD
        public const string TBP1_DRAFT = "4020101";
        /// <summary>
        /// TBP1 ids are seven digits (4020101/4020102) and TBP2 ids are nine digits
        /// (403090101/403090102). In both, draft ends in 01 and final in 02.
        /// </summary>
        public const long LONG_TBP1_DRAFT = 4020101;
        public const string TBP1_FINAL = "4020102";
        public const long LONG_TBP1_FINAL = 4020102;
        public const string TBP2_DRAFT = "403090101";
        public const long LONG_TBP2_DRAFT = 403090101;
        public const string TBP2_FINAL = "403090102";
        public const long LONG_TBP2_FINAL = 403090102;

        /// <summary>
        /// The unsuffixed TBP ids have 02 in their seventh and eighth digits and the "2" variants
        /// have 01. For example, LONG_TBP_PENDAPATAN is 402010201 and LONG_TBP_PENDAPATAN2 is
        /// 402010101. GetTitle returns "Pendapatan " with a trailing space for both.
        /// </summary>
        public const long LONG_PELIMPAHAN_UP = 4091001;
        public const long LONG_PENGEMBALIAN_PELIMPAHAN_UP = 4030901;
        public const long LONG_PELIMPAHAN_UPBP = 4091003;
        public const long LONG_TBP_PENDAPATAN = 402010201;
        public const long LONG_TBP_PENDAPATAN2 = 402010101;
        public const long LONG_TBP_PENETAPAN = 402010202;
        public const long LONG_TBP_PENETAPAN2 = 402010102;
        public const long LONG_TBP_DIMUKA = 402010203;
        public const long LONG_TBP_DIMUKA2 = 402010103;

        /// <summary>
        /// TBP_PENDAPATAN2 is used as a GetTitle key, so its value must stay distinct from every
        /// other key added there.
        /// </summary>
        public const string TBP_PENDAPATAN2 = "402010101";

        public const long LONG_SKP = 40205;
        public const string SKP = "40205";

        /// <summary>
        /// LONG_TBP_PEMBIYAAN equals LONG_TBP_PENETAPAN (402010202), and LONG_TBP_PEMBIYAAN4 equals
        /// LONG_TBP_PENETAPAN2 (402010102). Equal constants cannot be separate switch cases, and
        /// GetTitle gives "Pembiayaan" for both.
        /// </summary>
        public const long LONG_TBP_PEMBIYAAN = 402010202;
        /// <summary>
        /// Eleven-digit ids such as 40309010104 exceed Int32.MaxValue (2147483647), so they
        /// overflow if narrowed to int and must stay long.
        /// </summary>
        public const long LONG_TBP_PEMBIYAAN2 = 40309010104;
        public const long LONG_TBP_PEMBIYAAN3 = 40309010204;
        public const long LONG_TBP_PEMBIYAAN4 = 402010102;
        /// <summary>
        /// GetTitle maps "40309010101", the value of LONG_TBP_BTLNONGJ2, to "Belanja Tidak Langsung
        /// Gaji" and "40309010102", LONG_TBP_BTLGJ2, to "Belanja Tidak Langsung Non Gaji". Titles
        /// come from the table's keys, not from these names.
        /// </summary>
        public const long LONG_TBP_BTLNONGJ = 40309010201;
        public const long LONG_TBP_BTLNONGJ2 = 40309010101;
        public const long LONG_TBP_BTLGJ = 40309010202;
        public const long LONG_TBP_BTLGJ2 = 40309010102;
        public const long LONG_TBP_BL = 40309010203;
        public const long LONG_TBP_BL2 = 40309010103;

        //STS
        public const string STS1_DRAFT = "4020201";
        /// <summary>
        /// The STS ids follow the TBP layout: seven-digit 402020x and nine-digit 40309020x, with
        /// draft ending 01 and final ending 02.
        /// </summary>
        public const long LONG_STS1_DRAFT = 4020201;
        public const string STS1_FINAL = "4020202";
        public const long LONG_STS1_FINAL = 4020202;
        public const string STS2_DRAFT = "403090201";
        public const long LONG_STS2_DRAFT = 403090201;
        public const string STS2_FINAL = "403090202";
        public const long LONG_STS2_FINAL = 403090202;

        /// <summary>
        /// TRANSFER_ANTAR_REKENING_BUD is a GetTitle key with the title "Transfer".
        /// </summary>
        public const string TRANSFER_ANTAR_REKENING_BUD = "41201";
        public const long LONG_TRANSFER_ANTAR_REKENING_BUD = 41201;

        /// <summary>
        /// The string STS is the first six digits of both values here (402020201 and 402020101), so
        /// it works as a shared leading part of those ids rather than as a full id.
        /// </summary>
        public const long LONG_STS_PENDAPATAN = 402020201;
        public const long LONG_STS_PENDAPATAN2 = 402020101;
		public const string STS = "402020";
		/// <summary>
		/// STS_PPB_BPP is the first eight digits of the BPP STS ids, for example 40309020105.
		/// STS_PPB_BP is the same for the BP ids, for example 41309020105. They differ only in the
		/// second digit, 0 against 1.
		/// </summary>
		public const string STS_PPB_BPP = "40309020";
		public const string STS_PPB_BP = "41309020";
        /// <summary>
        /// The draft and final return ids differ in the ninth digit, 1 against 2, as 40309020105
        /// and 40309020205 show. The final has a string form, and GetTitle keys it to "Pendapatan".
        /// </summary>
        public const long LONG_STS_PENGEMBALIAN_UP_BPP_DRAFT = 40309020105;
        public const long LONG_STS_PENGEMBALIAN_UP_BPP_FINAL = 40309020205;
        public const string STS_PENGEMBALIAN_UP_BPP_FINAL = "40309020205";

        public const long LONG_STS_PENGEMBALIAN_UP_BP_DRAFT = 41309020105;
        public const long LONG_STS_PENGEMBALIAN_UP_BP_FINAL = 41309020205;
        public const string STS_PENGEMBALIAN_UP_BP_FINAL = "41309020205";

        /// <summary>
        /// These ids end in 01 to 04 after a 4020201 or 4020202 stem. GetTitle has titles for
        /// "402020101", "402020102", "402020201" and "402020202", but not for the 03 and 04
        /// endings.
        /// </summary>
        public const long LONG_STS_PENERIMAAN_PEMBIYAAN = 402020102;
        public const long LONG_STS_PENERIMAAN_PEMBIYAAN2 = 402020202;
        public const long LONG_STS_PENERIMAAN_NONANGGARAN = 402020103;
        public const long LONG_STS_PENETAPAN = 402020104;
        public const long LONG_STS_PENETAPAN2 = 402020204;
        public const long LONG_STS_PENERIMAAN_NONANGGARAN2 = 402020203;
        public const long LONG_STS_PENGEMBALIAN_PEMBIYAAN_BP_DRAFT = 41309020104;
        public const long LONG_STS_PENGEMBALIAN_PEMBIYAAN_BP_FINAL = 41309020204;

        /// <summary>
        /// LONG_STSBTL_NONGAJI_* are seven digits (404010x/404020x). The BP and BPP variants are
        /// eleven digits and must stay long.
        /// </summary>
        public const long LONG_STSBTL_NONGAJI_DRAFT = 4040102;
        public const long LONG_STSBTL_NONGAJI_FINAL = 4040202;
        public const long LONG_STSBTL_BP_NONGAJI_DRAFT = 41309020101;
        public const long LONG_STSBTL_BP_NONGAJI_FINAL = 41309020201;
        public const long LONG_STSBTL_BPP_GAJI_DRAFT = 40309020102;
        public const long LONG_STSBTL_BPP_GAJI_FINAL = 40309020202;
        public const long LONG_STSBTL_BP_GAJI_DRAFT = 41309020102;
        public const long LONG_STSBTL_BP_GAJI_FINAL = 41309020202;
        /// <summary>
        /// The previous-year UP return ids end in 06, after the 05 used by the UP return ids above.
        /// </summary>
        public const long LONG_STSUP_THNLALU = 40309020106;
        public const long LONG_STSUP_THNLALU2 = 40309020206;

        /// <summary>
        /// The eleven-digit BPP and BP finals have string forms for callers that need text ids.
        /// Neither is in GetTitle's table.
        /// </summary>
        public const long LONG_STSBL_DRAFT = 4040104;
        public const long LONG_STSBL_FINAL = 4040204;
        public const long LONG_STSBL_BPP_DRAFT = 40309020103;
        public const long LONG_STSBL_BPP_FINAL = 40309020203;
        public const string STSBL_BPP_FINAL = "40309020203";
        public const long LONG_STSBL_BP_DRAFT = 41309020103;
        public const long LONG_STSBL_BP_FINAL = 41309020203;
        public const string STSBL_BP_FINAL = "41309020203";

        //Buku Pembantu rekening BLUD
        public const long LONG_BUKUPENERIMAAN_SETORAN = 40204;       
        //Buku Bank
        public const long LONG_BKU_BUD = 40404;
        /// <summary>
        /// BKU_BUD is a GetTitle key with the title "BKU". LONG_BKU_BUD holds the same digits as a
        /// number.
        /// </summary>
        public const string BKU_BUD = "40404";
        //SKPD
        public const long LONG_PENGELUARANKAS_CONT = 5040501;
        /// <summary>
        /// The literal keys "5040501" to "5040504" in GetTitle match these four values, giving
        /// "Pengeluaran Kas", "Penerimaan Kas", "Pertanggungjawaban Kas" and "Memorial/Umum".
        /// LONG_MEMORIAL_CONT's "50404" gives "Memorial".
        /// </summary>
        public const long LONG_PENERIMAANKAS_CONT = 5040502;
        public const long LONG_SPJ_CONT = 5040503;
        public const long LONG_MEMORIALUMUM = 5040504;
        public const long LONG_MEMORIAL_CONT = 50404;

        public const long LONG_JUR_BUD_SP2D = 50503;
        public const long LONG_JUR_MEMORIAL = 50301;
        /// <summary>
        /// JUR_MEMORIAL is a GetTitle key with the title "Memorial".
        /// </summary>
        public const string JUR_MEMORIAL = "50301";

        public const long LONG_JUR_ANGGARAN = 50306;
        public const string JUR_ANGGARAN = "50306";

        /// <summary>
        /// The four closing-journal ids are 50307 followed by 01 to 04. None is a title key.
        /// </summary>
        public const long LONG_JUR_PENUTUP1 = 5030701;
        public const string JUR_PENUTUP1 = "5030701";
        public const long LONG_JUR_PENUTUP2 = 5030702;
        public const string JUR_PENUTUP2 = "5030702";
        public const long LONG_JUR_PENUTUP3 = 5030703;
        public const string JUR_PENUTUP3 = "5030703";
        public const long LONG_JUR_PENUTUP4 = 5030704;
        public const string JUR_PENUTUP4 = "5030704";

        /// <summary>
        /// JUR_ELIMINASI (50308) and JURNAL_ELIMINASI (50504) are different values, and only the
        /// latter is a GetTitle key, returning "Eliminasi".
        /// </summary>
        public const long LONG_JUR_ELIMINASI = 50308;
        public const string JUR_ELIMINASI = "50308";

        /// <summary>
        /// JUR_KOROLARI is the five-digit stem and the four longs add 01 to 04. GetTitle titles
        /// each long's text, for example "5030201" gives "Pengeluaran Kas".
        /// </summary>
        public const string JUR_KOROLARI = "50302";
        public const long LONG_JUR_KOROLARI_KELUAR = 5030201;
        public const long LONG_JUR_KOROLARI_TERIMA = 5030202;
        public const long LONG_JUR_KOROLARI_SPJ = 5030203;
        public const long LONG_JUR_KOROLARI_BM = 5030204;

        /// <summary>
        /// "50501" and "50502" are GetTitle keys, with the titles "STS" and "Transfer Antar Bank".
        /// </summary>
        public const long LONG_JUR_BUD_SETORAN = 50501;
        public const long LONG_JURKONS_TRANSFER_ANTAR_BANK = 50502;

        /// <summary>
        /// LONG_JURNAL_SP2D_UNIT and LONG_JURNAL_PENGEMBALIAN further down are both 50407, so
        /// GetTitle returns "SP2D Unit" for either. JUR_BELANJA_UP is the key whose title is "SPJ".
        /// </summary>
        public const long LONG_JURNAL_PENDAPATAN_SKPD = 50401;
        public const long LONG_JURNAL_SP2D_SKPD = 50402;
        public const long LONG_JURNAL_BELANJA_UP_SKPD = 50403;
        public const string JUR_BELANJA_UP = "50403";
        public const long LONG_JURNAL_BELANJA_UP_BTL_SKPD = 50406;
        public const long LONG_JURNAL_SP2D_UNIT = 50407;

        public const long LONG_JURNAL_REALISASI_INV = 50803;

        public const long LONG_MEMORIAL_CONT_64 = 50805;
        public const long LONG_JURNAL_PENGEMBALIAN_64 = 50806;

        /// <summary>
        /// These 507xx ids have no entries in GetTitle's table.
        /// </summary>
        public const long LONG_JURNAL_PENDAPATAN_LO = 50701;
        public const long LONG_JURNAL_SP2D_LO = 50702;
        public const long LONG_JURNAL_UP_LO = 50703;
        public const string JURNAL_UP_LO = "50703";
        public const long LONG_JURNAL_UP_BTL_LO = 50704;
        public const long LONG_JURNAL_MEMORIAL_LO = 50705;
        public const long LONG_JURNAL_PENGEMBALIAN = 50407;
        public const long LONG_JURNAL_PENGEMBALIAN_LO = 50707;
        public const long LONG_JURNAL_BAST_LO = 50708;

        //SPJ NEW (Penatausahaan Pengeluaran SKPD)
        public const long LONG_JURNAL_PENGELUARAN_LO = 5070601;
        /// <summary>
        /// The seven-digit LO ids add 01 to 04 to 50706.
        /// </summary>
        public const long LONG_JURNAL_PENERIMAAN_LO = 5070602;
        public const long LONG_JURNAL_SPJ_LO = 5070603;
        public const long LONG_JURNAL_UMUM_LO = 5070604;
        /// <summary>
        /// The 508xx ids here are numeric only and have no title entries.
        /// </summary>
        public const long LONG_INTG_PIUTANG = 50801;
        public const long LONG_INTG_BLUD = 50802;
        public const long LONG_INTG_PENYUSUTAN = 50804;

        //Penatausahaan Pengeluaran SKPD
        //Penerbitan SPM
        public const string _UP = "06";
        /// <summary>
        /// The two-digit strings are suffixes that match the last two digits of the SPP and SPM ids
        /// below. For example, SPP_DRAFT_BPP "40501" followed by _UP "06" gives "4050106", the
        /// value of LONG_SPP_UP_DRAFT_BPP, and "41501" followed by "07" gives
        /// LONG_SPP_BL_GU_DRAFT_BP 4150107.
        /// </summary>
        public const string _GU_BL = "07";
        public const string _GU_BTL = "08";
        public const string _GU_BTL2 = "10";
        public const string _LS = "04";
        /// <summary>
        /// LONG_SKUP and LONG_SKPPKD are five-digit ids with no title entry.
        /// </summary>
        public const long LONG_SKUP = 41310;
        public const long LONG_SKPPKD = 41312;

        /// <summary>
        /// These stems mark draft or final and BPP or BP: 405 against 415 sets BPP or BP, and 01
        /// against 02 sets draft or final. For example, stem "40502" followed by suffix "06" is
        /// LONG_SPP_UP_FINAL_BPP 4050206.
        /// </summary>
        public const string SPP_DRAFT_BPP = "40501";
        public const string SPP_DRAFT_BP = "41501";
        public const string SPP_FINAL_BPP = "40502";
        public const string SPP_FINAL_BP = "41502";
		public const long LONG_SPP_UP_DRAFT_BPP = 4050106;
		public const long LONG_SPP_UP_FINAL_BPP = 4050206;
		public const long LONG_SPP_UP_DRAFT_BP = 4150106;
		public const long LONG_SPP_UP_FINAL_BP = 4150206;
		public const long LONG_SPP_BL_GU_DRAFT_BPP = 4050107;
		public const long LONG_SPP_BL_GU_FINAL_BPP = 4050207;
		public const long LONG_SPP_BL_GU_DRAFT_BP = 4150107;
		public const long LONG_SPP_BL_GU_FINAL_BP = 4150207;
		public const long LONG_SPP_BTL_GU_DRAFT_BPP = 4050108;
		public const long LONG_SPP_BTL_GU_FINAL_BPP = 4050208;
		public const long LONG_SPP_BTL_GU_DRAFT_BP = 4150108;
		public const long LONG_SPP_BTL_GU_FINAL_BP = 4150208;
		public const long LONG_SPP_BTLNON_GAJI_BP_DRAFT = 4150102;
		public const long LONG_SPP_BTLNON_GAJI_BP_FINAL = 4150202;
		public const long LONG_SPP_BTL_GAJI_DRAFT_BPP = 4050103;
		public const long LONG_SPP_BTL_GAJI_FINAL_BPP = 4050203;
		public const long LONG_SPP_BTL_GAJI_DRAFT_BP = 4150103;
		public const long LONG_SPP_BTL_GAJI_FINAL_BP = 4150203;
		public const long LONG_SPP_BL_DRAFT_BPP = 4050104;
		public const long LONG_SPP_BL_FINAL_BPP = 4050204;
		public const long LONG_SPP_BL_DRAFT_BP = 4150104;
        public const long LONG_SPP_BL_FINAL_BP = 4150204;
        /// <summary>
        /// The multi ids use the 40501/40502 stems with suffix 10, the same digits as _GU_BTL2.
        /// Their string forms let text-based checks reach them.
        /// </summary>
        public const long LONG_SPP_BLMULTI_DRAFT_BP = 4050110;
        public const long LONG_SPP_BLMULTI_FINAL_BP = 4050210;
        public const string SPP_BLMULTI_DRAFT_BP = "4050110";
        public const string SPP_BLMULTI_FINAL_BP = "4050210";
		public const long LONG_SPP_PEMBIYAAN_BP_DRAFT = 4150105;
		public const long LONG_SPP_PEMBIYAAN_BP_FINAL = 4150205;
		public const long LONG_SPP_PENDAPATAN_DRAFT = 4050101;
        public const long LONG_SPP_PENDAPATAN_FINAL = 4050201;

        /// <summary>
        /// The multi SPM ids follow the SPP multi ids, with 406 in place of 405.
        /// </summary>
        public const long LONG_SPM_MULTI_DRAFT_BP = 4060110;
        public const long LONG_SPM_MULTI_FINAL_BP = 4060210;
        public const string SPM_MULTI_DRAFT_BP = "4060110";
        public const string SPM_MULTI_FINAL_BP = "4060210";

        /// <summary>
        /// The five-digit SPM stems match the string constants SPM_BPP_DRAFT, SPM_BPP_FINAL,
        /// SPM_BP_DRAFT and SPM_BP_FINAL below. Adding a two-digit suffix gives the full ids, for
        /// example 41601 followed by 06 is LONG_SPM_BP_UP_DRAFT 4160106.
        /// </summary>
        public const long LONG_SPM_DRAFT = 40601;
        public const long LONG_SPM_FINAL = 40602;
        public const long LONG_SPM_DRAFT2 = 41601;
        public const long LONG_SPM_FINAL2 = 41602;

        /// <summary>
        /// SP2D drafts start 41001 and finals 41002. The seven-digit SP2D ids further down add a
        /// two-digit suffix, as in LONG_SP2D_UP2 4100106 and LONG_SP2D_UP 4100206.
        /// </summary>
        public const long LONG_SP2D_DRAFT = 41001;
        public const long LONG_SP2D_FINAL = 41002;

        /// <summary>
        /// LONG_SPJ_DRAFT is four digits, and its text equals SPJ_BPP_DRAFT "4140".
        /// </summary>
        public const long LONG_SPJ_DRAFT = 4140;

        public const string SPM_BPP_DRAFT = "40601";
        public const string SPM_BP_DRAFT = "41601";
        public const string SPM_BPP_FINAL = "40602";
        public const string SPM_BP_FINAL = "41602";
        public const string SP2D_DRAFT = "41001";
        public const string SP2D_FINAL = "41002";
        public const string SPJ_BPP_DRAFT = "4140";
        /// <summary>
        /// SPJ_BPP_FINAL "5020" equals the text of LONG_SPJ_FINAL further down. BP SPJ ids are
        /// seven digits under 41308.
        /// </summary>
        public const string SPJ_BPP_FINAL = "5020";
        public const string SPJ_BP_DRAFT = "4130801";
        public const string SPJ_BP_FINAL = "4130802";

        /// <summary>
        /// Only TERIMA_DATA_SPD has a string form here, and none of these ids is a GetTitle key.
        /// </summary>
        public const string TERIMA_DATA_SPD = "40104";
        public const long LONG_TERIMA_DATA_SPD = 40104;
        public const long LONG_KIRIM_DATA_SPMSP2D = 40105;
        public const long LONG_TERIMA_DATA_SP2D = 40106;
        
        /// <summary>
        /// LONG_SPM_PENDAPATAN (4060201) and LONG_SPM_PENDAPATAN4 (4060101) use the BPP stems. The
        /// 2 and 3 variants use the BP stems 41601 and 41602.
        /// </summary>
        public const long LONG_SPM_PENDAPATAN = 4060201;
		public const long LONG_SPM_PENDAPATAN2 = 4160101;
		public const long LONG_SPM_PENDAPATAN3 = 4160201;
		public const long LONG_SPM_PENDAPATAN4 = 4060101;
		public const long LONG_SPM_BP_BTLNON_GAJI_DRAFT = 4160102;
		public const long LONG_SPM_BP_BTLNON_GAJI_FINAL = 4160202;
		public const long LONG_SPM_BP_BTL_GAJI_DRAFT = 4160103;
		public const long LONG_SPM_BP_BTL_GAJI_FINAL = 4160203;
		public const long LONG_SPM_BP_BL_DRAFT = 4160104;
		public const long LONG_SPM_BP_BL_FINAL = 4160204;
		public const long LONG_SPM_BP_GU_DRAFT = 4160107;
		public const long LONG_SPM_BP_GU_FINAL = 4160207;
		public const long LONG_SPM_BTL_GU_DRAFT = 4160108;
		public const long LONG_SPM_BTL_GU_FINAL = 4160208;
		public const long LONG_PENGEMBALIAN_PENERIMAAN_PEMBIYAAN_DRAFT = 4160105;
		public const long LONG_PENGEMBALIAN_PENERIMAAN_PEMBIYAAN_FINAL = 4160205;
        public const long LONG_SPM_BP_PEMBIYAAN_DRAFT = 4160109;
        public const long LONG_SPM_BP_PEMBIYAAN_FINAL = 4160209;

        /// <summary>
        /// LONG_SPM_IDBILLING is six digits, and GetTitle maps "413021" to "SPM ID Billing".
        /// </summary>
        public const long LONG_SPM_IDBILLING = 413021;

        public const long LONG_SPM_BP_UP_DRAFT = 4160106;
        public const long LONG_SPM_BP_UP_FINAL = 4160206;

        //BPK
        public const string BPK_BPP_DRAFT = "40701";
        /// <summary>
        /// The BPK draft ids add 02 or 03 to the stems 40701 and 41701. GetTitle maps "4070102",
        /// LONG_BPK_BTL_BPP_DRAFT, to "Belanja Tidak Langsung".
        /// </summary>
        public const string BPK_BP_DRAFT = "41701";
        public const long LONG_BPK_BTL_BPP_DRAFT = 4070102;
        public const long LONG_BPK_BL_BPP_DRAFT = 4070103;
        public const long LONG_BPK_BTL_BP_DRAFT = 4170102;
        public const long LONG_BPK_BL_BP_DRAFT = 4170103;

        //BPK Koreksi Setelah BPK FINAL BP
        public const long LONG_BPK_KOREKSI = 4130901;
        /// <summary>
        /// BPK_KOREKSI and LONG_BPK_KOREKSI hold the same 4130901, and neither is a title key.
        /// </summary>
        public const string BPK_KOREKSI = "4130901";

        /// <summary>
        /// In each pair here the unsuffixed id uses the final stem 41002 and the "2" variant uses
        /// the draft stem 41001. For example, LONG_SP2D_PENDAPATAN is 4100201 and
        /// LONG_SP2D_PENDAPATAN2 is 4100101.
        /// </summary>
        public const long LONG_SP2D_PENDAPATAN = 4100201;
        public const long LONG_SP2D_PENDAPATAN2 = 4100101;
        public const long LONG_SP2D_PENERIMAAN_PEMBIAYAAN = 4100108;
        public const long LONG_SP2D_PENERIMAAN_PEMBIAYAAN2 = 4100208;
        public const long LONG_SP2D_BTL_NONGAJI = 4100202;
        public const long LONG_SP2D_BTL_NONGAJI2 = 4100102;
        public const long LONG_SP2D_BTL_GJ = 4100203;
        public const long LONG_SP2D_BTL_GJ2 = 4100103;
        public const long LONG_SP2D_GU_DRAFT = 4100107;
        public const long LONG_SP2D_GU_FINAL = 4100207;
		/// <summary>
		/// These suffixes (10 and 12) share the 41001/41002 stems with the SP2B id 4100111 below.
		/// </summary>
		public const long LONG_SP2DPPKD_GU_DRAFT = 4100110;
        public const string SP2DPPKD_GU_DRAFT = "4100110";
		public const long LONG_SP2DPPKD_GU_FINAL = 4100210;
        public const string SP2DPPKD_GU_FINAL = "4100210";
		public const long LONG_SP2D_MULTI_DRAFT = 4100112;
        public const string SP2D_MULTI_DRAFT = "4100112";
		public const long LONG_SP2D_MULTI_FINAL = 4100212;
        public const string SP2D_MULTI_FINAL = "4100212";
		public const long LONG_SP2D_BL = 4100204;
        public const long LONG_SP2D_BL2 = 4100104;
        public const long LONG_SP2D_PEMBIAYAAN = 4100205;
        public const long LONG_SP2D_PEMBIAYAAN2 = 4100105;
        public const long LONG_SP2D_NONANGGARAN = 4100209;
        public const long LONG_SP2D_NONANGGARAN2 = 4100109;
        public const long LONG_SP2D_UP = 4100206;
        public const long LONG_SP2D_UP2 = 4100106;

        /// <summary>
        /// SP2D_NTPN is a long without the LONG_ prefix. GetTitle only has "41101", titled "Daftar
        /// Penguji".
        /// </summary>
        public const long LONG_DAFTAR_PENGUJI = 41101;
        public const long LONG_LKP_DOKUMEN = 41102;
        public const string KIRIM_DAFTUJI = "41104";
        public const long SP2D_NTPN = 41105;
        public const long LONG_KIRIM_DAFTUJI = 41104;

        /// <summary>
        /// BPP SPJ drafts are five digits under 414 and their finals move to 502. BP SPJ ids are
        /// nine digits under 41308, with 01 for draft and 02 for final in the sixth and seventh
        /// digits.
        /// </summary>
        public const long LONG_SPJ_BTL_BPP_DRAFT = 41402;
        public const long LONG_SPJ_BTL_BPP_FINAL = 50202;
        public const long LONG_SPJ_BTL_BP_DRAFT = 413080101;
        public const long LONG_SPJ_BTL_BP_FINAL = 413080201;
        public const long LONG_SPJ_BL_BPP_DRAFT = 41403;
        public const long LONG_SPJ_BL_BPP_FINAL = 50203;
        public const long LONG_SPJ_BL_BP_DRAFT = 413080102;
        public const string SPJ_BL_BP_DRAFT = "413080102";
        public const long LONG_SPJ_BL_BP_FINAL = 413080202;
        public const long LONG_SPJ_KOR_BP_DRAFT = 413080103;
        public const long LONG_SPJ_KOR_BP_FINAL = 413080203;
        public const long LONG_SPJ_JKN = 413080301;

        /// <summary>
        /// The balance ids are seven digits. GetTitle's "50601" key ("Saldo Neraca") has no
        /// constant here, and LONG_SALDONERACA is 5060101.
        /// </summary>
        public const long LONG_SALDONERACA = 5060101;
        public const long LONG_SALDAWAL_PENDAPATAN = 5060102;
        public const long LONG_SALDAWAL_BELANJA = 5060103;
        public const long LONG_SALDAWAL_PEMBIAYAAN = 5060104;
        public const long LONG_LOLALU_PENDAPATN = 5060701;
        public const long LONG_LOLALU_BELANJA = 5060702;
        public const long LONG_SALLALU = 5060105;
        public const long LONG_SALDOAK_PEND = 5061101;
        public const long LONG_SALDOAK_BELANJA = 5061102;
        public const long LONG_SALDOAK_PEMBY = 5061103;

        /// <summary>
        /// GetTitle maps "50602", LONG_SALDOARUSKAS, to "Saldo Arus Kas".
        /// </summary>
        public const long LONG_SALDOARUSKAS = 50602;
        public const long LONG_PROGNOSIS = 50603;
        public const long LONG_CALK = 50604;
        public const long LONG_LAPORSAH = 50605;

        public const string JURNAL_ELIMINASI = "50504";
        public const long LONG_JURNAL_ELIMINASI = 50504;

        //Penatausahaan SKPD
        public const long LONG_SPJ_FINAL = 5020;
        /// <summary>
        /// SPJ_VALID and LONG_SPJ_VALID hold the same 5040 as text and as a number.
        /// </summary>
        public const string SPJ_VALID = "5040";
        public const long LONG_SPJ_VALID = 5040;
        /// <summary>
        /// GetTitle titles "40801" as "Simpanan/Bank" and "40802" as "Panjar". The BP counterparts
        /// 41801 and 41802 have no entry.
        /// </summary>
        public const long LONG_BKK_BANK_BPP = 40801;
        public const long LONG_BKK_BANK_BP = 41801;
        public const long LONG_BKK_PANJAR_BPP = 40802;
        public const long LONG_BKK_PANJAR_BP = 41802;
        public const long LONG_BKK_PAJAK_BPP_35 = 4030601;
        public const long LONG_BKK_PAJAK_BPP_36 = 4030602;
        public const long LONG_BKK_PAJAK_BP_35 = 4130601;
        public const long LONG_BKK_PAJAK_BP_36 = 4130602;

        /// <summary>
        /// BKU_BEND_BPP is a GetTitle key, and GetTitle(BKU_BEND_BPP) returns "SPP Pengajuan". The
        /// BP and unit-level BKU ids have no title.
        /// </summary>
        public const long LONG_BKU_BEND_BPP = 40901;
        public const string BKU_BEND_BPP = "40901";
        public const long LONG_BKU_BEND_BP = 41901;
        public const string BKU_BEND_BP = "41901";
        public const long LONG_BKU_BEND_KEG = 41902;

        /// <summary>
        /// LONG_BERITA_ACARA and BERITA_ACARA hold 41103 in both forms. LONG_BERITA_ACARA_MODAL is
        /// numeric only.
        /// </summary>
        public const long LONG_BERITA_ACARA = 41103;
        public const long LONG_BERITA_ACARA_MODAL = 41107;
        public const string BERITA_ACARA = "41103";

        public const long LONG_BU = 41108;

        //Implementasi BOS
        public const long LONG_DB_BARU = 301;
        /// <summary>
        /// These four repeat values already used: 302 by LONG_BACKUP_EXPORT, 303 by LONG_IMPORT and
        /// LONG_RKA, and 304 by LONG_CEK_INTEGRASI.
        /// </summary>
        public const long LONG_BACKUP_DB = 302;
        public const long LONG_RESTORE_DB = 303;
        public const long LONG_CLEAN_DB = 304;

        /// <summary>
        /// SP3B ids sit in the nine-digit BP SPJ range with ending 04.
        /// </summary>
        public const long LONG_SP3B_DRAFT = 413080104;
        public const string SP3B_DRAFT = "413080104";
        public const long LONG_SP3B_FINAL = 413080204;
        public const string SP3B_FINAL = "413080204";

        //Menu SP2B
        public const string SP2B = "4100111";
        /// <summary>
        /// SP2B is seven digits, and its draft and final below are SP2B's digits followed by 01 and
        /// 02.
        /// </summary>
        public const long LONG_SP2B = 4100111;

        /// <summary>
        /// As an example, "4100111" followed by "01" gives SP2B_DRAFT "410011101". Neither SP2B id
        /// is a key in GetTitle's table.
        /// </summary>
        public const long LONG_SP2B_DRAFT = 410011101;
        public const string SP2B_DRAFT = "410011101";
        public const long LONG_SP2B_FINAL = 410011102;
        public const string SP2B_FINAL = "410011102";

        public static string GetTitle(string id)
        {
            // Passing null for the page always gives the RKA wording for ids 30301 to 30304,
            // because of the null check in the branch below.
            return GetTitle(id, null);
        }

        /// <summary>
        /// Digunakan untuk mengambil nama dari menu
        /// dalam id pemanggilan 
        /// sehingga HANYA mengembalikan Judul Form saja
        /// dan tergantung parameter form apa yg dipanggil
        /// </summary>
        public static string GetTitle(string id, System.Web.HttpContext page)
        {
            // The table is created and filled again on every call and dropped afterwards, so no
            // title data is shared between calls or threads.
            System.Collections.Hashtable list = new System.Collections.Hashtable();
            // Hashtable.Add throws ArgumentException when a key is already present. Any new key
            // must differ from every key added below, including those supplied through constants,
            // or every call to GetTitle will throw.
            list.Add(PENGATURAN_FITUR, "Fitur");
            list.Add(PENGATURAN_KELOMPOK, "Group");
            list.Add(ATUR_HAK_AKSES_KELOMPOK, "Hak Akses Group");
            list.Add(USER, "Renstra");
            list.Add(ACTIVE_USER, "Renja");
            list.Add(ATUR_WEB_FITUR, "PPAS");
            list.Add(ATUR_WEB_ERROR, "Web Error");
            // From here the keys are mostly string literals not tied to the constants above, so
            // changing a constant's value does not move these titles.
            list.Add("401", "Tahap");
            list.Add("402", "Penatausahaan Penerimaan SKPD");
            list.Add("403", "Penatausahaan Pengeluaran SKPD");
            list.Add("404", "Penatausahaan Pengeluaran SKPKD");
            list.Add("405", "Pengeluaran SKPKD");
            list.Add("406", "SPM");
            list.Add("407", "BPK");
            list.Add("408", "Buku Kas Khusus");
            list.Add("10201", "Fungsi");
            list.Add("10202", "Profil");
            list.Add("10203", "Golongan");
            list.Add("10204", "Indikator Kinerja");
            list.Add("10205", "Sifat Kegiatan");
            list.Add("10206", "Struktur Unit");
            list.Add("10207", "Struktur Rekening");
            list.Add("10208", "Normal Rekening");
            list.Add("10209", "Status Transaksi");
            list.Add("10210", "Dokumen");
            list.Add("10211", "Dokumen pengesahan");
            list.Add("10212", "Perspektif");
            list.Add("10213", "Bank");
            list.Add("10214", "Rekening Kas Daerah");
            list.Add("10215", "Standar Satuan Harga");
            list.Add("10216", "Rekanan");
            list.Add("10217", "Pajak");
            list.Add("10301", "Bendahara");
            list.Add("10302", "Dana");
            list.Add("10303", "Saldo Arus Kas");
            list.Add("10304", "Transaksi");
            list.Add("10305", "Bukti Kas");
            list.Add("10306", "Bukti Memorial");
            list.Add("10307", "Dasar SPD*");
            list.Add("10401", "Rekening");
            list.Add("10402", "Rekening PPKD");
            list.Add(MAPPING_SAP, "Rekening LRA");
            list.Add(MAPPING_ARUS_KAS, "Rekening Arus Kas");
            list.Add("10405", "Unit Organisasi");
            list.Add("10406", "Pegawai");
            list.Add("10407", "Bendahara");
            list.Add("10408", "Program Kegiatan");
            list.Add("10501", "Urusan Fungsi");
            list.Add("10502", "Urusan SKPD");
            list.Add("10503", "Atasan SKPD");
            list.Add("10504", "PPK SKPD");
            list.Add("105041", "PPTK SKPD");
            list.Add("10505", "Dasar Hukum");
            list.Add("10506", "Neraca Bendahara");
            list.Add("10507", "Penandatangan Dokumen");
            list.Add("10508", "Tim TAPD");
            list.Add("10509", "Set Rekonsiliasi");
            list.Add("10510", "Set Korolari");
            list.Add(SET_STANDARD_KERJA, "Set Saldo Arus Kas");
            list.Add("10515", "Dasar Pembiayaan");
            list.Add("10602", "Manual Aplikasi*");

            list.Add("30201", "Profil");
            list.Add(PROG_DAN_KEGIATAN, "Program dan Kegiatan");
            list.Add(KINERJA_KEGIATAN, "Kinerja Kegiatan");
            list.Add(SUMBER_DANA_KEGIATAN, "Sumber Dana  Kegiatan");
            // The || stops at page == null, so TahapControl is only called with a real context.
            // Only a non-null page for which IsTahapanGanjil returns false gives the APBD wording.
            if (page == null || Talteno.Valid49.BO.TahapControl.IsTahapanGanjil(page))
            {
                // Exactly one of these two groups of four keys is added, so "30301" to "30304"
                // never collide.
                list.Add("30301", "RKA Pendapatan");
                list.Add("30302", "RKA Belanja Tidak Langsung");
                list.Add("30303", "RKA Belanja Langsung");
                list.Add("30304", "RKA Pembiayaan");
            }
            else
            {
                list.Add("30301", "APBD Pendapatan");
                list.Add("30302", "APBD Belanja Tidak Langsung");
                list.Add("30303", "APBD Belanja Langsung");
                list.Add("30304", "APBD Pembiayaan");
            }
            // "30305" and "30306" have nearly identical titles that differ only in spelling. Each
            // is returned as written.
            list.Add("30305", "Tahap Pengesahan");
            list.Add("30306", "Tahap Pengesahaan");
            list.Add("30402", "DPA Lanjutan*");
            list.Add("30403", "DPA Lanjutan");

            // Trailing asterisks, here and in other titles, are part of the stored text and reach
            // the caller unchanged.
            list.Add("30601", "Adobe Acrobat Reader*");
            list.Add("30602", "Manual Aplikasi*");
            list.Add("40204", "Buku Penerimaan & Penyetoran");
            list.Add("40801", "Simpanan/Bank");
            list.Add("413021", "SPM ID Billing");
            list.Add("40802", "Panjar");
            list.Add(BKU_BEND_BPP, "SPP Pengajuan");
            list.Add("41101", "Daftar Penguji");
            list.Add(TRANSFER_ANTAR_REKENING_BUD, "Transfer");
            list.Add(BKU_BUD, "BKU");
            list.Add(JUR_MEMORIAL, "Memorial");
            list.Add("50401", "STS");
            list.Add("50402", "SP2D");
            list.Add(JUR_BELANJA_UP, "SPJ");
            list.Add("50404", "Memorial");
            list.Add("50407", "SP2D Unit");
            list.Add("50501", "STS");
            list.Add("50502", "Transfer Antar Bank");
            list.Add("50503", "SP2D");
            list.Add(JURNAL_ELIMINASI, "Eliminasi");
            list.Add("50601", "Saldo Neraca");
            list.Add("50602", "Saldo Arus Kas");

            //Laporan Referensi/ Pencarian/ Cetak
            list.Add("1500101", "Bank");
            // The 1500xxx keys have no matching constants in this class. Two of them, "1500209"
            // and "1500210", share the title "Keselarasan Fungsi", which is allowed because only
            // the keys must be unique.
            list.Add("1500102", "Pihak Ketiga");
            list.Add("1500201", "Unit Organisasi");
            list.Add("1500203", "Rekening LRA");
            list.Add("1500204", "Rekening LAK");
            list.Add("1500205", "Pegawai");
            list.Add("1500206", "Program dan Kegiatan");
            list.Add("1500207", "Bendahara");
            list.Add("1500208", "Urusan");
            list.Add("1500209", "Keselarasan Fungsi");
            list.Add("1500210", "Keselarasan Fungsi");
            list.Add("1500302", "Dasar Hukum");
            list.Add("1500303", "Atasan SKPD");
            // The DPA and SPD constants supply keys here, so their string values must not equal
            // any literal key in this table.
            list.Add(DPA_DRAFT, "Draft");
            list.Add(DPA_FINAL, "Pengesahaan");
            list.Add(SPD_DRAFT, "Draft*");
            list.Add(SPD_FINAL, "Pengesahaan*");
            list.Add("3500401", "Ringkasan (Lamp I)");
            list.Add("4070102", "Belanja Tidak Langsung");
            list.Add("5030201", "Pengeluaran Kas");
            list.Add("5030202", "Penerimaan Kas");
            list.Add("5030203", "Pertanggungjawaban Kas");
            list.Add("5030204", "Memorial/Umum");
            list.Add("5040501", "Pengeluaran Kas");
            list.Add("5040502", "Penerimaan Kas");
            list.Add("5040503", "Pertanggungjawaban Kas");
            list.Add("5040504", "Memorial/Umum");
            list.Add("5500801", "Lampiran I.1");

            // The nine-digit keys that follow are still compared as exact strings. "0402010101" or
            // "402010101 " would not match "402010101".
            list.Add("150020201", "Pendapatan");
            list.Add("150020202", "Belanja");
            list.Add("150020203", "Pembiayaan");
            list.Add("150020204", "Neraca");
            list.Add("150020205", "Non Anggaran");
            // This title and the one for "402010201" end in a space, which is returned as is.
            list.Add(TBP_PENDAPATAN2, "Pendapatan ");
            list.Add("402010102", "Pembiayaan");
            list.Add("402010201", "Pendapatan ");
            list.Add("402010202", "Pembiayaan");
            list.Add("402020101", "Pendapatan");
            list.Add("402020102", "Pembiayaan");
            list.Add("402020201", "Pendapatan");
            list.Add("402020202", "Pembiayaan");
            // The four 4030901xx0y groups repeat the same four titles for endings 01 to 04 under
            // stems 0101, 0102, 0201 and 0202.
            list.Add("40309010101", "Belanja Tidak Langsung Gaji");
            list.Add("40309010102", "Belanja Tidak Langsung Non Gaji");
            list.Add("40309010103", "Belanja Langsung");
            list.Add("40309010104", "Pembiayaan");
            list.Add("40309010201", "Belanja Tidak Langsung Gaji");
            list.Add("40309010202", "Belanja Tidak Langsung Non Gaji");
            list.Add("40309010203", "Belanja Langsung");
            list.Add("40309010204", "Pembiayaan");
            list.Add("40309020101", "Belanja Tidak Langsung Gaji");
            list.Add("40309020102", "Belanja Tidak Langsung Non Gaji");
            list.Add("40309020103", "Belanja Langsung");
            list.Add("40309020104", "Pembiayaan");
            list.Add("40309020105", "Pendapatan");
            list.Add("40309020201", "Belanja Tidak Langsung Gaji");
            list.Add("40309020202", "Belanja Tidak Langsung Non Gaji");
            list.Add("40309020204", "Pembiayaan");
            // STS_PENGEMBALIAN_UP_BPP_FINAL adds "40309020205", the final form of the
            // "40309020105" entry above, with the same title "Pendapatan".
            list.Add(STS_PENGEMBALIAN_UP_BPP_FINAL, "Pendapatan");
            // The indexer returns null for an id with no entry, and the cast passes that null
            // through. A null id makes the Hashtable indexer throw ArgumentNullException. Lookup
            // is exact and case-sensitive on the id's text.
            return (string)list[id];
        }

    }
}
