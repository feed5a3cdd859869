/*
 * Backs a detail grid of financing entries attached to a parent BpkControl record. SetFilterKey
 * copies the parent's unit, number, status and validation date into this object. GetProperties
 * then uses that validation date and the parent's draft mode to choose between an editable and a
 * read-only page. SetPageKey fills the stage, a fixed Nojetra and the row index from the request,
 * and Insert passes the selected account to the base insert only when its type part is "D".
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Talteno.Valid49.UI;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BpkdetbControl : BaseDataControlUI
    {
        /// <summary>
        /// Defaults to the current date when the object is created, so a new entry starts dated
        /// today.
        /// </summary>
        private DateTime _Tglbpk = DateTime.Today;

        private String _Kdpers;

        public String Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }
        private String _Kdtahap;

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        private Int32 _Idxkode;

        public Int32 Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        private String _Nmper;
        public String Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }
        private String _Kdper;

        public String Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }
        private String _Nmjetra;

        public String Nmjetra
        {
            get { return _Nmjetra; }
            set { _Nmjetra = value; }
        }

        private String _Uraibpk;

        public String Uraibpk
        {
            get { return _Uraibpk; }
            set { _Uraibpk = value; }
        }

        private String _Penerima;

        public String Penerima
        {
            get { return _Penerima; }
            set { _Penerima = value; }
        }

        public DateTime Tglbpk
        {
            get { return _Tglbpk; }
            set { _Tglbpk = value; }
        }
        private String _Mtgkey;

        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        private Decimal _Nilai;

        public Decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        private String _Nobpk;

        public String Nobpk
        {
            get { return _Nobpk; }
            set { _Nobpk = value; }
        }
        private String _Nojetra;

        public String Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }
        private String _Unitkey;

        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private String _Type;

        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private String _Kdstatus;

        public String Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }
        /// <summary>
        /// Stays at the DateTime default until SetFilterKey copies the parent's value in;
        /// GetProperties treats that default as not yet validated.
        /// </summary>
        private DateTime _Tglvalid;
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        /// <summary>
        /// Parameter.Key is split on "-" with empty pieces dropped. The first piece, trimmed,
        /// becomes Mtgkey and the second becomes Type, so "A01 - D" gives Mtgkey "A01" and Type "D"
        /// and the base insert runs. Any other type throws with the message shown, and nothing is
        /// inserted. A key with no "-" leaves only one piece, so reading the second throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void Insert(String label) 
        {
            String[] par = new String[1] { "-" };
            String[] arr = Parameter.Key.Split(par, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = arr[0].Trim();
            Type = arr[1].Trim();
            if (Type.Equals("D"))
                base.Insert(label);
            else
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");

        }
        /// <summary>
        /// FindFields name the column headers from GetColumns rather than property names.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "BPK - BPK Pembiayaan";
            prop.TitleList = "BPK - BPK Pembiayaan";
            prop.TitleFilter = "BPK - BPK Pembiayaan";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new String[2] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new String[5] { "Unitkey", "Nobpk", "Kdper", "Nmper", "Nojetra" };
            prop.WidthForm = "80%";
            // Editing is offered only when the parent is in draft mode and Tglvalid is still the
            // DateTime default. A parent date copied in by SetFilterKey switches both page and
            // grid to view mode.
            if (BpkControl.ModeDraft(this))
            {
                BpkControl bpk = new BpkControl();
                if (this.Tglvalid != new DateTime())
                {
                    prop.ModePage = PageStyles.ViewPage;
                    prop.ModeGrid = GridStyles.ViewGrid;
                }
                else
                {
                    prop.ModePage = PageStyles.EditPage;
                    prop.ModeGrid = GridStyles.GridSbktbp;
                }

            }
            else
            {
                prop.ModePage = PageStyles.ViewPage;
                prop.ModeGrid = GridStyles.ViewGrid;
            }
            // Three entries, one for each of the three columns GetColumns returns.
            prop.Footers = new[] { 0, 2, 1 };
            prop.EntryStyle = EntryStyles.Tablerow;
            return prop;
        }

        /// <summary>
        /// Each field spec has the form "Property=Header"; Nmper is given no width argument, unlike
        /// the other two.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            fields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return fields;
        }
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();
            return row;
        }

        public void SetPageKey(HttpContext page)
        {
            // Any failure here, such as a missing or non-numeric "kode", is swallowed. In that
            // case Idxkode keeps its earlier value; the stage and Nojetra are set before it.
            try
            {
                Kdtahap = TahapControl.GetTahapan(page);
                // Set to the same fixed value on every call, whatever the request holds.
                Nojetra = "21"; 
                Idxkode = Int32.Parse(page.Request["kode"]);
            }
            catch (Exception ex)
            {
            }
        }
        
        /// <summary>
        /// The casts assume the filter object is a BpkControl; any other type throws
        /// InvalidCastException before the fields are copied. The copied Tglvalid is the value
        /// GetProperties checks.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = ((BpkControl)bo).Unitkey;
            Nobpk = ((BpkControl)bo).Nobpk;
            Kdstatus = ((BpkControl)bo).Kdstatus;
            Tglvalid = ((BpkControl)bo).Tglvalid;
        }

    }
}
