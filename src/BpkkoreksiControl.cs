/*
 * Adapts the BPK business object for a correction screen. It chooses the data source for the list,
 * builds the entry and filter rows, and passes unit and user context into a kegiatan lookup. View
 * picks a stored procedure or the XML-defined base view by Idxkode. GetEntries uses the validation
 * date and the BPK number format to decide which rows can be edited. FilterClick and SetParamKey
 * keep the kegiatan choice tied to the selected unit.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.BO;



namespace Talteno.Valid49.BO
{
    [Serializable()]
	public class BpkkoreksiControl  :BpkControl,IDataControlUIEntry
	{
		public BpkkoreksiControl()
		{
			// The base view in View's non-procedure branch reads its statements under this XML
			// name.
			XMLName="Bpk";
		}
 
        #region UIMethods

        public IList View(string label)
        {
            IList rowList = null;

            // When Idxkode is 2, rows come from the ViewBpkkoreksi stored procedure. Any other
            // value uses the base view with the XML name and the given label.
            if (Idxkode == 2)
                rowList = ExecSP("ViewBpkkoreksi");
            else
                rowList = base.View(XMLName, label, this);

            return rowList;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Editing stays open while Tglvalid holds the default DateTime, or for a super user.
            // For example, a normal user opening a record with a set Tglvalid gets read-only date,
            // payee and description rows.
            bool allowEdit = Tglvalid == new DateTime() || AllowSuperUser;
            // The number box is enabled only when GetFormatNoBPK returns an empty string. Any
            // configured format keeps Nobpk read-only.
            bool allowedit_nomor = GetFormatNoBPK().Equals("");
            
            HashTableofParameterRow listOfRow = new HashTableofParameterRow();
            // Jenis Bukti cannot be edited here but does refresh the form. Its list is filtered by
            // this control's Idxkode and Bend.
            listOfRow.Add(new ParameterRow("Kdstatus=Jenis Bukti", UIParameterType.ParameterLookup_TableList, StattrsControl.GetList("Bpkkoreksi", this.Idxkode, this.Bend), "Kdstatus=Lblstatus").SetEditable(false).SetAllowRefresh(true));
            listOfRow.Add(new ParameterRowTextBox(page, this, "Nobpk=Nomor", false).SetEnable(allowedit_nomor) );
            
            // A date change refreshes the form only in Update mode.
            if (Mode == FormMode.Update)
                listOfRow.Add(new ParameterRowDate("Tglbpk=Tanggal BPK", this).SetEditable(allowEdit).SetAllowRefresh(true));
            else
                listOfRow.Add(new ParameterRowDate("Tglbpk=Tanggal BPK", this).SetEditable(allowEdit));

            // The SP2D lookup row is added only when Kdstatus is "23", and it may be left empty.
            if (Kdstatus == "23") listOfRow.Add(ParameterRowValid49.GetRowLookupSp2dnoval(page, this, false).SetEditable(allowEdit).SetAllowRefresh(false).SetAllowEmpty(true));
            listOfRow.Add(new ParameterRowTextBox(page, this, "Penerima", allowEdit));
            listOfRow.Add(new ParameterRowMemo(page, this, "Uraibpk=Uraian", allowEdit).SetAllowEmpty(true));

            IList iList = new ArrayList();
            iList.Add(new BaseParameter("Tunai", "1"));
            iList.Add(new BaseParameter("Bank", "2"));
            iList.Add(new BaseParameter("Panjar", "3"));

            // Sumber shows Status against the fixed list Tunai 1, Bank 2, Panjar 3, and cannot be
            // edited here.
            listOfRow.Add(new ParameterRow("Status=Sumber", UIParameterType.ParameterLookup_Selfdefined, iList, "Value=Field").SetAllowRefresh(true).SetValue(this.Status).SetEditable(false));

            return listOfRow;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow listOfRow = new HashTableofParameterRow();
            listOfRow.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            listOfRow.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            listOfRow.Add(ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true),1);
            return listOfRow;
        }

        public void FilterClick(object sender)
        {
            base.FilterClick(sender);
            ImageButton i = (ImageButton)sender;
            // Choosing a new unit clears the kegiatan code, number and name, so a kegiatan picked
            // under the previous unit is not kept. The sender must be an ImageButton or the cast
            // throws.
            if (i.CommandArgument.Contains("Kdunit"))
            {
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
            }
        }

        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // Only lookup controls whose type name contains Kegunit get this context. Their
                // properties are set by name through reflection.
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl w = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl uk = new UserkegControl();
                    uk.Userid = w.Userid.Trim();
                    uk.Load("PK");

                    string Userid = w.Userid.Trim();
                    string Unituserid = ((uk.Unituserid == null) ? "" : uk.Unituserid);

                    // If the userkeg setting is Y and the user is not in group 1, the lookup
                    // receives this user's id and Unituserid to narrow it. Unituserid is blank
                    // when none was loaded. Otherwise both values are blanked.
                    if (WebsetControl.GetValset(this.GetAdapter(), "userkeg").Equals("Y") && !w.Groupid.Trim().Equals("1"))
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, Userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, Unituserid, null);
                    }
                    else
                    {

                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }
                    // Unit and stage are copied in either case.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);

                }
            }
            catch (Exception)
            {
                
            }
        }


        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            // Changing a filter refreshes the list.
            p.RefreshFilter = true;
            
            return p;
        }
 
        #endregion
	}
}
