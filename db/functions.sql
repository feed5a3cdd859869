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

-- Area sp2d
-- TransferSPMkeSP2D: an SP2D made from an approved SPM takes the SPM's lines of every kind
-- (activities, indirect spending, financing, revenue refunds; charges and deductions) in place of
-- its own, and from the SPM what its header left empty (SPD, treasurer, third party, activity,
-- contract). Refuses an SPM that is missing or not approved. Returns the number of lines copied.
CREATE FUNCTION transferspmkesp2d(nosp2d varchar, nospm varchar, unitkey varchar, idxkode integer)
RETURNS TABLE (jumlah integer) AS $$
DECLARE
  v_spm antarbyr%ROWTYPE; v_n integer := 0; v_c integer;
BEGIN
  SELECT a.* INTO v_spm FROM antarbyr a WHERE a.unitkey = $3 AND a.nospm = $2;
  IF NOT FOUND THEN
    RAISE EXCEPTION 'SPM % tidak ada!', $2;
  END IF;
  IF v_spm.tglvalid IS NULL THEN
    RAISE EXCEPTION 'SPM % belum disahkan!', $2;
  END IF;
  IF NOT EXISTS (SELECT 1 FROM sp2d s WHERE s.unitkey = $3 AND s.nosp2d = $1) THEN
    RAISE EXCEPTION 'SP2D % tidak ada!', $1;
  END IF;
  UPDATE sp2d s SET tglspm = coalesce(s.tglspm, v_spm.tglspm), idxsko = coalesce(s.idxsko, v_spm.idxsko),
         keybend = coalesce(s.keybend, v_spm.keybend), kdp3 = coalesce(s.kdp3, v_spm.kdp3),
         kdkegunit = coalesce(s.kdkegunit, v_spm.kdkegunit), nokontrak = coalesce(s.nokontrak, v_spm.nokontrak),
         keperluan = coalesce(nullif(s.keperluan, ''), v_spm.keperluan), ketotor = coalesce(nullif(s.ketotor, ''), v_spm.ketotor)
   WHERE s.unitkey = $3 AND s.nosp2d = $1;
  DELETE FROM sp2ddetr l WHERE l.unitkey = $3 AND l.nosp2d = $1;
  DELETE FROM sp2ddetrtl l WHERE l.unitkey = $3 AND l.nosp2d = $1;
  DELETE FROM sp2ddetb l WHERE l.unitkey = $3 AND l.nosp2d = $1;
  DELETE FROM sp2ddetd l WHERE l.unitkey = $3 AND l.nosp2d = $1;
  INSERT INTO sp2ddetr (unitkey, nosp2d, kdkegunit, mtgkey, nojetra, nilai, kddana)
    SELECT $3, $1, d.kdkegunit, d.mtgkey, d.nojetra, d.nilai, d.kddana FROM spmdetr d WHERE d.unitkey = $3 AND d.nospm = $2;
  GET DIAGNOSTICS v_c = ROW_COUNT; v_n := v_n + v_c;
  INSERT INTO sp2ddetrtl (unitkey, nosp2d, mtgkey, nojetra, nilai)
    SELECT $3, $1, d.mtgkey, d.nojetra, d.nilai FROM spmdetrtl d WHERE d.unitkey = $3 AND d.nospm = $2;
  GET DIAGNOSTICS v_c = ROW_COUNT; v_n := v_n + v_c;
  INSERT INTO sp2ddetb (unitkey, nosp2d, mtgkey, nojetra, nilai)
    SELECT $3, $1, d.mtgkey, d.nojetra, d.nilai FROM spmdetb d WHERE d.unitkey = $3 AND d.nospm = $2;
  GET DIAGNOSTICS v_c = ROW_COUNT; v_n := v_n + v_c;
  INSERT INTO sp2ddetd (unitkey, nosp2d, mtgkey, nojetra, nilai)
    SELECT $3, $1, d.mtgkey, d.nojetra, d.nilai FROM spmdetd d WHERE d.unitkey = $3 AND d.nospm = $2;
  GET DIAGNOSTICS v_c = ROW_COUNT; v_n := v_n + v_c;
  RETURN QUERY SELECT v_n;
