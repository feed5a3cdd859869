// Stands in for the CoreNET framework of the application's maker, which is not in this repository
// and cannot be had: its own user, role, key and licence objects.
using System;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.DataAccess;

namespace CoreNET.Common.BO
{
    /// <summary>A user of the application; its statements are those of the map Appuser.</summary>
    [Serializable]
    public class AppuserControl : BaseDataControlUIEntry
    {
        public string Groupid { get; set; }
        public string Nmgroup { get; set; }
        public string Nama { get; set; }
        public string Pwd { get; set; }

        public virtual bool ValidateField() { return true; }

        /// <summary>"" when the password may be used, else the message that says why not.</summary>
        public static string IsValidPwd(string userid, string pwd1, string pwd2)
        {
            if (string.IsNullOrEmpty(pwd1)) return "Password harus diisi!";
            if (pwd1 != pwd2) return "Password dan ulangan password tidak sama!";
            if (userid != null && pwd1.Trim() == userid.Trim()) return "Password tidak boleh sama dengan User ID!";
            return "";
        }
    }

    /// <summary>A role and the menus it may open.</summary>
    [Serializable]
    public class WebroleControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        public string Roleid { get; set; }
        public string Role { get; set; }

        public override IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "PENGATURAN - Role";
            p.TitleList = "Role";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForViewList = "All";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForDeleteList = "";
            p.PrimaryKeys = new string[] { "Roleid" };
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(Fields.GetTextBoundField("Roleid=Kode", typeof(string), 10));
            c.Add(Fields.GetTextBoundField("Role=Role", typeof(string)));
            return c;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow h = new HashTableofParameterRow();
            h.Add(new ParameterRowTextBox(page, this, "Roleid=Kode", Mode == BaseDataControl.StatMode.Add, 10));
            h.Add(new ParameterRowTextBox(page, this, "Role=Role", true, 0));
            return h;
        }
    }

    /// <summary>Gives each table keys that are never repeated, from the counter kept per table.</summary>
    public static class NextkeyControl
    {
        public static string GetNextkey(BaseBO bo) { return DataMapper.NextKey(bo.XMLName); }
    }
}

namespace CoreNET.Common.UI
{
    /// <summary>The licence of a region, as the licence check puts it in the session; nothing here creates one.</summary>
    [Serializable]
    public class SoftwareBit2
    {
        public string Initpwd { get; set; }
        public string NamaPemda { get; set; }
    }
}
