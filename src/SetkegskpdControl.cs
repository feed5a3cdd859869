/*
 * Links activities to a unit and program, listed under a filter that selects the unit.
 * SetFilterKey copies Unitkey, Idprgrm and Kdtahap from the parent object by reflection, and those
 * same three are read-only in the form. SetParamKey passes Unitkey and Idprgrm on to another
 * control in the same way. Insert takes Kdkegunit from the selected key, and JikaKegAda checks
 * whether a unit already has a given activity. A static list is shared across the process, and
 * SetSahNull clears it.
 */
using System;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable()]
	public class SetkegskpdControl : BaseDataControlUI
	{
        private string _Kdkegunit;
		public string Kdkegunit
		{
			get { return _Kdkegunit; }
			set { _Kdkegunit = value; }
		}
		
        private string _Nukeg;
		public string Nukeg
		{
			get { return _Nukeg; }
			set { _Nukeg = value; }
		}
		
        private string _Nmkegunit;
		public string Nmkegunit
		{
			get { return _Nmkegunit; }
			set { _Nmkegunit = value; }
		}
		
        private string _Idprgrm;
		public string Idprgrm
		{
			get { return _Idprgrm; }
			set { _Idprgrm = value; }
		}
		
        private string _Nmprgrm;
		public string Nmprgrm
		{
			get { return _Nmprgrm; }
			set { _Nmprgrm = value; }
		}
		
        private string _Nuprgrm;
		public string Nuprgrm
		{
			get { return _Nuprgrm; }
			set { _Nuprgrm = value; }
		}
		
        private string _Unitkey;
		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}
		
        private string _Kdunit;
		public string Kdunit
		{
			get { return _Kdunit; }
			set { _Kdunit = value; }
		}
		
        private string _Nmunit;
		public string Nmunit
		{
			get { return _Nmunit; }
			set { _Nmunit = value; }
		}
		
        private string _Type;
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		
        private string _Kdtahap;
		public string Kdtahap
		{
			get { return _Kdtahap; }
			set { _Kdtahap = value; }
		}
	
        /// <summary>
        /// Static cache shared by every request and user of the application domain. JikaKegAda
        /// queries on each call and does not read it.
        /// </summary>
        private static System.Collections.IList Sahs;
        /// <summary>
        /// Clears the shared static list for every request at once.
        /// </summary>
        public static void SetSahNull()
        {
            Sahs = null;
        }
        /// <summary>
        /// Each call queries the rows of its own ukey and kdkegunit.
        /// </summary>
        public static bool JikaKegAda(string ukey, string kdkegunit, System.Web.HttpContext page)
        {
            bool retval = false;
            // The query runs against a fresh control whose Unitkey and Kdkegunit are the
            // arguments, under the "All" statement label.
            SetkegskpdControl kgSatker = new SetkegskpdControl();
            kgSatker.Unitkey = ukey;
            kgSatker.Kdkegunit = kdkegunit;
            System.Collections.IList sahs = kgSatker.View("All");
            foreach (SetkegskpdControl satk in sahs)
            {
                // Rows match on Kdkegunit after both sides are trimmed, so "K01 " equals "K01"; a
                // null kdkegunit matches only rows whose Kdkegunit is null. The first match
                // returns true, and no match leaves false.
                bool sama = (kdkegunit == null) ? (satk.Kdkegunit == null) : (satk.Kdkegunit.Trim() == kdkegunit.Trim());
                if (sama) return true;
            }
            return retval;
        }

        public void SetParamKey(IDataControl dc)
        {
            try
            {
                // Unitkey is copied first. If dc has no public Unitkey property, GetProperty
                // returns null and the NullReferenceException is swallowed, so Idprgrm is not
                // copied either.
                dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
                dc.GetType().GetProperty("Idprgrm").SetValue(dc, this.Idprgrm, null);
            }
            catch (Exception) { }
        }

        public void Insert(string label)
        {
            // Only the first "-" segment is kept; for example, "K01-5" sets Kdkegunit to "K01". An
            // empty or all-dash key leaves no segment, and tmp[0] throws IndexOutOfRangeException
            // before base.Insert.
            string[] tmp = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Kdkegunit = tmp[0];
            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "POKOK - SET KEGIATAN SKPD";
            prop.TitleList = "Kegiatan SKPD";
            prop.TitleFilter = "Program";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] {"Kode", "Uraian"};
			prop.PrimaryKeys = new string[] {"Kdkegunit","Unitkey","Idprgrm"};
            // These are exactly the three values SetFilterKey copies from the parent object, so
            // the form shows them but does not let them be changed.
            prop.ReadOnlyFields = new string[] { "Idprgrm", "Unitkey", "Kdtahap" };
            
            prop.ModeGrid = (int)ViewModeGrid.ViewUpdateDelete;
            prop.ModePage = (int)ViewModePage.None; 
            prop.EntryStyle = 2;
            prop.WidthForm = "95%";
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection retval = new DataControlFieldCollection();
            retval.Add(Fields.GetTextBoundField("Nukeg=Kode Kegiatn", typeof(string), 20));
            retval.Add(Fields.GetTextBoundField("Nmkegunit=Uraian Kegiatan", typeof(string), 70));
            return retval;
        }

        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            HashTableofParameterRow retval = new HashTableofParameterRow();
            // There is only one filter row, the unit lookup from ParameterRowValid49.
            retval.Add(Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false, true));
            return retval;
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Unlike SetParamKey, this has no try block. If bo lacks any of the three properties,
            // or one holds a non-string value, the call throws, and the properties before the
            // failing one are already set.
            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Idprgrm = (string)bo.GetType().GetProperty("Idprgrm").GetValue(bo, null);
            this.Kdtahap = (string)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
        }
    }
}
