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
