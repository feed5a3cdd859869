/*
 * Models one account line of a BPK record and checks budget and cash limits when the line is
 * saved. Update writes the line first. It then asks stored procedures whether the account's
 * remaining DPA or SPD allowance and the record's remaining cash are still non-negative. If either
 * check fails, it writes back the value held in the session's current object and throws.
 * SetFilterKey and SetPageKey fill the keys from the parent record and the request.
 */
using System;
using System.Web;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class BpkdetrtlControl : BaseDataControlUI 
	{		
		private string _Kdpers;
		private string _Kdtahap;
		private int _Idxkode;
		private string _Nmper;
		private string _Kdper;
		private string _Nmjetra;
		private string _Uraibpk;
		private string _Penerima;
		private DateTime _Tglbpk = DateTime.Today;
		private string _Mtgkey;
		private decimal _Nilai;
		private string _Nobpk;
		private string _Nojetra;
		private string _Unitkey;
		private string _Type;
		private string _Kdstatus;
		private DateTime _Tglvalid;
		private string _Keybend;
		private string _Status;
		private string _Kdkegunit;
		private int _Partahun;

		#region Properties

		public string Kdpers
		{
			get{ return _Kdpers;}
			set{ _Kdpers = value;}
		}
		public string Kdtahap
		{
			get{ return _Kdtahap;}
			set{ _Kdtahap = value;}
		}
		public int Idxkode
		{
			get{ return _Idxkode;}
			set{ _Idxkode = value;}
		}
		public string Nmper
		{
			get{ return _Nmper;}
			set{ _Nmper = value;}
		}
		public string Kdper
		{
			get{ return _Kdper;}
			set{ _Kdper = value;}
		}
		public string Nmjetra
		{
			get{ return _Nmjetra;}
			set{ _Nmjetra = value;}
		}
		public string Uraibpk
		{
			get{ return _Uraibpk;}
			set{ _Uraibpk = value;}
		}
		public string Penerima
		{
			get{ return _Penerima;}
			set{ _Penerima = value;}
		}
		public DateTime Tglbpk
		{
			get{ return _Tglbpk;}
			set{ _Tglbpk = value;}
		}
		public string Mtgkey
		{
			get{ return _Mtgkey;}
			set{ _Mtgkey = value;}
		}
		public decimal Nilai
		{
			get{ return _Nilai;}
			set{ _Nilai = value;}
		}
		public string Nobpk
		{
			get{ return _Nobpk;}
			set{ _Nobpk = value;}
		}
		public string Nojetra
		{
			get{ return _Nojetra;}
			set{ _Nojetra = value;}
		}
		public string Unitkey
		{
			get{ return _Unitkey;}
			set{ _Unitkey = value;}
		}
		public string Type
		{
			get{ return _Type;}
			set{ _Type = value;}
		}
		public string Kdstatus
		{
			get{ return _Kdstatus;}
			set{ _Kdstatus = value;}
		}
		public DateTime Tglvalid
		{
			get{ return _Tglvalid;}
			set{ _Tglvalid = value;}
		}
		public string Keybend
		{
			get{ return _Keybend;}
			set{ _Keybend = value;}
		}
		public string Status
		{
			get{ return _Status;}
			set{ _Status = value;}
		}
		public string Kdkegunit
		{
			get{ return _Kdkegunit;}
			set{ _Kdkegunit = value;}
		}

		public int Partahun
		{
			get{ return _Partahun;}
			set{ _Partahun = value;}
		}

		#endregion
	
		public void Insert(string label)
		{
			// Uses the part of Parameter.Key before the first dash as the account key, so "5.1.2
			// -X" gives "5.1.2". A key that is empty or only dashes leaves no parts, and t[0]
			// throws.
			string[] t = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
			Mtgkey = t[0].Trim();

			base.Insert(label);
		}

		public int Update(string label)
		{
			int n = base.Update(label);

			if (AllowSuperUser)
				return n;

			// Only a write that changed rows is checked. The flag 1 turns the checks on, because 0
			// makes both validators return null, as do a superuser or a validbpk setting other
			// than "Y".
			if (n > 0)
			{
				Exception xe = ValidateValue(GetAdapter(), 1);
				if (xe != null)
				{
					// Rolls back a rejected value by taking Nilai from the session's current
					// object and saving again. The caller then gets the exception with the old
					// value stored.
					BpkdetrtlControl bpk = (BpkdetrtlControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					this.Nilai = bpk.Nilai;
					n = base.Update(label);
					throw xe;
				}

				xe = ValidateTotal(GetAdapter(), 1);
				if (xe != null)
				{
					BpkdetrtlControl bpk = (BpkdetrtlControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					this.Nilai = bpk.Nilai;
					n = base.Update(label);
					throw xe;
				}
			}

			return n;
		}

		public Exception ValidateValue(HttpContext page)
		{
			return ValidateValue(page, 0);
		}

		public Exception ValidateValue(HttpContext page, int n)
		{
			bool vb_valid = (WebsetControl.GetValset(page, "validbpk").Equals("Y"));

			if (n == 0 || AllowSuperUser == true || ! vb_valid)
				return null;

			// Tambahan
			if (this.Idxkode == 6 || this.Kdper.Substring(0, 1) == "7")
				return null;	// Semua Nilai BTL KDH Bisa Dibelanjakan

			// Reaching here means Idxkode is not 6 and Kdper does not start with "7"; a null Kdper
			// would have thrown at Substring.
			decimal n_nilai = this.Nilai;

			// A fresh control carries the lookup keys, with Kdkegunit blank, so this instance's
			// own fields stay untouched.
			BpkdetrtlControl bpk = new BpkdetrtlControl();
			bpk.Unitkey = this.Unitkey;
			bpk.Kdkegunit = "";
			bpk.Kdtahap = this.Kdtahap;
			bpk.Mtgkey = this.Mtgkey;
			bpk.Keybend = this.Keybend;

			IList oL = null;
			int n_tipe = 0;
			// A vldspddpa setting of "1" checks against the DPA allowance; any other value checks
			// against SPD. n_tipe only picks the message text.
			if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
			{
				oL = bpk.ExecSP("VALIDATE_BPK_REK_DPA");
				n_tipe = 1;	// DPA
			}
			else
			{
				oL = bpk.ExecSP("VALIDATE_BPK_REK_SPD");
				n_tipe = 2;	// SPD
			}

			// The first row holds the allowance, the realised amount and the remainder, in that
			// order. An empty result throws here and is not caught.
			object[] o = (object[])oL[0];
			decimal n_mtg = (decimal)o[0];
			decimal n_realisasi = (decimal)o[1];
			decimal n_sisa = (decimal)o[2];

			// A remainder of exactly 0 passes. A remainder of -200.00 returns an error whose inner
			// exception carries "-1".
			if (n_sisa < 0)
			{
				if (n_tipe == 1)
					return new Exception("Nilai DPA = " + n_mtg.ToString("###,##0.00") + ". Realisasi DPA = " + n_realisasi.ToString("###,##0.00") + ". Nilai rekening " + this.Kdper + " (" + n_nilai.ToString("###,##0.00") + ") melebihi sisa DPA yang belum direalisasikan (" + n_sisa.ToString("###,##0.00") + ")!", new Exception("-1"));
				else
					return new Exception("Nilai SPD = " + n_mtg.ToString("###,##0.00") + ". Realisasi SPD = " + n_realisasi.ToString("###,##0.00") + ". Nilai rekening " + this.Kdper + " (" + n_nilai.ToString("###,##0.00") + ") melebihi sisa SPD yang belum direalisasikan (" + n_sisa.ToString("###,##0.00") + ")!", new Exception("-1"));
			}
			else
				return null;
		}

		public Exception ValidateTotal(HttpContext page)
		{
			return ValidateTotal(page, 0);
		}

		public Exception ValidateTotal(HttpContext page, int n)
		{
			bool vb_valid = (WebsetControl.GetValset(page, "validbpk").Equals("Y"));

			if (n == 0 || AllowSuperUser == true || ! vb_valid)
				return null;

			Exception xe = null;

			try
			{
				BpkdetrtlControl bpk = new BpkdetrtlControl();
				bpk.Unitkey = this.Unitkey;
				bpk.Kdkegunit = "";
				bpk.Mtgkey = this.Mtgkey;
				bpk.Nobpk = this.Nobpk;
				bpk.Keybend = this.Keybend;

				IList oL = null;
				decimal n_sisa = 0;

				string s_tipe = "";
				// Status "1" checks cash in hand and "2" checks the bank balance. Any other status
				// leaves oL null, so the next line throws, and the empty catch makes the method
				// return null with no error reported.
				switch (Status)
				{
					case "1":
						oL = bpk.ExecSP("VALIDATE_BPK_TUNAI");
						s_tipe = "Kas Tunai";
						break;
					
					case "2":
						oL = bpk.ExecSP("VALIDATE_BPK_BANK");
						s_tipe = "Kas Bank";
						break;
				}

				object[] o = (object[])oL[0];
				decimal n_bpkupdlm = (decimal)o[0];
				decimal n_jmlbkas = (decimal)o[1];
				n_sisa = (decimal)o[2];

				// The message shows n_val + n_sisa as the spendable amount. For example, a total
				// of 5,000.00 with a remainder of -300.00 reports 4,700.00.
				decimal n_val = UtilityBO.GetTotal("All", bpk, "Nilai");

				if (n_sisa < 0)
					xe = new Exception("Total Nilai BPK (" + n_val.ToString("#,##0.00") + ") melebihi Total " + s_tipe + " yang bisa dibelanjakan (" + (n_val + n_sisa).ToString("#,##0.00") + ")!");
			}
			catch (Exception)
			{
			}

			return xe;
		}
		
		#region IPropertyPage Members

		public CoreNET.Common.UI.IProperties GetProperties()
		{
			// A missing or non-numeric "kode" request value throws before any properties are
			// built.
			Idxkode = int.Parse(GetAdapter().Request["kode"]);
			
			CoreNET.Common.UI.ViewListProperties x = (CoreNET.Common.UI.ViewListProperties)(base.GetProperties());
		
			x.TitlePage = "BPK - Belanja Tidak Langsung Non Gaji";
			x.TitleList = "Rincian BPK Belanja Tidak Langsung Non Gaji";
			x.TitleFilter = "";

			x.StatementLabelForDeleteList = "";
			x.StatementLabelForLoadList = "PK";
			x.StatementLabelForSaveList = "";
			x.StatementLabelForViewList = "All";

			x.FindFields = new string[] { "Kode", "Uraian" };
			x.PrimaryKeys = new string[] {"Unitkey", "Nobpk", "Kdkegunit", "Nojetra", "Mtgkey"};
			x.ReadOnlyFields = new string[]{"Unitkey", "Nobpk", "Kdper", "Nmper", "Nojetra", "Kdkegunit", "Idxkode", "Keybend", "Status", "Tglvalid"};
			x.WidthForm = "80%";

			// In draft mode, a validated line (Tglvalid set) is view-only, and an unvalidated one
			// opens for entry with an editable grid only before 2017. Outside draft mode,
			// everything is view-only.
			if (BpkControl.ModeDraft(this))
			{
				BpkControl bpk = new BpkControl();

				if (this.Tglvalid != default(DateTime))
				{
					x.ModePage = PageMode.VIEW;
					x.ModeGrid = GridMode.VIEW;

				}
				else
				{
					x.ModePage = PageMode.ENTRY;
					if (Partahun < 2017)
						x.ModeGrid = GridMode.EDIT;
					else
						x.ModeGrid = GridMode.VIEW;
				}
			}
			else
			{
				x.ModePage = PageMode.VIEW;
				x.ModeGrid = GridMode.VIEW;
			}

			x.Footers = new int[] { 0, 2, 1 };		// Halaman Input

			x.EntryStyle = 2;

			return x;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection oL = new DataControlFieldCollection();

			// From 2017 the account code becomes a link column, matching the view-only grid that
			// GetProperties sets for those years.
			if (Partahun < 2017)
				oL.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
			else
				oL.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));			
			oL.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			oL.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
			
			return oL;
		}

		#endregion
		
		public void SetPageKey(HttpContext page)
		{
			// This parse sits outside the try, so a non-numeric cur_thang setting throws to the
			// caller.
			this.Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));

			// The three assignments stop at the first failure and the error is dropped; for
			// example, a missing "kode" leaves Nojetra unset.
			try
			{
				this.Kdtahap = TahapControl.GetTahapan(page);
				this.Idxkode = int.Parse(page.Request["kode"]);
				this.Nojetra = "21";	// jenis pemindahbukuan
			}
			catch (Exception)
			{}
		}

		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
	
			// Copies the keys from the parent record by reflection, so bo must expose these string
			// properties. The casts below also require bo to be a BpkControl.
			this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
			this.Nobpk = (string)bo.GetType().GetProperty("Nobpk").GetValue(bo, null);
			this.Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
			this.Status = (string)bo.GetType().GetProperty("Status").GetValue(bo, null);
			this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
			this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
			
			this.Tglvalid = ((BpkControl)bo).Tglvalid;
			this.Idxkode = ((BpkControl)bo).Idxkode;
			this.Keybend = ((BpkControl)bo).Keybend;
		}

		public void SetParamKey(IDataControl bo)
		{
			try
			{
				// If setting Unitkey fails, Kdtahap is skipped and nothing is reported.
				bo.GetType().GetProperty("Unitkey").SetValue(bo, this.Unitkey, null);
				bo.GetType().GetProperty("Kdtahap").SetValue(bo, this.Kdtahap, null);
			}
			catch (Exception)
			{}
		}
	}
}
