/*
 * Handles "Daskr" rows at the detail level. View loads rows under this control's XML name and
 * stamps Kdkegunit and Tglvalid onto each one. Insert accepts a picked key only when its type part
 * is "D" and ValidateValue returns null. GetProperties always uses page mode 22 and chooses grid 6
 * or 0 from the draft or shift state and the validation date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Reflection;
using System.Web;
using System.Web.UI;


using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;

using Talteno.Valid49.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Summary description for DaskrkegdetControl
    /// </summary>
    [System.Serializable()]
    public class DaskrkegdetControl : DaskrControl, IDataControlUI
    {

       #region Ispeckle

      public DaskrkegdetControl()  {
          base.XMLName = "Daskr";
      }
      #endregion

      #region Bisnisproses

      public System.Collections.IList View(string label) {

          System.Collections.IList list = base.View(base.XMLName, label, this) ;

          for (int i = 0;  i < list.Count; i++ ) {
             // Both values are set by reflection on whatever row type the base view returns. That
             // type needs public settable properties named Kdkegunit and Tglvalid; otherwise
             // GetProperty returns null and the call throws.
             list[i].GetType().GetProperty("Kdkegunit").SetValue(list[i], this.Kdkegunit, null );
             list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], this.Tglvalid, null );
          }
          return list;
      }

      public void Insert(string label) {

         string theKey = base.Parameter.Key;

         // Same "Kdkegunit-Mtgkey-Type" split as DaskrkegControl.Insert, but with no try block.
         // The type check compares the untrimmed remainder, so "D " is rejected.
         int dashPos = theKey.IndexOf("-");

         Kdkegunit = theKey.Substring(0, dashPos);
         theKey = theKey.Substring(dashPos+1);

         dashPos = theKey.IndexOf("-");
         Mtgkey = theKey.Substring(0, dashPos);

         Type = theKey.Substring(dashPos+1);

         if (Type == "D") {

             // A non-null exception from ValidateValue is thrown as it is; only a null result lets
             // the insert run.
             Exception ex = ValidateValue (GetAdapter());
             if (ex == null)
                 base.Insert(label);
             else
                 throw ex;
         } else {
             // Any key whose type part is not exactly "D" ends here, and nothing is inserted.
             throw new Exception("Data yang anda pilih bukan rincian obyek!");
         }
      }

      public void SetPageKey(System.Web.HttpContext page) {

         try {

            // The base call uses HttpContext.Current, not the page argument. Any exception from
            // it, or from parsing the SESSION_LINK3 value, is swallowed, so this method never
            // fails.
            base.SetPageKey(System.Web.HttpContext.Current);

            int rekAktif = Int32.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
         } catch (Exception ign) {

         }
      }

      public CoreNET.Common.UI.IProperties GetProperties() {

         ViewListProperties properties = (ViewListProperties)base.GetProperties();

         properties.TitleList = "Rincian DPA";
         properties.TitleLinks = new String[] { "Rincian Rekening" };

         properties.ReadOnlyFields = new String[] { "Idxdask", "Idxkode", "Unitkey", "Kdper", "Nmper", "Type", "Kdkegunit","AllowSuperUser","Reff" };

         // Page mode stays 22 in every case; only the grid mode depends on state.
         properties.ModePage = 22;
         if ( SkdaskControl.ModeDraft(this) || SkdaskControl.ModeGeser(GetAdapter()) ) {
            // Grid 6 is allowed only in draft or shift mode, and only when the record fails IsSah
            // or the user is a super user.
            properties.ModeGrid = CommonMethods.IsSah(Tglvalid) && !AllowSuperUser ? 0 : 6;
         } else {
            properties.ModeGrid = 0;
         }

         properties.Footers = new Int32[] { 0, 2, 1 };
         return properties;
      }

      public System.Web.UI.WebControls.DataControlFieldCollection  GetColumns() {
         DataControlFieldCollection dataControlFields = new DataControlFieldCollection  ();
         dataControlFields.Add(Fields.GetTextBoundField ("Kdper=Kode", typeof(string), 15));
         dataControlFields.Add(Fields.GetTextBoundField( "Nmper=Uraian", typeof(string)));
         dataControlFields.Add(Fields.GetTextBoundField ("Nilai=Jumlah", typeof(decimal), 20 ));

         return dataControlFields;
      }
      #endregion
  }

}
