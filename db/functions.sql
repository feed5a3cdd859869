-- Stored procedures and functions of the application.

-- The next key of a table, never given before.
CREATE FUNCTION nextkey(p_tablename varchar) RETURNS varchar AS $$
  INSERT INTO nextkey (tablename, lastkey) VALUES (p_tablename, 1)
  ON CONFLICT (tablename) DO UPDATE SET lastkey = nextkey.lastkey + 1
  RETURNING lastkey::varchar;
$$ LANGUAGE sql;

-- Area program
-- VALIDATE_PAGUSKPD: a unit's ceiling in a stage (nskup.pagu) against the sum of its activities'
-- ceilings (kegunit.pagu), a sub-activity's left out as it lies within its parent's: one row of
-- ceiling, the sum, and what remains (negative when passed).
CREATE FUNCTION validate_paguskpd(unitkey varchar, kdtahap varchar)
RETURNS TABLE (pagu numeric, rpagu numeric, sisa numeric) AS $$
  SELECT p.pagu, r.rpagu, p.pagu - r.rpagu
  FROM (SELECT coalesce((SELECT n.pagu FROM nskup n WHERE n.unitkey = $1 AND n.kdtahap = $2), 0) AS pagu) p,
       (SELECT coalesce(sum(k.pagu), 0) AS rpagu FROM kegunit k LEFT JOIN mkegiatan m ON m.kdkegunit = k.kdkegunit WHERE k.unitkey = $1 AND k.kdtahap = $2
         AND NOT EXISTS (SELECT 1 FROM mkegiatan h WHERE h.idprgrm = m.idprgrm AND m.nukeg LIKE h.nukeg || '_%')) r;
$$ LANGUAGE sql;

-- WSP_VALIDATE_PAGU: in a revision stage, an activity's ceiling may not fall below the spending
-- budget (raskr) already set for it, nor the unit's activities pass the unit's ceiling (a
-- sub-activity, within its parent's, is left out); refuses with a message, else returns the
-- activity's ceiling and budget.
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
  SELECT coalesce(sum(k.pagu), 0) INTO v_sum FROM kegunit k LEFT JOIN mkegiatan m ON m.kdkegunit = k.kdkegunit WHERE k.unitkey = $1 AND k.kdtahap = $2
    AND NOT EXISTS (SELECT 1 FROM mkegiatan h WHERE h.idprgrm = m.idprgrm AND m.nukeg LIKE h.nukeg || '_%');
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
-- sources, cash plan, DPA lines, users' and treasurers' links, PPTK. The activity's own row is left to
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
  DELETE FROM userkeg t WHERE t.unituserid = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'userkeg'; baris := n; RETURN NEXT;
  DELETE FROM bendkeg t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'bendkeg'; baris := n; RETURN NEXT;
  DELETE FROM pptk t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys); GET DIAGNOSTICS n = ROW_COUNT; tabel := 'pptk'; baris := n; RETURN NEXT;
  DELETE FROM kegunit t WHERE t.unitkey = $1 AND t.kdtahap = $2 AND t.kdkegunit = ANY (keys) AND t.kdkegunit <> $3; GET DIAGNOSTICS n = ROW_COUNT; tabel := 'kegunit'; baris := n; RETURN NEXT;
END;
$$ LANGUAGE plpgsql;

-- InsertPaguSkpd: gives each unit that has none its row of figures (SK UP amount and ceiling,
-- both 0) in the stage, and returns the stage's rows (the list that NskupControl.View shows):
-- unit, code, name, amount, ceiling.
CREATE TYPE nskup_row AS (unitkey varchar, kdunit varchar, nmunit varchar, nilai numeric, pagu numeric);
CREATE FUNCTION insertpaguskpd(kdtahap varchar)
RETURNS SETOF nskup_row AS $$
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

-- Area spd
-- The transfers copy the DPA's lines into an SPD (Idxsko): each line's amount is what the DPA's
-- cash plan holds for the SPD's months (kd_bulan1 to kd_bulan2), or, with the setting optdpa
-- D, the DPA line's whole amount; lines of no amount are left out. The DPA is the unit's in the
-- stage (Idxdask, where given). The SPD's earlier lines of that kind are replaced. Each returns
-- one row: the lines copied and their sum.

-- TransferDPARSkpdSPD: the activities' spending lines (daskr, daskblnr) into skordet; only the
-- activity Kdkegunit's where one is given.
CREATE FUNCTION transferdparskpdspd(kdtahap varchar, unitkey varchar, idxdask varchar, idxsko varchar,
  kd_bulan1 integer, kd_bulan2 integer, kdkegunit varchar, optdpa varchar)
RETURNS TABLE (jumlah bigint, nilai numeric) AS $$
  DELETE FROM skordet d WHERE d.idxsko = $4 AND d.unitkey = $2 AND (coalesce($7, '') = '' OR d.kdkegunit = $7);
  INSERT INTO skordet (idxsko, unitkey, kdkegunit, mtgkey, nilai)
  SELECT $4, x.unitkey, x.kdkegunit, x.mtgkey, x.nilai FROM (
    SELECT r.unitkey, r.kdkegunit, r.mtgkey,
      CASE WHEN coalesce($8, '') = 'D' THEN sum(r.nilai)
      ELSE coalesce((SELECT sum(b.nilai) FROM daskblnr b WHERE b.unitkey = r.unitkey AND b.kdtahap = r.kdtahap
        AND b.kdkegunit = r.kdkegunit AND b.mtgkey = r.mtgkey AND b.idxdask = coalesce(nullif($3, ''), b.idxdask)
        AND b.kd_bulan BETWEEN $5 AND $6), 0) END AS nilai
    FROM daskr r
    WHERE r.unitkey = $2 AND r.kdtahap = $1 AND r.idxdask = coalesce(nullif($3, ''), r.idxdask)
      AND (coalesce($7, '') = '' OR r.kdkegunit = $7)
    GROUP BY r.unitkey, r.kdtahap, r.kdkegunit, r.mtgkey) x
  WHERE x.nilai <> 0;
  SELECT count(*), coalesce(sum(d.nilai), 0) FROM skordet d WHERE d.idxsko = $4 AND d.unitkey = $2 AND (coalesce($7, '') = '' OR d.kdkegunit = $7);
$$ LANGUAGE sql;

-- TransferDPARTLkeSPD: the indirect spending lines (daskrtl, daskblnrtl) into skortldet.
CREATE FUNCTION transferdpartlkespd(kdtahap varchar, unitkey varchar, idxdask varchar, idxsko varchar,
  kd_bulan1 integer, kd_bulan2 integer, optdpa varchar)
RETURNS TABLE (jumlah bigint, nilai numeric) AS $$
  DELETE FROM skortldet d WHERE d.idxsko = $4 AND d.unitkey = $2;
  INSERT INTO skortldet (idxsko, unitkey, mtgkey, nilai)
  SELECT $4, x.unitkey, x.mtgkey, x.nilai FROM (
    SELECT r.unitkey, r.mtgkey,
      CASE WHEN coalesce($7, '') = 'D' THEN sum(r.nilai)
      ELSE coalesce((SELECT sum(b.nilai) FROM daskblnrtl b WHERE b.unitkey = r.unitkey AND b.kdtahap = r.kdtahap
        AND b.mtgkey = r.mtgkey AND b.idxdask = coalesce(nullif($3, ''), b.idxdask)
        AND b.kd_bulan BETWEEN $5 AND $6), 0) END AS nilai
    FROM daskrtl r
    WHERE r.unitkey = $2 AND r.kdtahap = $1 AND r.idxdask = coalesce(nullif($3, ''), r.idxdask)
    GROUP BY r.unitkey, r.kdtahap, r.mtgkey) x
  WHERE x.nilai <> 0;
  SELECT count(*), coalesce(sum(d.nilai), 0) FROM skortldet d WHERE d.idxsko = $4 AND d.unitkey = $2;
$$ LANGUAGE sql;

-- TransferDPABkeSPD: the financing lines (daskb, daskblnb) into skobdet.
CREATE FUNCTION transferdpabkespd(kdtahap varchar, unitkey varchar, idxdask varchar, idxsko varchar,
  kd_bulan1 integer, kd_bulan2 integer, optdpa varchar)
RETURNS TABLE (jumlah bigint, nilai numeric) AS $$
  DELETE FROM skobdet d WHERE d.idxsko = $4 AND d.unitkey = $2;
  INSERT INTO skobdet (idxsko, unitkey, mtgkey, nilai)
  SELECT $4, x.unitkey, x.mtgkey, x.nilai FROM (
    SELECT r.unitkey, r.mtgkey,
      CASE WHEN coalesce($7, '') = 'D' THEN sum(r.nilai)
      ELSE coalesce((SELECT sum(b.nilai) FROM daskblnb b WHERE b.unitkey = r.unitkey AND b.kdtahap = r.kdtahap
        AND b.mtgkey = r.mtgkey AND b.idxdask = coalesce(nullif($3, ''), b.idxdask)
        AND b.kd_bulan BETWEEN $5 AND $6), 0) END AS nilai
    FROM daskb r
    WHERE r.unitkey = $2 AND r.kdtahap = $1 AND r.idxdask = coalesce(nullif($3, ''), r.idxdask)
    GROUP BY r.unitkey, r.kdtahap, r.mtgkey) x
  WHERE x.nilai <> 0;
  SELECT count(*), coalesce(sum(d.nilai), 0) FROM skobdet d WHERE d.idxsko = $4 AND d.unitkey = $2;
$$ LANGUAGE sql;

-- TransferDPARSkpdSPDMan: after a line (Kdkegunit, Mtgkey) is added to an SPD by hand, its amount
-- is taken from the DPA in the same way; a line the DPA does not hold keeps the amount typed.
CREATE FUNCTION transferdparskpdspdman(kdtahap varchar, unitkey varchar, idxdask varchar, idxsko varchar,
  mtgkey varchar, kd_bulan1 integer, kd_bulan2 integer, kdkegunit varchar, optdpa varchar)
RETURNS TABLE (jumlah bigint, nilai numeric) AS $$
  UPDATE skordet d SET nilai = CASE WHEN coalesce($9, '') = 'D'
      THEN (SELECT sum(r.nilai) FROM daskr r WHERE r.unitkey = $2 AND r.kdtahap = $1 AND r.kdkegunit = $8 AND r.mtgkey = $5 AND r.idxdask = coalesce(nullif($3, ''), r.idxdask))
      ELSE coalesce((SELECT sum(b.nilai) FROM daskblnr b WHERE b.unitkey = $2 AND b.kdtahap = $1 AND b.kdkegunit = $8 AND b.mtgkey = $5
        AND b.idxdask = coalesce(nullif($3, ''), b.idxdask) AND b.kd_bulan BETWEEN $6 AND $7), 0) END
  WHERE d.idxsko = $4 AND d.unitkey = $2 AND d.kdkegunit = $8 AND d.mtgkey = $5
    AND EXISTS (SELECT 1 FROM daskr r WHERE r.unitkey = $2 AND r.kdtahap = $1 AND r.kdkegunit = $8 AND r.mtgkey = $5 AND r.idxdask = coalesce(nullif($3, ''), r.idxdask));
  SELECT count(*), coalesce(sum(d.nilai), 0) FROM skordet d WHERE d.idxsko = $4 AND d.unitkey = $2 AND d.kdkegunit = $8 AND d.mtgkey = $5;
$$ LANGUAGE sql;

-- TransferDPARTLkeSPDMan: the same for an indirect spending line (Mtgkey).
CREATE FUNCTION transferdpartlkespdman(kdtahap varchar, unitkey varchar, idxdask varchar, idxsko varchar,
  mtgkey varchar, kd_bulan1 integer, kd_bulan2 integer, optdpa varchar)
RETURNS TABLE (jumlah bigint, nilai numeric) AS $$
  UPDATE skortldet d SET nilai = CASE WHEN coalesce($8, '') = 'D'
      THEN (SELECT sum(r.nilai) FROM daskrtl r WHERE r.unitkey = $2 AND r.kdtahap = $1 AND r.mtgkey = $5 AND r.idxdask = coalesce(nullif($3, ''), r.idxdask))
      ELSE coalesce((SELECT sum(b.nilai) FROM daskblnrtl b WHERE b.unitkey = $2 AND b.kdtahap = $1 AND b.mtgkey = $5
        AND b.idxdask = coalesce(nullif($3, ''), b.idxdask) AND b.kd_bulan BETWEEN $6 AND $7), 0) END
  WHERE d.idxsko = $4 AND d.unitkey = $2 AND d.mtgkey = $5
    AND EXISTS (SELECT 1 FROM daskrtl r WHERE r.unitkey = $2 AND r.kdtahap = $1 AND r.mtgkey = $5 AND r.idxdask = coalesce(nullif($3, ''), r.idxdask));
  SELECT count(*), coalesce(sum(d.nilai), 0) FROM skortldet d WHERE d.idxsko = $4 AND d.unitkey = $2 AND d.mtgkey = $5;
$$ LANGUAGE sql;

-- The checks of an SPD line: one row of the DPA line's amount in the stage, what the unit's
-- other SPDs (those of months outside kd_bulan1 to kd_bulan2) already provide for it, and what
-- remains.
-- ValidateResiduSPD: an account (Mtgkey) of an activity (Kdkegunit): daskr against skordet.
CREATE FUNCTION validateresiduspd(unitkey varchar, kdtahap varchar, kdkegunit varchar, mtgkey varchar,
  kd_bulan1 integer, kd_bulan2 integer)
RETURNS TABLE (nilaidpa numeric, realisasi numeric, residu numeric) AS $$
  SELECT a.v, b.v, a.v - b.v FROM
    (SELECT coalesce(sum(r.nilai), 0) AS v FROM daskr r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.kdkegunit = $3 AND r.mtgkey = $4) a,
    (SELECT coalesce(sum(d.nilai), 0) AS v FROM skordet d JOIN sko s ON s.idxsko = d.idxsko
      WHERE d.unitkey = $1 AND d.kdkegunit = $3 AND d.mtgkey = $4 AND (s.kd_bulan2 < $5 OR s.kd_bulan1 > $6)) b;
$$ LANGUAGE sql;

