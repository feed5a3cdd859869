/*
 * Holds the filter and page context for the detail rows of one SP2D and hands list, insert and
 * screen settings to the shared data-control base. SetFilterKey copies the header values from the
 * parent object, and SetPageKey reads the stage and code from the request. View then stamps those
 * header values onto every row the base returns, so each row carries the header's status and
 * dates. GetProperties picks the page and grid modes from draft state and the validation date. The
 * derived journal variant reuses all of this but forces both modes to zero.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;
using System.Collections;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Business Control untuk kelas <see cref="Sp2ddetd"/> [SP2DDETD].
    /// </summary>
    [Serializable]
    public class Sp2ddetdControl : BaseDataControlUI
    {
        /// <summary>
        /// Backing fields for the header context and row values; they only hold data between
        /// SetFilterKey, SetPageKey and the calls that read them.
        /// </summary>
        private String _Kdtahap;
        private Int32 _Idxkode;
        private String _Mtgkey;
        private decimal _Nilai;
        private String _Nojetra;
        private String _Nosp2d;
        private String _Unitkey;
        private String _Kdpers;
        private String _Kdper;
        private String _Nmper;
        private String _Type;
         private Int32 _Position;
         private String _Kdstatus;
        /// <summary>
        /// The DateTime fields start at default(DateTime), which GetProperties treats as "no
        /// validation date yet".
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
         private DateTime _Tglsko = new DateTime();
    private String _Idxsko; 
    private DateTime _Tglsp2d = new DateTime(); 

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public Int32 Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public String Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }

        public String Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }

        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public String Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        public String Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public String Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public Int32 Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        public String Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        public DateTime Tglsko
        {
            get { return _Tglsko; }
            set { _Tglsko = value; }
        }
        public String Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }
        public DateTime Tglsp2d
        {
            get { return _Tglsp2d; }
            set { _Tglsp2d = value; }
        }

        /// <summary>
        /// Loads rows through the base and writes the header values held on this control onto each
        /// row by reflection. Each row type must expose all six named properties, or GetProperty
        /// returns null and the SetValue call throws.
        /// </summary>
        public IList View(string label)
        {
            IList list = base.View(label);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("AllowSuperUser").SetValue(list[i],
                  base.AllowSuperUser, null);
                list[i].GetType().GetProperty("Tglsp2d").SetValue(list[i], this.Tglsp2d, null);
                list[i].GetType().GetProperty("Kdstatus").SetValue(list[i], this.Kdstatus, null);
                list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], Tglvalid, null);
                list[i].GetType().GetProperty("Tglsko").SetValue(list[i], Tglsko, null);
                list[i].GetType().GetProperty("Idxsko").SetValue(list[i], Idxsko, null);
            }
            return list;
        }

        /// <summary>
        /// The selected key is split on "-": for "ABC-D", Mtgkey becomes "ABC" and Type becomes
        /// "D", and the row is inserted. Any other Type throws instead. A key with only one part
        /// makes keys[1] throw IndexOutOfRangeException.
        /// </summary>
        public void Insert(string label)
        {
            string[] keys = base.Parameter.Key.Split(new String[] { "-" },
              StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = keys[0].Trim();
            Type = keys[1].Trim();
            if (Type.Equals("D"))
                base.Insert(label);
            else
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }

        /// <summary>
        /// Builds the list screen settings from the base settings, with the title taken from the
        /// code lookup for Idxkode.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties lp = (ViewListProperties)base.GetProperties();
            lp.TitleList = "Rincian SP2D " + ZkodeControl.GetKode(Idxkode);
            lp.StatementLabelForDeleteList = "";
            lp.StatementLabelForLoadList = "PK";
            lp.StatementLabelForSaveList = "";
            lp.StatementLabelForViewList = "All";
            lp.FindFields = new string[] { "Kode", "Uraian" };
            lp.ReadOnlyFields = new string[] { "Unitkey", "Nosp2d", "Kdper",
        "Nmper", "Nojetra", "Idxsko", "Tglsko", "Kdstatus", "AllowSuperUser" };
            lp.WidthForm = "80%";
            lp.ValidatedCol = 4;
            // In draft, a set Tglvalid gives page 22 and grid 0, and an unset Tglvalid gives page
            // 21 and grid 6. Outside draft the page is always 22 and the grid 0.
            if (Sp2dControl.ModeDraft(this))
            {
                if (Tglvalid != default(DateTime))
                {
                    lp.ModePage = 22;
                    lp.ModeGrid = 0;
                }
                else
                {
                    lp.ModePage = 21;
                    lp.ModeGrid = 6;

                }

            }
            else
            {
                lp.ModePage = 22;
                lp.ModeGrid = 0;
            }
            lp.Footers = new int[] { 0, 2, 1 };
            lp.EntryStyle = 2;
            return lp;
        }

        /// <summary>
        /// Three grid columns in order: Kdper shown as Kode with width 15, Nmper shown as Uraian,
        /// and Nilai shown as Jumlah with width 15.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            dcf.Add(Fields.GetTextBoundField("Kdper=Kode",
              typeof(String), 15));
            dcf.Add(Fields.GetTextBoundField("Nmper=Uraian",
              typeof(String)));
            dcf.Add(Fields.GetTextBoundField("Nilai=Jumlah",
              typeof(decimal), 15));

            return dcf;
        }

        /// <summary>
        /// Reads the header fields from the parent object by reflection after the base sets its own
        /// filter keys. The parent must expose each named property with a matching type, or the
        /// cast fails.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Nosp2d = (String)bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
            Tglsp2d = (DateTime)bo.GetType().GetProperty("Tglsp2d").GetValue(bo, null);
            Kdstatus = (String)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Idxsko = (String)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
            Tglsko = (DateTime)bo.GetType().GetProperty("Tglsko").GetValue(bo, null);
        }

        /// <summary>
        /// Any failure here is swallowed, so the steps after a failing one are skipped. For
        /// example, if the "kode" parameter is missing or not numeric, Idxkode keeps its old value
        /// and Nojetra is not set to "21".
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                Kdtahap = TahapControl.GetTahapan(page);
                Idxkode = int.Parse(page.Request["kode"]);
                Nojetra = "21";
            }
            catch (Exception)
            { }
        }
    }
    /// <summary>
    /// Uses the SP2D detail behaviour unchanged except for the screen modes, which it sets to page
    /// 0 and grid 0 after the parent's settings are built.
    /// </summary>
    [Serializable]
    public class Sp2ddetdjurControl : Sp2ddetdControl
    {
        public IProperties GetProperties()
        {
            ViewListProperties lp = (ViewListProperties)base.GetProperties();
            lp.ModePage = 0;
            lp.ModeGrid = 0;
            return lp;
        }
    }
}
