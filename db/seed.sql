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

-- Area org
-- Settings that the unit, third-party and working-unit screens read through WebsetControl.GetValset.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('nokdp3', 'Penomoran otomatis kode rekanan', 'T', 1, 'Ya=Y;Tidak=T'),
  ('phk3unit', 'Rekanan per unit organisasi', 'T', 1, 'Ya=Y;Tidak=T'),
  ('ukpendptn', 'Kompilasi pendapatan unit kerja', 'T', 1, 'Ya=Y;Tidak=T'),
  ('ukrtl', 'Kompilasi belanja tidak langsung unit kerja', 'T', 1, 'Ya=Y;Tidak=T');
-- borrowed from area acct: the treasurer kinds that JbendControl and BendControl name.
INSERT INTO jbend (jns_bend, urai_bend) VALUES
  ('01', 'Bendahara Penerimaan'),
  ('02', 'Bendahara Pengeluaran'),
  ('11', 'Bendahara Penerimaan Pembantu'),
  ('12', 'Bendahara Pengeluaran Pembantu');
-- Area setup
-- The region's settings that the code reads by their ids (PemdaControl's constants and the ids
-- it names): the SKPKD's sub-unit and the SKPD, and the accounts, which a fresh install leaves
-- unset.
INSERT INTO pemda (configid, configdes, configval) VALUES
  ('cur_uskpkd', 'Sub unit SKPKD', '1'),
  ('cur_skpd', 'SKPD', '1'),
  ('data_silpa', 'Rekening SiLPA', NULL),
  ('rekaset', 'Rekening aset', NULL),
  ('rekupyl', 'Rekening pendapatan tahun lalu', NULL),
  ('rkppkd', 'Rekening kas PPKD', NULL),
  ('rekbtl', 'Rekening belanja tidak langsung', NULL);

-- The stage each stage starts from.
UPDATE tahap SET kdthpfrom = '1' WHERE kdtahap = '2';
UPDATE tahap SET kdthpfrom = '2' WHERE kdtahap = '3';
UPDATE tahap SET kdthpfrom = '3' WHERE kdtahap = '4';

-- The fiscal years: the current one (cur_thang) and the next.
INSERT INTO tahun (kdtahun, nmtahun) VALUES ('2026', 'Tahun 2026'), ('2027', 'Tahun 2027');

-- The quarters, and the months in them (month 12 is the one the budget screens name).
INSERT INTO periode (kdperiode, nmperiode, awal, akhir) VALUES
  (1, 'Triwulan I', '2026-01-01', '2026-03-31'),
  (2, 'Triwulan II', '2026-04-01', '2026-06-30'),
  (3, 'Triwulan III', '2026-07-01', '2026-09-30'),
  (4, 'Triwulan IV', '2026-10-01', '2026-12-31');
INSERT INTO bulan (kd_bulan, kdperiode, ket_bulan) VALUES
  (1, 1, 'Januari'), (2, 1, 'Februari'), (3, 1, 'Maret'),
  (4, 2, 'April'), (5, 2, 'Mei'), (6, 2, 'Juni'),
  (7, 3, 'Juli'), (8, 3, 'Agustus'), (9, 3, 'September'),
  (10, 4, 'Oktober'), (11, 4, 'November'), (12, 4, 'Desember');

-- The document kinds whose codes DaftdokControl's constants name.
INSERT INTO daftdok (kddok, nmdok, ket) VALUES
  ('03.302', 'DPA PPKD', NULL),
  ('03.305', 'DPA SKPD', NULL),
  ('03.401', 'Surat Penyediaan Dana (SPD)', NULL),
  ('04.105', 'Surat Permintaan Pembayaran (SPP)', NULL),
  ('04.205', 'Surat Perintah Membayar (SPM)', NULL),
  ('04.301', 'Surat Perintah Pencairan Dana (SP2D)', NULL),
  ('04.302', 'Daftar Penguji (DP)', NULL),
  ('04.405', 'Surat Tanda Setoran (STS)', NULL),
  ('04.501', 'Buku Kas Umum SKPKD', NULL),
  ('04.605', 'Buku Simpanan', NULL),
  ('04.615', 'Buku Pajak', NULL),
  ('04.625', 'Buku Kas Umum SKPD', NULL),
  ('05.105', 'Surat Pertanggungjawaban (SPJ)', NULL),
  ('05.115', 'Bukti Memorial', NULL),
  ('06.101', 'Transfer BUD', NULL),
  ('06.105', 'Transfer Bendahara', NULL);

-- The kinds of accounts a payment is for (ZkodeControl's constants, as GetKode names them).
INSERT INTO zkode (idxkode, uraian) VALUES
  (0, 'Transfer'), (1, 'Pengembalian Pendapatan'), (2, 'Belanja'),
  (3, 'Belanja Tidak Langsung Non Pegawai'), (4, 'Belanja Tidak Langsung Pegawai'),
  (5, 'Pembiayaan'), (6, 'Uang Persediaan'), (7, 'Non Anggaran'),
  (8, 'Belanja Tidak Langsung'), (9, 'Beban LO');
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

-- Area spd
-- The bases of an SPD that JdsrskoControl's constants name (DPA "1", NON_DPA "2").
INSERT INTO jdsrsko (kddsr, nmdsr) VALUES ('1', 'DPA'), ('2', 'Non DPA');
-- Settings the SPD screens read through WebsetControl.GetValset: frmtspd the SPD number's
-- format (empty: the number typed is kept); optdpa where the transfer takes an SPD line's amount
-- from: K the DPA's cash plan for the SPD's months, D the DPA line's whole amount.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('frmtspd', 'Format nomor SPD', '', 0, NULL),
  ('optdpa', 'Nilai SPD dari DPA (K anggaran kas per bulan, D nilai DPA)', 'K', 1, 'Anggaran kas=K;Nilai DPA=D');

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

-- The approval documents that TahapsahControl compares with: 03 the APBD by-law, 04 its decree.
INSERT INTO doksah (kddoksah, nmdoksah) VALUES
  ('03', 'Peraturan Daerah APBD'), ('04', 'Peraturan Kepala Daerah Penjabaran APBD')
ON CONFLICT DO NOTHING;

-- Area reports
-- The report dialog shows the report's file name (VISRPTNAME 1) or not.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('VISRPTNAME', 'Tampilkan nama report', '0', 1, 'Ya=1;Tidak=0');
