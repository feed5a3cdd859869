/*
 * Business object for TBPDETT transfer lines under a TbpControl parent. SetFilterKey copies the
 * parent's keys, status and validation date. Insert derives Keybend from the parameter key. Update
 * saves, validates and, on failure, writes the earlier Nilai back before throwing. Delete first
 * removes TbpdettkegControl detail rows. GetProperties and GetColumns change titles and grid
 * behaviour by the request's page id and Tglvalid. ValidateTotal asks one of two stored procedures
 * for the remaining balance.
 */
namespace Talteno.Valid49.BO
{
	using System;
	using System.Web;
	using System.Collections;
	using System.Web.UI.WebControls;

	using CoreNET.Common.Base;
	using CoreNET.Common.UI;

	using Talteno.Valid49.Util;

	/// <summary>
	/// <p>
	/// 	Table name	: TBPDETT
	/// </p>
	/// </summary>
	[System.Serializable]
	public class TbpdettControl : BaseDataControlUIEntry
	{

		private string _Jab_bend;
		private string _Jns_bend;
		private string _Keybend;
		private string _Keybendparent;
		private string _Nip;
		private string _Nama;
		private string _Rekbend;
		private decimal _Saldobend;
		private string _Unitkey;
		private string _Kdunit;
		private string _Nmunit;
		private string _Kdpers;
		private string _Nmjetra;
		private string _Nojetra;
		private int _Idxkode;
		private string _Kdstatus;
		private string _Notbp;
		private string _Penyetor;
		/// <summary>
		/// Tgltbp defaults to today; Tglvalid stays DateTime.MinValue until SetFilterKey copies it
		/// from the parent.
		/// </summary>
		private DateTime _Tgltbp = DateTime.Today;
		private DateTime _Tglvalid = new DateTime();
		private string _Uraitbp;
		private decimal _Nilai;
		private string _Mtgkey;
		private string _Kdper;
		private string _Nmper;
		private bool _Exist;
		private string _Kdkegunit;
		private string _Nukeg;
		private string _Nmkegunit;
		private string _Kdtahap;

		public string Jab_bend
		{
			get { return _Jab_bend; }
			set { _Jab_bend = value; }
		}
	
		public string Jns_bend
		{
			get { return _Jns_bend; }
			set { _Jns_bend = value; }
		}
	
		public string Keybend
		{
			get { return _Keybend; }
			set { _Keybend = value; }
		}
	
		public string Keybendparent
		{
			get { return _Keybendparent; }
			set { _Keybendparent = value; }
		}
	
		public string Nip
		{
			get { return _Nip; }
			set { _Nip = value; }
		}
	
		public string Nama
		{
			get { return _Nama; }
			set { _Nama = value; }
		}
	
		public string Rekbend
		{
			get { return _Rekbend; }
			set { _Rekbend = value; }
		}
	
		public decimal Saldobend
		{
			get { return _Saldobend; }
			set { _Saldobend = value; }
		}
	
		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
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
	
		public string Kdpers
		{
			get { return _Kdpers; }
			set { _Kdpers = value; }
		}
	
		public string Nmjetra
		{
			get { return _Nmjetra; }
			set { _Nmjetra = value; }
		}
	
		public string Nojetra
		{
			get { return _Nojetra; }
			set { _Nojetra = value; }
		}
	
		public int Idxkode
		{
			get { return _Idxkode; }
			set { _Idxkode = value; }
		}
	
		public string Kdstatus
		{
			get { return _Kdstatus; }
			set { _Kdstatus = value; }
		}
	
		public string Notbp
		{
			get { return _Notbp; }
			set { _Notbp = value; }
		}
	
		public string Penyetor
		{
			get { return _Penyetor; }
			set { _Penyetor = value; }
		}
	
		public DateTime Tgltbp
		{
			get { return _Tgltbp; }
			set { _Tgltbp = value; }
		}
	
		public DateTime Tglvalid
		{
			get { return _Tglvalid; }
			set { _Tglvalid = value; }
		}
	
		public string Uraitbp
		{
			get { return _Uraitbp; }
			set { _Uraitbp = value; }
		}
	
		public decimal Nilai
		{
			get { return _Nilai; }
			set { _Nilai = value; }
		}
	
		public string Mtgkey
		{
			get { return _Mtgkey; }
			set { _Mtgkey = value; }
		}

