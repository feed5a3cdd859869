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
-- assigns it (the user screens' maps read them here). Keyed as the screen is: stage, unit, activity.
CREATE TABLE kegunit (
  kdkegunit  varchar(10),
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
  noprior    integer NOT NULL DEFAULT 0,
  PRIMARY KEY (kdtahap, unitkey, kdkegunit)
);

-- Userkeg: the activities a user works on (UserkegControl).
CREATE TABLE userkeg (
  userid     varchar(10) REFERENCES appuser ON DELETE CASCADE,
  kdkegunit  varchar(10),
  unituserid varchar(10) REFERENCES daftunit,
  kdtahap    varchar(2),
  mtgkey     varchar(10),
  type       varchar(1),
  PRIMARY KEY (userid, kdkegunit, unituserid),
  FOREIGN KEY (kdtahap, unituserid, kdkegunit) REFERENCES kegunit
);

-- Bendkeg: the activities a treasurer pays for (BendkegControl).
CREATE TABLE bendkeg (
  keybend   varchar(10),
  unitkey   varchar(10) REFERENCES daftunit,
  kdkegunit varchar(10),
  kdtahap   varchar(2),
  mtgkey    varchar(10),
  type      varchar(1),
  PRIMARY KEY (keybend, unitkey, kdkegunit),
  FOREIGN KEY (kdtahap, unitkey, kdkegunit) REFERENCES kegunit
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
  kdkegunit varchar(10),
  nip       varchar(30) REFERENCES pegawai,
  PRIMARY KEY (kdtahap, unitkey, kdkegunit),
  FOREIGN KEY (kdtahap, unitkey, kdkegunit) REFERENCES kegunit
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
-- Jbend: the kinds of treasurer (JbendControl, area acct) and the balance-sheet account of each.
CREATE TABLE jbend (
  jns_bend  varchar(2) PRIMARY KEY,
  urai_bend varchar(100),
  mtgkey    varchar(10)
);
-- Jkelola: the kinds of management of a unit (JkelolaControl, area acct).
CREATE TABLE jkelola (
  kdkelola  varchar(10) PRIMARY KEY,
  nmkelola  varchar(100),
  ketkelola varchar(200)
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
-- (SikdpemdaControl), which names no keys. The unit's, program's and activity's codes are as wide as
-- in daftunit, mpgrm and mkegiatan, from which the SIKD computations (WSP_SIKD...) take them.
CREATE TABLE sikdpemda (
  kdpemda varchar(10), tahun varchar(4), kddata varchar(10), satker varchar(50),
  kdurus varchar(10), uraiurus varchar(200), kdorgan varchar(30), uraiorgan varchar(200),
  kdfung varchar(10), uraifung varchar(200), kdsubfung varchar(10), uraisubfung varchar(200),
  kdsubfungdet varchar(10), uraisubfungdet varchar(200), kdkelurus varchar(10), uraikelurus varchar(200),
  kdpgrm varchar(30), uraipgrm varchar(200), kdkeg varchar(30), uraikeg varchar(200),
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

-- Persacc: the normal sides of an account, D debit and K credit (PersaccControl, area acct).
CREATE TABLE persacc (
  kdpers varchar(1) PRIMARY KEY,
  nmpers varchar(100)
);

-- Jakas: the groups of the cash-flow statement (JakasControl, area acct).
CREATE TABLE jakas (
  kdakas   varchar(10) PRIMARY KEY,
  labelkas varchar(200),
  nmakas   varchar(200)
);

-- Area acct (made with area coa): table setdlra (a revenue account and the LRA account it is reported under)
CREATE TABLE setdlra (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangd ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangdlra ON DELETE CASCADE
);

-- Area acct (made with area coa): table setkdp (a construction-in-progress account and its capital expenditure accounts)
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

-- Rekkeg: the expenditure accounts of an activity of the master list (RekkegControl).
CREATE TABLE rekkeg (
  kdkegunit varchar(10) REFERENCES mkegiatan ON DELETE CASCADE,
  mtgkey    varchar(10) REFERENCES matangr ON DELETE CASCADE,
  PRIMARY KEY (kdkegunit, mtgkey)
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
-- Jperspektif: the perspectives of an activity (JperspektifControl, area acct).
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


-- Area dpa
-- Skdask: the DPA decrees of a unit in a stage (SkdaskControl, SkdaskukControl): idxkode 1 revenue,
-- 2 an activity's spending (kdkegunit), 3 indirect spending, 5 financing (kode 61 receipts, 62
-- expenditure); tglvalid its approval date, empty while a draft.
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

-- Daskd, Daskrtl, Daskb: the DPA lines of revenue, indirect spending and financing (DaskdControl,
-- DaskrtlControl, DaskbControl and their shift kinds); daskr above the lines of an activity.
CREATE TABLE daskd (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  idxdask varchar(10),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, mtgkey)
);
CREATE TABLE daskrtl (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  idxdask varchar(10),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, mtgkey)
);
CREATE TABLE daskb (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  idxdask varchar(10),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, mtgkey)
);

-- Daskblnr, Daskblnd, Daskblnrtl, Daskblnb: the cash plan of a DPA line, one row a month
-- (Daskbln*Control; the quarters of Dasktrw* and the totals of Dask*Kas are read from them).
CREATE TABLE daskblnr (
  unitkey   varchar(10) REFERENCES daftunit,
  kdtahap   varchar(2),
  idxdask   varchar(10),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  kd_bulan  integer,
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, kd_bulan)
);
CREATE TABLE daskblnd (
  unitkey  varchar(10) REFERENCES daftunit,
  kdtahap  varchar(2),
  idxdask  varchar(10),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, mtgkey, kd_bulan)
);
CREATE TABLE daskblnrtl (
  unitkey  varchar(10) REFERENCES daftunit,
  kdtahap  varchar(2),
  idxdask  varchar(10),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, mtgkey, kd_bulan)
);
CREATE TABLE daskblnb (
  unitkey  varchar(10) REFERENCES daftunit,
  kdtahap  varchar(2),
  idxdask  varchar(10),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, idxdask, mtgkey, kd_bulan)
);

-- Daskdetr, Daskdetd, Daskdetrtl, Daskdetb: the breakdown trees of a DPA line (Daskdet*Control):
-- lines coded by kdjabar ("01.", "01.01."), a header (type H) over the details (type D);
-- subtotal = jumbyek (the computed ekspresi) * tarif.
CREATE TABLE daskdetr (
  unitkey      varchar(10) REFERENCES daftunit,
  kdtahap      varchar(2),
  idxdask      varchar(10),
  kdkegunit    varchar(10),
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
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kdnilai)
);
CREATE TABLE daskdetd (
  unitkey      varchar(10) REFERENCES daftunit,
  kdtahap      varchar(2),
  idxdask      varchar(10),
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
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kdnilai)
);
CREATE TABLE daskdetrtl (
  unitkey      varchar(10) REFERENCES daftunit,
  kdtahap      varchar(2),
  idxdask      varchar(10),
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
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kdnilai)
);
CREATE TABLE daskdetb (
  unitkey      varchar(10) REFERENCES daftunit,
  kdtahap      varchar(2),
  idxdask      varchar(10),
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
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kdnilai)
);

-- Daskl: a unit's DPA of earlier years carried on to this year's decree (DasklControl);
-- Daskrl: its lines of an activity, the amount and what was realised (DaskrlControl);
-- Daskdetrl: their breakdown tree (DaskdetrlControl).
CREATE TABLE daskl (
  unitkey   varchar(10) REFERENCES daftunit,
  kdtahun   varchar(4),
  idxdask   varchar(10),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  nodaskini varchar(100),
  tglskdpa  date,
  uraian    varchar(500),
  PRIMARY KEY (unitkey, kdtahun, idxdask)
);
CREATE TABLE daskrl (
  unitkey   varchar(10) REFERENCES daftunit,
  idxdask   varchar(10),
  kdtahun   varchar(4),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  real      numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, idxdask, kdtahun, kdkegunit, mtgkey)
);
CREATE TABLE daskdetrl (
  unitkey      varchar(10) REFERENCES daftunit,
  kdtahun      varchar(4),
  idxdask      varchar(10),
  kdkegunit    varchar(10),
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
  PRIMARY KEY (mtgkey, unitkey, kdnilai, kdtahun)
);

-- Daskum: the general provisions of a DPA (DaskumControl); Daskumd, Daskumr, Daskumb: the
-- accounts of revenue, spending and financing that a provision names, with its text for each.
CREATE TABLE daskum (
  kddaskum  varchar(20) PRIMARY KEY,
  unitkey   varchar(10) REFERENCES daftunit,
  nodaskum  varchar(100),
  isidaskum varchar(2000)
);
CREATE TABLE daskumd (
  kddaskum   varchar(20) REFERENCES daskum ON DELETE CASCADE,
  mtgkey     varchar(10),
  uraidaskum varchar(2000),
  PRIMARY KEY (mtgkey, kddaskum)
);
CREATE TABLE daskumr (
  kddaskum   varchar(20) REFERENCES daskum ON DELETE CASCADE,
  mtgkey     varchar(10),
  uraidaskum varchar(2000),
  PRIMARY KEY (mtgkey, kddaskum)
);
CREATE TABLE daskumb (
  kddaskum   varchar(20) REFERENCES daskum ON DELETE CASCADE,
  mtgkey     varchar(10),
  uraidaskum varchar(2000),
  PRIMARY KEY (mtgkey, kddaskum)
);

