/*
 * Holds one budget line of a unit: account key, stage code, amount and previous-stage amount. The
 * same class drives its list page, entry form, report link and saving. Insert also creates monthly
 * rows and a funding-source row. Update checks the amount against issued SPD/SP2D totals and keeps
 * the monthly allocation and cash plan in step, using the pre-edit copy kept in session. Delete
 * refuses while detail rows or realization exist and removes the monthly rows first. Kdtahap and
 * Position, which SetPageKey fills from session and request, steer UrlRpt, View, GetProperties and
 * GetColumns.
 */
namespace Talteno.Valid49.BO
{
	using System;
	using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	using System.Collections;
	using System.Reflection;

	using System.Web.UI.WebControls;

	using CoreNET.Common;

	// ### STANDARD CODE BEGIN - DON'T CHANGE! ###

	[Serializable]
	public class RaskbControl : BaseDataControlUIEntry
	{
		//members: private must be starting with _(underscore)
		private int _Idxkode;

		private string _Position;

		private string _Kdunit;

		private string _Nmunit;

		private string _Unitkey;

		private string _Kdkegunit;

		private string _Kdtahap;

		private string _Noperda;

		private string _Noppas;

		private string _Uraian;

		private string _Kdper;

		private string _Mtgkey;

		private string _Mtglevel;

		private string _Nmper;

		private decimal _Nilailalu;

		private decimal _Nilai;
		// ### STANDARD CODE END - DON'T CHANGE! ###
		
		private string _Opsi;

		//Accessors (get-set)
		// ### STANDARD CODE BEGIN - DON'T CHANGE! ###
		public int Idxkode
		{
			get
			{
				return _Idxkode;
			}
			set
			{
				_Idxkode = value;
			}
		}

		public string Position
		{
			get
			{
				return _Position;
			}
			set
			{
				_Position = value;
			}
		}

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

		public string Unitkey
		{
			get
			{
				return _Unitkey;
			}
			set
			{
				_Unitkey = value;
			}
		}

		public string Kdkegunit
		{
			get
			{
				return _Kdkegunit;
			}
			set
			{
				_Kdkegunit = value;
			}
		}

		public string Kdtahap
		{
			get
			{
				return _Kdtahap;
			}
			set
			{
				_Kdtahap = value;
			}
		}

		public string Noperda
		{
			get
			{
				return _Noperda;
			}
			set
			{
				_Noperda = value;
			}
		}

		public string Noppas
		{
			get
			{
				return _Noppas;
			}
			set
			{
				_Noppas = value;
			}
		}

		public string Uraian
		{
			get
			{
				return _Uraian;
			}
			set
			{
				_Uraian = value;
			}
		}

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

		public string Mtgkey
		{
			get
			{
				return _Mtgkey;
			}
			set
			{
				_Mtgkey = value;
			}
		}

		public string Mtglevel
		{
			get
			{
				return _Mtglevel;
			}
			set
			{
				_Mtglevel = value;
			}
		}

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

		public decimal Nilailalu
		{
			get
			{
				return _Nilailalu;
			}
			set
			{
				_Nilailalu = value;
			}
		}

		public decimal Nilai
		{
			get
			{
				return _Nilai;
			}
			set
			{
				_Nilai = value;
			}
		}
		// ### STANDARD CODE END - DON'T CHANGE! ###

		// ### CEL - CUSTOMIZATION BEGIN ###
		public string Opsi
		{
			get { return _Opsi; }
			set { _Opsi = value; }
		}
		private string _UrlRpt = "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=1&name=rka31&bend=&suffix=";

		public string UrlRpt
		{
			get
			{
				// Stages 1 and 2 pick the rka31/rka32 reports and later stages the rka-ppkd…P
				// ones. Within each, Position "11" uses kode=1 and any other Position uses kode=5.
				// Example: Kdtahap "3 " trims to "3", and Position "12" then gives
				// name=rka-ppkd32P. Kdtahap must be set, since Trim is called on it.
				if (Kdtahap.Trim() == "1" || Kdtahap.Trim() == "2")
				{
					if (Position == "11")
						return "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=1&name=rka31&bend=&suffix=";
					else
						return "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=5&name=rka32&bend=&suffix=";
				}else{
					if (Position == "11")
						return "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=1&name=rka-ppkd31P&bend=&suffix=";
					else
						return "PageReport1x0.aspx?id=" + System.Web.HttpContext.Current.Request["id"] + "&kode=5&name=rka-ppkd32P&bend=&suffix=";
					}
			}
			set { _UrlRpt = value; }
		} 		 
		public IList View(string label)
		{
			IList l = null;
			if (Utility49.SESSION_EXP)
			{
								
				l = base.View(label);
				AllowAdd();
			}else{
				l = base.View(label);
			}
			
			if (label.Equals("All"))
			{
				//INFO RKA YANG DI REVISI
				if (this.Kdtahap.Equals("3") || this.Kdtahap.Equals("4")) {
					for(int a = 0;a < l.Count;a++)
					{
						RaskbControl item = (RaskbControl)l[a];		
						RaskbControl item1 = new RaskbControl();
						item1.Unitkey = item.Unitkey;
						item1.Kdtahap = "2";
						item1.Mtgkey=item.Mtgkey;
						item1.Load ("PK");
						item.Nilailalu = item1.Nilai;
					}
				}
			}
		
			return l;
		}

