/*
 * Business object for the detail rows under one RaskdControl record, keyed by Kdtahap, Mtgkey,
 * Unitkey and Kdnilai, with a Kdjabar code that places each row in a tree. Insert, Update and
 * Delete with an empty label recompute Jumbyek and Subtotal from Ekspresi and Tarif, then rewrite
 * every "H" row whose Kdjabar is a prefix of this row's code. When UpdHeader is set, they also
 * total the "D" rows into the parent's Nilai. SetFilterKey copies the parent's keys and sets Reff
 * to 4, which View needs unless SESSION_EXP is set. GetProperties and GetEntries choose grid modes
 * and editable fields from settings, stage and session. The tree-view hooks build placeholder
 * codes for new child and sibling rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Reflection;

using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Unique-field entry control; the tree-view interface supplies AllowChildren, LoadAddChild,
    /// LoadAddNode and UpdateParent(HttpContext) below.
    /// </summary>
    [Serializable]
    public class RaskdetdControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
    {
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
        private string _Uraian;
        private string _Kdper;
        private string _Nmstd;
        private string _Hrgsat;
        private string _Flag;
        private bool _UpdHeader;
        private int _Reff;

        /// <summary>
        /// Defaults to "D". UpdateParent sums only rows whose trimmed Type is "D", and UpdateHeader
        /// treats rows of type "H" as headers.
        /// </summary>
        private string _Type = "D";
        public string Kdtahap { get { return _Kdtahap; } set { _Kdtahap = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }
        public string Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }
        public string Nmunit { get { return _Nmunit; } set { _Nmunit = value; } }
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        public string Ekspresi { get { return _Ekspresi; } set { _Ekspresi = value; } }
        public bool Inclsubtotal { get { return _Inclsubtotal; } set { _Inclsubtotal = value; } }
        public decimal Jumbyek { get { return _Jumbyek; } set { _Jumbyek = value; } }
        public string Kdjabar { get { return _Kdjabar; } set { _Kdjabar = value; } }
        public string Idstdharga { get { return _Idstdharga; } set { _Idstdharga = value; } }
        public string Kdnilai { get { return _Kdnilai; } set { _Kdnilai = value; } }
        public string Satuan { get { return _Satuan; } set { _Satuan = value; } }
        public decimal Subtotal { get { return _Subtotal; } set { _Subtotal = value; } }
        public decimal Tarif { get { return _Tarif; } set { _Tarif = value; } }
        public string Type { get { return _Type; } set { _Type = value; } }
        public string Uraian { get { return _Uraian; } set { _Uraian = value; } }
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } }
        /// <summary>
        /// A non-empty value also overwrites Uraian. Null or "" leaves Uraian as it was.
        /// </summary>
        public string Nmstd { get { return _Nmstd; } set { _Nmstd = value; Uraian = (Nmstd == null || Nmstd == "") ? Uraian : Nmstd; } }
        public string Hrgsat
        {
            get
            {
                return _Hrgsat;
            }
            // Reads a "price/unit" string. For "1500.5/kg" the dot becomes a comma, so "1500,5" is
            // parsed by decimal.Parse with the current culture, and Satuan becomes "kg". For
            // "1500/" Satuan is kept. For "1500" Tarif is set first, then reading index 1 throws,
            // so Satuan stays unchanged. A null value throws at Split, and only _Hrgsat changes.
            set
            {
                _Hrgsat = value;
                try
                {
                    string[] arr_rec_prc = _Hrgsat.Split('/');
                    Tarif = decimal.Parse(arr_rec_prc[0].Replace(".", ","));
                    Satuan = (arr_rec_prc[1] == "") ? Satuan : arr_rec_prc[1];
                }
                catch (Exception ex) { }
            }
        }
        public string Flag { get { return _Flag; } set { _Flag = value; } }
        public bool UpdHeader { get { return _UpdHeader; } set { _UpdHeader = value; } }
        public int Reff { get { return _Reff; } set { _Reff = value; } }

        /// <summary>
        /// Returns null unless the SESSION_EXP flag is set or Reff is 4, which SetFilterKey sets.
        /// The first branch runs a "Unitkerja" view on a unit object built from Kdunit before
        /// listing rows with the given label.
        /// </summary>
        public IList View(string label)
        {
            IList rcpList = null;
            if (Utility49.SESSION_EXP)
            {
                DaftunitControl unitBO = new DaftunitControl();
                unitBO.Kdunit = Kdunit;
                ((BaseDataControl)unitBO).View("Unitkerja");
                rcpList = base.View(label);
            }
            else if (Reff == 4)
            {
                rcpList = base.View(label);
            }

            return rcpList;
        }

        /// <summary>
        /// The index is not used; every call checks that Kdjabar is unique among rows and reports
        /// the given message if not.
        /// </summary>
        public override bool ValidateField(int i)
        {
            return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
        }

        public override string[] GetFieldValidate()
        {
            string[] fields = {
                "Kdjabar"
            };
            return fields;
        }

        /// <summary>
        /// Lists all rows with a fresh ParamaterBO and matches header rows by plain string prefix.
        /// For Kdjabar "1.2.3.", the headers "1." and "1.2." match and "1.3." does not. Each match
        /// is saved through Update("Header"), a non-empty label, so it goes straight to the base
        /// update without recursing into this method. An error on one header is caught, and the
        /// loop moves on to the next.
        /// </summary>
        private void UpdateHeader()
        {
            try
            {
                this.Parameter = new ParamaterBO();
                IList rcpList = (IList)base.View("All");
                foreach (RaskdetdControl bo in rcpList)
                {
                    if (bo.Type.Trim().Equals("H") && this.Kdjabar.StartsWith(bo.Kdjabar))
                    {
                        try
                        {
                            RaskdetdControl data = new RaskdetdControl();
                            data.Unitkey = this.Unitkey;
                            data.Kdtahap = this.Kdtahap;
                            data.Mtgkey = this.Mtgkey;
                            data.Kdnilai = bo.Kdnilai;
                            data.Kdjabar = bo.Kdjabar;
                            data.Jumbyek = 0;
                            data.Update("Header");
                        }
                        catch (Exception ex1) { }
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Adds up Subtotal over the "D" rows only. For example, D rows of 100 and 250 plus one H
        /// row give 350, which becomes the parent RaskdControl's Nilai.
        /// </summary>
        private void UpdateParent()
        {
            try
            {
                this.Parameter = new ParamaterBO();
                IList rcpList = (IList)base.View("All");
                decimal subtotal=0;
                foreach(RaskdetdControl bo in rcpList)
                {
                    if (bo.Type.Trim().Equals("D"))
                    {
                        subtotal += bo.Subtotal;
                    }
                }

                RaskdControl data = new RaskdControl();
                data.Unitkey = this.Unitkey;
                data.Kdtahap = this.Kdtahap;
                data.Mtgkey = this.Mtgkey;
                ((BaseDataControl)data).Load("PK");
                // The clone is taken before Nilai changes, so the session object keeps the
                // parent's values as they were loaded.
                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = data.Clone();
                data.Nilai = subtotal;
                data.Update("");

                try
                {
                    // Only stage "3" runs the WSP_ANGKASTHP3D procedure, with this row's Unitkey
                    // and Mtgkey.
                    if (Kdtahap=="3")
                    {
                        Hashtable param = new Hashtable();
                        param["Unitkey"] = this.Unitkey;
                        param["Mtgkey"] = this.Mtgkey;
                        Execute(GetAdapter(), "WSP_ANGKASTHP3D", param);
                    }
                }
                catch (Exception ex) { }

            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Must run before the row is saved so the stored values are current. If Ekspresi evaluates
        /// to 12 and Tarif is 1500, Jumbyek is 12 and Subtotal is 18000.
        /// </summary>
        private void HitEkspresi()
        {
            this.Jumbyek = (decimal)(UtilityUI.ParseEkspresi(this.Ekspresi));
            this.Subtotal = (this.Jumbyek * this.Tarif);
        }

        /// <summary>
        /// The order matters: recompute, insert, then refresh headers. The optional parent total
        /// reads the rows back, so it includes the new row.
        /// </summary>
        public void Insert(string label)
        {
            HitEkspresi();
            base.Insert(label);
            UpdateHeader();
            if (this.UpdHeader)
            {
                UpdateParent();
            }
        }

        /// <summary>
        /// An empty label takes the full path: recompute, save, refresh headers and the optional
        /// parent total. Any other label, such as "Header" from UpdateHeader, calls only the base
        /// update.
        /// </summary>
        public int Update(string label)
        {
            int ok = -1;
            if (label.Equals(""))
            {
                HitEkspresi();
                ok = base.Update(label);
                UpdateHeader();
                if (this.UpdHeader)
                {
                    UpdateParent();
                }
            }
            else
            {
                ok = base.Update(label);
            }

            return ok;
        }

        public int Delete(string label)
        {
            int ok = -1;
            if (label.Equals(""))
            {
                // In stages "3" and "4", for a user without superuser rights, the lockkdjbr
                // setting decides whether the row is removed or only blanked.
                if (( Kdtahap == "3" || Kdtahap == "4") && !AllowSuperUser)
                {
                    if (WebsetControl.GetValset(System.Web.HttpContext.Current, "lockkdjbr").Equals("Y"))
                    {
                        // The row keeps its keys and Kdjabar, but its content fields are cleared
                        // and saved through the base update, so HitEkspresi is not run. The
                        // unchanged clone goes into session first.
                        GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();
                        this.Uraian = "";
                        this.Jumbyek = 0;
                        this.Satuan = "";
                        this.Tarif = 0;
                        this.Subtotal = 0;
                        this.Ekspresi = "";
                        this.Idstdharga = "";
                        ok = base.Update("");
                    }
                    else
                    {
                        ok = base.Delete(label);
                    }
                }
                else
                {
                    ok = base.Delete(label);
                }
                
                // Headers and the optional parent total are refreshed after either kind of
                // removal.
                UpdateHeader();
                if (this.UpdHeader)
                {
                    UpdateParent();
                }
            }
            else
            {
                ok = base.Delete(label);
            }

            return ok;
        }

        /// <summary>
        /// With kncrka "T", ModeGrid 0 and ModePage 22 are chosen when IsAPBDSK or IsSah holds.
        /// Otherwise a null or empty Listdaft gives 7/23, and a non-empty one gives 0/26.
        /// </summary>
        public  IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "RKA - Pendapatan";
            prop.TitleList = "Rincian RKA Pendapatan";
            prop.TitleFilter = "";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new String[] { "Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type", "Lebar Kode" };
            prop.PrimaryKeys = new String[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdnilai" };
            prop.ReadOnlyFields = new String[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdunit", "Reff" };
            prop.WidthForm = "80%";
            prop.ForceDelete = true;
            prop.ForceEdit = true;
            // RefreshParent is only ever turned on here, never off.
            if (UpdHeader) prop.RefreshParent=true;
            if (WebsetControl.GetValset(this.GetAdapter(), "kncrka").Equals("T"))
            {
                if (TahapsahControl.IsAPBDSK(this.GetAdapter()) || RkasahControl.IsSah(this.Unitkey, this.GetAdapter()))
                {
                    prop.ModeGrid = 0;
                    prop.ModePage = 22;
                }
                else
                {
                    if (this.Listdaft != null)
                    {
                        if (this.Listdaft.Count == 0)
                        {
                            prop.ModeGrid = 7;
                            prop.ModePage = 23;
                        }
                        else
                        {
                            prop.ModeGrid = 0;
                            prop.ModePage = 26;
                        }
                    }
                    else
                    {
                        prop.ModeGrid = 7;
                        prop.ModePage = 23;
                    }
                }
            }
            else
            {
                // Without kncrka "T", a session KDTAHAP of "1" or "2" also selects 0/22.
                // Session["KDTAHAP"] must be present, or the Equals call throws
                // NullReferenceException.
                if (TahapsahControl.IsAPBDSK(this.GetAdapter()) || RkasahControl.IsSah(this.Unitkey, this.GetAdapter()) || 
                    this.GetAdapter().Session["KDTAHAP"].Equals("1") || this.GetAdapter().Session["KDTAHAP"].Equals("2"))
                {
                    prop.ModeGrid = 0;
                    prop.ModePage = 22;
                }
                else
                {
                    if (this.Listdaft != null)
                    {
                        if (this.Listdaft.Count == 0)
                        {
                            prop.ModeGrid = 7;
                            prop.ModePage = 23;
                        }
                        else
                        {
                            prop.ModeGrid = 0;
                            prop.ModePage = 26;
                        }
                    }
                    else
                    {
                        prop.ModeGrid = 7;
                        prop.ModePage = 23;
                    }
                }
            }
            prop.TitleLinks = new String[] { "Penjabaran", "Anggaran Kas" };
            prop.Footers = new int[] { 0, 0, 0, 0, 0, 2, 1 };
            prop.PageSize = 10;
            return prop;
        }

        /// <summary>
        /// Entries written with "=" pair a property with the label shown, as with Subtotal shown as
        /// Jumlah. The extra arguments set width and alignment.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection coll = new DataControlFieldCollection();
            coll.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof(string)));
            coll.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
            coll.Add(Fields.GetTextBoundField("Ekspresi", typeof(string)));
            coll.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal)));
            coll.Add(Fields.GetTextBoundField("Satuan", typeof(string)));
            coll.Add(Fields.GetTextBoundField("Tarif", typeof(decimal)));
            coll.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal), 15));
            coll.Add(Fields.GetTextBoundField("Type", typeof(string), 5, HorizontalAlign.Center));
            return coll;
        }

        /// <summary>
        /// bo must be a RaskdControl, because Unitkey and Listdaft are read through a cast. Mtgkey,
        /// Kdtahap and Kdunit are read by reflection and cast to string. Only Unitkey is trimmed.
        /// Reff 4 lets View return rows.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Reff = 4;
            this.Unitkey = ((RaskdControl)bo).Unitkey.Trim();
            this.Mtgkey =  (string)bo.GetType().GetProperty("Mtgkey".Trim()).GetValue(bo, null);
            this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
            this.Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            this.Listdaft = ((RaskdControl)bo).Listdaft;
        }

        /// <summary>
        /// UpdHeader starts false, so the parent total stays off until the "Update RKA" checkbox
        /// from GetEntries is ticked.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            this.Flag = "1";
            this.Kdtahap = TahapControl.GetTahapan(page);
            this.UpdHeader = false;
        }

        /// <summary>
        /// New rows get the next Kdnilai from NextkeyControl and start as "D" rows.
        /// </summary>
        public void SetPrimaryKey()
        {
            this.Kdnilai = NextkeyControl.GetNextkey(this);
            this.Type = "D";
        }

        /// <summary>
        /// Under kncrka "T", fields are locked only when IsAPBDPerda and IsSah both hold. Otherwise
        /// a session KDTAHAP of "2" or "4" also locks them. A superuser can edit in every case.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            bool editprm;
            if (WebsetControl.GetValset(this.GetAdapter(), "kncrka").Equals("T"))
            {
                editprm = !(TahapsahControl.IsAPBDPerda(this.GetAdapter()) && RkasahControl.IsSah(this.Unitkey, this.GetAdapter()));
            }
            else
            {
                editprm = !((TahapsahControl.IsAPBDPerda(this.GetAdapter()) && RkasahControl.IsSah(this.Unitkey, this.GetAdapter())) || 
                    this.GetAdapter().Session["KDTAHAP"].Equals("2") || this.GetAdapter().Session["KDTAHAP"].Equals("4"));
            }
            editprm = editprm || this.AllowSuperUser;
            bool lckjab = (WebsetControl.GetValset(page, "lockkdjbr").Equals("Y")) ? true : false;

            HashTableofParameterRow prm = new HashTableofParameterRow();
            // In stages "3" and "4", Kdjabar can never be edited. In other stages it is editable
            // unless lockkdjbr is "Y".
            if (Kdtahap == "3" || Kdtahap == "4")
            {
                prm.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(false));
            }
            else
            {
                prm.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(!lckjab));
            }
            bool edithrg = WebsetControl.IsUseStdHarga(this.GetAdapter());
            prm.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", true, 0).SetEditable(editprm));

            prm.Add(new ParameterRowTextBox(page, this, "Ekspresi", true, 0).SetEditable(editprm));
            prm.Add(new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25).SetEditable(editprm));
            prm.Add(new ParameterRowNumeric(page, this, "Tarif=Tarif", 50).SetEditable(editprm));

            prm.Add(new ParameterRow("Type=Tipe", this.Type, 14, 0).SetEditable(editprm));
            // The UpdHeader checkbox appears only when uptdjbr is "Y" and the fields are editable.
            if (WebsetControl.GetValset(this.GetAdapter(), "uptdjbr").Equals("Y"))
            {
                if (editprm) prm.Add(new ParameterRowCek("UpdHeader=Update RKA", this));
            }

            return prm;
        }

        /// <summary>
        /// Always true, so the exception branch in LoadAddChild is never reached.
        /// </summary>
        public bool AllowChildren()
        {
            return true;
        }

        /// <summary>
        /// Clears content but not keys or Kdjabar. Setting Nmstd to "" leaves Uraian as already
        /// cleared.
        /// </summary>
        private void ClearEntry()
        {
            this.Uraian = "";
            this.Ekspresi = "";
            this.Jumbyek = 0;
            this.Satuan = "";
            this.Tarif = 0;
            this.Subtotal = 0;
            this.Nmstd = "";
            this.Type = "D";
        }

        /// <summary>
        /// Appends a placeholder level to the current code, so "1.2." becomes "1.2.XX.". Kdjabar
        /// must not be null.
        /// </summary>
        public void LoadAddChild(HttpContext page)
        {
            ClearEntry();
            this.Kdnilai = NextkeyControl.GetNextkey(this);
            if (AllowChildren())
            {
                this.Kdjabar = this.Kdjabar + "XX.";
            }
            else
            {
                throw new Exception("Tambah anak tidak diperbolehkan!");
            }
        }

        /// <summary>
        /// Builds a sibling code. For "1.2.3.", the trailing "." is dropped to give "1.2.3", the
        /// last "." is at index 3, and the result is "1.2." + "XX.". A top-level "1." finds no dot
        /// (idx -1) and becomes "XX.". An empty Kdjabar makes Substring throw.
        /// </summary>
        public void LoadAddNode(HttpContext page)
        {
            ClearEntry();
            this.Kdnilai = NextkeyControl.GetNextkey(this);
            string tmp = this.Kdjabar.Substring(0, this.Kdjabar.Trim().Length - 1);
            int idx = tmp.LastIndexOf(".");
            this.Kdjabar = this.Kdjabar.Substring(0, idx + 1) + "XX.";
        }
        
        /// <summary>
        /// Turns the row stored in session "PARENT" into a header. The cast means the base Update
        /// runs, not the Update declared above, so HitEkspresi and the header and parent refresh
        /// are skipped.
        /// </summary>
        public void UpdateParent(HttpContext page)
        {
            RaskdetdControl req = (RaskdetdControl)page.Session["PARENT"];
            req.Type = "H";
            req.Ekspresi = "-";
            req.Satuan = "-";
            req.Tarif = 0;
            ((BaseDataControlUI)req).Update("");
        }
    }
}
