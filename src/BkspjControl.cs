/*
 * Keeps the header of a cash accountability book entry, keyed by Unitkey and Nobk, and enforces
 * date and balance rules before it is saved or removed. Behavior splits on the request id: pages
 * whose id starts with 50302 act as a register, where rows are saved without a column label and
 * deleted only while unvalidated. Other pages act as journaling pages that set Tglvalid. Before a
 * journaling save, ValidateValue loads the detail lines of the same header through BkspjdetControl
 * and requires their debit and credit totals to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkspjControl : BaseDataControlUIEntry
    {
        private DateTime _Tglspj = DateTime.Today;
        private DateTime _Tglbk = DateTime.Today;
        /// <summary>
        /// default(DateTime) marks a header that has not been validated; Delete on register pages
        /// checks for exactly this value.
        /// </summary>
        private DateTime _Tglvalid = default(DateTime);
        private string _Nmunit;
        private string _Kdunit;
        private string _Nospj;
        private string _Unitkey;
        private string _Nobk;
        private string _Uraian;
        #region Get/Set Values

        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        public string Nospj
        {
            get { return _Nospj; }
            set { _Nospj = value; }
        }
        public DateTime Tglspj
        {
            get { return _Tglspj; }
            set { _Tglspj = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        public string Nobk
        {
            get { return _Nobk; }
            set { _Nobk = value; }
        }
        public DateTime Tglbk
        {
            get { return _Tglbk; }
            set { _Tglbk = value; }
        }
        public string Uraian
        {
            get { return _Uraian; }
            set { _Uraian = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }


        #endregion

        public new void Insert(string label)
        {
            // Rejects a book date earlier than the SPJ date; both default to today, so a fresh
            // entry passes.
            if (Tglbk < Tglspj)
                throw new Exception("Tanggal bukti kolorari tidak boleh melebihi tanggal SPJ!");
            
            base.Insert(label);
        }

        public new int Update(string label)
        {
            string lbl = "";
            // Register pages save with an empty label; journaling pages save with label "Tglvalid"
            // only after the balance and date checks pass.
            if (GetAdapter().Request["id"].StartsWith("50302"))
            {
                lbl = "";

            }
            else
            {
                Exception ex1 = ValidateValue(GetAdapter());
                if (ex1 != null) throw ex1;

                // A Tglvalid one day before Tglbk throws; equal dates are accepted.
                if( Tglvalid < Tglbk )
                    throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal bukti!");
                
                lbl = "Tglvalid";
            }
            return base.Update(lbl);
        }

        public new int Delete(string label)
        {
            // On register pages a validated header cannot be deleted until Tglvalid is cleared; on
            // other pages no row is removed and the header is saved with label "Draft" instead.
            if (GetAdapter().Request["id"].StartsWith("50302"))
            {
                if(Tglvalid == default(DateTime))
                    return base.Delete(label);
                throw new Exception("Sudah disahkan! Batalkan Tanggal Valid terlebih dahulu sebelum dihapus!");
            }
            return base.Update("Draft");
        }

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "KOROLARI - Pertanggungjawaban Kas";
            p.TitleList = "Pertanggungjawaban Kas";
            p.TitleFilter = "Unit Organisasi";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.PrimaryKeys = new string[] { "Unitkey", "Nobk" };
            p.FindFields = new string[] { "No Buku", "Tgl Buku", "No SPJ", "Uraian" };
            p.ReadOnlyFields = new string[] { "Unitkey" };
            p.WidthForm = "80%";
            p.AllowNulls = new string[] { "Uraian" };
            p.ModeGrid = (int) ModeActionGrid.ForAddEdit;
            // Register pages open in view mode and other pages in edit-grid mode, while the grid
            // itself allows add and edit on both.
            p.ModePage = GetAdapter().Request["id"].StartsWith("50302") ? PageMode.View : PageModeDefault.EditGrid;
            p.EntryStyle = (int)EntryForm.Read;
			p.PageSize = 5;
            p.ValidatedCol = 2;
            return p;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection _cols = new DataControlFieldCollection();
            _cols.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Nobk=No Buku", typeof(String), 15));
            _cols.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglbk=Tgl Buku", typeof(DateTime), 12, HorizontalAlign.Center));
            _cols.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglvalid=Tgl Valid", typeof(DateTime), 12, HorizontalAlign.Center));
            _cols.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Uraian=Uraian", typeof(String)));
            return _cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow _params = new HashTableofParameterRow();
            _params.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false));

            return _params;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // On the register, or for a super user, book date and description can be edited; on
            // journaling pages Tglvalid is added, and those two fields are read-only but for a
            // super user.
            bool bRegister = page.Request["id"].StartsWith("50302") || AllowSuperUser;

            HashTableofParameterRow _params = new HashTableofParameterRow();
            _params.Add(new ParameterRowTextBox(page, this, "Nobk=No Buku", false, 0));
            _params.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupNospj(page, this, false));
            _params.Add(new ParameterRowDate("Tglbk=Tgl Buku", this, bRegister));
            _params.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", bRegister, 0));
            // Tglvalid is offered only on journaling pages, matching Update, which saves that
            // column only there.
            if (!page.Request["id"].StartsWith("50302"))
                _params.Add(new ParameterRowDate("Tglvalid=Tanggal Jurnal", this));

            return _params;
        }

        /// <summary>
        /// Sums Debet and Kredit of every detail line by reflection, so each element must expose
        /// decimal properties with those names or the lookup or cast throws. Example: Debet 100 and
        /// 50 against one Kredit 150 gives 150 = 150 and returns null; Debet 100 against Kredit 90
        /// returns the exception. With no lines both totals are 0 and the check passes.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            BkspjdetControl dc = new BkspjdetControl();
            dc.Unitkey = Unitkey; dc.Nobk = Nobk;
            dc.Parameter = new CoreNET.Common.Base.BaseParameter();
            IList _objs = dc.View("All");

            Decimal nDebet = 0;
            Decimal nKredit = 0;
            for (int i = 0; i < _objs.Count; i++)
            {
                nDebet += (Decimal)((_objs[i].GetType()).GetProperty("Debet").GetValue(_objs[i], null));
                nKredit += (Decimal)((_objs[i].GetType()).GetProperty("Kredit").GetValue(_objs[i], null));
            }

            if (nDebet == nKredit)
                return null;

            return new Exception("Transaksi non kas belum balance. Tidak bisa dijurnal!");
        }
    }

}
