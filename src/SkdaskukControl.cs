/*
 * Subclass of SkdaskControl on the "Skdask" map, set up for a unit-kerja page. SetPageKey fixes
 * the page state, GetFilters builds the lookups, and GetProperties picks the page mode from the
 * request.
 */
namespace Talteno.Valid49.BO {
   using System;
   using CoreNET.Common.Base;
   using CoreNET.Common.UI;
   using System.Web;
   using System.Web.UI.WebControls;
   using Talteno.Valid49.Util;
   using System.Reflection;


   /// <summary>
   /// Business Object for Skdask
   /// </summary>
   [Serializable]
   public class SkdaskukControl : SkdaskControl {

      public SkdaskukControl() {
         XMLName = "Skdask";
      }

      public void SetPageKey(HttpContext page) {
         IsUnitkerja = true;

         Idxkode = 2;
         Kdtahap = (string)page.Session["KDTAHAP"];
         Transfer = true;
         // Nodask is rebuilt from Kdunitskpd + Kdunit only when Kdunit is set; otherwise its
         // current value stays.
         Nodask = Kdunit != null ? SetKodeDPA(Kdunitskpd + Kdunit) : Nodask;
      }

      public HashTableofParameterRow GetFilters(HttpContext page) {
         HashTableofParameterRow htprm = new HashTableofParameterRow();
         htprm.Add(((ParameterRow)ParameterRowValid49.GetRowLookupUnitkeyUk(page, this, false)).SetAllowRefresh(true));
         htprm.Add(((ParameterRow)ParameterRowValid49.GetRowLookupUnitKerjaRask(page, this, false)).SetAllowRefresh(true));
         // The activity-tree lookup is added only when Idxkode is 2, as SetPageKey sets it, and it
         // may be left empty.
         if (Idxkode == 2) {
            htprm.Add(((ParameterRow)ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false)).SetAllowRefresh(true).SetAllowEmpty(true));
         }
         return htprm;
      }

      override public IProperties GetProperties() {
         ViewListProperties property = (ViewListProperties)base.GetProperties();
         property.TitleLinks = new string[] { "Belanja Langsung" };
         // The request's "id" must parse as a long or long.Parse throws. Only that exact value
         // gives mode 21.
         if (long.Parse(GetAdapter().Request["id"]) == 304040101L) {
            property.ModePage = 21;
         }
         else { 
            property.ModePage = 22; 
         };
         return property;
      }
   }
}
