/*
 * Holds one dask entry (keys, dates, unit, year, program and activity) and supplies the settings
 * the base entry class uses to build its list, filter panel and entry form. GetProperties sets
 * titles, statement labels and the key fields Unitkey, Kdtahun and Idxdask, while GetColumns and
 * GetEntries describe the grid and the form. Filter state moves both ways: SetFilterKey copies
 * unit, stage and activity from a selected KegunitControl into this object, and SetParamKey pushes
 * this object's unit and stage, plus user limits, into a Kegunit-type control. FilterClick clears
 * the program and activity fields that depend on a filter that changed.
 */
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Berisi function-function yang menghubungkan obyek dhmdask pada layer BO dengan fungsi-fungsi CRUD pada layer DA.
    /// </summary>
    [Serializable]
    public class DasklControl : BaseDataControlUIEntry
    {
        private string _Idxdask;
        private int _Idxkode;
        /// <summary>
        /// Tgldask and Tglskdpa start at today's date, while Tglvalid starts at the default
        /// DateTime value.
        /// </summary>
        private DateTime _Tgldask = DateTime.Today;
        private DateTime _Tglvalid = new DateTime();
        private string _Idxttd1;
        private string _Idxttd2;
        private string _Kdtahap;
        private string _Ketdask;
        private string _Nodask;
        private string _Idxdaskini;
        private string _Nodaskini;
        private string _Nosah;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Kdtahun;
        private string _Nmtahun;
        private DateTime _Tglskdpa = DateTime.Today;
        private string _Uraian;
        private string _Idprgrm;
        private string _Nmprgrm;
        private string _Nuprgrm;
        private string _Nmkegunit;
        private string _Nukeg;
        private string _Kdkegunit;

        public string Idxdask
        {
            get { return _Idxdask; }
            set { _Idxdask = value; }
        }
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        public string Idxttd1
        {
            get { return _Idxttd1; }
            set { _Idxttd1 = value; }
        }
        public string Idxttd2
        {
            get { return _Idxttd2; }
            set { _Idxttd2 = value; }
        }
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public string Ketdask
        {
            get { return _Ketdask; }
            set { _Ketdask = value; }
        }
        public string Nodask
        {
            get { return _Nodask; }
            set { _Nodask = value; }
        }
        public string Idxdaskini
        {
            get { return _Idxdaskini; }
            set { _Idxdaskini = value; }
        }
        public string Nodaskini
        {
            get { return _Nodaskini; }
            set { _Nodaskini = value; }
        }
        public string Nosah
        {
            get { return _Nosah; }
            set { _Nosah = value; }
        }
        public DateTime Tgldask
        {
            get { return _Tgldask; }
            set { _Tgldask = value; }
        }
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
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
        public string Kdtahun
        {
            get { return _Kdtahun; }
            set { _Kdtahun = value; }
        }
        public string Nmtahun
        {
            get { return _Nmtahun; }
            set { _Nmtahun = value; }
        }
        public DateTime Tglskdpa
        {
            get { return _Tglskdpa; }
            set { _Tglskdpa = value; }
        }
        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }
        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }
        public string Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }
        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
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
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }


        /// <summary>
        /// Passes the label unchanged to the base Insert and adds nothing of its own.
        /// </summary>
        public void Insert(string label)
        {

            base.Insert(label);
        }

        /// <summary>
        /// The cast throws if the sender is not an ImageButton.
        /// </summary>
        public void FilterClick(object sender)
        {
            var filter = (ImageButton)sender;
            // Kdunit is tested first, so an argument containing both names clears everything. A
            // unit change clears the program and activity fields, and a program change clears only
            // the activity fields.
            if (filter.CommandArgument.Contains("Kdunit"))
            {
                Idprgrm = "";
                Nuprgrm = "";
                Nmprgrm = "";
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
            else if (filter.CommandArgument.Contains("Idprgrm"))
            {
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
        }

        public void SetPageKey(System.Web.HttpContext page)
        {
            // Gives null when the session has no KDTAHAP, and the cast throws if the stored value
            // is not a string.
            Kdtahap = (String)page.Session["KDTAHAP"];
        }

        public CoreNET.Common.UI.IProperties GetProperties()
        {
            // Assumes the base returns a ViewListProperties, otherwise the cast throws.
            var item = (ViewListProperties)base.GetProperties();
            item.TitlePage = "DPA Lanjutan";
            item.TitleList = "DPA Lanjutan";
            item.TitleFilter = "Unit Organisasi";
            item.StatementLabelForDeleteList = "";
            // Records are loaded with the "PK" statement and the list is viewed with "All".
            item.StatementLabelForLoadList = "PK";
            item.StatementLabelForSaveList = "";
            item.StatementLabelForViewList = "All";

            item.FindFields = new string[] { "Kode", "Uraian" };
            item.TglNotValidFields = new string[] { "Tglskdpa" };
            // Unitkey and Kdtahun are key fields and are also read-only in the form, so only
            // Idxdask is edited among the keys.
            item.PrimaryKeys = new string[] { "Unitkey", "Kdtahun", "Idxdask" };
            item.ReadOnlyFields = new string[] { "Unitkey", "Kdtahun" };
            item.WidthForm = "80%";
            item.AllowNulls = new string[] { "Uraian" };
            item.ModeGrid = ModeGridEntries.Row;
            item.ModePage = ModePageEntries.RefreshPanel;
            item.EntryStyle = EntryStyles.Horisontal;
            return item;
        }

        public override DataControlFieldCollection GetColumns()
        {
            var columns = new DataControlFieldCollection();
            // Each argument has the form "Field=Header". Nodask and Nodaskini are shown as links,
            // the rest as text.
            columns.Add(Fields.GetLinkBoundField("Nodask=No DPA Tahun Ini"));
            columns.Add(Fields.GetTextBoundField("Tglskdpa=Tanggal DPA Tahun Ini", typeof(DateTime), 12, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Nmtahun=Tahun", typeof(string), 10, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Uraian=Keterangan"));
            columns.Add(Fields.GetLinkBoundField("Nodaskini=No DPA Tahun Lalu"));
            return columns;
        }

        /// <summary>
        /// All changes go through reflection, and any exception is swallowed. If a property is
        /// missing, the values set before it stay and the rest are skipped.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                String Userid, Unituserid;

                // Only acts on controls whose type name contains "Kegunit". Other controls are
                // left untouched.
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl iuserweployee = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl uku = new UserkegControl();
                    uku.Userid = iuserweployee.Userid.Trim();
                    // Loads the user's activity record by primary key to get Unituserid. A null
                    // result becomes an empty string.
                    uku.Load("PK");
                    Userid = iuserweployee.Userid.Trim();
                    Unituserid = (uku.Unituserid ?? "");

                    // The user and unit limits are applied only when the "userkeg" setting is "Y"
                    // and the user's group is not "1". Otherwise both are cleared, so the target
                    // control is not limited to the user.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y")
                        && iuserweployee.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, Userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, Unituserid, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    // These values are copied in every case, so SetFilterKey or the filters must
                    // have set them first.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception)
            {
            }
        }

        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            var item = new HashTableofParameterRow();
            // The unit lookup comes before the activity tree, and both refresh the page when
            // changed.
            item.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this).SetAllowRefresh(true));
            item.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this).SetAllowRefresh(true));
            return item;
        }

        public void SetFilterKey(CoreNET.Common.Base.BaseBO bo)
        {
            // The type must match exactly, so subclasses of KegunitControl are ignored.
            if (bo.GetType() == typeof(KegunitControl))
            {
                base.SetFilterKey(bo);
                // Unitkey is read by reflection, while Kdtahap and Kdkegunit are read through the
                // cast.
                Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Kdtahap = ((KegunitControl)bo).Kdtahap;
                Kdkegunit = ((KegunitControl)bo).Kdkegunit;
            }
        }

        public void LoadData()
        {
        }

        public void SetPrimaryKey()
        {
            // Sets only Idxkode. The other key fields keep whatever values they already have.
            this.Idxkode = 2;
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow parameterRows = new HashTableofParameterRow();
            // The DPA lookup does not refresh the page when changed.
            parameterRows.Add(ParameterRowValid49.GetRowLookupDPA(page, this).SetAllowRefresh(false));
            // The year drop-down is filled from the TahunControl list, storing Kdtahun and showing
            // Nmtahun.
            ParameterRow rowTahun = new ParameterRow("Kdtahun=Tahun", 12, BaseDataControl.GetList(new TahunControl()), "Kdtahun=Nmtahun", 20);
            parameterRows.Add(rowTahun);
            // The previous year's DPA number is entered as free text.
            parameterRows.Add(new ParameterRowTextBox(page, this, "Nodaskini=No DPA Tahun Lalu", true, 50));
            parameterRows.Add(new ParameterRowDate("Tglskdpa=Tanggal DPA", this));
            parameterRows.Add(new ParameterRowMemo(page, this, "Uraian"));
            return parameterRows;
        }

        /// <summary>
        /// Returns true unconditionally, so child data is always allowed for this entry.
        /// </summary>
        public bool AllowChildren()
        {
            return true;
        }
    }
}
