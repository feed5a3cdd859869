/*
 * Edits rows of a key/value settings table and turns some values into readable unit or account
 * names. Configid decides what Configval means: a unit key for the unit ids, an account key for
 * the account ids, and Unitkey and Mtgkey both read and write that same Configval. View replaces
 * Configval with "code name" text, Load fills separate code and name fields instead, and
 * GetEntries shows a matching lookup. The static helpers read single settings by id, and GetSKPKD
 * caches its unit in the session.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;
using System.Collections;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class PemdaControl : BaseDataControlUIEntry
    {
        /// <summary>
        /// Configid values that get special handling. A row's Configid is trimmed before it is
        /// compared with them, and a null Configid throws on Trim.
        /// </summary>
        public const string CUR_USKPKD = "cur_uskpkd";
        public const string CUR_SKPKD = "cur_skpkd";
		public const string DATA_SILPA = "data_silpa";
        public const string REK_ASET = "rekaset";
        public const string REK_UPYL = "rekupyl";
        public const string RKPPKD = "rkppkd";
        public const string REK_BTL = "rekbtl";

        private string _Configdes;
		  public string Configdes
		  {
			  get
			  {
				  return _Configdes;
			  }
			  set
			  {
				  _Configdes = value;
			  }
		  }
        private string _Configid;
        public string Configid
        {
            get
            {
                return _Configid;
            }

            set
            {
                _Configid = value;
            }
        }
        private string _Configval;
        public string Configval
        {
            get
            {
                return _Configval;
            }

            set
            {
                _Configval = value;
            }
        }
        /// <summary>
        /// Alias of Configval for rows that name a unit.
        /// </summary>
        public string Unitkey { get { return Configval; } set { Configval = value; } }
        private string _Kdunit;
        public string Kdunit
        {
            get
            {
                return _Kdunit;
            }

            set
            {
                _Kdunit = value;
            }
        }
        private string _Nmunit;
        public string Nmunit
        {
            get
            {
                return _Nmunit;
            }

            set
            {
                _Nmunit = value;
            }
        }
        private string _Jenis;
        public string Jenis
        {
            get { return _Jenis; }
            set { _Jenis = value; }
        }

        /// <summary>
        /// A second alias of Configval for rows that name an account. Setting Unitkey or Mtgkey
        /// changes the same value.
        /// </summary>
        public string Mtgkey { get { return Configval; } set { Configval = value; } }
        private string _Kdper;
        public string Kdper
        {
            get
            {
                return _Kdper;
            }

            set
            {
                _Kdper = value;
            }
        }
        private string _Nmper;
        public string Nmper
        {
            get
            {
                return _Nmper;
            }

            set
            {
                _Nmper = value;
            }
        }

        /// <summary>
        /// Overwrites Configval on each matching row with the looked-up code and name, so after
        /// View those rows carry display text in place of the key. Rows with other ids keep their
        /// stored value. Each matching row costs one extra Load call.
        /// </summary>
        public override IList View(string label)
        {
            IList result = base.View(label);
            foreach (PemdaControl x in result)
            {
                if (x.Configid.Trim().Equals(CUR_SKPKD) || x.Configid.Trim().Equals(CUR_USKPKD))
                {
                    DaftunitControl cSKPD = new DaftunitControl();
                    cSKPD.Unitkey = x.Unitkey;
                    cSKPD.Load("PK");
                    x.Configval = cSKPD.Kdunit + " " + cSKPD.Nmunit;
                }
				else if (x.Configid.Trim().Equals(DATA_SILPA) || x.Configid.Trim().Equals(REK_ASET))
				{
                    // The silpa and asset ids, like rkppkd below, resolve against
                    // MatangnrcControl. rekupyl uses MatangdControl and rekbtl uses
                    // MatangrControl.
                    MatangnrcControl mtg = new MatangnrcControl();
					mtg.Mtgkey = x.Mtgkey;
					mtg.Load("PK");
					x.Configval = mtg.Kdper + " " + mtg.Nmper;
				}
                else if (x.Configid.Trim().Equals(REK_UPYL))
                {
                    MatangdControl mtg = new MatangdControl();
                    mtg.Mtgkey = x.Mtgkey;
                    mtg.Load("PK");
                    x.Configval = mtg.Kdper + " " + mtg.Nmper;
                }
                else if (x.Configid.Trim().Equals(RKPPKD))
                {
                    MatangnrcControl mtg = new MatangnrcControl();
                    mtg.Mtgkey = x.Mtgkey;
                    mtg.Load("PK");
                    x.Configval = mtg.Kdper + " " + mtg.Nmper;
                }
                else if (x.Configid.Trim().Equals(REK_BTL))
                {
                    MatangrControl mtg = new MatangrControl();
                    mtg.Mtgkey = x.Mtgkey;
                    mtg.Load("PK");
                    x.Configval = mtg.Kdper + " " + mtg.Nmper;
                }
            }
            return result;
        }

        /// <summary>
        /// The parameterless Load always uses the "PK" statement label.
        /// </summary>
        public override CoreNET.Common.Base.BaseBO Load()
        {
            return Load("PK");
        }

        /// <summary>
        /// Unlike View, leaves Configval as the raw key and puts the looked-up code and name into
        /// Kdunit/Nmunit or Kdper/Nmper. Those are set on this instance, while the object returned
        /// by base.Load is what comes back. rkppkd has no branch here, so its Kdper and Nmper keep
        /// their previous values.
        /// </summary>
        public override BaseBO Load(string label)
        {
            PemdaControl r = (PemdaControl)base.Load(label);
            if (r.Configid.Trim().Equals(CUR_SKPKD) || r.Configid.Trim().Equals(CUR_USKPKD))
            {
                DaftunitControl cSKPD = new DaftunitControl();
                cSKPD.Unitkey = r.Unitkey;
                cSKPD.Load("PK");
                this.Kdunit = cSKPD.Kdunit;
                this.Nmunit = cSKPD.Nmunit;
            }
			else if (r.Configid.Trim().Equals(DATA_SILPA) || r.Configid.Trim().Equals(REK_ASET))
			{
                MatangnrcControl mtg = new MatangnrcControl();
				mtg.Mtgkey = r.Mtgkey;
				mtg.Load("PK");
				this.Kdper = mtg.Kdper;
				this.Nmper = mtg.Nmper;
			}
            else if (r.Configid.Trim().Equals(REK_UPYL))
            {
                MatangdControl mtg = new MatangdControl();
                mtg.Mtgkey = r.Mtgkey;
                mtg.Load("PK");
                this.Kdper = mtg.Kdper;
                this.Nmper = mtg.Nmper;
            }
            else if (r.Configid.Trim().Equals(REK_BTL))
            {
                MatangrControl mtg = new MatangrControl();
                mtg.Mtgkey = r.Mtgkey;
                mtg.Load("PK");
                this.Kdper = mtg.Kdper;
                this.Nmper = mtg.Nmper;
            }
			return r;
              
        }

        public override IProperties GetProperties()
        {

            ViewListProperties lp = (ViewListProperties)base.GetProperties();
            lp.TitlePage = "DATA - Pemda";
            lp.TitleList = "Pemda";
            lp.TitleFilter = "Pemda";

            lp.StatementLabelForDeleteList = "";
            lp.StatementLabelForLoadList = "PK";
            lp.StatementLabelForSaveList = "";
            lp.StatementLabelForViewList = "All";
            lp.FindFields = new string[] { 
              "Uraian"
              ,"Nilai"
            };

            // Configid is the only primary key, so each setting id names exactly one row.
            lp.PrimaryKeys = new string[] { 
                "Configid"
            };
            lp.ReadOnlyFields = new string[] { 
                "Jenis"
            };

            lp.WidthForm = "95%";
            lp.ModeGrid = CoreNET.Common.UI.Mode.Grid.COMMAND_UPDATE;
            lp.ModePage = 26;
            lp.PageSize = 20;

            return lp;

        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection tbfs = new DataControlFieldCollection();
            tbfs.Add(Fields.GetTextBoundField("Configdes=Uraian", typeof(String)));
            tbfs.Add(Fields.GetTextBoundField("Configval=Nilai", typeof(String)));
            return tbfs;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow parameters = new HashTableofParameterRow();

            parameters.Add(new ParameterRowTextBox(page, this, "Configid=ID", false));
            parameters.Add(new ParameterRowTextBox(page, this, "Configdes=Deskripsi"));
            // The lookup shown depends on this instance's Configid, so the row has to be loaded
            // before the form is built.
            if (Configid.Trim().Equals(CUR_SKPKD) || Configid.Trim().Equals(CUR_USKPKD))
            {
                ParameterRow param = ParameterRowValid49.GetRowLookupUnitkey(page, this, false);
                parameters.Add(param, 1);
            }
			else if (Configid.Trim().Equals(DATA_SILPA) || Configid.Trim().Equals(REK_ASET))
			{
				// Jenis is set just before the lookup row is created: "0" for the silpa and asset
				// ids, "1" for rekupyl and "4" for rekbtl. rkppkd leaves Jenis as it is.
				this.Jenis = "0";
                ParameterRow param = ParameterRowValid49.GetRowLookupMatang(page, this, false);
                parameters.Add(param, 1);
            }
            else if (Configid.Trim().Equals(REK_UPYL))
            {
                this.Jenis = "1";
                ParameterRow param = ParameterRowValid49.GetRowLookupMatang(page, this, false);
                parameters.Add(param, 1);
            }
            else if (Configid.Trim().Equals(REK_BTL))
            {
                this.Jenis = "4";
                ParameterRow param = ParameterRowValid49.GetRowLookupMatangrtl511(page, this, false);
                parameters.Add(param, 1);
            }
            else if (Configid.Trim().Equals(RKPPKD))
            {
                ParameterRow param = ParameterRowValid49.GetRowLookupMatang(page, this, false);
                // Added without an index, unlike the other lookup rows.
                parameters.Add(param);
            }
            else
            {
                // Any other id is edited as plain text in Configval.
                parameters.Add(new ParameterRowTextBox(page, this, "Configval=Nilai"));
            }
            return parameters;
        }

		/// <summary>
		/// Goes through the overriding Load, so it returns the stored Configval rather than View's
		/// display text. For unit and account ids, that Load's lookup also runs.
		/// </summary>
		public static string GetConfigVal(string configid)
		{
            PemdaControl cPemda = new PemdaControl();
            cPemda.Configid = configid;
			cPemda.Load("PK");
			return cPemda.Configval;
		}

        public static void SetNullSKPKD(HttpContext page)
        {
            page.Session["Pemda"] = null;
        }

        /// <summary>
        /// Caches the unit in the session under "Pemda". The first call loads it from the cur_skpkd
        /// setting, and later calls reuse it until SetNullSKPKD clears the entry. The value is
        /// written back on every call.
        /// </summary>
        public static DaftunitControl GetSKPKD(HttpContext page)
        {
            DaftunitControl c = (DaftunitControl)page.Session["Pemda"];
            if (c == null)
            {
                string result = GetConfigVal(CUR_SKPKD);
                c = new DaftunitControl();
                c.Unitkey = result;
                c = (DaftunitControl)c.Load("PK");
            }
            page.Session["Pemda"] = c;
            return c;
        }

        /// <summary>
        /// Unlike GetSKPKD, reads the "cur_skpd" setting and loads the unit fresh on every call,
        /// without the session.
        /// </summary>
        public static DaftunitControl GetSKPD()
        {
            string result = GetConfigVal("cur_skpd");
            DaftunitControl c = new DaftunitControl();
            c.Unitkey = result;
            c = (DaftunitControl)c.Load("PK");
            return c;
        }

        /// <summary>
        /// Loads the account named by the data_silpa setting through MatangnrcControl, the same
        /// type View uses to resolve that id.
        /// </summary>
        public static MatangnrcControl GetSilpa()
        {
            string result = GetConfigVal(DATA_SILPA);
            MatangnrcControl m = new MatangnrcControl();
			m.Mtgkey = result;
			m = (MatangnrcControl) m.Load("PK");
            return m;
        }

    }
}
