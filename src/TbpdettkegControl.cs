/*
 * Handles one per-Kegunit line under a parent TbpdettControl record and keeps the parent in step.
 * Insert and Delete always follow with UpdateParent, which runs the parent's "Total" statement for
 * the same Unitkey, Notbp, Keybend and Nojetra. Update writes first and then runs the base-class
 * validators. If the value check fails, Nilai is restored from the session copy under
 * SESSION_CURRENT_OBJECT and rewritten before the exception is thrown. If the total check fails,
 * the parent is also adjusted. SetFilterKey takes the keys from the parent record, and SetParamKey
 * passes them on to a Kegunit lookup child.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    #region TbpdettkegControl

	/// <summary>
	/// This object represents the properties and methods of a Bpdett.
	/// </summary>
	[Serializable]
    public class TbpdettkegControl : TbpdettControl, IDataControlUIEntry
    {
        #region Constructor
        public TbpdettkegControl() : base()
        {
            // Assigns "Tbpdettkeg" after the base constructor has run, so this value replaces
            // anything the base assigned to XMLName.
            this.XMLName = "Tbpdettkeg";
        }
        #endregion

        #region IDataControl Members

        /// <summary>
        /// Insert input
        /// </summary>
        public void Insert(string label)
        {
            // New lines always start with Nilai 0, whatever the form held; the amount is set
            // through a later Update.
            Nilai = 0;
            base.Insert(label);
            UpdateParent();
        }

        /// <summary>
        /// Update input
        /// </summary>
        public int Update(string label)
        {
            HttpContext page = GetAdapter();
            int i= base.Update(label);
            
            // Super users skip the value check; the parent total is still refreshed.
            if (AllowSuperUser) { UpdateParent(); return i; }
            if (i > 0)
            {
                // This is the one-argument ValidateValue from the base class. On failure the
                // earlier Nilai is written back, and no parent refresh happens, because
                // UpdateParent is only reached after this check passes.
                Exception e = this.ValidateValue(page);
                if (e != null)
                {
                    TbpdettControl old = (TbpdettControl)page.Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = old.Nilai;
                    i = base.Update(label);
                    throw e;
                }

                // The parent is recomputed before ValidateTotal runs with n = 1, so that the
                // parent already reflects the new amount when the total is checked.
                UpdateParent();
                e = this.ValidateTotal(page, 1);
                if (e != null)
                {
                    // On a failed total, the parent's "Totalupdate" statement runs with the four
                    // parent keys before the line's Nilai is restored and rewritten. The exception
                    // is thrown only after both writes and the final UpdateParent.
                    TbpdettControl control = new TbpdettControl();
                    control.Unitkey = this.Unitkey;
                    control.Notbp = this.Notbp;
                    control.Keybend = this.Keybend;
                    control.Nojetra = this.Nojetra;
                    control.Update("Totalupdate");

                    TbpdettControl old = (TbpdettControl)page.Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = old.Nilai;
                    // Parent total is recomputed again after this rollback write.
                    i = base.Update(label);
                    UpdateParent();
                    throw e;
                }
            }
            return i;
        }

        /// <summary>
        /// Deletes the line, then runs UpdateParent so the parent is recomputed without it.
        /// </summary>
        public int Delete(string label)
        {
            int i =  base.Delete(label);
            UpdateParent();
            return i;
        }

        public System.Collections.IList View(string label)
        {
            System.Collections.IList list = base.View(label);
            return list;
        }
        #endregion
        #region Method

        /// <summary>
        /// Uses only Unitkey, Notbp, Keybend and Nojetra, so these must already be set
        /// (SetFilterKey does this) before any write that calls it.
        /// </summary>
        public void UpdateParent()
        {
            TbpdettControl control = new TbpdettControl();
            control.Unitkey = this.Unitkey;
            control.Notbp = this.Notbp;
            control.Keybend = this.Keybend;
            control.Nojetra = this.Nojetra;
            control.Update("Total");
        }

        /// <summary>
        /// Set pk parameter child when ManyToOneControl
        /// </summary>
        /// <param name="dc"></param>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // Only children whose type name contains "Kegunit" are filled; any other child is
                // left untouched.
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    // Loads the session user's UserkegControl by "PK" to get Unituserid, and turns
                    // a null into an empty string.
                    WebuserControl sess = (WebuserControl)base.GetAdapter().Session["DataUser"];
                    UserkegControl user = new UserkegControl();
                    user.Userid = sess.Userid.Trim();
                    user.Load("PK");
                    string uid = sess.Userid.Trim();
                    string unit = user.Unituserid;
                    if (unit == null) unit = "";
                    // When the "userkeg" setting is "Y" and the user's Groupid is not "1", the
                    // lookup is narrowed to that user and unit; otherwise both are cleared. Any
                    // error in this block is swallowed.
                    if ((WebsetControl.GetValset(this.GetAdapter(), "userkeg").Equals("Y")) && (sess.Groupid.Trim() != "1"))
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, uid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unit, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
                }
            }
            catch (Exception) { } //ignore
        }

        #endregion

        #region IDataControlUIEntry Members

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetTextBoundField("Nukeg=Kode", typeof(string), 30));
            fields.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return fields;
        }

        public IProperties GetProperties()
        {
            ViewListProperties lp = (ViewListProperties) base.GetProperties();
            lp.TitlePage = "Pelimpahan Uang Per Kegiatan";
            lp.TitleList = "Kegiatan";

            lp.PrimaryKeys = new string[] { "Keybend", "Nojetra", "Unitkey", "Notbp", "Kdkegunit" };
            lp.ReadOnlyFields = new string[] { "Keybend", "Keybendparent", "Nojetra", "Unitkey", "Kdunit", "Notbp", "Mtgkey", "Rekbend", 
                        "Jab_bend", "Nama", "Kdstatus", "Tglvalid", "Kdtahap" };

            lp.EntryStyle = 1;
            // Until Tglvalid passes CommonMethods.IsSah the grid is mode 6 and the page is mode
            // 23; after that they are 0 and 22.
            lp.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 6;
            lp.ModePage = CommonMethods.IsSah(Tglvalid) ? 22 : 23;
            lp.RefreshParent = true;

            return lp;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            // Two entries: the Kegunit tree lookup with refresh enabled, and an editable Nilai
            // text box.
            entries.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            entries.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0).SetEditable(true), 3);
            return entries;
        }

     
        public void SetPrimaryKey()
        {

        }

        /// <summary>
        /// Copies eight key and date fields from the parent by reflection, in this order. There is
        /// no try block, so a missing property, or a null unboxed to DateTime, throws to the
        /// caller.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            Kdtahap = (string) bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Kdunit = (string)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            Notbp = (string)bo.GetType().GetProperty("Notbp").GetValue(bo, null);
            Keybend = (string)bo.GetType().GetProperty("Keybend").GetValue(bo, null);
            Keybendparent = (string)bo.GetType().GetProperty("Keybendparent").GetValue(bo, null);
            Nojetra = (string)bo.GetType().GetProperty("Nojetra").GetValue(bo, null);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }
        #endregion
    }
    #endregion
}
