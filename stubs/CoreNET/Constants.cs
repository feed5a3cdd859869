// Stands in for the CoreNET framework of the application's maker, which is not in this repository
// and cannot be had: the session keys and the mode numbers that the screens name. The numbers are
// this stand-in's own; a flag that the screens combine with | or + has a bit of its own.
namespace CoreNET.Common.UI
{
    public partial class ViewListProperties
    {
        public const int EntryLayoutTable = 1;
        public const int EntryLayoutView = 2;
        public const int READ_ONLY = 1;
        public const int MODE_LIST_ON_DOWN = 2;
        public const int FORM_INPUT = 4;
        public const int EDITED = 8;
        public const int EDITED_WITH_DISPLAY_LIST = 16;
        public const int ENTRY_STYLE_INNERBOX = 32;
        public const int GridViewOnly = 64;
        public const int ViewForList = 128;
        public const int GridEditableAdd = 256;
        public const int EditableForListDetil = 512;
        public const int ViewForListDetil = 1024;
        public const int MASTER_FORM_WITH_DATAGRID = 2048;
        public const int GRIDMODE_NONE = 4096;
        public const int GRIDMODE_WITH_EDIT = 8192;
        public const int SHOW_MENU_EDIT_DETAIL = 16384;
        public const int EDIT_SINGLE_DETAIL = 32768;
        public const int EDIT_SHOW_LIST_DETAIL = 65536;
        public const int SPC = 131072;
        public const int MODE_SELECT = 262144;
        public const int STYLE_ENTRY1PH = 524288;
        public const int STYLE_ENTRY1P = 1048576;
        public const int MODE_EDIT = 2097152;
        public const int MODE_VIEW = 4194304;
        public const int GRID_ALL = 8388608;
        public const int GRID_COMPACT = 16777216;
        public const int PAGE_100_100 = 33554432;
        public const int PAGE_DELETE_ENTRY_100_100 = 67108864;
        public const int ViewOnly = 134217728;
        public const int MODE_NONE = 268435456;
        public const int MODE_GRID_READ_ONLY = 536870912;
        public const int MODE_GRID_ADD = 1030;
        public const int MODE_PAGE_READ_ONLY = 1031;
        public const int STYLE_FORM_DIALOG_ENTRY = 1032;
        public static class ModeAll
        {
            public const int ViewDelete = 1;
            public const int None = 2;
            public const int Insert = 4;
            public const int Edit = 8;
            public const int Delete = 16;
        }
        public static class EntryStyleAll
        {
            public const int PopUp = 1;
            public const int Normal = 2;
        }
        public static class PageMode
        {
            public const int View = 1;
            public const int Edit = 2;
            public const int Delete = 4;
            public const int Sort = 8;
            public const int Filter = 16;
            public const int Draft = 32;
            public const int Final = 64;
            public const int Add = 128;
            public const int ListOnly = 256;
        }
        public static class GridMode
        {
            public const int viewonly = 1;
            public const int register = 2;
            public const int Hide = 4;
            public const int editable = 8;
            public const int admin = 16;
            public const int tree = 32;
            public const int ReadOnly = 64;
            public const int Edit = 128;
        }
        public static class EntryStyles
        {
            public const int JustOverlayed = 1;
            public const int Overlayed = 2;
            public const int Grid = 4;
            public const int EntryMemo = 8;
            public const int Dialog = 16;
            public const int SELECT_BUTTON_WITH_VALUE = 32;
            public const int DoubleColumn = 64;
            public const int SingleColumn = 128;
            public const int Entry = 256;
            public const int XPageList = 512;
            public const int SELECT_BUTTON = 1024;
        }
        public static class ModePageGrid
        {
            public const int Both = 1;
            public const int Default = 2;
        }
        public static class ModePageView
        {
            public const int LO = 1;
            public const int EntryKasLO = 2;
            public const int Entry = 4;
        }
        public static class ModeInPage
        {
            public const int Post = 1;
            public const int Show = 2;
            public const int None = 4;
            public const int Update = 8;
            public const int Insert = 16;
        }
        public static class ModeInGrid
        {
            public const int ModeReadOnly = 1;
            public const int ModeUpdate = 2;
            public const int ModeNone = 4;
        }
        public static class GridModes
        {
            public const int BoundFields = 1;
        }
        public static class PageModes
        {
            public const int EditMode = 1;
        }
        public static class PageStyle
        {
            public const int VIEW_GRID = 1;
            public const int ALL = 2;
            public const int ID = 4;
            public const int NONE = 8;
            public const int EDIT_GRID = 16;
        }
        public static class GridStyle
        {
            public const int VIEW_GRID = 1;
            public const int SELECT_BUTTON_AND_NEW = 2;
            public const int EDIT_BUTTON_AND_INSERT_AND_DELETE_BUTTON = 4;
        }
        public static class PageStatePostback
        {
            public const int VIEW_PAGE_TITLELINK = 1;
        }
        public static class Mode
        {
            public const int None = 1;
            public const int Edit = 2;
            public const int CRUD = 4;
        }
        public static class Page
        {
            public const int MaintainSubKegiatanRp = 1;
            public const int Standart = 2;
            public const int Edit = 4;
        }
        public static class Entry
        {
            public const int Columns = 1;
            public const int Horizontal = 2;
        }
        public static class EntryMode
        {
            public const int Separated = 1;
        }
    }
    public static class ConstantUI
    {
        public const int PAGE = 1;
        public const bool ENDABLED_TEXTBOX = true;
        public static bool StatusAdmin;
        public const int GRID_UPDATE = 2;
        public const int PAGE_ENTRY_MASTER_FORM = 4;
        public const int PAGE_LIST = 8;
        public const int GRID_VIEW = 16;
        public const int PAGE_ENTRY = 32;
        public const int ENTRY_TABLE = 64;
    }

