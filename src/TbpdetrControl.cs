/*
 * Holds one detail line of a TBP record (account code, name, type and amount) and configures how
 * these lines are listed and edited. SetFilterKey copies the unit, TBP number, status, activity
 * and validation date from the parent TbpControl. SetPageKey reads the stage and code index from
 * the session and request. Insert takes Mtgkey and Type from the picked key and stores only
 * accounts of type "D". GetProperties then chooses edit modes from the parent's draft state and
 * Tglvalid.
 */
using System;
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
    /// Summary description for TbpdetrControl
    /// </summary>
    [System.Serializable()]
    public class TbpdetrControl : BaseDataControlUI, IDataControlUI
    {
        #region Field
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        private string _Kdtahap;

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }
        private int _Idxkode;

        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }
        private string _Kdpers;

        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }
        private string _Nojetra;

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }
        private string _Kdper;

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }
        private string _Nmper;

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private string _Type;

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        private decimal _Nilai;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private string _Unitkey;

        public string Notbp
        {
            get { return _Notbp; }
            set { _Notbp = value; }
        }
        private string _Notbp;

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        private string _Mtgkey;

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        private string _Kdkegunit;

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        private int _Position;

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        private string _Kdstatus;

       public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        /// <summary>
        /// Stays at DateTime.MinValue, the default, until SetFilterKey copies the parent's date.
        /// GetProperties treats MinValue as not yet validated.
        /// </summary>
        private DateTime _Tglvalid;

        #endregion


        #region Ispeckle

        /// <summary>
        /// Always returns "0", so GetProperties sets the footers and never the tree keys.
        /// </summary>
        public String GetMode() {
            return "0";
        }

        #endregion

        #region Bisnisproses

        public void Insert(string label)
        {
          string theKey = Parameter.Key;
          // The key is split into at most three parts, so any dashes after the second stay in the
          // last part: "M7-D-x-y" gives "M7", "D" and "x-y". Only the first two parts are used. A
          // key with no dash yields one token, so tokens[1] throws, and that is rethrown as a
          // general exception with a fixed message.
          string[] tokens = theKey.Split(new Char[] { '-' }, 3);

          try {
              Mtgkey = tokens[0];
              Type   = tokens[1];
          } catch (Exception ign) {
              throw new Exception("Error di Tbpdetr.Insert(label) line 282 !");
          }

          // Equals is exact, so only "D" with no spaces or other case is inserted; any other type
          // throws with a message rejecting the account.
          if (Type.Equals("D"))
             base.Insert(label);
           else
             throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }
        public IProperties GetProperties() {
         ViewListProperties properties = (ViewListProperties)base.GetProperties();

         properties.TitlePage = "TBP - BELANJA LANGSUNG";
         properties.TitleList = "Rincian TBP BELANJA LANGSUNG";
         properties.TitleFilter = "Unit Organisasi";

         properties.StatementLabelForDeleteList = "";
         properties.StatementLabelForLoadList = "PK";
         properties.StatementLabelForSaveList = "";
         properties.StatementLabelForViewList = "All";

         properties.FindFields=new String[] {"Kode", "Uraian" };

         properties.ReadOnlyFields = new String[] { "Kdper","Nmper","Notbp", "Unitkey","Kdkegunit" };

         properties.WidthForm = "80%";
         // In draft mode, a set Tglvalid gives page 22 and grid 0, and an unset one gives page 21
         // and grid 6. Outside draft mode, 22 and 0 always apply.
         if (TbpControl.ModeDraft(this)) {
            if (this.Tglvalid != DateTime.MinValue) {
               properties.ModePage = 22;
               properties.ModeGrid = 0;
               }
            else {
               properties.ModePage = 21;
               properties.ModeGrid = 6;
               }
            }
            else {
                properties.ModePage = 22;
                properties.ModeGrid = 0;
            }

        properties.EntryStyle = ConstantApp.EntryPageStyle.THREE_COLUMNS;
          // With GetMode fixed at "0", this branch is never taken and the next one always is.
          if (GetMode() == "1") {
             properties.TreeKeys = new String[] { "Kdkegunit", "Kdper","Nmper","Type"};
          }
          if (GetMode() == "0" ) {
             properties.Footers = new Int32[] { 0,2, 1, 1 };
          }

          return properties;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection  GetColumns() {
         DataControlFieldCollection dataControlFields = new DataControlFieldCollection  ();
         dataControlFields.Add(Fields.GetTextBoundField ("Kdper=Kode", typeof(string), 15));
         dataControlFields.Add(Fields.GetTextBoundField( "Nmper=Uraian", typeof(string)));
         dataControlFields.Add(Fields.GetTextBoundField ("Nilai=Jumlah", typeof(decimal), 15));

         return dataControlFields;
        }

        /// <summary>
        /// Any step that fails skips the ones after it without an error; the stage and Nojetra "12"
        /// are set before the parses.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page) {
           try {
           // Kdtahap is a plain cast of the session value, so a missing key gives null rather than
           // an exception. Int32.Parse on a missing "kode" throws, leaving Idxkode and Position at
           // their earlier values.
           Kdtahap = (string)page.Session["KDTAHAP"];
           Nojetra = "12";
           Idxkode = Int32.Parse(page.Request["kode"]);
           int posNo = Int32.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
           Position = posNo;
           } catch (Exception ign) {

           }
        }


        public void SetFilterKey(CoreNET.Common.Base.BaseBO bo )
        {
          base.SetFilterKey(bo);

          // Strings are copied by reflection without trimming, so the parent must have these four
          // string properties.
          Unitkey  = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
          Notbp  = (string)bo.GetType().GetProperty("Notbp").GetValue(bo, null);
          Kdstatus= (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
          Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
          // The cast requires a TbpControl parent. Any other BaseBO throws InvalidCastException
          // here, after the string fields have already been set.
          Tglvalid = ((TbpControl)bo).Tglvalid;

        }

        #endregion
    }
}
