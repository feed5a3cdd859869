/*
 * Lists, adds and removes "Daskr" detail rows for one activity and sets how their grid is shown.
 * View takes the base "Filter" result and keeps only rows typed "D", giving each one this
 * control's Tglvalid and AllowSuperUser. Insert splits Parameter.Key into Kdkegunit, Mtgkey and
 * Type before the base insert. GetProperties picks the grid and page modes from the draft or shift
 * state and the validation date.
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
    [System.Serializable()]
    public class DaskrkegControl : DaskrControl, IDataControlUI
    {

      #region Ispeckle

      public DaskrkegControl()  {
          base.XMLName = "Daskr";
      }
      #endregion

      #region Bisnisproses

      /// <summary>
      /// The label argument is not passed on, so rows always come from the base "Filter" view. Each
      /// element must be a DaskrControl, or the loop cast throws InvalidCastException.
      /// </summary>
      public System.Collections.IList View(string label) {
          System.Collections.IList list = base.View("Filter");
          System.Collections.ArrayList filteredList = new System.Collections.ArrayList();
          foreach(DaskrControl r in list) {
             // A row is kept only if its Type, with spaces trimmed, is exactly "D".
             if ( r.Type.Trim() == "D" ) {
                 // Each kept row gets this control's validation date, XML name and super-user flag
                 // before it is returned.
                 r.Tglvalid = this.Tglvalid;
                 r.XMLName = "Daskr";
                 r.AllowSuperUser = AllowSuperUser;

                 filteredList.Add(r);
             }
          }
          return filteredList;
      }

      public void SetDefaultKey() {
      }


      public Exception ValidateTotal(System.Web.HttpContext page) {
          Exception exption = null;
          return exption;
      }

      public Exception ValidateValue(System.Web.HttpContext page ) {
          Exception exption = null;
          return exption;
      }

      public void Insert ( string label ) {

         try {

            string theKey = base.Parameter.Key;

            // The key is read as "Kdkegunit-Mtgkey-Type". For "K1-M7-D" this gives Kdkegunit "K1",
            // Mtgkey "M7" and Type "D", and Type takes everything after the second dash. If a dash
            // is missing, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException
            // before anything is inserted.
            int dashPos = theKey.IndexOf("-");

            Kdkegunit = theKey.Substring(0, dashPos);
            theKey = theKey.Substring(dashPos+1);

            dashPos = theKey.IndexOf("-");
            Mtgkey = theKey.Substring(0, dashPos);

            Type = theKey.Substring(dashPos+1);

            // Insert is reached only if all three parts were parsed, and any exception, including
            // one from the insert itself, is caught here and passed on to the caller.
            base.Insert ( label );

         } catch (Exception ex) {
            string pesan = ex.Message;
            throw;
         }
      }

      public int Delete ( string label ) {

         int e = 0;

         // The label argument is ignored: the base delete always runs under "All", and its count
         // is returned unchanged.
         e = base.Delete("All");

         return e;

      }

      public CoreNET.Common.UI.IProperties GetProperties() {

         ViewListProperties properties = (ViewListProperties)base.GetProperties();

         properties.TitleList = "Rincian DPA";

         // In draft or shift mode, a record that IsSah accepts on Tglvalid gets grid 0 and page 22
         // unless the user is a super user; otherwise it gets grid 2 and page 21. Outside those
         // modes, grid 0 and page 22 always apply.
         if ( SkdaskControl.ModeDraft(this) || SkdaskControl.ModeGeser(GetAdapter()) ) {
            properties.ModeGrid = CommonMethods.IsSah(Tglvalid) && !AllowSuperUser ? 0 : 2;
            properties.ModePage =  CommonMethods.IsSah(Tglvalid) && !AllowSuperUser ? 22 : 21 ;
         } else {
            properties.ModeGrid = 0;
            properties.ModePage = 22;
         }

         properties.ReadOnlyFields = new String[] { "Idxdask", "Idxkode", "Unitkey", "Kdper", "Nmper", "Type", "Idxkode", "Kdtahap", "Kd_bulan1" ,"Kd_bulan2", "Hal", "AllowSuperUser","Reff"};

         properties.EntryStyle = 4;

         properties.Footers = new Int32[] { 0, 2, 1 };

         return properties;
      }

      public override System.Web.UI.WebControls.DataControlFieldCollection  GetColumns() {
         DataControlFieldCollection dataControlFields = new DataControlFieldCollection  ();
         // Kode is built as a link field of width 15. Uraian has no width, and Nilai is a decimal
         // column of width 20.
         dataControlFields.Add(Fields.GetLinkBoundField ("Kdper=Kode", typeof(string), 15));
         dataControlFields.Add(Fields.GetTextBoundField( "Nmper=Uraian", typeof(string)));
         dataControlFields.Add(Fields.GetTextBoundField ("Nilai", typeof(decimal), 20 ));

         return dataControlFields;
      }

      #endregion
    }

}
