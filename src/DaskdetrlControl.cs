/*
 * Manages the detail rows of a budget breakdown that sit under a parent DaskrlControl record,
 * shown as a tree grid on a parent-child page. Rows of type "D" hold a volume taken from an
 * expression, multiplied by a tariff to give Subtotal, while rows of type "H" act as headers for
 * the codes that begin with theirs. A form save, insert or delete (empty label) validates the
 * tariff, recomputes the amounts and writes the row, then refreshes matching header rows, and when
 * the UpdHeader box is ticked it writes the sum of all "D" subtotals into the parent's Nilai.
 * SetFilterKey copies the parent's keys and sets Reff to 5, which the View gate needs before it
 * returns rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls.WebParts;



namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Nama Class		: DaskdetrlControl
    /// Keterangan		: BO untuk tabel DASKDETRL
    /// version        : 1.1.20081006 
    /// </summary>
    /// 
    [Serializable]
    public class DaskdetrlControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
    {

        #region Member Variable
        private string _Idxdask;
        private string _Nodask;
        /// <summary>
        /// Tgldask starts as today's date when the object is created.
        /// </summary>
        private DateTime _Tgldask = DateTime.Today;
        private string _Ketdask;
        private string _Kdkegunit;
        private string _Nukeg;
        private string _Nukegunit;
        private string _Nmkegunit;
        private string _Nmsifat;
        private string _Mtgkey;
        private string _Kddana;
        private string _Nmdana;
        private decimal _Nilai;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Ekspresi;
        private bool _Inclsubtotal;
        private decimal _Jumbyek;
        private string _Kdjabar;
        private string _Idstdharga;
        private string _Kdtahun;
        private string _Kdnilai;
        private string _Satuan;
        private decimal _Subtotal;
        private decimal _Tarif;
        /// <summary>
        /// New rows default to detail type "D", which ClearEntry also restores; only "D" rows are
        /// added up in GetTotal and UpdateParent, while UpdateHeader acts on "H" rows.
        /// </summary>
        private string _Type = "D";
        private string _Uraian;
        private string _Kdper;
        private string _Nmstd;
        private string _Hrgsat;
        private string _Idprgrm;
        private string _Nuprgrm;
        private string _Nmprgrm;
        private string _Kdurus;
        private string _Flag;
        private bool _UpdHeader;
        /// <summary>
        /// A new DateTime() is DateTime.MinValue, so Tglvalid holds that value until it is set.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        /// <summary>
        /// Reff gates the View method below: rows come back only when it is 5, which SetFilterKey
        /// and GetTotal set.
        /// </summary>
        private int _Reff;
        #endregion

        #region Public Property
        /// <summary>
        /// Id Tahun Anggaran	: string(36)
        /// </summary>
        public string Idxdask
        {
            set { _Idxdask = value; }
            get { return _Idxdask; }
        }

        public string Nodask
        {
            set { _Nodask = value; }
            get { return _Nodask; }
        }

        public DateTime Tgldask
        {
            set { _Tgldask = value; }
            get { return _Tgldask; }
        }

        public string Ketdask
        {
            set { _Ketdask = value; }
            get { return _Ketdask; }
        }
        public string Kdkegunit
        {
            set { _Kdkegunit = value; }
            get { return _Kdkegunit; }
        }
        public string Nukeg
        {
            set { _Nukeg = value; }
            get { return _Nukeg; }
        }
        public string Nukegunit
        {
            set { _Nukegunit = value; }
            get { return _Nukegunit; }
        }
        public string Nmkegunit
        {
            set { _Nmkegunit = value; }
            get { return _Nmkegunit; }
        }
        public string Nmsifat
        {
            set { _Nmsifat = value; }
            get { return _Nmsifat; }
        }


        /// <summary>
        /// mtgkey	: string(32)
        /// </summary>
        public string Mtgkey
        {
            set { _Mtgkey = value; }
            get { return _Mtgkey; }
        }

        /// <summary>
        /// kddana	: string(32) [FK]
        /// </summary>
        public string Kddana
        {
            set { _Kddana = value; }
            get { return _Kddana; }
        }

        /// <summary>
        /// nmdana	: string(150) 
        /// </summary>
        public string Nmdana
        {
            set { _Nmdana = value; }
            get { return _Nmdana; }
        }

        /// <summary>
        /// nilai	: number[18]
        /// </summary>
        public decimal Nilai
        {
            set { _Nilai = value; }
            get { return _Nilai; }
        }

        /// <summary>
        /// kdunit	: string(10) 
        /// </summary>
        public string Kdunit
        {
            set { _Kdunit = value; }
            get { return _Kdunit; }
        }

        /// <summary>
        /// nmunit	: string(50) 
        /// </summary>
        public string Nmunit
        {
            set { _Nmunit = value; }
            get { return _Nmunit; }
        }

        /// <summary>
        /// unitkey	: string(32) 
        /// </summary>
        public string Unitkey
        {
            set { _Unitkey = value; }
            get { return _Unitkey; }
        }

        /// <summary>
        /// ekspresi	: string(100) 
        /// </summary>
        public string Ekspresi
        {
            set { _Ekspresi = value; }
            get { return _Ekspresi; }
        }

        public bool Inclsubtotal
        {
            set { _Inclsubtotal = value; }
            get { return _Inclsubtotal; }
        }

        /// <summary>
        /// jumbyek	: number[18] jumlah volume
        /// </summary>
        public decimal Jumbyek
        {
            set { _Jumbyek = value; }
            get { return _Jumbyek; }
        }

        /// <summary>
        /// Kode penjabaran DPA	: string(100)
        /// </summary>
        public string Kdjabar
        {
            set { _Kdjabar = value; }
            get { return _Kdjabar; }
        }

        public string Idstdharga
        {
            set { _Idstdharga = value; }
            get { return _Idstdharga; }
        }


        public string Kdtahun
        {
            set { _Kdtahun = value; }
            get { return _Kdtahun; }
        }

        public string Kdnilai
        {
            set { _Kdnilai = value; }
            get { return _Kdnilai; }
        }

        public string Satuan
        {
            set { _Satuan = value; }
            get { return _Satuan; }
        }

        public decimal Subtotal
        {
            set { _Subtotal = value; }
            get { return _Subtotal; }
        }

        public decimal Tarif
        {
            set { _Tarif = value; }
            get { return _Tarif; }
        }

        public string Type
        {
            set { _Type = value; }
            get { return _Type; }
        }

        public string Uraian
        {
            set { _Uraian = value; }
            get { return _Uraian; }
        }

        public string Kdper
        {
            set { _Kdper = value; }
            get { return _Kdper; }
        }

        public string Nmstd
        {
            set 
            {
                // Setting a non-empty Nmstd also replaces Uraian; null or "" leaves Uraian as it
                // was.
                _Nmstd = value;
                Uraian = (Nmstd == null || Nmstd == "") ? Uraian : Nmstd;  //overide uraian 
            }
            get { return _Nmstd; }
        }

        public string Hrgsat
        {
            set { _Hrgsat = value; }
            get { return _Hrgsat; }
        }

        public string Idprgrm
        {
            set { _Idprgrm = value; }
            get { return _Idprgrm; }
        }

        public string Nuprgrm
        {
            set { _Nuprgrm = value; }
            get { return _Nuprgrm; }
        }

        public string Nmprgrm
        {
            set { _Nmprgrm = value; }
            get { return _Nmprgrm; }
        }

        public string Kdurus
        {
            set { _Kdurus = value; }
            get { return _Kdurus; }
        }

        public string Flag
        {
            set { _Flag = value; }
            get { return _Flag; }
        }

        public bool UpdHeader
        {
            set { _UpdHeader = value; }
            get { return _UpdHeader; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }
        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }

        /// <summary>
        /// Returns base.View(label) only when Reff is 5 and null otherwise, so a caller must set
        /// Reff (directly or through SetFilterKey) before listing rows.
        /// </summary>
        public IList View(String label)
        {
            IList View=null;
            if (Reff == 5)
            {
                View = base.View(label);
            }
            return View;
        }
        #endregion

        /// <summary>
        /// The index argument is ignored; the only check is that Kdjabar is unique, failing with
        /// the given message.
        /// </summary>
        public override bool ValidateField(int i)
        {
            return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
        }

        /// <summary>
        /// Lists the single field checked by ValidateField, so both methods must change together.
        /// </summary>
        public override string[] GetFieldValidate()
        {
            string[] afields = new string[1];
            afields[0] = "Kdjabar";
            return afields;
        }

        /// <summary>
        /// mendapatkan jumlah total
        /// </summary>
        public decimal GetTotal(DaskrlControl cDask)
        {
            // Builds a query object from the parent's five key values with Reff 5 so View returns
            // rows, then sums Subtotal of "D" rows only; rows D 100, H 0, D 250 give 350.
            DaskdetrlControl c = new DaskdetrlControl();
            c.Unitkey = cDask.Unitkey;
            c.Idxdask = cDask.Idxdask;
            c.Kdkegunit = cDask.Kdkegunit;
            c.Mtgkey = cDask.Mtgkey;
            c.Kdtahun = cDask.Kdtahun;
            c.Reff = 5;

            IList li = c.View("All");
            decimal grandtotal = 0;
            foreach (DaskdetrlControl dc in li)
            {
                if (dc.Type.Trim().Equals("D"))
                {
                    grandtotal = grandtotal + dc.Subtotal;
                }
            }

            return grandtotal;
        }

         /// <summary>
         /// Uses base.View, which skips the Reff gate, with this row's own filter fields. Each "H"
         /// row whose Kdjabar is a prefix of this row's code is rewritten: header "5.2." matches a
         /// row coded "5.2.01.", header "5.3." does not.
         /// </summary>
         private void UpdateHeader()
        {
            try
            {
                Parameter = new ParamaterBO();

                IList li = base.View("All");
                foreach (DaskdetrlControl c in li)
                {
                    if (c.Type.Trim().Equals("H") && this.Kdjabar.StartsWith(c.Kdjabar))
                    {
                        try
                        {
                            // A fresh object carries only the keys plus the header's Kdnilai and
                            // Kdjabar, with Jumbyek set to 0, so none of this row's entry values
                            // reach the header.
                            DaskdetrlControl cnew = new DaskdetrlControl();
                            cnew.Unitkey = this.Unitkey;
                            cnew.Idxdask = this.Idxdask;
                            cnew.Mtgkey = this.Mtgkey;
                            cnew.Kdkegunit = this.Kdkegunit;
                            cnew.Kdtahun = this.Kdtahun;
                            cnew.Kdnilai = c.Kdnilai;
                            cnew.Kdjabar = c.Kdjabar;
                            cnew.Jumbyek = 0;
                            // The non-empty label "Header" sends Update to its plain branch, so no
                            // tariff check, recompute or further header refresh runs, which keeps
                            // this from recursing.
                            cnew.Update("Header");
                        }
                        catch (Exception exh)
                        {
                            // Errors from one header are discarded so the remaining headers are
                            // still processed; errors from the listing are discarded too.
                            exh.ToString();
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Sums "D" subtotals of the rows returned by base.View("All"), loads the parent by its key
        /// fields and stores the sum as the parent's Nilai. Unlike UpdateHeader, errors here are
        /// rethrown to the caller.
        /// </summary>
        private void UpdateParent()
        {
            try
            {
                Parameter = new ParamaterBO();
                IList li = base.View("All");

                decimal grandtotal = 0;
                foreach (DaskdetrlControl c in li)
                {
                    if (c.Type.Trim().Equals("D"))
                    {
                        grandtotal = grandtotal + c.Subtotal;
                    }
                }

                DaskrlControl dc = new DaskrlControl();
                dc.Unitkey = this.Unitkey;
                dc.Idxdask = this.Idxdask;
                dc.Mtgkey = this.Mtgkey;
                dc.Kdkegunit = this.Kdkegunit;
                dc.Kdtahun = this.Kdtahun;

                dc.Load("PK");
                // The clone is taken before Nilai changes, so the session's current object holds
                // the parent's values as loaded.
                DaskrlControl dcnew = (DaskrlControl)dc.Clone();
                this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = dcnew;
                
                dc.Nilai = grandtotal;
                // An empty label is passed to the parent's Update, the same label this class uses
                // for a form save.
                dc.Update("");

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Volume comes from the expression and the amount is volume times tariff: if Ekspresi
        /// yields 12 and Tarif is 1500, Jumbyek is 12 and Subtotal is 18000.
        /// </summary>
        private void HitEkspresi()
        {
            Jumbyek = (decimal)UtilityUI.ParseEkspresi(Ekspresi);
            Subtotal = Jumbyek * Tarif;
        }

        // Override
        public void Insert(string label)
        {
            // The order matters: the tariff check throws before anything is saved, amounts are
            // computed before the insert so the stored Subtotal is current, and headers and parent
            // are refreshed afterwards because they read the rows back, including this one.
            ValidateTarif();
            HitEkspresi();
            base.Insert(label);
            UpdateHeader();
            if (UpdHeader)
            {
                UpdateParent();
            }
        }

        /// <summary>
        /// An empty label means a save from the form and runs the full chain; any other label, such
        /// as "Header" from UpdateHeader, only performs the base update. Both branches assign i, so
        /// the result is whatever the base update returns.
        /// </summary>
        public int Update(string label)
        {
            int i = -1;
            if (label.Equals(""))  // Update by form
            {
                ValidateTarif();
                HitEkspresi();
                i = base.Update(label);
                UpdateHeader();
                if (UpdHeader)
                {
                    UpdateParent();
                }
            }
            else
            {
                i = base.Update(label);
            }
            return i;
        }

        /// <summary>
        /// Hrgsat is read as "price/unit". The part before '/' has '.' replaced by ',' and is
        /// parsed with the current culture, so "1824.78/kg" gives 1824.78 under a comma-decimal
        /// culture. A Tarif above it throws, an equal Tarif passes, and an empty or null Hrgsat
        /// skips the check.
        /// </summary>
        private void ValidateTarif()
        {
            if (Hrgsat != null && Hrgsat != "")
            {
                string[] stdx = Hrgsat.Split('/');
                decimal decstd = decimal.Parse(stdx[0].Replace(".", ","));

                if (Tarif > decstd) throw new Exception("Tarif tidak boleh melebihi tarif standar!");
            }
        }

        /// <summary>
        /// With an empty label and the "lockkdjbr" setting at "Y", the row is not removed: a clone
        /// goes to the session, the entry fields are blanked and the row is saved, so its Kdjabar
        /// and keys stay. Otherwise the row is deleted. Headers and, if UpdHeader is ticked, the
        /// parent are refreshed in both cases; other labels only run the base delete.
        /// </summary>
        public int Delete(string label)
        {
            int i = -1;
            if (label.Equals(""))
            {
                if (WebsetControl.GetValset(HttpContext.Current, "lockkdjbr").Equals("Y"))
                {
                    GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = Clone();
                    Uraian = "";
                    Jumbyek = 0;
                    Satuan = "";
                    Tarif = 0;
                    Subtotal = 0;
                    Ekspresi = "";
                    Idstdharga = "";
                    // base.Update is called so the blanked row is stored as it is, without the
                    // tariff check or the expression recompute.
                    i = base.Update("");
                }
                else
                {                    
                    i = base.Delete(label);
                }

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

        #region IDataControl Members

        public CoreNET.Common.UI.IProperties GetProperties()
        {
            // The statement labels tie the list page to "PK" for loading one row and "All" for
            // listing, the same labels used by the methods above.
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "DPA - Penjabaran Lanjutan";
            prop.TitleList = "Penjabaran DPA Lanjutan";
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian","Ekspresi", "Satuan", "Tarif", "Jumlah", "Type" };
            // Kdnilai is the generated part of the key, filled by SetPrimaryKey, LoadAddChild and
            // LoadAddNode.
            prop.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Kdnilai", "Kdtahun" };
            prop.ReadOnlyFields = new string[] { "Idxdask",  "Mtgkey", "Unitkey", "Kdkegunit", "Tglvalid", "AllowSuperUser", "Kdtahun", "Reff" };

            prop.WidthForm = "80%";

            prop.ForceDelete = true;
            prop.ForceEdit = true;
            prop.EntryStyle = 1;
            prop.ModePage = EnumModePage.ParentChild;
            prop.ModeGrid = GridMode.Tree;
            prop.PageEntry = 10;
            prop.Footers = new int[] { 0, 0, 0, 0, 0, 0, 2, 1 };
            // When UpdHeader is ticked the parent page is refreshed so it shows the new Nilai
            // written by UpdateParent.
            if (UpdHeader) prop.RefreshParent = true;
            return prop;
        }

        /// <summary>
        /// Each entry uses "Field=Caption" form, e.g. Kdjabar shown as "Kode" and Subtotal as
        /// "Jumlah", matching the captions in FindFields.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection lastreplies = new DataControlFieldCollection();
            lastreplies.Add(Fields.GetTextBoundField("Kdjabar=Kode"));
            lastreplies.Add(Fields.GetTextBoundField("Uraian"));
            lastreplies.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana"));
            lastreplies.Add(Fields.GetTextBoundField("Ekspresi"));
            lastreplies.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal)));
            lastreplies.Add(Fields.GetTextBoundField("Satuan"));
            lastreplies.Add(Fields.GetTextBoundField("Tarif", typeof(decimal)));
            lastreplies.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal), 15));
            lastreplies.Add(Fields.GetTextBoundField("Type", typeof(string), 5, HorizontalAlign.Center));

            return lastreplies;
        }

        /// <summary>
        /// Reff is set before the base call so later View calls return rows. The parent's keys are
        /// then copied from bo, which must be a DaskrlControl or the cast throws.
        /// </summary>
        public void SetFilterKey(BaseBO bo)  
        {
            Reff = 5;
            base.SetFilterKey(bo);
            Kdtahun = ((DaskrlControl)bo).Kdtahun;
            Idxdask=((DaskrlControl)bo).Idxdask;
            Unitkey=((DaskrlControl)bo).Unitkey;
            Kdkegunit=((DaskrlControl)bo).Kdkegunit;
            Mtgkey=((DaskrlControl)bo).Mtgkey;
        }

        /// <summary>
        /// The page argument is unused; UpdHeader is cleared so each page load starts with the
        /// parent update unticked.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Flag = "1";
            UpdHeader = false;
        }

        /// <summary>
        /// Fills the tariff and unit from the chosen standard price: "1824.78/m2" gives Tarif
        /// 1824.78 under a comma-decimal culture and Satuan "m2", and an empty unit part keeps the
        /// old Satuan. Without a '/', reading the unit part throws after Tarif is set; the error is
        /// discarded and Satuan stays unchanged.
        /// </summary>
        public void FilterClick(object sender)
        {
            try
            {
                if (!(Hrgsat == null || Hrgsat == ""))
                {
                    string[] stdx = Hrgsat.Split('/');

                    Tarif = decimal.Parse(stdx[0].Replace(".", ",")); // reformat ulang ke 1824,78
                    Satuan = (stdx[1] == "") ? Satuan : stdx[1];
                }

            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Sets Unitkey, Kdunit and Kdtahap on the target by reflection, in that order; if a
        /// property is missing, GetProperty returns null and the resulting exception is discarded,
        /// so the later properties are skipped.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc, (string)GetAdapter().Session["KDTAHAP"], null);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        public void SetPrimaryKey()
        {
            // Only Kdnilai is generated; the other key parts come from the parent through
            // SetFilterKey.
            Kdnilai = NextkeyControl.GetNextkey(this);
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // When the "stdhargaz" setting is "Y" and standard prices are in use, Uraian, Satuan,
            // Tarif and fund source are editable only by a super user; in every other case they
            // are editable.
            bool b_stdharga = WebsetControl.GetValset(GetAdapter(), "stdhargaz") == "Y" && WebsetControl.IsUseStdHarga(GetAdapter());
            bool cekSuperUser = b_stdharga ? AllowSuperUser : true;
            bool b_lockkdjbr = (WebsetControl.GetValset(page, "lockkdjbr").Equals("Y"));

            HashTableofParameterRow param = new HashTableofParameterRow();
            // The code field is read-only when the "lockkdjbr" setting is "Y", the same setting
            // that makes Delete blank rows instead of removing them.
            param.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(!b_lockkdjbr));

            // The standard price lookup row is added only when standard prices are in use; it may
            // be left empty.
            if (WebsetControl.IsUseStdHarga(GetAdapter()))
            {
                param.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupIdstdhargar(page, this, false).SetAllowEmpty(true));
            }
            param.Add(new ParameterRowMemo(page, this, "Uraian", !b_stdharga, 0).SetEditable(cekSuperUser));
            param.Add(new ParameterRowTextBox(page, this, "Ekspresi", true, 0));
            param.Add(new ParameterRowTextBox(page, this, "Satuan", !b_stdharga, 25).SetEditable(cekSuperUser));

            param.Add(new ParameterRowNumeric(page, this, "Tarif", 50).SetEditable(cekSuperUser));
            param.Add(new ParameterRow("Type=Tipe", Type, 14, 0));

            param.Add(new ParameterRow("Kddana=Sumber dana", 12, GetListSumberDana(), "Kddana=Nmdana", 0).SetEditable(cekSuperUser).SetAllowEmpty(true));


            // This checkbox sets UpdHeader, which decides whether saves and deletes also rewrite
            // the parent's Nilai.
            param.Add(new ParameterRowCek("UpdHeader=Update DPA", this));
            return param;
        }

        /// <summary>
        /// Lists fund sources for this row's unit, current stage, activity and Mtgkey; GetEntries
        /// uses it as the choices for Kddana, shown by Nmdana.
        /// </summary>
        public IList GetListSumberDana()
        {
            SbdanarControl cdana = new SbdanarControl();
            cdana.Unitkey = Unitkey;
            cdana.Kdtahap = TahapControl.GetTahapan(GetAdapter());
            cdana.Kdkegunit = Kdkegunit;
            cdana.Mtgkey = Mtgkey;
            IList li = cdana.View("All");
            return li;
        }

        /// <summary>
        /// Returns true in every case, so the exception branch in LoadAddChild is not reached.
        /// </summary>
        public bool AllowChildren()
        {
            return true;
        }

        /// <summary>
        /// Uraian is cleared before Nmstd; setting Nmstd to "" leaves Uraian as it is, so both end
        /// up empty. Type goes back to "D".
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
        /// Prepares a child entry: a new Kdnilai and the current code with "XX." appended, so
        /// "5.2.01." becomes "5.2.01.XX.".
        /// </summary>
        public void LoadAddChild(HttpContext page)
        {
            ClearEntry();
            Kdnilai = NextkeyControl.GetNextkey(this);

            if (AllowChildren())
                Kdjabar = Kdjabar + "XX.";
            else
                throw (new Exception("Tambah anak tidak diperbolehkan!"));
        }

        /// <summary>
        /// Prepares a sibling entry by replacing the last code segment. For "5.2.01.", s is
        /// "5.2.01", its last '.' is at index 3, and the new code is "5.2." + "XX." = "5.2.XX.". A
        /// code with no inner '.' gives c = -1 and the result "XX.".
        /// </summary>
        public void LoadAddNode(HttpContext page)
        {
            ClearEntry();
            Kdnilai = NextkeyControl.GetNextkey(this);

            string s = Kdjabar.Substring(0, Kdjabar.Trim().Length - 1);
            int c = s.LastIndexOf(".");
            Kdjabar = Kdjabar.Substring(0, c + 1) + "XX.";
        }

        public void UpdateParent(HttpContext page)
        {
            // Turns the row kept in session under "PARENT" into a header; the cast fails if the
            // session holds another type, and Update("") throws if nothing is stored.
            DaskdetrlControl parent = (DaskdetrlControl)page.Session["PARENT"];
            parent.Type = "H";
            parent.Ekspresi = "-";
            parent.Satuan = "-";
            parent.Tarif = 0;
            // The empty label runs the full form path on the parent: tariff check, expression
            // recompute on "-", header refresh and, if the parent's UpdHeader is set, the parent
            // update.
            parent.Update("");
        }

        #endregion
    }
   
}
