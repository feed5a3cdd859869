/*
 * Holds one monthly value of one budget account, keyed by Unitkey, Kdtahap, Mtgkey and Kd_bulan,
 * and keeps the months consistent with the account total. Update saves a month and then acts on
 * the malokas setting. With "B" it writes the twelve-month sum back to the account and refreshes
 * the unit's cash row. With "T" it rebalances month 12 so the months add up to the account's
 * stored value. Any other setting raises an error after the save. UpdateBulan writes a whole year
 * from a total and a set of fractions, and GetProperties chooses grid modes from settings, stage
 * and approval checks.
 */
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using System;
using System.Collections;
using System.Web;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RaskblndControl : BaseDataControlUI, IDataControlUI, IDataControl
    {
        #region Attributes
        private int _Kd_bulan;
        private string _Ket_bulan;
        private int _Kdperiode;
        private string _Kdtahap;
        private string _Mtgkey;
        private string _Kdper;
        private string _Nmper;
        private decimal _Nilai;
        private string _Unitkey;
        private string _Type;
        private string _Kdunit;
        #endregion
        #region Properties
        public int Kd_bulan
        {
             get {return _Kd_bulan;}
             set {_Kd_bulan = value;}
        }
        public string Ket_bulan
        {
             get {return _Ket_bulan;}
             set {_Ket_bulan = value;}
        }
        public int Kdperiode
        {
             get {return _Kdperiode;}
             set {_Kdperiode = value;}
        }
        public string Kdtahap
        {
             get {return _Kdtahap;}
             set {_Kdtahap = value;}
        }
        public string Mtgkey
        {
             get {return _Mtgkey;}
             set {_Mtgkey = value;}
        }
        public string Kdper
        {
             get {return _Kdper;}
             set {_Kdper = value;}
        }
        public string Nmper
        {
             get {return _Nmper;}
             set {_Nmper = value;}
        }
        public decimal Nilai
        {
             get {return _Nilai;}
             set {_Nilai = value;}
        }
        public string Unitkey
        {
             get {return _Unitkey;}
             set {_Unitkey = value;}
        }
        public string Type
        {
             get {return _Type;}
             set {_Type = value;}
        }
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        #endregion

        #region Methods Add Ons

        /// <summary>
        /// Both branches return base.View(label). With malokas "T" the last row is flagged Selected
        /// through reflection, so each element type needs a writable bool Selected property.
        /// </summary>
        public IList View(string label)
        {
            IList l = null;
            if (Utility49.SESSION_EXP)
            {
                DaftunitControl ud = new DaftunitControl();
                ud.Kdunit = this.Kdunit;
                ud.View("Unitkerja");
                l = base.View(label);                
            }
            else
            {
                l = base.View(label);
            }

            for (int i = 0; i < l.Count; i++)
            {
                if (i == l.Count - 1 && WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    l[i].GetType().GetProperty("Selected").SetValue(l[i], true, null);
                }
            }

            return l;
        }

        public int Update(string label)
        {
            int r = 0;
            try
            {
                r += base.Update(label);
                if (WebsetControl.GetValset(GetAdapter(), "malokas") == "B")
                {
                    // Needs at least twelve rows, and treats the first twelve elements in list
                    // order as months 1 to 12.
                    IList l = View("Raskblnd", "All", this);
                    decimal total = 0;
                    for (int i = 1; i <=12; i++)
                    {
                        RaskblndControl o = (RaskblndControl)l[i - 1];
                        total += o.Nilai;
                    }

                    // The account's total becomes the sum of its months; for example, twelve
                    // months of 100 give 1200.
                    RaskdControl rd = new RaskdControl();
                    rd.Unitkey = Unitkey;
                    rd.Kdtahap = Kdtahap;
                    rd.Mtgkey = Mtgkey;
                    rd.Nilai = total;
                    rd.Update(label);

                    // Refreshes the unit's cash row for the edited month with the "Kas" total for
                    // this object's keys, under the current stage from TahapControl.
                    KasdControl ko = new KasdControl();
                    decimal tot = 0;
                    ko.Unitkey = Unitkey;
                    ko.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                    tot = UtilityBO.GetTotal("Kas", this, "Nilai");
                    ko.Kd_bulan = Kd_bulan;
                    ko.Nilai = tot;
                    ko.Update("");
                    
                }
                else if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    RaskdControl rd = new RaskdControl();
                    rd.Unitkey = Unitkey;
                    rd.Kdtahap = Kdtahap;
                    rd.Mtgkey = Mtgkey;
                    rd.Parameter = new BaseParameter();
                    // The account value is read here, and the month list is read after
                    // base.Update, so the sum includes the edit just saved.
                    rd.Load("PK");
                    decimal nil = rd.Nilai;

                    IList l = View("Raskblnd", "All", this);
                    decimal total = 0;
                    for (int i = 1; i <= 11; i++)
                    {
                        RaskblndControl o = (RaskblndControl)l[i - 1];
                        total += o.Nilai;
                    }
                    // Month 12 absorbs the rest: an account of 1200 whose months 1 to 11 sum to
                    // 1000 gets 200 in month 12. Editing month 12 itself skips this step. This
                    // object is left holding month 12 and the new value.
                    if (this.Kd_bulan != 12)
                    {
                        this.Kd_bulan = 12;
                        this.Nilai = nil - total;
                        r += base.Update(label);
                    }
                }
                else
                {
                    // The edit is already saved when this is thrown, and the message asks for the
                    // account to be matched by hand.
                    throw new Exception("Update rencana anggaran kas berhasil, tetapi kesamaam RKA dan rencana anggaran kas harus diedit secara manual karena setingan Update Tidak Otomatis!");
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            return r;
        }
        #endregion

        #region Methods Overrided
        /// <summary>
        /// Writes one row per fraction, numbering months from 1. An explicit null takes the
        /// fractions from KegunitControl.GetProsentase, while calling with no fractions passes an
        /// empty array and writes nothing. The last month's own fraction is never read: that month
        /// receives Nilai minus the others, so the rows sum to Nilai. With validreceh "Y", three
        /// thirds of 100 give 33.33, 33.33 and 33.34.
        /// </summary>
        public void UpdateBulan(decimal Nilai, params Pecahan[] Prosens)
        {
            if (Prosens == null)
            {
                Prosens = KegunitControl.GetProsentase(this, 1);
            }

            decimal val = 0;
            decimal total = 0;
            Exception failure = null;

            for (int i = 1; i <= Prosens.Length; i++)
            {
                if (i == Prosens.Length)
                {
                    val = Nilai - total;
                }
                else
                {
                    Pecahan p = Prosens[i - 1];
                    val = Math.Round(Nilai * p.Pembilang / p.Penyebut, 2);
                    // Unless validreceh is "Y", each share is rounded again by UtilityUI.Round at
                    // the digit GetMinDigit gives for it. The remainder month still restores the
                    // exact total.
                    if (!WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                    {
                        
                        val = (decimal)CoreNET.Common.UI.UtilityUI.Round(val, CoreNET.Common.UI.UtilityUI.GetMinDigit(val));
                    }
                    total += val;
                }

                // The parameter Nilai shadows the property, so this.Nilai is needed to set the
                // row's value.
                this.Kd_bulan = i;
                this.Nilai = val;

                // One failed month does not stop the rest; the first failure is raised after the
                // last month.
                try
                {
                    base.Update("");
                }
                catch (Exception ex)
                {
                    if (failure == null)
                    {
                        failure = ex;
                    }
                }
                if (failure != null && i == Prosens.Length)
                {
                    throw failure;
                }
               
            }
    
        }

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "RKA - Pendapatan";
            p.TitleList = "Nilai Rekening RKA Pendapatan";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian" };
            p.ReadOnlyFields = new string[] { "Kd_bulan", "Kdtahap", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Ket_bulan", "Kdunit" };
            p.WidthForm = "80%";
            p.RefreshParent = true;
            // With kncrka "T", the grid is read-only when IsAPBDSK or RkasahControl.IsSah is true.
            // Otherwise Listdaft decides: a null or empty list allows adding, and a non-empty list
            // shows the detail read-only.
            if (WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
            {
                
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))
                {
                    p.ModeGrid = ViewListProperties.GridViewOnly;
                    p.ModePage = ViewListProperties.ViewForList;
                }
                else
                {
                    if (Listdaft != null)
                    {
                        if (Listdaft.Count == 0)
                        {
                            p.ModeGrid = ViewListProperties.GridEditableAdd;
                            p.ModePage = ViewListProperties.EditableForListDetil;

                        }
                        else
                        {
                            p.ModeGrid = ViewListProperties.GridViewOnly;
                            p.ModePage = ViewListProperties.ViewForListDetil;
                        }
                    }
                    else
                    {
                        p.ModeGrid = ViewListProperties.GridEditableAdd;
                        p.ModePage = ViewListProperties.EditableForListDetil;
                    }
                }
                
            }
            else
            {
                // Without kncrka "T", stages "1" and "2" from session also force read-only.
                // Session KDTAHAP is read only when both earlier checks are false, and it must be
                // present at that point.
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()) || GetAdapter().Session["KDTAHAP"].Equals("1")
                    || GetAdapter().Session["KDTAHAP"].Equals("2"))
                {
                    p.ModeGrid = ViewListProperties.GridViewOnly;
                    p.ModePage = ViewListProperties.ViewForList;
                }
                else
                {
                    if (Listdaft != null)
                    {
                        if (Listdaft.Count == 0)
                        {
                            p.ModeGrid = ViewListProperties.GridEditableAdd;
                            p.ModePage = ViewListProperties.EditableForListDetil;

                        }
                        else
                        {
                            p.ModeGrid = ViewListProperties.GridViewOnly;
                            p.ModePage = ViewListProperties.ViewForListDetil;
                        }
                    }
                    else
                    {
                        p.ModeGrid = ViewListProperties.GridEditableAdd;
                        p.ModePage = ViewListProperties.EditableForListDetil;
                    }
                }
            }
            p.Footers = new int[] {0, 2, 1 };
            p.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas"};
            // Twelve rows per page fit a full year on one page.
            p.PageSize = 12;
            p.EntryStyle = ViewListProperties.MASTER_FORM_WITH_DATAGRID;

            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kd_bulan=Bulan", typeof(String), 10));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
            c.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
               
            return c;
        }

        /// <summary>
        /// The parent must be a RaskdControl. Its keys are read by reflection, and its Listdaft is
        /// taken over for GetProperties to choose the grid mode.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Mtgkey = (String)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            Kdtahap = (String)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
            Kdunit = (String)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            this.Listdaft = ((RaskdControl)bo).Listdaft;
        }
        #endregion

      
    }
}
