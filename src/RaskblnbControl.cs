/*
 * Keeps monthly cash-plan rows for one account line, identified by unit, stage and account key,
 * with a value and label for each period. View marks the last row Selected when the "malokas"
 * setting is "T". Update saves the current row and then acts on malokas. With "B" it pushes the
 * twelve-month total to the annual account record and to the unit's cash total. With "T" it makes
 * month 12 hold the balance of the annual value. With any other value it throws after saving.
 * UpdateBulan splits an amount over periods by fractions. GetProperties chooses grid editability
 * from settings, the session stage and approval status.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;



namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Summary description for RaskblnbControl
	/// </summary>
	[Serializable]
	public class RaskblnbControl : BaseDataControlUI
	{
        public RaskblnbControl()
        {
		}

        #region IDataControlUI Members
        /// <summary>
        /// This is the period number. UpdateBulan sets it to 1..n, and the "T" branch of Update
        /// forces it to 12.
        /// </summary>
        private int _Kd_bulan;
        public int Kd_bulan
        {
            get { return this._Kd_bulan; }
            set { this._Kd_bulan = value; }
        }
        private string _Ket_bulan;
        public string Ket_bulan
        {
            get { return this._Ket_bulan; }
            set { this._Ket_bulan = value; }
        }
        private int _Kdperiode;
        public int Kdperiode
        {
            get { return this._Kdperiode; }
            set { this._Kdperiode = value; }
        }
        private string _Kdtahap;
        public string Kdtahap
        {
            get { return this._Kdtahap; }
            set { this._Kdtahap = value; }
        }
        private string _Mtgkey;
        public string Mtgkey
        {
            get { return this._Mtgkey; }
            set { this._Mtgkey = value; }
        }
        private string _Kdper;
        public string Kdper
        {
            get { return this._Kdper; }
            set { this._Kdper = value; }
        }
        private string _Nmper;
        public string Nmper
        {
            get { return this._Nmper; }
            set { this._Nmper = value; }
        }
        /// <summary>
        /// This is the value for the current period. Update and UpdateBulan overwrite it before
        /// each save.
        /// </summary>
        private decimal _Nilai;
        public decimal Nilai
        {
            get { return this._Nilai; }
            set { this._Nilai = value; }
        }
        private string _Unitkey;
        public string Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }
        private string _Type;
        public string Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }
        private string _Kode;
        public string Kode
        {
            get { return this._Kode; }
            set { this._Kode = value; }
        }
        /// <summary>
        /// RaskbKasControl.SetFilterKey sets this from Kode. Nothing in this class reads it.
        /// </summary>
        private string _Prefix;
        public string Prefix
        {
            get { return this._Prefix; }
            set { this._Prefix = value; }
        }

        public IList View(string label)
        {
            IList l = base.View(label);
            
            for (int i = 0; i < l.Count; i++)
            {
                // Only the last row is changed. The Selected property is looked up by reflection
                // on that item, so an item without it throws. GetValset is called again for each
                // row.
                if (i == (l.Count - 1) && WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    l[i].GetType().GetProperty("Selected").SetValue(l[i], true, null);
                }
            }

            return l;
        }

        public int Update(string label) {
            int i = 0;
            try {
                // The edited row is always saved first. The rest depends on malokas.
                i += base.Update(label);

                if (WebsetControl.GetValset(GetAdapter(), "malokas") == "B")
                {
                    // This re-reads all periods with the "All" statement. It indexes the first
                    // twelve rows, month 1 at index 0, so fewer than twelve rows throws.
                    IList l = base.View("Raskblnb", "All", this);
                    decimal total = 0;
                    for (int param = 1; param <= 12; param++)
                    {
                        RaskblnbControl item = (RaskblnbControl)l[param - 1];
                        total += item.Nilai;
                    }

                    // The twelve-month total becomes the annual value of the account record keyed
                    // by unit, stage and account.
                    RaskbControl raskb = new RaskbControl();
                    raskb.Unitkey = Unitkey;
                    raskb.Kdtahap = Kdtahap;
                    raskb.Mtgkey = Mtgkey;
                    raskb.Nilai = total;
                    raskb.Update(label);

                    // The stage comes from TahapControl, not from this row. The value is
                    // UtilityBO's total of Nilai under "Kas" for this object, saved against the
                    // edited month.
                    KasbControl kas = new KasbControl();
                    decimal jumlah = 0;
                    kas.Unitkey = this.Unitkey;
                    kas.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                    jumlah = UtilityBO.GetTotal("Kas", this, "Nilai");
                    kas.Kd_bulan = this.Kd_bulan;
                    kas.Nilai = jumlah;
                    kas.Update("");
                }
                else if (WebsetControl.GetValset(GetAdapter(), "malokas") == "T")
                {
                    RaskbControl raskb = new RaskbControl();
                    raskb.Unitkey = this.Unitkey; raskb.Kdtahap = this.Kdtahap; raskb.Mtgkey = this.Mtgkey;
                    raskb.Parameter = new BaseParameter();
                    // Loads the annual account value by primary key, so month 12 can be set to its
                    // balance.
                    raskb.Load("PK");
                    decimal nilai = raskb.Nilai;

                    IList l = base.View("Raskblnb", "All", this);
                    decimal total = 0;
                    // Only months 1 to 11 are summed. For example, an annual value of 1200 with
                    // months 1–11 totalling 1000 saves month 12 as 200.
                    for (int param = 1; param <= 11; param++) 
                    {
                        RaskblnbControl item = (RaskblnbControl)l[param - 1];
                        total += item.Nilai;
                    }
                    // When month 12 itself was edited, nothing is rebalanced. Otherwise this
                    // object's Kd_bulan and Nilai are changed to month 12, so it no longer holds
                    // the edited row.
                    if (Kd_bulan != 12)
                    {
                        Kd_bulan = 12;
                        Nilai = nilai - total;
                        i += base.Update(label);
                    }
                }
                else 
                {
                    // This is thrown after the row was already saved. Its message tells the user
                    // the save worked but matching with the RKA must be done by hand.
                    throw new Exception("Update rencana anggaran kas berhasil, tetapi kesamaam RKA dan rencana anggaran kas harus diedit secara manual karena setingan Update Tidak Otomatis!");
                }
            }
            catch (Exception exc) {
                throw exc;
            }

            return i;
        }

        /// <summary>
        /// Saves one row per fraction, with Kd_bulan set to 1..n. When Prosens is null, the
        /// fractions come from KegunitControl with 5 and Position. The parameter Nilai hides the
        /// property, and this.Nilai below is the row value. An empty array saves nothing.
        /// </summary>
        public void UpdateBulan(decimal Nilai, string Position, params Pecahan[] Prosens) {
            if (Prosens == null) {
                Prosens = KegunitControl.GetProsentase(this, 5, Position);
            }

            decimal pembagians = 0, sisa = 0;
            for (int param = 1; param <= Prosens.Length; param++)
            {

                // The last period takes whatever remains, so the saved parts add up exactly to
                // Nilai. For example, with validreceh "Y", 100 split in thirds gives 33.33, 33.33
                // and 33.34. With a single fraction, the whole amount goes to period 1.
                if (param == Prosens.Length)
                {
                    pembagians = Nilai - sisa;
                }
                else
                {
                    Pecahan item = (Pecahan)Prosens[param - 1];
                    pembagians = Math.Round(Nilai * item.Pembilang / item.Penyebut, 2);
                    // Unless validreceh is "Y", each part is rounded again through UtilityUI. The
                    // last period's remainder absorbs the difference.
                    if (!WebsetControl.GetValset(GetAdapter(), "validreceh").Equals("Y")) {
                        pembagians = CoreNET.Common.UI.UtilityUI.Round(pembagians, CoreNET.Common.UI.UtilityUI.GetMinDigit(pembagians));
                    }

                    sisa += pembagians;
                }

                // These fields are overwritten on every pass, so after the call the object holds
                // the last period.
                this.Kd_bulan = param;
                this.Nilai = pembagians;
                // A period that fails to save stops the loop, and the error is passed on to the
                // caller.
                try
                {
                    base.Update("");
                }
                catch (Exception) { throw; }
            }
        }

        public IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            
            p.TitlePage = "RKA - Pembiayaan";
            p.TitleList = "Nilai Rekening RKA Pembiayaan";
            p.TitleFilter = "";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new[] { "Kode", "Uraian" };
            p.ReadOnlyFields = new[] {"Kd_bulan",
			                             "Kdtahap",
			                             "Mtgkey",
                                         "Unitkey",
                                         "Kdper",
                                         "Nmper",
			                             "Ket_bulan"
			                             };
            p.WidthForm = "80%";

            // With kncrka "T", the grid is read-only once the APBD Perda stage applies or the
            // unit's RKA is approved, and otherwise allows adding. Without it, session stage "2"
            // or "4" forces read-only before the same check. KDTAHAP must be in session on that
            // path, or this line throws.
            if (WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
            {
                p.ModeGrid = TahapsahControl.IsAPBDPerda(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()) ? ViewListProperties.MODE_GRID_READ_ONLY : ViewListProperties.MODE_GRID_ADD;
            }
            else if (GetAdapter().Session["KDTAHAP"].Equals("2") || GetAdapter().Session["KDTAHAP"].Equals("4")) 
            {
                p.ModeGrid = ViewListProperties.MODE_GRID_READ_ONLY;
            }
            else
            {
                p.ModeGrid = TahapsahControl.IsAPBDPerda(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()) ? ViewListProperties.MODE_GRID_READ_ONLY : ViewListProperties.MODE_GRID_ADD;
            }
			p.ModePage = ViewListProperties.MODE_PAGE_READ_ONLY;
            p.Footers = new[] { 0, 2, 1 };
            p.TitleLinks = new[] { "Penjabaran", "Anggaran Kas", "Sumber Dana" };
            // Twelve rows fit on one page, one for each monthly period.
            p.PageSize = 12;
			p.EntryStyle = ViewListProperties.STYLE_FORM_DIALOG_ENTRY;
			p.RefreshParent = true;

            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cList = new DataControlFieldCollection();
			cList.Add(Fields.GetTextBoundField("Kd_bulan=Bulan", typeof(string), 10));
			cList.Add(Fields.GetTextBoundField("Ket_bulan=Uraian", typeof(string)));
			cList.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));

            return cList;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // The base filter runs first. Unlike RaskbKasControl, a missing property or a wrong
            // type here throws to the caller.
            base.SetFilterKey(bo);
            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
        }
        #endregion
    }
}
