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
-- cash plan then passes the activity's budget (the sum of its accounts in raskr). Returns 1
-- (refused, nothing saved) or 0, the budget, the cash plan's total, the activity's ceiling and
-- what the budget leaves.
CREATE FUNCTION upkaskeg(unitkey varchar, kdtahap varchar, kdkegunit varchar, kd_bulan integer, nilai numeric)
RETURNS TABLE (flag integer, anggaran numeric, totalkas numeric, pagu numeric, sisa numeric) AS $$
DECLARE
  v_budget numeric; v_total numeric; v_pagu numeric;
  u varchar := unitkey; t varchar := kdtahap; g varchar := kdkegunit; b integer := kd_bulan; n numeric := coalesce(nilai, 0);
BEGIN
  SELECT coalesce(sum(r.nilai), 0) INTO v_budget FROM raskr r WHERE r.unitkey = u AND r.kdtahap = t AND r.kdkegunit = g;
  SELECT coalesce(max(k.pagu), 0) INTO v_pagu FROM kegunit k WHERE k.unitkey = u AND k.kdtahap = t AND k.kdkegunit = g;
  SELECT coalesce(sum(c.nilai), 0) + n INTO v_total FROM kaskeg c
   WHERE c.unitkey = u AND c.kdtahap = t AND c.kdkegunit = g AND c.kd_bulan <> b;
  IF v_total > v_budget THEN
    RETURN QUERY SELECT 1, v_budget, v_total, v_pagu, v_budget - v_total;
    RETURN;
  END IF;
  INSERT INTO kaskeg (unitkey, kdtahap, kdkegunit, kd_bulan, nilai)
  SELECT u, t, g, s, 0 FROM generate_series(1, 12) s ON CONFLICT DO NOTHING;
  UPDATE kaskeg c SET nilai = n WHERE c.unitkey = u AND c.kdtahap = t AND c.kdkegunit = g AND c.kd_bulan = b;
  RETURN QUERY SELECT 0, v_budget, v_total, v_pagu, v_budget - v_total;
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
