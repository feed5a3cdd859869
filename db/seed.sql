-- What a fresh install needs to start.

-- Settings read through WebsetControl.GetValset.
INSERT INTO webset (kdset, valdesc, valset, modeentry, vallist) VALUES
  ('opsi', 'Opsi aplikasi', '0', 0, NULL),
  ('validset', 'Validasi set web', 'T', 1, 'Ya=Y;Tidak=T'),
  ('superuser', 'Otentikasi super user', 'T', 1, 'Ya=Y;Tidak=T'),
  ('validreceh', 'Validasi receh', 'Y', 1, 'Ya=Y;Tidak=T'),
  ('Message', 'Pesan kesalahan terakhir', '', 2, NULL);
