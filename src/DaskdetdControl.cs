/*
 * Business object for detail rows under a DaskdControl parent, plus the page, grid and entry-form
 * settings the UI framework reads to show them. Each row has a code (Kdjabar), an expression, a
 * volume, a tariff, a subtotal and a Type, where "D" rows carry amounts and "H" rows act as
 * headers. Insert, Update and Delete with an empty label first compute Jumbyek and Subtotal and
 * write the row through the base class. They then reset matching header rows and, when UpdHeader
 * is set, write the sum of "D" subtotals into the parent's Nilai. View returns rows only while
 * Reff is 5, which SetFilterKey and GetTotal set. The tree-view methods prepare a new child or
 * sibling row by clearing the entry fields, taking a new Kdnilai and rewriting Kdjabar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Data.SqlClient;
using System.Data;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Rows form a tree through their Kdjabar codes: a header's code is a prefix of the codes below
    /// it, which is what UpdateHeader relies on.
    /// </summary>
    [Serializable]
    public class DaskdetdControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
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

        /// <summary>
        /// Starts as today's date when the object is constructed.
        /// </summary>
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

        private string _Kdnilai;

        public string Kdnilai
        {
            get { return _Kdnilai; }
            set { _Kdnilai = value; }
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

        /// <summary>
        /// New rows default to "D", so they are counted in GetTotal and in the parent total;
        /// ClearEntry restores this default.
        /// </summary>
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
            set {
                _Nmstd = value;
                // A non-empty name also replaces Uraian, while null or "" leaves Uraian as it was.
                this.Uraian = (Nmstd == null || Nmstd == "") ? Uraian : Nmstd;
            }
        }

        private string _Hrgsat;

        public string Hrgsat
        {
            get { return _Hrgsat; }
            set
            {
                _Hrgsat = value;
                // Splits "price/unit" text: "1500/kg" gives Tarif 1500 and Satuan "kg", and
                // "1500/" keeps the old Satuan. Dots become commas before decimal.Parse, so how
                // the number reads depends on the current culture. Without a '/', Tarif is still
                // set before val[1] throws. Every exception, including one from a null value, is
                // swallowed, so Tarif and Satuan may be left unchanged.
                try
                {
                    string[] val = _Hrgsat.Split('/');
                    this.Tarif = decimal.Parse(val[0].Replace(".", ","));
                    this.Satuan = (val[1] == "") ? Satuan : val[1];
                }
                catch (Exception) { }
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

        /// <summary>
        /// Defaults to DateTime.MinValue until SetFilterKey copies the parent's value;
        /// GetProperties passes it to CommonMethods.IsSah.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        /// <summary>
        /// View returns rows only when this is 5; SetFilterKey and GetTotal set it to that value
        /// before listing.
        /// </summary>
        private int _Reff;

        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }


        /// <summary>
        /// Any other Reff gives null rather than an empty list, so callers that iterate the result
        /// must set Reff to 5 first.
        /// </summary>
        public IList View(string label)
        {
            IList hasil = null;
            if (this.Reff == 5)
            {
                hasil = base.View(label);
            }
            return hasil;
        }

        /// <summary>
        /// The index is ignored: the only check is that Kdjabar is unique, and it fails with the
        /// given message.
        /// </summary>
        public override bool ValidateField(int i)
        {
            return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
        }

        public override String[] GetFieldValidate()
        {
            return new string[] { "Kdjabar" };
        }

        /// <summary>
        /// Builds a separate query object keyed by the parent's Unitkey, Idxdask and Mtgkey, so
        /// this instance's fields are left untouched. It sums Subtotal over "D" rows only: rows D
        /// 100, H 0 and D 50 give 150.
        /// </summary>
        public decimal GetTotal(DaskdControl cDask)
        {
            DaskdetdControl c = new DaskdetdControl();
            c.Reff = 5;
            c.Unitkey = cDask.Unitkey;
            c.Idxdask = cDask.Idxdask;
            c.Mtgkey = cDask.Mtgkey;
            IList ildaskdetd = c.View("All");
            decimal hasil = 0;
            foreach (DaskdetdControl iDaskdetd in ildaskdetd)
            {
                // Trim lets padded values such as "D " still match.
                if (iDaskdetd.Type.Trim().Equals("D"))
                {
                    hasil += iDaskdetd.Subtotal;
                }
            }

            return hasil;
        }

        //---tambah... update nilai header
        private void UpdateHeader()
        {
            // For each "H" row whose Kdjabar is a prefix of this row's code, it writes Jumbyek 0
            // through Update("Header"). For example, with this row at "4.1.2.", the header "4.1."
            // matches and "4.2." does not. The non-empty label makes the Update override go
            // straight to the base class, so the update does not recompute or cascade again.
            // Failures for a single header, or for the whole pass, are swallowed, so the row
            // already saved by the caller stays saved.
            try
            {
                base.Parameter = new ParamaterBO();
                IList iDaskdControls = base.View("All");

                foreach (DaskdetdControl iDaskdControl in iDaskdControls)
                {
                    if (iDaskdControl.Type.Trim().Equals("H") && this.Kdjabar.StartsWith(iDaskdControl.Kdjabar))
                    {
                        try
                        {
                            DaskdetdControl c = new DaskdetdControl();
                            c.Unitkey = this.Unitkey;
                            c.Idxdask = this.Idxdask;
                            c.Mtgkey = this.Mtgkey;
                            c.Kdnilai = iDaskdControl.Kdnilai;
                            c.Kdjabar = iDaskdControl.Kdjabar;
                            c.Jumbyek = 0;
                            c.Update("Header");
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sums Subtotal over the "D" rows returned by base.View("All") and stores the total as
        /// Nilai on the parent DaskdControl, which is loaded by its "PK" statement. Unlike
        /// UpdateHeader, it rethrows errors, so a failed parent update reaches the caller of
        /// Insert, Update or Delete after the row itself has been written.
        /// </summary>
        private void UpdateParent()
        {
            try
            {
                base.Parameter = new ParamaterBO();
                IList iDaskdControls = base.View("All");
                decimal total = 0;
                foreach (DaskdetdControl iDaskdControl in iDaskdControls)
                {
                    if (iDaskdControl.Type.Trim().Equals("D"))
                    {
                        total += iDaskdControl.Subtotal;
                    }
                }

                DaskdControl p = new DaskdControl();
                p.Unitkey = this.Unitkey;
                p.Idxdask = this.Idxdask;
                p.Mtgkey = this.Mtgkey;
                p.Load("PK");
                // The clone is taken and put in session before Nilai changes, so the session keeps
                // the parent's values from before the update.
                DaskdControl old = (DaskdControl)p.Clone();
                base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = old;

                p.Nilai = total;
                p.Update("");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //---tambah... hitung total dengan ekpresi
        private void HitEkspresi()
        {
            // ParseEkspresi's result is converted through double to decimal, so a value outside
            // decimal range throws. Subtotal is volume times tariff: an expression worth 3 with
            // Tarif 2500 gives 7500. This has to run before the base write so the stored row
            // carries the new figures.
            Jumbyek = (decimal)((double)UtilityUI.ParseEkspresi(this.Ekspresi));
            Subtotal = Jumbyek * Tarif;
        }

        /// <summary>
        /// Runs in this order: compute, insert, reset headers, then the optional parent total. The
        /// parent total is read after the insert, so it includes the new row.
        /// </summary>
        public void Insert(String label)
        {
            HitEkspresi();

            //----
            base.Insert(label);
            UpdateHeader();

            if (UpdHeader)
            {
                UpdateParent();
            }
        }

        /// <summary>
        /// Only the empty label recomputes and cascades; any other label, such as "Header" from
        /// UpdateHeader, is passed straight through, which stops the header reset from recursing.
        /// </summary>
        public int Update(string label)
        {
            int i = -1;
            if (label.Equals(""))
            {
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
        /// The empty label is the path for a user deleting a row and triggers the header and parent
        /// cascade; other labels just call base.Delete.
        /// </summary>
        public int Delete(String label)
        {
            int i = -1;
            if (label.Equals(""))
            {
                // In Kdtahap "3" or "4", for a user who is not a super user and with the
                // "lockkdjbr" setting at "Y", the row is not removed. Instead a clone of its
                // current state goes into session, its value fields are blanked and it is saved
                // through base.Update(""), so Kdjabar and the keys survive.
                if (Kdtahap == "3" || Kdtahap == "4")
                {
                    if (!this.AllowSuperUser)
                    {
                        String lockkdjbr = WebsetControl.GetValset(System.Web.HttpContext.Current, "lockkdjbr");
                        if (lockkdjbr.Equals("Y"))
                        {
                            /* update dengan nilai kosong */
                            base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();
                            this.Uraian = "";
                            this.Jumbyek = 0;
                            this.Satuan = "";
                            this.Tarif = 0;
                            this.Subtotal = 0;
                            this.Ekspresi = "";
                            this.Idstdharga = "";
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

            //refession...
            DaskdControl p = new DaskdControl();
            // Runs after every delete, whatever the label. The list returned with Reff 4 is
            // discarded.
            p.Reff = 4;
            p.View("All");
            //------------------------------

            return i;
        }

        /// <summary>
        /// PrimaryKeys names Kdtahap, Mtgkey, Unitkey and Kdnilai; SetPageKey and SetPrimaryKey
        /// fill in the first and last of these.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "DPA - Penjabaran Pendapatan";
            p.TitleList = "Rincian DPA Pendapatan";
            p.TitleFilter = "";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new string[] { "Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type" };
            p.PrimaryKeys = new string[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdnilai" };
            p.ReadOnlyFields = new string[] { "Idxdask", "Mtgkey", "Unitkey", "Tglvalid", "AllowSuperUser", "Reff" };
            p.WidthForm = "80%";
            p.ForceDelete = true;
            p.ForceEdit = true;
            p.EntryStyle = 1;

            // In draft mode the page and grid are editable (21 and 7) unless IsSah(Tglvalid) holds
            // for a user who is not a super user, which gives 22 and 0; outside draft mode the
            // values are always 22 and 0.
            if (SkdaskControl.ModeDraft(this))
            {
                p.ModePage = CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ?
                    22 : 21;
                p.ModeGrid = CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ?
                    0 : 7;
            }
            else
            {
                p.ModePage = 22;
                p.ModeGrid = 0;
            }


            p.PageEntry = 10;


            //links
            p.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas" };

            // Has seven entries, one per column added in GetColumns and in the same order.
            p.Footers = new int[] { 0, 0, 0, 0, 0, 2, 1 };

            //--
            if (UpdHeader)
            {
                // Set only when the user asked for the parent total to be updated, so the parent
                // view shows the new Nilai.
                p.RefreshParent = true;
            }

            return p;
        }
        /// <summary>
        /// Each "Property=Label" pair binds a property to a column header; the labels "Kode" and
        /// "Jumlah" are the names FindFields uses.
        /// </summary>
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection a = new System.Web.UI.WebControls.DataControlFieldCollection();
            a.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof(string)));
            a.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
            a.Add(Fields.GetTextBoundField("Ekspresi", typeof(string)));
            a.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal)));
            a.Add(Fields.GetTextBoundField("Satuan", typeof(string)));
            a.Add(Fields.GetTextBoundField("Tarif", typeof(decimal)));
            a.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal), 15));
            a.Add(Fields.GetTextBoundField("Type", typeof(string), 5,
				System.Web.UI.WebControls.HorizontalAlign.Center));
            return a;
        }

        /// <summary>
        /// Reff 5 makes View return rows. The cast fails if bo is not a DaskdControl, and bo must
        /// expose a DateTime property named Tglvalid for the reflection read to succeed.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            this.Reff = 5;
            base.SetFilterKey(bo);
            this.Idxdask = ((DaskdControl)bo).Idxdask;
            this.Mtgkey = ((DaskdControl)bo).Mtgkey;
            this.Unitkey = ((DaskdControl)bo).Unitkey;
            this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }

        /// <summary>
        /// UpdHeader is reset to false on every page load, so the parent total is rewritten only
        /// when the user ticks the checkbox that GetEntries adds.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
            this.Kdtahap = TahapControl.GetTahapan(page);
            this.Flag = "1";
            this.UpdHeader = false;
        }

        /// <summary>
        /// Kdnilai is the part of the primary key that comes from NextkeyControl; the other key
        /// fields come from the filter and the page.
        /// </summary>
        public void SetPrimaryKey()
        {
            this.Kdnilai = NextkeyControl.GetNextkey(this);
        }

        /// <summary>
        /// When "lockkdjbr" is "Y", the code field becomes read-only, which matches the Delete rule
        /// that keeps codes under the same setting.
        /// </summary>
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            bool bl = WebsetControl.GetValset(page, "lockkdjbr").Equals("Y");

            HashTableofParameterRow ht = new HashTableofParameterRow();
            ht.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25)
                .SetEditable(!bl));

            bool useStd = WebsetControl.IsUseStdHarga(this.GetAdapter());

            ht.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", true));
            ht.Add(new ParameterRowTextBox(page, this, "Ekspresi", true));
            ht.Add(new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25));
            ht.Add(new ParameterRowNumeric(page, this, "Tarif=Tarif", 50));
            ht.Add(new ParameterRow("Type=Tipe", this.Type, 14, 0));

            // The UpdHeader checkbox appears only when the "dpastrict" setting is "T"; otherwise
            // UpdHeader stays at the false value from SetPageKey.
            if (WebsetControl.GetValset(this.GetAdapter(), "dpastrict").Equals("T") )
            {
                ht.Add(new ParameterRowCek("UpdHeader=Update DPA", this));
            }       

            return ht;
        }
                     

        /// <summary>
        /// Returning true lets every row, header or detail, receive children.
        /// </summary>
        public bool AllowChildren()
        {
            return true;
        }

        //----
        private void ClearEntry()
        {
            // Clears only the entry fields and leaves Kdjabar and the keys alone, so a new row
            // starts from the current row's code. Setting Nmstd to "" does not touch Uraian, which
            // is cleared just above.
            this.Uraian = "";
            this.Ekspresi = "";
            this.Jumbyek = 0;
            this.Satuan = "";
            this.Tarif = 0;
            this.Subtotal = 0;
            this.Nmstd = "";
            this.Type = "D";
        }

        //--
        public void LoadAddChild(System.Web.HttpContext page)
        {
            // Appends a new segment to the current code: "4.1." becomes "4.1.XX.".
            this.ClearEntry();

            this.Kdnilai = NextkeyControl.GetNextkey(this);
            if (AllowChildren())
            {
                this.Kdjabar += "XX.";
            }
            else
            {
                throw new Exception("Tambah anak tidak diperbolehkan!");
            }
        }

        //--
        public void LoadAddNode(System.Web.HttpContext page)
        {
            this.ClearEntry();

            this.Kdnilai = NextkeyControl.GetNextkey(this);

            //---
            string jbr = this.Kdjabar.Substring(0, this.Kdjabar.Trim().Length - 1);
            // Replaces the last segment to make a sibling. For "4.1.2.", jbr is "4.1.2", the last
            // dot is at index 3, and Kdjabar becomes "4.1.XX.". A code with no earlier dot becomes
            // "XX.", and an empty code throws in Substring.
            int index = jbr.LastIndexOf(".");
            this.Kdjabar = this.Kdjabar.Substring(0, index + 1) + "XX.";
        }

        //----
        public void UpdateParent(System.Web.HttpContext page)
        {
            // Turns the session "PARENT" row into a header. The cast makes the call bind to the
            // base-class Update instead of this class's, so no expression recompute and no header
            // or parent cascade runs for it.
            DaskdetdControl p = (DaskdetdControl)page.Session["PARENT"];
            p.Type = "H";
            p.Ekspresi = "-";
            p.Satuan = "-";
            p.Tarif = 0;
            ((BaseDataControlUI)p).Update("");
        }

    }

}
