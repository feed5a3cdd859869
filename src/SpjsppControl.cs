/*
 * Describes a row keyed by Unitkey, Nospp and Nospj, and builds the list settings and grid columns
 * used to show such rows. SetFilterKey copies the parent's context fields onto this object by
 * reflection. GetProperties then reads Kdstatus, Idxkode and Tglvalid from those fields to choose
 * titles and modes. Until SetFilterKey runs, those fields hold their defaults: null, 0 and
 * DateTime.MinValue. Insert takes Nospj from the selected key. AfterSave and AfterDelete both end
 * with the same ExecSP call.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpjsppControl : BaseDataControlUI, IDataControlUI
    {
        #region Private Fields
        private decimal _Nilai;
        private string _Nospj;
        private string _Nospp;
        private string _Unitkey;
        private string _Kdunit;
        private int _Idxkode;
        private string _Keterangan;
        private string _Keybend;
        private string _Kdstatus;
        /// <summary>
        /// Has no initializer, so it stays DateTime.MinValue until SetFilterKey or a caller sets
        /// it; GetProperties passes it to CommonMethods.IsSah.
        /// </summary>
        private DateTime _Tglvalid;
        #endregion

        #region Private Fields Initialization
        /// <summary>
        /// These three dates start at DateTime.Today, the local date at midnight, when the object
        /// is constructed.
        /// </summary>
        private DateTime _Tgspp = DateTime.Today;
        private DateTime _Tglspj = DateTime.Today;
        private DateTime _Tglbuku = DateTime.Today;
        #endregion

        #region Properties
        public decimal Nilai
        {
            get
            {
                return _Nilai;
            }
            set
            {
                _Nilai = value;
            }
        }
        public string Nospj
        {
            get
            {
                return _Nospj;
            }
            set
            {
                _Nospj = value;
            }
        }
        public string Nospp
        {
            get
            {
                return _Nospp;
            }
            set
            {
                _Nospp = value;
            }
        }

        public DateTime Tgspp
        {
            get
            {
                return _Tgspp;
            }
            set
            {
                _Tgspp = value;
            }
        }

        public string Unitkey
        {
            get
            {
                return _Unitkey;
            }
            set
            {
                _Unitkey = value;
            }
        }

        public string Kdunit
        {
            get
            {
                return _Kdunit;
            }
            set
            {
                _Kdunit = value;
            }
        }
        #region Virtual
        public int Idxkode
        {
            get
            {
                return _Idxkode;
            }
            set
            {
                _Idxkode = value;
            }
        }
        public string Keterangan
        {
            get
            {
                return _Keterangan;
            }
            set
            {
                _Keterangan = value;
            }
        }
        public string Keybend
        {
            get
            {
                return _Keybend;
            }
            set
            {
                _Keybend = value;
            }
        }

        public DateTime Tglspj
        {
            get
            {
                return _Tglspj;
            }
            set
            {
                _Tglspj = value;
            }
        }

        public DateTime Tglbuku
        {
            get
            {
                return _Tglbuku;
            }
            set
            {
                _Tglbuku = value;
            }
        }
        public string Kdstatus
        {
            get
            {
                return _Kdstatus;
            }
            set
            {
                _Kdstatus = value;
            }
        }

        public DateTime Tglvalid
        {
            get
            {
                return _Tglvalid;
            }
            set
            {
                _Tglvalid = value;
            }
        }
        #endregion
        #endregion

        public SpjsppControl() : base() { }

        /// <summary>
        /// Always returns null and never reads the context, so no total check can fail here.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            Exception ret = null;
            return ret;
        }

        public void Insert(string label)
        {
            // Must be set before base.Insert so the inserted row carries the picked key as its
            // Nospj.
            Nospj = Parameter.Key;
            base.Insert(label);
        }

        /// <summary>
        /// AfterDelete runs the same ExecSP name, so both a save and a delete are followed by it.
        /// </summary>
        public void AfterSave()
        {
            ExecSP("TransferSPJkeSPP");
        }

        public void AfterDelete()
        {
            ExecSP("TransferSPJkeSPP");
        }

        /// <summary>
        /// Declared new, so a call through a BaseDataControlUI reference reaches the base version,
        /// not this one.
        /// </summary>
        public new IProperties GetProperties()
        {
            // The base result must be a ViewListProperties, or the cast throws
            // InvalidCastException.
            ViewListProperties ret = (ViewListProperties)base.GetProperties();
            ret.TitlePage = "Spjspp";
            ret.TitleList = "Rincian SPP";
            ret.StatementLabelForDeleteList = "";
            ret.StatementLabelForLoadList = "PK";
            ret.StatementLabelForSaveList = "";
            ret.StatementLabelForViewList = "All";
            // Kdstatus "22" gives a two-step breadcrumb; any other value, including null before
            // SetFilterKey, gives the single link.
            if (Kdstatus == "22")
                ret.TitleLinks = new string[] { "SPJ", "Rincian SPP" };
            else ret.TitleLinks = new string[] { "Pembebanan" };
            ret.FindFields = new string[] { "Kode", "Uraian" };
            // These fields are filled from the parent in SetFilterKey and are listed here as
            // read-only.
            ret.ReadOnlyFields = new string[] { "Nospp", "Unitkey", "Idxkode", "Kdstatus", "Keybend" };
            ret.PrimaryKeys = new string[] { "Unitkey", "Nospp", "Nospj" };
            ret.WidthForm = "80%";
            // Because && binds tighter than ||, this reads as (Idxkode == 2 && Kdstatus == "23")
            // || not draft, and either case gives grid and page mode 0. For example, Idxkode 2
            // with Kdstatus "23" gives 0/0 even in draft mode, while Idxkode 1 in draft mode
            // reaches the else branch.
            if (Idxkode == 2 && Kdstatus == "23" || !SppControl.ModeDraft(this))
            {
                ret.ModeGrid = 0;
                ret.ModePage = 0;
            }
            else
            {
                // The result is 0/0 only when IsSah(Tglvalid) is true and the user is not a super
                // user; otherwise it is grid 2 and page 23. So a super user keeps 2/23 even after
                // IsSah turns true.
                ret.ModeGrid = CommonMethods.IsSah(this.Tglvalid) && !AllowSuperUser ? 0 : 2;
                ret.ModePage = CommonMethods.IsSah(this.Tglvalid) && !AllowSuperUser ? 0 : 23;
            }
            ret.EntryStyle = 2;
            ret.Footers = new int[] { 0, 0, 2, 1 };
            return ret;
        }

        /// <summary>
        /// Unlike the other members here, this one is an override, so it replaces the base columns
        /// for every caller.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection ret = new DataControlFieldCollection();
            ret.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nospj=No.SPJ", typeof(string), 15));
            ret.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglspj=Tanggal", typeof(DateTime), 10));
            ret.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Keterangan"));
            ret.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal), 15));

            return ret;
        }

        /// <summary>
        /// Returns an empty filter table whatever the page holds.
        /// </summary>
        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow ret = new HashTableofParameterRow();
            return ret;
        }

        /// <summary>
        /// Runs base.SetFilterKey first, then reads eight public properties from the parent by
        /// reflection. If a property name is missing, GetProperty returns null and GetValue throws
        /// NullReferenceException. A value of another type makes the cast throw. Nothing catches
        /// here, so fields assigned before the failure keep their new values.
        /// </summary>
        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            Nospp = (string)bo.GetType().GetProperty("Nospp").GetValue(bo, null);
            Tgspp = (DateTime)bo.GetType().GetProperty("Tgspp").GetValue(bo, null);
            Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
            Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Keybend = (string)bo.GetType().GetProperty("Keybend").GetValue(bo, null);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }
    }

}
