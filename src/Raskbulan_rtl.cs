/*
 * Three list controls for per-period amount rows share one set of fields, with Kd_bulan as the row
 * index and Nilai as the amount. RaskblnrtlControl writes a row and then rebalances according to
 * the "malokas" setting. Under "B" it pushes the sum of twelve rows up to a RaskrtlControl record
 * and a KasrtlControl record. Under "T" it makes row 12 the parent total minus rows 1 to 11. Any
 * other value makes it throw after the write. RasktrwrtlControl spreads one entry over three rows,
 * and RaskrtlKasControl picks its view by period setting. SetFilterKey must run first, since it
 * copies the keys and the Listdaft list that Update and GetProperties depend on.
 */
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class RaskblnrtlControl : BaseDataControlUI
    {
        /// <summary>
        /// Row index; the update loops and UpdateBulan assign it as 1, 2, 3 and so on, and
        /// RasktrwrtlControl takes it as a group number before expanding it.
        /// </summary>
        private int _Kd_bulan;
        private string _Ket_bulan;
        private int _Kdperiode;
        private string _Kdtahap;
        private string _Mtgkey;
        private string _Kdper;
        private string _Nmper;
        /// <summary>
        /// Amount for the row; Update and UpdateBulan overwrite it on this instance while writing
        /// rows.
        /// </summary>
        private decimal _Nilai;
        private string _Unitkey;
        private string _Type;
        private string _Kdunit;
        public int Kd_bulan { get { return _Kd_bulan; } set { _Kd_bulan = value; } }
        public string Ket_bulan { get { return _Ket_bulan; } set { _Ket_bulan = value; } }
        public int Kdperiode { get { return _Kdperiode; } set { _Kdperiode = value; } }
        public string Kdtahap { get { return _Kdtahap; } set { _Kdtahap = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } }
        public string Nmper { get { return _Nmper; } set { _Nmper = value; } }
        public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        public string Type { get { return _Type; } set { _Type = value; } }
        public string Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }

        //view
        public override IList View(string label)
        {
            IList bos = null;
            // Both branches return base.View(label); the first also runs a DaftunitControl view
            // for Kdunit, whose result is not kept.
            if (Utility49.SESSION_EXP)
            {
                DaftunitControl bo = new DaftunitControl();
                bo.Kdunit = Kdunit;
                bo.View("Unitkerja");
                bos = base.View(label);
            }
            else
            {
                bos = base.View(label);
            }
            for (int i = 0; i < bos.Count; i++)
            {
                // Only the last row is flagged Selected, and only under "malokas" = "T", where
                // that row is the one Update recomputes as the remainder. Because of
                // short-circuiting, the setting is read just once, on the last pass.
                if (i == bos.Count - 1
                    && WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    bos[i].GetType().GetProperty("Selected").SetValue(bos[i], true, null);
                }
            }
            return bos;
        }

        /// <summary>
        /// Returns the sum of the counts from each base.Update call; a single edit can add up to
        /// two writes.
        /// </summary>
        public int Update(string label)
        {
            int result = 0;
            try
            {
                // The edited row is saved first, so the views read below already include the new
                // amount.
                result += base.Update(label);
                if (WebsetControl.GetValset(GetAdapter(), "malokas") == "B")
                {
                    IList bos = base.View("Raskblnrtl", "All", this);
                    decimal nilai = 0;
                    // Reads exactly the first twelve entries of the view, so the view must return
                    // at least twelve rows. For example, twelve rows of 100 give 1200.
                    for (int i = 1; i <= 12; i++)
                    {
                        RaskblnrtlControl bo = (RaskblnrtlControl)bos[i - 1];
                        nilai += bo.Nilai;
                    }
                    // The parent record with the same Unitkey, Kdtahap and Mtgkey receives the
                    // twelve-row sum as its Nilai.
                    RaskrtlControl tmp = new RaskrtlControl();
                    tmp.Unitkey = Unitkey;
                    tmp.Kdtahap = Kdtahap;
                    tmp.Mtgkey = Mtgkey;
                    tmp.Nilai = nilai;
                    tmp.Update(label);

                    KasrtlControl kas = new KasrtlControl();
                    decimal niss = 0;
                    kas.Unitkey = Unitkey;
                    // The stage comes from TahapControl.GetTahapan, not from this row's Kdtahap,
                    // and the amount from UtilityBO.GetTotal("Kas") for this Kd_bulan. The count
                    // from kas.Update is not added to result.
                    kas.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                    niss = UtilityBO.GetTotal("Kas", this, "Nilai");
                    kas.Kd_bulan = Kd_bulan;
                    kas.Nilai = niss;
                    kas.Update("");
                }
                else if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    RaskrtlControl rask = new RaskrtlControl();
                    rask.Unitkey = Unitkey;
                    rask.Kdtahap = Kdtahap;
                    rask.Mtgkey = Mtgkey;
                    rask.Parameter = new BaseParameter();
                    // Loads the parent record by primary key to get the total the twelve rows must
                    // match.
                    rask.Load("PK");
                    decimal Niss = rask.Nilai;
                    IList bos = base.View("Raskblnrtl", "All", this);
                    decimal nilai = 0;
                    // Sums rows 1 to 11 only. Example: a parent total of 1200 and rows 1 to 11
                    // summing to 1000 leave 200 for row 12.
                    for (int i = 1; i <= 11; i++)
                    {
                        RaskblnrtlControl bo = (RaskblnrtlControl)bos[i - 1];
                        nilai += bo.Nilai;
                    }
                    // When row 12 itself was edited, nothing is rebalanced. Otherwise this
                    // instance is turned into row 12, so the caller's object no longer holds the
                    // row it edited.
                    if (Kd_bulan != 12)
                    {
                        Kd_bulan = 12;
                        Nilai = Niss - nilai;
                        result += base.Update(label);
                    }
                }
                else
                {
                    // The row was already saved above, so the caller gets an exception even though
                    // the write went through.
                    throw new Exception("Update rencana anggaran kas berhasil, tetapi kesamaam RKA dan rencana anggaran kas harus diedit secara manual karena setingan Update Tidak Otomatis!");
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return result;
        }

        /// <summary>
        /// Splits Nilai over the fractions and writes one row per fraction, with Kd_bulan running
        /// from 1. When Prosens is null, three fractions come from KegunitControl.GetProsentase. An
        /// empty array writes nothing.
        /// </summary>
        public void UpdateBulan(decimal Nilai, params Pecahan[] Prosens)
        {
            if (Prosens == null)
            {
                Prosens = KegunitControl.GetProsentase(this, 3);
            }
            decimal total = 0;
            decimal sisa = 0;
            for (int i = 1; i <= Prosens.Length; i++)
            {
                // The last row takes whatever remains, so the rows always add up to Nilai and the
                // last fraction is never used. Example: 100 split in thirds gives 33.33, 33.33 and
                // 33.34, before any further rounding.
                if (i == Prosens.Length)
                {
                    sisa = Nilai - total;
                }
                else
                {
                    Pecahan pc = Prosens[i - 1];
                    sisa = Math.Round((Nilai * pc.Pembilang) / pc.Penyebut, 2);
                    // Unless "validreceh" is "Y", each share is rounded again by UtilityUI, and
                    // any difference lands in the last row.
                    if (!WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                    {
                        sisa = (decimal)UtilityUI.Round(sisa, UtilityUI.GetMinDigit(sisa));
                    }
                    total += sisa;
                }
                Kd_bulan = i;
                this.Nilai = sisa;
                // Each row is written on its own, so rows saved before a failing write stay saved.
                try
                {
                    base.Update("");
                }
                catch (Exception) { throw; }
            }
        }

        /// <summary>
        /// Sets titles and view labels, then picks grid and page modes from the "kncrka" setting,
        /// the approval checks and Listdaft.
        /// </summary>
        public IProperties GetProperties()
        {
            IProperties prop = base.GetProperties();
            ViewListProperties prop2 = (ViewListProperties)prop;
            prop2.TitlePage = "RKA - Belanja Tidak Langsung";
            prop2.TitleList = "Nilai Rekening RKA Belanja Tidak Langsung";
            prop2.TitleFilter = "";
            prop2.StatementLabelForDeleteList = "";
            prop2.StatementLabelForLoadList = "PK";
            prop2.StatementLabelForSaveList = "";
            prop2.StatementLabelForViewList = "All";
            prop2.FindFields = new string[] { "Kode", "Uraian" };
            prop2.ReadOnlyFields = new string[] { "Kd_bulan", "Kdtahap", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Ket_bulan", "Kdunit" };
            prop2.WidthForm = "80%";
            prop2.RefreshParent = true;
            if (WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
            {
                // When the budget is approved, the locked modes apply. Otherwise a null or empty
                // Listdaft gives 4/23, and a filled Listdaft gives 0/26, unless "ukrtl" is "T",
                // which keeps 4/23.
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))
                {
                    prop2.ModeGrid = 0;
                    prop2.ModePage = 22;
                }
                else
                    if (Listdaft != null)
                    {
                        if (Listdaft.Count == 0)
                        {
                            prop2.ModeGrid = 4;
                            prop2.ModePage = 23;
                        }
                        else if (WebsetControl.GetValset(GetAdapter(), "ukrtl").Equals("T"))
                        {
                            prop2.ModeGrid = 4;
                            prop2.ModePage = 23;
                        }
                        else
                        {
                            prop2.ModeGrid = 0;
                            prop2.ModePage = 26;
                        }
                    }
                    else
                    {
                        prop2.ModeGrid = 4;
                        prop2.ModePage = 23;
                    }
            }
            else
            {
                // Here KDTAHAP values "1" or "2" also lock the grid, and "ukrtl" is not checked.
                // Session["KDTAHAP"] must be set, or the Equals call fails.
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter())
                    || GetAdapter().Session["KDTAHAP"].Equals("1") || GetAdapter().Session["KDTAHAP"].Equals("2"))
                {
                    prop2.ModeGrid = 0;
                    prop2.ModePage = 22;
                }
                else
                    if (Listdaft != null)
                    {
                        if (Listdaft.Count == 0)
                        {
                            prop2.ModeGrid = 4;
                            prop2.ModePage = 23;
                        }
                        else
                        {
                            prop2.ModeGrid = 0;
                            prop2.ModePage = 26;
                        }
                    }
                    else
                    {
                        prop2.ModeGrid = 4;
                        prop2.ModePage = 23;
                    }
            }
            prop2.Footers = new int[] { 0, 2, 1 };
            prop2.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas", "Sumber Dana" };
            prop2.PageSize = 12;
            prop2.EntryStyle = 2;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection Collections = new DataControlFieldCollection();
            Collections.Add(Fields.GetTextBoundField("Kd_bulan=Bulan", typeof(string), 10));
            Collections.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
            Collections.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return Collections;
        }

        /// <summary>
        /// bo must expose Unitkey, Mtgkey, Kdtahap and Kdunit as string properties and must be a
        /// RaskrtlControl. If the cast fails, the keys assigned before it are already set.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Mtgkey = (String)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            this.Kdtahap = (String)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
            Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            Listdaft = ((RaskrtlControl)bo).Listdaft;
        }
    }

    [Serializable()]
    public class RasktrwrtlControl : RaskblnrtlControl
    {
        /// <summary>
        /// Uses the same XMLName as the base class, so its statements are shared, including the
        /// "Trw" view label.
        /// </summary>
        public RasktrwrtlControl()
        {
            this.XMLName = "Raskblnrtl";
        }

        public override IList View(string label)
        {
            // base.View is the parent override, which already runs the session branch and the
            // Selected marking.
            IList bos = base.View(label);
            for (int i = 0; i < bos.Count; i++)
            {
                if (i == bos.Count - 1 && WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    bos[i].GetType().GetProperty("Selected").SetValue(bos[i], true, null);
                }
            }
            return bos;
        }

        /// <summary>
        /// Kd_bulan n on input covers rows 3n-2 to 3n; the first two get 0 and the last gets the
        /// whole amount. Example: Kd_bulan 2 with Nilai 900 writes rows 4 and 5 as 0 and row 6 as
        /// 900.
        /// </summary>
        public int Update(string label)
        {
            int hasil = 0;
            int m = Kd_bulan * 3;
            int n = m - 2;
            decimal t = Nilai;
            Exception gagal = null;
            for (; n <= m; n++)
            {
                // Kd_bulan and Nilai are reset from n and t on every pass, so changes made by the
                // inner Update do not carry over to the next row. After return, the instance holds
                // the last row written.
                Kd_bulan = n;
                Nilai = (n < m ? 0 : t);
                try
                {
                    // Each write goes through RaskblnrtlControl.Update, so the "malokas" handling
                    // runs once per row.
                    hasil += base.Update(label);
                }
                catch (Exception exc)
                {
                    // Keeps only the first failure and carries on, so the other rows are still
                    // attempted before it is thrown.
                    if (gagal == null) gagal = exc;
                }
            }
            if (gagal != null) throw gagal;
            return hasil;
        }

        /// <summary>
        /// Starts from the parent's settings, including its grid and page modes and title links,
        /// and replaces only the titles and the view label.
        /// </summary>
        public new IProperties GetProperties()
        {
            IProperties prop = base.GetProperties();
            ViewListProperties prop2 = (ViewListProperties)prop;
            prop2.TitlePage = "NILAI REKENING";
            prop2.TitleList = "NILAI REKENING";
            prop2.TitleFilter = "NILAI REKENING";
            prop2.StatementLabelForDeleteList = "";
            prop2.StatementLabelForLoadList = "PK";
            prop2.StatementLabelForSaveList = "";
            prop2.StatementLabelForViewList = "Trw";
            prop2.FindFields = new string[] { "Kode", "Uraian" };
            prop2.ReadOnlyFields = new string[] { "Kd_bulan", "Kdtahap", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Ket_bulan" };
            prop2.WidthForm = "80%";
            prop2.Footers = new int[] { 0, 2, 1 };
            prop2.PageSize = 12;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection Collections = new DataControlFieldCollection();
            Collections.Add(Fields.GetTextBoundField("Kd_bulan=Triwulan", typeof(string), 10));
            Collections.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
            Collections.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return Collections;
        }
    }

    [Serializable()]
    public class RaskrtlKasControl : RaskblnrtlControl
    {
        public RaskrtlKasControl()
        {
            this.XMLName = "Raskblnrtl";
        }

        /// <summary>
        /// The label argument is ignored. The statement is "Kas" when the period setting is monthly
        /// and "KasTrw" otherwise, passed through the parent's View.
        /// </summary>
        public override IList View(string label)
        {
            IList ret = null;
            if (WebsetControl.IsPeriodBulan(GetAdapter()))
            {
                ret = base.View("Kas");
            }
            else
            {
                ret = base.View("KasTrw");
            }
            return ret;
        }

        /// <summary>
        /// Reports no validation error for any input.
        /// </summary>
        public new Exception ValidateValue(HttpContext page)
        {
            return null;
        }

        public new IProperties GetProperties()
        {
            IProperties prop = base.GetProperties();
            ViewListProperties prop2 = (ViewListProperties)prop;
            // Forces both modes to 0, whatever the parent chose from the approval checks and
            // Listdaft.
            prop2.ValidatedCol = 4;
            prop2.ModePage = 0;
            prop2.ModeGrid = 0;
            prop2.Footers = new int[] { 0, 2, 1 };
            prop2.TitleLinks = new string[] { "Anggaran Kas" };
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection Collections = new DataControlFieldCollection();
            Collections.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string)));
            Collections.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            Collections.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return Collections;
        }

        /// <summary>
        /// Copies Unitkey, Kdtahap and the boxed int Kd_bulan, then runs the parent copy, which
        /// sets Unitkey and Kdtahap again and adds Mtgkey, Kdunit and Listdaft. Any exception is
        /// swallowed, leaving only the fields assigned before it.
        /// </summary>
        public new void SetFilterKey(BaseBO bo)
        {
            try
            {
                this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
                base.SetFilterKey(bo);
            }
            catch (Exception)
            {
            }
        }
    }
}
