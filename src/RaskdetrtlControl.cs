/*
 * Edits the detail lines of a budget account under one unit, stage and account key (Unitkey,
 * Kdtahap, Mtgkey). Each line holds a volume expression, a unit and a rate, and lines form a tree
 * through dotted Kdjabar codes. Lines of Type "D" are detail rows whose Subtotal counts toward
 * totals. Lines of Type "H" are headers over the codes that start with theirs. After Insert,
 * Update("") or Delete(""), the code recomputes the line, refreshes the matching headers and, when
 * UpdHeader is set, first checks the new sum against issued amounts and then writes it into the
 * parent account row. Web settings, the stage and the superuser flag decide what may be edited or
 * deleted.
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using System.Collections;
using CoreNET.Common.BO;
using System.Web.UI.WebControls;
using CoreNET.Common.DataAccess;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class RaskdetrtlControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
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

        private bool _Inclsubtotal;

        private decimal _Jumbyek;

        private string _Kdjabar;

        private string _Idstdharga;

        private string _Kdnilai;        

        private string _Satuan;

        private decimal _Subtotal;

        private decimal _Tarif;

        /// <summary>
        /// New lines start as detail rows ("D"), which are the only rows counted in ValidateParent
        /// and UpdateParent sums.
        /// </summary>
        private string _Type = "D";

        private string _Uraian;
     
        private string _Kdper;

        private string _Nmstd;
        private string _Hrgsat;
        private string _Flag;
        private bool _UpdHeader;
        private int _Reff;

        public int Idxkode { set { _Idxkode = value; } get { return _Idxkode; } }
        public string Kdkegunit { set { _Kdkegunit = value; } get { return _Kdkegunit; } }
        public string Kdtahap { set { _Kdtahap = value; } get { return _Kdtahap; } }
        public string Mtgkey { set { _Mtgkey = value; } get { return _Mtgkey; } }
        public decimal Nilai { set { _Nilai = value; } get { return _Nilai; } }

        public string Kdunit { set { _Kdunit = value; } get { return _Kdunit; } }
        public string Nmunit { set { _Nmunit = value; } get { return _Nmunit; } }
        public string Unitkey { set { _Unitkey = value; } get { return _Unitkey; } }

        public string Ekspresi { set { _Ekspresi = value; } get { return _Ekspresi; } }
        public bool Inclsubtotal { set { _Inclsubtotal = value; } get { return _Inclsubtotal; } }
        public decimal Jumbyek { set { _Jumbyek = value; } get { return _Jumbyek; } }
        public string Kdjabar { set { _Kdjabar = value; } get { return _Kdjabar; } }
        public string Idstdharga { set { _Idstdharga = value; } get { return _Idstdharga; } }
        public string Kdnilai { set { _Kdnilai = value; } get { return _Kdnilai; } }

        public string Satuan { set { _Satuan = value; } get { return _Satuan; } }
        public decimal Subtotal { set { _Subtotal = value; } get { return _Subtotal; } }
        public decimal Tarif { set { _Tarif = value; } get { return _Tarif; } }
        public string Type { set { _Type = value; } get { return _Type; } }
        public string Uraian { set { _Uraian = value; } get { return _Uraian; } }
        public string Kdper { set { _Kdper = value; } get { return _Kdper; } }

        /// <summary>
        /// Setting a non-empty standard name also copies it into Uraian. A null or empty name
        /// leaves the existing description as it is.
        /// </summary>
        public string Nmstd { set { _Nmstd = value; Uraian = Nmstd == null || Nmstd == "" ? Uraian : Nmstd; } get { return _Nmstd; } }
        /// <summary>
        /// Splits the text on '/' into a rate and a unit. For example, "1500/unit" sets Tarif to
        /// 1500 and Satuan to "unit", and "1500/" keeps the current Satuan. Dots are replaced with
        /// commas before decimal.Parse reads the rate with the current culture. Any failure is
        /// swallowed. If the rate part doesn't parse, Tarif and Satuan keep their old values. If
        /// there is no '/', Tarif is set but Satuan is untouched.
        /// </summary>
        public string Hrgsat { set {
            _Hrgsat = value; try
            {
                string[] ss = _Hrgsat.Split('/');
                Tarif = decimal.Parse(ss[0].Replace(".", ","));
                Satuan = ss[1] == "" ? Satuan : ss[1];
            
            }
            catch (Exception)
            {
            }
        } get { return _Hrgsat; } }
        public string Flag { set { _Flag = value; } get { return _Flag; } }
        public bool UpdHeader { set { _UpdHeader = value; } get { return _UpdHeader; } }
        public int Reff { set { _Reff = value; } get { return _Reff; } }


        /// <summary>
        /// When Utility49.SESSION_EXP is true, a DaftunitControl is loaded for Kdunit with the
        /// "Unitkerja" statement before the rows are read. Otherwise rows are returned only when
        /// Reff is 4, which SetFilterKey sets. In every other case the result is null.
        /// </summary>
        public IList View(string label)
        {
            IList list = null;
            if (Utility49.SESSION_EXP)
            {
                DaftunitControl du = new DaftunitControl();
                du.Kdunit = Kdunit;
                du.View("Unitkerja");
                list = base.View(label);

            }
            else
            {
                if (Reff == 4) //RKA
                {
                    list = base.View(label);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the problem instead of throwing it, so that Update can roll back before raising
        /// it. The check applies only at stage "3" and only for non-superusers. The sum of all "D"
        /// subtotals must not fall below the total that the stored procedure returns. Web setting
        /// "rkalra" = "2" compares against SPD, and "3" compares against SP2D. If the procedure
        /// returns no rows, nothing is checked.
        /// </summary>
        public Exception ValidateParent(HttpContext page, IDataControl dc)
        {
            
            Exception e = null;

            IList rl = base.View("All");
            decimal sum = 0;
            foreach (RaskdetrtlControl dr in rl)
            {
                if (dr.Type.Trim().Equals("D"))
                {
                    sum += dr.Subtotal;
                }
            }
            
            if (Kdtahap == "3")  //ruang kerja RKADSK
            {
                if (!AllowSuperUser) //kalo bukan superuser, akan ada validasi ini
                {
                    if (WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("2")) //berdasar SPD
                    {
                        IList l = ExecSP("ValidateRKArtlFromSPD");
                        if (l.Count > 0)
                        {
                            // The first element of the procedure result is taken as the total and
                            // must be a boxed decimal for this cast to succeed.
                            decimal tot = (decimal)l[0];
                            if (sum < tot)
                            {
                                e = new Exception("Nilai Rekening RKA kurang dari SPD yang sudah diterbitkan (" + tot.ToString("#,##0.00") + ")");
                            }
                        }
                    }
                    else if (WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("3")) //berdasar SP2D
                    {
                        IList l = ExecSP("ValidateRKArtlBySP2D");
                        if (l.Count > 0)
                        {
                            decimal tot = (decimal)l[0];
                            if (sum < tot)
                            {
                                e = new Exception("Nilai Rekening RKA kurang dari SP2D yang sudah diterbitkan (" + tot.ToString("#,##0.00") + ")");
                            }
                        }
                    }
                }               
            }
            return e;
        }

        /// <summary>
        /// Ignores the field index and always checks that Kdjabar is unique among the rows, with
        /// the given message on a clash.
        /// </summary>
        public override bool ValidateField(int i)
        {
            return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
        }

        public override string[] GetFieldValidate()
        {
            return new string[] { "Kdjabar" };
        }
        /// <summary>
        /// Finds every header row whose Kdjabar is a prefix of this row's code. For example, for
        /// code "1.2.3.", headers "1." and "1.2." both match. The trailing dot keeps "1.2." from
        /// matching "1.21.". Each match is saved through Update("Header"), which goes straight to
        /// the base update, so this doesn't recurse into HitEkspresi or UpdateHeader. Exceptions
        /// are rethrown to the caller.
        /// </summary>
        private void UpdateHeader()
        {
            try
            {
                // Parameter is replaced with a fresh ParamaterBO before the base "All" view runs.
                Parameter = new ParamaterBO();
                IList ll = base.View("All");

                foreach (RaskdetrtlControl rd in ll)
                {
                    if (rd.Type.Trim().Equals("H"))
                    {
                        if (this.Kdjabar.StartsWith(rd.Kdjabar))
                        {
                            try
                            {
                                // A fresh control carries the header's keys and code, with the
                                // volume forced to 0, so the header row is saved without this
                                // row's values.
                                RaskdetrtlControl r = new RaskdetrtlControl();
                                r.Unitkey = this.Unitkey;
                               
                                r.Kdtahap = this.Kdtahap;
                                r.Mtgkey = this.Mtgkey;
                                r.Kdnilai = rd.Kdnilai;
                                r.Kdjabar = rd.Kdjabar;
                                r.Jumbyek = 0;
                                r.Update("Header");
                                
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }
                    }
                }


            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Writes the sum of all "D" subtotals into the parent RaskrtlControl row, which is loaded
        /// by its primary key. Before the change, a clone of the parent is stored in the session as
        /// the current object. At stage "3", the WSP_ANGKASTHP3RTL procedure then runs for the same
        /// unit and account key. Its failures are ignored, so the parent update stands even when
        /// the procedure fails.
        /// </summary>
        private void UpdateParent()
        {
            try
            {
                Parameter = new ParamaterBO();
                IList ll = base.View("All");
                decimal sum = 0;
                foreach (RaskdetrtlControl rd in ll)
                {
                    if (rd.Type.Trim().Equals("D"))
                    {
                        sum += rd.Subtotal;
                    }
                }

                //header = rincian(hanya type=hadalah rincian belanja)
                RaskrtlControl raskr = new RaskrtlControl();
                raskr.Unitkey = Unitkey;
                raskr.Kdtahap = Kdtahap;
                raskr.Mtgkey = Mtgkey;
                raskr.Load("PK");
                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = raskr.Clone();
                raskr.Nilai = sum;
                raskr.Update("");

                if (Kdtahap == "3") //update anggaran subkegiatan untuk layer menu real
                {
                    try
                    {
                        Hashtable param = new Hashtable();
                        param["Unitkey"] = Unitkey;
                        param["Mtgkey"] = Mtgkey;
                        Execute(GetAdapter(), "WSP_ANGKASTHP3RTL", param);
                        
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Recomputes volume and subtotal from the expression and rate. For example, if Ekspresi
        /// evaluates to 6 and Tarif is 1500, Jumbyek becomes 6 and Subtotal becomes 9000. The value
        /// passes through double before the decimal conversion, which throws OverflowException when
        /// it is out of decimal range.
        /// </summary>
        private void HitEkspresi()
        {
            Jumbyek = (decimal)(double) UtilityUI.ParseEkspresi(Ekspresi);
            Subtotal = Jumbyek * Tarif;
                    
        }
        /// <summary>
        /// Insert data ke dalam database
        /// </summary>
        /// <param name="label"></param>
        public void Insert(string label)
        {
            //hetik ekspresi, hitung subtotal            
            HitEkspresi();
            // The order matters: the subtotal is computed before the row is saved, and headers and
            // the parent are refreshed only after the new row is in the table that they read back.
            base.Insert(label);
            UpdateHeader();
            if (UpdHeader)
            {
                UpdateParent();
            }
        }

        /// <summary>
        /// Update data row ke dalam database
        /// </summary>
        /// <param name="label"></param>
        public int Update(string label)
        {
            int i = -1;
            
            
            // An empty label is the full edit path. Any other label, such as the "Header" label
            // used by UpdateHeader, is a plain base update with no recalculation.
            if (label.Equals(""))
            { 
                 HitEkspresi();
                 i = base.Update(label);
                 UpdateHeader();
                 if (UpdHeader)
                 {
                     // The row is already saved at this point, so the check sees the new sum from
                     // the database.
                     Exception ex = ValidateParent(GetAdapter(), this);
                     if (ex == null)
                     {
                         UpdateParent();
                     }
                     else
                     {
                         // Rollback path. It restores Ekspresi and Tarif from the object stored in
                         // the session under SESSION_CURRENT_OBJECT, recomputes, saves again,
                         // refreshes headers and then throws. The cast requires that session
                         // object to be a RaskdetrtlControl.
                         RaskdetrtlControl rc = (RaskdetrtlControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                         Ekspresi = rc.Ekspresi;
                         Tarif = rc.Tarif;
                         HitEkspresi();
                         i = base.Update(label);
                         UpdateHeader();
                         throw ex;
                     }
                     
                 }
            }
            else
            {                
                i = base.Update(label);
            }
            return i;

        }

        /// <summary>
        /// Delete data row di database
        /// </summary>
        /// <param name="label"></param>
        public int Delete(string label)
        {
            
            int i = -1;
            // Only the empty label runs stage rules and header and parent refresh. Any other label
            // just deletes.
            if (label.Equals(""))
            {
                if (Kdtahap == "3" || Kdtahap=="4")
                {
                    if (!AllowSuperUser)
                    {
                        // At stages "3" and "4", for non-superusers with "lockkdjbr" = "Y", the
                        // row is not removed. A clone goes to the session, the values are blanked
                        // and the row is saved with base.Update, so its Kdjabar code stays in
                        // place. Subtotal 0 then drops it from any sum.
                        if (WebsetControl.GetValset(HttpContext.Current, "lockkdjbr").Equals("Y"))
                        {

                            GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();
                            Uraian = "";
                            Jumbyek = 0;
                            Satuan = "";
                            Tarif = 0;
                            Subtotal = 0;
                            Ekspresi = "";
                            Idstdharga = "";
                            i = base.Update("");
                        }
                        else
                        {
                            i = base.Delete(label);
                        }
                    }
                    else
                    {
                        i = base.Delete(label);
                    }
                }
                else
                {
                    i = base.Delete(label);
                }                
                // Headers and the parent are refreshed after both the real delete and the blanking
                // path.
                UpdateHeader();
                if (UpdHeader)
                {
                    UpdateParent();
                }
            }
            else
            {
                i = base.Delete(label);
            }

            return i;
        }

        /// <summary>
        /// Builds list and page settings. A non-empty Listdaft makes the page list the existing
        /// detail rows, while a null or empty Listdaft opens single detail editing. Mode 0/22 is
        /// used when the budget is ratified, either through APBD SK or IsSah for the unit. Without
        /// "kncrka" = "T", session stage "1" or "2" also selects 0/22. With "kncrka" = "T" and rows
        /// present, "ukrtl" = "T" keeps single-detail editing.
        /// </summary>
        public IProperties GetProperties()
        {

            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "RKA - Belanja Tidak Langsung";
            p.TitleList = "Rincian RKA Belanja Tidak Langsung";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type", "Idxkode" };
            // The key is stage, account key, unit and Kdnilai. Kdjabar is not part of it, so its
            // uniqueness comes from ValidateField.
            p.PrimaryKeys = new string[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdnilai" };
            p.ForceDelete = true;
            p.ForceEdit = true;
            p.ReadOnlyFields = new string[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdunit","Reff" };
            p.WidthForm = "80%";
            if (UpdHeader)
            {
                p.RefreshParent = true;
            }
            if (WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
            {
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))
                {
                    p.ModeGrid = 0;
                    p.ModePage = 22;
                }
                else
                {
                     if (Listdaft != null)
                     {                         
                         if (Listdaft.Count == 0)
                         {
                             p.ModeGrid = ViewListProperties.SHOW_MENU_EDIT_DETAIL;
                             p.ModePage = ViewListProperties.EDIT_SINGLE_DETAIL;
                         }
                         else
                         {
                             if (WebsetControl.GetValset(GetAdapter(), "ukrtl").Equals("T"))
                             {
                                 p.ModeGrid = ViewListProperties.SHOW_MENU_EDIT_DETAIL;
                                 p.ModePage = ViewListProperties.EDIT_SINGLE_DETAIL;
                             }
                             else
                             {
                                 p.ModeGrid = 0;
                                 p.ModePage = ViewListProperties.EDIT_SHOW_LIST_DETAIL;
                             }
                         }
                     }
                     else
                     {
                         p.ModeGrid = ViewListProperties.SHOW_MENU_EDIT_DETAIL;
                         p.ModePage = ViewListProperties.EDIT_SINGLE_DETAIL;
                     }
                }
            }
            else
            {
                // The session "KDTAHAP" value must be present here, because calling Equals on a
                // missing entry throws.
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()) || GetAdapter().Session["KDTAHAP"].Equals("1") || GetAdapter().Session["KDTAHAP"].Equals("2") )
                {
                    p.ModeGrid = 0;
                    p.ModePage = 22;
                }
                else
                {
                    //kalo punya anak, jgn boleh insert localiti, nambah rincian, localiti harus y
                    if (Listdaft != null)
                    {                        
                        if (Listdaft.Count == 0)
                        {
                            p.ModeGrid = ViewListProperties.SHOW_MENU_EDIT_DETAIL;
                            p.ModePage =ViewListProperties.EDIT_SINGLE_DETAIL;
                        }
                        else
                        {
                            p.ModeGrid = 0;
                            p.ModePage = ViewListProperties.EDIT_SHOW_LIST_DETAIL;
                        }
                    }
                    else
                    {
                        p.ModeGrid = ViewListProperties.SHOW_MENU_EDIT_DETAIL;
                        p.ModePage = ViewListProperties.EDIT_SINGLE_DETAIL;
                    }
                }
            }
            p.TitleLinks = new string[] {"Penjabaran","Anggaran Kas", "Sumber Dana" };
            p.PageEntry = 10;
            p.EntryStyle = 1;
            p.Footers = new int[] { 0, 0, 0, 0, 0, 0, 2, 1 };
            if (UpdHeader)
            {
                p.RefreshParent = true;
            }
            return p;
        }

        /// <summary>
        /// Grid columns for the detail list. Entries written as "Name=Caption" bind a property and
        /// show the text after '='. Nmdana is a bound name that is not a property declared in this
        /// class.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcc = new DataControlFieldCollection();
            dcc.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof(string)));
            dcc.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
            dcc.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(string)));
            dcc.Add(Fields.GetTextBoundField("Ekspresi", typeof(string)));            
            dcc.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal)));
            dcc.Add(Fields.GetTextBoundField("Satuan", typeof(string)));            
            dcc.Add(Fields.GetTextBoundField("Tarif", typeof(decimal)));            
            dcc.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal),15));            
            dcc.Add(Fields.GetTextBoundField("Type", typeof(string),5,HorizontalAlign.Center));            
            return dcc;
        }
        #region Filter Online PK
        /// <summary>
        /// Called with the parent account row. It sets Reff to 4 so that View returns rows, then
        /// copies the parent's keys and its Listdaft. The bo argument must be a RaskrtlControl. Any
        /// exception is swallowed, so a failure part-way leaves the keys copied so far.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            Reff = 4; //RKA
            try
            {
                base.SetFilterKey(bo);
                this.Idxkode = ((RaskrtlControl)bo).Idxkode;
                this.Unitkey = ((RaskrtlControl)bo).Unitkey.Trim();
                // Mtgkey, Kdtahap and Kdunit are read through reflection. A missing property makes
                // GetProperty return null, and the resulting exception is swallowed by the catch.
                this.Mtgkey = (string)bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
                this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
                this.Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
                Listdaft = ((RaskrtlControl)bo).Listdaft;
            }
            catch (Exception) { }
            

        }
        /// <summary>
        /// Sets the stage for the current page and turns UpdHeader off, so parent totals are pushed
        /// only when the user ticks the "Update RKA" box.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {            
            this.Kdtahap = TahapControl.GetTahapan(page);
            Flag = "1";
            UpdHeader = false;
        }
        /// <summary>
        /// New rows get the next Kdnilai from NextkeyControl and start as detail rows.
        /// </summary>
        public void SetPrimaryKey()
        {
            //set primary key 
            Kdnilai = NextkeyControl.GetNextkey(this);
            Type = "D";
        }
        #endregion

        /// <summary>
        /// Builds the entry form. Fields are editable unless the APBD Perda stage is active and the
        /// unit's RKA is ratified. Without "kncrka" = "T", session stages "2" and "4" also lock
        /// them. A superuser can always edit. The Kdjabar code is read-only at stages "3" and "4",
        /// and elsewhere is read-only when "lockkdjbr" = "Y".
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            bool edit;
            if (WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
            {
                edit = !(TahapsahControl.IsAPBDPerda(GetAdapter()) && RkasahControl.IsSah(Unitkey, GetAdapter()));
            }
            else
            {
                edit = !((TahapsahControl.IsAPBDPerda(GetAdapter()) && RkasahControl.IsSah(Unitkey, GetAdapter())) || GetAdapter().Session["KDTAHAP"].Equals("2") || GetAdapter().Session["KDTAHAP"].Equals("4"));
            }
            edit = edit || AllowSuperUser;
            


            bool lock_kdjbr = WebsetControl.GetValset(page, "lockkdjbr").Equals("Y");

            //----------- HTML AREA ------------------
            HashTableofParameterRow p = new HashTableofParameterRow();

            
            
            
            if (Kdtahap == "3" || Kdtahap=="4")
            {
                //hanya skpd yg rekening nya baru, yg boleh edit kode
                p.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(false));
            }
            else
            {
                p.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(!lock_kdjbr));
            }
            if (WebsetControl.IsUseStdHarga(GetAdapter()))
            {
                p.Add(Util.ParameterRowValid49.GetRowLookupIdstdhargar(page, this, false).SetAllowEmpty(true));
            }
            p.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", true).SetEditable(edit));
            p.Add(new ParameterRowTextBox(page, this, "Ekspresi", true, 0).SetEditable(edit));
            p.Add(new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25).SetEditable(edit));
            p.Add(new ParameterRowNumeric(page, this, "Tarif=Tarif", 50).SetEditable(edit));
            
            
            p.Add(new ParameterRow("Type=Tipe", Type,14).SetEditable(edit));

            // The "Update RKA" checkbox, which binds to UpdHeader, appears only with "uptdjbr" =
            // "Y" and when fields are editable.
            if (WebsetControl.GetValset(GetAdapter(), "uptdjbr").Equals("Y"))
            {
                if (edit)
                {
                    p.Add(new ParameterRowCek("UpdHeader=Update RKA", this));
                }
            }
            
            

            return p;
        }
        /// <summary>
        /// Funding sources for the same unit and account key. The stage comes from the current page
        /// rather than from this row's Kdtahap.
        /// </summary>
        public IList GetListSumberDana()
        {
            SbdanartlControl sb = new SbdanartlControl();
            sb.Unitkey = this.Unitkey;
            sb.Kdtahap = TahapControl.GetTahapan(GetAdapter()) ;
            sb.Mtgkey = this.Mtgkey;
            IList lsd = sb.View("All");
            return lsd;
        }

        public bool AllowChildren()
        {
            return true;
        }
        /// <summary>
        /// Resets the entry to an empty detail row. Kdjabar and the key fields keep their values,
        /// so the add methods can derive the new code from the current one.
        /// </summary>
        private void ClearEntry()
        {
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
        /// Adds a placeholder segment below the current node. For example, "1.2." becomes
        /// "1.2.XX.". A new Kdnilai is taken before the code is set.
        /// </summary>
        public void LoadAddChild(HttpContext page)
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

        //Utk menambah node /aktifitas yg sejajar dengan node
        public void LoadAddNode(HttpContext page)
        {

            ClearEntry();

            Kdnilai = NextkeyControl.GetNextkey(this);
            // Drops the trailing character, finds the last dot and replaces the final segment. For
            // example, "1.2.3." becomes "1.2.XX.". A code with no dot before the last character
            // gives l = -1, so the result is just "XX.". An empty code makes Substring throw.
            string kdjabar = Kdjabar.Substring(0, Kdjabar.Trim().Length - 1);
            int l = kdjabar.LastIndexOf(".");
            Kdjabar = Kdjabar.Substring(0, l + 1) + "XX.";

        }

        /// <summary>
        /// Turns the row stored in the session under "PARENT" into a header. It sets Type to "H",
        /// Ekspresi and Satuan to "-" and Tarif to 0. The call goes through a BaseDataControlUI
        /// reference, so it binds to the base Update rather than this class's Update and skips
        /// recalculation and header refresh.
        /// </summary>
        public void UpdateParent(HttpContext page)
        {
            RaskdetrtlControl rt = (RaskdetrtlControl)page.Session["PARENT"];
            rt.Type = "H";
            rt.Ekspresi = "-";
            rt.Satuan = "-";
            rt.Tarif = 0;

            ((BaseDataControlUI)rt).Update("");
        }
        
    }
}
