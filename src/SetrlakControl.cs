/*
 * Maps a detail account, Mtgkey, to the account chosen in the filter, Mtgkeylak. SetFilterKey
 * copies the filter record's Mtgkey and Type into Mtgkeylak and Typeparent. Insert then requires
 * Typeparent to be D and the picked account key to end in D. GetProperties also sets Opsi and the
 * entry style from the treerek setting, so it changes control state as well as returning settings.
 */
using System;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SetrlakControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Kdper;
        public string Kdper{get{return _Kdper;} set{_Kdper=value;}}

        private string _Mtgkey;
        public string Mtgkey{get{return _Mtgkey;} set{_Mtgkey=value;}}

        private string _Nmper;
        public string Nmper{get{return _Nmper;} set{_Nmper=value;}}

        private string _Type;
        public string Type{get{return _Type;} set{_Type=value;}}

        private decimal _Nlakawal;
        public decimal Nlakawal{get{return _Nlakawal;} set{_Nlakawal=value;}}

        private string _Mtgkeylak;
        public string Mtgkeylak{get{return _Mtgkeylak;} set{_Mtgkeylak=value;}}

        private string _Kdperlak;
        public string Kdperlak{get{return _Kdperlak;} set{_Kdperlak=value;}}

        private string _Nmperlak;
        public string Nmperlak{get{return _Nmperlak;} set{_Nmperlak=value;}}

        private string _Typeparent;
        public string Typeparent{get{return _Typeparent;} set{_Typeparent=value;}}

        private string _Opsi;
        public string Opsi{get{return _Opsi;} set{_Opsi=value;}}  
        
        public void Insert(string label)
        {
            // Typeparent is filled by SetFilterKey, so that must run before Insert; a null
            // Typeparent makes Trim throw NullReferenceException.
            if (Typeparent.Trim() == "D")
            {
                // Uses the same key format as the other controls: "123-D" sets Mtgkey to "123",
                // and any other level after the hyphen is rejected.
                String[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                if (keys[1].Trim().Equals("D"))
                {
                    this.Mtgkey = keys[0];
                    base.Insert(label);
                }
                else throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
            else throw new Exception("Mapping hanya bisa pada level rincian!");
        }

        public new IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "PENGATURAN - Set Rekening LAK";
            props.TitleList = "Set Rekening LAK";
            props.TitleFilter = "Set Rekening LAK";
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";
            props.FindFields = new string[] { "Kode", "Uraian" };
            // One mapping per detail account, since Mtgkey alone is the primary key.
            props.PrimaryKeys = new string[] { "Mtgkey" };
            props.ReadOnlyFields = new string[] { "Mtgkeylak","Typeparent" };
            props.WidthForm = "80%";
            props.ModeGrid = 2;
            props.ModePage = 23;
            // A treerek value of Y gives Opsi H and entry style 4; any other value gives Opsi D
            // and entry style 2.
            if (WebsetControl.GetValset(this.GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                props.EntryStyle = 4;
            }
            else
            {
                this.Opsi = "D";
                props.EntryStyle = 2;
            }
            return props;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 12));
            cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            return cols;
        }
        
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();
            list.Add(ParameterRowValid49.GetRowLookupMatangr(page, this,true));
            list.Add(ParameterRowValid49.GetRowLookupMatangrlak(page, this, false));
            return list;
        }

        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Reads Mtgkey and Type by reflection. The casts require both to be strings, and a bo
            // lacking either property makes GetValue throw.
            this.Mtgkeylak = (String)bo.GetType().GetProperty("Mtgkey").GetValue(bo,null);
            this.Typeparent = (String)bo.GetType().GetProperty("Type").GetValue(bo,null);
        }
    }
}
