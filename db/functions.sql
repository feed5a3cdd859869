-- Stored procedures and functions of the application.

-- The next key of a table, never given before.
CREATE FUNCTION nextkey(p_tablename varchar) RETURNS varchar AS $$
  INSERT INTO nextkey (tablename, lastkey) VALUES (p_tablename, 1)
  ON CONFLICT (tablename) DO UPDATE SET lastkey = nextkey.lastkey + 1
  RETURNING lastkey::varchar;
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
    FROM raskrtl r LEFT JOIN matangrtl m ON m.mtgkey = r.mtgkey WHERE r.unitkey = $1 AND r.kdtahap = $2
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
CREATE FUNCTION validateraskrfromspd(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skordet d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkarfromspd(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skordet d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskrbysp2d(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetr d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkarbysp2d(unitkey varchar, kdkegunit varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetr d WHERE d.unitkey = $1 AND d.kdkegunit = $2 AND d.mtgkey = $3;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskrtlfromspd(unitkey varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skordet d WHERE d.unitkey = $1 AND coalesce(d.kdkegunit, '') = '' AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkartlfromspd(unitkey varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skordet d WHERE d.unitkey = $1 AND coalesce(d.kdkegunit, '') = '' AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskrtlbysp2d(unitkey varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetr d WHERE d.unitkey = $1 AND coalesce(d.kdkegunit, '') = '' AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkartlbysp2d(unitkey varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetr d WHERE d.unitkey = $1 AND coalesce(d.kdkegunit, '') = '' AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskbfromspd(unitkey varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skobdet d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkabfromspd(unitkey varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM skobdet d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validateraskbbysp2d(unitkey varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
  SELECT coalesce(sum(d.nilai), 0) FROM sp2ddetb d WHERE d.unitkey = $1 AND d.mtgkey = $2;
$$ LANGUAGE sql;
CREATE FUNCTION validaterkabbysp2d(unitkey varchar, mtgkey varchar) RETURNS TABLE (nilai numeric) AS $$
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
