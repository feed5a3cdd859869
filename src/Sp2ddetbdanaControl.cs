/*
 * Edits the Nilai of one Kddana row under a parent record and checks it against a balance from the
 * "Val_dpabdana" procedure. SetFilterKey copies Mtgkey, Nosp2d and Unitkey from the parent,
 * SetPageKey sets Kdtahap, and Insert takes Kddana from the parameter key. ValidateTotal hands
 * these to SbdanabControl with Dok "SP2D". Update writes the row and, unless AllowSuperUser is
 * set, runs the check. A failure writes back the session object's Nilai and throws, while a pass,
 * like every delete, is followed by the "UPsbdana" update.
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
    public class Sp2ddetbdanaControl : BaseDataControlUI
    {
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

        string _Nosp2d;
        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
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
        /// The only editable grid column, since Kddana and Nmdana are read-only.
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
            d.TitlePage = "Rincian SP2D- Sumber Dana";
            d.TitleList = "Rincian SP2D- Sumber Dana";
            d.TitleFilter = "Pilih parameter di bawah ini ";
            d.StatementLabelForDeleteList = "";
            d.StatementLabelForLoadList = "PK";
            d.StatementLabelForSaveList = "";
            d.StatementLabelForViewList = "All";
            d.FindFields = new string[] { "Kode", "Uraian" };
            d.PrimaryKeys = new string[] { "Kddana", "Mtgkey", "Unitkey", "Nosp2d" };
            d.ReadOnlyFields = new string[] { "Mtgkey", "Nosp2d", "Unitkey", "Kddana", "Nmdana", "Kdtahap" };
            d.WidthForm = "75%";
            d.PageSize = 5;
            d.EntryStyle = Convert.ToInt16(ReferenceNT.EntryStyle.Web);
            // The modes are fixed: the grid can always be modified and the page offers no insert,
            // update, delete or find, whatever the parent's state.
            d.ModeGrid = Convert.ToInt16(ReferenceNT.SQLResultMode.Modify);
            d.ModePage = Convert.ToInt16(ReferenceNT.ManipulationMode.None);
            d.Footers = new int[] { 0, 2, 1 };
            d.RefreshParent = true;
            return d;
        }

        public void SetPageKey(HttpContext page)
        {
            // Kdtahap comes from the page, not the parent, and is passed on to the balance check.
            Kdtahap = TahapControl.GetTahapan(page);
        }

        public void SetPrimaryKey() { }

        public void SetFilterKey(CoreNET.Common.Base.BaseBO bo)
        {
            base.SetFilterKey(bo);

            // Values are read by property name, so the parent's type must expose these names as
            // string properties; no date is copied here.
            Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null); ;
            Nosp2d = (string)bo.GetType().GetProperty("Nosp2d").GetValue(bo, null); ;
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null); ;        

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

        public void Insert(string label)
        {
            // Only the first dash-separated piece, trimmed, becomes Kddana, so a key such as "05 -
            // Y" gives "05". A key with no non-empty piece makes keys[0] throw.
            string[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            this.Kddana = keys[0].Trim();
            base.Insert(label);
        }

        public Exception ValidateTotal(HttpContext page, int state)
        {
            if (state == -1) { return null; }

            Exception ex = null;

            SbdanabControl sb = new SbdanabControl();
            sb.Unitkey = Unitkey;
            sb.Kdtahap = Kdtahap;
            sb.Mtgkey = Mtgkey;
            sb.Kddana = Kddana;
            sb.Dok = "SP2D";
            // The procedure's first row must hold three non-null decimals. The third is the
            // remainder, and only a negative value produces the error.
            IList data = ((BaseDataControlUI)sb).ExecSP("Val_dpabdana");
            Object[] row = (Object[])data[0];
            Decimal nilai_blnlalu = (Decimal)row[0];
            Decimal nilai_dpa = (Decimal)row[1];
            Decimal sisa = (Decimal)row[2];

            if (sisa < 0)
            {
                ex = new Exception("Nilai Sumber Dana (" + nilai_dpa.ToString("#,##0.00") + ") melebihi sisa Sumber Dana Rekening DPA (" + nilai_blnlalu.ToString("#,##0.00") + ") !");
            }
            return ex;
        }

        public int Delete(string label)
        {
            int r = base.Delete(label);
            // Runs the "UPsbdana" update after the delete.
            base.Update("UPsbdana");
            return r;
        }

        public int Update(string label)
        {
            int r = base.Update(label);
            // Super users are not checked, but still get the "UPsbdana" update.
            if (AllowSuperUser) { if (r > 0) base.Update("UPsbdana"); return r; }

            if (r > 0)
            {
                // The check follows the first write and passes state 1, so it always runs here.
                Exception ex = ValidateTotal(this.GetAdapter(), 1);
                if (ex != null)
                {
                    // On failure, Nilai is taken from the Sp2ddetbdanaControl stored in session
                    // and the row is written again. The exception is then thrown, so "UPsbdana" is
                    // skipped and r is not returned.
                    Sp2ddetbdanaControl vdetbp = (Sp2ddetbdanaControl)this.GetAdapter().Session[CoreNET.Common.Base.ConstantApp.SESSION_CURRENT_OBJECT];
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


        #endregion
    }
}
