/*
 * Keeps detail rows that each hold one amount, Nilai, and shows it as a debit or a credit
 * depending on the position code Kdpers ("D" or "K"). SetFilterKey copies Unitkey and Nobk from
 * the parent BkspjControl, which ties the rows to that parent. The grid lists code, description,
 * Debet and Kredit, and the entry form edits the lookup, the position and the amount.
 * ValidateTotal loads the "All" rows and hands them, with the request id, to Utility49.CekBalance.
 * The request id also decides whether the page opens in admin or view-only grid mode.
 */
using System;
using System.Collections;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class BkspjdetControl : BaseDataControlUIEntry, IDataControlUI
	{
		private string _Kdkhusus;
		private string _Kdper;
		private string _Mtgkey;
		private string _Mtglevel;
		private string _Nmper;
		private string _Type;
		private string _Kdpers;
		private string _Nmpers;
		private string _Nobk;
		private string _Nospj;
		/// <summary>
		/// _Tglbk starts as today's date, while _Tglvalid starts at DateTime's default of
		/// 0001-01-01.
		/// </summary>
		private DateTime _Tglbk = DateTime.Today;
		private DateTime _Tglvalid = new DateTime();
		private string _Unitkey;
		private string _Uraian;
		private decimal _Nilai;
		/// <summary>
		/// Starts as "0", the same value SetPageKey assigns.
		/// </summary>
		private string _Jenis = "0";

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
		public string Nobk
		{
			get { return _Nobk; }
			set { _Nobk = value; }
		}
		public string Nospj
		{
			get { return _Nospj; }
			set { _Nospj = value; }
		}
		public DateTime Tglbk
		{
			get { return _Tglbk; }
			set { _Tglbk = value; }
		}
		public DateTime Tglvalid
		{
			get { return _Tglvalid; }
			set { _Tglvalid = value; }
		}
		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}
		public string Uraian
		{
			get { return _Uraian; }
			set { _Uraian = value; }
		}
		public decimal Nilai
		{
			get { return _Nilai; }
			set { _Nilai = value; }
		}
		public string Jenis
		{
			get { return _Jenis; }
			set { _Jenis = value; }
		}
        /// <summary>
        /// Debet and Kredit share the single Nilai field. The getter returns Nilai only when Kdpers
        /// is exactly "D" and returns 0 otherwise. The setter writes only in that case and ignores
        /// the value otherwise. Example: Kdpers "K" with Nilai 500 gives Debet 0 and Kredit 500,
        /// and setting Debet to 700 leaves Nilai at 500. A null or lowercase Kdpers makes both
        /// columns read 0.
        /// </summary>
        public decimal Debet
        {
            get
            {
                if(Kdpers == "D")
                    return _Nilai;
                return 0;
            }
            set { if (Kdpers == "D") _Nilai = value; }
        }
        public decimal Kredit
        {
            get
            {
                if(Kdpers == "K")
                    return _Nilai;
                return 0;
            }
            set { if (Kdpers == "K") _Nilai = value; }
        }

		/// <summary>
		/// Works on a fresh instance with Unitkey and Nobk set to empty strings rather than left
		/// null, then runs the "All" statement.
		/// </summary>
		public static IList ViewAll()
		{
			BkspjdetControl bo = new BkspjdetControl();
			bo.Unitkey = "";
			bo.Nobk = "";
			IList result = bo.View("All");
			return result;
		}

        /// <summary>
        /// The request's "id" must hold a 64-bit integer, because Int64.Parse throws when it is
        /// missing or not numeric. The method returns whatever Exception CekBalance gives back
        /// instead of throwing it.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            IList entries = View("All");
            return Utility49.CekBalance(page, Int64.Parse(page.Request["id"]), entries);
        }

        /// <summary>
        /// This uses "new", not "override", so a caller holding the base type gets the base
        /// properties. Rows load with the "PK" statement and list with "All". An id starting with
        /// "50302" gets the admin grid with Delete and Sort. Any other id gets the view-only grid
        /// with Add. A request with no "id" fails on StartsWith.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "KOROLARI - PERTANGGUNGJAWABAN KAS";
            p.TitleList = "RINCIAN - PERTANGGUNGJAWABAN KAS";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian", "Persamaan" };
            p.ReadOnlyFields = new string[] { "Kdper", "Nmper", "Unitkey", "Nobk" };
            p.WidthForm = "80%";
            if (GetAdapter().Request["id"].StartsWith("50302"))
            {
                p.ModeGrid = ViewListProperties.GridMode.admin;
                p.ModePage = ViewListProperties.PageMode.View | ViewListProperties.PageMode.Edit | ViewListProperties.PageMode.Delete | ViewListProperties.PageMode.Sort | ViewListProperties.PageMode.Filter;
            }
            else
            {
                p.ModeGrid = ViewListProperties.GridMode.viewonly;
                p.ModePage = ViewListProperties.PageMode.View | ViewListProperties.PageMode.Edit | ViewListProperties.PageMode.Add | ViewListProperties.PageMode.Filter;
            }
            // Four entries, one for each of the four columns GetColumns returns.
            p.Footers = new int[] { 0, 2, 1, 1 };
            p.EntryStyle = ViewListProperties.EntryStyles.SingleColumn;
            return p;
        }


        /// <summary>
        /// Debet and Kredit are computed properties, so each row shows its amount in only one of
        /// the two columns.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Debet", typeof(decimal), 15));
            fields.Add(Fields.GetTextBoundField("Kredit", typeof(decimal), 15));
            return fields;
        }
        /// <summary>
        /// The cast requires bo to be a BkspjControl; any other type throws InvalidCastException
        /// before the keys are copied.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = ((BkspjControl)bo).Unitkey;
            Nobk = ((BkspjControl)bo).Nobk;
        }
        public void SetPageKey(HttpContext page)
        {
            // Ignores page and always resets Jenis to "0".
            Jenis = 0.ToString();
        }
        public void SetPrimaryKey()
        {
            // A new row starts in the "D" position, so its amount appears as a debit until Kdpers
            // is changed.
            Kdpers = "D";
        }

        /// <summary>
        /// Builds three rows in order: the lookup row, a Posisi list filled from PersaccControl
        /// that shows Kdpers=Nmpers, and a numeric row for Nilai.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow arlArrayList = new HashTableofParameterRow();

            //Prev item added below here
            arlArrayList.Add(
                ParameterRowValid49.GetRowLookupMatang(page, this, false));

            arlArrayList.Add(
                new ParameterRow("Kdpers=Posisi",
                ParameterRow.LookupTypes.None,
                BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95));

            arlArrayList.Add(
                new ParameterRowNumeric(page, this, "Nilai", 50));

            return arlArrayList;
        }
	}
}
