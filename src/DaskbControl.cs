/*
 * Manages one budget row keyed by Mtgkey, Unitkey and Idxdask, together with its monthly rows
 * (DaskblnbControl), its breakdown rows (DaskdetbControl) and the month-12 KasbControl total.
 * Insert accepts only keys marked "D" and writes the row plus its "Bulan" rows. Update compares
 * the new Nilai with the copy stored in session under SESSION_CURRENT_OBJECT, so that object must
 * be in place before the call. The difference goes into the month-12 row, and the KasbControl
 * total is then recomputed. Delete is refused while breakdown rows with Reff 5 exist.
 * GetProperties reads the "dpastrict" and "treerek" settings to choose page modes and entry style,
 * and it also sets Opsi.
 */
namespace Talteno.Valid49.BO   ///valid49/BO/daskb.cs
{
    using System;
    using CoreNET.Common.Base;
    using CoreNET.Common.UI;
    using System.Web.UI.WebControls;
    using Talteno.Valid49.Util;
    using System.Web;
    using System.Collections;
    using System.Collections.Generic;

    [Serializable]
    public class DaskbControl : BaseDataControlUIEntry, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        private string _Kdunitskpd;
        private string _Nmunitskpd;
        private string _Unitkeyskpd;
        private string _Kdkegunit;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtgkeyprev;
        private string _Mtglevel;
        private string _Nmper;
        private string _Opsi;
        private string _Idxdask;
        private string _Nodask;
        private int _Position;
        private string _Nosah;
        private string _Ketdask;
        private decimal _Nilai;
        private string _Kdunit;
        private string _Nmunit;
        private string _Unitkey;
        private string _Uraian;
        private string _Kdtahap;
        private int _Idxkode;
        private bool _Pergeseran;
        private string _Jenis;
        private int _Reff;

