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
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, kddana)
);

-- Tables of later areas that this area's functions and screens read, from their screens'
-- properties; their areas complete them and their maps.
-- later area rka: table raskb (RaskbControl): the financing budget of a unit's account.
CREATE TABLE raskb (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey)
);
-- later area rka: table raskr (RaskrControl): the spending budget of an activity's account.
CREATE TABLE raskr (
  unitkey   varchar(10) REFERENCES daftunit,
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  mtgkey    varchar(10),
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, mtgkey)
);
-- later area rka: table raskrtl (RaskrtlControl): the indirect spending budget of a unit's account.
CREATE TABLE raskrtl (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  mtgkey  varchar(10),
  nilai   numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, mtgkey)
);
-- later area rka: table kaskeg (KaskegControl): an activity's cash plan, one row a month.
CREATE TABLE kaskeg (
  unitkey   varchar(10) REFERENCES daftunit,
  kdtahap   varchar(2),
  kdkegunit varchar(10),
  kd_bulan  integer,
  nilai     numeric(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (unitkey, kdtahap, kdkegunit, kd_bulan)
);
-- later area rka: table tahapsah (TahapsahControl): the approvals of a stage's budget.
CREATE TABLE tahapsah (
  kdtahap  varchar(2),
  kddoksah varchar(2),
  nosah    varchar(50),
  tglsah   date,
  ket      varchar(200),
  PRIMARY KEY (kdtahap, kddoksah)
);
-- later area rka: table rkasah (RkasahControl): the approved RKA of a unit.
CREATE TABLE rkasah (
  unitkey varchar(10) REFERENCES daftunit,
  kdtahap varchar(2),
  PRIMARY KEY (unitkey, kdtahap)
);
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
-- borrowed from area setup: table jdana
CREATE TABLE jdana (
  kddana varchar(10) PRIMARY KEY,
  nmdana varchar(200)
);
-- borrowed from area coa: table matangb
CREATE TABLE matangb (
  mtgkey varchar(10) PRIMARY KEY,
  kdper  varchar(30),
  nmper  varchar(300)
);
-- borrowed from area coa: table matangr
CREATE TABLE matangr (
  mtgkey varchar(10) PRIMARY KEY,
  kdper  varchar(30),
  nmper  varchar(300)
);
-- borrowed from area coa: table matangrtl
CREATE TABLE matangrtl (
  mtgkey varchar(10) PRIMARY KEY,
  kdper  varchar(30),
  nmper  varchar(300)
);
