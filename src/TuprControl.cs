/*
 * Holds the closing-entry account settings ("Set Penutup"). Each row pairs an account Mtgkey with
 * a normal-balance position under the closing number Notutup of a parent JurtupControl.
 * SetFilterKey copies Notutup from the parent and gives each row the position opposite to the
 * parent's Kdpers. Insert either goes straight to the base class or first takes Mtgkey from the
 * parameter key.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
    [Serializable]
	public class TuprControl : BaseDataControlUIEntry, IDataControlUIEntry, IDataControlUI {	
        private string _Kdpers;
        public string Kdpers { get => _Kdpers; set => _Kdpers = value; }
        private string _Nmpers;
        public string Nmpers { get => _Nmpers; set => _Nmpers = value; }
        private string _Mtgkey;
        public string Mtgkey { get => _Mtgkey; set => _Mtgkey = value; }
        private string _Nmtutup;
        public string Nmtutup { get => _Nmtutup; set => _Nmtutup = value; }
        private string _Notutup;
        public string Notutup { get => _Notutup; set => _Notutup = value; }
        private string _Uraian;
        public string Uraian { get => _Uraian; set => _Uraian = value; }
        private string _Kdkhusus;
        public string Kdkhusus { get => _Kdkhusus; set => _Kdkhusus = value; }
        private string _Kdper;
        public string Kdper { get => _Kdper; set => _Kdper = value; }
        private string _Mtglevel;
        public string Mtglevel { get => _Mtglevel; set => _Mtglevel = value; }
        private string _Nmper;
        public string Nmper { get => _Nmper; set => _Nmper = value; }
        private string _Type;
        public string Type { get => _Type; set => _Type = value; }

        public void Insert(String label) {
            // With EntryStyle 1, the insert goes directly to the base class and no key is parsed.
            if (((ViewListProperties)GetProperties()).EntryStyle == 1) {
                base.Insert(label);
                return;
            }
            // The parameter key is split on "-" and empty parts are dropped. For example, "5.1.01
            // - D" gives keys[0] "5.1.01 ", which becomes Mtgkey with its trailing space, and
            // keys[1] " D".
            string[] keys = Parameter.Key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = keys[0];
            try {
                base.Insert(label);
            } catch (Exception e) {
                // A failed insert is rethrown only when the trimmed second key part is "D".
                // Failures for any other position are swallowed.
                if (keys[1].Trim().Equals("D")) throw e;
            }
        }
        public IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "PENGATURAN - Set Penutup";
            p.TitleList = "Set Penutup Belanja";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new String[] { "Kode", "Uraian" };
            // Mtgkey is the primary key, and Notutup is read-only because it comes from the
            // parent.
            p.PrimaryKeys = new String[] { "Mtgkey" };
            p.ReadOnlyFields = new String[] { "Notutup" };
            // ForceDelete is turned on for this list.
            p.ForceDelete = true;
            p.WidthForm = "80%";
            p.ModeGrid = 2;
            p.ModePage = 23;
            p.TitleLinks = new String[] { "Pendapatan", "Belanja", "Pembiayaan" };
            p.EntryStyle = 1;
            return p;
        }
        public override DataControlFieldCollection GetColumns() {
            DataControlFieldCollection attrs = new DataControlFieldCollection();
            attrs.Add (Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 12));
            attrs.Add (Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            attrs.Add (Fields.GetTextBoundField("Nmpers=Normal Rek", typeof(string), 10, HorizontalAlign.Center));
            return attrs;
        }
        public void SetFilterKey(BaseBO bo) {
            base.SetFilterKey(bo);
            Notutup = ((JurtupControl)bo).Notutup;
            // A parent position of "D" gives rows "K". Any other value, including null, gives "D".
            Kdpers = ((JurtupControl)bo).Kdpers == "D" ? "K" : "D";
        }
        public override HashTableofParameterRow GetEntries(HttpContext page) {
            var attrs = new HashTableofParameterRow();
            attrs.Add (ParameterRowValid49.GetRowLookupMatangTupr(page, this, false));
            // The normal-balance drop-down is filled from the PersaccControl list, pairing Kdpers
            // with Nmpers.
            attrs.Add (new ParameterRow("Kdpers=Normal Rek", 14, GetList(new PersaccControl()), "Kdpers=Nmpers", 95));
            return attrs;
        }
    }
}
