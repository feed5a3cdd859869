/*
 * Three grid controls: two subclasses of DaskblndControl that share the XMLName "Daskblnd", and
 * SpjdetdControl, a detail control filled from a PspjControl header. DasktrwdControl marks the
 * last row of its view as selected and, on update, spreads one entered Nilai over three
 * consecutive Kd_bulan rows. DaskdKasControl chooses its view label from
 * WebsetControl.IsPeriodBulan rather than from the label it is given. SpjdetdControl takes
 * Unitkey, Nospj and Tglsah from its header in SetFilterKey and its page keys from the request and
 * session in SetPageKey. GetProperties then uses Tglsah and PspjControl.ModeDraft to pick the page
 * and grid modes.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DasktrwdControl : DaskblndControl, IDataControlUI
    {
        public DasktrwdControl()
        {
            XMLName = "Daskblnd";
        }

        /// <summary>
        /// Returns the base view with only its last row marked Selected, which is set through
        /// reflection. Each row type therefore needs a public writable Selected property, or
        /// GetProperty returns null and the call throws. An empty list is returned unchanged.
        /// </summary>
        public IList View(string label)
        {
            IList list = base.View(label);
            for (int i = 0; i < list.Count; i++)
            {
                if (i == (list.Count - 1))
                {
                    list[i].GetType().GetProperty("Selected").SetValue
                        (list[i], true, null);
                }
            }
            return list;
        }

        /// <summary>
        /// Writes three rows per call. Kd_bulan is taken as a Triwulan number n, and rows n*3-2
        /// through n*3 are updated in turn. Only the last of them gets the entered Nilai; the two
        /// before it are set to 0. Example: Kd_bulan 2 with Nilai 900 updates rows 4 and 5 with 0
        /// and row 6 with 900. The result is the sum of the three base update counts. After the
        /// call, Kd_bulan holds n*3 rather than n, and Nilai holds the entered value.
        /// </summary>
        public int Update(String label)
        {
            int ret = 0;
            int from = Kd_bulan * 3;
            int kd_bulan = from - 2;
            // The entered amount is copied before the loop because the loop overwrites this.Nilai
            // with 0 on its first two passes.
            decimal Nilai = this.Nilai;
            while (kd_bulan <= from)
            {
                this.Kd_bulan = kd_bulan;
                this.Nilai = kd_bulan == from ? Nilai : 0;
                ret += base.Update(label);
                kd_bulan++;
            }
            return ret;
        }

       
        /// <summary>
        /// Layers read-only fields, find fields and the view label "Trw" over the base properties.
        /// The cast assumes base.GetProperties returns a ViewListProperties.
        /// </summary>
        public IProperties GetProperties()
        {
           
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleList = "NILAI REKENING";
            prop.TitleFilter = "NILAI REKENING";
            prop.StatementLabelForDeleteList = string.Empty;
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = string.Empty;
            prop.StatementLabelForViewList = "Trw";
            prop.FindFields = new String[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new String[] { "Kd_bulan", "Kdtahap", "Mtgkey", "Unitkey", "Kdper",
                "Nmper", "Ket_bulan" };
            prop.WidthForm = "80%";
            prop.ModePage = 0;
            prop.Footers = new int[] { 0, 2, 1 };
            prop.PageSize = 12;
            return prop;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection(); 
            
            columns.Add(Fields.GetTextBoundField("Kd_bulan=Triwulan", typeof(string), 10));
            columns.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));

            columns.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
            return columns;
        }
        
    }

    [Serializable]
    public class DaskdKasControl : DaskblndControl, IDataControlUI
    {
        public DaskdKasControl()
        {
            base.XMLName = "Daskblnd";
        }

        /// <summary>
        /// The label argument is not used. The view label is "Kas" when WebsetControl.IsPeriodBulan
        /// returns true for the current adapter, and "KasTrw" otherwise.
        /// </summary>
        public IList View(string label)
        {
            IList list = null;
            if (WebsetControl.IsPeriodBulan(GetAdapter()))
            {
                list = base.View("Kas");
            }
            else
            {
                list = base.View("KasTrw");
            }
            return list;
        }

        /// <summary>
        /// Always returns null, so no entry is rejected at this level.
        /// </summary>
        public Exception ValidateValue(System.Web.HttpContext page)
        {
            return null;
        }

        public IProperties GetProperties()
        {

            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.ValidatedCol = 4;
            prop.ModePage = 0;
            prop.ModeGrid = 0;
            prop.Footers = new int[] { 0, 2, 1 };
            prop.TitleLinks = new string[] { "Anggaran Kas" };
            return prop;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
            return columns;
        }

        /// <summary>
        /// Copies Unitkey, Kdtahap, Kd_bulan and Idxdask from the parent by reflection, so any
        /// BaseBO with those public properties is accepted. Any exception, such as a missing
        /// property or a Kd_bulan that is not an int, is caught and discarded. Fields copied before
        /// the failure keep their new values, and base.SetFilterKey is then skipped.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            try
            {
                this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                this.Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
                this.Idxdask = (string)bo.GetType().GetProperty("Idxdask").GetValue(bo, null);
                base.SetFilterKey(bo);
            }
            catch (Exception) { }
        }
    }

    [Serializable]
    public class SpjdetdControl : BaseDataControlUI, IDataControlUI
    {
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Nojetra;
        private string _Nospj;
        private string _Unitkey;
        private int _Idxkode;
        private string _Kdpers;
        private string _Kdper;
        private string _Nmper;
        private string _Kdtahap;
        private string _Type;
        /// <summary>
        /// Starts at the default DateTime, which GetProperties treats as not yet set.
        /// </summary>
        private DateTime _Tglsah = new DateTime();
        private int _Position;
        private string _Kdkegunit;

        public string Mtgkey
        {
            get
            {
                return _Mtgkey;
            }
            set
            {
                _Mtgkey = value;
            }
        }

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

        public string Nojetra
        {
            get
            {
                return _Nojetra;
            }
            set
            {
                _Nojetra = value;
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

        public string Kdpers
        {
            get
            {
                return _Kdpers;
            }
            set
            {
                _Kdpers = value;
            }
        }

        public string Kdper
        {
            get
            {
                return _Kdper;
            }
            set
            {
                _Kdper = value;
            }
        }

        public string Nmper
        {
            get
            {
                return _Nmper;
            }
            set
            {
                _Nmper = value;
            }
        }

        public string Kdtahap
        {
            get
            {
                return _Kdtahap;
            }
            set
            {
                _Kdtahap = value;
            }
        }

        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }

        public DateTime Tglsah
        {
            get
            {
                return _Tglsah;
            }
            set
            {
                _Tglsah = value;
            }
        }

        public int Position
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
            }
        }

        public string Kdkegunit
        {
            get
            {
                return _Kdkegunit;
            }
            set
            {
                _Kdkegunit = value;
            }
        }

        /// <summary>
        /// Outside draft mode, or in draft mode with Tglsah set, the page gets mode 22 with grid 0.
        /// Only a draft whose Tglsah is still the default DateTime gets mode 21 with grid 6.
        /// </summary>
        public IProperties GetProperties()
        {


            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "SPJ - Pendapatan";
            prop.TitleList = "Rincian SPJ Pendapatan";
            prop.TitleFilter = "Unit Organisasi";
            prop.StatementLabelForDeleteList = string.Empty;
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = string.Empty;
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new String[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new String[] { "Kdper", "Nmper", "Nospj", "Unitkey", "Nojetra" };
            prop.WidthForm = "80%";
            if (PspjControl.ModeDraft(this))
            {
                if (Tglsah != new DateTime())
                {
                    prop.ModePage = 22;
                    prop.ModeGrid = 0;
                }
                else
                {
                    prop.ModePage = 21;
                    prop.ModeGrid = 6;
                }
            }
            else
            {
                prop.ModePage = 22;
                prop.ModeGrid = 0;
            }
            prop.Footers = new int[] { 0, 2, 1 };
            prop.EntryStyle = EntryStyle.Modal;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
            return columns;
        }

        /// <summary>
        /// The parent must be a PspjControl; any other BaseBO makes the casts throw
        /// InvalidCastException. Because the base call runs first, its effects remain in place when
        /// that happens.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = ((PspjControl)bo).Unitkey;
            Nospj = ((PspjControl)bo).Nospj;
            Tglsah = ((PspjControl)bo).Tglsah;
        }

        /// <summary>
        /// Reads kode from the request and KDTAHAP and the SESSION_LINK2 value from the session,
        /// then sets Nojetra to "41". A missing or non-numeric kode or link value makes int.Parse
        /// throw. The exception is swallowed, so every field after the failing line, including
        /// Nojetra, keeps its previous value.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
            try
            {
                Idxkode = int.Parse(page.Request["kode"]);
                Kdtahap = (string)page.Session["KDTAHAP"];
                int position = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                Position = position;
                Nojetra = "41";
            }
            catch (Exception) { }
        }
    }
}
