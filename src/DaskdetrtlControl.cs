/*
 * Manages the detail rows of a tree of cost lines that sit under one header record of type
 * DaskrtlControl, keyed by Unitkey, Idxdask and Mtgkey. Each row is either a "D" row, which has a
 * volume and a rate, or an "H" row that groups other rows; a row's position in the tree comes from
 * its dotted Kdjabar code. Insert, Update and Delete first compute Jumbyek and Subtotal from
 * Ekspresi and Tarif, then write the row. After that they call Update("Header") on each "H" row
 * whose code is a prefix of this row's code. When UpdHeader is set, they also overwrite the header
 * record's Nilai with the sum of the "D" subtotals. The tree-view methods prepare new child or
 * sibling rows whose codes end in "XX.".
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class DaskdetrtlControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
	{
		private string	_Kdtahap = null;
		private string	_Idxdask = null;
		private string	_Nodask = null;
		private DateTime	_Tgldask = System.DateTime.Today;
		private string	_Ketdask = null;
		private string	_Mtgkey = null;
		private string	_Kdnilai = null;
		private string	_Kddana = null;
		private string	_Nmdana = null;
		private decimal _Nilai = 0;
		private string	_Kdunit = null;
		private string	_Nmunit = null;
		private string	_Unitkey = null;
		private string	_Ekspresi = null;
		private bool	_Inclsubtotal = false;
		private decimal _Jumbyek = 0;
		private string	_Kdjabar = null;
		private string	_Idstdharga = null;
		private string	_Satuan = null;
		private decimal _Subtotal = 0;
		private decimal _Tarif = 0;
		/// <summary>
		/// Row kind: code elsewhere in this class treats "D" as a row with an amount and "H" as a
		/// grouping row.
		/// </summary>
		private string	_Type = "D";
		private string	_Uraian = null;
		private string	_Kdper = null;
		private string	_Nmstd = null;
		private string	_Hrgsat = null;
		private string	_Flag = null;
		private bool	_UpdHeader = false;
		private DateTime _Tglvalid;
		/// <summary>
		/// View returns rows only while this is 5; SetFilterKey and GetTotal set it.
		/// </summary>
		private int _Reff;

		public string Kdtahap { get { return _Kdtahap;}	set { _Kdtahap = value;	}	}
		public string Idxdask { get { return _Idxdask;}	set { _Idxdask = value;	}	}
		public string Nodask { get { return _Nodask;}	set { _Nodask = value;	}	}
		public DateTime Tgldask { get { return _Tgldask;}	set { _Tgldask = value;	}	}
		public string Ketdask { get { return _Ketdask;}	set { _Ketdask = value;	}	}
		public string Mtgkey { get { return _Mtgkey;}	set { _Mtgkey = value;	}	}
		public string Kdnilai { get { return _Kdnilai;}	set { _Kdnilai = value;	}	}
		public string Kddana { get { return _Kddana;}	set { _Kddana = value;	}	}
		public string Nmdana { get { return _Nmdana;}	set { _Nmdana = value;	}	}
		public decimal Nilai { get { return _Nilai;}	set { _Nilai = value;	}	}
		public string Kdunit { get { return _Kdunit;}	set { _Kdunit = value;	}	}
		public string Nmunit { get { return _Nmunit;}	set { _Nmunit = value;	}	}
		public string Unitkey { get { return _Unitkey;}	set { _Unitkey = value;	}	}
		public string Ekspresi { get { return _Ekspresi;}	set { _Ekspresi = value;	}	}
		public bool Inclsubtotal { get { return _Inclsubtotal;}	set { _Inclsubtotal = value;	}	}
		public decimal Jumbyek { get { return _Jumbyek;}	set { _Jumbyek = value;	}	}
		public string Kdjabar { get { return _Kdjabar;}	set { _Kdjabar = value;	}	}
		public string Idstdharga { get { return _Idstdharga;}	set { _Idstdharga = value;	}	}
		public string Satuan { get { return _Satuan;}	set { _Satuan = value;	}	}
		public decimal Subtotal { get { return _Subtotal;}	set { _Subtotal = value;	}	}
		public decimal Tarif { get { return _Tarif;}	set { _Tarif = value;	}	}
		public string Type { get { return _Type;}	set { _Type = value;	}	}
		public string Uraian { get { return _Uraian;}	set { _Uraian = value;	}	}
		public string Kdper { get { return _Kdper;}	set { _Kdper = value;	}	}
		/// <summary>
		/// A non-empty Nmstd also replaces Uraian; null or "" leaves Uraian unchanged.
		/// </summary>
		public string Nmstd { get { return _Nmstd;}	set { _Nmstd = value;	Uraian=Nmstd==null || Nmstd=="" ? Uraian : Nmstd;}	}
		public string Hrgsat { get { return _Hrgsat;}	set 
			{
				_Hrgsat = value;
				try
				{
					// Expects "rate/unit", e.g. "250/buah" sets Tarif from "250" and Satuan to
					// "buah"; an empty unit part keeps the old Satuan. A null value or a bad
					// number is swallowed and leaves both unchanged. A value with no slash still
					// sets Tarif before dummy[1] throws.
					String[] dummy = _Hrgsat.Split('/');
					Tarif = decimal.Parse(dummy[0].Replace(".",","));
					Satuan = dummy[1] == "" ? Satuan : dummy[1];
				}
				catch(Exception){}
			}	}
		public string Flag { get { return _Flag;}	set { _Flag = value;	}	}
		public bool UpdHeader { get { return _UpdHeader;}	set { _UpdHeader = value;	}	}
		public DateTime Tglvalid { get { return _Tglvalid;}	set { _Tglvalid = value;	}	}
		public int Reff { get { return _Reff;}	set { _Reff = value;	}	}

		#region INquiry Members

		/// <summary>
		/// Returns null unless Reff is 5, so a control that has not been given filter keys lists
		/// nothing.
		/// </summary>
		public IList View(string label)
		{
			IList result = null;
			if(Reff==5)
			{
				result = base.View(label);
			}
			return result;
		}
		#endregion
		#region IEntry Members

		/// <summary>
		/// Ignores inx and always checks that Kdjabar is unique.
		/// </summary>
		public override bool ValidateField(int inx)
		{
			return BaseDataControlUIUniqueFieldEntry.isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
		}
		#endregion

		public override String[] GetFieldValidate()
		{
			return new String[]{"Kdjabar"};
		}

		/// <summary>
		/// Sums Subtotal over the "D" rows under the given header record; "H" rows are skipped. For
		/// example, rows D 100, H 0 and D 50 give 150.
		/// </summary>
		public decimal GetTotal(DaskrtlControl cDask)
		{
			DaskdetrtlControl cDaskdet = new DaskdetrtlControl();
			cDaskdet.Unitkey = cDask.Unitkey;
			cDaskdet.Idxdask = cDask.Idxdask;
			cDaskdet.Mtgkey = cDask.Mtgkey;
			cDaskdet.Reff = 5;
			IList lDetail = cDaskdet.View("All");
			decimal total = 0;
			foreach (DaskdetrtlControl daskdet in lDetail)
			{
				if(daskdet.Type.Trim().Equals("D"))
				{
					total += daskdet.Subtotal;
				}
			}
			return total;
		}

		/// <summary>
		/// Finds ancestor "H" rows by code prefix: a row "1.02.03." matches headers "1." and
		/// "1.02.". The "Header" label goes to Update, which passes any non-empty label straight to
		/// base.Update, so no recomputation or recursion happens. Errors are swallowed for each
		/// header and for the whole pass.
		/// </summary>
		private void UpdateHeader()
		{
			try
			{
				Parameter= new ParamaterBO();
				IList lDet = base.View("All");
				foreach (DaskdetrtlControl daskdet in lDet)
				{
					// A null Type or Kdjabar throws here, and the outer catch ends the pass
					// silently.
					if(daskdet.Type.Trim().Equals("H") && Kdjabar.StartsWith(daskdet.Kdjabar))
					{
						try
						{
							DaskdetrtlControl cDaskdet = new DaskdetrtlControl();
							cDaskdet.Unitkey = Unitkey;
							cDaskdet.Idxdask = Idxdask;
							cDaskdet.Mtgkey = Mtgkey;
							cDaskdet.Kdnilai= daskdet.Kdnilai;
							cDaskdet.Kdjabar = daskdet.Kdjabar;
							cDaskdet.Jumbyek = 0;
							cDaskdet.Update("Header");
						} 
						catch(Exception){}
					}
				}
			}
			catch(Exception){}
		}

		/// <summary>
		/// Recomputes the header record's Nilai as the sum of this set's "D" subtotals. Unlike
		/// UpdateHeader, it rethrows errors.
		/// </summary>
		private void UpdateParent()
		{
			
			try
			{
				Parameter= new ParamaterBO();
				IList lDet = base.View("All");
				decimal total = 0;
				foreach (DaskdetrtlControl daskdet in lDet)
				{
					if(daskdet.Type.Trim().Equals("D"))
					{
						total += daskdet.Subtotal;
					}
				}
				DaskrtlControl cDask = new DaskrtlControl();
				cDask.Unitkey = Unitkey;
				cDask.Idxdask = Idxdask;
				cDask.Mtgkey= Mtgkey;
				cDask.Load("PK");
				// The unchanged copy goes into session as the current object before Nilai changes
				// and Update runs; Delete's lock path uses the same order.
				object old = cDask.Clone();
				GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = old;
				cDask.Nilai = total;
				cDask.Update("");
			}
			catch(Exception x)
			{
				throw x;
			}
		}

		/// <summary>
		/// If Ekspresi evaluates to 6 and Tarif is 1000, then Jumbyek is 6 and Subtotal is 6000. A
		/// stale Tarif gives a stale Subtotal.
		/// </summary>
		private void HitEkspresi()
		{
			Jumbyek = (decimal)(double)UtilityUI.ParseEkspresi(Ekspresi);
			Subtotal = Jumbyek*Tarif;
		}

		public void Insert(string label)
		{
			// The values are computed before the row is stored, and headers are refreshed after
			// it, so the new row is already in the list they read.
			HitEkspresi();
			base.Insert(label);
			UpdateHeader();
			if(UpdHeader)
			{
				UpdateParent();
			}
		}

		/// <summary>
		/// Only the empty label recomputes and refreshes headers and the parent. Any other label is
		/// a plain write, and UpdateHeader relies on that. A null label throws.
		/// </summary>
		public int Update(string label)
		{
			int result = -1;
			if(label.Equals(""))
			{
				HitEkspresi();
				result = base.Update(label);
				UpdateHeader();
				if(UpdHeader)
				{
					UpdateParent();
				}
			}
			else
			{
				result = base.Update(label);
			}
			return result;
		}

		public int Delete(string label)
		{
			int result = -1;
			if(label.Equals(""))
			{
				// In stage "3" or "4", for a user who is not a superuser, with setting lockkdjbr
				// "Y", the row is not removed: its amount fields are cleared and Kdjabar is kept,
				// so the code stays in place.
				if(
					(Kdtahap=="3" || Kdtahap=="4") 
					&& !this.AllowSuperUser && 
					WebsetControl.GetValset(HttpContext.Current, "lockkdjbr").Equals("Y"))
				{
					// Saves the pre-clear state as the session's current object before the blanked
					// row is written.
					GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();
					Uraian = "";
					Jumbyek = 0;
					Satuan = "";
					Tarif = 0;
					Subtotal = 0;
					Ekspresi = "";
					Idstdharga = "";
					result = base.Update("");
				}
				else
				{
					result = base.Delete(label);
				}
				// Headers, and the parent when UpdHeader is set, are refreshed whether the row was
				// deleted or blanked.
				UpdateHeader();
				if(UpdHeader)
				{
					UpdateParent();
				}
			}
			else
			{
				result = base.Delete(label);
			}
			return result;
		}

		public IProperties GetProperties()
		{
			ViewListProperties po = (ViewListProperties)base.GetProperties();
			po.TitlePage	= "DPA - Penjabaran Belanja Tidak Langsung";
			po.TitleList	= "Rincian DPA Belanja Tidak Langsung";
			po.TitleFilter	= "";
			po.StatementLabelForDeleteList = "";
			po.StatementLabelForLoadList = "PK";
			po.StatementLabelForSaveList = "";
			po.StatementLabelForViewList = "All";
			po.FindFields = new String[]{"Kode","Uraian","Ekspresi","Satuan","Tarif","Jumlah","Type"};
			po.PrimaryKeys = new String[]{"Kdtahap","Mtgkey","Unitkey","Kdnilai"};
			po.ReadOnlyFields = new String[]{"Idxdask","Mtgkey", "Unitkey", "Tglvalid","AllowSuperUser","Reff"};
			po.WidthForm = "80%";
			po.ForceDelete = true;
			po.ForceEdit = true;
			po.EntryStyle = 1;
			// In draft mode, a record that CommonMethods.IsSah accepts for Tglvalid is limited for
			// users who are not superusers. Outside draft mode, page and grid modes are fixed.
			if(SkdaskControl.ModeDraft(this))
			{
				po.ModePage = 
					(Talteno.Valid49.Util.CommonMethods.IsSah(Tglvalid) && !this.AllowSuperUser) ? 
						22 : 
						21;
				po.ModeGrid		= 
					(Talteno.Valid49.Util.CommonMethods.IsSah(Tglvalid) && !this.AllowSuperUser) ? 
						0 : 7;	
			}
			else
			{
				po.ModePage		= 22;
				po.ModeGrid		= 0;	
			}
			
			po.PageEntry	= 10;
			po.TitleLinks	= new String[]{"Penjabaran","Anggaran Kas","Sumber Dana"};
			po.Footers = new int[]{0,0,0,0,0,0,2,1};
			// Tells the page to refresh the parent view, because Nilai on the header record may
			// have changed.
			if(UpdHeader) po.RefreshParent = true;
			return po;
			
		}
		/// <summary>
		/// "Field=Caption" binds a property to a caption; the order here is the grid column order.
		/// </summary>
		public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
		{

			DataControlFieldCollection dataControlFieldCollection = new DataControlFieldCollection();
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kdjabar=Kode",typeof(String)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Uraian",typeof(String)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana",typeof(String)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Ekspresi",typeof(String)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Jumbyek=Volume",typeof(decimal)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Satuan",typeof(String)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Tarif",typeof(decimal)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Subtotal=Jumlah",typeof(decimal),15));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Type",typeof(String),5,HorizontalAlign.Center));

			return dataControlFieldCollection;

		}
		/// <summary>
		/// bo must be a DaskrtlControl, or the casts throw. It must also have a Tglvalid property
		/// holding a DateTime, because the value is read by reflection and unboxed.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			Reff = 5;
			base.SetFilterKey(bo);
			Idxdask = ((DaskrtlControl)bo).Idxdask;
			Mtgkey = ((DaskrtlControl)bo).Mtgkey;
			Unitkey = ((DaskrtlControl)bo).Unitkey;
			Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo,null);
		}
		/// <summary>
		/// Clears UpdHeader on each page, so the parent is recomputed only when the entry checkbox
		/// sets it again.
		/// </summary>
		public void SetPageKey(HttpContext page)
		{
			Kdtahap = TahapControl.GetTahapan(page);
			Flag = "1";
			UpdHeader = false;
		}

		public void SetPrimaryKey()
		{
			Kdnilai = CoreNET.Common.BO.NextkeyControl.GetNextkey(this);
		}

		/// <summary>
		/// Setting lockkdjbr "Y" makes Kdjabar read-only. The standard-price lookup appears only
		/// when that feature is enabled, and Tarif is locked under strict standard pricing.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			bool lock_kdjbr = WebsetControl.GetValset(page,"lockkdjbr").Equals("Y");

			HashTableofParameterRow ht = new HashTableofParameterRow();
			ht.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(!lock_kdjbr));
			if(WebsetControl.IsUseStdHarga(GetAdapter()))
			{
				ht.Add(ParameterRowValid49.GetRowLookupIdstdhargar(page,this,false).SetAllowEmpty(true));
			}
			ht.Add(new ParameterRowMemo(page, this,"Uraian=Uraian", true, 0));
			ht.Add(new ParameterRowTextBox(page, this, "Ekspresi", true, 0));
			ht.Add(new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25));
			ht.Add(new ParameterRowNumeric(page,this,"Tarif=Tarif",50).SetEditable(!WebsetControl.IsUseStdHargaStrict(page)));
			ht.Add(new ParameterRow("Type=Tipe",Type, 14, 0));
			ht.Add(new ParameterRow("Kddana=Sumber dana", 12, GetListSumberDana(), "Kddana=Nmdana", 0).SetAllowEmpty(true));
			// Without dpastrict "T" there is no UpdHeader checkbox, so entries never update the
			// header record's Nilai.
			if(WebsetControl.GetValset(GetAdapter(),"dpastrict").Equals("T"))
				ht.Add(new ParameterRowCek("UpdHeader=Update DPA", this));
			return ht;
		}

		/// <summary>
		/// Lists funding sources for the same Unitkey and Mtgkey in the current stage.
		/// </summary>
		public IList GetListSumberDana()
		{
			SbdanartlControl sbdanartl = new SbdanartlControl();
			sbdanartl.Unitkey = this.Unitkey;
			sbdanartl.Kdtahap = TahapControl.GetTahapan(GetAdapter());
			sbdanartl.Mtgkey = this.Mtgkey;
			IList sbdanartls = sbdanartl.View("All");
			return sbdanartls;
		}
		#region IDataControlTreeView Members

		public bool AllowChildren()
		{
			return true;
		}

		/// <summary>
		/// Turns the row stored in session "PARENT" into an "H" row with placeholder values and a
		/// zero rate before it gets children. A missing or wrongly typed session entry throws.
		/// </summary>
		public void UpdateParent(HttpContext page)
		{
			DaskdetrtlControl daskdet = (DaskdetrtlControl)page.Session["PARENT"];
			daskdet.Type = "H";
			daskdet.Ekspresi = "-";
			daskdet.Satuan = "-";
			daskdet.Tarif = 0;
			((BaseDataControlUI)daskdet).Update("");
		}
		#endregion

		/// <summary>
		/// Resets the entry to a blank "D" row; setting Nmstd to "" leaves the already-cleared
		/// Uraian as it is.
		/// </summary>
		private void ClearEntry()
		{
			Uraian = "";
			Ekspresi = "";
			Jumbyek = 0;
			Satuan = "";
			Tarif = 0;
			Subtotal = 0;
			Nmstd = "";
			Type = "D";
		}
		#region IDataControlTreeView Members


		/// <summary>
		/// Child code: "1.02." becomes "1.02.XX.", where "XX." is a segment for the user to
		/// replace.
		/// </summary>
		public void LoadAddChild(HttpContext page)
		{
			ClearEntry();
			Kdnilai = CoreNET.Common.BO.NextkeyControl.GetNextkey(this);
			if(AllowChildren())
			{
				this.Kdjabar = this.Kdjabar + "XX.";
			}
			else
			{
				throw new Exception("Tambah anak tidak diperbolehkan!");
			}
		}

		/// <summary>
		/// Sibling code: "1.02.03." is cut to "1.02.03", whose last dot is at index 4, giving
		/// "1.02.XX.". A code with no dot becomes "XX.", and an empty code throws.
		/// </summary>
		public void LoadAddNode(HttpContext page)
		{
			ClearEntry();
			Kdnilai = CoreNET.Common.BO.NextkeyControl.GetNextkey(this);
			String kdjbr = Kdjabar.Substring(0,Kdjabar.Trim().Length-1);
			int x = kdjbr.LastIndexOf(".");
			Kdjabar = Kdjabar.Substring(0,x+1)+"XX.";
		}

		#endregion
	}

}
