/*
 * Maintains a list of codes (Kdbukti) with descriptions (Nmbukti). Utility49.IsStandarGroup
 * decides what the current user can do. Standard-group users get a view-only page, a plain centred
 * code column and a read-only description unless AllowSuperUser is set. Other users get edit,
 * delete, sort and filter, plus a link column into the entry form. Both Insert and SetPrimaryKey
 * fill Kdbukti through GetNoUrut, passing the field name and 2.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class JbkasControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		private string _Kdbukti;
		private string _Nmbukti;

		public string Kdbukti
		{
			get { return _Kdbukti; }
			set { _Kdbukti = value; }
		}
		public string Nmbukti
		{
			get { return _Nmbukti; }
			set { _Nmbukti = value; }
		}

		/// <summary>
		/// Kdbukti is the only primary key. The same IsStandarGroup check used in GetColumns picks
		/// between view-only and register grid modes, so the page mode and the column style change
		/// together.
		/// </summary>
		public new IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties) base.GetProperties();
			p.TitlePage = "JENIS - Bukti Kas";
			p.TitleList = "Bukti Kas";
			p.TitleFilter = "";
			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";
			p.FindFields = new string[] {"Kode", "Uraian"};
			p.PrimaryKeys = new string[] {"Kdbukti"};
			p.ReadOnlyFields = new string[]{};
			p.WidthForm = "75%";
			if(Utility49.IsStandarGroup(GetAdapter()))
			{
				p.ModePage = ViewListProperties.PageMode.View;
				p.ModeGrid = ViewListProperties.GridMode.viewonly;
			}
			else
			{
				p.ModePage = ViewListProperties.PageMode.View | ViewListProperties.PageMode.Edit | ViewListProperties.PageMode.Delete | ViewListProperties.PageMode.Sort | ViewListProperties.PageMode.Filter;
				p.ModeGrid = ViewListProperties.GridMode.register;
			}
			return p;
		}
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection fields = new DataControlFieldCollection();
			// Non-standard users get a link column, which is how they reach the editor. Standard
			// users get plain centred text.
			if(Utility49.IsStandarGroup(GetAdapter()))
				fields.Add(Fields.GetTextBoundField("Kdbukti=Kode",typeof(string),10, HorizontalAlign.Center));
			else
				fields.Add(Fields.GetLinkBoundField("Kdbukti=Kode",typeof(string),10));
			fields.Add(Fields.GetTextBoundField("Nmbukti=Uraian",typeof(string)));
			return fields;
		}

		/// <summary>
		/// Kdbukti is filled through GetNoUrut before the base insert, so the base insert never
		/// sees a code typed by the user.
		/// </summary>
		public void Insert(string label)
		{
			GetNoUrut(this, "Kdbukti", 2);
			base.Insert(label);
		}

        /// <summary>
        /// adminOnly is always true, so GetNoUrut runs every time. Any exception it raises is
        /// discarded, and the method returns normally with Kdbukti as it then stands.
        /// </summary>
        public void SetPrimaryKey()
        {
            try
            {
                bool adminOnly = true;
                if (adminOnly)
                {
                    GetNoUrut(this, "Kdbukti", 2);
                }
            }
            catch (Exception)
            { }
        }

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			// Only the description depends on this flag. It is true for users outside the standard
			// group, or whenever AllowSuperUser is set.
			bool editable = !Utility49.IsStandarGroup(GetAdapter()) || AllowSuperUser;
			HashTableofParameterRow arlArrayList = new HashTableofParameterRow();
			
			//Prev item added below here
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Kdbukti=Kode", false, 20));
			
			arlArrayList.Add(
				new ParameterRowMemo(page, this, "Nmbukti=Uraian", editable, 0));
			return arlArrayList;
		}
	}
}
