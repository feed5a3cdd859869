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

-- Area program
-- Settings that the program and activity screens read.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('paguskpd', 'Validasi pagu SKPD', 'T', 1, 'Ya=Y;Tidak=T'),
  ('pagustrict', 'Simpan kegiatan walau RKA melebihi pagu', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('validkeg', 'Validasi pagu sub kegiatan', 'T', 1, 'Ya=Y;Tidak=T'),
  ('frmtkeg', 'Format kode kegiatan', '000', 0, NULL),
  ('frmtsubkeg', 'Format kode sub kegiatan', '00', 0, NULL),
  ('urailokasi', 'Lokasi kegiatan', '', 0, NULL),
  ('userkeg', 'Kegiatan per user', 'T', 1, 'Ya=Y;Tidak=T'),
  ('sbdnpjbr', 'Sumber dana dari penjabaran', 'T', 1, 'Ya=Y;Tidak=T'),
  ('alokas', 'Alokasi anggaran kas (B = bulanan)', 'B', 0, NULL);