    public static class ModeType
    {
        public const int hapus = 1;
        public const int edit = 2;
        public const int tambah = 4;
    }
    public static class Global
    {
        public const int MODE_ENTRY_DETAIL_NONE = 1;
        public const int MODE_GRID_READ_ONLY = 2;
        public const int MODE_ENTRY_DETAIL_LIST = 4;
        public const int MODE_GRID_SEARCH = 8;
        public const int MODE_GRID_INSERT = 16;
        public const int FOOTER_NAVIGATION = 32;
        public const int FOOTER_BUTTON_BACK = 64;
        public const int FOOTER_MESSAGE_BOTTOM = 128;
        public const int ENTRY_STYLE_LIST = 256;
    }
    public static class EntryStyleType
    {
        public const int ENTRY_ADDITION = 1;
        public const int ENTRY_NORMAL = 2;
        public const int OneColumn = 4;
        public const int Page = 8;
        public const int TwoColumns = 16;
        public const int UsingEntryAndSubmitButtonSingle = 32;
        public const int UsingEntryAndSubmitButtonDetail = 64;
    }
    public static class ParameterRowMode
    {
        public const int Default = 1;
        public const int DropDownList = 2;
    }
    public static class ProviderMode
    {
        public const int View5 = 1;
        public const int Insert = 2;
        public const int Update = 4;
    }
    public static class MPage
    {
        public const int Page = 1;
        public const int AJAXEntryList = 2;
        public const int AJAXEntry = 4;
    }
    public static class MGrid
    {
        public const int View = 1;
        public const int AJAXNew = 2;
    }
    public static class EnumModePage
    {
        public const int PreviewBigList = 1;
        public const int NewRecord = 2;
        public const int Link = 4;
        public const int ParentChild = 8;
    }
    public static class ModePageList
    {
        public const int BrowseMode = 1;
        public const int TreeView = 2;
        public const int ValidOnly = 4;
        public const int ValidStatementOnly = 8;
    }
    public static class ModeGridList
    {
        public const int ReadOnlyAndEditAndDeleteButton = 1;
        public const int ReadOnly = 2;
        public const int ReadOnlyAndPaging = 4;
    }
    public static class EnumModeGrid
    {
        public const int Edit = 1;
        public const int EditNonAux = 2;
    }
    public static class ActionView
    {
        public const int ADD_DIRECT = 1;
        public const int EDIT = 2;
        public const int BYPASS_MODE = 4;
    }
    public static class ViewModePage
    {
        public const int None = 1;
        public const int ViewOnly = 2;
    }
    public static class ViewModeGrid
    {
        public const int ViewUpdateDelete = 1;
        public const int ViewOnly = 2;
        public const int FindViewUpdateDelete_Print = 4;
    }
    public static class PageStyles
    {
        public const int ViewPage = 1;
        public const int EditPage = 2;
        public const int ViewEntryPage = 4;
    }
    public static class ModeActionGrid
    {
        public const int ForAddEdit = 1;
        public const int ViewOnly = 2;
        public const int ForAddDelete = 4;
    }
    public static class GridStyles
    {
        public const int ViewGrid = 1;
        public const int GridSbktbp = 2;
        public const int EditGrid = 4;
    }
    public static class GridModes
    {
        public const int ReadOnly = 1;
        public const int Delete = 2;
        public const int AddDelete = 4;
    }
    public static class BasePage
    {
        public static class ModeList
        {
            public const int EMPTY = 1;
            public const int ALL = 2;
            public const int ZERO = 4;
        }
        public static class ModePage
        {
            public const int ALL = 1;
        }
    }
    public static class ViewListMode
    {
        public const int ShowFilterUnit = 1;
        public const int ShowListOnly = 2;
        public const int ShowAll = 4;
    }
    public static class PageModeDefault
    {
        public const int EditGrid = 1;
        public const int AddGrid = 2;
    }
    public static class ModePageType
    {
        public const int FormatPending = 1;
        public const int VerifyOnly = 2;
        public const int New_Cancel = 4;
    }
    public static class ModeGridType
    {
        public const int EditDelete = 1;
        public const int DeleteField = 2;
        public const int CRUD = 4;
    }
    public static class MODEPAGE
    {
        public const int VIEW_ENTRY_FILTER_SAVE_CANCEL = 1;
        public const int VIEW_ENTRY_FILTER_DELETE = 2;
        public const int VIEW_ENTRY_FILTER_SAVE_DELETE = 4;
    }
    public static class HtmlType
    {
        public const int CUSTOM_COMBO_BOX_VALUE_TEXT = 1;
    }
    public static class GridModeType
    {
        public const int GRIDMODE_ENTRY_INPUTVIEW = 1;
        public const int GRIDMODE_VIEW = 2;
        public const int GRIDMODE_ENTRY_INPUT = 4;
    }
    public static class ExecMode
    {
        public const int SAVE = 1;
        public const int SHOW = 2;
        public const int NONE = 4;
    }
    public static class ENTRYPAGESTYLE
    {
        public const int RIBBON_LOOK_UP = 1;
        public const int TABULATION = 2;
        public const int RIBBON_DIALOG_TREE = 4;
    }
    public static class UtilityDb
    {
        public const int JML_PERIODE_BULAN = 12;
    }
    public static class PageModes
    {
        public const int EntryPage = 1;
        public const int EntryGrid = 2;
        public const int ListItem = 4;
    }
    public static class PageModeType
    {
        public const int PAGEMODE_ENTRY = 1;
        public const int PAGEMODE_VIEW = 2;
        public const int PAGEMODE_HIERARCHY = 4;
    }
    public static class PageControl
    {
        public const int MODE_SPAN = 1;
        public const int MODE_SPAN_VIEW = 2;
    }
    public static class ModePageView
    {
        public const int editOnlyLayar = 1;
        public const int viewLayarWinBefore = 2;
    }
    public static class ModeGridView
    {
        public const int editOnlyModalWindow = 1;
        public const int editSelect = 2;
    }
    public static class MODEGRID
    {
        public const int LOOKUP = 1;
        public const int LOOKUP_FILTERED = 2;
    }
    public static class HtmlTable
    {
        public static class ENTRY_STYLE
        {
            public const int VERTICAL = 1;
            public const int FILTER_VERTICAL = 2;
        }
    }
    public static class FormMode
    {
        public const int Update = 1;
        public const int New = 2;
        public const int Tabs = 4;
        public const int Modify = 8;
    }
    public static class ValidationType
    {
        public const int NotNull = 1;
    }
    public static class PageStyle
    {
        public const int DEFAULT = 1;
        public const int Editable = 2;
        public const int ViewOnly = 4;
    }
    public static class OptionModePage
    {
        public const int SIMPLE_ENTRY = 1;
        public const int TREEVIEW = 2;
    }
    public static class OptionModeGrid
    {
        public const int NONE_PAGING_AND_NONE_ADD_OR_INSERT_COMMAND = 1;
        public const int PAGING_OF_NONE_ADD_OR_INSERT_COMMAND = 2;
    }
    public static class EntryLayouts
    {
        public const int Stacked = 1;
        public const int Tabular = 2;
    }
    public static class DataGridEdit
    {
        public const int ViewOnly = 1;
        public const int ViewAndEdit = 2;
        public const int EditOnly = 4;
    }
    public static class ViewStyle
    {
        public const int GRID_HEADER_KEY = 1;
        public const int GRID = 2;
        public const int DEFAULT = 4;
    }
    public static class ViewPageEnum
    {
        public const int List = 1;
        public const int Save = 2;
    }
    public static class ViewListGridMode
    {
        public const int ShowChoice = 1;
        public const int ShowAndEdit = 2;
    }
    public static class UIParameterType
    {
        public const int ParameterLookup_TableList = 1;
        public const int ParameterLookup_Selfdefined = 2;
    }
    public static class PageId
    {
        public const int LIMPAHUP = 1;
        public const int LIMPAHUPT = 2;
    }
    public static class LocationType
    {
        public const int Parameter1 = 1;
        public const int None = 2;
    }
    public static class Enum_ModePage
    {
        public const int GridView = 1;
    }
    public static class EntryForm
    {
        public const int Read = 1;
    }
    public static class EUIPageMode
    {
        public const int noEditableFromList = 1;
    }
    public static class EUIGridMode
    {
        public const int FormSearchQuery = 1;
    }
    public static class ATTRIBUTGROUPHEADER
    {
        public const int HIDDENGROUP = 1;
    }
    public static class ViewGridEnum
    {
        public const int Readonly = 1;
        public const int Editable = 2;
    }
    public static class TransaksiKode
    {
        public const int DPA = 1;
    }
    public static class ParameterType
    {
        public const int DropDownList = 1;
    }
    public static class OptionEntryStyle
    {
        public const int BUTTON_FORMS = 1;
        public const int WINDOW = 2;
    }
    public static class Manipulation
    {
        public const int Insert = 1;
    }
    public static class ListPageMode
    {
        public const int SingleList = 1;
        public const int None = 2;
    }
    public static class HtmlObject
    {
        public const int DropDownList = 1;
    }
    public static class EUIEntryMode
    {
        public const int LoadRekTree = 1;
        public const int NoEntryOrLoadRekDetail = 2;
    }
    public static class ControlModel
    {
        public const int NEW = 1;
        public const int EDIT = 2;
    }
    public static class BaseEntry
    {
        public static class Enum_ModeGrid
        {
            public const int AddDelete = 1;
            public const int Default = 2;
        }
    }
    public static class ValidContext
    {
        public const int TITLE_INT_PENYUSUTAN = 1;
    }
    public static class StatusParentUpdate
    {
        public const int NOT_UPDATED = 1;
    }
    public static class PropertiesMode
    {
        public const int TANPASHAL = 1;
    }
    public static class PARAMETERROWTYPE
    {
        public const int COMBO = 1;
    }
    public static class OptionMode
    {
        public const int MODE_SOLMENO = 1;
    }
    public static class ModesOFPage
    {
        public const int List = 1;
    }
    public static class ModePageEntries
    {
        public const int RefreshPanel = 1;
    }
    public static class ModeGridEntries
    {
        public const int Row = 1;
    }
    public static class FieldEntryStyle
    {
        public const int Inline = 1;
    }
    public static class Enum_ModeGrid
    {
        public const int Default = 1;
    }
    public static class EntriValue
    {
        public const int CB = 1;
    }
    public static class DefaultField
    {
        public const int NONE = 1;
    }
    public static class ControlType
    {
        public const int DropDownList = 1;
    }
    public static class ControlModeEnum
    {
        public const int Entry = 1;
    }
    public static class ReferenceNT
    {
        public static class SQLResultMode
        {
            public const int ViewOnly = 1;
            public const int Delete = 2;
            public const int Modify = 4;
        }
        public static class ManipulationMode
        {
            public const int None = 1;
            public const int Insert = 2;
            public const int Update = 4;
            public const int Delete = 8;
            public const int Lookup = 16;
            public const int Find = 32;
        }
        public static class EntryStyle
        {
            public const int Web = 1;
        }
    }
    public static class GridMode
    {
        public const int View = 1;
        public const int FullWithoutSaved = 2;
        public const int ACCNT_SIMPAN = 4;
        public const int ModifyClear = 8;
        public const int ReadWriteAllAndHideFind = 16;
        public const int EDIT = 32;
        public const int All = 64;
        public const int None = 128;
        public const int ClearDelete = 256;
        public const int VIEW = 512;
        public const int Full = 1024;
        public const int Tree = 2048;
    }
    public static class PageMode
    {
        public const int Default = 1;
        public const int View = 2;
        public const int FindEdit = 4;
        public const int Show = 8;
        public const int Edit = 16;
        public const int VIEW = 32;
        public const int ENTRY = 64;
        public const int FullWithoutSaved = 128;
        public const int ReadOnly = 256;
        public const int Full = 512;
    }
    public static class EntryStyles
    {
        public const int Box = 1;
        public const int Tablerow = 2;
        public const int Horisontal = 4;
        public const int TableView = 8;
        public const int Simple = 16;
        public const int Multi = 32;
        public const int TableDesign = 64;
        public const int Penetapan = 128;
        public const int Detail = 256;
    }
    public static class ModeGrid
    {
        public const int NONE = 1;
        public const int ISEDITED = 2;
        public const int ReadOnly = 4;
        public const int InsertUpdateDelete = 8;
        public const int Custom = 16;
        public const int ENTRY = 32;
        public const int ReadUpdateSortFind = 64;
        public const int ADD = 128;
        public const int DELETE = 256;
        public const int VIEW = 512;
        public const int ALTER_VIEW_DELETE = 1024;
        public const int ReadOnlySortFind = 2048;
    }
    public static class ModePage
    {
        public const int NONE = 1;
        public const int ADDANDDELETE = 2;
        public const int ReadOnly = 4;
        public const int EntryView = 8;
        public const int PostBackWithoutPageKey = 16;
        public const int ENTRY = 32;
        public const int ReadOnlyUpdate = 64;
        public const int VEDIT = 128;
        public const int CLICK_FILTER_EDIT_ADD_SAVE_DELETE = 256;
        public const int VIEW = 512;
        public const int ReadUpdate = 1024;
        public const int ReadOnlyDetail = 2048;
    }
    public static class EntryStyle
    {
        public const int OneByOne = 1;
        public const int TwoByTwo = 2;
        public const int Horizontal = 4;
        public const int GRID = 8;
        public const int TwoByOne = 16;
        public const int Modal = 32;
        public const int WIZARD = 64;
        public const int MasterDetail = 128;
        public const int OneColumn = 256;
        public const int ACCORDIAN = 512;
        public const int Vertical = 1024;
        public const int DesainTable = 2048;
    }

