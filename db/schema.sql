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

-- Kegunit: the activities of a unit (KegunitControl), as far as the user screens show them.
CREATE TABLE kegunit (
  kdkegunit varchar(10) PRIMARY KEY,
  unitkey   varchar(10) REFERENCES daftunit,
  nukeg     varchar(30),
  nmkegunit varchar(300)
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

-- borrowed from area coa: tables matangr, matangd, matangb, matangrtl (the accounts)
CREATE TABLE matangr (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30),
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1)
);
CREATE TABLE matangd (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30),
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1)
);
CREATE TABLE matangb (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30),
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1)
);
CREATE TABLE matangrtl (
  mtgkey   varchar(10) PRIMARY KEY,
  kdper    varchar(30),
  nmper    varchar(300),
  mtglevel varchar(2),
  type     varchar(1)
);

-- borrowed from area program: table kegunit (the activity's stage and ceiling)
ALTER TABLE kegunit ADD COLUMN IF NOT EXISTS kdtahap varchar(2);
ALTER TABLE kegunit ADD COLUMN IF NOT EXISTS pagu numeric(18,2) NOT NULL DEFAULT 0;

-- borrowed from area program: table nskup (a unit's ceiling for a stage, NskupControl)
CREATE TABLE nskup (
  unitkey varchar(10),
  kdtahap varchar(2),
  pagu    numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap)
);

-- borrowed from area org: table daftunituk (the sub-units compiled into a unit)
CREATE TABLE daftunituk (
  unitkeyskpd varchar(10),
  unitkeyuk   varchar(10),
  PRIMARY KEY (unitkeyskpd, unitkeyuk)
);

-- borrowed from area setup: tables bulan, doksah
CREATE TABLE bulan (
  kd_bulan  integer PRIMARY KEY,
  ket_bulan varchar(30)
);
CREATE TABLE doksah (
  kddoksah varchar(2) PRIMARY KEY,
  nmdoksah varchar(100)
);

-- borrowed from area spd: tables skordet, skobdet (the allotments, SPD, per account)
CREATE TABLE skordet (
  idxsko    varchar(10),
  unitkey   varchar(10),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (idxsko, unitkey, kdkegunit, mtgkey)
);
CREATE TABLE skobdet (
  idxsko  varchar(10),
  unitkey varchar(10),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (idxsko, unitkey, mtgkey)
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

-- borrowed from area program: table sbdanakeg (the funding sources of an activity)
CREATE TABLE sbdanakeg (
  unitkey   varchar(10),
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  kddana    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, kddana)
);

-- borrowed from area program: table sbdanab (the funding sources of a financing account)
CREATE TABLE sbdanab (
  unitkey varchar(10),
  kdtahap varchar(2),
  mtgkey  varchar(10),
  kddana  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey, kddana)
);
