/*
 * Maintains the funding sources attached to an activity within a unit. SbdanakegControl holds the
 * unit, activity and stage filter values, which SetPageKey, the lookup filters and FilterClick
 * populate or reset. SetParamKey then copies them by reflection onto a linked control whose type
 * name contains "Kegunit". The grid and page modes depend on the session value KDTAHAP and on
 * TahapsahControl.IsAPBDPerda. SbdanakegukControl reuses everything with XMLName "Sbdanakeg" and a
 * different, unconditional set of filter rows.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class SbdanakegControl : CoreNET.Common.Base.BaseDataControlUI, CoreNET.Common.Base.IDataControlUI
	{
		private string _Kdkegunit;
		private string _Nmkegunit;
		private string _Nukeg;
		private string _Kddana;
		private string _Nmdana;
		private string _Kdtahap;
		private string _Uraian;
		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;
		private int _Idxkode;
		private string _Kdunitskpd;
		private string _Nmunitskpd;
		private string _Unitkeyskpd;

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

		public string Kddana
		{
			get { return _Kddana; }
			set { _Kddana = value; }
		}

		public string Nmdana
		{
			get { return _Nmdana; }
			set { _Nmdana = value; }
		}

		public string Kdtahap
		{
			get { return _Kdtahap; }
			set { _Kdtahap = value; }
		}

		public string Uraian
		{
			get { return _Uraian; }
			set { _Uraian = value; }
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

		public int Idxkode
		{
			get { return _Idxkode; }
			set { _Idxkode = value; }
		}
		public string Kdunitskpd
		{
			get { return _Kdunitskpd; }
			set { _Kdunitskpd = value; }
		}

		public string Nmunitskpd
		{
			get { return _Nmunitskpd; }
			set { _Nmunitskpd = value; }
		}

		public string Unitkeyskpd
		{
			get { return _Unitkeyskpd; }
			set { _Unitkeyskpd = value; }
		}

		#region IDataControlUI Members

		/// <summary>
		/// Adding is allowed by default. Only when the web setting "subunit" equals "Y" does it
		/// look up DaftunitControl rows for the current Kdunit through the "Unitkerja" view, and
		/// then it allows adding only if that lookup returns no rows. For example, "subunit" set to
		/// "Y" with one matching row gives false.
		/// </summary>
		public bool AllowAdd()
		{
			bool ret = true;
			if (WebsetControl.GetValset(this.GetAdapter(), "subunit").Equals("Y"))
			{
				DaftunitControl dc = new DaftunitControl();
				dc.Kdunit = this.Kdunit;
				IList list = dc.View("Unitkerja");
				ret = list.Count == 0;
			}
			return ret;
		}

		public new CoreNET.Common.UI.IProperties GetProperties()
		{
			CoreNET.Common.UI.ViewListProperties prop = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
			prop.TitlePage = "Sumber Dana Kegiatan";
			prop.TitleList = "Sumber Dana";
			prop.TitleFilter = "Kegiatan";
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";
			// Of the four key fields, Kdkegunit, Kdtahap and Unitkey are read-only in the form, so
			// Kddana is the only key the user enters.
			prop.PrimaryKeys = new string[] {"Kdkegunit", "Kddana", "Kdtahap", "Unitkey"};
			prop.FindFields = new string[] {"Kode", "Uraian"};
			prop.ReadOnlyFields = new string[] {"Kdkegunit", "Kdtahap", "Unitkey"};
			prop.WidthForm = "80%";
			// The session must hold KDTAHAP here, because Equals is called on it directly. The
			// value is compared against the strings "2" and "4".
			if (this.GetAdapter().Session["KDTAHAP"].Equals("2") || this.GetAdapter().Session["KDTAHAP"].Equals("4"))
			{
				prop.ModeGrid = 2;
				prop.ModePage = 23;
				
			}
			else
			{
				// When the stage is neither "2" nor "4", IsAPBDPerda decides the modes. True gives
				// grid 0 and page 26; false gives grid 2 and page 23.
				prop.ModeGrid = TahapsahControl.IsAPBDPerda(this.GetAdapter()) ? 0 : 2;
				prop.ModePage = TahapsahControl.IsAPBDPerda(this.GetAdapter()) ? 26 : 23;
			}
			prop.EntryStyle = 2;
			return prop;
		}

		public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns = new DataControlFieldCollection();
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
			return columns;
		}

		/// <summary>
		/// Acts only when the runtime type name of dc contains "Kegunit". It reads the logged-in
		/// WebuserControl from session "DataUser" and loads that user's UserkegControl by PK to get
		/// Unituserid, with null turned into "". Any exception is swallowed, including a missing
		/// property or a missing session user, so dc can be left with only some properties set.
		/// </summary>
		public void SetParamKey(CoreNET.Common.Base.IDataControl dc)
		{
			try
			{
				if (dc.GetType().Name.Contains("Kegunit"))
				{
					WebuserControl webuser = (WebuserControl)this.GetAdapter().Session["DataUser"];
					UserkegControl uc = new UserkegControl();
					uc.Userid = webuser.Userid.Trim();
					uc.Load("PK");
					string userid = webuser.Userid.Trim();
					string unituserid = uc.Unituserid??"";
					// The trimmed user id and Unituserid are passed on only when the "userkeg"
					// setting is "Y" and the trimmed Groupid is not "1". For example, a Groupid of
					// " 1 " trims to "1" and gets empty strings instead.
					if ((WebsetControl.GetValset(this.GetAdapter(), "userkeg").Equals("Y") && (webuser.Groupid.Trim() != "1")))
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
					}

					// These three copies run in both branches, so the linked control always
					// receives this control's unit and stage values.
					dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
					dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
					dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Lookup rows are added only when the request id is "30204"; any other page gets an empty
		/// filter collection.
		/// </summary>
		public CoreNET.Common.UI.HashTableofParameterRow GetFilters(HttpContext page)
		{
			CoreNET.Common.UI.HashTableofParameterRow filters = new CoreNET.Common.UI.HashTableofParameterRow();
			if (page.Request["id"] == "30204")
			{
				filters.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true));
				filters.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
			}
			return filters;
		}


		#endregion

		/// <summary>
		/// Idxkode comes from the "kode" request value through int.Parse. A missing value throws
		/// ArgumentNullException and a non-numeric one throws FormatException.
		/// </summary>
		public void SetPageKey(HttpContext page)
		{
			this.Kdtahap = TahapControl.GetTahapan(page);
			this.Idxkode = int.Parse(page.Request["kode"]);
		}

		/// <summary>
		/// The sender must be an ImageButton, or the cast throws. When its CommandArgument mentions
		/// "Kdunit", the activity fields are cleared, so an activity picked for the previous unit
		/// is not kept after the unit changes.
		/// </summary>
		public void FilterClick(object sender)
		{
			if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
			{
				this.Kdkegunit = "";
				this.Nukeg = "";
				this.Nmkegunit = "";
			}
		}
	}

	[Serializable]
	public class SbdanakegukControl : SbdanakegControl, CoreNET.Common.Base.IDataControlUI
	{
		public SbdanakegukControl()
		{
			this.XMLName = "Sbdanakeg";
		}

		#region IDataControlUI Members

		/// <summary>
		/// Unlike the parent, this adds its three lookup rows for every request id, not only
		/// "30204".
		/// </summary>
		public new CoreNET.Common.UI.HashTableofParameterRow GetFilters(HttpContext page)
		{
			CoreNET.Common.UI.HashTableofParameterRow filters = new CoreNET.Common.UI.HashTableofParameterRow();
			filters.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false).SetAllowRefresh(true));
			filters.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false).SetAllowRefresh(true));
			filters.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
			return filters;
		}

		/// <summary>
		/// base.GetProperties binds to SbdanakegControl's hiding method, so this returns the
		/// parent's titles, keys and modes unchanged.
		/// </summary>
		public new CoreNET.Common.UI.IProperties GetProperties()
		{
			CoreNET.Common.UI.ViewListProperties prop = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
			return prop;
		}

		#endregion
	}

}
