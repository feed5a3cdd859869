/*
 * Variant of MsubkegiatanControl on the same "Mkegiatan" XML name that lists rows through the
 * "Parkeg" statement. It also carries Kdkeg_induk over from the parent object. Its GetProperties
 * rewrites most of the page setup: it adds Kdkeg_induk to the read-only fields and lists only
 * Kdperspektif as nullable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
namespace Talteno.Valid49.BO
{
    [Serializable]
    public class MsubparkegControl : MsubkegiatanControl, IDataControlUIUniqueFieldEntry
    {
        public MsubparkegControl()
            : base()
        {
            XMLName = "Mkegiatan";
        }

        /// <summary>
        /// Passes XMLName and "Parkeg" to a two-argument base View and ignores label. Because it is
        /// declared with new, code compiled in MsubkegiatanControl, such as the child count in
        /// Delete, still runs the "Sub" statement.
        /// </summary>
        public new IList View(string label)
        {
            return base.View(XMLName, "Parkeg");
        }

        public new void SetFilterKey(BaseBO bo)
        {
            // The base chain sets Unitkey, Idprgrm and ParentNukeg first. A failure reading
            // Kdkeg_induk is swallowed and leaves its earlier value.
            base.SetFilterKey(bo);
            try
            {
                Kdkeg_induk = ((string)bo.GetType().GetProperty("Kdkeg_induk").GetValue(bo, null)).Trim();
            }
            catch (Exception)
            {
            }

        }

        public new IProperties GetProperties()
        {
            // This runs MsubkegiatanControl's GetProperties, which sets RefreshParent to true. The
            // lines below replace titles, keys and modes but never RefreshParent, so it stays on.
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Kegiatan";
            p.TitleList = "Sub Kegiatan";
            p.TitleFilter = "";
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian", "Perspektif" };
            p.PrimaryKeys = new string[] { "Kdkegunit", "Idprgrm" };
            p.ReadOnlyFields = new string[]{"Unitkey",
                "Idprgrm",
                "ParentNukeg",
                "Kdkeg_induk"
            };
            p.WidthForm = "95%";
            p.AllowNulls = new string[] { "Kdperspektif" };

            if (ConstantUI.StatusAdmin)
            {
                p.ModePage = ModePageList.ValidOnly;
                p.ModeGrid = ModeGridList.ReadOnlyAndPaging;

            }
            else
            {
                p.ModePage = ModePageList.ValidStatementOnly;
                p.ModeGrid = ModeGridList.ReadOnlyAndEditAndDeleteButton;

            }

            p.EntryStyle = EntryStyle.OneByOne;
            return p;
        }
        
    }
}
