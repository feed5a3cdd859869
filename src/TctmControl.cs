/*
 * Entry and list controls derived from BkupengeluaranControl. BkupengeluarankegControl uses the
 * request id to choose its page mode and which entry rows appear. It also passes Unitkey, Kdunit
 * and the current tahapan on to child controls. Bkusp2dControl forwards its writes, with XMLName
 * "Bkusp2d", to the base overloads that take an XML name. BkujurpengeluaranControl fills Bend,
 * Jns_bend and Kode in SetPageKey and defines the columns and entries. Its three subclasses reuse
 * all of that, set XMLName to "Bkujurpengeluaran" and change only the titles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class BkupengeluarankegControl : BkupengeluaranControl, IDataControlUIEntry
    {
        /// <summary>
        /// Sets Unitkey, Kdunit and Kdtahap on the child by reflection. If the child lacks one of
        /// them, the exception is discarded and any properties already set stay set.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
                dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc, TahapControl.GetTahapan(GetAdapter()), null);
            }
            catch (System.Exception) { }
        }
        
        /// <summary>
        /// The parsed id is not kept, but the parse throws when the id request parameter is missing
        /// or not a whole number, before any filter is built. The Bend lookup is placed at
        /// LocationType.Parameter1. The Bend, Kegunit tree and both date filters allow refresh.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            long.Parse(GetAdapter().Request["id"]);
            HashTableofParameterRow filters = new HashTableofParameterRow();
            filters.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this, false));
            filters.Add(ParameterRowValid49.GetRowLookupBend(page, this, false).SetAllowRefresh(true), LocationType.Parameter1);
            filters.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
            filters.Add(new ParameterRowDate("Tgl1=Dari Tanggal", this).SetAllowRefresh(true));
            filters.Add(new ParameterRowDate("Tgl2=Sampai Tanggal", this).SetAllowRefresh(true));
            return filters;
        }

        /// <summary>
        /// ModePage ends as 23 when the request id starts with "41902" and as 26 otherwise.
        /// ForceOtentikasi is true only when the superuser setting is "Y". The value is stored on
        /// this control as well as on the returned properties.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "BKU Bendahara Pengeluaran Per Kegiatan";
            prop.TitleList = "BKU Bendahara Pengeluaran Per Kegiatan";

            prop.ModePage = 23;
            prop.DefaultTabListDetil = 1;
            prop.ModeGrid = 6;
            prop.ModePage = GetAdapter().Request["id"].StartsWith("41902") ? 23 : 26;
            prop.TitleLinks = new string[] { "Pengeluaran" };
            prop.ForceOtentikasi = WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y");
            this.ForceOtentikasi = prop.ForceOtentikasi;

            return prop;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, bValidasi is true in two cases: the id starts
        /// with "41901" or "40901" and CommonMethods.IsSah(Tglvalid) is false, or AllowSuperUser is
        /// true. For example, id 41901 with a valid Tglvalid and AllowSuperUser false gives false.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            bool bValidasi = (page.Request["id"].StartsWith("41901")
                || page.Request["id"].StartsWith("40901"))
                && !CommonMethods.IsSah(Tglvalid) || AllowSuperUser;

            // When the nobku setting is "Y", the Nobku box is disabled.
            bool noBku = WebsetControl.GetValset(GetAdapter(),"nobku").Equals("Y");

            HashTableofParameterRow entries = new HashTableofParameterRow();

            ParameterRow noBkuPar = new ParameterRowTextBox(page, this, "Nobku=No. BKU", false, 50);
            noBkuPar.SetEnable(!noBku);
            entries.Add(noBkuPar);

            entries.Add(new ParameterRowDate
            ("Tglbkuskpd=Tanggal BKU", this, bValidasi));
            // The Jenis dropdown built from these choices is editable only when Mode is
            // FormMode.New, and it starts at the current Jenis.
            ArrayList arrJns = new ArrayList();
            arrJns.Add(new BaseParameter("SP2D", "SP2D"));
            arrJns.Add(new BaseParameter("BPK", "BPK"));
            arrJns.Add(new BaseParameter("Panjar", "Panjar"));
            arrJns.Add(new BaseParameter("Pajak", "Pajak"));
            arrJns.Add(new BaseParameter("Pelimpahan Uang", "UP"));
            arrJns.Add(new BaseParameter("Pengembalian", "STS"));
            // jenis bukti
            entries.Add(new ParameterRow
            ("Jenis=Jenis Bukti", HtmlObject.DropDownList, arrJns, "Value=Field", LocationType.None)
                .SetAllowRefresh(true).SetEditable(Mode == FormMode.New).SetValue(Jenis));
            // The bukti lookup receives !bValidasi as its flag, the opposite of the Tglbkuskpd and
            // Uraian rows.
            entries.Add(ParameterRowValid49.GetRowLookupBuktiBkubendKeg(page, this, !bValidasi).SetAllowRefresh(true));
            entries.Add(new ParameterRowMemo
            (page, this, "Uraian", bValidasi, 0).SetAllowEmpty(true));
            // A Tglvalid date entry is added only when bValidasi is false.
            if (!bValidasi)
                entries.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this));
            return entries;
        }
    }

    [Serializable]
    public class Bkusp2dControl : BkupengeluaranControl, IDataControlUIEntry
    {
        public Bkusp2dControl()
        {
            base.XMLName = "Bkusp2d";
        }

        public IList View(string label)
        {
            return base.View(label);
        }

        public BaseBO Load(string label)
        {
            return base.Load(label);
        }

        /// <summary>
        /// Insert, Update and Delete pass XMLName, set to "Bkusp2d" by the constructor, to the base
        /// overloads that take it ahead of the label. View and Load forward unchanged.
        /// </summary>
        public void Insert(string label)
        {
            base.Insert(XMLName, label);
        }

        public int Update(string label)
        {
            return base.Update(XMLName, label);
        }

        public int Delete(string label)
        {
            return base.Delete(XMLName, label);
        }
    }

    [Serializable]
    public class BkujurpengeluaranControl : BkupengeluaranControl, IDataControlUIEntry
    {
        /// <summary>
        /// Bend and Jns_bend both take the bend request value. The catch rethrows, so the "Edit
        /// kode di bendahara!" exception and any failure in _cBend.Load reach the caller. Only an
        /// empty Jab_bend throws; a null one leaves Kode null.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
            Bend = page.Request["bend"];
            Jns_bend = page.Request["bend"];
            try
            {
                // If no code is set, it is loaded from the treasurer's position. An empty code
                // raises the "Edit kode" exception to the caller.
                if (Kode == "" || Kode == null)
                {
                    _cBend.Keybend = Keybend;
                    _cBend.Load("PK");
                    Kode = _cBend.Jab_bend;
                    if (Kode == "")
                    {
                        throw new Exception("Edit kode di bendahara!");
                    }
                }
            }
            catch (Exception) { throw; }
        }

        public IProperties GetProperties()
        {

            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Jurnal SKPD - Pengeluaran";
            prop.TitleList = "Jurnal SKPD - Pengeluaran";
            prop.TitleFilter = "Unit Organisasi";
            prop.ModeGrid = 6;
            prop.ModePage = 26;
            return prop;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetLinkBoundField("Nobku=No.BKU", typeof(string), 16));
            columns.Add(Fields.GetTextBoundField("Tglbkuskpd=Tanggal Kas", typeof(System.DateTime), 8, System.Web.UI.WebControls.HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Jenis=Jenis Bukti", typeof(string), 7));
            columns.Add(Fields.GetTextBoundField("Nobukti=No Bukti", typeof(string), 16));
            columns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(System.DateTime), 8, System.Web.UI.WebControls.HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Afektasi", typeof(Decimal), 15));
            columns.Add(Fields.GetTextBoundField("Potongan=Potongan/Pajak", typeof(Decimal), 15));
            columns.Add(Fields.GetTextBoundField("Dibayar", typeof(Decimal), 15));
            return columns;
        }

        /// <summary>
        /// Jenis offers only SP2D and STS, with refresh off. When the tglsp2d setting is "T", the
        /// bukti lookup comes from GetRowLookupBuktiBkubend; otherwise it comes from
        /// GetRowLookupBuktiBkubendnoval. The Tglvalid entry is always added.
        /// </summary>
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();
            entries.Add(new ParameterRowTextBox(page, this, "Nobkuskpd=No. BKU", false, 0));
            entries.Add(new ParameterRowDate
                ("Tglbkuskpd=Tanggal BKU", this, false));

            ArrayList arrJns = new ArrayList();
            arrJns.Add(new BaseParameter("SP2D", "SP2D"));
            arrJns.Add(new BaseParameter("Pengembalian", "STS"));

            // jenis bukti
            entries.Add(new ParameterRow("Jenis=Jenis Bukti", HtmlObject.DropDownList, arrJns, "Value=Field", LocationType.None)
                .SetAllowRefresh(false).SetEditable(Mode == FormMode.New).SetValue(Jenis));
            if (WebsetControl.GetValset(GetAdapter(), "tglsp2d").Equals("T"))
            {
                entries.Add(ParameterRowValid49.GetRowLookupBuktiBkubend(page, this, true));
            }
            else
            {
                entries.Add(ParameterRowValid49.GetRowLookupBuktiBkubendnoval(page, this, true));
            }

            entries.Add(new ParameterRowMemo
                (page, this, "Uraian", false, 0));
            entries.Add(new ParameterRowDate
                ("Tglvalid=Tanggal Valid", this));

            return entries;
        }

    }

    [Serializable]
    public class Bkujurpengeluaran64Control : BkujurpengeluaranControl, IDataControlUIEntry
    {
        /// <summary>
        /// Shares the "Bkujurpengeluaran" XMLName and every member of BkujurpengeluaranControl;
        /// only the titles set below differ.
        /// </summary>
        public Bkujurpengeluaran64Control()
        {
            base.XMLName = "Bkujurpengeluaran";
        }

        public IProperties GetProperties()
        {

            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Jurnal SKPD - Pengeluaran Permen 64";
            prop.TitleList = "Jurnal SKPD - Pengeluaran Permen 64";
            return prop;
        }
    }

    [Serializable]
    public class BkujurpengeluaranLOControl : BkujurpengeluaranControl, IDataControlUIEntry
    {
        /// <summary>
        /// Same as the base control apart from the LO titles.
        /// </summary>
        public BkujurpengeluaranLOControl()
        {
            base.XMLName = "Bkujurpengeluaran";
        }

        public IProperties GetProperties()
        {

            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Jurnal SKPD - Pengeluaran LO";
            prop.TitleList = "Jurnal SKPD - Pengeluaran LO";
            return prop;
        }
    }
    
  [Serializable]
     public class JurpengembalianControl : BkujurpengeluaranControl, IDataControlUIEntry 
    {
         
          /// <summary>
          /// Same as the base control apart from the Pengembalian titles.
          /// </summary>
          public JurpengembalianControl()
            {
                base.XMLName = "Bkujurpengeluaran";
            }

          public IProperties GetProperties()
          {

              ViewListProperties prop = (ViewListProperties)base.GetProperties();
              prop.TitlePage = "Jurnal SKPD - Pengembalian";
              prop.TitleList = "Jurnal SKPD - Pengembalian";
              return prop;
          }
      }     
}
