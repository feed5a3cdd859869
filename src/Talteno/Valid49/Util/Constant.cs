/*
 * Holds the application's shared constants: a title, session-state key names, app-relative page
 * addresses, small enums, integer code sets and a large set of lookup templates. Each lookup
 * template is a composite format string whose text is a JavaScript return statement. That
 * statement calls a jsOpenLookUpN function with a relative address of LookUp.aspx,
 * LookUpMulti.aspx or LookUpTreeview.aspx, followed by quoted {n} slots. Because the slots follow
 * string.Format rules, a caller must pass at least as many arguments as the highest slot index
 * plus one, or a FormatException is thrown. Every string and int field is const except two static
 * strings, whose text is chosen once, when the type initialises, from Option.Mode.
 */
using System;

namespace Talteno.Valid49.Util
{
    /// <summary>
    /// Everything is reached through the type name. The class holds no instance state, so an
    /// instance would carry nothing beyond these const and static members.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Plain text with no {n} slots, so it can be shown as is without string.Format.
        /// </summary>
        public const string APP_TITLE = "Sistem Informasi Pengelolaan Keuangan Daerah";
        public const string SESSION_DAFTUNIT = "Daftunit";
        /// <summary>
        /// Both values come from ConstantApp, and each must itself be a compile-time constant for
        /// these const fields to compile. C# writes const values into this assembly at build time,
        /// so a change to ConstantApp shows up here only after a rebuild.
        /// </summary>
        public const string SESSION_CURRENT_OBJECT = CoreNET.Common.Base.ConstantApp.SESSION_CURRENT_OBJECT;
        public const string SESSION_OBJECT_FOR_LIST_DETIL3 = CoreNET.Common.Base.ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3;

        /// <summary>
        /// The members take the implicit values 0, 1 and 2 in declared order. Reordering them
        /// changes the number each one stores or compares as, and default(EntryStyle) is Single.
        /// </summary>
        public enum EntryStyle { Single, Multiple, Tree }
        /// <summary>
        /// These are plain int constants rather than an enum, so they compare directly with an int
        /// such as Option.Mode in the two static lookups below. NONE to DPA_GESER run from 0 to 4
        /// and rba jumps to 32. The same small numbers also occur in Idxkode and in the code set at
        /// the end of the class, so a value must be checked against the set it came from.
        /// </summary>
        public static class Mode
        {
            /// <summary>
            /// An int field that is never assigned holds 0, so it compares equal to NONE.
            /// </summary>
            public const int NONE = 0;
            public const int RKA = 1;
            public const int RKAUK = 2;
            public const int DPA_PENDAPATAN = 3;
            public const int DPA_GESER = 4;
            /// <summary>The Option.Mode of an office that keeps a business budget (RBA).</summary>
            public const int rba = 32;
        }
        /// <summary>
        /// Dpa is 0 and Rabbtl is 1, so default(ReffRincian) and a zeroed field both read as Dpa.
        /// </summary>
        public enum ReffRincian { Dpa, Rabbtl }
        /// <summary>
        /// PENAMBAHAN_r is 0 and therefore the default; the trailing _r is part of the member name
        /// and must be written that way wherever it is used.
        /// </summary>
        public enum TrxType { PENAMBAHAN_r, PENGURANGAN }
        /// <summary>The document kinds that Idxkode numbers.</summary>
        public enum Idxkode { DPA = 1, DPAL = 2, SPJ = 3, BK = 4, DO = 5, DPPA = 6 }
        /// <summary>
        /// The leading ~ is ASP.NET's application-root marker, so these three addresses must be
        /// resolved, for example with ResolveUrl, before a browser can follow them.
        /// </summary>
        public const string URL_DEFAULT = "~/Default.aspx";
        public const string URL_HOME = "~/Sipkd.aspx";
        public const string URL_LOGOUT = "~/Logout.aspx";

        /// <summary>
        /// Session keys are plain strings. Any page that reads or writes the same session slot must
        /// use exactly this text, which is why it is shared here.
        /// </summary>
        public const string SESSION_KDTAHAP = "KDTAHAP";
        public const string SESSION_USERID = "USERID";
        public const string SESSION_PEMDA = "Pemda";
        public const string SESSION_WEBSET = "Webset";

        #region LOOKUPS

        /// <summary>
        /// All lookups below share this layout. {0}, {1} and higher are string.Format slots that
        /// end up as quoted JavaScript arguments. The address is relative: from a page at
        /// /app/X/page.aspx it resolves to /app/pLookup/LookUp.aspx. In the query, stmt picks the
        /// lookup, RET_ and PKRET_ entries pair a column name with a number, and PARC_ entries
        /// carry caller values. This template quotes two slots, so two arguments fill it.
        /// </summary>
        public const string LOOKUP_TAHAP = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupKdtahap&RET_Uraian=1&PKRET_Kdtahap=0','{0}','{1}')";
        public const string LOOKUP_MTGLEVEL = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupKdlevel&RET_Nmlevel=1&PKRET_Mtglevel=0','{0}','{1}')";
        /// <summary>
        /// This template quotes three slots, so string.Format needs three arguments; passing only
        /// two throws FormatException.
        /// </summary>
        public const string LOOKUP_JSET = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupJset&RET_NMJNSSET=1&RET_KDJNSSET=2&PKRET_KDJNSSET=0','{0}','{1}','{2}')";

