/*
 * Holds one SPMDETR detail row and drives its grid screen. The properties map to SPMDETR columns
 * through BOConversion. SetFilterKey copies the parent's keys, while SetPageKey and SetLinkKey
 * read the year, stage, code and position from the request and session; Position then decides
 * Nojetra. Insert, Update and Delete route by the first character of Kdper: codes starting with
 * "5" go through the base calls, and all others are written through a SpmdetbControl built from
 * the same keys. GetProperties sets titles, links, footers and page/grid modes from Kdstatus,
 * draft state, Tglvalid and the session user group.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpmdetrControl : BaseDataControlUI, IDataControlUI, IDataControl
    {
        #region Properties



        /// <summary>
        /// Each field carries a BOConversion attribute naming its SPMDETR column, and its property
        /// is a plain pass-through.
        /// </summary>
        [BOConversion("SPMDETR", "KDTAHAP")]  private string _Kdtahap;
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        [BOConversion("SPMDETR", "IDXKODE")]  private Int32 _Idxkode;
        public Int32 Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        [BOConversion("SPMDETR", "KDPERS")]  private string _Kdpers;
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        [BOConversion("SPMDETR", "NMPER")]  private string _Nmper;
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        [BOConversion("SPMDETR", "KDPER")]  private string _Kdper;
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        [BOConversion("SPMDETR", "KDKEGUNIT")]  private string _Kdkegunit;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        [BOConversion("SPMDETR", "NUKEG")]  private string _Nukeg;
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }

        [BOConversion("SPMDETR", "NUKEGUNIT")]  private string _Nukegunit;
        public string Nukegunit
        {
            get { return _Nukegunit; }
            set { _Nukegunit = value; }
        }

        [BOConversion("SPMDETR", "NMKEGUNIT")]  private string _Nmkegunit;
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        [BOConversion("SPMDETR", "MTGKEY")]  private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        [BOConversion("SPMDETR", "NILAI")]  private Decimal _Nilai;
        public Decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        [BOConversion("SPMDETR", "NOJETRA")]  private string _Nojetra;
        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }

        [BOConversion("SPMDETR", "NOSPM")]  private string _Nospm;
        public string Nospm
        {
            get { return _Nospm; }
            set { _Nospm = value; }
        }

        [BOConversion("SPMDETR", "UNITKEY")]  private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        [BOConversion("SPMDETR", "KDUNIT")]  private string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        [BOConversion("SPMDETR", "TYPE")]  private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }



        [BOConversion("SPMDETR", "POSITION")]  private Int32 _Position;
        public Int32 Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        [BOConversion("SPMDETR", "KDSTATUS")]  private string _Kdstatus;
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        /// <summary>
        /// Unlike the other fields, this one has no BOConversion attribute. SetFilterKey fills it
        /// and View copies it onto rows. GetProperties treats DateTime.MinValue as unset.
        /// </summary>
        DateTime _Tglvalid = DateTime.MinValue;
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        [BOConversion("SPMDETR", "idxsko")]
        private string _Idxsko;
        public string Idxsko
        {
            get { return this._Idxsko; }
            set { this._Idxsko = value; }
        }

        [BOConversion("SPMDETR", "partahun")] 
        private Int32 _Partahun;
        public Int32 Partahun
        {
            get { return _Partahun; }
            set { _Partahun = value; }
        }

        public string GetMode()
        {
            // Returns "0" every time, so GetProperties always ends with the four-entry Footers.
            return "0";
        }

        #endregion

        #region Methods

        public IList View(string label)
        {
            IList lc = null;

            // SESSION_LINK2 must hold a number; if it is missing, int.Parse throws and View fails.
            // Mode 1 reads with the caller's label, and any other mode reads with "Pot".
            int mode = int.Parse((string)GetAdapter().Session[ConstantApp.SESSION_LINK2]);

            if (mode == 1)
            {
                lc = base.View(label);
            }

            else
            {
                lc = base.View("Pot");
            }

            for (int i = 0; i < lc.Count; i++)
            {
                // Reflection lets this work for whatever row type the base returns. Each row must
                // still expose Tglvalid, Idxsko and Kdstatus, or GetProperty returns null and the
                // call throws.
                lc[i].GetType().GetProperty("Tglvalid").SetValue(lc[i], this.Tglvalid, null);
                lc[i].GetType().GetProperty("Idxsko").SetValue(lc[i], this.Idxsko, null);
                lc[i].GetType().GetProperty("Kdstatus").SetValue(lc[i], this.Kdstatus, null);
            }

            return lc;
        }

        public void Insert(string label)
        {
            // Only the first key segment is used, trimmed, as Mtgkey; Kdper comes from
            // Parameter.Field.
            string[] key = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries );
            this.Mtgkey = key[0].Trim();
            this.Kdper = Parameter.Field;
            // An empty Kdper makes Substring throw. For example, Kdper "5.2.1" goes to base.Insert
            // and "7.1" goes to SpmdetbControl.
            string jsf = Kdper.Substring(0, 1);
            // A non-null result from ValidateValue is thrown before anything is written.
            Exception ex = ValidateValue(GetAdapter());
            if (ex == null)
            {
                if (jsf == "5")
                {
                    base.Insert(label);
                }
                else
                {
                    // If the SPMDETB insert fails for any reason, the error is passed on to the
                    // caller.
                    try
                    {
                        // The SpmdetbControl copy carries only Unitkey, Nospm, Mtgkey, Nojetra and
                        // Nilai, so these must be set first. It is inserted under its own XMLName
                        // with an empty label.
                        SpmdetbControl spmdetb = new SpmdetbControl();
                        spmdetb.Unitkey = this.Unitkey;
                        spmdetb.Nospm = this.Nospm;
                        spmdetb.Mtgkey = this.Mtgkey;
                        spmdetb.Nojetra = this.Nojetra;
                        spmdetb.Nilai = this.Nilai;
                        spmdetb.Insert(spmdetb.XMLName, "");
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            else
            {
                throw (ex);
            }
        }

        public int Update(string label)
        {
            // Kdper must already be set, e.g. from the loaded row. The same first-character rule
            // as Insert picks the target, so a row is updated where it was inserted.
            string jsf = Kdper.Substring(0, 1);
            if (jsf == "5")
            {
                return base.Update(label);
            }
            else
            {
                SpmdetbControl spmdetb = new SpmdetbControl();
                spmdetb.Unitkey = this.Unitkey;
                spmdetb.Nospm = this.Nospm;
                spmdetb.Mtgkey = this.Mtgkey;
                spmdetb.Nojetra = this.Nojetra;
                spmdetb.Nilai = this.Nilai;
                return spmdetb.Update("");
            }
        }

        public int Delete(string label)
        {
            // Mirrors Update: codes starting with "5" are deleted here, and all others through a
            // SpmdetbControl built from the same keys with an empty label.
            string jsf = Kdper.Substring(0, 1);
            if (jsf == "5")
            {
                return base.Delete(label);
            }
            else {
                SpmdetbControl spmdetb = new SpmdetbControl();
                spmdetb.Unitkey = this.Unitkey;
                spmdetb.Nospm = this.Nospm;
                spmdetb.Mtgkey = this.Mtgkey;
                spmdetb.Nojetra = this.Nojetra;
                spmdetb.Nilai = this.Nilai;
                return spmdetb.Delete("");
            }
        }

        public IProperties GetProperties()
        {
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();

            // Idxkode, which SetPageKey reads from the "kode" request value, is turned by
            // ZkodeControl.GetKode into the title suffix.
            vlp.TitleList = "Rincian SPM " + ZkodeControl.GetKode(Idxkode);
            vlp.TitleFilter = "";
            vlp.StatementLabelForDeleteList = "";
            // Loading uses "PK" and listing uses "All"; the delete and save labels stay empty.
            vlp.StatementLabelForLoadList = "PK";
            vlp.StatementLabelForSaveList = "";
            vlp.StatementLabelForViewList = "All";
            vlp.FindFields = new String[] { "Kode", "Uraian" };
            vlp.ReadOnlyFields = new String[]{"Unitkey", "Kdunit", "Nospm", "Kdper", "Nmper"
                       , "Kdkegunit", "Kdstatus"};
            vlp.WidthForm = "80%";

            // Replaced further down by the four-entry Footers, because GetMode returns "0".
            vlp.Footers = new int[] { 0, 2, 1};

            if (AntarbyrControl.ModeDraft(this))
            {
            
                // In draft mode, a set Tglvalid locks the page to mode 26 with grid 0; otherwise
                // the user group decides.
                if (Tglvalid != DateTime.MinValue)
                {
                    vlp.ModePage = 26;
                    vlp.ModeGrid = 0;
                }
                else
                {
                    int userGroup = 1;
                    try
                    {
                        // The group comes from SESSION_LINK2. A missing or non-numeric value
                        // leaves userGroup at 1.
                        userGroup = int.Parse((string)GetAdapter().Session[ConstantApp.SESSION_LINK2]);
                    }
                    catch (Exception)
                    {
                    }

                  
                    bool ipcek = true;

                    // Group 2 gets 23/6 and group 1 gets 26/0. Any other group keeps the modes
                    // that base.GetProperties set.
                    switch (userGroup)
                    {
                        case 1:
                            if (!ipcek)
                            {
                                vlp.ModePage = 23;
                                vlp.ModeGrid = 6;
                            }
                            else
                            {
                                vlp.ModePage = 26;
                                vlp.ModeGrid = 0;
                            }
                            break;
                        case 2:
                            vlp.ModePage = 23;
                            vlp.ModeGrid = 6;
                            break;
                    }
                }
            }
            else
            {
                vlp.ModePage = 26;
                vlp.ModeGrid = 0;
            }

            // Kdstatus "24" or "25" adds two more tab links; every other status shows one.
            if (this.Kdstatus == "24" || this.Kdstatus == "25")
                vlp.TitleLinks = new string[] { "Pembebanan", "Potongan", "Pajak" };
            else
                vlp.TitleLinks = new string[] { "Pembebanan" };

            vlp.PageEntry = 10;
            vlp.EntryStyle = (int)ViewListProperties.EntryStyles.Overlayed;

            if (this.GetMode() == "1") vlp.TreeKeys = new String[] { "Kdkegunit", "Kdper", "Nmper", "Type" };
            if (this.GetMode() == "0") vlp.Footers = new int[] { 0, 2, 1, 1 };
            
            // All three conditions must hold for the lookup query to become XMLName plus "UP",
            // e.g. "SpmdetrUP" when XMLName is "Spmdetr".
            if (this.Kdstatus == "21" && WebsetControl.GetValset(GetAdapter(), "rekupbl").Equals("Y") && Idxkode == 2)
            {
                vlp.LookupLabelQuery = XMLName + "UP";
            }

            return vlp;
        }

         

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            // Partahun stays 0 until SetPageKey reads the configured year, so until then the code
            // column is plain text. From the cut-off year onward it becomes a link column.
            if (Partahun < 2017)
                dcf.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 15));
            else
                dcf.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(String), 15));
            dcf.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            dcf.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));

            return dcf;
        }


        public void SetParamKey(IDataControl dc)
        {
            // Any failure is swallowed, such as a missing session entry or a child lacking one of
            // the properties, and the child may be left partly keyed.
            try
            {
                // Only child controls whose type name contains "Kegunit" are keyed; all others are
                // left untouched.
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    // Takes the signed-in user from the "DataUser" session entry and loads that
                    // user's UserkegControl row with "PK". A null Unituserid becomes an empty
                    // string.
                    WebuserControl user = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl uk = new UserkegControl();
                    uk.Userid = ((BaseDataControlUI)user).Userid.Trim();
                    ((BaseDataControl)uk).Load("PK");
                    string userid = ((BaseDataControlUI)user).Userid.Trim();
                    string unituserid = "";
                    if (uk.Unituserid != null) unituserid = uk.Unituserid;
                    // When the "userkeg" setting is "Y" and the user's group is not "1", the child
                    // gets the user's ids; otherwise both ids are blanked.
                    if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && user.Groupid.Trim() != "1")
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }
                    // Unitkey and Kdtahap are passed in every case that reaches this point.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);

                }

            }
            catch (Exception)
            {
            }
        }

        public void SetLinkKey(HttpContext page, int n)
        {
            // Position 1 gives Nojetra "21"; any other tab number, e.g. 2, gives "23".
            this.Position = n;
            this.Nojetra = (this.Position == 1 ? "21" : "23");
        }
        public  void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // The parent bo must expose each property read here, or GetProperty returns null and
            // the call throws. A null Tglvalid makes the DateTime unboxing throw.
            this.Unitkey = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Kdunit = (String)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
            this.Nospm = (String)bo.GetType().GetProperty("Nospm").GetValue(bo, null);
            this.Kdstatus = (String)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            this.Kdtahap = (String)bo.GetType().GetProperty("Kdtahap").GetValue(bo, null);
            this.Idxsko = (String)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
            this.Kdkegunit = (String)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }

        public  void SetPageKey(HttpContext page)
        {
            try
            {
                // The steps run in order inside one try, so the first failure stops the rest and
                // the error is swallowed. For example, a missing "kode" value leaves Position and
                // Nojetra as they were.
                Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
                Kdtahap = TahapControl.GetTahapan(page);

                this.Idxkode = int.Parse(page.Request["kode"]);

                // Uses the same Position-to-Nojetra rule as SetLinkKey, fed from SESSION_LINK2.
                int n = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                this.Position = n;
                this.Nojetra = (this.Position == 1 ? "21" : "23");
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
