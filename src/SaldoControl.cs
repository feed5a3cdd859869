/*
 * Edits opening balances for balance-sheet accounts within one organisation unit. Each amount is
 * stored once in Soawal, with its side in Kdpers. Debet and Kredit present that single value as
 * two grid columns, and Insert derives the account key from the chosen parameter key.
 * ValidateTotal reloads every row to check the balance. GetFilters asks for the unit, and
 * GetEntries builds the account, side and amount inputs.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Data Control untuk Neraca musim Saldo awal
	/// </summary>
	[Serializable]
	public class SaldoControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Jenis;
		private string _Kdper;
		private string _Mtgkey;
		private string _Nmper;
		private string _Type;
		private string _Kdpers;
		private string _Nmpers;
		private string _Kdunit;
		private string _Nmunit;
		private string _Unitkey;
		private decimal _Soakhir;
		private decimal _Soawal;

		public string Jenis
		{
			get { return _Jenis; }
			set { _Jenis = value; }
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

		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value; }
		}

		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		public string Kdpers
		{
			get { return _Kdpers; }
			set { _Kdpers = value; }
		}

		public string Nmpers
		{
			get { return _Nmpers; }
			set { _Nmpers = value; }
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

		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}

		public decimal Soakhir
		{
			get { return _Soakhir; }
			set { _Soakhir = value; }
		}

		public decimal Soawal
		{
			get { return _Soawal; }
			set { _Soawal = value; }
		}

        /// <summary>
        /// Debet
        /// </summary>
        public decimal Debet
        {
            // disimpan kdpers =type='D' sbg Type K Pendapatan
            get { if (Kdpers == "D")return _Soawal; else return 0; }
            // Setting Debet always marks the row as "D", even for zero, while Kredit below changes
            // nothing for zero. A zero credit set after a debit therefore leaves the row on the
            // debit side.
            set {
                _Soawal = value;
                this.Kdpers = "D";
            }
        }

        /// <summary>
        /// Kredit
        /// </summary>
        public decimal Kredit
        {
            // With Soawal 500 and Kdpers "K", Debet reads 0 and Kredit reads 500; any side code
            // other than "D" or "K" makes both read 0.
            get { if (Kdpers == "K")return _Soawal; else return 0; }
            set
            {
                if (value != 0)
                {
                    _Soawal = value;
                    this.Kdpers = "K";
                }
            }
        }

        public new IList View(string label)
        {
            IList list = base.View(label);

            return list;
        }

        // cek apakah balance
        public Exception ValidateTotal(HttpContext page)
        {
            // Reads the full "All" list rather than the current grid page. The request value "id"
            // must be a numeric string, because long.Parse throws otherwise.
            IList items = base.View("All");
            Exception exc = Utility49.CekBalance(page, long.Parse(page.Request["id"]), items);
            return exc;
        }

        public new void Insert(string label)
		{
            // In entry style 1 the row is inserted as entered, without parsing the key.
            if (((ViewListProperties)GetProperties()).EntryStyle == 1)
            {
                base.Insert(label);
                return;
            }
            // Parameter.Key must hold at least two dash-separated parts; for "123-D", Mtgkey
            // becomes "123" and the row is inserted.
            String[] Key = Parameter.Key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (Key[1].Trim().Equals("D"))
            {
                Mtgkey = Key[0];
                base.Insert(label);
                return;
            }
            // A key whose second part is not "D" is rejected with a message only in entry style 2;
            // in any other style nothing is inserted and no error is raised.
            if (((ViewListProperties)GetProperties()).EntryStyle == 2)
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
		}

        public new int Update(string label)
        {
            int n = 0;
            try
            {
                // Any failure during the update is passed on to the caller, so it can tell a
                // failure from an update that changed no rows.
                n = base.Update(label);
            }
            catch (Exception)
            {
                throw;
            }
            return n;
        }
        

        /// <summary>
        /// Insert reads EntryStyle back through this method, so the value set here decides which of
        /// its branches runs.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties properties = 
                (ViewListProperties)base.GetProperties();
			properties.TitlePage=	 "Saldo Neraca";
			properties.TitleList=	 "Saldo Awal";
            properties.TitleFilter = "Unit Organisasi";

			properties.StatementLabelForDeleteList=	"";
			properties.StatementLabelForLoadList=	"PK";
			properties.StatementLabelForSaveList=	"";
			properties.StatementLabelForViewList=	"All";
			properties.FindFields=	new string[] {"Kode","Uraian"};
			properties.ReadOnlyFields=	new string[] {"Kdper", "Nmper", "Type"};
            properties.Footers = new int[] { 0, 2, 1, 1 };
			properties.WidthForm=	"80%";
            properties.ModeGrid = 6;
            properties.ModePage = 20 + 3;
            properties.EntryStyle = 2;
			return properties;
		}
		
		public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
		{
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Debet", typeof(decimal), 20));
			fields.Add(Fields.GetTextBoundField("Kredit", typeof(decimal), 20));	
			return fields;
		}	

        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow args = new HashTableofParameterRow();
            args.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false), 1);
            return args;
        }

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
            // Jenis is reset to "0" each time the entry form is built.
            Jenis = "0";
			HashTableofParameterRow list = new HashTableofParameterRow();
            list.Add(ParameterRowValid49.GetRowLookupAllMatangnrc(page, this, false));
            
            // The side list comes from PersaccControl; it shows Nmpers and stores the code in
            // Kdpers, the field that Debet and Kredit read.
            list.Add(new
                  ParameterRow("Kdpers=Posisi", 14,
                  BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95));
            list.Add(new ParameterRowNumeric(page, this, "Soawal", 50));
            return list;
		}
    }
}
