/*
 * Maintains the rows titled "LAMPIRAN DOKUMEN", each holding a code Kdlist, a description and a
 * note. Insert and SetPrimaryKey both obtain Kdlist through GetNoUrut with the field name and a
 * width argument of 2. Insert then passes the row to the base entry class. GetProperties,
 * GetColumns and GetEntries describe the page: a filtered lookup grid, a 75% wide form, and an
 * entry form in which the code box cannot be edited.
 */
using System;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.DataAccess;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Mlkpsp2dControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
		private string _Kdlist;
		private string _Uraian;
		private string _Ket;
		
		public string Kdlist
		{
			get { return _Kdlist; }
			set { _Kdlist = value;}
		}
		
		public string Uraian
		{
			get { return _Uraian; }
			set { _Uraian = value;}
		}
		
		public string Ket
		{
			get { return _Ket; }
			set { _Ket = value;}
		}
		
        public new void Insert(string label)
        {
        	// This runs before base.Insert, so whatever GetNoUrut puts into Kdlist is part of the
        	// row that gets written. The user never types the code, because its entry box is not
        	// editable.
        	GetNoUrut(this, "Kdlist", 2);
            base.Insert(label);
        }

        #region IDataControlUIEntry Members

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "DAFTAR - LAMPIRAN DOKUMEN";
            properties.TitleList = "LAMPIRAN DOKUMEN";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            // These search names are the captions after '=' in GetColumns, not the property names.
            properties.FindFields = new String[] { "Kode", "Uraian", "Keterangan" };
            properties.PrimaryKeys = new String[] { "Kdlist" };
            properties.ReadOnlyFields = new String[] {};
            properties.WidthForm = "75%";
            properties.ModeGrid = (int)MODEGRID.LOOKUP_FILTERED;
            properties.ModePage = (int)MODEPAGE.VIEW_ENTRY_FILTER_SAVE_CANCEL;
            return properties;
        }
		
        #region Use this when overridden

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            columns.Add(Fields.GetTextBoundField("Kdlist=Kode", typeof(string),10,HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Uraian=Uraian", typeof(string),40));
            columns.Add(Fields.GetTextBoundField("Ket=Keterangan", typeof(string),40));

            return columns;
        }
        /// <summary>
        /// The check on cek is always true, so GetNoUrut always runs. Any exception it throws is
        /// caught and discarded, so the caller gets no error and Kdlist is left as GetNoUrut left
        /// it.
        /// </summary>
        public void SetPrimaryKey()
        {
            try
            {
                bool cek = true;
                if (cek)
                {
                    BaseDataControlUIEntry.GetNoUrut(this, "Kdlist", 2);
                }
            }
            catch (Exception)
            {
            }
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();

            entries.Add(new ParameterRowTextBox(page, this, "Kdlist=Kode", false, 20));//editable false
            // Both memo fields accept empty input.
            entries.Add(new ParameterRowMemo(page, this, "Uraian=Uraian", true).SetAllowEmpty(true));
            entries.Add(new ParameterRowMemo(page, this, "Ket=Keterangan", true).SetAllowEmpty(true));
            return entries;
        }
        #endregion
        #endregion
    }
}
