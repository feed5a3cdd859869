/*
 * A multi-activity SP2D list that reads its rows through the "Sp2dblmulti" statement and offers a
 * unit lookup and an activity lookup as filters. A click on the unit filter clears the chosen
 * activity. SetParamKey pushes the user, unit and stage keys into a lookup control, choosing what
 * to set from that control's type name and writing the values by reflection. GetProperties gives
 * the page a different mode number and title in draft mode and in final mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
namespace Talteno.Valid49.BO
{
	[Serializable]
	public class Sp2dmultiControl : Sp2dControl, IDataControlUIUniqueFieldEntry
	{
		public Sp2dmultiControl()
		{
			// Uses the same "Sp2d" XML mapping as the other SP2D variants.
			XMLName = "Sp2d";
		}
		public IList View(string label)
		{
			// The label argument is ignored, so every call reads through "Sp2dblmulti".
			IList ln = base.View("Sp2dblmulti");
			return ln;
		}
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow hash = new HashTableofParameterRow();
			hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
			hash.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
			return hash;
		}
		public void FilterClick(Object sender)
		{
			base.FilterClick(sender);
			// A click whose command argument names Kdunit clears the activity fields, so an
			// activity chosen under the previous unit does not stay selected; a sender that is not
			// an ImageButton throws on the cast.
			if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
			{
				Kdkegunit = "";
				Nukeg = "";
				Nmkegunit = "";
			}
		}
		public void SetParamKey(IDataControl dc)
		{
			try
			{
				if (dc.GetType().Name.Contains("Daftunit"))
				{
					WebuserControl wc = (WebuserControl)GetAdapter().Session["DataUser"];
					String userid = wc.Userid.Trim();
					// The unit lookup is narrowed to the current user only when the "userskpd"
					// setting is "Y" and the user's group is not "1"; otherwise Userid is blanked
					// and the lookup is not narrowed by user.
					if (WebsetControl.GetValset(GetAdapter(), "userskpd").Equals("Y") && wc.Groupid.Trim()!="1")
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
					}
				}
				else if (dc.GetType().Name.Contains("Kegunit"))
				{
					dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
					dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
					dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
					dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
				}
			}
			catch (Exception ex)
			{ }
		}
		public new IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			prop.TitleFilter = "Unit Organisasi";
			// When the record is in neither draft nor final mode, the base ModePage and titles are
			// kept.
			if (ModeDraft(this))
			{
				prop.ModePage = 21;
				prop.TitlePage = "Pengajuan SP2D BL-LS Multi Kegiatan";
				prop.TitleList = prop.TitlePage;
			}
			else if (ModeFinal(this))
			{
				prop.ModePage = 22;
				prop.TitlePage = "Persetujuan SP2D BL-LS Multi Kegiatan";
				prop.TitleList = prop.TitlePage;
			}

			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";
			prop.PrimaryKeys = new String[] { "Unitkey", "Nosp2d" };
			prop.ExportFields = new string[6] { "Noreg=No Reg SP2D", "Nosp2d=No.SP2D", "Tglsp2d=Tanggal SP2D", "Nosko=No.SPD", "Nospm=No.SPM", "Keperluan" };
			prop.FindFields = new string[8] { "No SP2D", "Tanggal SP2D", "Tanggal Valid", "No.SPD", "No.SPM", "No Reg SP2D", "No Kontrak", "Untuk" };
			prop.ReadOnlyFields = new string[] { "Unitkey", "Bend", "Jns_bend", "ForceOtentikasi", "AllowSuperUser","Idxkode" };
			// Superuser authentication is forced when the "superuser" setting is "Y", and the same
			// flag is copied onto this control.
			prop.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(),"superuser").Equals("Y");
			ForceOtentikasi = prop.ForceOtentikasi;
			prop.WidthForm = "80%";
			prop.ModeGrid = 14;
			prop.EntryStyle = 1;
			prop.PageEntry = 20;
			prop.AllowNulls = new string[4] { "Kdp3", "Nokontrak", "Keperluan", "Ketotor" };
			return prop;
		}
    }
}