-- Dashutang: the legal basis of a financing account, the by-law and the agreement
-- (DashutangControl); a financing line is carried to the DPA only with both.
CREATE TABLE dashutang (
  mtgkey   varchar(10) PRIMARY KEY,
  noakad   varchar(100),
  noperda  varchar(100),
  norekmen varchar(100)
);

-- Area spp1
-- Spp: the payment requests (SPP) of a unit (SppControl and its kinds SppbllsControl, SppgjControl,
-- SpprControl, SppupControl); idxkode is the kind of spending (ZkodeControl), kdstatus the kind of
-- request (21 UP, 22 GU, 23 TU, 24 LS, 25 LS by contract), idxsko the SPD it draws on.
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
-- The lines of an SPP: the activity accounts (SppdetrControl and its kinds), the indirect spending
-- accounts (SppdetrtlControl), the financing accounts (SppdetbControl, SppdetbupControl) and the
-- revenue accounts (SppdetdControl); nojetra is the kind of line (21 spending, 23 deduction).
CREATE TABLE sppdetr (
  unitkey   varchar(10),
  nospp     varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nojetra   varchar(2),
  noba      varchar(50),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospp, kdkegunit, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nospp) REFERENCES spp ON DELETE CASCADE
);
CREATE TABLE sppdetrtl (
  unitkey varchar(10),
  nospp   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospp, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nospp) REFERENCES spp ON DELETE CASCADE
);
CREATE TABLE sppdetb (
  unitkey varchar(10),
  nospp   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospp, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nospp) REFERENCES spp ON DELETE CASCADE
);
CREATE TABLE sppdetd (
  unitkey varchar(10),
  nospp   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospp, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nospp) REFERENCES spp ON DELETE CASCADE
);
-- The fund sources of an SPP line (SppdetbdanaControl, SppdetrdanaControl, SppdetrtldanaControl).
CREATE TABLE sppdetbdana (
  unitkey varchar(10),
  nospp   varchar(50),
  mtgkey  varchar(10),
  kddana  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospp, mtgkey, kddana)
);
CREATE TABLE sppdetrdana (
  unitkey   varchar(10),
  nospp     varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  kddana    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospp, kdkegunit, mtgkey, kddana)
);
CREATE TABLE sppdetrtldana (
  unitkey varchar(10),
  nospp   varchar(50),
  mtgkey  varchar(10),
  kddana  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospp, mtgkey, kddana)
);
-- Antarbyr: the payment orders (SPM) of a unit (AntarbyrControl and its kinds), each from an SPP.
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
-- The lines of an SPM, as those of its SPP (SpmdetrControl and its kinds, SpmdetrtlControl,
-- SpmdetbControl, SpmdetbupControl, SpmdetdControl), and their fund sources.
CREATE TABLE spmdetr (
  unitkey   varchar(10),
  nospm     varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nojetra   varchar(2),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospm, kdkegunit, mtgkey, nojetra)
);
CREATE TABLE spmdetrtl (
  unitkey varchar(10),
  nospm   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospm, mtgkey, nojetra)
);
CREATE TABLE spmdetb (
  unitkey varchar(10),
  nospm   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospm, mtgkey, nojetra)
);
CREATE TABLE spmdetd (
  unitkey varchar(10),
  nospm   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospm, mtgkey, nojetra)
);
CREATE TABLE spmdetbdana (
  unitkey varchar(10),
  nospm   varchar(50),
  mtgkey  varchar(10),
  kddana  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospm, mtgkey, kddana)
);
CREATE TABLE spmdetrdana (
  unitkey   varchar(10),
  nospm     varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  kddana    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospm, kdkegunit, mtgkey, kddana)
);
CREATE TABLE spmdetrtldana (
  unitkey varchar(10),
  nospm   varchar(50),
  mtgkey  varchar(10),
  kddana  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospm, mtgkey, kddana)
);
-- Spmpjk: the taxes withheld on an SPM (SpmpjkControl); Spmidbilling: their billing ids
-- (SpmidbillingControl), one per tax account.
CREATE TABLE spmpjk (
  unitkey    varchar(10),
  nospm      varchar(50),
  pjkkey     varchar(10),
  nilai      numeric(18,2) NOT NULL DEFAULT 0,
  keterangan varchar(500),
  PRIMARY KEY (unitkey, nospm, pjkkey)
);
CREATE TABLE spmidbilling (
  unitkey   varchar(10),
  nospm     varchar(50),
  kdper     varchar(30),
  idbilling varchar(30),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  jenis     varchar(10),
  kdakun    varchar(30),
  PRIMARY KEY (unitkey, nospm, kdper)
);
-- Tupb, Tupd, Tupr: the accounts of a closing set (Jurtup, by its number notutup), with the side
-- (kdpers, debit or credit) they are closed to: financing, revenue and spending accounts
-- (TupbControl, TupdControl, TuprControl).
CREATE TABLE tupb (
  notutup varchar(50),
  mtgkey  varchar(10),
  kdpers  varchar(1),
  PRIMARY KEY (notutup, mtgkey)
);
CREATE TABLE tupd (
  notutup varchar(50),
  mtgkey  varchar(10),
  kdpers  varchar(1),
  PRIMARY KEY (notutup, mtgkey)
);
CREATE TABLE tupr (
  notutup varchar(50),
  mtgkey  varchar(10),
  kdpers  varchar(1),
  PRIMARY KEY (notutup, mtgkey)
);
-- Sppgj: the salary codes an SPP of kind 4 was made from; Jgaji: the payroll's salary codes and
-- Gajirek: its amounts by unit, month, code and account, standing in for the payroll system that
-- TransferGaji reads.
CREATE TABLE jgaji (
  kodegaji varchar(10) PRIMARY KEY,
  uraigaji varchar(200)
);
CREATE TABLE gajirek (
  unitkey  varchar(10),
  kd_bulan integer,
  kodegaji varchar(10),
  mtgkey   varchar(10),
  nojetra  varchar(2) NOT NULL DEFAULT '21',
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kd_bulan, kodegaji, mtgkey, nojetra)
);
CREATE TABLE sppgj (
  unitkey  varchar(10),
  nospp    varchar(50),
  kodegaji varchar(10),
  PRIMARY KEY (unitkey, nospp, kodegaji)
);
-- Panjar: the advances a treasurer pays out (31, a withdrawal) or takes back (32, a return), in
-- cash (sttunai) or through the bank (stbank) (PanjarControl); Panjardet: their activities
-- (PanjardetControl).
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
CREATE TABLE panjardet (
  unitkey   varchar(10),
  nopanjar  varchar(50),
  kdkegunit varchar(10),
  nojetra   varchar(2),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nopanjar, kdkegunit, nojetra),
  FOREIGN KEY (unitkey, nopanjar) REFERENCES panjar ON DELETE CASCADE
);
-- borrowed from area sp2d: table sp2d, its SPM.
-- borrowed from area revenue: table jpajak (JpajakControl): the taxes and their formulas.
CREATE TABLE jpajak (
  pjkkey   varchar(10) PRIMARY KEY,
  kdpajak  varchar(20),
  nmpajak  varchar(200),
  rumuspjk varchar(200)
);

-- Area spp2
-- Kontrak: the contracts of a unit's activity (KontrakControl): the third party, dates and value;
-- with the setting vldkontrak 2 the value is the sum of its account lines.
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

-- Kontrakdetr: a contract's account lines (KontrakdetrControl), each the sum of its months.
CREATE TABLE kontrakdetr (
  unitkey varchar(10),
  nokon   varchar(50),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nokon, mtgkey),
  FOREIGN KEY (unitkey, nokon) REFERENCES kontrak ON DELETE CASCADE
);

-- Kontrakdetblnr: a contract line's amount by month (KontrakdetblnrControl).
CREATE TABLE kontrakdetblnr (
  unitkey  varchar(10),
  nokon    varchar(50),
  mtgkey   varchar(10),
  kd_bulan integer,
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nokon, mtgkey, kd_bulan),
  FOREIGN KEY (unitkey, nokon, mtgkey) REFERENCES kontrakdetr ON DELETE CASCADE
);

-- Adendum: the addenda of a contract (AdendumControl): nilai1 the value before, nilai2 the new one.
CREATE TABLE adendum (
  unitkey varchar(10),
  noadm   varchar(50),
  nokon   varchar(50),
  tgladm  date,
  nilai1  numeric(18,2) NOT NULL DEFAULT 0,
  nilai2  numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, noadm),
  FOREIGN KEY (unitkey, nokon) REFERENCES kontrak
);

-- Berita: the handover minutes (BAST) of a contract (BeritaControl, Beritabm, Beritanonbm); kdstatus
-- the kind (stattrs), tglvalid the date they were approved.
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

-- Beritadetr: the account lines of the minutes (BeritadetrControl and its views).
CREATE TABLE beritadetr (
  unitkey varchar(10),
  noba    varchar(50),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, noba, mtgkey),
  FOREIGN KEY (unitkey, noba) REFERENCES berita ON DELETE CASCADE
);

-- Beritapot: the deductions of the minutes (BeritapotControl), carried from an SP2D's deductions.
CREATE TABLE beritapot (
  unitkey   varchar(10),
  noba      varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nojetra   varchar(2),
  nosp2d    varchar(50),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, noba, kdkegunit, mtgkey, nojetra),
  FOREIGN KEY (unitkey, noba) REFERENCES berita ON DELETE CASCADE
);

