/*
 * Defines a worksheet list of account code, name and amount. It is set up only through list
 * properties and column bindings, with no entry form and no save logic of its own.
 */
using System;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class WorksheetControl : BaseDataControlUI
	{

		private string _Kdper;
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

		private string _Nmper;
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

		private decimal _Nilai;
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

		/// <summary>
		/// No grid commands are offered and Kdper and Nmper are read-only. The list is fetched with
		/// the "All" statement label and single rows with "PK".
		/// </summary>
		public override IProperties GetProperties()
		{
			ViewListProperties lp = (ViewListProperties)base.GetProperties();
			lp.TitlePage = "Kertas Kerja";
			lp.TitleList = "Kertas Kerja";
			lp.TitleFilter = "";

			lp.StatementLabelForDeleteList = "";
			lp.StatementLabelForLoadList = "PK";
			lp.StatementLabelForSaveList = "";
			lp.StatementLabelForViewList = "All";
			lp.FindFields = new string[] { 
                "Kode"
                ,"Uraian"
            };

			lp.ReadOnlyFields = new string[] { 
			    "Kdper"
                ,"Nmper"
            };

			lp.WidthForm = "80%";
			lp.ModePage = 22;
            lp.ModeGrid = CoreNET.Common.UI.Mode.Grid.COMMAND_NONE;
			lp.Footers = new int[] { 0, 2, 1 };

			return lp;
		
		}
		/// <summary>
		/// Binds Kdper, Nmper and Nilai to the headers Kode, Uraian and Jumlah. The code and amount
		/// columns pass 15 as the third argument, and the name column passes none.
		/// </summary>
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection tbfs = new DataControlFieldCollection();
			tbfs.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
			tbfs.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
			tbfs.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
			return tbfs;
		}
	}
}
