/*
 * Describes one record of Nama, Jabatan and Nip tied to an organisation unit, for the CoreNET
 * data-control framework. The record carries two unit groups: Unitkey, Kdunit and Nmunit, and a
 * second set of Unitkeyuk, Kdunituk and Nmunituk. GetProperties fixes titles, a composite primary
 * key of Unitkeyuk and Nip, and add-direct box entry, while GetColumns lists the uk unit fields
 * with NIP, Nama and Jabatan. GetFilters offers a single unit lookup, and GetEntries builds a unit
 * lookup, a NIP lookup and a Jabatan box. Insert fills an empty Unitkeyuk from Unitkey before
 * saving.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Xml.Serialization;

namespace Talteno.Valid49.BO
{
    [Serializable()]
	public class KpaControl : BaseDataControlUIEntry
	{
		public KpaControl()
		{
			
		}
        #region Property

        string _Nama;
        public string Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
        }

        string _Jabatan;
        public string Jabatan
        {
            get { return _Jabatan; }
            set { _Jabatan = value; }
        }

        string _Nip;
        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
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

        string _Nmunit; 
        public string Nmunit 
        { 
            get { return _Nmunit; } 
            set { _Nmunit = value; } 
        } 

        string _Unitkeyuk;
        public string Unitkeyuk 
        { 
            get { return _Unitkeyuk; } 
            set { _Unitkeyuk = value; } 
        } 

        string _Kdunituk;
        public string Kdunituk 
        { 
            get { return _Kdunituk; } 
            set { _Kdunituk = value; } 
        } 

        string _Nmunituk; 
        public string Nmunituk 
        { 
            get { return _Nmunituk; } 
            set { _Nmunituk = value; } 
        } 
        #endregion

        #region MVC.Controller members
        public IProperties GetProperties()
        {
            ViewListProperties oProperties = (ViewListProperties)base.GetProperties();

            oProperties.TitlePage = "Pengaturan - KPA";
            oProperties.TitleList = "Kuasa Pengguna Anggaran";
            oProperties.TitleFilter = "Unit Organisasi";

            oProperties.StatementLabelForDeleteList = "";
            oProperties.StatementLabelForLoadList = "PK";
            oProperties.StatementLabelForSaveList = "";
            oProperties.StatementLabelForViewList = "All";
            // Key untuk OPEN
            oProperties.FindFields = new string[] { "Kode Unit", "Nama Unit", "NIP", "Nama" };
            // Records are identified by the pair Unitkeyuk and Nip, not by Unitkey; this is why
            // Insert makes sure Unitkeyuk is not left as an empty string.
            oProperties.PrimaryKeys = new string[] { "Unitkeyuk", "Nip" };
            // Unitkey and Kdunit are listed read-only, while the columns and primary key use the
            // uk fields instead.
            oProperties.ReadOnlyFields = new string[] { "Unitkey", "Kdunit" };
 
            oProperties.WidthForm = "80%";

            // No group check is made here: every user gets a SAVE grid, ADD_DIRECT page mode and
            // the Box entry style.
            oProperties.ModeGrid = ExecMode.SAVE; 
            oProperties.ModePage = ActionView.ADD_DIRECT;
            oProperties.EntryStyle = EntryStyles.Box;

            return oProperties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcfc = new DataControlFieldCollection();

            // Only the uk unit fields are shown, with code and NIP centered; the Jabatan column
            // has no '=' caption part, unlike the others.
            dcfc.Add(Fields.GetTextBoundField("Kdunituk=Kode Unit", typeof(string), 10
                , HorizontalAlign.Center
            ));
            dcfc.Add(Fields.GetTextBoundField("Nmunituk= Nama Unit", typeof(string)));
            dcfc.Add(Fields.GetTextBoundField("Nip=NIP", typeof(string), 20
                , HorizontalAlign.Center
            ));
            dcfc.Add(Fields.GetTextBoundField("Nama=Nama", typeof(string), 30));
            dcfc.Add(Fields.GetTextBoundField("Jabatan", typeof(string)));

            return dcfc;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {

            HashTableofParameterRow modifedprs = new HashTableofParameterRow();

            // The only filter is a lookup from Valid49.Util.ParameterRowValid49, passed false as
            // its last argument, as the NIP lookup in GetEntries is.
            modifedprs.Add(
                 Valid49.Util.ParameterRowValid49.GetRowLookupUnitkeySKPD(page, this, false)
            );

            return modifedprs;
        }
 
        #region set PageKey (PrimaryKeys)

        public void SetPageKey(HttpContext page)
        {
        }

        #endregion
        #region set parameter filter
        public void SetFilterKey(BaseBO bo)
        {
        }

        #region set Primary Key

        public void SetPrimaryKey()
        {
        }

        #endregion

        #endregion

        
        #region Insert override
        public void Insert(string label)
        {
            // Copies Unitkey into Unitkeyuk only when Unitkeyuk equals the empty string; a null
            // Unitkeyuk fails this test and is saved as null. E.g. Unitkey "U1" with Unitkeyuk ""
            // saves Unitkeyuk "U1", while an existing Unitkeyuk "U2" is kept.
            if (Unitkeyuk == "") Unitkeyuk = Unitkey;

            base.Insert(label);
        }
        #endregion

        #endregion

        #region override
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {

            HashTableofParameterRow modifedprs = new HashTableofParameterRow();

            // The unit lookup is allowed to stay empty through SetAllowEmpty(true); Insert then
            // falls back to Unitkey if Unitkeyuk ends up as an empty string.
            modifedprs.Add(
                 Valid49.Util.ParameterRowValid49.GetRowLookupUnitKerja(
                     page, this, false
                ).SetAllowEmpty(true)
            );

            modifedprs.Add(
                Valid49.Util.ParameterRowValid49.GetRowLookupNip(page, this, false)
            );

            // Jabatan is the only plain text row and is always editable, with 85 as its size
            // argument.
            modifedprs.Add(
                new ParameterRowTextBox(page, this, "Jabatan=Jabatan", true, 85)
            );

            return modifedprs;
        }

        #endregion
	}
}
