/*
 * Backs the detail rows (expense accounts) of an SPM document. SetFilterKey copies the parent
 * AntarbyrControl header, and SetPageKey reads year, stage, code, treasurer flag and link index
 * from the request, session and configuration. These values then decide the grid columns, the
 * insert rules and the page mode chosen in GetProperties. View stamps header status fields onto
 * each loaded row, and a subclass forces a read-only grid.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpmdetbControl : BaseDataControlUI
    {
        private string _Kdtahap;

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private int _Idxkode = 0;

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        private string _Mtgkey;

        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        private decimal _Nilai = 0;

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        /// <summary>
        /// The default DateTime means the document is not yet validated; GetProperties compares
        /// against it to choose the edit mode.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private string _Nojetra;

        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }

        private string _Nospm;

        public string Nospm
        {
            get { return _Nospm; }
            set { _Nospm = value; }
        }

        private string _Unitkey;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Bend;

        public string Bend
        {
            get { return _Bend; }
            set { _Bend = value; }
        }

        private string _Rekode;

        public string Rekode
        {
            get { return _Rekode; }
            set { _Rekode = value; }
        }

        private string _Kdpers;

        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        private string _Kdper;

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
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

        private string _Opsi;

        public string Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }

        private int _Position = 0;

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private string _Kdstatus;

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        private string _Idxsko;

        public string Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }

        private int _Partahun = 0;

        public int Partahun
        {
            get { return _Partahun; }
            set { _Partahun = value; }
        }

        /// <summary>
        /// Rows come back without the header's validation date, Idxsko and status, so each one is
        /// given this instance's values through reflection.
        /// </summary>
        public override IList View(string label)
        {
            IList result = base.View(label);

            for (int i = 0; i < result.Count; i++)
            {
                result[i].GetType().GetProperty("Tglvalid").SetValue(result[i], this.Tglvalid, null);
                result[i].GetType().GetProperty("Idxsko").SetValue(result[i], this.Idxsko, null);
                result[i].GetType().GetProperty("Kdstatus").SetValue(result[i], this.Kdstatus, null);
            }

            return result;
        }

        /// <summary>
        /// With Idxkode 6 the whole lookup key is the account and ValidateValue must return null
        /// before saving. Otherwise the key is split on "-" into account and type, for example "M1
        /// - D", and only type "D" is inserted. A key with fewer than two non-empty parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void Insert(string label)
        {
            if (this.Idxkode == 6)
            {
                this.Mtgkey = this.Parameter.Key;
                Exception ex = this.ValidateValue(this.GetAdapter());
                if (ex == null)
                    base.Insert(label);
                else
                    throw ex;
            }
            else
            {
                string code = this.Parameter.Key;
                string[] codes = code.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                this.Mtgkey = codes[0].Trim();
                this.Type = codes[1].Trim();

                if (this.Type.Equals("D"))
                {
                    base.Insert(label);
                }
                else
                {
                    throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
                }
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            // Bend must parse as an integer, since it is passed with Idxkode to
            // ZkodeControl.GetKode to build the title.
            prop.TitleList = "Rincian SPM " + ZkodeControl.GetKode(this.Idxkode, int.Parse(this.Bend));
            prop.TitleFilter = "";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian" };
            prop.ReadOnlyFields = new string[] { "Unitkey", "Nospm", "Kdper", "Nmper",
                "Nojetra", "Idxsko", "Bend", "Idxkode", "Rekode", "Kdstatus" };

            prop.WidthForm = "80%";
            // In draft mode, an already validated document gets ModePage 22 with ModeGrid 0.
            // Otherwise the mode comes from the session link index, which defaults to 1 when it
            // cannot be read. Link 1 gives 23/6 when the request id starts with "4160" and 26/0
            // otherwise, link 2 gives 23/6, and any other link leaves the base values.
            if (AntarbyrControl.ModeDraft(this))
            {
                if (this.Tglvalid != new DateTime())
                {
                    prop.ModePage = 22;
                    prop.ModeGrid = 0;
                }
                else
                {
                    int link = 1;
                    try
                    {
                        link = int.Parse((string)this.GetAdapter().Session[ConstantApp.SESSION_LINK2]);
                    }
                    catch (Exception) { }

                    bool isSPM = true;

                    switch (link)
                    {
                        case 1:
                            if (isSPM)
                            {
                                if (this.GetAdapter().Request["id"].StartsWith("4160"))
                                {
                                    prop.ModePage = 23;
                                    prop.ModeGrid = 6;
                                }
                                else
                                {
                                    prop.ModePage = 26;
                                    prop.ModeGrid = 0;
                                }
                            }
                            else
                            {
                                prop.ModePage = 23;
                                prop.ModeGrid = 6;
                            }
                            break;
                        case 2:
                            prop.ModePage = 23;
                            prop.ModeGrid = 6;
                            break;
                    }
                }
            }
            else
            {
                // Outside draft mode the page is fixed to ModePage 22 with ModeGrid 0.
                prop.ModePage = 22;
                prop.ModeGrid = 0;
            }

            prop.Footers = new int[3] { 0, 2, 1 };

            // A second "Pajak" tab appears only when status is "24", Bend is "02" and Idxkode is
            // not 7.
            if (this.Kdstatus == "24" && this.Bend == "02" && this.Idxkode != 7)
                prop.TitleLinks = new string[2] { "Pembebanan", "Pajak" };
            else
                prop.TitleLinks = new string[1] { "Pembebanan" };

            prop.PageEntry = 10;
            // Besides the entry style, this sets Opsi ("H" for the tree layout, "D" otherwise) as
            // a side effect, so Opsi depends on GetProperties having run.
            if (WebsetControl.GetValset(this.GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                prop.EntryStyle = HtmlTable.ENTRY_STYLE.VERTICAL;
            }
            else
            {
                this.Opsi = "D";
                prop.EntryStyle = HtmlTable.ENTRY_STYLE.FILTER_VERTICAL;
            }
            return prop;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            // Account codes become links only from year 2017 on and when status is not "21"; for
            // example Partahun 2016 always gives plain text.
            if (this.Partahun < 2017 || this.Kdstatus == "21")
                columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            else
                columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }

        /// <summary>
        /// The parent must be an AntarbyrControl, or the casts throw InvalidCastException; Idxsko
        /// is read by reflection instead.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Unitkey = ((AntarbyrControl)bo).Unitkey;
            this.Nospm = ((AntarbyrControl)bo).Nospm;
            this.Kdstatus = ((AntarbyrControl)bo).Kdstatus;
            this.Tglvalid = ((AntarbyrControl)bo).Tglvalid;
            this.Idxsko = (string)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
        }

        /// <summary>
        /// Fields are set in order and any parse failure silently skips the rest. Rekode is "11"
        /// only when Bend is "1". For request id "4160105", link 1 is shifted to position 2, so
        /// links 1 and 2 share a position. Nojetra is "21" for link 1 and "23" for any other link.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                this.Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
                this.Kdtahap = TahapControl.GetTahapan(page);
                this.Idxkode = int.Parse(page.Request["kode"]);
                this.Bend = page.Request["bend"];
                this.Rekode = this.Bend == "1" ? "11" : "12";

                int _Link = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                if (this.GetAdapter().Request["id"].Equals("4160105"))
                {
                    this.Position = (_Link == 1) ? 2 : _Link;
                }
                else
                    this.Position = _Link;

                this.Nojetra = (_Link == 1) ? "21" : "23";
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Variant with a single "Pembebanan" tab and a page and grid mode of 0, giving a read-only
    /// view.
    /// </summary>
    [Serializable]
    public class SpmdetbupControl : SpmdetbControl
    {
        public SpmdetbupControl()
            : base()
        {
            this.XMLName = "Spmdetb";
        }

        public new IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitleLinks = new string[1] { "Pembebanan" };

            prop.ModePage = 0;
            if (SppControl.ModeDraft(this))
                prop.ModeGrid = 0;
            else
                prop.ModeGrid = 0;
            return prop;
        }
    }
}
