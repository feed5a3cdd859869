/*
 * Links tax book records to an SPM. Each row pairs Unitkey and Nobkpajak under the Nospm that
 * SetFilterKey copies from the parent. Insert takes the tax book number from the parameter key,
 * and every save and every delete ends by running TransferBKPajakkeSPM.
 */
namespace Talteno.Valid49.BO 
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	using CoreNET;
	
	[Serializable]
	public class BkpajakspmControl : BaseDataControlUI
	{
		#region Constructors
		public BkpajakspmControl()
		{
		}
		#endregion
		
		#region Properties DataControl
		private System.String _Unitkey;
		
		public System.String Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}
		
		private System.String _Nobkpajak;
		
		public System.String Nobkpajak
		{
			get { return _Nobkpajak; }
			set { _Nobkpajak = value; }
		}
		
		private System.String _Nospm;
		
		public System.String Nospm
		{
			get { return _Nospm; }
			set { _Nospm = value; }
		}
		
		private System.String _Uraian;
		
		public System.String Uraian
		{
			get { return _Uraian; }
			set { _Uraian = value; }
		}
		#endregion
		
	
		
		#region Implements (IDataControl)
		public override void Insert(string label)
		{
			// Nobkpajak is overwritten with the parameter key before inserting, so any value
			// entered on the form is replaced.
			Nobkpajak = base.Parameter.Key;
			base.Insert(label);
		}
		/// <summary>
		/// Saving and deleting both end with the same TransferBKPajakkeSPM call through ExecSP on
		/// this control.
		/// </summary>
		public override void AfterSave()
		{
			base.ExecSP("TransferBKPajakkeSPM");
		}
		public override void AfterDelete()
		{
			base.ExecSP("TransferBKPajakkeSPM");
		}
		#endregion
		
		
		#region Implements (IDataControlUI)
		
		public override void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			// Reads Unitkey and Nospm by reflection. A parent without either string property
			// throws here, and nothing here catches it.
			Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo,null);
			Nospm = (string)bo.GetType().GetProperty("Nospm").GetValue(bo,null);
		}

	
		public override DataControlFieldCollection GetColumns()
		{	
			DataControlFieldCollection cols = new DataControlFieldCollection();
			cols.Add(Fields.GetLinkBoundField("Nobkpajak=Nomor", typeof(string), 20));
			cols.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
			return cols;
		}

		public override IProperties GetProperties() 
		{
			ViewListProperties vlp  = (ViewListProperties) base.GetProperties();
			vlp.TitleList				= "Rincian SPM GU";
			vlp.StatementLabelForDeleteList = "";
			vlp.StatementLabelForLoadList = "PK";
			vlp.StatementLabelForSaveList = "";
			vlp.StatementLabelForViewList = "All";
			// Unitkey and Nobkpajak identify a row. Nospm stays read-only because it comes from
			// the parent.
			vlp.PrimaryKeys				= new string[]{"Unitkey", "Nobkpajak"};	 
			vlp.ReadOnlyFields			= new string[] {"Unitkey", "Nospm"};
			vlp.FindFields				= new string[] {"Nomor","Uraian"};
			vlp.TitleLinks				= new string[] {"Rincian Kegiatan","Pajak"};
			vlp.ModeGrid 				= 2;
			vlp.ModePage 				= 23;
			vlp.EntryStyle 				= 2;
						
			return vlp;
		}

		#endregion
	}

}
