/*
 * Edits the funding-source split of one account line of an SP2D. SetFilterKey takes the account,
 * SP2D number and unit from the parent, SetPageKey adds the stage, and Insert takes the fund code
 * from the chosen key. After each update that changes rows, the amount is checked through the
 * "Val_dpartldana" call. A failing row is written back with its session value before the error is
 * thrown. Changed updates and all deletes end with the "UPsbdana" update.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Menyimpan data detail rekening yang tersedia di SP2D
    /// </summary>
    [Serializable]
    public class Sp2ddetrtldanaControl : BaseDataControlUI, IDataControlUI
    {
        private string _Kddana;
        private string _Nmdana;
        private string _Mtgkey;
        private string _Nosp2d;
        private string _Unitkey;
        private string _Kdtahap;
        private decimal _Nilai;

        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public new IProperties GetProperties()
        {
            ViewListProperties properties =
                (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Rincian SP2D- Sumber Dana";
            properties.TitleList = "Rincian SP2D- Sumber Dana";
            properties.TitleFilter = "Pilih parameter di bawah ini ";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new string[] { 
                "Kddana","Mtgkey","Unitkey","Nosp2d"
            };
            properties.ReadOnlyFields = new string[] { 
                "Mtgkey","Nosp2d","Unitkey","Kddana","Nmdana","Kdtahap"
            };
            properties.WidthForm = "75%";
            properties.PageSize = 5;
            properties.EntryStyle = 2;

            properties.ModeGrid = 6;
            properties.ModePage = 0;
            properties.Footers = new int[] { 0, 2, 1 };
            properties.RefreshParent = true;
            return properties;
        }

        public new void SetPageKey(HttpContext page)
        {
            // The stage comes from the page, and ValidateTotal passes it on as Kdtahap.
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public new void SetPrimaryKey()
        {
        }

        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Each value is read by name through reflection, so the parent must expose string
            // properties with these names.
            Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            Nosp2d = (string)bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
            fields.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return fields;
        }

        public new void Insert(string label)
        {
            // For a key such as "01 - Name", the first dash-separated part is trimmed to give
            // Kddana "01"; a key without a dash gives the whole trimmed key.
            String[] Key = Parameter.Key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Kddana = Key[0].Trim();
            base.Insert(label);
        }

        /// <summary>
        /// Digunakan untuk mengecek agar nilai rekening pada Rincian SBD tidak melebihi nilai maksimum nilai
        /// yang sudah direncanakan di Rincian SPD
        /// </summary>
        /// <param name="n">-1 berarti update saja, +1 berarti insert+update</param>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == -1) return null; // update saja
            Exception exc = null;
            SbdanartlControl cari = new SbdanartlControl();
            cari.Unitkey = Unitkey;
            cari.Kdtahap = Kdtahap;
            cari.Mtgkey = Mtgkey;
            cari.Kddana = Kddana;
            cari.Dok = "SP2D";
            // The call is made with unit, stage, account, fund code and document type "SP2D", and
            // only the first row is read. Its first three columns must be decimals, read as the
            // DPA value, the fund value and the remaining amount.
            IList list = cari.ExecSP("Val_dpartldana");
            object[] drtl = (object[])list[0];
            decimal nDPA = (decimal)drtl[0];	// nilai dari DPA / SP2D
            decimal nSD = (decimal)drtl[1];		// nilai Sumber Dana
            decimal n1 = (decimal)drtl[2];		// hasil hitung
            // Only a negative remainder fails; a remainder of exactly 0 is accepted. The message
            // formats amounts with two decimals and group separators.
            if (n1 < 0)
                exc = new Exception("Nilai Sumber Dana (" + nSD.ToString("#,##0.00") + ") melebihi " +
                    "sisa Sumber Dana Rekening DPA (" + nDPA.ToString("#,##0.00") + ") !");

            return exc;
        }

        public new int Delete(string label)
        {
            // The base delete runs first, and the "UPsbdana" update follows even when no row was
            // deleted.
            int n = base.Delete(label);
            base.Update("UPsbdana");
            return n;
        }

        public new int Update(string label)
        {
            int n = base.Update(label);
            // Super users skip the limit check; the "UPsbdana" refresh still runs.
            if (AllowSuperUser) { if (n > 0) base.Update("UPsbdana"); return n; }
            // When no row changed, both the check and the "UPsbdana" update are skipped.
            if (n > 0)
            {
                // GetAdapter() is passed as the page context, and the value 1 makes the check run.
                Exception exc = ValidateTotal(GetAdapter(), 1);
                if (exc != null)
                {
                    // kembalikan nilai agar sama dengan node
                    Sp2ddetrtldanaControl obj = (Sp2ddetrtldanaControl)
                        GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    // The rejected amount is replaced by the value held in the session object and
                    // saved again, so the stored row returns to its earlier amount before the
                    // error reaches the caller. The session entry must be an
                    // Sp2ddetrtldanaControl, or the cast throws.
                    Nilai = obj.Nilai;
                    n = base.Update(label);
                    throw exc;
                }
                base.Update("UPsbdana");
            }
            return n;
        }
    }
}
