/*
 * Holds the detail lines of a financing budget entry as a tree: each line has a dotted Kdjabar
 * code and is either a header (Type H) or a detail (Type D) whose Subtotal is volume times Tarif.
 * Insert, Update and Delete with an empty label recompute the line and re-save every header whose
 * code is a prefix of it. When UpdHeader is ticked, they also write the sum of detail subtotals
 * into the parent DaskbControl. Non-empty labels write the row alone, which is how the header
 * refresh avoids recursing. LoadAddChild and LoadAddNode prepare new codes for the tree view.
 * UpdateParent(HttpContext) turns the session's parent line into a header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class DaskdetbControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
    {
        private string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private string _Idxdask;
        public string Idxdask
        {
            get { return _Idxdask; }
            set { _Idxdask = value; }
        }

        private string _Nodask;
        public string Nodask
        {
            get { return _Nodask; }
            set { _Nodask = value; }
        }

        private DateTime _Tgldask = DateTime.Today;
        public DateTime Tgldask
        {
            get { return _Tgldask; }
            set { _Tgldask = value; }
        }

        private string _Ketdask;
        public string Ketdask
        {
            get { return _Ketdask; }
            set { _Ketdask = value; }
        }

        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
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

        private string _Kdnilai;
        public string Kdnilai
        {
            get { return _Kdnilai; }
            set { _Kdnilai = value; }
        }

        private decimal _Nilai;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        private string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        private string _Nmunit;
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Ekspresi;
        public string Ekspresi
        {
            get { return _Ekspresi; }
            set { _Ekspresi = value; }
        }

        private bool _Inclsubtotal;
        public bool Inclsubtotal
        {
            get { return _Inclsubtotal; }
            set { _Inclsubtotal = value; }
        }
        private decimal _Jumbyek;
        public decimal Jumbyek
        {
            get { return _Jumbyek; }
            set { _Jumbyek = value; }
        }

        private string _Kdjabar;
        public string Kdjabar
        {
            get { return _Kdjabar; }
            set { _Kdjabar = value; }
        }

        private string _Idstdharga;
        public string Idstdharga
        {
            get { return _Idstdharga; }
            set { _Idstdharga = value; }
        }

        private string _Satuan;
        public string Satuan
        {
            get { return _Satuan; }
            set { _Satuan = value; }
        }

        private decimal _Subtotal;
        public decimal Subtotal
        {
            get { return _Subtotal; }
            set { _Subtotal = value; }
        }

        private decimal _Tarif;
        public decimal Tarif
        {
            get { return _Tarif; }
            set { _Tarif = value; }
        }

        private string _Type = "D";
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Uraian;
        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        private string _Kdper;
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Nmstd;
        public string Nmstd
        {
            get { return _Nmstd; }
            set
            {
                _Nmstd = value;
                // An empty or null standard name leaves the current description in place;
                // otherwise the description follows the standard name.
                Uraian = Nmstd == null || Nmstd == "" ? Uraian : Nmstd;
            }
        }

        private string _Hrgsat;
        public string Hrgsat
        {
            get { return _Hrgsat; }
            set
            {
                // Expects price/unit text such as 15000/kg, which gives Tarif 15000 and Satuan kg.
                // Dots are turned into commas before parsing, so the result depends on the current
                // culture's separators.
                _Hrgsat = value;
                try
                {
                    // Any failure is swallowed. With no slash, Tarif is still set but Satuan stays
                    // unchanged, because reading the second part throws after Tarif is assigned.
                    string[] a = _Hrgsat.Split('/');
                    Tarif = decimal.Parse(a[0].Replace(".", ","));
                    Satuan = a[1] == "" ? Satuan : a[1];
                }
                catch (Exception)
                {
                }
            }
        }

        private string _Flag;
        public string Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

        private bool _UpdHeader;
        public bool UpdHeader
        {
            get { return _UpdHeader; }
            set { _UpdHeader = value; }
        }

        private DateTime _Tglvalid = new System.DateTime();

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private int _Reff;
        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }
        /// <summary>
        /// Returns null unless Reff is 5, which SetFilterKey and GetTotal set. Other callers must
        /// set it or handle a null list.
        /// </summary>
        public IList View(string label)
        {
            IList olist = null;
            if (Reff == 5)
            {
                olist = base.View(label);
            }
            return olist;
        }
        public override bool ValidateField(int i)
        {
            // The row index is ignored; uniqueness is always checked on Kdjabar alone.
            return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
        }

        public override string[] GetFieldValidate()
        {
            string[] strx = new string[1];
            strx[0] = "Kdjabar";
            return strx;
        }

        /// <summary>
        /// Adds up only the detail rows, so header rows, which roll up their children, are not
        /// counted twice. A row whose Type is null makes Trim throw.
        /// </summary>
        public decimal GetTotal(DaskbControl cDask)
        {
            DaskdetbControl o = new DaskdetbControl();
            o.Reff = 5;
            o.Unitkey = cDask.Unitkey;
            o.Idxdask = cDask.Idxdask;
            o.Mtgkey = cDask.Mtgkey;
            IList oList = o.View("All");
            decimal Total = 0;
            foreach (DaskdetbControl oz in oList)
            {
                if (oz.Type.Trim().Equals("D")) Total += oz.Subtotal;
            }
            return Total;
        }

        /// <summary>
        /// Re-saves every header row whose code is a prefix of this row's code. For example, a
        /// change to 1.02.03. touches headers 1. and 1.02. but not 1.03.
        /// </summary>
        private void UpdateHeader()
        {
            try
            {
                // A fresh parameter object is set before base.View, and base.View is used directly
                // so the Reff check in View does not apply here.
                Parameter = new ParamaterBO();
                IList olist = base.View("All");
                foreach (DaskdetbControl v in olist)
                {
                    if (v.Type.Trim().Equals("H"))
                    {
                        if (Kdjabar.StartsWith(v.Kdjabar))
                        {
                            try
                            {
                                DaskdetbControl ox = new DaskdetbControl();
                                ox.Unitkey = this.Unitkey;
                                ox.Idxdask = this.Idxdask;
                                ox.Mtgkey = this.Mtgkey;
                                ox.Kdnilai = v.Kdnilai;
                                ox.Kdjabar = v.Kdjabar;
                                ox.Jumbyek = 0;
                                // The Header label takes the non-empty branch of Update, so only
                                // the row is written and no further header or parent refresh
                                // follows.
                                ox.Update("Header");
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the total of all detail subtotals under this unit, decree and Mtgkey into the
        /// parent DaskbControl.
        /// </summary>
        private void UpdateParent()
        {
            try
            {
                Parameter = new ParamaterBO();
                IList oList = base.View("All");
                decimal Total = 0;
                foreach (DaskdetbControl oz in oList)
                {
                    if (oz.Type.Trim().Equals("D")) Total += oz.Subtotal;
                }
                DaskbControl o = new DaskbControl();
                o.Unitkey = Unitkey;
                o.Idxdask = Idxdask;
                o.Mtgkey = Mtgkey;
                ((BaseDataControl)o).Load("PK");
                // A clone of the parent as loaded, before Nilai is changed, is put in the session
                // under the current-object key, and only then is the parent updated.
                DaskbControl oPrev = (DaskbControl)((BaseBO)o).Clone();
                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = oPrev;

                o.Nilai = Total;
                o.Update("");
            }
            catch (Exception ex)
            {
                // Unlike UpdateHeader, a failure here reaches the caller after this row is already
                // saved.
                throw ex;
            }
        }

        private void HitEkspresi()
        {
            // Volume comes from evaluating the Ekspresi text and the amount is volume times Tarif.
            // For example, a volume of 24 at a Tarif of 50000 gives a Subtotal of 1200000.
            Jumbyek = (decimal)UtilityUI.ParseEkspresi(Ekspresi);
            Subtotal = Jumbyek * Tarif;
        }
        public void Insert(string label)
        {
            // The amounts are computed before the insert so the stored row carries them, and the
            // header refresh runs after it so its view sees the new row.
            HitEkspresi();
            base.Insert(label);
            UpdateHeader();
            if (this.UpdHeader) UpdateParent();
        }

        public int Update(string label)
        {
            int i = -1;
            // An empty label is the user's save path with recomputation and roll-ups; any other
            // label, such as Header, writes the row as given.
            if (label.Equals(""))
            {
                HitEkspresi();
                i = base.Update(label);
                UpdateHeader();
                if (this.UpdHeader) UpdateParent();
            }
            else
            {
                i = base.Update(label);
            }
            return i;
        }

        public int Delete(string label)
        {
            int i = -1;
            if (label.Equals(""))
            {
                // In stages 3 and 4, for a non-super user, and with the lockkdjbr setting at Y,
                // the row is not removed. Its content is blanked and saved, so its Kdjabar code
                // and Type stay in the tree.
                if (Kdtahap == "3" || Kdtahap == "4")
                {
                    if (!AllowSuperUser)
                    {
                        string s = WebsetControl.GetValset(HttpContext.Current,"lockkdjbr");
                        if(s.Equals("Y"))
                        {
                            // A clone of the row as it was before blanking is put in the session
                            // under the current-object key before the blanking update runs.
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
                // Headers and, when ticked, the parent total are refreshed after either kind of
                // delete, so the removed or blanked amount drops out of them.
                UpdateHeader();
                if (this.UpdHeader) UpdateParent();
            }
            else
            {
                i = base.Delete(label);
            }

            return i;
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "DPA - Penjabaran Pembiayaan";
            prop.TitleList = "Rincian DPA Pembiayaan";
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type" };
            // Kdnilai is the key part that SetPrimaryKey, LoadAddChild and LoadAddNode fill from
            // NextkeyControl.
            prop.PrimaryKeys = new String[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdnilai" };
            prop.ReadOnlyFields = new String[] { "Idxdask", "Mtgkey", "Unitkey", "Tglvalid", "AllowSuperUser" };

            prop.WidthForm = "80%";

            prop.ForceDelete = true;
            prop.ForceEdit = true;
            prop.EntryStyle = 1;

            if (SkdaskControl.ModeDraft(this))
            {
                // In draft mode, page and grid modes change once Tglvalid marks the decree as
                // validated, unless the user is a super user. Outside draft mode the fixed modes
                // 22 and 0 apply.
                prop.ModePage = CommonMethods.IsSah(Tglvalid) && !AllowSuperUser ? 22 : 21;
                prop.ModeGrid = CommonMethods.IsSah(Tglvalid) && !AllowSuperUser ? 0 : 7;
            }
            else
            {
                prop.ModePage = 22;
                prop.ModeGrid = 0;
            }

            prop.PageEntry = 10;

            prop.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas", "Sumber Dana" };
            prop.Footers = new int[] { 0, 0, 0, 0, 0, 0, 2, 1 };

            // Asks for the parent view to refresh when this save also rewrote the parent total.
            if (UpdHeader) prop.RefreshParent = true;

            return prop;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof(string)));
            c.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
            c.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(string)));
            c.Add(Fields.GetTextBoundField("Ekspresi", typeof(string)));
            c.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal)));
            c.Add(Fields.GetTextBoundField("Satuan", typeof(string)));
            c.Add(Fields.GetTextBoundField("Tarif", typeof(decimal)));
            c.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal), 15));
            c.Add(Fields.GetTextBoundField("Type", typeof(string), 5, HorizontalAlign.Center));
            return c;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // Reff is set before anything else so View returns rows for this filter. bo must be a
            // DaskbControl with a DateTime Tglvalid property.
            Reff = 5;
            base.SetFilterKey(bo);
            this.Idxdask = ((DaskbControl)bo).Idxdask;
            this.Mtgkey = ((DaskbControl)bo).Mtgkey;
            this.Unitkey = ((DaskbControl)bo).Unitkey;
            this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }
        public void SetPageKey(HttpContext page)
        {
            Kdtahap = TahapControl.GetTahapan(page);
            this.Flag = "1";
            // Parent roll-up is off by default and only turns on through the Update DPA checkbox
            // that GetEntries adds.
            this.UpdHeader = false;
        }
        public void SetPrimaryKey()
        {
            Kdnilai = NextkeyControl.GetNextkey(this);
        }


        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // When codes are locked, the code box is read-only, and Delete blanks rows instead of
            // removing them in stages 3 and 4.
            bool isLockKdJabar = WebsetControl.GetValset(page, "lockkdjbr").Equals("Y");
            HashTableofParameterRow entries = new HashTableofParameterRow();

            ParameterRow pr;
            entries.Add(
                (pr = new ParameterRowTextBox(page, this,
                    "Kdjabar=Kode",
                    false, 25))
                    .SetEditable(!isLockKdJabar));

            bool vstd = WebsetControl.IsUseStdHarga(GetAdapter());
            entries.Add(
                        new ParameterRowMemo(page, this,
                    "Uraian=Uraian"));
            entries.Add(
                new ParameterRowTextBox(page, this,
                    "Ekspresi"));
            entries.Add(
                new ParameterRowTextBox(page, this,
                   "Satuan=Satuan",
                   true, 25));
            entries.Add(
                new ParameterRowNumeric(page, this,
                    "Tarif=Tarif", 50));
            entries.Add(
                new ParameterRow("Type=Tipe", this.Type, 14, 0));
            // The funding-source choice lists the SbdanabControl rows for this unit, stage and
            // Mtgkey, and may be left empty.
            entries.Add(
                new ParameterRow(
                    "Kddana=Sumber dana",
                    12,
                    GetListSumberDana(), "Kddana=Nmdana", 0)
                    .SetAllowEmpty(true));

            string s = WebsetControl.GetValset(GetAdapter(), "dpastrict");

            // The Update DPA checkbox is offered only when the dpastrict setting is T; otherwise
            // UpdHeader keeps the false value set by SetPageKey.
            if (s.Equals("T")) entries.Add(new ParameterRowCek("UpdHeader=Update DPA", this));
            return entries;
        }
        /// <summary>
        /// Lists funding sources filtered by unit, the adapter's current stage and Mtgkey.
        /// </summary>
        public IList GetListSumberDana()
        {
            SbdanabControl o = new SbdanabControl();
            o.Unitkey = this.Unitkey;
            o.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
            o.Mtgkey = this.Mtgkey;
            IList abs = ((BaseDataControl)o).View("All");
            return abs;
        }
        public bool AllowChildren()
        {
            return true;
        }
        /// <summary>
        /// Resets the editable content and makes the line a detail row; the keys, Kdjabar and
        /// Kdnilai are left for the callers to set.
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
        public void LoadAddChild(HttpContext page)
        {
            ClearEntry();
            Kdnilai = NextkeyControl.GetNextkey(this);
            // Appends a placeholder level to the current code, so 1.02. becomes 1.02.XX. for the
            // user to fill in.
            if (AllowChildren()) Kdjabar = Kdjabar + "XX.";
            else throw new Exception("Tambah anak tidak diperbolehkan!");
        }

        public void LoadAddNode(HttpContext page)
        {
            ClearEntry();
            Kdnilai = NextkeyControl.GetNextkey(this);
            // Drops the last character, normally the trailing dot, then cuts after the previous
            // dot to get a sibling code. Example: 1.02.03. becomes 1.02.03, the last dot is at
            // index 4, and the new code is 1.02.XX. A code with no dot becomes XX.
            string sKey = Kdjabar.Substring(0, Kdjabar.Trim().Length - 1);
            int iLevel = sKey.LastIndexOf(".");
            Kdjabar = Kdjabar.Substring(0, iLevel + 1) + "XX.";
        }

        public void UpdateParent(HttpContext page)
        {
            // The session's PARENT entry must be a DaskdetbControl. It is made a header with zero
            // volume and Tarif, and the empty-label Update recomputes its Subtotal as volume times
            // 0, which is 0, before refreshing headers.
            DaskdetbControl o = (DaskdetbControl)page.Session["PARENT"];
            o.Type = "H";
            o.Jumbyek = 0;
            o.Ekspresi = "-";
            o.Satuan = "-";
            o.Tarif = 0;
            o.Update("");
        }
    }
}
