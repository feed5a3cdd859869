/*
 * Maintains the breakdown rows under one unit, stage and account, and keeps related rows in step
 * after each change. Insert, Update("") and Delete("") first derive Jumbyek from Ekspresi and set
 * Subtotal to Jumbyek times Tarif. They then refresh the "H" rows whose Kdjabar is a prefix of the
 * edited code. When UpdHeader is set, they also write the sum of the "D" subtotals into the
 * matching SaldolradControl's Soman. Errors in these follow-up steps are caught and ignored, so a
 * failed refresh does not undo the main write. Tree helpers build placeholder codes ending in
 * "XX." for new child or sibling rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using Talteno.Valid49.BO;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SaldodetdControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
    {
        #region Atribut

        private String _Kdtahap;
        private String _Mtgkey;
        private decimal _Nilai;
        private String _Kdunit;
        private String _Nmunit;
        private String _Unitkey;
        private String _Ekspresi;
        private bool _Inclsubtotal;
        private decimal _Jumbyek;
        private String _Kdjabar;
        private String _Idstdharga;
        private String _Kdnilai;
        private String _Satuan;
        private decimal _Subtotal;
        private decimal _Tarif;
        private String _Uraian;
        private String _Kdper;
        private String _Nmstd;
        private String _Hrgsat;
        private String _Flag;
        private bool _UpdHeader;
        private int _Kd_bulan;
        #endregion

        #region Properties

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public String Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        public String Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public String Ekspresi
        {
            get { return _Ekspresi; }
            set { _Ekspresi = value; }
        }

        public bool Inclsubtotal
        {
            get { return _Inclsubtotal; }
            set { _Inclsubtotal = value; }
        }

        public decimal Jumbyek
        {
            get { return _Jumbyek; }
            set { _Jumbyek = value; }
        }

        public String Kdjabar
        {
            get { return _Kdjabar; }
            set { _Kdjabar = value; }
        }

        public String Idstdharga
        {
            get { return _Idstdharga; }
            set { _Idstdharga = value; }
        }
        public String Kdnilai
        {
            get { return _Kdnilai; }
            set { _Kdnilai = value; }
        }

        public String Satuan
        {
            get { return _Satuan; }
            set { _Satuan = value; }
        }

        public decimal Subtotal
        {
            get { return _Subtotal; }
            set { _Subtotal = value; }
        }

        public decimal Tarif
        {
            get { return _Tarif; }
            set { _Tarif = value; }
        }

        /// <summary>
        /// Defaults to "D". In this file, "D" rows are the ones summed into totals, and "H" rows
        /// are the headers refreshed by UpdateHeader.
        /// </summary>
        String _Type = "D";
        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public String Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        public String Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public String Nmstd
        {
            get { return _Nmstd; }
            set 
            { 
                _Nmstd = value;
                // A non-empty standard name overwrites Uraian, while null or "" leaves the current
                // Uraian unchanged.
                Uraian = Nmstd == null || Nmstd == "" ? Uraian : Nmstd;
            }
        }

        public String Hrgsat
        {
            get { return _Hrgsat; }
            set 
            { 
                _Hrgsat = value;
                try
                {
                    // Hrgsat is expected as "price/unit". For "1500.50/kg", the "." becomes ","
                    // before decimal.Parse, so how the number is read depends on the current
                    // culture's separators; Satuan becomes "kg". An empty unit keeps the old
                    // Satuan. Without a "/", w[1] throws after Tarif is already set, and the catch
                    // leaves the other values as they were.
                    String[] w = _Hrgsat.Split('/');
                    Tarif = decimal.Parse(w[0].Replace(".",","));
                    Satuan = w[1] == "" ? Satuan : w[1];
                }catch(Exception){}
            }
        }

        public String Flag
        {
            get{return _Flag;}
            set{_Flag = value;}
        }

        public bool UpdHeader
        {
            get { return _UpdHeader; }
            set { _UpdHeader = value; }
        }

        public int Kd_bulan
        {
            get { return _Kd_bulan; }
            set { _Kd_bulan = value; }
        }
        #endregion

        #region Method

        public override bool ValidateField(int i)
        {
            // The field index is ignored, so every validation call checks that Kdjabar is unique
            // and reports the given message otherwise.
            return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
        }

        public override String[] GetFieldValidate()
        {
            String[] x = { "Kdjabar" };
            return (x);
        }

        /// <summary>
        /// Builds a fresh control keyed by cSaldo's unit, stage and account and lists all its rows.
        /// Only "D" subtotals are added. For example, D rows of 100 and 250 plus an H row of 350
        /// give 350.
        /// </summary>
        public decimal GetTotal(SaldolradControl cSaldo)
        {
            SaldodetdControl cLocal = new SaldodetdControl();
            cLocal.Unitkey = cSaldo.Unitkey;
            cLocal.Kdtahap = cSaldo.Kdtahap;
            cLocal.Mtgkey = cSaldo.Mtgkey;

            IList data = cLocal.View("All");
            decimal total = 0;
            foreach (SaldodetdControl o in data)
            {
                if (o.Type.Trim().Equals("D"))
                {
                    total += o.Subtotal;
                }
            }
            return total;
        }

        /// <summary>
        /// The Parameter reset makes View("All") list rows for this control's own unit, stage and
        /// account. Each "H" row whose Kdjabar prefixes this row's code (for example "1.01." for
        /// "1.01.03.") gets Update("Header") with Jumbyek 0. A non-empty label takes the plain base
        /// path in Update, so this does not recurse.
        /// </summary>
        private void UpdateHeader()
        {
            try
            {
                this.Parameter = new ParamaterBO();
                IList data = View("All");
                SaldodetdControl o;
                foreach (SaldodetdControl u in data)
                {
                    if (u.Type.Trim().Equals("H") && this.Kdjabar.StartsWith(u.Kdjabar))
                    {
                        try
                        {
                            o = new SaldodetdControl();
                            o.Unitkey = this.Unitkey;
                            o.Kdtahap = this.Kdtahap;
                            o.Mtgkey = this.Mtgkey;
                            o.Kdnilai = u.Kdnilai;
                            o.Kdjabar = u.Kdjabar;
                            o.Jumbyek = 0;
                            o.Update("Header");
                        }
                        catch (Exception){}
                    }
                }
            }
            catch (Exception){}
        }

      /// <summary>
      /// Sums the "D" subtotals the same way GetTotal does, loads the parent by its PK, and writes
      /// the sum into Soman. Any failure is swallowed.
      /// </summary>
      private void UpdateParent()
        {
            try
            {
                this.Parameter = new ParamaterBO();
                IList data = View("All");
                decimal total = 0;
                foreach (SaldodetdControl o in data)
                {
                    if (o.Type.Trim().Equals("D"))
                    {
                        total += o.Subtotal;
                    }
                }

                SaldolradControl cLocal = new SaldolradControl();
                cLocal.Unitkey = this.Unitkey;
                cLocal.Kdtahap = this.Kdtahap;
                cLocal.Mtgkey = this.Mtgkey;
                cLocal.Load("PK");

                // The clone goes into session before Soman changes, so the session holds the
                // parent as it was loaded.
                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = cLocal.Clone();

                cLocal.Soman = total;
                cLocal.Update("");
            }
            catch (Exception){}
        }
        

        /// <summary>
        /// For example, if ParseEkspresi returns 6 and Tarif is 1500, then Jumbyek is 6 and
        /// Subtotal is 9000. Tarif must already be set, since the Hrgsat setter may supply it.
        /// </summary>
        private void HitEkspresi()
        {
            Jumbyek = (decimal)UtilityUI.ParseEkspresi(Ekspresi);
            Subtotal = Jumbyek * Tarif;
        }

        /// <summary>
        /// insert database dan update kdjabar dari header
        /// </summary>
        public void Insert(String label)
        {
            // The totals are computed before the insert so the stored row carries them. Headers
            // are refreshed after the insert so the new row is included.
            HitEkspresi();
            base.Insert(label);
            UpdateHeader();
            // SetPageKey sets UpdHeader to false, so the parent's Soman is recomputed only when a
            // caller sets UpdHeader to true.
            if (UpdHeader)
            {
               UpdateParent();
            }
        }

        public int Update(String label)
        {
            int r = -1;
            // Only the empty label recalculates and refreshes the related rows. Other labels, such
            // as "Header" from UpdateHeader, go straight to the base update.
            if (label.Equals(""))
            {
                HitEkspresi();
                r = base.Update(label);
                UpdateHeader();
                if (UpdHeader)
                {
                   UpdateParent();
                }
            }
            else
            {
                r = base.Update(label);
            }

            return r;
        }

        public int Delete(String label)
        {
            int r = -1;

            if (label.Equals(""))
            {
                // At stages "3" and "4", a user who is not a superuser, with "lockkdjbr" set to
                // "Y", cannot remove the row. The row keeps its keys and Kdjabar, but its values
                // are blanked through base.Update(""), which does not recalculate.
                if (Kdtahap == "3" || Kdtahap == "4")
                {
                    if (!AllowSuperUser)
                    {
                        if (WebsetControl.GetValset(HttpContext.Current, "lockkdjbr").Equals("Y"))
                        {
                            // A copy is stored in session before the fields are cleared, so the
                            // values as they were before blanking remain available.
                            GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();

                            Uraian = "";
                            Jumbyek = 0;
                            Satuan = "";
                            Tarif = 0;
                            Subtotal = 0;
                            Ekspresi = "";
                            Idstdharga = "";

                            r = base.Update("");
                        }
                        else
                        {
                            r = base.Delete(label);
                        }
                    }
                    else
                    {
                        r = base.Delete(label);
                    }
                }
                else
                {
                    r = base.Delete(label);
                }
                // Headers and the parent are refreshed after either a real delete or a blanking,
                // because both change the set of "D" subtotals.
                UpdateHeader();
                if (UpdHeader)
                {
                   UpdateParent();
                }
            }
            else
            {
                r = base.Delete(label);
            }

            return r;
        }

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.TitlePage = "Penjabaran LRA - Pendapatan";
            p.TitleList = "Penjabaran LRA Pendapatan";
            p.TitleFilter = "";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new string[] { "Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type", "Lebar Kode" };
            // Rows are keyed by stage, account, unit and Kdnilai. Kdjabar is not part of the key,
            // and its uniqueness is checked separately in ValidateField.
            p.PrimaryKeys = new String[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdnilai" };
            p.ReadOnlyFields = new String[] { "Kd_bulan", "Mtgkey", "Unitkey"};

            p.WidthForm = "80%";
            // Refreshing the parent view makes sense only when UpdHeader lets this control rewrite
            // the parent's Soman.
            if(UpdHeader)
                p.RefreshParent = true;

            p.ModePage = 21;
            p.ModeGrid = 6;
            p.Footers = new int[] { 0, 0, 0, 0, 0, 2, 1 };
            p.PageSize = 10;

            return p;
        }

      public override DataControlFieldCollection GetColumns()
      {

        DataControlFieldCollection col = new DataControlFieldCollection();
        col.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof(String), 10));
        col.Add(Fields.GetTextBoundField("Uraian", typeof(String)));
        col.Add(Fields.GetTextBoundField("Ekspresi", typeof(String), 15));
        col.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal), 5));
        col.Add(Fields.GetTextBoundField("Satuan", typeof(String), 5));
        col.Add(Fields.GetTextBoundField("Tarif", typeof(decimal), 10));
        col.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal), 15));
        col.Add(Fields.GetTextBoundField("Type", typeof(String), 5, HorizontalAlign.Center));

        return col;

      }

        public void SetFilterKey(BaseBO bo)
        {
            Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Mtgkey = (String)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            // The Kd_bulan value is unboxed directly to int, so the source property must be an
            // int.
            Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
        }

        public void SetPageKey(HttpContext page)
        {
            // Each page load starts with UpdHeader off, so parent totals are not rewritten unless
            // a caller enables it later.
            Flag = "1";
            Kdtahap = TahapControl.GetTahapan(page);
            UpdHeader = false;
        }

        public void SetPrimaryKey()
        {
            // New rows get the next Kdnilai for their key and start as detail rows.
            Kdnilai = NextkeyControl.GetNextkey(this);
            Type = "D";
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            Boolean editable = true;
            HashTableofParameterRow entries = new HashTableofParameterRow();             
            entries.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(editable));
            entries.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", true).SetEditable(editable));
            entries.Add(new ParameterRowTextBox(page, this, "Ekspresi", true).SetEditable(editable));
            entries.Add(new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25).SetEditable(editable));
            entries.Add(new ParameterRowNumeric(page, this, "Tarif=Tarif", 50).SetEditable(editable));
            // Type is offered as a field in its own right, so a user can change it to make a row a
            // header.
            entries.Add(new ParameterRow("Type=Tipe", Type, 14, 0).SetEditable(editable));

        return entries;
        }

      public bool AllowChildren()
      {
        return true;
      }

      private void ClearEntry()
      {
          // Uraian is cleared before Nmstd. Because the Nmstd setter ignores "", Uraian stays
          // empty.
          Uraian = "";
          Ekspresi = "";
          Jumbyek = 0;
          Satuan = "";
          Tarif = 0;
          Subtotal = 0;
          Nmstd = "";
          Type = "D";
      }

        /// <summary>
        /// Appends a placeholder segment under the current code, so "1.01." becomes "1.01.XX.".
        /// AllowChildren returns true here, so the exception branch is not taken.
        /// </summary>
        public void LoadAddChild(System.Web.HttpContext page)
        {
            ClearEntry();
            Kdnilai = NextkeyControl.GetNextkey(this);
            if (AllowChildren())
            {
                Kdjabar += "XX.";
            }
            else
            {
                throw new Exception("Tambah anak tidak diperbolehkan!");
            }
        }

        public void LoadAddNode(System.Web.HttpContext page)
        {
            ClearEntry();
            Kdnilai = NextkeyControl.GetNextkey(this);
            // Drops the trailing ".", finds the previous "." and replaces the last segment. For
            // "1.01.02.", s is "1.01.02" and k is 4, giving "1.01.XX.". A top-level "1." gives k =
            // -1 and becomes "XX.".
            String s = Kdjabar.Substring(0, Kdjabar.Trim().Length-1);
            int k = s.LastIndexOf(".");
            Kdjabar = Kdjabar.Substring(0, k + 1) + "XX.";
        }

public void UpdateParent(System.Web.HttpContext page)
{
    // Turns the row stored in session under "PARENT" into a header with placeholder values. The
    // cast to BaseDataControlUI binds the call to the base Update, not the Update declared above,
    // so no recalculation or header refresh follows.
    SaldodetdControl cUpd = (SaldodetdControl)page.Session["PARENT"];
    cUpd.Type = "H";
    cUpd.Ekspresi = "-";
    cUpd.Satuan = "-";
    cUpd.Tarif = 0;
    ((BaseDataControlUI)cUpd).Update("");
}
#endregion
}
}
