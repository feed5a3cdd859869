/*
 * Holds one tax row of an SPJ record and sets how a list page shows and edits such rows.
 * SetFilterKey copies the parent's keys, dates and Idxkode into this instance. GetProperties then
 * uses Tglsah, Idxkode and PspjControl.ModeDraft to choose the grid mode and the title links.
 * GetColumns and GetEntries define the tax code, name and amount fields the grid shows and the
 * entry form fills.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    /*
     *	Persistent Class 
     */
    #region SpjdetpControl
    [Serializable()]	
    public class SpjdetpControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region private fields
        private int _Idxkode;
		private string _Idxttd;
		private string _Kdstatus;
		private string _Keterangan;
		private string _Keybend;
		private string _Nosah;
		private string _Nospj;
		/// <summary>
		/// These dates default to today. GetProperties tests only whether Tglsah is MinValue, so if
		/// SetFilterKey does not replace it with the parent's value, a draft page shows a read-only
		/// grid.
		/// </summary>
		private DateTime _Tglbuku = DateTime.Today;
		private DateTime _Tglsah = DateTime.Today;
		private DateTime _Tglspj = DateTime.Today;
		private DateTime _Tglvalid = DateTime.MinValue;
		private string _Unitkey;
		private string _Kdpajak;
		private string _Nmpajak;
		private string _Pjkkey;
		private string _Rumuspjk;
		private decimal _Nilai;
        #endregion

        #region public properties
        public int	    Idxkode 
		{
			get { return _Idxkode; }
			set { _Idxkode = value;}
		}
		public string	Idxttd 
		{
			get { return _Idxttd; }
			set { _Idxttd = value;}
		}
		public string	Kdstatus 
		{
			get { return _Kdstatus; }
			set { _Kdstatus = value; }
		}
		public string	Keterangan 
		{
			get { return _Keterangan; }
			set { _Keterangan = value; }
		}
		public string	Keybend 
		{
			get { return _Keybend; }
			set { _Keybend = value; }
		}
		public string	Nosah 
		{
			get { return _Nosah; }
			set { _Nosah = value; }
		}
		public string	Nospj 
		{
			get { return _Nospj; }
			set { _Nospj = value; }
		}
		public DateTime Tglbuku 
		{
			get { return _Tglbuku; }
			set { _Tglbuku = value; }
		}
		public DateTime Tglsah 
		{
			get { return _Tglsah; }
			set { _Tglsah = value; }
		}
		public DateTime Tglspj 
		{
			get { return _Tglspj; }
			set { _Tglspj = value; }
		}
		public DateTime Tglvalid 
		{
			get { return _Tglvalid; }
			set { _Tglvalid = value; }
		}
		public string Unitkey 
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}
		public string Kdpajak 
		{
			get { return _Kdpajak; }
			set { _Kdpajak = value; }
		}
		public string Nmpajak 
		{
			get { return _Nmpajak; }
			set { _Nmpajak = value; }
		}
		public string Pjkkey 
		{
			get { return _Pjkkey; }
			set { _Pjkkey = value; }
		}
		public string Rumuspjk 
		{
			get { return _Rumuspjk; }
			set { _Rumuspjk = value; }
		}
		public decimal	Nilai 
		{
			get { return _Nilai; }
			set { _Nilai = value;}
		}
        #endregion

        #region Constructor
        public SpjdetpControl() { }
        #endregion

        /// <summary>
        /// Most settings here are fixed; only the grid mode and the title links depend on state.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            prop.TitlePage = "SPJ - Pajak";
            prop.TitleList = "Rincian SPJ";
            prop.TitleFilter = "Unit Organisasi";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Nama" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Nospj", "Pjkkey", "Kdpajak", "Nmpajak" };
            prop.WidthForm = "80%";

            // In draft mode with Tglsah still MinValue, the page gets the detail list and a grid
            // that allows search and insert together, the two flags joined by bitwise OR. Every
            // other case gives a read-only grid with no entry detail.
            if (PspjControl.ModeDraft(this))
            {
                if (Tglsah != DateTime.MinValue)
                {
                    prop.ModePage = Global.MODE_ENTRY_DETAIL_NONE;
                    prop.ModeGrid = Global.MODE_GRID_READ_ONLY;
                }
                else
                {
                    prop.ModePage = Global.MODE_ENTRY_DETAIL_LIST;
                    prop.ModeGrid = Global.MODE_GRID_SEARCH | Global.MODE_GRID_INSERT;
                }
            }
            else
            {
                prop.ModePage = Global.MODE_ENTRY_DETAIL_NONE;
                prop.ModeGrid = Global.MODE_GRID_READ_ONLY;
            }

            prop.Footers = new int[] { Global.FOOTER_NAVIGATION 
                                        , Global.FOOTER_BUTTON_BACK 
                                        , Global.FOOTER_MESSAGE_BOTTOM
                                        };

            prop.PageEntry = 10;

            // Idxkode comes from the parent through SetFilterKey. Code 2 adds BPK ahead of Rincian
            // Kegiatan and Pajak; any other code shows Rincian and Pajak.
            if (Idxkode == 2)
                prop.TitleLinks = new string[] { "BPK", "Rincian Kegiatan", "Pajak" };
            else
                prop.TitleLinks = new string[] { "Rincian", "Pajak" };

            prop.EntryStyle = Global.ENTRY_STYLE_LIST;

            return prop;
        }

		/// <summary>
		/// Three columns, in order: tax code, tax name and amount.
		/// </summary>
		public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection collection = new DataControlFieldCollection();
            collection.Add(Fields.GetTextBoundField("Kdpajak=Kode", typeof(string), 10));
            collection.Add(Fields.GetTextBoundField("Nmpajak=Nama", typeof(string)));
            collection.Add(Fields.GetTextBoundField("Nilai", typeof(decimal)));

            return collection;
        }

        /// <summary>
        /// Copies five values from the parent by reflection, so the parent must expose Unitkey,
        /// Nospj, Tglvalid, Tglsah and Idxkode with these exact types, or the lookup or the cast
        /// throws. The Tglsah and Idxkode set here decide the grid mode and the links in
        /// GetProperties.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Nospj = (string)bo.GetType().GetProperty("Nospj").GetValue(bo, null);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Tglsah = (DateTime)bo.GetType().GetProperty("Tglsah").GetValue(bo, null); 
            Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
        }

        /// <summary>
        /// Entry row 1 is the tax-code lookup and entry row 2 is a text box bound to Nilai.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
		{
            HashTableofParameterRow param = new HashTableofParameterRow();
            param.Add(ParameterRowValid49.GetRowLookupKdpajak(page, this, false), 1);
            param.Add(new ParameterRowTextBox(page, this, "Nilai", true, 50), 2);
            
            return param;
		}
    }
    #endregion
}
