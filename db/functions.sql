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

-- Area spp1
-- ValidateSppRekSpd2, ValidateSppRekDpa2: an SPP's activity account (sppdetr) against what the SPDs
-- dated up to the SPP give it (skordet), or against its DPA lines in the SPP's stage (daskr): one row of
-- the ceiling, the total of the unit's SPP lines of that activity account (this SPP's included, as the
-- screen checks after its save) and what remains, negative when the lines pass the ceiling.
CREATE FUNCTION validatespprekspd2(unitkey varchar, nospp varchar, kdkegunit varchar, mtgkey varchar)
RETURNS TABLE (nilaispd numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skordet d JOIN sko k ON k.idxsko = d.idxsko
        WHERE d.unitkey = $1 AND d.kdkegunit = $3 AND d.mtgkey = $4
          AND k.tglsko <= (SELECT s.tgspp FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetr l
        WHERE l.unitkey = $1 AND l.kdkegunit = $3 AND l.mtgkey = $4 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

CREATE FUNCTION validatespprekdpa2(unitkey varchar, nospp varchar, kdkegunit varchar, mtgkey varchar)
RETURNS TABLE (nilaidpa numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskr d
        WHERE d.unitkey = $1 AND d.kdkegunit = $3 AND d.mtgkey = $4
          AND d.kdtahap = (SELECT s.kdtahap FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetr l
        WHERE l.unitkey = $1 AND l.kdkegunit = $3 AND l.mtgkey = $4 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

-- ValidateSppTot2: the same for the whole activity: what the SPDs dated up to the SPP give the
-- activity against all the unit's SPP lines of it.
CREATE FUNCTION validatespptot2(unitkey varchar, nospp varchar, kdkegunit varchar)
RETURNS TABLE (nilaispd numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skordet d JOIN sko k ON k.idxsko = d.idxsko
        WHERE d.unitkey = $1 AND d.kdkegunit = $3
          AND k.tglsko <= (SELECT s.tgspp FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetr l
        WHERE l.unitkey = $1 AND l.kdkegunit = $3 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

-- ValidateSppRekSpd, ValidateSppRekDpa, ValidateSppTot: the same for the indirect spending accounts
-- (sppdetrtl against skortldet, daskrtl); ValidateSppRekSpd5, ValidateSppRekDpa5, ValidateSppTot5:
-- for the financing accounts (sppdetb against skobdet, daskb). The totals take the unit's SPD up to
-- the SPP's date against all its SPP lines.
CREATE FUNCTION validatespprekspd(unitkey varchar, nospp varchar, mtgkey varchar)
RETURNS TABLE (nilaispd numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skortldet d JOIN sko k ON k.idxsko = d.idxsko
        WHERE d.unitkey = $1 AND d.mtgkey = $3
          AND k.tglsko <= (SELECT s.tgspp FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetrtl l WHERE l.unitkey = $1 AND l.mtgkey = $3 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

CREATE FUNCTION validatespprekdpa(unitkey varchar, nospp varchar, mtgkey varchar)
RETURNS TABLE (nilaidpa numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskrtl d
        WHERE d.unitkey = $1 AND d.mtgkey = $3
          AND d.kdtahap = (SELECT s.kdtahap FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetrtl l WHERE l.unitkey = $1 AND l.mtgkey = $3 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

CREATE FUNCTION validatespptot(unitkey varchar, nospp varchar)
RETURNS TABLE (nilaispd numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skortldet d JOIN sko k ON k.idxsko = d.idxsko
        WHERE d.unitkey = $1 AND k.tglsko <= (SELECT s.tgspp FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetrtl l WHERE l.unitkey = $1 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

CREATE FUNCTION validatespprekspd5(unitkey varchar, nospp varchar, mtgkey varchar)
RETURNS TABLE (nilaispd numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skobdet d JOIN sko k ON k.idxsko = d.idxsko
        WHERE d.unitkey = $1 AND d.mtgkey = $3
          AND k.tglsko <= (SELECT s.tgspp FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetb l WHERE l.unitkey = $1 AND l.mtgkey = $3 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

CREATE FUNCTION validatespprekdpa5(unitkey varchar, nospp varchar, mtgkey varchar)
RETURNS TABLE (nilaidpa numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskb d
        WHERE d.unitkey = $1 AND d.mtgkey = $3
          AND d.kdtahap = (SELECT s.kdtahap FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetb l WHERE l.unitkey = $1 AND l.mtgkey = $3 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

CREATE FUNCTION validatespptot5(unitkey varchar, nospp varchar)
RETURNS TABLE (nilaispd numeric, nilaispp numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skobdet d JOIN sko k ON k.idxsko = d.idxsko
        WHERE d.unitkey = $1 AND k.tglsko <= (SELECT s.tgspp FROM spp s WHERE s.unitkey = $1 AND s.nospp = $2)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sppdetb l WHERE l.unitkey = $1 AND l.nojetra = '21') b;
$$ LANGUAGE sql;

-- Val_dpabdana, Val_dpardana, Val_dpartldana: a DPA account's fund source (sbdanab, sbdanar of the
-- activity, sbdanartl) against the same fund source on the documents of the kind Dok (SPP, SPM, SP2D,
-- BPK) of the unit: one row of the source's amount, the documents' total and what remains. A kind of
-- document whose table is not in this database counts nothing.
CREATE FUNCTION val_dpa_docdana(tbl varchar, unitkey varchar, mtgkey varchar, kddana varchar, kdkegunit varchar)
RETURNS numeric AS $$
DECLARE v numeric := 0;
BEGIN
  IF to_regclass(tbl) IS NULL THEN RETURN 0; END IF;
  IF kdkegunit IS NULL THEN
    EXECUTE format('SELECT coalesce(sum(nilai), 0) FROM %I WHERE unitkey = $1 AND mtgkey = $2 AND kddana = $3', tbl)
      INTO v USING unitkey, mtgkey, kddana;
  ELSE
    EXECUTE format('SELECT coalesce(sum(nilai), 0) FROM %I WHERE unitkey = $1 AND mtgkey = $2 AND kddana = $3 AND kdkegunit = $4', tbl)
      INTO v USING unitkey, mtgkey, kddana, kdkegunit;
  END IF;
  RETURN v;
END $$ LANGUAGE plpgsql;

CREATE FUNCTION val_dpabdana(unitkey varchar, kdtahap varchar, mtgkey varchar, kddana varchar, dok varchar)
RETURNS TABLE (nilaidpa numeric, nilaidok numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(s.nilai), 0) AS v FROM sbdanab s WHERE s.unitkey = $1 AND s.kdtahap = $2 AND s.mtgkey = $3 AND s.kddana = $4) a,
       (SELECT val_dpa_docdana(lower(coalesce($5, 'SPP')) || 'detbdana', $1, $3, $4, NULL) AS v) b;
$$ LANGUAGE sql;

CREATE FUNCTION val_dpardana(unitkey varchar, kdtahap varchar, mtgkey varchar, kdkegunit varchar, kddana varchar, dok varchar)
RETURNS TABLE (nilaidpa numeric, nilaidok numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(s.nilai), 0) AS v FROM sbdanar s WHERE s.unitkey = $1 AND s.kdtahap = $2 AND s.mtgkey = $3 AND s.kdkegunit = $4 AND s.kddana = $5) a,
       (SELECT val_dpa_docdana(lower(coalesce($6, 'SPP')) || 'detrdana', $1, $3, $5, $4) AS v) b;
$$ LANGUAGE sql;

CREATE FUNCTION val_dpartldana(unitkey varchar, kdtahap varchar, mtgkey varchar, kddana varchar, dok varchar)
RETURNS TABLE (nilaidpa numeric, nilaidok numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(s.nilai), 0) AS v FROM sbdanartl s WHERE s.unitkey = $1 AND s.kdtahap = $2 AND s.mtgkey = $3 AND s.kddana = $4) a,
       (SELECT val_dpa_docdana(lower(coalesce($5, 'SPP')) || 'detrtldana', $1, $3, $4, NULL) AS v) b;
$$ LANGUAGE sql;

-- TransferSPPkeSPM: carries an SPP into the SPM just made from it: the SPM takes the SPP's SPD,
-- treasurer, third party, contract, month and activity where it has none, and a copy of each of the
-- SPP's lines and fund sources. Returns the number of lines copied.
CREATE FUNCTION transfersppkespm(nospp varchar, nospm varchar, unitkey varchar, idxkode integer)
RETURNS TABLE (jumlah integer) AS $$
DECLARE n integer := 0; c integer;
BEGIN
  UPDATE antarbyr a SET idxsko = coalesce(a.idxsko, s.idxsko), keybend = coalesce(a.keybend, s.keybend),
         kdp3 = coalesce(a.kdp3, s.kdp3), nokontrak = coalesce(a.nokontrak, s.nokontrak),
         kd_bulan = coalesce(nullif(a.kd_bulan, 0), s.kd_bulan), kdkegunit = coalesce(a.kdkegunit, s.kdkegunit),
         ketotor = coalesce(nullif(a.ketotor, ''), s.ketotor), keperluan = coalesce(nullif(a.keperluan, ''), s.keperluan),
         kodegaji = coalesce(a.kodegaji, s.kodegaji)
    FROM spp s WHERE s.unitkey = $3 AND s.nospp = $1 AND a.unitkey = $3 AND a.nospm = $2;
  INSERT INTO spmdetr (unitkey, nospm, kdkegunit, mtgkey, nojetra, nilai)
    SELECT l.unitkey, $2, l.kdkegunit, l.mtgkey, l.nojetra, l.nilai FROM sppdetr l WHERE l.unitkey = $3 AND l.nospp = $1
    ON CONFLICT DO NOTHING;
  GET DIAGNOSTICS c = ROW_COUNT; n := n + c;
  INSERT INTO spmdetrtl (unitkey, nospm, mtgkey, nojetra, nilai)
    SELECT l.unitkey, $2, l.mtgkey, l.nojetra, l.nilai FROM sppdetrtl l WHERE l.unitkey = $3 AND l.nospp = $1
    ON CONFLICT DO NOTHING;
  GET DIAGNOSTICS c = ROW_COUNT; n := n + c;
  INSERT INTO spmdetb (unitkey, nospm, mtgkey, nojetra, nilai)
    SELECT l.unitkey, $2, l.mtgkey, l.nojetra, l.nilai FROM sppdetb l WHERE l.unitkey = $3 AND l.nospp = $1
    ON CONFLICT DO NOTHING;
  GET DIAGNOSTICS c = ROW_COUNT; n := n + c;
  INSERT INTO spmdetd (unitkey, nospm, mtgkey, nojetra, nilai)
    SELECT l.unitkey, $2, l.mtgkey, l.nojetra, l.nilai FROM sppdetd l WHERE l.unitkey = $3 AND l.nospp = $1
    ON CONFLICT DO NOTHING;
  GET DIAGNOSTICS c = ROW_COUNT; n := n + c;
  INSERT INTO spmdetrdana (unitkey, nospm, kdkegunit, mtgkey, kddana, nilai)
    SELECT l.unitkey, $2, l.kdkegunit, l.mtgkey, l.kddana, l.nilai FROM sppdetrdana l WHERE l.unitkey = $3 AND l.nospp = $1
    ON CONFLICT DO NOTHING;
  INSERT INTO spmdetrtldana (unitkey, nospm, mtgkey, kddana, nilai)
    SELECT l.unitkey, $2, l.mtgkey, l.kddana, l.nilai FROM sppdetrtldana l WHERE l.unitkey = $3 AND l.nospp = $1
    ON CONFLICT DO NOTHING;
  INSERT INTO spmdetbdana (unitkey, nospm, mtgkey, kddana, nilai)
    SELECT l.unitkey, $2, l.mtgkey, l.kddana, l.nilai FROM sppdetbdana l WHERE l.unitkey = $3 AND l.nospp = $1
    ON CONFLICT DO NOTHING;
  RETURN QUERY SELECT n;
END $$ LANGUAGE plpgsql;

-- TransferGaji: an SPP for salaries (kind 4) takes its lines from the payroll: the payroll's amounts
-- of the SPP's unit, month and salary code (gajirek) become the SPP's indirect spending lines
-- (payments 21 and deductions 23), replacing those it had, and the code is noted in sppgj. No code,
-- or "00" (no salary breakdown), leaves the SPP's lines as they are. Returns the number of lines.
CREATE FUNCTION transfergaji(unitkey varchar, nospp varchar, kodegaji varchar, kd_bulan integer)
RETURNS TABLE (jumlah integer) AS $$
DECLARE n integer;
BEGIN
  IF coalesce($3, '00') = '00' THEN RETURN QUERY SELECT 0; RETURN; END IF;
  DELETE FROM sppdetrtl l WHERE l.unitkey = $1 AND l.nospp = $2;
  DELETE FROM sppgj g WHERE g.unitkey = $1 AND g.nospp = $2;
  INSERT INTO sppdetrtl (unitkey, nospp, mtgkey, nojetra, nilai)
    SELECT $1, $2, r.mtgkey, r.nojetra, sum(r.nilai) FROM gajirek r
    WHERE r.unitkey = $1 AND r.kd_bulan = $4 AND r.kodegaji = $3 GROUP BY r.mtgkey, r.nojetra;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO sppgj (unitkey, nospp, kodegaji) VALUES ($1, $2, $3);
  RETURN QUERY SELECT n;
END $$ LANGUAGE plpgsql;

-- TransferGajiSpm: an SPM for salaries with "Transfer Potongan" ticked takes the payroll's
-- deductions (23) of its SPP's unit, month and salary code as its own deduction lines, replacing
-- those it had; no code, or "00", leaves them. Returns the number of lines.
CREATE FUNCTION transfergajispm(unitkey varchar, nospm varchar, kodegaji varchar, kd_bulan integer)
RETURNS TABLE (jumlah integer) AS $$
DECLARE n integer;
BEGIN
  IF coalesce($3, '00') = '00' THEN RETURN QUERY SELECT 0; RETURN; END IF;
  DELETE FROM spmdetrtl l WHERE l.unitkey = $1 AND l.nospm = $2 AND l.nojetra = '23';
  INSERT INTO spmdetrtl (unitkey, nospm, mtgkey, nojetra, nilai)
    SELECT $1, $2, r.mtgkey, '23', sum(r.nilai) FROM gajirek r
    WHERE r.unitkey = $1 AND r.kd_bulan = $4 AND r.kodegaji = $3 AND r.nojetra = '23' GROUP BY r.mtgkey;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN QUERY SELECT n;
END $$ LANGUAGE plpgsql;

-- VALIDATE_PANJARTUNAI_31, VALIDATE_PANJARBANK_31: the advances a treasurer withdraws in cash (or
-- through the bank) against the treasurer's cash (saldobendt) or bank balance (saldobend): one row
-- of the balance, the withdrawals less the returns from that source, and what remains.
-- VALIDATE_PANJARTUNAI_32, VALIDATE_PANJARBANK_32: the returns of an activity's advances against
-- its withdrawals from that source: one row of the withdrawals, the returns and what remains.
CREATE FUNCTION panjar_total(unitkey varchar, keybend varchar, kdkegunit varchar, kdstatus varchar, tunai boolean)
RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM panjardet d JOIN panjar p ON p.unitkey = d.unitkey AND p.nopanjar = d.nopanjar
  WHERE p.unitkey = $1 AND p.keybend = $2 AND p.kdstatus = $4 AND ($3 IS NULL OR d.kdkegunit = $3)
    AND (CASE WHEN $5 THEN p.sttunai ELSE p.stbank END);
$$ LANGUAGE sql;

CREATE FUNCTION validate_panjartunai_31(unitkey varchar, keybend varchar)
RETURNS TABLE (saldoawal numeric, panjar numeric, saldo numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(b.saldobendt), 0) AS v FROM bend b WHERE b.keybend = $2) a,
       (SELECT panjar_total($1, $2, NULL, '31', true) - panjar_total($1, $2, NULL, '32', true) AS v) b;
$$ LANGUAGE sql;

CREATE FUNCTION validate_panjarbank_31(unitkey varchar, keybend varchar)
RETURNS TABLE (saldoawal numeric, panjar numeric, saldo numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(b.saldobend), 0) AS v FROM bend b WHERE b.keybend = $2) a,
       (SELECT panjar_total($1, $2, NULL, '31', false) - panjar_total($1, $2, NULL, '32', false) AS v) b;
$$ LANGUAGE sql;

CREATE FUNCTION validate_panjartunai_32(unitkey varchar, keybend varchar, kdkegunit varchar)
RETURNS TABLE (penarikan numeric, pengembalian numeric, saldo numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT panjar_total($1, $2, $3, '31', true) AS v) a, (SELECT panjar_total($1, $2, $3, '32', true) AS v) b;
$$ LANGUAGE sql;

CREATE FUNCTION validate_panjarbank_32(unitkey varchar, keybend varchar, kdkegunit varchar)
RETURNS TABLE (penarikan numeric, pengembalian numeric, saldo numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT panjar_total($1, $2, $3, '31', false) AS v) a, (SELECT panjar_total($1, $2, $3, '32', false) AS v) b;
$$ LANGUAGE sql;
