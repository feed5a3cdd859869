/*
 * Holds one period's amount for an account and saves it so the periods add up to that account's
 * total. Update saves the current row and loads the DaskrtlControl with the same keys to get the
 * total. It then sums the first eleven rows of the list and writes the difference into month 12.
 * After each write it passes UtilityBO.GetTotal's result to a KasrtlControl for that month.
 * UpdateBulan splits an amount over the fractions from KegunitControl.GetProsentase and calls
 * Update for each period, while SetFilterKey copies the keys that Update and GetTotal filter on.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Data.SqlClient;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DaskblnrtlControl : BaseDataControlUIEntry
    {
        #region Fields

        /// <summary>
        /// Period number: months 1 to 12 here, with 12 taking the remainder in Update;
        /// DasktrwrtlControl first holds a quarter here and turns it into months.
        /// </summary>
        private int _Kd_bulan;
        private string _Ket_bulan;
        private int _Kdperiode;
        private string _Idxdask;
        private string _Mtgkey;
        private string _Kdper;
        private string _Nmper;
        private decimal _Nilai;
        private string _Unitkey;
        private string _Kdtahap;
        private int _Kd_bulan1;
        private int _Kd_bulan2;
        private string _Type;

        #endregion

        #region Properties

        public int Kd_bulan
        {
            get
            {
                return _Kd_bulan;
            }
            set
            {
                _Kd_bulan = value;
            }
        }
        public string Ket_bulan
        {
            get
            {
                return _Ket_bulan;
            }
            set
            {
                _Ket_bulan = value;
            }
        }
        public int Kdperiode
        {
            get
            {
                return _Kdperiode;
            }
            set
            {
                _Kdperiode = value;
            }
        }

        public string Idxdask
        {
            get
            {
                return _Idxdask;

            }
            set
            {
                _Idxdask = value;
            }
        }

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

        public int Kd_bulan1
        {
            get { return _Kd_bulan1; }
            set { _Kd_bulan1 = value; }
        }

        public int Kd_bulan2
        {
            get { return _Kd_bulan2; }
            set { _Kd_bulan2 = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }


        #endregion

        //Add your code with extend property in here (Don't modified code before this line)
        //Tambahkan code anda untuk extend property di sini (Jangan modifikasi kode sebelum baris ini)
        #region Method

        public IList View(string label)
        {
            // Only the last row gets Selected set to true, by reflection; each row type needs a
            // writable Selected property, or GetProperty returns null and the call throws. An
            // empty list comes back unchanged.
            IList ilist = base.View(label);
            for (int i = 0; i < ilist.Count; i++) {
                if (i == (ilist.Count - 1)) {
                    ilist[i].GetType().GetProperty("Selected").SetValue(ilist[i], true, null);
                }
            }
            return ilist;
        }

        public int Update(string label)
        {
            int result = 0;
            try
            {
                // The current period is saved before the other periods are summed, so the sum is
                // taken after this write.
                result += base.Update(label);

                // The account row with the same unit, decree index, stage and account key supplies
                // the total that the periods must add up to.
                DaskrtlControl draft = new DaskrtlControl();
                draft.Unitkey = this.Unitkey;
                draft.Idxdask = this.Idxdask;
                draft.Kdtahap = this.Kdtahap;
                draft.Mtgkey = this.Mtgkey;
                draft.Parameter = new BaseParameter();
                draft.Load("PK");
                decimal tot = draft.Nilai;

                IList ilist = base.View("Daskblnrtl", "All", this);
                decimal tot_draft = 0;
                int i;
                DaskblnrtlControl blnrtl;
                // Sums the first eleven rows only. The list must hold at least eleven rows, or the
                // index throws and the catch below rethrows it.
                for (i = 1; i <= 11; i++)
                {
                    blnrtl = (DaskblnrtlControl)ilist[i - 1];
                    tot_draft += blnrtl.Nilai;
                }

                KasrtlControl kas = new KasrtlControl();
                decimal jml = 0;
                kas.Unitkey = this.Unitkey;
                kas.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                // For months 1 to 11 the cash total is posted for that month, then this object is
                // moved to month 12, given the remainder and saved again. Example: a total of 1200
                // with months 1–11 summing to 1000 gives month 12 a value of 200. Afterwards
                // Kd_bulan and Nilai hold month 12's values, not the caller's.
                if (this.Kd_bulan != 12)
                {
                    jml = UtilityBO.GetTotal("Kas", this, "Nilai");
                    kas.Kd_bulan = this.Kd_bulan;
                    kas.Nilai = jml;
                    kas.Update("");

                    this.Kd_bulan = 12;
                    this.Nilai = tot - tot_draft;
                    result += base.Update(label);
                }
                // Posts the cash total for month 12. When the edited month was already 12, no
                // remainder is written and only this post runs.
                jml = UtilityBO.GetTotal("Kas", this, "Nilai");
                kas.Kd_bulan = this.Kd_bulan;
                kas.Nilai = jml;
                kas.Update("");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Sum of the base.Update results: one call when month 12 is edited, two for any other
            // month.
            return result;
        }

        public void UpdateBulan(decimal Nilai)
        {
            // The last fraction's value is never read, because the final period takes whatever is
            // left; an empty array writes nothing.
            Pecahan[] prosen = KegunitControl.GetProsentase(this, 3);
            decimal temp = 0;
            decimal sum = 0;
            for (int i = 1; i <= prosen.Length; i++)
            {
                // The remainder keeps the periods summing exactly to Nilai. Example: 1000 over
                // three thirds gives 333.33, 333.33 and 1000 - 666.66 = 333.34.
                if (i == prosen.Length) {
                    temp = Nilai - sum;
                } else {
                    Pecahan p = prosen[i - 1];
                    temp = Math.Round((Nilai * p.Pembilang) / p.Penyebut, 2);
                    // Unless the validreceh setting is Y, each share is rounded again at the digit
                    // from GetMinDigit, and the last period absorbs the difference.
                    if (!WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y"))
                        temp = (decimal)UtilityUI.Round((double)temp, UtilityUI.GetMinDigit((double)temp));

                    sum += temp;
                }
                // Kd_bulan is reset from i on every pass because Update leaves the object on month
                // 12.
                this.Kd_bulan = i;
                this.Nilai = temp;

                // The month-12 rebalance after each call needs the decree (Idxdask), which the
                // spread leaves unset, so only the period is written. A period that fails to save
                // is skipped and the loop continues with the rest.
                try {
                    Update("Kas");
                } catch (Exception) { } // Tidak bisa diupdate karena sudah pernah diupdate oleh kasrtl
            }
        }

        /// <summary>
        /// Sums Nilai over the rows that View("All") returns for the account's unit, decree index
        /// and account key; Kdtahap is not copied into the filter.
        /// </summary>
        public decimal GetTotal(DaskrtlControl cDask)
        {
            DaskblnrtlControl cDaskbln = new DaskblnrtlControl();
            cDaskbln.Unitkey = cDask.Unitkey;
            cDaskbln.Idxdask = cDask.Idxdask;
            cDaskbln.Mtgkey = cDask.Mtgkey;
            IList ilist = cDaskbln.View("All");
            decimal total = 0;
            foreach (DaskblnrtlControl bln in ilist)
            {
                total += bln.Nilai;
            }
            return total;
        }

        /// <summary>
        /// Validation date copied from the account row in SetFilterKey; GetProperties uses it to
        /// decide whether the grid may add and delete rows.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "DPA - Belanja Tidak Langsung";
            prop.TitleList = "Nilai Rekening DPA Belanja Tidak Langsung";
            prop.TitleFilter = "";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[] { "Kode", "Uraian" };
            // Of the three grid columns, only Nilai is left out of this list.
            prop.ReadOnlyFields = new string[]{
                        "Kd_bulan"
                        ,"Idxdask"
                        ,"Mtgkey"
                        ,"Unitkey"
                        ,"Kdper"
                        ,"Nmper"
                        ,"Ket_bulan"
						,"Tglvalid"
						,"AllowSuperUser"
                    };
            prop.WidthForm = "80%";
            // In draft mode the grid is set to mode 0 once CommonMethods.IsSah accepts Tglvalid,
            // unless AllowSuperUser is set; otherwise it allows add and delete.
            if (SkdaskControl.ModeDraft(this))
                prop.ModeGrid = (CommonMethods.IsSah(this.Tglvalid) && !AllowSuperUser ? 0 : (int)BaseEntry.Enum_ModeGrid.AddDelete);
            else
                prop.ModeGrid = (int)BaseEntry.Enum_ModeGrid.Default;
            prop.ModePage = (int)Enum_ModePage.GridView;
            prop.Footers = new int[] { 0, 2, 1 };
            prop.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas", "Sumber Dana" };
            // Twelve rows per page, so a full year of monthly rows fits on one page.
            prop.PageSize = 12;
            prop.EntryStyle = EntryStyle.Horizontal;

            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Kd_bulan=Bulan", typeof(string), 10));
            cols.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Nilai", typeof(Decimal), 15));
            return cols;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // The base call runs first and the keys are then overwritten. bo must be a
            // DaskrtlControl or the casts throw, and its Tglvalid is read by reflection and
            // unboxed as DateTime.
            base.SetFilterKey(bo);
            Unitkey = ((DaskrtlControl)bo).Unitkey;
            Mtgkey = ((DaskrtlControl)bo).Mtgkey;
            Kdtahap = ((DaskrtlControl)bo).Kdtahap;
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Idxdask = ((DaskrtlControl)bo).Idxdask;
        }
        #endregion

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow HashTable = new HashTableofParameterRow();
            HashTable.Add(new ParameterRowTextBox(page, this, "Idxdask", true, (int)ParameterRowTextBox.Enum_TipeInput.Text) , 1);
            HashTable.Add(new ParameterRowTextBox(page, this, "Kd_bulan", true, (int)ParameterRowTextBox.Enum_TipeInput.Text), 2);
            HashTable.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, (int)ParameterRowTextBox.Enum_TipeInput.Text), 3);
            HashTable.Add(new ParameterRowTextBox(page, this, "Nilai", true, (int)ParameterRowTextBox.Enum_TipeInput.Text), 4);
            HashTable.Add(new ParameterRowTextBox(page, this, "Unitkey", true, (int)ParameterRowTextBox.Enum_TipeInput.Text), 5);
            return HashTable;
        }
    }
}