		/// <summary>
		/// Reff is set to 4 for the detail check in Delete and to 3 by FilterClick.
		/// </summary>
		private int _Reff;
		/// <summary>
		/// Totdet and Totbln hold the detail and monthly totals that ValidateValue requires to
		/// equal Nilai.
		/// </summary>
		private decimal _Totdet;
		private decimal _Totbln;

		public int Reff
		{
			get { return _Reff; }
			set { _Reff = value; }
		}

		public decimal Totdet
		{
			get { return _Totdet; }
			set { _Totdet = value; }
		}

		public decimal Totbln
		{
			get { return _Totbln; }
			set { _Totbln = value; }
		}

		/// <summary>
		/// Returns true unless the "subunit" setting is "Y" or bit 4 of Option.Mode is set. In that
		/// case it is true only when the "Unitkerja" view for this Kdunit finds no rows. Example:
		/// Mode 6 gives 6 &amp; 4 = 4, so the view decides.
		/// </summary>
		public bool AllowAdd()
		{
			bool hasil = true;
			if (WebsetControl.GetValset(this.GetAdapter(), "subunit").Equals("Y") ||
				(Talteno.Valid49.Util.Option.Mode & 4) == 4)
			{
				DaftunitControl o = new DaftunitControl();
				o.Kdunit = this.Kdunit;
				IList l = o.View("Unitkerja");
				hasil = l.Count == 0;
			}
			return hasil;

		}

		// Customize Print
		public void SetParamReport()
		{
			// The report object kept in session gets this row's key values by reflection, with Hal
			// set to 1. It must expose every property named here.
			IDataControl obj = (IDataControl)this.GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_REPORT];
			obj.GetProperty("Unitkey").SetValue(obj, this.Unitkey, null);
			obj.GetProperty("Kdunit").SetValue(obj, Kdunit, null);
			obj.GetProperty("Nmunit").SetValue(obj, Nmunit, null);
			obj.GetProperty("Idxkode").SetValue(obj, Idxkode, null);
			obj.GetProperty("Kdtahap").SetValue(obj, Kdtahap, null);
			obj.GetProperty("Hal").SetValue(obj, 1, null);
			
		}
		
		public void SetPageKey(System.Web.HttpContext page)
		{
			// The stage comes from session KDTAHAP, Idxkode is fixed at 5, and Position is the
			// request's kode value, which GetProperties and UrlRpt test against "11".
			Kdtahap =  (string)page.Session["KDTAHAP"]; 
			Idxkode = 5; 
			Position = page.Request["kode"];
		}
		
		/// <summary>
		/// Returns the first failed rule as an Exception instead of throwing. The rules are checked
		/// in order: Nilai equals Totdet, no remainder below 1000 when "validreceh" is "Y", then
		/// Nilai equals Totbln. Example: 1,250,500 % 1000 = 500, so that amount is rejected.
		/// </summary>
		public Exception ValidateValue(System.Web.HttpContext page)
		{
			Exception exc = null;
			try{
			if (Nilai != Totdet) return new Exception ("Nilai RKA tidak sama dengan nilai penjabarannya!");
			}catch( Exception exc1){}
			try{
			if (WebsetControl.GetValset(this.GetAdapter(), "validreceh").Equals("Y"))
				if (Nilai % (decimal)1000 > (decimal )0) return new Exception ("Nilai tidak boleh mengandung receh (angka kurang dari 1000)");
			}catch( Exception exc2){}
			try{
			if (Nilai != Totbln) return new Exception ("Nilai RKA tidak sama dengan nilai anggaran kasnya!");
			}catch( Exception exc3){}
			return exc;
			
		}

