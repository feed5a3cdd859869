/*
 * Builds the grid and form settings for several web data controls: three variants of the
 * Sp2ddetbControl detail row, a contract entry control, and a read-only journal detail list.
 * Sp2ddetbupControl writes an edited row first, then validates it against the unit's SK UP
 * ceiling, and rolls the row back to the session copy if validation fails. KontrakControl checks a
 * contract's value against a limit from the "ValInsertKontrak" procedure before inserting or
 * updating. It blocks edits and deletes once a BeritaControl row uses the contract.
 * JurnaldetControl picks its view label, columns and link titles from Reff, Kdstatus, Idxkode,
 * Jenis and a link index kept in the session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Collections;
using Talteno.Valid49.Util;
using System.Collections.Generic;





namespace Talteno.Valid49.BO
{
	#region SP2DDETB
	// SP2DDETBUP Class
	[Serializable]
	public class Sp2ddetbupControl:Sp2ddetbControl, IDataControlUI
	{
		/// <summary>
		/// Sets XMLName to "Sp2ddetb", the same value Sp2ddetbnaControl uses; Sp2ddetbjurControl
		/// does not set it.
		/// </summary>
		public Sp2ddetbupControl()
		{
			this.XMLName = "Sp2ddetb"; 
		}

		public IProperties GetProperties()
		{
			ViewListProperties p;
			p = (ViewListProperties)base.GetProperties();
			p.TitleLinks = new String[] {"Pembebanan"};
			p.ModePage = ModePage.VEDIT;
			// In draft mode rows can always be added, and deletion is offered only while
			// CommonMethods.IsSah rejects Tglvalid. Outside draft mode the grid is view-only.
			if (Sp2dControl.ModeDraft(this))
				p.ModeGrid = CommonMethods.IsSah(Tglvalid) ? ModeGrid.ADD : (ModeGrid.ADD | ModeGrid.DELETE);
			else
				p.ModeGrid = ModeGrid.VIEW;
			p.Footers = new int[] {0,2,1};
			return p;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection dc = new DataControlFieldCollection();
			dc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
			dc.Add(Fields.GetTextBoundField("Nmper=Uraian"));
			dc.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
			return dc;
		}

		/// <summary>
		/// Writes first and validates afterwards, so a rejected value has already been stored once
		/// and must be written back.
		/// </summary>
		public int Update(string label)
		{
			int ret=base.Update(label);
			// Super users skip both checks and keep the first write unchanged.
			if (this.AllowSuperUser) return ret;

			// Checks run only when the base update reports at least one affected row.
			if (ret>0 )
			{
				Exception ex=ValidateValue(GetAdapter(),1);
				if (ex!=null)
				{
					// The previous Nilai comes from the object in the session under
					// SESSION_CURRENT_OBJECT. It is written back before the throw, because
					// throwing first would leave the rejected Nilai stored.
					Sp2ddetbControl old=(Sp2ddetbControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					Nilai=old.Nilai;
					ret=base.Update(label);
					throw ex;
				}
				ex=ValidateTotal(GetAdapter(),1);
				if (ex!=null)
				{
					Sp2ddetbControl old=(Sp2ddetbControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					Nilai=old.Nilai;
					ret=base.Update(label);
					throw ex;
				}
				
			}
			return ret;
		}

	
		
		/// <summary>
		/// Returns null for every argument, so the second check in Update never causes a rollback.
		/// </summary>
		public Exception ValidateTotal(HttpContext page, int n)
		{		
			return null;
		}

		
		/// <summary>
		/// Returns an exception describing the breach instead of throwing it; null means the value
		/// passes.
		/// </summary>
		public Exception ValidateValue(HttpContext page, int n)
		{
			// A count of zero, a super user, or the "strictup" setting equal to "Y" each skip the
			// check.
			if (n == 0) return null;

			if (this.AllowSuperUser) return null;
			if (WebsetControl.GetValset(page,"strictup")=="Y") return null;

			decimal Ntot = 0;
				
			try
			{
				Ntot=new decimal(0);
				// The total comes from UtilityBO.GetTotal with the label "Total" and the field
				// "Nilai" on this row. The ceiling comes from the NskupControl record loaded by
				// this Unitkey.
				Ntot=UtilityBO.GetTotal("Total",this,"Nilai");

				NskupControl Nsk = new NskupControl();
				Nsk.Unitkey = this.Unitkey;
				((BaseDataControl)Nsk).Load("PK");

				// Example: a total of 150000000 against an SK UP value of 100000000 returns an
				// error showing both amounts with group separators and two decimals. Equal amounts
				// pass.
				if(Ntot > Nsk.Nilai)
					return new Exception("Total UP untuk SKPD ini ("+Ntot.ToString("#,##0.00")+") melebihi nilai yang ditentukan di SK UP (" + Nsk.Nilai.ToString("#,##0.00") + ")");

			}
			catch (Exception ex){}
			// Any exception raised while totalling or loading the SK UP record is caught above, so
			// such a failure also ends here as a pass.
			return null;
			
		}
	}

	// SP2DDETBJUR Class
	[Serializable]
	public class Sp2ddetbjurControl:Sp2ddetbControl, IDataControlUI
	{
		/// <summary>
		/// A view-only variant with the same three columns as the UP control and no update logic of
		/// its own.
		/// </summary>
		public IProperties GetProperties()
		{
			ViewListProperties p;
			p = (ViewListProperties)base.GetProperties();
			p.ModePage = ModePage.VEDIT;
			p.ModeGrid = ModeGrid.VIEW;
			p.Footers = new int[] {0,2,1};
			return p;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection dc = new DataControlFieldCollection();
			dc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
			dc.Add(Fields.GetTextBoundField("Nmper=Uraian"));
			dc.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
			return dc;
		}
	}

	// SP2DDETBNA Class
	[Serializable]
	public class Sp2ddetbnaControl:Sp2ddetbControl, IDataControlUI
	{
		public Sp2ddetbnaControl()
		{
			this.XMLName="Sp2ddetb";
		}

		/// <summary>
		/// Returns the base properties without changes.
		/// </summary>
		public IProperties GetProperties()
		{
			ViewListProperties p;
			p = (ViewListProperties)base.GetProperties();
			return p;
		}
	}
	#endregion

	#region KONTRAK
	/// <summary>
	/// A contract header keyed by Unitkey and Nokon. The DPA limit check runs on insert and update,
	/// and rows referenced by BeritaControl are locked against update and delete.
	/// </summary>
	[Serializable]
	public class KontrakControl:BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdtahap;
		private string _Kdkegunit;
		private string _Nmkegunit;
		private string _Nukeg;
		private string _Kdp3;
		private string _Nmp3;
		private string _Nminst;
		private decimal _Nilai;
		private string _Nokon;
		/// <summary>
		/// Both dates default to the current date when the object is created.
		/// </summary>
		private DateTime _Tglkon=DateTime.Today;
		private DateTime _Tglslskonk=DateTime.Today;
		private string _Unitkey;
		private string _Kdunit;
		private string _Nmunit;
		private string _Uraian;
		private int _Jumkon;

		public string Kdtahap{get{return _Kdtahap;}set{_Kdtahap=value;}}
		public string Kdkegunit{get{return _Kdkegunit;}set{_Kdkegunit=value;}}
		public string Nmkegunit{get{return _Nmkegunit;}set{_Nmkegunit=value;}}
		public string Nukeg{get{return _Nukeg;}set{_Nukeg=value;}}
		public string Kdp3{get{return _Kdp3;}set{_Kdp3=value;}}
		public string Nmp3{get{return _Nmp3;}set{_Nmp3=value;}}
		public string Nminst{get{return _Nminst;}set{_Nminst=value;}}
		public decimal Nilai{get{return _Nilai;}set{_Nilai=value;}}
		public string Nokon{get{return _Nokon;}set{_Nokon=value;}}
		public DateTime Tglkon{get{return _Tglkon;}set{_Tglkon=value;}}
		public DateTime Tglslskonk{get{return _Tglslskonk;}set{_Tglslskonk=value;}}
		public string Unitkey{get{return _Unitkey;}set{_Unitkey=value;}}
		public string Kdunit{get{return _Kdunit;}set{_Kdunit=value;}}
		public string Nmunit{get{return _Nmunit;}set{_Nmunit=value;}}
		public string Uraian{get{return _Uraian;}set{_Uraian=value;}}
		public int Jumkon{get{return _Jumkon;}set{_Jumkon=value;}}

		public void Insert(string label)
		{
			KontrakControl v = new KontrakControl();
			v.Unitkey=this.Unitkey;
			v.Kdkegunit=this.Kdkegunit;
			v.Kdtahap=this.Kdtahap;
			// The procedure runs on this instance. The first row is read by position as three
			// decimals, and unboxing throws if a column holds another type.
			System.Collections.IList e=this.ExecSP("ValInsertKontrak");
			// When the procedure returns no rows, nothing is inserted and no error is raised.
			if (e.Count>0)
			{
				object[] row = (object[])e[0];
				decimal nilai=(decimal)row[0];
				decimal totalkontrak=(decimal)row[1];
				decimal limit=(decimal)row[2];
				// Only the third column is compared. Example: a limit of 50000000 with Nilai
				// 60000000 throws; Nilai 50000000 is accepted.
				if (limit<this.Nilai)
					throw new Exception("Total Nilai Kontrak Melebihi DPA, Sisa DPA("+limit.ToString("#,##0.00")+")");
				// The detail insert runs only after the header insert returns without an
				// exception.
				base.Insert(label);
				InsertDetil();

			}
		}

		public int Update(string label)
		{
			int ret=0;
			BeritaControl v = new BeritaControl();
			v.Nokon=this.Nokon;
			v.Unitkey=this.Unitkey;
			IList l;
			// Any BeritaControl row with the same Nokon and Unitkey blocks the update with an
			// exception.
			l=((BaseDataControl)v).View("Nokon",v);
			if (l.Count==0)
			{
				KontrakControl o = new KontrakControl();
				o.Unitkey=this.Unitkey;
				o.Kdkegunit=this.Kdkegunit;
				o.Kdtahap=this.Kdtahap;
				System.Collections.IList e=this.ExecSP("ValInsertKontrak");
				// If the procedure returns no rows, no update happens and 0 is returned.
				if (e.Count>0)
				{
					object[] row = (object[])e[0];
					decimal nilai=(decimal)row[0];
					decimal totalkontrak=(decimal)row[1];
					decimal limit=(decimal)row[2];
					if (limit<this.Nilai)
						throw new Exception("Total Nilai Kontrak Melebihi DPA, Sisa DPA("+limit.ToString("#,##0.00")+")");
					ret=base.Update(label);
					InsertDetil();
				}
			}
			else 
				throw new Exception("Kontrak ini sudah digunakan di Berita Acara!");
			return ret;
		}

		/// <summary>
		/// Uses the same BeritaControl guard as Update, but performs no limit check.
		/// </summary>
		public int Delete(string label)
		{
			int ret=0;
			BeritaControl v = new BeritaControl();
			v.Nokon=this.Nokon;
			v.Unitkey=this.Unitkey;
			IList l;
			l=((BaseDataControl)v).View("Nokon",v);
			if (l.Count==0)
				ret=base.Delete(label);
			else 
				throw new Exception("Kontrak ini sudah digunakan di Berita Acara!");
			return ret;
		}

		/// <summary>
		/// Acts only when the "vldkontrak" setting is "2". It inserts under the "Kontrakdetr" label
		/// with a fresh control that carries only the four key fields.
		/// </summary>
		public void InsertDetil()
		{
			if (WebsetControl.GetValset(this.GetAdapter(),"vldkontrak")=="2")
			{
				KontrakControl k = new KontrakControl();
				k.Unitkey=this.Unitkey;
				k.Nokon=this.Nokon;
				k.Kdtahap=this.Kdtahap;
				k.Kdkegunit=this.Kdkegunit;
				((BaseDataControl)k).Insert("Kontrakdetr");
			}
		}

		public IProperties GetProperties()
		{
			ViewListProperties p;
			p = (ViewListProperties)base.GetProperties();
			p.TitlePage = "Kontrak";
			p.TitleList = "Kontrak";
			p.TitleFilter = "Kontrak";
			p.FindFields = new string[] {"No.Kontrak","Tgl.Kontrak","Tgl.SK","Pihak Ketiga","Uraian"};
			// These keys match the fields used for the BeritaControl lookup in Update and Delete.
			p.PrimaryKeys=new string[]{"Unitkey","Nokon"};
			p.ReadOnlyFields=new string[]{"Unitkey","Kdtahap","Kdkegunit","Jumkon"};
			p.TglNotValidFields=new string[]{"Tglkon","Tglslskonk"};
			p.WidthForm = "80%";
			p.Footers=new int[] {0,0,0,0,2,1};
			p.ModeGrid=ModeGrid.ALTER_VIEW_DELETE;
			p.ModePage=ModePage.CLICK_FILTER_EDIT_ADD_SAVE_DELETE;
			p.RefreshFilter=true;
			return p;
		}

		public void SetPageKey(HttpContext page)
		{
			// Kdtahap is taken from the session key "KDTAHAP" and is null if the key is absent.
			this.Kdtahap=(string)page.Session["KDTAHAP"];
		}

		/// <summary>
		/// Pushes user and unit keys by reflection into a dependent control whose type name
		/// contains "Kegunit"; other controls are left untouched.
		/// </summary>
		public void SetParamKey(IDataControl dc)
		{
			WebuserControl u;
			UserkegControl uk;
			string userid,unit;
			// Any exception is swallowed below. A missing session user or missing property on dc
			// stops the copying partway, and values already set stay set.
			try
			{
				if (dc.GetType().Name.Contains("Kegunit"))
				{
					u=(WebuserControl)GetAdapter().Session["DataUser"];
					uk=new UserkegControl();
					uk.Userid=((BaseDataControlUI)u).Userid.Trim();
					((BaseDataControl)uk).Load("PK");
					userid=((BaseDataControlUI)u).Userid.Trim();
					unit=uk.Unituserid==null?"":uk.Unituserid;
					// The current user's Userid and Unituserid are passed only when the "userkeg"
					// setting is "Y" and the user's Groupid is not "1". Otherwise both are
					// blanked, so no user filter is passed.
					if (WebsetControl.GetValset(this.GetAdapter(),"userkeg").Equals("Y")
						&& u.Groupid.Trim()!="1")
					{
						dc.GetType().GetProperty("Userid").SetValue(dc,userid,null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc,unit,null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc,"",null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc,"",null);
					}

					// These three keys are copied whichever branch ran above.
					dc.GetType().GetProperty("Unitkey").SetValue(dc,this.Unitkey,null);
					dc.GetType().GetProperty("Kdunit").SetValue(dc,this.Kdunit,null);
					dc.GetType().GetProperty("Kdtahap").SetValue(dc,this.Kdtahap,null);
				}
			}
			catch (Exception e){}
		}

		public void FilterClick(object sender)
		{
			// A filter button whose CommandArgument mentions Kdunit clears the chosen activity
			// code, number and name, so no activity selection remains after the unit changes.
			if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
			{
				this.Kdkegunit="";
				this.Nukeg="";
				this.Nmkegunit="";
			}
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection dc=new DataControlFieldCollection();
			// With "vldkontrak" set to "2", the number column is a link instead of plain text,
			// matching the mode in which InsertDetil creates detail rows.
			if (WebsetControl.GetValset(this.GetAdapter(),"vldkontrak")=="2")
				dc.Add(Fields.GetLinkBoundField("Nokon=Nomor", typeof(string)));
			else
				dc.Add(Fields.GetTextBoundField("Nokon=Nomor", typeof(string), 15));
			dc.Add(Fields.GetTextBoundField("Tglkon=Tgl.Kontrak", typeof(DateTime),8));
			dc.Add(Fields.GetTextBoundField("Tglslskonk=Tgl.Selesai", typeof(DateTime), 8));
			dc.Add(Fields.GetTextBoundField("Nmp3", typeof(string), 15));
			dc.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
			dc.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return dc;
		}

		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow h = new HashTableofParameterRow();
			// Both lookups allow refresh, and the activity lookup comes after the unit lookup.
			h.Add(ParameterRowValid49.GetRowLookupUnitkey(page,this,false).SetAllowRefresh(true));
			h.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page,this,false).SetAllowRefresh(true));
			return h;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow h = new HashTableofParameterRow();
			
			h.Add(new ParameterRowTextBox(page,this, "Nokon=Nomor",true,0));
			h.Add(new ParameterRowDate("Tglkon=Tgl.Kontrak", this));
			h.Add(new ParameterRowDate("Tglslskonk=Tgl.Selesai", this));
			h.Add(ParameterRowValid49.GetRowLookupKdp3(page,this,true));
			h.Add(new ParameterRowMemo(page, this,"Uraian", true, 0));
			// Nilai is not editable when "vldkontrak" is "2".
			if (WebsetControl.GetValset(page,"vldkontrak")!="2")
				h.Add(new ParameterRowNumeric(page, this,"Nilai",50));
			return h;
		}
	}
	#endregion

	#region JURNALDET
	/// <summary>
	/// A read-only list of document lines. The values copied in SetFilterKey choose the stored
	/// view, the columns and the link titles.
	/// </summary>
	[Serializable]
	public class JurnaldetControl:BaseDataControlUI, IDataControlUI
	{
		private string _Unitkey;
		private string _Norekb;
		private string _Nobukti;
		private string _Nojetra;
		private int _Position;
		private int _Idxkode;
		private string _Kdstatus;
		private string _Jenis="";
		private string _Kdper;
		private string _Nmper;
		private string _Kdkegunit;
		private decimal _Nilai;
		private string _Jab_bend;
		private string _Nama;
		private string _Rekbend;
		private int _Reff;

		public string Unitkey{get{return _Unitkey;}set{_Unitkey=value;}}
		public string Norekb{get{return _Norekb;}set{_Norekb=value;}}
		public string Nobukti{get{return _Nobukti;}set{_Nobukti=value;}}
		public string Nojetra{get{return _Nojetra;}set{_Nojetra=value;}}
		public int Position{get{return _Position;}set{_Position=value;}}
		public int Idxkode{get{return _Idxkode;}set{_Idxkode=value;}}
		public string Kdstatus{
			// The getter trims the stored code, so a padded value such as "24 " still matches the
			// string comparisons below.
			get{if (_Kdstatus==null) return null; return _Kdstatus.Trim();}
			set{_Kdstatus=value;}
		}
		public string Jenis{get{return _Jenis;}set{_Jenis=value;}}
		public string Kdper{get{return _Kdper;}set{_Kdper=value;}}
		public string Nmper{get{return _Nmper;}set{_Nmper=value;}}
		public string Kdkegunit{get{return _Kdkegunit;}set{_Kdkegunit=value;}}
		public decimal Nilai{get{return _Nilai;}set{_Nilai=value;}}
		public string Jab_bend{get{return _Jab_bend;}set{_Jab_bend=value;}}
		public string Nama{get{return _Nama;}set{_Nama=value;}}
		public string Rekbend{get{return _Rekbend;}set{_Rekbend=value;}}
		public int Reff{get{return _Reff;}set{_Reff=value;}}
	
		/// <summary>
		/// Returns rows only when Reff is 4, which SetFilterKey sets whenever Unitkey is present.
		/// The link index in the session picks the view family.
		/// </summary>
		public IList View(string label)
		{
			IList e=null;
			if (this.Reff==4)
			{
				try
				{
					// A missing session value or a non-numeric one throws, and the exception is
					// caught below, so the method returns an empty list.
					int i = int.Parse(GetAdapter().Session[ConstantApp.SESSION_LINK2].ToString());
					switch (i)
					{
						// Example: link 1, Kdstatus "24", Idxkode 2 and Jenis "TBP" give the label
						// "DetTBPKeg". Link 2 with Idxkode 4 gives "PotTBP".
						case 1:
							if (this.Kdstatus=="24" && this.Idxkode==2)
								e=base.View("Det"+this.Jenis+"Keg",this);
							else if (this.Idxkode==0 && this.Jenis=="STS")
								e=base.View("DetTransfer",this);
							else if (this.Kdstatus=="37" || this.Kdstatus=="38" || this.Kdstatus=="39")
								e=base.View("DetUP",this);
							else
								e=base.View("Det"+this.Jenis,this);
							break;
						case 2:
							if (this.Idxkode==4)
								e=base.View("Pot"+this.Jenis,this);
							else
								e=base.View("Pjk"+this.Jenis,this);
							break;
						case 3:
							e=base.View("Pjk"+this.Jenis,this);
							break;
					}
					// A link index other than 1, 2 or 3 matches no case, so null is returned
					// rather than an empty list.
					return e;
				} catch (Exception ex){}
			}
			return new ArrayList();
		}

		public IProperties GetProperties()
		{
			ViewListProperties h;
			h = (ViewListProperties)base.GetProperties();
			h.TitleList = "Rincian Dokumen";
			h.ModeGrid = ModeGrid.VIEW;
			h.ModePage = ModePage.VIEW;
			// Idxkode 6 or 0 gets a four-entry footer array, and every other value gets three
			// entries.
			if (this.Idxkode==6 || this.Idxkode==0)
				h.Footers=new int[]{0,3,2,1};
			else
				h.Footers=new int[]{0,2,1};
			// Jenis is tested before Kdstatus, so a TBP or STS record takes these titles even when
			// its Kdstatus is "24". Only Kdstatus "11" here also opens the entry page for editing.
			if (this.Jenis=="TBP" || this.Jenis=="STS")
			{
				if (this.Kdstatus=="11")
				{
					h.TitleLinks=new String[] {"Penerimaan"};
					h.PageEntry=PageEntry.EDIT;
				}
				else if (this.Idxkode==1)
				{
					h.TitleLinks=new String[] {"UYHD"};
				}
				else
				{
					h.TitleLinks=new String[] {"Pengembalian"};
				}
			}
			else if (this.Kdstatus=="24")
			{
				if (this.Idxkode==2) 
				{
					h.TitleLinks=new String[] {"Rincian Kegiatan","Pajak"};
				}
				else if (this.Idxkode==4) 
				{
					h.TitleLinks=new String[] {"Pembebanan","Potongan","Pajak"};
				}
				else if (this.Idxkode==3) 
				{
					h.TitleLinks=new String[] {"Pembebanan","Pajak"};
				}
				else if (this.Idxkode==1) 
				{
					h.TitleLinks=new String[] {"Pembebanan"};
				}
				else if (this.Idxkode==7) 
				{
					h.TitleLinks=new String[] {"Pembebanan"};
				}
				else
				{
					h.TitleLinks=new String[] {"Pembebanan","Potongan","Pajak"};
				}
			}
			else if (this.Kdstatus=="21")
			{
				h.TitleLinks=new String[] {"Pembebanan"};
			}
			else if (this.Kdstatus=="22" || this.Kdstatus=="23")
			{
				h.TitleLinks=new String[] {"Rincian Kegiatan"};
			}
			else if (this.Kdstatus=="35" || this.Kdstatus=="36")
			{
				h.TitleLinks=new String[] {"Pajak"};
			}
				
			else if (this.Jenis=="Bank" || this.Jenis=="Panjar" || this.Jenis=="UP")
			{
				h.TitleLinks=new String[] {"Pembebanan"};
			}
			else
			{
				h.TitleLinks=new String[] {"Pembebanan","Pajak"};
			}
			h.ReadOnlyFields=new String[] { "Unitkey", "Jenis", "Kdstatus", "Idxkode", "Kdkegunit", "Nojetra", "Reff" };
			h.RefreshFilter=true;
			return h;
		}

		/// <summary>
		/// Copies keys from the parent object by reflection. Unitkey, Nobukti, Jenis, Idxkode (an
		/// int) and Kdstatus must exist, or the call throws; Kdkegunit is optional.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			this.Unitkey=(string)bo.GetType().GetProperty("Unitkey").GetValue(bo,null);
			this.Nobukti=(string)bo.GetType().GetProperty("Nobukti").GetValue(bo,null);
			this.Jenis=(string)bo.GetType().GetProperty("Jenis").GetValue(bo,null);
			this.Idxkode=(int)bo.GetType().GetProperty("Idxkode").GetValue(bo,null);
			this.Kdstatus=(string)bo.GetType().GetProperty("Kdstatus").GetValue(bo,null);
			// Setting Reff to 4 here is what lets View return rows at all.
			if (this.Unitkey!=null) this.Reff=4;
			try{this.Kdkegunit=(string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo,null);}catch(Exception e){}

		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection dc=new DataControlFieldCollection();
			// The Idxkode checks here mirror those in View and GetProperties. Idxkode 6 shows
			// account-holder columns, and Idxkode 0 with STS adds the account column before code,
			// description and amount.
			if (this.Idxkode==6)
			{
				dc.Add(Fields.GetTextBoundField("Nama=Nama", typeof(string), 15));
				dc.Add(Fields.GetTextBoundField("Rekbend=Nomor Rekening", typeof(string), 15));
				dc.Add(Fields.GetTextBoundField("Jab_bend=Jabatan", typeof(string)));
				dc.Add(Fields.GetTextBoundField("Nilai", typeof(decimal)));
			}
			else if (this.Idxkode==0 && this.Jenis=="STS")
			{
				dc.Add(Fields.GetTextBoundField("Norekb=Rekening Koran", typeof(string), 20));
				dc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
				dc.Add(Fields.GetTextBoundField("Nmper=Uraian"));
				dc.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
			}
			else
			{
				// The code column becomes a link only for Kdstatus "24" with Idxkode 2, the same
				// case in which View uses the "Keg" label.
				if (this.Kdstatus=="24" && this.Idxkode==2) 
					dc.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
				else dc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
				dc.Add(Fields.GetTextBoundField("Nmper=Uraian"));
				dc.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
			}
			return dc;
		}
	}
	#endregion

}
