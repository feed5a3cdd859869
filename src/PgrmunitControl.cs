/*
 * Configures a list and entry page for program rows keyed by Idprgrm, Kdtahap and Unitkey.
 * SetPageKey fills the stage from session and the index and mode from the request and Option, and
 * GetProperties must see Kdtahap already set when it parses it. GetProperties chooses the titles
 * and whether the grid is editable, based on the request id, the stage's parity, settings and the
 * super user flag. GetColumns, GetFilters and GetEntries describe the grid columns, the unit
 * filter and the key entry rows. PgrmunitukControl reuses all of this under the same XMLName,
 * swapping in its own filter rows and a lookup label query.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{       
	/// <summary>
	/// BO CLASS FOR TABLE PGRMUNIT
	/// </summary>
	[Serializable]
	public class PgrmunitControl : CoreNET.Common.Base.BaseDataControlUIEntry, IDataControlUIEntry
	{
		#region Attributes

		/// <summary>
		/// Plain backing fields for the public properties, with no logic of their own.
		/// </summary>
		private string _Kdtahap;
		private string _Idprgrm;
		private string _Nmprgrm;
		private string _Nuprgrm;
		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;
        private int _Idxkode;

        private string _Kdunitskpd;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;

        private string _Type;
        private int _Opsi;
		#endregion

		#region Properties

		/// <summary>
		/// KDTAHAP FOR TABLE PGRMUNIT.
		/// </summary>
		public string Kdtahap
		{
			get { return _Kdtahap;}
			set { _Kdtahap = value; }
		}
		/// <summary>
		/// IDPRGRM FOR TABLE PGRMUNIT.
		/// </summary>
		public string Idprgrm
		{
			get { return _Idprgrm;}
			set { _Idprgrm = value; }
		}
		/// <summary>
		/// NMPRGRM FOR TABLE PGRMUNIT.
		/// </summary>
		public string Nmprgrm
		{
			get { return _Nmprgrm;}
			set { _Nmprgrm = value; }
		}
		/// <summary>
		/// NUPRGRM FOR TABLE PGRMUNIT.
		/// </summary>
		public string Nuprgrm
		{
			get { return _Nuprgrm;}
			set { _Nuprgrm = value; }
		}
		/// <summary>
		/// KDUNIT FOR TABLE PGRMUNIT.
		/// </summary>
		public string Kdunit
		{
			get { return _Kdunit;}
			set { _Kdunit = value; }
		}
		/// <summary>
		/// NMUNIT FOR TABLE PGRMUNIT.
		/// </summary>
		public string Nmunit
		{
			get { return _Nmunit;}
			set { _Nmunit = value; }
		}
		/// <summary>
		/// UNITKEY FOR TABLE PGRMUNIT.
		/// </summary>
		public string Unitkey
		{
			get { return _Unitkey;}
			set { _Unitkey = value; }
        }
        /// <summary>
        /// IDXKODE FOR TABLE PGRMUNIT.
        /// </summary>
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        /// <summary>
        /// KDUNITSKPD FOR TABLE PGRMUNIT.
        /// </summary>
        public string Kdunitskpd
        {
            get { return _Kdunitskpd; }
            set { _Kdunitskpd = value; }
        }
        /// <summary>
        /// NMUNITSKPD FOR TABLE PGRMUNIT.
        /// </summary>
        public string Nmunitskpd
        {
            get { return _Nmunitskpd; }
            set { _Nmunitskpd = value; }
        }
        /// <summary>
        /// UNITKEYSKPD FOR TABLE PGRMUNIT.
        /// </summary>
        public string Unitkeyskpd
        {
            get { return _Unitkeyskpd; }
            set { _Unitkeyskpd = value; }
        }
        public string Type
        {
            get { return _Type;}
            set { _Type = value; }
        }
        public int Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }
		#endregion

		#region Methods

		/// <summary>
		/// Returns the base list unchanged for the given statement label.
		/// </summary>
		public System.Collections.IList View(string label)
		{
            System.Collections.IList list = base.View(label);
            return list;
		}

        /// <summary>
        /// Adding is allowed by default. When the "subunit" setting is "Y" or Option.Mode has bit 4
        /// set, adding is allowed only if the unit has no "Unitkerja" rows or Kdtahap is even. For
        /// example, Kdtahap "3" with two rows gives false, and Kdtahap "4" gives true.
        /// </summary>
        public bool AllowAdd()
        {
            bool a = true;
            if (WebsetControl.GetValset(GetAdapter(), "subunit").Equals("Y") || (Option.Mode & 4) == 4)
            {
                DaftunitControl daftunit = new DaftunitControl();
                daftunit.Kdunit = this.Kdunit;
                IList temp = daftunit.View("Unitkerja");
                // Short-circuit evaluation means Kdtahap is parsed only when rows exist, and then
                // it must hold an integer.
                a = temp.Count == 0 || int.Parse(this.Kdtahap) % 2 == 0;
            }
            return a;
        }
        /// <summary>
        /// Parameter.Key always overwrites Idprgrm. A key of "H" makes the call do nothing: no row
        /// is written and no error is raised.
        /// </summary>
        public void Insert(string label)
        {
            this.Idprgrm = this.Parameter.Key;
            if (this.Idprgrm != "H")
            {
                base.Insert(label);
            }
        }
		#endregion
        #region Melengkapi untuk UI

        public CoreNET.Common.UI.IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitlePage = "KUA - Program dan Kegiatan";
            // Requires an "id" request parameter. Ids starting with "10529" get their own list
            // title here and their own grid and page mode below.
            if (GetAdapter().Request["id"].StartsWith("10529"))
            {
                prop.TitleList = "Program Set Kegiatan";
            }
            else
            {
                prop.TitleList = "Program";
            }
            prop.TitleFilter = "Unit Organisasi";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.PrimaryKeys = new string[] { "Idprgrm", "Kdtahap", "Unitkey" };
            prop.FindFields = new string[] { "No", "Nama Program" };
            prop.ReadOnlyFields = new string[] { "Idprgrm", "Kdtahap", "Unitkey","ForceOtentikasi","AllowSuperUser"};
            prop.WidthForm = "80%";
            // The "superuser" setting is copied into both the properties and the base flag so that
            // both read the same value.
            prop.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            base.ForceOtentikasi = prop.ForceOtentikasi;
            if (GetAdapter().Request["id"].StartsWith("10529"))
            {
                prop.ModeGrid = (int)ViewListProperties.Mode.None;
                prop.ModePage = (int)ViewListProperties.Page.MaintainSubKegiatanRp;
            }
            else
            {
                // The grid and page are read-only only when IsAPBDPerda holds, Kdtahap is odd, and
                // AllowSuperUser is false. For example, stage "3" without a super user is
                // read-only, while stage "4" stays editable. Kdtahap is parsed only if IsAPBDPerda
                // returns true.
                prop.ModeGrid = (TahapsahControl.IsAPBDPerda(GetAdapter()) && (int.Parse(Kdtahap) % 2 != 0) && !AllowSuperUser) ? (int)ViewListProperties.Mode.None : (int)ViewListProperties.Mode.Edit;
                prop.ModePage = (TahapsahControl.IsAPBDPerda(GetAdapter()) && (int.Parse(Kdtahap) % 2 != 0)) && !AllowSuperUser ? (int)ViewListProperties.Page.Standart : (int)ViewListProperties.Page.Edit;
            }
            // Runs after both branches, so it overrides them. It needs Option.Mode to equal 4
            // exactly, whereas AllowAdd only tests bit 4.
            if (Option.Mode == 4 && this.Type=="H")
            {
                prop.ModeGrid = (int)ViewListProperties.Mode.None;
                prop.ModePage = (int)ViewListProperties.Page.Standart;
            }
            prop.EntryStyle = (int)ViewListProperties.Entry.Columns;
            prop.PageSize = 5;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();

            // The "No" column is a link bound field; the program name column is plain text.
            cols.Add(Fields.GetLinkBoundField("Nuprgrm=No"));
            cols.Add(Fields.GetTextBoundField("Nmprgrm=Nama Program", typeof(string)));

            return cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow arRow = new HashTableofParameterRow();
            arRow.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);
            return arRow;
        }
        /// <summary>
        /// Session "KDTAHAP" must hold a string. Request "kode" must be an integer, or int.Parse
        /// throws on null or on text.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Idxkode = int.Parse(page.Request["kode"]);
            this.Opsi = Option.Mode;
        }
        /// <summary>
        /// Both entry rows are key fields that also appear in ReadOnlyFields.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow arRow = new HashTableofParameterRow();

            arRow.Add(new ParameterRowTextBox(page, this, "Idprgrm", true, 0), 2);
            arRow.Add(new ParameterRowTextBox(page, this, "Kdtahap", true, 0), 3);
            return arRow;
        }
        #endregion
    }

    /// <summary>
    /// Reuses every PgrmunitControl rule but maps to the same "Pgrmunit" XML name. Its AllowAdd and
    /// GetProperties hide the base versions rather than override them, so a call through a
    /// PgrmunitControl reference runs the base code.
    /// </summary>
    [Serializable]
    public class PgrmunitukControl : PgrmunitControl, IDataControlUI
    {
        public PgrmunitukControl()
            : base()
        {
            XMLName = "Pgrmunit";
        }
        public bool AllowAdd()
        {
            bool a = true;
            return a;
        }
        /// <summary>
        /// Replaces the single base unit filter with two lookup rows, each with
        /// SetAllowRefresh(true) and no position argument.
        /// </summary>
        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow arRow = new HashTableofParameterRow();            
            arRow.Add(ParameterRowValid49.GetRowLookupUnitkeyUk(page, this,false).SetAllowRefresh (true));
            arRow.Add(ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this,false).SetAllowRefresh(true));
                       
            return arRow;
        }
        /// <summary>
        /// Keeps the full base configuration, including modes and titles, and only adds the lookup
        /// label query.
        /// </summary>
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.LookupLabelQuery = "Pgrmunituk";
            return prop;
        }
    }
}
