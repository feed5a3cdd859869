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

-- borrowed from area setup: table jdana
CREATE TABLE jdana (
  kddana varchar(2) PRIMARY KEY,
  nmdana varchar(200),
  ket    varchar(200)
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
