/*
 * Manages the unit assignments of a user. It lists unit code and name, keyed by user and unit.
 * Administrators get an editable grid and everyone else a read-only one. A user lookup filter
 * drives the list, and SetParamKey passes the selected user and unit keys on to another control.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.BO;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class UserskpdControl : BaseDataControlUI, IDataControlUI
    {
        private string _Nama;
        private string _Nip;
        private string _Unitkey;
        private string _Nmunit;
        private string _Kdunit;                
        public string Nama { set { _Nama = value; } get { return _Nama; } }
        public string Nip { set { _Nip = value; } get { return _Nip; } }
        public string Unitkey { set { _Unitkey = value; } get { return _Unitkey; } }
        public string Nmunit { set { _Nmunit = value; } get { return _Nmunit; } }
        public string Kdunit { set { _Kdunit = value; } get { return _Kdunit; } }
        /// <summary>
        /// Mode 2/21 applies only when ConstantUI.StatusAdmin is true, and the read-only mode 0/22
        /// applies otherwise. Userid is a read-only key, so it can't be changed while editing.
        /// </summary>
        public IProperties GetProperties()
        {
            
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "PENGATURAN - User SKPD";
            p.TitleList = "User SKPD";
            p.TitleFilter = "USER";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian" };
            p.PrimaryKeys = new string[] { "Userid","Unitkey" };
            p.ReadOnlyFields = new string[] { "Userid" };
            p.WidthForm = "95%";
            if (ConstantUI.StatusAdmin)
            {
                p.ModeGrid = 2;
                p.ModePage = 21;
                
            }
            else
            {
                p.ModeGrid = 0;
                p.ModePage = 22;
            }
            p.EntryStyle = 4;
            return p;            
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcc = new DataControlFieldCollection();
            dcc.Add(Fields.GetTextBoundField("Kdunit=Kode", typeof(string),25)); 
            dcc.Add(Fields.GetTextBoundField("Nmunit=Uraian", typeof(string)));	
            return dcc;
        }
        /// <summary>
        /// A single user lookup filter. SetAllowRefresh(true) is set on it.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow f = new HashTableofParameterRow();
            f.Add(Util.ParameterRowValid49.GetRowLookupUserskpkd(page, this).SetAllowRefresh(true));
            return f;
        }
        /// <summary>
        /// Copies Userid and Unitkey into the target by reflection. The target must expose both as
        /// settable properties, because GetProperty returns null for a missing one and the SetValue
        /// call then throws.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            dc.GetType().GetProperty("Userid").SetValue(dc, Userid, null);
            dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
            
        }
    }
}
