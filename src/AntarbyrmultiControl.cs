/*
 * Sets up how a multi-activity variant of AntarbyrControl is listed and shown, while keeping the
 * base record unchanged. View always reads through the "Spmblmulti" statement. GetProperties
 * starts from the base properties, then sets titles and page mode according to draft or final
 * mode, along with keys, search fields and nullable fields.
 */
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using System;
using System.Collections;

namespace Talteno.Valid49.BO
{
    using CoreNET.Common;

	[Serializable]
	public class AntarbyrmultiControl : AntarbyrControl, IDataControlUIEntry
	{
		#region Constructors (1) 

		public AntarbyrmultiControl() 
		{
            XMLName = "Antarbyr";
		}
		#endregion Constructors 
        /// <summary>
        /// Because this is declared with new, callers holding an AntarbyrControl reference reach
        /// the base View, not this one; the label argument is ignored.
        /// </summary>
        public new IList View(String label)
        {            
                IList res = base.View("Spmblmulti");

                return res;
        }
        public new IProperties GetProperties()
        {
            ViewListProperties PropertieGetProperties = (ViewListProperties)base.GetProperties();
            PropertieGetProperties.TitleFilter = "Unit Organisasi";
            // In neither draft nor final mode, the titles and ModePage keep whatever the base
            // properties set.
            if (AntarbyrControl.ModeDraft(this))
            {
                PropertieGetProperties.TitlePage = "Pengajuan SPM BL-LS Multi Kegiatan";
                PropertieGetProperties.TitleList = "Pengajuan SPM BL-LS Multi Kegiatan";
                PropertieGetProperties.ModePage = 21;
            }
            else if (AntarbyrControl.ModeFinal(this))
            {
                PropertieGetProperties.TitlePage = "Persetujuan SPM BL-LS Multi Kegiatan";
                PropertieGetProperties.TitleList = "Persetujuan SPM BL-LS Multi Kegiatan";
                PropertieGetProperties.ModePage = 22;
            }
            PropertieGetProperties.StatementLabelForDeleteList = "";
            PropertieGetProperties.StatementLabelForLoadList = "PK";
            PropertieGetProperties.StatementLabelForSaveList = "";
            PropertieGetProperties.StatementLabelForViewList = "All";
            PropertieGetProperties.PrimaryKeys = new string[] { "Unitkey", "Nospm" };
            PropertieGetProperties.FindFields = new string[] {
              "Nomor", "Tanggal SPM", "Tanggal Valid", 
              "No SPD", "No SPP","Untuk",
              "No.Reg", "No.Kontrak"};

            PropertieGetProperties.ReadOnlyFields = new string[] { "Unitkey", "Kdunit", "Bend", "Keybend", "Jns_bend", "Idxkode" };
            PropertieGetProperties.WidthForm = "80%";
            PropertieGetProperties.ModeGrid = 14;
            PropertieGetProperties.EntryStyle = 1;
            PropertieGetProperties.PageEntry = 15;

            // Authentication is forced only when the "superuser" web setting is exactly "Y"; the
            // flag is also copied onto this control so the record carries the same value.
            PropertieGetProperties.ForceOtentikasi = Talteno.Valid49.BO.WebsetControl.GetValset(GetAdapter(), "superuser").Equals("Y"); ;
            ForceOtentikasi = PropertieGetProperties.ForceOtentikasi;
            PropertieGetProperties.AllowNulls = new string[]{"Kdp3","Nokontrak","Ketotor","Keperluan","Nokontrak"};
            // For Idxkode 1 or 5 the list is replaced with one that also lets Nospp stay empty;
            // any other value keeps the shorter list.
            bool awb = Idxkode == 1 || Idxkode == 5;
                if (awb)
                PropertieGetProperties.AllowNulls = new string[] { "Kdp3", "Nokontrak", "Ketotor", "Keperluan", "Nokontrak", "Nospp" };
            
            return PropertieGetProperties;
        }
    }
}