    public static class Mode
    {
        public const int GRID_FULL_WITH_CHECKBOX = 1;
        public const int PAGE_FULL = 2;
        public static class Grid
        {
            public const int COMMAND_NONE = 1;
            public const int COMMAND_UPDATE = 2;
        }
        public static class Page
        {
            public const int READ_NO_ENTRY = 1;
        }
    }
    public static class DetailsViewMode
    {
        public const int ReadOnly = 1;
        public const int Edit = 2;
    }
    public static class PageEntry
    {
        public const int EDIT = 1;
    }
    public static class ModeUraianKegiatan
    {
        public const int FULL = 1;
    }
    public enum Footer
    {
        None,
        Count,
        Sum
    }
}

namespace CoreNET.Common.Base
{
    public static class ConstantApp
    {
        public const string SESSION_CURRENT_OBJECT = "SESSION_CURRENT_OBJECT";
        public const string SESSION_LINK2 = "SESSION_LINK2";
        public const string SESSION_OBJECT_FOR_LIST1 = "SESSION_OBJECT_FOR_LIST1";
        public const string SESSION_OBJECT_FOR_LIST_DETIL1 = "SESSION_OBJECT_FOR_LIST_DETIL1";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL2a = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL2a";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL3a = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL3a";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1 = "SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP2 = "SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP2";
        public const string SESSION_OBJECT_FOR_LIST2 = "SESSION_OBJECT_FOR_LIST2";
        public const string SESSION_OBJECT_FOR_LIST3 = "SESSION_OBJECT_FOR_LIST3";
        public const string SESSION_OBJECT_FOR_LIST4 = "SESSION_OBJECT_FOR_LIST4";
        public const string SESSION_LINK3 = "SESSION_LINK3";
        public const string SESSION_LINK = "SESSION_LINK";
        public const string SESSION_OBJECT_FOR_REPORT = "SESSION_OBJECT_FOR_REPORT";
        public const string SESSION_OBJECT_FOR_LIST_DETIL2 = "SESSION_OBJECT_FOR_LIST_DETIL2";
        public const string SESSION_DB = "SESSION_DB";
        public const string SESSION_SERVER = "SESSION_SERVER";
        public const string SESSION_OBJECT_FOR_LIST_DETIL3 = "SESSION_OBJECT_FOR_LIST_DETIL3";
        public const string SESSION_OBJECT_FOR_LIST_DETIL = "SESSION_OBJECT_FOR_LIST_DETIL";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP3 = "SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP3";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL3b = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL3b";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL3c = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL3c";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP3c = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP3c";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP2c = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP2c";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL1 = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL1";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL2 = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL2";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL1b = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL1b";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL3 = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL3";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL1c = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL1c";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL4 = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL4";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL1d = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL1d";
        public const string SESSION_OBJECT_FOR_LIST_DETIL4 = "SESSION_OBJECT_FOR_LIST_DETIL4";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP1a = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP1a";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP1b = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL_LOOKUP1b";
        public const string SESSION_OBJECT_FOR_LIST_DETIL_DETIL2b = "SESSION_OBJECT_FOR_LIST_DETIL_DETIL2b";
        public const int JENISJURNAL_NORMAL64 = 1;
        public const int JENISJURNAL_LAWAN = 2;
        public static class EntryStyle
        {
            public const int Standard = 1;
            public const int POPUP = 2;
        }
        public static class GridMode
        {
            public const int LockedView = 1;
        }
        public static class Action
        {
            public const int VIEW = 1;
            public const int ENTRY = 2;
            public const int NONE = 4;
            public const int ADD = 8;
        }
        public static class EntryPageStyle
        {
            public const int THREE_COLUMNS = 1;
        }
        public static class PageModeGrid
        {
            public const int ProperyWithTemplateAndPaging = 1;
            public const int ListDataWithDetailEntryPaging = 2;
            public const int ListDataWithDetailEntry = 4;
        }
    }
    public static class ModeValue
    {
        public const int COMBOBOX = 1;
    }
}
