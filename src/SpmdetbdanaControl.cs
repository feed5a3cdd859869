/*
 * Holds one Kddana row with its amount Nilai under an SPM account line identified by Mtgkey, Nospm
 * and Unitkey. SetPageKey sets the stage, and SetFilterKey copies the three parent values that
 * ValidateTotal later passes on. Insert takes Kddana from the parameter key. Update checks the new
 * amount with Val_dpabdana and restores Nilai from the session object on failure, and Delete and a
 * validated Update both run the UPsbdana statement afterwards.
 */
using System;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web;

namespace Talteno.Valid49.BO
{
    #region CLASSFILE
    [Serializable]
    public class SpmdetbdanaControl : BaseDataControlUI
    {
        private string _Kddana;
        public string Kddana
        {
            set {
                _Kddana = value;
            }
            get {
                return _Kddana;
            }
        }
        private string _Nmdana;
        public string Nmdana
        {
            set {
                _Nmdana = value;
            }
            get {
                return _Nmdana;
            }
        }
        private string _Mtgkey;
		public string Mtgkey
		{
			set {
				_Mtgkey = value;
			}
			get {
				return _Mtgkey;
			}
        }        private string _Nospm;
		public string Nospm
		{
			set {
				_Nospm = value;
			}
			get {
				return _Nospm;
			}
        }        private string _Unitkey;
		public string Unitkey
		{
			set {
				_Unitkey = value;
			}
			get {
				return _Unitkey;
			}
        }        private string _Kdtahap;
		public string Kdtahap
		{
			set {
				_Kdtahap = value;
			}
			get {
				return _Kdtahap;
			}
        }        private decimal _Nilai;
		public decimal Nilai
		{
			set {
				_Nilai = value;
			}
			get {
				return _Nilai;
			}
		}
        #endregion

        #region UIFILE
        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Rincian SPM- Sumber Dana";
            prop.TitleList = "Rincian SPM- Sumber Dana";
            prop.TitleFilter = "Pilih parameter di bawah ini ";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            
            // The row is keyed by Kddana, Mtgkey, Unitkey and Nospm, and all four are also
            // read-only, as are Nmdana and Kdtahap, leaving Nilai as the only grid column not
            // read-only.
            prop.PrimaryKeys = new string[] { "Kddana", "Mtgkey", "Unitkey", "Nospm" };
            prop.ReadOnlyFields = new string[] { "Mtgkey", "Nospm", "Unitkey", "Kddana", "Nmdana", "Kdtahap" };
           

            prop.WidthForm = "75%";
            prop.PageSize = 5;
            prop.EntryStyle = 2;


            prop.ModePage = 26;

            prop.ModeGrid = 0;
            prop.Footers = new int[] { 0, 2,1 }; 
            prop.RefreshParent = true;
            return prop;
        }
        public void SetPageKey(HttpContext page)
        {
            // Kdtahap is filled only here, so this must run before ValidateTotal, which passes it
            // to the stored procedure.
            Kdtahap = TahapControl.GetTahapan(page);
        }
        public void SetPrimaryKey()
        {
        }
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            Nospm = (string)bo.GetType().GetProperty("Nospm").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
             cols.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
             cols.Add(Fields.GetTextBoundField("Nilai", typeof(decimal),15));
             return cols;
        }
        public new void Insert(string label)
        {
            string key = base.Parameter.Key; 
            // As in the SK PPKD detail, the key is split on '-' and its trimmed first part becomes
            // Kddana; a key with no non-empty part throws at str[0].
            string[] str = key.Split(new string[] { "-" },StringSplitOptions.RemoveEmptyEntries);
            Kddana = str[0].Trim();
            base.Insert(label);
        }
        public Exception ValidateTotal(HttpContext page, int n)
        {
            // An n of -1 skips the check and returns null; Update passes 1.
            if (n == -1) return null;
            Exception err = null;
            
            // Val_dpabdana runs for this unit, stage, account and Kddana with Dok set to SPM. Its
            // first row must give three decimals, read as dpanilai, spdnilai and sisa, and an
            // empty list throws at list[0].
            SbdanabControl bctrl = new SbdanabControl();
            bctrl.Unitkey = Unitkey;
            bctrl.Kdtahap = Kdtahap;
            bctrl.Mtgkey = Mtgkey;
            bctrl.Kddana = Kddana;
            bctrl.Dok = "SPM";
            IList list = ((BaseDataControlUI)bctrl).ExecSP("Val_dpabdana");
            object[] vals = (object[])list[0];
            decimal dpanilai = (decimal)vals[0];
            decimal spdnilai = (decimal)vals[1];
            decimal sisa = (decimal)vals[2];
            // Only a negative sisa fails, and the message shows spdnilai against dpanilai
            // formatted with #,##0.00, so 2500000 prints as 2,500,000.00.
            if (sisa < 0) err = new Exception("Nilai Sumber Dana ("+spdnilai.ToString("#,##0.00")+") melebihi Sisa Sumber Dana Rekening DPA ("+dpanilai.ToString("#,##0.00")+") !");
            return err;
    	}

        /// <summary>
        /// The "UPsbdana" resync runs after the delete so the totals follow the removed row.
        /// </summary>
        public new int Delete(string label)
        {
            // The count returned is the delete's, not the resync's.
            int j = base.Delete(label);
            base.Update("UPsbdana");
            return j;
        }
        public new int Update(string label)
        {
            int i = base.Update(label);
            // Superusers and updates that changed no rows are not validated.
            if (!base.AllowSuperUser)
                if (i > 0)
                {
                    Exception err = ValidateTotal(base.GetAdapter(),1);
                    if (err != null)
                    { // rollback
                        // On failure Nilai is taken from the object stored in the session under
                        // SESSION_CURRENT_OBJECT and written back before the error is thrown, so
                        // the UPsbdana below never runs for a rejected amount.
                        SpmdetbdanaControl ctrl = (SpmdetbdanaControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                        Nilai = ctrl.Nilai;
                        i = base.Update(label);
                        throw err;
                    }
                    base.Update("UPsbdana");
                }
            else if (i > 0)
                base.Update("UPsbdana");
            return i;
        }
        #endregion
    }
}
