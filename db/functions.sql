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

-- Area spp2
-- ValInsertKontrak: the DPA of a unit's activity in a stage against its other contracts: one row
-- of the DPA, the other contracts' total and what remains for this contract.
CREATE FUNCTION valinsertkontrak(unitkey varchar, kdkegunit varchar, kdtahap varchar, nokon varchar)
RETURNS TABLE (nilai numeric, totalkontrak numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskr d WHERE d.unitkey = $1 AND d.kdtahap = $3 AND d.kdkegunit = $2) a,
       (SELECT coalesce(sum(k.nilai), 0) AS v FROM kontrak k WHERE k.unitkey = $1 AND k.kdkegunit = $2 AND k.nokon IS DISTINCT FROM $4) b;
$$ LANGUAGE sql;

-- UpdateDetilKontrak: saves a contract line's amount of a month, then makes the line the sum of
-- its months and the contract the sum of its lines (a line already deleted gains no month).
-- Returns the line's and the contract's new amounts.
CREATE FUNCTION updatedetilkontrak(unitkey varchar, nokon varchar, mtgkey varchar, kd_bulan integer, nilai numeric)
RETURNS TABLE (nilairek numeric, nilaikontrak numeric) AS $$
BEGIN
  IF EXISTS (SELECT 1 FROM kontrakdetr t WHERE t.unitkey = $1 AND t.nokon = $2 AND t.mtgkey = $3) THEN
    IF coalesce($4, 0) > 0 THEN
      INSERT INTO kontrakdetblnr AS m (unitkey, nokon, mtgkey, kd_bulan, nilai) VALUES ($1, $2, $3, $4, coalesce($5, 0))
      ON CONFLICT ON CONSTRAINT kontrakdetblnr_pkey DO UPDATE SET nilai = EXCLUDED.nilai;
    END IF;
    UPDATE kontrakdetr t SET nilai = (SELECT coalesce(sum(m.nilai), 0) FROM kontrakdetblnr m WHERE m.unitkey = $1 AND m.nokon = $2 AND m.mtgkey = $3)
     WHERE t.unitkey = $1 AND t.nokon = $2 AND t.mtgkey = $3;
  END IF;
  UPDATE kontrak k SET nilai = (SELECT coalesce(sum(t.nilai), 0) FROM kontrakdetr t WHERE t.unitkey = $1 AND t.nokon = $2)
   WHERE k.unitkey = $1 AND k.nokon = $2;
  RETURN QUERY SELECT (SELECT coalesce(sum(t.nilai), 0) FROM kontrakdetr t WHERE t.unitkey = $1 AND t.nokon = $2 AND t.mtgkey = $3),
                      (SELECT k.nilai FROM kontrak k WHERE k.unitkey = $1 AND k.nokon = $2);
END;
$$ LANGUAGE plpgsql;

-- ValidateKontrakDPA: an account (by its code) of the contract's activity: its DPA in the stage,
-- what all the activity's contracts hold on it, and what remains (negative when passed).
CREATE FUNCTION validatekontrakdpa(unitkey varchar, kdkegunit varchar, kdtahap varchar, kdper varchar, nokon varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  WITH r AS (SELECT m.mtgkey FROM matangr m WHERE m.kdper = $4),
       k AS (SELECT coalesce(nullif($2, ''), (SELECT c.kdkegunit FROM kontrak c WHERE c.unitkey = $1 AND c.nokon = $5)) AS kdkegunit)
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskr d, k WHERE d.unitkey = $1 AND d.kdtahap = $3 AND d.kdkegunit = k.kdkegunit AND d.mtgkey IN (SELECT mtgkey FROM r)) a,
       (SELECT coalesce(sum(t.nilai), 0) AS v FROM kontrakdetr t JOIN kontrak c ON c.unitkey = t.unitkey AND c.nokon = t.nokon, k
         WHERE t.unitkey = $1 AND c.kdkegunit = k.kdkegunit AND t.mtgkey IN (SELECT mtgkey FROM r)) b;
$$ LANGUAGE sql;

-- ValADM_BERITA: an addendum's contract: its value, the addendum's new value, and that value less
-- what the contract's minutes have realised (negative when the addendum is below it).
CREATE FUNCTION valadm_berita(unitkey varchar, noadm varchar)
RETURNS TABLE (nilaikontrak numeric, nilaiadendum numeric, sisa numeric) AS $$
  SELECT k.nilai, a.nilai2,
         a.nilai2 - (SELECT coalesce(sum(t.nilai), 0) FROM beritadetr t JOIN berita b ON b.unitkey = t.unitkey AND b.noba = t.noba
                      WHERE b.unitkey = a.unitkey AND b.nokon = a.nokon)
  FROM adendum a JOIN kontrak k ON k.unitkey = a.unitkey AND k.nokon = a.nokon
  WHERE a.unitkey = $1 AND a.noadm = $2;
$$ LANGUAGE sql;

-- ValADM_DPA: the DPA of the contract's activity in the stage against its contracts, this one at
-- the addendum's new value: one row of the DPA, the contracts' total and what remains.
CREATE FUNCTION valadm_dpa(unitkey varchar, nokon varchar, kdtahap varchar, nilai2 numeric)
RETURNS TABLE (nilai numeric, totalkontrak numeric, sisa numeric) AS $$
  WITH c AS (SELECT k.kdkegunit FROM kontrak k WHERE k.unitkey = $1 AND k.nokon = $2)
  SELECT a.v, b.v + $4, a.v - b.v - $4
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskr d, c WHERE d.unitkey = $1 AND d.kdtahap = $3 AND d.kdkegunit = c.kdkegunit) a,
       (SELECT coalesce(sum(k.nilai), 0) AS v FROM kontrak k, c WHERE k.unitkey = $1 AND k.kdkegunit = c.kdkegunit AND k.nokon <> $2) b;
