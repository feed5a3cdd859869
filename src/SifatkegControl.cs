/*
 * Maintains a short code-and-name list keyed by Kdsifat. Users whom Utility49.IsStandarGroup
 * reports as standard get page and grid mode 0 and a plain code column, and can edit the name only
 * when AllowSuperUser is set. Other users get modes 23 and 2 and a link column. Insert and
 * SetPrimaryKey both call GetNoUrut for Kdsifat with 2.
 */
using System;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SifatkegControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        String _Kdsifat;
        public String Kdsifat {get{return _Kdsifat;} set{_Kdsifat=value;}}
        String _Nmsifat;
        public String Nmsifat{get{return _Nmsifat;} set{_Nmsifat=value;}}
        
        public new IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "DAFTAR - Sifat Kegiatan";
            props.TitleList = "Sifat Kegiatan";
            props.TitleFilter = "";
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";
            props.FindFields = new string[] { "Kode", "Uraian" };
            props.PrimaryKeys = new string[] { "Kdsifat" };
            props.ReadOnlyFields = new String[0];
            props.WidthForm = "75%";
            // The same group test decides both the modes here and the column type in GetColumns,
            // so the two stay in step.
            if (Utility49.IsStandarGroup(this.GetAdapter()))
            {
                props.ModePage = 0;
                props.ModeGrid = 0;
            }
            else
            {
                props.ModePage = 23;
                props.ModeGrid = 2;
            }
            return props;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            if (Utility49.IsStandarGroup(this.GetAdapter()))
                cols.Add(Fields.GetTextBoundField("Kdsifat=Kode", typeof(String),10, HorizontalAlign.Center));
            else
                cols.Add(Fields.GetLinkBoundField("Kdsifat=Kode", typeof(String), 10));
            cols.Add(Fields.GetTextBoundField("Nmsifat=Uraian", typeof(String)));
            return cols;
        }

        public void Insert(string label)
        {
            // Runs before base.Insert, so whatever GetNoUrut assigns to the control is in place
            // when the row is written.
            BaseDataControlUIEntry.GetNoUrut(this, "Kdsifat", 2);
            base.Insert(label);
        } 
        
        public void SetPrimaryKey()
        {
            // Any exception from GetNoUrut is discarded, and the control is left as it was.
            try
            {
                Boolean autonumber = true;
                if (autonumber)
                {
                    BaseDataControlUIEntry.GetNoUrut(this, "Kdsifat", 2);
                }
            }
            catch (Exception) { }
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // The name is editable for users outside the standard group, or when AllowSuperUser is
            // set. The code row is always built with false.
            Boolean masteruser = !Utility49.IsStandarGroup(this.GetAdapter()) || this.AllowSuperUser;
            HashTableofParameterRow list = new HashTableofParameterRow();
            list.Add(new ParameterRowTextBox(page,this, "Kdsifat=Kode", false, 20));
            list.Add(new ParameterRowTextBox(page, this, "Nmsifat=Uraian", masteruser));
            return list;
        }
    }
}
