/*
 * Holds one detail line under a parent PerictkbaControl and drives the grid that lists, edits and
 * removes such lines. SetFilterKey copies the parent's unit, number and account key, then loads
 * the matching BeritaControl for its two dates, and GetProperties uses those dates to choose the
 * grid mode. Insert and Update write the row and follow it with a second labelled update ("Peribr"
 * or "UPeribr"). Update first checks the contract balance through ValidateTotal and, if the check
 * fails, writes back the value held in the session object before throwing. Delete removes the row
 * and reruns "UPeribr" against the parent's account key, so SetFilterKey must have set Mtgkeyba
 * before Delete is called.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class PerictkControl : BaseDataControlUI, IDataControlUI
    {
        private string _Noba;
        private string _Unitkey;
        private string _Mtgkey;
        private string _Mtgkeyba;
        private string _Kdper;
        private string _Nmper;
        private string _Type;
        private string _Kdkegunit;
        private decimal _Nilai;
        /// <summary>
        /// Starts at DateTime.MinValue while Tglba starts at today, so until SetFilterKey loads
        /// real dates the test Tglvalid &lt; Tglba in GetProperties is true.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private DateTime _Tglba = DateTime.Today;
        private string _Nokon;
        private decimal _Tot;
        private decimal _Totrek;
        private int _Kjenis;
        private decimal _Nilaik;
        private decimal _Nilnol;
        private string _Nobukti;
        private string _Kdtahap;
        private decimal _Nilaiprev;
        private string _Kdstatus;
        public string Noba { get { return _Noba; } set { _Noba = value; } }
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        /// <summary>
        /// Account key of the parent row, copied in SetFilterKey; Delete switches Mtgkey to this
        /// value before its follow-up update.
        /// </summary>
        public string Mtgkeyba { get { return _Mtgkeyba; } set { _Mtgkeyba = value; } }
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } }
        public string Nmper { get { return _Nmper; } set { _Nmper = value; } }
        public string Type { get { return _Type; } set { _Type = value; } }
        public string Kdkegunit { get { return _Kdkegunit; } set { _Kdkegunit = value; } }
        public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }
        public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }
        public DateTime Tglba { get { return _Tglba; } set { _Tglba = value; } }
        public string Nokon { get { return _Nokon; } set { _Nokon = value; } }
        public decimal Tot { get { return _Tot; } set { _Tot = value; } }
        public decimal Totrek { get { return _Totrek; } set { _Totrek = value; } }
        public int Kjenis { get { return _Kjenis; } set { _Kjenis = value; } }
        public decimal Nilaik { get { return _Nilaik; } set { _Nilaik = value; } }
        public decimal Nilnol { get { return _Nilnol; } set { _Nilnol = value; } }
        public string Nobukti { get { return _Nobukti; } set { _Nobukti = value; } }
        public string Kdtahap { get { return _Kdtahap; } set { _Kdtahap = value; } }
        public decimal Nilaiprev { get { return _Nilaiprev; } set { _Nilaiprev = value; } }
        public string Kdstatus { get { return _Kdstatus; } set { _Kdstatus = value; } }
        /// <summary>
        /// Declared with new, so it takes effect only through a PerictkControl-typed reference;
        /// PerictkbaControl.GetProperties calls it through base and then sets the grid and page
        /// modes again.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            vlp.TitlePage = "Berita Acara";
            vlp.TitleList = "Rincian Berita Acara";
            vlp.TitleFilter = "Berita Acara";
            // These names match the header text after '=' in GetColumns (Kdper=Kode,
            // Nmper=Uraian).
            vlp.FindFields = new string[] { "Kode", "Uraian" };
            vlp.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Noba" };
            vlp.ReadOnlyFields = new string[] { "Unitkey", "Noba", "Nokon", "Kdper", "Nmper", "Mgkey", "Kdkegunit", "Kdstatus" };
            vlp.WidthForm = "80%";
            vlp.ModePage = 0;
            // Grid mode 6 is chosen when the validation date is earlier than the record date or
            // the intaset setting is "T", otherwise 0. Example: Tglvalid one day before Tglba
            // gives 6 whatever the setting.
            if ((Tglvalid < Tglba) || (WebsetControl.GetValset(GetAdapter(), "intaset").Equals("T")))
            {
                vlp.ModeGrid = 6;
            }
            else vlp.ModeGrid = 0;
            vlp.EntryStyle = ConstantApp.EntryStyle.Standard;
            vlp.Footers = new int[] { 0, 2, 1 };
            vlp.RefreshParent = true;
            return vlp;
        }
        public void Insert(string label)
        {
            // The first '-'-separated segment of the page key becomes Mtgkey, and empty segments
            // are dropped, so "-A1-B2" and "A1-B2" both give "A1". The key needs at least one
            // non-dash character, or indexing [0] throws.
            string kunci = this.Parameter.Key;
            string[] arrMystring;
            arrMystring = kunci.Split(new Char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            this.Mtgkey = arrMystring[0];
            base.Insert(label);
            try
            {
                base.Update("Peribr");
            }
            catch (Exception e) { }
        }
        public Exception ValidateTotal(HttpContext page, int n)
        {
            Exception ex = null;
            // A call with n of zero, or one made by a super user, passes without querying.
            if ((n == 0) || (AllowSuperUser))
            {
                return null;
            }
            BeritadetrControl adbCon = new BeritadetrControl();
            adbCon.Unitkey = this.Unitkey.Trim();
            adbCon.Nokon = this.Nokon.Trim();
            // The stored procedure's first row is read as three decimal columns. Only the third
            // (valsisa) is tested: a negative value produces an exception whose inner exception
            // carries the message "-1".
            IList ilist = base.ExecSP("ValBRTBM_KONTRAK");
            if (ilist.Count > 0) {
                object[] obj = (object[])ilist[0];
                decimal valkontrak = (decimal)obj[0];
                decimal valsetuju = (decimal)obj[1];
                decimal valsisa = (decimal)obj[2];
                if (valsisa < 0)
                {
                    string s = "Nilai Berita = " + Nilai.ToString("###,##0.00") + ") Melebihi Nilai Kontrak (" + valsisa.ToString("###,##0.00") + ")!";
                    return new Exception(s, new Exception("-1"));
                }
            }
            return ex;
        }
        public new int Update(string label)
        {
            // The row is written before it is validated, so a failed check must undo the write.
            // The value in the session's current object is copied back into Nilai and written
            // again with the same label, and only then is the exception thrown. Example: session
            // Nilai 100, entered 150, negative balance → the row ends at 100 and the caller gets
            // the exception.
            int n = base.Update(label);
            if (AllowSuperUser)
            {
                return n;
            }
            if (n > 0)
            {
                Exception ex = this.ValidateTotal(GetAdapter(), 1);
                if (ex != null)
                {
                    PerictkControl rb = (PerictkControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    Nilai = rb.Nilai;
                    n = base.Update(label);
                    throw (ex);
                }
                else
                {
                    // Runs only when the row was written (n > 0) and the check passed; n still
                    // reports the count from the first update.
                    base.Update("UPeribr");
                }
            }
            return n;
        }
        public new int Delete(string label)
        {
            int iresult = 0;
            iresult = base.Delete(label);
            // Points Mtgkey at the parent's key so that the "UPeribr" update targets the parent
            // line; the value returned is this update's count, not the delete's.
            Mtgkey = this.Mtgkeyba.Trim();
            iresult = base.Update("UPeribr");
            return iresult;
        }
        public new void SetFilterKey(BaseBO bo)
        {
            // Expects bo to be a PerictkbaControl. The BeritaControl is loaded by Unitkey and Noba
            // to get Tglvalid and Tglba, and Nokon is read by reflection, so any bo type with a
            // Nokon property supplies it. If a step throws, the assignments after it are not made
            // and no exception reaches the caller.
            try
            {
                base.SetFilterKey(bo);
                Unitkey = ((PerictkbaControl)bo).Unitkey.Trim();
                Noba = ((PerictkbaControl)bo).Noba.Trim();
                Mtgkeyba = ((PerictkbaControl)bo).Mtgkey.Trim();
                BeritaControl ada = new BeritaControl();
                ada.Unitkey = Unitkey.Trim();
                ada.Noba = Noba.Trim();
                ada = (BeritaControl)ada.Load("PK");
                Tglvalid = ada.Tglvalid;
                Tglba = ada.Tglba;
                Nokon = (string) bo.GetType().GetProperty("Nokon").GetValue(bo, null);
            }
            catch (Exception e) { }
        }
        public new void SetPageKey(HttpContext page)
        {
            // The session value is stored as it is; a missing KDTAHAP entry leaves Kdtahap null.
            Kdtahap = (string)page.Session["KDTAHAP"];
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            dcf.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            dcf.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            dcf.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return dcf;
        }
    }
}
