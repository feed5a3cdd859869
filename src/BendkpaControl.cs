/*
 * Defines a serializable list-and-form control for records keyed by Keybend, whose string
 * properties hold the columns named in the mapping strings below. GetProperties sets titles,
 * search fields, the key and layout, and GetColumns chooses the five properties the grid shows.
 * GetFilters gives the list one unit lookup, and GetEntries builds the form from three lookup
 * rows. SetPrimaryKey takes Keybend from NextkeyControl, and SetPageKey fixes Bend to a
 * JbendControl constant. FilterClick runs when a lookup button is pressed and fills the sub-unit
 * fields Unitkeyuk, Kdunituk and Nmunituk, either from Unitkey or from a KpaControl loaded by Nip.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using System.Collections;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    #region Rk_Dbend
    /// <summary>
    /// Marked serializable, so every instance field must be serializable; all sixteen are strings.
    /// </summary>
    [System.Serializable()]
    public class BendkpaControl : BaseDataControlUIEntry,IDataControlUIEntry
 {
     private string _Nip;
     private string _Nama;
     private string _Nipb;
     private string _Namab;
     private string _Jns_bend;
     private string _Jab_bend;
     private string _Rekbend;
     private string _Bend;
     private string _Kdunit;
     private string _Nmunit;
     private string _Keybend;
     private string _Unitkey;
     private string _Urai_bend;
     private string _Unitkeyuk;
     private string _Kdunituk;
     private string _Nmunituk;
     /// <summary>
     /// Each property wraps its backing field, and the "Name=Label" strings in GetColumns and the
     /// lookups name these properties, so a rename must be matched in those strings.
     /// </summary>
     public string Nip {get {return _Nip;} set { _Nip = value;}}
     public string Nama {get {return _Nama;} set { _Nama = value;}}
     public string Nipb {get {return _Nipb;} set { _Nipb = value;}}
     public string Namab {get {return _Namab;} set { _Namab = value;}}
     public string Jns_bend {get {return _Jns_bend;} set { _Jns_bend = value;}}
     public string Jab_bend {get {return _Jab_bend;} set { _Jab_bend = value;}}
     public string Rekbend { get { return _Rekbend; } set { _Rekbend = value; } }
     public string Bend {get {return _Bend;} set { _Bend = value;}}
     public string Kdunit {get {return _Kdunit;} set { _Kdunit = value;}}
     public string Nmunit {get {return _Nmunit;} set { _Nmunit = value;}}
     public string Keybend {get {return _Keybend;} set { _Keybend = value;}}
     public string Unitkey {get {return _Unitkey;} set { _Unitkey = value;}}
     public string Urai_bend {get {return _Urai_bend;} set { _Urai_bend = value;}}
     public string Unitkeyuk {get {return _Unitkeyuk;} set { _Unitkeyuk = value;}}
     public string Kdunituk {get {return _Kdunituk;} set { _Kdunituk = value;}}
     public string Nmunituk {get {return _Nmunituk;} set { _Nmunituk = value;}}

     #region Dari IDataControlUI atau IViewControlUI

     /// <summary>
     /// Hides the base View with new and forwards the label unchanged, so the result is the same as
     /// the base list.
     /// </summary>
     public new IList View(String label)
     {
         return base.View(label);
     }

     public new IProperties GetProperties()
     {
         // The cast throws InvalidCastException if the base returns an IProperties that is not a
         // ViewListProperties.
         ViewListProperties p = (ViewListProperties)(base.GetProperties());

         p.TitlePage = "Pengaturan - Bendahara KPA";
         p.TitleList = "Bendahara KPA";
         p.TitleFilter = "Unit Organisasi";
         p.StatementLabelForDeleteList = "";
         p.StatementLabelForLoadList = "PK";
         p.StatementLabelForSaveList = "";
         p.StatementLabelForViewList = "All";

         p.FindFields = new string[] { "NIP"
                            , "Nama Pegawai"
                            , "Jabatan Bendahara"
                            , "Rekening" };

         // Keybend alone identifies a record, and it is the field SetPrimaryKey fills. Unitkey and
         // Unitkeyuk are read-only in the form, so they change through the lookups and
         // FilterClick.
         p.PrimaryKeys = new string[] { "Keybend" };
         p.ReadOnlyFields = new string[] {"Unitkey","Unitkeyuk" };

         p.WidthForm = "50%";
         p.ModeGrid = 6;
         p.ModePage = ConstantUI.PAGE;
         return p;
     }

     public override DataControlFieldCollection GetColumns()
     {
         DataControlFieldCollection columns = new DataControlFieldCollection();
         // The grid shows the sub-unit pair Kdunituk/Nmunituk rather than Kdunit/Nmunit, and
         // Nipb/Namab rather than Nip/Nama.
         columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdunituk=Kode Unit", typeof(string), 10));
         columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmunituk=Nama Unit", typeof(string), 30));
         columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nipb=NIP", typeof(string), 10));
         columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Namab=Nama", typeof(string), 20));
         columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Jab_bend=Jabatan", typeof(string), 20));
         return columns;
     }

     public HashTableofParameterRow GetFilters(HttpContext page)
     {
         HashTableofParameterRow table = new HashTableofParameterRow();
         // The list has a single filter, the GetRowLookupUnitkeySKPD row, with refresh allowed.
         table.Add((Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkeySKPD(page, this, ConstantUI.ENDABLED_TEXTBOX)).SetAllowRefresh(true));
         return table;
     }

     /// <summary>
     /// Left empty, so choosing a filter copies no key onto the given BO.
     /// </summary>
     public void SetFilterKey(BaseBO bo)
     {

     }

     /// <summary>
     /// Panggil ini untuk membuat primary key
     /// </summary>
     public void SetPrimaryKey()
     {
         // Overwrites any Keybend already set with the value GetNextkey returns for this control.
         Keybend = NextkeyControl.GetNextkey(this);
     }

     public void SetPageKey(HttpContext page)
     {
         // Bend is set to JbendControl.BEND_PEMBANTU_PENGELUARAN, the value "12", each time the
         // page key is set.
         Bend = JbendControl.BEND_PEMBANTU_PENGELUARAN;
     }

     public void FilterClick(object sender)
     {
         // The button's CommandArgument lists the fields its lookup fills, and a substring test
         // tells which lookup fired. The cast throws if sender is not an ImageButton.
         string arg= ((ImageButton)sender).CommandArgument;
         // After the main unit lookup, its Unitkey is copied into Unitkeyuk and the method stops,
         // so the sub-unit starts out equal to the unit.
         if (arg.Contains("Kdunit,Nmunit,Unitkey")) 
         {
             Unitkeyuk = Unitkey;                 
             return;           
         }
         // For the sub-unit lookup, a null or empty Unitkeyuk falls back to Unitkey. If Unitkeyuk
         // already has a value nothing changes, and the Nip branch is skipped because it is the
         // else of this test.
         if (arg.Contains("Kdunituk,Nmunituk,Unitkeyuk")) 
         {
             if (Unitkeyuk == "" || Unitkeyuk == null) 
             {
                 Unitkeyuk = Unitkey;
                 return;                 
             }
         }
         else if (arg.Contains("Nip"))
         {
             // Contains is a case-sensitive substring test, so an argument such as "Nipb,Namab"
             // also matches "Nip" and takes this branch. The KpaControl is loaded with the "Nip"
             // label, and its sub-unit key, code and name are copied here.
             KpaControl c = new KpaControl();
             c.Nip = this.Nip;
             c.Load("Nip");
             this.Unitkeyuk = c.Unitkeyuk;
             this.Kdunituk = c.Kdunituk;
             this.Nmunituk = c.Nmunituk;
         }
     }

     public override HashTableofParameterRow GetEntries(HttpContext page)
     {
         HashTableofParameterRow table = new HashTableofParameterRow();
         // Only the sub-unit row allows an empty value, so the form accepts a blank sub-unit. The
         // KPA lookup is refreshable like the first row, and the Bend4KPA row sets neither option.
         table.Add((Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitKerja(page, this, ConstantUI.ENDABLED_TEXTBOX)).SetAllowRefresh(true).SetAllowEmpty(true));
         table.Add((Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKpa(page, this, ConstantUI.ENDABLED_TEXTBOX)).SetAllowRefresh(true));
         table.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBend4KPA(page, this, ConstantUI.ENDABLED_TEXTBOX));
         return table;
     }

     #endregion

 }
 #endregion
}