$$ LANGUAGE sql;

-- ValBRT_DPA: an account of the minutes' contract activity: its DPA in the stage, what all the
-- activity's minutes hold on it, and what remains (negative when passed).
CREATE FUNCTION valbrt_dpa(unitkey varchar, nokon varchar, kdtahap varchar, mtgkey varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  WITH c AS (SELECT k.kdkegunit FROM kontrak k WHERE k.unitkey = $1 AND k.nokon = $2)
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskr d, c WHERE d.unitkey = $1 AND d.kdtahap = $3 AND d.kdkegunit = c.kdkegunit AND d.mtgkey = $4) a,
       (SELECT coalesce(sum(t.nilai), 0) AS v FROM beritadetr t JOIN berita b ON b.unitkey = t.unitkey AND b.noba = t.noba, c
         WHERE t.unitkey = $1 AND b.kdkegunit = c.kdkegunit AND t.mtgkey = $4) b;
$$ LANGUAGE sql;

-- ValBRT_KONTRAK: a contract's value, what its minutes hold, and what remains.
CREATE FUNCTION valbrt_kontrak(unitkey varchar, nokon varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT k.nilai, r.v, k.nilai - r.v
  FROM kontrak k,
       (SELECT coalesce(sum(t.nilai), 0) AS v FROM beritadetr t JOIN berita b ON b.unitkey = t.unitkey AND b.noba = t.noba
         WHERE b.unitkey = $1 AND b.nokon = $2) r
  WHERE k.unitkey = $1 AND k.nokon = $2;
$$ LANGUAGE sql;

-- ValidateBerita: what the minutes still hold for a payment request's line: the minutes' amount on
-- the account (on all accounts when none is named) less what the lines of other requests took
-- from them; then the minutes' amount and what the others took.
CREATE FUNCTION validateberita(unitkey varchar, noba varchar, mtgkey varchar, nospp varchar)
RETURNS TABLE (sisa numeric, nilai numeric, realisasi numeric) AS $$
  SELECT a.v - b.v, a.v, b.v
  FROM (SELECT coalesce(sum(t.nilai), 0) AS v FROM beritadetr t WHERE t.unitkey = $1 AND t.noba = $2 AND ($3 IS NULL OR t.mtgkey = $3)) a,
       (SELECT coalesce(sum(r.nilai), 0) AS v FROM sppdetr r WHERE r.unitkey = $1 AND r.noba = $2 AND ($3 IS NULL OR r.mtgkey = $3) AND r.nospp IS DISTINCT FROM $4) b;
$$ LANGUAGE sql;

-- TransferSp2dpot: carries an SP2D's deductions (sp2ddetb) into the minutes' deductions, replacing
-- those carried before from it. Returns the deductions carried: account and amount.
CREATE FUNCTION transfersp2dpot(unitkey varchar, noba varchar, kdkegunit varchar, nosp2d varchar, nojetra varchar)
RETURNS TABLE (mtgkey varchar, nilai numeric) AS $$
BEGIN
  DELETE FROM beritapot p WHERE p.unitkey = $1 AND p.noba = $2 AND p.nosp2d = $4;
  RETURN QUERY
  INSERT INTO beritapot AS p (unitkey, noba, kdkegunit, mtgkey, nojetra, nosp2d, nilai)
  SELECT $1, $2, coalesce($3, (SELECT b.kdkegunit FROM berita b WHERE b.unitkey = $1 AND b.noba = $2)), d.mtgkey, coalesce($5, '23'), $4, sum(d.nilai)
  FROM sp2ddetb d WHERE d.unitkey = $1 AND d.nosp2d = $4 GROUP BY d.mtgkey
  ON CONFLICT ON CONSTRAINT beritapot_pkey DO UPDATE SET nilai = p.nilai + EXCLUDED.nilai, nosp2d = EXCLUDED.nosp2d
  RETURNING p.mtgkey, p.nilai;
END;
$$ LANGUAGE plpgsql;

-- TransferSPJkeSPP: makes a payment request's spending lines the sum, by activity and account, of
-- the lines of the SPJs it accounts for (spjspp); run after each SPJ is added to or taken from it.
-- Returns the request's new lines.
CREATE FUNCTION transferspjkespp(unitkey varchar, nospp varchar)
RETURNS TABLE (kdkegunit varchar, mtgkey varchar, nilai numeric) AS $$
BEGIN
  DELETE FROM sppdetr r WHERE r.unitkey = $1 AND r.nospp = $2;
  RETURN QUERY
  INSERT INTO sppdetr AS r (unitkey, nospp, kdkegunit, mtgkey, nojetra, nilai)
  SELECT $1, $2, t.kdkegunit, t.mtgkey, '21', sum(t.nilai)
  FROM spjspp x JOIN spjdetr t ON t.unitkey = x.unitkey AND t.nospj = x.nospj
  WHERE x.unitkey = $1 AND x.nospp = $2
  GROUP BY t.kdkegunit, t.mtgkey
  RETURNING r.kdkegunit, r.mtgkey, r.nilai;
END;
$$ LANGUAGE plpgsql;
