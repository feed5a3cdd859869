/*
 * Stores Bkubank records through the base class under the XML name set in the constructor. After
 * each insert or update, it writes Tglbkuskpd to the matching BkbankControl entry, keyed by
 * Unitkey and Nobukti, through its Tglvalid statement.
 */
using System;
using System.Collections;


using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for BkubankControl.
	/// </summary>
	[Serializable]
	public class BkubankControl:BkupengeluaranControl , IDataControlUIEntry 
	{
		
		public BkubankControl()
		{
			XMLName="Bkubank";
		}

		public new IList View(String label )
		{
			return base.View(label );			
		}

		public new BaseBO Load(String label)
		{
			return base.Load(label);            
		}

		public new void Insert(string label)
		{
			base.Insert(XMLName, label);			
			BkbankControl bkubank=new BkbankControl();
			bkubank.Unitkey=this.Unitkey;
			bkubank.Nobuku=this.Nobukti;
			bkubank.Tglvalid=this.Tglbkuskpd;
		    bkubank.Update("Tglvalid");
		}

		public new int Update(string label)
		{
			int ret=base.Update(XMLName, label); 
			BkbankControl bkubank=new BkbankControl();
			bkubank.Unitkey=this.Unitkey;
			bkubank.Nobuku=this.Nobukti;
			bkubank.Tglvalid=this.Tglbkuskpd;
		    bkubank.Update("Tglvalid");
			return ret;
		}

		/// <summary>
		/// After deleting, it updates the same bank entry through its Draft statement instead, and
		/// returns the delete's row count once that update finishes.
		/// </summary>
		public new int Delete(string label)
		{
			int ret=base.Delete(XMLName, label);
			BkbankControl bkubank=new BkbankControl();
			bkubank.Unitkey=this.Unitkey;
			bkubank.Nobuku=this.Nobukti;
			bkubank.Update("Draft");
			return ret;
		}
		
 
	}
}