-- Pspj: the treasurer's spending reports (SPJ) of a unit (PspjControl and its kinds): idxkode the
-- kind of spending, kdstatus the kind of proof, tglsah the approval, tglvalid the journal date.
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

-- Spjdetr: an SPJ's spending lines by activity and account (SpjdetrControl and its views);
-- nojetra the journal kind (41 realisation, 22 correction).
CREATE TABLE spjdetr (
  unitkey   varchar(10),
  nospj     varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nojetra   varchar(2),
  kddana    varchar(2),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospj, kdkegunit, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nospj) REFERENCES pspj ON DELETE CASCADE
);

-- Spjdetrtl: an SPJ's indirect spending lines (SpjdetrtlControl and its views).
CREATE TABLE spjdetrtl (
  unitkey varchar(10),
  nospj   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  kddana  varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospj, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nospj) REFERENCES pspj ON DELETE CASCADE
);

-- Spjdetb: an SPJ's financing and non-budget lines (SpjdetbControl).
CREATE TABLE spjdetb (
  unitkey varchar(10),
  nospj   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  kddana  varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospj, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nospj) REFERENCES pspj ON DELETE CASCADE
);

-- Spjdetd: an SPJ's revenue lines (SpjdetdControl).
CREATE TABLE spjdetd (
  unitkey varchar(10),
  nospj   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospj, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nospj) REFERENCES pspj ON DELETE CASCADE
);

-- Spjdetp: an SPJ's tax lines (SpjdetpControl).
CREATE TABLE spjdetp (
  unitkey varchar(10),
  nospj   varchar(50),
  pjkkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nospj, pjkkey),
  FOREIGN KEY (unitkey, nospj) REFERENCES pspj ON DELETE CASCADE
);

-- Spjspp: the SPJs that an SPP (GU) accounts for (SpjsppControl).
CREATE TABLE spjspp (
  unitkey varchar(10),
  nospp   varchar(50),
  nospj   varchar(50),
  PRIMARY KEY (unitkey, nospp, nospj),
  FOREIGN KEY (unitkey, nospj) REFERENCES pspj
);

-- borrowed from area spp: table sppba (SpprControl's Sppba): the minutes a payment request holds.
CREATE TABLE sppba (
  unitkey varchar(10),
  nospp   varchar(50),
  noba    varchar(50),
  PRIMARY KEY (unitkey, nospp, noba),
  FOREIGN KEY (unitkey, nospp) REFERENCES spp ON DELETE CASCADE
);

-- Area sp2d
-- Sp2d: the payment orders (SP2D) of a unit (Sp2dControl and its kinds Sp2dr, Sp2dup, Sp2dmulti,
-- Sp2djur); Idxkode the kind of accounts paid, Kdstatus the kind of payment (21 UP, 22 GU, 23 TU,
-- 24 LS, 25 LS by contract), Nospm the order to pay it is made from, Tglvalid set when approved.
CREATE TABLE sp2d (
  unitkey   varchar(10) REFERENCES daftunit,
  nosp2d    varchar(50),
  tglsp2d   date,
  idxkode   integer,
  kdstatus  varchar(2),
  nospm     varchar(50),
  tglspm    date,
  idxsko    varchar(10),
  keybend   varchar(10),
  idxttd    varchar(10),
  kdp3      varchar(20),
  kdkegunit varchar(10),
  nobbantu  varchar(50),
  nokontrak varchar(50),
  keperluan varchar(500),
  ketotor   varchar(500),
  noreg     varchar(10),
  penolakan varchar(1),
  tglvalid  date,
  PRIMARY KEY (unitkey, nosp2d)
);
-- The lines of an SP2D, one table a kind of account: Nojetra 21 the charge, 23 a deduction.
-- Sp2ddetr: an activity's spending (Sp2ddetrControl and its lists by activity).
CREATE TABLE sp2ddetr (
  unitkey   varchar(10),
  nosp2d    varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nojetra   varchar(2),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  kddana    varchar(10),
  PRIMARY KEY (unitkey, nosp2d, kdkegunit, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nosp2d) REFERENCES sp2d ON DELETE CASCADE
);
-- Sp2ddetrtl: indirect spending (Sp2ddetrtlControl, Sp2ddetrtljurControl).
CREATE TABLE sp2ddetrtl (
  unitkey varchar(10),
  nosp2d  varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  kddana  varchar(10),
  PRIMARY KEY (unitkey, nosp2d, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nosp2d) REFERENCES sp2d ON DELETE CASCADE
);
-- Sp2ddetb: financing and non-budget accounts (Sp2ddetbControl, Sp2ddetbup, Sp2ddetbna, Sp2ddetbjur).
CREATE TABLE sp2ddetb (
  unitkey varchar(10),
  nosp2d  varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  kddana  varchar(10),
  PRIMARY KEY (unitkey, nosp2d, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nosp2d) REFERENCES sp2d ON DELETE CASCADE
);
-- Sp2ddetd: revenue refunds (Sp2ddetdControl, Sp2ddetdjurControl).
CREATE TABLE sp2ddetd (
  unitkey varchar(10),
  nosp2d  varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosp2d, mtgkey, nojetra),
  FOREIGN KEY (unitkey, nosp2d) REFERENCES sp2d ON DELETE CASCADE
);
-- The fund sources of an SP2D line (Sp2ddetrdana, Sp2ddetrtldana, Sp2ddetbdana).
CREATE TABLE sp2ddetrdana (
  unitkey   varchar(10),
  nosp2d    varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  kddana    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosp2d, kdkegunit, mtgkey, kddana),
  FOREIGN KEY (unitkey, nosp2d) REFERENCES sp2d ON DELETE CASCADE
);
CREATE TABLE sp2ddetrtldana (
  unitkey varchar(10),
  nosp2d  varchar(50),
  mtgkey  varchar(10),
  kddana  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosp2d, mtgkey, kddana),
  FOREIGN KEY (unitkey, nosp2d) REFERENCES sp2d ON DELETE CASCADE
);
CREATE TABLE sp2ddetbdana (
  unitkey varchar(10),
  nosp2d  varchar(50),
  mtgkey  varchar(10),
  kddana  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosp2d, mtgkey, kddana),
  FOREIGN KEY (unitkey, nosp2d) REFERENCES sp2d ON DELETE CASCADE
);
-- Sp2dpjk: the taxes withheld from an SP2D (Sp2dpjkControl).
CREATE TABLE sp2dpjk (
  unitkey    varchar(10),
  nosp2d     varchar(50),
  pjkkey     varchar(10),
  nilai      numeric(18,2) NOT NULL DEFAULT 0,
  keterangan varchar(200),
  PRIMARY KEY (unitkey, nosp2d, pjkkey),
  FOREIGN KEY (unitkey, nosp2d) REFERENCES sp2d ON DELETE CASCADE
);
-- Sp2dntpn: the state revenue receipt numbers (NTPN) of an SP2D's taxes (Sp2dntpnControl).
CREATE TABLE sp2dntpn (
  ntpn    varchar(30) PRIMARY KEY,
  unitkey varchar(10),
  nosp2d  varchar(50),
  tglntpn date
);
-- Sp2dsalur: the disbursements of SP2Ds by cheque (Sp2dsalurControl), and the SP2Ds in each
-- (Sp2dsalurdetControl).
CREATE TABLE sp2dsalur (
  nosalur   varchar(30) PRIMARY KEY,
  nocek     varchar(30),
  tanggal   date,
  uraisalur varchar(500)
);
CREATE TABLE sp2dsalurdet (
  nosalur varchar(30) REFERENCES sp2dsalur ON DELETE CASCADE,
  nosp2d  varchar(50),
  PRIMARY KEY (nosalur, nosp2d)
);
-- Dp: the test lists (daftar penguji) of SP2Ds sent to the bank (DpControl, DpvalidControl), and
-- the SP2Ds on each (DpdetControl).
CREATE TABLE dp (
  nodp     varchar(50) PRIMARY KEY,
  tgldp    date,
  berita   varchar(500),
  idxttd   varchar(10),
  idxkode  integer,
  unitkey  varchar(10),
  tglvalid date
);
CREATE TABLE dpdet (
  nodp    varchar(50) REFERENCES dp ON DELETE CASCADE,
  unitkey varchar(10),
  nosp2d  varchar(50),
  uraidp  varchar(500),
  PRIMARY KEY (nodp, unitkey, nosp2d)
);
-- Mlkpsp2d: the documents an SP2D must have attached (Mlkpsp2dControl).
CREATE TABLE mlkpsp2d (
  kdlist varchar(10) PRIMARY KEY,
  uraian varchar(500),
  ket    varchar(500)
);
-- Doklkp: an SP2D's completeness check (DoklkpControl), and who examined it (UjilkpControl).
CREATE TABLE doklkp (
  nodoklkp  varchar(50) PRIMARY KEY,
  nosp2d    varchar(50),
  tgldoklkp date,
  uraian    varchar(500),
  tglvalid  date
);
CREATE TABLE ujilkp (
  nodoklkp      varchar(50) REFERENCES doklkp ON DELETE CASCADE,
  nip           varchar(30) REFERENCES pegawai,
  tglperiksa    date,
  tglditeruskan date,
  uraian        varchar(500),
  PRIMARY KEY (nodoklkp, nip)
);
-- Skppkd: the regional treasurer's decrees (SK PPKD) of a unit (SkppkdControl), their accounts
-- (SkppkddetControl) and the SPPs they are attached to (SkppkdsppControl).
CREATE TABLE skppkd (
  unitkey  varchar(10) REFERENCES daftunit,
  nosk     varchar(50),
  tglsk    date,
  idxkode  integer,
  kdstatus varchar(2),
  kdtahap  varchar(2),
  ket      varchar(500),
  tglvalid date,
  PRIMARY KEY (unitkey, nosk)
);
CREATE TABLE skppkddet (
  unitkey varchar(10),
  nosk    varchar(50),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosk, mtgkey),
  FOREIGN KEY (unitkey, nosk) REFERENCES skppkd ON DELETE CASCADE
);
CREATE TABLE skppkdspp (
  unitkey varchar(10),
  nosk    varchar(50),
  nospp   varchar(50),
  PRIMARY KEY (unitkey, nosk, nospp),
  FOREIGN KEY (unitkey, nosk) REFERENCES skppkd ON DELETE CASCADE
);
-- Sp3b: the requests to approve the revenue and spending of a health unit's SPJs (Sp3bControl), and
-- the SPJs in each (Sp3bdetControl).
CREATE TABLE sp3b (
  unitkey  varchar(10) REFERENCES daftunit,
  nosp3b   varchar(50),
  tglsp3b  date,
  uraisp3b varchar(500),
  keybend  varchar(10),
  tglvalid date,
  PRIMARY KEY (unitkey, nosp3b)
);
CREATE TABLE sp3bdet (
  unitkey  varchar(10),
  nosp3b   varchar(50),
  nospj    varchar(50),
  unitkey2 varchar(10),
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosp3b, nospj),
  FOREIGN KEY (unitkey, nosp3b) REFERENCES sp3b ON DELETE CASCADE
);
-- Sp2b: the approvals (SP2B) of SP3Bs (Sp2bControl), and the SP3Bs in each (Sp2bdetControl).
CREATE TABLE sp2b (
  unitkey   varchar(10) REFERENCES daftunit,
  nosp2b    varchar(50),
  tglsp2b   date,
  uraisp2b  varchar(500),
  stkirim   boolean NOT NULL DEFAULT false,
  tglvalid  date,
  tgl_valid date,
  PRIMARY KEY (unitkey, nosp2b)
);
CREATE TABLE sp2bdet (
  unitkey varchar(10),
  nosp2b  varchar(50),
  nosp3b  varchar(50),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosp2b, nosp3b),
  FOREIGN KEY (unitkey, nosp2b) REFERENCES sp2b ON DELETE CASCADE
);

