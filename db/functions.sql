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
      'sts','tbpsts','skpsts','skptbp']
    WHEN 'BPKSPJ' THEN ARRAY['panjar','panjardet','bpk','bpkdetr','bpkdetrtl','bpkdetd','bpkdetb','bpkdetrdana',
      'bpkdetrtldana','bpkpajak','pspj','spjdetr','spjdetrtl','spjdetd','spjdetb','spjdetp','spjspp','bpkspj','bpkspjkor',
      'bkspj','bkspjdet']
    WHEN 'BKUJUR' THEN ARRAY['bkbank','bkbankdet','bkbm','bkbmdet','bkpajak','bkpajakdet','bkpajakdetspj','bkpajakspm',
      'bkrkk','bkrkkdet','bkrkm','bkrkmdet','bkutransfer','bkubank','bkubpk','bkud','bkuddet','bkusp2d','bkusts',
      'bkutbp','bkuk','bkupajak','bkupanjar','bkupenerimaan','bkuskpd','bkujurnal','bkujurpengeluaran','jurnaldet',
      'jurnaldetjur']
    WHEN 'VALIDASIKAS' THEN ARRAY['bkbkas','sp2dntpn','sp2dsalur','sp2dsalurdet']
    WHEN 'SPM' THEN ARRAY['spp','sppdetr','sppdetrtl','sppdetb','sppdetd','sppdetbdana','sppdetrdana','sppdetrtldana',
      'sppba','sppgj','antarbyr','spmdetr','spmdetrtl','spmdetb','spmdetd','spmdetbdana','spmdetrdana','spmdetrtldana',
      'spmpjk','spmidbilling']
    WHEN 'SP2D' THEN ARRAY['sp2d','sp2ddetr','sp2ddetrtl','sp2ddetb','sp2ddetd','sp2ddetrdana','sp2ddetbdana',
      'sp2ddetrtldana','sp2dpjk','sp2dntpn','mlkpsp2d']
    WHEN 'KOROLARI' THEN ARRAY['otokorolarir','otokorolarib']
    WHEN 'MEMORIAL' THEN ARRAY['bktmem','jurnaldet']
    WHEN 'SALDOAWAL' THEN ARRAY['saldoawal','saldodetr','saldodetrtl','saldodetd','saldodetb']
    WHEN 'SALDOAKHIR' THEN ARRAY['saldoakhir']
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
    q := q || format(' UNION ALL SELECT * FROM (SELECT %L || E''\t'' || row_to_json(x)::text FROM public.%I x WHERE %s) %I', t, t, w, t);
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
     WHERE coalesce(extract(month FROM (to_jsonb(s) ->> %1$L)::date), 0) <= %2$s', 'tglsp2d', coalesce(nullif($1, ''), '12')));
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
