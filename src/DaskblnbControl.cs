/*
 * Holds one period's amount of an account's financing budget and keeps the periods consistent with
 * the parent account's annual total. Update saves one period, rewrites the final period so that
 * all periods add up to the parent's total, and pushes recalculated totals into the cash plan row.
 * UpdateBulan instead spreads one amount over all periods by fractions. SetFilterKey has to copy
 * Unitkey, Mtgkey, Idxdask, Kdtahap and Tglvalid from the parent first, because Update keys its
 * lookups on them and GetProperties uses Tglvalid to decide whether the grid may be edited.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using System.Collections;
using System.Data.Common;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class DaskblnbControl : BaseDataControlUIEntry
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
            get
            {
                return _Ket_bulan;
            }

            set
            {
                _Ket_bulan = value;
            }
        }
        private int _Kdperiode;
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
        private string _Idxdask;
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
        private string _Mtgkey;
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
        private string _Kdper;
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
        private string _Nmper;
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
        private decimal _Nilai;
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
        private string _Unitkey;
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
        private string _Kdtahap;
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
        private int _Kd_bulan1;
        public int Kd_bulan1
        {
            get
            {
                return _Kd_bulan1;
            }

            set
            {
                _Kd_bulan1 = value;
            }
        }
        private int _Kd_bulan2;
        public int Kd_bulan2
        {
            get
            {
                return _Kd_bulan2;
            }

            set
            {
                _Kd_bulan2 = value;
            }
        }
        private DateTime _Tglvalid = new DateTime();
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
        private string _Type;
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
        /// <summary>
        /// Update sets this from Kdper: "6.1" when the plan code is 61 and "6.2" otherwise.
        /// DaskbKasControl sets it from the parent's Kode instead.
        /// </summary>
        private string _Prefix;
        public string Prefix
        {
            get { return _Prefix; }
            set
            {
                _Prefix = value;
            }
        }

        /// <summary>
        /// Sets Selected only on the last returned row, through reflection. The row type therefore
        /// needs a writable bool Selected property, or GetProperty returns null and the call
        /// throws. An empty list is returned untouched.
        /// </summary>
        public override IList View(string label)
        {
            IList result = base.View(label);
            for (int i = 0; i < result.Count; i++)
            {
                if (i == result.Count - 1)
                {
                    result[i].GetType().GetProperty("Selected").SetValue(result[i], true, null);
                }
            }

            return result;
        }

        /// <summary>
        /// Saves this period, then rebalances the rest. The last period becomes the account total
        /// minus the sum of the other periods: for a total of 1,200 with the other periods summing
        /// to 1,000, the last one gets 200. Returns the sum of the row counts from the saves.
        /// </summary>
        public int Update(string label)
        {
            int row = 0;
			
            try
			{
				row += base.Update(label);

			
                DaskbControl cDaskb = new DaskbControl();
				cDaskb.Unitkey = this.Unitkey;
				cDaskb.Idxdask = this.Idxdask;
				cDaskb.Kdtahap = this.Kdtahap;
				cDaskb.Mtgkey = this.Mtgkey;
                cDaskb.Parameter = new BaseParameter();
				// Loads the parent account row by its key so that its Nilai can serve as the
				// annual total in actTotal.
				cDaskb.Load("PK");

				decimal actTotal = cDaskb.Nilai;

                // Read after the first save. The loop below indexes the first JML_PERIODE_BULAN -
                // 1 rows in order, so a shorter list throws.
                IList dtgBulan = base.View("Daskblnb", "All", this);
                
                decimal calcTotal = 0;

				// Starting at 1 with a strict bound sums rows 0 to JML_PERIODE_BULAN - 2, which is
				// every period except the last.
				for (int i = 1 ; i < UtilityDb.JML_PERIODE_BULAN ; i++)
				{
					DaskblnbControl m = (DaskblnbControl)dtgBulan[i-1];
					calcTotal += (decimal)m.Nilai;
				}
                KasbControl cKasb = new KasbControl();
                // The account's own code names the financing plan (61 or 62) and the accounts it totals.
                cKasb.Kode = Kdper.StartsWith("6.1") ? "61" : "62";
                Prefix = cKasb.Kode == "61" ? "6.1" : "6.2";
                decimal resultCalcTotal = (decimal)0;
                cKasb.Unitkey = this.Unitkey;
                // The cash plan row is keyed by the current stage from GetTahapan, not by this
                // row's Kdtahap.
                cKasb.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                // When a period other than the last is edited, that period's total goes to the
                // cash plan first, and then the last period is rewritten as the remainder. When
                // the last period is edited, only the final push below runs.
                if (this.Kd_bulan != UtilityDb.JML_PERIODE_BULAN)
                {
                    resultCalcTotal = (decimal) UtilityBO.GetTotal("Kas", this, "Nilai");
                    cKasb.Kd_bulan = this.Kd_bulan;
                    cKasb.Nilai = resultCalcTotal;
                    cKasb.Update("");

                    // From here on, Kd_bulan and Nilai hold the last period and its remainder, and
                    // they still do when Update returns.
                    this.Kd_bulan = UtilityDb.JML_PERIODE_BULAN;
					this.Nilai = (actTotal - calcTotal);
					row += base.Update(label);
				}

                // Reached in both paths, so the cash plan row for the last period gets a fresh
                // total unless an earlier step threw.
                resultCalcTotal = (decimal)UtilityBO.GetTotal("Kas", this, "Nilai");
                cKasb.Kd_bulan = this.Kd_bulan;
                cKasb.Nilai = resultCalcTotal;
                cKasb.Update("");
			}
			catch (Exception ex)
			{
				throw ex;
			}
            return row;
        }

        /// <summary>
        /// Splits Nilai over the periods returned by GetProsentase and saves one row per period
        /// with the "Kas" label. Every period but the last gets Nilai times its fraction, rounded
        /// to two decimals. The last gets what is left, so the parts add up to Nilai: 100 in thirds
        /// gives 33.33, 33.33 and 33.34. The last fraction is never read, and an empty array saves
        /// nothing.
        /// </summary>
        public void UpdateBulan(decimal Nilai, string Position)
        {
            Pecahan[] calcProsen = KegunitControl.GetProsentase(this, 5, Position);

            decimal temp = 0;
            decimal totalTemp = 0;
            for (int i = 1; i <= calcProsen.Length; i++)
            {
                if (i == calcProsen.Length)
                {
                    temp = Nilai - totalTemp;
                }
                else
                {
                    Pecahan p = (Pecahan)calcProsen[i - 1];
                    temp = Math.Round(Nilai * p.Pembilang / p.Penyebut, 2);

                    // Unless the VALID_RECEH setting is "Y", each share is rounded again by
                    // UtilityUI.Round. The remainder in the last period absorbs the difference.
                    if (!WebsetControl.GetValset(GetAdapter(), WebsetControl.VALID_RECEH).Equals("Y"))
                    {
                        temp = UtilityUI.Round(temp,UtilityUI.GetMinDigit(temp));
                    }

                    totalTemp += temp;
                }

                // The parameter Nilai shadows the property, so this.Nilai is overwritten per
                // period while the total stays in the parameter. After the loop, both fields hold
                // the last period and its share.
                this.Kd_bulan = i;
                this.Nilai = temp;
                // A failed save is swallowed and the loop goes on, so some periods can be stored
                // while others are not, and the caller gets no exception.
                try
                {
                    base.Update("Kas");
                }
                catch (Exception)
                {
                    
                }
            }
        }

        public override IProperties GetProperties()
        {
            ViewListProperties lp = (ViewListProperties)base.GetProperties();
            lp.TitlePage = "DPA - Pembiayaan";
            lp.TitleList = "Nilai Rekening DPA Pembiayaan";
            lp.TitleFilter = "";

            lp.StatementLabelForDeleteList = "";
            lp.StatementLabelForLoadList = "PK";
            lp.StatementLabelForSaveList = "";
            lp.StatementLabelForViewList = "All";
            lp.FindFields = new string[] { 
             "Kode"
            ,"Uraian"
            };

            lp.ReadOnlyFields = new string[] {     	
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
            lp.WidthForm = "80%";
            // In draft mode the grid offers updates unless CommonMethods.IsSah(Tglvalid) holds and
            // AllowSuperUser is false. Outside draft mode no grid commands are offered.
            if (SkdaskControl.ModeDraft(this))
            {
                lp.ModeGrid = CommonMethods.IsSah(Tglvalid) && !AllowSuperUser ? CoreNET.Common.UI.Mode.Grid.COMMAND_NONE : CoreNET.Common.UI.Mode.Grid.COMMAND_UPDATE;
            }
            else
            {
                lp.ModeGrid = CoreNET.Common.UI.Mode.Grid.COMMAND_NONE;
            }
            lp.ModePage = CoreNET.Common.UI.Mode.Page.READ_NO_ENTRY;
            lp.Footers = new int[] { 0, 2, 1 };
            lp.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas", "Sumber Dana" };
            // One page holds JML_PERIODE_BULAN rows, so all periods of one account fit on a single
            // page.
            lp.PageSize = UtilityDb.JML_PERIODE_BULAN;
            lp.EntryStyle = 2;

            return lp;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection tbfs = new DataControlFieldCollection();
            tbfs.Add(Fields.GetTextBoundField("Kd_bulan=Bulan", typeof(String), 10));
            tbfs.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(String)));
            tbfs.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return tbfs;
        }

        /// <summary>
        /// Calls the base first, then casts bo to DaskbControl, so any other parent type throws
        /// InvalidCastException. Tglvalid is read by reflection and needs a DateTime property of
        /// that name.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Unitkey = ((DaskbControl)bo).Unitkey;
            this.Mtgkey = ((DaskbControl)bo).Mtgkey;
            this.Idxdask = ((DaskbControl)bo).Idxdask;
            this.Kdtahap = ((DaskbControl)bo).Kdtahap;
            this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo,null);
        }

        /// <summary>
        /// Registers five fields with indexes 1 to 5. Nilai is the only one of them not listed in
        /// ReadOnlyFields.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow parameters = new HashTableofParameterRow();

            parameters.Add(new ParameterRowTextBox(page, this, "Idxdask"), 1);
            parameters.Add(new ParameterRowTextBox(page, this, "Kd_bulan"), 2);
            parameters.Add(new ParameterRowTextBox(page, this, "Mtgkey"), 3);
            parameters.Add(new ParameterRowTextBox(page, this, "Nilai"), 4);
            parameters.Add(new ParameterRowTextBox(page, this, "Unitkey"), 5);

            return parameters;
        }
    }
}