-- Area bku1
-- Bkuk: the regional treasury's cash book (BKU BUD), its SP2Ds paid out (BkukControl); Nobukas
-- the book number (with its register suffix), Tglvalid set when journalled.
CREATE TABLE bkuk (
  nobukas    varchar(50) PRIMARY KEY,
  unitkey    varchar(10),
  nosp2d     varchar(50),
  tglkas     date,
  nobbantu   varchar(50),
  kdbukti    varchar(10),
  nobuktikas varchar(50),
  uraian     varchar(500),
  idxttd     varchar(10),
  tglvalid   date
);
-- Bkud: the regional treasury's cash book, its deposit slips (STS) received (BkudControl,
-- BkuTransferControl); Idxkode 0 the receipts, 1 the transfers.
CREATE TABLE bkud (
  nobukas    varchar(50) PRIMARY KEY,
  unitkey    varchar(10),
  nosts      varchar(50),
  tglkas     date,
  nobbantu   varchar(50),
  kdbukti    varchar(10),
  nobuktikas varchar(50),
  uraian     varchar(500),
  idxttd     varchar(10),
  idxkode    integer NOT NULL DEFAULT 0,
  tglvalid   date
);
-- The unit treasurer's cash book (BKU), one table a kind of proof (BkuskpdControl's kinds):
-- bkusp2d the SP2Ds received, bkutbp the receipts (TBP), bkusts the deposits (STS), bkubpk the
-- spending vouchers (BPK), bkupajak the taxes, bkupanjar the advances, bkubank the bank moves.
-- Nobukti the proof, Tglvalid the journal date.
CREATE TABLE bkusp2d (
  unitkey    varchar(10),
  nobkuskpd  varchar(50),
  nobukti    varchar(50),
  tglbkuskpd date,
  idxttd     varchar(10),
  keybend    varchar(10),
  uraian     varchar(500),
  tglvalid   date,
  PRIMARY KEY (unitkey, nobkuskpd)
);
CREATE TABLE bkutbp (LIKE bkusp2d INCLUDING ALL);
CREATE TABLE bkusts (LIKE bkusp2d INCLUDING ALL);
CREATE TABLE bkubpk (LIKE bkusp2d INCLUDING ALL);
CREATE TABLE bkupajak (LIKE bkusp2d INCLUDING ALL);
CREATE TABLE bkupanjar (LIKE bkusp2d INCLUDING ALL);
CREATE TABLE bkubank (LIKE bkusp2d INCLUDING ALL);
-- Bkbank: the bank book of a unit's treasurer (BkbankControl); Kdstatus the kind of move (33 cash
-- drawn from the bank, 34 cash paid into it); Tglvalid the date it was entered in the BKU.
CREATE TABLE bkbank (
  unitkey  varchar(10),
  nobuku   varchar(50),
  tglbuku  date,
  keybend  varchar(10),
  idxttd   varchar(10),
  kdstatus varchar(2),
  uraian   varchar(500),
  tglvalid date,
  PRIMARY KEY (unitkey, nobuku)
);
-- Bkbankdet: the amount of a bank-book entry (BkbankdetControl); Nojetra 31 drawn from the bank,
-- 32 paid into it.
CREATE TABLE bkbankdet (
  unitkey varchar(10),
  nobuku  varchar(50),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobuku, nojetra),
  FOREIGN KEY (unitkey, nobuku) REFERENCES bkbank ON DELETE CASCADE
);
-- Bkpajak: the tax book (BkpajakControl; Bkpajak35 the taxes withheld, Bkpajak36 those paid
-- out); Kdstatus 35 withheld, 36 paid; Nobpk the voucher taxed, Ntpn the state's receipt number.
CREATE TABLE bkpajak (
  unitkey    varchar(10),
  nobkpajak  varchar(50),
  tglbkpajak date,
  keybend    varchar(10),
  idxttd     varchar(10),
  kdstatus   varchar(2),
  uraian     varchar(500),
  kdkegunit  varchar(10),
  nobpk      varchar(50),
  ntpn       varchar(50),
  tglvalid   date,
  PRIMARY KEY (unitkey, nobkpajak)
);
-- Bkpajakdet: a tax-book entry's taxes (BkpajakdetControl, BkpajakdetControl36, Bkpajakdetspj).
CREATE TABLE bkpajakdet (
  unitkey   varchar(10),
  nobkpajak varchar(50),
  pjkkey    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  ntpn      varchar(50),
  PRIMARY KEY (unitkey, nobkpajak, pjkkey),
  FOREIGN KEY (unitkey, nobkpajak) REFERENCES bkpajak ON DELETE CASCADE
);
-- Bkbm: the non-cash (memorial) entries of a unit (BkbmControl, BkbmLOControl); Nobm the memorial
-- proof it books, Tglvalid set when journalled.
CREATE TABLE bkbm (
  unitkey  varchar(10),
  nobk     varchar(50),
  nobm     varchar(50),
  tglbm    date,
  tglbk    date,
  idxttd   varchar(10),
  uraian   varchar(500),
  tglvalid date,
  PRIMARY KEY (unitkey, nobk)
);
-- Bkbmdet: a non-cash entry's lines, each account debited or credited (BkbmdetControl).
CREATE TABLE bkbmdet (
  unitkey varchar(10),
  nobk    varchar(50),
  mtgkey  varchar(10),
  kdpers  varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobk, mtgkey, kdpers),
  FOREIGN KEY (unitkey, nobk) REFERENCES bkbm ON DELETE CASCADE
);
-- Bkpajakspm: the tax-book entries (paid-out taxes) an SPM carries (BkpajakspmControl).
CREATE TABLE bkpajakspm (
  unitkey   varchar(10),
  nospm     varchar(50),
  nobkpajak varchar(50),
  uraian    varchar(500),
  PRIMARY KEY (unitkey, nobkpajak)
);
-- Bkbkas: the region's cash accounts (registers) of the treasury's book (BkbkasControl); Nobbantu
-- the register's code, Mtgkey its balance-sheet account, Sladorekb its opening balance.
CREATE TABLE bkbkas (
  nobbantu  varchar(50) PRIMARY KEY,
  unitkey   varchar(10),
  nmbkas    varchar(200),
  kdbank    varchar(10),
  norekb    varchar(60),
  mtgkey    varchar(10),
  sladorekb numeric(18,2) NOT NULL DEFAULT 0
);
-- The non-cash entries (korolari) that follow a cash-book entry, each with its debit and credit
-- lines: Bkrkk of a spending entry of the BKU (BkrkkControl, BkrkkLOControl; Nobkuskpd the entry,
-- Nosp2d the SP2D whose accounts it takes), Bkrkm of a receipt entry (BkrkmControl,
-- BkrkmLOControl), Bkspj of an SPJ (BkspjControl, BkspjLOControl). Tglvalid set when journalled.
CREATE TABLE bkrkk (
  unitkey    varchar(10),
  nobk       varchar(50),
  tglbk      date,
  nobkuskpd  varchar(50),
  tglbkuskpd date,
  nosp2d     varchar(50),
  keybend    varchar(10),
  idxttd     varchar(10),
  uraian     varchar(500),
  tglvalid   date,
  PRIMARY KEY (unitkey, nobk)
);
CREATE TABLE bkrkm (
  unitkey    varchar(10),
  nobk       varchar(50),
  tglbk      date,
  nobkuskpd  varchar(50),
  tglbkuskpd date,
  uraian     varchar(500),
  tglvalid   date,
  PRIMARY KEY (unitkey, nobk)
);
CREATE TABLE bkspj (
  unitkey  varchar(10),
  nobk     varchar(50),
  tglbk    date,
  nospj    varchar(50),
  tglspj   date,
  uraian   varchar(500),
  tglvalid date,
  PRIMARY KEY (unitkey, nobk)
);
-- Their lines, each account debited (Kdpers D) or credited (K) (BkrkkdetControl, BkrkmdetControl,
-- BkspjdetControl).
CREATE TABLE bkrkkdet (LIKE bkbmdet INCLUDING ALL);
ALTER TABLE bkrkkdet ADD FOREIGN KEY (unitkey, nobk) REFERENCES bkrkk ON DELETE CASCADE;
CREATE TABLE bkrkmdet (LIKE bkbmdet INCLUDING ALL);
ALTER TABLE bkrkmdet ADD FOREIGN KEY (unitkey, nobk) REFERENCES bkrkm ON DELETE CASCADE;
CREATE TABLE bkspjdet (LIKE bkbmdet INCLUDING ALL);
ALTER TABLE bkspjdet ADD FOREIGN KEY (unitkey, nobk) REFERENCES bkspj ON DELETE CASCADE;
-- Bktmem: the memorial vouchers of a unit (BktmemControl and its kinds Bktmem64, BktmemLO); Kdbm
-- the kind (98 the elimination), its lines are Rbmdet (area bku part 2); Validbm the journal date.
CREATE TABLE bktmem (
  unitkey   varchar(10),
  nobm      varchar(50),
  tglbm     date,
  kdbm      varchar(2),
  kdtahap   varchar(2),
  idxttd    varchar(10),
  referensi varchar(100),
  uraian    varchar(500),
  validbm   date,
  PRIMARY KEY (unitkey, nobm)
);

