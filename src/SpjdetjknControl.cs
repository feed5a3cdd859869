/*
 * Defines four detail-list screens that extend SpjdetrControl and read data under the "Spjdetr"
 * XML name. Each View ignores its label argument and passes a fixed label to the base View.
 * SpjdetjknControl picks that label from the request id. SpjdetrkegjurControl and its two
 * subclasses always use "Detjur" and differ only in the Kjenis value set just before the call.
 * Each SetFilterKey first runs the base version, then copies Unitkey and Nospj from the parent
 * object. Any failure is discarded, so later fields keep their previous values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using System.Data;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpjdetjknControl : SpjdetrControl, IDataControlUI
    {
        public SpjdetjknControl()
            : base()
        {
            // Assigned after the base constructor has run, so it replaces whatever XMLName the
            // base set.
            XMLName = "Spjdetr";
        }

        public new IList View(string label)
        {
            // This assumes the request has an id parameter. An id starting with "4100111" reads
            // rows through "Detsp2b", and any other id uses "Detjkn".
            if (GetAdapter().Request["id"].StartsWith("4100111"))
                return base.View("Detsp2b");

            return base.View("Detjkn");
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return columns;
        }

        #region IDataControlUI Members

        /// <summary>
        /// Hides the base SetFilterKey. If the parent has no Unitkey2 or Nospj property,
        /// GetProperty returns null and the call throws. The empty catch then discards the error,
        /// so the remaining fields are not assigned.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            try
            {
                base.SetFilterKey(bo);
                // This reads the parent's Unitkey2 property, not Unitkey, and stores it in this
                // object's Unitkey.
                this.Unitkey = (string)bo.GetType().GetProperty("Unitkey2").GetValue(bo, null);
                this.Nospj = (string)bo.GetType().GetProperty("Nospj").GetValue(bo, null);
            }
            catch (Exception)
            {
            }
        }

        public new IProperties GetProperties()
        {
            // Builds on the parent control's settings and replaces the titles, read-only list and
            // layout for this screen.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitlePage = "SPJ - Belanja Langsung";
            properties.TitleList = "Rincian SPJ JKN";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new string[] {"Kdkegunit", "Nospj", "Unitkey", "Nojetra", 
                "Idxkode", "Kdper", "Nmper", "Kdtahap", "Tglspj"};

            // Kddana is the only field allowed to be null on save.
            properties.AllowNulls = new string[] { "Kddana" };

            properties.WidthForm = "80%";
            properties.TitleLinks = new string[] { "Rincian" };
            properties.ModePage = 0;
            properties.ModeGrid = 0;
            properties.PageEntry = 10;
            properties.EntryStyle = 2;
            properties.Footers = new int[] { 0, 2, 1, 1 };

            return properties;
        }

        #endregion
    }

    [Serializable]
    public class SpjdetrkegjurControl : SpjdetrControl, IDataControlUI
    {
        public SpjdetrkegjurControl()
            : base()
        {
            XMLName = "Spjdetr";
        }

        public new IList View(string label)
        {
            // Only a zero Kjenis is replaced with 1; a value a subclass has already set, such as 2
            // or 3, passes through unchanged.
            if (Kjenis == 0)
                Kjenis = 1;
            IList list = base.View("Detjur");
            return list;
        }

        #region IDataControlUI Members

        /// <summary>
        /// The parent must be a SpjdetkegControl and also a SpjdetrControl. A failed cast on an
        /// earlier line stops the later assignments, and the catch discards the exception.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            try
            {
                base.SetFilterKey(bo);
                this.Unitkey = ((SpjdetkegControl)bo).Unitkey;
                this.Nospj = ((SpjdetkegControl)bo).Nospj;
                this.Kdkegunit = ((SpjdetrControl)bo).Kdkegunit;
            }
            catch (Exception)
            {
            }
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Debit", typeof(decimal), 15));
            columns.Add(Fields.GetTextBoundField("Nilaik=Kredit", typeof(decimal), 15));

            return columns;
        }

        public void SetPageKey(HttpContext page)
        {
            try
            {
                // The base receives HttpContext.Current rather than the page argument, although
                // the page argument is used for the session read below.
                base.SetPageKey(HttpContext.Current);
                // For a session value of "3", Position becomes 3 and Nojetra becomes "41". A
                // missing or non-numeric value makes int.Parse throw, so neither is set.
                int p = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
                this.Position = p;
                Nojetra = "41";
            }
            catch (Exception)
            {
            }
        }

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitleList = "Rincian";
            properties.ReadOnlyFields = new string[] {"Unitkey", "Nospj", "Kdper", "Nmper", 
                "Nojetra", "Idxsko", "Tglspj", "Kdtahap", "Nilai"};

            // Assumes the request carries an id. An id starting with "504" gives two title links,
            // and any other id gives one.
            if (GetAdapter().Request["id"].StartsWith("504"))
                properties.TitleLinks = new string[]{"BAS PMDN 13/06", "BAS PMDN 64/13"};
            else
                properties.TitleLinks = new string[] { "Ayat Jurnal" };

            properties.ModePage = 0;
            properties.ModeGrid = 0;
            properties.Footers = new int[] { 0, 2, 1, 1 };
            properties.ValidatedCol = 4;
            return properties;
        }

        #endregion
    }

    [Serializable]
    public class SpjdetrkegjurloControl : SpjdetrkegjurControl, IDataControlUI
    {
        public new IList View(string label)
        {
            // Set to 2 before the parent View runs, so the parent's zero check leaves it alone and
            // "Detjur" is read with Kjenis 2.
            Kjenis = 2;
            IList list = base.View("Detjur");
            return list;
        }
    }

    [Serializable]
    public class Spjdetrkegjur64Control : SpjdetrkegjurControl, IDataControlUI
    {
        #region IDataControlUI Members

        public new IList View(string label)
        {
            // Same pattern as the sibling class, but with Kjenis 3.
            Kjenis = 3;
            IList list = base.View("Detjur");
            return list;
        }

        public new IProperties GetProperties()
        {
            // The base here is SpjdetrkegjurControl.GetProperties, which already sets these same
            // values, so the result matches the parent's.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitleList = "Rincian";
            properties.ReadOnlyFields = new string[] {"Unitkey", "Nospj", "Kdper", "Nmper", 
                "Nojetra", "Idxsko", "Tglspj", "Kdtahap", "Nilai"};

            if (GetAdapter().Request["id"].StartsWith("504"))
                properties.TitleLinks = new string[] { "BAS PMDN 13/06", "BAS PMDN 64/13" };
            else
                properties.TitleLinks = new string[] { "Ayat Jurnal" };

            properties.ModePage = 0;
            properties.ModeGrid = 0;
            properties.Footers = new int[] { 0, 2, 1, 1 };
            properties.ValidatedCol = 4;
            return properties;
        }

        #endregion
    }
}
