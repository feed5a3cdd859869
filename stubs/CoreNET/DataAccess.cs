// Stands in for the CoreNET framework of the application's maker, which is not in this repository
// and cannot be had: its data access, here against PostgreSQL through Npgsql.
//  - statements live in db/maps/<XMLName>.xml, one per label and kind (select, insert, update,
//    delete); a label that the map lacks is an error that names the map and the label;
//  - @Name in a statement is the object's property Name (case-insensitive), sent as a parameter;
//  - result columns fill the properties of the same name;
//  - a stored procedure is the PostgreSQL function of that name, its arguments bound by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Npgsql;
using NpgsqlTypes;
using CoreNET.Common.Base;

namespace CoreNET.Common.DataAccess
{
    public enum StatementKind { Select, Insert, Update, Delete }

    public static class DataMapper
    {
        private static readonly Dictionary<string, XmlDocument> Maps = new Dictionary<string, XmlDocument>(StringComparer.OrdinalIgnoreCase);
        private static readonly Regex ParameterName = new Regex(@"(?<![@\w])@(\w+)");

        public static string DefaultXMLName(Type type)
        {
            string name = type.Name;
            return name.EndsWith("Control") ? name.Substring(0, name.Length - "Control".Length) : name;
        }

        /// <summary>Fills the object from the first row of the statement, its parameters taken from the source.</summary>
        public static BaseBO Load(BaseBO bo, string xmlName, string label, BaseBO source)
        {
            using (NpgsqlConnection cn = Open())
            using (NpgsqlCommand cmd = Command(cn, source, xmlName, StatementKind.Select, label))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                if (!reader.Read()) return null;
                Fill(bo, reader);
                return bo;
            }
        }