-- Area bku2
-- Bpk: the treasurer's spending vouchers (TBP/BPK) of a unit (BpkControl and its kinds Bpkr, Bpkbtl,
-- Bpkkoreksi): idxkode the kind of spending (1 revenue, 2 an activity's, 3/4 indirect, 5 financing),
-- kdstatus the kind of proof (stattrs), paid in cash (sttunai), by bank (stbank) or from an advance
-- (stpanjar); noba the handover minutes it was made from; tglvalid the date it was booked.
CREATE TABLE bpk (
  unitkey   varchar(10) REFERENCES daftunit,
  nobpk     varchar(50),
  kdstatus  varchar(3),
  keybend   varchar(10),
  kdkegunit varchar(10),
  idxkode   integer NOT NULL DEFAULT 0,
  kdtahap   varchar(2),
  tglbpk    date,
  penerima  varchar(200),
  uraibpk   varchar(500),
  tglvalid  date,
  sttunai   boolean NOT NULL DEFAULT false,
  stbank    boolean NOT NULL DEFAULT false,
  stpanjar  boolean NOT NULL DEFAULT false,
  noba      varchar(50),
  PRIMARY KEY (unitkey, nobpk)
);

-- Sp2dbpk: the SP2D (TU) that a voucher of status 23 spends (BpkControl's "Sp2dbpk" and "Sp2d").
CREATE TABLE sp2dbpk (
  unitkey varchar(10),
  nobpk   varchar(50),
  nosp2d  varchar(50),
  PRIMARY KEY (unitkey, nobpk),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);

-- Bpkdetr: a voucher's lines of an activity's spending (BpkdetrControl, Bpkdetrkoreksi): nojetra 21 a
-- spending, 22 a correction that takes spending back.
CREATE TABLE bpkdetr (
  unitkey   varchar(10),
  nobpk     varchar(50),
  kdkegunit varchar(10) NOT NULL DEFAULT '',
  mtgkey    varchar(10) REFERENCES matangr,
  nojetra   varchar(2) NOT NULL DEFAULT '21',
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobpk, nojetra, kdkegunit, mtgkey),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);

-- Bpkdetrtl: a voucher's lines of indirect spending (BpkdetrtlControl, Bpkdetbtl).
CREATE TABLE bpkdetrtl (
  unitkey   varchar(10),
  nobpk     varchar(50),
  kdkegunit varchar(10) NOT NULL DEFAULT '',
  mtgkey    varchar(10) REFERENCES matangr,
  nojetra   varchar(2) NOT NULL DEFAULT '21',
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobpk, kdkegunit, nojetra, mtgkey),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);

-- Bpkdetb, Bpkdetd: a voucher's lines of financing and of revenue (BpkdetbControl, BpkdetdControl).
CREATE TABLE bpkdetb (
  unitkey varchar(10),
  nobpk   varchar(50),
  mtgkey  varchar(10) REFERENCES matangb,
  nojetra varchar(2) NOT NULL DEFAULT '21',
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobpk, nojetra, mtgkey),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);
CREATE TABLE bpkdetd (
  unitkey varchar(10),
  nobpk   varchar(50),
  mtgkey  varchar(10) REFERENCES matangd,
  nojetra varchar(2) NOT NULL DEFAULT '21',
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobpk, nojetra, mtgkey),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);

-- Bpkdetrdana, Bpkdetrtldana: a line's split by fund source (BpkdetrdanaControl, BpkdetrtldanaControl).
CREATE TABLE bpkdetrdana (
  unitkey   varchar(10),
  nobpk     varchar(50),
  kdkegunit varchar(10) NOT NULL DEFAULT '',
  mtgkey    varchar(10),
  kddana    varchar(2),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobpk, kdkegunit, mtgkey, kddana),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);
CREATE TABLE bpkdetrtldana (
  unitkey varchar(10),
  nobpk   varchar(50),
  mtgkey  varchar(10),
  kddana  varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobpk, mtgkey, kddana),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);

-- Bpkspj: the vouchers carried into a spending report, SPJ (BpkspjControl, Bpkspjkor).
CREATE TABLE bpkspj (
  unitkey varchar(10),
  nobpk   varchar(50),
  nospj   varchar(50),
  PRIMARY KEY (unitkey, nobpk),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);

-- Bubam: the capitalisation records (BU) of a unit's activity, made from handover minutes (BubamControl).
CREATE TABLE bubam (
  unitkey   varchar(10) REFERENCES daftunit,
  nobu      varchar(50),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  noba      varchar(50),
  tglbu     date,
  tglvalid  date,
  PRIMARY KEY (unitkey, nobu)
);

-- Bpkbu: the vouchers a capitalisation record takes (BpkbuControl); Bu: the voucher's spending lines
-- put on asset accounts (BuControl), within the line's value.
CREATE TABLE bpkbu (
  unitkey varchar(10),
  nobu    varchar(50),
  nobpk   varchar(50),
  PRIMARY KEY (unitkey, nobu, nobpk),
  FOREIGN KEY (unitkey, nobu) REFERENCES bubam ON DELETE CASCADE
);
CREATE TABLE bu (
  unitkey   varchar(10),
  nobu      varchar(50),
  nobpk     varchar(50),
  kdkegunit varchar(10) NOT NULL DEFAULT '',
  mtgkey    varchar(10) REFERENCES matangr,
  mtgkeynrc varchar(10) REFERENCES matangnrc,
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobu, nobpk, kdkegunit, mtgkey),
  FOREIGN KEY (unitkey, nobu, nobpk) REFERENCES bpkbu ON DELETE CASCADE
);

-- Bpkpajak: the tax entries (Nobkpajak, of the tax book) that a voucher bears (BpkpajakControl).
CREATE TABLE bpkpajak (
  unitkey   varchar(10),
  nobpk     varchar(50),
  nobkpajak varchar(50),
  PRIMARY KEY (unitkey, nobpk, nobkpajak),
  FOREIGN KEY (unitkey, nobpk) REFERENCES bpk ON DELETE CASCADE
);

-- Pjkps: the taxes collected (Nopungut) that a deposit (Nosetor) of the tax book pays in (PjkpsControl).
CREATE TABLE pjkps (
  unitkey  varchar(10),
  nopungut varchar(50),
  nosetor  varchar(50),
  keybend  varchar(10),
  PRIMARY KEY (unitkey, nopungut, nosetor)
);

-- Jurtup: the closing settings, each on a balance-sheet account of a normal side (JurtupControl).
CREATE TABLE jurtup (
  notutup varchar(10) PRIMARY KEY,
  nmtutup varchar(200),
  uraian  varchar(500),
  mtgkey  varchar(10) REFERENCES matangnrc,
  kdpers  varchar(1)
);

-- Nrcbend: the balance-sheet account of each treasurer (NrcbendControl).
CREATE TABLE nrcbend (
  keybend varchar(10) PRIMARY KEY REFERENCES bend,
  mtgkey  varchar(10) REFERENCES matangnrc
);

-- Skbend: the decrees appointing the treasurers, by group (SkbendControl).
CREATE TABLE skbend (
  klp_bend  varchar(3) PRIMARY KEY,
  notunjuk  varchar(100),
  tgltunjuk date,
  uraian    varchar(500),
  jabatan   varchar(200)
);