-- ValidateSPDRTL: an indirect spending account: daskrtl against skortldet.
CREATE FUNCTION validatespdrtl(unitkey varchar, kdtahap varchar, mtgkey varchar, kd_bulan1 integer, kd_bulan2 integer)
RETURNS TABLE (nilaidpa numeric, nilaispdlalu numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v FROM
    (SELECT coalesce(sum(r.nilai), 0) AS v FROM daskrtl r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.mtgkey = $3) a,
    (SELECT coalesce(sum(d.nilai), 0) AS v FROM skortldet d JOIN sko s ON s.idxsko = d.idxsko
      WHERE d.unitkey = $1 AND d.mtgkey = $3 AND (s.kd_bulan2 < $4 OR s.kd_bulan1 > $5)) b;
$$ LANGUAGE sql;

-- ValidateSPDB: a financing account: daskb against skobdet.
CREATE FUNCTION validatespdb(unitkey varchar, kdtahap varchar, mtgkey varchar, kd_bulan1 integer, kd_bulan2 integer)
RETURNS TABLE (nilaidpa numeric, nilaispdlalu numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v FROM
    (SELECT coalesce(sum(r.nilai), 0) AS v FROM daskb r WHERE r.unitkey = $1 AND r.kdtahap = $2 AND r.mtgkey = $3) a,
    (SELECT coalesce(sum(d.nilai), 0) AS v FROM skobdet d JOIN sko s ON s.idxsko = d.idxsko
      WHERE d.unitkey = $1 AND d.mtgkey = $3 AND (s.kd_bulan2 < $4 OR s.kd_bulan1 > $5)) b;
$$ LANGUAGE sql;

-- DeleteSko: an SPD with all its lines; one row, the lines deleted.
CREATE FUNCTION deletesko(idxsko varchar)
RETURNS TABLE (jumlah bigint) AS $$
  WITH r AS (DELETE FROM skordet d WHERE d.idxsko = $1 RETURNING 1),
       t AS (DELETE FROM skortldet d WHERE d.idxsko = $1 RETURNING 1),
       b AS (DELETE FROM skobdet d WHERE d.idxsko = $1 RETURNING 1),
       p AS (DELETE FROM skoddet d WHERE d.idxsko = $1 RETURNING 1),
       s AS (DELETE FROM sko h WHERE h.idxsko = $1 RETURNING 1)
  SELECT (SELECT count(*) FROM r) + (SELECT count(*) FROM t) + (SELECT count(*) FROM b) + (SELECT count(*) FROM p);
$$ LANGUAGE sql;

-- ViewFilterSkordet: the lines of an activity (Kdkegunit) in an SPD, with their accounts' codes,
-- names and types, as rows of the screen (a composite type).
CREATE TYPE skordet_row AS (idxsko varchar, unitkey varchar, kdkegunit varchar, nukeg varchar, nmkegunit varchar,
  mtgkey varchar, kdper varchar, nmper varchar, mtglevel varchar, type varchar, nilai numeric);
CREATE FUNCTION viewfilterskordet(idxsko varchar, unitkey varchar, kdkegunit varchar)
RETURNS SETOF skordet_row AS $$
  SELECT d.idxsko, d.unitkey, d.kdkegunit, k.nukeg, k.nmkegunit, d.mtgkey, m.kdper, m.nmper, m.mtglevel, m.type, d.nilai
  FROM skordet d LEFT JOIN matangr m ON m.mtgkey = d.mtgkey LEFT JOIN LATERAL (SELECT g.* FROM kegunit g WHERE g.kdkegunit = d.kdkegunit ORDER BY g.unitkey = d.unitkey DESC, g.kdtahap DESC LIMIT 1) k ON true
  WHERE d.idxsko = $1 AND d.unitkey = $2 AND d.kdkegunit = coalesce(nullif($3, ''), d.kdkegunit)
  ORDER BY m.kdper;
$$ LANGUAGE sql;

-- Area rka

-- The realisation of an account: its plan value as stored, what the disbursements (SP2D) paid,
-- what the given value leaves above that, and the sum of its breakdown lines. Called by the plan
-- screens (Raskr, Raskd, Raskb, Raskrtl) before an account is lowered or deleted and by the
-- breakdown of direct expenditure (Raskdetr); kdkegunit is empty for the unit-level plans.
CREATE FUNCTION validationrkarealiasasi_rek(unitkey varchar, kdtahap varchar, kdkegunit varchar, mtgkey varchar, nilai numeric)
RETURNS TABLE (anggaran numeric, realisasi numeric, sisa numeric, rincian numeric) AS $$
  WITH k AS (SELECT $1 AS u, $2 AS t, coalesce($3, '') AS g, $4 AS m, coalesce($5, 0) AS n),
  a AS (
    SELECT coalesce((SELECT sum(r.nilai) FROM raskr r, k WHERE r.unitkey = k.u AND r.kdtahap = k.t AND r.kdkegunit = k.g AND r.mtgkey = k.m), 0)
         + coalesce((SELECT sum(r.nilai) FROM raskd r, k WHERE k.g = '' AND r.unitkey = k.u AND r.kdtahap = k.t AND r.mtgkey = k.m), 0)
         + coalesce((SELECT sum(r.nilai) FROM raskb r, k WHERE k.g = '' AND r.unitkey = k.u AND r.kdtahap = k.t AND r.mtgkey = k.m), 0)
         + coalesce((SELECT sum(r.nilai) FROM raskrtl r, k WHERE k.g = '' AND r.unitkey = k.u AND r.kdtahap = k.t AND r.mtgkey = k.m), 0) AS anggaran,
           coalesce((SELECT sum(s.nilai) FROM sp2ddetr s, k WHERE s.unitkey = k.u AND coalesce(s.kdkegunit, '') = k.g AND s.mtgkey = k.m), 0)
         + coalesce((SELECT sum(s.nilai) FROM sp2ddetb s, k WHERE k.g = '' AND s.unitkey = k.u AND s.mtgkey = k.m), 0) AS realisasi,
           coalesce((SELECT sum(x.subtotal) FROM raskdetr x, k WHERE x.unitkey = k.u AND x.kdtahap = k.t AND x.kdkegunit = k.g AND x.mtgkey = k.m AND x.type = 'D'), 0)
         + coalesce((SELECT sum(x.subtotal) FROM raskdetd x, k WHERE k.g = '' AND x.unitkey = k.u AND x.kdtahap = k.t AND x.mtgkey = k.m AND x.type = 'D'), 0)
         + coalesce((SELECT sum(x.subtotal) FROM raskdetb x, k WHERE k.g = '' AND x.unitkey = k.u AND x.kdtahap = k.t AND x.mtgkey = k.m AND x.type = 'D'), 0)
         + coalesce((SELECT sum(x.subtotal) FROM raskdetrtl x, k WHERE k.g = '' AND x.unitkey = k.u AND x.kdtahap = k.t AND x.mtgkey = k.m AND x.type = 'D'), 0) AS rincian
  )
  SELECT a.anggaran, a.realisasi, k.n - a.realisasi, a.rincian FROM a, k;
$$ LANGUAGE sql;

-- A unit's expenditure plan against its ceiling (nskup): ceiling, planned total (direct and
-- indirect expenditure of the stage) and what remains; a negative remainder is a breach.
CREATE FUNCTION validatepaguskpdrask(unitkey varchar, kdtahap varchar)
RETURNS TABLE (pagu numeric, total numeric, sisa numeric) AS $$
  WITH t AS (
    SELECT coalesce((SELECT n.pagu FROM nskup n WHERE n.unitkey = $1 AND n.kdtahap = $2), 0) AS pagu,
           coalesce((SELECT sum(r.nilai) FROM raskr r WHERE r.unitkey = $1 AND r.kdtahap = $2), 0)
         + coalesce((SELECT sum(r.nilai) FROM raskrtl r WHERE r.unitkey = $1 AND r.kdtahap = $2), 0) AS total)
  SELECT t.pagu, t.total, t.pagu - t.total FROM t;
$$ LANGUAGE sql;

-- Saves an account's value of direct expenditure unless the activity's plan then passes the
-- activity's ceiling (kegunit.pagu); with malokas "T" the cash plan of the account is spread
-- again in twelfths. Returns 1 (refused, nothing saved) or 0, the ceiling, the activity's total
-- and the unit's ceiling.
CREATE FUNCTION upraskr(unitkey varchar, kdtahap varchar, kdkegunit varchar, mtgkey varchar, nilai numeric, malokas varchar)
RETURNS TABLE (isvalid integer, nilkeg numeric, nilrek numeric, paguskpd numeric) AS $$
DECLARE
  v_pagu numeric; v_total numeric; v_skpd numeric;
  u varchar := unitkey; t varchar := kdtahap; g varchar := kdkegunit; m varchar := mtgkey; n numeric := coalesce(nilai, 0);
BEGIN
  SELECT coalesce(max(k.pagu), 0) INTO v_pagu FROM kegunit k WHERE k.unitkey = u AND k.kdtahap = t AND k.kdkegunit = g;
  SELECT coalesce(sum(r.nilai), 0) + n INTO v_total FROM raskr r
   WHERE r.unitkey = u AND r.kdtahap = t AND r.kdkegunit = g AND r.mtgkey <> m;
  SELECT coalesce(max(s.pagu), 0) INTO v_skpd FROM nskup s WHERE s.unitkey = u AND s.kdtahap = t;
  IF v_total > v_pagu THEN
    RETURN QUERY SELECT 1, v_pagu, v_total, v_skpd;
    RETURN;
  END IF;
  UPDATE raskr r SET nilai = n WHERE r.unitkey = u AND r.kdtahap = t AND r.kdkegunit = g AND r.mtgkey = m;
  IF malokas = 'T' THEN
    INSERT INTO raskblnr AS b (unitkey, kdtahap, kdkegunit, mtgkey, kd_bulan, nilai)
    SELECT u, t, g, m, s, CASE WHEN s < 12 THEN round(n / 12, 2) ELSE n - 11 * round(n / 12, 2) END FROM generate_series(1, 12) s
    ON CONFLICT ON CONSTRAINT raskblnr_pkey DO UPDATE SET nilai = excluded.nilai;
  END IF;
  RETURN QUERY SELECT 0, v_pagu, v_total, v_skpd;
END;
$$ LANGUAGE plpgsql;

-- Saves a month of an activity's cash plan (the twelve months made on first use) unless the
-- cash plan then passes the activity's ceiling of the stage (kegunit.pagu). Returns 1 (refused,
-- nothing saved) or 0, the ceiling, the cash plan's total, the activity's budget (the sum of its
-- accounts in raskr) and what the ceiling leaves.
CREATE FUNCTION upkaskeg(unitkey varchar, kdtahap varchar, kdkegunit varchar, kd_bulan integer, nilai numeric)
RETURNS TABLE (flag integer, pagu numeric, totalkas numeric, anggaran numeric, sisa numeric) AS $$
DECLARE
  v_budget numeric; v_total numeric; v_pagu numeric;
  u varchar := unitkey; t varchar := kdtahap; g varchar := kdkegunit; b integer := kd_bulan; n numeric := coalesce(nilai, 0);
BEGIN
  SELECT coalesce(sum(r.nilai), 0) INTO v_budget FROM raskr r WHERE r.unitkey = u AND r.kdtahap = t AND r.kdkegunit = g;
  SELECT coalesce(max(k.pagu), 0) INTO v_pagu FROM kegunit k WHERE k.unitkey = u AND k.kdtahap = t AND k.kdkegunit = g;
  SELECT coalesce(sum(c.nilai), 0) + n INTO v_total FROM kaskeg c
   WHERE c.unitkey = u AND c.kdtahap = t AND c.kdkegunit = g AND c.kd_bulan <> b;
  IF v_total > v_pagu THEN
    RETURN QUERY SELECT 1, v_pagu, v_total, v_budget, v_pagu - v_total;
    RETURN;
  END IF;
  INSERT INTO kaskeg (unitkey, kdtahap, kdkegunit, kd_bulan, nilai)
  SELECT u, t, g, s, 0 FROM generate_series(1, 12) s ON CONFLICT DO NOTHING;
  UPDATE kaskeg c SET nilai = n WHERE c.unitkey = u AND c.kdtahap = t AND c.kdkegunit = g AND c.kd_bulan = b;
  RETURN QUERY SELECT 0, v_pagu, v_total, v_budget, v_pagu - v_total;
END;
$$ LANGUAGE plpgsql;

-- The control of a unit's plans (RkajabarControl): each account of the stage with its value,
-- the sum of its breakdown lines, the sum of its cash plan, and the two differences.
CREATE FUNCTION rkajabar(unitkey varchar, kdtahap varchar)
RETURNS TABLE (unitkey varchar, kdkegunit varchar, mtgkey varchar, kdper varchar, rka numeric, jabar numeric, angkas numeric, rkajabar numeric, rkaangkas numeric) AS $$
  WITH p AS (
    SELECT r.unitkey, r.kdkegunit, r.mtgkey, m.kdper, r.nilai,
      (SELECT coalesce(sum(x.subtotal), 0) FROM raskdetr x WHERE x.unitkey = r.unitkey AND x.kdtahap = r.kdtahap AND x.kdkegunit = r.kdkegunit AND x.mtgkey = r.mtgkey AND x.type = 'D') AS jabar,
      (SELECT coalesce(sum(b.nilai), 0) FROM raskblnr b WHERE b.unitkey = r.unitkey AND b.kdtahap = r.kdtahap AND b.kdkegunit = r.kdkegunit AND b.mtgkey = r.mtgkey) AS angkas
    FROM raskr r LEFT JOIN matangr m ON m.mtgkey = r.mtgkey WHERE r.unitkey = $1 AND r.kdtahap = $2
    UNION ALL
    SELECT r.unitkey, NULL, r.mtgkey, m.kdper, r.nilai,
      (SELECT coalesce(sum(x.subtotal), 0) FROM raskdetd x WHERE x.unitkey = r.unitkey AND x.kdtahap = r.kdtahap AND x.mtgkey = r.mtgkey AND x.type = 'D'),
      (SELECT coalesce(sum(b.nilai), 0) FROM raskblnd b WHERE b.unitkey = r.unitkey AND b.kdtahap = r.kdtahap AND b.mtgkey = r.mtgkey)
    FROM raskd r LEFT JOIN matangd m ON m.mtgkey = r.mtgkey WHERE r.unitkey = $1 AND r.kdtahap = $2
    UNION ALL
    SELECT r.unitkey, NULL, r.mtgkey, m.kdper, r.nilai,
      (SELECT coalesce(sum(x.subtotal), 0) FROM raskdetrtl x WHERE x.unitkey = r.unitkey AND x.kdtahap = r.kdtahap AND x.mtgkey = r.mtgkey AND x.type = 'D'),
      (SELECT coalesce(sum(b.nilai), 0) FROM raskblnrtl b WHERE b.unitkey = r.unitkey AND b.kdtahap = r.kdtahap AND b.mtgkey = r.mtgkey)
    FROM raskrtl r LEFT JOIN matangr m ON m.mtgkey = r.mtgkey WHERE r.unitkey = $1 AND r.kdtahap = $2
    UNION ALL
    SELECT r.unitkey, NULL, r.mtgkey, m.kdper, r.nilai,
      (SELECT coalesce(sum(x.subtotal), 0) FROM raskdetb x WHERE x.unitkey = r.unitkey AND x.kdtahap = r.kdtahap AND x.mtgkey = r.mtgkey AND x.type = 'D'),
      (SELECT coalesce(sum(b.nilai), 0) FROM raskblnb b WHERE b.unitkey = r.unitkey AND b.kdtahap = r.kdtahap AND b.mtgkey = r.mtgkey)
    FROM raskb r LEFT JOIN matangb m ON m.mtgkey = r.mtgkey WHERE r.unitkey = $1 AND r.kdtahap = $2)
  SELECT p.unitkey, p.kdkegunit, p.mtgkey, p.kdper, p.nilai, p.jabar, p.angkas, p.nilai - p.jabar, p.nilai - p.angkas FROM p ORDER BY p.kdper;
$$ LANGUAGE sql;

