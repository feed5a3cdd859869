/*
 * Manages BKU records. The page request "id" chooses draft or journal mode, and that mode sets the
 * titles, the grid columns, the editable entries, and whether Update and Delete change the record
 * or only its valid date. Jenis picks a BkuskpdControl subclass. This control copies its key and
 * entry values onto that subclass by reflection, then hands Load, Insert, Update or Delete to it.
 * FilterClick fills an entry from the source document named by Nobukti. When the "validtgbku"
 * setting is "Y" and the user is not a superuser, the cash date from BkukControl or BkudControl
 * limits the BKU date.
 */
namespace Talteno.Valid49.BO
{
    using CoreNET.Common.Base;
    using CoreNET.Common.UI;
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.UI.WebControls;
    using Talteno.Valid49.Util;

    [Serializable]
    public class BkupengeluaranControl : BkuskpdControl, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        /// <summary>
        /// Backing store for the Afektasi and Dibayar properties, which GetColumns binds as decimal
        /// grid columns.
        /// </summary>
        private decimal _Afektasi;
        private decimal _Dibayar;
        private int _hal2;

        /// <summary>
        /// Subclasses such as BkupajakControl set XMLName again after this base constructor runs,
        /// so their own name wins.
        /// </summary>
        public BkupengeluaranControl() : base()
        {
            base.XMLName = "Bkusp2d";
        }

        /// <summary>
        /// True only for the three listed request ids. long.Parse throws when "id" is missing or
        /// not numeric, so every caller needs a numeric id in the request.
        /// </summary>
        public static bool ModeDraft(BaseDataControlUI dc)
        {
            HttpContext context = dc.GetAdapter();
            return ((((long.Parse(context.Request["id"]) == 40901L) || (long.Parse(context.Request["id"]) == 41901L)) || (long.Parse(context.Request["id"]) == 41902L)));
        }

        /// <summary>
        /// Final mode is the single id 50402. An id in neither list makes ModeDraft and ModeFinal
        /// both false, so callers that branch only on ModeDraft send it down the journal path.
        /// </summary>
        public static bool ModeFinal(BaseDataControlUI dc)
        {
            return (long.Parse(dc.GetAdapter().Request["id"]) == 50402L);
        }

        /// <summary>
        /// Index 0 matches the one field that GetFieldValidate returns, and every other index
        /// passes. A non-unique Nobkuskpd throws here, so the caller gets an exception instead of a
        /// false result.
        /// </summary>
        public override bool ValidateField(int i)
        {
            bool flag;
            if (i == 0)
            {
                flag = BaseDataControlUIUniqueFieldEntry.isUnikField(this, "Nobkuskpd", "Kode rekening harus unik!");
                if (!flag)
                {
                    throw new Exception("Nomor buku penerimaan dan penyetoran harus unik!");
                }
                return flag;
            }
            return true;
        }

        /// <summary>
        /// Field names checked by ValidateField, in index order.
        /// </summary>
        public override string[] GetFieldValidate()
        {
            string[] strArray = new string[1];
            strArray[0] = "Nobkuskpd";
            return strArray;
        }

        /// <summary>
        /// Flgtgl is 0 when the "filterbku" setting is "1" and 1 otherwise. Five request ids then
        /// choose a procedure and a Jur value before ExecSP runs. Every other id, draft ids
        /// included, runs "ViewBkupengeluaran".
        /// </summary>
        public IList View(string label)
        {
            IList list = null;
            if (WebsetControl.GetValset(base.GetAdapter(), "filterbku").Equals("1"))
            {
                Flgtgl = 0;
            }
            else
            {
                Flgtgl = 1;
            }
            // Jur is 1 for ids 50402 and 50407, 2 for 50702 and 50707, and 3 for 50806. For
            // example, id 50707 sets Jur to 2 and runs "Jurpengembalian".
            if (long.Parse(base.GetAdapter().Request["id"]) == 50402L)
            {
                Jur = 1;
                list = base.ExecSP("JurnalBkupengeluaran");
                return list;
            }
            if (long.Parse(base.GetAdapter().Request["id"]) == 50702L)
            {
                Jur = 2;
                list = base.ExecSP("JurnalBkupengeluaran");
                return list;
            }
            if (long.Parse(base.GetAdapter().Request["id"]) == 50407L)
            {
                Jur = 1;
                list = base.ExecSP("Jurpengembalian");
                return list;
            }
            if (long.Parse(base.GetAdapter().Request["id"]) == 50707L)
            {
                Jur = 2;
                list = base.ExecSP("Jurpengembalian");
                return list;
            }
            if (long.Parse(base.GetAdapter().Request["id"]) == 50806L)
            {
                Jur = 3;
                list = base.ExecSP("Jurpengembalian");
                return list;
            }
            return base.ExecSP("ViewBkupengeluaran");
        }

