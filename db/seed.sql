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

-- Area dpa
-- Settings that the DPA screens read: whether a draft DPA's lines are edited on its pages
-- (dpastrict), and those that the breakdown trees share with the RKA's (the same rows as area rka's).
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('dpastrict', 'Edit DPA pada halaman draft dan pergeseran', 'T', 1, 'Ya=Y;Tidak=T');
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('lockkdjbr', 'Kunci kode penjabaran', 'T', 1, 'Ya=Y;Tidak=T'),
  ('stdharga', 'Pakai standar harga', 'T', 1, 'Ya=Y;Tidak=T'),
  ('stdhargaz', 'Standar harga wajib', 'T', 1, 'Ya=Y;Tidak=T')
ON CONFLICT (kdset) DO NOTHING;

-- Area spp1
-- Settings that the SPP, SPM and advance screens read: number formats (empty: typed by the user),
-- the default texts of UP/GU/TU requests and orders, whether an SPP line is checked against the SPD
-- (vldspddpa 0) or the DPA (1), whether a request or order in use may be deleted (tglspp, tglspm),
-- and the UP share of the budget (prosenup).
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('frmtspp', 'Format nomor SPP', '', 2, NULL),
  ('frmtspm', 'Format nomor SPM', '', 2, NULL),
  ('uraisppup', 'Uraian SPP UP', 'Pengisian Uang Persediaan', 2, NULL),
  ('uraisppgu', 'Uraian SPP GU', 'Penggantian Uang Persediaan', 2, NULL),
  ('uraispptu', 'Uraian SPP TU', 'Tambahan Uang Persediaan', 2, NULL),
  ('uraispmup', 'Uraian SPM UP', 'Pengisian Uang Persediaan', 2, NULL),
  ('uraispmgu', 'Uraian SPM GU', 'Penggantian Uang Persediaan', 2, NULL),
  ('uraispmtu', 'Uraian SPM TU', 'Tambahan Uang Persediaan', 2, NULL),
  ('vldspddpa', 'Validasi SPP terhadap SPD (0) atau DPA (1)', '0', 1, 'SPD=0;DPA=1'),
  ('tglspp', 'SPP terpakai di SPM tidak boleh dihapus', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('tglspm', 'SPM terpakai di SP2D tidak boleh dihapus', 'T', 1, 'Ya=Y;Tidak=T'),
  ('sppnonspj', 'SPP GU tanpa SPJ per kegiatan', 'T', 1, 'Ya=Y;Tidak=T'),
  ('strictup', 'SPP UP per kegiatan', 'T', 1, 'Ya=Y;Tidak=T'),
  ('bppgu', 'Bendahara pembantu boleh GU', 'T', 1, 'Ya=Y;Tidak=T'),
  ('editphk3', 'Rekanan boleh diubah', 'T', 1, 'Ya=Y;Tidak=T'),
  ('phk3all', 'Rekanan untuk semua jenis SPP', 'T', 1, 'Ya=Y;Tidak=T'),
  ('bendkeg', 'Bendahara per kegiatan', 'T', 1, 'Ya=Y;Tidak=T'),
  ('rekupbl', 'Rekening UP belanja langsung', 'T', 1, 'Ya=Y;Tidak=T'),
  ('rekup', 'Rekening UP (kode|uraian)', '1.1.1.03.01|Uang Persediaan', 2, NULL),
  ('rekupbtl', 'Rekening UP belanja tidak langsung', 'T', 1, 'Ya=Y;Tidak=T'),
  ('pgrmtu', 'SPP TU per program', 'T', 1, 'Ya=Y;Tidak=T'),
  ('prosenup', 'Persentase UP dari anggaran', '0.25', 2, NULL),
  ('upnx', 'UP lebih dari satu kali', 'T', 1, 'Ya=Y;Tidak=T'),
  ('validbtl', 'Validasi belanja tidak langsung', 'Y', 1, 'Ya=Y;Tidak=T');
-- The payroll's "no salary breakdown" code, which SppControl and AntarbyrControl compare with.
INSERT INTO jgaji (kodegaji, uraigaji) VALUES ('00', 'Tanpa rincian gaji');
-- borrowed from area acct: the kinds of transaction that the SPP, SPM and advance screens name.
INSERT INTO stattrs (kdstatus, lblstatus, uraian) VALUES
  ('21', 'UP', 'Uang Persediaan'),
  ('22', 'GU', 'Ganti Uang Persediaan'),
  ('23', 'TU', 'Tambahan Uang Persediaan'),
  ('24', 'LS', 'Langsung'),
  ('25', 'LS Kontrak', 'Langsung dengan kontrak'),
  ('31', 'Tarik', 'Penarikan panjar'),
  ('32', 'Kembali', 'Pengembalian panjar');
-- Area spp2
-- Settings that the contract, minutes and SPJ screens read: contracts by account lines and
-- months (vldkontrak 2), the SPJ number format (blank: typed), SPJ per treasurer or activity.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('vldkontrak', 'Kontrak per rincian rekening (2) atau nilai (1)', '2', 0, NULL),
  ('frmtspj', 'Format nomor SPJ', '', 0, NULL),
  ('spjupbend', 'SPJ UP per kegiatan', 'T', 1, 'Ya=Y;Tidak=T'),
  ('sbdana', 'Sumber dana per rekening', 'T', 1, 'Ya=Y;Tidak=T'),
  ('strictup', 'Validasi ketat UP', 'T', 1, 'Ya=Y;Tidak=T'),
  ('rekup', 'Rekening uang persediaan', '', 0, NULL),
  ('intaset', 'Integrasi aset', 'T', 1, 'Ya=Y;Tidak=T')
ON CONFLICT (kdset) DO NOTHING;
-- borrowed from area acct: the kinds of proof that the code names: 42 SPJ (PspjControl's new
-- report), 43 SPJ of another treasurer (it shows the treasurer entry), 74 BAST with deductions.
INSERT INTO stattrs (kdstatus, lblstatus, uraian) VALUES
  ('42', 'SPJ', 'SPJ UP/GU'),
  ('43', 'SPJ-BP', 'SPJ Bendahara Pembantu'),
  ('74', 'BAST', 'Berita Acara Serah Terima dengan Potongan')
ON CONFLICT (kdstatus) DO NOTHING;
-- Area sp2d
-- Settings that the SP2D screens read: payments made online from an approved SPM (online), the
-- number formats (empty: typed by hand), whether a check runs against the DPA (vldspddpa 1) or
-- the SPD, the contract check (vldkontrak: T off, else the suffix of its procedure), the uses a
-- UP, GU and TU SP2D is for, and the rules of UP.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('online', 'SP2D dibuat dari SPM', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('frmtsp2d', 'Format nomor SP2D', '', 0, NULL),
  ('noreg', 'Nomor register SP2D otomatis', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('tglsp2d', 'Hapus SP2D sah (cek BKU)', 'T', 1, 'Ya=Y;Tidak=T'),
  ('tglspm', 'Lookup SPM yang sudah sah', 'T', 1, 'Ya=Y;Tidak=T'),
  ('idbilling', 'Validasi tanggal billing', 'T', 1, 'Ya=Y;Tidak=T'),
  ('vldspddpa', 'Validasi rincian SP2D (1 = DPA, 2 = SPD)', '1', 0, NULL),
  ('vldkontrak', 'Validasi kontrak (T = tidak)', '', 0, NULL),
  ('uraisp2dup', 'Uraian SP2D UP', 'Uang Persediaan', 0, NULL),
  ('uraisp2dgu', 'Uraian SP2D GU', 'Ganti Uang Persediaan', 0, NULL),
  ('uraisp2dtu', 'Uraian SP2D TU', 'Tambahan Uang Persediaan', 0, NULL),
  ('bendkeg', 'Bendahara per kegiatan', 'T', 1, 'Ya=Y;Tidak=T'),
  ('strictup', 'UP dibatasi SK UP', 'T', 1, 'Ya=Y;Tidak=T'),
  ('rekup', 'Rekening UP (kode|uraian)', '1.1.1.03.01|Uang Persediaan', 0, NULL),
  ('rekupbl', 'Rekening UP belanja langsung', 'T', 1, 'Ya=Y;Tidak=T'),
  ('upnx', 'Jumlah SP2D UP', '1', 0, NULL),
  ('prosenup', 'Persen UP dari anggaran', '0', 0, NULL),
  ('sbdana', 'Sumber dana dari RKA', 'T', 1, 'Ya=Y;Tidak=T'),
  ('userskpd', 'Unit per user', 'T', 1, 'Ya=Y;Tidak=T'),
  ('nodp', 'Nomor DP otomatis', 'T', 1, 'Ya=Y;Tidak=T'),
  ('frmtdp', 'Format nomor DP', '', 0, NULL)
ON CONFLICT DO NOTHING;
-- The health unit whose SP3Bs an SP2B approves (SetPageKey of Sp2bControl reads it).
INSERT INTO pemda (configid, configdes, configval) VALUES
  ('dinkes', 'Unit dinas kesehatan (SP2B)', NULL)
ON CONFLICT DO NOTHING;
-- borrowed from area acct: the kinds of payment that the SP2D screens compare with.
INSERT INTO stattrs (kdstatus, uraian, lblstatus) VALUES
  ('21', 'Uang Persediaan', 'UP'),
  ('22', 'Ganti Uang', 'GU'),
  ('23', 'Tambahan Uang', 'TU'),
  ('24', 'Langsung', 'LS'),
  ('25', 'Langsung Kontrak', 'LS Kontrak'),
  ('72', 'SK PPKD', 'SK PPKD')
ON CONFLICT DO NOTHING;

-- Area bku1
-- The settings of the treasurers' books that the screens read: nobku Y numbers the BKU by itself,
-- bkuperrek Y keeps one book a register (T one book for all), filterbku 1 lists by journal state,
-- rangetgl the months of the default list range, validtgbku Y checks a unit's BKU date against the
-- treasury's, nopjk Y numbers the tax book by the format frmtpjk.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('nobku', 'Nomor BKU otomatis', 'T', 1, 'Ya=Y;Tidak=T'),
  ('bkuperrek', 'BKU per rekening bank', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('filterbku', 'Filter BKU menurut jurnal', '0', 0, NULL),
  ('rangetgl', 'Rentang bulan tampilan BKU', '12', 0, NULL),
  ('validtgbku', 'Validasi tanggal BKU', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('nopjk', 'Nomor buku pajak otomatis', 'T', 1, 'Ya=Y;Tidak=T'),
  ('frmtpjk', 'Format nomor buku pajak', '', 0, NULL)
ON CONFLICT DO NOTHING;
-- borrowed from area sp2d: the setting tglsp2d (Y approves an SP2D when the treasury books it).
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('tglsp2d', 'Hapus SP2D sah (cek BKU)', 'T', 1, 'Ya=Y;Tidak=T') ON CONFLICT DO NOTHING;
-- borrowed from area acct: the kinds of proof of the bank and tax books that the screens compare
-- against (33/34 cash drawn from and paid into the bank, 35/36 tax withheld and paid).
INSERT INTO stattrs (kdstatus, uraian, lblstatus) VALUES
  ('33', 'Penarikan Bank', 'Tarik'),
  ('34', 'Setoran Bank', 'Setor'),
  ('35', 'Pemungutan Pajak', 'Pungut'),
  ('36', 'Penyetoran Pajak', 'Setor Pajak') ON CONFLICT DO NOTHING;
-- borrowed from area acct: the sides of a non-cash entry's line that the screens compare against
-- (D debit, K credit).
INSERT INTO persacc (kdpers, nmpers) VALUES ('D', 'Debet'), ('K', 'Kredit') ON CONFLICT DO NOTHING;

-- Area bku2
-- Settings that the voucher screens read: the line checks (validbpk), against the DPA (vldspddpa 1)
-- or the SPD (else), the voucher numbering format (frmtbpk, empty: typed), an UP/GU SPJ of no one
-- treasurer (spjupbend); borrowed from area spp: the SPJ's numbering (frmtspj).
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('validbpk', 'Validasi rincian BPK', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('vldspddpa', 'Validasi BPK terhadap (1 DPA, 2 SPD)', '2', 0, NULL),
  ('frmtbpk', 'Format nomor BPK', '', 0, NULL),
  ('spjupbend', 'SPJ UP per kegiatan', 'T', 1, 'Ya=Y;Tidak=T'),
  ('frmtspj', 'Format nomor SPJ', '', 0, NULL)
ON CONFLICT (kdset) DO NOTHING;
-- borrowed from area acct: the kinds of proof of a voucher that BpkControl names (21 on a new one,
-- 23 with an SP2D TU).
INSERT INTO stattrs (kdstatus, lblstatus, uraian) VALUES
  ('21', 'UP', 'Uang Persediaan'),
  ('22', 'GU', 'Ganti Uang Persediaan'),
  ('23', 'TU', 'Tambahan Uang Persediaan'),
  ('24', 'LS', 'Langsung')
ON CONFLICT (kdstatus) DO NOTHING;
-- borrowed from area revenue and spp: the settings that the deposit lines' screens read.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('tgltbp', 'TBP sah pada tanggalnya', 'T', 1, 'Ya=Y;Tidak=T'),
  ('tglstskbl', 'STS PBB sah pada tanggalnya', 'T', 1, 'Ya=Y;Tidak=T'),
  ('rekup', 'Rekening kas Uang Persediaan', '1.1.1.03.|Kas di Bendahara Pengeluaran', 2, NULL),
  ('sbdana', 'Sumber dana per rekening', 'T', 1, 'Ya=Y;Tidak=T')
ON CONFLICT (kdset) DO NOTHING;

-- Area revenue
-- borrowed from area acct: the kinds of proof that the revenue screens name: 70 an assessment;
-- 61-64 a revenue treasurer's receipts (61 and 64 against an assessment); 37-39, 54-56 cash passed
-- from a treasurer to another, 51-53 passed back; 16 a revenue deposit, 13 a returned cash
-- advance, 12 another deposit.
INSERT INTO stattrs (kdstatus, lblstatus, uraian) VALUES
  ('12', 'STS', 'Surat Tanda Setoran'),
  ('13', 'STS UP', 'Setoran sisa Uang Persediaan'),
  ('16', 'STS Pendapatan', 'Surat Tanda Setoran pendapatan'),
  ('37', 'Limpah Bank', 'Pelimpahan UP lewat bank'),
  ('38', 'Limpah Tunai', 'Pelimpahan UP tunai'),
  ('39', 'Limpah TU', 'Pelimpahan TU lewat bank'),
  ('51', 'Kembali Bank', 'Pengembalian pelimpahan lewat bank'),
  ('52', 'Kembali Tunai', 'Pengembalian pelimpahan tunai'),
  ('53', 'Kembali TU', 'Pengembalian pelimpahan TU lewat bank'),
  ('54', 'Limpah BP Bank', 'Pelimpahan BP ke BP lewat bank'),
  ('55', 'Limpah BP Tunai', 'Pelimpahan BP ke BP tunai'),
  ('56', 'Limpah BP TU', 'Pelimpahan TU BP ke BP lewat bank'),
  ('61', 'TBP SKP', 'Tanda Bukti Penerimaan atas SKP'),
  ('62', 'TBP', 'Tanda Bukti Penerimaan tanpa SKP'),
  ('63', 'TBP Dimuka', 'Tanda Bukti Penerimaan dibayar dimuka'),
  ('64', 'TBP SKP Lalu', 'Tanda Bukti Penerimaan atas SKP tahun lalu'),
  ('70', 'SKP', 'Surat Ketetapan Pajak/Retribusi Daerah')
ON CONFLICT DO NOTHING;
-- Settings that the revenue screens read through WebsetControl.GetValset: the number formats of
-- a receipt and a deposit (empty: typed by hand), whether a receipt or deposit is approved on its
-- own date when saved, the cash-advance account of a returned advance (code|name), and whether a
-- transfer between treasurers is shared per activity.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('frmttbp', 'Format nomor TBP', '', 2, NULL),
  ('frmtsts', 'Format nomor STS', '', 2, NULL),
  ('tgltbp', 'TBP sah pada tanggalnya', 'T', 1, 'Ya=Y;Tidak=T'),
  ('tglsts', 'STS sah pada tanggalnya', 'T', 1, 'Ya=Y;Tidak=T'),
  ('tglstskbl', 'STS PBB sah pada tanggalnya', 'T', 1, 'Ya=Y;Tidak=T'),
  ('limpahkeg', 'Pelimpahan per kegiatan', 'T', 1, 'Ya=Y;Tidak=T')
ON CONFLICT DO NOTHING;
-- Area acct1
-- The normal sides that PersaccControl names (DEBET, KREDIT).
INSERT INTO persacc (kdpers, nmpers) VALUES ('D', 'Debet'), ('K', 'Kredit')
ON CONFLICT DO NOTHING;
-- The kinds of transaction that the code names: StattrsControl's constants, the kinds of payment
-- (2x) the SPP, SPM and SP2D screens compare with, the advances (31, 32), the SPJs (42, 43), the SK
-- PPKD (72) and the minutes with deductions (74).
INSERT INTO stattrs (kdstatus, lblstatus, uraian) VALUES
  ('11', 'Tunai', 'Penerimaan Tunai'),
  ('12', 'Kembali', 'Pengembalian'),
  ('13', 'Kembali Bank', 'Pengembalian Bank'),
  ('14', 'Pelimpahan', 'Pelimpahan UP'),
  ('15', 'Bank', 'Penerimaan Bank'),
  ('16', 'BUD', 'Penerimaan BUD'),
  ('19', 'UP Lalu', 'UP Tahun Lalu'),
  ('21', 'UP', 'Uang Persediaan'),
  ('22', 'GU', 'Ganti Uang Persediaan'),
  ('23', 'TU', 'Tambahan Uang Persediaan'),
  ('24', 'LS', 'Langsung'),
  ('25', 'LS Kontrak', 'Langsung dengan kontrak'),
  ('26', 'Tunai Lalu', 'Penerimaan Tunai Tahun Lalu'),
  ('31', 'Tarik', 'Penarikan panjar'),
  ('32', 'Kembali', 'Pengembalian panjar'),
  ('33', 'Ambil', 'Pengambilan'),
  ('34', 'Setor', 'Setoran'),
  ('35', 'Pungut', 'Pemungutan Pajak'),
  ('36', 'Setor Pajak', 'Penyetoran Pajak'),
  ('42', 'SPJ', 'SPJ UP/GU'),
  ('43', 'SPJ-BP', 'SPJ Bendahara Pembantu'),
  ('72', 'SK PPKD', 'SK PPKD'),
  ('74', 'BAST', 'Berita Acara Serah Terima dengan Potongan')
ON CONFLICT (kdstatus) DO NOTHING;
-- The kinds of memorial voucher that the code names: 90 (BktmemControl runs TransferAset), 98
-- (JbmControl.JURNAL_ELIMINASI).
INSERT INTO jbm (kdbm, nmbm) VALUES ('90', 'Transfer Aset'), ('98', 'Jurnal Eliminasi');
-- The posting kind that TglpostingControl gives a new run.
INSERT INTO jposting (kdposting, nmposting) VALUES ('00', 'Perhitungan Prognosis');
-- borrowed from area sp2d: the health unit whose SP2Bs Jursp2bControl journals.
INSERT INTO pemda (configid, configdes, configval) VALUES
  ('dinkes', 'Unit dinas kesehatan (SP2B)', NULL)
ON CONFLICT DO NOTHING;

-- Area acct2
-- Settings that the forecast (LRA) screens read through WebsetControl.GetValset.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('progman', 'Program dan rekening prognosis diisi manual', 'T', 1, 'Ya=Y;Tidak=T')
ON CONFLICT (kdset) DO NOTHING;

-- Area exim
-- The report dialog's setting that shows the report's name, read by the export/import dialog too;
-- the unit code of the region in the national information system (SIKD), which names its files.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('VISRPTNAME', 'Tampilkan nama report', '0', 1, 'Ya=1;Tidak=0')
ON CONFLICT (kdset) DO NOTHING;
INSERT INTO pemda (configid, configdes, configval) VALUES
  ('sikdsatker', 'Kode satker SIKD', '0100')
ON CONFLICT DO NOTHING;

-- Area reports
-- The report dialog shows the report's file name (VISRPTNAME 1) or not.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('VISRPTNAME', 'Tampilkan nama report', '0', 1, 'Ya=1;Tidak=0')
ON CONFLICT DO NOTHING;
