// Stands in for the CoreNET framework of the application's maker, which is not in this repository
// and cannot be had: the business-object base classes and the screen interfaces, with only the
// members that the project's files call, override or implement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;

namespace CoreNET.Common.Base
{
    /// <summary>Names the table and column a field is stored in; the statement maps do the storing.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BOConversionAttribute : Attribute
    {
        public BOConversionAttribute(string table, string column) { }
    }

    public interface IDataControl
    {
        string XMLName { get; set; }
        BaseBO Load(string label);
        IList View(string label);
        void Insert(string label);
        int Update(string label);
        int Delete(string label);
        PropertyInfo GetProperty(string name);
        void SetValue(string name, object value);
        string[] GetFields();
        bool isUnikField(string field, string message);
    }

    public interface IDataControlUI : IDataControl
    {
        IProperties GetProperties();
        DataControlFieldCollection GetColumns();
        Exception ValidateValue(HttpContext page);
    }

    public interface IDataControlUIEntry : IDataControlUI
    {
        HashTableofParameterRow GetEntries(HttpContext page);
    }

    public interface IDataControlUIUniqueFieldEntry : IDataControlUIEntry
    {
    }

    public interface IDataControlTreeView : IDataControlUI
    {
    }

    /// <summary>A business object: its properties are the columns of its statements.</summary>
    [Serializable]
    public class BaseBO : ICloneable
    {
        private string _XMLName;
        public virtual string XMLName
        {
            get { return _XMLName ?? DataMapper.DefaultXMLName(GetType()); }
            set { _XMLName = value; }
        }

        /// <summary>The key and field handed on by the parent screen; a new object has an empty one, whose key callers set.</summary>
        public BaseParameter Parameter { get; set; } = new BaseParameter();

        public virtual HttpContext GetAdapter() { return HttpContext.Current; }
        public HttpContext BaseAdapter { get { return GetAdapter(); } }

        public virtual BaseBO Load(string label) { return DataMapper.Load(this, XMLName, label, this); }
        public virtual BaseBO Load() { return Load(""); }
        public virtual IList View(string label) { return DataMapper.View(this, XMLName, label, this); }
        public virtual void Insert(string label) { DataMapper.Execute(this, XMLName, StatementKind.Insert, label); }
        public virtual int Update(string label) { return DataMapper.Execute(this, XMLName, StatementKind.Update, label); }
        public virtual int Delete(string label) { return DataMapper.Execute(this, XMLName, StatementKind.Delete, label); }

        // The same with the statement of another map, or with the parameters of another object.
        public BaseBO Load(string xmlName, string label) { return DataMapper.Load(this, xmlName, label, this); }
        /// <summary>Loads by the statement labelled with the names of its key fields.</summary>
        public BaseBO Load(string[] keys) { return Load(string.Join("", keys)); }
        public IList View(string label, BaseBO source) { return DataMapper.View(this, XMLName, label, source); }
        public IList View(string xmlName, string label) { return DataMapper.View(this, xmlName, label, this); }
        public IList View(string xmlName, string label, BaseBO source) { return DataMapper.View(this, xmlName, label, source); }
        public void Insert(string xmlName, string label) { DataMapper.Execute(this, xmlName, StatementKind.Insert, label); }
        public int Update(string xmlName, string label) { return DataMapper.Execute(this, xmlName, StatementKind.Update, label); }
        public int Delete(string xmlName, string label) { return DataMapper.Execute(this, xmlName, StatementKind.Delete, label); }
        public IList ExecSP(string name) { return DataMapper.ExecSP(this, name); }

        public PropertyInfo GetProperty(string name) { return DataMapper.FindProperty(GetType(), name); }
        public object GetValue(string name) { return GetProperty(name).GetValue(this, null); }
        public void SetValue(string name, object value) { GetProperty(name).SetValue(this, value, null); }

        /// <summary>The names of the object's public properties.</summary>
        public string[] GetFields()
        {
            List<string> names = new List<string>();
            foreach (PropertyInfo p in GetType().GetProperties()) names.Add(p.Name);
            return names.ToArray();
        }

        public virtual object Clone() { return MemberwiseClone(); }
    }

    [Serializable]
    public class BaseDataControl : BaseBO, IDataControl
    {
        /// <summary>The Mode of an object that the entry form adds.</summary>
        public static class StatMode
        {
            public const int Add = 1;
        }

        public static class LookupType
        {
            public const int DropDownList = 12;
            public const int RadioButtonList = 13;
        }

        public int Mode { get; set; }
        public string Userid { get; set; }
        public bool AllowSuperUser { get; set; }
        public bool ForceOtentikasi { get; set; }
        public IList Listdaft { get; set; }
        public int Hal { get; set; }
        public bool Sinkron { get; set; }
        /// <summary>The row of a list that the grid shows as chosen (screens mark the last one).</summary>
        public bool Selected { get; set; }

        public const int ROW_25 = 25;

        public static IList GetList(BaseBO bo) { return bo.View("All"); }
        public static IList GetList(BaseBO bo, string label) { return bo.View(label); }

        public static IList ExecuteQuery(HttpContext page, string name, Hashtable values) { return DataMapper.ExecSP(name, values); }
        public IList Execute(HttpContext page, string name, Hashtable values) { return DataMapper.ExecSP(name, values); }
        public void ExecuteVoid(HttpContext page, string name, Hashtable values) { DataMapper.ExecSP(name, values); }

