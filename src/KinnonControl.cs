/*
 * Backs a list-and-entry page for non-activity performance indicators, keyed only by unit, stage
 * and an index. SetPageKey reads the stage and turns the session link into Idxkode. GetProperties,
 * GetColumns, GetFilters and GetEntries lay out the page, and SetParamKey copies unit and stage
 * keys into any related control. The layout matches the activity indicator page, but the indicator
 * list comes from JkinkegControl.GetList2 and the filter shows only the unit lookup.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class KinnonControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdjkk;
		private string _Urjkk;
		private string _Kdtahap;
		private string _Target;
		private string _Tolokur;
		private string _Unitkey;
		private decimal _Bobot;
		private string _Dana;
		private string _Kdunit;
		private string _Nmunit;
		private string _Type;
		private string _Nmsifat;
		private string _Kode;
		private int _Idxkode;
		

		public string Kdjkk {
			get {return _Kdjkk; }
			set { _Kdjkk = value;}
		}

		public string Urjkk {
			get {return _Urjkk; }
			set { _Urjkk = value;}
		}

		public string Kdtahap {
			get {return _Kdtahap; }
			set { _Kdtahap = value;}
		}

		public string Target {
			get {return _Target; }
			set { _Target = value;}
		}

		public string Tolokur {
			get {return _Tolokur; }
			set { _Tolokur = value;}
		}

		public string Unitkey {
			get {return _Unitkey; }
			set { _Unitkey = value;}
		}

		public decimal Bobot {
			get {return _Bobot; }
			set { _Bobot = value;}
		}

		public string Dana {
			get {return _Dana; }
			set { _Dana = value;}
		}

		public string Kdunit {
			get {return _Kdunit; }
			set { _Kdunit = value;}
		}

		public string Nmunit {
			get {return _Nmunit; }
			set { _Nmunit = value;}
		}

		public string Type {
			get {return _Type; }
			set { _Type = value;}
		}

		public string Nmsifat {
			get {return _Nmsifat; }
			set { _Nmsifat = value;}
		}
		public string Kode {
			get {return _Kode; }
			set { _Kode = value;}
		}

		public int Idxkode {
			get {return _Idxkode; }
			set { _Idxkode = value;}
		}

		public void SetPageKey( HttpContext page) {
			try
			{
				Kdtahap = (string)page.Session["KDTAHAP"];
				// Session link "1" maps to Idxkode 1, "2" to 3 and "3" to 5. Any other value
				// leaves Idxkode as it was. A missing link entry throws at ToString, and the catch
				// swallows that after Kdtahap has already been set.
				if (base.GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "1")
					Idxkode = 1;
				else if (base.GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "2")
					Idxkode = 3;
				else if (base.GetAdapter().Session[ConstantApp.SESSION_LINK].ToString() == "3")
					Idxkode = 5;
			}
			catch (Exception)
			{
			}
		}

		public IProperties GetProperties() {
			ViewListProperties properties=(ViewListProperties)base.GetProperties();
			properties.TitlePage="KUA - Kinerja Non Kegiatan";
			properties.TitleList="Kinerja Non Kegiatan";
			properties.TitleFilter="Program Unit";
			properties.StatementLabelForDeleteList="";
			properties.StatementLabelForLoadList="PK";
			properties.StatementLabelForSaveList="";
			properties.StatementLabelForViewList="All";
			properties.FindFields=new string[] {"Indikator","Tolokur","Target"};
			// Idxkode and Kdjkk are read-only here, unlike on the activity page, so the index
			// chosen from the session link cannot be changed on the form.
			properties.ReadOnlyFields=new string[] {"Idxkode","Kdjkk","Kdtahap","Unitkey"};
			properties.WidthForm="100%";
			properties.ModeGrid=(TahapsahControl.IsAPBDPerda(this.GetAdapter()))?0:2;
			// An APBD Perda stage gives grid mode 0 and page mode 22. Other stages give grid mode
			// 2 and page mode 27.
			properties.ModePage=(TahapsahControl.IsAPBDPerda(this.GetAdapter()))?22:27;
			// The unit is compared with the SKPKD unit from the regional government record, and
			// either branch sets three link titles.
			if(this.Unitkey==PemdaControl.GetSKPKD(this.GetAdapter()).Unitkey)
				properties.TitleLinks=new string[]{"Pendapatan","Belanja Tidak Langsung","Pembiayaan"};
			else
				properties.TitleLinks=new string[]{"Pendapatan","Belanja Tidak Langsung","Pembiayaan"};
			properties.AllowNulls=new string[]{"Tolokur","Target"};
			return properties;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns = new DataControlFieldCollection();
			columns.Add(Fields.GetLinkBoundField("Urjkk=Indikator", typeof(string), 30));
			columns.Add(Fields.GetTextBoundField("Tolokur=Tolak Ukur", typeof(string)));
			columns.Add(Fields.GetTextBoundField("Target", typeof(string)));
			return columns;
		}

		/// <summary>
		/// Unlike the activity version, this copies to every control with no type check and sets no
		/// user keys. If a property is missing, the copy fails there, later copies are skipped and
		/// the error is swallowed.
		/// </summary>
		public void SetParamKey(IDataControl dc)
		{
			try
			{
				dc.GetType().GetProperty("Unitkey").SetValue(dc,this.Unitkey,null);
				dc.GetType().GetProperty("Kdunit").SetValue(dc,this.Kdunit,null);
				dc.GetType().GetProperty("Kdtahap").SetValue(dc,this.Kdtahap,null);
			}
			catch(Exception)
			{
			}
		}

		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow list=new HashTableofParameterRow();
			// The unit lookup appears only for request id "30206". Any other id gets an empty
			// filter list.
			if(page.Request["id"]=="30206")
				list.Add(ParameterRowValid49.GetRowLookupUnitkey(page,this,false).SetAllowRefresh(true));
			return list;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow list=new HashTableofParameterRow();
			// In Mode 1 the indicators come from JkinkegControl.GetList2(this), not GetList. Other
			// modes list everything from a fresh JkinkegControl.
			ParameterRow pr=new ParameterRow("Kdjkk=Indikator",12,(this.Mode==1)?JkinkegControl.GetList2(this):BaseDataControl.GetList(new JkinkegControl()),"Kdjkk=Urjkk");
			pr.Editable=false;
			list.Add(pr,1);
			list.Add(new ParameterRowMemo(page,this,"Tolokur=Tolak Ukur",true,0));
			list.Add(new ParameterRowMemo(page,this,"Target",true,0));
			return list;
		}
	}
}
