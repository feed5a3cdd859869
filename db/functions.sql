-- Stored procedures and functions of the application.

-- The next key of a table, never given before.
CREATE FUNCTION nextkey(p_tablename varchar) RETURNS varchar AS $$
  INSERT INTO nextkey (tablename, lastkey) VALUES (p_tablename, 1)
  ON CONFLICT (tablename) DO UPDATE SET lastkey = nextkey.lastkey + 1
  RETURNING lastkey::varchar;
$$ LANGUAGE sql;

-- Area program
-- VALIDATE_PAGUSKPD: a unit's ceiling in a stage (nskup.pagu) against the sum of its activities'
-- ceilings (kegunit.pagu): one row of ceiling, the sum, and what remains (negative when passed).
CREATE FUNCTION validate_paguskpd(unitkey varchar, kdtahap varchar)
RETURNS TABLE (pagu numeric, rpagu numeric, sisa numeric) AS $$
  SELECT p.pagu, r.rpagu, p.pagu - r.rpagu
  FROM (SELECT coalesce((SELECT n.pagu FROM nskup n WHERE n.unitkey = $1 AND n.kdtahap = $2), 0) AS pagu) p,
       (SELECT coalesce(sum(k.pagu), 0) AS rpagu FROM kegunit k WHERE k.unitkey = $1 AND k.kdtahap = $2) r;
$$ LANGUAGE sql;

-- WSP_VALIDATE_PAGU: in a revision stage, an activity's ceiling may not fall below the spending
-- budget (raskr) already set for it, nor the unit's activities pass the unit's ceiling; refuses
-- with a message, else returns the activity's ceiling and budget.
CREATE FUNCTION wsp_validate_pagu(unitkey varchar, kdtahap varchar, kdkegunit varchar, tglsp2d varchar)
RETURNS TABLE (pagu numeric, nilai numeric) AS $$
DECLARE
  v_pagu numeric; v_rka numeric; v_unit numeric; v_sum numeric;
BEGIN
  SELECT coalesce(sum(k.pagu), 0) INTO v_pagu FROM kegunit k WHERE k.unitkey = $1 AND k.kdtahap = $2 AND k.kdkegunit = $3;
  SELECT coalesce(sum(r.nilai), 0) INTO v_rka FROM raskr r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.kdkegunit = $3;
  IF v_rka > v_pagu THEN
    RAISE EXCEPTION 'Pagu kegiatan (%) lebih kecil dari nilai RKA-nya (%)!', to_char(v_pagu, 'FM999,999,999,990.00'), to_char(v_rka, 'FM999,999,999,990.00');
  END IF;
  SELECT n.pagu INTO v_unit FROM nskup n WHERE n.unitkey = $1 AND n.kdtahap = $2;
  SELECT coalesce(sum(k.pagu), 0) INTO v_sum FROM kegunit k WHERE k.unitkey = $1 AND k.kdtahap = $2;
  IF v_unit IS NOT NULL AND v_sum > v_unit THEN
    RAISE EXCEPTION 'Jumlah pagu kegiatan (%) melebihi pagu SKPD (%)!', to_char(v_sum, 'FM999,999,999,990.00'), to_char(v_unit, 'FM999,999,999,990.00');
  END IF;
  RETURN QUERY SELECT v_pagu, v_rka;
END;
$$ LANGUAGE plpgsql;

-- Validate_Pagu_Subkeg: the ceilings of an activity's sub-activities (their codes start with
-- ParentNukeg) may not together pass the activity's own ceiling; refuses with a message, else
-- returns the activity's ceiling, the sub-activities' sum and what remains.
CREATE FUNCTION validate_pagu_subkeg(unitkey varchar, kdtahap varchar, idprgrm varchar, parentnukeg varchar, kdkegunit varchar, pagu numeric, prevpagu numeric)
RETURNS TABLE (pagukeg numeric, pagusub numeric, sisa numeric) AS $$
DECLARE
  v_keg numeric; v_sub numeric;
