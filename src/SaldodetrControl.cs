/*
 * Manages tree-structured detail rows grouped by Unitkey, Kdtahap, Kdkegunit and Mtgkey. A row's
 * Kdjabar code, such as "01.02.", places it under the header rows whose codes prefix it, and Type
 * is "D" for a detail row or "H" for a header row. With an empty label, Insert and Update
 * recompute Subtotal from Ekspresi and Tarif and check the pagu from KegunitControl after writing.
 * Insert, Update and Delete then push a "Header" update to each ancestor header and, when
 * UpdHeader is set, store the sum of detail subtotals as Soman on the matching SaldolrarControl.
 * Failed checks are undone, either by deleting the new row or by rewriting the previous Ekspresi
 * and Tarif from the session object under SESSION_CURRENT_OBJECT, and the error is then rethrown.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI.WebControls;
using System.Web;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SaldodetrControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
    {
        private int _Idxkode;
        private string _Kdkegunit;
        private string _Kdtahap;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Ekspresi;
        private Boolean _Inclsubtotal;
        private decimal _Jumbyek;
        private string _Kdjabar;
        private string _Idstdharga;
        private string _Kdnilai;
        private string _Satuan;
        private decimal _Subtotal;
        private decimal _Tarif;
        /// <summary>
        /// New rows start as detail rows. Only "D" rows are summed into totals, and "H" rows are
        /// the ones UpdateHeader refreshes.
        /// </summary>
        private string _Type="D";
        private string _Uraian;
        private string _Kdper;
        private string _Nmstd;
        private string _Hrgsat;
        private string _Flag;
        private string _Kddana;
        private string _Nmdana;
        /// <summary>
        /// SetPageKey sets this to false. While it is false, Insert, Update and Delete skip
        /// ValidateParent and the SaldolrarControl update.
        /// </summary>
        private Boolean _UpdHeader;
        private int _Kd_bulan;

        #region Proertis
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Ekspresi
        {
            get { return _Ekspresi; }
            set { _Ekspresi = value; }
        }

        public Boolean Inclsubtotal
        {
            get { return _Inclsubtotal; }
            set { _Inclsubtotal = value; }
        }

        public decimal Jumbyek
        {
            get { return _Jumbyek; }
            set { _Jumbyek = value; }
        }

        public string Kdjabar
        {
            get { return _Kdjabar; }
            set { _Kdjabar = value; }
        }

        public string Idstdharga
        {
            get { return _Idstdharga; }
            set { _Idstdharga = value; }
        }

        public string Kdnilai
        {
            get { return _Kdnilai; }
            set { _Kdnilai = value; }
        }

        public string Satuan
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

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Nmstd
        {
            get { return _Nmstd; }
            set {
                _Nmstd = value;
                // A non-empty Nmstd also replaces Uraian: setting Nmstd to "Item A" sets Uraian to
                // "Item A", while null or "" leaves Uraian unchanged.
                Uraian = Nmstd == null || Nmstd == "" ? Uraian : Nmstd ;
            }
        }

        public string Hrgsat
        {
            get { return _Hrgsat; }
            set { _Hrgsat = value; }
        }

        public string Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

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

        public Boolean UpdHeader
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
        #region Validation

        /// <summary>
        /// Returns null unless Kdtahap is "3" and the user is not a super user. In that case the
        /// rkalra setting picks the floor the summed detail subtotals must reach: "1" uses Soakhir
        /// of the SaldolrarControl loaded with "Rek", "2" uses the first value from
        /// ValidateRKArFromSPD, and "3" uses the first value from ValidateRKArBySP2D. Any other
        /// setting, or an empty procedure result, passes.
        /// </summary>
        public Exception ValidateParent(HttpContext page, IDataControl dc)
        {
            Exception ex = null;
            // Sums Subtotal over the "D" rows of this object's "All" view. For example, detail
            // rows of 300 and 200 plus a header row give a total of 500.
            IList il = View("All");
            decimal total = 0 ;
            foreach (SaldodetrControl sd in il)
                if ( sd.Type.Trim().Equals("D"))
                    total += sd.Subtotal;

            if (this.Kdtahap == "3" && !AllowSuperUser)
            {
                if (WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("1"))
                {
                    SaldolrarControl cSar = new SaldolrarControl();
                    cSar.Unitkey = this.Unitkey;
                    cSar.Kdkegunit = this.Kdkegunit;
                    cSar.Mtgkey = this.Mtgkey;
                    cSar.Load("Rek");
                    // Example: a total of 500 against a Soakhir of 600 fails, while a total equal
                    // to Soakhir passes.
                    if (total < cSar.Soakhir)
                        ex = new Exception("Nilai Rekening RKA kurang dari yang sudah direalisasikan/LRA (" + cSar.Soakhir.ToString("#,##0.00") + "); Prognosis = " + cSar.Nprognosis.ToString("#,##0.00"));
                } else if (WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("2"))
                {
                    IList lSpd = this.ExecSP("ValidateRKArFromSPD");
                    if (lSpd.Count > 0)
                    {
                        // The cast requires the procedure's first item to be a boxed decimal.
                        decimal totalSpd = (decimal)lSpd[0];
                        if (total < totalSpd)
                            ex = new Exception("Nilai Rekening RKA kurang dari SPD yang sudah diterbitkan (" + totalSpd.ToString("#,##0.00") + ")");
                    }
                } else if (WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("3"))
                {
                    IList lSp2d = this.ExecSP("ValidateRKArBySP2D");
                    if (lSp2d.Count > 0)
                    {
                        decimal totalSp2d = (decimal)lSp2d[0];
                        if (total < totalSp2d)
                            ex = new Exception("Nilai Rekening RKA kurang dari SP2D yang sudah diterbitkan (" + totalSp2d.ToString("#,##0.00") + ")");
                    }
                }
            }
            return ex;
        }

        /// <summary>
        /// For any nodid other than StatusParentUpdate.NOT_UPDATED this runs the pagu check on this
        /// object; Insert and Update both pass 0.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int nodid)
        {
            if (nodid == (int)StatusParentUpdate.NOT_UPDATED)
                return null;

            Exception ex = ValidatePagu(page,this);

            return ex;
        }

        public static Exception ValidatePagu(HttpContext page, IDataControl dc)
        {
            KegunitControl cKeg = new KegunitControl();

            // dc must expose public string properties named Unitkey, Kdkegunit and Kdtahap.
            // GetProperty returns null for a missing one, and this overload has no catch, so a
            // missing property throws.
            string unitkey = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc,null);
            string kdkegunit = (string)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
            string tahap = (string)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);

            // The pagu comes from KegunitControl for the unit and Kdkegunit; the three-argument
            // overload does the comparison.
            decimal pagu = KegunitControl.GetPagu(page, unitkey, kdkegunit);

            return ValidatePagu(page,dc, pagu);
        }

        public static Exception ValidatePagu(HttpContext page, IDataControl dc, decimal pagu)
        {
            Exception ex = null;
            try
            {
                string unitkey = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
                string kdkegunit = (string)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
                string tahap = (string)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);
                // The probe carries only these three keys. Mtgkey is left unset here, unlike in
                // GetTotal below.
                SaldodetrControl s = new SaldodetrControl();
                s.Unitkey = unitkey;
                s.Kdtahap = tahap;
                s.Kdkegunit = kdkegunit;

                decimal total = UtilityBO.GetTotal("Pagu", s, "Subtotal");

                // Example: a pagu of 1,000,000 with a total of 1,250,000 yields the error, while
                // equal values pass.
                if (total > pagu)
                    ex = new Exception("Nilai RKA penjabaran melebihi pagu kegiatan ("+pagu.ToString("#,##0.00")+") !");

            }
            catch (Exception) {
            
            }
            // Stays null if anything in the try threw, because the empty catch swallows it; a
            // failed lookup or total therefore lets the save go through.
            return ex;
        }

        /// <summary>
        /// The field index is ignored; the only check is that Kdjabar is unique, and a duplicate
        /// reports the given message.
        /// </summary>
        public override Boolean ValidateField(int field)
        {
            return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
        }

        public override string[] GetFieldValidate()
        {
            return new string[] { "Kdjabar" };
        }

        /// <summary>
        /// Sums "D" subtotals for the group named by cSaldo's Unitkey, Kdtahap, Mtgkey and
        /// Kdkegunit instead of this object's keys.
        /// </summary>
        public decimal GetTotal(SaldolrarControl cSaldo)
        {
            SaldodetrControl s = new SaldodetrControl();
            s.Unitkey = cSaldo.Unitkey;
            s.Kdtahap = cSaldo.Kdtahap;
            s.Mtgkey = cSaldo.Mtgkey;
            s.Kdkegunit = cSaldo.Kdkegunit;

            IList il = s.View("All");
            decimal total = 0;
            foreach (SaldodetrControl sd in il)
            {
                if (sd.Type.Trim().Equals("D"))
                    total += sd.Subtotal;
            }
            return total;
        }

        /// <summary>
        /// For each "H" row in the current view whose Kdjabar is a prefix of this row's, runs the
        /// "Header" update on a new object that carries the group keys plus the header's Kdnilai
        /// and Kdjabar. For Kdjabar "01.02.03.", headers "01." and "01.02." are updated and
        /// "01.03." is not. Failures are swallowed per header and overall, so this step never fails
        /// a save.
        /// </summary>
        private void UpdateHeader()
        {
            try
            {
                Parameter = new ParamaterBO();
                IList il = this.View("All");
                foreach (SaldodetrControl y in il)
                {
                    if (y.Type.Trim().Equals("H") && this.Kdjabar.StartsWith(y.Kdjabar))
                        try
                        {
                            SaldodetrControl x = new SaldodetrControl();
                            x.Unitkey = this.Unitkey;
                            x.Kdtahap = this.Kdtahap;
                            x.Mtgkey = this.Mtgkey;
                            x.Kdkegunit = this.Kdkegunit;
                            x.Kdnilai = y.Kdnilai;
                            x.Kdjabar = y.Kdjabar;
                            x.Jumbyek = 0;
                            // The label is not empty, so this goes straight to base.Update, with
                            // no validation and no further UpdateHeader call.
                            x.Update("Header");
                        }
                        catch (Exception)
                        {

                        }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the sum of this group's "D" subtotals as Soman on the SaldolrarControl row that
        /// has the same four keys.
        /// </summary>
        private void UpdateParent()
        {
            try
            {
                Parameter = new ParamaterBO();
                IList il = View("All");
                decimal total = 0;
                foreach (SaldodetrControl sr in il)
                {
                    if ((sr.Type.Trim().Equals("D")))
                        total += sr.Subtotal;
                }
                SaldolrarControl cSal = new SaldolrarControl();
                cSal.Unitkey = Unitkey;
                cSal.Kdtahap = Kdtahap;
                cSal.Mtgkey = Mtgkey;
                cSal.Kdkegunit = Kdkegunit;
                cSal.Load("PK");

                // An unchanged clone is put in the session under SESSION_CURRENT_OBJECT before
                // Soman changes, and it replaces whatever that key held.
                SaldolrarControl cBck = (SaldolrarControl)cSal.Clone();
                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = cBck;
                cSal.Soman = total;    
                cSal.Update("");
            }
            catch (Exception e)
            {
                throw e;
            }

           
        }

        private void HitEkspresi()
        {
            // Jumbyek is the value UtilityUI.ParseEkspresi returns for Ekspresi, and Subtotal is
            // Jumbyek times Tarif, so 12 and 50,000 give 600,000. This runs before every
            // empty-label save so that the stored Subtotal matches Ekspresi and Tarif.
            Jumbyek = (decimal)UtilityUI.ParseEkspresi(Ekspresi);
            Subtotal = Jumbyek * Tarif;
        }

        #endregion

        /// <summary>
        /// Tarif is checked and Subtotal recomputed before the row is written. The pagu check runs
        /// only after base.Insert, and if it fails the row is removed again with base.Delete before
        /// the error is rethrown.
        /// </summary>
        public void Insert(string label)
        {
            ValidateTarif();
            HitEkspresi();
            base.Insert(label);
            Exception exx = ValidateTotal(GetAdapter(), 0);
            if (exx == null)
            {
                UpdateHeader();
                // With UpdHeader false, which is the SetPageKey default, the SaldolrarControl is
                // left untouched.
                if (UpdHeader)
                {
                    UpdateParent();
                }
            }
            else
            {
                base.Delete("");
                throw exx;
            }
        }

        private void ValidateTarif() 
        {
            // Only rows with a Hrgsat value are limited: the part before the first '/', with '.'
            // replaced by ',', is the highest allowed Tarif. Hrgsat "25000/kg" with Tarif 30000
            // throws, and with Tarif 25000 it passes. A part that does not parse makes
            // decimal.Parse throw.
            if (this.Hrgsat != null && this.Hrgsat != "")
            {
                string[] parse = Hrgsat.Split('/');
                decimal tarifmax = decimal.Parse(parse[0].Replace(".",","));
                if (Tarif > tarifmax)
                    throw new Exception("Tarif tidak boleh melebihi tarif standar!");
            }
        }

        /// <summary>
        /// With an empty label the row is validated, saved and then checked, and a failed check
        /// rewrites it with the earlier Ekspresi and Tarif before rethrowing. Any other label is a
        /// plain base.Update.
        /// </summary>
        public int Update(string label)
        {
            int ret = -1;
            {
                if (label.Equals(""))
                {
                    
                    ValidateTarif();

                    HitEkspresi();
                    ret = base.Update(label);
                    Exception exx = ValidateTotal(GetAdapter(),0);
                    if (exx == null)
                    {
                        UpdateHeader();
                        if (UpdHeader)
                        {
                            Exception ex = ValidateParent(GetAdapter(),this);
                            if (ex == null)
                            {
                                UpdateParent();
                            }
                            else
                            {
                                // The session object must be a SaldodetrControl holding the values
                                // from before the edit. Only Ekspresi and Tarif are restored, so
                                // Jumbyek and Subtotal are recomputed and other edited fields
                                // stay. UpdateHeader runs again because the headers were already
                                // refreshed with the rejected values.
                                SaldodetrControl sd = (SaldodetrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                                Ekspresi = sd.Ekspresi;
                                Tarif = sd.Tarif;
                                HitEkspresi();
                                ret = base.Update(label);
                                UpdateHeader();
                                throw ex;
                            }
                        }
                    }
                    else
                    {
                        // This is the same rollback for a failed pagu check; the headers have not
                        // been refreshed yet, so UpdateHeader is not called again.
                        SaldodetrControl sd = (SaldodetrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                        Ekspresi = sd.Ekspresi;
                        Tarif = sd.Tarif;
                        HitEkspresi();
                        ret = base.Update(label);
                        throw exx;
                    }
                }
                else
                {
                    ret = base.Update(label);
                }
            }

            return ret;
        }

        public int Delete(string label)
        {
            int ret = -1;
            if (label.Equals(""))
            {
                // In Kdtahap "3" or "4", for a user who is not a super user and with lockkdjbr set
                // to "Y", the row is kept but blanked instead of deleted, so its Kdjabar and keys
                // remain. A clone of the prior values goes to the session first.
                if (Kdtahap == "3" || Kdtahap == "4")
                    if (!AllowSuperUser)
                    {
                        string xx = WebsetControl.GetValset(HttpContext.Current, "lockkdjbr");
                        if (xx.Equals("Y"))
                        {
                            GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();
                            this.Uraian = "";
                            this.Jumbyek = 0;
                            this.Satuan = "";
                            this.Tarif = 0;
                            this.Subtotal = 0;
                            this.Ekspresi = "";
                            this.Idstdharga = "";
                            ret = base.Update("");
                        }
                        else
                        {
                            ret = base.Delete(label);
                        }
                    }
                    else
                        ret = base.Delete(label);
                else
                    ret = base.Delete(label);
                // Headers are refreshed after either a delete or a blanking, followed by the
                // SaldolrarControl when UpdHeader is set.
                UpdateHeader();
                
                if (UpdHeader)
                {
                    UpdateParent();
                }

            }
            else
                ret = base.Delete(label);

            return ret;
       }

        #region UI
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Penjabaran LRA - Belanja Langsung";
            prop.TitleList = "Penjabaran LRA Belanja Langsung";
            prop.TitleFilter = ""; 
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new string[7] { "Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type" };
            // A row is identified by Kdtahap, Mtgkey, Unitkey and the Kdnilai that NextkeyControl
            // assigns. Kdjabar uniqueness is checked separately in ValidateField.
            prop.PrimaryKeys = new string[4] { "Kdtahap", "Mtgkey", "Unitkey", "Kdnilai" };
            prop.ReadOnlyFields = new string[4] { "Kdkegunit", "Kd_bulan", "Mtgkey", "Unitkey" };
            prop.WidthForm = "80%";
            // Idstdharga may be left empty.
            prop.AllowNulls = new string[1] { "Idstdharga" };
            if (UpdHeader)
                prop.RefreshParent = true;
            prop.ModePage = (int)Talteno.Valid49.UI.Valid49Context.TITLE_BELANJA_LANGSUNG;
            prop.ModeGrid = (int)Talteno.Valid49.UI.GridMode.RKPD_TAMBAH;
            prop.Footers = new int[8] { 0, 0, 0, 0, 0, 0, 2, 1 };
            if (UpdHeader)
                prop.RefreshParent = true;
            prop.PageEntry = 10;
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof(string), 10));
            fields.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(string), 5));
            fields.Add(Fields.GetTextBoundField("Ekspresi", typeof(string), 10));
            fields.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal), 5));
            fields.Add(Fields.GetTextBoundField("Satuan", typeof(string), 5));
            fields.Add(Fields.GetTextBoundField("Tarif", typeof(decimal), 10));
            fields.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal), 15));
            fields.Add(Fields.GetTextBoundField("Type", typeof(string), 5, HorizontalAlign.Center));
            return fields;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // bo must have string Unitkey, Kdkegunit and Mtgkey properties and an int Kd_bulan. A
            // missing property, or a null Kd_bulan being unboxed, throws.
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo,null);
            Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            Kd_bulan = (int)bo.GetType().GetProperty("Kd_bulan").GetValue(bo, null);
        }

        public void SetPageKey(HttpContext page) {
            // Kdtahap is null when the "KDTAHAP" session key is unset. UpdHeader is switched off
            // each time the page keys are set.
            Kdtahap = (string)page.Session["KDTAHAP"];
            Flag = "1";
            UpdHeader = false;
        }


        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // The setters run in order, so a property missing on dc throws, the catch swallows
                // it, and the keys after it are not copied.
                dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
            }
            catch (Exception)
            {
            }
        }

        public void FilterClick(object sender) {
            try
            {
                // Copies values out of Hrgsat: "25000/kg" sets Tarif to 25000 and Satuan to "kg",
                // and an empty part after '/' keeps the current Satuan. Any exception, such as a
                // null Hrgsat or a missing '/' part, is swallowed, leaving whatever was already
                // set.
                if (this.Hrgsat != null || Hrgsat != "")
                {
                    string[] parse = this.Hrgsat.Split('/');

                    this.Tarif = decimal.Parse(parse[0].Replace(".", ","));
                    this.Satuan = parse[1] == "" ? this.Satuan : parse[1];
                }
            }
            catch (Exception) {
                
            }
        }

        public void SetPrimaryKey()
        {
            // Kdnilai comes from NextkeyControl for this object, and the new row is marked as a
            // detail row.
            Kdnilai = NextkeyControl.GetNextkey(this);
            Type = "D";
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // All six entries stay editable, and Type is shown with its current value.
            Boolean edit = true;
            HashTableofParameterRow ht = new HashTableofParameterRow();
            ht.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(edit));
            ht.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", true, 0).SetEditable(edit));
            ht.Add(new ParameterRowTextBox(page, this, "Ekspresi", true, 0).SetEditable(edit));
            ht.Add(new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25).SetEditable(edit));
            ht.Add(new ParameterRowNumeric(page, this, "Tarif=Tarif", 50).SetEditable(edit));
            ht.Add(new ParameterRow("Type=Tipe", Type, 14, 0).SetEditable(edit));
            return ht;
        }

        public IList GetListSumberDana()
        {
            SbdanarControl cr = new SbdanarControl();
            cr.Unitkey = this.Unitkey;
            // The tahap comes from TahapControl.GetTahapan instead of this row's Kdtahap.
            cr.Kdtahap = TahapControl.GetTahapan(GetAdapter());
            cr.Kdkegunit = this.Kdkegunit;
            cr.Mtgkey = this.Mtgkey;
            IList il = cr.View("All");
            return il;
        }

        #endregion

        #region TreeView
        
        public bool AllowChildren()
        {
            // Returns true in every case.
            return true;
        }

        private void ClearEntry()
        {
            Uraian = "";
            Ekspresi = "";
            Jumbyek = 0;
            Satuan = "";
            Tarif = 0;
            Subtotal = 0;
            // Nmstd "" leaves Uraian as the empty string set above.
            Nmstd = "";
            Type = "D";
        }

        public void LoadAddChild(HttpContext page)
        {
            ClearEntry();
            Kdnilai = NextkeyControl.GetNextkey(this);
            // Example: Kdjabar "01.02." becomes "01.02.XX." for the new child.
            if (AllowChildren())
                Kdjabar += "XX.";
            else
                throw new Exception("Tambah anak tidak diperbolehkan!");
        }

        public void LoadAddNode(HttpContext page)
        {
            this.ClearEntry();
            this.Kdnilai = NextkeyControl.GetNextkey(this);
            // Example: "01.02." gives kode "01.02" with its last '.' at index 2, so the sibling
            // code becomes "01.XX.". A top-level "01." has no '.' left, so i is -1 and the code
            // becomes "XX.". An empty Kdjabar makes Substring throw.
            string kode = Kdjabar.Substring(0, Kdjabar.Trim().Length - 1);
            int i = kode.LastIndexOf('.');
            this.Kdjabar = Kdjabar.Substring(0, i + 1) + "XX.";
        }

        public void UpdateParent(HttpContext page)
        {
            // The "PARENT" session key must hold the SaldodetrControl that a child was added
            // under, and it is turned into a header row here.
            SaldodetrControl cParent = (SaldodetrControl)page.Session["PARENT"];
            cParent.Type = "H";
            cParent.Ekspresi = "-";
            cParent.Satuan = "-";
            cParent.Tarif = 0;
            // The empty label runs the full Update path, so ValidateTarif, HitEkspresi (which sets
            // Subtotal to Jumbyek times a Tarif of 0), the pagu check and the header refresh all
            // apply.
            cParent.Update("");
        }


        #endregion



    }
}