        /// <summary>
        /// UtilityUI.SetDate turns the "rangetgl" setting and the configured current year
        /// "cur_thang" into Tgl1 and Tgl2. Both settings go through int.Parse, so a non-numeric
        /// value throws here.
        /// </summary>
        public void SetDefaultKey()
        {
            DateTime time;
            DateTime time2;
            int i = int.Parse(WebsetControl.GetValset(base.GetAdapter(), "rangetgl"));
            int year = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
            UtilityUI.SetDate(year, i, out time, out time2);
            Tgl1 = time;
            Tgl2 = time2;
        }

        /// <summary>
        /// Loads with the "PK" statement label.
        /// </summary>
        public BaseBO Load()
        {
            return this.Load("PK");
        }

        /// <summary>
        /// Builds the subclass that matches Jenis and returns that subclass's Load result, not this
        /// instance. Under the "validtgbku" rule, SP2D and STS entries also read Tglkas. An SP2D
        /// reads it from BkukControl, keyed by Unitkey and Nosp2d = Nobukti. An STS reads it from
        /// BkudControl, keyed by Unitkey and Nosts = Nobukti. The date is stored on this control
        /// and on the subclass.
        /// </summary>
        public BaseBO Load(string label)
        {
            BkuskpdControl cBkuskpd = null;
            if (Jenis.Equals("SP2D"))
            {
                cBkuskpd = new Bkusp2dControl();
                if (WebsetControl.GetValset(base.GetAdapter(), "validtgbku").Equals("Y") && !base.AllowSuperUser)
                {
                    BkukControl control2 = new BkukControl();
                    control2.Unitkey = Unitkey;
                    control2.Nosp2d = Nobukti;
                    control2.Parameter = new BaseParameter();
                    control2.Load("PK");
                    Tglkas = control2.Tglkas;
                    // The property is looked up on the runtime type, so the subclass must expose a
                    // public, writable Tglkas.
                    cBkuskpd.GetType().GetProperty("Tglkas").SetValue(cBkuskpd, Tglkas, null);
                }
            }
            else if (Jenis.Equals("BPK"))
            {
                cBkuskpd = new BkubpkControl();
            }
            else if (Jenis.Equals("Panjar"))
            {
                cBkuskpd = new BkupanjarControl();
            }
            else if (Jenis.Equals("Pajak"))
            {
                cBkuskpd = new BkupajakControl();
            }
            else if (Jenis.Equals("Bank"))
            {
                cBkuskpd = new BkubankControl();
            }
            else if (Jenis.Equals("TBP") || Jenis.Equals("UP"))
            {
                cBkuskpd = new BkutbpControl();
            }
            else if (Jenis.Equals("STS"))
            {
                cBkuskpd = new BkustsControl();
                if (WebsetControl.GetValset(base.GetAdapter(), "validtgbku").Equals("Y") && !base.AllowSuperUser)
                {
                    BkudControl control3 = new BkudControl();
                    control3.Unitkey = Unitkey;
                    control3.Nosts = Nobukti;
                    control3.Parameter = new BaseParameter();
                    control3.Load("PK");
                    Tglkas = control3.Tglkas;
                    cBkuskpd.GetType().GetProperty("Tglkas").SetValue(cBkuskpd, Tglkas, null);
                }
            }
            // Unitkey and Nobkuskpd are the PrimaryKeys declared in GetProperties, so they must be
            // on the subclass before it loads.
            cBkuskpd.GetType().GetProperty("Unitkey").SetValue(cBkuskpd, Unitkey, null);
            cBkuskpd.GetType().GetProperty("Nobkuskpd").SetValue(cBkuskpd, Nobkuskpd, null);
            return cBkuskpd.Load(label);
        }

