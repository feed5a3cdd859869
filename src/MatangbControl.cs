/*
 * Groups small subclasses of the account-chart controls MatangControl, Matang2Control and
 * MatangppkdControl. Each subclass relabels the inherited list properties for a financing-account
 * or mapping page. Each GetProperties hides the base method with new, takes the base
 * ViewListProperties and overwrites only the titles and a few settings. MatangbnaControl also
 * changes its XML name, its list statement and the validation of its fields for non-budget
 * accounts.
 */
using System;
using System.Xml.Serialization;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO {
    [Serializable]
    public class MatangbppasControl : Matang2Control, IDataControlTreeView {
        public new IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Rekening Pembiayaan";
            p.TitleList = "Rekening Pembiayaan PPAS";
            p.TitleFilter = "";
            return p;
        }
    }
    [Serializable]
    public class MatangbppkdControl : MatangppkdControl, IDataControlUI {
        public new IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Rekening Pembiayaan";
            p.TitleList = "Rekening PPKD";
            p.TitleFilter = "";
            return p;
        }
    }
    [Serializable]
    public class MatangbControl : MatangControl, IDataControlTreeView {
        public new IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Rekening Pembiayaan";
            p.TitleList = "Rekening Pembiayaan";
            p.TitleFilter = "Pengguna";
            return p;
 	    }
    }
    [Serializable]
    public class MatangblakControl : Matang2Control, IDataControlTreeView {
        public new IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Mapping LAK";
            p.TitleList = "Rekening Pembiayaan LAK";
            p.TitleFilter = "";
            return p;
 	    }
    }
    [Serializable]
    public class MatangblraControl : Matang2Control, IDataControlTreeView {
        public new IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Mapping SAP";
            p.TitleList = "Rekening Pembiayaan SAP (PP71)";
            p.TitleFilter = "";
            return p;
        }
    }
    [Serializable]
    public class Matangblra64Control : MatangControl {
        public new IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Mapping LRA 64";
            p.TitleList = "BAS PMDN 64/13";
            // This mapping page has three title links, grid mode 7 and ForceEdit turned on. The
            // other classes in this file only change titles.
            p.TitleLinks = new String[] { "Pendapatan", "Belanja", "Pembiayaan" };
            p.ModeGrid = 7;
            p.TitleFilter = "";
            p.ForceEdit = true;
            return p;
 	    }
    }
    [Serializable]
    public class MatangbnaControl : MatangControl {
        /// <summary>
        /// The constructor sets XMLName to "Matangb" and does not use a name derived from this
        /// class.
        /// </summary>
        public MatangbnaControl() {
            XMLName = "Matangb";
        }

        public new IProperties GetProperties() {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "POKOK - Rekening Non Anggaran";
            p.TitleList = "Rekening Non Anggaran";
            p.TitleFilter = "";
            p.TitleLinks = new string[] { "Non Anggaran" };
            // The list uses the "NonAngg" view statement in place of the one set by the base
            // class.
            p.StatementLabelForViewList = "NonAngg";
            return p;
        }
        /// <summary>
        /// For order 0, Kdper must be unique and pass IsValidDigit. If either check fails, the
        /// method throws with the uniqueness message, so a bad digit pattern also reports "Kode
        /// rekening harus unik!". Because of &amp;&amp;, IsValidDigit runs only when the code is
        /// unique. For order 1, the name is checked only when WebsetControl.IsStrictNmper is true.
        /// Every other order returns true.
        /// </summary>
        public override bool ValidateField(int order) {
            bool ret = true;
            switch (order) {
                case 0: 
                    ret = BaseDataControlUIUniqueFieldEntry.isUnikField(this, "Kdper", "Kode rekening harus unik!") && 
                        IsValidDigit(this, GetAdapter(), 0);
                    if(!ret) throw new Exception("Kode rekening harus unik!");
                    break;
                case 1:
                    if (WebsetControl.IsStrictNmper(GetAdapter())) ValidateNmper(order); break;
            }
            return ret;
        }
    }
}
