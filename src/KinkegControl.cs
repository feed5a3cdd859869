/*
 * Backs a list-and-entry page for activity performance indicators: each record holds an indicator
 * code and text, a measure, a target and unit, stage and program keys. The page framework calls
 * SetPageKey to take the stage from session and the index from the "kode" request value,
 * GetProperties and GetColumns to lay out the grid, GetFilters and GetEntries for the filter and
 * form rows, and SetParamKey to push this record's unit, stage and user keys into a related
 * control. Kdtahap, Unitkey and Kdunit are the state shared by these calls, so SetPageKey and the
 * filter selection must run before SetParamKey copies them on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ICSharpCode.SharpZipLib.Zip;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class KinkegControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdjkk;
		private string _Urjkk;
		private string _Kdkegunit;
		private string _Nmkegunit;
		private string _Nukeg;		
		private string _Kdtahap;
		private string _Target;
		private string _Tolokur;
		private string _Unitkey;
		private decimal _Bobot;
		private string _Dana;
		private string _Kdunit;
		private string _Nmunit;
		private string _Type;

		private string _Kdprgrm;
		private string _Nmprgrm;
        
		private string _Nuprgrm;
		private string _Nukegunit;
		private string _Nmsifat;
		private int _Idxkode;
		private string _Kdunitskpd;
		private string _Nmunitskpd;
		private string _Unitkeyskpd;
		

		public string Kdjkk {
			get {return _Kdjkk; }
			set { _Kdjkk = value;}
		}

		public string Urjkk {
			get {return _Urjkk; }
			set { _Urjkk = value;}
		}

		public string Kdkegunit {
			get {return _Kdkegunit; }
			set { _Kdkegunit = value;}
		}

		public string Nmkegunit {
			get {return _Nmkegunit; }
			set { _Nmkegunit = value;}
		}

		public string Nukeg {
			get {return _Nukeg; }
			set { _Nukeg = value;}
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

		/// <summary>
		/// Idprgrm reads and writes the field _Kdprgrm, so binding or reflection by name finds
		/// Idprgrm and never a Kdprgrm property.
		/// </summary>
		public string Idprgrm {
			get {return _Kdprgrm; }
			set { _Kdprgrm = value;}
		}

		public string Nmprgrm {
			get {return _Nmprgrm; }
			set { _Nmprgrm = value;}
		}

		public string Nuprgrm {
			get {return _Nuprgrm; }
			set { _Nuprgrm = value;}
		}

		public string Nukegunit {
			get {return _Nukegunit; }
			set { _Nukegunit = value;}
		}

		public string Nmsifat {
			get {return _Nmsifat; }
			set { _Nmsifat = value;}
		}

		public int Idxkode {
			get {return _Idxkode; }
			set { _Idxkode = value;}
		}

		public string Kdunitskpd {
			get {return _Kdunitskpd; }
			set { _Kdunitskpd = value;}
		}

		public string Nmunitskpd {
			get {return _Nmunitskpd; }
			set { _Nmunitskpd = value;}
		}

		public string Unitkeyskpd {
			get {return _Unitkeyskpd; }
			set { _Unitkeyskpd = value;}
		}

		/// <summary>
		/// Adding is allowed unless the "subunit" setting is "Y". In that case it is allowed only
		/// when the "Unitkerja" view for this Kdunit returns no rows. For example, with the setting
		/// at "Y" and two sub-units under the unit, Count is 2 and the result is false.
		/// </summary>
		public bool AllowAdd()
		{
			bool result=true;
			if(WebsetControl.GetValset(GetAdapter(),"subunit").Equals("Y"))
			{
				DaftunitControl daftunit=new DaftunitControl();
				daftunit.Kdunit=this.Kdunit;
				IList units=daftunit.View("Unitkerja");
				result=(units.Count==0);
			}
			return result;
		}

		/// <summary>
		/// When the clicked filter button's argument names Kdunit, the activity code, number and
		/// name are cleared, so an activity picked under the previous unit does not stay selected.
		/// </summary>
		public void FilterClick(Object sender)
		{
			if(((ImageButton)sender).CommandArgument.Contains("Kdunit"))
			{
				Kdkegunit="";
				Nukeg="";
				Nmkegunit="";
			}
		}

		public void SetPageKey( HttpContext page) {
			this.Kdtahap = (string)page.Session["KDTAHAP"];
			// int.Parse throws when "kode" is missing or not a whole number, so the request must
			// carry it. Kdtahap is already set by then.
			Idxkode=int.Parse(page.Request["kode"]);
		}

		public IProperties GetProperties() {
			ViewListProperties properties=(ViewListProperties)base.GetProperties();
			properties.TitlePage="KUA - Kinerja Kegiatan";
			properties.TitleList="Kinerja Kegiatan";
			properties.TitleFilter="Program Unit";
			properties.StatementLabelForDeleteList="";
			properties.StatementLabelForLoadList="PK";
			properties.StatementLabelForSaveList="";
			properties.StatementLabelForViewList="All";
			properties.FindFields=new string[] {"Indikator","Tolokur","Target"};
			properties.ReadOnlyFields=new string[] {"Kdkegunit","Kdtahap","Unitkey"};
			properties.WidthForm="100%";
			// The APBD Perda check decides the layout: true gives grid mode 0 and page mode 22,
			// false gives grid mode 2 and page mode 21.
			properties.ModeGrid=(TahapsahControl.IsAPBDPerda(this.GetAdapter()))?0:2;
			properties.ModePage=(TahapsahControl.IsAPBDPerda(this.GetAdapter()))?22:21;
			// Tolokur and Target may be saved empty. The indicator itself is not listed here.
			properties.AllowNulls=new string[]{"Tolokur","Target"};
			return properties;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns = new DataControlFieldCollection();
			// Each "Field=Label" string binds a property to a column heading. Urjkk is shown as a
			// link titled Indikator and cut to width 30.
			columns.Add(Fields.GetLinkBoundField("Urjkk=Indikator", typeof(string), 30));
			columns.Add(Fields.GetTextBoundField("Tolokur=Tolak Ukur", typeof(string)));
			columns.Add(Fields.GetTextBoundField("Target", typeof(string)));
			return columns;
		}

		/// <summary>
		/// Acts only on controls whose type name contains "Kegunit". Any failure is swallowed, such
		/// as a missing session user or a property that type lacks, which leaves dc partly filled.
		/// </summary>
		public void SetParamKey(IDataControl dc)
		{
			try
			{
				if(dc.GetType().Name.Contains("Kegunit"))
				{
					WebuserControl webuser=(WebuserControl)GetAdapter().Session["DataUser"];
					UserkegControl userKeg=new UserkegControl();
					userKeg.Userid=webuser.Userid.Trim();
					// Loads the user-to-unit mapping for the signed-in user by primary key, to get
					// the user's own unit id.
					userKeg.Load("PK");					
					string _userid=webuser.Userid.Trim();
					// A user with no mapped unit passes "" instead of null.
					string _unituserid=userKeg.Unituserid==null?"":userKeg.Unituserid;
					// Per-user restriction applies only when the "userkeg" setting is "Y" and the
					// user's group is not "1". Otherwise both user keys are blanked, which lifts
					// the restriction.
					if((WebsetControl.GetValset(this.GetAdapter(),"userkeg").Equals("Y"))	&&	webuser.Groupid.Trim()!="1")
					{
						dc.GetType().GetProperty("Userid").SetValue(dc,_userid,null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc,_unituserid,null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc,"",null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc,"",null);
					}
					dc.GetType().GetProperty("Unitkey").SetValue(dc,this.Unitkey,null);
					dc.GetType().GetProperty("Kdunit").SetValue(dc,this.Kdunit,null);
					dc.GetType().GetProperty("Kdtahap").SetValue(dc,this.Kdtahap,null);
				}
            }
            catch (Exception)
            {
				
			}
		}

		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow list=new HashTableofParameterRow();
			// Filter rows are built only for request id "30203": a unit lookup followed by the
			// activity tree lookup. Any other id gets an empty list.
			if(page.Request["id"]=="30203")
			{
				list.Add(ParameterRowValid49.GetRowLookupUnitkey(page,this,false).SetAllowRefresh(true));
				if (this.Kdtahap != "1")
				{
					list.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
				}
				else
				{
                    list.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
				}
			}
			return list;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow list=new HashTableofParameterRow();
            // The indicator drop-down draws from JkinkegControl.GetList(this) when Mode is 1, and
            // from the full list of a fresh JkinkegControl otherwise. It pairs Kdjkk with Urjkk.
            ParameterRow pr = new ParameterRow("Kdjkk=Indikator", 12, (this.Mode == 1) ? JkinkegControl.GetList(this) : BaseDataControl.GetList(new JkinkegControl()), "Kdjkk=Urjkk");
			pr.Editable=false;
			// Added with 1 and made non-editable, unlike the two memo rows below, which are added
			// with 0.
			list.Add(pr,1);
			list.Add(new ParameterRowMemo(page,this,"Tolokur=Tolak Ukur",true,0));
			list.Add(new ParameterRowMemo(page,this,"Target",true,0));
			return list;
		}
	}
}