-- The cash plan of stage 3 follows an account whose value the breakdown changed: the months
-- missing in stage 3 are taken from stage 2, months 1 to 11 are kept and month 12 takes what the
-- value leaves. Returns the rows written. One for each kind of plan.
CREATE FUNCTION wsp_angkasthp3r(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS integer AS $$
DECLARE u varchar := unitkey; g varchar := kdkegunit; m varchar := mtgkey; n integer;
BEGIN
  INSERT INTO raskblnr (unitkey, kdtahap, kdkegunit, mtgkey, kd_bulan, nilai)
  SELECT u, '3', g, m, s, coalesce((SELECT b.nilai FROM raskblnr b WHERE b.unitkey = u AND b.kdtahap = '2' AND b.kdkegunit = g AND b.mtgkey = m AND b.kd_bulan = s), 0)
  FROM generate_series(1, 12) s ON CONFLICT DO NOTHING;
  UPDATE raskblnr b SET nilai = coalesce((SELECT r.nilai FROM raskr r WHERE r.unitkey = u AND r.kdtahap = '3' AND r.kdkegunit = g AND r.mtgkey = m), 0)
    - (SELECT coalesce(sum(o.nilai), 0) FROM raskblnr o WHERE o.unitkey = u AND o.kdtahap = '3' AND o.kdkegunit = g AND o.mtgkey = m AND o.kd_bulan < 12)
  WHERE b.unitkey = u AND b.kdtahap = '3' AND b.kdkegunit = g AND b.mtgkey = m AND b.kd_bulan = 12;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
CREATE FUNCTION wsp_angkasthp3d(unitkey varchar, mtgkey varchar) RETURNS integer AS $$
DECLARE u varchar := unitkey; m varchar := mtgkey; n integer;
BEGIN
  INSERT INTO raskblnd (unitkey, kdtahap, mtgkey, kd_bulan, nilai)
  SELECT u, '3', m, s, coalesce((SELECT b.nilai FROM raskblnd b WHERE b.unitkey = u AND b.kdtahap = '2' AND b.mtgkey = m AND b.kd_bulan = s), 0)
  FROM generate_series(1, 12) s ON CONFLICT DO NOTHING;
  UPDATE raskblnd b SET nilai = coalesce((SELECT r.nilai FROM raskd r WHERE r.unitkey = u AND r.kdtahap = '3' AND r.mtgkey = m), 0)
    - (SELECT coalesce(sum(o.nilai), 0) FROM raskblnd o WHERE o.unitkey = u AND o.kdtahap = '3' AND o.mtgkey = m AND o.kd_bulan < 12)
  WHERE b.unitkey = u AND b.kdtahap = '3' AND b.mtgkey = m AND b.kd_bulan = 12;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
CREATE FUNCTION wsp_angkasthp3b(unitkey varchar, mtgkey varchar) RETURNS integer AS $$
DECLARE u varchar := unitkey; m varchar := mtgkey; n integer;
BEGIN
  INSERT INTO raskblnb (unitkey, kdtahap, mtgkey, kd_bulan, nilai)
  SELECT u, '3', m, s, coalesce((SELECT b.nilai FROM raskblnb b WHERE b.unitkey = u AND b.kdtahap = '2' AND b.mtgkey = m AND b.kd_bulan = s), 0)
  FROM generate_series(1, 12) s ON CONFLICT DO NOTHING;
  UPDATE raskblnb b SET nilai = coalesce((SELECT r.nilai FROM raskb r WHERE r.unitkey = u AND r.kdtahap = '3' AND r.mtgkey = m), 0)
    - (SELECT coalesce(sum(o.nilai), 0) FROM raskblnb o WHERE o.unitkey = u AND o.kdtahap = '3' AND o.mtgkey = m AND o.kd_bulan < 12)
  WHERE b.unitkey = u AND b.kdtahap = '3' AND b.mtgkey = m AND b.kd_bulan = 12;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
CREATE FUNCTION wsp_angkasthp3rtl(unitkey varchar, mtgkey varchar) RETURNS integer AS $$
DECLARE u varchar := unitkey; m varchar := mtgkey; n integer;
BEGIN
  INSERT INTO raskblnrtl (unitkey, kdtahap, mtgkey, kd_bulan, nilai)
  SELECT u, '3', m, s, coalesce((SELECT b.nilai FROM raskblnrtl b WHERE b.unitkey = u AND b.kdtahap = '2' AND b.mtgkey = m AND b.kd_bulan = s), 0)
  FROM generate_series(1, 12) s ON CONFLICT DO NOTHING;
  UPDATE raskblnrtl b SET nilai = coalesce((SELECT r.nilai FROM raskrtl r WHERE r.unitkey = u AND r.kdtahap = '3' AND r.mtgkey = m), 0)
    - (SELECT coalesce(sum(o.nilai), 0) FROM raskblnrtl o WHERE o.unitkey = u AND o.kdtahap = '3' AND o.mtgkey = m AND o.kd_bulan < 12)
  WHERE b.unitkey = u AND b.kdtahap = '3' AND b.mtgkey = m AND b.kd_bulan = 12;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- What the allotments (SPD) and disbursements (SP2D) already took of an account: a plan line may
-- not fall below it. One value; for direct expenditure by activity, for indirect expenditure the
-- rows without activity, for financing the financing allotments and disbursements.
CREATE FUNCTION validateraskrfromspd(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skordet d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkarfromspd(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skordet d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskrbysp2d(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetr d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkarbysp2d(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetr d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskrtlfromspd(unitkey varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skortldet d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkartlfromspd(unitkey varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skortldet d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskrtlbysp2d(unitkey varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetr d WHERE d.unitkey = $1 AND coalesce(d.kdkegunit, '') = '' AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkartlbysp2d(unitkey varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetr d WHERE d.unitkey = $1 AND coalesce(d.kdkegunit, '') = '' AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskbfromspd(unitkey varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skobdet d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkabfromspd(unitkey varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skobdet d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskbbysp2d(unitkey varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetb d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkabbysp2d(unitkey varchar, mtgkey varchar) RETURNS numeric AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetb d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;

-- The sub-units' plans carried into their unit's plan (DaftunitukControl.Transfer): the unit's
-- plan of the stage is made anew as the sum of the plans of the sub-units compiled into it
-- (daftunituk), account by account and month by month, with their breakdown lines. Returns the
-- plan rows written.
CREATE FUNCTION wsp_transfer_rkauk_ke_rka(unitkeyskpd varchar, kdtahap varchar) RETURNS integer AS $$
DECLARE s varchar := unitkeyskpd; t varchar := kdtahap; n integer;
BEGIN
  DELETE FROM raskdetr x WHERE x.unitkey = s AND x.kdtahap = t;
  DELETE FROM raskblnr x WHERE x.unitkey = s AND x.kdtahap = t;
  DELETE FROM raskr x WHERE x.unitkey = s AND x.kdtahap = t;
  INSERT INTO raskr (unitkey, kdtahap, kdkegunit, mtgkey, nilai)
  SELECT s, t, r.kdkegunit, r.mtgkey, sum(r.nilai) FROM raskr r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s
  WHERE r.kdtahap = t GROUP BY r.kdkegunit, r.mtgkey;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO raskblnr (unitkey, kdtahap, kdkegunit, mtgkey, kd_bulan, nilai)
  SELECT s, t, r.kdkegunit, r.mtgkey, r.kd_bulan, sum(r.nilai) FROM raskblnr r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s
  WHERE r.kdtahap = t GROUP BY r.kdkegunit, r.mtgkey, r.kd_bulan;
  INSERT INTO raskdetr (unitkey, kdtahap, kdkegunit, mtgkey, kdnilai, kdjabar, uraian, ekspresi, jumbyek, satuan, tarif, subtotal, type, idstdharga, kddana, inclsubtotal)
  SELECT s, t, r.kdkegunit, r.mtgkey, r.kdnilai, r.kdjabar, r.uraian, r.ekspresi, r.jumbyek, r.satuan, r.tarif, r.subtotal, r.type, r.idstdharga, r.kddana, r.inclsubtotal
  FROM raskdetr r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s WHERE r.kdtahap = t;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
CREATE FUNCTION wsp_transfer_rkauk_ke_rkad(unitkeyskpd varchar, kdtahap varchar) RETURNS integer AS $$
DECLARE s varchar := unitkeyskpd; t varchar := kdtahap; n integer;
BEGIN
  DELETE FROM raskdetd x WHERE x.unitkey = s AND x.kdtahap = t;
  DELETE FROM raskblnd x WHERE x.unitkey = s AND x.kdtahap = t;
  DELETE FROM raskd x WHERE x.unitkey = s AND x.kdtahap = t;
  INSERT INTO raskd (unitkey, kdtahap, mtgkey, nilai)
  SELECT s, t, r.mtgkey, sum(r.nilai) FROM raskd r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s
  WHERE r.kdtahap = t GROUP BY r.mtgkey;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO raskblnd (unitkey, kdtahap, mtgkey, kd_bulan, nilai)
  SELECT s, t, r.mtgkey, r.kd_bulan, sum(r.nilai) FROM raskblnd r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s
  WHERE r.kdtahap = t GROUP BY r.mtgkey, r.kd_bulan;
  INSERT INTO raskdetd (unitkey, kdtahap, mtgkey, kdnilai, kdjabar, uraian, ekspresi, jumbyek, satuan, tarif, subtotal, type, idstdharga, inclsubtotal)
  SELECT s, t, r.mtgkey, r.kdnilai, r.kdjabar, r.uraian, r.ekspresi, r.jumbyek, r.satuan, r.tarif, r.subtotal, r.type, r.idstdharga, r.inclsubtotal
  FROM raskdetd r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s WHERE r.kdtahap = t;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
CREATE FUNCTION wsp_transfer_rkartluk_ke_rka(unitkeyskpd varchar, kdtahap varchar) RETURNS integer AS $$
DECLARE s varchar := unitkeyskpd; t varchar := kdtahap; n integer;
BEGIN
  DELETE FROM raskdetrtl x WHERE x.unitkey = s AND x.kdtahap = t;
  DELETE FROM raskblnrtl x WHERE x.unitkey = s AND x.kdtahap = t;
  DELETE FROM raskrtl x WHERE x.unitkey = s AND x.kdtahap = t;
  INSERT INTO raskrtl (unitkey, kdtahap, mtgkey, nilai)
  SELECT s, t, r.mtgkey, sum(r.nilai) FROM raskrtl r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s
  WHERE r.kdtahap = t GROUP BY r.mtgkey;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO raskblnrtl (unitkey, kdtahap, mtgkey, kd_bulan, nilai)
  SELECT s, t, r.mtgkey, r.kd_bulan, sum(r.nilai) FROM raskblnrtl r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s
  WHERE r.kdtahap = t GROUP BY r.mtgkey, r.kd_bulan;
  INSERT INTO raskdetrtl (unitkey, kdtahap, mtgkey, kdnilai, kdjabar, uraian, ekspresi, jumbyek, satuan, tarif, subtotal, type, idstdharga, inclsubtotal)
  SELECT s, t, r.mtgkey, r.kdnilai, r.kdjabar, r.uraian, r.ekspresi, r.jumbyek, r.satuan, r.tarif, r.subtotal, r.type, r.idstdharga, r.inclsubtotal
  FROM raskdetrtl r JOIN daftunituk k ON k.unitkeyuk = r.unitkey AND k.unitkeyskpd = s WHERE r.kdtahap = t;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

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
  INSERT INTO sp2ddetr (unitkey, nosp2d, kdkegunit, mtgkey, nojetra, nilai)
    SELECT $3, $1, d.kdkegunit, d.mtgkey, d.nojetra, d.nilai FROM spmdetr d WHERE d.unitkey = $3 AND d.nospm = $2;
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

-- ValidateKontrakSp2d2 (the form that vldkontrak 2, contracts by month, builds): what the contract's
-- months plan up to the end of the SP2D's quarter against the charges of the unit's SP2Ds under it.
CREATE FUNCTION validatekontraksp2d2(unitkey varchar, nokontrak varchar, trw integer)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(b.nilai), 0) AS v FROM kontrakdetblnr b WHERE b.unitkey = $1 AND b.nokon = $2 AND b.kd_bulan <= $3 * 3) a,
       (SELECT coalesce(sum(l.nilai), 0) AS v FROM sp2ddetr l JOIN sp2d s ON s.unitkey = l.unitkey AND s.nosp2d = l.nosp2d
         WHERE l.unitkey = $1 AND s.nokontrak = $2 AND l.nojetra = '21') r;
$$ LANGUAGE sql;

-- An SP2D's charge (Afektasi: the lines charged, nojetra 21, of its spending and financing line
-- tables) and its deductions (Potongan: the lines of its four line tables deducted, nojetra 23, as
-- Sp2dControl.SetJumlahSP2D counts), which the treasurers' books show.
CREATE FUNCTION sp2d_amounts(unitkey varchar, nosp2d varchar) RETURNS TABLE (afektasi numeric, potongan numeric) AS $$
  SELECT coalesce(sum(l.nilai) FILTER (WHERE l.nojetra = '21' AND NOT l.pendapatan), 0), coalesce(sum(l.nilai) FILTER (WHERE l.nojetra = '23'), 0)
  FROM (SELECT false AS pendapatan, nilai, nojetra FROM sp2ddetr x WHERE x.unitkey = $1 AND x.nosp2d = $2
    UNION ALL SELECT false, nilai, nojetra FROM sp2ddetrtl x WHERE x.unitkey = $1 AND x.nosp2d = $2
    UNION ALL SELECT false, nilai, nojetra FROM sp2ddetb x WHERE x.unitkey = $1 AND x.nosp2d = $2
    UNION ALL SELECT true, nilai, nojetra FROM sp2ddetd x WHERE x.unitkey = $1 AND x.nosp2d = $2) l
$$ LANGUAGE sql;

-- Area bku1
-- The rows of the regional treasury's cash book (BKU BUD), its SP2Ds paid out: each with the
-- SP2D's charge and deductions (sp2d_amounts), the taxes of its SPM (Pajak) and what was paid (Dibayar). Flgtgl 1
-- keeps the entries of the dates Tgl1..Tgl2 (an unset bound is open); Jur 1 (the journal screen)
-- keeps those not journalled or journalled within them.
CREATE TYPE bkuk_row AS (nobukas varchar, unitkey varchar, kdunit varchar, nmunit varchar, nosp2d varchar,
  tglsp2d date, nospm varchar, tglkas date, nobbantu varchar, nobuktikas varchar, uraian varchar, tglvalid date,
  afektasi numeric, potongan numeric, pajak numeric, dibayar numeric);
CREATE FUNCTION wspi_bkuk(nobbantu varchar, tgl1 timestamp, tgl2 timestamp, flgtgl integer, jur integer)
RETURNS SETOF bkuk_row AS $$
  SELECT b.nobukas, b.unitkey, d.kdunit, d.nmunit, b.nosp2d, s.tglsp2d, s.nospm, b.tglkas, b.nobbantu, b.nobuktikas,
    b.uraian, b.tglvalid, a.afektasi, a.potongan, a.pajak, a.afektasi - a.potongan - a.pajak
  FROM bkuk b
  LEFT JOIN daftunit d ON d.unitkey = b.unitkey
  LEFT JOIN sp2d s ON s.unitkey = b.unitkey AND s.nosp2d = b.nosp2d
  CROSS JOIN LATERAL (SELECT t.afektasi, t.potongan,
    coalesce((SELECT sum(p.nilai) FROM spmpjk p WHERE p.unitkey = s.unitkey AND p.nospm = s.nospm), 0) AS pajak
    FROM sp2d_amounts(b.unitkey, b.nosp2d) t) a
  WHERE (coalesce($1, '') = '' OR b.nobbantu = $1)
    AND ($4 <> 1 OR (($2 IS NULL OR b.tglkas >= $2::date) AND ($3 IS NULL OR b.tglkas <= $3::date)))
    AND ($5 <> 1 OR b.tglvalid IS NULL OR (($2 IS NULL OR b.tglvalid >= $2::date) AND ($3 IS NULL OR b.tglvalid <= $3::date)))
  ORDER BY b.tglkas, b.nobukas
$$ LANGUAGE sql;
-- The rows of the regional treasury's cash book (BKU BUD), its deposit slips (STS) received: each
-- with the slip's revenue (Penerimaan, the sum of its lines), nothing deducted, and what was
-- received. Kode 0 (the book) lists every entry, 1 (the receipts' journal) those of link 0, 2 (the
-- transfers' journal) those of link 1; Flgtgl 1 keeps the dates Tgl1..Tgl2 (an unset bound is open).
CREATE TYPE bkud_row AS (nobukas varchar, unitkey varchar, kdunit varchar, nmunit varchar, nosts varchar,
  tglsts date, tglkas date, nobbantu varchar, nobuktikas varchar, uraian varchar, idxkode integer, tglvalid date,
  penerimaan numeric, potongan numeric, diterima numeric);
CREATE FUNCTION wspi_bkud(kode integer, nobbantu varchar, tgl1 timestamp, tgl2 timestamp, flgtgl integer)
RETURNS SETOF bkud_row AS $$
  SELECT b.nobukas, b.unitkey, d.kdunit, d.nmunit, b.nosts, s.tglsts, b.tglkas, b.nobbantu, b.nobuktikas, b.uraian,
    b.idxkode, b.tglvalid, n.nilai, 0::numeric, n.nilai
  FROM bkud b
  LEFT JOIN daftunit d ON d.unitkey = b.unitkey
  LEFT JOIN sts s ON s.unitkey = b.unitkey AND s.nosts = b.nosts
  CROSS JOIN LATERAL (SELECT coalesce(sum(r.nilai), 0) AS nilai FROM rkmdetd r WHERE r.unitkey = b.unitkey AND r.nosts = b.nosts) n
  WHERE ($1 = 0 OR b.idxkode = $1 - 1)
    AND (coalesce($2, '') = '' OR b.nobbantu = $2)
    AND ($5 <> 1 OR (($3 IS NULL OR b.tglkas >= $3::date) AND ($4 IS NULL OR b.tglkas <= $4::date)))
  ORDER BY b.tglkas, b.nobukas
$$ LANGUAGE sql;
-- An SP2D booked by the treasury is approved with the booking's date (the setting tglsp2d Y): its
-- Tglvalid becomes the cash date, unless it has one already.
CREATE FUNCTION wspi_tglvalid(unitkey varchar, nosp2d varchar, tglkas timestamp) RETURNS integer AS $$
DECLARE n integer;
BEGIN
  UPDATE sp2d s SET tglvalid = $3::date WHERE s.unitkey = $1 AND s.nosp2d = $2 AND s.tglvalid IS NULL;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
-- The booking of an SP2D deleted (the setting tglsp2d Y): its approval is taken back.
CREATE FUNCTION wspi_hpstglvalid(unitkey varchar, nosp2d varchar) RETURNS integer AS $$
DECLARE n integer;
BEGIN
  UPDATE sp2d s SET tglvalid = NULL WHERE s.unitkey = $1 AND s.nosp2d = $2;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
-- The unit treasurer's cash book (BKU): every entry of the unit, of each kind of proof, with the
-- proof's amount (Afektasi), what was deducted from it (Potongan) and what moved (Dibayar): an SP2D
-- received its charged lines less its deductions and its SPM's taxes; a spending voucher (BPK) its
-- lines; a deposit or return (STS) its slip's lines; a tax entry its taxes; a bank move its lines.
-- Keybend keeps one treasurer's entries (unset: all); Flgtgl 1 keeps the dates Tgl1..Tgl2.
CREATE TYPE bkuskpd_row AS (unitkey varchar, kdunit varchar, nmunit varchar, nobkuskpd varchar, tglbkuskpd date,
  jenis varchar, nobukti varchar, tglbukti date, keybend varchar, uraian varchar, tglvalid date,
  afektasi numeric, potongan numeric, dibayar numeric, penerimaan numeric);
CREATE FUNCTION bkuskpd_rows(unitkey varchar, keybend varchar, tgl1 timestamp, tgl2 timestamp, flgtgl integer)
RETURNS SETOF bkuskpd_row AS $$
  SELECT b.unitkey, d.kdunit, d.nmunit, b.nobkuskpd, b.tglbkuskpd, b.jenis, b.nobukti, b.tglbukti, b.keybend, b.uraian,
    b.tglvalid, b.afektasi, b.potongan, b.afektasi - b.potongan, b.afektasi
  FROM (
    SELECT x.*, 'SP2D'::varchar AS jenis, s.tglsp2d AS tglbukti, t.afektasi,
      t.potongan + coalesce((SELECT sum(p.nilai) FROM spmpjk p WHERE p.unitkey = s.unitkey AND p.nospm = s.nospm), 0) AS potongan
    FROM bkusp2d x LEFT JOIN sp2d s ON s.unitkey = x.unitkey AND s.nosp2d = x.nobukti CROSS JOIN LATERAL sp2d_amounts(x.unitkey, x.nobukti) t
    UNION ALL
    SELECT x.*, 'BPK', p.tglbpk, coalesce((SELECT sum(r.nilai) FROM bpkdetr r WHERE r.unitkey = x.unitkey AND r.nobpk = x.nobukti), 0), 0
    FROM bkubpk x LEFT JOIN bpk p ON p.unitkey = x.unitkey AND p.nobpk = x.nobukti
    UNION ALL
    SELECT x.*, 'STS', s.tglsts, coalesce((SELECT sum(r.nilai) FROM rkmdetd r WHERE r.unitkey = x.unitkey AND r.nosts = x.nobukti), 0), 0
    FROM bkusts x LEFT JOIN sts s ON s.unitkey = x.unitkey AND s.nosts = x.nobukti
    UNION ALL
    SELECT x.*, 'Pajak', p.tglbkpajak, coalesce((SELECT sum(r.nilai) FROM bkpajakdet r WHERE r.unitkey = x.unitkey AND r.nobkpajak = x.nobukti), 0), 0
    FROM bkupajak x LEFT JOIN bkpajak p ON p.unitkey = x.unitkey AND p.nobkpajak = x.nobukti
    UNION ALL
    SELECT x.*, 'Bank', k.tglbuku, coalesce((SELECT sum(r.nilai) FROM bkbankdet r WHERE r.unitkey = x.unitkey AND r.nobuku = x.nobukti), 0), 0
    FROM bkubank x LEFT JOIN bkbank k ON k.unitkey = x.unitkey AND k.nobuku = x.nobukti
    UNION ALL
    SELECT x.*, 'TBP', NULL::date, 0, 0 FROM bkutbp x
    UNION ALL
    SELECT x.*, 'Panjar', NULL::date, 0, 0 FROM bkupanjar x
  ) b LEFT JOIN daftunit d ON d.unitkey = b.unitkey
  WHERE b.unitkey = $1 AND (coalesce($2, '') = '' OR b.keybend = $2)
    AND ($5 <> 1 OR (($3 IS NULL OR b.tglbkuskpd >= $3::date) AND ($4 IS NULL OR b.tglbkuskpd <= $4::date)))
  ORDER BY b.tglbkuskpd, b.nobkuskpd
$$ LANGUAGE sql;
-- The expenditure treasurer's book: every kind of proof but the receipts (TBP).
CREATE FUNCTION viewbkupengeluaran(unitkey varchar, keybend varchar, tgl1 timestamp, tgl2 timestamp, flgtgl integer)
RETURNS SETOF bkuskpd_row AS $$
  SELECT * FROM bkuskpd_rows($1, $2, $3, $4, $5) WHERE jenis <> 'TBP'
$$ LANGUAGE sql;
-- The revenue treasurer's book of receipts and deposits: the receipts (TBP), the deposits (STS)
-- and the returns by SP2D.
CREATE FUNCTION viewbkupenerimaan(unitkey varchar, keybend varchar, tgl1 timestamp, tgl2 timestamp, flgtgl integer)
RETURNS SETOF bkuskpd_row AS $$
  SELECT * FROM bkuskpd_rows($1, $2, $3, $4, $5) WHERE jenis IN ('TBP', 'STS', 'SP2D')
$$ LANGUAGE sql;
-- The journal lists of the unit's cash book, entries with their journal dates: Jur 1 the unit's
-- own journal, every kind of spending proof but the returns; Jur 2 the finance office's journal,
-- the SP2Ds received.
CREATE FUNCTION jurnalbkupengeluaran(unitkey varchar, keybend varchar, tgl1 timestamp, tgl2 timestamp, flgtgl integer, jur integer)
RETURNS SETOF bkuskpd_row AS $$
  SELECT * FROM bkuskpd_rows($1, $2, $3, $4, $5)
  WHERE CASE $6 WHEN 2 THEN jenis = 'SP2D' ELSE jenis NOT IN ('TBP', 'STS') END
$$ LANGUAGE sql;
-- The journal of the returns (STS) of the unit's spending (Jur 1 the unit's, 2 the finance
-- office's, 3 the consolidated journal: the same entries).
CREATE FUNCTION jurpengembalian(unitkey varchar, keybend varchar, tgl1 timestamp, tgl2 timestamp, flgtgl integer, jur integer)
RETURNS SETOF bkuskpd_row AS $$
  SELECT * FROM bkuskpd_rows($1, $2, $3, $4, $5) WHERE jenis = 'STS' AND $6 IN (1, 2, 3)
$$ LANGUAGE sql;
-- The journal lists of the revenue treasurer's book: Jur 1 the receipts and deposits, Jur 2 the
-- returns by SP2D.
CREATE FUNCTION jurnalbkupenerimaan(unitkey varchar, keybend varchar, tgl1 timestamp, tgl2 timestamp, flgtgl integer, jur integer)
RETURNS SETOF bkuskpd_row AS $$
  SELECT * FROM bkuskpd_rows($1, $2, $3, $4, $5)
  WHERE CASE $6 WHEN 2 THEN jenis = 'SP2D' ELSE jenis IN ('TBP', 'STS') END
$$ LANGUAGE sql;
-- The cash a treasurer may move between bank and till: one row of UW (the cash drawn from the
-- bank so far), UP (the cash paid into it so far) and SISA (what is left to move; below zero when
-- the entries exceed it). _33 a withdrawal: the bank holds the SP2Ds received, net, and the cash
-- paid in, less what was drawn. _34 a deposit: the till holds what was drawn less what was paid in.
CREATE FUNCTION bank_moves(unitkey varchar, keybend varchar, OUT uw numeric, OUT up numeric, OUT masuk numeric) AS $$
  SELECT coalesce(sum(l.nilai) FILTER (WHERE b.kdstatus = '33'), 0), coalesce(sum(l.nilai) FILTER (WHERE b.kdstatus = '34'), 0),
    (SELECT coalesce(sum(r.dibayar), 0) FROM bkuskpd_rows($1, $2, NULL, NULL, 0) r WHERE r.jenis = 'SP2D')
  FROM bkbank b JOIN bkbankdet l ON l.unitkey = b.unitkey AND l.nobuku = b.nobuku
  WHERE b.unitkey = $1 AND (coalesce($2, '') = '' OR b.keybend = $2)
$$ LANGUAGE sql;
CREATE FUNCTION validationuanggeser_33(unitkey varchar, keybend varchar) RETURNS TABLE (uw numeric, up numeric, sisa numeric) AS $$
  SELECT m.uw, m.up, m.masuk + m.up - m.uw FROM bank_moves($1, $2) m
$$ LANGUAGE sql;
CREATE FUNCTION validationuanggeser_34(unitkey varchar, keybend varchar) RETURNS TABLE (uw numeric, up numeric, sisa numeric) AS $$
  SELECT m.uw, m.up, m.uw - m.up FROM bank_moves($1, $2) m
$$ LANGUAGE sql;
-- The taxes paid out that an SPM carries: its taxes become, tax by tax, the sum of the taxes of
-- the tax-book entries attached to it (Bkpajakspm). Returns the SPM's tax rows written.
CREATE FUNCTION transferbkpajakkespm(unitkey varchar, nospm varchar) RETURNS integer AS $$
DECLARE n integer;
BEGIN
  DELETE FROM spmpjk p WHERE p.unitkey = $1 AND p.nospm = $2;
  INSERT INTO spmpjk (unitkey, nospm, pjkkey, nilai)
  SELECT $1, $2, l.pjkkey, sum(l.nilai) FROM bkpajakspm s
  JOIN bkpajakdet l ON l.unitkey = s.unitkey AND l.nobkpajak = s.nobkpajak
  WHERE s.unitkey = $1 AND s.nospm = $2 GROUP BY l.pjkkey;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
-- A new non-cash entry of a spending entry takes the accounts of its SP2D: each line charged
-- (nojetra 21) becomes a debit line of its amount. Returns the lines written.
CREATE FUNCTION transferbkrkk(unitkey varchar, nobk varchar, nosp2d varchar) RETURNS integer AS $$
DECLARE n integer;
BEGIN
  INSERT INTO bkrkkdet (unitkey, nobk, mtgkey, kdpers, nilai)
  SELECT $1, $2, l.mtgkey, 'D', sum(l.nilai) FROM (
    SELECT mtgkey, nilai, nojetra FROM sp2ddetr x WHERE x.unitkey = $1 AND x.nosp2d = $3
    UNION ALL SELECT mtgkey, nilai, nojetra FROM sp2ddetrtl x WHERE x.unitkey = $1 AND x.nosp2d = $3
    UNION ALL SELECT mtgkey, nilai, nojetra FROM sp2ddetb x WHERE x.unitkey = $1 AND x.nosp2d = $3) l
  WHERE l.nojetra = '21' GROUP BY l.mtgkey
  ON CONFLICT DO NOTHING;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- Area bku2
-- VALIDATE_BPKREK_DPA: an account of an activity in a voucher against its DPA line in the stage: one
-- row of the DPA's value, what the unit's vouchers have spent on it (spending less corrections), and
-- what remains (negative when passed).
CREATE FUNCTION validate_bpkrek_dpa(unitkey varchar, kdkegunit varchar, kdtahap varchar, mtgkey varchar, nobpk varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskr d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.kdtahap = $3 AND d.mtgkey = $4) a,
       (SELECT coalesce(sum(CASE r.nojetra WHEN '22' THEN -r.nilai ELSE r.nilai END), 0) AS v FROM bpkdetr r
        WHERE r.unitkey = $1 AND r.kdkegunit = $2 AND r.mtgkey = $4) b;
$$ LANGUAGE sql;

-- VALIDATE_BPKREK_SPD: the same against the approved SPDs' lines of the account of the activity.
CREATE FUNCTION validate_bpkrek_spd(unitkey varchar, kdkegunit varchar, kdtahap varchar, mtgkey varchar, nobpk varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skordet d JOIN sko s ON s.idxsko = d.idxsko
        WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $4 AND s.tglvalid IS NOT NULL) a,
       (SELECT coalesce(sum(CASE r.nojetra WHEN '22' THEN -r.nilai ELSE r.nilai END), 0) AS v FROM bpkdetr r
        WHERE r.unitkey = $1 AND r.kdkegunit = $2 AND r.mtgkey = $4) b;
$$ LANGUAGE sql;

-- VALIDATE_BPK_REK_DPA, VALIDATE_BPK_REK_SPD: an account of indirect spending in a voucher against
-- its DPA line (daskrtl) or the approved SPDs' lines (skortldet).
CREATE FUNCTION validate_bpk_rek_dpa(unitkey varchar, kdtahap varchar, mtgkey varchar, nobpk varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM daskrtl d WHERE d.unitkey = $1 AND d.kdtahap = $2 AND d.mtgkey = $3) a,
       (SELECT coalesce(sum(CASE r.nojetra WHEN '22' THEN -r.nilai ELSE r.nilai END), 0) AS v FROM bpkdetrtl r
        WHERE r.unitkey = $1 AND r.mtgkey = $3) b;
$$ LANGUAGE sql;
CREATE FUNCTION validate_bpk_rek_spd(unitkey varchar, kdtahap varchar, mtgkey varchar, nobpk varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skortldet d JOIN sko s ON s.idxsko = d.idxsko
        WHERE d.unitkey = $1 AND d.mtgkey = $3 AND s.tglvalid IS NOT NULL) a,
       (SELECT coalesce(sum(CASE r.nojetra WHEN '22' THEN -r.nilai ELSE r.nilai END), 0) AS v FROM bpkdetrtl r
        WHERE r.unitkey = $1 AND r.mtgkey = $3) b;
$$ LANGUAGE sql;

-- What a treasurer's vouchers have spent, by how they were paid (1 cash, 2 bank, 3 an advance), all
-- lines (activity, indirect, financing) less corrections; p_kdkegunit limits it to an activity.
CREATE FUNCTION bpk_spent(p_keybend varchar, p_cara integer, p_kdkegunit varchar)
RETURNS numeric AS $$
  SELECT coalesce(sum(CASE l.nojetra WHEN '22' THEN -l.nilai ELSE l.nilai END), 0)
  FROM bpk b
  JOIN (SELECT unitkey, nobpk, kdkegunit, nojetra, nilai FROM bpkdetr
        UNION ALL SELECT unitkey, nobpk, kdkegunit, nojetra, nilai FROM bpkdetrtl
        UNION ALL SELECT unitkey, nobpk, '', nojetra, nilai FROM bpkdetb) l ON l.unitkey = b.unitkey AND l.nobpk = b.nobpk
  WHERE b.keybend = p_keybend
    AND CASE p_cara WHEN 1 THEN b.sttunai WHEN 2 THEN b.stbank ELSE b.stpanjar END
    AND (p_kdkegunit IS NULL OR l.kdkegunit = p_kdkegunit);
$$ LANGUAGE sql;

-- The advances (panjar) a treasurer paid out (31) less those returned (32): by cash or bank
-- (p_cara 1, 2), or those of one activity (p_kdkegunit).
CREATE FUNCTION bpk_panjar(p_keybend varchar, p_cara integer, p_kdkegunit varchar)
RETURNS numeric AS $$
  SELECT coalesce(sum(CASE p.kdstatus WHEN '32' THEN -d.nilai ELSE d.nilai END), 0)
  FROM panjar p JOIN panjardet d ON d.unitkey = p.unitkey AND d.nopanjar = p.nopanjar
  WHERE p.keybend = p_keybend
    AND (p_cara IS NULL OR CASE p_cara WHEN 1 THEN p.sttunai ELSE p.stbank END)
    AND (p_kdkegunit IS NULL OR d.kdkegunit = p_kdkegunit);
$$ LANGUAGE sql;

-- VALIDATE_BPKBANK, VALIDATE_BPKTUNAI: a treasurer's bank (bend.saldobend) or cash (bend.saldobendt)
-- in hand against what the vouchers paid that way and the advances paid out that way have taken from
-- it: one row of what was in hand, what was spent, and what remains.
CREATE FUNCTION validate_bpkbank(unitkey varchar, kdkegunit varchar, mtgkey varchar, nobpk varchar, keybend varchar, kdtahap varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT s.v, u.v, s.v - u.v
  FROM (SELECT coalesce((SELECT b.saldobend FROM bend b WHERE b.keybend = $5), 0) AS v) s,
       (SELECT bpk_spent($5, 2, NULL) + bpk_panjar($5, 2, NULL) AS v) u;
$$ LANGUAGE sql;
CREATE FUNCTION validate_bpktunai(unitkey varchar, kdkegunit varchar, mtgkey varchar, nobpk varchar, keybend varchar, kdtahap varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT s.v, u.v, s.v - u.v
  FROM (SELECT coalesce((SELECT b.saldobendt FROM bend b WHERE b.keybend = $5), 0) AS v) s,
       (SELECT bpk_spent($5, 1, NULL) + bpk_panjar($5, 1, NULL) AS v) u;
$$ LANGUAGE sql;

-- VALIDATE_BPKPANJAR: the advances given for the activity against the advance-paid vouchers of it.
CREATE FUNCTION validate_bpkpanjar(unitkey varchar, kdkegunit varchar, mtgkey varchar, nobpk varchar, keybend varchar, kdtahap varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, u.v, a.v - u.v
  FROM (SELECT bpk_panjar($5, NULL, $2) AS v) a, (SELECT bpk_spent($5, 3, $2) AS v) u;
$$ LANGUAGE sql;

-- VALIDATE_BPK_BANK, VALIDATE_BPK_TUNAI: the same checks of the bank and cash in hand, as the
-- indirect-spending lines call them.
CREATE FUNCTION validate_bpk_bank(unitkey varchar, mtgkey varchar, nobpk varchar, keybend varchar, kdtahap varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT * FROM validate_bpkbank($1, NULL, $2, $3, $4, $5);
$$ LANGUAGE sql;
CREATE FUNCTION validate_bpk_tunai(unitkey varchar, mtgkey varchar, nobpk varchar, keybend varchar, kdtahap varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT * FROM validate_bpktunai($1, NULL, $2, $3, $4, $5);
$$ LANGUAGE sql;

-- VALIDATE_BPK_KOREKSI: a correction takes spending back: what the unit's vouchers spent on the
-- account of the activity (21) against the corrections of it (22), and what may still be taken back.
CREATE FUNCTION validate_bpk_koreksi(unitkey varchar, kdkegunit varchar, mtgkey varchar, nobpk varchar, keybend varchar, kdtahap varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, k.v, a.v - k.v
  FROM (SELECT coalesce(sum(r.nilai), 0) AS v FROM bpkdetr r WHERE r.unitkey = $1 AND r.kdkegunit = $2 AND r.mtgkey = $3 AND r.nojetra = '21') a,
       (SELECT coalesce(sum(r.nilai), 0) AS v FROM bpkdetr r WHERE r.unitkey = $1 AND r.kdkegunit = $2 AND r.mtgkey = $3 AND r.nojetra = '22') k;
$$ LANGUAGE sql;

-- TransferBA_BPK: a voucher made from handover minutes takes the minutes' account lines, for the
-- minutes' activity, as its spending lines, and the minutes' activity.
CREATE FUNCTION transferba_bpk(kdtahap varchar, noba varchar, nobpk varchar, unitkey varchar)
RETURNS integer AS $$
DECLARE n integer;
BEGIN
  IF NOT EXISTS (SELECT 1 FROM berita b WHERE b.unitkey = $4 AND b.noba = $2) THEN
    RAISE EXCEPTION 'Berita acara % tidak ada!', $2;
  END IF;
  UPDATE bpk SET kdkegunit = coalesce(b.kdkegunit, bpk.kdkegunit), noba = b.noba
  FROM berita b WHERE b.unitkey = $4 AND b.noba = $2 AND bpk.unitkey = $4 AND bpk.nobpk = $3;
  DELETE FROM bpkdetr r WHERE r.unitkey = $4 AND r.nobpk = $3 AND r.nojetra = '21';
  INSERT INTO bpkdetr (unitkey, nobpk, kdkegunit, mtgkey, nojetra, nilai)
  SELECT $4, $3, coalesce(b.kdkegunit, ''), d.mtgkey, '21', d.nilai
  FROM beritadetr d JOIN berita b ON b.unitkey = d.unitkey AND b.noba = d.noba
  WHERE d.unitkey = $4 AND d.noba = $2;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- TransferBPKkeSPJ: the SPJ's lines are made anew from the vouchers carried into it (bpkspj): the
-- sum of each account of an activity, of indirect spending, spending (21) less corrections (22).
CREATE FUNCTION transferbpkkespj(unitkey varchar, nospj varchar)
RETURNS integer AS $$
DECLARE n integer; m integer;
BEGIN
  DELETE FROM spjdetr d WHERE d.unitkey = $1 AND d.nospj = $2;
  DELETE FROM spjdetrtl d WHERE d.unitkey = $1 AND d.nospj = $2;
  INSERT INTO spjdetr (unitkey, nospj, kdkegunit, mtgkey, nojetra, nilai)
  SELECT $1, $2, r.kdkegunit, r.mtgkey, '21', sum(CASE r.nojetra WHEN '22' THEN -r.nilai ELSE r.nilai END)
  FROM bpkspj s JOIN bpkdetr r ON r.unitkey = s.unitkey AND r.nobpk = s.nobpk
  WHERE s.unitkey = $1 AND s.nospj = $2
  GROUP BY r.kdkegunit, r.mtgkey;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO spjdetrtl (unitkey, nospj, mtgkey, nojetra, nilai)
  SELECT $1, $2, r.mtgkey, '21', sum(CASE r.nojetra WHEN '22' THEN -r.nilai ELSE r.nilai END)
  FROM bpkspj s JOIN bpkdetrtl r ON r.unitkey = s.unitkey AND r.nobpk = s.nobpk
  WHERE s.unitkey = $1 AND s.nospj = $2
  GROUP BY r.mtgkey;
  GET DIAGNOSTICS m = ROW_COUNT;
  RETURN n + m;
END;
$$ LANGUAGE plpgsql;

-- ViewBpk, ViewBpkkoreksi: the vouchers of a unit's activity (kind 2), of a treasurer when one is
-- given, as BpkrControl and BpkkoreksiControl list them: the spending vouchers are those without
-- correction lines (22), the corrections those with them.
CREATE TYPE bpk_row AS (unitkey varchar, kdunit varchar, nmunit varchar, nobpk varchar, kdstatus varchar,
  lblstatus varchar, keybend varchar, nip varchar, nama varchar, kdkegunit varchar, nukeg varchar, nmkegunit varchar,
  idxkode integer, kdtahap varchar, tglbpk date, penerima varchar, uraibpk varchar, tglvalid date,
  sttunai boolean, stbank boolean, stpanjar boolean, noba varchar, nosp2d varchar, nilai numeric);
CREATE FUNCTION bpk_rows(p_unitkey varchar, p_kdkegunit varchar, p_keybend varchar, p_idxkode integer, p_koreksi boolean)
RETURNS SETOF bpk_row AS $$
  SELECT b.unitkey, u.kdunit, u.nmunit, b.nobpk, b.kdstatus, t.lblstatus, b.keybend, e.nip, p.nama,
    b.kdkegunit, k.nukeg, k.nmkegunit, b.idxkode, b.kdtahap, b.tglbpk, b.penerima, b.uraibpk, b.tglvalid,
    b.sttunai, b.stbank, b.stpanjar, b.noba, s.nosp2d,
    (SELECT coalesce(sum(r.nilai), 0) FROM bpkdetr r WHERE r.unitkey = b.unitkey AND r.nobpk = b.nobpk)
  FROM bpk b
  LEFT JOIN daftunit u ON u.unitkey = b.unitkey
  LEFT JOIN stattrs t ON t.kdstatus = b.kdstatus
  LEFT JOIN bend e ON e.keybend = b.keybend
  LEFT JOIN pegawai p ON p.nip = e.nip
  LEFT JOIN LATERAL (SELECT g.* FROM kegunit g WHERE g.kdkegunit = b.kdkegunit ORDER BY g.unitkey = b.unitkey DESC, g.kdtahap DESC LIMIT 1) k ON true
  LEFT JOIN sp2dbpk s ON s.unitkey = b.unitkey AND s.nobpk = b.nobpk
  WHERE b.unitkey = p_unitkey AND b.idxkode = p_idxkode
    AND b.kdkegunit = coalesce(nullif(p_kdkegunit, ''), b.kdkegunit)
    AND coalesce(b.keybend, '') = coalesce(nullif(p_keybend, ''), coalesce(b.keybend, ''))
    AND EXISTS (SELECT 1 FROM bpkdetr r WHERE r.unitkey = b.unitkey AND r.nobpk = b.nobpk AND r.nojetra = '22') = p_koreksi
  ORDER BY b.tglbpk, b.nobpk;
$$ LANGUAGE sql;
CREATE FUNCTION viewbpk(unitkey varchar, kdkegunit varchar, keybend varchar, idxkode integer)
RETURNS SETOF bpk_row AS $$ SELECT * FROM bpk_rows($1, $2, $3, $4, false); $$ LANGUAGE sql;
CREATE FUNCTION viewbpkkoreksi(unitkey varchar, kdkegunit varchar, keybend varchar, idxkode integer)
RETURNS SETOF bpk_row AS $$ SELECT * FROM bpk_rows($1, $2, $3, $4, true); $$ LANGUAGE sql;

-- Val_bpkrbu: a voucher's spending line of an account of an activity against what the capitalisation
-- records have put on asset accounts from it: the line, the sum put, and what remains.
CREATE FUNCTION val_bpkrbu(unitkey varchar, mtgkey varchar, kdkegunit varchar, nobpk varchar)
RETURNS TABLE (nilai numeric, nilaibu numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(r.nilai), 0) AS v FROM bpkdetr r WHERE r.unitkey = $1 AND r.mtgkey = $2 AND r.kdkegunit = $3 AND r.nobpk = $4 AND r.nojetra = '21') a,
       (SELECT coalesce(sum(u.nilai), 0) AS v FROM bu u WHERE u.unitkey = $1 AND u.mtgkey = $2 AND u.kdkegunit = $3 AND u.nobpk = $4) b;
$$ LANGUAGE sql;

-- VALIDATIONSKPSTS: the assessments (SKP) that a deposit pays in: their value, what the other
-- deposits of them have paid in, and what remains to be paid.
CREATE FUNCTION validationskpsts(unitkey varchar, nosts varchar)
RETURNS TABLE (nilaiskp numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skpsts s JOIN skpdet d ON d.unitkey = s.unitkey AND d.noskp = s.noskp
        WHERE s.unitkey = $1 AND s.nosts = $2) a,
       (SELECT coalesce(sum(r.nilai), 0) AS v FROM rkmdetd r
        WHERE r.unitkey = $1 AND r.nosts <> $2 AND r.nosts IN (SELECT o.nosts FROM skpsts o WHERE o.unitkey = $1
          AND o.noskp IN (SELECT s.noskp FROM skpsts s WHERE s.unitkey = $1 AND s.nosts = $2))) b;
$$ LANGUAGE sql;

-- VALIDATIONSTS_TU: an account of an activity returned on a deposit against what the SP2Ds paid on it:
-- what they paid, what the vouchers spent and the deposits returned of it, and what remains.
CREATE FUNCTION validationsts_tu(unitkey varchar, nosts varchar, kdkegunit varchar, mtgkey varchar)
RETURNS TABLE (nilai numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, b.v, a.v - b.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM sp2ddetr d WHERE d.unitkey = $1 AND d.kdkegunit = $3 AND d.mtgkey = $4) a,
       (SELECT (SELECT coalesce(sum(CASE r.nojetra WHEN '22' THEN -r.nilai ELSE r.nilai END), 0) FROM bpkdetr r
                WHERE r.unitkey = $1 AND r.kdkegunit = $3 AND r.mtgkey = $4)
             + (SELECT coalesce(sum(k.nilai), 0) FROM rkmdetr k WHERE k.unitkey = $1 AND k.kdkegunit = $3 AND k.mtgkey = $4) AS v) b;
$$ LANGUAGE sql;

-- VALIDATIONSTS_UP: the advance (UP) a treasurer returns on deposits against the bank and cash in
-- hand: what was in hand, what the deposits return, and what remains after the vouchers.
CREATE FUNCTION validationsts_up(unitkey varchar, keybend1 varchar)
RETURNS TABLE (nilai numeric, kembali numeric, sisa numeric) AS $$
  SELECT s.v, k.v, s.v - k.v - bpk_spent($2, 1, NULL) - bpk_spent($2, 2, NULL)
  FROM (SELECT coalesce((SELECT b.saldobend + b.saldobendt FROM bend b WHERE b.keybend = $2), 0) AS v) s,
       (SELECT coalesce(sum(r.nilai), 0) AS v FROM rkmdetb r JOIN sts t ON t.unitkey = r.unitkey AND t.nosts = r.nosts
        WHERE t.unitkey = $1 AND t.keybend = $2) k;
$$ LANGUAGE sql;

-- TransferAset: an asset-transfer voucher (kind 90) takes as its lines the assets handed over to its
-- unit (realisasi_inv, kodeinv 1) and ratified up to the voucher's date: debit the asset's
-- balance-sheet account, credit the spending account that bought it. Returns the number of lines.
CREATE FUNCTION transferaset(unitkey varchar, nobm varchar, tglbm timestamp) RETURNS integer AS $$
DECLARE u varchar := unitkey; b varchar := nobm; t date := tglbm::date; n integer; k integer;
BEGIN
  DELETE FROM rbmdetn l WHERE l.unitkey = u AND l.nobm = b;
  DELETE FROM rbmdetr l WHERE l.unitkey = u AND l.nobm = b;
  INSERT INTO rbmdetn (unitkey, nobm, mtgkey, kdpers, nilai)
    SELECT u, b, m.mtgkey, 'D', sum(r.nilai) FROM realisasi_inv r JOIN matangnrc m ON m.kdper = r.kdperbrg
    WHERE r.unitkey = u AND r.kodeinv = 1 AND r.tglvalid <= t GROUP BY m.mtgkey;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO rbmdetr (unitkey, nobm, kdkegunit, mtgkey, kdpers, nilai)
    SELECT u, b, '', r.mtgkey, 'K', sum(r.nilai) FROM realisasi_inv r JOIN matangnrc m ON m.kdper = r.kdperbrg
    WHERE r.unitkey = u AND r.kodeinv = 1 AND r.tglvalid <= t GROUP BY r.mtgkey;
  GET DIAGNOSTICS k = ROW_COUNT;
  RETURN n + k;
END;
$$ LANGUAGE plpgsql;

-- Area revenue
-- A deposit's revenue lines (rkmdetd) made anew from what it takes: the revenue lines of its
-- receipts (tbpsts, tbpdetd) and the lines of its assessments (skpsts, skpdet), one line an
-- account with the sum of their amounts. Returns the number of lines.
CREATE FUNCTION revenue_stslines(p_unitkey varchar, p_nosts varchar) RETURNS integer AS $$
DECLARE n integer;
BEGIN
  DELETE FROM rkmdetd x WHERE x.unitkey = p_unitkey AND x.nosts = p_nosts AND x.nojetra = '11';
  INSERT INTO rkmdetd (unitkey, nosts, mtgkey, nojetra, nilai)
  SELECT p_unitkey, p_nosts, l.mtgkey, '11', sum(l.nilai) FROM (
    SELECT d.mtgkey, d.nilai FROM tbpsts s JOIN tbpdetd d ON d.unitkey = s.unitkey AND d.notbp = s.notbp
    WHERE s.unitkey = p_unitkey AND s.nosts = p_nosts
    UNION ALL
    SELECT d.mtgkey, d.nilai FROM skpsts s JOIN skpdet d ON d.unitkey = s.unitkey AND d.noskp = s.noskp
    WHERE s.unitkey = p_unitkey AND s.nosts = p_nosts) l
  GROUP BY l.mtgkey;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;
-- TransferTBPkeSTS: after a receipt is added to or taken from a deposit, the deposit's lines are
-- made anew from its receipts (and assessments).
CREATE FUNCTION transfertbpkests(unitkey varchar, nosts varchar) RETURNS integer AS $$
  SELECT revenue_stslines($1, $2);
$$ LANGUAGE sql;
-- TransferSKPkeSTS: the same after an assessment is added to or taken from a deposit.
CREATE FUNCTION transferskpkests(unitkey varchar, nosts varchar) RETURNS integer AS $$
  SELECT revenue_stslines($1, $2);
$$ LANGUAGE sql;
-- VALIDATIONSKP: an assessment's total (its lines), what the receipts other than the one given
-- have realised of it (their revenue lines), and what remains.
CREATE FUNCTION validationskp(unitkey varchar, noskp varchar, notbp varchar)
RETURNS TABLE (nilaiskp numeric, realisasi numeric, sisa numeric) AS $$
  SELECT a.v, r.v, a.v - r.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM skpdet d WHERE d.unitkey = $1 AND d.noskp = $2) a,
       (SELECT coalesce(sum(d.nilai), 0) AS v FROM skptbp x JOIN tbpdetd d ON d.unitkey = x.unitkey AND d.notbp = x.notbp
        WHERE x.unitkey = $1 AND x.noskp = $2 AND x.notbp <> coalesce($3, '')) r;
$$ LANGUAGE sql;
-- A treasurer's cash of one kind (bank: the transfers 37, 39, 51, 53, 54, 56; cash in hand: 38,
-- 52, 55) that it may pass on: what it has passed (the transfer lines of its receipts), its cash
-- (its opening balance, with what others passed to it, less the cash advance it returned by a
-- deposit, STS UP, kind 13), and what remains.
CREATE FUNCTION revenue_limpah(p_unitkey varchar, p_keybend varchar, p_kinds varchar[], p_bank boolean)
RETURNS TABLE (limpah numeric, kasbp numeric, sisa numeric) AS $$
  SELECT o.v, k.v, k.v - o.v
  FROM (SELECT coalesce(sum(d.nilai), 0) AS v FROM tbpdett d JOIN tbp t ON t.unitkey = d.unitkey AND t.notbp = d.notbp
        WHERE t.unitkey = p_unitkey AND t.keybend = p_keybend AND t.kdstatus = ANY (p_kinds)) o,
       (SELECT coalesce((SELECT CASE WHEN p_bank THEN b.saldobend ELSE b.saldobendt END FROM bend b WHERE b.keybend = p_keybend), 0)
             + coalesce((SELECT sum(d.nilai) FROM tbpdett d JOIN tbp t ON t.unitkey = d.unitkey AND t.notbp = d.notbp
                         WHERE d.keybend = p_keybend AND t.kdstatus = ANY (p_kinds)), 0)
             - CASE WHEN p_bank THEN coalesce((SELECT sum(r.nilai) FROM sts s JOIN rkmdetb r ON r.unitkey = s.unitkey AND r.nosts = s.nosts
                         WHERE s.keybend = p_keybend AND s.kdstatus = '13'), 0) ELSE 0 END AS v) k;
$$ LANGUAGE sql;
-- ValidateLIMPAHUP: the bank cash that a receipt's treasurer may pass on (passed, cash, remaining).
CREATE FUNCTION validatelimpahup(unitkey varchar, keybend varchar, notbp varchar)
RETURNS TABLE (limpah numeric, kasbp numeric, sisa numeric) AS $$
  SELECT * FROM revenue_limpah($1, $2, ARRAY['37', '39', '51', '53', '54', '56']::varchar[], true);
$$ LANGUAGE sql;
-- ValidateLIMPAHUPT: the same for cash in hand.
CREATE FUNCTION validatelimpahupt(unitkey varchar, keybend varchar, notbp varchar)
RETURNS TABLE (limpah numeric, kasbp numeric, sisa numeric) AS $$
  SELECT * FROM revenue_limpah($1, $2, ARRAY['38', '52', '55']::varchar[], false);
$$ LANGUAGE sql;
-- Area acct1

-- The lines of a memorial voucher (bktmem) on the revenue, spending and balance-sheet accounts,
-- each with its debit and credit: what TransferJurang and TransferJoto return.
CREATE FUNCTION acct_rbmlines(p_unitkey varchar, p_nobm varchar)
RETURNS TABLE (kdper varchar, nmper varchar, debet numeric, kredit numeric) AS $$
  SELECT x.kdper, x.nmper, CASE WHEN x.kdpers = 'D' THEN x.nilai ELSE 0 END, CASE WHEN x.kdpers = 'K' THEN x.nilai ELSE 0 END
  FROM (SELECT m.kdper, m.nmper, l.kdpers, l.nilai FROM rbmdetd l JOIN matangd m ON m.mtgkey = l.mtgkey WHERE l.unitkey = $1 AND l.nobm = $2
        UNION ALL
        SELECT m.kdper, m.nmper, l.kdpers, sum(l.nilai) FROM rbmdetr l JOIN matangr m ON m.mtgkey = l.mtgkey WHERE l.unitkey = $1 AND l.nobm = $2 GROUP BY m.kdper, m.nmper, l.kdpers
        UNION ALL
        SELECT m.kdper, m.nmper, l.kdpers, l.nilai FROM rbmdetn l JOIN matangnrc m ON m.mtgkey = l.mtgkey WHERE l.unitkey = $1 AND l.nobm = $2) x
  ORDER BY x.kdpers, x.kdper;
$$ LANGUAGE sql;

-- The budget journal (JanggaranControl, Jpenutup1Control after the insert): the memorial's lines
-- are made anew from the unit's DPA of the stage: each revenue account (daskd) debited with its
-- estimate, each spending account (daskr, per activity) credited with its appropriation, and the
-- difference, the estimated surplus or deficit, on the SiLPA account (pemda data_silpa). Returns
-- the lines made.
CREATE FUNCTION transferjurang(unitkey varchar, nobm varchar, kdtahap varchar)
RETURNS TABLE (kdper varchar, nmper varchar, debet numeric, kredit numeric) AS $$
DECLARE
  u varchar := unitkey; b varchar := nobm; t varchar := kdtahap;
  v_silpa varchar; v_selisih numeric;
BEGIN
  IF NOT EXISTS (SELECT 1 FROM bktmem m WHERE m.unitkey = u AND m.nobm = b) THEN
    RAISE EXCEPTION 'Bukti memorial % tidak ada!', b;
  END IF;
  DELETE FROM rbmdetd l WHERE l.unitkey = u AND l.nobm = b;
  DELETE FROM rbmdetr l WHERE l.unitkey = u AND l.nobm = b;
  DELETE FROM rbmdetn l WHERE l.unitkey = u AND l.nobm = b;
  INSERT INTO rbmdetd (unitkey, nobm, mtgkey, kdpers, nilai)
    SELECT u, b, d.mtgkey, 'D', sum(d.nilai) FROM daskd d WHERE d.unitkey = u AND d.kdtahap = t GROUP BY d.mtgkey HAVING sum(d.nilai) <> 0;
  INSERT INTO rbmdetr (unitkey, nobm, kdkegunit, mtgkey, kdpers, nilai)
    SELECT u, b, r.kdkegunit, r.mtgkey, 'K', sum(r.nilai) FROM daskr r WHERE r.unitkey = u AND r.kdtahap = t GROUP BY r.kdkegunit, r.mtgkey HAVING sum(r.nilai) <> 0;
  IF NOT EXISTS (SELECT 1 FROM rbmdetd l WHERE l.unitkey = u AND l.nobm = b)
     AND NOT EXISTS (SELECT 1 FROM rbmdetr l WHERE l.unitkey = u AND l.nobm = b) THEN
    RAISE EXCEPTION 'DPA unit ini belum ada, jurnal anggaran tidak dibuat!';
  END IF;
  SELECT coalesce((SELECT sum(l.nilai) FROM rbmdetd l WHERE l.unitkey = u AND l.nobm = b), 0)
       - coalesce((SELECT sum(l.nilai) FROM rbmdetr l WHERE l.unitkey = u AND l.nobm = b), 0) INTO v_selisih;
  IF v_selisih <> 0 THEN
    SELECT nullif(trim(p.configval), '') INTO v_silpa FROM pemda p WHERE p.configid = 'data_silpa';
    IF v_silpa IS NULL THEN
      RAISE EXCEPTION 'Rekening SiLPA belum diisi!';
    END IF;
    INSERT INTO rbmdetn (unitkey, nobm, mtgkey, kdpers, nilai)
      VALUES (u, b, v_silpa, CASE WHEN v_selisih > 0 THEN 'K' ELSE 'D' END, abs(v_selisih));
  END IF;
  RETURN QUERY SELECT * FROM acct_rbmlines(u, b);
END;
$$ LANGUAGE plpgsql;

-- The closing entries (JpenutupControl after the insert): the memorial's lines are made anew
-- from the balances, up to its date, of the unit's other memorials: each revenue and spending
-- account (per activity) that the budget journal and the other journals left open (debit less
-- credit) is closed by a line of that balance on its other side, and the net goes to the SiLPA
-- account (pemda data_silpa). Returns the lines made.
CREATE FUNCTION transferjoto(unitkey varchar, nobm varchar, tglbm timestamp)
RETURNS TABLE (kdper varchar, nmper varchar, debet numeric, kredit numeric) AS $$
DECLARE
  u varchar := unitkey; b varchar := nobm; tgl date := tglbm::date;
  v_silpa varchar; v_selisih numeric;
BEGIN
  IF NOT EXISTS (SELECT 1 FROM bktmem m WHERE m.unitkey = u AND m.nobm = b) THEN
    RAISE EXCEPTION 'Bukti memorial % tidak ada!', b;
  END IF;
  DELETE FROM rbmdetd l WHERE l.unitkey = u AND l.nobm = b;
  DELETE FROM rbmdetr l WHERE l.unitkey = u AND l.nobm = b;
  DELETE FROM rbmdetn l WHERE l.unitkey = u AND l.nobm = b;
  INSERT INTO rbmdetd (unitkey, nobm, mtgkey, kdpers, nilai)
    SELECT u, b, s.mtgkey, CASE WHEN s.saldo > 0 THEN 'K' ELSE 'D' END, abs(s.saldo)
    FROM (SELECT l.mtgkey, sum(CASE WHEN l.kdpers = 'D' THEN l.nilai ELSE -l.nilai END) AS saldo
          FROM rbmdetd l JOIN bktmem m ON m.unitkey = l.unitkey AND m.nobm = l.nobm
          WHERE l.unitkey = u AND l.nobm <> b AND m.tglbm <= tgl GROUP BY l.mtgkey) s
    WHERE s.saldo <> 0;
  INSERT INTO rbmdetr (unitkey, nobm, kdkegunit, mtgkey, kdpers, nilai)
    SELECT u, b, s.kdkegunit, s.mtgkey, CASE WHEN s.saldo > 0 THEN 'K' ELSE 'D' END, abs(s.saldo)
    FROM (SELECT l.kdkegunit, l.mtgkey, sum(CASE WHEN l.kdpers = 'D' THEN l.nilai ELSE -l.nilai END) AS saldo
          FROM rbmdetr l JOIN bktmem m ON m.unitkey = l.unitkey AND m.nobm = l.nobm
          WHERE l.unitkey = u AND l.nobm <> b AND m.tglbm <= tgl GROUP BY l.kdkegunit, l.mtgkey) s
    WHERE s.saldo <> 0;
  IF NOT EXISTS (SELECT 1 FROM rbmdetd l WHERE l.unitkey = u AND l.nobm = b)
     AND NOT EXISTS (SELECT 1 FROM rbmdetr l WHERE l.unitkey = u AND l.nobm = b) THEN
    RAISE EXCEPTION 'Tidak ada saldo yang ditutup!';
  END IF;
  SELECT coalesce((SELECT sum(CASE WHEN l.kdpers = 'D' THEN l.nilai ELSE -l.nilai END) FROM rbmdetd l WHERE l.unitkey = u AND l.nobm = b), 0)
       + coalesce((SELECT sum(CASE WHEN l.kdpers = 'D' THEN l.nilai ELSE -l.nilai END) FROM rbmdetr l WHERE l.unitkey = u AND l.nobm = b), 0) INTO v_selisih;
  IF v_selisih <> 0 THEN
    SELECT nullif(trim(p.configval), '') INTO v_silpa FROM pemda p WHERE p.configid = 'data_silpa';
    IF v_silpa IS NULL THEN
      RAISE EXCEPTION 'Rekening SiLPA belum diisi!';
    END IF;
    INSERT INTO rbmdetn (unitkey, nobm, mtgkey, kdpers, nilai)
      VALUES (u, b, v_silpa, CASE WHEN v_selisih > 0 THEN 'K' ELSE 'D' END, abs(v_selisih));
  END IF;
  RETURN QUERY SELECT * FROM acct_rbmlines(u, b);
END;
$$ LANGUAGE plpgsql;

-- The prognosis run of TglpostingControl: for the unit and the month bln, each revenue and
-- spending account of its DPA or of its validated memorials gets what those memorials realised up
-- to the month's end (revenue credited, spending debited) and its prognosis for the year,
-- realised * 12 / bln; the unit's earlier figures of that month are replaced. Returns the number
-- of accounts. Without a month (bln NULL) the unit's figures are cleared.
CREATE FUNCTION wsp_jurnalprognosisakbr6(bln integer, unitkey varchar)
RETURNS integer AS $$
DECLARE
  u varchar := unitkey; n integer;
BEGIN
  IF bln IS NULL THEN
    DELETE FROM jurnalprognosis p WHERE p.unitkey = u;
    RETURN 0;
  END IF;
  IF bln < 1 OR bln > 12 THEN
    RAISE EXCEPTION 'Bulan % tidak sah!', bln;
  END IF;
  DELETE FROM jurnalprognosis p WHERE p.unitkey = u AND p.kd_bulan = bln;
  INSERT INTO jurnalprognosis (unitkey, kd_bulan, mtgkey, realisasi, prognosis)
    SELECT u, bln, a.mtgkey, a.nilai, round(a.nilai * 12 / bln, 2)
    FROM (SELECT d.mtgkey, coalesce((SELECT sum(l.nilai) FROM rbmdetd l JOIN bktmem m ON m.unitkey = l.unitkey AND m.nobm = l.nobm
                 WHERE l.unitkey = u AND l.mtgkey = d.mtgkey AND l.kdpers = 'K' AND m.validbm IS NOT NULL
                   AND extract(month FROM m.tglbm) <= bln), 0) AS nilai
          FROM (SELECT x.mtgkey FROM daskd x WHERE x.unitkey = u UNION SELECT l.mtgkey FROM rbmdetd l WHERE l.unitkey = u) d
          UNION ALL
          SELECT r.mtgkey, coalesce((SELECT sum(l.nilai) FROM rbmdetr l JOIN bktmem m ON m.unitkey = l.unitkey AND m.nobm = l.nobm
                 WHERE l.unitkey = u AND l.mtgkey = r.mtgkey AND l.kdpers = 'D' AND m.validbm IS NOT NULL
                   AND extract(month FROM m.tglbm) <= bln), 0)
          FROM (SELECT x.mtgkey FROM daskr x WHERE x.unitkey = u UNION SELECT l.mtgkey FROM rbmdetr l WHERE l.unitkey = u) r) a;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- Area acct2
-- Balances are computed from the validated journal vouchers (bktmem with a validation date) and
-- their lines (rbmdetn, rbmdetd, rbmdetr, rbmdetb), each on the side Kdpers, D or K.

-- acct_saldoakhir: a unit's closing balance of each balance-sheet account at a date: the opening
-- balance (saldoawal) as a signed debit, plus the debits and less the credits of the validated
-- journal lines dated up to that date; shown on the side where it stands. Saldoakhir's list.
CREATE FUNCTION acct_saldoakhir(p_unitkey varchar, p_tgl timestamp)
RETURNS TABLE (unitkey varchar, mtgkey varchar, kdper varchar, nmper varchar, type varchar, kdpers varchar, soakhir numeric, soawal numeric) AS $$
  WITH moves AS (
    SELECT s.mtgkey, CASE WHEN s.kdpers = 'K' THEN -s.soawal ELSE s.soawal END AS awal, 0::numeric AS mutasi
      FROM saldoawal s WHERE s.unitkey = p_unitkey
    UNION ALL
    SELECT l.mtgkey, 0, CASE WHEN l.kdpers = 'K' THEN -l.nilai ELSE l.nilai END
      FROM rbmdetn l JOIN bktmem b ON b.unitkey = l.unitkey AND b.nobm = l.nobm
     WHERE l.unitkey = p_unitkey AND b.validbm IS NOT NULL AND b.tglbm <= coalesce(p_tgl, b.tglbm)
  ), net AS (SELECT mv.mtgkey, sum(mv.awal) AS awal, sum(mv.awal + mv.mutasi) AS akhir FROM moves mv GROUP BY mv.mtgkey)
  SELECT p_unitkey, n.mtgkey, m.kdper, m.nmper, m.type,
         (CASE WHEN n.akhir < 0 THEN 'K' ELSE 'D' END)::varchar, abs(n.akhir), abs(n.awal)
    FROM net n JOIN matangnrc m ON m.mtgkey = n.mtgkey;
$$ LANGUAGE sql;

-- acct_realisasi: the realisation of a unit's accounts of one kind (d revenue, r direct and rtl
-- indirect expenditure, b financing) from the validated journals up to the end of a month: revenue
-- and financing receipts (6.1) on the credit side, expenditure and financing payments on the debit.
CREATE FUNCTION acct_realisasi(p_jenis varchar, p_unitkey varchar, p_bulan integer)
RETURNS TABLE (unitkey varchar, mtgkey varchar, kdkegunit varchar, bulan integer, nilai numeric) AS $$
  SELECT l.unitkey, l.mtgkey, l.kdkegunit, extract(month FROM b.tglbm)::integer,
         sum(CASE WHEN l.kdpers = 'K' THEN l.nilai ELSE -l.nilai END
             * CASE WHEN p_jenis = 'd' OR (p_jenis = 'b' AND m.kdper LIKE '6.1%') THEN 1 ELSE -1 END)
    FROM (SELECT x.unitkey, x.nobm, x.mtgkey, ''::varchar AS kdkegunit, x.kdpers, x.nilai FROM rbmdetd x WHERE p_jenis = 'd'
          UNION ALL SELECT x.unitkey, x.nobm, x.mtgkey, x.kdkegunit, x.kdpers, x.nilai FROM rbmdetr x
           WHERE (p_jenis = 'r' AND x.kdkegunit <> '') OR (p_jenis = 'rtl' AND x.kdkegunit = '')
          UNION ALL SELECT x.unitkey, x.nobm, x.mtgkey, '', x.kdpers, x.nilai FROM rbmdetb x WHERE p_jenis = 'b') l
    JOIN bktmem b ON b.unitkey = l.unitkey AND b.nobm = l.nobm
    LEFT JOIN matangb m ON m.mtgkey = l.mtgkey
   WHERE b.validbm IS NOT NULL AND (p_unitkey IS NULL OR l.unitkey = p_unitkey)
     AND extract(month FROM b.tglbm) <= coalesce(p_bulan, 12)
   GROUP BY l.unitkey, l.mtgkey, l.kdkegunit, extract(month FROM b.tglbm);
$$ LANGUAGE sql;

-- acct_lra: the realisation statement (LRA) of a unit up to a month, by account of a kind: the
-- budget of the DPA's latest stage, the realisation of the journals, and the manual realisation,
-- forecast and note saved in the kind's saldolra table. Saldolra*'s lists.
CREATE FUNCTION acct_lra(p_jenis varchar, p_unitkey varchar, p_bulan integer)
RETURNS TABLE (unitkey varchar, kd_bulan integer, mtgkey varchar, kdkegunit varchar, kdper varchar, nmper varchar,
               mtglevel varchar, type varchar, kdkhusus varchar, soawal numeric, soakhir numeric, soman numeric,
               nprognosis numeric, uraian varchar) AS $$
  WITH bud AS (
    SELECT x.mtgkey, ''::varchar AS kdkegunit, x.nilai, x.kdtahap FROM daskd x WHERE p_jenis = 'd' AND x.unitkey = p_unitkey
    UNION ALL SELECT x.mtgkey, x.kdkegunit, x.nilai, x.kdtahap FROM daskr x WHERE p_jenis = 'r' AND x.unitkey = p_unitkey
    UNION ALL SELECT x.mtgkey, '', x.nilai, x.kdtahap FROM daskrtl x WHERE p_jenis = 'rtl' AND x.unitkey = p_unitkey
    UNION ALL SELECT x.mtgkey, '', x.nilai, x.kdtahap FROM daskb x WHERE p_jenis = 'b' AND x.unitkey = p_unitkey
  ), budget AS (
    SELECT b.mtgkey, b.kdkegunit, sum(b.nilai) AS nilai FROM bud b
     WHERE b.kdtahap = (SELECT max(c.kdtahap) FROM bud c) GROUP BY b.mtgkey, b.kdkegunit
  ), saved AS (
    SELECT s.mtgkey, s.kdkegunit, s.soman, s.nprognosis, s.uraian FROM saldolrad s WHERE p_jenis = 'd' AND s.unitkey = p_unitkey AND s.kd_bulan = p_bulan
    UNION ALL SELECT s.mtgkey, s.kdkegunit, s.soman, s.nprognosis, s.uraian FROM saldolrar s WHERE p_jenis = 'r' AND s.unitkey = p_unitkey AND s.kd_bulan = p_bulan
    UNION ALL SELECT s.mtgkey, s.kdkegunit, s.soman, s.nprognosis, s.uraian FROM saldolrartl s WHERE p_jenis = 'rtl' AND s.unitkey = p_unitkey AND s.kd_bulan = p_bulan
    UNION ALL SELECT s.mtgkey, s.kdkegunit, s.soman, s.nprognosis, s.uraian FROM saldolrab s WHERE p_jenis = 'b' AND s.unitkey = p_unitkey AND s.kd_bulan = p_bulan
  ), real AS (
    SELECT r.mtgkey, r.kdkegunit, sum(r.nilai) AS nilai FROM acct_realisasi(p_jenis, p_unitkey, p_bulan) r GROUP BY r.mtgkey, r.kdkegunit
  ), k AS (
    SELECT b.mtgkey, b.kdkegunit FROM budget b UNION SELECT r.mtgkey, r.kdkegunit FROM real r UNION SELECT s.mtgkey, s.kdkegunit FROM saved s
  ), acc AS (
    SELECT a.mtgkey, a.kdper, a.nmper, a.mtglevel, a.type, a.kdkhusus FROM matangd a WHERE p_jenis = 'd'
    UNION ALL SELECT a.mtgkey, a.kdper, a.nmper, a.mtglevel, a.type, a.kdkhusus FROM matangr a WHERE p_jenis IN ('r', 'rtl')
    UNION ALL SELECT a.mtgkey, a.kdper, a.nmper, a.mtglevel, a.type, a.kdkhusus FROM matangb a WHERE p_jenis = 'b'
  )
  SELECT p_unitkey, p_bulan, k.mtgkey, k.kdkegunit, a.kdper, a.nmper, a.mtglevel, a.type, a.kdkhusus,
         coalesce((SELECT sum(b.nilai) FROM budget b WHERE b.mtgkey = k.mtgkey AND b.kdkegunit = k.kdkegunit), 0),
         coalesce((SELECT r.nilai FROM real r WHERE r.mtgkey = k.mtgkey AND r.kdkegunit = k.kdkegunit), 0),
         coalesce(s.soman, 0), coalesce(s.nprognosis, 0), s.uraian
    FROM k JOIN acc a ON a.mtgkey = k.mtgkey
    LEFT JOIN saved s ON s.mtgkey = k.mtgkey AND s.kdkegunit = k.kdkegunit;
$$ LANGUAGE sql;

-- acct_lak: the cash-flow statement (LAK) by month and LAK account of a kind: the realisation of
-- the month (all units) of the accounts mapped to it (setdlak, setrlak, setblak), or the balance
-- saved by hand in the kind's saldolak table for that month and account. Saldolak*'s lists.
CREATE FUNCTION acct_lak(p_jenis varchar)
RETURNS TABLE (kd_bulan integer, mtgkey varchar, kdper varchar, nmper varchar, mtglevel varchar, type varchar, kdkhusus varchar, soakhir numeric) AS $$
  WITH flows AS (
    SELECT r.bulan, coalesce(d.mtgkeylak, rl.mtgkeylak, bl.mtgkeylak) AS mtgkey, sum(r.nilai) AS nilai
      FROM acct_realisasi(p_jenis, NULL, 12) r
      LEFT JOIN setdlak d ON p_jenis = 'd' AND d.mtgkey = r.mtgkey
      LEFT JOIN setrlak rl ON p_jenis IN ('r', 'rtl') AND rl.mtgkey = r.mtgkey
      LEFT JOIN setblak bl ON p_jenis = 'b' AND bl.mtgkey = r.mtgkey
     GROUP BY 1, 2
  ), saved AS (
    SELECT s.kd_bulan, s.mtgkey, s.soakhir FROM saldolakd s WHERE p_jenis = 'd'
    UNION ALL SELECT s.kd_bulan, s.mtgkey, s.soakhir FROM saldolakr s WHERE p_jenis = 'r'
    UNION ALL SELECT s.kd_bulan, s.mtgkey, s.soakhir FROM saldolakrtl s WHERE p_jenis = 'rtl'
    UNION ALL SELECT s.kd_bulan, s.mtgkey, s.soakhir FROM saldolakb s WHERE p_jenis = 'b'
  ), rows AS (
    SELECT coalesce(s.kd_bulan, f.bulan) AS kd_bulan, coalesce(s.mtgkey, f.mtgkey) AS mtgkey, coalesce(s.soakhir, f.nilai) AS soakhir
      FROM (SELECT * FROM flows WHERE flows.mtgkey IS NOT NULL) f FULL JOIN saved s ON s.kd_bulan = f.bulan AND s.mtgkey = f.mtgkey
  ), acc AS (
    SELECT a.mtgkey, a.kdper, a.nmper, a.mtglevel, a.type, a.kdkhusus FROM matangdlak a WHERE p_jenis = 'd'
    UNION ALL SELECT a.mtgkey, a.kdper, a.nmper, a.mtglevel, a.type, a.kdkhusus FROM matangrlak a WHERE p_jenis IN ('r', 'rtl')
    UNION ALL SELECT a.mtgkey, a.kdper, a.nmper, a.mtglevel, a.type, a.kdkhusus FROM matangblak a WHERE p_jenis = 'b'
  )
  SELECT r.kd_bulan, r.mtgkey, a.kdper, a.nmper, a.mtglevel, a.type, a.kdkhusus, r.soakhir FROM rows r JOIN acc a ON a.mtgkey = r.mtgkey;
$$ LANGUAGE sql;

-- Calk: the notes to the financial statements (CalkControl) of a unit at a date: each balance-sheet
-- account's closing balance, then each account of the realisation statement (LRA) with the
-- realisation of the budget accounts mapped to it (setdlra, setrlra, setblra), on its side:
-- revenue and financing receipts as credit, expenditure and financing payments as debit.
CREATE TYPE calk_row AS (unitkey varchar, kdper varchar, nmper varchar, debet numeric, kredit numeric);
CREATE FUNCTION calk(unitkey varchar, tgl timestamp) RETURNS SETOF calk_row AS $$
  WITH lra AS (
    SELECT l.kdper, l.nmper, r.nilai, 'K' AS sisi FROM acct_realisasi('d', calk.unitkey, extract(month FROM calk.tgl)::integer) r
      JOIN setdlra s ON s.mtgkey = r.mtgkey JOIN matangdlra l ON l.mtgkey = s.mtgkeylra
    UNION ALL
    SELECT l.kdper, l.nmper, r.nilai, 'D' FROM acct_realisasi('r', calk.unitkey, extract(month FROM calk.tgl)::integer) r
      JOIN setrlra s ON s.mtgkey = r.mtgkey JOIN matangrlra l ON l.mtgkey = s.mtgkeylra
    UNION ALL
    SELECT l.kdper, l.nmper, r.nilai, 'D' FROM acct_realisasi('rtl', calk.unitkey, extract(month FROM calk.tgl)::integer) r
      JOIN setrlra s ON s.mtgkey = r.mtgkey JOIN matangrlra l ON l.mtgkey = s.mtgkeylra
    UNION ALL
    SELECT l.kdper, l.nmper, r.nilai, CASE WHEN l.kdper LIKE '6.1%' THEN 'K' ELSE 'D' END FROM acct_realisasi('b', calk.unitkey, extract(month FROM calk.tgl)::integer) r
      JOIN setblra s ON s.mtgkey = r.mtgkey JOIN matangblra l ON l.mtgkey = s.mtgkeylra
  )
  SELECT * FROM (
    SELECT calk.unitkey, a.kdper, a.nmper, CASE WHEN a.kdpers = 'D' THEN a.soakhir ELSE 0 END, CASE WHEN a.kdpers = 'K' THEN a.soakhir ELSE 0 END
      FROM acct_saldoakhir(calk.unitkey, calk.tgl) a
    UNION ALL
    SELECT calk.unitkey, l.kdper, l.nmper, sum(CASE WHEN l.sisi = 'D' THEN l.nilai ELSE 0 END), sum(CASE WHEN l.sisi = 'K' THEN l.nilai ELSE 0 END)
      FROM lra l GROUP BY l.kdper, l.nmper
  ) x ORDER BY 2;
$$ LANGUAGE sql;

-- Area exim
-- The export and import files: one line a row, "table<TAB>row as JSON", the first line "#KIND".
-- Exim_tables: the tables of each kind of data that the units and the finance office exchange, parents
-- first; a table that is not in this database is passed over.
CREATE FUNCTION exim_tables(p_kind varchar) RETURNS text[] AS $$
  SELECT CASE p_kind
    WHEN 'MASTER' THEN ARRAY['urusanunit','pgrmunit','kegunit','pegawai','bend','bendkeg','atasbend','kpa','bendkpa',
      'pptk','ppk','jabttd','ttapdr','fungsinit','kelolaunit','profilunit','mtgdunit','daftunituk','userskpd']
    WHEN 'SETUP' THEN ARRAY['struunit','daftunit','tahun','bulan','periode','daftdok','fungsi','golongan','daftbank',
      'jdana','zkode','strurek','khususrek','matangr','matangd','matangb','matangnrc','mpgrm','mkegiatan','urusanunit',
      'pgrmunit','kegunit','pegawai','bend','bendkeg','atasbend','kpa','bendkpa','pptk','ppk','jabttd','ttapdr',
      'fungsinit','kelolaunit','profilunit','mtgdunit','daftunituk']
    WHEN 'RKA' THEN ARRAY['raskr','raskd','raskb','raskrtl','raskdetr','raskdetd','raskdetb','raskdetrtl','raskblnr',
      'raskblnd','raskblnb','raskblnrtl','rkasah']
    WHEN 'DPA' THEN ARRAY['skdask','daskr','daskd','daskb','daskrtl','daskrl','daskl','daskdetr','daskdetd','daskdetb',
      'daskdetrtl','daskdetrl','daskblnr','daskblnd','daskblnb','daskblnrtl','daskum','daskumr','daskumd','daskumb',
      'kaskeg','kasrtl','kasd','kasb']
    WHEN 'SPD' THEN ARRAY['sko','skordet','skortldet','skobdet','skoddet']
    WHEN 'TBPSTS' THEN ARRAY['skp','skpdet','tbp','tbpdetd','tbpdetr','tbpdetb','tbpdetrtl','tbpdett','tbpdettkeg','tbpr',
      'sts','rkmdetd','rkmdetr','rkmdetb','rkmdetrtl','rkmdett','tbpsts','skpsts','skptbp']
    WHEN 'BPKSPJ' THEN ARRAY['panjar','panjardet','bpk','bpkdetr','bpkdetrtl','bpkdetd','bpkdetb','bpkdetrdana',
      'bpkdetrtldana','bpkpajak','sp2dbpk','bubam','bu','bpkbu','pspj','spjdetr','spjdetrtl','spjdetd','spjdetb','spjdetp','spjspp','bpkspj','bpkspjkor',
      'bkspj','bkspjdet']
    WHEN 'BKUJUR' THEN ARRAY['bkbank','bkbankdet','bkbm','bkbmdet','bkpajak','bkpajakdet','bkpajakdetspj','bkpajakspm','pjkps',
      'bkrkk','bkrkkdet','bkrkm','bkrkmdet','bkutransfer','bkubank','bkubpk','bkud','bkuddet','bkusp2d','bkusts',
      'bkutbp','bkuk','bkupajak','bkupanjar','bkupenerimaan','bkuskpd','bkujurnal','bkujurpengeluaran','jurnaldet',
      'jurnaldetjur']
    WHEN 'VALIDASIKAS' THEN ARRAY['bkbkas','sp2dntpn','sp2dsalur','sp2dsalurdet']
    WHEN 'SPM' THEN ARRAY['kontrak','kontrakdetr','kontrakdetblnr','adendum','berita','beritadetr','beritapot','spp','sppdetr','sppdetrtl','sppdetb','sppdetd','sppdetbdana','sppdetrdana','sppdetrtldana',
      'sppba','sppgj','antarbyr','spmdetr','spmdetrtl','spmdetb','spmdetd','spmdetbdana','spmdetrdana','spmdetrtldana',
      'spmpjk','spmidbilling']
    WHEN 'SP2D' THEN ARRAY['sp2d','sp2ddetr','sp2ddetrtl','sp2ddetb','sp2ddetd','sp2ddetrdana','sp2ddetbdana',
      'sp2ddetrtldana','sp2dpjk','sp2dntpn','mlkpsp2d']
    WHEN 'KOROLARI' THEN ARRAY['otokorolarir','otokorolarib']
    WHEN 'MEMORIAL' THEN ARRAY['bktmem','rbmdetn','rbmdetd','rbmdetr','rbmdetrtl','rbmdetb']
    WHEN 'SALDOAWAL' THEN ARRAY['saldoawal','saldodetr','saldodetrtl','saldodetd','saldodetb']
    WHEN 'SALDOAKHIR' THEN ARRAY['saldoawal']
  END;
$$ LANGUAGE sql IMMUTABLE;

-- Exim_has: whether a table of the schema has that column.
CREATE FUNCTION exim_has(p_schema text, p_table text, p_column text) RETURNS boolean AS $$
  SELECT EXISTS (SELECT 1 FROM information_schema.columns
    WHERE table_schema = p_schema AND table_name = p_table AND column_name = p_column);
$$ LANGUAGE sql STABLE;

-- Exim_export: writes the rows of a kind to the file: of the unit (where the table has a unit key;
-- a unit-less table goes whole only when no unit is named) and of the stage (where the table has one
-- and a stage is named). Returns the rows written.
CREATE FUNCTION exim_export(p_kind varchar, p_unitkey varchar, p_kdtahap varchar, p_file varchar) RETURNS integer AS $$
DECLARE
  t text; q text := format('SELECT %L::text', '#' || p_kind); w text; n integer;
BEGIN
  -- A unit's file carries the unit itself, so that the office can read it in before it knows the unit.
  IF coalesce(p_file, '') = '' THEN RAISE EXCEPTION 'Nama file tidak ada!'; END IF;
  IF nullif(p_unitkey, '') IS NOT NULL AND NOT EXISTS (SELECT 1 FROM daftunit WHERE unitkey = p_unitkey) THEN
    RAISE EXCEPTION 'Unit % tidak ada!', p_unitkey;
  END IF;
  FOREACH t IN ARRAY CASE WHEN p_kind = 'SETUP' THEN exim_tables(p_kind) ELSE ARRAY['daftunit'] || exim_tables(p_kind) END LOOP
    CONTINUE WHEN to_regclass('public.' || t) IS NULL;
    w := 'true';
    IF exim_has('public', t, 'unitkey') THEN
      IF nullif(p_unitkey, '') IS NOT NULL THEN w := format('unitkey = %L', p_unitkey); END IF;
    ELSIF nullif(p_unitkey, '') IS NOT NULL THEN
      CONTINUE;
    END IF;
    IF nullif(p_kdtahap, '') IS NOT NULL AND exim_has('public', t, 'kdtahap') THEN
      w := w || format(' AND kdtahap = %L', p_kdtahap);
    END IF;
    -- The closing balances go as the opening balances (saldoawal) that the import reads in.
    q := q || format(' UNION ALL SELECT * FROM (SELECT %L || E''\t'' || row_to_json(x)::text FROM %s x WHERE %s) %I', t,
      CASE WHEN p_kind = 'SALDOAKHIR' AND t = 'saldoawal' THEN '(SELECT a.unitkey, a.mtgkey, a.kdpers, a.soakhir AS soawal
        FROM daftunit d, acct_saldoakhir(d.unitkey, NULL) a)' ELSE format('public.%I', t) END, w, t);
  END LOOP;
  EXECUTE format('COPY (%s) TO %L', q, p_file);
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES (p_kind, nullif(p_unitkey, ''), p_file, n - 1);
  RETURN n - 1;
END;
$$ LANGUAGE plpgsql;

-- Exim_lines: the file's lines into the session's table exim_line; refuses a file of another kind.
CREATE FUNCTION exim_lines(p_kind varchar, p_file varchar) RETURNS void AS $$
DECLARE
  v_head text;
BEGIN
  IF coalesce(p_file, '') = '' THEN RAISE EXCEPTION 'File belum dipilih!'; END IF;
  CREATE TEMP TABLE IF NOT EXISTS exim_line (nomor serial, line text);
  TRUNCATE exim_line;
  EXECUTE format('COPY exim_line (line) FROM %L', p_file);
  SELECT line INTO v_head FROM exim_line ORDER BY nomor LIMIT 1;
  IF v_head IS DISTINCT FROM '#' || p_kind THEN
    RAISE EXCEPTION 'File % bukan data %!', p_file, p_kind;
  END IF;
END;
$$ LANGUAGE plpgsql;

-- Exim_import: reads a file of a kind into the tables. With p_replace the rows of its units (and of
-- the stage, where named) are first taken away, children first, so the file's rows replace them;
-- without it only rows not there yet are added. A unit not known yet is added, a known one kept. Rows of other units than the one named are left out.
-- Returns the rows read.
CREATE FUNCTION exim_import(p_kind varchar, p_unitkey varchar, p_kdtahap varchar, p_file varchar, p_replace boolean)
RETURNS integer AS $$
DECLARE
  ts text[] := ARRAY['daftunit'] || exim_tables(p_kind); t text; i integer; n integer := 0; k integer; w text;
BEGIN
  PERFORM exim_lines(p_kind, p_file);
  IF nullif(p_unitkey, '') IS NOT NULL THEN
    DELETE FROM exim_line WHERE nomor > 1 AND (split_part(line, E'\t', 2)::json ->> 'unitkey') IS DISTINCT FROM p_unitkey
      AND (split_part(line, E'\t', 2)::json ->> 'unitkey') IS NOT NULL;
  END IF;
  IF p_replace THEN
    FOR i IN REVERSE array_length(ts, 1) .. 1 LOOP
      t := ts[i];
      CONTINUE WHEN to_regclass('public.' || t) IS NULL OR NOT exim_has('public', t, 'unitkey') OR t = 'daftunit';
      w := format('unitkey IN (SELECT split_part(line, E''\t'', 2)::json ->> ''unitkey'' FROM exim_line WHERE nomor > 1 UNION SELECT %L)',
        nullif(p_unitkey, ''));
      IF nullif(p_kdtahap, '') IS NOT NULL AND exim_has('public', t, 'kdtahap') THEN
        w := w || format(' AND kdtahap = %L', p_kdtahap);
      END IF;
      EXECUTE format('DELETE FROM public.%I WHERE %s', t, w);
    END LOOP;
  END IF;
  FOREACH t IN ARRAY ts LOOP
    CONTINUE WHEN to_regclass('public.' || t) IS NULL;
    EXECUTE format('INSERT INTO public.%I SELECT (json_populate_record(NULL::public.%I, split_part(line, E''\t'', 2)::json)).*
      FROM exim_line WHERE nomor > 1 AND split_part(line, E''\t'', 1) = %L ORDER BY nomor ON CONFLICT DO NOTHING', t, t, t);
    GET DIAGNOSTICS k = ROW_COUNT;
    n := n + k;
  END LOOP;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES (p_kind, nullif(p_unitkey, ''), p_file, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- The exports of a unit to the finance office (DbUtil.ExecExport..., DbUtil5): the unit's rows of the
-- kind to the file NMBACKUPDB; the imports (DbUtil.ExecImport...): the uploaded file NMBACKUP read in,
-- replacing the unit's rows of that kind (of the stage, where it is given).
CREATE FUNCTION wsp_exportskpkdmaster(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('MASTER', $1, NULL, $2); $$ LANGUAGE sql;
-- The master data with the region's shared codes (accounts, programs, activities) when no unit is named.
CREATE FUNCTION wsp_exportskpkdmasterms(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export(CASE WHEN coalesce($1, '') = '' THEN 'SETUP' ELSE 'MASTER' END, $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpdmaster(unitkey varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('MASTER', $1, NULL, $2, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportskpdrka(unitkey varchar, kdtahap varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('RKA', $1, $2, $3); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpkdrka(unitkey varchar, kdtahap varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('RKA', $1, $2, $3, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportskpddpa(kdtahap varchar, unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('DPA', $2, $1, $3); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpkddpa(unitkey varchar, kdtahap varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('DPA', $1, $2, $3, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportppkdspd(kdtahap varchar, unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('SPD', $2, $1, $3); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpdspd(unitkey varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('SPD', $1, NULL, $2, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportskpdtbpsts(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('TBPSTS', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpdtbpsts(unitkey varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('TBPSTS', $1, NULL, $2, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportskpdbpkspj(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('BPKSPJ', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpdbpkspj(unitkey varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('BPKSPJ', $1, NULL, $2, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportskpdbkujur(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('BKUJUR', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpkdbkujur(unitkey varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('BKUJUR', $1, NULL, $2, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportvalidasikas(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('VALIDASIKAS', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importvalidasikas(unitkey varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('VALIDASIKAS', $1, NULL, $2, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportskpdspm(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('SPM', $1, NULL, $2); $$ LANGUAGE sql;
-- DbUtil5's name of the SPM export.
CREATE FUNCTION wsp_exskpdspm(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('SPM', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpkdspm(unitkey varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('SPM', $1, NULL, $2, true); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportskpdsp2d(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('SP2D', $1, NULL, $2); $$ LANGUAGE sql;
-- The SP2D of all units when no unit is named (the finance office's send).
CREATE FUNCTION wsp_exportskpdsp2dms(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('SP2D', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importskpkdsp2d(unitkey varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('SP2D', $1, NULL, $2, true); $$ LANGUAGE sql;
-- Corollaries, memorials and opening balances: CREPL 1 (or Y) replaces the unit's rows, else the
-- file's rows are only added where they are not there yet.
CREATE FUNCTION wsp_exportkorolari(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('KOROLARI', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importkorolari(unitkey varchar, crepl varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('KOROLARI', $1, NULL, $3, coalesce($2, '') IN ('1', 'Y', 'T', 'true')); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportmemorial(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('MEMORIAL', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importmemorial(unitkey varchar, crepl varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('MEMORIAL', $1, NULL, $3, coalesce($2, '') IN ('1', 'Y', 'T', 'true')); $$ LANGUAGE sql;
CREATE FUNCTION wsp_exportsaldoawal(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('SALDOAWAL', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importsaldoawal(unitkey varchar, crepl varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('SALDOAWAL', $1, NULL, $3, coalesce($2, '') IN ('1', 'Y', 'T', 'true')); $$ LANGUAGE sql;
-- The closing balances of last year, sent as this year's opening ones.
CREATE FUNCTION wsp_exportsaldoakhir(unitkey varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('SALDOAKHIR', $1, NULL, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importsaldoawalnew(unitkey varchar, crepl varchar, nmbackup varchar) RETURNS integer AS $$
  SELECT exim_import('SALDOAKHIR', $1, NULL, $3, coalesce($2, '') IN ('1', 'Y', 'T', 'true')); $$ LANGUAGE sql;

-- Sikd_row: the code of an account cut to a level (1 kind, 2 group, 3 type, 4 object, 5 detail) and
-- the names of each part, from the chart of accounts.
CREATE FUNCTION sikd_nama(p_kode text) RETURNS varchar AS $$
  SELECT nmper FROM (SELECT kdper, nmper FROM matangr UNION ALL SELECT kdper, nmper FROM matangd
    UNION ALL SELECT kdper, nmper FROM matangb) m WHERE rtrim(m.kdper, '.') = p_kode LIMIT 1;
$$ LANGUAGE sql STABLE;

-- Sikd_fill: the region's figures for the national information system (sikdpemda) anew, from the
-- lines given (unit, activity, account, amount), summed by unit, activity and account cut to the level.
CREATE FUNCTION sikd_fill(p_kddata varchar, p_kdlevel varchar, p_lines text) RETURNS integer AS $$
DECLARE
  n integer; v_level integer := coalesce(nullif(p_kdlevel, '')::integer, 5);
BEGIN
  DELETE FROM sikdpemda;
  EXECUTE format($q$
    INSERT INTO sikdpemda (kdpemda, tahun, kddata, satker, kdorgan, uraiorgan, kdpgrm, uraipgrm, kdkeg, uraikeg,
      kdakun, uraiakun, kdkel, uraikel, kdjns, uraijns, kdobj, uraiobj, kdrinci, urairinci, nilai)
    SELECT (SELECT configval FROM pemda WHERE configid = 'sikdsatker'), (SELECT configval FROM pemda WHERE configid = 'cur_thang'),
      %L, (SELECT configval FROM pemda WHERE configid = 'sikdsatker'), u.kdunit, u.nmunit, p.nuprgrm, p.nmprgrm, k.nukeg, k.nmkegunit,
      c[1], sikd_nama(array_to_string(c[1:1], '.')),
      CASE WHEN %2$s >= 2 THEN c[2] END, CASE WHEN %2$s >= 2 THEN sikd_nama(array_to_string(c[1:2], '.')) END,
      CASE WHEN %2$s >= 3 THEN c[3] END, CASE WHEN %2$s >= 3 THEN sikd_nama(array_to_string(c[1:3], '.')) END,
      CASE WHEN %2$s >= 4 THEN c[4] END, CASE WHEN %2$s >= 4 THEN sikd_nama(array_to_string(c[1:4], '.')) END,
      CASE WHEN %2$s >= 5 THEN c[5] END, CASE WHEN %2$s >= 5 THEN sikd_nama(array_to_string(c[1:5], '.')) END,
      sum(l.nilai)
    FROM (%3$s) l (unitkey, kdkegunit, mtgkey, nilai)
    JOIN daftunit u ON u.unitkey = l.unitkey
    JOIN (SELECT mtgkey, string_to_array(rtrim(kdper, '.'), '.') AS c FROM matangr UNION ALL
          SELECT mtgkey, string_to_array(rtrim(kdper, '.'), '.') FROM matangd UNION ALL
          SELECT mtgkey, string_to_array(rtrim(kdper, '.'), '.') FROM matangb) a ON a.mtgkey = l.mtgkey
    LEFT JOIN mkegiatan k ON k.kdkegunit = l.kdkegunit
    LEFT JOIN mpgrm p ON p.idprgrm = k.idprgrm
    GROUP BY u.kdunit, u.nmunit, p.nuprgrm, p.nmprgrm, k.nukeg, k.nmkegunit, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20
    HAVING sum(l.nilai) <> 0$q$, p_kddata, v_level, p_lines);
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- WSP_SIKDANGPEMDA: the budget (DPA) of the stage (2 the budget, 4 its revision) as SIKD figures,
-- data 1 or 2: spending by activity, indirect spending, revenue and financing.
CREATE FUNCTION wsp_sikdangpemda(kdtahap varchar, kdlevel varchar) RETURNS integer AS $$
  SELECT sikd_fill(CASE $1 WHEN '4' THEN '2' ELSE '1' END, $2, format(
    'SELECT unitkey, kdkegunit, mtgkey, nilai FROM daskr WHERE kdtahap = %1$L
     UNION ALL SELECT unitkey, NULL, mtgkey, nilai FROM daskrtl WHERE kdtahap = %1$L
     UNION ALL SELECT unitkey, NULL, mtgkey, nilai FROM daskd WHERE kdtahap = %1$L
     UNION ALL SELECT unitkey, NULL, mtgkey, nilai FROM daskb WHERE kdtahap = %1$L', $1));
$$ LANGUAGE sql;

-- WSP_SIKDLRAPEMDA: the realisation up to the month (6 the first half, 12 the year), data 3 or 4:
-- the spending lines of the SP2D dated up to then.
CREATE FUNCTION wsp_sikdlrapemda(kdtahap varchar, kdlevel varchar) RETURNS integer AS $$
  SELECT sikd_fill(CASE $1 WHEN '6' THEN '3' ELSE '4' END, $2, format(
    'SELECT d.unitkey, d.kdkegunit, d.mtgkey, d.nilai FROM sp2ddetr d JOIN sp2d s ON s.unitkey = d.unitkey AND s.nosp2d = d.nosp2d
     WHERE coalesce(extract(month FROM s.tglsp2d), 0) <= %1$s', coalesce(nullif($1, ''), '12')));
$$ LANGUAGE sql;

-- WSP_EXPORTSIE: the SIKD figures to the executive information system (SIE), a schema of that name:
-- its table sikdpemda holds the figures last sent, by data kind.
CREATE FUNCTION wsp_exportsie() RETURNS integer AS $$
DECLARE
  n integer;
BEGIN
  CREATE SCHEMA IF NOT EXISTS sie;
  CREATE TABLE IF NOT EXISTS sie.sikdpemda (LIKE public.sikdpemda);
  DELETE FROM sie.sikdpemda WHERE kddata IN (SELECT kddata FROM public.sikdpemda);
  INSERT INTO sie.sikdpemda SELECT * FROM public.sikdpemda;
  GET DIAGNOSTICS n = ROW_COUNT;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- WSP_BACKUPDB: the set-up data (codes, units and their masters) to the file NMBACKUPDB.
CREATE FUNCTION wsp_backupdb(dbname varchar, nmbackupdb varchar) RETURNS integer AS $$
  SELECT exim_export('SETUP', NULL, NULL, $2); $$ LANGUAGE sql;

-- WSP_RESTOREDB: a backup file restored as a "database", the schema RESTOREDB, whose tables are
-- those of the file, shaped as the application's own. The restore mode has no prefix of its own
-- (DbUtil.GetPrefix): an empty name is the backup's, V@LID49V6.
CREATE FUNCTION wsp_restoredb(backupdb varchar, restoredb varchar, mdfldfpath varchar) RETURNS integer AS $$
DECLARE
  t text; n integer := 0; k integer;
BEGIN
  restoredb := coalesce(nullif(restoredb, ''), 'V@LID49V6');
  PERFORM exim_lines('SETUP', backupdb);
  EXECUTE format('DROP SCHEMA IF EXISTS %I CASCADE', restoredb);
  EXECUTE format('CREATE SCHEMA %I', restoredb);
  FOREACH t IN ARRAY exim_tables('SETUP') LOOP
    CONTINUE WHEN to_regclass('public.' || t) IS NULL;
    EXECUTE format('CREATE TABLE IF NOT EXISTS %I.%I (LIKE public.%I)', restoredb, t, t);
    EXECUTE format('INSERT INTO %I.%I SELECT (json_populate_record(NULL::public.%I, split_part(line, E''\t'', 2)::json)).*
      FROM exim_line WHERE nomor > 1 AND split_part(line, E''\t'', 1) = %L', restoredb, t, t, t);
    GET DIAGNOSTICS k = ROW_COUNT;
    n := n + k;
  END LOOP;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- WSP_CREATEDMSKPD: the set-up data of a restored "database" (schema EXIMDB) into the application:
-- the shared codes that are not there yet are added, and the unit's own rows (all units' when none is
-- named) replace those there. An empty name is the restore's (V@LID49V6).
CREATE FUNCTION wsp_createdmskpd(unitkey varchar, eximdb varchar) RETURNS integer AS $$
DECLARE
  ts text[] := exim_tables('SETUP'); t text; i integer; n integer := 0; k integer; w text;
BEGIN
  eximdb := coalesce(nullif(eximdb, ''), 'V@LID49V6');
  IF NOT EXISTS (SELECT 1 FROM information_schema.schemata WHERE schema_name = eximdb) THEN
    RAISE EXCEPTION 'Database % tidak ada!', eximdb;
  END IF;
  FOR i IN REVERSE array_length(ts, 1) .. 1 LOOP
    t := ts[i];
    CONTINUE WHEN to_regclass(format('%I.%I', eximdb, t)) IS NULL OR NOT exim_has('public', t, 'unitkey') OR t = 'daftunit';
    w := CASE WHEN coalesce($1, '') = '' THEN format('unitkey IN (SELECT unitkey FROM %I.%I)', eximdb, t)
      ELSE format('unitkey = %L', $1) END;
    EXECUTE format('DELETE FROM public.%I WHERE %s', t, w);
  END LOOP;
  FOREACH t IN ARRAY ts LOOP
    CONTINUE WHEN to_regclass(format('%I.%I', eximdb, t)) IS NULL;
    w := CASE WHEN coalesce($1, '') = '' OR NOT exim_has('public', t, 'unitkey') THEN 'true' ELSE format('unitkey = %L', $1) END;
    EXECUTE format('INSERT INTO public.%I SELECT * FROM %I.%I WHERE %s ON CONFLICT DO NOTHING', t, eximdb, t, w);
    GET DIAGNOSTICS k = ROW_COUNT;
    n := n + k;
  END LOOP;
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- WSP_DROPDB: a restored "database" (schema) dropped.
CREATE FUNCTION wsp_dropdb(dbname varchar) RETURNS integer AS $$
BEGIN
  IF dbname IN ('public', 'sistemlain', 'pg_catalog', 'information_schema') THEN
    RAISE EXCEPTION 'Database % tidak boleh dihapus!', dbname;
  END IF;
  EXECUTE format('DROP SCHEMA IF EXISTS %I CASCADE', dbname);
  RETURN 1;
END;
$$ LANGUAGE plpgsql;

-- The pulls from the other systems read the schema named (NMDB...: the linked database of the
-- application), by default sistemlain. Each replaces the rows it pulled before.
CREATE FUNCTION exim_sumber(p_nmdb varchar) RETURNS text AS $$
  SELECT CASE WHEN to_regnamespace(quote_ident(coalesce(nullif(p_nmdb, ''), 'sistemlain'))) IS NULL
    THEN NULL ELSE coalesce(nullif(p_nmdb, ''), 'sistemlain') END;
$$ LANGUAGE sql STABLE;

CREATE FUNCTION exim_cek_sumber(p_nmdb varchar) RETURNS text AS $$
BEGIN
  IF exim_sumber(p_nmdb) IS NULL THEN RAISE EXCEPTION 'Database % tidak ada!', p_nmdb; END IF;
  RETURN exim_sumber(p_nmdb);
END;
$$ LANGUAGE plpgsql STABLE;

-- WSP_GETGAJI: the payroll's amounts of a unit (by its code), month, year and salary code, on the
-- spending accounts, into gajirek, which the salary SPP reads.
CREATE FUNCTION wsp_getgaji(kdskpd varchar, kd_bulan integer, kodegaji varchar, kd_tahun varchar, nmdbgj varchar)
RETURNS integer AS $$
DECLARE
  s text := exim_cek_sumber(nmdbgj); v_unit varchar; n integer;
BEGIN
  SELECT unitkey INTO v_unit FROM daftunit WHERE kdunit = kdskpd;
  IF v_unit IS NULL THEN RAISE EXCEPTION 'Unit % tidak ada!', kdskpd; END IF;
  DELETE FROM gajirek g WHERE g.unitkey = v_unit AND g.kd_bulan = $2 AND (coalesce($3, '') = '' OR g.kodegaji = $3);
  EXECUTE format('INSERT INTO gajirek (unitkey, kd_bulan, kodegaji, mtgkey, nilai)
    SELECT %L, g.kd_bulan, g.kodegaji, m.mtgkey, sum(g.nilai) FROM %I.gaji g JOIN matangr m ON m.kdper = g.kdper
    WHERE g.kdskpd = $1 AND g.kd_bulan = $2 AND ($3 IS NULL OR $3 = '''' OR g.kodegaji = $3) AND g.kd_tahun = $4
    GROUP BY g.kd_bulan, g.kodegaji, m.mtgkey', v_unit, s) USING kdskpd, kd_bulan, kodegaji, kd_tahun;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES ('GAJI', v_unit, s, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- The KUA/PPAS ceilings of the activities (kegunit.pagu), matched by the activity's number, for a unit
-- (all units when none is named) and stage, from the planning's year.
CREATE FUNCTION exim_kua(p_src text, p_unitkey varchar, p_kdtahap varchar, p_tahun varchar) RETURNS integer AS $$
DECLARE
  n integer;
BEGIN
  EXECUTE format('UPDATE kegunit k SET pagu = m.pagu FROM %I.mrkeg m, daftunit u
    WHERE u.unitkey = k.unitkey AND m.kdskpd = u.kdunit AND m.nukeg = k.nukeg AND m.tahun = $3
      AND (coalesce($1, '''') = '''' OR k.unitkey = $1) AND (coalesce($2, '''') = '''' OR (m.kdtahap = $2 AND k.kdtahap = $2))', p_src)
    USING p_unitkey, p_kdtahap, p_tahun;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES ('KUAPPAS', nullif(p_unitkey, ''), p_src, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

CREATE FUNCTION wsp_getmrkeg(nmdbmr varchar, unitkey varchar, kdtahap varchar, tahun varchar, flag1 varchar, flag2 varchar)
RETURNS integer AS $$
  SELECT exim_kua(exim_cek_sumber($1), $2, $3, $4); $$ LANGUAGE sql;
-- The staging pull reads the same planning, by the year's name (NMTAHUN).
CREATE FUNCTION wsp_getstaging(unitkey varchar, kdtahap varchar, nmtahun varchar) RETURNS integer AS $$
  SELECT exim_kua(exim_cek_sumber(NULL), $1, $2, $3); $$ LANGUAGE sql;
-- WSP_IMPORTKUA: the options (the KUA/PPAS ceilings) of the year for all units.
CREATE FUNCTION wsp_importkua(kdtahun varchar) RETURNS integer AS $$
  SELECT exim_kua(exim_cek_sumber(NULL), NULL, NULL, $1); $$ LANGUAGE sql;

-- The budget lines of the BLUD (RBA) and the JKN plan: revenue lines (raskd) of a unit and stage from
-- the other system's lines of that kind, on the revenue accounts.
CREATE FUNCTION exim_raskd(p_src text, p_jenis varchar, p_unitkey varchar, p_kdtahap varchar) RETURNS integer AS $$
DECLARE
  n integer;
BEGIN
  EXECUTE format('INSERT INTO raskd (unitkey, kdtahap, mtgkey, nilai)
    SELECT u.unitkey, b.kdtahap, m.mtgkey, sum(b.nilai) FROM %I.blud b JOIN daftunit u ON u.kdunit = b.kdskpd
      JOIN matangd m ON m.kdper = b.kdper
    WHERE b.jenis = $1 AND b.kdtahap = $3 AND (coalesce($2, '''') = '''' OR u.unitkey = $2)
    GROUP BY u.unitkey, b.kdtahap, m.mtgkey
    ON CONFLICT (unitkey, kdtahap, mtgkey) DO UPDATE SET nilai = excluded.nilai', p_src) USING p_jenis, p_unitkey, p_kdtahap;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES (p_jenis, nullif(p_unitkey, ''), p_src, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

CREATE FUNCTION wsp_getrkajkn(nmdbjkn varchar, unitkey varchar, kdtahap varchar) RETURNS integer AS $$
  SELECT exim_raskd(exim_cek_sumber($1), 'RKAJKN', $2, $3); $$ LANGUAGE sql;
CREATE FUNCTION wsp_getrbablud(nmdbjkn varchar, kdtahap varchar) RETURNS integer AS $$
  SELECT exim_raskd(exim_cek_sumber($1), 'RBA', NULL, $2); $$ LANGUAGE sql;

-- Exim_unit: the unit of a key, refused where there is none.
CREATE FUNCTION exim_unit(p_unitkey varchar) RETURNS daftunit AS $$
DECLARE
  u daftunit;
BEGIN
  SELECT * INTO u FROM daftunit WHERE unitkey = p_unitkey;
  IF u.unitkey IS NULL THEN RAISE EXCEPTION 'Unit % tidak ada!', p_unitkey; END IF;
  RETURN u;
END;
$$ LANGUAGE plpgsql STABLE;

-- The entries that the asset, inventory and receivables systems keep (sistemlain.aset, by kind), of
-- a unit up to a date, pulled in anew where not yet validated (tglvalid).
-- WSP_GETPENYUSUTAN: the depreciation (SUSUT) into int_penyusutan.
CREATE FUNCTION wsp_getpenyusutan(nmdbaset varchar, unitkey varchar, tanggal timestamp) RETURNS integer AS $$
DECLARE
  s text := exim_cek_sumber(nmdbaset); u daftunit := exim_unit(unitkey); n integer;
BEGIN
  DELETE FROM int_penyusutan p WHERE p.unitkey = u.unitkey AND p.tglvalid IS NULL;
  EXECUTE format('INSERT INTO int_penyusutan (unitkey, nobukti, kdper, tglsusut, nilaisusut)
    SELECT $1, a.nobukti, a.kdper, a.tanggal, sum(a.nilai) FROM %I.aset a
    WHERE a.jenis = ''SUSUT'' AND a.kdskpd = $2 AND a.tanggal <= $3 GROUP BY a.nobukti, a.kdper, a.tanggal
    ON CONFLICT DO NOTHING', s) USING u.unitkey, u.kdunit, tanggal;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES ('SUSUT', u.unitkey, s, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- The goods received: assets handed over (BAST, kodeinv 1), stock handed over (INVBAST, 2) and the
-- stock taken (INV, 3) into realisasi_inv, on the spending account of the goods' code.
CREATE FUNCTION exim_inv(p_src text, p_jenis varchar, p_kodeinv integer, p_unitkey varchar, p_tanggal timestamp) RETURNS integer AS $$
DECLARE
  u daftunit := exim_unit(p_unitkey); n integer;
BEGIN
  DELETE FROM realisasi_inv r WHERE r.unitkey = u.unitkey AND r.kodeinv = p_kodeinv AND r.tglvalid IS NULL;
  EXECUTE format('INSERT INTO realisasi_inv (unitkey, nobkuskpd, mtgkey, kdperbrg, kodeinv, nmperbrg, nobukti, tglbukti,
      uraian, nilai, kdskpd, nmskpd, tglcreate, tglterima)
    SELECT $1, a.nobukti, coalesce(m.mtgkey, ''''), a.kdper, $4, a.uraian, a.nobukti, a.tanggal, a.uraian, sum(a.nilai),
      $2, $5, current_date, current_date
    FROM %I.aset a LEFT JOIN matangr m ON m.kdper = a.kdper
    WHERE a.jenis = $6 AND a.kdskpd = $2 AND a.tanggal <= $3
    GROUP BY a.nobukti, m.mtgkey, a.kdper, a.uraian, a.tanggal
    ON CONFLICT DO NOTHING', p_src) USING u.unitkey, u.kdunit, p_tanggal, p_kodeinv, u.nmunit, p_jenis;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES (p_jenis, u.unitkey, p_src, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

CREATE FUNCTION wsp_getbast(nmdbaset varchar, unitkey varchar, tanggal timestamp) RETURNS integer AS $$
  SELECT exim_inv(exim_cek_sumber($1), 'BAST', 1, $2, $3); $$ LANGUAGE sql;
CREATE FUNCTION wsp_getinvbast(nmdbinv varchar, unitkey varchar, tanggal timestamp, tahunang varchar) RETURNS integer AS $$
  SELECT exim_inv(exim_cek_sumber($1), 'INVBAST', 2, $2, least($3, make_date(coalesce(nullif($4, '')::integer, 9999), 12, 31)));
$$ LANGUAGE sql;
CREATE FUNCTION wsp_getinv(nmdbinv varchar, unitkey varchar, tanggal timestamp) RETURNS integer AS $$
  SELECT exim_inv(exim_cek_sumber($1), 'INV', 3, $2, $3); $$ LANGUAGE sql;

-- WSP_GETPIUTANG: the receivables (PIUTANG) of a unit up to a date into integrasi_piutang;
-- WSP_GETPENYISIHAN: their allowances (SISIH) set on the receivables of the same proof.
CREATE FUNCTION wsp_getpiutang(nmdbmp varchar, unitkey varchar, tanggal timestamp) RETURNS integer AS $$
DECLARE
  s text := exim_cek_sumber(nmdbmp); u daftunit := exim_unit(unitkey); n integer;
BEGIN
  DELETE FROM integrasi_piutang p WHERE p.unitkey = u.unitkey AND p.tglvalid IS NULL;
  EXECUTE format('INSERT INTO integrasi_piutang (unitkey, jdok, nosk, umur_piutang, kdper, nilaisk, tgl_hitung)
    SELECT $1, ''PIUTANG'', a.nobukti, 0, min(a.kdper), sum(a.nilai), $3::date FROM %I.aset a
    WHERE a.jenis = ''PIUTANG'' AND a.kdskpd = $2 AND a.tanggal <= $3 GROUP BY a.nobukti
    ON CONFLICT DO NOTHING', s) USING u.unitkey, u.kdunit, tanggal;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES ('PIUTANG', u.unitkey, s, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

CREATE FUNCTION wsp_getpenyisihan(nmdbmp varchar, unitkey varchar, tanggal timestamp) RETURNS integer AS $$
DECLARE
  s text := exim_cek_sumber(nmdbmp); u daftunit := exim_unit(unitkey); n integer;
BEGIN
  EXECUTE format('UPDATE integrasi_piutang p SET nilai_sisih = a.nilai, status_sisih = ''DISISIHKAN'', tgl_hitung = $3::date
    FROM (SELECT nobukti, sum(nilai) AS nilai FROM %I.aset WHERE jenis = ''SISIH'' AND kdskpd = $2 AND tanggal <= $3
      GROUP BY nobukti) a
    WHERE p.unitkey = $1 AND p.nosk = a.nobukti AND p.tglvalid IS NULL', s) USING u.unitkey, u.kdunit, tanggal;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES ('SISIH', u.unitkey, s, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- The realisation of the BLUD (all units, up to a date) and the SPJ of the JKN funds (a unit, a
-- month) into real_blud, as its proofs (kdstatus BLU or JKN), anew where not yet validated.
CREATE FUNCTION exim_blud(p_src text, p_jenis varchar, p_unitkey varchar, p_tanggal timestamp, p_bulan integer) RETURNS integer AS $$
DECLARE
  n integer;
BEGIN
  DELETE FROM real_blud r WHERE r.kdstatus = CASE p_jenis WHEN 'BLUD' THEN 'BLU' ELSE 'JKN' END AND r.tglvalid IS NULL
    AND (p_unitkey IS NULL OR r.unitkey = p_unitkey) AND (p_bulan IS NULL OR r.bulan = p_bulan);
  EXECUTE format('INSERT INTO real_blud (unitkey, nobukti, kdper, tglbukti, uraian, nilai, bulan, kdstatus)
    SELECT u.unitkey, b.nobukti, b.kdper, b.tanggal, $1 || '' '' || b.nobukti, sum(b.nilai), coalesce(b.kd_bulan, extract(month FROM b.tanggal)::int),
      CASE $1 WHEN ''BLUD'' THEN ''BLU'' ELSE ''JKN'' END
    FROM %I.blud b JOIN daftunit u ON u.kdunit = b.kdskpd
    WHERE b.jenis = $1 AND ($2 IS NULL OR u.unitkey = $2) AND ($3 IS NULL OR b.tanggal <= $3) AND ($4 IS NULL OR b.kd_bulan = $4)
    GROUP BY u.unitkey, b.nobukti, b.kdper, b.tanggal, b.kd_bulan
    ON CONFLICT DO NOTHING', p_src) USING p_jenis, p_unitkey, p_tanggal, p_bulan;
  GET DIAGNOSTICS n = ROW_COUNT;
  INSERT INTO eximlog (kind, unitkey, source, baris) VALUES (p_jenis, p_unitkey, p_src, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

CREATE FUNCTION wsp_getblud(nmdbblud varchar, tanggal timestamp) RETURNS integer AS $$
  SELECT exim_blud(exim_cek_sumber($1), 'BLUD', NULL, $2, NULL); $$ LANGUAGE sql;
CREATE FUNCTION wsp_getspjjkn(nmdbjkn varchar, unitkey varchar, kd_bulan integer) RETURNS integer AS $$
  SELECT exim_blud(exim_cek_sumber($1), 'SPJJKN', (exim_unit($2)).unitkey, NULL, $3); $$ LANGUAGE sql;

-- The CSV imports ("WSP_IMPORT" + the menu's code): a text or CSV file (MODE 1) whose first line
-- names the columns is read into the table, a row replacing the one of the same key; other files
-- (MODE 0) are refused.
CREATE FUNCTION exim_csv(p_table text, p_file varchar, p_mode varchar) RETURNS integer AS $$
DECLARE
  v_head text; v_cols text; v_keys text; v_set text; n integer;
BEGIN
  IF coalesce(p_mode, '0') <> '1' THEN RAISE EXCEPTION 'File % bukan file teks atau CSV!', p_file; END IF;
  CREATE TEMP TABLE IF NOT EXISTS exim_line (nomor serial, line text);
  TRUNCATE exim_line;
  EXECUTE format('COPY exim_line (line) FROM %L', p_file);
  SELECT lower(replace(replace(line, ';', ','), ' ', '')) INTO v_head FROM exim_line ORDER BY nomor LIMIT 1;
  EXECUTE format('CREATE TEMP TABLE exim_csv ON COMMIT DROP AS SELECT %s FROM public.%I LIMIT 0', v_head, p_table);
  EXECUTE format('COPY exim_csv FROM %L WITH (FORMAT csv, HEADER true, DELIMITER %L)', p_file,
    CASE WHEN (SELECT line FROM exim_line ORDER BY nomor LIMIT 1) LIKE '%;%' THEN ';' ELSE ',' END);
  SELECT string_agg(a.attname, ', ') INTO v_keys FROM pg_index i JOIN pg_attribute a ON a.attrelid = i.indrelid AND a.attnum = ANY (i.indkey)
    WHERE i.indrelid = ('public.' || p_table)::regclass AND i.indisprimary;
  SELECT string_agg(format('%I = excluded.%I', c, c), ', ') INTO v_set FROM unnest(string_to_array(v_head, ',')) c
    WHERE c <> ALL (string_to_array(replace(v_keys, ' ', ''), ','));
  EXECUTE format('INSERT INTO public.%I (%s) SELECT * FROM exim_csv ON CONFLICT (%s) DO %s', p_table, v_head, v_keys,
    CASE WHEN v_set IS NULL THEN 'NOTHING' ELSE 'UPDATE SET ' || v_set END);
  GET DIAGNOSTICS n = ROW_COUNT;
  DROP TABLE exim_csv;
  INSERT INTO eximlog (kind, source, baris) VALUES ('CSV ' || p_table, p_file, n);
  RETURN n;
END;
$$ LANGUAGE plpgsql;

-- The employees (PEGAWAI), third parties (DAFTPHK3) and standard prices (STDHARGA) from CSV files.
CREATE FUNCTION wsp_importpegawai(nmbackup varchar, mode varchar) RETURNS integer AS $$
  SELECT exim_csv('pegawai', $1, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importdaftphk3(nmbackup varchar, mode varchar) RETURNS integer AS $$
  SELECT exim_csv('daftphk3', $1, $2); $$ LANGUAGE sql;
CREATE FUNCTION wsp_importstdharga(nmbackup varchar, mode varchar) RETURNS integer AS $$
  SELECT exim_csv('stdharga', $1, $2); $$ LANGUAGE sql;

-- Area reports
-- ValBRTBM_KONTRAK: a contract against its reports of work done (berita acara): one row of the
-- contract's value, the total of the account lines of its reports, and what is left (negative
-- when the reports exceed the contract).
CREATE FUNCTION valbrtbm_kontrak(unitkey varchar, nokon varchar)
RETURNS TABLE (nilaikontrak numeric, nilaisetuju numeric, sisa numeric) AS $$
  SELECT k.nilai, t.v, k.nilai - t.v
  FROM kontrak k,
       (SELECT coalesce(sum(d.nilai), 0) AS v FROM beritadetr d JOIN berita b ON b.unitkey = d.unitkey AND b.noba = d.noba
        WHERE b.unitkey = $1 AND b.nokon = $2) t
  WHERE k.unitkey = $1 AND k.nokon = $2;
$$ LANGUAGE sql;
