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

-- Area rka
-- Settings that the plan screens read through WebsetControl.GetValset: the cash plan follows
-- the plan top-down (malokas T) by month (alokas B), spread by these monthly percentages while
-- an activity or unit has no cash plan of its own; the ceiling and realisation checks (rkalra 2:
-- against the allotments, SPD, in stage 3); no sub-unit plans, standard prices or funding
-- sources in the breakdown.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('malokas', 'Alokasi anggaran kas (T top-down, B bottom-up)', 'T', 1, 'Top-down=T;Bottom-up=B;Manual=M'),
  ('alokas', 'Periode anggaran kas (B bulanan, T triwulanan)', 'B', 1, 'Bulanan=B;Triwulanan=T'),
  ('raskblnr', 'Persen anggaran kas kegiatan per bulan', '8;8;8;8;8;8;8;8;8;8;8;12', 0, NULL),
  ('raskblnd', 'Persen anggaran kas pendapatan per bulan', '8;8;8;8;8;8;8;8;8;8;8;12', 0, NULL),
  ('raskblnb', 'Persen anggaran kas pembiayaan per bulan', '8;8;8;8;8;8;8;8;8;8;8;12', 0, NULL),
  ('raskblnrtl', 'Persen anggaran kas BTL per bulan', '8;8;8;8;8;8;8;8;8;8;8;12', 0, NULL),
  ('rkalra', 'Batas bawah RKA perubahan (1 LRA, 2 SPD, 3 SP2D)', '2', 1, 'LRA=1;SPD=2;SP2D=3'),
  ('pagustrict', 'Simpan nilai yang melebihi pagu', 'F', 1, 'Ya=T;Tidak=F'),
  ('paguskpd', 'Validasi pagu SKPD', 'T', 1, 'Ya=Y;Tidak=T'),
  ('kncrka', 'Kunci RKA yang sudah disahkan', 'T', 1, 'Ya=T;Tidak=F'),
  ('treerek', 'Pilih rekening dari pohon', 'T', 1, 'Ya=Y;Tidak=T'),
  ('ukpendptn', 'Pendapatan per unit kerja', 'T', 1, 'Ya=Y;Tidak=T'),
  ('ukrtl', 'BTL per unit kerja', 'T', 1, 'Ya=Y;Tidak=T'),
  ('lockkdjbr', 'Kunci kode penjabaran', 'T', 1, 'Ya=Y;Tidak=T'),
  ('uptdjbr', 'Penjabaran memperbarui RKA', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('sbdnpjbr', 'Sumber dana per penjabaran', 'T', 1, 'Ya=Y;Tidak=T'),
  ('stdharga', 'Pakai standar harga', 'T', 1, 'Ya=Y;Tidak=T'),
  ('stdhargaz', 'Standar harga wajib', 'T', 1, 'Ya=Y;Tidak=T'),
  ('userkeg', 'Kegiatan per pengguna', 'T', 1, 'Ya=Y;Tidak=T'),
  ('ubahdas', 'Anggaran kas DPA pembiayaan per rekening (A)', 'T', 1, 'Ya=A;Tidak=T')
ON CONFLICT (kdset) DO NOTHING;

-- The months (area setup's bulan) and the approval documents that TahapsahControl compares
-- with: 03 the APBD by-law, 04 its decree.
INSERT INTO bulan (kd_bulan, ket_bulan) VALUES
  (1, 'Januari'), (2, 'Februari'), (3, 'Maret'), (4, 'April'), (5, 'Mei'), (6, 'Juni'),
  (7, 'Juli'), (8, 'Agustus'), (9, 'September'), (10, 'Oktober'), (11, 'November'), (12, 'Desember')
ON CONFLICT DO NOTHING;
INSERT INTO doksah (kddoksah, nmdoksah) VALUES
  ('03', 'Peraturan Daerah APBD'), ('04', 'Peraturan Kepala Daerah Penjabaran APBD')
ON CONFLICT DO NOTHING;
