-- What a fresh install needs to start.

-- Settings read through WebsetControl.GetValset.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('opsi', 'Opsi aplikasi', '0', 0, NULL),
  ('validset', 'Validasi set web', 'T', 1, 'Ya=Y;Tidak=T'),
  ('superuser', 'Otentikasi super user', 'T', 1, 'Ya=Y;Tidak=T'),
  ('validreceh', 'Validasi receh', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('Message', 'Pesan kesalahan terakhir', '', 2, NULL);

-- The budget stages (TahapControl's constants).
INSERT INTO tahap (kdtahap, uraian) VALUES
  ('1', 'Rancangan Anggaran Semula'),
  ('2', 'Anggaran Semula'),
  ('3', 'Rancangan Anggaran Perubahan'),
  ('4', 'Perubahan Anggaran');

-- The levels of the unit structure: the unit codes follow their patterns; level 4, the
-- working units (sub-units), is left out of the "NotSU" list unless the setting subunit is Y.
INSERT INTO struunit (kdlevel, nmlevel, numdigit) VALUES
  ('1', 'Urusan', '0.00.00'),
  ('2', 'Bidang Urusan', '0.00.00'),
  ('3', 'Unit Organisasi', '0.00.00'),
  ('4', 'Sub Unit', '0.00.00.00');
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('subunit', 'Pakai sub unit', 'T', 1, 'Ya=Y;Tidak=T');

-- The region and its finance office (SKPKD), which the unit lookups compare with.
INSERT INTO daftunit (unitkey, kdunit, nmunit, kdlevel, type) VALUES
  ('1', '1.20.05.01.', 'Badan Pengelola Keuangan Daerah', '4', 'D');
INSERT INTO nextkey (tablename, lastkey) VALUES ('Daftunit', 1);
INSERT INTO pemda (configid, configdes, configval) VALUES
  ('pemda_l', 'Nama pemerintah daerah', 'Pemerintah Daerah Contoh'),
  ('cur_thang', 'Tahun anggaran', '2026'),
  ('cur_skpkd', 'SKPKD', '1');

-- One administrator: user "admin", password "admin123" (stored as UtilityUI.Encode of it).
INSERT INTO webgroup (groupid, nmgroup) VALUES ('1', 'Administrator'), ('12', 'Operator SKPD');
INSERT INTO appuser (userid, pwd, groupid, kdtahap, namauser, stinsert, stupdate, stdelete, transecure) VALUES
  ('admin', upper(encode(sha256('admin123'::bytea), 'hex')), '1', '2', 'Administrator', '1', '1', '1', '1');

-- The framework's administrator role.
INSERT INTO webrole (roleid, role) VALUES ('1', 'Administrator');

-- More settings that the start screens read.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('bendppkd', 'Bendahara PPKD', 'T', 1, 'Ya=Y;Tidak=T');

-- Area coa
-- The levels of the account structure (StrurekControl's constants BAB to RINCIAN); a code has one
-- segment a level, as the default format 0.0.0.00.00. of the account screens.
INSERT INTO strurek (mtglevel, nmlevel) VALUES
  ('1', 'Akun'),
  ('2', 'Kelompok'),
  ('3', 'Jenis'),
  ('4', 'Objek'),
  ('5', 'Rincian Objek');

-- The special kinds of account (MatangppkdControl.SKPD and PPKD).
INSERT INTO khususrek (kdkhusus, nmkhusus) VALUES
  ('1', 'SKPD'),
  ('2', 'PPKD');

-- Settings the account screens read: the code format of the expenditure accounts, the strict
-- account names and their stop words, and whether the mapping screens show header accounts.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('frmtrekr', 'Format kode rekening belanja', '0.0.0.00.00.', 0, NULL),
  ('strictnmpr', 'Validasi uraian rekening', 'T', 1, 'Ya=Y;Tidak=T'),
  ('stopwords', 'Kata yang tidak boleh ada di uraian rincian objek', 'lain-lain', 0, NULL),
  ('excsw', 'Pengecualian kata terlarang (kata=kode,kode;)', '', 0, NULL),
  ('treerek', 'Tampilkan rekening induk pada mapping', 'T', 1, 'Ya=Y;Tidak=T');
