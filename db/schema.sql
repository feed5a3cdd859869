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
