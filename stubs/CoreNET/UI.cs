// Stands in for the CoreNET framework of the application's maker, which is not in this repository
// and cannot be had: the screen description types, plain holders of what the screens set.
using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;

namespace CoreNET.Common.UI
{
    public class IProperties
    {
        public const int ENTRY_STYLE_POPUP = 2;
    }

    /// <summary>What a list screen shows: titles, statement labels, keys and modes.</summary>
    public partial class ViewListProperties : IProperties
    {
        public string TitlePage, TitleList, TitleFilter, WidthForm, WidthPage, LookupLabelQuery;
        public string StatementLabelForDeleteList, StatementLabelForLoadList, StatementLabelForSaveList, StatementLabelForViewList;
        public string[] FindFields, PrimaryKeys, ReadOnlyFields, ExportFields, AllowNulls, LogFields, LookupFindFields,
            TglNotValidFields, TitleLinks, TreeKeys;
        public int[] Footers, WidthLookup;
        public bool CanExport, ForceDelete, ForceEdit, ForceOtentikasi, ForcePageSize, ModePageReport, RefreshFilter, RefreshParent;
        public int ModeGrid, ModePage, PageSize, EntryStyle, ModeEntry, PageEntry, DefaultTabListDetil, ValidatedCol;
        public TreeNodeTypes TreeNodeType;
    }

    public class HashTableofParameterRow : ArrayList
    {
        public HashTableofParameterRow Add(ParameterRow row)
        {
            base.Add(row);
            return this;
        }

        /// <summary>Adds a row to the group with the given number.</summary>
        public HashTableofParameterRow Add(ParameterRow row, int group)
        {
            row.Group = group;
            return Add(row);
        }
    }

    /// <summary>One field of a filter or entry form: "Field=Caption" and how it is edited.</summary>
    public class ParameterRow
    {
        public string Field, Caption, ValueField;
        public int Type, Width, Group, Length;
        public IList List;
        public object Value;
        public bool AllowRefresh, AllowEmpty, Editable = true, Enable = true, Visible = true;
        public string LengthTable, LengthColumn;

        public const int POS_FIRST = 1;
        public const int POS_SECOND = 2;
        public const int GROUP_NUMBER_1 = 1;
        public const int COMBO_DELETE = 15;

        public static class LookupTypes
        {
            public const int None = 0;
            public const int Date = 3;
        }

        public ParameterRow(string fieldCaption, int type, IList list, string valueField, int width = 0)
            : this(fieldCaption)
        {
            Type = type;
            List = list;
            ValueField = valueField;
            Width = width;
        }

        /// <summary>A row that shows a value of its own.</summary>
        public ParameterRow(string fieldCaption, IList list) : this(fieldCaption) { List = list; }
        public ParameterRow(string fieldCaption, object value) : this(fieldCaption) { Value = value; }

        public ParameterRow(string fieldCaption, object value, int type, int width = 0)
            : this(fieldCaption)
        {
            Value = value;
            Type = type;
            Width = width;
        }

        public ParameterRow(string fieldCaption)
        {
            string[] parts = fieldCaption.Split('=');
            Field = parts[0];
            Caption = parts.Length > 1 ? parts[1] : parts[0];
        }

        public ParameterRow SetAllowEmpty(bool value = true) { AllowEmpty = value; return this; }
        public ParameterRow SetAllowRefresh(bool value = true) { AllowRefresh = value; return this; }
        public ParameterRow SetEditable(bool value) { Editable = value; return this; }
        public ParameterRow SetEnable(bool value) { Enable = value; return this; }
        public ParameterRow SetVisible(bool value) { Visible = value; return this; }
        public ParameterRow SetValue(object value) { Value = value; return this; }
        public ParameterRow SetLength(int length) { Length = length; return this; }
        /// <summary>The length is that of the column of the table.</summary>
        public ParameterRow SetLength(string table, string column) { LengthTable = table; LengthColumn = column; return this; }
    }

