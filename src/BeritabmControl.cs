/*
 * Variant of BeritaControl that lists records through the "Babm" view, adds Kdstatus to the
 * read-only fields, takes its page mode from the "intaset" setting and offers the "Bastbm" status
 * list in the entry form. The update and delete rules come unchanged from BeritaControl.
 * GetEntries repeats the base class's date-based locking.
 */
using System;
using System.Collections.Generic;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using System.Web.UI.WebControls;
using System.Web.UI;
using CoreNET.Common.Base;
using System.Web;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
	#pragma warning disable 1591
	[Serializable()]
	public class BeritabmControl: BeritaControl , IDataControlUI, IDataControl
    {
		
		public BeritabmControl() {
            // XMLName is set to "Berita" rather than a name of its own.
            XMLName = "Berita";
		}

        public System.Collections.IList View(string label = "")
        {
            // The label argument is ignored; every call passes the "Babm" label and this instance.
            return base.View("Babm", this);
        }

        public IProperties GetProperties()
        {
            var mList = (ViewListProperties)base.GetProperties();
            mList.TitlePage = "Berita Acara";
            mList.TitleList = "Berita Acara";
            mList.TitleFilter = "Berita Acara";
            mList.FindFields = new[] { "No.BA", "Tgl.BA", "Uraian" };
            mList.PrimaryKeys = new[] { "Unitkey", "Noba" };
            mList.ReadOnlyFields = new[] { "Unitkey", "Kdtahap", "Kdkegunit", "Nokon", "Kdstatus" };
            mList.AllowNulls = new[] { "Nokon" };
            mList.WidthForm = "80%";
            // Both branches use ModifyClear. Only ModePage differs: it is 0 when the "intaset"
            // setting is "Y" and 23 otherwise.
            if ((WebsetControl.GetValset(GetAdapter(), "intaset")).Equals("Y"))
            {
                mList.ModeGrid = GridMode.ModifyClear;
                mList.ModePage = 0;
            }
            else
            {
                mList.ModeGrid = GridMode.ModifyClear;
                mList.ModePage = 23;
            }
            mList.RefreshFilter = true;
            return mList;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            cekValid();
            // DateTime.MinValue equals default(DateTime), so the rule matches BeritaControl: the
            // form stays editable only while no validation date is stored.
            var aEditable = (tgl == DateTime.MinValue);
            var mList = new HashTableofParameterRow();
            mList.Add(ParameterRowValid49.GetRowLookupKontrak(page, this).SetAllowRefresh(true));
            // Uses the "Bastbm" status list in place of "Bast".
            mList.Add(new ParameterRow("Kdstatus=Jenis BAST", 12, StattrsControl.GetList("Bastbm"), "Kdstatus=Lblstatus", 0).SetValue(Kdstatus).SetEditable(aEditable));
            mList.Add(new ParameterRowTextBox(page, this, "Noba=No. BA", true).SetEditable(aEditable));
            mList.Add(new ParameterRowDate("Tglba=Tgl. BA", this).SetEditable(aEditable));
            mList.Add(new ParameterRowMemo(page, this, "Uraiba=Uraian", true).SetEditable(aEditable));
            mList.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this).SetEditable(aEditable));
            return mList;
        }
	}
	#pragma warning restore 1591
}
