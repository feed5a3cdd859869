/*
 * Maintains program records for a unit and enforces that the program code Nuprgrm is unique.
 * ValidateField ignores its index and always defers to isUnikNuprgrm. That method queries a fresh
 * MpgrmControl carrying only Unitkey and Nuprgrm, and throws when any row comes back. Insert
 * assigns Idprgrm from NextkeyControl before the base insert. SetPrimaryKey proposes a Nuprgrm
 * through GetNoUrut. The page is a filtered lookup grid whose Urusan filter sits in a hidden
 * group.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class MpgrmControl : BaseDataControlUIUniqueFieldEntry, IDataControlUIUniqueFieldEntry
    {
        /// <summary>
        /// The index is ignored. GetFieldValidate names only Nuprgrm, so this single check covers
        /// every validated field.
        /// </summary>
        public override bool ValidateField(int i)
        {
			return isUnikNuprgrm();
        }
		
        #region Use this when overridden

        public override String[] GetFieldValidate()
        {
            return new string[] { "Nuprgrm" };
        }
		
		/// <summary>
		/// This returns true or throws; it never returns false. Example: if View returns one row,
		/// is_unik becomes false and the "Kode Program harus unik!" exception reaches the caller.
		/// </summary>
		private bool isUnikNuprgrm()
		{
			bool is_unik = true;
			// A separate instance runs the lookup, so this control's own fields stay untouched.
			// Only Unitkey and Nuprgrm are copied into it.
			MpgrmControl mpgrm = new MpgrmControl();
			mpgrm.Unitkey = Unitkey;
			mpgrm.Nuprgrm = Nuprgrm;
			try
			{
				System.Collections.IList ilist = mpgrm.View("Nuprgrm");
				is_unik = (ilist.Count == 0) ;
			}
			catch(Exception er)
			{
				throw er;
			}
			if(!is_unik)
				throw new Exception("Kode Program harus unik!");
			return is_unik;
		}
		
		private string _Nmunit;
		private string _Kdunit;
		private string _Idprgrm;
		private string _Nmprgrm;
		private string _Nuprgrm;
		private string _Unitkey;
		public string Nmunit
		{
			get { return _Nmunit; }
			set { _Nmunit = value;}
		}
		
		public string Kdunit
		{
			get { return _Kdunit; }
			set { _Kdunit = value;}
		}
		
		public string Idprgrm
		{
			get { return _Idprgrm; }
			set { _Idprgrm = value;}
		}
		
		public string Nmprgrm
		{
			get { return _Nmprgrm; }
			set { _Nmprgrm = value;}
		}
		
		public string Nuprgrm
		{
			get { return _Nuprgrm; }
			set { _Nuprgrm = value;}
		}
		
		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value;}
		}
		#endregion

        #region IDataControlUIEntry Members

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK Program dan Kegiatan";
            properties.TitleList = "Program";
            properties.TitleFilter = "Urusan";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            // Unitkey may be null and is read-only on the form, so users never type it.
            properties.AllowNulls = new String[] { "Unitkey" };
            properties.PrimaryKeys = new String[] { "Idprgrm" };
            properties.ReadOnlyFields = new string[] { "Unitkey" };

            properties.WidthForm = "95%";
            properties.ModeGrid = (int)MODEGRID.LOOKUP_FILTERED;
            // When ConstantUI.StatusAdmin is true, the chosen page mode has no save action.
            // Otherwise save is offered alongside delete.
            properties.ModePage = ((CoreNET.Common.UI.ConstantUI.StatusAdmin) ? (int)MODEPAGE.VIEW_ENTRY_FILTER_DELETE : (int)MODEPAGE.VIEW_ENTRY_FILTER_SAVE_DELETE);
            properties.EntryStyle = (int)ENTRYPAGESTYLE.RIBBON_LOOK_UP;
            properties.PageSize = 5;
            return properties;
        }
        #region Use this when overridden

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetLinkBoundField("Nuprgrm=Kode", typeof(string), 10, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Nmprgrm=Uraian", typeof(string)));

            return columns;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow filters = new HashTableofParameterRow();

            // The Urusan lookup sits in a hidden header group and may be left empty.
            filters.Add(ParameterRowValid49.GetRowLookupUrusan(page, this, false, true).SetAllowEmpty(true), (int)ATTRIBUTGROUPHEADER.HIDDENGROUP);

            return filters;
        }

        public new void Insert(string label)
        {
            // Idprgrm is the primary key, so it must be set before base.Insert writes the row.
            // GetEntries offers only Nuprgrm and Nmprgrm, so the user never supplies it.
            Idprgrm = NextkeyControl.GetNextkey(this);
            base.Insert(label);
        }


        /// <summary>
        /// GetNoUrut is called for Nuprgrm with the arguments 2, an empty string and ".". Any
        /// exception is swallowed, which leaves Nuprgrm as it was for the user to fill in.
        /// </summary>
        public void SetPrimaryKey()
        {
            try
            {
                bool cek = true;
                if (cek)
                {
                    BaseDataControlUIEntry.GetNoUrut(this, "Nuprgrm", 2, "", ".");
                }
            }
            catch (Exception)
            {
            }
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();

            entries.Add(new ParameterRowTextBox(page, this, "Nuprgrm=Kode", true, 20));
            entries.Add(new ParameterRowTextBox(page, this, "Nmprgrm=Program", true));
            return entries;
        }
        #endregion
        #endregion
    }
}
