/*
 * Drives the detail grid of a parent TbpControl record. It lists rows by Kdper, Nmper and Nilai
 * and accepts only rows whose selected key marks them as type "D". SetFilterKey copies Unitkey,
 * Notbp, Kdstatus, Tglvalid and Idxkode from the parent. SetPageKey then reads kode, KDTAHAP and
 * the SESSION_LINK2 position and derives Nojetra from Kdstatus, so SetFilterKey has to run first
 * for Nojetra to be set. GetProperties chooses an editable or view-only grid from
 * TbpControl.ModeDraft and Tglvalid, and chooses the title link from Kdstatus.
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

    public class TbpdetbControl : BaseDataControlUI, IDataControlUI, IDataControl {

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
        
        
        private string _Notbp;
        public string Notbp
        {
            get { return _Notbp; }
            set { _Notbp = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
                
        private string _Kdpers;
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }
        

        private string _Nojetra;
        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }        
        
        private string _Kdper;
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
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

        /// <summary>
        /// Set from SESSION_LINK2 in SetPageKey. For Kdstatus 11, 15 and 16, a Position of 1 gives
        /// Nojetra "11" and any other Position gives "13".
        /// </summary>
        private int _Position;
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private string _Kdstatus;
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        #region Filter conditions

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
        /// Reads Mtgkey and Type from the first two non-empty "-" segments of the selected key,
        /// trimmed. Example: "K1 - D" inserts with Mtgkey "K1", while "K1 - H" throws without
        /// inserting. A key with a single segment makes me[1] throw IndexOutOfRangeException.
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
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "TBP - PEMBIAYAAN";
            properties.TitleList = "Rincian TBP - PEMBIAYAAN";
            properties.TitleFilter = "";

            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new String[] { "Kdper", "Nmper", "Notbp", "Unitkey", "Nojetra", "Kdstatus", "Idxkode" };
            properties.WidthForm = "80%";
            // Only a draft whose Tglvalid is still MinValue gets the full page and the
            // select-and-new grid; a draft with a Tglvalid and every non-draft record are
            // view-only.
            if (TbpControl.ModeDraft(this))
            {
                TbpControl bp = new TbpControl();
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

            // Kdstatus "11" gets the "Penerimaan" title link and the title-link entry mode. Every
            // other status, null included, gets "Pengembalian" and keeps the base PageEntry.
            if (this.Kdstatus == "11")
            {
                properties.TitleLinks = new string[] { "Penerimaan" };
                properties.PageEntry = (int)ViewListProperties.PageStatePostback.VIEW_PAGE_TITLELINK;
            }
            else
            {
                properties.TitleLinks = new string[] {"Pengembalian"};
            }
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
        /// The parent must be a TbpControl; any other BaseBO makes the first cast throw
        /// InvalidCastException.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Unitkey = ((TbpControl)bo).Unitkey;
            this.Notbp = ((TbpControl)bo).Notbp;
            this.Kdstatus = ((TbpControl)bo).Kdstatus;
            this.Tglvalid = ((TbpControl)bo).Tglvalid;
            this.Idxkode = ((TbpControl)bo).Idxkode;
        }
        
        public void SetPageKey(HttpContext page)
        {
            // Any exception in this block is swallowed, such as a missing kode, a missing or
            // non-numeric SESSION_LINK2 value, or a null Kdstatus. Every field after the failing
            // step keeps its previous value.
            try
            {
                /**             
                 * isi object ini dengan unitkey, kode tahap anggaran dan nomor tbp             
                 * */
                this.Idxkode = Int32.Parse(page.Request["kode"]);                
                this.Kdtahap = (string)page.Session["KDTAHAP"];              
                int Position = Int32.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                this.Position = Position;
                // Example: Kdstatus "15" with Position 1 gives Nojetra "11", and with Position 2
                // gives "13"; Kdstatus "12" falls to the default and gives "12".
                switch (Int32.Parse(this.Kdstatus))
                {
                    case 11:
                    case 15:        // pengembalian SPJ
                    case 16:        // pengembalian barang
                        this.Nojetra = (this.Position == 1 ? "11" : "13");
                        break;
                    default:
                        this.Nojetra = "12"; // pengeluaran
                        break;
                    
                }
            }
            catch (Exception)
            {
            }
        }
        
    }

}
