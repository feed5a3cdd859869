/*
 * Manages the SPM detail lines of an AntarbyrControl document. SetFilterKey copies the unit, the
 * SPM number and Tglvalid from the parent, and SetPageKey reads the stage and the "kode" request
 * value that the list title depends on. Insert accepts only accounts whose key, split on "-",
 * marks them as type "D", and it runs ValidateValue before the base insert. GetProperties uses the
 * parent's draft state and whether Tglvalid is set to decide which add, edit and delete actions
 * are allowed. View copies header values onto every loaded line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Rincian SPM
    /// </summary>
    [Serializable]
    public class SpmdetdControl : BaseDataControlUI, IDataControlUI
    {
        private string _Kdtahap = null;

        #region Primary Key
        private int _Idxkode;
        #endregion

        #region Class Constructor
        private string _Nmper = null;
        private string _Kdper = null;
        private string _Idxsko = null;
        private string _Idxttd = null;
        private string _Kdp3 = null;
        private string _Kdstatus = null;
        private string _Keperluan = null;
        private string _Ketotor = null;
        private string _Keybend = null;
        private string _Nokontrak = null;
        private string _Noreg = null;
        private string _Nospp = null;
        private string _Penolakan = null;
        private DateTime _Tglspm = DateTime.Today;
        private DateTime _Tgspp = DateTime.Today;
        private string _Mtgkey = null;
        private decimal _Nilai = 0;
        private string _Nojetra = null;
        private string _Nospm = null;
        private string _Unitkey = null;
        private string _Type = null;
        /// <summary>
        /// new DateTime() is the default value that GetProperties compares against to tell whether
        /// Tglvalid has been set.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        #endregion

        #region Class Property
        public string Kdtahap { get { return _Kdtahap; } set { _Kdtahap = value; } }

        public int Idxkode { get { return _Idxkode; } set { _Idxkode = value; } }
        public string Nmper { get { return _Nmper; } set { _Nmper = value; } }
        public string Kdper { get { return _Kdper; } set { _Kdper = value; } }
        public string Idxsko { get { return _Idxsko; } set { _Idxsko = value; } }
        public string Idxttd { get { return _Idxttd; } set { _Idxttd = value; } }
        public string Kdp3 { get { return _Kdp3; } set { _Kdp3 = value; } }
        public string Kdstatus { get { return _Kdstatus; } set { _Kdstatus = value; } }
        public string Keperluan { get { return _Keperluan; } set { _Keperluan = value; } }
        public string Ketotor { get { return _Ketotor; } set { _Ketotor = value; } }
        public string Keybend { get { return _Keybend; } set { _Keybend = value; } }
        public string Nokontrak { get { return _Nokontrak; } set { _Nokontrak = value; } }
        public string Noreg { get { return _Noreg; } set { _Noreg = value; } }
        public string Nospp { get { return _Nospp; } set { _Nospp = value; } }
        public string Penolakan { get { return _Penolakan; } set { _Penolakan = value; } }
        public DateTime Tglspm { get { return _Tglspm; } set { _Tglspm = value; } }
        public DateTime Tgspp { get { return _Tgspp; } set { _Tgspp = value; } }
        public string Mtgkey { get { return _Mtgkey; } set { _Mtgkey = value; } }
        public decimal Nilai { get { return _Nilai; } set { _Nilai = value; } }
        public string Nojetra { get { return _Nojetra; } set { _Nojetra = value; } }
        public string Nospm { get { return _Nospm; } set { _Nospm = value; } }
        public string Unitkey { get { return _Unitkey; } set { _Unitkey = value; } }
        public DateTime Tglvalid { get { return _Tglvalid; } set { _Tglvalid = value; } }
        public string Type { get { return _Type; } set { _Type = value; } }
        #endregion

        #region IDataControlUI Members
        public IList View(string label)
        {
            IList list = base.View(label);
            // Each row receives four values from this control: Tglvalid, Idxsko, Kdstatus, and
            // Tgspp written into the row's Tglspm.
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], Tglvalid, null);
                list[i].GetType().GetProperty("Tglspm").SetValue(list[i], Tgspp, null);
                list[i].GetType().GetProperty("Idxsko").SetValue(list[i], Idxsko, null);
                list[i].GetType().GetProperty("Kdstatus").SetValue(list[i], Kdstatus, null);
            }
            return list;
        }

        public void Insert(string label)
        {
            // Example: the key "abc-D" gives Mtgkey "abc" and Type "D". A key with fewer than two
            // parts after empty entries are removed throws IndexOutOfRangeException before any
            // validation runs.
            String[] words = Parameter.Key.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries); // split berdasarkan pemisah
            Mtgkey = words[0].Trim();
            Type = words[1].Trim();
            // The comparison is exact and case-sensitive, so a type such as "d" is rejected with
            // the message below.
            if (Type.Equals("D"))
            {
                // ValidateValue returns an exception instead of throwing. Null means the values
                // passed, and any other result is thrown unchanged, so no row is inserted.
                Exception ex = this.ValidateValue(GetAdapter());
                if (ex == null)
                {
                    base.Insert(label);
                }
                else
                {
                    throw ex;
                }
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            // The title depends on Idxkode, so SetPageKey should have set it first; otherwise the
            // code for 0 is looked up.
            properties.TitleList = "Rincian SPM " + ZkodeControl.GetKode(Idxkode);
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new String[] { "Unitkey", "Nospm", "Kdper", "Nmper", "Nojetra", "Idxsko", "Kdstatus" };
            properties.WidthForm = "80%";
            // There are three cases. Draft with a non-default Tglvalid allows add and edit on the
            // page and nothing in the grid. Draft with the default Tglvalid allows delete and edit
            // on the page and delete, edit and add in the grid. Not draft allows the same as the
            // first case.
            if (AntarbyrControl.ModeDraft(this))
            {
                if (Tglvalid != new DateTime())
                {
                    properties.ModePage = (int)ModeType.tambah + (int)ModeType.edit;
                    properties.ModeGrid = 0;
                }
                else
                {
                    properties.ModePage = (int)ModeType.hapus + (int)ModeType.edit;
                    properties.ModeGrid = (int)ModeType.hapus + (int)ModeType.edit + (int)ModeType.tambah;
                }
            }
            else
            {
                properties.ModePage = (int)ModeType.tambah + (int)ModeType.edit;
                properties.ModeGrid = 0;
            }
            properties.Footers = new int[] { 0, 2, 1 };
            properties.EntryStyle = (int)EntryLayouts.Tabular;
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));
            return columns;
        }
        #endregion

        #region IDataControlUISetFilterKey Members
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // The cast requires an AntarbyrControl parent. Its Tglvalid controls the modes chosen
            // in GetProperties.
            Unitkey = ((AntarbyrControl)bo).Unitkey;
            Nospm = ((AntarbyrControl)bo).Nospm;
            Tglvalid = ((AntarbyrControl)bo).Tglvalid;
        }
        #endregion
        
        #region "Set Key"
        public void SetPageKey(HttpContext page)
        {
            // The steps run in order, and the first exception skips the rest silently. For
            // example, a missing "kode" value makes int.Parse throw, so Idxkode keeps its old
            // value and Nojetra is not set to "21".
            try
            {
                Kdtahap = TahapControl.GetTahapan(page);

                Idxkode = int.Parse(page.Request["kode"]);
                Nojetra = "21";
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