BEGIN
  SELECT coalesce(sum(k.pagu), 0) INTO v_keg FROM kegunit k JOIN mkegiatan m ON m.kdkegunit = k.kdkegunit
   WHERE k.unitkey = $1 AND k.kdtahap = $2 AND m.idprgrm = $3 AND m.nukeg = $4;
  SELECT coalesce(sum(k.pagu), 0) INTO v_sub FROM kegunit k JOIN mkegiatan m ON m.kdkegunit = k.kdkegunit
   WHERE k.unitkey = $1 AND k.kdtahap = $2 AND m.idprgrm = $3 AND m.nukeg LIKE $4 || '_%';
  IF v_sub > v_keg THEN
    RAISE EXCEPTION 'Jumlah pagu sub kegiatan (%) melebihi pagu kegiatan (%)!', to_char(v_sub, 'FM999,999,999,990.00'), to_char(v_keg, 'FM999,999,999,990.00');
  END IF;
  RETURN QUERY SELECT v_keg, v_sub, v_keg - v_sub;
END;
$$ LANGUAGE plpgsql;

-- DeleteKegunit: removes what hangs on a unit's activity in a stage, and its sub-activities with
-- what hangs on them: performance indicators, fund sources, RKA spending rows and their fund
-- sources, cash plan, DPA lines, users' and treasurers' links. The activity's own row is left to
-- the screen's delete. Returns one row a table: the table and the rows removed.
CREATE FUNCTION deletekegunit(unitkey varchar, kdtahap varchar, kdkegunit varchar)
RETURNS TABLE (tabel varchar, baris bigint) AS $$
DECLARE
  keys varchar[]; n bigint;
BEGIN
  SELECT array_agg(k.kdkegunit) INTO keys FROM kegunit k JOIN mkegiatan m ON m.kdkegunit = k.kdkegunit
   JOIN mkegiatan h ON h.kdkegunit = $3 AND h.idprgrm = m.idprgrm
   WHERE k.unitkey = $1 AND k.kdtahap = $2 AND m.nukeg LIKE h.nukeg || '_%';
  keys := coalesce(keys, '{}') || $3;
  DELETE FROM kinkeg t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'kinkeg'; baris := n; RETURN NEXT;
  DELETE FROM sbdanakeg t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'sbdanakeg'; baris := n; RETURN NEXT;
  DELETE FROM sbdanar t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'sbdanar'; baris := n; RETURN NEXT;
  DELETE FROM raskr t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'raskr'; baris := n; RETURN NEXT;
  DELETE FROM kaskeg t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'kaskeg'; baris := n; RETURN NEXT;
  DELETE FROM daskr t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'daskr'; baris := n; RETURN NEXT;
  DELETE FROM userkeg t WHERE t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'userkeg'; baris := n; RETURN NEXT;
  DELETE FROM bendkeg t WHERE t.unitkey = $1 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'bendkeg'; baris := n; RETURN NEXT;
  DELETE FROM kegunit t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys) AND t.kdkegunit <> $3; GET DIAGNOSTICS n = ROW_COUNT; tabel := 'kegunit'; baris := n; RETURN NEXT;
END;
$$ LANGUAGE plpgsql;

-- InsertPaguSkpd: gives each unit that has none its row of figures (SK UP amount and ceiling,
-- both 0) in the stage, and returns the stage's rows: unit, code, name, amount, ceiling.
CREATE FUNCTION insertpaguskpd(kdtahap varchar)
RETURNS TABLE (unitkey varchar, kdunit varchar, nmunit varchar, nilai numeric, pagu numeric) AS $$
  INSERT INTO nskup (unitkey, kdtahap, nilai, pagu)
  SELECT d.unitkey, $1, 0, 0 FROM daftunit d
  WHERE NOT EXISTS (SELECT 1 FROM nskup n WHERE n.unitkey = d.unitkey AND n.kdtahap = $1);
  SELECT n.unitkey, d.kdunit, d.nmunit, n.nilai, n.pagu FROM nskup n JOIN daftunit d ON d.unitkey = n.unitkey
  WHERE n.kdtahap = $1 ORDER BY d.kdunit;
$$ LANGUAGE sql;

-- InsertUpdate: sets a unit's SK UP amount and ceiling in a stage, adding its row where it has none.
CREATE FUNCTION insertupdate(unitkey varchar, nilai numeric, pagu numeric, kdtahap varchar)
RETURNS TABLE (unitkey varchar, kdtahap varchar, nilai numeric, pagu numeric) AS $$
  INSERT INTO nskup AS n (unitkey, kdtahap, nilai, pagu) VALUES ($1, $4, $2, $3)
  ON CONFLICT ON CONSTRAINT nskup_pkey DO UPDATE SET nilai = EXCLUDED.nilai, pagu = EXCLUDED.pagu
  RETURNING n.unitkey, n.kdtahap, n.nilai, n.pagu;
