/*
 * Holds one record keyed by Unitkey and Noba and drives its list, filter and entry screens through
 * the CoreNET base control. Dates drive the workflow: cekValid copies the saved Tglvalid into tgl,
 * GetEntries locks the form once that date is set, Update refuses a Tglvalid earlier than Tglba,
 * and Delete either deletes outright or reverts a validated record to "Draft" after a check
 * through the "Noba" view. FilterClick clears or fills dependent fields after a unit or contract
 * pick. SetParamKey pushes this record's unit and stage keys, plus session user keys, into a
 * related control by reflection. Kdtahap comes from the session through SetPageKey.
 */
using System;
using System.Collections.Generic;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using System.Web.UI.WebControls;
using System.Web.UI;
using CoreNET.Common.Base;
using System.Web;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    #pragma warning disable 1591

    /// <summary>
    /// Public properties are bound by name through the "Name=Label" strings in GetColumns,
    /// GetEntries and GetProperties, so renaming a property breaks those bindings.
    /// </summary>
    [Serializable()]
    public class BeritaControl : CoreNET.Common.Base.BaseDataControlUIEntry, CoreNET.Common.Base.IDataControlUIEntry, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
    {
        

        public BeritaControl() {
        }

        private string _Kdtahap;
	public string Kdtahap
        {
            
		get { return _Kdtahap; }
		set { _Kdtahap = value; }
        }

        private string _Kdkegunit;
	public string Kdkegunit
        {
            
		get { return _Kdkegunit; }
		set { _Kdkegunit = value; }
        }

        private string _Nmkegunit;
	public string Nmkegunit
        {
            
		get { return _Nmkegunit; }
		set { _Nmkegunit = value; }
        }

        private string _Nukeg;
	public string Nukeg
        {
            
		get { return _Nukeg; }
		set { _Nukeg = value; }
        }

        private string _Unitkey;
	public string Unitkey
        {
            
		get { return _Unitkey; }
		set { _Unitkey = value; }
        }

        private string _Kdunit;
	public string Kdunit
        {
            
		get { return _Kdunit; }
		set { _Kdunit = value; }
        }

        private string _Nmunit;
	public string Nmunit
        {
            
		get { return _Nmunit; }
		set { _Nmunit = value; }
        }

        private string _Nospp;
	public string Nospp
        {
            
		get { return _Nospp; }
		set { _Nospp = value; }
        }

        private string _Noba;
	public string Noba
        {
            
		get { return _Noba; }
		set { _Noba = value; }
        }

        /// <summary>
        /// Starts as today's date, so a new record is dated today unless the form or a load sets
        /// it.
        /// </summary>
        private DateTime _Tglba = System.DateTime.Today;
	public DateTime Tglba
        {
            
		get { return _Tglba; }
		set { _Tglba = value; }
        }

        private string _Uraiba;
	public string Uraiba
        {
            
		get { return _Uraiba; }
		set { _Uraiba = value; }
        }

        private string _Nokon;
	public string Nokon
        {
            
		get { return _Nokon; }
		set { _Nokon = value; }
        }

        private DateTime _Tglkon = System.DateTime.Today;
	public DateTime Tglkon
        {
            
		get { return _Tglkon; }
		set { _Tglkon = value; }
        }

        /// <summary>
        /// Starts at default(DateTime), which is earlier than any real Tglba in the comparisons
        /// made by Update and Delete.
        /// </summary>
        private DateTime _Tglvalid = default(DateTime);
	public DateTime Tglvalid
        {
            
		get { return _Tglvalid; }
		set { _Tglvalid = value; }
        }

        /// <summary>
        /// Filled only by cekValid; GetEntries treats default(DateTime) here as editable.
        /// </summary>
        private DateTime _tgl = default(DateTime);
	public DateTime tgl
        {
            
		get { return _tgl; }
		set { _tgl = value; }
        }

        /// <summary>
        /// Set by cekValid, becoming empty when the stored value is null, and used as the selected
        /// value of the Jenis BAST dropdown in GetEntries.
        /// </summary>
        private string _Kdstatus;
	public string Kdstatus
        {
            
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        private string _Lblstatus;
        public string Lblstatus
        {
            
            get { return _Lblstatus; }
            set { _Lblstatus = value; }
        }
        
        
	/// <summary>
	/// Passes straight to the base insert with no date check, unlike Update.
	/// </summary>
	public void Insert(string label = null)
        {
            

            base.Insert(label);
        }

	public int Update(string label = null)
        {
            
            // Rejects a validation date before the BA date. Because Tglvalid starts at
            // default(DateTime), an update with no validation date entered also throws. A Tglvalid
            // one day before Tglba throws, while the same day passes.
            if (Tglvalid < Tglba) {
                throw new Exception("Tanggal Sah melebihi Tanggal Berita Acara!");
            }
            

            return base.Update(label);
        }

	/// <summary>
	/// Sets properties on a related control by reflection, by name, so dc needs public Userid,
	/// Unituserid, Unitkey, Kdunit and Kdtahap properties. Any exception, such as no user in the
	/// session or a missing property, is caught and ignored, which can leave dc with only the
	/// properties set before the failure.
	/// </summary>
	public   void SetParamKey(IDataControl dc)
        {
            try {
                // Only controls whose type name contains "Kegunit" are touched; any other dc is
                // left unchanged.
                if (dc.GetType().Name.Contains("Kegunit")) {
                    
                    WebuserControl mWebuser = (WebuserControl)GetAdapter().Session["DataUser"];
                    UserkegControl BaktUserkeg = new UserkegControl();
                    BaktUserkeg.Userid = mWebuser.Userid.Trim();
                    BaktUserkeg.Load("PK");
                    
                    string vUserid = mWebuser.Userid.Trim();
                    // A user with no Unituserid gets an empty string rather than null.
                    string vUnituserid = BaktUserkeg.Unituserid ?? "";
                    
                    // User keys are passed only when the "userkeg" setting is "Y" and the user's
                    // group is not "1"; otherwise both are blanked.
                    if ((WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y")) && mWebuser.Groupid.Trim() != "1") {
                        dc.GetType().GetProperty("Userid").SetValue(dc, vUserid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, vUnituserid, null);
                    } else {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    // These three keys are copied whichever branch ran above.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            } catch (Exception) {
            }

        }

	/// <summary>
	/// The grid and page mode depend on the id request parameter, which must be present because
	/// StartsWith is called on it directly. An id of "5070812" gives ClearDelete with ModePage 26;
	/// any id not starting with "50708" gives ModifyClear with ModePage 23.
	/// </summary>
	public IProperties GetProperties()
        {
            var mList = (ViewListProperties)base.GetProperties();
            mList.TitlePage = "Berita Acara";
            mList.TitleList = "Berita Acara";
            mList.TitleFilter = "Berita Acara";
            mList.FindFields = new[] { "No.BA", "Tgl.BA", "Uraian" };
            // Unitkey and Noba together identify a record, the same pair cekValid and Delete set
            // before loading or viewing.
            mList.PrimaryKeys = new[] { "Unitkey", "Noba" };
            mList.ReadOnlyFields = new[] { "Unitkey", "Kdtahap", "Kdkegunit", "Nokon" };
            mList.AllowNulls = new[] { "Nokon" };
            mList.WidthForm = "80%";
            if (GetAdapter().Request["id"].StartsWith("50708")) {
                mList.ModeGrid = GridMode.ClearDelete;
                mList.ModePage = 26;
            } else {
                mList.ModeGrid = GridMode.ModifyClear;
                mList.ModePage = 23;
            }
            mList.RefreshFilter = true;
            return mList;
        }

	public void SetPageKey(HttpContext page)
        {
            // Overwrites any Kdtahap already set; a missing session entry gives null.
            Kdtahap = (string)page.Session["KDTAHAP"];
        }

	public void SetPrimaryKey()
        {
            // A fresh entry starts with no validation date and must be given one before Update
            // accepts it.
            Tglvalid = default(DateTime);
        }

	public int Delete(string label = "")
        {
            
            // A Tglvalid before Tglba, including the unset default, is deleted directly.
            if (Tglvalid < Tglba) {
                return base.Delete(label);
            }
            // Otherwise a fresh control with the same Unitkey and Noba runs the "Noba" view. An
            // empty result reverts the record through base.Update with label "Draft", which skips
            // the date check in this class's Update, and any row makes the call throw below.
            var BaktBeritaSpp = new BeritaControl();
            BaktBeritaSpp.Noba = Noba;
            BaktBeritaSpp.Unitkey = Unitkey;
            System.Collections.IList BaktListBeritaSpp = BaktBeritaSpp.View("Noba", BaktBeritaSpp);
            if (BaktListBeritaSpp.Count == 0) {
                return base.Update("Draft");
            } else {
                throw new Exception("Berita Acara ini sudah dilekatkan di SPP!");
            }

        }

	/// <summary>
	/// Sender must be an ImageButton or the cast throws. The "Kdunit" check runs first, so an
	/// argument containing both names only clears the activity fields.
	/// </summary>
	public   void FilterClick(object sender)
        {
            if (((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Kdunit")) {
                // kalo unit yg di pilih bukan unit yg di tunda kegiatan nya di kosong kan
                Kdkegunit = "";
                Nukeg = "";
                Nmkegunit = "";
                return;
            }

            // Fills Uraiba from the chosen contract. If that text is null or empty, Nokon is
            // treated as an addendum number: the addendum is loaded, Nokon is replaced by the
            // contract number it refers to, and Uraiba is rebuilt. Picking addendum A1 of contract
            // K9 leaves Nokon as K9 and Uraiba as "Nomor Adendum: A1-" followed by K9's text.
            if (((System.Web.UI.WebControls.ImageButton)sender).CommandArgument.Contains("Nokon")) {
                var BaktKontrak = new KontrakControl();
                BaktKontrak.Unitkey = Unitkey;
                BaktKontrak.Nokon = Nokon;
                BaktKontrak.Load("PK");
                Uraiba = BaktKontrak.Uraian;
                if (Uraiba == "" || Uraiba == null) {
                    var BaktAdendum = new AdendumControl();
                    BaktAdendum.Unitkey = Unitkey;
                    BaktAdendum.Noadm = Nokon.Trim();
                    BaktAdendum.Load("PK");
                    Nokon = BaktAdendum.Nokon.Trim();
                    var BaktKontrak2 = new KontrakControl();
                    BaktKontrak2.Unitkey = Unitkey;
                    BaktKontrak2.Nokon = Nokon;
                    BaktKontrak2.Load("PK");
                    Uraiba = "Nomor Adendum: " + BaktAdendum.Noadm.Trim() + "-" + BaktKontrak2.Uraian.Trim();
                }
            }

        }

	/// <summary>
	/// Six grid columns in display order. Each "Property=Header" string binds a property to its
	/// header, only Noba is a link, and the numeric third argument is passed as given to the field
	/// factory.
	/// </summary>
	public   override DataControlFieldCollection GetColumns()
        {
            var mList = new DataControlFieldCollection();
            mList.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Noba=Nomor Berita Acara", typeof(string), 15));
            mList.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Lblstatus=Jenis", typeof(string), 15));
            mList.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglba=Tgl.BA", typeof(DateTime), 8));
            mList.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nokon=Nomor Kontrak", typeof(string), 15));
            mList.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Uraiba=Uraian", typeof(string)));
            mList.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Tglvalid=Tgl.Sah", typeof(DateTime), 8));
            return mList;
        }

	public   HashTableofParameterRow GetFilters(HttpContext page)
        {
            var mList = new HashTableofParameterRow();
            // Both filter rows have refresh enabled.
            mList.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this).SetAllowRefresh(true));
            mList.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this).SetAllowRefresh(true));
            return mList;
        }

	/// <summary>
	/// Loads the stored row so editability depends on the saved validation date, not on what is on
	/// the form. Results go to tgl and Kdstatus and leave Tglvalid untouched. A null Noba is
	/// looked up as an empty string.
	/// </summary>
	public   void cekValid()
        {
            var BaktTampil = new BeritaControl();
            BaktTampil.Unitkey = Unitkey;
            BaktTampil.Noba = (Noba ?? "").Trim();
            BaktTampil.Load("PK");


            tgl = BaktTampil.Tglvalid;
            // A null stored status makes Trim throw, so that case ends as an empty string.
            try {
                Kdstatus = BaktTampil.Kdstatus.Trim();
            } catch (Exception) {
                Kdstatus = "";
            }


        }



	public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Must run first so that tgl reflects the stored row for this Unitkey and Noba.
            cekValid();
            // Once a validation date is stored, every row below except the contract lookup is
            // locked.
            var aEditable = tgl == default(DateTime);
            var mList = new HashTableofParameterRow();
            mList.Add(ParameterRowValid49.GetRowLookupKontrak(page, this).SetAllowRefresh(true));
            // The dropdown lists the "Bast" set and starts on the Kdstatus loaded by cekValid.
            mList.Add(new ParameterRow("Kdstatus=Jenis BAST", 12, StattrsControl.GetList("Bast"), "Kdstatus=Lblstatus", 0).SetValue(Kdstatus).SetEditable(aEditable));
            mList.Add(new ParameterRowTextBox(page, this, "Noba=No. BA", true).SetEditable(aEditable));
            mList.Add(new ParameterRowDate("Tglba=Tgl. BA", this).SetEditable(aEditable));
            mList.Add(new ParameterRowMemo(page, this, "Uraiba=Uraian", true).SetEditable(aEditable));
            mList.Add(new ParameterRowDate("Tglvalid=Tanggal Valid", this).SetEditable(aEditable));
            return mList;
        }
    }
    #pragma warning restore 1591
}
