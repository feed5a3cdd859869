/*
 * Page-configuration subclasses of MatangControl, Matang2Control and MatangppkdControl. Each one
 * takes its base class's ViewListProperties and overrides the titles; some also set grid and page
 * modes, tab links or ForceEdit. Two classes set the base XMLName to Matangd in their constructor.
 * The same two classes replace View so that every call runs one fixed statement label, whatever
 * label is passed in.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public class MatangdControl : MatangControl, IDataControlTreeView, IDataControlUIEntry
	{
		#region IDataControlUIEntry Members

		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Rekening Pendapatan";
			properties.TitleList = "Rekening Pendapatan";
			properties.TitleFilter = "";
			// The grid and page modes and the two tab links are set only when the request's id
			// parameter starts with this prefix; otherwise the base values stand.
			if (GetAdapter().Request["id"].StartsWith("1051401"))
			{
				properties.ModeGrid = 2;
				properties.ModePage = 23;
				properties.TitleLinks = new string[] { "Pendapatan", "Belanja" };
			}

			return properties;
		}

		#endregion
	}
	/// <summary>
	/// Only the titles differ from the properties Matang2Control returns.
	/// </summary>
	[Serializable]
	public class MatangdlakControl : Matang2Control, IDataControlTreeView, IDataControlUIEntry
	{
		#region IDataControlUIEntry Members
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Mapping LAK";
			properties.TitleList = "Rekening Pendapatan LAK";
			properties.TitleFilter = "";

			return properties;
		}
		#endregion
	}
	[Serializable]
	public class MatangdlraControl : Matang2Control, IDataControlTreeView, IDataControlUIEntry
	{
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Mapping SAP";
			properties.TitleList = "Rekening Pendapatan SAP (PP71)";
			properties.TitleFilter = "";

			return properties;
		}

	}
	/// <summary>
	/// Derives from MatangControl, shows three tab links, uses grid mode 7 and forces edit mode.
	/// </summary>
	[Serializable]
	public class Matangdlra64Control : MatangControl, IDataControlTreeView, IDataControlUIEntry
	{
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK -  Mapping LRA 64";
			properties.TitleList = "BAS PMDN 64/13";
			properties.TitleLinks = new string[] { "Pendapatan","Belanja","Pembiayaan" };

			properties.ModeGrid = 7;
			properties.TitleFilter = "";
			properties.ForceEdit = true;

			return properties;
		}

	}
	[Serializable]
	public class MatangdlraloControl : Matang2Control, IDataControlTreeView, IDataControlUIEntry
	{
		#region IDataControlUIEntry Members
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Mapping LRA";
			properties.TitleList = "Rekening LRA";
			properties.TitleFilter = "";

			return properties;
		}
		#endregion
	}
	[Serializable]
	public class MatangdsbdanaControl : MatangControl, IDataControlTreeView, IDataControlUIEntry
	{
		/// <summary>
		/// Sets the base XMLName to Matangd, the same value MatangdloControl sets.
		/// </summary>
		public MatangdsbdanaControl()
		{
			base.XMLName = "Matangd";
		}

		/// <summary>
		/// Ignores the requested label and always runs the Lra statement.
		/// </summary>
		public IList View(string label)
		{
			return base.View("Lra");
		}

		/// <summary>
		/// Uses ten-row pages, grid mode 0 and page mode 26, with forced editing and a single tab
		/// link.
		/// </summary>
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "PENGATURAN -  Mapping Sumber Dana";
			properties.TitleList = "Mapping Sumber Dana";
			properties.TitleLinks = new string[] { "Pendapatan" };
			properties.TitleFilter = "";
			properties.ForceEdit = true;

			properties.PageSize = 10;
			properties.ModeGrid = 0;
			properties.ModePage = 26;

			return properties;
		}

	}
	[Serializable]
	public class MatangdloControl : Matang2Control, IDataControlTreeView, IDataControlUIEntry
	{
		public MatangdloControl()
		{
			base.XMLName = "Matangd";
		}

		/// <summary>
		/// Ignores the requested label and always runs the Lo statement.
		/// </summary>
		public IList View(string label)
		{
			return base.View("Lo");
		}

		#region IDataControlUIEntry Members
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Mapping LO";
			properties.TitleList = "Rekening LO";
			properties.TitleFilter = "";

			return properties;
		}
		#endregion
	}

	[Serializable]
	public class MatangdppasControl : Matang2Control, IDataControlTreeView, IDataControlUIEntry
	{
		#region IDataControlUIEntry Members
		public CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Rekening Pendapatan";
			properties.TitleList = "Rekening Pendapatan PPAS";
			properties.TitleFilter = "";

			return properties;
		}
		#endregion
	}

	[Serializable]
	public class MatangdppkdControl : MatangppkdControl, IDataControlUI
	{
		#region IDataControlUIEntry Members
		/// <summary>
		/// Declared new, so it hides the base GetProperties rather than overriding it; a call
		/// through a MatangppkdControl-typed reference gets the base titles instead.
		/// </summary>
		public new CoreNET.Common.UI.IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "POKOK - Rekening Pendapatan";
			properties.TitleList = "Rekening PPKD";
			properties.TitleFilter = "";

			return properties;
		}
		#endregion
	}
}