        /// <summary>
        /// Uses the same Jenis-to-class mapping as Load, but for writes. Besides the key, it copies
        /// Idxttd, Keybend, Nobukti, Tglbkuskpd, Uraian and Tglvalid, so the subclass writes this
        /// entry's current values. Callers pass the Jenis property as the parameter.
        /// </summary>
        private BkuskpdControl GetDataControl(string Jenis)
        {
            BkuskpdControl control = null;
            if (Jenis.Equals("SP2D"))
            {
                control = new Bkusp2dControl();
            }
            else if (Jenis.Equals("BPK"))
            {
                control = new BkubpkControl();
            }
            else if (Jenis.Equals("Panjar"))
            {
                control = new BkupanjarControl();
            }
            else if (Jenis.Equals("Pajak"))
            {
                control = new BkupajakControl();
            }
            else if (Jenis.Equals("Bank"))
            {
                control = new BkubankControl();
            }
            else if (Jenis.Equals("TBP") || Jenis.Equals("UP"))
            {
                control = new BkutbpControl();
            }
            else if (Jenis.Equals("STS"))
            {
                control = new BkustsControl();
            }
            control.GetType().GetProperty("Unitkey").SetValue(control, Unitkey, null);
            control.GetType().GetProperty("Nobkuskpd").SetValue(control, Nobkuskpd, null);
            control.GetType().GetProperty("Idxttd").SetValue(control, Idxttd, null);
            control.GetType().GetProperty("Keybend").SetValue(control, Keybend, null);
            control.GetType().GetProperty("Nobukti").SetValue(control, Nobukti, null);
            control.GetType().GetProperty("Tglbkuskpd").SetValue(control, Tglbkuskpd, null);
            control.GetType().GetProperty("Uraian").SetValue(control, Uraian, null);
            control.GetType().GetProperty("Tglvalid").SetValue(control, Tglvalid, null);
            return control;
        }

        /// <summary>
        /// The BKU date may not be earlier than Tglbukti. For example, Tglbukti 5 March with
        /// Tglbkuskpd 4 March throws. Under "validtgbku" for non-superusers, an SP2D also needs a
        /// loaded Tglkas, and neither an SP2D nor an STS may be dated before Tglkas.
        /// </summary>
        public void Insert(string label)
        {
            BkuskpdControl control = this.GetDataControl(Jenis);
            if (Tglbkuskpd < Tglbukti)
            {
                throw new Exception("Tanggal BKU tidak boleh mendahului tanggal bukti!");
            }
            if (WebsetControl.GetValset(base.GetAdapter(), "validtgbku").Equals("Y") && !base.AllowSuperUser)
            {
                // If Tglkas still holds the default DateTime, no cash date was loaded for this
                // SP2D, so it cannot be posted.
                if ((Tglkas == new DateTime()) && (Jenis == "SP2D"))
                {
                    throw new Exception("SP2D ini tidak bisa di BKU kan, karena belum cair");
                }
                if (Jenis == "SP2D")
                {
                    if (Tglbkuskpd < Tglkas)
                    {
                        throw new Exception("Tanggal BKU tidak boleh mendahului tanggal BKU BUD!");
                    }
                }
                else if ((Jenis == "STS") && (Tglbkuskpd < Tglkas))
                {
                    throw new Exception("Tanggal BKU tidak boleh mendahului tanggal BKU BUD!");
                }
            }
            // With automatic numbering on, GetNoUrut fills the number from the "Last" view.
            // Nobkuskpd is then copied to the subclass again, because GetDataControl copied it
            // before numbering.
            if (WebsetControl.GetValset(base.GetAdapter(), "nobku").Equals("Y"))
            {
                BkupengeluaranControl cControl = (BkupengeluaranControl) base.Clone();
                cControl.Hal = 0;
                IList list = base.View("Last");
                BaseDataControlUIEntry.GetNoUrut(this, list, "Nobku", 5, "Nourut");
                control.GetType().GetProperty("Nobkuskpd").SetValue(control, Nobkuskpd, null);
            }
            // Reflection runs the subclass's own Insert(string). That method hides the base one
            // rather than overriding it, so a call through the BkuskpdControl variable would not
            // reach it.
            control.GetType().GetMethod("Insert", new Type[] { typeof(string) }).Invoke(control, new object[] { label });
        }

