/*
 * Describes one Ttapd record keyed by Kdtahap and Nip, holding Nama and Jabatan under a unit
 * (Unitkey, Kdunit, Nmunit) and optionally a Kegunit (Kdkegunit, Nukeg, Nmkegunit). GetFilters
 * offers unit, Kdtahap and Kegunit lookups, and FilterClick drops the Kegunit choice when the unit
 * filter is clicked. SetParamKey pushes the current unit, Kdtahap and user scoping into a Kegunit
 * lookup object. GetProperties and GetColumns set the list and grid layout.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// The record class of TtapdControl. 
	/// </summary>
	[Serializable()]
	public class TtapdControl : BaseDataControlUI, IDataControlUI
	{
		#region Fields (9) 

		//Table Name Ttapd
		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;
		private string _Uraian;
		private string _Nama;
		private string _Kdtahap;
		private string _Nip;
		private string _Jabatan;
		private string _Kdkegunit;
		private string _Nmkegunit;
		private string _Nukeg;

		#endregion Fields 

		#region Constructors (1) 

		public TtapdControl() : base()
		{
			// XMLName is set in the constructor, so each new instance carries "Ttapdr" before any
			// load or save.
			this.XMLName = "Ttapdr";
		}

		#endregion Constructors 

		#region Properties (11) 


		#region Data Kdunit
		public string Kdunit
		{
			set{ this._Kdunit = value; }
			get{ return this._Kdunit; }
		}
		#endregion
		
		#region Data Nmunit
		public string Nmunit
		{
			set{ this._Nmunit = value; }
			get{ return this._Nmunit; }
		}
		#endregion
		
		#region Data Unitkey
		public string Unitkey
		{
			set{ this._Unitkey = value; }
			get{ return this._Unitkey; }
		}
		#endregion
		
		#region Data Uraian
		public string Uraian
		{
			set{ this._Uraian = value; }
			get{ return this._Uraian; }
		}
		#endregion
		
		#region Data Nama
		public string Nama
		{
			set{ this._Nama = value; }
			get{ return this._Nama; }
		}
		#endregion
		
		#region Data Kdtahap
		public string Kdtahap
		{
			set{ this._Kdtahap = value; }
			get{ return this._Kdtahap; }
		}
		#endregion
		
		#region Data Nip
		public string Nip
		{
			set{ this._Nip = value; }
			get{ return this._Nip; }
		}
		#endregion
		
		#region Data Jabatan
		public string Jabatan
		{
			set{ this._Jabatan = value; }
			get{ return this._Jabatan; }
		}
		#endregion
		
		#region Data Kdkegunit
		public string Kdkegunit
		{
			set{ this._Kdkegunit = value; }
			get{ return this._Kdkegunit; }
		}
		#endregion

		#region Data Nmkegunit
		public string Nmkegunit
		{
			set{ this._Nmkegunit = value; }
			get{ return this._Nmkegunit; }
		}
		#endregion

		#region Data Nukeg
		public string Nukeg
		{
			set{ this._Nukeg = value; }
			get{ return this._Nukeg; }
		}
		#endregion

		#endregion Properties 

		#region Methods (5) 

		/// <summary>
		/// sender must be an ImageButton or the cast throws. There is no Nukeg branch here: only a
		/// command argument containing "Kdunit" clears the three Kegunit fields.
		/// </summary>
		public void FilterClick(object sender)
		{
			if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
			{
				Kdkegunit = "";
				Nukeg = "";
				Nmkegunit = "";
			}
		}
		
		/// <summary>
		/// Accessing all the properties (fields mode, grid mode, streaming mode, etc.)
		/// </summary>
		/// <returns></returns>
		public IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "PENGATURAN - Tim TAPD";
			properties.TitleList = "Tim TAPD";
			properties.TitleFilter = "Tahap Anggaran";
			
			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";
			
			properties.FindFields = new string[]{ "NIP", "Nama", "Jabatan", "Unit" };
			// Kdtahap and Nip form the key, and Kdtahap and Unitkey are read-only, so entry cannot
			// change them.
			properties.PrimaryKeys = new string[]{ "Kdtahap", "Nip" };
			properties.ReadOnlyFields = new string[]{ "Kdtahap", "Unitkey" };

			properties.WidthForm = "95%";
			properties.ModeGrid = 2;
			properties.ModePage = 23;
			
			properties.EntryStyle = 2;
			
			properties.LookupLabelQuery = "Ttapd";
			
			return properties;
		}

		/// <summary>
		/// Accessing fields for BaseGridWebIUD, AuditIUD
		/// </summary>
		/// <returns></returns>
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection cols = new DataControlFieldCollection();
			// Nip and Kdunit are centred, and Kdunit is shown under the header "Unit".
			cols.Add(Fields.GetTextBoundField("Nip=Nip", typeof(string), 20, HorizontalAlign.Center));
			cols.Add(Fields.GetTextBoundField("Nama", typeof(string)));
			cols.Add(Fields.GetTextBoundField("Jabatan", typeof(string)));
			cols.Add(Fields.GetTextBoundField("Kdunit=Unit", typeof(string), 5, HorizontalAlign.Center));
			
			return cols;
		}
		
		/// <summary>
		/// Get filters parameters to be applied for views
		/// </summary>
		/// <returns>object</returns>
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow reps = new HashTableofParameterRow();
			// The unit and Kegunit rows may be left empty, but the Kdtahap row has no
			// SetAllowEmpty call.
			reps.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowEmpty(true).SetAllowRefresh(true));
			reps.Add(ParameterRowValid49.GetRowLookupKdtahap(page, this).SetAllowRefresh(true));
			// The Kegunit lookup follows the unit lookup, and FilterClick clears its fields when
			// the unit is clicked.
			reps.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowEmpty(true).SetAllowRefresh(true));
			
			return reps;
		}

		/// <summary>
		/// Memberikan nilai dari filter ke dalam nilai2 dc sebelum melakukan entry atau load data
		/// </summary>
		/// <param name="dc">object</param>
		public void SetParamKey(IDataControl dc)
		{
			// Follows the same steps as SaldolraControl.SetParamKey. It acts only for dc types
			// whose name contains "Kegunit" and needs a WebuserControl under "DataUser". Any
			// failure is swallowed, so dc stays set only up to the failing step.
			try
			{
				if (dc.GetType().Name.Contains("Kegunit"))
				{
					WebuserControl userBo = (WebuserControl)GetAdapter().Session["DataUser"];
					UserkegControl dcUserkeg = new UserkegControl();
					dcUserkeg.Userid = userBo.Userid.Trim();
					dcUserkeg.Load("PK");
					
					string userid = userBo.Userid.Trim();
					// A Userkeg row without Unituserid yields the empty string instead of null.
					string unituserid = dcUserkeg.Unituserid ?? "";
					// Scoping needs the "userkeg" setting to be "Y" and a trimmed Groupid other
					// than "1"; otherwise Userid and Unituserid are cleared to empty strings.
					if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && userBo.Groupid.Trim() != "1")
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
					}
					
					// The unit and Kdtahap values are whatever the filters last set on this
					// object; a null here is passed on to dc unchanged.
					dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
					dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
					dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
				}
			}
			catch (Exception) 
			{
			}
		}

		#endregion Methods 
	}
}
