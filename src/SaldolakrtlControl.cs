/*
 * Backs a locked list of Soakhir values for each Kd_bulan and Mtgkey. GetProperties sets the view
 * and load statements, the LockedView grid and page mode 23. GetColumns shows Kd_bulan as a link
 * beside Mtgkey and Soakhir, and GetEntries exposes the same three fields. The filter, page-key,
 * filter-key and primary-key hooks are left empty, so nothing from the page or a parent narrows
 * the list.
 */
using System.Reflection;
using System;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SaldolakrtlControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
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
        public int Kd_bulan { get { return _Kd_bulan; } set { _Kd_bulan = value; } }
        public int Kdperiode { get { return _Kdperiode; } set { _Kdperiode = value; } }
        public string Ket_bulan { get { return _Ket_bulan; } set { _Ket_bulan = value; } }
        public string Kdkhusus { get { return _Kdkhusus; } set { _Kdkhusus = value; } }
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public string Mtglevel { get { return _Mtglevel; } set { _Mtglevel = value; } }
        public string Nmper { get { return _Nmper; } set { _Nmper = value; } }
        public string Type { get { return _Type; } set { _Type = value; } }
        public decimal Soakhir { get { return _Soakhir; } set { _Soakhir = value; } }
        public new IProperties GetProperties()
        {
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            vlp.TitlePage = "Saldolakrtl";
            vlp.TitleList = "Saldolakrtl";
            vlp.TitleFilter = "Saldolakrtl";
            vlp.StatementLabelForDeleteList = "";
            vlp.StatementLabelForLoadList = "PK";
            vlp.StatementLabelForSaveList = "";
            vlp.StatementLabelForViewList = "All";
            vlp.FindFields = new string[] { "Kode", "Uraian" };
            // Of the three entry fields, only Soakhir is absent from this list.
            vlp.ReadOnlyFields = new string[] { "Kd_bulan", "Mtgkey" };
            vlp.WidthForm = "80%";
            vlp.ModeGrid = ConstantApp.GridMode.LockedView;
            vlp.ModePage = 23;
            return vlp;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            // Kd_bulan is the grid's link column; the other two columns are plain text.
            dcf.Add(Fields.GetLinkBoundField("Kd_bulan", typeof(int)));
            dcf.Add(Fields.GetTextBoundField("Mtgkey", typeof(string)));
            dcf.Add(Fields.GetTextBoundField("Soakhir", typeof(decimal)));
            return dcf;
        }

        /// <summary>
        /// Declared with new, it returns an empty table in place of the base filters when called
        /// through this type.
        /// </summary>
        public new HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();
            return ht;
        }

        /// <summary>
        /// The empty page-key, filter-key and primary-key hooks leave every key unset.
        /// </summary>
        public new void SetPageKey(HttpContext page)
        {
        }

        public new void SetFilterKey(BaseBO bo)
        {
        }

        public void SetPrimaryKey()
        {
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();
            // Unlike SalaruskasbControl's entries, these rows pass true and size 0 and use the Add
            // overload with a single argument.
            ht.Add(new ParameterRowTextBox(page, this, "Kd_bulan", true, 0));
            ht.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0));
            ht.Add(new ParameterRowTextBox(page, this, "Soakhir", true, 0));
            return ht;
        }
    }
}
