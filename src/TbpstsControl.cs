/*
 * Links TBP records to an STS record; each row names a TBP by Notbp, with its date, description
 * and amount. SetFilterKey copies the parent's unit, STS number, status, treasurer and dates.
 * Insert loads the chosen TBP to check that its date is not after the STS date, inserts the row,
 * and runs the TransferTBPkeSTS stored procedure; the same procedure also runs after every save
 * and delete. GetProperties sets titles, links and edit modes from the status code, a "tgltbp" web
 * setting, the draft state and Tglvalid.
 */
using System;
using System.Web.UI.WebControls;
using System.Reflection;
using System.Web;
using System.Web.UI;


using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Summary description for TbpstsControl
    /// </summary>
    [System.Serializable()]
    public class TbpstsControl : BaseDataControlUI, IDataControlUI
    {
        #region Field

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        private decimal _Nilai;

        public string Nosts
        {
            get { return _Nosts; }
            set { _Nosts = value; }
        }
        private string _Nosts;

        public string Notbp
        {
            get { return _Notbp; }
            set { _Notbp = value; }
        }
        private string _Notbp;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private string _Unitkey;

        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        private string _Kdunit;

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        private int _Idxkode;

        public DateTime Tgltbp
        {
            get { return _Tgltbp; }
            set { _Tgltbp = value; }
        }
        private DateTime _Tgltbp = DateTime.Today;

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        /// <summary>
        /// MinValue means no validation date; GetProperties checks against it when choosing the
        /// edit mode.
        /// </summary>
        private DateTime _Tglvalid = DateTime.MinValue;

        public string Uraitbp
        {
            get { return _Uraitbp; }
            set { _Uraitbp = value; }
        }
        private string _Uraitbp;

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        private string _Kdstatus;

        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }
        private string _Keybend;

        public DateTime Tglsts
        {
            get { return _Tglsts; }
            set { _Tglsts = value; }
        }
        /// <summary>
        /// Defaults to today until SetFilterKey copies the parent's STS date; Insert compares
        /// against this value.
        /// </summary>
        private DateTime _Tglsts = DateTime.Today;

        #endregion


        #region Ispeckle

        #endregion

        #region Bisnisproses

        public void Insert(string label)
        {

          // Unitkey must already be set by SetFilterKey, because it is trimmed here and a null
          // would throw. The TBP is loaded by the "PK" statement from unit and number only to read
          // its date.
          Notbp = Parameter.Key;
          TbpControl theBO = new TbpControl ();
          theBO.Unitkey = Unitkey.Trim();
          theBO.Notbp = Notbp.Trim();
          theBO.Load("PK");
          Tgltbp = theBO.Tgltbp;

          // Only the STS date is cut to midnight, and Tgltbp is compared as it is. A TBP on day 5
          // at midnight against an STS on day 5 at 14:30 passes as day 5 <= day 5. A TBP on day 6
          // throws, and nothing is inserted.
          if (Tgltbp  <= Tglsts.Date)
          {
            base.Insert(label);
            // The procedure runs only after the base insert returns, so a failed insert skips it.
            ExecSP("TransferTBPkeSTS");
          }
          else
            throw new System.Exception("Tanggal STS tidak boleh mendahului tanggal TBP!");
        }

        public void AfterSave() {
          // This is the same procedure Insert runs, so it follows every insert, save and delete of
          // a row.
          ExecSP("TransferTBPkeSTS");
        }

        public void AfterDelete() {
          ExecSP("TransferTBPkeSTS");
        }

        public Exception ValidateTotal(System.Web.HttpContext page) {
          Exception exception = null;
          return exception;
        }

        public CoreNET.Common.UI.IProperties GetProperties() {
         ViewListProperties properties = (ViewListProperties)base.GetProperties();

         properties.TitlePage = "Rincian STS Pendapatan";
         properties.TitleList = "Rincian STS Pendapatan";
         properties.TitleFilter = "Rincian STS Pendapatan";

         properties.StatementLabelForDeleteList = "";
         properties.StatementLabelForLoadList = "PK";
         properties.StatementLabelForSaveList = "";
         properties.StatementLabelForViewList = "All";

         properties.FindFields=new String[] {"Kode", "Uraian" };

         properties.ReadOnlyFields = new String[] { "Nosts","Unitkey", "Idxkode","Keybend" ,"Kdstatus", "Tglsts", "Tgltbp", "Notbp" ,"Uraitbp"};

         // Status "11" or "15" gets two title links and PageEntry 10. Any other status, including
         // null, gets the single "UYHD" link and keeps the base PageEntry.
         if (Kdstatus == "11" || Kdstatus == "15")
             {
              properties.TitleLinks = new String[]  { "TBP", "Penerimaan" };
              properties.PageEntry = 10;
              }
         else properties.TitleLinks = new String[]  { "UYHD" };

         properties.WidthForm = "80%";

         // A "tgltbp" setting of "Y" gives page 21 and grid 6 whatever the draft state or
         // validation date. Otherwise, draft mode uses Tglvalid (set gives 22 and 0, unset gives
         // 21 and 2), and non-draft always gives 22 and 0.
         if ( WebsetControl.GetValset(GetAdapter(), "tgltbp").Equals("Y")) {
              properties.ModePage = 21;
              properties.ModeGrid = 6;
          } else if (StsControl.ModeDraft(this)) {
              if (this.Tglvalid != DateTime.MinValue) {
                 properties.ModePage = 22;
                 properties.ModeGrid = 0;
              }
              else {
                 properties.ModePage = 21;
                 properties.ModeGrid = 2;
              }
            } else {
                properties.ModePage = 22;
                properties.ModeGrid = 0;
            }

         properties.EntryStyle = ConstantApp.EntryPageStyle.THREE_COLUMNS;

          properties.Footers = new Int32[] { 0, 0, 2, 1 };

          // Opens the detail list on tab index 2 by default.
          properties.DefaultTabListDetil = 2;

          return properties;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection  GetColumns() {
         DataControlFieldCollection dataControlFields = new DataControlFieldCollection  ();
         dataControlFields.Add(Fields.GetTextBoundField ("Notbp=No.TBP", typeof(string) )) ;
         dataControlFields.Add(Fields.GetTextBoundField ("Tgltbp=Tanggal", typeof(DateTime), 10 ));
         dataControlFields.Add(Fields.GetTextBoundField ("Uraitbp=Uraian" )) ;
         dataControlFields.Add(Fields.GetTextBoundField ("Nilai", typeof(decimal), 15 ));
         return dataControlFields;
        }

        public HashTableofParameterRow GetFilters(HttpContext page) {
            HashTableofParameterRow filters = new HashTableofParameterRow();
            // No filter rows are added, so no filter fields are offered.
            return filters;
        }


        public void SetFilterKey(CoreNET.Common.Base.BaseBO bo )
        {
          base.SetFilterKey(bo);

          Unitkey  = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
          Kdunit  = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
          Nosts  = (string)bo.GetType().GetProperty("Nosts").GetValue(bo, null);
          // Idxkode, Tglvalid and Tglsts are unboxed. The parent's properties must be exactly int
          // and DateTime and non-null, or these casts throw.
          Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
          Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
          Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
          Keybend = (string)bo.GetType().GetProperty("Keybend").GetValue(bo, null);
          // Tglsts is copied last and becomes the bound that Insert checks each TBP date against.
          Tglsts   = (DateTime)bo.GetType().GetProperty("Tglsts").GetValue(bo, null);

        }


        #endregion
    }
}
