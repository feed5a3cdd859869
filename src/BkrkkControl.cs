/*
 * Defines a voucher entity with list and entry screens, plus a subclass that changes only the page
 * mode. Behaviour branches on whether the request's id parameter begins with 50302. With that
 * prefix, Update skips all checks, and Delete removes a row only while Tglvalid is unset. Without
 * it, Update first requires the detail lines from BkrkkdetControl to balance, and Delete becomes
 * an update with the Draft statement label. Insert saves the record and then runs the
 * TransferBkrkk procedure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkrkkControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Nmunit;
        public string Nmunit { get { return _Nmunit; } set { _Nmunit = value; } }
        private string _Kdunit;
        public string Kdunit { get { return _Kdunit; } set { _Kdunit = value; } }
        private string _Idxttd;
        public string Idxttd { get { return _Idxttd; } set { _Idxttd = value; } }
        string _Keybend;
        public string Keybend { get { return _Keybend; } set { _Keybend = value; } }
        string _Nobkuskpd;
        public string Nobkuskpd { get { return _Nobkuskpd; } set { _Nobkuskpd = value; } }
        string _Nosp2d;
        public string Nosp2d { get { return _Nosp2d; } set { _Nosp2d = value; } }
        DateTime _Tglbkuskpd = DateTime.Today;
        public DateTime Tglbkuskpd { get { return _Tglbkuskpd; } set { _Tglbkuskpd = value; } }
        /// <summary>
        /// The default DateTime value marks a record whose journal date has not been set; Delete
        /// compares against exactly this value.
        /// </summary>
        DateTime _Tglvalid = new DateTime();
        public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }
        string _Unitkey;
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        string _Uraian;
        public string Uraian { get { return _Uraian; } set { _Uraian = value; } }
        string _Nobk;
        public string Nobk { get { return _Nobk; } set { _Nobk = value; } }
        DateTime _Tglbk = DateTime.Today;
        public DateTime Tglbk{get{return _Tglbk;}set{_Tglbk=value;}}

        public void Insert(string label)
        {
                // Rejects a voucher dated before its BKU date; the check runs before anything is
                // saved, so a rejected record writes nothing.
                if (this.Tglbk < this.Tglbkuskpd) throw new Exception("Tanggal bukti kolorari tidak boleh melebihi tanggal BKU!");
                base.Insert(label);
                // Runs only after base.Insert returns; if the insert throws, no transfer is
                // attempted.
                this.TransferRek();
        }

        private void TransferRek()
        {
            try
            {
                // Any exception from the TransferBkrkk procedure is discarded, so Insert completes
                // even when the transfer fails.
                this.ExecSP("TransferBkrkk");               
            }
            catch (Exception) { }
        }

        public int Update(string label)
        {
            String lbl = "";
            // With the 50302 prefix, the update uses an empty statement label and skips both the
            // balance check and the date check.
            if (this.GetAdapter().Request["id"].StartsWith("50302"))
            {
                lbl = "";
            }
            else
            {
                // Outside that prefix, a journal date is saved only when the detail lines balance
                // and Tglvalid is not earlier than Tglbk; the update then uses the Tglvalid
                // statement label.
                Exception e = ValidateValue(this.GetAdapter());
                if (e != null) throw e;
                if (this.Tglvalid < this.Tglbk) throw new Exception("Tanggal jurnal tidak boleh melebihi tanggal bukti!");
                lbl = "Tglvalid";
            }
            return base.Update(lbl);
        }

        public int Delete(string label)
        {

            // On the 50302 path, a row is deleted only while Tglvalid still holds the default
            // DateTime, so a set journal date must be cleared first. On any other path, nothing is
            // deleted and an update runs with the Draft label instead.
            if (this.GetAdapter().Request["id"].StartsWith("50302"))
            {
                if (this.Tglvalid == new DateTime())
                {
                    return base.Delete(label);
                }
                else throw new Exception("Sudah disahkan! Batalkan Tanggal Valid terlebih dahulu sebelum dihapus!");
            }
            else return base.Update("Draft");
        }

        /// <summary>
        /// Records are keyed by Unitkey plus Nobk, and Uraian may be null; ModePage is 21 for ids
        /// starting with 50302 and 26 otherwise.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "KOROLARI - Pengeluaran Kas";
            props.TitleList = "Pengeluaran Kas";
            props.TitleFilter = "Unit Organisasi";
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";
            props.PrimaryKeys = new String[] { "Unitkey","Nobk"};
            props.FindFields = new string[] {"No Buku", "Tgl Buku", "No BKU", "Uraian" };
            props.ReadOnlyFields = new string[] { "Unitkey" };            
            props.WidthForm = "80%";
            props.AllowNulls = new string[] { "Uraian" };
            props.ModeGrid = 6;
            props.ModePage = this.GetAdapter().Request["id"].StartsWith("50302") ? 21 : 26;
            props.EntryStyle = 1;
            props.PageSize = 5;            
            props.ValidatedCol = 2;            
            return props;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetLinkBoundField("Nobk=No Buku", typeof(string),20));
            cols.Add(Fields.GetTextBoundField("Tglbk=Tgl Buku", typeof(DateTime), 12, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Tglvalid=Tgl Valid", typeof(DateTime), 12, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Uraian=Uraian",typeof(String)));           
            return cols;
        }

         public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();
            ParameterRow p = ParameterRowValid49.GetRowLookupUnitkey(page,this, false);            
            list.Add(p,1);
            return list;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Voucher date and description are editable on the entry screen or for a super user;
            // the journal date row appears outside the entry screen.
            Boolean allow = page.Request["id"].StartsWith("50302") || this.AllowSuperUser;
            HashTableofParameterRow list = new HashTableofParameterRow();
            list.Add(new ParameterRowTextBox(page,this, "Nobk=No Buku",false));
            list.Add(ParameterRowValid49.GetRowLookupBkusp2d(page, this, false));
            list.Add(new ParameterRowDate("Tglbk=Tgl Buku",this, allow));
            list.Add(new ParameterRowMemo(page,this, "Uraian=Uraian",allow));
            if (!page.Request["id"].StartsWith("50302")){
                // The journal date row is added without an editability argument, unlike the
                // voucher date and description rows above it.
                list.Add(new ParameterRowDate("Tglvalid=Tanggal Jurnal",this));
            }
            return list;
        }

        public new Exception ValidateValue(HttpContext page)
        {
            // Loads every detail line for this Unitkey and Nobk with the All label and sums Debet
            // and Kredit through reflection; the unboxing casts require both properties to hold
            // decimals. Example: lines of 100/0 and 0/100 total 100 each, so null is returned. An
            // empty detail list totals 0 and 0, which also counts as balanced.
            BkrkkdetControl dc = new BkrkkdetControl();
            dc.Unitkey = this.Unitkey;
            dc.Nobk=this.Nobk;
            dc.Parameter = new BaseParameter();
            IList list = dc.View("All");
            decimal totaldebet = 0;
            decimal totalkredit = 0;
            for (int i = 0; i < list.Count; i++)
            {
                totaldebet = totaldebet + (decimal)(list[i].GetType().GetProperty("Debet").GetValue(list[i],null));
                totalkredit = totalkredit + (decimal)(list[i].GetType().GetProperty("Kredit").GetValue(list[i], null));
            }
            // The error is returned, not thrown, so Update decides whether to throw it.
            return (totaldebet == totalkredit) ? null : new Exception("Transaksi non kas belum balance. Tidak bisa dijurnal!");
        }
    }

    /// <summary>
    /// Reuses all of BkrkkControl under the Bkrkk XML name and replaces only the page mode.
    /// </summary>
    [Serializable]
    public class BkrkkLOControl : BkrkkControl, IDataControlUIEntry
    {
        public BkrkkLOControl()
        {
            this.XMLName = "Bkrkk";
        }

        public new IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.ModeGrid = 6;
            // The whole id is parsed as a number, so a non-numeric id throws FormatException. Only
            // id 5070601 gets mode 21; this replaces the prefix-based value set by the base
            // method.
            props.ModePage = Int64.Parse(this.GetAdapter().Request["id"]) == 5070601 ? 21 : 26;
            return props;
        }
    }
}