$$ LANGUAGE sql;

-- ValidateSbdanaRekB, ValidateSbdanaRekR, ValidateSbdanaRekTL: a budget account's amount (raskb,
-- raskr of the activity, raskrtl) against the sum of its fund sources: one row of the account's
-- amount, the fund sources' sum and what remains (negative when the sources pass the account).
CREATE FUNCTION validatesbdanarekb(unitkey varchar, kdtahap varchar, mtgkey varchar)
RETURNS TABLE (nilairek numeric, nilaisbdana numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(r.nilai), 0) AS v FROM raskb r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.mtgkey = $3) a,
       (SELECT coalesce(sum(s.nilai), 0) AS v FROM sbdanab s WHERE s.unitkey = $1 AND s.kdtahap = $2 AND s.mtgkey = $3) b;
$$ LANGUAGE sql;

CREATE FUNCTION validatesbdanarekr(unitkey varchar, kdtahap varchar, mtgkey varchar, kdkegunit varchar)
RETURNS TABLE (nilairek numeric, nilaisbdana numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(r.nilai), 0) AS v FROM raskr r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.mtgkey = $3 AND r.kdkegunit = $4) a,
       (SELECT coalesce(sum(s.nilai), 0) AS v FROM sbdanar s WHERE s.unitkey = $1 AND s.kdtahap = $2 AND s.mtgkey = $3 AND s.kdkegunit = $4) b;
$$ LANGUAGE sql;

CREATE FUNCTION validatesbdanarektl(unitkey varchar, kdtahap varchar, mtgkey varchar)
RETURNS TABLE (nilairek numeric, nilaisbdana numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(r.nilai), 0) AS v FROM raskrtl r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.mtgkey = $3) a,
       (SELECT coalesce(sum(s.nilai), 0) AS v FROM sbdanartl s WHERE s.unitkey = $1 AND s.kdtahap = $2 AND s.mtgkey = $3) b;
$$ LANGUAGE sql;

-- Area dpa
-- A DPA decree holding lines may not be deleted but through DeleteDPA, which takes its lines first.
CREATE FUNCTION skdask_keep_lines() RETURNS trigger AS $$
BEGIN
  IF EXISTS (SELECT 1 FROM daskr r WHERE r.unitkey = OLD.unitkey AND r.idxdask = OLD.idxdask)
     OR EXISTS (SELECT 1 FROM daskd r WHERE r.unitkey = OLD.unitkey AND r.idxdask = OLD.idxdask)
     OR EXISTS (SELECT 1 FROM daskrtl r WHERE r.unitkey = OLD.unitkey AND r.idxdask = OLD.idxdask)
     OR EXISTS (SELECT 1 FROM daskb r WHERE r.unitkey = OLD.unitkey AND r.idxdask = OLD.idxdask) THEN
    RAISE EXCEPTION 'DPA % masih memiliki rekening', OLD.nodask;
  END IF;
  RETURN OLD;
END;
$$ LANGUAGE plpgsql;
CREATE TRIGGER skdask_keep_lines BEFORE DELETE ON skdask FOR EACH ROW EXECUTE PROCEDURE skdask_keep_lines();

-- Whether the budget of a unit in a stage is approved: its RKA approved (rkasah), or the stage's
-- APBD by-law (03) or decree (04) approved (tahapsah). The transfers refuse an unapproved one.
CREATE FUNCTION dpa_rka_sah(p_unitkey varchar, p_kdtahap varchar) RETURNS boolean AS $$
  SELECT EXISTS (SELECT 1 FROM rkasah r WHERE r.unitkey = p_unitkey AND r.kdtahap = p_kdtahap)
      OR EXISTS (SELECT 1 FROM tahapsah t WHERE t.kdtahap = p_kdtahap AND trim(t.kddoksah) IN ('03', '04'));
$$ LANGUAGE sql;

