/*
 * Edits the Nilai of one Kddana row under a parent record and checks the result against a balance
 * returned by a stored procedure. SetFilterKey copies the parent's keys and Tglvalid, SetPageKey
 * sets Kdtahap, and Insert takes Kddana from the parameter key; ValidateTotal passes these to
 * SbdanartlControl. Update writes the row and, for users without AllowSuperUser, then runs
 * ValidateTotal. A failure writes back the Nilai of the session's current object and throws, while
 * a pass, like every delete, is followed by the "UPsbdana" update.
 */
using System;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using System.Web;
using System.Collections;
using System.Data;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BpkdetrtldanaControl : BaseDataControlUI
    {
        /// <summary>
        /// Copied from the parent in SetFilterKey; GetProperties reads it to decide whether the
        /// list can still be changed.
        /// </summary>
        DateTime _Tglvalid;
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        string _Kddana;
        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        string _Nmdana;
        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        string _Nobpk;
        public string Nobpk
        {
            get { return _Nobpk; }
            set { _Nobpk = value; }
        }

        string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        /// <summary>
        /// Kddana and Nmdana are read-only, so Nilai is the only one of the three grid columns that
        /// can be edited.
        /// </summary>
        decimal _Nilai = 0;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public IProperties GetProperties()
        {
            ViewListProperties d = (ViewListProperties)base.GetProperties();
            d.TitlePage = "Sumber Dana Belanja Tidak Langsung";
            d.TitleList = "Sumber Dana Belanja Tidak Langsung";
            d.TitleFilter = "";
            d.StatementLabelForDeleteList = "";
            d.StatementLabelForLoadList = "PK";
            d.StatementLabelForSaveList = "";
            d.StatementLabelForViewList = "All";
            d.FindFields = new string[] { "Kode", "Uraian" };
            // Rows are keyed by four values; Kdtahap and Tglvalid are not part of the key.
            d.PrimaryKeys = new string[] { "Kddana", "Mtgkey", "Unitkey", "Nobpk" };
            d.ReadOnlyFields = new string[] { "Mtgkey", "Nobpk", "Unitkey", "Kddana", "Nmdana", "Kdtahap", "Tglvalid" };
            d.WidthForm = "75%";
            d.PageSize = 5;
            d.EntryStyle = Convert.ToInt16(ReferenceNT.EntryStyle.Web);

            // IsSah(Tglvalid) picks both modes. When it is true the grid is view-only and the page
            // allows no actions; otherwise the grid can be modified and insert, update, delete and
            // find are offered. Before SetFilterKey runs, Tglvalid still holds the default
            // DateTime.
            d.ModeGrid = CommonMethods.IsSah(Tglvalid) ? Convert.ToInt16(ReferenceNT.SQLResultMode.ViewOnly) : Convert.ToInt16(ReferenceNT.SQLResultMode.Modify);
            d.ModePage = CommonMethods.IsSah(Tglvalid) ? Convert.ToInt16(ReferenceNT.ManipulationMode.None) : Convert.ToInt16(ReferenceNT.ManipulationMode.Insert | ReferenceNT.ManipulationMode.Update | ReferenceNT.ManipulationMode.Delete | ReferenceNT.ManipulationMode.Find);
            
            d.Footers = new int[] { 0, 2, 1 };
            d.RefreshParent = true;
            return d;
        }

        public void SetPageKey(HttpContext page)
        {
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public void SetPrimaryKey() { }

        public void SetFilterKey(CoreNET.Common.Base.BaseBO bo)
        {
            base.SetFilterKey(bo);

            // Each value is read from the parent by property name, so the parent's type must
            // expose public properties with these exact names. A missing name gives a null
            // PropertyInfo and a NullReferenceException, and the DateTime cast fails on a null
            // value.
            Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null); ;
            Nobpk = (string)bo.GetType().GetProperty("Nobpk").GetValue(bo, null); ;
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null); ;
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null); ;
        }

        #region public override CoreNET.Common.Base.Charge[] GetCharge() {
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(Fields.GetTextBoundField("Kddana=Kode", typeof(string), 15));
            c.Add(Fields.GetTextBoundField("Nmdana=Uraian", typeof(string)));
            c.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return c;
        }
        #endregion

        public void Insert(string label)
        {
            // Only the first dash-separated piece is used, after trimming; for example a key of
            // "01 - X" gives Kddana "01". An empty key, or one made only of dashes, leaves no
            // pieces, and keys[0] then throws.
            string[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            this.Kddana = keys[0].Trim();
            base.Insert(label);
        }

        public Exception ValidateTotal(HttpContext page, int state)
        {
            // A state of -1 skips the check; Update always passes 1.
            if (state == -1) { return null; }

            Exception ex = null;

            SbdanartlControl sb = new SbdanartlControl();
            sb.Unitkey = Unitkey;
            sb.Kdtahap = Kdtahap;
            sb.Mtgkey = Mtgkey;
            sb.Kddana = Kddana;
            sb.Dok = "BPK";
            // Only the first row is read, and its first three columns must be non-null decimals;
            // an empty result makes data[0] throw.
            IList data = sb.ExecSP("Val_dpartldana");
            Object[] row = (Object[])data[0];
            Decimal nilai_blnlalu = (Decimal)row[0];
            Decimal nilai_dpa = (Decimal)row[1];
            Decimal sisa = (Decimal)row[2];

            // Only a negative remainder fails, so a remainder of -500 produces the error while
            // exactly 0 is accepted.
            if (sisa < 0)
            {
                ex = new Exception("Nilai Sumber Dana (" + nilai_dpa.ToString("#,##0.00") + ") melebihi Sisa Sumber Dana Rekening DPA (" + nilai_blnlalu.ToString("#,##0.00") + ") !");
            }
            return ex;
        }

        public int Delete(string label)
        {
            int r = base.Delete(label);
            // Only the refresh statement runs, so no check follows the delete.
            base.Update("UPsbdana");
            return r;
        }

        public int Update(string label)
        {
            int r = base.Update(label);
            // Super-user saves skip the total check; the "UPsbdana" update still runs.
            if (AllowSuperUser) { if (r > 0) base.Update("UPsbdana"); return r; }

            if (r > 0)
            {
                // The check runs after the first write, so on failure the row is written a second
                // time with the Nilai taken from the session.
                Exception ex = ValidateTotal(this.GetAdapter(), 1);
                if (ex != null)
                {
                    // The session entry under SESSION_CURRENT_OBJECT must hold a
                    // BpkdetrtldanaControl, or the cast throws. The second write's count goes into
                    // r, but the exception that follows means r is never returned and "UPsbdana"
                    // does not run on this path.
                    BpkdetrtldanaControl vdetbp = (BpkdetrtldanaControl)this.GetAdapter().Session[CoreNET.Common.Base.ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = vdetbp.Nilai;
                    r = base.Update(label);
                    throw ex;
                }
                else
                {
                    base.Update("UPsbdana");
                }
            }
            return r;
        }
    }


}
