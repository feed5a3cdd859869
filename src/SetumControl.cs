/*
 * Provides an entry and list control for records keyed by the pair Mtgkeyum and Mtgkeybl, built on
 * a shared data-control base class. SetFilterKey copies Mtgkey and Type from the selected filter
 * object into Mtgkeyum and Typeparent. GetProperties sets up the page and picks its layout from
 * the "treerek" setting. GetColumns and GetEntries define the grid columns and the form fields.
 * Insert relies on Typeparent having been set by SetFilterKey, because it trims that value before
 * anything else.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using System.Data;
using CoreNET.Common;



namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Database		: valid49
	/// Table			: setum
	/// </summary>
	[Serializable()]
	
	public  class SetumControl : BaseDataControlUIEntry, IDataControlUIEntry{
		#region Declare Variable

		private string  _Mtgkeyum;
		private string  _Mtgkeybl;
		private string  _Kdper;
		private string  _Nmper;
        private string _Typeparent;
        /// <summary>
        /// Set by GetProperties to "H" or "D"; nothing in this class reads it.
        /// </summary>
        private string _Opsi;
		#endregion

		#region Declare Properties
		public  string Mtgkeyum
		{
			get{
				return _Mtgkeyum;
			}
			set {
					_Mtgkeyum = value; 
			}
		}
		public  string Mtgkeybl
		{
			get{
				return _Mtgkeybl;
			}
			set {
					_Mtgkeybl = value; 
			}
		}
		public  string Kdper
		{
			get{
				return _Kdper;
			}
			set {
					_Kdper = value; 
			}
		}
		public  string Nmper
		{
			get{
				return _Nmper;
			}
			set {
					_Nmper = value; 
			}
		}
        public string Typeparent
        {
            get
            {
                return _Typeparent;
            }
            set
            {
                _Typeparent = value;
            }
        }

        public string Opsi
        {
            get
            {
                return _Opsi;
            }
            set
            {
                _Opsi = value;
            }
        }
		#endregion

		#region Constructor

		#endregion

		#region Override Method
		public new IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties) base.GetProperties();

			prop.TitlePage = "Rekening Utang";
			prop.TitleList = "Rekening Utang";
			prop.TitleFilter = "Pilih parameter di bawah ini ";

			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";

            // These names match the column headers given in GetColumns ("Kdper=Kode",
            // "Nmper=Uraian").
            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.PrimaryKeys = new string[] { "Mtgkeyum", "Mtgkeybl" };
            // Mtgkeyum comes from the filter object, so it is shown but not edited; Mtgkeybl stays
            // out of this list because Insert overwrites it from the parameter key.
            prop.ReadOnlyFields = new string[] { "Mtgkeyum", "Typeparent"};
			prop.WidthForm = "75%";
            prop.PageSize = 20;

            // Only the exact value "Y" selects "H" and a master-detail layout; any other value
            // falls through to "D" and a one-column form.
            if (WebsetControl.GetValset(this.GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";

                prop.EntryStyle = EntryStyle.MasterDetail;
            }
            else
            {
                this.Opsi = "D";

                prop.EntryStyle = EntryStyle.OneColumn;
            }
            prop.ModeGrid = ModeGrid.Custom;
            prop.ModePage = ModePage.PostBackWithoutPageKey;

			return prop;
		}

		public void SetPageKey(HttpContext page)
		{
		}

		public void SetPrimaryKey()
		{
		}

		/// <summary>
		/// Rejects the insert unless the parent type is "D". It then splits Parameter.Key on "-",
		/// dropping empty pieces, and needs at least two parts. For example, "5.1.2-D" gives
		/// ["5.1.2", "D"], so Mtgkeybl becomes "5.1.2" before the base insert runs. A second part
		/// other than "D" raises the first exception.
		/// </summary>
		public void Insert(string label)
		{
			if (this.Typeparent.Trim().Equals("D"))
			{
                string[] acakobyek = this.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

                if (acakobyek[1].Trim().Equals("D"))
                {
                    this.Mtgkeybl = acakobyek[0];
                    base.Insert(label);
                }
                else
                {
                    throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
                }

			}else{
				throw new Exception("Mapping hanya bisa pada level rincian!");
			}

		}

		public new void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);

			// Reflection looks up the properties Mtgkey and Type by name, so the filter object
			// must expose both as strings, or the lookup or the cast fails.
			this.Mtgkeyum = (string) (bo.GetType().GetProperty("Mtgkey").GetValue(bo, null));
            this.Typeparent = (string)(bo.GetType().GetProperty("Type").GetValue(bo, null));
		}

        public override DataControlFieldCollection GetColumns()
        {
			DataControlFieldCollection columns = new DataControlFieldCollection();
            
            // The text before "=" is the bound field and the text after it is the header.
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string) ,12 ));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));


			return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {

            HashTableofParameterRow htblparams = new HashTableofParameterRow();
			
			htblparams.Add(new ParameterRowTextBox(page, this, "Mtgkeyum", false, 30), ParameterRow.GROUP_NUMBER_1);
			htblparams.Add(new ParameterRowTextBox(page, this, "Mtgkeybl", false, 30), ParameterRow.GROUP_NUMBER_1);

            return htblparams;
        }

		#endregion
	}
}
