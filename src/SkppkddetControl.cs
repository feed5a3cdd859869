/*
 * Holds one detail line of an SK PPKD, an account Kdper with its amount Nilai, and checks that
 * amount against the DPA. SetFilterKey copies the unit, SK number, dates and stage from the parent
 * SkppkdControl, and Insert derives Mtgkey and Kdper from the request parameter. Update writes the
 * row and asks ValidateValue whether the DPA still has room; if it does not, Update restores Nilai
 * from the session object and throws. GetProperties picks grid and page modes by comparing the
 * validation date with the SK date.
 */
using System;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web;

namespace Talteno.Valid49.BO
{
    #region CLASSFILE
    [Serializable]
    public class SkppkddetControl : BaseDataControlUI
    {
    
        private string _Kdtahap;
        public string Kdtahap
        {
            set {
                _Kdtahap = value;
            }
            get {
                return _Kdtahap;
            }
        }
        private int _Idxkode;
        public int Idxkode
        {
            set {
                _Idxkode = value;
            }
            get {
                return _Idxkode;
            }
        }
        private string _Unitkey;
        public string Unitkey
        {
            set {
                _Unitkey = value;
            }
            get {
                return _Unitkey;
            }
        }
        private string _Nosk;
		public string Nosk
		{
			set {
				_Nosk = value;
			}
			get {
				return _Nosk;
			}
        }        private DateTime _Tglsk = DateTime.Today;
		public DateTime Tglsk
		{
			set {
				_Tglsk = value;
			}
			get {
				return _Tglsk;
			}
        }        private string _Ket;
		public string Ket
		{
			set {
				_Ket = value;
			}
			get {
				return _Ket;
			}
        }        private string _Mtgkey;
		public string Mtgkey
		{
			set {
				_Mtgkey = value;
			}
			get {
				return _Mtgkey;
			}
        }        private string _Kdper;
		public string Kdper
		{
			set {
				_Kdper = value;
			}
			get {
				return _Kdper;
			}
        }        private string _Nmper;
		public string Nmper
		{
			set {
				_Nmper = value;
			}
			get {
				return _Nmper;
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
        }        private string _Type;
		public string Type
		{
			set {
				_Type = value;
			}
			get {
				return _Type;
			}
        }        private int _Position;
		public int Position
		{
			set {
				_Position = value;
			}
			get {
				return _Position;
			}
        }        private DateTime _Tglvalid = default(DateTime);
		/// <summary>
		/// Tglvalid starts at default(DateTime), the minimum value, so until SetFilterKey copies a
		/// real one it is earlier than any Tglsk.
		/// </summary>
		public DateTime Tglvalid
		{
			set {
				_Tglvalid = value;
			}
			get {
				return _Tglvalid;
			}
		}
        #endregion

        #region PROCEDUREFILE
        public new int Update(string label)
        {
            string clabel = Kdper.Substring(0,1);
            int i = base.Update(label);
            // Superusers skip the DPA check, and a write that changed no rows is not checked
            // either.
            if (!base.AllowSuperUser)
                if (i>0)
                {
                    Exception err = ValidateValue(base.GetAdapter(), 1);
                    if (err != null) { // rollback
                        // On a failed check Nilai is taken from the object stored in the session
                        // under SESSION_CURRENT_OBJECT and written again with the same label
                        // before the error is thrown. For example, raising Nilai from 100 to 150
                        // past the remaining DPA writes 100 back.
                        SkppkddetControl ctrl = (SkppkddetControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                        Nilai = ctrl.Nilai;
                        i = base.Update(label);
                        throw err;
                    }
                }
            return i;
        }

        public Exception ValidateValue(HttpContext page)
        {
            // The one-argument overload passes 0, and an n of 0 returns null at once, so only
            // callers passing another n reach the stored procedure.
            return ValidateValue(page, 0);
        }
        public Exception ValidateValue(HttpContext page, int n)
        {
            if (n == 0 || base.AllowSuperUser) return null;
            // ValidateSkppkdRekDpa runs through an SppdetrtlControl loaded with this line's unit,
            // account, stage and Mtgkey, with Idxkode fixed at 3.
            SppdetrtlControl ctrl = new SppdetrtlControl();
            ctrl.Unitkey = Unitkey;
            ctrl.Mtgkey = Mtgkey;
            ctrl.Idxkode = 3;
            ctrl.Kdtahap = Kdtahap;
            ctrl.Kdper = Kdper;
            IList result = null;
            result = ctrl.ExecSP("ValidateSkppkdRekDpa");
            if (result == null) return null;
            // The first result row is expected to hold three decimals, nDpa, nReal and nSisa; an
            // empty list or other column types make the index or casts throw.
            object[] values = (object[])result[0];
            decimal nDpa = (decimal)values[0];
            decimal nReal = (decimal)values[1];
            decimal nSisa = (decimal)values[2];
            // Only a negative nSisa fails. The message formats amounts with ###,##0.00, so
            // 1234567.5 shows as 1,234,567.50, and the inner exception carries the text -1.
            if (nSisa < 0)
                return new Exception("Nilai DPA = "+nDpa.ToString("###,##0.00")+". Realisasi DPA = "+nReal.ToString("###,##0.00")+
                    ". Nilai rekening "+this.Kdper+" ("+Nilai.ToString("###,##0.00")+") melebihi sisa DPA yang belum direalisasikan ("+nSisa.ToString("###,##0.00")+")!",new Exception("-1"));
            return null;
    	}

        public new void Insert(string label)
        {
            // The key is split on '-' with empty parts dropped, and its trimmed first part becomes
            // Mtgkey, so 'A1 - B2' gives 'A1'; a key with no non-empty part throws at str[0].
            string key = base.Parameter.Key; 
            string[] str = key.Split(new string[] { "-" },StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = str[0].Trim();
            Kdper = base.Parameter.Field;
            string clabel = Kdper.Substring(0,1);
            base.Insert(label);

        }
        #endregion

        #region UIFILE
        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Rincian SK PPKD";
            prop.TitleList = "Rincian SK PPKD";
            prop.TitleFilter = "";
            
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new String[] { "Kdper", "Nmper", "Nosk", "Unitkey", "Mtgkey", "Kdtahap" };
            prop.WidthForm = "80%";
            // An unset Tglvalid, or one before Tglsk, selects page mode 21 and grid mode 6; a
            // Tglvalid on or after Tglsk selects 0 and 0.
            if (this.Tglvalid < this.Tglsk) {
                prop.ModePage = 21;
                prop.ModeGrid = 6;
            } else {
                prop.ModePage = 0;
                prop.ModeGrid = 0;
            }
            prop.Footers = new int[] { 0, 2, 1 };
            prop.PageEntry = 10;
            prop.EntryStyle = 2;
            return prop;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
             cols.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string),15));
             cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
             cols.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal),15));
             return cols;
        }
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // bo must be a SkppkdControl or the cast throws, and its Unitkey and Nosk must be
            // non-null for Trim.
            Unitkey = ((SkppkdControl)((object)bo)).Unitkey.Trim();
            Nosk = ((SkppkdControl)((object)bo)).Nosk.Trim();
            Tglsk = ((SkppkdControl)((object)bo)).Tglsk;
            Tglvalid = ((SkppkdControl)((object)bo)).Tglvalid;
            Kdtahap = ((SkppkdControl)((object)bo)).Kdtahap;
        }
        #endregion
    }
}
