/*
 * Edits account balance rows for a unit but never saves itself. Insert, Update and Delete each
 * turn Jenis into a type-specific subclass through GetDetil, copy Unitkey, Mtgkey, Soakhir and
 * Nprognosis onto it, and let that object persist the row. Jenis must be set first, either from
 * the form drop-down by SetFormKey or from Kdper by LoadData. Update also reads the object stored
 * in session, so that the detail control carries the old Mtgkey.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SaldoapbdControl : BaseDataControlUIEntry
    {
        private string _Kdlevel;
        private string _Kdunit;
        private string _Nmunit;
        private string _Type;
        private string _Unitkey;
        private string _Kdtahap;
        private string _Uraian;
        private string _Kdkhusus;
        private string _Kdper;
        private string _Mtgkey;
        private string _Mtglevel;
        private string _Nmper;
        private decimal _Nprognosis;
        private decimal _Soakhir;
        private string _Uraiantahap;
        /// <summary>
        /// Once set, this holds a drop-down code from 1 to 5. The initial "0" is not one of
        /// GetDetil's cases.
        /// </summary>
        private string _Jenis = "0";
        private string _Oldmtgkey;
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

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        public string Kdkhusus
        {
            get { return _Kdkhusus; }
            set { _Kdkhusus = value; }
        }

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public string Mtglevel
        {
            get { return _Mtglevel; }
            set { _Mtglevel = value; }
        }

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public decimal Nprognosis
        {
            get { return _Nprognosis; }
            set { _Nprognosis = value; }
        }

        public decimal Soakhir
        {
            get { return _Soakhir; }
            set { _Soakhir = value; }
        }

        public string Uraiantahap
        {
            get { return _Uraiantahap; }
            set { _Uraiantahap = value; }
        }

        public string Jenis
        {
            get { return _Jenis; }
            set { _Jenis = value; }
        }

        public string Oldmtgkey
        {
            get { return _Oldmtgkey; }
            set { _Oldmtgkey = value; }
        }

        /// <summary>
        /// Maps the account type to its detail control: 1 income, 2, 3 and 4 expenditure, 5 financing.
        /// Any other value leaves dc null and the next line throws.
        /// </summary>
        private SaldoapbdControl GetDetil(int id)
        {
            SaldoapbdControl dc = null;
            switch (id)
            {
                case 1:
                    dc = new SaldoapbddControl();
                    break;
                case 2:
                    dc = new SaldoapbdrControl();
                    break;
                case 3:
                case 4:
                    dc = new SaldoapbdrtlControl();
                    break;
                case 5:
                    dc = new SaldoapbdbControl();
                    break;

            }
            // Only these four values reach the detail object; Kdtahap, Kdper, Uraian and the rest
            // keep their defaults there.
            dc.Unitkey = Unitkey;
            dc.Mtgkey = Mtgkey;
            dc.Soakhir = Soakhir;
            dc.Nprognosis = Nprognosis;
            return dc;
        }

        public void Insert(string label)
        {

            // int.Parse throws on a null or non-numeric Jenis. The cast on the next call keeps it
            // off SaldoapbdControl.Insert, which is not an override and would otherwise rebuild a
            // detail object and call itself again.
            SaldoapbdControl dc = GetDetil(int.Parse(Jenis));

            ((BaseDataControlUI)dc).Insert("");
        }

        public int Update(string label)
        {
            // Reads the object stored under SESSION_CURRENT_OBJECT. It must be a SaldoapbdControl
            // or the cast throws, and a null entry fails on olddc.Mtgkey.
            SaldoapbdControl olddc = (SaldoapbdControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];

            SaldoapbdControl dc = GetDetil(int.Parse(Jenis));
            // The detail object receives the session copy's Mtgkey as Oldmtgkey alongside the
            // current Mtgkey, so both the previous and the new account key reach the update.
            dc.Oldmtgkey = olddc.Mtgkey;
            
            // The cast to BaseDataControl keeps the call off this class's own Update, for the same
            // reason as in Insert.
            return ((BaseDataControl)dc).Update("");
        }

        public int Delete(string label)
        {

            // Uses the same Jenis-to-detail routing as Insert. The label is dropped and an empty
            // one is passed.
            SaldoapbdControl dc = GetDetil(int.Parse(Jenis));

            return ((BaseDataControlUI)dc).Delete("");
        }

        public void LoadData()
        {
            // Jenis follows from Kdper's prefix: the first character, or the first three when that
            // character is 5. "4.1.1" gives "4" and Jenis 1; "5.1.2" gives "5.1" and 3; "5.2.1"
            // gives "5.2" and 2; "6.1" or "5.3.1" give 5. Jenis 4 is never produced here. A Kdper
            // that is null, empty, or starts with 5 but is shorter than three characters throws.
            string kdkhusus = Kdper.Substring(0, 1);
            kdkhusus = kdkhusus != "5" ? kdkhusus : Kdper.Substring(0, 3);


            Jenis = kdkhusus == "4" ? "1" : kdkhusus == "5.1" ? "3" : kdkhusus == "5.2" ? "2" : "5";
        }

        /// <summary>
        /// No PrimaryKeys are set here. Unitkey, Mtgkey and Kdtahap are read-only in the form.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Saldoapbdd";
            properties.TitleList = "Saldoapbdd";
            properties.TitleFilter = "Saldoapbdd";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new string[] {"Unitkey","Mtgkey","Kdtahap"};
            properties.WidthForm = "80%";
            properties.ModeGrid = 6;
            properties.ModePage = 23;
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add((DataControlField)Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add((DataControlField)Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add((DataControlField)Fields.GetTextBoundField("Type=Tipe", typeof(string), 5));
            columns.Add((DataControlField)Fields.GetTextBoundField("Soawal=Saldo Awal", typeof(decimal),20));
            columns.Add((DataControlField)Fields.GetTextBoundField("Soakhir=Saldo Akhir", typeof(decimal),20));
            return columns;
        }

        public void SetFormKey(System.Web.HttpContext page, object sender)
        {
            // DropDownList.Text returns the selected item's value, so Jenis becomes one of the
            // codes listed in GetEntries rather than the label shown.
            Jenis = ((DropDownList)sender).Text;
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow hps = new HashTableofParameterRow();
            IList jns = new ArrayList();
            // These values are the codes GetDetil switches on. 3 and 4 share one detail class, so
            // both labels save through SaldoapbdrtlControl.
            jns.Add(new BaseParameter("Pendapatan", "1"));
            jns.Add(new BaseParameter("Belanja Tidak Langsung Non Gaji", "3"));
            jns.Add(new BaseParameter("Belanja Tidak Langsung Gaji", "4"));
            jns.Add(new BaseParameter("Belanja Langsung", "2"));
            jns.Add(new BaseParameter("Pembiayaan", "5"));
            hps.Add(new ParameterRow("Jenis=Jenis Rekening", 12, jns, "Value=Field", 0).SetAllowRefresh(true).SetEditable(false));

            hps.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
            return hps;
        }
    }
}
