/*
 * Narrows the journal detail control to activity-level rows. SetPageKey records which sub-link is
 * open, GetColumns gives a fixed code, description, debit and credit grid, GetProperties retitles
 * the inherited settings, and View loads the DetSP2DKegDet query. View and SetPageKey both read
 * the SESSION_LINK3 session value, so the link chosen earlier in the session decides what appears.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for JurnaldetdetjurControl.
	/// </summary>
	[Serializable()]
	public class JurnaldetdetjurControl : JurnaldetjurControl
	{
		public JurnaldetdetjurControl()
		{
			this.XMLName="Jurnaldetjur";
		}
		public void SetPageKey(HttpContext page)
		{
			// base.SetPageKey loads Unitkeypar from the cur_skpkd setting. If that call or the
			// session parse throws, the exception is swallowed and Position and Nojetra keep their
			// earlier values.
			try
            {
                base.SetPageKey(System.Web.HttpContext.Current);

                int intLink = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
                Position = intLink;
                // Link 1 gives Nojetra "21"; every other number, such as 2, gives "23".
                this.Nojetra = intLink == 1 ? "21" : "23";
            }
            catch (Exception)
            {
                
            }
		}
		public override DataControlFieldCollection GetColumns()
		{
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Debit", typeof(decimal), 15));
            columns.Add(Fields.GetTextBoundField("Nilaik=Kredit", typeof(decimal), 15));
            return columns;
		}
		public IProperties GetProperties()
		{
			// The base call already fills TitleLinks, ReadOnlyFields and Footers by
			// JurnaldetjurControl's rules. The lines below replace the title and links but keep
			// ReadOnlyFields as set there.
			ViewListProperties properties = (ViewListProperties)base.GetProperties() ;
            properties.TitleList = "Rincian Kegiatan";
            properties.ModeGrid = (int)ViewListProperties.GridModes.BoundFields;
			properties.ModePage = (int)ViewListProperties.PageModes.EditMode;
            if (GetAdapter().Request["id"].StartsWith("504"))
            {
                properties.TitleLinks = new string[] { "BAS PMDN 13/06", "BAS PMDN 64/13"};
            }
            else
            {
                properties.TitleLinks = new string[] { "Pembebanan" };
            }
			properties.Footers = new int[]{0,2,1,1};
			return properties ;
		}

		public IList View(string label)
		{
			IList ListJur = null;

            if (GetAdapter().Request["id"].StartsWith("504"))
            {
                Kjenis = 1;
            }
            if (GetAdapter().Request["id"].StartsWith("505") || GetAdapter().Request["id"].StartsWith("507"))
            {
                Kjenis = 2;
            }
            int intLink = int.Parse(GetAdapter().Session[ConstantApp.SESSION_LINK3].ToString());
            // Link 2 also forces Kjenis to 3. Any link other than 1 or 2 leaves ListJur null.
            switch (intLink)
            {
                case 1:
                    Jenis = "SP2D";
                    ListJur = View("Det" + this.Jenis + "KegDet", this);
                    break;
                case 2:
                    Kjenis = 3;
                    Jenis = "SP2D";
                    ListJur = View("Det" + this.Jenis + "KegDet", this);
                    break;
            }
            return ListJur;
		}
	}
}
