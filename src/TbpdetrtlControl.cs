/*
 * Drives the detail grid of a parent TbpControl record whose titles depend on the kode query
 * value. It lists Kdper, Nmper and Nilai and accepts only rows whose selected key is of type "D".
 * SetFilterKey copies Unitkey, Notbp and Tglvalid from the parent. SetPageKey reads kode, KDTAHAP
 * and an optional SESSION_LINK2 position, and fixes Nojetra to "12". GetProperties reads kode
 * again on every call and chooses an editable or view-only grid from TbpControl.ModeDraft and
 * Tglvalid.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;


namespace Talteno.Valid49.BO {
	[Serializable()]

    public class TbpdetrtlControl : BaseDataControlUI, IDataControlUI, IDataControl {

        private string _Kdtahap;
        public string Kdtahap {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private int _Idxkode;
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        
        private string _Kdpers;
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }        

        private string _Kdper;
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Nmper;
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        
        private decimal _Nilai;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        private int _Position;
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        

        private string _Nojetra;
        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }        
        
        #region Filter conditions
        
        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        
        private string _Notbp;
        public string Notbp
        {
            get { return _Notbp; }
            set { _Notbp = value; }
        }
        
        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        /// <summary>
        /// Stays at DateTime.MinValue until SetFilterKey copies the parent's value; GetProperties
        /// treats MinValue as no Tglvalid.
        /// </summary>
        private DateTime _Tglvalid;
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }



        #endregion Filter conditions

        /// <summary>
        /// Takes Mtgkey and Type from the first two trimmed "-" segments of the selected key and
        /// inserts only when Type is "D". Example: "M7 - D" inserts with Mtgkey "M7", while "M7 -
        /// H" throws. A key with a single segment makes me[1] throw IndexOutOfRangeException.
        /// </summary>
        public void Insert(string label)
        {
            /** override Insert
             * */
            string[] me = this.Parameter.Key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            this.Mtgkey = me[0].Trim();
            this.Type = me[1].Trim();

            if (this.Type.Equals("D"))
            {               
                base.Insert(label);
                return;
            }
            throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }

        public IProperties GetProperties()
        {
            // Int32.Parse throws when the kode query value is missing or not numeric, before any
            // property is built.
            this.Idxkode = Int32.Parse(this.GetAdapter().Request["kode"]);
            
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            // Example: kode=3 gives the Non Gaji titles, and kode=1 or any other number gives the
            // Gaji titles.
            if (this._Idxkode == 3)
            {
                properties.TitlePage = "TBP - Belanja Tidak Langsung Non Gaji";
                properties.TitleList = "Rincian TBP Belanja Tidak Langsung Non Gaji";                    
            }
            else
            {
                properties.TitlePage = "TBP - Belanja Tidak Langsung Gaji";
                properties.TitleList = "Rincian TBP Belanja Tidak Langsung Gaji";                    
            }
            properties.TitleFilter = "";

            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new string[] { "Kdper", "Nmper", "Notbp", "Unitkey" };
            properties.WidthForm = "80%";
            // Only a draft whose Tglvalid is still MinValue gets the full page and the
            // select-and-new grid; a draft with a Tglvalid and every non-draft record are
            // view-only.
            if (TbpControl.ModeDraft(this))
            {
                if (this.Tglvalid != DateTime.MinValue)
                {
                    properties.ModePage = (int)ViewListProperties.PageStyle.VIEW_GRID;   //new          
                    properties.ModeGrid = (int)ViewListProperties.GridStyle.VIEW_GRID;
                }
                else
                {
                    properties.ModePage = (int)ViewListProperties.PageStyle.ALL;   //edit           
                    properties.ModeGrid = (int)ViewListProperties.GridStyle.SELECT_BUTTON_AND_NEW;
                }
            }
            else
            {
                properties.ModePage = (int)ViewListProperties.PageStyle.VIEW_GRID;   //new          
                properties.ModeGrid = (int)ViewListProperties.GridStyle.VIEW_GRID;
            }
            properties.Footers = new int[] { 0, 2, 1 };
            properties.EntryStyle = (int)ViewListProperties.EntryStyles.SELECT_BUTTON_WITH_VALUE;

            return properties;
        }
        
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dataControlFields = new DataControlFieldCollection();            
            dataControlFields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));            
            dataControlFields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));            
            dataControlFields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));       
            return dataControlFields;
        }
        
        /// <summary>
        /// The kode and KDTAHAP reads are not guarded, so a missing or non-numeric kode throws out
        /// of this method before Position or Nojetra is set.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            /**             
             * isi object ini dengan unitkey, kode tahap anggaran dan nomor tbp             
             * */
            this.Idxkode = Int32.Parse(page.Request["kode"]);
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            // A missing or non-numeric SESSION_LINK2 value is ignored, and Position keeps its
            // previous value, which is zero on a new object.
            try
            {
                int Position = Int32.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                this.Position = Position;
            }
            catch (Exception)
            {
            }
            // Nojetra is always "12" here, whatever Position or the parent holds.
            this.Nojetra = "12"; 
        }

        /// <summary>
        /// The parent must be a TbpControl, or the cast throws InvalidCastException; Kdstatus and
        /// Idxkode are not copied, and Idxkode comes from kode instead.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Unitkey = ((TbpControl)bo).Unitkey;
            this.Notbp = ((TbpControl)bo).Notbp;
            this.Tglvalid = ((TbpControl)bo).Tglvalid;
        }
        
    }

}
