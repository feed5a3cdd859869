/*
 * Narrows the tax book to collected tax: SetPageKey fixes Kdstatus "35", View always uses the
 * "Pungut" statement, and the entry form adds a BPK lookup. Picking a BPK loads its kegiatan into
 * Kdkegunit. Insert writes the record and then runs a second statement, chosen by whether Nobpk is
 * empty.
 */
namespace Talteno.Valid49.BO 
{
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    using CoreNET.Common.Base;
	using CoreNET.Common.UI;
	using CoreNET;
	
	using Talteno.Valid49.Util;
	
	[Serializable]
	public class Bkpajak35Control : BkpajakControl
	{
		#region Constructors
		public Bkpajak35Control()
		{
			XMLName = "Bkpajak";
		}
		#endregion
		#region Implements (IDataControl)
		public override IList View(string label)
		{
			return base.View("Pungut");
		}
		/// <summary>
		/// Replaces the base handler without calling it, so a Unitkey click here does not clear
		/// Keybend, Nip and Nama. The sender must be an ImageButton. When its argument names Nobpk,
		/// Kdkegunit is taken from the BpkdetrControl loaded with the "Keg" statement.
		/// </summary>
		public override void FilterClick(object sender)
		{
			if (((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Nobpk"))
			{
				try
				{
					BpkdetrControl bpkdetr = new BpkdetrControl();
					bpkdetr.Unitkey = Unitkey.Trim();
					bpkdetr.Nobpk = Nobpk.Trim();
					bpkdetr = (BpkdetrControl) bpkdetr.Load("Keg");
					Kdkegunit = bpkdetr.Kdkegunit.Trim();
				}
				catch (Exception e)
				{
					// A null Unitkey or Nobpk, a failed load and a null load result all end here,
					// leaving Kdkegunit empty.
					Kdkegunit = "";
				}
				
			}
		}
		public override DataControlFieldCollection GetColumns()
		{	
			DataControlFieldCollection cols = new DataControlFieldCollection();
			cols.Add(Fields.GetLinkBoundField("Nobkpajak=Nomor", typeof(string), 20));
			cols.Add(Fields.GetTextBoundField("Tglbkpajak=Tanggal Pajak", typeof(DateTime), 12));
			cols.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Buku SPJ", typeof(DateTime), 12));
			cols.Add(Fields.GetTextBoundField("Nobpk = No. BPK", typeof(string), 20));
			cols.Add(Fields.GetTextBoundField("Uraian", typeof(string), 30));
			return cols;
		}
		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page) 
		{
			HashTableofParameterRow result = new HashTableofParameterRow();
			result.Add(new ParameterRowTextBox(page, this , "Nobkpajak=Nomor",false,50));
			result.Add(new ParameterRowDate("Tglbkpajak=Tgl Bk Pajak",this).SetAllowRefresh(true));
			result.Add(ParameterRowValid49.GetRowLookupBpk(page, this, false).SetAllowEmpty(true));
			result.Add(new ParameterRowMemo(page, this , "Uraian",true).SetAllowEmpty(true));
			result.Add(new ParameterRowDate("Tglvalid=Tgl.Buku SPJ", this).SetValue(Tglvalid));

			return result;
		}
		#endregion
		
		#region Override Method
		public override void SetPageKey(System.Web.HttpContext page)	//Bend
		{	
			Bend = page.Request["bend"];
			Jns_bend = page.Request["bend"];
			Kdstatus = "35";
		}
		
		/// <summary>
		/// Runs the caller's statement first. It then runs "NONBPK" when Nobpk is exactly empty,
		/// and "BPK" otherwise, including when Nobpk is null.
		/// </summary>
		public override void Insert(string label)
		{
			base.Insert(label);
			if (Nobpk == "")
			{
				base.Insert("NONBPK");
			}
			else
				base.Insert("BPK");
		}
		/// <summary>
		/// Ignores the label and always deletes with the "Pajakbpk" statement.
		/// </summary>
		public override int Delete(string label)
		{
			int result = 0;
			result = base.Delete("Pajakbpk");
			return result;
		}
		#endregion		
		
		#region Implements (IDataControlUI)
		public override IProperties GetProperties() 
		{
			ViewListProperties vlp  = (ViewListProperties) base.GetProperties();
			vlp.TitlePage				= "Buku Kas Khusus - Pemungutan Pajak"; 
			vlp.TitleList				= "Pemungutan Pajak";
			vlp.TitleFilter				= "Unit Organisasi";
			// The request must carry a numeric id, or long.Parse throws. Ids 4030601 and 4130601
			// show only the tax book link, replacing the links the base sets.
			if (long.Parse(BaseAdapter.Request["id"]) == 4030601L || 
				long.Parse(BaseAdapter.Request["id"]) == 4130601L
				)
				vlp.TitleLinks	= new string[] {"Buku Pajak"};
			else
				vlp.TitleLinks	= new string[] {"Rincian BPK","Buku Pajak"};
			return vlp;
		}
		#endregion
		
	}

}
