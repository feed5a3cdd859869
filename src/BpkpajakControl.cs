/*
 * Lists and edits tax book rows that belong to one BPK. SetFilterKey copies the parent's keys and
 * validation date by reflection, and GetProperties then uses that date to choose grid and page
 * modes. GetEntries and GetColumns define the entry form and the grid. Insert takes the row number
 * from the chosen parameter key before the base insert. The filter key must be set before
 * properties are read, or Tglvalid keeps its default value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Rincian Buku Kas per BPK
	/// </summary>
	[Serializable]
	public class BpkpajakControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Unitkey;
		private string _Nobkpajak;
		private string _Nobpk;
		private string _Kdkegunit;
		private string _Nukeg;
		private string _Nukegunit;
		private string _Nmkegunit;
		private string _Keybend;
		private string _Kdstatus;
		private string _Uraian;
		private decimal _Nilai;
        private DateTime _Tglvalid;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Nobkpajak
        {
            get { return _Nobkpajak; }
            set { _Nobkpajak = value; }
        }

        public string Nobpk
        {
            get { return _Nobpk; }
            set { _Nobpk = value; }
        }

        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        public string Nukegunit
        {
            get { return _Nukegunit; }
            set { _Nukegunit = value; }
        }

        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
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

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public new void Insert(string label)
        {
            // The number comes from the selected key rather than from typed input, which fits
            // Nobkpajak being listed as read-only.
            Nobkpajak = Parameter.Key;
            base.Insert(label);
        }

        /// <summary>
        /// Hides the base AfterSave with an empty body, so a call made through this type does
        /// nothing after saving.
        /// </summary>
        public new void AfterSave()
        {

        }

        public new void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Each value is read by name through reflection, so the parent object must expose a
            // property with exactly this name and type, or GetProperty returns null and the call
            // throws. Tglvalid is unboxed to DateTime, so a null value there also throws.
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Nobpk = (string)bo.GetType().GetProperty("Nobpk").GetValue(bo, null);
            Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            Keybend = (string)bo.GetType().GetProperty("Keybend").GetValue(bo, null);
            Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            // Names follow the "Property=Caption" form, so this column binds Nobkpajak and shows
            // it as "Nomor", the caption that FindFields searches.
            fields.Add(Fields.GetLinkBoundField("Nobkpajak=Nomor", typeof(string), 20));
            fields.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return fields;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();
            // The status choices come from the "Bkpajak35" list, and refreshing is allowed on this
            // row.
            list.Add(new ParameterRow("Kdstatus=Jenis Bukti", 12,
                StattrsControl.GetList("Bkpajak35"), "Kdstatus=Lblstatus", 0).SetAllowRefresh(true));
            list.Add(new ParameterRowTextBox(page, this, "Nobkpajak=Nomor",false, 50));
            list.Add(new ParameterRowMemo(page, this, "Uraian", true).SetAllowEmpty(true));
            return list;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties properties =
                (ViewListProperties)base.GetProperties();
            properties.TitleList = "Buku Pajak";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.PrimaryKeys = new string[] { 
                "Unitkey","Nobpk"
            };
            properties.ReadOnlyFields = new string[] { 
                "Unitkey","Kdkegunit","Nobkpajak","Nobpk","Keybend","Kdstatus"
            };
            properties.FindFields = new string[] { "Nomor", "Uraian" };
            properties.TitleLinks = new String[] { "Rincian BPK", "Buku Pajak" };
            // Both modes turn on whether the parent's validation date counts as valid. Valid gives
            // grid mode 0 and page mode 22; otherwise the result is grid mode 6 and page mode 21.
            properties.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 6;
            properties.ModePage = CommonMethods.IsSah(Tglvalid) ? 20 + 2 : 20 + 1;
            properties.EntryStyle = 2;
            return properties;
        }
	}
}
