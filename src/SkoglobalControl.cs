/*
 * A list control for SPD (Sko) records that span several activities. View loads rows with the
 * "Multikeg" statement and copies this object's AllowSuperUser onto each row. SetPageKey fixes
 * Idxkode to 6 and the date to today. FilterClick runs the base filter, then stores fresh control
 * objects in the session slots for list, detail, detail-detail and lookups, with several slots
 * pointing at one object, and sets Reff to 3. The grid shows the SPD number as a link, plus its
 * dates and description.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;



namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for SkoglobalControl
	/// </summary>
	[Serializable]
	public class SkoglobalControl : SkoControl, IDataControlUIEntry
	{
		public SkoglobalControl() {
			XMLName = "Sko";
		}

		public IList View(string label) {
			IList l = base.View(XMLName, "Multikeg", this);
			// The foreach casts every item to SkoControl, so an item of any other type throws.
			foreach (SkoControl bo in l) {
                bo.AllowSuperUser = this.AllowSuperUser;
			}
			return l;
		}

		public new void SetPageKey(HttpContext page) {
			// The page argument is ignored, and the current request context is passed instead.
			base.SetPageKey(HttpContext.Current);
			this.Idxkode = 6;
            this.Tgldask = DateTime.Now.Date;
        }

		public new void FilterClick(object sender) {
			base.FilterClick(sender);

			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1] = new SkoglobalControl();
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL1] = new SkokegdetControl();
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL2a] = new SkodetrkegControl();
			// DETIL1a and DETIL3a are given the object just stored in DETIL2a rather than new
			// ones.
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL1a] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL2a];
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL3a] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_DETIL2a];
			// Each of the two lookup slots gets its own DaskrControl.
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP1] = new DaskrControl();
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP2] = new DaskrControl();
			// LIST2, LIST3 and LIST4 are given the object stored in LIST1.
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST2] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST3] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
			GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST4] = GetAdapter().Session[ConstantApp.SESSION_OBJECT_FOR_LIST1];
			this.Reff = 3;
		}

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitleLinks = new[] { "Sko" };
            // The unit, index code, stage and the two authorization flags are shown but cannot be
            // edited.
            p.ReadOnlyFields = new[] { "Unitkey", "Idxkode", "Kdtahap", "ForceOtentikasi", "AllowSuperUser" };
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            var l = new DataControlFieldCollection();
            l.Add(Fields.GetLinkBoundField("Nosko=Nomor SPD", typeof(string), 20));
            l.Add(Fields.GetTextBoundField("Tglsko=Tanggal SPD", typeof(DateTime), 12));
            l.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 12));
            l.Add(Fields.GetTextBoundField("Keterangan", typeof(string)));
            return l;
        }
	}
}
