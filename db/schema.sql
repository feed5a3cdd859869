-- The application's own tables: one per XMLName, its columns the properties the screen saves.

-- Key counters of NextkeyControl: the last key given for each table.
CREATE TABLE nextkey (
  tablename varchar(50) PRIMARY KEY,
  lastkey   bigint NOT NULL
);

-- Webset: the application's settings (WebsetControl).
CREATE TABLE webset (
  kdset     varchar(10) PRIMARY KEY,
  valdesc   varchar(200),
  valset    varchar(500),
  modeentry integer NOT NULL DEFAULT 0,
  vallist   varchar(500)
);

-- Tahap: the budget stages (TahapControl).
CREATE TABLE tahap (
  kdtahap   varchar(2) PRIMARY KEY,
  uraian    varchar(100),
  kdthpfrom varchar(2)
);

-- Struunit: the levels of the unit structure (StruunitControl); numdigit is the code pattern
-- of a level, its segments "0", "00" by digit.
CREATE TABLE struunit (
  kdlevel  varchar(2) PRIMARY KEY,
  nmlevel  varchar(100),
  numdigit varchar(30)
);

-- Daftunit: the organisation units (DaftunitControl).
CREATE TABLE daftunit (
  unitkey  varchar(10) PRIMARY KEY,
  kdunit   varchar(30) NOT NULL,
  nmunit   varchar(200),
  kdlevel  varchar(2),
  type     varchar(1),
  akrounit varchar(50),
  alamat   varchar(200),
  telepon  varchar(30)
);

-- Pemda: the region's configuration (PemdaControl); a key value sits in configval.
CREATE TABLE pemda (
  configid  varchar(20) PRIMARY KEY,
  configdes varchar(200),
  configval varchar(200)
);

-- Webgroup: the user groups of the framework's users.
CREATE TABLE webgroup (
  groupid varchar(10) PRIMARY KEY,
  nmgroup varchar(100)
);

-- Appuser: the users (WebuserControl); pwd holds UtilityUI.Encode of the password.
CREATE TABLE appuser (
  userid     varchar(10) PRIMARY KEY,
  pwd        varchar(100) NOT NULL,
  groupid    varchar(10) REFERENCES webgroup,
  kdtahap    varchar(2) REFERENCES tahap,
  unitkey    varchar(10) REFERENCES daftunit,
  nip        varchar(30),
  namauser   varchar(100),
  email      varchar(100),
  nohp       varchar(30),
  ket        varchar(500),
  stinsert   varchar(1),
  stupdate   varchar(1),
  stdelete   varchar(1),
  transecure varchar(1)
);

-- Userskpd: the units a user works for (UserskpdControl).
CREATE TABLE userskpd (
  userid  varchar(10) REFERENCES appuser ON DELETE CASCADE,
  unitkey varchar(10) REFERENCES daftunit,
  PRIMARY KEY (userid, unitkey)
);