        public string Kdunitskpd { get { return _Kdunitskpd; } set { _Kdunitskpd = value; } }
        public string Nmunitskpd { get { return _Nmunitskpd; } set { _Nmunitskpd = value; } }
        public string Unitkeyskpd { get { return _Unitkeyskpd; } set { _Unitkeyskpd = value; } }
        public string Kdkegunit { get { return _Kdkegunit; } set { _Kdkegunit = value; } }
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public string Mtgkeyprev { get { return _Mtgkeyprev; } set { _Mtgkeyprev = value; } }
        public string Mtglevel { get { return _Mtglevel; } set { _Mtglevel = value; } }
        public string Nmper { get { return _Nmper; } set { _Nmper = value; } }
        public string Opsi { get { return _Opsi; } set { _Opsi = value; } }
        public string Idxdask { get { return _Idxdask; } set { _Idxdask = value; } }
        public string Nodask { get { return _Nodask; } set { _Nodask = value; } }
        public int Position { get { return _Position; } set { _Position = value; } }
        public string Nosah { get { return _Nosah; } set { _Nosah = value; } }
        public DateTime Tgldask { get { return _Tgldask; } set { _Tgldask = value; } }
        public string Ketdask { get { return _Ketdask; } set { _Ketdask = value; } }
        public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }
        public string Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }
        public string Nmunit { get { return _Nmunit; } set { _Nmunit = value; } }
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        public string Uraian { get { return _Uraian; } set { _Uraian = value; } }
        public string Kdtahap { get { return _Kdtahap; } set { _Kdtahap = value; } }
        public int Idxkode { get { return _Idxkode; } set { _Idxkode = value; } }
        /// <summary>
        /// Helper used only by Insert, to check the Mtgkey taken from the parameter key before
        /// anything is written.
        /// </summary>
        DashutangControl _cDashutang = new DashutangControl();
        public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }
        public bool Pergeseran { get { return _Pergeseran; } set { _Pergeseran = value; } }
        public string Jenis { get { return _Jenis; } set { _Jenis = value; } }
        public int Reff { get { return _Reff; } set { _Reff = value; } }

        /// <summary>
        /// Loads rows with base.View, then uses reflection to copy this control's Tglvalid and
        /// AllowSuperUser onto every returned item. Each listed row therefore carries the same
        /// validation date and superuser flag that GetProperties uses to pick read-only modes. An
        /// item type without either public property makes GetProperty return null, so SetValue
        /// throws a NullReferenceException.
        /// </summary>
        public IList View(string label)
        {
            IList aLists = null;
            aLists = base.View(label);
            for (int i = 0; i < aLists.Count; i++)
            {
                aLists[i].GetType().GetProperty("Tglvalid").SetValue(aLists[i], this.Tglvalid, null);
                aLists[i].GetType().GetProperty("AllowSuperUser").SetValue(aLists[i], this.AllowSuperUser, null);
            }
            return aLists;
        }

        /// <summary>
        /// Kdtahap comes from the session key "KDTAHAP", and the cast leaves it null when the key
        /// is absent. Idxkode is reset to 5, which SetLinkKey may then overwrite.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
            this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Idxkode = 5;
        }

        public void Insert(String label)
        {
            // The key is expected to look like "code-D". It is split on "-" with empty parts
            // dropped, so "abc-D" gives Key[0] "abc" and Key[1] "D". A key with no second part
            // makes Key[1] throw IndexOutOfRangeException.
            String[] Key = ((string)Parameter.Key).Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            // Only a key whose second part is "D" after trimming may be inserted. The same letter
            // is what GetProperties stores in Opsi when the "treerek" setting is not "Y".
            if (Key[1].Trim().Equals("D"))
            {
                this.Mtgkey = Key[0];
                // When Otentikasi returns false, nothing is inserted and no exception is raised.
                if (_cDashutang.Otentikasi(Mtgkey))
                {
                    // The main row is written first, then the rows for the "Bulan" statement from
                    // the same field values.
                    base.Insert(label);
                    base.Insert("Bulan");
                }
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
        }

        public int Update(string label)
        {
            int recordAffected = -1;
            Exception exC = null;
            if (exC == null)
            {
                if (exC == null)
                {
                    // The session object holds the row as it was before editing. It must be a
                    // DaskbControl: a different type throws InvalidCastException, and a null value
                    // fails when its Nilai is read.
                    DaskbControl cDaskbPrev = (DaskbControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    // Only the change is carried forward. For example, a previous value of 1,000
                    // and a new value of 1,300 give 300.
                    decimal nNilaiDaskb = this.Nilai - cDaskbPrev.Nilai;

                    // The month-12 row for the same Unitkey, Idxdask, Kdtahap and Mtgkey absorbs
                    // the whole change, so the other months stay as they are.
                    DaskblnbControl myDaskblnbControl = new DaskblnbControl();
                    myDaskblnbControl.Parameter = new BaseParameter();
                    myDaskblnbControl.Unitkey = this.Unitkey;
                    myDaskblnbControl.Idxdask = this.Idxdask;
                    myDaskblnbControl.Kdtahap = this.Kdtahap;
                    myDaskblnbControl.Mtgkey = this.Mtgkey;
                    myDaskblnbControl.Kd_bulan = 12;
                    myDaskblnbControl.Load("PK");

                    myDaskblnbControl.Nilai += nNilaiDaskb;
                    // Checked before any write. If month 12 holds 200 and the change is -500, the
                    // result is -300, so nothing is saved and the exception below is thrown.
                    if (myDaskblnbControl.Nilai >= 0)
                    {
                        // The row is saved first, then the adjusted month-12 row, so the "Kas"
                        // total below is taken after both writes.
                        recordAffected = base.Update(label);

                        myDaskblnbControl.Update("");

                        decimal nNilaiTotal = 0;
                        // The total comes from the "Kas" statement filtered by the month-12 row's
                        // key fields.
                        nNilaiTotal = UtilityBO.GetTotal("Kas", myDaskblnbControl, "Nilai");
                        KasbControl myKasbControl = new KasbControl();
                        myKasbControl.Unitkey = this.Unitkey;
                        // The stage is read from TahapControl rather than from this row's Kdtahap.
                        myKasbControl.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                        myKasbControl.Kd_bulan = 12;
                        myKasbControl.Nilai = nNilaiTotal;
                        myKasbControl.Update("");
                    }
                    else
                    {
                        throw new Exception("Pertambahan/pengurangan akan dimasukkan pada anggaran kas periode terakhir. Sesuaikan terlebih dahulu anggaran kas periode terakhir agar memenuhi pengurangan!");
                    }
                }
                else
                {
                    throw exC;
                }
            }
            else
            {
                throw exC;
            }
            return recordAffected;
        }

        /// <summary>
        /// Returns an Exception object rather than throwing one, and null means both checks passed.
        /// Both comparisons round to two decimals, so a sum of 1,000.004 matches a Nilai of
        /// 1,000.00.
        /// </summary>
        public System.Exception ValidateValue(HttpContext page)
        {
            Exception exC = null;
            bool bIsValid = true;
            try
            {
                DaskblnbControl cDaskblnbControl = new DaskblnbControl();
                cDaskblnbControl.Unitkey = this.Unitkey;
                cDaskblnbControl.Idxdask = this.Idxdask;
                cDaskblnbControl.Kdtahap = this.Kdtahap;
                cDaskblnbControl.Mtgkey = this.Mtgkey;
                // Sums every monthly row of this key through the "All" statement.
                decimal nJumlah = UtilityBO.GetTotal("All", cDaskblnbControl, "Nilai");

                if (bIsValid) bIsValid = System.Math.Round(nJumlah, 2).Equals(System.Math.Round(this.Nilai, 2));
                if (!bIsValid)
                {
                    return new Exception("Nilai DPA tidak sama dengan nilai anggaran kasnya");
                }
            }
            catch (Exception eX)
            {
            }

            try
            {
                DaskdetbControl c = new DaskdetbControl();
                // DaskdetbControl computes the breakdown total from this row's own key values.
                decimal nJumlah = c.GetTotal(this);
                bIsValid = bIsValid && System.Math.Round(nJumlah, 2).Equals(System.Math.Round(this.Nilai, 2));

                if (!bIsValid)
                {
                    return new Exception("Nilai DPA tidak sama dengan penjabarannya");
                }
            }
            catch (Exception) { }

            return exC;
        }

        /// <summary>
        /// A shift, flagged by Pergeseran (set by DaskbGeserControl), may exceed the RaskbControl
        /// value. Any other row is rejected when its Nilai is greater than the RaskbControl value
        /// loaded for the same Unitkey, Kdtahap and Mtgkey. A failure while loading is caught, and
        /// null is returned.
        /// </summary>
        public System.Exception ValidateValue(HttpContext page, int n)
        {
            Exception exC = null;
            try
            {
                RaskbControl myRaskbControl = new RaskbControl();
                myRaskbControl.Unitkey = this.Unitkey;
                myRaskbControl.Kdtahap = this.Kdtahap;
                myRaskbControl.Mtgkey = Mtgkey;
                myRaskbControl.Load("PK");
                decimal nNilaiRask = myRaskbControl == null ? 0 : myRaskbControl.Nilai;
                if (this.Nilai > nNilaiRask && !this.Pergeseran)
                {
                    return new Exception("Nilai DPA tidak boleh melebihi nilai RKA-nya");
                }
            }
            catch (Exception eX)
            {
            }

            return exC;
        }

        /// <summary>
        /// Monthly rows are removed only when no breakdown rows with Reff 5 remain; otherwise the
        /// delete is refused. A lookup failure is passed on to the caller.
        /// </summary>
        public int Delete(String label)
        {
            bool isDeletable = true;
            try
            {
                DaskdetbControl cDaskdet = new DaskdetbControl();
                cDaskdet.Idxdask = this.Idxdask;
                cDaskdet.Unitkey = this.Unitkey;
                cDaskdet.Kdtahap = this.Kdtahap;
                cDaskdet.Mtgkey = this.Mtgkey;
                // Only breakdown rows with Reff 5 block the delete. Rows with other Reff values
                // are not counted.
                cDaskdet.Reff = 5;
                IList daftar = cDaskdet.View("All");
                if (daftar.Count == 0)  //bisa dihapus seluruh detailnya
                {
                    // The monthly rows are matched by Unitkey, Idxdask and Mtgkey only, without
                    // Kdtahap.
                    DaskblnbControl cDaskblnDetb = new DaskblnbControl();
                    cDaskblnDetb.Unitkey = this.Unitkey;
                    cDaskblnDetb.Idxdask = this.Idxdask;
                    cDaskblnDetb.Mtgkey = this.Mtgkey;
                    cDaskblnDetb.Delete("All");
                }
                else   //ada dataset tersisa di daskben sehingga dana dianggar kas tidak bisa terhapus
                {
                    isDeletable = false;
                }
            }
            catch (Exception) { throw; }

            if (isDeletable)
            {
                // The row itself is removed only after its monthly rows have been deleted.
                return base.Delete(label);
            }
            throw new Exception("DPA Penjabaran tidak kosong. Hapus dibatalkan!");
        }

        public IProperties GetProperties()
        {
            // The base properties are cast to ViewListProperties, so the base must return that
            // type.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "DPA - Pembiayaan";
            properties.TitleList = "Rekening DPA Pembiayaan";
            properties.TitleFilter = "SK DPA";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.PrimaryKeys = new string[] { "Mtgkey", "Unitkey", "Idxdask" };
            properties.ReadOnlyFields = new string[] { "Idxdask", "Mtgkey", "Unitkey", "Kdper", "Nmper", "Tglvalid", "Position", "Idxkode", "AllowSuperUser", "Reff" };
            properties.WidthForm = "80%";
            // Editing modes 21 and 6 apply only when SkdaskControl reports draft mode and the
            // "dpastrict" setting is "T". Even then, a row whose Tglvalid passes IsSah falls back
            // to 22 and 0 unless AllowSuperUser is set.
            if (SkdaskControl.ModeDraft(this) && (WebsetControl.GetValset(GetAdapter(), "dpastrict").Equals("T")))
            {
                properties.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ? 22 : 21;
                properties.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ? 0 : 6;
            }
            else
            {
                properties.ModePage = 22;
                properties.ModeGrid = 0;
            }
            properties.Footers = new int[] { 0, 2, 1 };
            // Besides choosing EntryStyle, this writes Opsi on the control itself, so calling
            // GetProperties changes state.
            if (WebsetControl.GetValset((GetAdapter()), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                properties.EntryStyle = 4;
            }
            else
            {
                this.Opsi = "D";
                properties.EntryStyle = 2;
            }
            return properties;
        }

        /// <summary>
        /// The code is shown as a link column and the amount as a decimal column of width 20.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetLinkBoundField("Kdper=Kode"));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));
            return columns;
        }

        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow listRowFilters = new HashTableofParameterRow();
            // The unit lookup may be empty, and both lookups refresh the list when they change.
            listRowFilters.Add(
                ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true, true).SetAllowRefresh(true).SetAllowEmpty(true));
            listRowFilters.Add(
                ParameterRowValid49.GetRowLookupDPA(page, this, false).SetAllowRefresh(true));
            return listRowFilters;
        }

        /// <summary>
        /// SetPageKey gets HttpContext.Current, not the page argument, so Kdtahap comes from the
        /// current request's session. The link index then picks Idxkode: 1 gives 1, 2 gives 3, 4
        /// gives 5, and any other index keeps the 5 set by SetPageKey.
        /// </summary>
        public void SetLinkKey(System.Web.HttpContext page, int i)
        {
            SetPageKey(System.Web.HttpContext.Current);   //HATI - HATI - pastikan HttpContext mengikuti
            switch (i)
            {
                case 1: this.Idxkode = 1; break;
                case 2: this.Idxkode = 3; break;
                case 3:
                    // For link 3, Idxkode and the object placed in the detail-3 session slot
                    // depend on whether this unit is the one PemdaControl.GetSKPKD returns: a
                    // matching unit gets 5 and a new DaskbControl, any other unit gets 2 and a new
                    // DaskrControl.
                    if (this.Unitkey == PemdaControl.GetSKPKD(this.GetAdapter()).Unitkey)
                    {
                        this.Idxkode = 5;
                        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskbControl();
                    }
                    else
                    {
                        this.Idxkode = 2;
                        page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL3] = new DaskrControl();
                    }
                    break;
                case 4: this.Idxkode = 5; break;
            }
        }

        public void SetFilterKey(BaseBO bo)
        {
            // A null parent leaves every field unchanged.
            if (bo != null)
            {
                this.Reff = 4;
                base.SetFilterKey(bo);
                // Idxdask, Unitkey and Tglvalid are copied by reflection, so the parent must
                // expose these public properties. Tglvalid must be a DateTime, because the value
                // is unboxed.
                Idxdask = (string)bo.GetType().GetProperty("Idxdask").GetValue(bo, null);
                Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
                Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
                try
                {
                    string Kode = (string)bo.GetType().GetProperty("Kode").GetValue(bo, null);
                    // A Kode of "61" gives Position 11 and any other value gives 12. If the parent
                    // has no Kode property, the error is caught and Position keeps its previous
                    // value.
                    this.Position = (Kode == "61" ? 11 : 12);
                }
                catch (System.Exception eX)
                {
                }
                Idxkode = 5;
            }
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow fields = new HashTableofParameterRow();
            // Nilai and Unitkey are added as text boxes under keys 1 and 2.
            fields.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0), 1);
            fields.Add(new ParameterRowTextBox(page, this, "Unitkey", true, 0), 2);
            return fields;
        }

        /// <summary>
        /// A new instance starts with Tgldask set to the current day. Tglvalid holds the default
        /// DateTime until SetFilterKey copies one from a parent.
        /// </summary>
        System.DateTime _Tgldask = DateTime.Today;
        System.DateTime _Tglvalid = new DateTime();
    }
}
