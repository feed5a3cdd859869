/*
 * Holds two process-wide flags and one shared controller object per listed control type, for use
 * by the rest of the partial Utility49 class and by classes derived from it. Every controller is
 * built by a static field initializer, so all of them are created together when Utility49 is first
 * initialized, and they live for the whole process. Callers reach them through the protected
 * static fields rather than creating their own. Four of the types at the end of the list get a
 * second field, and so a second object.
 */
using System.Data.Common;
using Talteno.Valid49;
using Talteno.Valid49.BO;

public partial class Utility49
{
    /// <summary>
    /// Being public, static and not readonly, this flag has one value for the whole process. Any
    /// code can set it, and a write is seen by every later reader, including those serving other
    /// sessions. It starts as false until something assigns it.
    /// </summary>
    public static bool SESSION_EXP = false;
    /// <summary>
    /// Like SESSION_EXP, this flag is one mutable value per process with no locking around it. It
    /// starts as true, so anything reading it before an assignment sees the enabled state.
    /// </summary>
    public static bool ENABLE_MENU = true;

    #region Attribs

    /// <summary>
    /// Each of these fields is protected static. Utility49 and all derived classes therefore share
    /// a single copy, and concurrent callers on different threads all reach the same controller
    /// object. The fields are not readonly, so assigning a new instance anywhere replaces it for
    /// every later caller. The initializers run during type initialization of Utility49. If any
    /// controller constructor throws, the runtime raises TypeInitializationException, and every
    /// later use of Utility49's static members fails in the same way for the rest of the process.
    /// </summary>
    protected static AtasbendControl _cAtasbend = new AtasbendControl();
    /// <summary>
    /// Each field name is the type name without its Control suffix, prefixed with _c. For example,
    /// BendControl is reached as _cBend. Renaming a field means changing every reference to it in
    /// other parts of the partial class and in derived classes, because the compiler binds those
    /// references by name.
    /// </summary>
    protected static BendControl _cBend = new BendControl();
    protected static BendkpaControl _cBendkpa = new BendkpaControl();
    protected static BkbkasControl _cBkbkas = new BkbkasControl();
    protected static DaftbankControl _cDaftbank = new DaftbankControl();
    protected static DaftdokControl _cDaftdok = new DaftdokControl();
    protected static Daftphk3Control _cDaftphk3 = new Daftphk3Control();
    protected static DaftunitControl _cDaftunit = new DaftunitControl();
    protected static DashutangControl _cDashutang = new DashutangControl();
    protected static DaskumControl _cDaskum = new DaskumControl();
    protected static DaskumbControl _cDaskumb = new DaskumbControl();
    protected static DaskumdControl _cDaskumd = new DaskumdControl();
    protected static DaskumrControl _cDaskumr = new DaskumrControl();
    protected static DoksahControl _cDoksah = new DoksahControl();
    protected static FungsiControl _cFungsi = new FungsiControl();
    protected static FungsinitControl _cFungsinit = new FungsinitControl();
    protected static GolonganControl _cGolongan = new GolonganControl();
    protected static JabttdControl _cJabttd = new JabttdControl();
    protected static JakasControl _cJakas = new JakasControl();
    protected static JbendControl _cJbend = new JbendControl();
    protected static JbkasControl _cJbkas = new JbkasControl();
    protected static JbmControl _cJbm = new JbmControl();
    protected static JdanaControl _cJdana = new JdanaControl();
    protected static JdsrskoControl _cJdsrsko = new JdsrskoControl();
    protected static JkinkegControl _cJkinkeg = new JkinkegControl();
    protected static JpajakControl _cJpajak = new JpajakControl();
    protected static JperspektifControl _cJperspektif = new JperspektifControl();
    protected static JpostingControl _cJposting = new JpostingControl();
    protected static JstandarControl _cJstandar = new JstandarControl();
    protected static JtrnlkasControl _cJtrnlkas = new JtrnlkasControl();
    protected static JurtupControl _cJurtup = new JurtupControl();
    protected static KhususrekControl _cKhususrek = new KhususrekControl();
    /// <summary>
    /// Each object is constructed eagerly, whether or not a caller ever uses it. The cost of all
    /// these constructors is paid at once, on the first access that triggers initialization of
    /// Utility49.
    /// </summary>
    protected static KpaControl _cKpa = new KpaControl();
    protected static MatangbControl _cMatangb = new MatangbControl();
    protected static MatangdControl _cMatangd = new MatangdControl();
    protected static MatangnrcControl _cMatangnrc = new MatangnrcControl();
    protected static MatangrControl _cMatangr = new MatangrControl();
    protected static MkegiatanControl _cMkegiatan = new MkegiatanControl();
    protected static MpgrmControl _cMpgrm = new MpgrmControl();
    protected static MtgdunitControl _cMtgdunit = new MtgdunitControl();
    protected static MsubkegiatanControl _cMsubkegiatan = new MsubkegiatanControl();
    protected static NrcbendControl _cNrcbend = new NrcbendControl();
    protected static NrceliminasiControl _cNrceliminasi = new NrceliminasiControl();
    protected static OtokorolaribControl _cOtokorolarib = new OtokorolaribControl();
    protected static OtokorolarirControl _cOtokorolarir = new OtokorolarirControl();
    protected static PegawaiControl _cPegawai = new PegawaiControl();
    protected static PeriodeControl _cPeriode = new PeriodeControl();
    protected static PersaccControl _cPersacc = new PersaccControl();
    protected static PosnormalControl _cPosnormal = new PosnormalControl();
    protected static PpkControl _cPpk = new PpkControl();
    protected static PptkControl _cPptk = new PptkControl();
    protected static ProfilControl _cProfil = new ProfilControl();
    protected static RekakasControl _cRekakas = new RekakasControl();
    protected static SetblakControl _cSetblak = new SetblakControl();
    protected static SetblraControl _cSetblra = new SetblraControl();
    protected static SetdlakControl _cSetdlak = new SetdlakControl();
    protected static SetdlraControl _cSetdlra = new SetdlraControl();
    protected static SetrlakControl _cSetrlak = new SetrlakControl();
    protected static SetrlraControl _cSetrlra = new SetrlraControl();
    protected static SifatkegControl _cSifatkeg = new SifatkegControl();
    protected static SkbendControl _cSkbend = new SkbendControl();
    protected static StattrsControl _cStattrs = new StattrsControl();
    protected static StdhargaControl _cStdharga = new StdhargaControl();
    protected static StdhargabControl _cStdhargab = new StdhargabControl();
    protected static StdhargadControl _cStdhargad = new StdhargadControl();
    protected static StdhargarControl _cStdhargar = new StdhargarControl();
    protected static StrurekControl _cStrurek = new StrurekControl();
    protected static StruunitControl _cStruunit = new StruunitControl();
    protected static TtapdControl _cTtapd = new TtapdControl();
    protected static TtapdrControl _cTtapdr = new TtapdrControl();
    protected static TupbControl _cTupb = new TupbControl();
    protected static TupdControl _cTupd = new TupdControl();
    protected static TuprControl _cTupr = new TuprControl();
    protected static UrusanunitControl _cUrusanunit = new UrusanunitControl();
    protected static ZkodeControl _cZkode = new ZkodeControl();
    /// <summary>
    /// Within this file, initializers run in declaration order, top to bottom. So _cZkode on the
    /// line above is constructed before _cDaftunituk, whatever order the types were added in.
    /// </summary>
    protected static DaftunitukControl _cDaftunituk = new DaftunitukControl();
    protected static UnitkerjaControl _cUnitkerja = new UnitkerjaControl();
    /// <summary>
    /// During initialization, a static field declared later in this file still holds null. A
    /// controller constructor that read another Utility49 static field declared further down would
    /// see null at that point. Across the separate parts of a partial class, the order of static
    /// initialization is not fixed by the C# language.
    /// </summary>
    protected static DaskbControl _cDaskb = new DaskbControl();
    protected static DaskblnbControl _cDaskblnb = new DaskblnbControl();
    protected static DaskblndControl _cDaskblnd = new DaskblndControl();
    protected static DaskblnrControl _cDaskblnr = new DaskblnrControl();
    protected static DaskblnrtlControl _cDaskblnrtl = new DaskblnrtlControl();
    protected static DaskdControl _cDaskd = new DaskdControl();
    protected static DaskdetbControl _cDaskdetb = new DaskdetbControl();
    protected static DaskdetdControl _cDaskdetd = new DaskdetdControl();
    protected static DaskdetrControl _cDaskdetr = new DaskdetrControl();
    protected static DaskdetrtlControl _cDaskdetrtl = new DaskdetrtlControl();
    protected static DasklControl _cDaskl = new DasklControl();
    protected static DaskrControl _cDaskr = new DaskrControl();
    protected static DaskrlControl _cDaskrl = new DaskrlControl();
    protected static DaskrtlControl _cDaskrtl = new DaskrtlControl();
    /// <summary>
    /// Field order here has no effect on lookups or visibility. Each field is an independent object
    /// reached only by its own name, so reordering lines changes nothing but construction order.
    /// </summary>
    protected static KasbControl _cKasb = new KasbControl();
    protected static KasdControl _cKasd = new KasdControl();
    protected static KaskegControl _cKaskeg = new KaskegControl();
    protected static KasrtlControl _cKasrtl = new KasrtlControl();
    protected static KegunitControl _cKegunit = new KegunitControl();
    protected static SubkegunitControl _cSubkegunit = new SubkegunitControl();
    protected static KinkegControl _cKinkeg = new KinkegControl();
    protected static KinnonControl _cKinnon = new KinnonControl();
    protected static PgrmunitControl _cPgrmunit = new PgrmunitControl();
    protected static PgrmunitukControl _cPgrmunituk = new PgrmunitukControl();
    protected static ProfilunitControl _cProfilunit = new ProfilunitControl();
    protected static RaskbControl _cRaskb = new RaskbControl();
    protected static RaskblnbControl _cRaskblnb = new RaskblnbControl();
    protected static RaskblndControl _cRaskblnd = new RaskblndControl();
    protected static RaskblnrControl _cRaskblnr = new RaskblnrControl();
    protected static RaskblnrtlControl _cRaskblnrtl = new RaskblnrtlControl();
    protected static RaskdControl _cRaskd = new RaskdControl();
    protected static RaskdetbControl _cRaskdetb = new RaskdetbControl();
    protected static RaskdetdControl _cRaskdetd = new RaskdetdControl();
    protected static RaskdetrControl _cRaskdetr = new RaskdetrControl();
    protected static RaskdetrtlControl _cRaskdetrtl = new RaskdetrtlControl();
    protected static RaskrControl _cRaskr = new RaskrControl();
    protected static RaskrtlControl _cRaskrtl = new RaskrtlControl();
    protected static SbdanabControl _cSbdanab = new SbdanabControl();
    protected static SbdanarControl _cSbdanar = new SbdanarControl();
    protected static SbdanartlControl _cSbdanartl = new SbdanartlControl();
    protected static SkdaskControl _cSkdask = new SkdaskControl();
    protected static SkoControl _cSko = new SkoControl();
    protected static SkobdetControl _cSkobdet = new SkobdetControl();
    protected static SkoddetControl _cSkoddet = new SkoddetControl();
    protected static SkordetControl _cSkordet = new SkordetControl();
    protected static SkortldetControl _cSkortldet = new SkortldetControl();
    protected static TahapsahControl _cTahapsah = new TahapsahControl();
    /// <summary>
    /// From here to the end of the region the same rule holds. Each line creates exactly one object
    /// of its declared type and stores it in the field for shared use.
    /// </summary>
    protected static AntarbyrControl _cAntarbyr = new AntarbyrControl();
    protected static BkbankControl _cBkbank = new BkbankControl();
    protected static BkbankdetControl _cBkbankdet = new BkbankdetControl();
    protected static BkpajakControl _cBkpajak = new BkpajakControl();
    protected static BkpajakdetControl _cBkpajakdet = new BkpajakdetControl();
    protected static BkubankControl _cBkubank = new BkubankControl();
    protected static BkubpkControl _cBkubpk = new BkubpkControl();
    protected static BkudControl _cBkud = new BkudControl();
    protected static BkukControl _cBkuk = new BkukControl();
    protected static BkupajakControl _cBkupajak = new BkupajakControl();
    protected static BkupanjarControl _cBkupanjar = new BkupanjarControl();
    protected static Bkusp2dControl _cBkusp2d = new Bkusp2dControl();
    protected static BkustsControl _cBkusts = new BkustsControl();
    protected static BkutbpControl _cBkutbp = new BkutbpControl();
    protected static BpkControl _cBpk = new BpkControl();
    protected static BpkdetbControl _cBpkdetb = new BpkdetbControl();
    protected static BpkdetdControl _cBpkdetd = new BpkdetdControl();
    protected static BpkdetrControl _cBpkdetr = new BpkdetrControl();
    protected static BpkdetrtlControl _cBpkdetrtl = new BpkdetrtlControl();
    protected static BpkspjControl _cBpkspj = new BpkspjControl();
    protected static DpControl _cDp = new DpControl();
    protected static DpdetControl _cDpdet = new DpdetControl();
    protected static JurnaldetControl _cJurnaldet = new JurnaldetControl();
    protected static KontrakControl _cKontrak = new KontrakControl();
    protected static KontrakdetblnrControl _cKontrakdetblnr = new KontrakdetblnrControl();
    protected static KontrakdetrControl _cKontrakdetr = new KontrakdetrControl();
    protected static NskupControl _cNskup = new NskupControl();
    protected static SpmidbillingControl _cSpmidbilling = new SpmidbillingControl();
    protected static PanjarControl _cPanjar = new PanjarControl();
    protected static PanjardetControl _cPanjardet = new PanjardetControl();
    protected static PspjControl _cPspj = new PspjControl();
    protected static RkmdetbControl _cRkmdetb = new RkmdetbControl();
    protected static RkmdetdControl _cRkmdetd = new RkmdetdControl();
    protected static RkmdetrControl _cRkmdetr = new RkmdetrControl();
    protected static RkmdetrtlControl _cRkmdetrtl = new RkmdetrtlControl();
    protected static RkmdettControl _cRkmdett = new RkmdettControl();
    /// <summary>
    /// Sp2dControl and the controls that follow it are still separate objects. No field here refers
    /// to another, so any link between them must come from the code that uses them.
    /// </summary>
    protected static Sp2dControl _cSp2d = new Sp2dControl();
    protected static Sp2ddetbControl _cSp2ddetb = new Sp2ddetbControl();
    protected static Sp2ddetdControl _cSp2ddetd = new Sp2ddetdControl();
    protected static Sp2ddetrControl _cSp2ddetr = new Sp2ddetrControl();
    protected static Sp2ddetrtlControl _cSp2ddetrtl = new Sp2ddetrtlControl();
    protected static Sp2dpjkControl _cSp2dpjk = new Sp2dpjkControl();
    protected static SpjdetbControl _cSpjdetb = new SpjdetbControl();
    protected static SpjdetdControl _cSpjdetd = new SpjdetdControl();
    protected static SpjdetrControl _cSpjdetr = new SpjdetrControl();
    protected static SpjdetrtlControl _cSpjdetrtl = new SpjdetrtlControl();
    protected static SpjsppControl _cSpjspp = new SpjsppControl();
    protected static SpmdetbControl _cSpmdetb = new SpmdetbControl();
    protected static SpmdetdControl _cSpmdetd = new SpmdetdControl();
    protected static SpmdetrControl _cSpmdetr = new SpmdetrControl();
    protected static SpmdetrtlControl _cSpmdetrtl = new SpmdetrtlControl();
    protected static SpmpjkControl _cSpmpjk = new SpmpjkControl();
    protected static SppControl _cSpp = new SppControl();
    protected static SppdetbControl _cSppdetb = new SppdetbControl();
    protected static SppdetdControl _cSppdetd = new SppdetdControl();
    protected static SppdetrControl _cSppdetr = new SppdetrControl();
    protected static SppdetrtlControl _cSppdetrtl = new SppdetrtlControl();
    protected static StsControl _cSts = new StsControl();
    protected static TbpControl _cTbp = new TbpControl();
    protected static TbpdetbControl _cTbpdetb = new TbpdetbControl();
    protected static TbpdetdControl _cTbpdetd = new TbpdetdControl();
    protected static TbpdetrControl _cTbpdetr = new TbpdetrControl();
    protected static TbpdetrtlControl _cTbpdetrtl = new TbpdetrtlControl();
    protected static TbpdettControl _cTbpdett = new TbpdettControl();
    protected static TbpstsControl _cTbpsts = new TbpstsControl();
    protected static WorksheetControl _cWorksheet = new WorksheetControl();

