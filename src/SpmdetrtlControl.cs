/*
 * Lists and edits the detail lines of an SPM header taken from an AntarbyrControl parent, routing
 * each write by the first character of Kdper. Codes starting with "5" go through the base insert,
 * update and delete. All other codes are written through a SpmdetbControl built from this row's
 * keys and amount. View picks its query label from the session link value and the request kode,
 * then stamps header values onto each row. SetPageKey and SetFilterKey supply the context, and
 * GetProperties sets modes, links and an optional lookup query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    #region SpmdetrtlBO

    /// <summary>
    /// Merupakan class Control untuk mengambil data rincian SPM
    /// </summary>
    [Serializable]
    public class SpmdetrtlControl : BaseDataControlUI, IDataControlUI, IDataControl
    {
        private string _Kdtahap;
        private int _Idxkode;
        private string _Kdpers;
        private string _Nmper;
        private string _Kdper;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Nojetra;
        private string _Nospm;
        private string _Unitkey;
        private string _Type;
        private string _Kdstatus;
        private int _Position;
        /// <summary>
        /// MinValue marks an unset Tglvalid. In draft mode, GetProperties locks the list whenever
        /// it holds another value, unless the user is a superuser.
        /// </summary>
        private DateTime _Tglvalid = DateTime.MinValue;
        private string _Idxsko;
        private int _Partahun;


        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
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

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }

        public string Nospm
        {
            get { return _Nospm; }
            set { _Nospm = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }
        public int Partahun
        {
            get { return _Partahun; }
            set { _Partahun = value; }
        }

        /// <summary>
        /// jenis comes from the SESSION_LINK2 session value and must parse as an integer. Value 1
        /// uses the caller's label. Any other value reads kode from the request and picks "Pot" for
        /// kode 3 and "PotGj" otherwise; for example, jenis 2 with kode 4 uses "PotGj".
        /// </summary>
        public IList View(string label)
        {
            IList li = null;
            int jenis = int.Parse((string)GetAdapter().Session[ConstantApp.SESSION_LINK2]);
            if (jenis == 1)
            {
                li = base.View(label);
            }
            else
            {
                Idxkode = int.Parse(GetAdapter().Request["kode"]);
                if (Idxkode == 3)
                {
                    li = base.View("Pot");
                }
                else
                {
                    li = base.View("PotGj");
                }
            }
            // Each returned row gets this instance's Tglvalid, Idxsko and Kdstatus, so its type
            // must expose those writable properties.
            for (int i=0; i<li.Count; i++)
            {
                li[i].GetType().GetProperty("Tglvalid").SetValue(li[i], Tglvalid, null);
                li[i].GetType().GetProperty("Idxsko").SetValue(li[i], Idxsko, null);
                li[i].GetType().GetProperty("Kdstatus").SetValue(li[i], Kdstatus, null);
            }
            return li;
        }

        public void Insert(string label)
        {
            // Mtgkey is the trimmed first dash-separated part of Parameter.Key, and Kdper is set
            // from Parameter.Field before the routing test below.
            string[] mtgkeys = Parameter.Key.Split(new char[] { '-' },
                StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = mtgkeys[0].Trim();
            Kdper = Parameter.Field;
            string kdpers = Kdper.Substring(0, 1);
            // A Kdper starting with "5" uses this control's own insert, so "5.1.2" goes to
            // base.Insert. Any other first character, as in "7.1", builds a SpmdetbControl with
            // the same Unitkey, Nospm, Mtgkey, Nojetra and Nilai and inserts through its XMLName
            // with an empty second argument.
            if (kdpers == "5")
            {
                base.Insert(label);
            }
            else
            {
                SpmdetbControl spmdetb = new SpmdetbControl();
                spmdetb.Unitkey = Unitkey;
                spmdetb.Nospm = Nospm;
                spmdetb.Mtgkey = Mtgkey;
                spmdetb.Nojetra = Nojetra;
                spmdetb.Nilai = Nilai;
                spmdetb.Insert(spmdetb.XMLName, "");
            }
        }


        /// <summary>
        /// Routes exactly like Insert, but relies on the Kdper already loaded on this row; a null
        /// or empty Kdper makes Substring throw before any write.
        /// </summary>
        public int Update(string label)
        {
            string kdpers = Kdper.Substring(0, 1);
            if (kdpers == "5")
            {
                return base.Update(label);
            }
            else
            {
                SpmdetbControl spmdetb = new SpmdetbControl();
                spmdetb.Unitkey = Unitkey;
                spmdetb.Nospm = Nospm;
                spmdetb.Mtgkey = Mtgkey;
                spmdetb.Nojetra = Nojetra;
                spmdetb.Nilai = Nilai;
                return spmdetb.Update("");
            }
        }

        /// <summary>
        /// Uses the same routing as Update; the SpmdetbControl copy receives the keys and Nilai
        /// before its delete.
        /// </summary>
        public int Delete(string label)
        {
            string kdpers = Kdper.Substring(0, 1);
            if (kdpers == "5")
            {
                return base.Delete(label);
            }
            else
            {
                SpmdetbControl spmdetb = new SpmdetbControl();
                spmdetb.Unitkey = Unitkey;
                spmdetb.Nospm = Nospm;
                spmdetb.Mtgkey = Mtgkey;
                spmdetb.Nojetra = Nojetra;
                spmdetb.Nilai = Nilai;
                return spmdetb.Delete("");
            }
        }

        public IProperties GetProperties()
        {
			// Idxkode is reread from the request kode first, because the title, the links and the
			// lookup below depend on it; a missing or non-numeric kode throws here.
			Idxkode = int.Parse(GetAdapter().Request["kode"]);
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitleList = "Rincian SPM " + ZkodeControl.GetKode(Idxkode);
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new String[2] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new string[8] 
            {   "Unitkey",
                "Nospm",
                "Nojetra",
                "Kdper","Nmper","Idxsko","Idxkode","Kdstatus"};
            properties.WidthForm = "80%";

            // In draft mode, a set Tglvalid locks the list unless the user is a superuser. When
            // there is no lock, a SESSION_LINK2 of "1" still gives view/delete only, and any other
            // value allows insert plus grid edit and delete.
            if (AntarbyrControl.ModeDraft(this))
            {
                if (Tglvalid != DateTime.MinValue && !AllowSuperUser)
                {
                    properties.ModePage = (int)ViewListProperties.ModeAll.ViewDelete;
                    properties.ModeGrid = (int)ViewListProperties.ModeAll.None;
                }
                else
                {
                    if ((string)GetAdapter().Session[ConstantApp.SESSION_LINK2] == "1")
                    {
                        properties.ModePage = (int)ViewListProperties.ModeAll.ViewDelete;
                        properties.ModeGrid = (int)ViewListProperties.ModeAll.None;
                    }
                    else
                    {
                        properties.ModePage = (int)ViewListProperties.ModeAll.Insert;
                        properties.ModeGrid = (int)ViewListProperties.ModeAll.Edit +
                            (int)ViewListProperties.ModeAll.Delete;
                    }
                }
            }
            else
            {
                properties.ModePage = (int)ViewListProperties.ModeAll.ViewDelete;
                properties.ModeGrid = (int)ViewListProperties.ModeAll.None;
            }

            properties.Footers = new int[3] { 0, 2, 1 };

            // Kdstatus "24" with Idxkode 4 shows three links, and with Idxkode 3 it shows
            // Pembebanan and Pajak; every other combination shows Pembebanan only.
            if (Kdstatus == "24" && Idxkode == 4)
            {
                properties.TitleLinks = new String[3] { "Pembebanan", "Potongan", "Pajak" };
            }
            else if (Kdstatus == "24" && Idxkode == 3)
            {
                properties.TitleLinks = new String[2] { "Pembebanan", "Pajak" };
            }
            else
            {
                properties.TitleLinks = new String[1] { "Pembebanan" };
            }

            properties.PageEntry = 10;
            properties.EntryStyle = (int)ViewListProperties.EntryStyleAll.PopUp;
            // When Kdstatus is "21", the rekupbtl setting is "Y" and Idxkode is 3, lookups use a
            // query label of XMLName plus "UP".
            if (Kdstatus == "21" && WebsetControl.GetValset(GetAdapter(),"rekupbtl").Equals("Y") && Idxkode == 3)
            {
                properties.LookupLabelQuery = XMLName + "UP";
            }
            return properties;
        }

        /// <summary>
        /// Only Partahun decides the code column here: below 2017 it is text, otherwise a link,
        /// whatever Kdstatus is.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            if (Partahun < 2017)
            {
                columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
            }
            else
            {
                columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(String), 15));
            }
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }

        #region IDataControlUI Members


        /// <summary>
        /// bo must be an AntarbyrControl for these casts to succeed. Idxkode and Idxsko are read by
        /// reflection and must be an int and a string.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Unitkey = ((AntarbyrControl)bo).Unitkey;
            Nospm = ((AntarbyrControl)bo).Nospm;
            Kdstatus = ((AntarbyrControl)bo).Kdstatus;
            Tglvalid = ((AntarbyrControl)bo).Tglvalid;
            Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
            Idxsko = (string)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
        }

        /// <summary>
        /// Position simply equals jenis here. Nojetra is "21" for jenis 1 and "23" for any other
        /// value. Parse failures are swallowed, so fields after the failing step keep their old
        /// values.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            try
            {
                Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
                Kdtahap = TahapControl.GetTahapan(page);
                Idxkode = int.Parse(page.Request["kode"]);
                int jenis = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                Position = jenis;
                Nojetra = jenis == 1 ? "21" : "23";
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }

    #endregion
}