    public class ParameterRowTextBox : ParameterRow
    {
        public enum Enum_TipeInput { Text, Number, Date }

        public ParameterRowTextBox(HttpContext page, IDataControl dc, string fieldCaption, bool editable = true, int width = 0)
            : base(fieldCaption)
        {
            Editable = editable;
            Width = width;
        }
    }

    public class ParameterRowMemo : ParameterRow
    {
        public ParameterRowMemo(HttpContext page, IDataControl dc, string fieldCaption, bool editable = true, int width = 0)
            : base(fieldCaption)
        {
            Editable = editable;
            Width = width;
        }
    }

    public class ParameterRowNumeric : ParameterRow
    {
        public ParameterRowNumeric(HttpContext page, IDataControl dc, string fieldCaption, int width)
            : base(fieldCaption)
        {
            Width = width;
        }
    }

    public class ParameterRowDate : ParameterRow
    {
        public ParameterRowDate(string fieldCaption, IDataControl dc, bool editable = true)
            : base(fieldCaption)
        {
            Editable = editable;
        }
    }

    public class ParameterRowCek : ParameterRow
    {
        public ParameterRowCek(string fieldCaption, IDataControl dc)
            : base(fieldCaption)
        {
        }
    }

    /// <summary>A lookup field: the properties it fills, their widths, and the script that opens it.</summary>
    public class ParameterRowLookup2 : ParameterRow
    {
        public string[] Fields;
        public int[] Widths;
        public bool[] Editables;
        public string Script, Hint;

        public ParameterRowLookup2(HttpContext page, IDataControl dc, string[] fields, int[] widths, bool[] editables, string caption, string script)
            : base(fields[0] + "=" + caption)
        {
            Fields = fields;
            Widths = widths;
            Editables = editables;
            Script = script;
        }
    }

    /// <summary>A list column with the switches that the screens set on it.</summary>
    public class ListBoundField : BoundField
    {
        public bool IsList;
        public string KeyField;
        public ListBoundField SetIsList(bool value) { IsList = value; return this; }
        public ListBoundField SetKeyField(string value) { KeyField = value; return this; }
    }

    public class LinkBoundField : ListBoundField
    {
    }

    public static class Fields
    {
        public static ListBoundField GetTextBoundField(string fieldCaption) { return Make(new ListBoundField(), fieldCaption, 0, HorizontalAlign.NotSet); }
        public static ListBoundField GetTextBoundField(string fieldCaption, Type type, int width = 0, HorizontalAlign align = HorizontalAlign.NotSet)
        {
            return Make(new ListBoundField(), fieldCaption, width, align);
        }
        public static ListBoundField GetLinkBoundField(string fieldCaption) { return GetLinkBoundField(fieldCaption, typeof(string)); }
        public static ListBoundField GetLinkBoundField(string fieldCaption, Type type, int width = 0, HorizontalAlign align = HorizontalAlign.NotSet)
        {
            return Make(new LinkBoundField(), fieldCaption, width, align);
        }

        private static ListBoundField Make(ListBoundField f, string fieldCaption, int width, HorizontalAlign align)
        {
            string[] parts = fieldCaption.Split('=');
            f.DataField = parts[0];
            f.HeaderText = parts.Length > 1 ? parts[1] : parts[0];
            if (width > 0) f.ItemStyle.Width = Unit.Percentage(width);
            f.ItemStyle.HorizontalAlign = align;
            return f;
        }
    }
}

namespace CoreNET.Common.Base
{
    /// <summary>A value with its text, as a row of a selection list; also the key a detail screen is given.</summary>
    [Serializable]
    public class BaseParameter
    {
        public string Field { get; set; }
        public string Value { get; set; }
        public string Key { get; set; }
        public string Where { get; set; }

        public BaseParameter() { }
        public BaseParameter(string field, string value) { Field = field; Value = value; }
    }

    [Serializable]
    public class ParamaterBO : BaseParameter
    {
    }
}
