/*
 * Links BPK records to an SPJ header and updates the linked BpkControl record each time a link is
 * added or removed. Insert takes Nobpk from the parameter key and saves the link. It then loads
 * the BPK, sets its Tglvalid to the SPJ date and updates it with the "Sah" label. Delete removes
 * the link and updates the BPK with "Draft", and AfterSave and AfterDelete both run
 * "TransferBPKkeSPJ". GetProperties locks the list for two page ids or once Tglsah passes IsSah.
 * BpkspjkorControl repeats this flow through the "Bpkspj" statements and a "Koreksi" view.
 */
using System;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using System.Web;
using System.Collections;
using System.Data;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    #region public class BpkspjControl : BaseDataControlUI {496
    /// <summary>
    /// One row per linked BPK, keyed by Unitkey and Nobpk; most other properties mirror the SPJ
    /// header copied in SetFilterKey.
    /// </summary>
    [Serializable]
    public class BpkspjControl : BaseDataControlUI
    {
        decimal _Nilai = 0;
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        string _Nobpk;
        public string Nobpk
        {
            get { return _Nobpk; }
            set { _Nobpk = value; }
        }

        /// <summary>
        /// Only Tglbpk defaults to today; the other dates start at DateTime.MinValue until
        /// SetFilterKey or a load fills them.
        /// </summary>
        DateTime _Tglbpk = DateTime.Today;
        public DateTime Tglbpk
        {
            get { return _Tglbpk; }
            set { _Tglbpk = value; }
        }

        string _Uraibpk;
        public string Uraibpk
        {
            get { return _Uraibpk; }
            set { _Uraibpk = value; }
        }

        string _Nospj;
        public string Nospj
        {
            get { return _Nospj; }
            set { _Nospj = value; }
        }

        string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        int _Idxkode = 0;
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        string _Kdstatus;
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        string _Keybend;
        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        DateTime _Tglspj = new DateTime();
        public DateTime Tglspj
        {
            get { return _Tglspj; }
            set { _Tglspj = value; }
        }

        /// <summary>
        /// GetProperties reads Tglsah to decide whether the list is locked.
        /// </summary>
        DateTime _Tglsah = new DateTime();
        public DateTime Tglsah
        {
            get { return _Tglsah; }
            set { _Tglsah = value; }
        }

        DateTime _Tglvalid = new DateTime();
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        string _Kdkegunit;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        public void Insert(string label)
        {
            // The whole parameter key becomes Nobpk, with no splitting or trimming.
            Nobpk = Parameter.Key;
            base.Insert(label);

            try
            {
                // Runs after the link is inserted. Errors are passed on to the caller.
                BpkControl bpk = new BpkControl();
                bpk.Unitkey = Unitkey;
                bpk.Nobpk = Nobpk;
                // Loading by Unitkey and Nobpk fills the BpkControl's other fields. Tglvalid is
                // then replaced with the SPJ date before the "Sah" update runs.
                bpk.Load("PK");
                bpk.Tglvalid = Tglspj;
                bpk.Update("Sah");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Delete(string label)
        {
            // The delete runs first; an exception from the BpkControl update below propagates, and
            // r is then not returned.
            int r = base.Delete(label);

            try
            {
                // Unlike Insert, no Load runs here: only Unitkey and Nobpk are set before the
                // "Draft" update.
                BpkControl bpk = new BpkControl();
                bpk.Unitkey = Unitkey;
                bpk.Nobpk = Nobpk;
                bpk.Update("Draft");
            }
            catch (Exception)
            {
                throw;
            }

            return r;
        }

        public void AfterSave()
        {
            // AfterSave and AfterDelete run the same procedure and ignore its result.
            base.ExecSP("TransferBPKkeSPJ");
        }

        public void AfterDelete()
        {
            base.ExecSP("TransferBPKkeSPJ");
        }        

        /// <summary>
        /// Always returns null, so saves through this class never fail a total check.
        /// </summary>
        public Exception ValidateTotal(HttpContext page)
        {
            return null;
        }        

        public IProperties GetProperties()
        {
            ViewListProperties d = (ViewListProperties)base.GetProperties();
            d.TitlePage = "Bpkspj";
            d.TitleList = "Rincian SPJ";
            d.TitleFilter = "Bpkspj";
            d.StatementLabelForDeleteList = "";
            d.StatementLabelForLoadList = "PK";
            d.StatementLabelForSaveList = "";
            d.StatementLabelForViewList = "All";
            d.FindFields = new string[] { "Kode", "Uraian" };
            d.LookupFindFields = new string[] { "Nomor", "Uraian", "Bendahara" };
            d.WidthLookup = new int[] { 10, 20, 40, 30 };

            d.PrimaryKeys = new string[] { "Unitkey", "Nobpk" };
            d.ReadOnlyFields = new string[] { "Nospj", "Unitkey", "Idxkode", "Keybend", "Kdstatus", "Tglspj", "Tglsah" };
            d.WidthForm = "80%";
            // Request["id"] is parsed as a long, which throws if the id is missing or not numeric.
            // The two listed ids force a view-only grid. Otherwise IsSah(Tglsah) gives view-only,
            // and any other case uses the Delete result mode. For example, id 50203 is view-only
            // whatever Tglsah holds.
            d.ModeGrid = (long.Parse(GetAdapter().Request["id"]) == 50203 || long.Parse(GetAdapter().Request["id"]) == 413080202) ?
                Convert.ToInt16(ReferenceNT.SQLResultMode.ViewOnly) : CommonMethods.IsSah(Tglsah) ? Convert.ToInt16(ReferenceNT.SQLResultMode.ViewOnly) :
                Convert.ToInt16(ReferenceNT.SQLResultMode.Delete);

            // The page follows the same three-way choice. It offers no actions for the two ids or
            // a passing Tglsah; otherwise it offers insert, update, delete and lookup, but not
            // find.
            d.ModePage = (long.Parse(GetAdapter().Request["id"]) == 50203 || long.Parse(GetAdapter().Request["id"]) == 413080202) ?
                Convert.ToInt16(ReferenceNT.ManipulationMode.None) : CommonMethods.IsSah(Tglsah) ? Convert.ToInt16(ReferenceNT.ManipulationMode.None) :
                Convert.ToInt16(ReferenceNT.ManipulationMode.Insert | ReferenceNT.ManipulationMode.Update | ReferenceNT.ManipulationMode.Delete | ReferenceNT.ManipulationMode.Lookup);

            d.TitleLinks = new string[] { "BPK", "Rincian SPJ" };
            d.EntryStyle = Convert.ToInt16(ReferenceNT.EntryStyle.Web);
            d.Footers = new int[] { 0, 0, 2, 1 };
            return d;
        }

        #region public override CoreNET.Common.Base.Charge[] GetCharge() {
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection c = new DataControlFieldCollection();
            c.Add(Fields.GetTextBoundField("Nobpk=No.BPK", typeof(string),15));
            c.Add(Fields.GetTextBoundField("Tglbpk=Tanggal", typeof(DateTime),10));
            c.Add(Fields.GetTextBoundField("Uraibpk=Uraian"));
            c.Add(Fields.GetTextBoundField("Nilai", typeof(decimal),15));
            return c;
        }

        public CoreNET.Common.UI.HashTableofParameterRow GetFilters(HttpContext page)
        {
            // Returns an empty table, so this list adds no filter parameters.
            CoreNET.Common.UI.HashTableofParameterRow filters = new CoreNET.Common.UI.HashTableofParameterRow();
            return filters;
        }

        public void SetFilterKey(CoreNET.Common.Base.BaseBO bo)
        {
            base.SetFilterKey(bo);

            // Each value is read from the parent by property name, and a missing property throws.
            // Idxkode must be a boxed int, or the unboxing cast fails.
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null); ;
            Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null); ;
            Nospj = (string)bo.GetType().GetProperty("Nospj").GetValue(bo, null); ;
            Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null); ;
            Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null); ;
            Keybend = (string)bo.GetType().GetProperty("Keybend").GetValue(bo, null); ;
            Tglspj = (DateTime)bo.GetType().GetProperty("Tglspj").GetValue(bo, null); ;
            Tglsah = (DateTime)bo.GetType().GetProperty("Tglsah").GetValue(bo, null); ;

            // When the "spjupbend" setting is "T" and Kdstatus is "42", Keybend is cleared to an
            // empty string; any other combination keeps the parent's value. A null setting makes
            // the Equals call throw.
            if (WebsetControl.GetValset(GetAdapter(), "spjupbend").Equals("T") && Kdstatus == "42")
            {
                Keybend = "";
            }
        }

        public void SetPrimaryKey()
        {
        }

        public void SetPageKey(HttpContext page) { }
        #endregion
    }
    #endregion

    /// <summary>
    /// Runs the same link-and-update flow as BpkspjControl, but passes the "Bpkspj" statement name
    /// explicitly to the two-argument base methods.
    /// </summary>
    [Serializable]
    public class BpkspjkorControl : BpkspjControl
    {
        public System.Collections.IList View(string label)
        {
            // The label argument is ignored; the view always uses the "Koreksi" statement.
            return base.View("Bpkspj", "Koreksi");
        }

        public void Insert(string label)
        {
            Nobpk = Parameter.Key;
            // Calls the base class's two-argument Insert, so BpkspjControl.Insert and its BPK step
            // are not reused; the same "Sah" step is therefore repeated below.
            base.Insert("Bpkspj", label);

            try
            {
                BpkControl bpk = new BpkControl();
                bpk.Unitkey = Unitkey;
                bpk.Nobpk = Nobpk;
                bpk.Load("PK");
                bpk.Tglvalid = Tglspj;
                bpk.Update("Sah");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public int Delete(string label)
        {
            // Deletes through the "Bpkspj" statement, then updates the BPK with "Draft" as
            // BpkspjControl does.
            int r = base.Delete("Bpkspj", label);
            try
            {
                BpkControl bpk = new BpkControl();
                bpk.Unitkey = Unitkey;
                bpk.Nobpk = Nobpk;
                bpk.Update("Draft");
            }
            catch (Exception)
            {
                throw;
            }

            return r;
        }

        public void AfterSave()
        {
            base.ExecSP("TransferBPKkeSPJ");
        }
        public void AfterDelete()
        {
            base.ExecSP("TransferBPKkeSPJ");
        }

        public int Update(string label)
        {
            return base.Update("Bpkspj", label);
        }

        public IProperties GetProperties()
        {
            // Returns BpkspjControl's settings unchanged, including its page-id and Tglsah checks.
            ViewListProperties d = (ViewListProperties)base.GetProperties();
            return d;
        }
    }
}
