/*
 * Sets up a list-and-entry screen on top of BkustsControl. GetProperties adjusts the base
 * view-list settings: titles, statement labels, search fields, read-only and nullable fields.
 * GetColumns defines the grid columns, and GetEntries builds the entry form rows. The lookup row
 * for bukti is chosen on each GetEntries call from the "tglsp2d" setting read through the adapter.
 */
using System;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class BkujurnalControl : BkustsControl, IDataControlUIEntry
	{
        #region IDataControlUIEntry Members

        public IProperties GetProperties()
        {
            // The cast assumes the base class returns a ViewListProperties; any other IProperties
            // type throws InvalidCastException here.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitlePage = "Jurnal SKPD - Penerimaan";
            properties.TitleList = "Jurnal SKPD - Penerimaan";
            properties.TitleFilter = "Unit Organisasi";

            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "No BKU", "Tanggal BKU", "No.Bukti", "Tanggal Bukti" };

            properties.ReadOnlyFields = new string[] { "Unitkey", "Keybend", "Kode", "Tgl1", "Tgl2", "Hal" };

            properties.WidthForm = "80%";

            properties.AllowNulls = new string[] { "Uraian" };

            properties.ModeGrid = 6;

            properties.ModePage = 23;
            properties.TitleLinks = new string[] { "Penerimaan" };

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();

            // Only this first column is built as a link field. The others are plain text, the date
            // columns are centered, and width arguments are passed for the first five columns
            // only.
            cols.Add(Fields.GetLinkBoundField("Nobkuskpd=No BKU", typeof(string), 20));
            cols.Add(Fields.GetTextBoundField("Tglbkuskpd=Tanggal Kas", typeof(DateTime), 12, HorizontalAlign.Center ));
            cols.Add(Fields.GetTextBoundField("Nobukti=No Bukti", typeof(string), 20));
            cols.Add(Fields.GetTextBoundField("Tglbukti=Tanggal Bukti", typeof(DateTime), 12, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 12, HorizontalAlign.Center));
            cols.Add(Fields.GetTextBoundField("Uraian=Keterangan", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Nmbkas=Nama Buku Kas", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Lblstatus=Jenis Bukti", typeof(string)));
            return cols;
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow pars = new HashTableofParameterRow();

            pars.Add(new ParameterRowTextBox(page, this, "Nobkuskpd=No. BKU", false, 0));
            pars.Add(new ParameterRowDate("Tglbkuskpd=Tanggal BKU", this,false));

            // The Jenis selector offers a single option, "STS", so only that value can be chosen.
            System.Collections.IList sources = new System.Collections.ArrayList();
            sources.Add(new BaseParameter("STS", "STS"));
            // The row can be edited only while Mode equals 1; in every other mode it just shows
            // the current Jenis value.
            pars.Add(new ParameterRow("Jenis=Jenis Bukti", 12, sources, "Value=Field", 0).SetAllowRefresh(true).SetEditable(this.Mode == 1).SetValue(Jenis));
            // The comparison is exact and case-sensitive, so any value other than "T" takes the
            // else branch. A null setting would throw here.
            if (WebsetControl.GetValset(GetAdapter(), "tglsp2d").Equals("T"))
            {
                pars.Add(ParameterRowValid49.GetRowLookupBuktiBkubend(page, this, true));
            }
            else
            {
                pars.Add(ParameterRowValid49.GetRowLookupBuktiBkubendnoval(page, this, true));
            }

            pars.Add(new ParameterRowMemo(page, this, "Uraian", false, 0));
            // Unlike the Tglbkuskpd row, this date row uses the overload without the boolean
            // argument.
            pars.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this));

            return pars;
        }

        #endregion
    }
}
