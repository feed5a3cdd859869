/*
 * Holds one SPD record (key Idxsko, number Nosko, dates Tglsko and Tglvalid, a month range and an
 * amount Nilai) and also configures the page that lists and edits it. Static GetSPD helpers fill a
 * throwaway control with filter values and either load one row through a named statement or sum a
 * detail control with UtilityBO.GetTotal, returning 0 when nothing is found. Insert, Update and
 * Delete wrap the base persistence: the request's id parameter selects draft or final handling,
 * and after a successful insert or update TransferDPA may run three stored procedures. SkorControl
 * reuses the same statement definitions with its own view label, titles and filters.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Data;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Web;
using CoreNET.Common.BO;
#region Talteno
using Talteno.Valid49.Util;
#endregion
namespace Talteno.Valid49.BO
{
	  [Serializable()]
	  public class SkoControl:BaseDataControlUIUniqueFieldEntry
	  {
			private string _Idxdask;
			private string _Idxttd1;
			private string _Idxttd2;
			private string _Kdtahap;
			private string _Ketdask;
			private string _Nodask;
			private string _Nosah;
			private DateTime _Tglvalid;
			private string _Kdunit;
			private string _Nmunit;
			private string _Unitkey;
			private string _Kddsr;
			private string _Nmdsr;
			private string _Idxttd;
			private string _Kddok;
			private string _Nip;
			private string _Keybend;
			private int _Kd_bulan;
			private int _Kdperiode;
			private string _Idxsko;
			private string _Keterangan;
			private string _Noskdpa;
			private string _Nosko;
			private string _Idprgrm;
			private string _Nmprgrm;
			private string _Nuprgrm;
			private string _Nmkegunit;
			private string _Kdkegunit;
			private string _Nukeg;
			private string _Mtgkey;
			private bool _Transfer;
			private decimal _Nilai;
			private decimal _Type;
			private string _Optdpa;
			private int _Reff;
			/// <summary>
			/// Both month bounds start at 1; GetEntries builds the end-month choices from
			/// Kd_bulan1, so the default end list starts from month 1.
			/// </summary>
			private int _Kd_bulan1 = 1;
			private int _Kd_bulan2 = 1;
			/// <summary>
			/// Defaults to today; SetPrimaryKey and Insert pass this date to the number formatter.
			/// </summary>
			private DateTime _Tglsko = DateTime.Today;

			/// <summary>
			/// Selects which detail control View and GetSPDKelompokKeg total; SetLinkKey overwrites
			/// it from the chosen link.
			/// </summary>
			private int _Idxkode = 1;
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
			public string Nosah
			{
				  get { return this._Nosah; }
				  set { this._Nosah = value; }
			}

			/// <summary>
			/// This field also backs Tglskdpa below, so the two properties always hold the same
			/// date.
			/// </summary>
			private DateTime _Tgldask = DateTime.Today;
			public DateTime Tgldask
			{
				  get { return _Tgldask; }
				  set { _Tgldask = value; }
			}
			public DateTime Tglvalid
			{
				  get { return this._Tglvalid; }
				  set { this._Tglvalid = value; }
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

			public string Kddsr
			{
				  get { return _Kddsr; }
				  set { _Kddsr = value; }
			}

			public string Nmdsr
			{
				  get { return _Nmdsr; }
				  set { _Nmdsr = value; }
			}

			public string Idxttd
			{
				  get { return _Idxttd; }
				  set { _Idxttd = value; }
			}

			public string Kddok
			{
				  get { return _Kddok; }
				  set { _Kddok = value; }
			}

			public string Nip
			{
				  get { return _Nip; }
				  set { _Nip = value; }
			}

			public string Keybend
			{
				  get { return _Keybend; }
				  set { _Keybend = value; }
			}

			public int Kd_bulan
			{
				  get { return _Kd_bulan; }
				  set { _Kd_bulan = value; }
			}

			public int Kdperiode
			{
				  get { return _Kdperiode; }
				  set { _Kdperiode = value; }
			}

			public string Idxsko
			{
				  get { return _Idxsko; }
				  set { _Idxsko = value; }
			}

			public int Kd_bulan1
			{
				  get { return _Kd_bulan1; }
				  set { _Kd_bulan1 = value; }
			}

			public int Kd_bulan2
			{
				  get { return _Kd_bulan2; }
				  set { _Kd_bulan2 = value; }
			}

			public string Keterangan
			{
				  get { return _Keterangan; }
				  set { _Keterangan = value; }
			}

			public string Noskdpa
			{
				  get { return _Noskdpa; }
				  set { _Noskdpa = value; }
			}

			public string Nosko
			{
				  get { return _Nosko; }
				  set { _Nosko = value; }
			}

			/// <summary>
			/// Reads and writes _Tgldask, the same field as Tgldask; setting either changes both.
			/// </summary>
			public DateTime Tglskdpa
			{
				  get { return _Tgldask; }
				  set { _Tgldask = value; }
			}

			public DateTime Tglsko
			{
				  get { return _Tglsko; }
				  set { _Tglsko = value; }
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

			public string Kdkegunit
			{
				  get { return _Kdkegunit; }
				  set { _Kdkegunit = value; }
			}

			public string Nukeg
			{
				  get { return _Nukeg; }
				  set { _Nukeg = value; }
			}

			public string Mtgkey
			{
				  get { return _Mtgkey; }
				  set { _Mtgkey = value; }
			}

			public bool Transfer
			{
				  get { return _Transfer; }
				  set { _Transfer = value; }
			}
			
			public decimal Nilai 
			{
				  get { return _Nilai; }
				  set { _Nilai = value; }
			}
			
			public decimal Type
			{
				  get{return _Type;}
				  set{_Type = value;}
			}
			
			/// <summary>
			/// The initializer reads HttpContext.Current.Request, so constructing any SkoControl,
			/// including the temporary ones in the static helpers, needs a current HTTP request.
			/// The id value is copied once at construction.
			/// </summary>
			private string _UrlRpt = "PageReport1x0.aspx?id=" 
				  + HttpContext.Current.Request["id"] + "&kode=6&name=spd-skpd&bend=3&suffix=default,Qanun";
			
			public string UrlRpt
			{
				  get { return _UrlRpt; }
				  set { _UrlRpt = value; }
			}
			
			public string Optdpa
			{
				get { return _Optdpa; }
				set { _Optdpa = value; }
			}
  
			public int Reff
			{
				get { return _Reff; }
				set { _Reff = value; }
			}

			/// <summary>
			/// Load("SPDSKPD") returns the loaded instance with Nilai filled, or null. Null becomes
			/// 0. Kdkegunit is set to "" so the query is unit-wide.
			/// </summary>
			public static decimal GetSPDSKPD(string ukey,DateTime tgl,string idxsko)
			{
				SkoControl c=new SkoControl();
				c.Unitkey=ukey;
				c.Kdkegunit="";
				c.Tglsko=tgl;
				c.Idxsko=idxsko;
				c=(SkoControl)c.Load("SPDSKPD");
				if(c!=null)
				{
					return c.Nilai;
				}
				
				return 0m;
			}

			public static decimal GetSPDKelompok(string ukey,int idxkode,DateTime tgl,string idxsko)
			{
				return GetSPDKelompokKeg(ukey,idxkode,"",tgl,idxsko);
			}

			public static decimal GetSPDKeg(string ukey,string kdkegunit,DateTime tgl,string idxsko)
			{
				return GetSPDKelompokKeg(ukey,2,kdkegunit,tgl,idxsko);
			}

			/// <summary>
			/// Properties are set through reflection because dc is typed as IDataControl. A detail
			/// class lacking one of these names makes GetProperty return null and SetValue throw.
			/// Cases 3 and 4 share SkortldetControl. Any other idxkode leaves d at 0.
			/// </summary>
			private static decimal GetSPDKelompokKeg(string ukey,int idxkode,string kdkegunit,DateTime tgl,string idxsko)
			{
				IDataControl dc=null;
				decimal d=0m;
				switch(idxkode)
				{
					case 1:
					dc=new SkoddetControl();
					dc.GetType().GetProperty("Unitkey").SetValue(dc,ukey,null);
					dc.GetType().GetProperty("Tglsko").SetValue(dc,tgl,null);
					dc.GetType().GetProperty("Idxsko").SetValue(dc,idxsko,null);
					d=UtilityBO.GetTotal("Untilnow",dc,"Nilai");
					break;

					case 2:
					dc=new SkordetControl();
					dc.GetType().GetProperty("Unitkey").SetValue(dc,ukey,null);
					dc.GetType().GetProperty("Tglsko").SetValue(dc,tgl,null);
					dc.GetType().GetProperty("Kdkegunit").SetValue(dc,kdkegunit,null);
					dc.GetType().GetProperty("Idxsko").SetValue(dc,idxsko,null);
					// Only the exact empty string selects the unit-wide "Untilnow" total. A null
					// kdkegunit fails this test and goes to "UntilnowKeg". For example, "" sums
					// the whole unit, while "01" sums that activity only.
					if(kdkegunit==""){
						d=UtilityBO.GetTotal("Untilnow",dc,"Nilai");
					}else{
						d=UtilityBO.GetTotal("UntilnowKeg",dc,"Nilai");
					}
					break;

					case 3:
					case 4:
					dc=new SkortldetControl();
					dc.GetType().GetProperty("Unitkey").SetValue(dc,ukey,null);
					dc.GetType().GetProperty("Tglsko").SetValue(dc,tgl,null);
					dc.GetType().GetProperty("Idxsko").SetValue(dc,idxsko,null);
					d=UtilityBO.GetTotal("Untilnow",dc,"Nilai");
					break;

					case 5:
					dc=new SkobdetControl();
					dc.GetType().GetProperty("Unitkey").SetValue(dc,ukey,null);
					dc.GetType().GetProperty("Tglsko").SetValue(dc,tgl,null);
					dc.GetType().GetProperty("Idxsko").SetValue(dc,idxsko,null);
					d=UtilityBO.GetTotal("Untilnow",dc,"Nilai");
					break;
				}
				return d;
			}

			/// <summary>
			/// Same pattern as GetSPDSKPD, but the statement "SPDRek" also filters by account key
			/// Mtgkey across all activities.
			/// </summary>
			public static decimal GetSPDRek(string ukey,string mtgkey,DateTime tgl,string idxsko)
			{
				SkoControl c=new SkoControl();
				c.Unitkey=ukey;
				c.Kdkegunit="";
				c.Mtgkey=mtgkey;
				c.Tglsko=tgl;
				c.Idxsko=idxsko;
				c=(SkoControl)c.Load("SPDRek");
				if(c!=null)
				{
					return c.Nilai;
				}
				return 0m;
			}

			/// <summary>
			/// Like GetSPDRek, but it also narrows the total to one activity through kdkegunit.
			/// </summary>
			public static decimal GetSPDRekR(string ukey,string kdkegunit,string mtgkey,DateTime tgl,string idxsko)
			{
				SkoControl c=new SkoControl();
				c.Unitkey=ukey;
				c.Kdkegunit=kdkegunit;
				c.Mtgkey=mtgkey;
				c.Tglsko=tgl;
				c.Idxsko=idxsko;
				c=(SkoControl)c.Load("SPDRekR");
				if(c!=null)
				{
					return c.Nilai;
				}
				return 0m;
			}
			
			/// <summary>
			/// These overloads pass "" for idxsko and otherwise delegate unchanged.
			/// </summary>
			public static decimal GetSPDSKPD(string ukey,DateTime tgl)
			{
				return GetSPDSKPD(ukey,tgl,"");
			}

			public static decimal GetSPDKelompok(string ukey,int idxkode,DateTime tgl)
			{
				return GetSPDKelompokKeg(ukey,idxkode,"",tgl,"");
			}

			public static decimal GetSPDKeg(string ukey,string kdkegunit,DateTime tgl)
			{
				return GetSPDKelompokKeg(ukey,2,kdkegunit,tgl,"");
			}

			private static decimal GetSPDKelompokKeg(string ukey,int idxkode,string kdkegunit,DateTime tgl)
			{
				return GetSPDKelompokKeg(ukey,idxkode,kdkegunit,tgl,"");
			}

			public static decimal GetSPDRek(string ukey,string mtgkey,DateTime tgl)
			{
				return GetSPDRek(ukey,mtgkey,tgl,"");
			}

			public static decimal GetSPDRekR(string ukey,string kdkegunit,string mtgkey,DateTime tgl)
			{
				return GetSPDRekR(ukey,kdkegunit,mtgkey,tgl,"");
			}

			#region BaseDatacontrolUIUniqueFieldEntry Override
			/// <summary>
			/// Nosko is the only field checked for uniqueness. ValidateField ignores the index i
			/// and always checks Nosko.
			/// </summary>
			public override String[] GetFieldValidate()
			{
				String[] v=new String[1];
				v[0]="Nosko";
				return v;
			}

			public override bool ValidateField(int i)
			{
				return BaseDataControlUIUniqueFieldEntry.isUnikField(this,"Nosko","Nomor SPD harus unik!");
			}
			#endregion

			/// <summary>
			/// Returns false when Unitkey is null or empty. When Kdtahap is "2" and Idxkode is 5,
			/// it returns true only if the SKPKD unit from PemdaControl equals this unit after
			/// trimming both. Any exception in that lookup leaves allow false. Every other
			/// combination returns true.
			/// </summary>
			public bool AllowAdd()
			{	
				bool b=this.Unitkey!=null && this.Unitkey!="";
				if(!b)
				{
					return b;
				}
				if(this.Kdtahap=="2")
				{
					
					bool allow=false;
					try
					{
						allow=PemdaControl.GetSKPKD(this.GetAdapter()).Unitkey.Trim().Equals(this.Unitkey.Trim());
					}
					catch(Exception)
					{
					}
					if(this.Idxkode==5)
					{
						return allow;
					}
					return true;
				}else if(this.Kdtahap=="4")
				{
					return true;
				}
				return true;
			}
			
			#region Funcs
			/// <summary>
			/// A record counts as validated once Tglvalid holds anything other than
			/// default(DateTime).
			/// </summary>
			public static bool IsSah(DateTime tglvalid)
			{
				return(tglvalid!=default(DateTime));
			}
			
			/// <summary>
			/// ModeDraft and ModeFinal compare the request id with two fixed values. Any other id
			/// makes both false, and Delete then takes the non-draft path.
			/// </summary>
			public static bool ModeDraft(BaseDataControlUI dc)
			{
				HttpContext page=dc.GetAdapter();
				return page.Request["id"]=="3050101";
			}

			public static bool ModeFinal(BaseDataControlUI dc)
			{
				HttpContext page=dc.GetAdapter();
				return page.Request["id"]=="3050102";
			}
			
			#endregion

			/// <summary>
			/// Copies the key and month-range fields into a fresh control and adds the "optdpa" web
			/// setting. It then runs the three transfer procedures in this order. Nothing runs
			/// unless Transfer is true, and SetPrimaryKey sets it to true for new records.
			/// </summary>
			private void TransferDPA()
			{
				if(this.Transfer)
				{
					SkoControl xsko=new SkoControl();
					xsko.Kdtahap=this.Kdtahap;
					xsko.Unitkey=this.Unitkey;
					xsko.Idxdask=Idxdask;
					xsko.Idxsko=this.Idxsko;
					xsko.Kd_bulan1=this.Kd_bulan1;
					xsko.Kd_bulan2=this.Kd_bulan2;
					xsko.Kdkegunit=this.Kdkegunit;
					xsko.Optdpa=WebsetControl.GetValset(this.GetAdapter(),"optdpa");
				
					xsko.ExecSP("TransferDPARSkpdSPD");
					xsko.ExecSP("TransferDPARTLkeSPD");
					xsko.ExecSP("TransferDPABkeSPD");
				}
			}


			#region BaseDatacontrol Override
			#region BaseDatacontrolUI Implementation
		
			/// <summary>
			/// The number is formatted before base.Insert so the stored row carries it. TransferDPA
			/// runs only after base.Insert returns, so a failed insert triggers no transfer.
			/// </summary>
			public void Insert(String label)
			{
				String formatnomor=WebsetControl.GetValset(this.GetAdapter(),"frmtspd");
				if(formatnomor!="")
				{
					this.Nosko=Utility49.SetFormatNomor(formatnomor,"Nosko",this,this.Tglsko);
				}
				base.Insert(label);
				TransferDPA();
			}
			
			/// <summary>
			/// Lists records matched by statement "Kdbulan" for this month range and throws if any
			/// exist. The Nosko values are joined with no separator, so "A" and "B" appear as "AB"
			/// in the message.
			/// </summary>
			private void ValidateBulan()
			{
				IList lis=base.View("Sko","Kdbulan",this);
				if(lis.Count>0)
				{
					String n=(String)lis[0].GetType().GetProperty("Nosko").GetValue(lis[0],null);
					//merge
					for(int a=1;a<lis.Count;a++)
					{
						n=n+lis[a].GetType().GetProperty("Nosko").GetValue(lis[a],null);
					}
					throw new Exception("DPA antara bulan "+
						Kd_bulan1+" dan "+Kd_bulan2+
						" semua/sebagiannya sudah di SPD kan pada nomor "+n);

				}
			}

			/// <summary>
			/// In final mode it rejects a Tglvalid earlier than Tglsko and saves with label "Sah"
			/// instead of the caller's label. In every mode TransferDPA runs after the base update.
			/// </summary>
			public int Update(String label)
			{
				string mtglabel=label;
				if(ModeFinal(this))
				{
					if(this.Tglvalid<this.Tglsko)
					{
						throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal SPD!");
					}
					mtglabel="Sah";
				}
				int resultval=base.Update(mtglabel);
				
				TransferDPA();
				return resultval;
			}
			
			/// <summary>
			/// In draft mode only an unvalidated record can be removed. A superuser goes through
			/// procedure DeleteSko, which reports 1 regardless of its outcome; other users go
			/// through base.Delete. Outside draft mode nothing is deleted. If no SPP or SP2D row
			/// refers to this Idxsko, the record is saved again with label "Draft"; otherwise it
			/// throws.
			/// </summary>
			public int Delete(String label)
			{
				if(ModeDraft(this))
				{
					if(this.Tglvalid==default(DateTime))
					{
						if(this.AllowSuperUser)
						{
							ExecSP("DeleteSko");
							return 1;
						}
						return base.Delete(label);
					}
					throw new Exception("SK sudah disahkan! Batalkan pengesahan terlebih dahulu sebelum dihapus!");
				}
				SppControl spp=new SppControl();
				spp.Idxsko=this.Idxsko;
				spp.Unitkey=this.Unitkey;
				IList mlist=spp.View("Idxsko",spp);
				Sp2dControl sp2d=new Sp2dControl();
				sp2d.Idxsko=this.Idxsko;
				sp2d.Unitkey=this.Unitkey;
				IList mlist2=sp2d.View("Idxsko",spp);
				if(mlist.Count==0 && mlist2.Count==0)
				{
					return base.Update("Draft");
				}
				throw new Exception("SK SPD final ini sudah digunakan di SPP/SP2D!");
			}

			/// <summary>
			/// After loading, each row's Nilai is replaced by the "Total" of a detail control keyed
			/// by that row's Unitkey and Idxsko. The detail type comes from this instance's
			/// Idxkode, not the row's. For Idxkode 4 or any unlisted value, the loaded Nilai is
			/// kept.
			/// </summary>
			public IList View(String label)
			{
				IList lis=null;
				lis=base.View(label);
				for(int a=0;a<lis.Count;a++)
				{
					SkoControl sk=(SkoControl)lis[a];
					switch(this.Idxkode)
					{
						case 1:
						SkoddetControl skd=new SkoddetControl();
						skd.Unitkey=sk.Unitkey;
						skd.Idxsko=sk.Idxsko;
						sk.Nilai=UtilityBO.GetTotal("Total",skd,"Nilai");
						break;
						case 3:
						 SkortldetControl skr=new SkortldetControl();
						 skr.Unitkey=sk.Unitkey;
						 skr.Idxsko=sk.Idxsko;
						 sk.Nilai=UtilityBO.GetTotal("Total",skr,"Nilai");
						 break;
						case 2:
						 SkordetControl skrd=new SkordetControl();
						 skrd.Unitkey=sk.Unitkey;
						 skrd.Idxsko=sk.Idxsko;
						 sk.Nilai=UtilityBO.GetTotal("Total",skrd,"Nilai");
						break;
						case 5:
						SkobdetControl skb=new SkobdetControl();
						skb.Unitkey=sk.Unitkey;
						skb.Idxsko=sk.Idxsko;
						sk.Nilai=UtilityBO.GetTotal("Total",skb,"Nilai");
						break;
					}
				}
				return lis;
			}

			#endregion
			#region Head2Modul Implementation
			#region UI stuff implementation

			/// <summary>
			/// ForceOtentikasi is true only when the "superuser" setting equals "Y", and it is
			/// copied onto this instance as well. The same request id test as ModeDraft picks draft
			/// titles and ModePage 21. Every other id gets the validation titles and ModePage 22.
			/// </summary>
			new public IProperties GetProperties()
			{
				ViewListProperties prop=(ViewListProperties)base.GetProperties();
				
				prop.TitleFilter="Unit Organisasi";
				prop.StatementLabelForDeleteList="";
				prop.StatementLabelForLoadList="PK";
				prop.StatementLabelForSaveList = "";
				prop.StatementLabelForViewList = "All";
				prop.PrimaryKeys = new String[] { "Idxsko" };
				prop.FindFields = new String[] {"Nomor SPD","Tanggal","Keterangan"};
				prop.ReadOnlyFields = new String[] {"Unitkey","Idxkode","Kdtahap","Kdkegunit",
													   "Kd_bulan1","Kd_bulan2","ForceOtentikasi","AllowSuperUser"};
				prop.WidthForm = "80%";
				prop.ModeGrid=14;
				prop.ForceOtentikasi=WebsetControl.GetValset(GetAdapter(),"superuser").Equals("Y");
				this.ForceOtentikasi=prop.ForceOtentikasi;
				if(this.GetAdapter().Request["id"]=="3050101")
				{
					prop.TitlePage="SPD Draft";
					prop.TitleList="SPD Draft";
					prop.ModePage = 21;
				}else
				{
					prop.TitlePage="SPD Pengesahan";
					prop.TitleList="SPD Pengesahan";
					prop.ModePage = 22;
				}
				prop.TitleLinks=new String[]{"Belanja"};
				return prop;
			}

			/// <summary>
			/// The Nilai column shows the value View recomputes from detail totals, not necessarily
			/// the stored one.
			/// </summary>
			public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
			{
				System.Web.UI.WebControls.DataControlFieldCollection fcol=new System.Web.UI.WebControls.DataControlFieldCollection();
				fcol.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Nosko=Nomor SPD",typeof (String),20));
				fcol.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglsko=Tanggal SPD",typeof (DateTime),12));
				fcol.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglvalid=Tanggal Valid",typeof (DateTime),12));
				fcol.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Keterangan",typeof (String)));
				fcol.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Nilai SKO",typeof (decimal),15));
				return fcol;
			}
			/// <summary>
			/// When the clicked filter button's argument mentions Kdunit, the three activity fields
			/// are cleared, so changing unit leaves no activity selected.
			/// </summary>
			public void FilterClick(object sender)
			{
				if(((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Kdunit"))
				{
					this.Kdkegunit="";
					this.Nukeg="";
					this.Nmkegunit="";
				}
			}
			
			/// <summary>
			/// Acts only on controls whose type name contains "Kegunit". The user filter is applied
			/// when the "userkeg" setting is "Y" and the user's group is not "1"; otherwise it is
			/// blanked. Exceptions are swallowed, so a missing session user or property can leave
			/// dc partly filled without any error.
			/// </summary>
			public void SetParamKey(IDataControl dc)
			{
				try
				{
					if(dc.GetType().Name.Contains("Kegunit"))
					{
						WebuserControl duser=(WebuserControl)GetAdapter().Session["DataUser"];
						UserkegControl ucontrol=new UserkegControl();
						ucontrol.Userid=duser.Userid.Trim();
						ucontrol.Load("PK");
						String muserid=duser.Userid.Trim();
						String munitid=ucontrol.Unituserid;
						if(munitid==null)
						{
							munitid="";
						}
						if(WebsetControl.GetValset(GetAdapter(),"userkeg").Equals("Y")&& duser.Groupid.Trim()!="1")
						{
							dc.GetType().GetProperty("Userid").SetValue(dc,muserid,null);
							dc.GetType().GetProperty("Unituserid").SetValue(dc,munitid,null);
						}else
						{
							dc.GetType().GetProperty("Userid").SetValue(dc,"",null);
							dc.GetType().GetProperty("Unituserid").SetValue(dc,"",null);
						}
						dc.GetType().GetProperty("Unitkey").SetValue(dc,this.Unitkey,null);
						dc.GetType().GetProperty("Kdunit").SetValue(dc,this.Kdunit,null);
						dc.GetType().GetProperty("Kdtahap").SetValue(dc,this.Kdtahap,null);
					}
				}
				catch(Exception)
				{
				}
			}
			
			/// <summary>
			/// Offers a single filter, the SKPD unit lookup.
			/// </summary>
			new public HashTableofParameterRow GetFilters(HttpContext page)
			{
				HashTableofParameterRow pts=new HashTableofParameterRow();
				pts.Add(ParameterRowValid49.GetRowLookupUnitkeySKPD(page,this,false));
				return pts;
			}
			
			/// <summary>
			/// Copies the current selection into the report dialog object kept in session. Tglsko
			/// is passed as dd/MM/yyyy text, Tanggal is set to the current time and Hal is reset to
			/// 1.
			/// </summary>
			public void SetParamReport()
			{
				DialogReportControl dc=(DialogReportControl)GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
				dc.Unitkey=this.Unitkey;
			    dc.Kdunit=this.Kdunit;
			    dc.Nmunit=this.Nmunit;
			    dc.Kdkegunit=this.Kdkegunit;
			    dc.Nukeg=this.Nukeg;
			    dc.Nmkegunit=this.Nmkegunit;
			    dc.Tanggal=DateTime.Now;
			    dc.Idxsko=this.Idxsko;
			    dc.Nosko=this.Nosko;
			    dc.Tglsko=this.Tglsko.ToString("dd/MM/yyyy");
			    dc.Idxkode=this.Idxkode;
			    dc.Kdtahap=this.Kdtahap;
			    dc.Hal=1;
			}

			#endregion
			#region EditForm
			/// <summary>
			/// The page argument is ignored; SetPageKey reads HttpContext.Current. Link index maps
			/// to Idxkode as 1→1, 2→3, 3→2 and 4→5. Other indexes keep the current Idxkode.
			/// </summary>
			public void SetLinkKey(HttpContext page,int i)
			{
				SetPageKey(HttpContext.Current);
				switch(i)
				{
					case 1:
						this.Idxkode=1;
						break;
					case 2:
						this.Idxkode=3;
						break;
					case 3:
						this.Idxkode=2;
						break;
					case 4:
						this.Idxkode=5;
						break;
				}
			}
			
			/// <summary>
			/// Takes the stage from session key "KDTAHAP". It becomes null when the key is absent.
			/// </summary>
			public void SetPageKey(HttpContext page)
			{
				this.Kdtahap=(String)page.Session["KDTAHAP"];
			}

			public void LoadData()
			{
			}
			
			/// <summary>
			/// Assigns the next key, sets Kddsr to "1" and turns Transfer on. When "frmtspd" is
			/// non-empty it pre-fills Nosko; Insert formats it again, so the saved number is
			/// computed at insert time.
			/// </summary>
			public void SetPrimaryKey()
			{
				String m=CoreNET.Common.BO.NextkeyControl.GetNextkey(this);
				this.Idxsko=m;
				this.Kddsr="1";
				this.Transfer=true;
				String formatnomor=WebsetControl.GetValset(this.GetAdapter(),"frmtspd");
				if(formatnomor!="")
				{
					this.Nosko=Utility49.SetFormatNomor(formatnomor,"Nosko",this,this.Tglsko);
				}
			}

			/// <summary>
			/// Fields are editable while the record is unvalidated, or always for a superuser. A
			/// superuser can always change the month range, and others only when editable. The
			/// Transfer checkbox appears only in draft mode on an editable record. The Tglvalid
			/// entry appears only in final mode.
			/// </summary>
			public override HashTableofParameterRow GetEntries(HttpContext page)
			{
				bool editable=this.Tglvalid==default(DateTime);
				editable=editable || this.AllowSuperUser;

				HashTableofParameterRow pts=new HashTableofParameterRow();
				pts.Add(new ParameterRowTextBox(page,this,"Nosko=Nomor SPD",editable,50));
			    pts.Add(new ParameterRowDate("Tglsko=Tanggal",this,editable));
			    pts.Add(new ParameterRowMemo(page,this,"Keterangan",editable,0).SetAllowEmpty(true));
			    if(this.AllowSuperUser)
			    {
					pts.Add(new ParameterRow("Kd_bulan1=Bulan Awal",12,BaseDataControl.GetList(new BulanControl()),"Kd_bulan=Ket_bulan",40).SetAllowRefresh(true));
					pts.Add(new ParameterRow("Kd_bulan2=Bulan Akhir",12,BulanControl.GetList(this.Kd_bulan1),"Kd_bulan=Ket_bulan",40));
			    }else
			    {
					pts.Add(new ParameterRow("Kd_bulan1=Bulan Awal",12,BaseDataControl.GetList(new BulanControl()),"Kd_bulan=Ket_bulan",40).SetEditable(editable).SetAllowRefresh(true));
					pts.Add(new ParameterRow("Kd_bulan2=Bulan Akhir",12,BulanControl.GetList(this.Kd_bulan1),"Kd_bulan=Ket_bulan",40).SetEditable(editable));
			    }
			    pts.Add(new ParameterRow("Idxttd=Penandatangan",12,JabttdControl.GetList("03.401"),"Idxttd=Nipnama",0).SetEditable(editable));
			    if(ModeDraft(this))
			    {
					if(editable)	pts.Add(new ParameterRowCek("Transfer",this));
			    }
				if(ModeFinal(this))
			    {
			    	pts.Add(new ParameterRowDate("Tglvalid=Tgl Valid",this));	
			    }
				return pts;
			}
			#endregion EditForm
			#endregion Head2Modul Implementation
			#endregion
	  }

	/// <summary>
	/// Setting XMLName to "Sko" makes this subclass use the parent's statement definitions.
	/// </summary>
	[Serializable()]
	public class SkorControl:SkoControl
	{
		public SkorControl()
		{
			XMLName="Sko";
		}

		/// <summary>
		/// The label argument is ignored. The two-argument base View with "Skor" skips
		/// SkoControl.View, so Nilai is not recomputed from detail totals.
		/// </summary>
		public System.Collections.IList View(String label)
		{
			return base.View("Skor",this);
		}

		/// <summary>
		/// Starts from SkoControl.GetProperties, so ForceOtentikasi and PrimaryKeys are still set
		/// there. It then overrides titles, search fields and read-only fields, and always uses
		/// ModePage 21.
		/// </summary>
		new public CoreNET.Common.UI.IProperties GetProperties()
		{

			ViewListProperties prop=(ViewListProperties)base.GetProperties();
			prop.TitlePage="TAMBAH / UBAH SK SPD SKPD";
			prop.TitleList="TAMBAH / UBAH SK SPD SKPD";
			prop.TitleFilter="SPD SKPD";
			prop.StatementLabelForDeleteList="";
			prop.StatementLabelForLoadList="PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";

			prop.FindFields = new String[] {"Kode","Uraian"};
			prop.ReadOnlyFields = new String[] {"Idxsko"};
			prop.WidthForm = "80%";
			prop.ModeGrid=6;
			prop.ModePage = 21;
			return prop;
		}
		/// <summary>
		/// Unit, program and activity lookups are added at positions 1, 2 and 3.
		/// </summary>
		new public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow pts=new HashTableofParameterRow();
			pts.Add(ParameterRowValid49.GetRowLookupUnitkey(page,this,false),1);
			pts.Add(ParameterRowValid49.GetRowLookupPgrmunit(page,this,false),2);
			pts.Add(ParameterRowValid49.GetRowLookupKegunit(page,this,false),3);
			return pts;
		}
	}
}