END;
$$ LANGUAGE plpgsql;

-- TransferGajiSp2d: a salary SP2D (indirect spending on staff, DetGaji) takes the salary lines of
-- its SPM, the salaries charged (21) and the deductions withheld from them (23), in place of its
-- own. Refuses an SPM that is missing or not approved. Returns the number of lines copied.
CREATE FUNCTION transfergajisp2d(unitkey varchar, nosp2d varchar, nospm varchar)
RETURNS TABLE (jumlah integer) AS $$
DECLARE
  v_valid date; v_n integer;
BEGIN
  SELECT a.tglvalid INTO v_valid FROM antarbyr a WHERE a.unitkey = $1 AND a.nospm = $3;
  IF NOT FOUND THEN
    RAISE EXCEPTION 'SPM % tidak ada!', $3;
  END IF;
  IF v_valid IS NULL THEN
    RAISE EXCEPTION 'SPM % belum disahkan!', $3;
  END IF;
  DELETE FROM sp2ddetrtl l WHERE l.unitkey = $1 AND l.nosp2d = $2;
  INSERT INTO sp2ddetrtl (unitkey, nosp2d, mtgkey, nojetra, nilai)
    SELECT $1, $2, d.mtgkey, d.nojetra, d.nilai FROM spmdetrtl d WHERE d.unitkey = $1 AND d.nospm = $3;
  GET DIAGNOSTICS v_n = ROW_COUNT;
  RETURN QUERY SELECT v_n;
END;
$$ LANGUAGE plpgsql;

-- The checks of an SP2D line. Each returns one row: the ceiling, what the unit's SP2Ds have charged
-- against it (the line being saved included), and what remains (negative when passed).
-- ValidateSp2dRekDpa, ...RekDpa2, ...RekDpa5: an account's DPA of the stage (indirect spending,
-- an activity's spending, financing) against the charges of the unit's SP2Ds up to the SP2D's date.
CREATE FUNCTION validatesp2drekdpa(unitkey varchar, kdtahap varchar, mtgkey varchar, tglsp2d timestamp)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskrtl d WHERE d.unitkey = $1 AND d.kdtahap = $2 AND d.mtgkey = $3) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetrtl l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND l.mtgkey = $3 AND l.nojetra = '21' AND s.tglsp2d <= coalesce($4, s.tglsp2d)) r;
$$ LANGUAGE sql;

CREATE FUNCTION validatesp2drekdpa2(unitkey varchar, kdtahap varchar, kdkegunit varchar, mtgkey varchar, tglsp2d timestamp)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskr d WHERE d.unitkey = $1 AND d.kdtahap = $2 AND d.kdkegunit = $3 AND d.mtgkey = $4) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetr l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND l.kdkegunit = $3 AND l.mtgkey = $4 AND l.nojetra = '21' AND s.tglsp2d <= coalesce($5, s.tglsp2d)) r;
$$ LANGUAGE sql;

CREATE FUNCTION validatesp2drekdpa5(unitkey varchar, kdtahap varchar, mtgkey varchar, tglsp2d timestamp)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskb d WHERE d.unitkey = $1 AND d.kdtahap = $2 AND d.mtgkey = $3) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetb l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND l.mtgkey = $3 AND l.nojetra = '21' AND s.tglsp2d <= coalesce($4, s.tglsp2d)) r;
$$ LANGUAGE sql;

-- ValidateSp2dRekSpd, ...RekSpd2, ...RekSpd5: an account's provision in the unit's approved SPDs
-- dated up to the SP2D's date, against the charges of the unit's SP2Ds up to that date.
CREATE FUNCTION validatesp2drekspd(unitkey varchar, mtgkey varchar, tglsp2d timestamp)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skortldet d JOIN sko k ON k.unitkey = d.unitkey AND k.idxsko = d.idxsko
         WHERE d.unitkey = $1 AND d.mtgkey = $2 AND k.tglvalid IS NOT NULL AND k.tglsko <= coalesce($3, k.tglsko)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetrtl l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND l.mtgkey = $2 AND l.nojetra = '21' AND s.tglsp2d <= coalesce($3, s.tglsp2d)) r;