		public string Kdper
		{
			get { return _Kdper; }
			set { _Kdper = value; }
		}
	
		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value; }
		}

		public bool Exist
		{
			get { return _Exist; }
			set { _Exist = value; }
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
	
		public string Nmkegunit
		{
			get { return _Nmkegunit; }
			set { _Nmkegunit = value; }
		}
	
		public string Kdtahap
		{
			get { return _Kdtahap; }
			set { _Kdtahap = value; }
		}

		/// <summary>
		/// Hides the base View; after each call Exist tells whether any row came back, so an empty
		/// list sets it to false.
		/// </summary>
		public IList View(string label)
		{
			IList result = base.View(label);

			this.Exist = result.Count > 0;

			return result;
		}


		public new void Insert(string label)
		{
			// Keybend is the first non-empty '-'-separated part of the key, trimmed; e.g. "B01 -
			// 31" gives "B01". A key with no non-empty part makes primaryKey[0] throw.
			string[] primaryKey = base.Parameter.Key.Split(new Char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
			Keybend = primaryKey[0].Trim();

			base.Insert(label);
		}

		public new int Update(string label)
		{
			// The row is written first and checked afterwards; super users skip both checks, and
			// nothing is checked when no row was affected.
			int target = base.Update(label);

			// Exclude Super User 
			if(this.AllowSuperUser)
				return target;


			if (target > 0)
			{
				Exception ex = this.ValidateValue((this.GetAdapter()));				
				if(ex != null)
				{
					// Rollback 
					TbpdettControl cek = (TbpdettControl) this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];			
					// On failure the Nilai held by the session's current object is written back
					// with a second base.Update, and then the exception is thrown.
					this.Nilai = cek.Nilai;
					target = base.Update(label);

					throw(ex);
				}


				// Runs only if ValidateValue passed, with the same write-back-then-throw sequence.
				ex = this.ValidateTotal((this.GetAdapter()), 1);				
				if(ex != null)
				{
					// Rollback 
					TbpdettControl cek = (TbpdettControl) this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];	
					this.Nilai = cek.Nilai;
					target = base.Update(label);

					throw(ex);
				}
			}

			return target;
		}

		public new int Delete(string label)
		{
			// TbpdettkegControl rows with the same Unitkey, Notbp, Keybend and Nojetra go first,
			// and any error there is swallowed so base.Delete still runs. The cast makes the call
			// bind to the Delete seen on BaseDataControlUI, not one hidden with new on the child
			// type.
			try
			{
				// Delete rincian
				TbpdettkegControl bo = new TbpdettkegControl();
				bo.Unitkey = this.Unitkey;
				bo.Notbp = this.Notbp;
				bo.Keybend = this.Keybend;
				bo.Nojetra = this.Nojetra;
				((BaseDataControlUI) bo).Delete("All");

			}
			catch {}

			int target = base.Delete(label);

			return target;

		}


		public new IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();

			prop.TitlePage = "Pelimpahan Uang";
			// The request's id picks the titles: LIMPAHUP and LIMPAHUPT use TitleList "Penerima",
			// any other id "Penyetor". long.Parse throws when id is missing or not numeric.
			if(long.Parse(GetAdapter().Request["id"])==PageId.LIMPAHUP)
			{
				prop.TitlePage = "Pelimpahan Uang BP ke BP";
				prop.TitleList = "Penerima";			
			}
			else if(long.Parse(GetAdapter().Request["id"])==PageId.LIMPAHUPT)
			{
				prop.TitlePage = "Pelimpahan Uang BP ke BPP";
				prop.TitleList = "Penerima";					
			}
			else
			{
				prop.TitlePage = "Pengembalian Pelimpahan Uang BPP ke BP";
				prop.TitleList = "Penyetor";					
			}
			prop.TitleFilter = "Transfer";

			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";
			prop.FindFields = new string[]{"Nama", "Nomor Rekening", "Jabatan"};
			prop.PrimaryKeys = new string[]{"Keybend", "Nojetra", "Unitkey", "Notbp"};
			prop.ReadOnlyFields = new string[]{"Keybend", "Keybendparent", "Nojetra", "Unitkey", "Kdunit", "Notbp", "Mtgkey", "Rekbend", "Jab_bend", "Nama", "Kdstatus"};
			prop.WidthForm = "80%";

			// When IsSah accepts Tglvalid, the full grid and the page mode without delete/entry
			// are used; otherwise the compact grid with delete and entry.
			prop.ModeGrid = Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ?  ViewListProperties.GRID_ALL : 
				ViewListProperties.GRID_COMPACT;
			prop.ModePage = Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ?  
				ViewListProperties.PAGE_100_100 : 
				ViewListProperties.PAGE_DELETE_ENTRY_100_100;
			prop.Footers = new int[]{0, 2, 1};

			prop.EntryStyle = IProperties.ENTRY_STYLE_POPUP;

			return prop;
		}



		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection columns = new DataControlFieldCollection();
			
			// On LIMPAHUP pages Nama is plain text; elsewhere it is a link only when the
			// "limpahkeg" setting is "Y".
			if(long.Parse(GetAdapter().Request["id"])==PageId.LIMPAHUP)
			{
				columns.Add(Fields.GetTextBoundField("Nama=Nama", typeof(String), 30)); 
			}
			else
			{
				if(WebsetControl.GetValset(GetAdapter(), "limpahkeg").Equals("Y"))
				{
					columns.Add(Fields.GetLinkBoundField("Nama=Nama", typeof(String), 30)); 
				}else{
					columns.Add(Fields.GetTextBoundField("Nama=Nama", typeof(String), 30)); 					
				}
			}
			columns.Add(Fields.GetTextBoundField("Rekbend=Nomor Rekening", typeof(String), 15)); 
			columns.Add(Fields.GetTextBoundField("Nilai", typeof(decimal))); 

			return columns;
		}


		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow columns = new HashTableofParameterRow();
			columns.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));

			return columns;
		}


		public new void SetFilterKey(BaseBO bo)
		{
			// The parent must be a TbpControl, since the casts below throw for any other type.
			// Kdstatus is trimmed so the exact string comparisons in SetPrimaryKey and
			// ValidateTotal match padded codes.
			base.SetFilterKey(bo);

			this.Kdtahap		= (string) bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);		
			this.Unitkey		= (string) bo.GetType().GetProperty("Unitkey").GetValue(bo, null);		
			this.Kdunit			= (string) bo.GetType().GetProperty("Kdunit").GetValue(bo, null);		
			this.Kdstatus		= ((string) bo.GetType().GetProperty("Kdstatus").GetValue(bo, null)).Trim();
			this.Keybendparent	= ((TbpControl) bo).Keybend;
			this.Notbp			= ((TbpControl) bo).Notbp;
			this.Tglvalid		= ((TbpControl) bo).Tglvalid;
		}


		public void LoadData()
		{
		}


		/// <summary>
		/// Nojetra becomes "31" for Kdstatus 37, 38, 39, 54, 55 or 56 and "32" for any other value,
		/// including null; e.g. "51" gives "32".
		/// </summary>
		public void SetPrimaryKey()
		{
			if(Kdstatus == "37" || Kdstatus == "38" || Kdstatus == "39" || Kdstatus == "54" || Kdstatus == "55" || Kdstatus == "56")
			{
				this.Nojetra="31";
			}else{
				this.Nojetra="32";
			}
		}


		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow columns = new HashTableofParameterRow();

			columns.Add(ParameterRowValid49.GetRowLookupTbp(page, this, false));
			columns.Add(ParameterRowValid49.GetRowLookupNobbantu(page, this, false));

			columns.Add(new ParameterRowMemo(page, this, "Uraian", true, 0), 3);

			return columns;
		}

		/// <summary>
		/// Allow to add entry if this control is an entry
		/// </summary>
		/// <returns></returns>
		public bool AllowChildren()
		{
			return true;
		}


		/// <summary>
		/// Passes n = 1, so the n argument never skips the check.
		/// </summary>
		public Exception ValidateTotal(HttpContext page)
		{
			return ValidateTotal(page, 1);
		}


		public Exception ValidateTotal(HttpContext page, int n)
		{
			if (n == 0) return null;

			// Exclude Super User 
			if(this.AllowSuperUser)
				return null;

			Exception ex = null;

			// A separate object carries Unitkey, the parent Keybend, Notbp and a fresh
			// BaseParameter as the procedure input.
			TbpdettControl bo = new TbpdettControl();
			// Limpahup 
			if(Kdstatus == "37" || Kdstatus == "38" || Kdstatus == "39" || 
				Kdstatus == "51" || Kdstatus == "52" || Kdstatus == "53" ||
				Kdstatus == "54" || Kdstatus == "55" || Kdstatus == "56")
			{
				bo.Unitkey = this.Unitkey;
				bo.Keybend = this.Keybendparent;
				bo.Notbp = this.Notbp;
				bo.Parameter = new BaseParameter();
			}else{
				// Limpahupt 
				bo.Unitkey = this.Unitkey;
				bo.Keybend = this.Keybendparent;
				bo.Notbp = this.Notbp;
				bo.Parameter = new BaseParameter();
			}

			IList list = null;
			string Caption = "";
			// Kdstatus 37, 39, 51, 53, 54 and 56 use ValidateLIMPAHUP with caption "Bank"; every
			// other code, such as 38, 52 or 55, uses ValidateLIMPAHUPT with "Tunai".
			if(Kdstatus == "37" || Kdstatus == "39" ||
				Kdstatus == "51" || Kdstatus == "53" ||
				Kdstatus == "54" || Kdstatus == "56")
			{
				list = bo.ExecSP("ValidateLIMPAHUP");
				Caption = "Bank";
			}else{
				list = bo.ExecSP("ValidateLIMPAHUPT");
				Caption = "Tunai";
			}

			// The procedure must return at least one row whose first three columns are boxed
			// decimals; only the third, Sisa, decides the result.
			object[] o = (object[]) list[0];
			decimal Limpahupt = (decimal) o[0]; 
			decimal Kasbp = (decimal) o[1]; 
			decimal Sisa = (decimal) o[2]; 

			decimal Total = this.Nilai;

			// A negative Sisa yields an error quoting this line's Nilai and Sisa with "#,##0.00"
			// under the current culture, e.g. 1500000 as 1,500,000.00 where comma grouping
			// applies.
			if (Sisa < 0)
			{
				ex = new Exception("Total Nilai Penarikan (" + Total.ToString("#,##0.00") + ") melebihi sisa saldo kas " + Caption + " yang bisa dilimpahkan (" + Sisa.ToString("#,##0.00") + ")!");
			}


			return ex;
		}


	}
}
