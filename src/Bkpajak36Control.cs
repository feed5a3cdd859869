/*
 * Narrows the tax book to tax deposits: SetPageKey fixes Kdstatus "36", and View always uses the
 * "Setor" statement. The entry form has no status selector and no BPK lookup. FilterClick stays
 * the inherited one, so choosing a unit clears the treasurer fields.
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
	public class Bkpajak36Control : BkpajakControl
	{
		#region Constructors
		public Bkpajak36Control()
		{
			XMLName = "Bkpajak";
		}
		#endregion
		#region Implements (IDataControl)
		public override IList View(string label)
		{
			return base.View("Setor");
		}
		#endregion
		
		#region Override Method
		public override void SetPageKey(System.Web.HttpContext page)	//Bend
		{	
			Bend = page.Request["bend"];
			Jns_bend = page.Request["bend"];
			Kdstatus = "36";
		}
		/// <summary>
		/// Leaves out the base form's Kdstatus row, since SetPageKey has already fixed the status.
		/// </summary>
		public override HashTableofParameterRow GetEntries(System.Web.HttpContext page) 
		{
			HashTableofParameterRow result = new HashTableofParameterRow();
			result.Add(new ParameterRowTextBox(page, this , "Nobkpajak=Nomor",false,50));
			result.Add(new ParameterRowDate("Tglbkpajak=Tgl Bk Pajak",this).SetAllowRefresh(true));
			result.Add(new ParameterRowMemo(page, this , "Uraian",true).SetAllowEmpty(true));
			result.Add(new ParameterRowDate("Tglvalid=Tgl.Buku SPJ", this).SetValue(Tglvalid));
			return result;
		}
		#endregion		
		
		#region Implements (IDataControlUI)
		public override IProperties GetProperties() 
		{
			ViewListProperties vlp  = (ViewListProperties) base.GetProperties();
			vlp.TitlePage				= "Buku Kas Khusus - Penyetoran Pajak"; 
			vlp.TitleList				= "Penyetoran Pajak";
			vlp.TitleFilter				= "Unit Organisasi";
			// Ids 4030602 and 4130602 show only the tax book link. A missing or non-numeric id
			// makes long.Parse throw.
			if (long.Parse(BaseAdapter.Request["id"]) == 4030602L || 
				long.Parse(BaseAdapter.Request["id"]) == 4130602L)
				vlp.TitleLinks	= new string[] {"Buku Pajak"};
			else
				vlp.TitleLinks	= new string[] {"Rincian BPK","Buku Pajak"};			
			return vlp;
		}
		#endregion
		
	}

}
