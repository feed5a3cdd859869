/*
 * Maintains a tree of priority codes whose Kdprio must be unique. The uniqueness check runs the
 * "Kdprio" statement on insert and the "Kdprioupdate" statement on update, and a duplicate throws.
 * Priokey comes from NextkeyControl. Tree editing depends on Type: rows typed "D" accept no
 * children. LoadAddChild and LoadAddNode prepare a new row whose code ends in "xx.". UpdateParent
 * marks the parent held in the session as "H" and saves it.
 */
using System;
using System.Collections;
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
	public class JprioritasControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView, IDataControlUIUniqueFieldEntry
	{
		private string _Priokey;
		private string _Kdprio;
		private string _Nmprio;
		private string _Type;
		public string Priokey
		{
			get { return _Priokey; }
			set { _Priokey = value; }
		}
		public string Kdprio
		{
			get { return _Kdprio; }
			set { _Kdprio = value; }
		}
		public string Nmprio
		{
			get { return _Nmprio; }
			set { _Nmprio = value; }
		}
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		
		// validasi untuk unik per field
		public override bool ValidateField(int i)
		{
			return (isUnikKdprio());
		}
		public override string[] GetFieldValidate()
		{
			return (new string[] { "Kdprio" });
		}
		
		private bool ValidateKdprio()
		{
			return isUnikKdprio();
		}
		private bool ValidateKdprioUpdate()
		{
			return isUnikKdprioUpdate();
		}
		
		/// <summary>
		/// Runs the "Kdprio" statement on a separate instance holding only the code. Any returned
		/// row throws, so the method never returns false.
		/// </summary>
		private bool isUnikKdprio()
		{
			bool result = true;
			JprioritasControl prevBo = new JprioritasControl();
			prevBo.Kdprio = Kdprio;
			try
			{
				IList prevbos = prevBo.View("Kdprio");
				result = (prevbos.Count == 0);
			}
			catch(Exception ex)
			{
				throw (ex);
			}
			if(!result)
				throw new Exception("Kode Prioritas harus unik!");
			return result;
		}
		/// <summary>
		/// Passes Priokey along with Kdprio to the "Kdprioupdate" statement. Like the insert check,
		/// it throws on any returned row.
		/// </summary>
		private bool isUnikKdprioUpdate()
		{
			bool result = true;
			JprioritasControl prevBo = new JprioritasControl();
			prevBo.Priokey = Priokey;
			prevBo.Kdprio = Kdprio;
			try
			{
				IList prevbos = prevBo.View("Kdprioupdate");
				result = (prevbos.Count == 0);
			}
			catch(Exception ex)
			{
				throw (ex);
			}
			if(!result)
				throw new Exception("Kode Prioritas harus unik!");
			return result;
		}
		
		
		/// <summary>
		/// Validation comes first, so a duplicate throws before a key is drawn or anything is
		/// inserted.
		/// </summary>
		public void Insert(string label)
		{
			ValidateKdprio();

			// set primary key
			Priokey = NextkeyControl.GetNextkey(this); 

			base.Insert(label);
		}

		public int Update(string label)
		{
			ValidateKdprioUpdate();
			return base.Update(label);
		}

		/// <summary>
		/// Admins get Delete but no Edit, other users get Edit but no Delete, and both get the tree
		/// grid. ForceDelete is set in both cases.
		/// </summary>
		public new IProperties GetProperties()
		{
			ViewListProperties p = (ViewListProperties)base.GetProperties();
			p.TitlePage = "Jenis Prioritas";
			p.TitleList = "Jenis Prioritas";
			p.TitleFilter = "Jenis Prioritas";
			p.StatementLabelForDeleteList = "";
			p.StatementLabelForLoadList = "PK";
			p.StatementLabelForSaveList = "";
			p.StatementLabelForViewList = "All";
			p.FindFields = new string[] { "Kode", "Uraian" };
			p.PrimaryKeys = new string[] { "Priokey" };
			p.ForceDelete = true;
			p.WidthForm = "95%";
			p.ModeGrid = ViewListProperties.GridMode.tree;
			if (ConstantUI.StatusAdmin)
				p.ModePage = ViewListProperties.PageMode.View | ViewListProperties.PageMode.Delete | ViewListProperties.PageMode.Sort | ViewListProperties.PageMode.Filter;
			else
				p.ModePage = ViewListProperties.PageMode.View | ViewListProperties.PageMode.Edit | ViewListProperties.PageMode.Sort | ViewListProperties.PageMode.Filter;
			p.EntryStyle = ViewListProperties.EntryStyles.SingleColumn;
			return p;
		}
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection fields = new DataControlFieldCollection();
			fields.Add(Fields.GetTextBoundField("Kdprio=Kode",typeof(string),10));
			fields.Add(Fields.GetTextBoundField("Nmprio=Uraian",typeof(string)));
			fields.Add(Fields.GetTextBoundField("Type=Type",typeof(string), 5, HorizontalAlign.Center));
			return fields;
		}

		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow arlArrayList = new HashTableofParameterRow();
			return arlArrayList;
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow arlArrayList = new HashTableofParameterRow();
			
			//Prev item added below here
			arlArrayList.Add(
				new ParameterRowTextBox(page, this, "Kdprio=Kode", true, 25));
			
			arlArrayList.Add(
                new ParameterRowTextBox(page, this, "Nmprio=Uraian", true, 0));
			
			// Type is shown with its current value and no lookup.
			arlArrayList.Add(
				new ParameterRow("Type=Type", this.Type, ParameterRow.LookupTypes.None, 0));
			
			return arlArrayList;
		}

        #region 				=== IDataControlTreeView ===
                        
		/// <summary>
		/// Only an exact "D" blocks children; "H", null or any other value allows them.
		/// </summary>
		public bool AllowChildren()
		{
			return Type != "D";
		}

        private void ClearEntry()
        {
            Nmprio = "";
        }
		/// <summary>
		/// Priokey is drawn before the check, so a refused child still uses up a key. Example:
		/// parent Kdprio "01." becomes "01.xx." with Type "D". Trim on the literal has no effect.
		/// </summary>
		public void LoadAddChild(HttpContext page)
		{
			Priokey = NextkeyControl.GetNextkey(this); 
			if(AllowChildren())
			{
				Kdprio = Kdprio + "xx.".Trim();
				Type = "D";
			}
			else
				throw new Exception("Tambah anak tidak diperbolehkan!");
			ClearEntry();
		}

		/// <summary>
		/// Drops the last character, then cuts after the last remaining dot to get the sibling
		/// prefix. Example: "01.02." gives "01.02", whose last dot is at index 2, so the result is
		/// "01.xx.". A top-level "01." finds no dot (-1), giving "xx.". An empty Kdprio makes
		/// Substring throw.
		/// </summary>
		public void LoadAddNode(HttpContext page)
		{

			Priokey = NextkeyControl.GetNextkey(this); 
			String parentCode = Kdprio.Substring(0, Kdprio.Trim().Length - 1);
			
			int lastIndex = parentCode.LastIndexOf(".");

            Kdprio = Kdprio.Substring(0, lastIndex+1) + "xx.";
            ClearEntry();
		}

		/// <summary>
		/// The parent comes from Session["PARENT"] and also becomes the current object. The cast to
		/// BaseDataControlUI calls the base Update, not this class's Update, so the uniqueness
		/// check is skipped for the parent. Any failure is replaced by one generic message.
		/// </summary>
		public void UpdateParent(HttpContext page)
		{
			try
			{
				JprioritasControl prevbo = (JprioritasControl) page.Session["PARENT"];
				page.Session[ConstantApp.SESSION_CURRENT_OBJECT] = prevbo;
				prevbo.Type = "H";
				((BaseDataControlUI) prevbo).Update("");
			}
			catch(Exception)
			{
				throw new Exception("Error ketika update parent!");
			}
		}

		#endregion
	}
}