-- Rkmdetd, Rkmdetb, Rkmdetr, Rkmdetrtl: a deposit's (STS) lines of revenue, of financing and cash
-- (an advance returned), of an activity's spending returned, of indirect spending returned (RkmdetControl
-- and its kinds); Rkmdett: what a deposit pays into a BUD account (RkmdettControl).
CREATE TABLE rkmdetd (
  unitkey varchar(10),
  nosts   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosts, mtgkey, nojetra)
);
CREATE TABLE rkmdetb (
  unitkey varchar(10),
  nosts   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosts, mtgkey, nojetra)
);
CREATE TABLE rkmdetr (
  unitkey   varchar(10),
  nosts     varchar(50),
  kdkegunit varchar(10) NOT NULL DEFAULT '',
  mtgkey    varchar(10),
  nojetra   varchar(2) NOT NULL DEFAULT '12',
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosts, kdkegunit, mtgkey, nojetra)
);
CREATE TABLE rkmdetrtl (
  unitkey varchar(10),
  nosts   varchar(50),
  mtgkey  varchar(10),
  nojetra varchar(2) NOT NULL DEFAULT '12',
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosts, mtgkey, nojetra)
);
CREATE TABLE rkmdett (
  unitkey  varchar(10),
  nosts    varchar(50),
  nobbantu varchar(10),
  nojetra  varchar(2) NOT NULL DEFAULT '12',
  nilai    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nosts, nobbantu)
);

-- borrowed from area revenue: table sts
CREATE TABLE sts (
  unitkey   varchar(10) REFERENCES daftunit,
  nosts     varchar(50),
  kdstatus  varchar(2),
  keybend   varchar(10),
  idxkode   integer,
  tglsts    date,
  uraian    varchar(500),
  nobbantu  varchar(10),
  idxttd    varchar(10),
  kdkegunit varchar(10),
  tglvalid  date,
  PRIMARY KEY (unitkey, nosts)
);
-- borrowed from area revenue: table skp
CREATE TABLE skp (
  unitkey  varchar(10) REFERENCES daftunit,
  noskp    varchar(50),
  kdstatus varchar(2),
  keybend  varchar(10),
  idxkode  integer,
  tglskp   date,
  tgltempo date,
  penyetor varchar(200),
  npwpd    varchar(50),
  alamat   varchar(300),
  uraiskp  varchar(500),
  bunga    numeric(18,2) NOT NULL DEFAULT 0,
  kenaikan numeric(18,2) NOT NULL DEFAULT 0,
  tglvalid date,
  PRIMARY KEY (unitkey, noskp)
);
-- borrowed from area revenue: table skpdet
CREATE TABLE skpdet (
  unitkey varchar(10),
  noskp   varchar(50),
  mtgkey  varchar(10) REFERENCES matangd,
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, noskp, mtgkey),
  FOREIGN KEY (unitkey, noskp) REFERENCES skp ON DELETE CASCADE
);
-- borrowed from area revenue: table skpsts
CREATE TABLE skpsts (
  unitkey varchar(10),
  nosts   varchar(50),
  noskp   varchar(50),
  PRIMARY KEY (unitkey, nosts, noskp),
  FOREIGN KEY (unitkey, nosts) REFERENCES sts ON DELETE CASCADE,
  FOREIGN KEY (unitkey, noskp) REFERENCES skp
);

-- Area revenue
-- Tbp: a receipt (TBP) of a unit, of every kind (TbpControl and its kinds); Skptbp: the
-- assessments a receipt is paid against.
CREATE TABLE tbp (
  unitkey   varchar(10) REFERENCES daftunit,
  notbp     varchar(50),
  kdstatus  varchar(2),
  keybend   varchar(10),
  idxkode   integer,
  tgltbp    date,
  penyetor  varchar(200),
  alamat    varchar(300),
  uraitbp   varchar(500),
  kdkegunit varchar(10),
  tglvalid  date,
  PRIMARY KEY (unitkey, notbp)
);
CREATE TABLE skptbp (
  unitkey varchar(10),
  noskp   varchar(50),
  notbp   varchar(50),
  PRIMARY KEY (unitkey, noskp, notbp),
  FOREIGN KEY (unitkey, notbp) REFERENCES tbp ON DELETE CASCADE
);
-- A receipt's lines: revenue (tbpdetd), spending of an activity (tbpdetr), indirect spending
-- (tbpdetrtl), financing (tbpdetb); money passed between treasurers (tbpdett) and its share per
-- activity (tbpdettkeg).
CREATE TABLE tbpdetd (
  unitkey varchar(10),
  notbp   varchar(50),
  mtgkey  varchar(10) REFERENCES matangd,
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, notbp, mtgkey),
  FOREIGN KEY (unitkey, notbp) REFERENCES tbp ON DELETE CASCADE
);
CREATE TABLE tbpdetr (
  unitkey   varchar(10),
  notbp     varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10) REFERENCES matangr,
  nojetra   varchar(2),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, notbp, kdkegunit, mtgkey),
  FOREIGN KEY (unitkey, notbp) REFERENCES tbp ON DELETE CASCADE
);
CREATE TABLE tbpdetrtl (
  unitkey varchar(10),
  notbp   varchar(50),
  mtgkey  varchar(10) REFERENCES matangr,
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, notbp, mtgkey),
  FOREIGN KEY (unitkey, notbp) REFERENCES tbp ON DELETE CASCADE
);
CREATE TABLE tbpdetb (
  unitkey varchar(10),
  notbp   varchar(50),
  mtgkey  varchar(10) REFERENCES matangb,
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, notbp, mtgkey),
  FOREIGN KEY (unitkey, notbp) REFERENCES tbp ON DELETE CASCADE
);
CREATE TABLE tbpdett (
  unitkey varchar(10),
  notbp   varchar(50),
  keybend varchar(10) REFERENCES bend,
  nojetra varchar(2),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, notbp, keybend, nojetra),
  FOREIGN KEY (unitkey, notbp) REFERENCES tbp ON DELETE CASCADE
);
CREATE TABLE tbpdettkeg (
  unitkey   varchar(10),
  notbp     varchar(50),
  keybend   varchar(10),
  nojetra   varchar(2),
  kdkegunit varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, notbp, keybend, nojetra, kdkegunit),
  FOREIGN KEY (unitkey, notbp, keybend, nojetra) REFERENCES tbpdett ON DELETE CASCADE
);
CREATE TABLE tbpsts (
  unitkey varchar(10),
  nosts   varchar(50),
  notbp   varchar(50),
  PRIMARY KEY (unitkey, nosts, notbp),
  FOREIGN KEY (unitkey, nosts) REFERENCES sts ON DELETE CASCADE,
  FOREIGN KEY (unitkey, notbp) REFERENCES tbp
);

