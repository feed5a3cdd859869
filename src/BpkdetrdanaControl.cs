/*
 * Edits the funding-source lines of a spending proof (BPK) and checks each amount against limits
 * returned by stored procedures before the change is kept. SetFilterKey copies the parent record's
 * keys, status and validation date onto this control, and SetPageKey sets the stage code. Update
 * and ValidateValue read those values, so both setters must run first. Update saves first, then
 * runs ValidateTotal and ValidateValue. On a failed check it restores Nilai from the session
 * object, saves again and rethrows. Delete and a successful Update finish with the "UPsbdana"
 * statement, or "UPsbdanakor" when the request id is 4130901.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BpkdetrdanaControl : BaseDataControlUI
    {
        #region Control Properties

        private DateTime _Tglvalid;
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private string _Kdkegunit;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        private string _Kddana;
        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        private string _Nmdana;
        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        private string _Nobpk;
        public string Nobpk
        {
            get { return _Nobpk; }
            set { _Nobpk = value; }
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

        /// <summary>
        /// The amount being spent; both validations compare it with remaining limits, and Update
        /// resets it from the session copy when a check fails.
        /// </summary>
        private decimal _Nilai;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        private string _Keybend;
        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        /// <summary>
        /// Chooses the stored procedure in ValidateTotal: "1", "2" and "3" each map to their own
        /// procedure and label.
        /// </summary>
        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        #endregion
        #region IDataControlUI Members

        public IProperties GetProperties()
        {
            var p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Sumber Dana - Tanda Bukti Pengeluaran";
            p.TitleList = "Sumber Dana - Tanda Bukti Pengeluaran";
            p.TitleFilter = "Pilih parameter di bawah ini ";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new[] { "Kode", "Uraian" };
            p.PrimaryKeys = new[] { "Kddana", "Mtgkey", "Unitkey", "Nobpk", "Kdkegunit" };
            p.ReadOnlyFields = new[] { "Mtgkey", "Nobpk", "Unitkey", "Kddana", "Nmdana", "Kdtahap", "Kdkegunit", "Tglvalid", "Keybend", "Status" };
            p.WidthForm = "75%";
            p.PageSize = 5;
            p.EntryStyle = 2;

            // CommonMethods.IsSah on the validation date picks the mode values: 0 when it returns
            // true, otherwise 6 for the grid and 27 for the page.
            p.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 6;
            p.ModePage = CommonMethods.IsSah(Tglvalid) ? 0 : 27;

            p.Footers = new[] { 0, 2, 1 };
            p.RefreshParent = true;

            return p;
        }

        public void SetPageKey(HttpContext page)
        {
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public void SetPrimaryKey()
        {
        }

        /// <summary>
        /// Pulls Mtgkey, Nobpk, Unitkey, Kdkegunit, Keybend, Status and Tglvalid by reflection from
        /// the parent object. If any of these properties is missing, GetProperty returns null and
        /// the call throws; Tglvalid is unboxed, so it must be a DateTime.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Type _type = bo.GetType();

            var _Mtgkey = _type.GetProperty("Mtgkey");
            Mtgkey = (string)_Mtgkey.GetValue(bo, null);

            var _Nobpk = _type.GetProperty("Nobpk");
            Nobpk = (string)_Nobpk.GetValue(bo, null);

            var _Unitkey = _type.GetProperty("Unitkey");
            Unitkey = (string)_Unitkey.GetValue(bo, null);

            var _Kdkegunit = _type.GetProperty("Kdkegunit");
            Kdkegunit = (string)_Kdkegunit.GetValue(bo, null);

            var _Keybend = _type.GetProperty("Keybend");
            Keybend = (string)_Keybend.GetValue(bo, null);
            
            var _Status = _type.GetProperty("Status");
            Status = (string)_Status.GetValue(bo, null);

            var _Tglvalid = _type.GetProperty("Tglvalid");
            Tglvalid = (DateTime)_Tglvalid.GetValue(bo, null);
        }

        public override DataControlFieldCollection GetColumns()
        {
            var cols = new DataControlFieldCollection();

            cols.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
            cols.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return cols;
        }
        #endregion

        #region API methods

        /// <summary>
        /// Takes the code before the first "-" of the selected key as Kddana, so "01 - Dana" gives
        /// "01". An empty key yields no entries and keys[0] throws.
        /// </summary>
        public void Insert(string label)
        {
            string id = Parameter.Key;
            string[] keys;
            keys = id.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Kddana = keys[0].Trim();
            base.Insert(label);
        }

        public Exception ValidateValue(HttpContext page)
        {
            return ValidateValue(page, 0);
        }

        /// <summary>
        /// Passing n = -1 skips the check. The first row of "Val_dpardana" supplies three decimals,
        /// and the third is the remaining amount. With 1,000 remaining and Nilai 1,200, sisa is
        /// -200, which produces the error; the message shows the first two columns.
        /// </summary>
        public Exception ValidateValue(HttpContext page, int n)
        {
            if (n == -1) return null;
            Exception exception = null;
            SbdanarControl control = new SbdanarControl();
            control.Unitkey = Unitkey.Trim();
            control.Kdtahap = Kdtahap.Trim();
            control.Mtgkey = Mtgkey.Trim();
            control.Kdkegunit = Kdkegunit.Trim();
            control.Kddana = Kddana.Trim();
            control.Dok = "BPK";
            control.Nomorx = Nobpk.Trim();
            IList list = control.ExecSP("Val_dpardana");
            object[] items = (object[])list[0];
            decimal totnilai = (decimal)items[0];
            decimal _nilai = (decimal)items[1];
            decimal tot_osd = (decimal)items[2];
            decimal sisa = tot_osd - (Nilai);
            if (sisa < 0)
            {
                exception = new Exception("Nilai Sumber Dana (" + _nilai.ToString("#,##0.00") + ") melebihi Sisa Sumber Dana Rekening DPA (" + totnilai.ToString("#,##0.00") + ") !");
            }
            return exception;
        }

        public Exception ValidateTotal(HttpContext page)
        {
            return ValidateTotal(page, 0);
        }

        /// <summary>
        /// Runs only when n is non-zero, the user is not a super user and the "validbpk" setting
        /// equals "Y". Any exception inside is caught and returned rather than thrown.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            string valid = "";
            bool validation = WebsetControl.GetValset(page, "validbpk").Equals("Y");
            if (n == 0 || AllowSuperUser || !validation) return null;
            Exception exception = null;
            try
            {
                BpkdetrControl info = new BpkdetrControl();
                info.Unitkey = Unitkey.Trim();
                info.Kdkegunit = Kdkegunit.Trim();
                info.Mtgkey = Mtgkey.Trim();
                info.Nobpk = Nobpk.Trim();
                info.Keybend = Keybend.Trim();
                info.Kdtahap = TahapControl.GetTahapan(page);
                decimal _nilai = Nilai;
                IList _row = null;
                string _keterangan = "";
                // A request id that is missing or not a number makes long.Parse throw, which the
                // outer catch turns into the returned exception.
                if (long.Parse(GetAdapter().Request["id"]) == 4130901)
                {
                    _row = info.ExecSP("VALIDATE_BPK_KOREKSI");
                }
                else
                {
                    switch (Status)
                    {
                        case "1":
                            _row = info.ExecSP("VALIDATE_BPKTUNAI");
                            _keterangan = "Kas Tunai";
                            break;
                        case "2":
                            _row = info.ExecSP("VALIDATE_BPKBANK");
                            _keterangan = "Kas Bank";
                            break;
                        case "3":
                            _row = info.ExecSP("VALIDATE_BPKPANJAR");
                            _keterangan = "Nilai Panjar";
                            break;
                    }
                }
                // Column 2 of the first row is the spending limit. Columns 0 and 1 are read but
                // not used below.
                object[] rr = (object[])_row[0];
                decimal totnilai = (decimal)rr[0];
                decimal selisih = (decimal)rr[1];
                decimal limitBelanja = (decimal)rr[2];
                decimal sudahDicairkan;
                // Column 3 is optional: a missing or non-string value leaves valid at "", which
                // selects the first message wording.
                try
                {
                    valid = (string)rr[3];
                }
                catch (Exception) { }
                // The amount from UtilityBO.GetTotal feeds only the two message totals, not the
                // comparison.
                sudahDicairkan = UtilityBO.GetTotal("All", info, "Nilai");
                if (valid == "")
                {
                    // With a limit of 500 and Nilai 700, the difference is -200, so this fails. If
                    // sudahDicairkan is 1,000, the message reports 1,700 against 1,500.
                    if ((limitBelanja - _nilai) < 0)
                    {
                        exception = new Exception("Total Nilai TBP (" + (sudahDicairkan + _nilai).ToString("#,##0.00") + ") melebihi Total " + _keterangan + " yang bisa dibelanjakan (" + (sudahDicairkan + limitBelanja).ToString("#,##0.00") + ")!");

                    }
                }
                else
                {
                    if ((limitBelanja - _nilai) < 0)
                    {
                        exception = new Exception("Total Nilai TBP (" + (sudahDicairkan + _nilai).ToString("#,##0.00") + ") melebihi Total Total SP2D TU yang bisa dibelanjakan (" + (sudahDicairkan + limitBelanja).ToString("#,##0.00") + ")!");

                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            return exception;
        }

        /// <summary>
        /// The refresh statement runs after the base delete whatever count it returns. An
        /// unparsable request id throws here, because nothing catches it.
        /// </summary>
        public int Delete(string label)
        {
            int n = base.Delete(label);
            if (long.Parse(GetAdapter().Request["id"]) == 4130901)
            {
                base.Update("UPsbdanakor");
            }
            else
            {
                base.Update("UPsbdana");
            }
            return n;
        }

        /// <summary>
        /// The new values are already saved when the checks run, so a failure has to undo the save.
        /// </summary>
        public int Update(string label)
        {
            int n = base.Update(label);
            // Super users skip both checks; the funding-source refresh ("UPsbdana" /
            // "UPsbdanakor") still runs.
            if (AllowSuperUser)
            {
                if (n > 0) base.Update(long.Parse(GetAdapter().Request["id"]) == 4130901 ? "UPsbdanakor" : "UPsbdana");
                return n;
            }
            if (n > 0)
            {
                
                // n = 1 enables the total check, and it runs before the per-source check.
                Exception x = ValidateTotal(GetAdapter(), 1);
                if (x != null)
                {
                    // The session holds the object as loaded before editing. Its Nilai is written
                    // back and saved under the same label before the error is rethrown.
                    BpkdetrdanaControl bi = (BpkdetrdanaControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = bi.Nilai;
                    n = base.Update(label);
                    throw x;
                }
                x = ValidateValue(GetAdapter(), 1);
                if (x != null)
                {
                    BpkdetrdanaControl bi = (BpkdetrdanaControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = bi.Nilai;
                    n = base.Update(label);
                    throw x;
                }
                // Reached only when both checks passed; the refresh statement follows the request
                // id the same way Delete does.
                if (long.Parse(GetAdapter().Request["id"]) == 4130901)
                {
                    base.Update("UPsbdanakor");
                }
                else
                {
                    base.Update("UPsbdana");
                }
            }
            return n;
        }

        #endregion
    }
}
