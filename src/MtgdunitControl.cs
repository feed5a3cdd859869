/*
 * Links records keyed by Mtgkey to a unit keyed by Unitkey, listing them by Kdper and Nmper under
 * the CoreNET data-control framework. SetFilterKey must receive a DaftunitControl whose Kdlevel
 * parses above 2, and it copies that unit's Unitkey into this object. Insert then takes Mtgkey
 * from the first dash-separated part of Parameter.Key. GetProperties reads the "treerek" setting
 * through WebsetControl and, as a side effect, sets Opsi to "H" or "D" along with the entry style,
 * so Opsi holds a value only after GetProperties has run.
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
	public class MtgdunitControl : BaseDataControlUIEntry , IDataControlUIEntry
	{
		public MtgdunitControl()
		{
			
		}

        #region property

        private string _Kdunit;
        public string Kdunit
        {
            get { return this._Kdunit; }
            set { this._Kdunit = value; }
        }

        private string _Nmunit;
        public string Nmunit
        {
            get { return this._Nmunit; }
            set { this._Nmunit = value; }
        }

        private string _Type;

        public string Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        private string _Opsi;
 
        public string Opsi {
            get { return this._Opsi; }
            set { this._Opsi = value; }
        }

 
        string _Unitkey; 
        public string Unitkey 
        { 
            get { return _Unitkey; } 
            set { _Unitkey = value; } 
        } 

        string _Mtgkey; 
        public string Mtgkey 
        { 
            get { return _Mtgkey; } 
            set { _Mtgkey = value; } 
        } 

        string _Kdper; 
        public string Kdper 
        { 
            get { return _Kdper; } 
            set { _Kdper = value; } 
        } 

        string _Nmper; 
        public string Nmper 
        { 
            get { return _Nmper; } 
            set { _Nmper = value; } 
        } 

        /// <summary>
        /// Holds the unit last received through SetFilterKey; it starts as a fresh DaftunitControl
        /// and keeps its previous value when the cast there fails.
        /// </summary>
        protected DaftunitControl _cDaftunit = new DaftunitControl();



        #endregion

        #region override
        public void Insert(string label)
        {
            string xKey = base.Parameter.Key;
            // E.g. a key of "7-D" gives xKeys {"7","D"} and Mtgkey "7"; empty pieces from doubled
            // or edge dashes are removed before indexing.
            string[] xKeys = xKey.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = xKeys[0];

            // A failure from base.Insert is rethrown only when the second key part, trimmed, is
            // exactly "D"; for any other second part the exception is dropped and Insert returns
            // normally.
            try
            {
                base.Insert(label);
            }
            catch (Exception e)
            {
                if (xKeys[1].Trim().Equals("D"))
                {
                    throw e;
                }
            }
        }

        public int Delete(string label)
        {
            return base.Delete(label);
        }

        #endregion

        #region MVC.Controller members
        public IProperties GetProperties()
        {
            ViewListProperties oProperties = (ViewListProperties)base.GetProperties();

            oProperties.TitlePage = "POKOK - Unit Organisasi";
            oProperties.TitleList = "Pendapatan";
            oProperties.TitleFilter = "";

            oProperties.StatementLabelForDeleteList = "";
            oProperties.StatementLabelForLoadList = "PK";
            oProperties.StatementLabelForSaveList = "";
            oProperties.StatementLabelForViewList = "All";
            // Key untuk OPEN
            oProperties.FindFields = new string[] { "Kode", "Uraian" };
            oProperties.PrimaryKeys = new string[] { "Mtgkey", "Unitkey" };
            oProperties.ReadOnlyFields = new string[] { "Unitkey" };

            oProperties.WidthForm = "80%";

            oProperties.ModeGrid = ExecMode.SAVE;
            oProperties.ModePage = ActionView.ADD_DIRECT;
            // The setting is compared with Equals, so only an exact, case-sensitive "Y" picks Opsi
            // "H" with the Penetapan entry style; any other value picks "D" with Detail.
            if (WebsetControl.GetValset(
                GetAdapter(), 
                "treerek"
            ).Equals("Y"))
            {
                Opsi = "H";
                oProperties.EntryStyle = EntryStyles.Penetapan;
            }
            else
            {
                Opsi = "D";
                oProperties.EntryStyle = EntryStyles.Detail;
            }

            oProperties.TreeNodeType = TreeNodeTypes.All;


            return oProperties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcfc = new DataControlFieldCollection();

            dcfc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 10));
            dcfc.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));

            return dcfc;
        }



        #region set parameter filter
        public void SetFilterKey(BaseBO bo)
        {
            // The base filter handling runs first; the cast below then keeps bo as the current
            // unit, and a bo of another type leaves _cDaftunit unchanged.
            base.SetFilterKey(bo);

            try
            {
                _cDaftunit = (DaftunitControl)bo;
            }
            catch (Exception)
            {
                
            }

            // legal dari skpkd bila dia kode eslon >= 3 
            // s.d 7  (5.2.2.01.02)
            if (Int32.Parse(_cDaftunit.Kdlevel) > 2)
            {
                // Int32.Parse throws on a null or non-numeric Kdlevel before this branch is
                // reached; e.g. Kdlevel "3" copies the unit's Unitkey, while "2" or "1" throws the
                // exception below.
                Unitkey = _cDaftunit.Unitkey;
            }
            else
            {
                throw new Exception("Hanya dinas/sub dinas yang bisa di set rekening unitnya!");

            }
           }


        #endregion

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {

            HashTableofParameterRow modifedprs = new HashTableofParameterRow();

            // Only the two key fields appear on the form, each passed true and a size argument of
            // 0; Kdper and Nmper appear only as list columns.
            modifedprs.Add(
                new ParameterRowTextBox(page, this, "Mtgkey", true, 0)
            );

            modifedprs.Add(
                new ParameterRowTextBox(page, this, "Unitkey", true, 0)
            );

            return modifedprs;
        }

        #endregion
	}
}
