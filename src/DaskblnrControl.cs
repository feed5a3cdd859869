/*
 * Keeps one Kd_bulan row of a Daskr record's Nilai, its Kd_bulan 12 row and the matching Kaskeg
 * totals in step. Update saves the edited row, rewrites row 12 so that it takes the rest of the
 * Daskr total, and pushes Kas totals into KaskegControl. UpdateBulan instead spreads one amount
 * over rows numbered from 1 by fractions. SetFilterKey copies the keys and Tglvalid from the
 * parent DaskrControl, and the later loads, views and GetProperties read those fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class DaskblnrControl:BaseDataControlUIEntry 
	{
		private int _Kd_bulan;
		private string _Ket_bulan;
		private int _Kdperiode;
		private string _Idxdask;
		private string _Kdkegunit;
		private string _Mtgkey;
		private string _Kdper;
		private string _Nmper;
		private decimal _Nilai;
		private string _Unitkey;
		private string _Kdtahap;
		private int _Kd_bulan1;
		private int _Kd_bulan2;
		private DateTime _Tglvalid = new DateTime();
		private string _Type;

		public int Kd_bulan
		{
			get{return this._Kd_bulan;}
			set{this._Kd_bulan=value;}
		}

		public string Ket_bulan
		{
			get{return this._Ket_bulan;}
			set{this._Ket_bulan=value;}
		}

		public int Kdperiode
		{
			get{return this._Kdperiode;}
			set{this._Kdperiode=value;}
		}

		public string Idxdask
		{
			get{return this._Idxdask;}
			set{this._Idxdask=value;}
		}

		public string Kdkegunit
		{
			get{return this._Kdkegunit;}
			set{this._Kdkegunit=value;}
		}

		public string Mtgkey
		{
			get{return this._Mtgkey;}
			set{this._Mtgkey=value;}
		}

		public string Kdper
		{
			get{return this._Kdper;}
			set{this._Kdper=value;}
		}

		public string Nmper
		{
			get{return this._Nmper;}
			set{this._Nmper=value;}
		}

		public decimal Nilai
		{
			get{return this._Nilai;}
			set{this._Nilai=value;}
		}

		public string Unitkey
		{
			get{return this._Unitkey;}
			set{this._Unitkey=value;}
		}

		public string Kdtahap
		{
			get{return this._Kdtahap;}
			set{this._Kdtahap=value;}
		}

		public int Kd_bulan1
		{
			get{return this._Kd_bulan1;}
			set{this._Kd_bulan1=value;}
		}

		public int Kd_bulan2
		{
			get{return this._Kd_bulan2;}
			set{this._Kd_bulan2=value;}
		}

		public DateTime Tglvalid
		{
			get{return this._Tglvalid;}
			set{this._Tglvalid=value;}
		}

		public string Type
		{
			get{return this._Type;}
			set{this._Type=value;}
		}

		public System.Collections.IList View(string label)
		{
			// Only the last returned row is marked Selected, through reflection, so the row type
			// must expose a writable Selected property. An empty list is returned unchanged.
			IList ilist = base.View(label);
			for(int i = 0; i < ilist.Count; i++){
				if (i== (ilist.Count -1)){  
					ilist[i].GetType().GetProperty("Selected").SetValue(ilist[i], true, null);
				}
			}
			return ilist;
		}

		public int Update(string label)
		{
			int i = 0;
			try
			{
				// The edited row is saved first, and the Daskr total and the sum of rows 1 to 11
				// are read after this save.
				i = i + base.Update(label);

				DaskrControl c_daskr = new DaskrControl();
				c_daskr.Unitkey = this.Unitkey;
				c_daskr.Kdkegunit = this.Kdkegunit;
				c_daskr.Idxdask = this.Idxdask;
				c_daskr.Kdtahap = this.Kdtahap;
				c_daskr.Mtgkey = this.Mtgkey;
				c_daskr.Parameter = new BaseParameter();
				// Loads the parent Daskr by primary key from the same five keys. Its Nilai is the
				// amount that row 12 completes.
				c_daskr.Load("PK");
				decimal total = c_daskr.Nilai;
				IList iSub = base.View("Daskblnr", "All", this);
				decimal totalKasSub = 0;
				// Sums the first eleven rows of the view, so the view must return at least eleven
				// rows or the indexer throws. Row 12 is left out because it is rebuilt below.
				for (int i1 = 1; i1 <= 11; i1++)
				{
					DaskblnrControl subbulan = (DaskblnrControl)iSub[i1 - 1];
					totalKasSub = totalKasSub + subbulan.Nilai;
				}
				KaskegControl c_kaskeg = new KaskegControl();
				decimal totalKasKeg = 0;
				c_kaskeg.Unitkey = this.Unitkey;
				c_kaskeg.Kdkegunit = this.Kdkegunit;
				c_kaskeg.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
				// When a row other than 12 was edited, its Kaskeg total is saved, and then this
				// object becomes row 12 holding the remainder. Example: a Daskr total of 1200 with
				// rows 1 to 11 summing to 1000 gives row 12 a Nilai of 200. Afterwards the
				// caller's object holds Kd_bulan 12 and that Nilai.
				if (this.Kd_bulan != 12)
				{
					totalKasKeg = UtilityBO.GetTotal("Kas", this, "Nilai");
					c_kaskeg.Kd_bulan = this.Kd_bulan;
					c_kaskeg.Nilai = totalKasKeg;
					c_kaskeg.Update("");

					this.Kd_bulan = 12;
					this.Nilai = total - totalKasSub;
					i = i + base.Update(label);
				}
				// Runs on both paths: it refreshes the Kaskeg total for row 12, either after the
				// remainder was written or when row 12 was the edited row.
				totalKasKeg = UtilityBO.GetTotal("Kas", this, "Nilai");
				c_kaskeg.Kd_bulan = this.Kd_bulan;
				c_kaskeg.Nilai = totalKasKeg;
				c_kaskeg.Update("");
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return i;
		}
		public void UpdateBulan(decimal Nilai)
		{
			// Writes one Kas row per fraction returned by GetProsentase, with Kd_bulan running
			// from 1 to the fraction count. An empty result writes nothing.
			Pecahan[] pecahans = KegunitControl.GetProsentase(this, 2);
			decimal totalbulan1 = 0;
			decimal total = 0;
			for (int i = 1; i <= pecahans.Length; i++)
			{
				// The last part takes what the rounded earlier parts left, so the parts add up to
				// Nilai exactly. Example with three thirds of 100 and no extra rounding: 33.33,
				// 33.33, then 100 - 66.66 = 33.34.
				if (i== pecahans.Length)
				{
					totalbulan1 = Nilai - total;
				}
				else
				{
					Pecahan cp = pecahans[i - 1];
					// A Penyebut of zero throws DivideByZeroException. Unless the validreceh
					// setting equals "Y", the part is rounded again with UtilityUI.Round at the
					// digit from GetMinDigit.
					totalbulan1 = Math.Round(Nilai * cp.Pembilang / cp.Penyebut, 2);
					if (!WebsetControl.GetValset(GetAdapter(),"validreceh").Equals("Y"))
					{
						totalbulan1 = UtilityUI.Round(totalbulan1, UtilityUI.GetMinDigit(totalbulan1));
					}
					total = total + totalbulan1;
				}
				this.Kd_bulan = i;
				this.Nilai = totalbulan1;
				try
				{
					base.Update("Kas");
				}
				catch (Exception)
				{

				}
			}
		} 
		/// <summary>
		/// Sums Nilai over every row of cDask through a fresh probe built from cDask's keys, not
		/// from this object's fields. An empty view gives 0.
		/// </summary>
		public decimal GetTotal(DaskrControl cDask)
		{
			DaskblnrControl aDaskblnr = new DaskblnrControl();
			aDaskblnr.Unitkey = cDask.Unitkey;
			aDaskblnr.Idxdask = cDask.Idxdask;
			aDaskblnr.Kdtahap = cDask.Kdtahap;
			aDaskblnr.Mtgkey = cDask.Mtgkey;
			aDaskblnr.Kdkegunit = cDask.Kdkegunit;
			aDaskblnr.Parameter = new BaseParameter();

			System.Collections.IList daskblnrlist = aDaskblnr.View("All");

			decimal jumlah = 0;
			foreach (DaskblnrControl item in daskblnrlist)
			{
				jumlah = jumlah + item.Nilai;
			}
			return jumlah;
		}

		#region IDataControlUI
		public IProperties GetProperties()
		{
			ViewListProperties result = (ViewListProperties)base.GetProperties();
			result.TitlePage="DPA - Belanja";		
			result.TitleList="Nilai Rekening DPA Belanja";
			result.TitleFilter="";
			result.StatementLabelForDeleteList = "";
			result.StatementLabelForLoadList = "PK";
			result.StatementLabelForSaveList = "";
			result.StatementLabelForViewList = "All";
			result.FindFields = new string[] {"Kode","Uraian"};
			result.ReadOnlyFields = new string[] {"Kd_bulan","Idxdask","Mtgkey","Kdkegunit","Unitkey","Kdper","Nmper","Ket_bulan","Tglvalid","AllowSuperUser"};
			result.WidthForm = "80%";

			// The grid is editable only when ModeDraft or ModeGeser holds, and then only while
			// IsSah(Tglvalid) is false or AllowSuperUser is set. Every other case gives a
			// read-only grid.
			if (SkdaskControl.ModeDraft(this) || SkdaskControl.ModeGeser(this.GetAdapter()))
			{
				result.ModeGrid = Util.CommonMethods.IsSah(Tglvalid) && !this.AllowSuperUser ? (int)ViewListProperties.GridMode.ReadOnly : (int)ViewListProperties.GridMode.Edit;
			}
			else
			{
				result.ModeGrid = (int)ViewListProperties.GridMode.ReadOnly;
			}
			
			result.ModePage = (int)ViewListProperties.PageMode.ListOnly;
			result.Footers = new int[] {0,2,1};
			result.TitleLinks = new string[] {"Penjabaran","Anggaran Kas","Sumber Dana"};
			result.PageSize = 12;
			result.EntryStyle = (int)ViewListProperties.EntryMode.Separated;
			return result;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection result = new DataControlFieldCollection();
			result.Add(Fields.GetTextBoundField("Kd_bulan=Bulan", typeof(string), 10));
			result.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
			result.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return result;
		}

		#endregion
		#region ICommonControl
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			// Each cast throws InvalidCastException unless bo is a DaskrControl. Tglvalid is read
			// by reflection and unboxed, so bo's type must have a Tglvalid property of type
			// DateTime.
			this.Idxdask = ((DaskrControl)bo).Idxdask;
			this.Unitkey = ((DaskrControl)bo).Unitkey;
			this.Kdtahap = ((DaskrControl)bo).Kdtahap;
			this.Kdkegunit = ((DaskrControl)bo).Kdkegunit;
			this.Mtgkey = ((DaskrControl)bo).Mtgkey;
			this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
		}

		#endregion
		#region IDataControlUIEntry
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow entries = new HashTableofParameterRow();
			entries.Add(new ParameterRowTextBox(page, this, "Idxdask", true, 0), 1);
			entries.Add(new ParameterRowTextBox(page, this, "Kd_bulan", true, 0), 2);
			entries.Add(new ParameterRowTextBox(page, this, "Kdkegunit", true, 0), 3);
			entries.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0), 4);
			entries.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0), 5);
			entries.Add(new ParameterRowTextBox(page, this, "Unitkey", true, 0), 6);
			return entries;
		}

		#endregion

	}
}
