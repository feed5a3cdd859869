/*
 * Holds a row of ten fields, among them Kd_bulan, Mtgkey and the decimal Soakhir, and configures
 * its list and entry screens in the CoreNET framework. Only Kd_bulan, Mtgkey and Soakhir reach the
 * grid and the entry form; the other properties are carried but not displayed. The page-key,
 * filter-key and primary-key hooks have empty bodies and GetFilters adds no rows, so this class
 * itself feeds no request or parent values into its statements.
 */
using System;
using System.Data .SqlClient ;
using CoreNET.Common.Base ;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Web;
using Talteno.Valid49.Util;
using Talteno.Valid49.BO ;

namespace Talteno.Valid49.BO
{
	/// <summary>
	///	 Class SaldolakdControl.
	/// </summary>
	[Serializable]
    public class SaldolakdControl : BaseDataControlUIEntry
    { 
		

		#region Properties

		private int _Kd_bulan ;
		public int Kd_bulan
		{
			get { return _Kd_bulan;}
			set {_Kd_bulan = value;}
		}
		private int _Kdperiode ;
		public int Kdperiode
		{
			get { return _Kdperiode;}
			set {_Kdperiode = value;}
		}
		private string _Ket_bulan ;
		public string Ket_bulan
		{
			get { return _Ket_bulan;}
			set {_Ket_bulan = value;}
		}
		private string _Kdkhusus ;
		public string Kdkhusus
		{
			get { return _Kdkhusus;}
			set {_Kdkhusus = value;}
		}
		private string _Kdper ;
		public string Kdper
		{
			get { return _Kdper;}
			set {_Kdper = value;}
		}
		private string _Mtgkey ;
		public string Mtgkey
		{
			get { return _Mtgkey;}
			set {_Mtgkey = value;}
		}
		private string _Mtglevel ;
		public string Mtglevel
		{
			get { return _Mtglevel;}
			set {_Mtglevel = value;}
		}
		private string _Nmper ;
		public string Nmper
		{
			get { return _Nmper;}
			set {_Nmper = value;}
		}
		private string _Type ;
		public string Type
		{
			get { return _Type;}
			set {_Type = value;}
		}
		private decimal _Soakhir ;
		public decimal Soakhir
		{
			get { return _Soakhir;}
			set {_Soakhir = value;}
		}
      
		#endregion
		
		#region UI

		

        /// <summary>
        /// Method to get list view UI properties
        /// </summary>
        public IProperties GetProperties()
        {
            // The modes are fixed here at grid 2 and page 23, with no group test as in the similar
            // controls. No PrimaryKeys are assigned.
            ViewListProperties uiProperties = (ViewListProperties)base.GetProperties();
               uiProperties.TitlePage = "Saldolakd";
            uiProperties.TitleList = "Saldolakd";
            uiProperties.TitleFilter = "Saldolakd";
            uiProperties.StatementLabelForDeleteList = "";
            uiProperties.StatementLabelForLoadList = "PK";
            uiProperties.StatementLabelForSaveList = "";
            uiProperties.StatementLabelForViewList = "All";
            uiProperties.FindFields = new string[] { "Kode", "Uraian" };
            // Kd_bulan and Mtgkey are listed as read-only; Soakhir is not.
            uiProperties.ReadOnlyFields = new string[] {"Kd_bulan","Mtgkey"};
            uiProperties.WidthForm = "80%";
            uiProperties.ModeGrid = 2;
            uiProperties.ModePage = 23;

            return uiProperties;

        }

        /// <summary>
        /// Get collumns
        /// </summary>
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection cols = new System.Web.UI.WebControls.DataControlFieldCollection();
            // Only Kd_bulan is rendered as a link; Mtgkey and Soakhir are plain text columns bound
            // by their types.
            cols.Add(Fields.GetLinkBoundField("Kd_bulan", typeof(int)));
            cols.Add(Fields.GetTextBoundField("Mtgkey", typeof(string)));
            cols.Add(Fields.GetTextBoundField("Soakhir", typeof(decimal)));



            return cols;
        }

        /// <summary>
        /// Get filter fields
        /// </summary>
        public HashTableofParameterRow GetFilters(System.Web.HttpContext page)
        {
            // No filter rows are added, so callers receive an empty collection.
            HashTableofParameterRow param = new HashTableofParameterRow();

   
            return param;
        }

      

        /// <summary>
        /// Empty body: nothing is read from the page request.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
           
           

        }

        /// <summary>
        /// Empty body: no value is copied from the parent business object.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
           
        }


        /// <summary>
        /// Empty body: no key value is set here.
        /// </summary>
        public void SetPrimaryKey()
        {
          
           
        }



        /// <summary>
        /// Get entries field
        /// </summary>
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow param = new HashTableofParameterRow();


            // Each text box gets the same arguments, true and 0, so the three rows differ only in
            // the bound field.
            param.Add(new ParameterRowTextBox(page, this, "Kd_bulan", true, 0));

            param.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0));

            param.Add(new ParameterRowTextBox(page, this, "Soakhir", true, 0));
            


            return param;
        }

        #endregion

    }
}