-- Area acct1
-- Stattrs: the kinds of transaction (StattrsControl): 2x payments (21 UP, 22 GU, 23 TU, 24 LS,
-- 25 LS with a contract), 3x advances, 4x SPJs, 7x minutes.
CREATE TABLE stattrs (
  kdstatus  varchar(3) PRIMARY KEY,
  lblstatus varchar(20),
  uraian    varchar(200)
);
-- Jbm: the kinds of memorial voucher (JbmControl): 98 elimination, 90 asset transfer.
CREATE TABLE jbm (
  kdbm varchar(2) PRIMARY KEY,
  nmbm varchar(100)
);
-- Jbkas: the kinds of cash voucher (JbkasControl).
CREATE TABLE jbkas (
  kdbukti varchar(2) PRIMARY KEY,
  nmbukti varchar(100)
);
-- Jposting: the kinds of posting (JpostingControl); 00 the prognosis run of TglpostingControl.
CREATE TABLE jposting (
  kdposting varchar(2) PRIMARY KEY,
  nmposting varchar(100)
);
-- Jset: the kinds of statement setting (JsetControl); status 1 active.
CREATE TABLE jset (
  kdjnsset varchar(2) PRIMARY KEY,
  nmjnsset varchar(100),
  ket      varchar(200),
  status   varchar(1)
);
-- Jstandar: the accounting standards (JstandarControl).
CREATE TABLE jstandar (
  kdjnsstd varchar(2) PRIMARY KEY,
  nmjnsstd varchar(100),
  ket      varchar(200)
);
-- Jtrnlkas: the kinds of cash journal line (JtrnlkasControl) and their normal side.
CREATE TABLE jtrnlkas (
  nojetra varchar(2) PRIMARY KEY,
  nmjetra varchar(100),
  kdpers  varchar(1) REFERENCES persacc
);
-- Trsklp: the list items of a supplementary document (TrsklpControl).
CREATE TABLE trsklp (
  nodoklkp  varchar(50),
  kdlist    varchar(10),
  tgldoklkp date,
  uraian    varchar(200),
  ket       varchar(200),
  tglvalid  date,
  PRIMARY KEY (nodoklkp, kdlist)
);
-- Otokorolarib, Otokorolarir: the automatic corollaries: a financing (matangb) or spending
-- (matangr) account, the balance-sheet account (matangnrc) it is carried to, on which side.
CREATE TABLE otokorolarib (
  mtgkey    varchar(10) REFERENCES matangb,
  kdpers    varchar(1) REFERENCES persacc,
  mtgkeynrc varchar(10) REFERENCES matangnrc,
  PRIMARY KEY (mtgkey, kdpers)
);
CREATE TABLE otokorolarir (
  mtgkey    varchar(10) REFERENCES matangr,
  kdpers    varchar(1) REFERENCES persacc,
  mtgkeynrc varchar(10) REFERENCES matangnrc,
  PRIMARY KEY (mtgkey, kdpers)
);
-- Nrceliminasi: the balance-sheet accounts that a closing setting (jurtup) eliminates between units.
CREATE TABLE nrceliminasi (
  mtgkey  varchar(10) PRIMARY KEY REFERENCES matangnrc,
  notutup varchar(10),
  kdpers  varchar(1) REFERENCES persacc
);
-- Tglposting: the posting (prognosis) runs of a unit for a month (TglpostingControl).
CREATE TABLE tglposting (
  idposting  varchar(10) PRIMARY KEY,
  kdposting  varchar(2),
  tglposting date,
  keterangan varchar(500),
  unitkey    varchar(10),
  kd_bulan   int
);
-- Jurnalprognosis: what WSP_JURNALPROGNOSISAKBR6 computes: for a unit, month and account, the
-- amount realised up to that month and its prognosis for the year (realised * 12 / month).
CREATE TABLE jurnalprognosis (
  unitkey   varchar(10),
  kd_bulan  int,
  mtgkey    varchar(10),
  realisasi numeric(18,2) NOT NULL DEFAULT 0,
  prognosis numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kd_bulan, mtgkey)
);
-- The entries that other systems feed, validated here (Tglvalid) or put back to draft.
-- Int_penyusutan: the depreciation from the asset system.
CREATE TABLE int_penyusutan (
  unitkey    varchar(10),
  nobukti    varchar(50),
  kdper      varchar(30),
  tglsusut   date,
  nilaisusut numeric(18,2) NOT NULL DEFAULT 0,
  tglvalid   date,
  PRIMARY KEY (kdper, nobukti)
);
-- Integrasi_Piutang: the receivables and their allowances from the receivables system.
CREATE TABLE integrasi_piutang (
  unitkey      varchar(10),
  jdok         varchar(10),
  nosk         varchar(50),
  umur_piutang int,
  kdper        varchar(30),
  nilaisk      numeric(18,2) NOT NULL DEFAULT 0,
  nilaibayar   numeric(18,2) NOT NULL DEFAULT 0,
  nilai_sisih  numeric(18,2) NOT NULL DEFAULT 0,
  status_sisih varchar(50),
  tgl_hitung   date,
  tglvalid     date,
  PRIMARY KEY (jdok, nosk, umur_piutang, unitkey)
);
-- Real_blud: the realisation of a BLUD (public service agency).
CREATE TABLE real_blud (
  unitkey   varchar(10),
  nobukti   varchar(50),
  kdper     varchar(30),
  tglbukti  date,
  uraian    varchar(500),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  tglvalid  date,
  nobkuskpd varchar(50),
  bulan     int,
  idxkode   int,
  kdstatus  varchar(3),
  keybend   varchar(10),
  kdkeg     varchar(30),
  kdprgrm   varchar(30),
  PRIMARY KEY (nobukti, kdper, unitkey)
);
-- Realisasi_inv: the goods bought, as the inventory system received them.
CREATE TABLE realisasi_inv (
  unitkey   varchar(10),
  nobkuskpd varchar(50),
  mtgkey    varchar(10),
  kdperbrg  varchar(30),
  kodeinv   int,
  nmperbrg  varchar(200),
  nobukti   varchar(50),
  tglbukti  date,
  uraian    varchar(500),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  ket       varchar(200),
  kdskpd    varchar(30),
  nmskpd    varchar(200),
  integst   int,
  tglcreate date,
  tglkirim  date,
  tglterima date,
  tglvalid  date,
  PRIMARY KEY (kdperbrg, kodeinv, mtgkey, nobkuskpd, unitkey)
);
-- borrowed from area bku: tables rbmdetd, rbmdetr, rbmdetn (RbmdetdControl, RbmdetrControl,
-- RbmdetnControl): a memorial's lines on revenue, spending and balance-sheet accounts.
CREATE TABLE rbmdetd (
  unitkey varchar(10),
  nobm    varchar(50),
  mtgkey  varchar(10),
  kdpers  varchar(1),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobm, mtgkey)
);
CREATE TABLE rbmdetr (
  unitkey   varchar(10),
  nobm      varchar(50),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  kdpers    varchar(1),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobm, kdkegunit, mtgkey)
);
CREATE TABLE rbmdetn (
  unitkey varchar(10),
  nobm    varchar(50),
  mtgkey  varchar(10),
  kdpers  varchar(1),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobm, mtgkey)
);

-- Area acct2
-- Balances, statement mappings and the notes. An account key (Mtgkey) names a row of the chart
-- that the screen's kind reads (matangnrc, matangd, matangr, matangb or a statement chart); its
-- code and name come from a join. A side Kdpers is D (debit) or K (credit), as in persacc.

-- Saldoawal: a unit's opening balance of a balance-sheet account (SaldoawalControl, and its
-- base SaldoControl, which lists the same rows), on the side Kdpers. Saldoakhir (the closing
-- balance at a date) is computed from these and the journals, and stored nowhere.
CREATE TABLE saldoawal (
  unitkey varchar(10) REFERENCES daftunit,
  mtgkey  varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  kdpers  varchar(1) NOT NULL DEFAULT 'D',
  soawal  numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, mtgkey)
);

-- Saldodlalu, Saldorlalu, Saldoblalu: a unit's realisation of the year before of a revenue,
-- expenditure (by activity) and financing account (SaldodlaluControl, SaldorlaluControl,
-- SaldoblaluControl). The LO lists (Sallodlalu, Sallorlalu) read the same rows of the LO accounts.
CREATE TABLE saldodlalu (
  unitkey varchar(10) REFERENCES daftunit,
  mtgkey  varchar(10) REFERENCES matangd ON DELETE CASCADE,
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, mtgkey)
);
CREATE TABLE saldorlalu (
  unitkey   varchar(10) REFERENCES daftunit,
  kdkegunit varchar(10) NOT NULL DEFAULT '',
  mtgkey    varchar(10) REFERENCES matangr ON DELETE CASCADE,
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdkegunit, mtgkey)
);
CREATE TABLE saldoblalu (
  unitkey varchar(10) REFERENCES daftunit,
  mtgkey  varchar(10) REFERENCES matangb ON DELETE CASCADE,
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, mtgkey)
);

-- Salaruskasd, Salaruskasr, Salaruskasb: the opening balance of the cash-flow statement (LAK)
-- of a revenue, expenditure and financing LAK account (SalaruskasdControl, ...Control); the list
-- shows every account of the LAK chart, a row here only where a balance was entered.
CREATE TABLE salaruskasd (
  mtgkey   varchar(10) PRIMARY KEY REFERENCES matangdlak ON DELETE CASCADE,
  nlakawal numeric(18,2) NOT NULL DEFAULT 0
);
CREATE TABLE salaruskasr (
  mtgkey   varchar(10) PRIMARY KEY REFERENCES matangrlak ON DELETE CASCADE,
  nlakawal numeric(18,2) NOT NULL DEFAULT 0
);
CREATE TABLE salaruskasb (
  mtgkey   varchar(10) PRIMARY KEY REFERENCES matangblak ON DELETE CASCADE,
  nlakawal numeric(18,2) NOT NULL DEFAULT 0
);

-- Saldoapbdd, Saldoapbdr, Saldoapbdrtl, Saldoapbdb: a unit's balance of the budget (APBD) by
-- revenue, direct and indirect expenditure and financing account, entered through
-- SaldoapbdControl, which lists the four together.
CREATE TABLE saldoapbdd (
  unitkey    varchar(10) REFERENCES daftunit,
  mtgkey     varchar(10) REFERENCES matangd ON DELETE CASCADE,
  soakhir    numeric(18,2) NOT NULL DEFAULT 0,
  nprognosis numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, mtgkey)
);
CREATE TABLE saldoapbdr (
  unitkey    varchar(10) REFERENCES daftunit,
  mtgkey     varchar(10) REFERENCES matangr ON DELETE CASCADE,
  soakhir    numeric(18,2) NOT NULL DEFAULT 0,
  nprognosis numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, mtgkey)
);
CREATE TABLE saldoapbdrtl (
  unitkey    varchar(10) REFERENCES daftunit,
  mtgkey     varchar(10) REFERENCES matangr ON DELETE CASCADE,
  soakhir    numeric(18,2) NOT NULL DEFAULT 0,
  nprognosis numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, mtgkey)
);
CREATE TABLE saldoapbdb (
  unitkey    varchar(10) REFERENCES daftunit,
  mtgkey     varchar(10) REFERENCES matangb ON DELETE CASCADE,
  soakhir    numeric(18,2) NOT NULL DEFAULT 0,
  nprognosis numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, mtgkey)
);

