/*
 * Business object for sub-activity rows, built on KegunitControl. Insert and Update first run two
 * pagu checks (RaskrControl, then DaskrControl) and save through the base class. They then
 * re-check with the Validate_Pagu_Subkeg stored procedure and refresh the cash plan with
 * UpdateKaskeg. Delete removes KaskegControl rows for the same Unitkey, Kdtahap and Kdkegunit
 * before the base delete. Members declared with new replace the base versions only when called
 * through a SubkegunitControl reference.
 */
using System;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using System.Web.UI.WebControls;
using System.Collections;
using System.Web;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{

	/// <summary>
	/// CLASS of Subkegunit
	/// </summary>
	[System.Serializable]
	public class SubkegunitControl : KegunitControl, IDataControlUIEntry
	{

		public SubkegunitControl()
		{
			XMLName = "Kegunit";
		}


		/// <summary>
		/// Hides the base AllowAdd and always returns true; a caller holding a KegunitControl
		/// reference still gets the base result.
		/// </summary>
		public new bool AllowAdd() 
		{
			bool Allow = true;
			return Allow;
		}

		public override int Delete(string label)
		{
			int affectedRows = 0;
			IList cek = null;

			// Only super users go through this step. A DaskrControl "Sub" view with the same keys
			// must return no rows before DeleteKegunit runs; otherwise an exception stops the
			// delete before anything is removed.
			if(AllowSuperUser)
			{
				DaskrControl bo = new DaskrControl();
				bo.Unitkey = Unitkey;
				bo.Kdtahap = Kdtahap;
				bo.Kdkegunit = Kdkegunit;

				cek = bo.View("Sub");
				if(cek.Count == 0)
				{
					this.ExecSP("DeleteKegunit");
				}
				else
				{
					throw new Exception("Kegiatan ini sudah diisi di DPA. Hapus terlebih dahulu DPA-nya!");
				}
			}

			SubkegunitControl bo2 = new SubkegunitControl();
			bo2.Unitkey = Unitkey;
			bo2.Kdtahap = Kdtahap;
			bo2.Idprgrm = Idprgrm;
			bo2.ParentNukeg = Nukeg;
			cek = bo2.View("Sub");

			// Delete KASKEG 
			KaskegControl bo1 = new KaskegControl();
			// Cash plan rows go first with label "All"; if this throws, base.Delete is never
			// reached and the row stays.
			bo1.Unitkey = Unitkey;
			bo1.Kdtahap = Kdtahap;
			bo1.Kdkegunit = Kdkegunit;
			bo1.Delete("All");

			affectedRows = base.Delete(label);

			return affectedRows;

		}

		/// <summary>
		/// A non-null Exception from either pagu check is thrown before anything is written; the
		/// DaskrControl check runs only when the RaskrControl check passes.
		/// </summary>
		public new void Insert(string label)
		{
			// Validasi Pagu RASKR 
			Exception ex = RaskrControl.ValidatePagu(this.GetAdapter(), this, this.Pagu);
			if(ex == null)
			{
				// Validasi Pagu LRA 
				ex = DaskrControl.ValidatePagu(this.GetAdapter(), this, this.Pagu);
			}
			if(ex == null)
			{
				base.Insert(label);

				// ValidateValue runs after base.Insert has executed; only when it returns null is
				// UpdateKaskeg called.
				ex = this.ValidateValue(this.GetAdapter(), 1);
				if(ex != null)
				{
					throw(ex);
				}else{
					UpdateKaskeg();
				}
			}
			else
			{
				throw(ex);
			}
		}

		public new int Update(string label)
		{
			int affectedRows = 0;

			// Validasi Pagu RASKR 
			Exception ex = RaskrControl.ValidatePagu(this.GetAdapter(), this, this.Pagu);
			if(ex == null)
			{
				// Validasi Pagu LRA 
				ex = DaskrControl.ValidatePagu(this.GetAdapter(), this, this.Pagu);
			}
			if(ex == null)
			{
				affectedRows = affectedRows + base.Update(label);

				ex = this.ValidateValue(this.GetAdapter(), 1);
				if(ex != null)
				{
					throw(ex);
				}else{
					// The cash plan is refreshed only for Kdtahap "1" or "2" and only when the
					// Updated checkbox from GetEntries is ticked, whereas Insert refreshes it
					// every time.
					if ((Kdtahap =="1" || Kdtahap =="2") && Updated)
						UpdateKaskeg();
				}
			}
			else
			{
				throw(ex);
			}
			return affectedRows;
		}


		/// <summary>
		/// Reports failure by returning an Exception; null means skipped or passed. It is skipped
		/// when n is 0, for super users, or when the "validkeg" setting is not "Y".
		/// </summary>
		public Exception ValidateValue(HttpContext page, int n)
		{
			if (n == 0) return null;

			if (this.AllowSuperUser) return null;

			// Errors while reading the setting land in the outer catch and yield null. Errors from
			// the session cast or the stored procedure are returned by the inner catch.
			try
			{
				if(WebsetControl.GetValset(page, "validkeg").Equals("Y") && !this.AllowSuperUser)
				{
					try {
						// Get Prevpagu
						KegunitControl prev = (KegunitControl) this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
						// Prevpagu is set before the procedure call: the Pagu of the session's
						// current object, or 0 when none is stored.
						this.Prevpagu=0;
						if (prev != null)
						{
							this.Prevpagu  = prev.Pagu;
						}

						//Check Validasi Pagu 
						ExecSP("Validate_Pagu_Subkeg");
					}
					catch (Exception ej)
					{
						return(ej);
					}
				}
			}
			catch (Exception)
			{
			}

			return null;
		}

		public new IList View(string label)
		{
			// The label argument is ignored; the "Sub" view is always used.
			IList list = base.View("Sub");

			return list;
		}

		public new IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();

			prop.TitleList = "Sub Kegiatan";
			prop.FindFields = new string[]{"Kode", "Uraian"};
			prop.PrimaryKeys = new string[]{"Kdtahap", "Unitkey", "Kdkegunit"};
			prop.TitleFilter = "Sub Kegiatan";
			prop.WidthForm = "80%";

			prop.ModeGrid = ViewListProperties.GRID_COMPACT        ;
			prop.ModePage = ViewListProperties.PAGE_DELETE_ENTRY_100_100     ;
			prop.PageEntry = 15;

			return prop;
		}


		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection	columns = new DataControlFieldCollection();

			columns.Add(Fields.GetTextBoundField("Nukeg=No", typeof(String)));
			columns.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(String))); 
			columns.Add(Fields.GetTextBoundField("Nmsifat=Sifat", typeof(String), 10)); 
			columns.Add(Fields.GetTextBoundField("Nama=Pimpinan", typeof(String), 10)); 

			return columns;
		}


		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow columns = new HashTableofParameterRow();

			columns.Add(new ParameterRow("Kdsifat=Sifat", ParameterRow.COMBO_DELETE ,GetList(new SifatkegControl()), "Kdsifat=Nmsifat"));

			// per Bagian
			columns.Add(ParameterRowValid49.GetRowLookupMsubkegiatan(page, this, true));
			columns.Add(new ParameterRowTextBox(page, this, "Lokasi"));
			columns.Add(new ParameterRowMemo(page, this, "Sasaran"));

			columns.Add(new ParameterRowNumeric(page, this, "Targetp=Target", 50));
			columns.Add(new ParameterRowNumeric(page, this, "Pagu", 50));
			columns.Add(new ParameterRowNumeric(page, this, "Jumlahmin1=Jumlah N-1", 50));
			columns.Add(new ParameterRowNumeric(page, this, "Jumlahpls1=Jumlah N+1", 50));

			columns.Add(new ParameterRowDate("Tglawal=Tanggal Mulai", this));
			columns.Add(new ParameterRowDate("Tglakhir=Tanggal Berakhir", this));
			columns.Add(ParameterRowValid49.GetRowLookupNipByKdunit(page, this, false).SetAllowEmpty(true));
			columns.Add(new ParameterRowMemo(page, this, "Ketkeg=Keterangan", true, 2).SetAllowEmpty(true));
			columns.Add(new ParameterRowTextBox(page, this, "Noprior=Prioritas", true, 10));
			// Supplies the Updated flag that Update tests before calling UpdateKaskeg.
			columns.Add(new ParameterRowCek("Updated=Update Renc.Angg.Kas", this));

			return columns;
		}


		/// <summary>
		/// Copies Unitkey, Idprgrm, Kdtahap and the parent's Nukeg (into ParentNukeg) by
		/// reflection. The parent needs public string properties with those names; a missing one
		/// makes GetProperty return null and the call throw.
		/// </summary>
		public new void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);

			this.Unitkey		= (string) bo.GetType().GetProperty("Unitkey").GetValue(bo, null);		
			this.Idprgrm		= (string) bo.GetType().GetProperty("Idprgrm").GetValue(bo, null);		
			this.Kdtahap		= (string) bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
			this.ParentNukeg	= (string) bo.GetType().GetProperty("Nukeg").GetValue(bo, null);
		}

	}
}