        /// <summary>A new object of the type of bo for each row of the statement, its parameters taken from the source.</summary>
        public static IList View(BaseBO bo, string xmlName, string label, BaseBO source)
        {
            IList list = new ArrayList();
            using (NpgsqlConnection cn = Open())
            using (NpgsqlCommand cmd = Command(cn, source, xmlName, StatementKind.Select, label))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    BaseBO row = (BaseBO)Activator.CreateInstance(bo.GetType());
                    Fill(row, reader);
                    list.Add(row);
                }
            }
            return list;
        }

        public static int Execute(BaseBO bo, string xmlName, StatementKind kind, string label)
        {
            using (NpgsqlConnection cn = Open())
            using (NpgsqlCommand cmd = Command(cn, bo, xmlName, kind, label))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Calls the function of that name, each argument taken from the property of its name.
        /// A function that returns rows of a named composite type (RETURNS SETOF a type) gives new
        /// objects of the type of bo, filled by column name, as View does; a function that returns a
        /// plain value (RETURNS numeric) gives that value; any other gives object[] rows.
        /// </summary>
        public static IList ExecSP(BaseBO bo, string name)
        {
            return Call(name, delegate(string arg)
            {
                PropertyInfo p = FindProperty(bo.GetType(), arg);
                if (p == null) throw new Exception("Prosedur " + name + ": " + bo.GetType().Name + " tidak punya " + arg);
                return Value(p.GetValue(bo, null), p.PropertyType);
            }, bo.GetType());
        }

        /// <summary>Calls the function of that name, each argument taken from the entry of its name.</summary>
        public static IList ExecSP(string name, Hashtable values)
        {
            Hashtable byName = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (DictionaryEntry e in values) byName[((string)e.Key).TrimStart('@')] = e.Value;
            return Call(name, delegate(string arg)
            {
                if (!byName.ContainsKey(arg)) throw new Exception("Prosedur " + name + ": nilai " + arg + " tidak ada");
                return byName[arg] ?? DBNull.Value;
            }, null);
        }

        /// <summary>
        /// The rows of the select of that label, each an object[] of its columns in order; each @Name
        /// bound from the entry of that name (case-insensitive), NULL where none, its type left to the server.
        /// </summary>
        public static IList Rows(string xmlName, string label, Hashtable values)
        {
            Hashtable byName = new Hashtable(values, StringComparer.OrdinalIgnoreCase);
            IList rows = new ArrayList();
            using (NpgsqlConnection cn = Open())
            using (NpgsqlCommand cmd = new NpgsqlCommand(Statement(xmlName, StatementKind.Select, label), cn))
            {
                foreach (Match m in ParameterName.Matches(cmd.CommandText))
                {
                    if (cmd.Parameters.Contains(m.Groups[1].Value)) continue;
                    cmd.Parameters.Add(new NpgsqlParameter(m.Groups[1].Value, NpgsqlDbType.Unknown) { Value = byName[m.Groups[1].Value] ?? DBNull.Value });
                }
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        /// <summary>Runs the function with the next value of the key counter of the table.</summary>
        public static string NextKey(string table)
        {
            using (NpgsqlConnection cn = Open())
            using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT nextkey(@tablename)", cn))
            {
                cmd.Parameters.AddWithValue("tablename", table);
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        private static IList Call(string name, Func<string, object> argument, Type rowType)
        {
            IList rows = new ArrayList();
            using (NpgsqlConnection cn = Open())
            {
                char kind;
                string[] args = Arguments(cn, name, out kind);
                List<string> marks = new List<string>();
                using (NpgsqlCommand cmd = new NpgsqlCommand())
                {
                    cmd.Connection = cn;
                    for (int i = 0; i < args.Length; i++)
                    {
                        marks.Add("@p" + i);
                        cmd.Parameters.AddWithValue("p" + i, argument(args[i]));
                    }
                    cmd.CommandText = "SELECT * FROM " + name.ToLowerInvariant() + "(" + string.Join(", ", marks.ToArray()) + ")";
                    try
                    {
                        using (NpgsqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                if (kind == 'b' || kind == 'd')
                                {
                                    rows.Add(reader.GetValue(0));
                                    continue;
                                }
                                if (kind == 'c' && rowType != null)
                                {
                                    BaseBO bo = (BaseBO)Activator.CreateInstance(rowType);
                                    Fill(bo, reader);
                                    rows.Add(bo);
                                    continue;
                                }
                                object[] row = new object[reader.FieldCount];
                                reader.GetValues(row);
                                rows.Add(row);
                            }
                        }
                    }
                    catch (PostgresException e) when (e.SqlState == "P0001")
                    {
                        // A procedure's own refusal (RAISE EXCEPTION) reaches the screen as its message alone.
                        throw new Exception(e.MessageText);
                    }
                }
            }
            return rows;
        }

        /// <summary>The function's argument names, and the kind of type it returns (pg_type.typtype).</summary>
        private static string[] Arguments(NpgsqlConnection cn, string name, out char kind)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "SELECT coalesce(proargnames, '{}'), pronargs, t.typtype FROM pg_proc JOIN pg_type t ON t.oid = prorettype WHERE proname = lower(@name)", cn))
            {
                cmd.Parameters.AddWithValue("name", name);
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    if (!reader.Read()) throw new Exception("Prosedur " + name + " tidak ada di basis data");
                    string[] names = (string[])reader.GetValue(0);
                    int count = reader.GetInt16(1);
                    kind = reader.GetChar(2);
                    string[] args = new string[count];
                    Array.Copy(names, args, count);
                    return args;
                }
            }
        }

        private static NpgsqlConnection Open()
        {
            string cs = ProgramConfig.Get("connectionStrings/add[@name='Valid49']", "connectionString");
            if (cs == null) throw new Exception("connectionStrings[\"Valid49\"] tidak ada di file .config program");
            NpgsqlConnection cn = new NpgsqlConnection(cs);
            cn.Open();
            return cn;
        }

        private static NpgsqlCommand Command(NpgsqlConnection cn, BaseBO bo, string xmlName, StatementKind kind, string label)
        {
            string sql = Statement(xmlName, kind, label ?? "");
            NpgsqlCommand cmd = new NpgsqlCommand(sql, cn);
            foreach (Match m in ParameterName.Matches(sql))
            {
                string name = m.Groups[1].Value;
                if (cmd.Parameters.Contains(name)) continue;
                PropertyInfo p = FindProperty(bo.GetType(), name);
                if (p == null) throw new Exception("Peta " + xmlName + ", label '" + label + "': " + bo.GetType().Name + " tidak punya " + name);
                NpgsqlParameter parameter = cmd.Parameters.AddWithValue(name, Value(p.GetValue(bo, null), p.PropertyType));
                NpgsqlDbType type;
                if (DbTypes.TryGetValue(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType, out type)) parameter.NpgsqlDbType = type;
            }
            return cmd;
        }

        /// <summary>The type a parameter is sent as, by the type of its property, so that NULL is typed too.</summary>
        private static readonly Dictionary<Type, NpgsqlDbType> DbTypes = new Dictionary<Type, NpgsqlDbType>
        {
            { typeof(string), NpgsqlDbType.Varchar }, { typeof(int), NpgsqlDbType.Integer }, { typeof(long), NpgsqlDbType.Bigint },
            { typeof(short), NpgsqlDbType.Smallint }, { typeof(decimal), NpgsqlDbType.Numeric }, { typeof(double), NpgsqlDbType.Double },
            { typeof(bool), NpgsqlDbType.Boolean }, { typeof(DateTime), NpgsqlDbType.Timestamp }
        };

        private static object Value(object value, Type type)
        {
            if (value == null) return DBNull.Value;
            if (type == typeof(DateTime) && (DateTime)value == default(DateTime)) return DBNull.Value;
            return value;
        }

        private static void Fill(BaseBO bo, NpgsqlDataReader reader)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                PropertyInfo p = FindProperty(bo.GetType(), reader.GetName(i));
                if (p == null || !p.CanWrite) continue;
                object value = reader.GetValue(i);
                if (value == DBNull.Value)
                {
                    value = p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null;
                }
                else
                {
                    Type target = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    value = Convert.ChangeType(value, target);
                }
                p.SetValue(bo, value, null);
            }
        }

        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }

        private static string Statement(string xmlName, StatementKind kind, string label)
        {
            XmlDocument map;
            lock (Maps)
            {
                if (!Maps.TryGetValue(xmlName, out map))
                {
                    string file = Path.Combine(MapFolder(), xmlName + ".xml");
                    if (!File.Exists(file)) throw new Exception("Peta " + xmlName + " tidak ada (" + file + ")");
                    map = new XmlDocument();
                    map.Load(file);
                    Maps[xmlName] = map;
                }
            }
            foreach (XmlElement e in map.DocumentElement.GetElementsByTagName(kind.ToString().ToLowerInvariant()))
            {
                if (e.GetAttribute("label") == label) return e.InnerText;
            }
            throw new Exception("Peta " + xmlName + " tidak punya " + kind.ToString().ToLowerInvariant() + " berlabel '" + label + "'");
        }

        /// <summary>appSettings["Valid49.Maps"], else the db/maps folder above the running program.</summary>
        private static string MapFolder()
        {
            string setting = ProgramConfig.AppSetting("Valid49.Maps");
            if (!string.IsNullOrEmpty(setting)) return setting;
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "db", "maps");
                if (Directory.Exists(candidate)) return candidate;
            }
            throw new Exception("Folder db/maps tidak ditemukan");
        }
    }

    /// <summary>
    /// The running program's .config file, read as XML: with an HttpContext present, Mono's
    /// ConfigurationManager looks for a web.config instead.
    /// </summary>
    public static class ProgramConfig
    {
        private static XmlDocument config;

        public static string Get(string path, string attribute)
        {
            if (config == null)
            {
                XmlDocument doc = new XmlDocument();
                string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                if (File.Exists(file)) doc.Load(file); else doc.LoadXml("<configuration/>");
                config = doc;
            }
            XmlElement e = config.DocumentElement.SelectSingleNode(path) as XmlElement;
            return e == null ? null : e.GetAttribute(attribute);
        }

        public static string AppSetting(string key)
        {
            return Get("appSettings/add[@key='" + key + "']", "value");
        }
    }
}