$$ LANGUAGE sql;

CREATE FUNCTION validatesp2drekspd2(unitkey varchar, kdkegunit varchar, mtgkey varchar, tglsp2d timestamp)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skordet d JOIN sko k ON k.unitkey = d.unitkey AND k.idxsko = d.idxsko
         WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3 AND k.tglvalid IS NOT NULL AND k.tglsko <= coalesce($4, k.tglsko)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetr l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND l.kdkegunit = $2 AND l.mtgkey = $3 AND l.nojetra = '21' AND s.tglsp2d <= coalesce($4, s.tglsp2d)) r;
$$ LANGUAGE sql;

CREATE FUNCTION validatesp2drekspd5(unitkey varchar, mtgkey varchar, tglsp2d timestamp)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skobdet d JOIN sko k ON k.unitkey = d.unitkey AND k.idxsko = d.idxsko
         WHERE d.unitkey = $1 AND d.mtgkey = $2 AND k.tglvalid IS NOT NULL AND k.tglsko <= coalesce($3, k.tglsko)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetb l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND l.mtgkey = $2 AND l.nojetra = '21' AND s.tglsp2d <= coalesce($3, s.tglsp2d)) r;
$$ LANGUAGE sql;

-- ValidateSp2dTot, ...Tot2, ...Tot5: the whole of one SPD (Idxsko; of an activity for Tot2)
-- against the charges of the unit's SP2Ds made under it. An SP2D under no SPD has nothing to check.
CREATE FUNCTION validatesp2dtot(unitkey varchar, idxsko varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skortldet d WHERE d.unitkey = $1 AND d.idxsko = $2) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetrtl l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND s.idxsko = $2 AND l.nojetra = '21') r;
$$ LANGUAGE sql;

CREATE FUNCTION validatesp2dtot2(unitkey varchar, idxsko varchar, kdkegunit varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skordet d WHERE d.unitkey = $1 AND d.idxsko = $2 AND d.kdkegunit = $3) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetr l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND s.idxsko = $2 AND l.kdkegunit = $3 AND l.nojetra = '21') r;
$$ LANGUAGE sql;

CREATE FUNCTION validatesp2dtot5(unitkey varchar, idxsko varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skobdet d WHERE d.unitkey = $1 AND d.idxsko = $2) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetb l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND s.idxsko = $2 AND l.nojetra = '21') r;
$$ LANGUAGE sql;

-- ValidateSbdanaSp2drRek, ...drtlRek, ...dbRek: a fund source of an account in the budget (of the
-- latest stage that has it) against the unit's SP2D lines charged to that fund source.
CREATE FUNCTION validatesbdanasp2drrek(unitkey varchar, kddana varchar, kdkegunit varchar, mtgkey varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(b.nilai), 0) AS v FROM sbdanar b WHERE b.unitkey = $1 AND b.kddana = $2 AND b.kdkegunit = $3 AND b.mtgkey = $4
          AND b.kdtahap = (SELECT max(x.kdtahap) FROM sbdanar x WHERE x.unitkey = $1 AND x.kdkegunit = $3 AND x.mtgkey = $4)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetr l WHERE l.unitkey = $1 AND l.kddana = $2 AND l.kdkegunit = $3 AND l.mtgkey = $4 AND l.nojetra = '21') r;
$$ LANGUAGE sql;

CREATE FUNCTION validatesbdanasp2drtlrek(unitkey varchar, kddana varchar, mtgkey varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(b.nilai), 0) AS v FROM sbdanartl b WHERE b.unitkey = $1 AND b.kddana = $2 AND b.mtgkey = $3
          AND b.kdtahap = (SELECT max(x.kdtahap) FROM sbdanartl x WHERE x.unitkey = $1 AND x.mtgkey = $3)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetrtl l WHERE l.unitkey = $1 AND l.kddana = $2 AND l.mtgkey = $3 AND l.nojetra = '21') r;