    /// <summary>
    /// The blank line above only groups declarations visually. These fields are initialized in the
    /// same pass and follow the same sharing and lifetime rules as those above.
    /// </summary>
    protected static BkbmControl _cBkbm = new BkbmControl();
    protected static BkbmdetControl _cBkbmdet = new BkbmdetControl();
    protected static BkrkkControl _cBkrkk = new BkrkkControl();
    protected static BkrkkdetControl _cBkrkkdet = new BkrkkdetControl();
    protected static BkrkmControl _cBkrkm = new BkrkmControl();
    protected static BkrkmdetControl _cBkrkmdet = new BkrkmdetControl();
    protected static BkspjControl _cBkspj = new BkspjControl();
    protected static BkspjdetControl _cBkspjdet = new BkspjdetControl();
    protected static BktmemControl _cBktmem = new BktmemControl();
    protected static CalkControl _cCalk = new CalkControl();
    
    /// <summary>
    /// The type of each field matches its name, so code that reads, for instance, _cRbmdetn gets a
    /// RbmdetnControl and nothing more general.
    /// </summary>
    protected static RbmdetbControl _cRbmdetb = new RbmdetbControl();
    protected static RbmdetdControl _cRbmdetd = new RbmdetdControl();
    protected static RbmdetnControl _cRbmdetn = new RbmdetnControl();
    protected static RbmdetrControl _cRbmdetr = new RbmdetrControl();
    protected static RbmdetrtlControl _cRbmdetrtl = new RbmdetrtlControl();
    protected static SaldoakhirControl _cSaldoakhir = new SaldoakhirControl();
    protected static SaldoapbdbControl _cSaldoapbdb = new SaldoapbdbControl();
    protected static SaldoapbddControl _cSaldoapbdd = new SaldoapbddControl();
    protected static SaldoapbdrControl _cSaldoapbdr = new SaldoapbdrControl();
    protected static SaldoapbdrtlControl _cSaldoapbdrtl = new SaldoapbdrtlControl();
    protected static SaldoawalControl _cSaldoawal = new SaldoawalControl();
    protected static SaldodetbControl _cSaldodetb = new SaldodetbControl();
    protected static SaldodetdControl _cSaldodetd = new SaldodetdControl();
    protected static SaldodetrControl _cSaldodetr = new SaldodetrControl();
    protected static SaldodetrtlControl _cSaldodetrtl = new SaldodetrtlControl();
    protected static SaldolakbControl _cSaldolakb = new SaldolakbControl();
    protected static SaldolakdControl _cSaldolakd = new SaldolakdControl();
    protected static SaldolakrControl _cSaldolakr = new SaldolakrControl();
    protected static SaldolakrtlControl _cSaldolakrtl = new SaldolakrtlControl();
    protected static SaldolrabControl _cSaldolrab = new SaldolrabControl();
    protected static SaldolradControl _cSaldolrad = new SaldolradControl();
    protected static SaldolrarControl _cSaldolrar = new SaldolrarControl();
    protected static SaldolrartlControl _cSaldolrartl = new SaldolrartlControl();
    /// <summary>
    /// This is a second, separate SaldodetrControl, distinct from _cSaldodetr. State held in one
    /// object is not seen through the other, and replacing one field leaves the other untouched.
    /// </summary>
    protected static SaldodetrControl _cSaldoldetr = new SaldodetrControl();
    /// <summary>
    /// This is a second SaldodetrtlControl, independent of _cSaldodetrtl. Code that expects both
    /// names to show the same data would only get that if the control type itself shares state
    /// between instances.
    /// </summary>
    protected static SaldodetrtlControl _cSaldoldetrtl = new SaldodetrtlControl();
    /// <summary>
    /// This is a second SaldodetdControl beside _cSaldodetd. Because it is declared later, it is
    /// constructed after that field, in this file's declaration order.
    /// </summary>
    protected static SaldodetdControl _cSaldoldetd = new SaldodetdControl();
    /// <summary>
    /// This is a second SaldodetbControl beside _cSaldodetb, built by its own constructor call, so
    /// the two fields never start out as the same reference.
    /// </summary>
    protected static SaldodetbControl _cSaldoldetb = new SaldodetbControl();

    /// <summary>
    /// This is the last initializer in this file. By the time it runs, every field above has
    /// already been assigned its object.
    /// </summary>
    protected static TglpostingControl _cTglposting = new TglpostingControl();

    #endregion
}
