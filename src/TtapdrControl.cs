/*
 * Edits the members of a team for a budget stage, each row keyed by stage, unit, activity, index
 * and NIP and showing a number, name and position. Filters select the stage, unit and activity.
 * Through FilterClick, picking a unit clears the chosen activity, and picking a NIP loads that
 * employee's position into Jab. Because NIP is part of the key, Update takes the NIP of the object
 * stored in session as the current record and passes it along as Nipprev. SetParamKey fills the
 * activity lookup with the current unit, stage and user restrictions by reflection.
 */
using System;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class TtapdrControl : BaseDataControlUIEntry
    {
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Uraian;
        private string _Uraiankode;
        private string _Nama;
        private string _Kdtahap;
        private string _Nip;
        private string _Nipprev;
        private string _Jabatan;
        private string _Kdkegunit;
        private string _Nmkegunit;
        private string _Nukeg;
        private int _Idxkode;
        private int _No;
        private string _Jab;

        #region Get/Set Values
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        /// <summary>
        /// Second name for the same _Unitkey field, so setting either property changes both.
        /// </summary>
        public string Unitkeyskpd
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }
        public string Uraiankode
        {
            get { return _Uraiankode; }
            set { _Uraiankode = value; }
        }
        public string Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
        }
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }
        public string Nipprev
        {
            get { return _Nipprev; }
            set { _Nipprev = value; }
        }
        public string Jabatan
        {
            get { return _Jabatan; }
            set { _Jabatan = value; }
        }
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        public int No
        {
            get { return _No; }
            set { _No = value; }
        }
        public string Jab
        {
            get { return _Jab; }
            set { _Jab = value; }
        }
        #endregion

        public TtapdrControl(): base()
        {
            base.XMLName = "Ttapdr";
        }


        /// <summary>
        /// Reads the session object under SESSION_CURRENT_OBJECT; if it is missing, z is null and
        /// the update fails before anything is saved.
        /// </summary>
        public new int Update(string label)
        {
            TtapdrControl z = (TtapdrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
            // Nip may have been edited on the form; Nipprev keeps the value the loaded record had,
            // and Nip is one of the primary keys.
            Nipprev = z.Nip;
            return base.Update(label);

        }

        /// <summary>
        /// sender must be an ImageButton or the cast throws; the "Kdunit" test runs first, so an
        /// argument naming both fields takes the unit branch.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                // An activity picked under the previous unit is cleared along with its number and
                // name.
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
            else if (((ImageButton)sender).CommandArgument.Contains("Nip"))
            {
                // Looks up the employee by NIP and copies the position into Jab, which stays
                // editable in GetEntries.
                PegawaiControl me = new PegawaiControl();
                me.Nip = Nip;
                me.Load("PK");
                Jab = me.Jabatan;
            }
        }

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "PENGATURAN - Tim TAPD";
            p.TitleList = "Tim TAPD";
            p.TitleFilter = "Tahap Anggaran";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "NIP", "Nama", "Jabatan", "Unit" };

            // The five keys match ReadOnlyFields except Nip, which stays editable; Unitkeyskpd is
            // read-only too, since it writes the same field as Unitkey.
            p.PrimaryKeys = new string[] { "Kdtahap", "Unitkey", "Kdkegunit", "Idxkode", "Nip" };
            p.ReadOnlyFields = new string[] { "Kdtahap", "Unitkey", "Kdkegunit", "Idxkode", "Unitkeyskpd" };
            p.WidthForm = "95%";
            p.ModeGrid = (int) ModeActionGrid.ForAddEdit;
            p.ModePage = PageModeDefault.AddGrid;
            p.EntryStyle = (int)EntryForm.Read;
            p.LookupLabelQuery = "Ttapd";
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection _cols = new DataControlFieldCollection();
            _cols.Add(Fields.GetTextBoundField("No", typeof(String), 10, HorizontalAlign.Center));
            _cols.Add(Fields.GetTextBoundField("Nip=Nip", typeof(String), 20, HorizontalAlign.Center));
            _cols.Add(Fields.GetTextBoundField("Nama", typeof(String)));
            _cols.Add(Fields.GetTextBoundField("Jab=Jabatan", typeof(String)));
            _cols.Add(Fields.GetTextBoundField("Kdunit=Unit", typeof(String), 5, HorizontalAlign.Center));
            return _cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow _params = new HashTableofParameterRow();
            // All four filters refresh the list when changed; only the stage filter omits
            // SetAllowEmpty(true).
            _params.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupZkode2(page, this).SetAllowEmpty(true).SetAllowRefresh(true));
            _params.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKdtahap(page, this).SetAllowRefresh(true));
            _params.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowEmpty(true).SetAllowRefresh(true));
            _params.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowEmpty(true).SetAllowRefresh(true));
            return _params;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow _params = new HashTableofParameterRow();
            _params.Add(new ParameterRowTextBox(page, this, "No", true, 50));
            _params.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupNipAll( page, this, false).SetAllowRefresh(true));
            _params.Add(new ParameterRowTextBox(page, this, "Jab=Jabatan", true, 0));
            return _params;
        }

        /// <summary>
        /// Acts only on data controls whose type name contains "Kegunit", setting their properties
        /// by name through reflection.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl userid = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl uk = new UserkegControl();
                    uk.Userid = userid.Userid.Trim();
                    uk.Load("PK");
                    String Userids = userid.Userid.Trim();
                    String Unituserids = (uk.Unituserid == null) ? "" : uk.Unituserid;
                    // With the "userkeg" setting "Y" and a group id other than "1", the lookup
                    // gets this user's id and Unituserid (empty when none is stored); otherwise
                    // both are blank.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && userid.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, Userids, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, Unituserids, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }
                    // Unit, unit code and stage are copied from this record so the activity lookup
                    // follows the current filters.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception) { }
        }

    }

}