-- The cash plan of a new DPA line: the RKA line's months where it has them, else the whole amount
-- in month 12 (as DaskrControl keeps the rest of a line in month 12).
-- TransferRKARKegDPA: an activity's approved RKA (raskr, its months raskblnr, its breakdown
-- raskdetr) becomes the lines of the activity's DPA decree. Keyword 1 (stage 2) replaces the
-- lines; 2 (the revision stages) keeps a line no longer in the RKA, at 0, with its breakdown gone.
-- Returns one row a line: account, amount.
CREATE FUNCTION transferrkarkegdpa(unitkey varchar, kdtahap varchar, idxdask varchar, kdkegunit varchar, keyword varchar)
RETURNS TABLE (mtgkey varchar, nilai numeric) AS $$
DECLARE
  u ALIAS FOR $1; t ALIAS FOR $2; x ALIAS FOR $3; k ALIAS FOR $4;
BEGIN
  IF NOT dpa_rka_sah(u, t) THEN RAISE EXCEPTION 'APBD belum disahkan'; END IF;
  IF NOT EXISTS (SELECT 1 FROM skdask s WHERE s.unitkey = u AND s.idxdask = x) THEN RAISE EXCEPTION 'DPA % tidak ada', x; END IF;
  DELETE FROM daskdetr d WHERE d.unitkey = u AND d.idxdask = x AND d.kdkegunit = k;
  DELETE FROM daskblnr d WHERE d.unitkey = u AND d.idxdask = x AND d.kdkegunit = k;
  IF $5 = '2' THEN
    UPDATE daskr d SET nilai = 0 WHERE d.unitkey = u AND d.idxdask = x AND d.kdkegunit = k;
  ELSE
    DELETE FROM daskr d WHERE d.unitkey = u AND d.idxdask = x AND d.kdkegunit = k;
  END IF;
  INSERT INTO daskr AS d (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, nilai)
  SELECT u, t, x, k, r.mtgkey, r.nilai FROM raskr r WHERE r.unitkey = u AND r.kdtahap = t AND r.kdkegunit = k
  ON CONFLICT ON CONSTRAINT daskr_pkey DO UPDATE SET nilai = EXCLUDED.nilai;
  INSERT INTO daskblnr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, kd_bulan, nilai)
  SELECT u, t, x, k, d.mtgkey, b.kd_bulan,
         CASE WHEN EXISTS (SELECT 1 FROM raskblnr r WHERE r.unitkey = u AND r.kdtahap = t AND r.kdkegunit = k AND r.mtgkey = d.mtgkey)
              THEN coalesce((SELECT r.nilai FROM raskblnr r WHERE r.unitkey = u AND r.kdtahap = t AND r.kdkegunit = k AND r.mtgkey = d.mtgkey AND r.kd_bulan = b.kd_bulan), 0)
              WHEN b.kd_bulan = 12 THEN d.nilai ELSE 0 END
  FROM daskr d CROSS JOIN bulan b WHERE d.unitkey = u AND d.idxdask = x AND d.kdkegunit = k;
  INSERT INTO daskdetr (unitkey, kdtahap, idxdask, kdkegunit, mtgkey, kdnilai, kdjabar, uraian, ekspresi, jumbyek, satuan, tarif, subtotal, type, idstdharga, kddana, inclsubtotal)
  SELECT u, t, x, k, r.mtgkey, nextkey('Daskdetr'), r.kdjabar, r.uraian, r.ekspresi, r.jumbyek, r.satuan, r.tarif, r.subtotal, r.type, r.idstdharga, r.kddana, r.inclsubtotal
  FROM raskdetr r WHERE r.unitkey = u AND r.kdtahap = t AND r.kdkegunit = k ORDER BY r.kdjabar;
  RETURN QUERY SELECT d.mtgkey, d.nilai FROM daskr d WHERE d.unitkey = u AND d.idxdask = x AND d.kdkegunit = k ORDER BY d.mtgkey;
END;
$$ LANGUAGE plpgsql;

