/*
 * Holds one detail row of an Sko record, keyed by Idxsko, Unitkey and Mtgkey with amount fields,
 * and configures its list and entry form. SetFilterKey copies keys, dates and the month range from
 * a parent SkoControl, and SetPageKey sets Kdtahap from session and fixes Idxkode at 3. View
 * stamps these parent values onto every row it returns. Insert interprets the chosen key and, for
 * a plain key, also starts a transfer through SkoControl. Update runs ValidateValue and then a
 * ValidateTotal check, and saves only when both return null.
 */
using System;
using System.Collections;
using System.Data;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Web;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class SkortldetControl : BaseDataControlUIEntry
    {
        private string _Idxdask;
        private int _Idxkode;
        private string _Idxsko;
        private string _Idxttd;
        private int _Kd_bulan1;
        private int _Kd_bulan2;
        private string _Kddsr;
        private string _Keybend;
        private string _Noskdpa;
        private string _Nosko;
        /// <summary>
        /// Tglskdpa and Tglsko start at today's date when an instance is created, while Tglvalid
        /// starts at DateTime.MinValue.
        /// </summary>
        private DateTime _Tglskdpa = DateTime.Today;
        private DateTime _Tglsko = DateTime.Today;
        private DateTime _Tglvalid = new DateTime();
        private string _Unitkey;

        private string _Kdunit;
        private string _Nmunit;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtglevel;
        private string _Nmper;
        private string _Statusrek;
        private decimal _Nilaidpa;
        private decimal _Nilaispdlalu;
        private decimal _Nilai;
        private string _Kdtahap;
        private string _Type;
        private string _Kdkegunit;
        private int _Reff = 0;

        public String Idxdask
        {
            get { return _Idxdask; }
            set { _Idxdask = value; }
        }

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public String Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }

        public String Idxttd
        {
            get { return _Idxttd; }
            set { _Idxttd = value; }
        }

        public int Kd_bulan1
        {
            get { return _Kd_bulan1; }
            set { _Kd_bulan1 = value; }
        }

        public int Kd_bulan2
        {
            get { return _Kd_bulan2; }
            set { _Kd_bulan2 = value; }
        }

        public String Kddsr
        {
            get { return _Kddsr; }
            set { _Kddsr = value; }
        }

        public String Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        public String Noskdpa
        {
            get { return _Noskdpa; }
            set { _Noskdpa = value; }
        }

        public String Nosko
        {
            get { return _Nosko; }
            set { _Nosko = value; }
        }

        public DateTime Tglskdpa
        {
            get { return _Tglskdpa; }
            set { _Tglskdpa = value; }
        }

        public DateTime Tglsko
        {
            get { return _Tglsko; }
            set { _Tglsko = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public String Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public String Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        public String Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }

        public String Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public String Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public String Mtglevel
        {
            get { return _Mtglevel; }
            set { _Mtglevel = value; }
        }

        public String Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public String Statusrek
        {
            get { return _Statusrek; }
            set { _Statusrek = value; }
        }

        public decimal Nilaidpa
        {
            get { return _Nilaidpa; }
            set { _Nilaidpa = value; }
        }

        public decimal Nilaispdlalu
        {
            get { return _Nilaispdlalu; }
            set { _Nilaispdlalu = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        /// <summary>
        /// The value is always derived from the other two amounts, for example 500 + 200 = 700. The
        /// setter discards what it is given, so writes from a grid have no effect.
        /// </summary>
        public decimal Nilaispdtot
        {
            get { return Nilaispdlalu + Nilai; }
            set { ; }
        }

        public String Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public String Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public Int32 Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }

        /// <summary>
        /// Overwrites Tglvalid, Kd_bulan1 and Kd_bulan2 on each returned row with this instance's
        /// values, usually set by SetFilterKey. The rows therefore show the parent's values rather
        /// than whatever was loaded, and each row's type must have these three properties.
        /// </summary>
        public override IList View(string label)
        {
            var list = base.View(label);

            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], Tglvalid, null);
                list[i].GetType().GetProperty("Kd_bulan1").SetValue(list[i], Kd_bulan1, null);
                list[i].GetType().GetProperty("Kd_bulan2").SetValue(list[i], Kd_bulan2, null);
            }
            return list;
        }

        /// <summary>
        /// Parameter.Key is split on "-" with empty parts dropped. "123-D" sets Mtgkey to "123" and
        /// inserts; "123-H" throws without inserting; "123" inserts and then runs the transfer
        /// below. Parts after the second are ignored.
        /// </summary>
        public override void Insert(string label)
        {
            var str = base.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            if (str.Length > 1)
            {
                if (str[1].Trim().Equals("D"))
                {
                    this.Mtgkey = str[0];
                    base.Insert(label);
                }
                else
                    throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
            else
            {
                this.Mtgkey = str[0];
                base.Insert(label);

                // Runs only after base.Insert returns, with this row's keys, the month range and
                // the "optdpa" setting copied onto a new SkoControl. Nothing here undoes the
                // insert if ExecSP fails.
                var Adapter = new SkoControl();
                Adapter.Kdtahap = this.Kdtahap;
                Adapter.Unitkey = this.Unitkey;
                Adapter.Idxdask = this.Idxdask;
                Adapter.Idxsko = this.Idxsko;
                Adapter.Mtgkey = this.Mtgkey;
                Adapter.Kd_bulan1 = this.Kd_bulan1;
                Adapter.Kd_bulan2 = this.Kd_bulan2;
                Adapter.Kdkegunit = this.Kdkegunit;
                Adapter.Optdpa = WebsetControl.GetValset(base.GetAdapter(), "optdpa");

                Adapter.ExecSP("TransferDPARTLkeSPDMan");
            }
        }

        /// <summary>
        /// Unlike a save-first flow, both checks run before base.Update, so a failing check throws
        /// and nothing is written.
        /// </summary>
        public override int Update(string label)
        {
            Exception ex = this.ValidateValue(this.GetAdapter(), 1);
            if (ex == null)
            {
                ex = this.ValidateTotal(this.GetAdapter());
                if (ex == null)
                    return base.Update(label);
                else
                    throw ex;
            }
            else
                throw ex;
        }

        /// <summary>
        /// Skipped when n is 0 or the user is a superuser. Seven fields are copied onto a fresh
        /// instance, ExecSP runs "ValidateSPDRTL", and the first row is read as three decimals, so
        /// an empty result throws at li[0].
        /// </summary>
        public Exception ValidateValue(HttpContext page, int n)
        {
            if ((n == 0) || (this.AllowSuperUser))
            { return null; }

            SkortldetControl rtl = new SkortldetControl();
            rtl.Unitkey = this.Unitkey;
            rtl.Kdtahap = this.Kdtahap;
            rtl.Kdkegunit = this.Kdkegunit;
            rtl.Mtgkey = this.Mtgkey;
            rtl.Kdper = this.Kdper;
            rtl.Kd_bulan1 = this.Kd_bulan1;
            rtl.Kd_bulan2 = this.Kd_bulan2;
            IList li = rtl.ExecSP("ValidateSPDRTL");
            Object[] obj = (Object[])li[0];
            decimal nilai_dpa = (decimal)obj[0];
            decimal nilai_spd_lalu = (decimal)obj[1];
            decimal nilai_sisa_dpa = (decimal)obj[2];

            // A Nilai equal to the remaining amount passes. For example, with a remaining amount
            // of 250, a Nilai of 250 is accepted and 300 is rejected. The returned exception wraps
            // an inner exception whose message is "-1".
            if (this.Nilai > nilai_sisa_dpa)
            {
                return new Exception("Nilai DPA = " + nilai_dpa.ToString("###,##0.00") + ". Realisasi SPD = " +
                    nilai_spd_lalu.ToString("###,##0.00") + ") melebihi sisa DPA yang belum direalisasikan (" +
                    nilai_sisa_dpa.ToString("###,##0.00") + ")!", new Exception("-1"));
            }
            return null;
        }

        public override IProperties GetProperties()
        {
            var props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "SPD - Belanja Tidak Langsung";
            props.TitleList = "Rincian SPD Belanja Tidak Langsung";
            props.TitleFilter = "Rincian SPD Belanja Tidak Langsung";
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";
            props.PrimaryKeys = new string[] { "Idxsko", "Unitkey", "Mtgkey" };
            props.FindFields = new string[] { "Kode", "Uraian" };
            // Nilaispdtot is listed as read-only, which matches its setter ignoring input.
            props.ReadOnlyFields = new string[] { "Idxsko", "Unitkey", "Kdper", "Nmper", "Nilaidpa", "Nilaispdlalu",
                "Nilaispdtot", "Idxkode", "Kdkegunit", "Kdtahap", "Kd_bulan1", "Kd_bulan2", "Reff" };
            props.WidthForm = "80%";

            // Only request id "3050101" allows grid inserts, updates and deletes, and even then
            // the page stays read-only; every other id makes both read-only.
            if (this.GetAdapter().Request["id"] == "3050101")
            {
                props.ModeGrid = ModeGrid.InsertUpdateDelete;
                props.ModePage = ModePage.ReadOnly;
            }
            else
            {
                props.ModeGrid = ModeGrid.ReadOnly;
                props.ModePage = ModePage.ReadOnly;
            }

            // Six footer entries are set here: the default Footer value, Count, then four Sum
            // entries.
            props.Footers = new int[] { (int)default(Footer), (int)Footer.Count, (int)Footer.Sum, (int)Footer.Sum, (int)Footer.Sum, (int)Footer.Sum };
            props.EntryStyle = EntryStyle.DesainTable;
            props.ValidatedCol = 4;

            return props;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            var cols = new System.Web.UI.WebControls.DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            cols.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 20));
            return cols;
        }

        /// <summary>
        /// bo must be a SkoControl, since six values are read through casts. Tglvalid and Kdtahap
        /// are read by reflection, so a missing property or a wrong type throws. These values then
        /// feed View, Insert and both validations.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Unitkey = ((SkoControl)bo).Unitkey;
            Idxsko = ((SkoControl)bo).Idxsko;
            Tglsko = ((SkoControl)bo).Tglsko;
            Kdkegunit = ((SkoControl)bo).Kdkegunit;
            Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
            Kd_bulan1 = ((SkoControl)bo).Kd_bulan1;
            Kd_bulan2 = ((SkoControl)bo).Kd_bulan2;
        }

        /// <summary>
        /// KDTAHAP from session is cast to string, so a non-string entry throws. Idxkode is always
        /// set to 3.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Kdtahap = (string)page.Session["KDTAHAP"];
            Idxkode = 3;
        }

        /// <summary>
        /// Four text-box rows are numbered 1 to 4 in the order Idxsko, Mtgkey, Nilai, Unitkey.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            var entries = new HashTableofParameterRow();
            entries.Add(new ParameterRowTextBox(page, this, "Idxsko", true), 1);
            entries.Add(new ParameterRowTextBox(page, this, "Mtgkey", true), 2);
            entries.Add(new ParameterRowTextBox(page, this, "Nilai", true), 3);
            entries.Add(new ParameterRowTextBox(page, this, "Unitkey", true), 4);
            return entries;
        }
    }
}