-- Kegunit: the activities of a unit (KegunitControl, SubkegunitControl): one row an activity of
-- the master list (mkegiatan, same kdkegunit) assigned to a unit for a stage, with its ceiling.
-- nukeg and nmkegunit are the master's code and name, filled from mkegiatan when the screen
-- assigns it (the user screens' maps read them here).
CREATE TABLE kegunit (
  kdkegunit  varchar(10) PRIMARY KEY,
  unitkey    varchar(10) REFERENCES daftunit,
  nukeg      varchar(30),
  nmkegunit  varchar(300),
  kdtahap    varchar(2),
  idprgrm    varchar(10),
  kdsifat    varchar(2),
  nip        varchar(30),
  lokasi     varchar(200),
  sasaran    varchar(500),
  targetp    numeric(18,2) NOT NULL DEFAULT 0,
  pagu       numeric(18,2) NOT NULL DEFAULT 0,
  jumlahmin1 numeric(18,2) NOT NULL DEFAULT 0,
  jumlahpls1 numeric(18,2) NOT NULL DEFAULT 0,
  tglawal    date,
  tglakhir   date,
  ketkeg     varchar(500),
  noprior    integer NOT NULL DEFAULT 0
);

-- Userkeg: the activities a user works on (UserkegControl).
CREATE TABLE userkeg (
  userid     varchar(10) REFERENCES appuser ON DELETE CASCADE,
  kdkegunit  varchar(10) REFERENCES kegunit,
  unituserid varchar(10) REFERENCES daftunit,
  kdtahap    varchar(2),
  mtgkey     varchar(10),
  type       varchar(1),
  PRIMARY KEY (userid, kdkegunit, unituserid)
);

-- Bendkeg: the activities a treasurer pays for (BendkegControl).
CREATE TABLE bendkeg (
  keybend   varchar(10),
  unitkey   varchar(10) REFERENCES daftunit,
  kdkegunit varchar(10) REFERENCES kegunit,
  kdtahap   varchar(2),
  mtgkey    varchar(10),
  type      varchar(1),
  PRIMARY KEY (keybend, unitkey, kdkegunit)
);

-- Webrole: the roles (the framework's WebroleControl).
CREATE TABLE webrole (
  roleid varchar(10) PRIMARY KEY,
  role   varchar(100)
);

-- Webfitur: the features of a role's menus (WebfiturControl).
CREATE TABLE webfitur (
  fiturid  varchar(10) PRIMARY KEY,
  roleid   varchar(10) REFERENCES webrole,
  menuid   bigint,
  kdfitur  varchar(50),
  nmfitur  varchar(200),
  bantuan  varchar(500),
  type     varchar(1),
  status   boolean NOT NULL DEFAULT false,
  location integer NOT NULL DEFAULT 0
);

-- Weberror: the errors reported for a role (WeberrorControl).
CREATE TABLE weberror (
  errid     varchar(10) PRIMARY KEY,
  roleid    varchar(10) REFERENCES webrole,
  errnm     varchar(500),
  tglerr    date,
  tglok     date,
  corrected boolean NOT NULL DEFAULT false,
  type      varchar(1)
);

-- Area org
-- A working unit (sub-unit, UnitkerjaControl) is a level-4 row of daftunit under its unit.
ALTER TABLE daftunit ADD COLUMN daf_unitkey varchar(10) REFERENCES daftunit;

-- Daftunituk: the working units whose budgets are compiled into their unit (DaftunitukControl).
CREATE TABLE daftunituk (
  unitkeyskpd varchar(10) REFERENCES daftunit,
  unitkeyuk   varchar(10) REFERENCES daftunit ON DELETE CASCADE,
  PRIMARY KEY (unitkeyskpd, unitkeyuk)
);

-- Urusanunit: the affairs (level 1-2 rows of daftunit) that a unit manages (UrusanunitControl).
CREATE TABLE urusanunit (
  unitkey varchar(10) REFERENCES daftunit ON DELETE CASCADE,
  uruskey varchar(10) REFERENCES daftunit,
  PRIMARY KEY (unitkey, uruskey)
);

-- Daftbank: the banks (DaftbankControl).
CREATE TABLE daftbank (
  kdbank  varchar(10) PRIMARY KEY,
  nmbank  varchar(100),
  akbank  varchar(50),
  alamat  varchar(200),
  cabang  varchar(100),
  telepon varchar(50)
);

-- Daftphk3: the third parties and their bank accounts (Daftphk3Control).
CREATE TABLE daftphk3 (
  kdp3     varchar(20),
  unitkey  varchar(10),
  nmp3     varchar(200),
  nminst   varchar(200),
  npwp     varchar(60),
  jnsusaha varchar(60),
  nmbank   varchar(100),
  norcp3   varchar(60),
  telepon  varchar(30),
  alamat   varchar(300),
  userid   varchar(10),
  PRIMARY KEY (kdp3)
);

-- Pegawai: the employees (PegawaiControl).
CREATE TABLE pegawai (
  nip     varchar(30) PRIMARY KEY,
  unitkey varchar(10) REFERENCES daftunit,
  nama    varchar(100),
  kdgol   varchar(10),
  jabatan varchar(200),
  pddk    varchar(100),
  alamat  varchar(300)
);

-- Bend: the treasurers of a unit (BendControl).
CREATE TABLE bend (
  keybend     varchar(10) PRIMARY KEY,
  unitkey     varchar(10) REFERENCES daftunit,
  nip         varchar(30),
  jns_bend    varchar(2),
  jab_bend    varchar(10),
  kdbank      varchar(10),
  rekbend     varchar(60),
  npwpbend    varchar(60),
  saldobend   numeric(18,2) NOT NULL DEFAULT 0,
  saldobendt  numeric(18,2) NOT NULL DEFAULT 0,
  tglstopbend date
);

-- Atasbend: the treasurers' superior of a unit (AtasbendControl).
CREATE TABLE atasbend (
  unitkey varchar(10) PRIMARY KEY REFERENCES daftunit,
  nip     varchar(30) REFERENCES pegawai
);

-- Kpa: the budget users (KPA) of a unit and working unit (KpaControl).
CREATE TABLE kpa (
  unitkeyuk varchar(10) REFERENCES daftunit,
  nip       varchar(30) REFERENCES pegawai,
  unitkey   varchar(10) REFERENCES daftunit,
  jabatan   varchar(200),
  PRIMARY KEY (unitkeyuk, nip)
);

-- Bendkpa: the assistant treasurer (bend, of type Bend) who pays for a KPA (BendkpaControl).
CREATE TABLE bendkpa (
  keybend   varchar(10) PRIMARY KEY,
  unitkey   varchar(10) REFERENCES daftunit,
  unitkeyuk varchar(10) REFERENCES daftunit,
  nip       varchar(30) REFERENCES pegawai,
  nipb      varchar(30) REFERENCES pegawai,
  bend      varchar(2)
);

-- Ppk: the unit's financial officer (PpkControl).
CREATE TABLE ppk (
  unitkey varchar(10) PRIMARY KEY REFERENCES daftunit,
  nip     varchar(30) REFERENCES pegawai
);

-- Pptk: the technical officer of each activity of a unit, by stage (PptkControl).
CREATE TABLE pptk (
  kdtahap   varchar(2),
  unitkey   varchar(10) REFERENCES daftunit,
  kdkegunit varchar(10) REFERENCES kegunit,
  nip       varchar(30) REFERENCES pegawai,
  PRIMARY KEY (kdtahap, unitkey, kdkegunit)
);

-- Ttapdr: the budget team (TAPD) that signs a document kind (idxkode), by stage, for the whole
-- region or a unit and activity (TtapdrControl, TtapdControl); a blank unit or activity is ''.
CREATE TABLE ttapdr (
  kdtahap   varchar(2),
  unitkey   varchar(10) NOT NULL DEFAULT '',
  kdkegunit varchar(10) NOT NULL DEFAULT '',
  idxkode   integer NOT NULL DEFAULT 0,
  nip       varchar(30) REFERENCES pegawai,
  no        integer NOT NULL DEFAULT 0,
  jab       varchar(200),
  PRIMARY KEY (kdtahap, unitkey, kdkegunit, idxkode, nip)
);

-- Jabttd: the signers of a document kind for a unit (JabttdControl).
CREATE TABLE jabttd (
  idxttd       varchar(10) PRIMARY KEY,
  kddok        varchar(10),
  unitkey      varchar(10) REFERENCES daftunit,
  nip          varchar(30) REFERENCES pegawai,
  jabatan      varchar(200),
  noskpttd     varchar(60),
  tglskpttd    date,
  noskstopttd  varchar(60),
  tglskstopttd date,
  ket          varchar(200)
);

-- Fungsinit: the affairs of a government function (FungsinitControl).
CREATE TABLE fungsinit (
  idfung  varchar(10),
  uruskey varchar(10) REFERENCES daftunit,
  PRIMARY KEY (idfung, uruskey)
);

-- Kelolaunit: the units of a management kind (KelolaunitControl).
CREATE TABLE kelolaunit (
  kdkelola varchar(10),
  unitkey  varchar(10) REFERENCES daftunit,
  PRIMARY KEY (kdkelola, unitkey)
);

-- Profilunit: the profile texts of a unit (ProfilunitControl).
CREATE TABLE profilunit (
  unitkey   varchar(10) REFERENCES daftunit,
  kdprofil  varchar(10),
  ketprofil text,
  PRIMARY KEY (unitkey, kdprofil)
);

-- Urusrtl: the indirect-spending accounts of an affair (UrusrtlControl).
CREATE TABLE urusrtl (
  unitkey varchar(10) REFERENCES daftunit,
  mtgkey  varchar(10),
  PRIMARY KEY (unitkey, mtgkey)
);

-- Area setup
-- Periode: the reporting periods, quarters (PeriodeControl).
CREATE TABLE periode (
  kdperiode integer PRIMARY KEY,
  nmperiode varchar(50),
  awal      date,
  akhir     date
);

-- Bulan: the months, each in its period (BulanControl); the period's name comes from a join.
CREATE TABLE bulan (
  kd_bulan  integer PRIMARY KEY,
  kdperiode integer REFERENCES periode,
  ket_bulan varchar(50)
);

-- Tahun: the fiscal years (TahunControl).
CREATE TABLE tahun (
  kdtahun varchar(4) PRIMARY KEY,
  nmtahun varchar(15)
);

-- Daftdok: the document kinds whose codes number the documents (DaftdokControl).
CREATE TABLE daftdok (
  kddok varchar(10) PRIMARY KEY,
  nmdok varchar(200),
  ket   varchar(500)
);

-- Doksah: the approval document kinds (DoksahControl).
CREATE TABLE doksah (
  kddoksah varchar(2) PRIMARY KEY,
  nmdoksah varchar(200),
  ket      varchar(500)
);

-- Fungsi: the government functions (FungsiControl); Kdfung is the code users see.
CREATE TABLE fungsi (
  idfung varchar(10) PRIMARY KEY,
  kdfung varchar(10),
  nmfung varchar(200)
);
-- borrowed from area acct: table jbend
CREATE TABLE jbend (
  jns_bend  varchar(2) PRIMARY KEY,
  urai_bend varchar(100)
);
-- borrowed from area acct: table jkelola
CREATE TABLE jkelola (
  kdkelola  varchar(10) PRIMARY KEY,
  nmkelola  varchar(100),
  ketkelola varchar(200)
);
-- borrowed from area sp2d: table sp2d
CREATE TABLE sp2d (
  unitkey varchar(10),
  nosp2d  varchar(50),
  kdp3    varchar(20),
  PRIMARY KEY (unitkey, nosp2d)
);

-- Golongan: the civil-service ranks (GolonganControl).
CREATE TABLE golongan (
  kdgol      varchar(10) PRIMARY KEY,
  nmgol      varchar(25),
  pangkat    varchar(100),
  golpangkat varchar(150)
);

-- Area coa
-- The chart of accounts. Each account tree is one table of its XMLName: the key Mtgkey from the
-- tree's own key counter, the dotted code Kdper ("4.1.1.01.01."), its level Mtglevel (the number of
-- its segments), type H (header) or D (detail), and Kdkhusus, the special kind of the account
-- (1 SKPD, 2 PPKD). A level's name (Nmlevel) and a kind's name (Nmkhusus) come from joins.

-- Strurek: the levels of the account structure (StrurekControl).
CREATE TABLE strurek (
  mtglevel varchar(2) PRIMARY KEY,
  nmlevel  varchar(100)
);

-- Khususrek: the special kinds of account (KhususrekControl).
CREATE TABLE khususrek (
  kdkhusus varchar(1) PRIMARY KEY,
  nmkhusus varchar(100)
);
-- Matangd: the revenue accounts (MatangdControl; also listed by Matangdlo, Matangdsbdana,
-- and marked PPKD by Matangdppkd). Revenue of the budget is 4., revenue of the LO statement 8.
CREATE TABLE matangd (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangr: the expenditure accounts (MatangrControl; Matangrlo, Matangrppkd). Budget 5., LO 9.
CREATE TABLE matangr (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangb: the financing accounts, 6., and the non-budget accounts, 7. (MatangbControl,
-- MatangbnaControl; Matangbppkd).
CREATE TABLE matangb (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangnrc: the balance-sheet accounts, 1. to 3. (MatangnrcControl and its lists:
-- Matangnrclo, Matangnrc2, Matangpfk, Matangum, Matangkdp, Matangnrcn; Matangnrcppkd).
CREATE TABLE matangnrc (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangdlra: the revenue accounts of the budget-realisation statement (LRA, SAP PP71).
CREATE TABLE matangdlra (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangrlra: the expenditure accounts of the LRA (SAP PP71).
CREATE TABLE matangrlra (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangblra: the financing accounts of the LRA (SAP PP71).
CREATE TABLE matangblra (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangnrclra: the balance-sheet accounts of the SAP chart (PP71).
CREATE TABLE matangnrclra (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangdlak: the revenue accounts of the cash-flow statement (LAK).
CREATE TABLE matangdlak (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangrlak: the expenditure accounts of the LAK.
CREATE TABLE matangrlak (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangblak: the financing accounts of the LAK.
CREATE TABLE matangblak (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangnrclak: the balance-sheet accounts of the LAK.
CREATE TABLE matangnrclak (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangdlralo: the revenue LRA accounts mapped to the LO statement.
CREATE TABLE matangdlralo (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangrlralo: the expenditure LRA accounts mapped to the LO statement.
CREATE TABLE matangrlralo (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangdppas: the revenue accounts of the budget priorities and ceilings (PPAS).
CREATE TABLE matangdppas (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangrppas: the expenditure accounts of the PPAS.
CREATE TABLE matangrppas (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangbppas: the financing accounts of the PPAS.
CREATE TABLE matangbppas (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangnrcppas: the balance-sheet accounts of the PPAS.
CREATE TABLE matangnrcppas (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangdlra64: the revenue accounts of the BAS of Permendagri 64/2013.
CREATE TABLE matangdlra64 (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangrlra64: the expenditure accounts of the BAS 64/2013.
CREATE TABLE matangrlra64 (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangblra64: the financing accounts of the BAS 64/2013.
CREATE TABLE matangblra64 (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30) NOT NULL UNIQUE,
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1),
  kdkhusus varchar(1) REFERENCES khususrek
);
-- Matangsal: the surplus balance of the year before (SAL) of a financing account (MatangsalControl).
CREATE TABLE matangsal (
  mtgkey   varchar(10) PRIMARY KEY REFERENCES matangb ON DELETE CASCADE,
  nsalawal numeric(18,2) NOT NULL DEFAULT 0
);

-- Mtgdunit: the revenue accounts a unit may use (MtgdunitControl).
CREATE TABLE mtgdunit (
  mtgkey  varchar(10) REFERENCES matangd ON DELETE CASCADE,
  unitkey varchar(10) REFERENCES daftunit,
  PRIMARY KEY (mtgkey, unitkey)
);

-- Mappfk: a balance-sheet (payable) account and the deduction (PFK) account tied to it (MappfkControl).
CREATE TABLE mappfk (
  mtgkey_nrc varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  mtgkey_pot varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  PRIMARY KEY (mtgkey_nrc, mtgkey_pot)
);

-- Rekkeg: the expenditure accounts of an activity (RekkegControl).
CREATE TABLE rekkeg (
  kdkegunit varchar(10) REFERENCES kegunit ON DELETE CASCADE,
  mtgkey    varchar(10) REFERENCES matangr ON DELETE CASCADE,
  PRIMARY KEY (kdkegunit, mtgkey)
);

-- Posnormal: the account groups (bab) and their normal side, debit or credit (PosnormalControl).
CREATE TABLE posnormal (
  kdbab  varchar(10) PRIMARY KEY,
  nmbab  varchar(200),
  kdpers varchar(1)
);

-- Mtgsbdana: the fund sources of a revenue account (MtgsbdanaControl).
CREATE TABLE mtgsbdana (
  mtgkey varchar(10) REFERENCES matangd ON DELETE CASCADE,
  kddana varchar(10),
  ket    varchar(200),
  PRIMARY KEY (mtgkey, kddana)
);

-- Rekakas: the cash-flow kind of an expenditure account (RekakasControl).
CREATE TABLE rekakas (
  mtgkey varchar(10) REFERENCES matangr ON DELETE CASCADE,
  kdakas varchar(10),
  PRIMARY KEY (mtgkey, kdakas)
);

-- Jdana: the sources of funds (JdanaControl).
CREATE TABLE jdana (
  kddana varchar(2) PRIMARY KEY,
  nmdana varchar(200),
  ket    varchar(200)
);

-- Profil: the unit profiles (ProfilControl).
CREATE TABLE profil (
  kdprofil varchar(2) PRIMARY KEY,
  nmprofil varchar(500)
);

-- Sikdpemda: the region's financial data lines for the national information system
-- (SikdpemdaControl), which names no keys.
CREATE TABLE sikdpemda (
  kdpemda varchar(10), tahun varchar(4), kddata varchar(10), satker varchar(50),
  kdurus varchar(10), uraiurus varchar(200), kdorgan varchar(10), uraiorgan varchar(200),
  kdfung varchar(10), uraifung varchar(200), kdsubfung varchar(10), uraisubfung varchar(200),
  kdsubfungdet varchar(10), uraisubfungdet varchar(200), kdkelurus varchar(10), uraikelurus varchar(200),
  kdpgrm varchar(10), uraipgrm varchar(200), kdkeg varchar(10), uraikeg varchar(200),
  kdakun varchar(10), uraiakun varchar(200), kdkel varchar(10), uraikel varchar(200),
  kdjns varchar(10), uraijns varchar(200), kdobj varchar(10), uraiobj varchar(200),
  kdrinci varchar(10), urairinci varchar(200), nilai numeric(18,2) NOT NULL DEFAULT 0
);

-- Stdharga: the standard unit prices, by kind of standard (StdhargaControl); Nostd is the code
-- users see.
CREATE TABLE stdharga (
  idstdharga varchar(10) PRIMARY KEY,
  kdjnsstd   varchar(10) NOT NULL,
  nostd      varchar(10),
  nmstd      varchar(500),
  spekstd    varchar(500),
  satuan     varchar(50),
  hrgstd     numeric(18,2) NOT NULL DEFAULT 0,
  merkstd    varchar(100),
  stvalid    varchar(1),
  ket        varchar(500)
);

-- Stdhargab, Stdhargad, Stdhargar: the financing, revenue and spending accounts a standard
-- price is used on (StdhargabControl under a price; StdhargadControl and StdhargarControl under
-- an account). The account's code and name come from a join with its matang table.
CREATE TABLE stdhargab (
  idstdharga varchar(10) REFERENCES stdharga ON DELETE CASCADE,
  mtgkey     varchar(10),
  PRIMARY KEY (idstdharga, mtgkey)
);
CREATE TABLE stdhargad (
  idstdharga varchar(10) REFERENCES stdharga ON DELETE CASCADE,
  mtgkey     varchar(10),
  PRIMARY KEY (idstdharga, mtgkey)
);
CREATE TABLE stdhargar (
  idstdharga varchar(10) REFERENCES stdharga ON DELETE CASCADE,
  mtgkey     varchar(10),
  PRIMARY KEY (idstdharga, mtgkey)
);

-- Worksheet: the worksheet of account totals (WorksheetControl), read only.
CREATE TABLE worksheet (
  kdper varchar(30) PRIMARY KEY,
  nmper varchar(200),
  nilai numeric(18,2) NOT NULL DEFAULT 0
);

-- Zkode: the kinds of accounts a payment is for (ZkodeControl's constants).
CREATE TABLE zkode (
  idxkode integer PRIMARY KEY,
  uraian  varchar(100)
);

-- borrowed from area acct: table persacc
CREATE TABLE persacc (
  kdpers varchar(1) PRIMARY KEY,
  nmpers varchar(100)
);

-- borrowed from area acct: table jakas
CREATE TABLE jakas (
  kdakas   varchar(10) PRIMARY KEY,
  labelkas varchar(200),
  nmakas   varchar(200)
);

-- borrowed from area acct: table setdlra (a revenue account and the LRA account it is reported under)
CREATE TABLE setdlra (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangd ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangdlra ON DELETE CASCADE
);

-- borrowed from area acct: table setkdp (a construction-in-progress account and its capital expenditure accounts)
CREATE TABLE setkdp (
  mtgkeykdp varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  mtgkeybm  varchar(10) REFERENCES matangr ON DELETE CASCADE,
  PRIMARY KEY (mtgkeykdp, mtgkeybm)
);

-- Area program
-- Mpgrm: the master list of programs (MpgrmControl), under an affair (a unit of the affairs level) or none.
CREATE TABLE mpgrm (
  idprgrm varchar(10) PRIMARY KEY,
  unitkey varchar(10) REFERENCES daftunit,
  nuprgrm varchar(30) NOT NULL,
  nmprgrm varchar(300)
);

-- Mkegiatan: the master list of activities and sub-activities (MkegiatanControl, MsubkegiatanControl,
-- MsubparkegControl): a sub-activity's code starts with its parent activity's; levelkeg as the
-- screens set it; type H a header (it has sub-activities), D a detail; kdkeg_induk the parent
-- activity of Mparkeg.
CREATE TABLE mkegiatan (
  kdkegunit    varchar(10) PRIMARY KEY,
  idprgrm      varchar(10) REFERENCES mpgrm,
  nukeg        varchar(30) NOT NULL,
  nmkegunit    varchar(300),
  levelkeg     varchar(3),
  type         varchar(1),
  kdperspektif varchar(10),
  kdkeg_induk  varchar(10),
  ket          varchar(500)
);

-- Mparkeg: the parent activities of a program (MparkegControl).
CREATE TABLE mparkeg (
  kdkeg_induk  varchar(10),
  idprgrm      varchar(10) REFERENCES mpgrm,
  nukeg        varchar(30) NOT NULL,
  nmkegunit    varchar(300),
  levelkeg     varchar(3),
  type         varchar(1),
  kdperspektif varchar(10),
  ket          varchar(500),
  PRIMARY KEY (kdkeg_induk, idprgrm)
);

-- Pgrmunit: the programs of a unit in a stage (PgrmunitControl).
CREATE TABLE pgrmunit (
  kdtahap varchar(2),
  unitkey varchar(10) REFERENCES daftunit,
  idprgrm varchar(10) REFERENCES mpgrm,
  PRIMARY KEY (kdtahap, unitkey, idprgrm)
);

-- Setkegskpd: the activities of the master list a unit may take (SetkegskpdControl).
CREATE TABLE setkegskpd (
  kdkegunit varchar(10) REFERENCES mkegiatan,
  unitkey   varchar(10) REFERENCES daftunit,
  idprgrm   varchar(10) REFERENCES mpgrm,
  kdtahap   varchar(2),
  PRIMARY KEY (kdkegunit, unitkey, idprgrm)
);

-- Sifatkeg: the kinds of activity (SifatkegControl).
CREATE TABLE sifatkeg (
  kdsifat varchar(2) PRIMARY KEY,
  nmsifat varchar(100)
);

-- Jprioritas: the priorities, a tree by their dotted codes (JprioritasControl); type H has children.
CREATE TABLE jprioritas (
  priokey varchar(10) PRIMARY KEY,
  kdprio  varchar(30) NOT NULL,
  nmprio  varchar(300),
  type    varchar(1)
);

-- Priokeg: the activities of a priority (PriokegControl).
CREATE TABLE priokeg (
  priokey   varchar(10) REFERENCES jprioritas ON DELETE CASCADE,
  kdkegunit varchar(10) REFERENCES mkegiatan ON DELETE CASCADE,
  PRIMARY KEY (priokey, kdkegunit)
);

-- Jkinkeg: the kinds of performance indicator (JkinkegControl).
CREATE TABLE jkinkeg (
  kdjkk varchar(2) PRIMARY KEY,
  urjkk varchar(200)
);

-- Kinkeg: the performance indicators of a unit's activity in a stage (KinkegControl).
CREATE TABLE kinkeg (
  unitkey   varchar(10),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  kdjkk     varchar(2) REFERENCES jkinkeg,
  tolokur   varchar(500),
  target    varchar(500),
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, kdjkk)
);

-- Kinnon: the performance indicators of a unit outside its activities (KinnonControl):
-- idxkode 1 revenue, 3 indirect spending, 5 financing.
CREATE TABLE kinnon (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  idxkode integer,
  kdjkk   varchar(2) REFERENCES jkinkeg,
  tolokur varchar(500),
  target  varchar(500),
  PRIMARY KEY (unitkey, kdtahap, idxkode, kdjkk)
);

-- Nskup: a unit's figures for a stage (NskupControl): nilai its SK UP amount, pagu its ceiling.
CREATE TABLE nskup (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  pagu    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap)
);

-- Sbdanab, Sbdanar, Sbdanartl: the fund sources of a budget account of financing, of an
-- activity's spending and of indirect spending (SbdanabControl, SbdanarControl, SbdanartlControl).
CREATE TABLE sbdanab (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  mtgkey  varchar(10),
  kddana  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kddana)
);
CREATE TABLE sbdanar (
  unitkey   varchar(10) REFERENCES daftunit,
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  kddana    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, mtgkey, kddana)
);
CREATE TABLE sbdanartl (
  unitkey   varchar(10) REFERENCES daftunit,
  kdtahap   varchar(2),
  mtgkey    varchar(10),
  kddana    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  nilaipls1 numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kddana)
);

-- Sbdanakeg: the fund sources of a unit's activity in a stage (SbdanakegControl).
CREATE TABLE sbdanakeg (
  unitkey   varchar(10) REFERENCES daftunit,
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  kddana    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, kddana)
);

-- Tables of later areas that this area's functions and screens read, from their screens'
-- properties; their areas complete them and their maps.
-- later area dpa: table daskr (DaskrControl): the DPA lines of an activity.
CREATE TABLE daskr (
  unitkey   varchar(10) REFERENCES daftunit,
  kdtahap   varchar(2),
  idxdask   varchar(10),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, kdkegunit, mtgkey)
);
-- later area acct: table jperspektif (JperspektifControl): the perspectives of an activity.
CREATE TABLE jperspektif (
  kdperspektif varchar(10) PRIMARY KEY,
  nmperspektif varchar(200),
  ket          varchar(500)
);

-- Area spd
-- Jdsrsko: the bases of an SPD (JdsrskoControl): 1 the DPA, 2 outside the DPA.
CREATE TABLE jdsrsko (
  kddsr varchar(2) PRIMARY KEY,
  nmdsr varchar(100)
);
-- Sko: an SPD, the decree that provides the budget of a unit for the months kd_bulan1 to
-- kd_bulan2 (SkoControl, SkorControl, SkoglobalControl); idxkode the kind of lines the screen
-- shows (1 revenue, 2 activities, 3 indirect spending, 5 financing); approved when tglvalid is set.
CREATE TABLE sko (
  idxsko     varchar(10) PRIMARY KEY,
  unitkey    varchar(10) REFERENCES daftunit,
  kdtahap    varchar(2),
  idxkode    integer NOT NULL DEFAULT 1,
  kdkegunit  varchar(10),
  nosko      varchar(50) NOT NULL,
  tglsko     date,
  keterangan varchar(500),
  kd_bulan1  integer NOT NULL DEFAULT 1,
  kd_bulan2  integer NOT NULL DEFAULT 1,
  idxttd     varchar(10),
  kddsr      varchar(2) REFERENCES jdsrsko,
  idxdask    varchar(10),
  tglvalid   date
);
-- Skordet: the SPD's lines of an activity's spending (SkordetControl, SkokegdetControl,
-- SkodetrkegControl); an account once an activity of an SPD.
CREATE TABLE skordet (
  idxsko    varchar(10) REFERENCES sko ON DELETE CASCADE,
  unitkey   varchar(10),
  kdkegunit varchar(10) NOT NULL DEFAULT '',
  mtgkey    varchar(10) REFERENCES matangr,
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (idxsko, unitkey, kdkegunit, mtgkey)
);
-- Skortldet: the SPD's lines of indirect spending (SkortldetControl, SkortldetglobalControl).
CREATE TABLE skortldet (
  idxsko  varchar(10) REFERENCES sko ON DELETE CASCADE,
  unitkey varchar(10),
  mtgkey  varchar(10) REFERENCES matangr,
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (idxsko, unitkey, mtgkey)
);
-- Skobdet: the SPD's lines of financing (SkobdetControl, SkobdetglobalControl).
CREATE TABLE skobdet (
  idxsko  varchar(10) REFERENCES sko ON DELETE CASCADE,
  unitkey varchar(10),
  mtgkey  varchar(10) REFERENCES matangb,
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (idxsko, unitkey, mtgkey)
);
-- Skoddet: the SPD's lines of revenue (SkoddetControl, SkoddetglobalControl).
CREATE TABLE skoddet (
  idxsko  varchar(10) REFERENCES sko ON DELETE CASCADE,
  unitkey varchar(10),
  mtgkey  varchar(10) REFERENCES matangd,
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (idxsko, unitkey, mtgkey)
);
-- borrowed from area dpa: table daskrtl (DaskrtlControl): the DPA lines of indirect spending.
CREATE TABLE daskrtl (
  unitkey varchar(10),
  kdtahap varchar(2),
  idxdask varchar(10),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (mtgkey, unitkey, idxdask)
);
-- borrowed from area dpa: table daskb (DaskbControl): the DPA lines of financing.
CREATE TABLE daskb (
  unitkey varchar(10),
  kdtahap varchar(2),
  idxdask varchar(10),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (mtgkey, unitkey, idxdask)
);
-- borrowed from area dpa: table daskd (DaskdControl): the DPA lines of revenue.
CREATE TABLE daskd (
  unitkey varchar(10),
  kdtahap varchar(2),
  idxdask varchar(10),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (mtgkey, unitkey, idxdask)
);
-- borrowed from area dpa: tables daskblnr, daskblnrtl, daskblnb (DaskblnrControl,
-- DaskblnrtlControl, DaskblnbControl): the DPA's cash plans, a line's amount a month.
CREATE TABLE daskblnr (
  unitkey   varchar(10),
  kdtahap   varchar(2),
  idxdask   varchar(10),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  kd_bulan  integer,
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, kd_bulan)
);
CREATE TABLE daskblnrtl (
  unitkey  varchar(10),
  kdtahap  varchar(2),
  idxdask  varchar(10),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, mtgkey, kd_bulan)
);
CREATE TABLE daskblnb (
  unitkey  varchar(10),
  kdtahap  varchar(2),
  idxdask  varchar(10),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, mtgkey, kd_bulan)
);

-- Area rka
-- The budget plans (RKA) of a stage: one value per account, its breakdown tree and its cash plan.

-- Raskr: direct expenditure of an activity, one row per account (RaskrControl).
CREATE TABLE raskr (
  unitkey   varchar(10),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, mtgkey)
);

-- Raskd: revenue of a unit (RaskdControl); Raskb: financing (RaskbControl); Raskrtl: indirect
-- expenditure (RaskrtlControl); one row per account.
CREATE TABLE raskd (
  unitkey varchar(10),
  kdtahap varchar(2),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey)
);
CREATE TABLE raskb (
  unitkey varchar(10),
  kdtahap varchar(2),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey)
);
CREATE TABLE raskrtl (
  unitkey varchar(10),
  kdtahap varchar(2),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey)
);

-- Raskdetr, Raskdetd, Raskdetb, Raskdetrtl: the breakdown trees of an account (Raskdet*Control):
-- lines coded by kdjabar ("01.", "01.01."), a header (type H) summing the details (type D)
-- below it; subtotal = jumbyek (the computed ekspresi) * tarif.
CREATE TABLE raskdetr (
  unitkey      varchar(10),
  kdtahap      varchar(2),
  kdkegunit    varchar(10) NOT NULL,
  mtgkey       varchar(10),
  kdnilai      varchar(10),
  kdjabar      varchar(50),
  uraian       varchar(500),
  ekspresi     varchar(200),
  jumbyek      numeric(18,2) NOT NULL DEFAULT 0,
  satuan       varchar(50),
  tarif        numeric(18,2) NOT NULL DEFAULT 0,
  subtotal     numeric(18,2) NOT NULL DEFAULT 0,
  type         varchar(1) NOT NULL DEFAULT 'D',
  idstdharga   varchar(10),
  kddana       varchar(10),
  inclsubtotal boolean NOT NULL DEFAULT false,
  PRIMARY KEY (kdtahap, mtgkey, unitkey, kdnilai)
);
CREATE TABLE raskdetd (
  unitkey      varchar(10),
  kdtahap      varchar(2),
  mtgkey       varchar(10),
  kdnilai      varchar(10),
  kdjabar      varchar(50),
  uraian       varchar(500),
  ekspresi     varchar(200),
  jumbyek      numeric(18,2) NOT NULL DEFAULT 0,
  satuan       varchar(50),
  tarif        numeric(18,2) NOT NULL DEFAULT 0,
  subtotal     numeric(18,2) NOT NULL DEFAULT 0,
  type         varchar(1) NOT NULL DEFAULT 'D',
  idstdharga   varchar(10),
  inclsubtotal boolean NOT NULL DEFAULT false,
  PRIMARY KEY (kdtahap, mtgkey, unitkey, kdnilai)
);
CREATE TABLE raskdetb (
  unitkey      varchar(10),
  kdtahap      varchar(2),
  mtgkey       varchar(10),
  kdnilai      varchar(10),
  kdjabar      varchar(50),
  uraian       varchar(500),
  ekspresi     varchar(200),
  jumbyek      numeric(18,2) NOT NULL DEFAULT 0,
  satuan       varchar(50),
  tarif        numeric(18,2) NOT NULL DEFAULT 0,
  subtotal     numeric(18,2) NOT NULL DEFAULT 0,
  type         varchar(1) NOT NULL DEFAULT 'D',
  idstdharga   varchar(10),
  kddana       varchar(10),
  inclsubtotal boolean NOT NULL DEFAULT false,
  PRIMARY KEY (kdtahap, mtgkey, unitkey, kdnilai)
);
CREATE TABLE raskdetrtl (
  unitkey      varchar(10),
  kdtahap      varchar(2),
  mtgkey       varchar(10),
  kdnilai      varchar(10),
  kdjabar      varchar(50),
  uraian       varchar(500),
  ekspresi     varchar(200),
  jumbyek      numeric(18,2) NOT NULL DEFAULT 0,
  satuan       varchar(50),
  tarif        numeric(18,2) NOT NULL DEFAULT 0,
  subtotal     numeric(18,2) NOT NULL DEFAULT 0,
  type         varchar(1) NOT NULL DEFAULT 'D',
  idstdharga   varchar(10),
  inclsubtotal boolean NOT NULL DEFAULT false,
  PRIMARY KEY (kdtahap, mtgkey, unitkey, kdnilai)
);

-- Raskblnr, Raskblnd, Raskblnb, Raskblnrtl: the monthly cash plan of each account
-- (Raskbln*Control; the quarterly screens Rasktrw* show them by quarter).
CREATE TABLE raskblnr (
  unitkey   varchar(10),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  kd_bulan  integer,
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, mtgkey, kd_bulan)
);
CREATE TABLE raskblnd (
  unitkey  varchar(10),
  kdtahap  varchar(2),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kd_bulan)
);
CREATE TABLE raskblnb (
  unitkey  varchar(10),
  kdtahap  varchar(2),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kd_bulan)
);
CREATE TABLE raskblnrtl (
  unitkey  varchar(10),
  kdtahap  varchar(2),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kd_bulan)
);

-- Kaskeg: the monthly cash plan of an activity (KaskegControl and its quarterly kinds).
CREATE TABLE kaskeg (
  unitkey   varchar(10),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  kd_bulan  integer,
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  tglvalid  date,
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, kd_bulan)
);

-- Kasd, Kasrtl, Kasb: the monthly cash plans of a unit's revenue, indirect expenditure and
-- financing (Kasd/Kasrtl/KasbControl; Kasb per kode 61 receipts, 62 expenditure).
CREATE TABLE kasd (
  unitkey  varchar(10),
  kdtahap  varchar(2),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  tglvalid date,
  PRIMARY KEY (unitkey, kdtahap, kd_bulan)
);
CREATE TABLE kasrtl (
  unitkey  varchar(10),
  kdtahap  varchar(2),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  tglvalid date,
  PRIMARY KEY (unitkey, kdtahap, kd_bulan)
);
CREATE TABLE kasb (
  unitkey  varchar(10),
  kdtahap  varchar(2),
  kode     varchar(2),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  tglvalid date,
  PRIMARY KEY (unitkey, kdtahap, kode, kd_bulan)
);

-- Rkasah: a unit's plan approved for a stage (RkasahControl).
CREATE TABLE rkasah (
  unitkey varchar(10),
  kdtahap varchar(2),
  tglsah  date,
  PRIMARY KEY (unitkey, kdtahap)
);

-- Tahapsah: the approval documents of a stage (TahapsahControl); 03 APBD by-law, 04 its decree.
CREATE TABLE tahapsah (
  kdtahap  varchar(2),
  kddoksah varchar(2),
  nosah    varchar(50),
  tglsah   date,
  ket      varchar(200),
  PRIMARY KEY (kdtahap, kddoksah)
);

-- borrowed from area sp2d: tables sp2ddetr, sp2ddetb (the disbursements, SP2D, per account)
CREATE TABLE sp2ddetr (
  unitkey   varchar(10),
  nosp2d    varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nojetra   varchar(2),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosp2d, kdkegunit, mtgkey, nojetra)
);
CREATE TABLE sp2ddetb (
  unitkey varchar(10),
  nosp2d  varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosp2d, mtgkey, nojetra)
);

