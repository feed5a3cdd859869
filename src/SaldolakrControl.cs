/*
 * Defines a plain list-and-edit screen for closing balances kept per month and account. GetColumns
 * and GetEntries bind three fields, Kd_bulan, Mtgkey and Soakhir, both as grid columns and as text
 * boxes. The other properties are carried on the object but are not shown in the grid or the form.
 * The filter, page key, filter key and primary key methods are hidden by empty versions.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Data Control untuk Saldolakr
	/// </summary>
    [Serializable]
    public class SaldolakrControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
		/// <summary>
		/// Kd_bulan and Kdperiode are ints, so unset values read as 0 rather than null.
		/// </summary>
		private int _Kd_bulan;
		private int _Kdperiode;
		private string _Ket_bulan;
		private string _Kdkhusus;
		private string _Kdper;
		private string _Mtgkey;
		private string _Mtglevel;
		private string _Nmper;
		private string _Type;
		private decimal _Soakhir;

        public int Kd_bulan
        {
            get { return _Kd_bulan; }
            set { _Kd_bulan = value; }
        }

        public int Kdperiode
        {
            get { return _Kdperiode; }
            set { _Kdperiode = value; }
        }

        public string Ket_bulan
        {
            get { return _Ket_bulan; }
            set { _Ket_bulan = value; }
        }

        public string Kdkhusus
        {
            get { return _Kdkhusus; }
            set { _Kdkhusus = value; }
        }

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        public string Mtglevel
        {
            get { return _Mtglevel; }
            set { _Mtglevel = value; }
        }

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public decimal Soakhir
        {
            get { return _Soakhir; }
            set { _Soakhir = value; }
        }

        public new IProperties GetProperties()
		{
			ViewListProperties properties =
				(ViewListProperties)base.GetProperties(); 
			properties.TitlePage=	 "Saldolakr";
			properties.TitleList=	 "Saldolakr";
			properties.TitleFilter=	 "Saldolakr";
			properties.StatementLabelForDeleteList=	"";
			properties.StatementLabelForLoadList=	"PK";
			properties.StatementLabelForSaveList=	"";
			properties.StatementLabelForViewList=	"All";
			properties.FindFields=	new string[] {"Kode","Uraian"};
			properties.ReadOnlyFields=	new string[] {"Kd_bulan","Mtgkey"};
			properties.WidthForm=	"80%";
			// Grid mode 2 and page mode 23 are set without any condition.
			properties.ModeGrid=	2;
			properties.ModePage=	23;

			return properties;
		}
		
		public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
		{
						// define columns
			DataControlFieldCollection fields = new DataControlFieldCollection();		
					  			 			// Kd_bulan is added as the link column, followed by
					  			 			// Mtgkey and Soakhir as text columns, in that order.
					  			 			fields.Add(Fields.GetLinkBoundField("Kd_bulan", typeof(int)));  			 			fields.Add(Fields.GetTextBoundField("Mtgkey", typeof(string)));  			 			fields.Add(Fields.GetTextBoundField("Soakhir", typeof(decimal)));  						
			return fields;
		}	
		
		public new HashTableofParameterRow GetFilters(HttpContext page)
		{
			// Returns an empty collection, so no filter inputs are offered.
			HashTableofParameterRow entries = new HashTableofParameterRow();
			return entries;
		}

		/// <summary>
		/// Hides the base method with an empty body, so a call made through this type leaves the
		/// page key unset.
		/// </summary>
		public new void SetPageKey(HttpContext page)
		{
						
		}

		/// <summary>
		/// Also empty, so a parent object passed in is ignored and no key is copied from it.
		/// </summary>
		public new void SetFilterKey(BaseBO bo)
		{
			
									
			
						
			
						
			
												
						
				
		}

		/// <summary>
		/// Empty as well, so no primary key value is set through this type.
		/// </summary>
		public new void SetPrimaryKey()
		{
			
						
			
								
			
								

						
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow list = new HashTableofParameterRow();
			list.Add(new ParameterRowTextBox(page, this, "Kd_bulan", true));
			list.Add(new ParameterRowTextBox(page, this, "Mtgkey", true));
			list.Add(new ParameterRowTextBox(page, this, "Soakhir", true));
			return list;
		}
	}
}