        public virtual void SetPageKey(HttpContext page) { }
        public virtual void SetFilterKey(BaseBO bo) { }
        public virtual void SetParamKey(IDataControl dc) { }
        public virtual void SetPrimaryKey() { }
        public virtual void FilterClick(object sender) { }
        /// <summary>The page's check before a save; a screen's own one-argument check hands on to its page's, number 0.</summary>
        public virtual Exception ValidateValue(HttpContext page) { return ValidateValue(page, 0); }
        public virtual Exception ValidateValue(HttpContext page, int n) { return null; }
        public virtual Exception ValidateTotal(HttpContext page, int n = 0) { return null; }
        public virtual void AfterSave() { }
        public virtual void AfterDelete() { }
        public virtual string GetMode() { return "0"; }
        public virtual string GetFormatNoPJK() { return ""; }

        #region numbering and unique fields
        public static string GetNoUrut(IDataControl dc, string field, int digits) { return GetNoUrut(dc, field, digits, "All", "", ""); }
        public static string GetNoUrut(IDataControl dc, string field, string label) { return GetNoUrut(dc, field, 0, label, "", ""); }
        public static string GetNoUrut(IDataControl dc, string field, int digits, string label) { return GetNoUrut(dc, field, digits, label, "", ""); }
        public static string GetNoUrut(IDataControl dc, string field, int digits, string prefix, string separator) { return GetNoUrut(dc, field, digits, "All", prefix, separator); }

        /// <summary>
        /// Sets the field to the next number after the highest among the rows of the label:
        /// the prefix, the number padded to the digits, then the separator. The rows are read from
        /// the map, not through the screen's own View, which may itself number its rows.
        /// </summary>
        public static string GetNoUrut(IDataControl dc, string field, int digits, string label, string prefix, string separator)
        {
            // The rows of the statement of that label, not of a screen's own View, which may itself number.
            return Next(dc, ((BaseBO)dc).View(label, (BaseBO)dc), field, digits, prefix, separator);
        }

        public static string GetNoUrut(IDataControl dc, IList list, string field, int digits, string orderField)
        {
            return Next(dc, list, field, digits, "", "");
        }

        private static string Next(IDataControl dc, IList rows, string field, int digits, string prefix, string separator)
        {
            long max = 0;
            foreach (object row in rows)
            {
                string value = Convert.ToString(((IDataControl)row).GetProperty(field).GetValue(row, null)) ?? "";
                value = value.Trim();
                if (prefix.Length > 0 && value.StartsWith(prefix)) value = value.Substring(prefix.Length);
                if (separator.Length > 0) value = value.Replace(separator, "");
                long n;
                if (long.TryParse(value, out n) && n > max) max = n;
            }
            string next = prefix + (max + 1).ToString().PadLeft(digits, '0') + separator;
            dc.SetValue(field, next);
            return next;
        }

        /// <summary>False, with the message for the user, when another row of the label holds the same value.</summary>
        public static bool isUnikField(IDataControl dc, string label, string field, string message)
        {
            object value = dc.GetProperty(field).GetValue(dc, null);
            Dictionary<string, object> key = new Dictionary<string, object>();
            foreach (object row in dc.View(label))
            {
                object other = ((IDataControl)row).GetProperty(field).GetValue(row, null);
                if (Equals(Convert.ToString(other).Trim(), Convert.ToString(value).Trim()) && !SameKey(dc, row))
                {
                    UtilityUI.AddMessage(((BaseBO)dc).GetAdapter(), message);
                    return false;
                }
            }
            return true;
        }

        public static bool isUnikField(IDataControl dc, string field, string message) { return isUnikField(dc, "All", field, message); }
        public bool isUnikField(string field, string message) { return isUnikField(this, field, message); }

        /// <summary>The row is the object itself when the screen's primary keys hold the same values.</summary>
        private static bool SameKey(IDataControl dc, object row)
        {
            // The screen's own properties: the most derived GetProperties, as screens hide the base's with new.
            MethodInfo m = dc.GetType().GetMethod("GetProperties", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            ViewListProperties p = m == null ? null : m.Invoke(dc, null) as ViewListProperties;
            if (p == null || p.PrimaryKeys == null || ((BaseDataControl)dc).Mode == StatMode.Add) return false;
            foreach (string k in p.PrimaryKeys)
            {
                if (Convert.ToString(dc.GetProperty(k).GetValue(dc, null)).Trim() != Convert.ToString(((IDataControl)row).GetProperty(k).GetValue(row, null)).Trim()) return false;
            }
            return true;
        }
        #endregion
    }

    [Serializable]
    public class BaseDataControlUI : BaseDataControl, IDataControlUI
    {
        public virtual IProperties GetProperties() { return new ViewListProperties(); }
        public virtual DataControlFieldCollection GetColumns() { return new DataControlFieldCollection(); }
        public virtual HashTableofParameterRow GetEntries(HttpContext page) { return new HashTableofParameterRow(); }
    }

    [Serializable]
    public class BaseDataControlUIEntry : BaseDataControlUI, IDataControlUIEntry
    {
        public virtual string[] GetFieldValidate() { return new string[0]; }
        public virtual bool ValidateField(int i) { return true; }

        /// <summary>The entry form is the page engine's; this keeps the names of the entries it keeps.</summary>
        public string[] KeptEntries { get; private set; }
        public void ResetFormEntries(string[] keep) { KeptEntries = keep; }
    }

    [Serializable]
    public class BaseDataControlUIUniqueFieldEntry : BaseDataControlUIEntry, IDataControlUIUniqueFieldEntry
    {
    }
}
