// Stands in for the CoreNET framework of the application's maker, which is not in this repository
// and cannot be had: its helper functions, with only the members that the project's files call.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using CoreNET.Common.Base;

namespace CoreNET.Common.UI
{
    public static class UtilityUI
    {
        /// <summary>The stored form of a password: the SHA-256 of its UTF-8 bytes, in hexadecimal.</summary>
        public static string Encode(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        /// <summary>The quarter (1 to 4) of a month (1 to 12).</summary>
        public static int GetTriwulan(int month) { return (month + 2) / 3; }

        /// <summary>Evaluates an arithmetic expression such as "1500 * 0.25"; no expression (the "-" of a header line) is 0.</summary>
        public static double ParseEkspresi(string expression)
        {
            try
            {
                return Convert.ToDouble(new DataTable().Compute(expression, null));
            }
            catch (SyntaxErrorException)
            {
                return 0;
            }
        }

        /// <summary>The number of whole-rupiah digits below the smallest coin, 100: two.</summary>
        public static int GetMinDigit(decimal value) { return Math.Abs(value) >= 100 ? 2 : 0; }
        public static int GetMinDigit(double value) { return GetMinDigit((decimal)value); }

        /// <summary>Rounds to a multiple of ten to the power of the digit.</summary>
        public static decimal Round(decimal value, int digit)
        {
            decimal step = (decimal)Math.Pow(10, digit);
            return Math.Round(value / step, MidpointRounding.AwayFromZero) * step;
        }
        public static double Round(double value, int digit) { return (double)Round((decimal)value, digit); }

        /// <summary>The first and last day of the range: the whole year, or the month given (1 to 12).</summary>
        public static void SetDate(int year, int month, out DateTime first, out DateTime last)
        {
            if (month >= 1 && month <= 12)
            {
                first = new DateTime(year, month, 1);
                last = first.AddMonths(1).AddDays(-1);
            }
            else
            {
                first = new DateTime(year, 1, 1);
                last = new DateTime(year, 12, 31);
            }
        }

        /// <summary>Keeps the message for the user in the session entry "message".</summary>
        public static void AddMessage(HttpContext page, string message)
        {
            if (page != null && page.Session != null) page.Session["message"] = message;
        }
        public static void AddMessage(Page page, string message) { page.Session["message"] = message; }

        public static Control SearchControl(Control root, string id)
        {
            if (root == null) return null;
            if (root.ID == id) return root;
            foreach (Control c in root.Controls)
            {
                Control found = SearchControl(c, id);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The lines of the parameter file of a report, "Field=Title" each.</summary>
        public static ArrayList LoadParameter(Page page, string folder, string name)
        {
            ArrayList lines = new ArrayList();
            foreach (string line in File.ReadAllLines(page.Server.MapPath(folder + name + ".par")))
            {
                if (line.Trim().Length > 0) lines.Add(line.Trim());
            }
            return lines;
        }
        public static ArrayList LoadParameter(Page page, string name) { return LoadParameter(page, @"~\App_Data\Par\", name); }

        /// <summary>Writes the rows as a CSV file, one column a property.</summary>
        public static void GenerateCSV(IList rows, string file, params string[] fields)
        {
            using (StreamWriter w = new StreamWriter(file))
            {
                w.WriteLine(string.Join(",", fields));
                foreach (object row in rows)
                {
                    string[] values = new string[fields.Length];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        object v = row.GetType().GetProperty(fields[i]).GetValue(row, null);
                        values[i] = "\"" + Convert.ToString(v).Replace("\"", "\"\"") + "\"";
                    }
                    w.WriteLine(string.Join(",", values));
                }
            }
        }
    }

    /// <summary>Settings of the application, from appSettings of the running program.</summary>
    public static class ControlManager
    {
        public static object GetConfiguration(string key)
        {
            string value = CoreNET.Common.DataAccess.ProgramConfig.AppSetting(key);
            int number;
            return int.TryParse(value, out number) ? (object)number : value;
        }
    }

    /// <summary>The lookups of the framework's own tables: roles and user groups.</summary>
    public static class ParameterRowCommon
    {
        public static ParameterRowLookup2 GetRowLookupRoleid(HttpContext page, IDataControl dc, bool entry)
        {
            ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc,
                new string[] { "Role", "Roleid", "Roleid" }, new int[] { 60, 25, 0 }, new bool[] { true, true, !entry },
                "Role", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupRole&RET_Role=1&RET_Roleid=2&PKRET_Roleid=0','{0}','{1}','{2}')");
            pr.AllowRefresh = !entry;
            return pr;
        }

        public static ParameterRowLookup2 GetRowLookupGroupid(HttpContext page, IDataControl dc, bool entry)
        {
            ParameterRowLookup2 pr = new ParameterRowLookup2(page, dc,
                new string[] { "Nmgroup", "Groupid", "Groupid" }, new int[] { 60, 25, 0 }, new bool[] { true, true, !entry },
                "Group", "return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupGroup&RET_Nmgroup=1&RET_Groupid=2&PKRET_Groupid=0','{0}','{1}','{2}')");
            pr.AllowRefresh = !entry;
            return pr;
        }
    }
}

namespace CoreNET.Common.Base
{
    public static class UtilityBO
    {
        /// <summary>The sum of the field over the rows of the label.</summary>
        public static decimal GetTotal(string label, IDataControl bo, string field)
        {
            decimal total = 0;
            foreach (object row in bo.View(label))
            {
                total += Convert.ToDecimal(row.GetType().GetProperty(field).GetValue(row, null));
            }
            return total;
        }
    }

    /// <summary>The statement labels that every map has.</summary>
    public static class Session
    {
        public const string STATEMENT_FOR_LOAD_PK = "PK";
        public const string STATEMENT_FOR_VIEW_ALL = "All";
    }
}

namespace CoreNET.Common.Variables
{
    public static class Constants
    {
        public const string QUERY_LABEL_ALL = "All";
    }
}
