/*
 * Drives the receipt-and-deposit cash book screens, where the numeric request parameter "id" picks
 * draft entry (40204) or one of two journal pages (50401, 50701), and that choice steers the
 * listing, columns, titles, editability and what Delete does. Jenis names the proof type (STS, TBP
 * or SP2D), and Load, Insert, Update and Delete build the matching Bkusts, Bkutbp or Bkusp2d
 * control, copy the key and data properties onto it by reflection and let it do the database work.
 * FilterClick fills the form from the chosen proof document and, when the "validtgbku" setting is
 * on, from its cash record, whose Tglkas Insert later checks the BKU date against. Web settings
 * read through WebsetControl ("filterbku", "nobku", "validtgbku", "tglsp2d", "superuser") switch
 * individual behaviours on or off.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CoreNET.Common.Base;
using CoreNET.Common;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using CoreNET.Common.DataAccess;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkupenerimaanControl : BkuskpdControl, IDataControlUIUniqueFieldEntry, IDataControlUIEntry, IDataControlUI, IDataControl
    {
        public BkupenerimaanControl()
        {
            XMLName = "Bkupenerimaan";
        }

        /// <summary>
        /// True only on the draft entry page, id 40204; long.Parse throws when the request has no
        /// id or a non-numeric one, so every mode check needs that parameter.
        /// </summary>
        private Boolean ModeDraft()
        {
            return (long.Parse(GetAdapter().Request["id"]) == 40204);
        }

        /// <summary>
        /// True on either journal page; a page whose id is neither draft nor final gets no Tanggal
        /// Valid column, yet takes the non-draft paths in GetProperties, Update, Delete and
        /// GetEntries.
        /// </summary>
        private Boolean ModeFinal()
        {
            return (long.Parse(GetAdapter().Request["id"]) == 50401) || (long.Parse(GetAdapter().Request["id"]) == 50701);
        }


        #region IDataControl Members
        /// <summary>
        /// Flgtgl comes from the "filterbku" setting ("1" gives 0, anything else 1); page 50401
        /// then forces Flgtgl to 0 and sets Jur 1, page 50701 keeps the setting and sets Jur 2, and
        /// both run JurnalBkupenerimaan while every other page runs ViewBkupenerimaan.
        /// </summary>
        public IList View(string label)
        {
            IList cc = null;
            if (WebsetControl.GetValset(GetAdapter(), "filterbku").Equals("1"))
            {
                Flgtgl = 0;
            }
            else 
            {
                Flgtgl = 1;
            }

            // Example: on id 50401 with filterbku "0", Flgtgl is first set to 1 above and then
            // overwritten to 0 here.
            if (long.Parse(GetAdapter().Request["id"]) == 50401)
            {
                Flgtgl = 0;
                Jur = 1;
                cc = ExecSP("JurnalBkupenerimaan");
            }
            else if (long.Parse(GetAdapter().Request["id"]) == 50701)
            {
                Jur = 2;
                cc = ExecSP("JurnalBkupenerimaan");
            }
            else
            {
                cc = ExecSP("ViewBkupenerimaan");
            }
            return cc;
        }

        /// <summary>
        /// Sets the default Tgl1 to Tgl2 filter range from the "rangetgl" setting and the
        /// "cur_thang" config value; both must parse as integers, and UtilityUI.SetDate computes
        /// the actual dates.
        /// </summary>
        public void SetDefaultKey()
        {
            int rangetgl = int.Parse(WebsetControl.GetValset(GetAdapter(), "rangetgl"));
            DateTime tgl1, tgl2;
            int cur_thang = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
            UtilityUI.SetDate(cur_thang, rangetgl, out tgl1, out tgl2);
            Tgl1 = tgl1;
            Tgl2 = tgl2;
        }

        /// <summary>
        /// Delegates to the control for the proof type in Jenis, giving it only the primary key
        /// (Unitkey, Nobkuskpd), and returns whatever that control loads.
        /// </summary>
        public BaseBO Load(string label)
        {
            BkuskpdControl cc = null;
            if (Jenis.Equals("STS"))                {
                cc = new BkustsControl();
            }
            else if (Jenis.Equals("TBP"))                {
                cc = new BkutbpControl();
            }
            else if (Jenis.Equals("SP2D"))                {
                cc = new Bkusp2dControl();
            }

            cc.GetType().GetProperty("Unitkey").SetValue(cc, Unitkey, null);
            cc.GetType().GetProperty("Nobkuskpd").SetValue(cc, Nobkuskpd, null);
            return cc.Load(label);
        }


        /// <summary>
        /// Index 0 is Nobkuskpd, the only field GetFieldValidate returns; it must be unique in
        /// Bkupenerimaan, and any other index passes.
        /// </summary>
        public override Boolean ValidateField(int i)
        {
            switch (i)
            {
                case 0:
                    {
                        return BaseDataControlUIUniqueFieldEntry.isUnikField(this, "Bkupenerimaan", "Nobkuskpd",
                            "Nomor buku penerimaan dan penyetoran harus unik!");
                    }
            }
            return true;
        }
        public override String[] GetFieldValidate()
        {
            return new String[] { "Nobkuskpd" };
        }

        /// <summary>
        /// Copies the entry onto the proof-type control and runs every check before calling its
        /// Insert, so a failed check throws and nothing is written.
        /// </summary>
        public void Insert(string label)
        {
            IDataControl cc = null;
            if (Jenis.Equals("STS"))
            {
                cc = new BkustsControl();
            }
            else if (Jenis.Equals("TBP"))
            {
                cc = new BkutbpControl();
            }
            else if (Jenis.Equals("SP2D"))
            {
                cc = new Bkusp2dControl();
            }

            cc.GetType().GetProperty("Unitkey").SetValue(cc, Unitkey, null);
            cc.GetType().GetProperty("Nobkuskpd").SetValue(cc, Nobkuskpd, null); 
            cc.GetType().GetProperty("Idxttd").SetValue(cc, Idxttd, null);
            cc.GetType().GetProperty("Keybend").SetValue(cc, Keybend, null);
            cc.GetType().GetProperty("Nobukti").SetValue(cc, Nobukti, null);
            cc.GetType().GetProperty("Tglbkuskpd").SetValue(cc, Tglbkuskpd, null);
            cc.GetType().GetProperty("Uraian").SetValue(cc, Uraian, null);
            // A BKU date earlier than the proof date is rejected; equal dates pass.
            if (Tglbkuskpd < Tglbukti)
            {
                throw new Exception("Tanggal BKU tidak boleh mendahului tanggal bukti!");
            }
            // These checks apply only when "validtgbku" is "Y" and the user is not a super user;
            // Tglkas was filled by FilterClick from the proof's cash record.
            if (WebsetControl.GetValset(GetAdapter(), "validtgbku").Equals("Y") && !AllowSuperUser)
            {
                // An STS whose Tglkas is still the default DateTime is refused outright; for SP2D
                // and STS the BKU date may equal Tglkas but a BKU date one day earlier throws,
                // while an SP2D with unset Tglkas passes because no date precedes the default. TBP
                // has no cash-date check.
                if (Tglkas == new DateTime() && Jenis=="STS")
                {
                    throw new Exception("STS ini tidak bisa di BKU kan, karena belum cair");
                }
                if (Jenis == "SP2D")
                {
                    if (Tglbkuskpd < Tglkas)
                    {
                        throw new Exception("Tanggal BKU tidak boleh mendahului tanggal BKU BUD!");
                    }
                }
                else if (Jenis == "STS")
                {
                    if (Tglbkuskpd < Tglkas)
                    {
                        throw new Exception("Tanggal BKU tidak boleh mendahului tanggal BKU BUD!");
                    }
                }

            }
            // With automatic numbering the number is recomputed from the "Last" view at save time,
            // after the earlier copy, so Nobkuskpd is copied to the child again and any number
            // GetNoUrut assigns reaches the Insert.
            if (WebsetControl.GetValset(GetAdapter(), "nobku").Equals("Y"))
            {
                BkupenerimaanControl cBku = (BkupenerimaanControl)Clone();
                cBku.Hal = 0;
                IList lastList = base.View("Last");
                BaseDataControlUIEntry.GetNoUrut(this, lastList, "Nobku", 5, "Nourut");
                cc.GetType().GetProperty("Nobkuskpd").SetValue(cc, Nobkuskpd, null);
            }
            cc.Insert(label);
        }

        /// <summary>
        /// On the draft page it re-checks the BKU date against the proof date and passes the
        /// caller's label; on other pages it saves with the "Tglvalid" statement label.
        /// </summary>
        public int Update(string label)
        {
            BkuskpdControl cc = null;
            if (Jenis.Equals("STS"))
            {
                cc = new BkustsControl();
            }
            else if (Jenis.Equals("TBP"))
            {
                cc = new BkutbpControl();
            }
            else if (Jenis.Equals("SP2D"))
            {
                cc = new Bkusp2dControl();
            }

            cc.GetType().GetProperty("Unitkey").SetValue(cc, Unitkey, null);
            cc.GetType().GetProperty("Nobkuskpd").SetValue(cc, Nobkuskpd, null);
            cc.GetType().GetProperty("Idxttd").SetValue(cc, Idxttd, null);
            cc.GetType().GetProperty("Keybend").SetValue(cc, Keybend, null);
            cc.GetType().GetProperty("Nobukti").SetValue(cc, Nobukti, null);
            cc.GetType().GetProperty("Tglbkuskpd").SetValue(cc, Tglbkuskpd, null);
            cc.GetType().GetProperty("Uraian").SetValue(cc, Uraian, null);
            cc.GetType().GetProperty("Tglvalid").SetValue(cc, Tglvalid, null);

            string mode = "";
            if (ModeDraft())
            {
                if (Tglbkuskpd < Tglbukti)
                {
                    throw new Exception("Tanggal BKU tidak boleh mendahului tanggal bukti!");
                }
                mode = label;
            }
            else
            {
                // Rejects a validation date earlier than the BKU date; an unset Tglvalid (default
                // DateTime) precedes any real BKU date, so it throws here too.
                if (cc.Tglvalid < cc.Tglbkuskpd)
                {
                    throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal BKU!");
                }
                cc.GetType().GetProperty("Tglvalid").SetValue(cc, Tglvalid, null);
                mode = "Tglvalid";
            }
            // Update(string) is looked up on the runtime type, so the call resolves against the
            // concrete class (for example the new Update in BkustsControl) rather than binding
            // statically through the BkuskpdControl variable.
            return (int)cc.GetType().GetMethod("Update", new Type[] { typeof(String) }).Invoke(cc, new object[] { mode });
        }

        /// <summary>
        /// On the draft page a row is deleted only while Tglvalid is unset; on other pages the row
        /// is kept and the child's Update runs with the "Draft" statement label and the current
        /// Tglvalid instead.
        /// </summary>
        public int Delete(string label)
        {
            IDataControl cc = null;
            if (Jenis.Equals("STS"))
            {
                cc = new BkustsControl();
            }
            else if (Jenis.Equals("TBP"))
            {
                cc = new BkutbpControl();
            }
            else if (Jenis.Equals("SP2D"))
            {
                cc = new Bkusp2dControl();
            }

            cc.GetType().GetProperty("Unitkey").SetValue(cc, Unitkey, null);
            cc.GetType().GetProperty("Nobkuskpd").SetValue(cc, Nobkuskpd, null);
            string mode = "";
            if (ModeDraft())
            {
                mode = label;
                if (Tglvalid == new DateTime())
                {
                    return cc.Delete(mode);
                }
                else
                {
                    throw new Exception("Tanggal Valid sudah dibuat! Batalkan Tanggal Valid terlebih dahulu sebelum dihapus!");
                }
            }
            else
            {
                cc.GetType().GetProperty("Tglvalid").SetValue(cc, Tglvalid, null);
                mode = "Draft";
                return cc.Update(mode);
            }
        }

        #endregion
        #region IDataControlUIEntry Members

        /// <summary>
        /// Draft lists show five columns; the Tanggal Valid column is added only on the two journal
        /// pages, giving six.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection ll = new DataControlFieldCollection();
            ll.Add(Fields.GetLinkBoundField("Nobku=No BKU", typeof(string), 20));
            ll.Add(Fields.GetTextBoundField("Tglbkuskpd=Tgl.BKU", typeof(DateTime), 10, HorizontalAlign.Center));
            ll.Add(Fields.GetTextBoundField("Jenis=Jenis Bukti", typeof(string), 10));
            ll.Add(Fields.GetTextBoundField("Nobukti=No.Bukti", typeof(string), 20));
            if (ModeFinal())
            {
                ll.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 10, HorizontalAlign.Center));
            }
            ll.Add(Fields.GetTextBoundField("Penerimaan", typeof(decimal), 15));

            return ll;
        }

        /// <summary>
        /// Draft and journal pages differ only in titles and ModePage; the "superuser" setting
        /// forces authentication on both the returned properties and this object.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties rv = (ViewListProperties)base.GetProperties();

            if (ModeDraft())
            {
                rv.TitlePage = "Buku Penerimaan dan Penyetoran";
                rv.TitleList = "Buku Penerimaan dan Penyetoran";
                rv.TitleLinks = new string[] { "Penerimaan" };
            }
            else
            {
                rv.TitlePage = "Jurnal Penerimaan dan Penyetoran";
                rv.TitleList = "Jurnal Penerimaan dan Penyetoran";
                rv.TitleLinks = new string[] { "Penerimaan" };
            }

            rv.TitleFilter = "Unit Organisasi";

            rv.StatementLabelForDeleteList = "";
            rv.StatementLabelForLoadList = "PK";
            rv.StatementLabelForSaveList = "";
            rv.StatementLabelForViewList = "All";

            // Records are keyed by unit and BKU number, the same two values Load and Delete pass
            // to the proof-type control.
            rv.PrimaryKeys = new string[] { "Unitkey", "Nobkuskpd" };
            rv.FindFields = new string[] { "No. BKU", "Tanggal BKU",
                "Jenis Bukti", "No. Bukti", "Tgl.Bukti", "Tgl.Valid", "Uraian" };
            rv.ReadOnlyFields = new string[] { "Unitkey", "Keybend", "Kode", "Tgl1", "Tgl2", "Hal" };
            rv.WidthForm = "80%";
            rv.AllowNulls = new string[] { "Uraian" };
            rv.ModeGrid = 6;
            rv.ModePage = ModeDraft() ? 23 : 26;
            rv.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            ForceOtentikasi = rv.ForceOtentikasi;

            return rv;
        }


        #endregion
        #region IDataControlUI Members
        /// <summary>
        /// bo must expose a readable string Unitkey property, otherwise the reflective lookup or
        /// the cast throws.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
        }

        /// <summary>
        /// Handles lookup buttons by their CommandArgument, tested in order: a "Nobukti" argument
        /// is handled fully and returns, "Unitkey" clears the treasurer fields, and "Keybend"
        /// reloads the treasurer code.
        /// </summary>
        public void FilterClick(object sender)
        {

            if (((ImageButton)sender).CommandArgument.Contains("Nobukti"))
            {
                // The proof control for Jenis is loaded by its own number field plus Unitkey, and
                // uraian names the property holding its description.
                IDataControl cs = null;
                string uraian = "";
                if (Jenis == "STS")
                {
                    cs = new StsControl();
                    cs.GetType().GetProperty("Nosts").SetValue(cs, Nobukti, null);
                    uraian = "Uraian";
                }
                else if (Jenis == "TBP")
                {
                    cs = new TbpControl();
                    cs.GetType().GetProperty("Notbp").SetValue(cs, Nobukti, null);
                    uraian = "Uraitbp";
                }
                else if (Jenis == "SP2D")
                {
                    cs = new Sp2dControl();
                    cs.GetType().GetProperty("Nosp2d").SetValue(cs, Nobukti, null);
                    uraian = "Keperluan";
                }
                cs.GetType().GetProperty("Unitkey").SetValue(cs, Unitkey, null);
                string[] notlud = new String[] { "Tglvalid" };
                cs = (IDataControl)cs.Load("PK");
                string[] nama_fields = cs.GetFields();
                // Copies each loaded field except Tglvalid onto this object by name; fields this
                // class lacks or cannot accept raise exceptions that are swallowed, so only
                // matching properties are filled.
                for (int i = 0; i < nama_fields.Length; i++)
                {
                    if (Array.IndexOf(notlud, nama_fields[i]) == -1)
                    {
                        object ret = cs.GetType().GetProperty(nama_fields[i]).GetValue(cs, null);
                        try
                        {
                            this.GetType().GetProperty(nama_fields[i]).SetValue(this, ret, null);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // The description is copied on its own because each proof type names it
                // differently; a missing property is ignored.
                try
                {
                    object ret2 = cs.GetType().GetProperty(uraian).GetValue(cs, null);
                    this.GetType().GetProperty("Uraian").SetValue(this, ret2, null);
                }
                catch (Exception)
                {

                }
                // The cash date from the SP2D (BkukControl) or STS (BkudControl) record becomes
                // both Tglkas, checked later in Insert, and the default BKU date; TBP gets
                // neither.
                if (WebsetControl.GetValset(GetAdapter(), "validtgbku").Equals("Y") && !AllowSuperUser)
                {
                    if (Jenis == "SP2D")
                    {
                        BkukControl cc = new BkukControl();
                        cc.Unitkey = Unitkey;
                        cc.Nosp2d = Nobukti;
                        cc.Parameter = new BaseParameter();
                        cc.Load("PK");
                        Tglkas = cc.Tglkas;
                        Tglbkuskpd = cc.Tglkas;
                    }
                    else if (Jenis == "STS")
                    {
                        BkudControl cc = new BkudControl();
                        cc.Unitkey = Unitkey;
                        cc.Nosts = Nobukti;
                        cc.Parameter = new BaseParameter();
                        cc.Load("PK");
                        Tglkas = cc.Tglkas;
                        Tglbkuskpd = cc.Tglkas;
                    }
                }
                SetPageKey(GetAdapter());
                return;
            }
            if (((ImageButton)sender).CommandArgument.Contains("Unitkey"))
            {
                // A new unit invalidates the chosen treasurer, so Keybend, Nip and Nama are
                // cleared.
                Keybend = "";
                Nip = "";
                Nama = "";
                return;
            }
            // Kode is taken from the treasurer's Jab_bend; an empty value throws so the treasurer
            // record must be fixed first.
            if (((ImageButton)sender).CommandArgument.Contains("Keybend"))
            {
                _cBend.Keybend = Keybend;
                _cBend.Load("PK");
                Kode = _cBend.Jab_bend;
                if (Kode == "")
                {
                    throw new Exception("Edit kode di bendahara!");
                }
            }
        }

        /// <summary>
        /// Unit and treasurer lookups plus the Tgl1 to Tgl2 date range, each marked with
        /// SetAllowRefresh(true).
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();
            ht.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);
            ht.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true), 1);
            ht.Add(new ParameterRowDate("Tgl1=Dari Tanggal", this).SetAllowRefresh(true));
            ht.Add(new ParameterRowDate("Tgl2=Sampai Tanggal", this).SetAllowRefresh(true));
            return ht;
        }

        /// <summary>
        /// Bend and Jns_bend both come from the "bend" request value; an empty Kode is loaded from
        /// the treasurer record, but errors here, including the empty-code exception, are caught
        /// and ignored, unlike in FilterClick, so Kode may remain empty.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Bend = page.Request["bend"];
            Jns_bend = page.Request["bend"];
            try
            {
                if (Kode == "" || Kode == null)
                {
                    _cBend.Keybend = Keybend;
                    _cBend.Load("PK");
                    Kode = _cBend.Jab_bend;
                    if (Kode == "")
                    {
                        throw new Exception("edit kode di bendahara!");
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Prepares a new record: GetNoUrut numbers it from the "Last" view, Bend comes from the
        /// request and the proof type defaults to SP2D.
        /// </summary>
        public void SetPrimaryKey()
        {
            BkupenerimaanControl cBku = (BkupenerimaanControl)Clone();
            cBku.Hal = 0;
            IList cc = base.View("Last");
            BaseDataControlUIEntry.GetNoUrut(this, cc, "Nobku", 5, "Nourut");
            Bend = GetAdapter().Request["bend"];
            Jenis = "SP2D";
        }

        #endregion
        #region IDataControlUIUniqueFieldEntry Members


        /// <summary>
        /// modeEntri parses as (ModeDraft() &amp;&amp; !IsSah(Tglvalid)) || AllowSuperUser, so a
        /// super user always gets editable fields, while a normal user on the draft page with a
        /// valid Tglvalid gets read-only fields plus the Tanggal Valid row.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {

            bool modeEntri = ModeDraft() && !CommonMethods.IsSah(Tglvalid) || AllowSuperUser;
            // With automatic numbering the BKU number box is disabled, since Insert assigns the
            // number.
            bool isAutonomusDoc = WebsetControl.GetValset(GetAdapter(), "nobku").Equals("Y");


            HashTableofParameterRow ht = new HashTableofParameterRow();
            ht.Add(new ParameterRowTextBox(page, this, "Nobku=No. BKU", false, 50).SetEnable(!isAutonomusDoc));
            ht.Add(new ParameterRowDate("Tglbkuskpd=Tanggal BKU", this, modeEntri));
            IList cc = new ArrayList();
            cc.Add(new BaseParameter("TBP", "TBP"));
            cc.Add(new BaseParameter("STS", "STS"));
            // The label "Pengembalian" stores the value SP2D, which Insert, Load and FilterClick
            // treat as the SP2D type; the type can be changed only when Mode is 1.
            cc.Add(new BaseParameter("Pengembalian", "SP2D"));
            ht.Add(new ParameterRow("Jenis=Jenis Bukti", 12, cc, "Value=Field", 0).SetAllowRefresh(true).SetEditable(Mode == 1).SetValue(Jenis));
            // A "tglsp2d" value of "T" picks GetRowLookupBuktiBkubend, anything else the noval
            // lookup; both receive the inverse of modeEntri.
            if (WebsetControl.GetValset(GetAdapter(), "tglsp2d").Equals("T"))
            {
                ht.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBuktiBkubend(page, this, !modeEntri).SetAllowRefresh(true));
            }
            else
            {
                ht.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupBuktiBkubendnoval(page, this, !modeEntri).SetAllowRefresh(true));
            }
            ht.Add(new ParameterRowMemo(page, this, "Uraian", modeEntri,0));
            if (!modeEntri)
            {
                ht.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this));
            }
            return ht;
        }
        #endregion
    }
}