-- The same for a unit's lines without activity: revenue (raskd to daskd), indirect spending
-- (raskrtl to daskrtl), financing (raskb to daskb: kode 61 the receipts, 6.1 accounts, else the
-- expenditures, 6.2; 71 and 72 the non-budget ones). Lines and their months, by keyword as above.
CREATE FUNCTION dpa_transfer_lines(u varchar, t varchar, x varchar, kw varchar, src varchar, dst varchar, acct varchar, prefix varchar)
RETURNS TABLE (mtgkey varchar, nilai numeric) AS $$
BEGIN
  IF NOT dpa_rka_sah(u, t) THEN RAISE EXCEPTION 'APBD belum disahkan'; END IF;
  IF NOT EXISTS (SELECT 1 FROM skdask s WHERE s.unitkey = u AND s.idxdask = x) THEN RAISE EXCEPTION 'DPA % tidak ada', x; END IF;
  EXECUTE format('DELETE FROM %I d WHERE d.unitkey = $1 AND d.idxdask = $2', replace(dst, 'dask', 'daskbln')) USING u, x;
  IF kw = '2' THEN
    EXECUTE format('UPDATE %I d SET nilai = 0 WHERE d.unitkey = $1 AND d.idxdask = $2', dst) USING u, x;
  ELSE
    EXECUTE format('DELETE FROM %I d WHERE d.unitkey = $1 AND d.idxdask = $2', dst) USING u, x;
  END IF;
  EXECUTE format('INSERT INTO %I AS d (unitkey, kdtahap, idxdask, mtgkey, nilai)
     SELECT $1, $2, $3, r.mtgkey, r.nilai FROM %I r JOIN %I a ON a.mtgkey = r.mtgkey
     WHERE r.unitkey = $1 AND r.kdtahap = $2 AND a.kdper LIKE $4 || ''%%''
     ON CONFLICT (unitkey, kdtahap, idxdask, mtgkey) DO UPDATE SET nilai = EXCLUDED.nilai', dst, src, acct) USING u, t, x, prefix;
  EXECUTE format('INSERT INTO %I (unitkey, kdtahap, idxdask, mtgkey, kd_bulan, nilai)
     SELECT $1, $2, $3, d.mtgkey, b.kd_bulan,
       CASE WHEN EXISTS (SELECT 1 FROM %I r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.mtgkey = d.mtgkey)
            THEN coalesce((SELECT r.nilai FROM %I r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.mtgkey = d.mtgkey AND r.kd_bulan = b.kd_bulan), 0)
            WHEN b.kd_bulan = 12 THEN d.nilai ELSE 0 END
     FROM %I d CROSS JOIN bulan b WHERE d.unitkey = $1 AND d.idxdask = $3',
     replace(dst, 'dask', 'daskbln'), replace(src, 'rask', 'raskbln'), replace(src, 'rask', 'raskbln'), dst) USING u, t, x;
  RETURN QUERY EXECUTE format('SELECT d.mtgkey, d.nilai FROM %I d WHERE d.unitkey = $1 AND d.idxdask = $2 ORDER BY d.mtgkey', dst) USING u, x;
END;
$$ LANGUAGE plpgsql;

CREATE FUNCTION transferrkadkedpa(unitkey varchar, kdtahap varchar, idxdask varchar, keyword varchar)
RETURNS TABLE (mtgkey varchar, nilai numeric) AS $$
  SELECT * FROM dpa_transfer_lines($1, $2, $3, $4, 'raskd', 'daskd', 'matangd', '');
$$ LANGUAGE sql;

CREATE FUNCTION transferrkartlkedpa(unitkey varchar, kdtahap varchar, idxdask varchar, keyword varchar)
RETURNS TABLE (mtgkey varchar, nilai numeric) AS $$
  SELECT * FROM dpa_transfer_lines($1, $2, $3, $4, 'raskrtl', 'daskrtl', 'matangr', '');
$$ LANGUAGE sql;

CREATE FUNCTION transferrkabkedpa(unitkey varchar, kdtahap varchar, idxdask varchar, kode varchar, keyword varchar)
RETURNS TABLE (mtgkey varchar, nilai numeric) AS $$
  SELECT * FROM dpa_transfer_lines($1, $2, $3, $5, 'raskb', 'daskb', 'matangb',
    CASE coalesce($4, '') WHEN '61' THEN '6.1' WHEN '62' THEN '6.2' WHEN '71' THEN '7.1' WHEN '72' THEN '7.2' ELSE '6.1' END);
$$ LANGUAGE sql;

-- DeleteDPA: a DPA decree with all that hangs on it: its lines of every kind, their months and
-- breakdowns, the earlier years carried on, then the decree. One row a table: the table and the rows removed.
CREATE FUNCTION deletedpa(unitkey varchar, idxdask varchar)
RETURNS TABLE (tabel varchar, baris bigint) AS $$
DECLARE
  tb varchar; n bigint;
BEGIN
  FOREACH tb IN ARRAY ARRAY['daskdetr', 'daskdetd', 'daskdetrtl', 'daskdetb', 'daskblnr', 'daskblnd', 'daskblnrtl', 'daskblnb', 'daskr', 'daskd', 'daskrtl', 'daskb', 'daskl', 'skdask'] LOOP
    EXECUTE format('DELETE FROM %I t WHERE t.unitkey = $1 AND t.idxdask = $2', tb) USING $1, $2;
    GET DIAGNOSTICS n = ROW_COUNT;
    tabel := tb; baris := n; RETURN NEXT;
  END LOOP;
END;
$$ LANGUAGE plpgsql;

-- WSP_TRANSFER_DPAUK_KE_DPA: the DPA of a unit's working units compiled into the unit's: for the
-- revenue (idxkode 1, daskd) and indirect spending (3, daskrtl) decrees that the unit holds in the
-- stage, where a working unit has a decree of that kind, the lines become the sums by account of
-- its working units' lines of the same kind, and
-- their months the sums of the working units' months. One row a line: kind, account, amount.
CREATE FUNCTION wsp_transfer_dpauk_ke_dpa(unitkeyskpd varchar, kdtahap varchar)
RETURNS TABLE (idxkode integer, mtgkey varchar, nilai numeric) AS $$
DECLARE
  s record; tb varchar;
BEGIN
  FOR s IN SELECT k.idxkode, k.idxdask FROM skdask k WHERE k.unitkey = $1 AND k.kdtahap = $2 AND k.idxkode IN (1, 3)
    AND EXISTS (SELECT 1 FROM skdask w JOIN daftunituk u ON u.unitkeyuk = w.unitkey AND u.unitkeyskpd = $1 WHERE w.kdtahap = $2 AND w.idxkode = k.idxkode) LOOP
    tb := CASE s.idxkode WHEN 1 THEN 'daskd' ELSE 'daskrtl' END;
    EXECUTE format('DELETE FROM %I d WHERE d.unitkey = $1 AND d.idxdask = $2', replace(tb, 'dask', 'daskbln')) USING $1, s.idxdask;
    EXECUTE format('DELETE FROM %I d WHERE d.unitkey = $1 AND d.idxdask = $2', tb) USING $1, s.idxdask;
    EXECUTE format('INSERT INTO %I (unitkey, kdtahap, idxdask, mtgkey, nilai)
       SELECT $1, $2, $3, l.mtgkey, sum(l.nilai) FROM %I l
       JOIN skdask k ON k.unitkey = l.unitkey AND k.idxdask = l.idxdask AND k.kdtahap = $2 AND k.idxkode = $4
       JOIN daftunituk w ON w.unitkeyuk = l.unitkey AND w.unitkeyskpd = $1
       GROUP BY l.mtgkey', tb, tb) USING $1, $2, s.idxdask, s.idxkode;
    EXECUTE format('INSERT INTO %I (unitkey, kdtahap, idxdask, mtgkey, kd_bulan, nilai)
       SELECT $1, $2, $3, l.mtgkey, l.kd_bulan, sum(l.nilai) FROM %I l
       JOIN skdask k ON k.unitkey = l.unitkey AND k.idxdask = l.idxdask AND k.kdtahap = $2 AND k.idxkode = $4
       JOIN daftunituk w ON w.unitkeyuk = l.unitkey AND w.unitkeyskpd = $1
       GROUP BY l.mtgkey, l.kd_bulan', replace(tb, 'dask', 'daskbln'), replace(tb, 'dask', 'daskbln')) USING $1, $2, s.idxdask, s.idxkode;
    RETURN QUERY EXECUTE format('SELECT $2::integer, d.mtgkey, d.nilai FROM %I d WHERE d.unitkey = $1 AND d.idxdask = $3 ORDER BY d.mtgkey', tb) USING $1, s.idxkode, s.idxdask;
  END LOOP;
END;
$$ LANGUAGE plpgsql;
