/*
 * Links a DaskumControl record to rows keyed by Mtgkey, and defines their list columns and entry
 * rows. Kddaskum has no field here. It reads and writes the DaskumControl held in _cDaskum, which
 * SetFilterKey replaces with the parent record passed in, so that half of the primary key follows
 * the selected parent. Insert takes the chosen row from Parameter.Key. It accepts the row only
 * when the second dash-separated part is "D", and stores the first part in Mtgkey before the base
 * class saves.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [ Serializable ]
    public class DaskumrControl : BaseDataControlUIEntry
    {
		#region Member and Property
		/* ------- master member and property start here. Don't remove this ---------*/
		private string _Isidaskum;
        public string Isidaskum
        {
            get { return _Isidaskum; }
            set { _Isidaskum = value; }
        }

		/// <summary>
		/// Kddaskum reads and writes _cDaskum, so its value changes whenever SetFilterKey swaps
		/// that object. It is listed as read-only in entry for that reason.
		/// </summary>
		public string Kddaskum
		{
			get { return _cDaskum.Kddaskum; }
			set {
                _cDaskum.Kddaskum = value;
            }
		}

		private string _Nodaskum;
		public string Nodaskum
		{
			get { return _Nodaskum; }
			set { _Nodaskum = value; }
		}
	
		private string _Kdkhusus;
		public string Kdkhusus
		{
			get { return _Kdkhusus; }
			set { _Kdkhusus = value; }
		}
	
		private string _Kdper;
		public string Kdper
		{
			get { return _Kdper; }
			set { _Kdper = value; }
		}
		
		private string _Mtgkey;
		public string Mtgkey
		{
			get { return _Mtgkey; }
			set { _Mtgkey = value; }
		}
	
		private string _Mtglevel;
		public string Mtglevel
		{
			get { return _Mtglevel; }
			set { _Mtglevel = value; }
		}
	
		private string _Nmper;
		public string Nmper
		{
			get { return _Nmper; }
			set { _Nmper = value; }
		}
	
		private string _Type;
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		private string _Uraidaskum;
		public string Uraidaskum
		{
			get { return _Uraidaskum; }
			set { _Uraidaskum = value; }
		}
		/* ------- etc member and property start here -------- */	
		#endregion

		#region Method
        protected DaskumControl _cDaskum = new DaskumControl();

	    public void Insert( String label )
	    {
            // Parameter.Key is split on "-" with empty parts dropped. For example, "5.1.2-D" gives
            // v[0] "5.1.2" and v[1] "D", while a key with no second part makes v[1] throw
            // IndexOutOfRangeException.
            string[] v = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);

            // Only a second part that equals "D" exactly after trimming is saved. Any other marker
            // throws with a message and nothing is inserted.
            if (v[1].Trim().Equals("D"))
            {
                // Mtgkey, the other half of the primary key, is set before base.Insert so that the
                // saved row carries it.
                Mtgkey = v[0];
                base.Insert(label);
            }
            else throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
	    }

        
		#endregion

        #region Interface

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            // title form
            properties.TitlePage = "PENGATURAN - Dasar Hukum";
            properties.TitleList = "Rekening";
            properties.TitleFilter = "";

            // mode query data
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // find
            properties.FindFields = new String[] 
            {
                "Kode",
                "Uraian"
            };

            // key primary
            properties.PrimaryKeys = new string[]
            {
                "Mtgkey",
                "Kddaskum"
            };

            // read only entry
            properties.ReadOnlyFields = new String[] 
                {
                    "Kddaskum"
                };            			
            // mode list
            properties.WidthForm = "80%";
            properties.ModeGrid = (int)BasePage.ModeList.EMPTY;
            properties.ModePage = 23;
            // The list offers three title links: Pendapatan, Belanja and Pembiayaan.
            properties.TitleLinks = new String[] { "Pendapatan", "Belanja", "Pembiayaan" };
            properties.EntryStyle = 4;
            
            // return value
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();
            
            dc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 12));
            dc.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));            
            return dc;
        }	

		public void SetFilterKey( BaseBO bo )
		{
			base.SetFilterKey(bo);
            try {
                // When bo is a DaskumControl it becomes _cDaskum, so Kddaskum now reads the
                // parent's value. A bo of any other type makes the cast throw, the empty catch
                // ignores this, and the previous object stays.
                _cDaskum = (DaskumControl)bo;
            }
            catch (Exception) {

            }
		}

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Entry rows for Kddaskum, Mtgkey and Uraidaskum are added in that order, with the
            // numbers 1, 2 and 3.
            return new HashTableofParameterRow()
                .Add(new ParameterRowTextBox(page, this, "Kddaskum", true, 0), 1)
                .Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0), 2)
                .Add(new ParameterRowTextBox(page, this, "Uraidaskum", true, 0), 3);
        }
        #endregion
    }
}
