/*
 * Manages rows identified by Unitkey, Nopungut and Nosetor under a parent record, together with a
 * second "Setor" record that is inserted after each save and deleted before each delete.
 * SetFilterKey copies the parent's unit, Nobkpajak, Keybend and Kdkegunit values, then looks for a
 * matching BkupajakControl row. The result is stored in validbku, and GetProperties uses it to
 * choose grid and page mode 0, or grid 6 and page 23. SetFilterKey must therefore run before
 * GetProperties for the modes to follow the parent.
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
    /// Summary description for PjkpsControl
    /// </summary>
    [System.Serializable()]
    public class PjkpsControl : BaseDataControlUI, IDataControlUI
    {
        #region Field
        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }
        private string _Keybend;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private string _Unitkey;

        public string Nopungut
        {
            get { return _Nopungut; }
            set { _Nopungut = value; }
        }
        private string _Nopungut;

        public string Nosetor
        {
            get { return _Nosetor; }
            set { _Nosetor = value; }
        }
        private string _Nosetor;

        public string Nobkpajak
        {
            get { return _Nobkpajak; }
            set { _Nobkpajak = value; }
        }
        private string _Nobkpajak;

        public DateTime Tglbkpajak
        {
            get { return _Tglbkpajak; }
            set { _Tglbkpajak = value; }
        }
        /// <summary>
        /// Defaults to the current day when the control is created.
        /// </summary>
        private DateTime _Tglbkpajak= DateTime.Today;

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }
        private string _Uraian;

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        private decimal _Nilai;

        public Int32 validbku{
            get { return _validbku; }
            set { _validbku = value; }
        }
        /// <summary>
        /// Set to 1 by SetFilterKey when a BkupajakControl row matches this unit and Nosetor,
        /// otherwise 0. It starts at 0, so a control that was never filtered uses grid 6 and page
        /// 23.
        /// </summary>
        private Int32 _validbku;

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        private string _Kdkegunit;

        #endregion


        #region Ispeckle

        #endregion

        #region Bisnisproses

        public void Insert(string label)
        {
           // The picked key is taken whole as Nopungut; Unitkey and Nosetor come from
           // SetFilterKey.
           Nopungut = Parameter.Key;

           base.Insert(label);
        }

        public void AfterSave() {
          // The "Setor" statement runs through the base insert after the main save, so each save
          // also writes that second record.
          base.Insert("Setor");
        }

        public int Delete ( string label ) {

         int i = 0;
         // The "Setor" row is deleted first, then the label row. If either throws, the label
         // delete runs again in the catch. An exception from that retry reaches the caller, and
         // the count returned comes from the last label delete.
         try {
           i = base.Delete("Setor");
           i = base.Delete(label);
          } catch (Exception ex) {
           i = base.Delete(label);
          }
         return i;
        }


        public Exception ValidateTotal(System.Web.HttpContext page) {
          Exception exception = null;
          return exception;
        }

        public IProperties GetProperties() {
         ViewListProperties properties = (ViewListProperties)base.GetProperties();

         properties.TitlePage = "Pjkps";
         properties.TitleList = "Rincian ..";
         properties.TitleFilter = "Pjkps";

         properties.StatementLabelForDeleteList = "";
         properties.StatementLabelForLoadList = "PK";
         properties.StatementLabelForSaveList = "";
         properties.StatementLabelForViewList = "All";

         properties.FindFields=new String[] {"Kode", "Uraian" };
         properties.LookupFindFields = new String[] { "Nomor Pemungutan","Tanggal" };

         // These three keys match the values set by Insert (Nopungut) and SetFilterKey (Unitkey,
         // Nosetor).
         properties.PrimaryKeys = new String[] { "Unitkey", "Nopungut", "Nosetor" };
         properties.ReadOnlyFields = new String[]{"Unitkey","Keybend","Nopungut","Nosetor","Kdkegunit"};

         properties.WidthForm = "80%";

         properties.TitleLinks = new String[]  { "Pemungutan" , "Rincian Pemungutan"};
         properties.EntryStyle = ConstantApp.EntryPageStyle.THREE_COLUMNS;
         properties.Footers = new Int32[] { 0, 0, 2, 1 };
         // A validbku of 1 gives grid and page mode 0. A value of 0, which is also the starting
         // value, gives grid 6 and page 23.
         if (this.validbku == 1)
         {
           properties.ModeGrid = 0;
           properties.ModePage = 0;
         }
         else
          {
            properties.ModeGrid = 6;
            properties.ModePage = 23;
          }
         return properties;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection  GetColumns() {
         DataControlFieldCollection dataControlFields = new DataControlFieldCollection  ();
         dataControlFields.Add(Fields.GetTextBoundField ("Nopungut", typeof(string), 15 ));
         dataControlFields.Add(Fields.GetTextBoundField ("Tglbkpajak=Tanggal", typeof(DateTime), 10 ));
         dataControlFields.Add(Fields.GetTextBoundField ("Uraian" ));
         dataControlFields.Add(Fields.GetTextBoundField ("Nilai", typeof(decimal), 15 ));

         return dataControlFields;
        }

        public HashTableofParameterRow GetFilters(HttpContext page) {
            // No filter rows are added, so the table is returned empty.
            HashTableofParameterRow filters = new HashTableofParameterRow();

          return filters;
        }

        public void SetFilterKey(CoreNET.Common.Base.BaseBO bo )
        {
          base.SetFilterKey(bo);

          // Each parent value is read by reflection and trimmed. The parent must expose Unitkey,
          // Nobkpajak, Keybend and Kdkegunit as strings, and a null value makes Trim throw. The
          // parent's Nobkpajak becomes Nosetor here.
          Unitkey  = ((string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null)).Trim();
          Nosetor = ((string)bo.GetType().GetProperty("Nobkpajak").GetValue(bo, null)).Trim();
          Keybend =((string)bo.GetType().GetProperty("Keybend").GetValue(bo, null)).Trim();
          Kdkegunit =((string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null)).Trim();
          BkupajakControl theBkupajak = new BkupajakControl();
          theBkupajak.Unitkey = Unitkey.Trim() ;
          theBkupajak.Nobukti = Nosetor.Trim() ;
          // The lookup passes Nosetor as Nobukti to the "Nobkpajak" view. Any row found sets
          // validbku to 1; with no match the count is 0 and validbku becomes 0.
          System.Collections.IList listBkUp = theBkupajak.View("Nobkpajak",theBkupajak);

          if (listBkUp.Count == 0)
              validbku = 0;
          else
              validbku =1;

        }

        public void SetPrimaryKey() {
        }

        public void SetPageKey(System.Web.HttpContext page) {
        }
        #endregion
    }
}
