/*
 * Edits lines keyed by Kddana under one parent row, whose keys arrive through SetFilterKey. Insert
 * takes Kddana from the parameter key. Update saves first; unless the user is a super user, it
 * then runs ValidateTotal against the Val_dpardana stored procedure and, if that check fails, puts
 * Nilai back to the copy held in session. Saves that touch a row, and every delete, finish by
 * running the "UPsbdana" statement. GetProperties switches grid and page modes according to
 * CommonMethods.IsSah on the parent's Tglvalid.
 */
using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class SppdetrdanaControl : CoreNET.Common.Base.BaseDataControlUI
	{
		private DateTime _Tglvalid;

		private string _Kdkegunit;

		private string _Kddana;

		private string _Nmdana;

		private string _Mtgkey;

		private string _Nospp;

		private string _Unitkey;

		private string _Kdtahap;

		private decimal _Nilai;

		public DateTime Tglvalid
		{
			get
			{
				return this._Tglvalid;
			}
			set
			{
				this._Tglvalid = value;
			}
		}

		public string Kdkegunit
		{
			get
			{
				return this._Kdkegunit;
			}
			set
			{
				this._Kdkegunit = value;
			}
		}

		public string Kddana
		{
			get
			{
				return this._Kddana;
			}
			set
			{
				this._Kddana = value;
			}
		}

		public string Nmdana
		{
			get
			{
				return this._Nmdana;
			}
			set
			{
				this._Nmdana = value;
			}
		}

		public string Mtgkey
		{
			get
			{
				return this._Mtgkey;
			}
			set
			{
				this._Mtgkey = value;
			}
		}

		public string Nospp
		{
			get
			{
				return this._Nospp;
			}
			set
			{
				this._Nospp = value;
			}
		}

		public string Unitkey
		{
			get
			{
				return this._Unitkey;
			}
			set
			{
				this._Unitkey = value;
			}
		}

		public string Kdtahap
		{
			get
			{
				return this._Kdtahap;
			}
			set
			{
				this._Kdtahap = value;
			}
		}

		public decimal Nilai
		{
			get
			{
				return this._Nilai;
			}
			set
			{
				this._Nilai = value;
			}
		}

		public new IProperties GetProperties()
		{
			ViewListProperties viewListProperties = (ViewListProperties)base.GetProperties();
			viewListProperties.TitlePage = "Rincian SPP- Sumber Dana";
			viewListProperties.TitleList = "Rincian SPM- Sumber Dana";
			viewListProperties.TitleFilter = "Pilih parameter di bawah ini ";
			viewListProperties.StatementLabelForDeleteList = "";
			viewListProperties.StatementLabelForLoadList = "PK";
			viewListProperties.StatementLabelForSaveList = "";
			viewListProperties.StatementLabelForViewList = "All";
			viewListProperties.FindFields = new string[2]
			{
				"Kode",
				"Uraian"
			};
			viewListProperties.PrimaryKeys = new string[5]
			{
				"Kddana",
				"Mtgkey",
				"Unitkey",
				"Nospp",
				"Kdkegunit"
			};
			viewListProperties.ReadOnlyFields = new string[7]
			{
				"Mtgkey",
				"Nospp",
				"Unitkey",
				"Kddana",
				"Nmdana",
				"Kdtahap",
				"Kdkegunit"
			};
			viewListProperties.WidthForm = "75%";
			viewListProperties.PageSize = 5;
			viewListProperties.EntryStyle = EntryStyle.Vertical;
			// Both modes follow CommonMethods.IsSah(Tglvalid): 0 and 22 when it is true, 6 and 21
			// when it is false. Tglvalid is copied from the parent in SetFilterKey.
			viewListProperties.ModeGrid = (Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ? 0 : 6);
			viewListProperties.ModePage = (Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ? 22 : 21);
			viewListProperties.Footers = new int[3]
			{
				0,
				2,
				1
			};
			viewListProperties.RefreshParent = true;
			return viewListProperties;
		}

		public void SetPageKey(HttpContext page)
		{
			this.Kdtahap = TahapControl.GetTahapan(page);
		}

		/// <summary>
		/// Copies five values from the parent by reflection. The parent must therefore have string
		/// properties Mtgkey, Nospp, Unitkey and Kdkegunit and a DateTime property Tglvalid;
		/// otherwise the lookup or cast fails.
		/// </summary>
		public new void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			this.Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
			this.Nospp = (string)bo.GetType().GetProperty("Nospp").GetValue(bo, null);
			this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
			this.Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
			this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection dataControlFieldCollection = new DataControlFieldCollection();
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
			dataControlFieldCollection.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
			return dataControlFieldCollection;
		}

		public new void Insert(string label)
		{
			// Kddana is the trimmed text before the first '-' in Parameter.Key; for example, "02 -
			// Other" gives "02". A key with no non-empty part yields an empty array, and array[0]
			// then throws.
			string[] array = base.Parameter.Key.Split(new char[1]
			{
				'-'
			}, StringSplitOptions.RemoveEmptyEntries);
			this.Kddana = array[0].Trim();
			base.Insert(label);
		}

		/// <summary>
		/// Returns the failure rather than throwing it. An n of -1 skips the check entirely, and
		/// Update passes 1.
		/// </summary>
		public new Exception ValidateTotal(HttpContext page, int n)
		{
			Exception result = null;
			if (n == -1)
			{
				return null;
			}
			SbdanarControl sbdanarControl = new SbdanarControl();
			sbdanarControl.Unitkey = this.Unitkey;
			sbdanarControl.Kdtahap = this.Kdtahap;
			sbdanarControl.Mtgkey = this.Mtgkey;
			sbdanarControl.Kdkegunit = this.Kdkegunit;
			sbdanarControl.Kddana = this.Kddana;
			sbdanarControl.Dok = "SPP";
			sbdanarControl.Nomorx = this.Nospp.Trim();
			// The procedure receives only keys, Dok "SPP" and the trimmed Nospp, not Nilai, so it
			// checks values already stored. Its first row is read as three decimals, and a
			// negative third value fails, with the message showing the second value against the
			// first. Example: 1500000 formats as 1,500,000.00 under a culture that uses comma
			// grouping.
			IList procedureComponents = sbdanarControl.ExecSP("Val_dpardana");
			object[] array = (object[])procedureComponents[0];
			decimal num = (decimal)array[0];
			decimal num2 = (decimal)array[1];
			decimal num3 = (decimal)array[2];
			if (num3 < 0m)
			{
				result = new Exception("Nilai Sumber Dana (" + num2.ToString("#,##0.00") + ") melebihi sisa Sumber Dana Rekening DPA (" + num.ToString("#,##0.00") + ") !");
			}
			return result;
		}

		public new int Delete(string label)
		{
			// this.Update is this class's own Update, so the "UPsbdana" run after the delete goes
			// through the same save, check and follow-up steps as an edit.
			int result = base.Delete(label);
			this.Update("UPsbdana");
			return result;
		}

		public new int Update(string label)
		{
			// The row is written before the check because ValidateTotal reads only stored values.
			// num is the affected-row count, and a count of zero skips both the check and
			// "UPsbdana".
			int num = base.Update(label);
			// Super users skip ValidateTotal but still get the "UPsbdana" run when the save
			// touched a row.
			if (base.AllowSuperUser)
			{
				if (num > 0) base.Update("UPsbdana");
				return num;
			}
			if (num > 0)
			{
				Exception ex = this.ValidateTotal(base.GetAdapter(), 1);
				if (ex != null)
				{
					// If the check fails, Nilai is restored from the SppdetrdanaControl held in
					// session under ConstantApp.SESSION_CURRENT_OBJECT and saved again before the
					// exception is thrown. The stored row therefore returns to that earlier value.
					SppdetrdanaControl sppdetrdanaControl = (SppdetrdanaControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					this.Nilai = sppdetrdanaControl.Nilai;
					num = base.Update(label);
					throw ex;
				}
				base.Update("UPsbdana");
			}
			return num;
		}
	}
}
