-- Stored procedures and functions of the application.

-- The next key of a table, never given before.
CREATE FUNCTION nextkey(p_tablename varchar) RETURNS varchar AS $$
  INSERT INTO nextkey (tablename, lastkey) VALUES (p_tablename, 1)
  ON CONFLICT (tablename) DO UPDATE SET lastkey = nextkey.lastkey + 1
  RETURNING lastkey::varchar;
$$ LANGUAGE sql;
