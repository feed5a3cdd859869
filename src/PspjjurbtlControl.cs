using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Lihat Jurnal SPJ BTL/SPJ LS
	/// </summary>
	[Serializable]
	public class PspjjurbtlControl : PspjControl, IDataControlUIEntry
	{
		public PspjjurbtlControl()
		{
			// Shares the "Pspj" query definitions with PspjControl.
			this.XMLName = "Pspj";
		}

		/// <summary>
		/// Customisasi View Jurnal SPJ/LS
		/// </summary>
		/// <param name="label">Nama query</param>
		/// <returns>Record set</returns>
		public new IList View(string label)
		{
			// Always the "Jurnalbtl" statement, whatever label or page id is passed.
			return base.View(this.XMLName, "Jurnalbtl", this); ;
		}

		/// <summary>
		/// Update SPJ/LS
		/// </summary>
		/// <param name="label">Nama Query</param>
		/// <returns>Jumlah record yang berubah</returns>
		public new int Update(string label)
		{
			string x = label;
			if (PspjControl.ModeValid(this))
			{
					// In journal mode the label becomes "Sah" after validation, with no date-order
					// checks.
					x = "Sah";
					Exception y = ValidateValue(GetAdapter());
					if (y!=null)
					{
						throw y; 
					}
			}
			// The statement comes from the "ValidPspj" query set.
			return base.Update("ValidPspj", x);
		}

		/// <summary>
		/// Customisasi tampilan grid di view jurnal SPJ/LS
		/// </summary>
		/// <returns>daftar colom</returns>
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection ret = new DataControlFieldCollection();
			ret.Add(Fields.GetLinkBoundField("Nospj=Nomor", typeof(String), 20));
			ret.Add(Fields.GetTextBoundField("Tglspj=Tanggal", typeof(DateTime), 12, HorizontalAlign.Center));
			ret.Add(Fields.GetTextBoundField("Nosah=No Pengesahaan", typeof(String), 12));
			ret.Add(Fields.GetTextBoundField("Tglsah=Tanggal Sah", typeof(DateTime), 12, HorizontalAlign.Center));
			ret.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 12, HorizontalAlign.Center));
			ret.Add(Fields.GetTextBoundField("Keterangan", typeof(String)));
			// Pages with prefix "50403" also show the cash book name and evidence type.
			if (GetAdapter().Request["id"].StartsWith("50403"))
			{
				ret.Add(Fields.GetTextBoundField("Nmbkas=Nama Buku Kas", typeof(String)));
				ret.Add(Fields.GetTextBoundField("Lblstatus=Jenis Bukti", typeof(String), 5, HorizontalAlign.Center));
			}
			return ret;
		}

	}
}