-- Saldolrad, Saldolrar, Saldolrartl, Saldolrab: the forecast (prognosis) of the realisation
-- statement (LRA) by unit, month and revenue, direct expenditure (by activity), indirect
-- expenditure and financing account (SaldolradControl, ...). The budget (Soawal) comes from the
-- DPA and the realisation (Soakhir) from the validated journals up to the month; a row here holds
-- only what the user enters: the manual realisation, the forecast and its note.
CREATE TABLE saldolrad (
  unitkey    varchar(10) REFERENCES daftunit,
  kd_bulan   integer,
  mtgkey     varchar(10),
  kdkegunit  varchar(10) NOT NULL DEFAULT '',
  soman      numeric(18,2) NOT NULL DEFAULT 0,
  nprognosis numeric(18,2) NOT NULL DEFAULT 0,
  uraian     varchar(500),
  PRIMARY KEY (unitkey, kd_bulan, mtgkey, kdkegunit)
);
CREATE TABLE saldolrar (
  unitkey    varchar(10) REFERENCES daftunit,
  kd_bulan   integer,
  mtgkey     varchar(10),
  kdkegunit  varchar(10) NOT NULL DEFAULT '',
  soman      numeric(18,2) NOT NULL DEFAULT 0,
  nprognosis numeric(18,2) NOT NULL DEFAULT 0,
  uraian     varchar(500),
  PRIMARY KEY (unitkey, kd_bulan, mtgkey, kdkegunit)
);
CREATE TABLE saldolrartl (
  unitkey    varchar(10) REFERENCES daftunit,
  kd_bulan   integer,
  mtgkey     varchar(10),
  kdkegunit  varchar(10) NOT NULL DEFAULT '',
  soman      numeric(18,2) NOT NULL DEFAULT 0,
  nprognosis numeric(18,2) NOT NULL DEFAULT 0,
  uraian     varchar(500),
  PRIMARY KEY (unitkey, kd_bulan, mtgkey, kdkegunit)
);
CREATE TABLE saldolrab (
  unitkey    varchar(10) REFERENCES daftunit,
  kd_bulan   integer,
  mtgkey     varchar(10),
  kdkegunit  varchar(10) NOT NULL DEFAULT '',
  soman      numeric(18,2) NOT NULL DEFAULT 0,
  nprognosis numeric(18,2) NOT NULL DEFAULT 0,
  uraian     varchar(500),
  PRIMARY KEY (unitkey, kd_bulan, mtgkey, kdkegunit)
);

-- Saldolakd, Saldolakr, Saldolakrtl, Saldolakb: a month's balance of a cash-flow (LAK) account
-- set by hand (SaldolakdControl, ...). The lists show the balances computed from the validated
-- journals of the accounts mapped to each LAK account (setdlak, setrlak, setblak), and a row
-- here in place of the computed one.
CREATE TABLE saldolakd (
  kd_bulan integer,
  mtgkey   varchar(10),
  soakhir  numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (kd_bulan, mtgkey)
);
CREATE TABLE saldolakr (
  kd_bulan integer,
  mtgkey   varchar(10),
  soakhir  numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (kd_bulan, mtgkey)
);
CREATE TABLE saldolakrtl (
  kd_bulan integer,
  mtgkey   varchar(10),
  soakhir  numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (kd_bulan, mtgkey)
);
CREATE TABLE saldolakb (
  kd_bulan integer,
  mtgkey   varchar(10),
  soakhir  numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (kd_bulan, mtgkey)
);

-- Saldodetd, Saldodetr, Saldodetrtl, Saldodetb: the breakdown trees of an LRA line (a unit's
-- account in a stage; Saldodetr also by activity) (SaldodetdControl, ...): Kdjabar is the dotted
-- code of a line, a header (H) totals the details (D) under it.
CREATE TABLE saldodetd (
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
CREATE TABLE saldodetr (
  unitkey      varchar(10),
  kdtahap      varchar(2),
  kdkegunit    varchar(10) NOT NULL DEFAULT '',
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
CREATE TABLE saldodetrtl (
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
CREATE TABLE saldodetb (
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

-- The statement mappings (Set...Control): an account of the budget chart and the statement
-- account it is reported under. Setdlra (made with area coa, above) and Setkdp are completed
-- here. Setdlra64, Setrlra64, Setblra64: the BAS of Permendagri 64; Setrlra, Setblra: the LRA;
-- Setdlak, Setrlak, Setblak: the LAK. Setdlralo, Setrlralo: a budget account and its LRA
-- accounts, many to many. Setupdlo, Setuprlo: a balance-sheet account (Mtgkey) and the revenue
-- and expense accounts (Mtgkeylra) tied to it.
CREATE TABLE setdlra64 (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangd ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangdlra64 ON DELETE CASCADE
);
CREATE TABLE setrlra (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangr ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangrlra ON DELETE CASCADE
);
CREATE TABLE setrlra64 (
  mtgkey    varchar(10) REFERENCES matangr ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangrlra64 ON DELETE CASCADE,
  PRIMARY KEY (mtgkey, mtgkeylra)
);
CREATE TABLE setblra (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangb ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangblra ON DELETE CASCADE
);
CREATE TABLE setblra64 (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangb ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangblra64 ON DELETE CASCADE
);
CREATE TABLE setdlralo (
  mtgkey    varchar(10) REFERENCES matangd ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangdlra ON DELETE CASCADE,
  PRIMARY KEY (mtgkey, mtgkeylra)
);
CREATE TABLE setrlralo (
  mtgkey    varchar(10) REFERENCES matangr ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangrlra ON DELETE CASCADE,
  PRIMARY KEY (mtgkey, mtgkeylra)
);
CREATE TABLE setupdlo (
  mtgkey    varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangd ON DELETE CASCADE,
  PRIMARY KEY (mtgkey, mtgkeylra)
);
CREATE TABLE setuprlo (
  mtgkey    varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  mtgkeylra varchar(10) REFERENCES matangr ON DELETE CASCADE,
  PRIMARY KEY (mtgkey, mtgkeylra)
);
CREATE TABLE setdlak (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangd ON DELETE CASCADE,
  mtgkeylak varchar(10) REFERENCES matangdlak ON DELETE CASCADE
);
CREATE TABLE setrlak (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangr ON DELETE CASCADE,
  mtgkeylak varchar(10) REFERENCES matangrlak ON DELETE CASCADE
);
CREATE TABLE setblak (
  mtgkey    varchar(10) PRIMARY KEY REFERENCES matangb ON DELETE CASCADE,
  mtgkeylak varchar(10) REFERENCES matangblak ON DELETE CASCADE
);
-- Setnrcmapping: an asset account and the payable account tied to it.
CREATE TABLE setnrcmapping (
  mtgkeyaset   varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  mtgkeyhutang varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  PRIMARY KEY (mtgkeyaset, mtgkeyhutang)
);
-- Setum: an advance (uang muka) account and the expenditure accounts it is spent on.
CREATE TABLE setum (
  mtgkeyum varchar(10) REFERENCES matangnrc ON DELETE CASCADE,
  mtgkeybl varchar(10) REFERENCES matangr ON DELETE CASCADE,
  PRIMARY KEY (mtgkeyum, mtgkeybl)
);

-- borrowed from area bku: tables rbmdetb (RbmdetbControl) and rbmdetrtl (RbmdetrtlControl): a memorial's lines
-- on financing and indirect spending accounts, in the shape of acct1's copies above.
CREATE TABLE rbmdetb (
  unitkey varchar(10),
  nobm    varchar(50),
  mtgkey  varchar(10),
  kdpers  varchar(1),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, nobm, mtgkey)
);
CREATE TABLE rbmdetrtl (LIKE rbmdetb INCLUDING ALL);

-- Area exim
-- Sistemlain: one schema standing in for the other systems that the pulls (DbUtil.Tarik...) read:
-- payroll (gaji), assets (bast, penyusutan), inventory (persediaan), receivables (piutang), BLUD
-- (blud, rbablud), JKN (rkajkn, spjjkn) and the KUA/PPAS planning (mrkeg). The pulls are handed the
-- schema's name (NMDBINTER) as the application was handed a linked database's.
CREATE SCHEMA sistemlain;
CREATE TABLE sistemlain.gaji (
  kdskpd varchar(30), kd_tahun varchar(4), kd_bulan integer, kodegaji varchar(10), kdper varchar(30),
  nilai numeric(18,2) NOT NULL DEFAULT 0
);
-- Assets handed over (BAST), inventory handed over, depreciation, stock taking and receivables, by
-- unit code and date, on an account code.
CREATE TABLE sistemlain.aset (
  jenis varchar(10), kdskpd varchar(30), tanggal date, nobukti varchar(50), kdper varchar(30),
  uraian varchar(200), nilai numeric(18,2) NOT NULL DEFAULT 0
);
-- BLUD and JKN: the hospital's budget (RBA, JKN plan) and realisation (BLUD, SPJ JKN) lines.
CREATE TABLE sistemlain.blud (
  jenis varchar(10), kdskpd varchar(30), kdtahap varchar(2), kd_bulan integer, tanggal date, nobukti varchar(50),
  kdper varchar(30), nilai numeric(18,2) NOT NULL DEFAULT 0
);
-- KUA/PPAS: the activities' ceilings of a year and stage as planned.
CREATE TABLE sistemlain.mrkeg (
  kdskpd varchar(30), tahun varchar(4), kdtahap varchar(2), nukeg varchar(30), pagu numeric(18,2) NOT NULL DEFAULT 0
);
-- Eximlog: what each export wrote and each import or pull read (kind, unit, file or source, rows).
CREATE TABLE eximlog (
  idlog  serial PRIMARY KEY,
  kind   varchar(20),
  unitkey varchar(10),
  source varchar(500),
  baris  integer,
  waktu  timestamp NOT NULL DEFAULT now()
);

-- Area reports
-- Laporsah: the units whose reports are approved, up to a month (LaporsahControl).
CREATE TABLE laporsah (
  unitkey  varchar(10) PRIMARY KEY REFERENCES daftunit,
  kd_bulan integer NOT NULL REFERENCES bulan
);