        /// <summary>
        /// In draft mode the update runs with the caller's label, after the bukti-date check. In
        /// any other mode only the journal date is written. The label is "Tglvalidjur" for id 50702
        /// when Idxkode is 4 and Unitkey, trimmed, equals the configured "cur_skpkd"; otherwise it
        /// is "Tglvalid".
        /// </summary>
        public int Update(string label)
        {
            BkuskpdControl control = this.GetDataControl(Jenis);
            string str = "";
            if (ModeDraft(this))
            {
                if (Tglbkuskpd < Tglbukti)
                {
                    throw new Exception("Tanggal BKU tidak boleh mendahului tanggal bukti!");
                }
                str = label;
            }
            else
            {
                // Both dates were copied from this control by GetDataControl. For example,
                // Tglbkuskpd 10 May with Tglvalid 9 May throws, while Tglvalid 10 May passes.
                if (control.Tglvalid < control.Tglbkuskpd)
                {
                    throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal BKU!");
                }
                control.GetType().GetProperty("Tglvalid").SetValue(control, Tglvalid, null);
                if (((long.Parse(base.GetAdapter().Request["id"]) == 50702L) && (Idxkode == 4)) && (Unitkey.Trim() == PemdaControl.GetConfigVal("cur_skpkd")))
                {
                    str = "Tglvalidjur";
                }
                else
                {
                    str = "Tglvalid";
                }
            }
            // Reflection reaches the subclass's hiding Update(string). The boxed result is unboxed
            // to int.
            return (int) control.GetType().GetMethod("Update", new Type[] { typeof(string) }).Invoke(control, new object[] { str });
        }

        /// <summary>
        /// In draft mode the record is deleted only while Tglvalid is still the default DateTime;
        /// otherwise it throws. In any other mode nothing is deleted. The subclass's Update runs
        /// with "Draftjur" or "Draft", chosen by the same id, Idxkode and "cur_skpkd" rule as in
        /// Update.
        /// </summary>
        public int Delete(string label)
        {
            BkuskpdControl control = this.GetDataControl(Jenis);
            string str = "";
            if (ModeDraft(this))
            {
                str = label;
                if (Tglvalid == new DateTime())
                {
                    return (int) control.GetType().GetMethod("Delete", new Type[] { typeof(string) }).Invoke(control, new object[] { label });
                }
                throw new Exception("Data BKU ini sudah dijurnal! Batalkan jurnal terlebih dahulu sebelum menghapus data ini!");
            }
            control.GetType().GetProperty("Tglvalid").SetValue(control, Tglvalid, null);
            if (((long.Parse(base.GetAdapter().Request["id"]) == 50702L) && (Idxkode == 4)) && (Unitkey.Trim() == PemdaControl.GetConfigVal("cur_skpkd")))
            {
                str = "Draftjur";
            }
            else
            {
                str = "Draft";
            }
            return (int) control.GetType().GetMethod("Update", new Type[] { typeof(string) }).Invoke(control, new object[] { str });
        }

