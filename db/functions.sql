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
  FROM skordet d LEFT JOIN matangr m ON m.mtgkey = d.mtgkey LEFT JOIN kegunit k ON k.kdkegunit = d.kdkegunit
  WHERE d.idxsko = $1 AND d.unitkey = $2 AND d.kdkegunit = coalesce(nullif($3, ''), d.kdkegunit)
  ORDER BY m.kdper;
$$ LANGUAGE sql;
