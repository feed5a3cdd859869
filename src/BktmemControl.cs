/*
 * Backs the "Bukti Memorial" entry page, whose records are keyed by Unitkey and Nobm, and branches
 * most of its behaviour on the request's id value. View picks a stored view label from an exact id
 * match. GetProperties and GetEntries set titles, page mode and editable fields from id prefixes.
 * Insert, Update and Delete route to different base labels by prefix. Saving a journal date first
 * checks through RbmdetControl that the detail lines' debits equal their credits. A Kdbm of 90
 * also runs the TransferAset procedure after an insert or a prefix-5030 update.
 */
using System;
using System.Collections.Generic;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Collections;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BktmemControl : BaseDataControlUIEntry
    {
        private string _Kdbm;
        private string _Nmbm;
        private string _Kdlevel;
        private string _Kdunit;
        private string _Nmunit;
        private string _Type;
        private string _Unitkey;
        private DateTime _Tglbm = DateTime.Today;
        private string _Idxttd;
        private string _Nip;
        private string _Jabatan;
        private string _Nobm;
        private string _Referensi;
        /// <summary>
        /// Both dates start at today, not DateTime.MinValue, so Delete's default-date test passes
        /// only once Validbm has been assigned MinValue.
        /// </summary>
        private DateTime _Validbm = DateTime.Today;
        private int _Idxkode;
        private string _Uraian;
        private string _Kdtahap;
        private bool _Pemdaid = false;
        public string Kdbm
        {
            get { return _Kdbm; }
            set { _Kdbm = value; }
        }

        public string Nmbm
        {
            get { return _Nmbm; }
            set { _Nmbm = value; }
        }

        public string Kdlevel
        {
            get { return _Kdlevel; }
            set { _Kdlevel = value; }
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

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public DateTime Tglbm
        {
            get { return _Tglbm; }
            set { _Tglbm = value; }
        }

        public string Idxttd
        {
            get { return _Idxttd; }
            set { _Idxttd = value; }
        }

        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }

        public string Jabatan
        {
            get { return _Jabatan; }
            set { _Jabatan = value; }
        }

        public string Nobm
        {
            get { return _Nobm; }
            set { _Nobm = value; }
        }

        public string Referensi
        {
            get { return _Referensi; }
            set { _Referensi = value; }
        }

        public DateTime Validbm
        {
            get { return _Validbm; }
            set { _Validbm = value; }
        }

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public bool Pemdaid
        {
            get { return _Pemdaid; }
            set { _Pemdaid = value; }
        }

        /// <summary>
        /// This is an exact string comparison, so a missing id yields false rather than throwing.
        /// </summary>
        public bool IsJurnalEliminasi()
        {
            return GetAdapter().Request["id"] == MenuID.JUR_ELIMINASI;
        }

        /// <summary>
        /// The label argument is ignored. The view label comes from an exact match on the request
        /// id, and any other id, including a missing one, falls through to "Bukti".
        /// </summary>
        public IList View(string label)
        {
            if (GetAdapter().Request["id"] == "50306")
                return base.View("Jang");
            else if (GetAdapter().Request["id"] == "5030701")
                return base.View("Jtupang");
            else if (GetAdapter().Request["id"] == "5030702")
                return base.View("Jlra");
            else if (GetAdapter().Request["id"] == "5030703")
                return base.View("Jsur");
            else if (GetAdapter().Request["id"] == "5030704")
                return base.View("Jlo");
            else if (GetAdapter().Request["id"] == "50308")
                return base.View("Jelim");
            return base.View("Bukti");
        }


        /// <summary>
        /// Inserts first, then runs TransferAset when Kdbm trims to "90", so " 90 " qualifies. A
        /// null Kdbm makes Trim throw after the row is already inserted.
        /// </summary>
        public void Insert(string label)
        {
            base.Insert(label);
            if (Kdbm.Trim().Equals("90"))
            {
                TransferAset();
            }

        }

        public int Update(string label)
        {
            // Ids starting with 5030 skip the balance and date checks entirely and save through
            // the "Tutup" label. A missing id makes StartsWith throw.
            if (GetAdapter().Request["id"].StartsWith("5030"))
            {
                if (Kdbm.Trim().Equals("90"))
                {
                    TransferAset();
                }
                return base.Update("Tutup");
            }

            // ValidateValue returns the error instead of throwing, so it is raised here before
            // anything is saved.
            Exception exp = ValidateValue(GetAdapter());

            if (exp != null)
            {
                throw exp;
            }
            // The journal date may not precede the proof date. Tglbm on the 10th with Validbm on
            // the 9th throws, while equal dates pass and save through the "Validbm" label.
            if (Validbm < Tglbm)
                throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal bukti!");
            return base.Update("Validbm");
        }

        public void TransferAset()
        {
            ExecSP("TransferAset");
        }

        public int Delete(string label)
        {
            // This check runs first, so the elimination id is deleted without the Validbm test
            // even if it also matches the 5030 prefix.
            if (IsJurnalEliminasi())
            {
                return base.Delete(label);
            }
            else if (GetAdapter().Request["id"].StartsWith("5030"))
            {
                // new DateTime() equals DateTime.MinValue. Only a record whose Validbm holds that
                // value is deleted; any other date throws and must be cleared first.
                if (Validbm == new DateTime())
                    return base.Delete(label);
                else
                    throw new Exception("Memorial sudah disahkan! Batalkan Tanggal Valid terlebih dahulu sebelum dihapus!");
            }
            // All remaining ids keep the row and save it through the "Draft" label instead of
            // deleting it.
            return base.Update("Draft");
        }

        public void SetPageKey(System.Web.HttpContext page)
        {
            Kdtahap = TahapControl.GetTahapan(page);
        }

        /// <summary>
        /// Copies Unitkey, Kdunit and Kdtahap onto another control by reflection, in that order. A
        /// missing property makes GetProperty return null and the call throw. The empty catch
        /// swallows that, so earlier properties stay set and later ones are skipped: without
        /// Kdunit, only Unitkey is copied.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
            }
            catch (Exception) { }
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            // Ids starting with 50404 or 50705 get their own journal titles; any other id gets the
            // default proof title.
            if (GetAdapter().Request["id"].StartsWith("50404"))
            {
                properties.TitlePage = "Jurnal LRA Memorial";
                properties.TitleList = "Jurnal LRA Memorial";
            }
            else if (GetAdapter().Request["id"].StartsWith("50705"))
            {
                properties.TitlePage = "Jurnal LO Memorial";
                properties.TitleList = "Jurnal LO Memorial";
            }
            else
            {
                properties.TitlePage = "Bukti Memorial";
                properties.TitleList = "Bukti Memorial";
            }
            properties.TitleFilter = "Unit Organisasi";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "No. BM", "Tanggal BM", "Jenis Bukti" ,"Penandatangan"};
            // Unitkey plus Nobm identify a record. Unitkey is read-only in the form, and Referensi
            // and Uraian may be left empty.
            properties.PrimaryKeys = new string[] { "Unitkey", "Nobm" };
            properties.ReadOnlyFields = new string[] { "Unitkey" };
            properties.WidthForm = "80%";
            properties.AllowNulls = new string[] { "Referensi", "Uraian" };
            properties.ModeGrid = 6;
            // Ids under 50301, 50306, 50307 or 50308 use page mode 23; every other id uses 26.
            if (GetAdapter().Request["id"].StartsWith("50301") || GetAdapter().Request["id"].StartsWith("50306") || GetAdapter().Request["id"].StartsWith("50307") || GetAdapter().Request["id"].StartsWith("50308"))
            {
                properties.ModePage = 23;
            }
            else
            {
                properties.ModePage = 26;
            }
            properties.EntryStyle = 1;
            properties.PageSize = 5;
            properties.ValidatedCol = 2;
            return properties;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add((DataControlField)Fields.GetLinkBoundField("Nobm=No. BM", typeof(string), 20));
            columns.Add((DataControlField)Fields.GetTextBoundField("Tglbm=Tanggal BM", typeof(DateTime), 12, HorizontalAlign.Center));
            columns.Add((DataControlField)Fields.GetTextBoundField("Validbm=Tanggal Valid", typeof(DateTime), 12, HorizontalAlign.Center));
            columns.Add((DataControlField)Fields.GetTextBoundField("Nmbm=Jenis Bukti", typeof(string),20));
            columns.Add((DataControlField)Fields.GetTextBoundField("Referensi=Referensi", typeof(string)));
            return columns;
        }
        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            // Builds a single unit lookup row, registered under key 1, to filter the list.
            HashTableofParameterRow hps = new HashTableofParameterRow();

            hps.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);

            return hps;
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            // Fields are editable only on ids starting with 5030 whose Validbm CommonMethods.IsSah
            // does not accept, or for a super user regardless of id. The Nobm textbox and the
            // Tanggal Valid row are not given this flag.
            bool editable = ((page.Request["id"].StartsWith("5030") && !CommonMethods.IsSah(Validbm)) || AllowSuperUser);

            HashTableofParameterRow hps = new HashTableofParameterRow();
            // Kdbm choices come from JbmControl's "Bukti" list.
            hps.Add(new ParameterRow("Kdbm=Jenis BM", 12, BaseDataControl.GetList(new JbmControl(), "Bukti"), "Kdbm=Nmbm", 0).SetEditable(editable));
            hps.Add(new ParameterRowTextBox(page, this, "Nobm=No BM",false,50));
            hps.Add(new ParameterRowDate("Tglbm=Tanggal BM", this, editable));
            hps.Add(new ParameterRowMemo(page, this, "Referensi", editable, 0));
            hps.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", editable, 0));
            hps.Add(new ParameterRow("Idxttd=Penandatangan", 12, JabttdControl.GetList("05.115"), "Idxttd=Nipnama", 0).SetEditable(editable));
            // Only ids starting with 50404 or 50705 show the Validbm date, which Update then
            // checks against Tglbm.
            if (GetAdapter().Request["id"].StartsWith("50404") || GetAdapter().Request["id"].StartsWith("50705"))
            {
                hps.Add(new ParameterRowDate("Validbm=Tanggal Valid", this));
            }
            return hps;
        }

        public Exception ValidateValue(System.Web.HttpContext page)
        {
            // Loads every detail line for this Unitkey and Nobm through RbmdetControl's "All"
            // view, using an empty BaseParameter.
            RbmdetControl rkeg = new RbmdetControl();
            rkeg.Unitkey = Unitkey;
            rkeg.Nobm = Nobm;
            rkeg.Parameter = new BaseParameter();
            IList list = rkeg.View("All");
            decimal debet = 0;
            decimal kredit = 0;
            // Debet and Kredit are read by reflection and unboxed as decimal, so each row must
            // expose both as decimal properties. For example, debits of 100 and 50 against one
            // credit of 150 balance and yield null. An empty list also balances, at 0 = 0.
            for (int i = 0; i < list.Count; i++)
            {
                debet += (decimal)list[i].GetType().GetProperty("Debet").GetValue(list[i], null);
                kredit += (decimal)list[i].GetType().GetProperty("Kredit").GetValue(list[i], null);
            }
            if (debet == kredit)
            {
                return null;
            }
            return new Exception("Transaksi non kas belum balance. Tidak bisa dijurnal!");
        }
    }
}