$$ LANGUAGE sql;

CREATE FUNCTION validatesbdanasp2dbrek(unitkey varchar, kddana varchar, mtgkey varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(b.nilai), 0) AS v FROM sbdanab b WHERE b.unitkey = $1 AND b.kddana = $2 AND b.mtgkey = $3
          AND b.kdtahap = (SELECT max(x.kdtahap) FROM sbdanab x WHERE x.unitkey = $1 AND x.mtgkey = $3)) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetb l WHERE l.unitkey = $1 AND l.kddana = $2 AND l.mtgkey = $3 AND l.nojetra = '21') r;
$$ LANGUAGE sql;

-- ValidateKontrakSp2d: a contract's value against the charges of the unit's SP2Ds paid under it
-- up to the SP2D's date.
CREATE FUNCTION validatekontraksp2d(unitkey varchar, nokontrak varchar, tglsp2d timestamp)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(k.nilai), 0) AS v FROM kontrak k WHERE k.unitkey = $1 AND k.nokon = $2) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetr l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND s.nokontrak = $2 AND l.nojetra = '21' AND s.tglsp2d <= coalesce($3, s.tglsp2d)) r;
$$ LANGUAGE sql;

-- ValidateSkppkdRekDpa: an account's DPA of indirect spending in the stage against what the unit's
-- regional treasurer's decrees grant on it.
CREATE FUNCTION validateskppkdrekdpa(unitkey varchar, kdtahap varchar, mtgkey varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskrtl d WHERE d.unitkey = $1 AND d.kdtahap = $2 AND d.mtgkey = $3) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM skppkddet l WHERE l.unitkey = $1 AND l.mtgkey = $3) r;
$$ LANGUAGE sql;

-- borrowed from area spp1: Val_dpabdana, Val_dpardana, Val_dpartldana, only as the SP2D's fund-source
-- screens run them (Dok 'SP2D'): a fund source of a budget account in the stage, what the
-- document kind's lines charge to it, and what remains; another document kind charges nothing here.
CREATE FUNCTION val_dpabdana(unitkey varchar, kdtahap varchar, mtgkey varchar, kddana varchar, dok varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(b.nilai), 0) AS v FROM sbdanab b WHERE b.unitkey = $1 AND b.kdtahap = $2 AND b.mtgkey = $3 AND b.kddana = $4) a,
       (SELECT coalesce(sum(d.nilai), 0) AS v FROM sp2ddetbdana d WHERE $5 = 'SP2D' AND d.unitkey = $1 AND d.mtgkey = $3 AND d.kddana = $4) r;
$$ LANGUAGE sql;

CREATE FUNCTION val_dpardana(unitkey varchar, kdtahap varchar, kdkegunit varchar, mtgkey varchar, kddana varchar, dok varchar, nomorx varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(b.nilai), 0) AS v FROM sbdanar b WHERE b.unitkey = $1 AND b.kdtahap = $2 AND b.kdkegunit = $3 AND b.mtgkey = $4 AND b.kddana = $5) a,
       (SELECT coalesce(sum(d.nilai), 0) AS v FROM sp2ddetrdana d WHERE $6 = 'SP2D' AND d.unitkey = $1 AND d.kdkegunit = $3 AND d.mtgkey = $4 AND d.kddana = $5) r;
$$ LANGUAGE sql;

CREATE FUNCTION val_dpartldana(unitkey varchar, kdtahap varchar, mtgkey varchar, kddana varchar, dok varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(b.nilai), 0) AS v FROM sbdanartl b WHERE b.unitkey = $1 AND b.kdtahap = $2 AND b.mtgkey = $3 AND b.kddana = $4) a,
       (SELECT coalesce(sum(d.nilai), 0) AS v FROM sp2ddetrtldana d WHERE $5 = 'SP2D' AND d.unitkey = $1 AND d.mtgkey = $3 AND d.kddana = $4) r;
$$ LANGUAGE sql;