		// Simpan data lebih terinci
		public void Insert(string label)
		{
			// Splits the key on "-" and drops empty parts. "X-D" gives Mtgkey "X", any other
			// second part throws, and a key without a second part fails at p[1].
			string[] p = this.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
			if(p[1].Trim().Equals("D")){
				this.Mtgkey = p[0];
				base.Insert(label);
				// After the row itself, the "Bulan" statement inserts its monthly rows. A
				// funding-source row with Kddana "301" follows, and an error from that insert is
				// ignored.
				base.Insert("Bulan");

				try{
					SbdanabControl o = new SbdanabControl();
					o.Unitkey = this.Unitkey;
					o.Kdtahap = this.Kdtahap;
					o.Kddana = "301";
					o.Insert("");
				}catch(Exception e){}
			}else{
				throw new Exception ("Rekening yang anda pilih bukan rincian obyek!");
			}
		
		
			
		}

		public int Update(string label)
		{
			int result = 0;
			// Only stage-3 edits by non-superusers are checked. "rkalra" 2 compares against SPD
			// via ValidateRaskbFromSPD and 3 against SP2D via ValidateRaskBBySP2D. Nilai may not
			// fall below the first returned decimal.
			if(this.Kdtahap == "3" && !this.AllowSuperUser){
				if(WebsetControl.GetValset(this.GetAdapter(),"rkalra").Equals("2")){
					//VALIDASI SPD - RKA
					IList l = this.ExecSP("ValidateRaskbFromSPD");
					if(l.Count > 0){
						decimal val = (decimal)l[0];
						if(this.Nilai < val) throw new Exception("Nilai RKA kurang dari SPD yang sudah diterbitkan (" + val.ToString("#,##0.00") + ")");
					}
				}else if (WebsetControl.GetValset(this.GetAdapter(),"rkalra").Equals("3")){
					//VALIDASIO SP2D - RKA 
					IList l = this.ExecSP("ValidateRaskBBySP2D");
					if(l.Count > 0){
						decimal val = (decimal)l[0];
						if(this.Nilai < val) throw new Exception("Nilai RKA kurang dari SP2D yang sudah diterbitkan (" + val.ToString("#,##0.00") + ")");
					}						
				}
			}		

			// update rka level bulanan
			RaskblnbControl obj = new RaskblnbControl();
			obj.Parameter = new BaseParameter ();
			obj.Unitkey = this.Unitkey;
			obj.Kdtahap = this.Kdtahap;
			obj.Mtgkey = this.Mtgkey;
			
			if (WebsetControl.GetValset(this.GetAdapter(), "malokas") == "B" ||
			    Kdtahap == "3" || Kdtahap == "4")
			{
				// The old amount is read from the session's SESSION_CURRENT_OBJECT, which must
				// hold this row's pre-edit copy.
				RaskbControl old = (RaskbControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
				// When the old or the new amount is zero, the whole amount is spread again in
				// twelve equal 1/12 shares.
				if (old.Nilai == (decimal)0 || Nilai == (decimal)0)
				{
					result = base.Update(label);
					obj.UpdateBulan(Nilai, Position,
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12),
						new Pecahan((decimal)1, (decimal)12)
						);
				}
				else
				{
					// Otherwise only the change goes to month 12. Example: old 1200 and new 1000
					// give ndif -200, so a month-12 value of 300 becomes 100 and the save goes
					// ahead. A month-12 value of 150 would become -50, and the exception below is
					// thrown before anything is written.
					decimal ndif = Nilai - old.Nilai;

					obj.Kd_bulan = 12;
					obj.Load("PK");
					obj.Nilai += ndif;

					if (obj.Nilai >= 0)
					{
						result = base.Update(label);

						// validasi pagu anggaran
						bool ignore = true;									
						Exception e = this.ValidateTotal(this.GetAdapter(),1);
						// A message containing "melebihi pagu" restores the old Nilai, saves it
						// again and rethrows. Any other error is ignored.
						if (e != null) ignore = !e.Message.Contains("melebihi pagu");
						if (e != null && !ignore)
						{
							// nilai tidak diganti
							this.Nilai = old.Nilai;
							result = base.Update(label);
							throw e;
						}

						obj.Update("");
						// update kas juga sekalian...
						decimal d = 0;
						// The month-12 cash plan row at the current stage is then set to the "Kas"
						// total of the monthly rows.
						d = UtilityBO.GetTotal("Kas", obj, "Nilai");
						KasbControl kas = new KasbControl();
						kas.Unitkey = this.Unitkey;
						kas.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
						kas.Kd_bulan = 12;
						kas.Nilai = d;
						kas.Update("");
											
					}
					else
					{
						throw new Exception("Pertambahan/pengurangan akan dimasukkan pada anggaran kas periode terakhir. Sesuaikan terlebih dahulu anggaran kas periode terakhir agar memenuhi pengurangan!");
					}
				
				}
			}
			else if (WebsetControl.GetValset(this.GetAdapter(), "malokas") == "T")
			{
				result = base.Update(label);

				// validasi pagu anggaran
				bool ignore = true;
				Exception e = this.ValidateTotal(this.GetAdapter(),1);
				if (e != null) ignore = !e.Message.Contains("melebihi pagu");
				if (e != null && !ignore)
				{
					// ambil nilai dari database
					RaskbControl old = (RaskbControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					this.Nilai = old.Nilai;
					result = base.Update(label);
					throw e;
				}

				IList l = obj.View("All");
				// If the monthly set is not exactly twelve rows, it is deleted and recreated
				// through "Bulan" before the new amount is spread.
				if (l.Count != 12)
				{
					obj.Delete("All");
					base.Insert("Bulan");
				}
				obj.UpdateBulan(this.Nilai, Position, null);
			}
			else
			{
				result = base.Update(label);
				// For any other "malokas" value the row is saved first, and this exception then
				// reports that the cash plan needs manual editing. The save is not undone.
				throw new Exception("Update RKA berhasil, tetapi rencana anggaran kas harus diedit secara manual karena setingan Update Tidak Otomatis!");			
			}
			return result;
		}

		public int Delete(string label)
		{
			// Delete first requires that no detail rows with Reff 4 exist for this unit, stage and
			// account. It then calls VALIDATIONRKAREALIASASI_REK, and a second value above zero in
			// the first returned row blocks the delete.
			Reff = 4;
			bool fl = false;
			try
			{
				RaskdetbControl c = new RaskdetbControl();
				c.Unitkey = this.Unitkey;
				c.Kdtahap = this.Kdtahap;
				c.Mtgkey = this.Mtgkey;
				c.Reff = 4;
				IList ld = c.View("All");
				if(ld.Count == 0)
				{
					// Cek terS'en
					RaskrControl rkar = new RaskrControl();
					rkar.Unitkey = this.Unitkey.Trim();
					rkar.Kdper = this.Kdper == null ? null : this.Kdper.Trim();
					rkar.Kdkegunit = this.Kdkegunit == null ? null : this.Kdkegunit.Trim();
					rkar.Kdtahap = this.Kdtahap.Trim();
					IList objr = this.ExecSP("VALIDATIONRKAREALIASASI_REK");
					if(objr.Count>0)
					{
						

						object[] ob = (object[])objr[0];
						decimal val_lkdt = (decimal)ob[0];
						decimal val_rkar = (decimal)ob[1];
						if(val_rkar > 0) {fl = false;throw new Exception ("Rekening ini sudah direalisasikan!");}

					}

					// delete X nya
					RaskblnbControl o = new RaskblnbControl();
					o.Unitkey = this.Unitkey;
					o.Kdtahap = this.Kdtahap;
					o.Mtgkey = this.Mtgkey;
					o.Delete("All");					
					fl = true;
					
				}else fl = false;
			}
			catch(Exception){ throw; }
			if(fl) return base.Delete(label);
			else throw new Exception ("RKA Penjabaran tidak kosong. Hapus dibatalkan!");
		}

		public IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			prop.TitlePage = "RKA - Pembiayaan";
			// Position "11" titles the list as receipts, and any other value as expenditures.
			if(Position == "11"){
				prop.TitleList = "Penerimaan Pembiayaan";
			}else{
				prop.TitleList = "Pengeluaran Pembiayaan";
			}
			prop.TitleFilter = "Unit Organisasi";

			
			
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";
			
			prop.FindFields = new string[] { "Kode", "Uraian" };
			prop.PrimaryKeys = new string[] { "Kdtahap",  "Mtgkey", "Unitkey"};
			prop.ReadOnlyFields = new string[] { "Kdtahap", "Mtgkey", "Unitkey","Kdper", "Nmper", "Nilailalu", "Idxkode", "Position"};
			
			prop.WidthForm = "80%";
			prop.ModePageReport = true;
			// Units other than the one from PemdaControl.GetSKPKD get ModeGrid and ModePage 0. For
			// that unit the result is 0/22 when IsAPBDSK or IsSah holds, or when "kncrka" is not
			// "T" and session KDTAHAP is 2 or 4. Otherwise it is 6/21.
			DaftunitControl skpkd = PemdaControl.GetSKPKD(GetAdapter());
			if(skpkd.Unitkey == this.Unitkey){
				if(WebsetControl.GetValset(this.GetAdapter(),"kncrka").Equals("T")){
					prop.ModeGrid = (TahapsahControl.IsAPBDSK(this.GetAdapter()) || RkasahControl.IsSah(this.Unitkey,this.GetAdapter()))? 0:6;
					prop.ModePage = (TahapsahControl.IsAPBDSK(this.GetAdapter()) ||RkasahControl.IsSah(this.Unitkey,this.GetAdapter()))? 22:21;
				}else if(this.GetAdapter().Session["KDTAHAP"].Equals("2") || this.GetAdapter().Session["KDTAHAP"].Equals("4")){
					prop.ModeGrid = 0;
					prop.ModePage = 22;
				}else{
					prop.ModeGrid = (TahapsahControl.IsAPBDSK(this.GetAdapter()) || RkasahControl.IsSah(this.Unitkey,this.GetAdapter()))? 0:6;
					prop.ModePage = (TahapsahControl.IsAPBDSK(this.GetAdapter()) ||RkasahControl.IsSah(this.Unitkey,this.GetAdapter()))? 22:21;
				}
			}else{
				prop.ModeGrid = 0;
				prop.ModePage = 0;
			}
						
			string tahap = TahapControl.GetTahapan(this.GetAdapter()).Trim();
			// Stages 3 and 4 add the previous-amount column in GetColumns, which moves the
			// validated column from index 3 to 4.
			prop.ValidatedCol = tahap=="3"||tahap=="4"?4:3;//tambah satu kolom
			prop.Footers = new int[]{0,2,1,1};
			// "treerek" set to "Y" gives Opsi "H" and entry style 4, otherwise Opsi "D" and style
			// 2. Building the properties therefore also sets Opsi.
			if (WebsetControl.GetValset(this.GetAdapter(), "treerek").Equals("Y")) 
			{
				this.Opsi = "H";
				prop.EntryStyle = 4;
			}
			else
			{
				this.Opsi = "D";
				prop.EntryStyle = 2;
			}

            

			return prop;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection cols = new DataControlFieldCollection();
			
				cols.Add(Fields.GetLinkBoundField("Kdper=Kode"));
				cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			
				// The previous-amount column appears only when session KDTAHAP is 3 or 4, the
				// stages for which View fills Nilailalu.
				if(this.GetAdapter().Session["KDTAHAP"].Equals("3") || this.GetAdapter().Session["KDTAHAP"].Equals("4"))
			cols.Add(Fields.GetTextBoundField("Nilailalu=Jumlah Sebelumnya", typeof(decimal),15));
				cols.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal),15));
			return cols;

		}

		public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
		{
			HashTableofParameterRow hash = new HashTableofParameterRow();
			hash.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true), 1);
			return hash;

		}

		public void FilterClick(Object sender) 
		{ 
			// Reff becomes 3 only when the clicked button's CommandArgument contains "Kdunit".
			if(((ImageButton)sender).CommandArgument.Contains("Kdunit")){ this.Reff = 3; }
		}

		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
		{
			HashTableofParameterRow hash = new HashTableofParameterRow();
			// Entry rows for Kdtahap, Mtgkey, Nilai and Unitkey, at positions 1 to 4.
			hash.Add(new ParameterRowTextBox( page, this, "Kdtahap", true, 0 ), 1);
			hash.Add(new ParameterRowTextBox( page, this, "Mtgkey", true, 0 ), 2);
			hash.Add(new ParameterRowTextBox( page, this, "Nilai", true, 0 ), 3);
			hash.Add(new ParameterRowTextBox( page, this, "Unitkey", true, 0 ), 4);

			return hash;
		}

		public Exception ValidateTotal( System.Web.HttpContext page, int n )
		{
			if (n == -1) return null;
			Exception e1 = null;

			return e1;
		}

		#region cel - add configuration for interfaces 
		/// <summary>
		/// Looks up a hint by this control, the given id and the request's id parameter.
		/// </summary>
		public string GetHint (string id) { return Hints.GetHint(this, id, GetAdapter().Request["id"]);}
		#endregion 
		// ### CEL - CUSTOMIZATION END ###
	}
}
