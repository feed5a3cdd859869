// Stands in for the report renderer of the application (the report layouts and their engine),
// which are not in this repository: it takes the report dialog and prints the report's name, its
// type and each parameter that the dialog holds (each of its own fields that is set and differs from
// a new dialog's, such as today's dates; aliases share one), one "Name=Value" a line, by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace CoreNET.Common.UI
{
    public static class ReportRenderer
    {
        public static void Render(object dialog, TextWriter output)
        {
            Type type = dialog.GetType();
            output.WriteLine("Report: " + type.GetProperty("ReportName").GetValue(dialog, null));
            output.WriteLine("Tipe: " + type.GetProperty("ReportType").GetValue(dialog, null));
            object fresh = Activator.CreateInstance(type);
            SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (FieldInfo f in type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                string name = f.Name.TrimStart('_');
                if (name == "ReportName" || name == "ReportType" || f.Name.Contains("<")) continue;
                object value = f.GetValue(dialog);
                if (value == null || !(value is string || value.GetType().IsPrimitive || value is decimal || value is DateTime) || (value is string && ((string)value).Trim() == "")) continue;
                if (value.Equals(f.GetValue(fresh))) continue;
                parameters[name] = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd")
                    : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            }
            foreach (KeyValuePair<string, string> e in parameters) output.WriteLine(e.Key + "=" + e.Value);
        }
    }
}
