/*
 * Holds the monthly amounts of one revenue budget line, one row per month, under a parent
 * DaskdControl whose keys SetFilterKey copies in. Saving a month through Update also re-saves
 * month 12 as whatever the parent's total leaves after months 1 to 11, then refreshes a
 * KasdControl cash figure for each month it touched. UpdateBulan spreads one amount over the
 * months by fractions from KegunitControl and saves each month through Update. The remaining
 * members describe the list screen: its titles, grid mode, columns and entry rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class DaskblndControl : BaseDataControlUIEntry
    {

        private int _Kd_bulan;

        public int Kd_bulan
        {
            get { return _Kd_bulan; }
            set { _Kd_bulan = value; }
        }

        private string _Ket_bulan;

        public string Ket_bulan
        {
            get { return _Ket_bulan; }
            set { _Ket_bulan = value; }
        }

        private int _Kdperiode;

        public int Kdperiode
        {
            get { return _Kdperiode; }
            set { _Kdperiode = value; }
        }

        private string _Idxdask;

        public string Idxdask
        {
            get { return _Idxdask; }
            set { _Idxdask = value; }
        }
        private string _Mtgkey;

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        private string _Kdper;

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Nmper;

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }


        private decimal _Nilai;

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        private string _Unitkey;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Kdtahap;

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private int _Kd_bulan1;

        public int Kd_bulan1
        {
            get { return _Kd_bulan1; }
            set { _Kd_bulan1 = value; }
        }

        private int _Kd_bulan2;

        public int Kd_bulan2
        {
            get { return _Kd_bulan2; }
            set { _Kd_bulan2 = value; }
        }

        private DateTime _Tglvalid = new System.DateTime();
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// Returns the base list with its last row marked by setting a property named Selected
        /// through reflection, so every row type in the list must have that property; an empty list
        /// is returned untouched.
        /// </summary>
        public IList View(string label)
        {
            IList Olist = base.View(label);
            for (int i = 0; i < Olist.Count; i++)
            {
                if (i == Olist.Count - 1)
                {
                    Olist[i].GetType().GetProperty("Selected").SetValue(Olist[i], (Object)true, null);
                }
            }
            return Olist;
        }
        /// <summary>
        /// Saves this month, rebalances month 12 against the parent total, and pushes the cash
        /// totals; the returned count adds up every base.Update call, so it is higher when month 12
        /// was also written.
        /// </summary>
        public int Update(string label)
        {
            int i = 0;
            try
            {
                i += base.Update(label);
                // Loads the parent row by its keys to read the total that the twelve months must
                // add up to; Unitkey, Idxdask, Kdtahap and Mtgkey must already be set, as
                // SetFilterKey does.
                DaskdControl o = new DaskdControl();
                o.Unitkey = Unitkey;
                o.Idxdask = Idxdask;
                o.Kdtahap = Kdtahap;
                o.Mtgkey = Mtgkey;
                ((BaseBO)o).Parameter = new BaseParameter();
                ((BaseDataControl)o).Load("PK");
                decimal NilaiOld = o.Nilai;

                // Sums rows 1 to 11 of the saved list, so the list must hold at least eleven rows
                // or the index throws; the month just saved is already in it because base.Update
                // ran first.
                IList olist = base.View("Daskblnd", "All", this);
                decimal NilaiNew = 0;
                DaskblndControl z;
                for (int ix = 1; ix <= 11; ix++)
                {
                    z = (DaskblndControl)olist[ix - 1];
                    NilaiNew += z.Nilai;
                }
                KasdControl oKasd = new KasdControl();
                decimal NilaiKas = 0;
                oKasd.Unitkey = Unitkey;
                // The cash record uses the current stage from the adapter, not this row's Kdtahap.
                oKasd.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
                // Month 12 is the balancing month; editing it directly skips the rebalance, so its
                // value is kept as entered.
                if (Kd_bulan != 12)
                {
                    // Cash total for the edited month is computed and written before Kd_bulan is
                    // switched to 12, because GetTotal reads from this object.
                    NilaiKas = UtilityBO.GetTotal("Kas", this, "Nilai");
                    oKasd.Kd_bulan = Kd_bulan;
                    oKasd.Nilai = NilaiKas;
                    ((BaseDataControlUI)oKasd).Update("");

                    Kd_bulan = 12;
                    // Example: parent total 1200 and months 1 to 11 summing to 1050 give month 12
                    // a value of 150; if the eleven months exceed the parent, month 12 goes
                    // negative.
                    Nilai = NilaiOld - NilaiNew;
                    i += base.Update(label);
                }
                // Kd_bulan is 12 here in both branches, so this second cash write always covers
                // month 12.
                NilaiKas = UtilityBO.GetTotal("Kas", this, "Nilai");
                oKasd.Kd_bulan = Kd_bulan;
                oKasd.Nilai = NilaiKas;
                ((BaseDataControlUI)oKasd).Update("");

            }
            catch (Exception x)
            {
                // Failures reach the caller, but any row or cash record already written earlier in
                // the method stays written.
                throw x;
            }
            return i;
        }
        /// <summary>
        /// Splits the given amount over the months listed by GetProsentase, one month per fraction,
        /// in order from month 1.
        /// </summary>
        public void UpdateBulan(decimal Nilai)
        {
            Pecahan[] cPecahan = KegunitControl.GetProsentase(this, 1);
            decimal NilaiAwal = 0;
            decimal Val = 0;
            for (int i = 1; i <= cPecahan.Length; i++)
            {
                // The last month takes what the earlier rounded parts leave, so the months add up
                // exactly to the amount. Example: 1000 over three thirds gives 333.33, 333.33 and
                // then 333.34.
                if (i == cPecahan.Length) Val = Nilai - NilaiAwal;
                else
                {
                    Pecahan z = cPecahan[i - 1];
                    Val = Math.Round(Nilai * z.Pembilang / z.Penyebut, 2);
                    // Unless the validreceh setting is Y, each non-final share is rounded again
                    // through UtilityUI with a digit count taken from the value itself, and the
                    // final remainder absorbs the difference.
                    if (!WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y")) Val = (decimal)UtilityUI.Round(Val, UtilityUI.GetMinDigit(Val));
                    NilaiAwal += Val;
                }
                // Each month is saved through Update; its month-12 and cash refresh needs the
                // decree (Idxdask), which the spread leaves unset, so only the month is written.
                // A failing month does not stop the rest.
                Kd_bulan = i; this.Nilai = Val;
                try
                {
                    this.Update("Kas");
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Adds up Nilai over every month row stored under the decree's unit, decree index and
        /// Mtgkey; the stage key is not copied, so it is not part of this filter.
        /// </summary>
        public decimal GetTotal(DaskdControl cDask)
        {
            DaskblndControl o = new DaskblndControl();
            o.Unitkey = cDask.Unitkey;
            o.Idxdask = cDask.Idxdask;
            o.Mtgkey = cDask.Mtgkey;
            IList oList = o.View("All");
            decimal Total = 0;
            foreach (DaskblndControl oz in oList)
            {
                Total += oz.Nilai;
            }
            return Total;
        }
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "DPA - Pendapatan";
            prop.TitleList = "Nilai Rekening DPA Pendapatan";
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new String[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new String[] { "Kd_bulan", "Idxdask", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Ket_bulan", "Tglvalid", "AllowSuperUser" };

            prop.WidthForm = "80%";


            // The grid mode depends on draft mode and on whether Tglvalid marks the decree as
            // validated; a super user keeps the mode-4 grid even after validation.
            if (SkdaskControl.ModeDraft(this)) prop.ModeGrid = CommonMethods.IsSah(Tglvalid) && !AllowSuperUser ? 0 : 4;
            else prop.ModeGrid = 0;

            prop.ModePage = 0;
            prop.Footers = new int[] { 0, 2, 1 };

            prop.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas" };

            // One page holds twelve rows, the number of months Update balances.
            prop.PageSize = 12;
            prop.EntryStyle = 2;
            return prop;
        }
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection c = new System.Web.UI.WebControls.DataControlFieldCollection();
            c.Add(Fields.GetTextBoundField("Kd_bulan=Bulan", typeof(string), 10));
            c.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
            c.Add(Fields.GetTextBoundField("Nilai", typeof(decimal),15));
            return c;
        }

        /// <summary>
        /// Takes the parent's keys and validation date; bo must be a DaskdControl and must expose a
        /// DateTime Tglvalid property, or the cast or reflection call throws.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Unitkey = ((DaskdControl)bo).Unitkey;
            this.Mtgkey = ((DaskdControl)bo).Mtgkey;
            this.Idxdask = ((DaskdControl)bo).Idxdask;
            this.Kdtahap = ((DaskdControl)bo).Kdtahap;
            this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            entries.Add(new ParameterRowTextBox(page, this,
                            "Idxdask",true), 1);

            entries.Add(new ParameterRowTextBox(page, this,
                            "Kd_bulan", true), 2);
            entries.Add(new ParameterRowTextBox(page, this,
                            "Mtgkey", true), 3);
            entries.Add(new ParameterRowTextBox(page, this,
                            "Nilai", true), 4);
            entries.Add(new ParameterRowTextBox(page, this,
                            "Unitkey", true), 5);
            return entries;
        }
    }
}