-- Area reports
-- Laporsah: the units whose reports are approved, up to a month (LaporsahControl).
CREATE TABLE laporsah (
  unitkey  varchar(10) PRIMARY KEY REFERENCES daftunit,
  kd_bulan integer NOT NULL REFERENCES bulan
);
-- (the lookup lists of db/maps/Lookup.xml read these tables of areas merged at the same time)
-- borrowed from area dpa: table skdask
CREATE TABLE skdask (
  unitkey   varchar(10) REFERENCES daftunit,
  idxdask   varchar(10),
  kdtahap   varchar(2),
  idxkode   integer NOT NULL,
  kdkegunit varchar(10),
  kode      varchar(2),
  nodask    varchar(100),
  tgldask   date,
  tglvalid  date,
  ketdask   varchar(500),
  nosah     varchar(50),
  idxttd1   varchar(10),
  idxttd2   varchar(10),
  PRIMARY KEY (unitkey, idxdask)
);
-- borrowed from area spp1: table spp
CREATE TABLE spp (
  unitkey   varchar(10) REFERENCES daftunit,
  nospp     varchar(50),
  kdstatus  varchar(2),
  idxkode   integer,
  keybend   varchar(10),
  idxsko    varchar(10),
  idxttd    varchar(10),
  kdp3      varchar(20),
  kd_bulan  integer,
  tgspp     date,
  tglvalid  date,
  noreg     varchar(10),
  ketotor   varchar(500),
  keperluan varchar(500),
  penolakan varchar(2),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  idprgrm   varchar(10),
  nokontrak varchar(50),
  noba      varchar(50),
  nosk      varchar(50),
  status    varchar(2),
  kodegaji  varchar(10),
  PRIMARY KEY (unitkey, nospp)
);
-- borrowed from area spp1: table antarbyr
CREATE TABLE antarbyr (
  unitkey   varchar(10) REFERENCES daftunit,
  nospm     varchar(50),
  nospp     varchar(50),
  kdstatus  varchar(2),
  idxkode   integer,
  keybend   varchar(10),
  idxsko    varchar(10),
  idxttd    varchar(10),
  kdp3      varchar(20),
  kd_bulan  integer,
  tglspm    date,
  tglvalid  date,
  noreg     varchar(10),
  ketotor   varchar(500),
  keperluan varchar(500),
  penolakan varchar(2),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  nokontrak varchar(50),
  kddana    varchar(10),
  kodegaji  varchar(10),
  PRIMARY KEY (unitkey, nospm)
);
-- borrowed from area spp1: table panjar
CREATE TABLE panjar (
  unitkey   varchar(10) REFERENCES daftunit,
  nopanjar  varchar(50),
  kdstatus  varchar(2),
  keybend   varchar(10),
  idxkode   integer,
  tglpanjar date,
  tglvalid  date,
  reff      varchar(100),
  uraian    varchar(500),
  sttunai   boolean NOT NULL DEFAULT false,
  stbank    boolean NOT NULL DEFAULT false,
  PRIMARY KEY (unitkey, nopanjar)
);
-- borrowed from area spp1: table jpajak
CREATE TABLE jpajak (
  pjkkey   varchar(10) PRIMARY KEY,
  kdpajak  varchar(10),
  nmpajak  varchar(200),
  rumuspjk varchar(200),
  mtgkey   varchar(10)
);
-- borrowed from area spp1: table stattrs
CREATE TABLE stattrs (
  kdstatus   varchar(2) PRIMARY KEY,
  lblstatus  varchar(20),
  uraian     varchar(200)
);
-- borrowed from area spp2: table berita
CREATE TABLE berita (
  unitkey   varchar(10) REFERENCES daftunit,
  noba      varchar(50),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  nokon     varchar(50),
  kdstatus  varchar(3),
  tglba     date,
  uraiba    varchar(500),
  tglvalid  date,
  PRIMARY KEY (unitkey, noba)
);
-- borrowed from area spp2: table kontrak
CREATE TABLE kontrak (
  unitkey    varchar(10) REFERENCES daftunit,
  nokon      varchar(50),
  kdtahap    varchar(2),
  kdkegunit  varchar(10),
  kdp3       varchar(20),
  tglkon     date,
  tglslskonk date,
  uraian     varchar(500),
  nilai      numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nokon)
);
-- borrowed from area spp2: table pspj
CREATE TABLE pspj (
  unitkey    varchar(10) REFERENCES daftunit,
  nospj      varchar(50),
  kdtahap    varchar(2),
  idxkode    integer,
  kdstatus   varchar(3),
  keybend    varchar(10),
  kdkegunit  varchar(10),
  tglspj     date,
  tglbuku    date,
  nosah      varchar(50),
  tglsah     date,
  tglvalid   date,
  keterangan varchar(500),
  PRIMARY KEY (unitkey, nospj)
);
-- borrowed from area sp2d: table dp
CREATE TABLE dp (
  nodp     varchar(50) PRIMARY KEY,
  tgldp    date,
  berita   varchar(500),
  idxttd   varchar(10),
  idxkode  integer,
  unitkey  varchar(10),
  tglvalid date
);
-- borrowed from area sp2d: table dpdet
CREATE TABLE dpdet (
  nodp    varchar(50) REFERENCES dp ON DELETE CASCADE,
  unitkey varchar(10),
  nosp2d  varchar(50),
  uraidp  varchar(500),
  PRIMARY KEY (nodp, unitkey, nosp2d)
);
-- borrowed from area sp2d: table sp2dsalur
CREATE TABLE sp2dsalur (
  nosalur   varchar(30) PRIMARY KEY,
  nocek     varchar(30),
  tanggal   date,
  uraisalur varchar(500)
);
-- borrowed from area sp2d: table doklkp
CREATE TABLE doklkp (
  nodoklkp  varchar(50) PRIMARY KEY,
  nosp2d    varchar(50),
  tgldoklkp date,
  uraian    varchar(500),
  tglvalid  date
);
-- borrowed from area sp2d: table ujilkp
CREATE TABLE ujilkp (
  nodoklkp      varchar(50) REFERENCES doklkp ON DELETE CASCADE,
  nip           varchar(30) REFERENCES pegawai,
  tglperiksa    date,
  tglditeruskan date,
  uraian        varchar(500),
  PRIMARY KEY (nodoklkp, nip)
);
-- borrowed from area spp2: table beritadetr
CREATE TABLE beritadetr (
  unitkey varchar(10),
  noba    varchar(50),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, noba, mtgkey),
  FOREIGN KEY (unitkey, noba) REFERENCES berita ON DELETE CASCADE
);
