/*
 * Supplies the filter form for a RaskrControl list: three lookups for unit, work unit and activity
 * tree, each refreshing the page on change. When the unit filter's button is clicked, it clears
 * the dependent program and activity fields, while GetProperties passes the base settings through
 * unchanged.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using System.Web;


namespace Talteno.Valid49.BO
{
    [Serializable]
	public class RaskrukControl : RaskrControl
	{
		public RaskrukControl()
		{
			XMLName="Raskr";
		}

		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow htpr	= new HashTableofParameterRow();
            htpr.Add(((ParameterRow)ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false)).SetAllowRefresh(true));
			htpr.Add(((ParameterRow)ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false)).SetAllowRefresh(true));
			htpr.Add(((ParameterRow)ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false)).SetAllowRefresh(true));
			return htpr;
		}

		public IProperties GetProperties()
		{
			ViewListProperties vlp	= (ViewListProperties)base.GetProperties();
			return vlp;
		}

		public void FilterClick(object sender)
		{
			// A command argument containing "Kdunitskpd" marks the unit lookup; changing it
			// empties the program and activity selections so they cannot refer to another unit.
			if(((ImageButton)sender).CommandArgument.Contains("Kdunitskpd"))
			{
                Idprgrm = "";
                Nuprgrm = "";
                Nmprgrm = "";
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
			}
		}
	}
}