        /// <summary>
        /// The three user lookups all return Userid and Nama. USERKEG and USERSKPKD add
        /// PKRET_Kdunit=0 and a third quoted slot, so they take three arguments where USERSKPD
        /// takes two.
        /// </summary>
        public const string LOOKUP_USERSKPD = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupUser&RET_Userid=1&RET_Nama=3','{0}','{1}')";
        public const string LOOKUP_USERKEG = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupUserkeg&RET_Userid=1&RET_Nama=2&PKRET_Kdunit=0','{0}','{1}','{2}')";
        public const string LOOKUP_USERSKPKD = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupUserskpkd&RET_Userid=1&RET_Nama=2&PKRET_Kdunit=0','{0}','{1}','{2}')";

        /// <summary>
        /// Shares the Idxkode column with LOOKUP_ZKODE further down, but it uses stmt
        /// LookupIdxkode2, has no PKRET_ entry and quotes only two slots.
        /// </summary>
        public const string LOOKUP_ZKODE2 = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupIdxkode2&RET_Uraiankode=1&RET_Idxkode=2','{0}','{1}')";
        public const string LOOKUP_KDKHUSUS = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupKdkhusus&RET_Nmkhusus=1&PKRET_Kdkhusus=0','{0}','{1}')";

        /// <summary>
        /// Kd_bulan is returned through PKRET_ at 0 and Ket_bulan through RET_ at 1, with two
        /// quoted slots.
        /// </summary>
        public const string LOOKUP_BULAN = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupBulan&RET_Ket_bulan=1&PKRET_Kd_bulan=0','{0}','{1}')";
        /// <summary>
        /// Slot {3} sits inside the URL as the PARC_Unitkey value, not among the quoted arguments,
        /// so a call passes four values. For example, string.Format(LOOKUP_PEGAWAI, a, b, c, u)
        /// puts a, b and c into the quoted arguments and u after PARC_Unitkey=.
        /// </summary>
        public const string LOOKUP_PEGAWAI = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupNip&RET_Nip=1&RET_Nama=2&PKRET_Nip=0&PARC_Unitkey={3}','{0}','{1}','{2}')";
        /// <summary>
        /// Uses the same stmt as LOOKUP_PEGAWAI_ALL. That template drops the PARC_Unitkeyskpd
        /// filter and slot {3}, so it needs three arguments instead of four.
        /// </summary>
        public const string LOOKUP_PEGAWAI_BY_KDUNIT = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupNipByKdunit&RET_Nip=1&RET_Nama=2&PKRET_Nip=0&PARC_Unitkeyskpd={3}','{0}','{1}','{2}')";
        public const string LOOKUP_PEGAWAI_UJILKP = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupNipUjilkp&RET_Nip=1&RET_Nama=2&PKRET_Nip=0&PARC_Nodoklkp={3}','{0}','{1}','{2}')";
        /// <summary>
        /// Two URL slots, {3} for PARC_Unitkey and {4} for PARC_Kdkegunit, make five arguments in
        /// all, and they must be given in that order.
        /// </summary>
        public const string LOOKUP_Belanja = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupBelanja&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}','{0}','{1}','{2}')";
        public const string LOOKUP_PEGAWAI_ALL = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupNipByKdunit&RET_Nip=1&RET_Nama=2&PKRET_Nip=0','{0}','{1}','{2}')";

        /// <summary>
        /// This and LOOKUP_DAFTUNIT_JKN differ only in stmt, so both return Kdunit, Nmunit and
        /// Unitkey in the same positions.
        /// </summary>
        public const string LOOKUP_DAFTUNIT = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupDaftunit&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}','{2}')";
        public const string LOOKUP_DAFTUNIT_JKN = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupDaftunitjkn&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}','{2}')";

        /// <summary>
        /// Tree lookups use LookUpTreeview.aspx and describe what to show through key0 to key5 plus
        /// Level, Query and, in some, SelectAll or Detil. These unit trees have no URL slot, so
        /// three arguments fill {0} to {2}.
        /// </summary>
        public const string LOOKUP_UNITKEY_ALL = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&SelectAll=1&Query=AllUnit&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}', '{2}')";
        public const string LOOKUP_UNITKEY_LS = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=3&Query=Ls&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}', '{2}')";
        /// <summary>
        /// Of the unit trees, only this one adds Detil=4. This one and the two WITH_PPKD templates
        /// are the only ones that also return RET_Type=3.
        /// </summary>
        public const string LOOKUP_UNITKEY_ALL_UNIT_LS = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Detil=4&Query=AllUnitLs&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0','{0}','{1}', '{2}')";
        public const string LOOKUP_UNITKEY_SUB_01 = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=Sub01&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}', '{2}')";
        public const string LOOKUP_UNITKEY_SUB_02 = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=Sub02&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}', '{2}')";
        /// <summary>
        /// Runs the same Query=AllUnit as LOOKUP_UNITKEY_ALL, but passes Level=D instead of
        /// SelectAll=1 and also returns Type.
        /// </summary>
        public const string LOOKUP_UNITKEY_WITH_PPKD_ALL = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=AllUnit&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0','{0}','{1}', '{2}')";
        public const string LOOKUP_UNITKEY_WITH_PPKD = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=D&Query=All&RET_Kdunit=1&RET_Nmunit=2&RET_Type=3&PKRET_Unitkey=0','{0}','{1}', '{2}')";

        /// <summary>
        /// {3} fills PARC_Kdunit here but PARC_Kdunitskpd in the RASK variant, so the two templates
        /// send the same caller value under different parameter names.
        /// </summary>
        public const string LOOKUP_UNIT_KERJA = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupUnitkerja&RET_Kdunituk=1&RET_Nmunituk=2&PKRET_Unitkeyuk=0&PARC_Kdunit={3}','{0}','{1}','{2}')";
        public const string LOOKUP_UNIT_KERJA_RASK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupUnitkerjauk&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0&PARC_Kdunitskpd={3}','{0}','{1}','{2}')";

        public const string LOOKUP_JPOSTING = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupJposting&RET_Kdposting=1&RET_Nmposting=2&PKRET_Kdposting=0','{0}','{1}','{2}')";
        /// <summary>
        /// Kdstatus goes through PKRET_ at 0, with Lblstatus and Uraian at 1 and 2; three quoted
        /// slots.
        /// </summary>
        public const string LOOKUP_KDSTATUS = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupKdstatus&RET_Lblstatus=1&RET_Uraian=2&PKRET_Kdstatus=0','{0}','{1}','{2}')";
        public const string LOOKUP_NOJETRA = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupNojetra&RET_Kdpers=1&RET_Nmjetra=2&PKRET_Nojetra=0','{0}','{1}','{2}')";
        public const string LOOKUP_IDFUNG = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupFungsi&RET_Kdfung=1&RET_Nmfung=2&PKRET_Idfung=0','{0}','{1}','{2}')";
        public const string LOOKUP_KDAKAS = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupKdakas&RET_Kdakas=1&RET_Nmakas=2&PKRET_Kdakas=0','{0}','{1}','{2}')";
        public const string LOOKUP_KDPAJAK = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupKdpajak&RET_Kdpajak=1&RET_Nmpajak=2&PKRET_Pjkkey=0','{0}','{1}','{2}')";
        /// <summary>
        /// Slots {3} and {4} both sit in the URL, for PARC_Mtgkey and PARC_Flag, so five arguments
        /// are needed. The R and B variants below differ only in stmt.
        /// </summary>
        public const string LOOKUP_IDSTDHARGAD = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupIdstdhargad&RET_Nmstd=1&RET_Hrgsat=2&PKRET_Idstdharga=0&PARC_Mtgkey={3}&PARC_Flag={4}','{0}','{1}','{2}')";
        public const string LOOKUP_IDSTDHARGAR = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupIdstdhargar&RET_Nmstd=1&RET_Hrgsat=2&PKRET_Idstdharga=0&PARC_Mtgkey={3}&PARC_Flag={4}','{0}','{1}','{2}')";
        public const string LOOKUP_IDSTDHARGAB = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupIdstdhargab&RET_Nmstd=1&RET_Hrgsat=2&PKRET_Idstdharga=0&PARC_Mtgkey={3}&PARC_Flag={4}','{0}','{1}','{2}')";
        public const string LOOKUP_URUSAN = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupUrusan&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}','{2}')";
        public const string LOOKUP_ATASBEN = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupAtasanbendunit&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}','{2}')";
        /// <summary>
        /// {3} fills PARC_Unitkeyuk, so four arguments are needed.
        /// </summary>
        public const string LOOKUP_KPA = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupKpa&RET_Nip=1&RET_Nama=2&PKRET_Nip=0&PARC_Unitkeyuk={3}','{0}','{1}','{2}')";
        public const string LOOKUP_JBEND = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupJbend&RET_Jns_bend=1&RET_Urai_bend=2','{0}','{1}')";
        public const string LOOKUP_KHUSUSREK = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupKhususrek&RET_Kdkhusus=1&RET_Nmkhusus=2','{0}','{1}')";
        /// <summary>
        /// Unlike LOOKUP_ZKODE2, this template returns Idxkode through both RET_ at 2 and PKRET_ at
        /// 0, and quotes three slots.
        /// </summary>
        public const string LOOKUP_ZKODE = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupIdxkode&RET_Uraian=1&RET_Idxkode=2&PKRET_Idxkode=0','{0}','{1}','{2}')";
        public const string LOOKUP_JSTANDAR = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupJstandar&RET_Nmjnsstd=1&RET_Kdjnsstd=2&PKRET_Kdjnsstd=0','{0}','{1}','{2}')";
        public const string LOOKUP_KDBUKTI = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupKdbukti&RET_Kdbukti=1&RET_Nmbukti=2','{0}','{1}')";
        /// <summary>
        /// {3} appears twice, once as PARC_Bend and once as the fourth quoted argument, and
        /// string.Format puts the same value in both. With arguments a, b, c, k, u the call ends in
        /// 'a','b','c','k' and the URL carries PARC_Bend=k&amp;PARC_Unitkey=u.
        /// </summary>
        public const string LOOKUP_BEND = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupBend&RET_Nip=1&RET_Nama=2&PKRET_Keybend=0&PARC_Bend={3}&PARC_Unitkey={4}','{0}','{1}','{2}','{3}')";
        /// <summary>
        /// Same layout and slot reuse as LOOKUP_BEND, but a different stmt that returns Nipb and
        /// Namab.
        /// </summary>
        public const string LOOKUP_BEND_4KPA = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupBend_4KPA&RET_Nipb=1&RET_Namab=2&PKRET_Keybend=0&PARC_Bend={3}&PARC_Unitkey={4}','{0}','{1}','{2}','{3}')";
        /// <summary>
        /// There is no PKRET_ entry; three RET_ entries numbered 1 to 3 are returned, and {3} fills
        /// PARC_Kode.
        /// </summary>
        public const string LOOKUP_KDDOK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupDaftdok&RET_Kddok=1&RET_Nmdok=2&RET_Ket=3&PARC_Kode={3}','{0}','{1}','{2}')";
        public const string LOOKUP_KDDOKSAH = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupKddoksah&RET_Nmdoksah=1&RET_Ket=2&PKRET_Kddoksah=0&PARC_Kdtahap={3}','{0}','{1}','{2}')";
        public const string LOOKUP_KDJBT = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupPejabat&RET_Jab=1&RET_Nama=2&PKRET_Kdjbt=0','{0}','{1}','{2}')";
        public const string LOOKUP_MPGRM = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupMpgrm&RET_Nuprgrm=1&RET_Nmprgrm=2&PKRET_Idprgrm=0&PARC_Unitkey={3}','{0}','{1}','{2}')";
        /// <summary>
        /// {3} and {4} fill PARC_Unitkey and PARC_Kdtahap, so five arguments, against four for
        /// LOOKUP_MPGRM, which filters by unit only.
        /// </summary>
        public const string LOOKUP_KDPGRM = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupPgrmunit&RET_Nuprgrm=1&RET_Nmprgrm=2&PKRET_Idprgrm=0&PARC_Unitkey={3}&PARC_Kdtahap={4}','{0}','{1}','{2}')";
        /// <summary>
        /// This tree template carries no RET_ or PKRET_ entries and repeats Type in key4 and key5;
        /// three arguments.
        /// </summary>
        public const string LOOKUP_KDPGRM_TREE = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Pgrmunit&key1=Idprgrm&key2=Nuprgrm&key3=Nmprgrm&key4=Type&key5=Type&Level=D&Query=Unitkey','{0}','{1}', '{2}')";
        public const string LOOKUP_KDPERSPEKTIF = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupKdperspektif&RET_Ket=3&RET_Nmperspektif=2&RET_Kdperspektif=1','{0}','{1}','{2}')";
        public const string LOOKUP_KDBANK = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupDaftbank&RET_Akbank=3&RET_Nmbank=2&RET_Kdbank=1','{0}','{1}','{2}')";

        /// <summary>
        /// Uses the same stmt as LOOKUP_MKEGIATAN but sends no PARC_ filters, so it needs three
        /// arguments where MKEGIATAN needs six.
        /// </summary>
        public const string LOOKUP_NUKEG = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupMkegiatan&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0','{0}','{1}','{2}')";
        public const string LOOKUP_MKEGIATAN = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupMkegiatan&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Unitkey={3}&PARC_Idprgrm={4}&PARC_Kdtahap={5}','{0}','{1}','{2}')";
        /// <summary>
        /// {3} to {6} fill Unitkey, Idprgrm, Kdtahap and ParentNukeg in that order, so seven
        /// arguments are needed.
        /// </summary>
        public const string LOOKUP_MSUBKEGIATAN = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupMsubkegiatan&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Unitkey={3}&PARC_Idprgrm={4}&PARC_Kdtahap={5}&PARC_ParentNukeg={6}','{0}','{1}','{2}')";
        public const string LOOKUP_MSUBKEGUNIT = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupMsubkegunit&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Unitkey={3}&PARC_Idprgrm={4}&PARC_Kdtahap={5}','{0}','{1}','{2}')";
        public const string LOOKUP_MKEGIATAN_REKKEG = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupMkegRekkeg&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Idprgrm={3}','{0}','{1}','{2}')";
        /// <summary>
        /// Same query shape as LOOKUP_MSUBKEGUNIT, with a different stmt; six arguments.
        /// </summary>
        public const string LOOKUP_KEGUNIT = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupKegunit&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0&PARC_Unitkey={3}&PARC_Idprgrm={4}&PARC_Kdtahap={5}','{0}','{1}','{2}')";
        public const string LOOKUP_MKEGIATAN_TREE = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Mkegiatan&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=2&Query=Subtree','{0}','{1}', '{2}')";
        public const string LOOKUP_KEGUNIT_TREE = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=1&Query=Unitkey','{0}','{1}', '{2}')";
        public const string LOOKUP_KEGUNIT_TREE_RKA = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=1&Query=Look','{0}','{1}', '{2}')";
        /// <summary>
        /// This is a static field, not a const, because its text depends on Option.Mode. It is
        /// chosen once, when Constant's static fields are initialised, and later changes to
        /// Option.Mode do not alter it. Being non-const, it cannot appear where C# needs a
        /// constant, such as a case label. If Option.Mode equals 32 (Mode.rba), the template uses
        /// key5=Levelkeg and SelectAll=1; for any other value, such as 1, it uses key5=Type and no
        /// SelectAll.
        /// </summary>
        public static string LOOKUP_KEGUNIT_TREE_BARU = Option.Mode == Mode.rba ? "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=D&Query=Baru&SelectAll=1','{0}','{1}', '{2}')" : "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Type&Level=D&Query=Baru','{0}','{1}', '{2}')";
        /// <summary>
        /// Chosen at the same moment as the template above. With rba it uses Level=D and
        /// SelectAll=1; otherwise it uses Level=1 without SelectAll. key5 is Levelkeg in both
        /// cases.
        /// </summary>
        public static string LOOKUP_KEGUNIT_TREE_LAMA = Option.Mode == Mode.rba ? "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=D&Query=Lama&SelectAll=1','{0}','{1}', '{2}')" : "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=1&Query=Lama','{0}','{1}', '{2}')";
        public const string LOOKUP_KEGUNIT_TREE_ALL = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Type&Level=D&Query=UnitkeyAll','{0}','{1}', '{2}')";
        /// <summary>
        /// key0 is listed after key3, but order in a query string does not change which value each
        /// name carries. This is also the only tree template here with Level=0 and RET_ entries.
        /// </summary>
        public const string LOOKUP_PRIORITAS = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Priokey&key2=Kdprio&key3=Nmprio&key0=Jprioritas&key4=Type&Level=0&Query=Priokeg&RET_Kdprio=1&RET_Nmprio=2&PKRET_Priokey=0','{0}','{1}', '{2}')";
        public const string LOOKUP_JKELOLA = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupJkelola&RET_Kdkelola=1&RET_Nmkelola=2&RET_Ketkelola=3','{0}','{1}','{2}')";
        public const string LOOKUP_KDP3 = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupKdp3&RET_NmP3=1&RET_Nminst=2&PKRET_KdP3=0&PARC_Unitkey={3}','{0}','{1}','{2}')";
        public const string LOOKUP_SKP = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSkp&RET_Noskp=1&RET_Tglskp=2&PKRET_Noskp=0&PARC_Unitkey={3}','{0}','{1}','{2}')";
        /// <summary>
        /// jsOpenLookUp7 with {3} to {6} for Unitkey, Kdkegunit, Nospj and Idxkode, so seven
        /// arguments. The next template shares this layout under another stmt.
        /// </summary>
        public const string LOOKUP_MATANGRpt = "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupMatangRpt&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}&PARC_Nospj={5}&PARC_Idxkode={6}','{0}','{1}','{2}')";
        public const string LOOKUP_KDPERDObjekRpt = "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupKdperdObjekRpt&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}&PARC_Nospj={5}&PARC_Idxkode={6}','{0}','{1}','{2}')";


        /// <summary>
        /// {3} to {7} fill Unitkey, Idxkode, Kdstatus, Keybend and Kdkegunit, so eight arguments in
        /// that order. The NOVAL variant sends {6} as PARC_Kode instead of PARC_Keybend.
        /// </summary>
        public const string LOOKUP_NOSPP = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpp&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}&PARC_Keybend={6}&PARC_Kdkegunit={7}','{0}','{1}','{2}')";
        public const string LOOKUP_NOSPPNOVAL = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSppnoval&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}&PARC_Kode={6}&PARC_Kdkegunit={7}','{0}','{1}','{2}')";
        /// <summary>
        /// Same slots and order as LOOKUP_NOSPP, returning Nospm and Tglspm instead.
        /// </summary>
        public const string LOOKUP_SPM = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpm&RET_Nospm=1&RET_Tglspm=2&PKRET_Nospm=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}&PARC_Keybend={6}&PARC_Kdkegunit={7}','{0}','{1}','{2}')";
        public const string LOOKUP_SPMNOVAL = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpmnoval&RET_Nospm=1&RET_Tglspm=2&PKRET_Nospm=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}&PARC_Keybend={6}&PARC_Kdkegunit={7}','{0}','{1}','{2}')";

        /// <summary>
        /// Opens LookUpMulti.aspx with the same stmt and query as LOOKUP_SPPRPT, which opens
        /// LookUp.aspx; six arguments each.
        /// </summary>
        public const string LOOKUP_SPP_MULTI = "return jsOpenLookUp5('../pLookup/LookUpMulti.aspx?stmt=LookupSpprpt&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}','{0}','{1}','{2}')";
        public const string LOOKUP_SPPRPT = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSpprpt&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}','{0}','{1}','{2}')";
        public const string LOOKUP_SPPRPT2 = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSpprpt2&RET_Nospp=1&RET_Tgspp=2&PKRET_Nospp=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}','{0}','{1}','{2}')";
        public const string LOOKUP_SPMRPT = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSpmrpt&RET_Nospm=1&RET_Tglspm=2&PKRET_Nospm=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}','{0}','{1}','{2}')";

        /// <summary>
        /// The four templates starting here take {3} for Unitkey and {4} for Kdkegunit, so five
        /// arguments each.
        /// </summary>
        public const string LOOKUP_KONTRAK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupKontrak&RET_Nokon=1&RET_Tglkon=2&PKRET_Nokon=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}','{0}','{1}','{2}')";
        public const string LOOKUP_BERITA = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBerita&RET_Noba=1&RET_Tglba=2&PKRET_Noba=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}','{0}','{1}','{2}')";
        public const string LOOKUP_BABPK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBabpk&RET_Noba=1&RET_Tglba=2&PKRET_Noba=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}','{0}','{1}','{2}')";
        public const string LOOKUP_BABU = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBabu&RET_Noba=1&RET_Tglba=2&PKRET_Noba=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}','{0}','{1}','{2}')";
        public const string LOOKUP_SK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSk&RET_Nosk=1&RET_Tglsk=2&PKRET_Nosk=0&PARC_Unitkey={3}','{0}','{1}','{2}')";
        public const string LOOKUP_NOBBANTU = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupNobbantu&RET_Nobbantu=1&RET_Nmbkas=2&PKRET_Nobbantu=0&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}','{2}')";
        /// <summary>
        /// Two quoted slots plus {3} and {4} in the URL make five arguments. There is no PKRET_
        /// entry; the Rpt variant differs only in stmt.
        /// </summary>
        public const string LOOKUP_STS = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSts&RET_Nosts=1&RET_Tglsts=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        public const string LOOKUP_STSrpt = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupStsRpt&RET_Nosts=1&RET_Tglsts=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        /// <summary>
        /// Here Nosts is numbered 2 and Tglsts 1, the reverse of LOOKUP_STS, and PKRET_Unitkey=0 is
        /// added; six arguments.
        /// </summary>
        public const string LOOKUP_STSBUD = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupStsbud&RET_Nosts=2&RET_Tglsts=1&PKRET_Unitkey=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Nobbantu={5}','{0}','{1}','{2}')";

        public const string LOOKUP_SP2DRPT = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2drpt&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Nosp2d=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}','{0}','{1}','{2}')";
        /// <summary>
        /// Its text is identical to LOOKUP_SP2DRPT, so both open LookUp.aspx with the same query.
        /// </summary>
        public const string LOOKUP_SP2D_MULTI = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2drpt&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Nosp2d=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdstatus={5}','{0}','{1}','{2}')";
        public const string LOOKUP_SP2DBUD = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2dbud&RET_Nosp2d=1&RET_Tglsp2d=2&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Nobbantu={5}','{0}','{1}')";
        public const string LOOKUP_SP2DBUDNOVAL = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2dbudnoval&RET_Nosp2d=1&RET_Tglsp2d=2&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Nobbantu={5}','{0}','{1}')";

        /// <summary>
        /// The only URL slot, {3}, is PARC_Idxkode, so four arguments; the NOVAL variant differs
        /// only in stmt.
        /// </summary>
        public const string LOOKUP_SP2DDP = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSp2ddp&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Unitkey=0&PARC_Idxkode={3}','{0}','{1}','{2}')";
        public const string LOOKUP_SP2DDPNOVAL = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSp2ddpnoval&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Unitkey=0&PARC_Idxkode={3}','{0}','{1}','{2}')";
        /// <summary>
        /// {3} is Idxkode and {4} is Unitkey, the reverse of most templates here, so callers must
        /// pass arguments in this order; the NOVAL variant keeps it.
        /// </summary>
        public const string LOOKUP_SP2D = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2d&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Nosp2d=0&PARC_Idxkode={3}&PARC_Unitkey={4}','{0}','{1}','{2}')";
        public const string LOOKUP_SP2DNOVAL = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupSp2dnoval&RET_Nosp2d=1&RET_Tglsp2d=2&PKRET_Nosp2d=0&PARC_Idxkode={3}&PARC_Unitkey={4}','{0}','{1}','{2}')";

        public const string LOOKUP_TBP = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupTbp&RET_Notbp=1&RET_Tgltbp=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        public const string LOOKUP_DP = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupDp&RET_Nodp=1&RET_Tgldp=2&PKRET_Nodp=0&PARC_Idxkode={3}','{0}','{1}','{2}')";
        /// <summary>
        /// {3} fills PARC_Tanggal while only {0} and {1} are quoted, so four arguments.
        /// </summary>
        public const string LOOKUP_SALUR = "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupSalur&RET_Nosalur=1&RET_Tanggal=2&PARC_Tanggal={3}','{0}','{1}')";
        public const string LOOKUP_DPrpt = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupDprpt&RET_Nodp=1&RET_Tgldp=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";

        /// <summary>
        /// {3} to {6} fill Unitkey, Kdkegunit, Kdstatus and Keybend, so seven arguments.
        /// </summary>
        public const string LOOKUP_BPK = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupBpk&RET_Nobpk=1&RET_Tglbpk=2&PKRET_Nobpk=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}&PARC_Kdstatus={5}&PARC_Keybend={6}','{0}','{1}','{2}')";
        public const string LOOKUP_BPKRPT = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBpkrpt&RET_Nobpk=1&RET_Tglbpk=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        public const string LOOKUP_BKPAJAK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkpajak&RET_Nobkpajak=1&RET_Tglbkpajak=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        public const string LOOKUP_BKPAJAKrpt = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkpajakRpt&RET_Nobkpajak=1&RET_Tglbkpajak=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        public const string LOOKUP_BKBANK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkbank&RET_Nobuku=1&RET_Tglbuku=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        public const string LOOKUP_BKBANKrpt = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkbankRpt&RET_Nobuku=1&RET_Tglbuku=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        public const string LOOKUP_PANJARrpt = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupPanjarRpt&RET_Nopanjar=1&RET_Tglpanjar=2&PARC_Unitkey={3}&PARC_Idxkode={4}','{0}','{1}')";
        /// <summary>
        /// Column names carry an R. prefix. Four quoted slots and no URL slot make four arguments;
        /// the Gj variant has the same layout.
        /// </summary>
        public const string LOOKUP_IDXSKOTL = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSpdRtl&RET_R.nosko=1&RET_R.tglsko=2&RET_R.keterangan=3&PKRET_R.idxsko=0','{0}','{1}','{2}','{3}')";

        /// <summary>
        /// The three DPA templates take {3} to {6} for Unitkey, Kdtahap, Idxkode and Kdkegunit, so
        /// seven arguments each.
        /// </summary>
        public const string LOOKUP_DPARPT = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupDPArpt&RET_Nodask=1&RET_Tgldask=2&PKRET_Idxdask=0&PARC_Unitkey={3}&PARC_Kdtahap={4}&PARC_Idxkode={5}&PARC_Kdkegunit={6}','{0}','{1}','{2}')";
        public const string LOOKUP_DPALRPT = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupDPALrpt&RET_Nodask=1&RET_Tglskdpa=2&PKRET_Idxdask=0&PARC_Unitkey={3}&PARC_Kdtahap={4}&PARC_Idxkode={5}&PARC_Kdkegunit={6}','{0}','{1}','{2}')";
        public const string LOOKUP_DPA = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupDPA&RET_Nodask=1&RET_Tgldask=2&PKRET_Idxdask=0&PARC_Unitkey={3}&PARC_Kdtahap={4}&PARC_Idxkode={5}&PARC_Kdkegunit={6}','{0}','{1}','{2}')";

        /// <summary>
        /// {3} to {5} fill Unitkey, Idxkode and Kdkegunit, so six arguments; the three templates
        /// after this one share that layout.
        /// </summary>
        public const string LOOKUP_SPD = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpd&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdkegunit={5}','{0}','{1}','{2}')";
        public const string LOOKUP_SPDrpt = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpdrpt&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdkegunit={5}','{0}','{1}','{2}')";
        public const string LOOKUP_SPD_GLOBAL = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpdGlobal&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdkegunit={5}','{0}','{1}','{2}')";
        public const string LOOKUP_SPD_GLOBALrpt = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpdGlobalrpt&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Unitkey={3}&PARC_Idxkode={4}&PARC_Kdkegunit={5}','{0}','{1}','{2}')";

        /// <summary>
        /// LOOKUP_SPDRPT and LOOKUP_SPDrpt above differ only in letter case. C# names are
        /// case-sensitive, so they are separate constants with different stmt and slot order.
        /// </summary>
        public const string LOOKUP_SPDRPT = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSpdRpt&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Idxkode={3}&PARC_Unitkey={4}','{0}','{1}','{2}')";
        public const string LOOKUP_SPDSKPD = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSpdskpd&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Idxkode={3}&PARC_Unitkey={4}','{0}','{1}','{2}')";
        public const string LOOKUP_SPDSKPDrpt = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSpdskpdRpt&RET_Nosko=1&RET_Tglsko=2&PKRET_Idxsko=0&PARC_Idxkode={3}&PARC_Unitkey={4}','{0}','{1}','{2}')";
        public const string LOOKUP_IDXSKOTLGJ = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupSpdRtlGj&RET_R.nosko=1&RET_R.tglsko=2&RET_R.keterangan=3&PKRET_R.idxsko=0','{0}','{1}','{2}','{3}')";
        /// <summary>
        /// Six quoted slots, {0} to {5}, with no URL slot, and columns prefixed R., P. and D.; six
        /// arguments.
        /// </summary>
        public const string LOOKUP_IDXSKOALL = "return jsOpenLookUp6('../pLookup/LookUp.aspx?stmt=LookupSpdAll&RET_R.nosko=1&RET_R.tglsko=2&RET_P.periode=3&RET_D.nodask=4&RET_R.keterangan=5&PKRET_R.idxsko=0','{0}','{1}','{2}','{3}','{4}','{5}')";

        /// <summary>
        /// Nobukas is returned as RET_ at 0 with no PKRET_ entry, alongside four more RET_ entries
        /// and five quoted slots.
        /// </summary>
        public const string LOOKUP_NOBUKAS = "return jsOpenLookUp5('../pLookup/LookUp.aspx?stmt=LookupBkud&RET_Tglkas=1&RET_Tglvalid=2&RET_Nobuktikas=3&RET_Uraian=4&RET_Nobukas=0','{0}','{1}','{2}','{3}','{4}')";
        public const string LOOKUP_BKUK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkuk&RET_Nobukas=1&RET_Tglkas=2&PKRET_Nobukas=0&PARC_Unitkey={3}','{0}','{1}','{2}')";

        /// <summary>
        /// {3} fills PARC_Unitkey for this and the next two templates, so four arguments.
        /// </summary>
        public const string LOOKUP_NOSPJ = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupPspj&RET_Nospj=1&RET_Tglspj=2&PARC_Unitkey={3}','{0}','{1}','{2}')";
        public const string LOOKUP_NOSPJrpt = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupPspjrpt&RET_Nospj=1&RET_Tglspj=2&PARC_Unitkey={3}','{0}','{1}','{2}')";
        public const string LOOKUP_NOBM = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBM&RET_Nobm=1&RET_Tglbm=2&PARC_Unitkey={3}','{0}','{1}','{2}')";
        public const string LOOKUP_NOTUTUP = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupJurtup&RET_Nmtutup=1&RET_Notutup=2','{0}','{1}')";

        public const string LOOKUP_BKUSP2D = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkusp2d&RET_Nobkuskpd=1&RET_Tglbkuskpd=2&PARC_Unitkey={3}','{0}','{1}','{2}')";
        public const string LOOKUP_BKUSTS = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupBkusts&RET_Nobkuskpd=1&RET_Tglbkuskpd=2&PARC_Unitkey={3}','{0}','{1}','{2}')";

        /// <summary>
        /// The account trees share key1 to key4 and Level=D; only key0 and Query change between
        /// them. Three arguments each.
        /// </summary>
        public const string LOOKUP_MATANGD = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangd&key4=Type&Level=D&Query=All','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGR = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangr&key4=Type&Level=D&Query=Otokorolarir','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGB = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangb&key4=Type&Level=D&Query=Otokorolarib','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGRKA = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Raskr&key4=Type&Level=D&Query=LookupRKA','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGRLR = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangr&key4=Type&Level=D&Query=LookupR','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGRLRTL = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangr&key4=Type&Level=D&Query=LookupRtl','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGRRTL511 = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangr&key4=Type&Level=D&Query=LookupRtl511','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGNRC = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangnrc&key4=Type&Level=D&Query=Kas','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGNRC_ALL = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangnrc&key4=Type&Level=D&Query=All','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGDLRA = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangdlra&key4=Type&Level=D&Query=All','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGRLRA = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangrlra&key4=Type&Level=D&Query=All','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGBLRA = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangblra&key4=Type&Level=D&Query=All','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGDLAK = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangdlak&key4=Type&Level=D&Query=All','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGRLAK = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangrlak&key4=Type&Level=D&Query=All','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANGBLAK = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangblak&key4=Type&Level=D&Query=All','{0}','{1}', '{2}')";

        /// <summary>
        /// The TUP trees add SelectAll=1 to the account-tree layout above.
        /// </summary>
        public const string LOOKUP_MATANG_TUPR = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangr&key4=Type&Level=D&Query=Tupr&SelectAll=1','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANG_TUPB = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangb&key4=Type&Level=D&Query=Tupb&SelectAll=1','{0}','{1}', '{2}')";
        public const string LOOKUP_MATANG_TUPD = "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key1=Mtgkey&key2=Kdper&key3=Nmper&key0=Matangd&key4=Type&Level=D&Query=Tupd&SelectAll=1','{0}','{1}', '{2}')";

        /// <summary>
        /// {3} to {6} fill Jenis, Unitkey, Bend and Keybend, so seven arguments. The KEG variant
        /// adds {7} for Kdkegunit, making eight.
        /// </summary>
        public const string LOOKUP_BUKTI_BKUBEND = "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubend&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}&PARC_Bend={5}&PARC_Keybend={6}','{0}','{1}','{2}')";
        public const string LOOKUP_BUKTI_BKUBEND_KEG = "return jsOpenLookUp8('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubendKeg&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}&PARC_Bend={5}&PARC_Keybend={6}&PARC_Kdkegunit={7}','{0}','{1}','{2}')";
        public const string LOOKUP_BUKTI_BKUBENDSPJ = "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubendSpj&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}&PARC_Bend={5}&PARC_Keybend={6}','{0}','{1}','{2}')";
        public const string LOOKUP_BUKTI_BKUBEND_NOVAL = "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubendnoval&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}&PARC_Bend={5}&PARC_Keybend={6}','{0}','{1}','{2}')";
        public const string LOOKUP_BUKTI_BKUBEND_NOVALSPJ = "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupBuktiBkubendnovalSpj&RET_Nobukti=2&RET_Tglbukti=1&PKRET_Nobukti=0&PARC_Jenis={3}&PARC_Unitkey={4}&PARC_Bend={5}&PARC_Keybend={6}','{0}','{1}','{2}')";
        /// <summary>
        /// {3} goes to PARC_Jenis here but to PARC_Jenisrek in LOOKUP_REKPROG; four arguments each.
        /// </summary>
        public const string LOOKUP_REK = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupRek&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Jenis={3}','{0}','{1}','{2}')";
        public const string LOOKUP_REKPROG = "return jsOpenLookUp4('../pLookup/LookUp.aspx?stmt=LookupRekProg&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Jenisrek={3}','{0}','{1}','{2}')";
        /// <summary>
        /// Same slot layout as LOOKUP_MATANGRpt, with stmt LookupDaskSpj; seven arguments.
        /// </summary>
        public const string LOOKUP_DASKSPJ = "return jsOpenLookUp7('../pLookup/LookUp.aspx?stmt=LookupDaskSpj&RET_Kdper=1&RET_Nmper=2&PKRET_Mtgkey=0&PARC_Unitkey={3}&PARC_Kdkegunit={4}&PARC_Nospj={5}&PARC_Idxkode={6}','{0}','{1}','{2}')";
        /// <summary>
        /// This and the next template have no URL slots, so two arguments fill them.
        /// </summary>
        public const string LOOKUP_NODOKLKP = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupNodoklkp&RET_Kdlist=1&RET_Uraian=2','{0}','{1}')";
        public const string LOOKUP_NOSP2DDOKLKP = "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupNosp2ddoklkp&RET_Nodoklkp=1&RET_Tglsp2d=2','{0}','{1}')";

        #endregion

        /// <summary>
        /// These int codes are compared by value. Across the ten codes in this block and the next
        /// one, every value is distinct (1, 50, 2, 3, 4, 5, then 0, 8, 9, 7), so equality alone
        /// tells them apart.
        /// </summary>
        public const int PENDAPATAN = 1;
        /// <summary>
        /// 50 lies outside the 1 to 5 run of its neighbours, so a range check such as 1 to 5 would
        /// not include it.
        /// </summary>
        public const int BELANJA = 50;
        public const int BELANJA_LANGSUNG = 2;
        public const int BELANJA_TIDAK_LANGSUNG = 3;
        public const int BELANJA_TIDAK_LANGSUNG_GAJI = 4;
        public const int PEMBIAYAAN = 5;

        /// <summary>
        /// 0 is also the default of an unassigned int, so such a field compares equal to NERACA.
        /// </summary>
        public const int NERACA = 0;
        public const int PENDAPATANLO = 8;
        public const int BEBANLO = 9;
        /// <summary>
        /// 6 is not used by any code in this set, so it matches none of them.
        /// </summary>
        public const int PERUBAHAN_SAL = 7;
    }
}
