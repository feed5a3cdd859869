using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.Host
{
    /// <summary>
    /// The start: does for one screen what the page engine does for one request. It signs in,
    /// creates the screen by class name as TreeViewObject.GetDao does, sets the given properties
    /// and runs one action, printing the rows under the screen's column captions.
    /// </summary>
    public static class Program
    {
        const string Usage = "mono host/bin/Valid49.exe --user ID --password PW [--tahap K] [--menu ID]\n" +
            "    [--session KEY=Class:Prop=V,...] [--query name=value&...] [--parent Class:Prop=V,...]\n" +
            "    Class list|load|insert|update|delete|addchild|addnode|form [label] [Prop=Value ...]\n" +
            "    exim MODE [Prop=Value ...] [UNITKEY|PATHTEMP|PATHFINAL|FILEUPLOADED|INDEX|...=Value ...]\n" +
            "    Class report --query name=REPORT[&suffix=S&form=1] [Prop=Value ...]\n" +
            "    lookup NAME [Prop=Value ...]";

        public static int Main(string[] args)
        {
            try
            {
                return Run(args, Console.Out);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(Message(e));
                return 1;
            }
        }

        /// <summary>The message of the exception that the screen threw, not of its wrappers.</summary>
        public static string Message(Exception e)
        {
            while ((e is TargetInvocationException || e is TypeInitializationException) && e.InnerException != null)
                e = e.InnerException;
            return e.Message;
        }

        public static int Run(string[] args, TextWriter output)
        {
            string user = null, password = null, tahap = null, menu = "0", query = null, parent = null;
            List<string> sessions = new List<string>(), rest = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                bool option = args[i].StartsWith("--") && i + 1 < args.Length;
                switch (option ? args[i] : "")
                {
                    case "--user": user = args[++i]; break;
                    case "--password": password = args[++i]; break;
                    case "--tahap": tahap = args[++i]; break;
                    case "--menu": menu = args[++i]; break;
                    case "--session": sessions.Add(args[++i]); break;
                    case "--query": query = args[++i]; break;
                    case "--parent": parent = args[++i]; break;
                    default: rest.Add(args[i]); break;
                }
            }
            if (user == null || password == null || rest.Count < 2) throw new ArgumentException(Usage);

            HttpContext page = SignIn(user, password, tahap, menu, query);
            foreach (string s in sessions) StoreInSession(page, s);
            if (rest[0] == "lookup") return Lookup(output, rest[1], rest.GetRange(2, rest.Count - 2));

            string action = rest[1];
            if (rest[0] == "exim") return Exim(page, action, rest.GetRange(2, rest.Count - 2), output);
            int first = 2;
            string name = null;
            if (rest.Count > 2 && !rest[2].Contains("="))
            {
                name = rest[2];
                first = 3;
            }
            List<string> values = rest.GetRange(first, rest.Count - first);
            IDataControl screen = Open(rest[0], values, page);
            ViewListProperties properties = Call(screen, "GetProperties") as ViewListProperties;
            if (parent != null)
            {
                // A detail screen opened under the chosen row: its keys come from that row, the given values after them.
                Call(screen, "SetFilterKey", LoadRow(parent, page));
                Set(screen, values);
            }

            switch (action)
            {
                case "list":
                    Print(output, screen, (IList)Call(screen, "View", name ?? Label(properties == null ? null : properties.StatementLabelForViewList, "All")));
                    return 0;
                case "load":
                    object row = Call(screen, "Load", name ?? Label(properties == null ? null : properties.StatementLabelForLoadList, "PK"));
                    if (row == null) throw new Exception("Data tidak ditemukan!");
                    Print(output, screen, new ArrayList { row });
                    return 0;
                case "insert":
                    ((BaseDataControl)screen).Mode = BaseDataControl.StatMode.Add;
                    // The engine fills the new form's key before the user types: the given values come after it.
                    Call(screen, "SetPrimaryKey");
                    Set(screen, values);
                    Validate(screen, page);
                    Call(screen, "Insert", name ?? Label(properties == null ? null : properties.StatementLabelForSaveList, ""));
                    Call(screen, "AfterSave");
                    Print(output, screen, new ArrayList { screen });
                    return 0;
                case "update":
                case "delete":
                    // The page engine edits the row as loaded: the loaded row is kept in the
                    // session, and the edited one is the loaded row with the given values.
                    string loadLabel = Label(properties == null ? null : properties.StatementLabelForLoadList, "PK");
                    object loaded = Call(screen, "Load", loadLabel);
                    if (loaded == null) throw new Exception("Data tidak ditemukan!");
                    if (loaded != screen) Take(screen, loaded);
                    page.Session[ConstantApp.SESSION_CURRENT_OBJECT] = ((BaseBO)screen).Clone();
                    Set(screen, values);
                    if (action == "update") Validate(screen, page);
                    string label = name ?? Label(properties == null ? null : action == "update" ? properties.StatementLabelForSaveList : properties.StatementLabelForDeleteList, "");
                    object rows = Call(screen, action == "update" ? "Update" : "Delete", label);
                    Call(screen, action == "update" ? "AfterSave" : "AfterDelete");
                    output.WriteLine("{0} baris", rows);
                    return 0;
                case "addchild":
                case "addnode":
                    // The chosen row, named by its keys, is the parent of a child or the sibling of a new node.
                    if (Call(screen, "Load", Label(properties == null ? null : properties.StatementLabelForLoadList, "PK")) == null) throw new Exception("Data tidak ditemukan!");
                    page.Session["PARENT"] = ((BaseBO)screen).Clone();
                    Call(screen, action == "addchild" ? "LoadAddChild" : "LoadAddNode", page);
                    ((BaseDataControl)screen).Mode = BaseDataControl.StatMode.Add;
                    Set(screen, values.FindAll(v => !IsKey(properties, v)));
                    Validate(screen, page);
                    Call(screen, "Insert", name ?? Label(properties == null ? null : properties.StatementLabelForSaveList, ""));
                    Call(screen, "AfterSave");
                    if (action == "addchild") Call(screen, "UpdateParent", page);
                    Print(output, screen, new ArrayList { screen });
                    return 0;
                case "form":
                    PrintRows(output, "Filter", Call(screen, "GetFilters", page) as IList);
                    PrintRows(output, "Entri", Call(screen, "GetEntries", page) as IList);
                    return 0;
                case "report":
                    Report(output, screen, values, page);
                    return 0;
                default:
                    throw new ArgumentException(Usage);
            }
        }

        /// <summary>
        /// exim MODE: the export/import page. Its page lives in pExim/ of the application folder (the program's
        /// own, holding App_Data/Par and bin/), so that the dialog's filters read their parameter file; the
        /// dialog takes the Prop=Value pairs, the page's own fields come as upper-case NAME=Value, and
        /// DbUtil.ExecTransfer gets them under the names it reads. Prints GetMessage's text and the download name.
        /// </summary>
        static int Exim(HttpContext signedIn, string mode, List<string> values, TextWriter output)
        {
            HttpContext page = AppPage(signedIn, "pExim/Default.aspx");
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp"));

            Hashtable param = new Hashtable();
            List<string> fields = values.FindAll(v => v.Split('=')[0] != v.Split('=')[0].ToUpperInvariant());
            DialogEximControl dialog = (DialogEximControl)Open("DialogExim", fields, page);
            Call(dialog, "GetFilters", page);
            Set(dialog, fields);
            param["UNITKEY"] = dialog.Unitkey; param["KDUNIT"] = dialog.Kdunit; param["NMUNIT"] = dialog.Nmunit;
            param["TAHUN"] = dialog.Kdtahun; param["KDTAHUN"] = dialog.Kdtahun; param["KDTAHAP"] = dialog.Kdtahap;
            param["TANGGAL"] = dialog.Tanggal; param["BULAN"] = dialog.Kd_bulan; param["MODE"] = mode;
            if (dialog.Kode != null) param["KODE"] = dialog.Kode;
            foreach (string v in values.FindAll(v => !fields.Contains(v)))
            {
                string key = v.Substring(0, v.IndexOf('=')), value = v.Substring(key.Length + 1);
                param[key] = key == "INDEX" ? (object)int.Parse(value) : value;
            }
            try
            {
                Talteno.Valid49.Util.DbUtil.ExecTransfer(page, mode, param);
            }
            catch (Exception e)
            {
                throw new Exception(Talteno.Valid49.Util.DbUtil.GetMessage(0, mode, (string)param["KODE"]) + ": " + Message(e));
            }
            output.WriteLine(Talteno.Valid49.Util.DbUtil.GetMessage(1, mode, (string)param["KODE"]));
            output.WriteLine(page.Session["url"]);
            return 0;
        }

        /// <summary>
        /// The page FILE of the application as the server runs it: the application folder is the program's own
        /// (holding App_Data/Par and bin/), the signed-in session and the request's values carried over, the
        /// page pushed as the handler being run.
        /// </summary>
        static HttpContext AppPage(HttpContext signedIn, string file)
        {
            string app = AppDomain.CurrentDomain.BaseDirectory;
            SimpleWorkerRequest request = new AppRequest(app, file, signedIn.Request.QueryString.ToString());
            // Outside a web server the request maps no path unless it is marked hosted.
            typeof(SimpleWorkerRequest).GetField("hosted", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(request, true);
            HttpContext page = new HttpContext(request);
            SessionStateUtility.AddHttpSessionStateToContext(page, SessionStateUtility.GetHttpSessionStateFromContext(signedIn));
            HttpContext.Current = page;
            Handle(page);
            return page;
        }

        /// <summary>The page that the engine runs for the request, pushed as the handler being run (screens read its master page).</summary>
        static void Handle(HttpContext page)
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            Page handler = new Page();
            page.Handler = handler;
            typeof(HttpContext).GetMethod("PushHandler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { handler });
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handler, new object[] { page });
        }

        /// <summary>A page's request: paths written the Windows way, with backslashes, are mapped too.</summary>
        class AppRequest : SimpleWorkerRequest
        {
            readonly string file;
            public AppRequest(string app, string file, string query) : base("/", app, file, query, new StringWriter()) { this.file = file; }
            public override string GetFilePath() { return "/" + file; }
            public override string MapPath(string path) { return base.MapPath(path.Replace('\\', '/')); }
        }

        /// <summary>
        /// The report page's part: the dialog into the session, filled by the screen's SetParamReport
        /// (the given values stand for the chosen row) or, for the dialog itself, by the given values;
        /// then the dialog's filters of the report's parameter file, and the dialog to the renderer.
        /// </summary>
        static void Report(TextWriter output, IDataControl screen, List<string> values, HttpContext page)
        {
            page = AppPage(page, "Default.aspx");
            if (!(screen is DialogReportControl) && screen.GetType().GetMethod("SetParamReport", Type.EmptyTypes) == null)
                throw new Exception("Layar " + screen.GetType().Name + " tidak punya laporan");
            DialogReportControl dialog = screen as DialogReportControl ?? new DialogReportControl();
            page.Session[ConstantApp.SESSION_OBJECT_FOR_REPORT] = dialog;
            if (dialog != screen)
            {
                Call(screen, "SetParamReport");
                dialog.SetPageKey(page);
            }
            dialog.GetFilters(page);
            if (dialog.ReportName == null) dialog.ReportName = page.Request["name"] + ".rpt";
            ReportRenderer.Render(dialog, output);
        }

        /// <summary>The lookup page's part: the select NAME of db/maps/Lookup.xml, @Prop bound from the given values, its rows.</summary>
        static int Lookup(TextWriter output, string name, List<string> values)
        {
            Hashtable bound = new Hashtable();
            foreach (string pair in values)
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) throw new ArgumentException("Bukan Prop=Value: " + pair);
                bound[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            foreach (object[] row in CoreNET.Common.DataAccess.DataMapper.Rows("Lookup", name, bound))
                output.WriteLine(string.Join("\t", Array.ConvertAll(row, Text)));
            return 0;
        }

        /// <summary>Loads the user, compares the stored password and fills the session the screens read.</summary>
        static HttpContext SignIn(string userid, string password, string tahap, string menu, string query)
        {
            HttpContext page = new HttpContext(
                new HttpRequest("", "http://localhost/Default.aspx", "id=" + menu + (query == null ? "" : "&" + query)),
                new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(page, new HttpSessionStateContainer(
                Guid.NewGuid().ToString(), new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = page;
            Handle(page);

            WebuserControl user = new WebuserControl();
            user.Userid = userid;
            if (user.Load("PK") == null || user.Pwd == null || user.Pwd.Trim() != UtilityUI.Encode(password))
                throw new Exception("User ID atau password salah!");
            page.Session["DataUser"] = user;
            page.Session[Talteno.Valid49.Util.Constant.SESSION_USERID] = user.Userid;
            page.Session[Talteno.Valid49.Util.Constant.SESSION_KDTAHAP] = tahap ?? (user.Kdtahap ?? "").Trim();
            // The licence's answer to "is this the region's own machine" (its CPU id list): none here, so no.
            page.Session[Utility49.SESSION_PEMDAID] = false;
            ConstantUI.StatusAdmin = !Utility49.IsStandarGroup(page);
            // The users signed in to the application: in this one request, this user.
            if (page.Application != null) page.Application["DataUsers"] = new ArrayList { user.Userid.Trim() };
            return page;
        }

        /// <summary>KEY=Class:Prop=V,...: the row of those keys, under the session key that a detail screen reads.</summary>
        static void StoreInSession(HttpContext page, string spec)
        {
            int eq = spec.IndexOf('='), colon = spec.IndexOf(':', eq + 1);
            if (eq < 0) throw new ArgumentException(Usage);
            string key = spec.Substring(0, eq);
            FieldInfo named = typeof(ConstantApp).GetField(key);
            if (named != null) key = (string)named.GetValue(null);
            // KEY=value without a class: the plain value the engine keeps there (the open tab's number).
            page.Session[key] = colon < 0 ? (object)spec.Substring(eq + 1) : LoadRow(spec.Substring(eq + 1), page);
        }

        /// <summary>Class:Prop=V,...: that row, loaded by its screen's load label.</summary>
        static BaseBO LoadRow(string spec, HttpContext page)
        {
            int colon = spec.IndexOf(':');
            if (colon < 0) throw new ArgumentException(Usage);
            List<string> values = new List<string>(spec.Substring(colon + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            IDataControl row = Open(spec.Substring(0, colon), values, page);
            ViewListProperties p = Call(row, "GetProperties") as ViewListProperties;
            if (Call(row, "Load", Label(p == null ? null : p.StatementLabelForLoadList, "PK")) == null)
                throw new Exception("Data tidak ditemukan: " + spec);
            return (BaseBO)row;
        }

        /// <summary>
        /// The page engine's checks before a save: each field of GetFieldValidate through ValidateField,
        /// refused with the message that the screen added, then ValidateValue, whose exception is the refusal.
        /// </summary>
        static void Validate(IDataControl screen, HttpContext page)
        {
            string[] fields = Call(screen, "GetFieldValidate") as string[] ?? new string[0];
            for (int i = 0; i < fields.Length; i++)
            {
                page.Session["message"] = null;
                object valid = Call(screen, "ValidateField", i);
                if (valid is bool && !(bool)valid)
                    throw new Exception((page.Session["message"] as string) ?? ("Isian " + fields[i] + " tidak sah!"));
            }
            Exception refusal = Call(screen, "ValidateValue", page) as Exception;
            if (refusal != null) throw refusal;
        }

        /// <summary>The values of the row that a screen's Load returned in its place (the row of its kind), as the form shows them.</summary>
        static void Take(IDataControl screen, object row)
        {
            foreach (PropertyInfo p in row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo q = screen.GetProperty(p.Name);
                if (p.Name == "XMLName" || !p.CanRead || q == null || !q.CanWrite || p.GetIndexParameters().Length > 0 || !q.PropertyType.IsAssignableFrom(p.PropertyType)) continue;
                object value = p.GetValue(row, null);
                if (value != null) q.SetValue(screen, value, null);
            }
        }

        static bool IsKey(ViewListProperties properties, string pair)
        {
            string prop = pair.Split('=')[0];
            return properties != null && properties.PrimaryKeys != null &&
                Array.Exists(properties.PrimaryKeys, k => k.Equals(prop, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The screen of that class, as TreeViewObject.GetDao makes it, with the values and the page's keys set.</summary>
        static IDataControl Open(string className, List<string> values, HttpContext page)
        {
            string name = className.EndsWith("Control") ? className.Substring(0, className.Length - "Control".Length) : className;
            IDataControl screen;
            try
            {
                screen = new TreeViewObject().GetDao(name);
            }
            catch (ArgumentNullException)
            {
                // A class whose name doesn't end in Control (BkpajakdetControl36): by its own full name.
                Type type = Type.GetType("Talteno.Valid49.BO." + className + ",Talteno.Valid49");
                screen = type == null ? null : Activator.CreateInstance(type) as IDataControl;
            }
            if (screen == null) throw new Exception("Layar " + className + " tidak ada");
            Set(screen, values);
            Call(screen, "SetPageKey", page);
            return screen;
        }

        static string Label(string label, string fallback)
        {
            return label ?? fallback;
        }

        /// <summary>Sets Prop=Value pairs; Prop may name a property of a property, as Parameter.Key.</summary>
        static void Set(object target, List<string> values)
        {
            foreach (string pair in values)
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) throw new ArgumentException("Bukan Prop=Value: " + pair);
                object owner = target;
                string[] path = pair.Substring(0, eq).Split('.');
                for (int i = 0; i < path.Length; i++)
                {
                    PropertyInfo p = owner.GetType().GetProperty(path[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy);
                    if (p == null) throw new Exception(owner.GetType().Name + " tidak punya " + path[i]);
                    if (i < path.Length - 1)
                    {
                        object inner = p.GetValue(owner, null);
                        if (inner == null)
                        {
                            inner = Activator.CreateInstance(p.PropertyType);
                            p.SetValue(owner, inner, null);
                        }
                        owner = inner;
                    }
                    else
                    {
                        p.SetValue(owner, Convert(pair.Substring(eq + 1), p.PropertyType), null);
                    }
                }
            }
        }

        static object Convert(string value, Type type)
        {
            if (type == typeof(string)) return value;
            if (type == typeof(DateTime)) return DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "Y";
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Calls the most derived public method of that name whose parameters take the arguments.</summary>
        static object Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method || !Takes(m.GetParameters(), args)) continue;
                    return m.Invoke(target, args);
                }
            }
            return null;
        }

        static bool Takes(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length) return false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == null ? parameters[i].ParameterType.IsValueType : !parameters[i].ParameterType.IsInstanceOfType(args[i]))
                    return false;
            }
            return true;
        }

        /// <summary>The rows under the captions of the screen's columns.</summary>
        static void Print(TextWriter output, IDataControl screen, IList rows)
        {
            List<BoundField> columns = new List<BoundField>();
            foreach (object c in (IEnumerable)Call(screen, "GetColumns"))
            {
                if (c is BoundField) columns.Add((BoundField)c);
            }
            output.WriteLine(string.Join("\t", columns.ConvertAll(c => c.HeaderText).ToArray()));
            foreach (object row in rows ?? new ArrayList())
            {
                output.WriteLine(string.Join("\t", columns.ConvertAll(c =>
                {
                    PropertyInfo p = row.GetType().GetProperty(c.DataField, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy);
                    return p == null ? "" : Text(p.GetValue(row, null));
                }).ToArray()));
            }
        }

        static void PrintRows(TextWriter output, string kind, IList rows)
        {
            if (rows == null) return;
            foreach (ParameterRow r in rows) output.WriteLine(kind + ": " + r.Caption);
        }

        static string Text(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd");
            return System.Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
        }
    }
}