        /// <summary>
        /// The object must expose a public string Unitkey, which is copied onto this control after
        /// the base filter keys.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = (string) bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
        }

        /// <summary>
        /// Both Bend and Jns_bend take the "bend" request value. Any failure while loading the
        /// treasurer, including the empty-code exception, is passed on to the caller.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Bend = page.Request["bend"];
            Jns_bend = page.Request["bend"];
            try
            {
                // The treasurer lookup runs only while Kode is empty or null, so a Kode that is
                // already set is kept.
                if ((Kode == "") || (Kode == null))
                {
                    this._cBend.Keybend = Keybend;
                    this._cBend.Load("PK");
                    Kode = this._cBend.Jab_bend;
                    if (Kode == "")
                    {
                        throw new Exception("Edit kode di bendahara!");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prepares a new entry. GetNoUrut numbers it from the "Last" view, Bend comes from the
        /// request's "bend" value, and Jenis defaults to SP2D, which the Jenis entry row then
        /// shows.
        /// </summary>
        public void SetPrimaryKey()
        {
            BkupengeluaranControl cControl = (BkupengeluaranControl) base.Clone();
            cControl.Hal = 0;
            IList list = base.View("Last");
            BaseDataControlUIEntry.GetNoUrut(this, list, "Nobku", 5, "Nourut");
            Bend = base.GetAdapter().Request["bend"];
            Jenis = "SP2D";
        }

        /// <summary>
        /// Branches on the clicked ImageButton's CommandArgument, tested with Contains in the order
        /// Nobukti, Unitkey, Keybend. An argument containing more than one of these names takes the
        /// first matching branch.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton) sender).CommandArgument.Contains("Nobukti"))
            {
                int num2;
                string str = "";
                IDataControl control = null;
                // str names the source property that later becomes Uraian. The property set below
                // is the source document's own number field, filled from Nobukti.
                if (Jenis == "SP2D")
                {
                    str = "Keperluan";
                    control = new Sp2dControl();
                    control.GetType().GetProperty("Nosp2d").SetValue(control, Nobukti, null);
                }
                else if (Jenis.Equals("BPK"))
                {
                    str = "Uraibpk";
                    control = new BpkControl();
                    control.GetType().GetProperty("Nobpk").SetValue(control, Nobukti, null);
                }
                else if (Jenis.Equals("Panjar"))
                {
                    str = "Uraian";
                    control = new PanjarControl();
                    control.GetType().GetProperty("Nopanjar").SetValue(control, Nobukti, null);
                }
                else if (Jenis.Equals("Pajak"))
                {
                    str = "Uraian";
                    control = new BkpajakControl();
                    control.GetType().GetProperty("Nobkpajak").SetValue(control, Nobukti, null);
                }
                else if (Jenis.Equals("Bank"))
                {
                    str = "Uraian";
                    control = new BkbankControl();
                    control.GetType().GetProperty("Nobuku").SetValue(control, Nobukti, null);
                }
                else if ((Jenis == "TBP") || (Jenis == "UP"))
                {
                    str = "Uraitbp";
                    control = new TbpControl();
                    control.GetType().GetProperty("Notbp").SetValue(control, Nobukti, null);
                }
                else if (Jenis == "STS")
                {
                    str = "Uraian";
                    control = new StsControl();
                    control.GetType().GetProperty("Nosts").SetValue(control, Nobukti, null);
                }
                control.GetType().GetProperty("Unitkey").SetValue(control, Unitkey, null);
                // BPK sources load with the "PK2" statement label, and every other kind uses "PK".
                if (Jenis.Equals("BPK"))
                {
                    control = (IDataControl) control.Load("PK2");
                }
                else
                {
                    control = (IDataControl) control.Load("PK");
                }
                // Fields in this list are skipped during the copy. The entry keeps its own
                // Tglvalid, and for UP its own Keybend as well.
                string[] strArray = new string[] { "Tglvalid" };
                if (Jenis == "UP")
                {
                    string[] textArray2 = new string[2];
                    textArray2[0] = "Tglvalid";
                    textArray2[1] = "Keybend";
                    strArray = textArray2;
                }
                // Copies every other field of the source onto this control by name. A field this
                // class has no matching property for fails inside the try and is skipped.
                string[] fields = control.GetFields();
                for (num2 = 0; num2 < fields.Length; num2++)
                {
                    if (Array.IndexOf<string>(strArray, fields[num2]) == -1)
                    {
                        object obj3 = control.GetType().GetProperty(fields[num2]).GetValue(control, null);
                        try
                        {
                            base.GetType().GetProperty(fields[num2]).SetValue(this, obj3, null);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // The source's description property overwrites Uraian. If that fails, Uraian keeps
                // whatever the field copy left.
                try
                {
                    object obj2 = control.GetType().GetProperty(str).GetValue(control, null);
                    base.GetType().GetProperty("Uraian").SetValue(this, obj2, null);
                }
                catch (Exception)
                {
                }
                // For SP2D and STS under the date rule, both Tglkas and the BKU date come from the
                // cash record. The BKU date therefore starts at the earliest value Insert accepts.
                if (WebsetControl.GetValset(base.GetAdapter(), "validtgbku").Equals("Y") && !base.AllowSuperUser)
                {
                    if (Jenis == "SP2D")
                    {
                        BkukControl control2 = new BkukControl();
                        control2.Unitkey = Unitkey;
                        control2.Nosp2d = Nobukti;
                        control2.Parameter = new BaseParameter();
                        control2.Load("PK");
                        Tglkas = control2.Tglkas;
                        Tglbkuskpd = control2.Tglkas;
                    }
                    else if (Jenis == "STS")
                    {
                        BkudControl control3 = new BkudControl();
                        control3.Unitkey = Unitkey;
                        control3.Nosts = Nobukti;
                        control3.Parameter = new BaseParameter();
                        control3.Load("PK");
                        Tglkas = control3.Tglkas;
                        Tglbkuskpd = control3.Tglkas;
                    }
                }
                // Refreshes Bend and Jns_bend from the request, and fills Kode from the treasurer
                // if the copy left it empty.
                this.SetPageKey(base.GetAdapter());
            }
            else if (((ImageButton) sender).CommandArgument.Contains("Unitkey"))
            {
                // A new unit clears the chosen treasurer's key, Nip and Nama.
                Keybend = "";
                Nip = "";
                Nama = "";
            }
            else if (((ImageButton) sender).CommandArgument.Contains("Keybend"))
            {
                // Same lookup as in SetPageKey, but it always runs, so a Kode that is already set
                // gets replaced.
                this._cBend.Keybend = Keybend;
                this._cBend.Load("PK");
                Kode = this._cBend.Jab_bend;
                if (Kode == "")
                {
                    throw new Exception("Edit kode di bendahara!");
                }
            }
        }

        /// <summary>
        /// The Tglvalid column is added only in final mode. Other ids show seven columns and final
        /// mode shows eight.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetLinkBoundField("Nobku=No.BKU", typeof(string), 0x10));
            fields.Add(Fields.GetTextBoundField("Tglbkuskpd=Tanggal BKU", typeof(DateTime), 8, HorizontalAlign.Center));
            fields.Add(Fields.GetTextBoundField("Jenis=Jenis Bukti", typeof(string), 7));
            fields.Add(Fields.GetTextBoundField("Nobukti=No BUKTI", typeof(string), 0x10));
            if (ModeFinal(this))
            {
                fields.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 8, HorizontalAlign.Center));
            }
            fields.Add(Fields.GetTextBoundField("Afektasi", typeof(decimal), 15));
            fields.Add(Fields.GetTextBoundField("Potongan=Potongan/Pajak", typeof(decimal), 15));
            fields.Add(Fields.GetTextBoundField("Dibayar", typeof(decimal), 15));
            return fields;
        }

        /// <summary>
        /// Filter rows are the unit, the treasurer (refreshable, with an extra argument of 1), and
        /// the Tgl1 and Tgl2 date range that SetDefaultKey fills.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            long.Parse(base.GetAdapter().Request["id"]);
            HashTableofParameterRow filters = new HashTableofParameterRow();
            filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            filters.Add(ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true), 1);
            filters.Add(new CoreNET.Common.UI.ParameterRowDate("Tgl1=Dari Tanggal", this).SetAllowRefresh(false));
            filters.Add(new CoreNET.Common.UI.ParameterRowDate("Tgl2=Sampai Tanggal", this).SetAllowRefresh(false));
            return filters;
        }

        /// <summary>
        /// flag is true for an id starting with 41901 or 40901 when CommonMethods.IsSah(Tglvalid)
        /// is false, and true for a superuser whatever the id. flag goes to the date and Uraian
        /// rows, and !flag goes to the bukti lookup. The Tanggal Valid row appears only when flag
        /// is false. Id 41902 starts with neither prefix, so only a superuser gets flag true there.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            bool flag = (((page.Request["id"].StartsWith("41901") || page.Request["id"].StartsWith("40901")) && !CommonMethods.IsSah(Tglvalid)) || base.AllowSuperUser);
            // When the "nobku" setting is "Y", the No. BKU box is disabled, since Insert and
            // SetPrimaryKey fill the number.
            bool flag2 = WebsetControl.GetValset(base.GetAdapter(), "nobku").Equals("Y");
            entries.Add(new CoreNET.Common.UI.ParameterRowTextBox(page, this, "Nobku=No. BKU", false, 50).SetEnable(!flag2).SetLength(50));
            entries.Add(new CoreNET.Common.UI.ParameterRowDate("Tglbkuskpd=Tanggal BKU", this, flag));
            IList list = new ArrayList();
            list.Add(new BaseParameter("SP2D", "SP2D"));
            list.Add(new BaseParameter("BPK", "BPK"));
            list.Add(new BaseParameter("Panjar", "Panjar"));
            list.Add(new BaseParameter("Pajak", "Pajak"));
            list.Add(new BaseParameter("Bank", "Bank"));
            // For the last two kinds the display text differs from the stored value. "UP" and
            // "STS" are the Jenis values that the branches elsewhere test.
            list.Add(new BaseParameter("Pelimpahan Uang", "UP"));
            list.Add(new BaseParameter("Pengembalian", "STS"));
            // Jenis is editable only when Mode is 1, and the row starts at the current Jenis.
            entries.Add(new CoreNET.Common.UI.ParameterRow("Jenis=Jenis Bukti", 12, list, "Value=Field", 0).SetAllowRefresh(true).SetEditable(base.Mode == 1).SetValue(Jenis));
            // A "tglsp2d" setting of "T" picks the first bukti lookup. Any other value picks the
            // noval lookup.
            if (WebsetControl.GetValset(base.GetAdapter(), "tglsp2d").Equals("T"))
            {
                entries.Add(ParameterRowValid49.GetRowLookupBuktiBkubend(page, this, !flag).SetAllowRefresh(true));
            }
            else
            {
                entries.Add(ParameterRowValid49.GetRowLookupBuktiBkubendnoval(page, this, !flag).SetAllowRefresh(true));
            }
            entries.Add(new CoreNET.Common.UI.ParameterRowMemo(page, this, "Uraian", flag, 0).SetAllowEmpty(true));
            if (!flag)
            {
                entries.Add(new CoreNET.Common.UI.ParameterRowDate("Tglvalid=Tanggal Valid", this));
            }
            return entries;
        }

        /// <summary>
        /// Titles and ModePage follow draft or journal mode. ModePage is set again further down
        /// with the same choice. The primary keys, Unitkey and Nobkuskpd, are the two values Load
        /// copies to the subclass.
        /// </summary>
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            CoreNET.Common.UI.ViewListProperties properties = (CoreNET.Common.UI.ViewListProperties) base.GetProperties();
            if (ModeDraft(this))
            {
                properties.TitlePage = "BKU Bendahara - Pengeluaran";
                properties.TitleList = "BKU Bendahara - Pengeluaran";
                properties.ModePage = 0x17;
            }
            else
            {
                properties.TitlePage = "Jurnal Pengeluaran";
                properties.TitleList = "Jurnal Pengeluaran";
                properties.ModePage = 0x1a;
            }
            properties.DefaultTabListDetil = 1;
            properties.TitleFilter = "Unit Organisasi";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            string[] strArray = new string[7];
            strArray[0] = "No. BKU";
            strArray[1] = "Tanggal BKU";
            strArray[2] = "Jenis Bukti";
            strArray[3] = "No. Bukti";
            strArray[4] = "Tgl.Bukti";
            strArray[5] = "Tgl.Valid";
            strArray[6] = "Uraian";
            properties.FindFields = strArray;
            string[] textArray2 = new string[2];
            textArray2[0] = "Unitkey";
            textArray2[1] = "Nobkuskpd";
            properties.PrimaryKeys = textArray2;
            string[] textArray3 = new string[7];
            textArray3[0] = "Unitkey";
            textArray3[1] = "Keybend";
            textArray3[2] = "Kode";
            textArray3[3] = "Tgl1";
            textArray3[4] = "Tgl2";
            textArray3[5] = "Hal";
            textArray3[6] = "Kdkegunit";
            properties.ReadOnlyFields = textArray3;
            properties.WidthForm = "80%";
            properties.ModeGrid = 6;
            properties.ModePage = ModeDraft(this) ? 0x17 : 0x1a;
            string[] strArray3 = new string[1];
            strArray3[0] = "Pengeluaran";
            properties.TitleLinks = strArray3;
            // Comes from the "superuser" setting and is mirrored onto this control so both report
            // the same value.
            properties.ForceOtentikasi = WebsetControl.GetValset(base.GetAdapter(), "superuser").Equals("Y");
            base.ForceOtentikasi = properties.ForceOtentikasi;
            return properties;
        }

        public decimal Afektasi
        {
            get
            {
                return this._Afektasi;
            }
            set
            {
                this._Afektasi = value;
            }
        }

        public decimal Dibayar
        {
            get
            {
                return this._Dibayar;
            }
            set
            {
                this._Dibayar = value;
            }
        }

        public int hal2
        {
            get
            {
                return this._hal2;
            }
            set
            {
                this._hal2 = value;
            }
        }
    }
}
