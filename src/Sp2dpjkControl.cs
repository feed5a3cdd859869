/*
 * Holds one tax row of an SP2D record (keys, dates, tax code and amount) and sets how a list page
 * shows and edits such rows. The parent passes its keys in through SetFilterKey, and SetPageKey
 * reads the kode request value into Idxkode. GetProperties then uses these values to choose
 * titles, links and grid mode. On Insert, Nilai is worked out by applying the selected tax's
 * formula to the summed SP2D details before the base insert runs.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Collections;

namespace Talteno.Valid49.BO
{
    #region Sp2dpjkControl
    [Serializable()]	
    public class Sp2dpjkControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region private fields
        private int _Idxkode;
        private string _Idxsko;
        private string _Idxttd;
        private string _Kdp3;
        private string _Kdstatus;
        private string _Keperluan;
        private string _Ketotor;
        private string _Keybend;
        private string _Nokontrak;
        private string _Noreg;
        private string _Nosp2d;
        private string _Nospm;
        private string _Penolakan;
        private DateTime _Tglsp2d = DateTime.Today;
        private DateTime _Tglspm = DateTime.Today;
        /// <summary>
        /// MinValue marks a parent that has not been validated yet; SetFilterKey replaces it with
        /// the parent's Tglvalid, and GetProperties tests it to choose an insertable or a read-only
        /// grid.
        /// </summary>
        private DateTime _Tglvalid = DateTime.MinValue;
        private string _Unitkey;
        private string _Kdpajak;
        private string _Nmpajak;
        private string _Pjkkey;
        private string _Rumuspjk;
        private string _Keterangan;
        private decimal _Nilai;
        #endregion

        #region public properties
        public int Idxkode 
		{
			get { return _Idxkode; }
			set { _Idxkode = value;}
		}
		public string Idxsko 
		{
			get { return _Idxsko; }
			set { _Idxsko = value;}
		}
		public string Idxttd 
		{
			get { return _Idxttd; }
			set { _Idxttd = value;}
		}
		public string Kdp3 
		{
			get { return _Kdp3; }
			set { _Kdp3 = value; }
		}
		public string Kdstatus 
		{
			get { return _Kdstatus; }
			set { _Kdstatus = value; }
		}
		public string Keperluan 
		{
			get { return _Keperluan; }
			set { _Keperluan = value; }
		}
		public string Ketotor 
		{
			get { return _Ketotor; }
			set { _Ketotor = value; }
		}
		public string Keybend 
		{
			get { return _Keybend; }
			set { _Keybend = value; }
		}
		public string Nokontrak 
		{
			get { return _Nokontrak; }
			set { _Nokontrak = value; }
		}
		public string Noreg 
		{
			get { return _Noreg; }
			set { _Noreg = value; }
		}
		public string Nosp2d 
		{
			get { return _Nosp2d; }
			set { _Nosp2d = value; }
		}
		public string Nospm 
		{
			get { return _Nospm; }
			set { _Nospm = value; }
		}
		public string Penolakan 
		{
			get { return _Penolakan; }
			set { _Penolakan = value; }
		}
		public DateTime Tglsp2d 
		{
			get { return _Tglsp2d; }
			set { _Tglsp2d = value; }
		}
		public DateTime Tglspm 
		{
			get { return _Tglspm; }
			set { _Tglspm = value; }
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
		public string Keterangan 
		{
			get { return _Keterangan; }
			set { _Keterangan = value; }
		}
		public decimal	Nilai 
		{
			get { return _Nilai; }
			set { _Nilai = value;}
		}
        #endregion

        #region Constructor
        public Sp2dpjkControl() { }

        /// <summary>
        /// Works out Nilai, then delegates to the base insert. It loads the tax whose key is
        /// Parameter.Key, totals four kinds of SP2D detail for the same Nosp2d and Unitkey, and
        /// evaluates the tax formula on that total. If any step inside the try throws, Nilai keeps
        /// its earlier value and base.Insert still runs with it.
        /// </summary>
        public void Insert(string label)
        {
            Pjkkey = Parameter.Key;

            JpajakControl paramPjk = new JpajakControl();
            paramPjk.Pjkkey = Pjkkey;
            // This load sits outside the try, so a failure here stops Insert before base.Insert is
            // reached.
            paramPjk.Load("PK");
            try
            {
                // Each control is new and is reached only through reflection, so every type listed
                // must expose Nosp2d, Unitkey and Parameter, and all but the last must also expose
                // Nojetra.
                IDataControl[] details = { new Sp2ddetdControl()
                                         , new Sp2ddetrControl()
                                         , new Sp2ddetrtlControl()
                                         , new Sp2ddetbControl()
                                         , new Sp2dpjkControl()
                                         };

                decimal totPotongan = new decimal(0);
                foreach (IDataControl detail in details)
                {
                    detail.GetType().GetProperty("Nosp2d").SetValue(detail, Nosp2d, null);
                    detail.GetType().GetProperty("Unitkey").SetValue(detail, Unitkey, null);
                    detail.GetType().GetProperty("Parameter").SetValue(detail, new BaseParameter(), null);

                    // The Sp2dpjkControl entry receives the keys but adds nothing, so the tax base
                    // comes only from the four other detail kinds.
                    if (detail.GetType() != typeof(Sp2dpjkControl))
                    {
                        detail.GetType().GetProperty("Nojetra").SetValue(detail, "21", null);

                        // Adds what UtilityBO.GetTotal returns for the "Total" label and "Nilai"
                        // field once Nojetra is "21". For example, totals of 1000000, 500000, 0
                        // and 0 give 1500000.
                        decimal total = (decimal)UtilityBO.GetTotal("Total", detail, "Nilai");
                        totPotongan += total;
                   }
                }

                decimal TOTPOTONGAN = totPotongan;
                string expPajak = paramPjk.Rumuspjk;
                // The formula is text with an [NILAI] placeholder. For example, "[NILAI]*10/100"
                // with a total of 1500000 becomes "1500000*10/100", which evaluates to 150000.
                // The total is written with the invariant culture, so the decimal separator in the
                // expression text is always a dot.
                expPajak = expPajak.Replace("[NILAI]", TOTPOTONGAN.ToString(System.Globalization.CultureInfo.InvariantCulture));
                // The parser's result is cast to double and then to decimal, so the stored amount
                // passes through double precision.
                Nilai = (decimal)(double)UtilityUI.ParseEkspresi(expPajak);
            }
            catch (Exception) { }
            base.Insert(label);
        }

        /// <summary>
        /// Writes four of this instance's values onto every row the base view returns, so each row
        /// shows the filter's Tglvalid, Idxsko and Kdstatus rather than its own. Every row type
        /// must have these properties, or GetProperty returns null and SetValue throws.
        /// </summary>
        public IList View(string label)
        {
            IList list = base.View(label);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], this.Tglvalid, null);
                list[i].GetType().GetProperty("Tglspm").SetValue(list[i], this.Tglsp2d, null);
                list[i].GetType().GetProperty("Idxsko").SetValue(list[i], this.Idxsko, null);
                list[i].GetType().GetProperty("Kdstatus").SetValue(list[i], this.Kdstatus, null);
            } 

            return list;
        }
        #endregion

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            // Whatever ZkodeControl.GetKode returns for Idxkode, which SetPageKey sets, is
            // appended to the list title.
            prop.TitleList = "Rincian SP2D " + ZkodeControl.GetKode(Idxkode);
            prop.TitleFilter = "Pajak";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Nosp2d", "Kdpajak", "Nmpajak", "Kdstatus" };
            prop.PrimaryKeys = new string[] { "Unitkey", "Nosp2d" };
            prop.WidthForm = "80%";

            // Rows can be added only while Sp2dControl.ModeDraft is true and Tglvalid is still
            // MinValue. Every other case gives a read-only grid, and all three branches use no
            // entry detail.
            if (Sp2dControl.ModeDraft(this))
            {
                if (Tglvalid != DateTime.MinValue) // already validated
                {
                    prop.ModePage = Global.MODE_ENTRY_DETAIL_NONE;
                    prop.ModeGrid = Global.MODE_GRID_READ_ONLY;
                }
                else
                {
                    prop.ModePage = Global.MODE_ENTRY_DETAIL_NONE;
                    prop.ModeGrid = Global.MODE_GRID_INSERT;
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

            // The request must carry a numeric id, or long.Parse throws. Both listed ids get the
            // same two links, and any other id falls through to the Idxkode test.
            long id = long.Parse(GetAdapter().Request["id"]);
            switch (id)
            {
                case 4100107L: prop.TitleLinks = new string[] { "Rincian Kegiatan", "Pajak" }; break;
                case 4100207L: prop.TitleLinks = new string[] { "Rincian Kegiatan", "Pajak" }; break;
                default:
                    {
                        // Codes 2 and 4 put a Potongan link between Pembebanan and Pajak; every
                        // other code shows only those two.
                        if (Idxkode == 4 || Idxkode == 2) prop.TitleLinks = new string[] { "Pembebanan"
                                                                , "Potongan"
                                                                , "Pajak"
                                                                };
                        else
                            prop.TitleLinks = new string[] { "Pembebanan", "Pajak" };
                    }
                    break;
            }

            prop.PageEntry = 10;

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
        /// Throws if the request has no numeric kode value, because int.Parse has no fallback.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Idxkode = int.Parse(page.Request["kode"]);
        }

        /// <summary>
        /// After the base filter keys, copies the parent's keys and validation date and seeds Nilai
        /// from its Afektasi. The parent must expose these four properties with exactly these
        /// types, or the reflection call or the cast throws.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Nosp2d = (string)bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Nilai = (decimal)bo.GetType().GetProperty("Afektasi").GetValue(bo, null);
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
