/*
 * Serves a child grid of Nosp2d rows that belong to one parent Sp2dsalurControl record, identified
 * by Nosalur. SetFilterKey copies Nosalur from the parent. Insert takes Nosp2d from the selected
 * parameter key. View runs the "Detail" statement whatever label it receives. GetProperties sets
 * up a grid that can edit, insert and delete rows, twenty to a page, with Nosalur and Nosp2d as
 * the composite key.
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
    public class Sp2dsalurdetControl : BaseDataControlUIEntry, IDataControlUIEntry, IDataControlUI, IDataControl {

        #region custom input property

        private string _Nosalur;
        public string Nosalur
        {
            get { return _Nosalur; }
            set { _Nosalur = value; }
        }

        private string _Nosp2d;
        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }
                
        private DateTime _Tglsp2d = DateTime.Today;
        public DateTime Tglsp2d
        {
            get { return this._Tglsp2d; }
            set { this._Tglsp2d = value; }
        }
        
        private decimal _Potongan;
        public decimal Potongan
        {
            get { return _Potongan; }
            set { _Potongan = value; }
        }

        private decimal _Nilai;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        

        #endregion


        /// <summary>
        /// The label argument is ignored, so every call runs the "Detail" statement.
        /// </summary>
        public IList View(string label)
        {
            IList ils = base.View("Detail");
            return ils;
        }
       

        public IProperties GetProperties()
        {


            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "SP2D";
            properties.TitleList = "SP2D";
            properties.TitleFilter = "Pilih parameter di bawah ini ";

            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "Kode", "Uraian" };
            // Nosalur and Nosp2d together identify a row; Nosalur comes from SetFilterKey and
            // Nosp2d from Insert.
            properties.PrimaryKeys = new string[] { "Nosalur", "Nosp2d" };
            properties.ReadOnlyFields = new string[] { "Nosalur", "Nosp2d" };
            



            properties.WidthForm = "75%";
            properties.PageSize = 20;
            properties.EntryStyle = (int)ViewListProperties.EntryStyles.SELECT_BUTTON_WITH_VALUE;
            properties.ModeGrid = (int)ViewListProperties.GridStyle.EDIT_BUTTON_AND_INSERT_AND_DELETE_BUTTON;
            properties.ModePage = (int)ViewListProperties.PageStyle.ALL;
            return properties;
        }

        #region IDataControlUI Members

        /// <summary>
        /// Nosalur is already in place from SetFilterKey, so only Nosp2d has to be taken from the
        /// selected key before the base insert.
        /// </summary>
        public void Insert(string label)
        {
            /*
             * Override Insert
             * */

            String[] me = this.Parameter.Key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            // Keeps the first non-empty "-" segment, untrimmed. Example: key "A12-X" gives Nosp2d
            // "A12". A key with no non-empty segment makes me[0] throw IndexOutOfRangeException
            // before anything is inserted.
            this.Nosp2d = me[0];
            base.Insert(label);
        }

        /// <summary>
        /// Does nothing: this control gets its keys from SetFilterKey and Insert rather than from
        /// the page.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {

        }
        public void SetPrimaryKey()
        {

        }
        /// <summary>
        /// The parent must be an Sp2dsalurControl, or the cast throws InvalidCastException; its
        /// Nosalur filters the list and becomes part of the key for later inserts.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Nosalur = ((Sp2dsalurControl)bo).Nosalur;            
        }

 
        #endregion

        #region IETableStandard Members

        public override DataControlFieldCollection GetColumns()
        {            
            DataControlFieldCollection dataControlFields = new DataControlFieldCollection();            
            // The grid shows Nosp2d, Tglsp2d, Nilai and Potongan, while the entry form below
            // offers only the two key fields.
            dataControlFields.Add(Fields.GetTextBoundField("Nosp2d", typeof(string), 50, HorizontalAlign.Left));            
            dataControlFields.Add(Fields.GetTextBoundField("Tglsp2d=Tanggal SP2D", typeof(DateTime), 8,HorizontalAlign.Center));
            dataControlFields.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));            
            dataControlFields.Add(Fields.GetTextBoundField("Potongan=Potongan/Pajak", typeof(decimal), 15));
            return dataControlFields;
        }


        #endregion

        #region IEntryControl Members

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();
            // Both text boxes are created with a false read-only flag and 1 as the second argument
            // of Add.
            ht.Add(new ParameterRowTextBox(page, this, "Nosalur", false,30), 1);
            ht.Add(new ParameterRowTextBox(page, this, "Nosp2d",false,30), 1);
            return ht;
        }

        #endregion
    }

}
