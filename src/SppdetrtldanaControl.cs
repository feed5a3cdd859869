/*
 * Manages rows keyed by Kddana, Mtgkey, Unitkey and Nospp under one parent record, and rejects
 * changes that make the "Val_dpartldana" remaining value negative. SetFilterKey pulls Mtgkey,
 * Nospp, Unitkey and Tglvalid from the parent by reflection, SetPageKey adds Kdtahap, and Insert
 * takes Kddana from the selected parameter key. Update writes the row first. For users without
 * AllowSuperUser it then asks ValidateTotal whether the remaining value has gone negative; if so,
 * it writes back the session object's Nilai and throws. A successful Update is followed by an
 * "UPsbdana" update, and Delete always calls Update("UPsbdana") after deleting.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;


using Talteno.Valid49.Util;


namespace Talteno.Valid49.BO {
    /// <summary>
    /// Class ini digunakan olah control ParameterRowTable
    /// </summary>
    [Serializable()]
    public class SppdetrtldanaControl : BaseDataControlUI, IDataControlUI, IDataControl {
        
        #region Filter conditions
        
        /// <summary>
        /// Copied from the parent in SetFilterKey; GetProperties passes it to CommonMethods.IsSah
        /// to choose between a read-only grid and an editable one.
        /// </summary>
        private DateTime _Tglvalid;
        public DateTime Tglvalid
        {
            get { return this._Tglvalid; }
            set { this._Tglvalid = value; }
        }
        
        
        private string _Kddana;
        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        private string _Nmdana;
        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }        
        
        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }        
        
        private string _Nospp;
        public string Nospp
        {
            get { return _Nospp; }
            set { _Nospp = value; }
        }
        
        private string _Unitkey;
        public string Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }

        private string _Kdtahap;
        public string Kdtahap
        {
            get { return this._Kdtahap; }
            set { this._Kdtahap = value; }
        }

        private decimal _Nilai;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        
        #endregion Filter conditions
               
        public IProperties GetProperties()
        {
            
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Rincian SPP- Sumber Dana";
            properties.TitleList = "Rincian SPP- Sumber Dana";                    
            properties.TitleFilter = "Pilih parameter di bawah ini ";
            
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "Kode","Uraian" };

            // Four fields make up the key; all but Kddana come from the parent in SetFilterKey, so
            // Insert only has to supply Kddana.
            properties.PrimaryKeys = new string[] { "Kddana","Mtgkey","Unitkey","Nospp" };
                        
            properties.ReadOnlyFields = new string[] { "Mtgkey","Nospp","Unitkey","Kddana", "Nmdana", "Kdtahap" };
            properties.WidthForm = "75%";
            properties.PageSize = 5;
            properties.EntryStyle = (int)ViewListProperties.EntryStyles.SELECT_BUTTON_WITH_VALUE;
            // When IsSah(Tglvalid) is true the list is view-only with no page mode; otherwise rows
            // can be selected and added, and the page edits them in the grid.
            properties.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ? (int)ViewListProperties.GridStyle.VIEW_GRID : (int)ViewListProperties.GridStyle.SELECT_BUTTON_AND_NEW;
            properties.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ? (int)ViewListProperties.PageStyle.NONE : (int)ViewListProperties.PageStyle.EDIT_GRID;
            properties.Footers = new int[] { 0, 2, 1 };
            properties.RefreshParent = true;
            return properties;
        }    
              
        public void SetPageKey(HttpContext page)
        {
            this.Kdtahap = TahapControl.GetTahapan(page);
        }

        public void SetPrimaryKey()
        {
        
        }

        /// <summary>
        /// untuk mengisi filter berdasarkan model
        /// </summary>
        /// <param name="bo"></param>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Reflection lets any parent type with Mtgkey, Nospp, Unitkey and Tglvalid properties
            // feed this control. A missing property makes GetProperty return null and this call
            // throw. Tglvalid must hold a DateTime for the unboxing cast.
            this.Mtgkey =(string)bo.GetType().GetProperty("Mtgkey").GetValue(bo,null);
            this.Nospp= (string)bo.GetType().GetProperty("Nospp").GetValue(bo,null);
            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo,null);
            this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo,null);
        }

        
        #region IETableStandard Members

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dataControlFields = new DataControlFieldCollection();
            dataControlFields.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));            
            dataControlFields.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));            
            dataControlFields.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));            
            return dataControlFields;
        }

        #endregion

        
                
        public void Insert(string label)
        {
            String[] me = this.Parameter.Key.Split(new String[] {"-"}, StringSplitOptions.RemoveEmptyEntries);
            // Keeps the first non-empty segment, trimmed. Example: "01 - Dana" splits into "01 "
            // and " Dana", giving Kddana "01".
            this.Kddana = me[0].Trim();            
            base.Insert(label);
        }

        
        #region otentikasi

        /// <summary>
        /// Returns an Exception object instead of throwing it. The result is null when iOption is
        /// -1 or when the remaining value is zero or more; any other iOption value runs the same
        /// check.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int iOption)
        {
            // Option :   0 = simpan, 1 = hapus, 2 = ubah
            if (iOption == -1)
                return null;

            Exception ex = null;
            SbdanartlControl dpaDetailReff = new SbdanartlControl();
            dpaDetailReff.Unitkey = this.Unitkey;
            dpaDetailReff.Kdtahap = this.Kdtahap;
            dpaDetailReff.Mtgkey = this.Mtgkey;
            dpaDetailReff.Kddana = this.Kddana;
            dpaDetailReff.Dok = "SPP";
            // The procedure gets this row's Unitkey, Kdtahap, Mtgkey and Kddana, with Dok set to
            // "SPP".
            IList j = dpaDetailReff.ExecSP("Val_dpartldana");            
            // Assumes at least one result row whose first three columns are decimals; an empty
            // result makes j[0] throw, and any other column type makes the casts throw.
            object[] ox2 = (object[])j[0];
            decimal nPagu = (decimal)ox2[0];
            decimal nTotalCurrent = (decimal)ox2[1];
            decimal nSisaValidasi = (decimal)ox2[2];
            

            if (nSisaValidasi < 0)
            {
                // Example: if the procedure returns 1000, 1200 and -200, the message shows
                // 1,200.00 as the current total and 1,000.00 as nPagu.
                ex = new Exception("Nilai Sumber Dana (" +  nTotalCurrent.ToString("#,##0.00") + ") melebihi sisa Sumber Dana Rekening DPA (" + nPagu.ToString("#,##0.00") + ") !");
            }



            return ex;
        }

        public int Delete(string label)
        {          

            // Returns the delete count. The Update("UPsbdana") that follows goes through this
            // class's Update, so for users without AllowSuperUser it also runs the check and, when
            // rows are affected, a second "UPsbdana" update.
            int iResult = base.Delete(label);
            this.Update("UPsbdana");
            return iResult;
        }

        public int Update(string label)
        {


            // The write comes first, so that a failed check below can be undone by writing again.
            int iResult = base.Update(label);

            // Super users skip the allocation check; the "UPsbdana" update still runs.
            if (base.AllowSuperUser)
            {
                if (iResult > 0) base.Update("UPsbdana");
                return iResult;
            }

            if (iResult > 0)
            {                
                // The option 1 only has to differ from -1 for the check to run.
                Exception Ex0 = this.ValidateTotal(this.GetAdapter(), 1);
                if (Ex0 != null)
                {
                    // Nilai from the object stored under SESSION_CURRENT_OBJECT replaces this
                    // row's value and is written under the same label before Ex0 is thrown, so the
                    // stored Nilai is set back when the caller sees the error.
                    SppdetrtldanaControl aBaseBO = (SppdetrtldanaControl)this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = aBaseBO.Nilai;         
                    
                    iResult = base.Update(label);
                    throw Ex0;
                }
                // Reached only when the check passes.
                base.Update("UPsbdana");
            }

            return iResult;
        }
        #endregion
    }
}
