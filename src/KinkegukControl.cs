/*
 * Reuses the activity performance control under the XML name "Kinkeg", with its own filter rows: a
 * unit lookup, a work-unit lookup and the activity tree, for any request id. Because the class
 * re-declares IDataControlUIEntry, calls made through that interface reach these GetFilters and
 * GetProperties, and GetProperties hands back the parent's settings unchanged.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class KinkegukControl : KinkegControl, IDataControlUIEntry
	{
		public KinkegukControl():base()
		{
			this.XMLName="Kinkeg";
		}

		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow list=new HashTableofParameterRow();
			list.Add(ParameterRowValid49.GetRowLookupUnitkeyUk(page,this,false).SetAllowRefresh(true));
			list.Add(ParameterRowValid49.GetRowLookupUnitKerjaRask(page,this,false).SetAllowRefresh(true));
			list.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page,this,false).SetAllowRefresh(true));
			return list;
		}

		public IProperties GetProperties() {
			ViewListProperties properties =(ViewListProperties)base.GetProperties();
			return properties;
		}
	}
}
