/*
 * Represents one Tahap record, keyed by Kdtahap and described by Uraian, for list-and-entry
 * screens, with static helpers that read the current stage code from the web session. The
 * status-line helpers load a record through the "PK" statement into a fresh instance and join its
 * Uraian with session values. The instance overrides choose page modes, grid columns and entry
 * fields according to whether Utility49.IsStandarGroup reports the adapter's group as standard.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
    [Serializable()]
    public class TahapControl : BaseDataControlUIEntry, IDataControlUIEntry {
        static TahapControl cTahap;
        
        /// <summary>
        /// Codes are strings because the session value is compared with string literals;
        /// IsTahapanGanjil treats "1" and "3" as its true cases.
        /// </summary>
        public const string RANCANGAN_ANGGARAN_SEMULA 	= "1";
        public const string ANGGARAN_SEMULA 			= "2";
        public const string RANCANGAN_ANGGARAN_PERUBAHAN= "3";
        public const string PERUBAHAN_ANGGARAN 			= "4";

        string _Kdthpfrom;
        public string Kdthpfrom {
            get { return _Kdthpfrom; }
            set { _Kdthpfrom = value; }
        }
        
        string _Kdtahap;
        public string Kdtahap {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        
        string _Uraian;
        public string Uraian {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        string _Unitkey;
        public string Unitkey {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        
        /// <summary>
        /// Returns null when the session has no KDTAHAP entry, and the cast throws if the stored
        /// value is not a string.
        /// </summary>
        public static string GetTahapan(System.Web.HttpContext page)   {
            return (string) page.Session["KDTAHAP"];
        }
        
        /// <summary>
        /// KDTAHAP must be in the session, since Equals is called on the stored object and a
        /// missing entry throws; only the codes of RANCANGAN_ANGGARAN_SEMULA and
        /// RANCANGAN_ANGGARAN_PERUBAHAN give true.
        /// </summary>
        public static bool IsTahapanGanjil(System.Web.HttpContext page) {
            return  page.Session["KDTAHAP"].Equals("1") ||
                    page.Session["KDTAHAP"].Equals("3");
        }

        public static string GetInfoTahapan(System.Web.HttpContext page, WebuserControl cUserdb, bool force) {
            // Clears the static field; the next line loads the stage from cUserdb.Kdtahap.
            cTahap = null;
            return GetInfoTahapan(page,cUserdb);
        }

        public static string GetInfoTahapan(System.Web.HttpContext page, WebuserControl cUserdb) {
            // Each call loads the stage of cUserdb into a local instance, so users and sessions
            // do not share a cached description.
            TahapControl cTahap = new TahapControl();
            cTahap.Kdtahap = cUserdb.Kdtahap;
            cTahap.Load("PK");

            string Dtbs = (string) page.Session[ConstantApp.SESSION_DB];
            string Year = (string) page.Session["YEAR"];
            string Menu = (string) page.Session["MENU"];
            string Labl = "";
            // Maps the MENU session value to a module label; for example "kas" gives "Modul
            // Penatausahaan", and any other or missing value leaves the label empty.
            if(Menu == "utility")
                Labl = "Modul Utility";
            else if(Menu == "datamaster")
                Labl = "Modul Data Master";
            else if(Menu == "anggaran")
                Labl = "Modul Penganggaran";
            else if(Menu == "kas")
                Labl = "Modul Penatausahaan";
            else if(Menu == "pembukuan")
                Labl = "Modul Pertanggungjawaban";

            // Userid and stage text come from cUserdb and its loaded record, the rest from the
            // session; a missing session entry is concatenated as empty text.
            return  "User : " + cUserdb.Userid + 
                    " | Tahap: " + cTahap.Uraian + 
                    " | Tahun: " + Year + 
                    " | Server: " + page.Session[ConstantApp.SESSION_SERVER] +
                    " | Database: " + Dtbs + " | " + Labl + " | Option: " + Option.Mode; 
                    
        } 

        /// <summary>
        /// Unlike the user overload, the code comes from the session KDTAHAP entry, and only Uraian
        /// is returned.
        /// </summary>
        public static string GetInfoTahapan(System.Web.HttpContext page) {
            TahapControl cTahap = new TahapControl();
            cTahap.Kdtahap = (string) page.Session["KDTAHAP"];
            cTahap.Load("PK");
            return  cTahap.Uraian;
        } 

        /// <summary>
        /// Declared with new, so a call through a BaseDataControlUIEntry reference runs the base
        /// method instead of this one.
        /// </summary>
        public new IProperties GetProperties() {
            ViewListProperties prop = (ViewListProperties) base.GetProperties();
            prop.TitlePage 							= "DATA - Tahap"; 
            prop.TitleList 							= "Tahap"; 
            prop.TitleFilter 						= "Tahap";
            prop.StatementLabelForDeleteList 		= "";
            // Loading uses "PK" and viewing uses "All"; the delete and save labels stay empty.
            prop.StatementLabelForLoadList 			= "PK";
            prop.StatementLabelForSaveList 			= "";
            prop.StatementLabelForViewList 			= "All";
            prop.FindFields							= new string[]{"Kode","Uraian"};
            prop.ReadOnlyFields 					= new string[]{"Kdtahap"};
            prop.WidthForm                          = "95%";
            // Standard groups get page and grid mode 0; other groups get 23 and 2.
            if (Utility49.IsStandarGroup(GetAdapter())) {
                prop.ModePage = 0;
                prop.ModeGrid = 0;
            } else {
                prop.ModePage = 23;
                prop.ModeGrid   = 2;
            }        
            return prop;
        }

        public override DataControlFieldCollection GetColumns() {
            DataControlFieldCollection c = new DataControlFieldCollection();
            // Standard groups see the code as centred plain text, other groups as a link field.
            if(Utility49.IsStandarGroup(GetAdapter())) {
                c.Add(Fields.GetTextBoundField("Kdtahap=Kode",typeof(string),10,HorizontalAlign.Center));
            }
            else {
                c.Add(Fields.GetLinkBoundField("Kdtahap=Kode",typeof(string),10));
            }
            c.Add(Fields.GetTextBoundField("Uraian",typeof(string)));
            return c;
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page) {
            // True for non-standard groups or when AllowSuperUser is set; a standard group without
            // AllowSuperUser passes false to the Uraian memo, and the code box always gets false.
            bool OnlySup = !Utility49.IsStandarGroup(GetAdapter());
            OnlySup = OnlySup || AllowSuperUser;

            HashTableofParameterRow h = new HashTableofParameterRow();
            h.Add(new ParameterRowTextBox   (page,this,"Kdtahap=Kode",false,40));
            h.Add(new ParameterRowMemo      (page,this,"Uraian=Uraian",OnlySup,0));
            return h;
        }
    }
}
