/*
 * Manages the detail lines of an SP2D: one account row with its amount, unit, activity and dates,
 * which is loaded, inserted, updated, deleted and validated through the CoreNET base data control.
 * Header state reaches a row from the parent record through SetFilterKey and from the request,
 * session and configuration through SetPageKey. SetLinkKey or the session link value then picks
 * Nojetra "21" or "23", and that value splits the rows into two groups. Update writes first and
 * then runs ValidateValue and ValidateTotal; if either fails, the previous Nilai is written back
 * from the session object. Sp2ddetrjurControl reuses the row as a plain read-only grid, while
 * Sp2ddetkegControl keeps only rows of Type "D" and shows each as its "21" total minus its "23"
 * total.
 */
namespace Talteno.Valid49.BO
{
using CoreNET.Common.Base;
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

    #region "DETAIL SP2D"
    //
    [Serializable]
    public class Sp2ddetrControl : CoreNET.Common.Base.BaseDataControlUI, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
    {
        #region "Private Members"
        //
        private int _Trw;
		/// <summary>
		/// Nokontrak is read-only in the grid and comes from the parent in SetFilterKey; when it is
		/// null, ValidateValue skips the contract check.
		/// </summary>
		private string _Nokontrak;
        private string _Kdtahap;
        private Int32 _Idxkode;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Nojetra;
        private string _Nosp2d;
        private string _Unitkey;
        private string _Kdunit;
        private string _Nmunit;
        private string _Kdpers;
        private string _Kdper;
        private string _Nmper;
        /// <summary>
        /// Type holds the account row kind; only "D" rows are accepted on insert and listed by
        /// Sp2ddetkegControl.
        /// </summary>
        private string _Type;
        private string _Kdkegunit;
        private string _Nukeg;
        private string _Idprgrm;
        private string _Nuprgrm;
        private string _Nmprgrm;
        private string _Nukegunit;
        private string _Nmkegunit;
        /// <summary>
        /// Position is the link index from SetLinkKey or the session, and it decides Nojetra: 1
        /// gives "21", any other value gives "23".
        /// </summary>
        private int _Position;
        private string _Kdstatus;
        /// <summary>
        /// DateTime.MinValue stands for "no date yet"; GetProperties treats Tglvalid == MinValue as
        /// not yet validated.
        /// </summary>
        private DateTime _Tglvalid = DateTime.MinValue;
        private string _Idxsko;
        private DateTime _Tglsko = DateTime.MinValue;
        private DateTime _Tglsp2d = DateTime.MinValue;
		private string _Kddana;
		private string _Nmdana;
		/// <summary>
		/// Partahun is the current budget year from configuration; GetColumns renders the code
		/// column as a link only from 2017 on.
		/// </summary>
		private int _Partahun;
        #endregion

        #region "public members"
        //
        public int Trw
        {
            get { return _Trw; }
            set { _Trw = value; }
        }
		public string Nokontrak
        {
            get { return _Nokontrak; }
            set { _Nokontrak = value; }
        }
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public Int32 Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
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
        public string Nosp2d
        {
            get { return _Nosp2d; }
            set { _Nosp2d = value; }
        }
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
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
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }
        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }
        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
        }
        public string Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }
        public string Nukegunit
        {
            get { return _Nukegunit; }
            set { _Nukegunit = value; }
        }
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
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
        public DateTime Tglsko
        {
            get { return _Tglsko; }
            set { _Tglsko = value; }
        }
        public DateTime Tglsp2d
        {
            get { return _Tglsp2d; }
            set { _Tglsp2d = value; }
        }
		public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }
		public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }
		public Int32 Partahun
        {
            get { return this._Partahun; }
            set { this._Partahun = value; }
        }
        #endregion

        #region "operations"
        //

        public string GetMode()
        {
            // A fixed mode string; Insert and GetProperties branch on whether it equals "1".
            return "0";
        }

        /// <summary>
        /// Load Method
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        public new IList View(string label)
        {
            // Declared with new, so this version runs only when called through this type, not
            // through a base-class reference.
            IList list = null;
            // The session link value picks the statement label: 1 keeps the caller's label,
            // anything else loads the "Pot" statement. A missing session entry makes int.Parse
            // throw.
            int flag = int.Parse((string)base.GetAdapter().Session[ConstantApp.SESSION_LINK2]);
            if (flag == 1)
                list = base.View(label);
            else
                list = base.View("Pot");

            // Each loaded row gets the header state (dates, status, SKO key, super-user flag)
            // copied onto it by reflection, because the row query does not supply these values. A
            // row type without one of these properties makes GetProperty return null and the call
            // throw.
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetType().GetProperty("AllowSuperUser").SetValue(list[i], this.AllowSuperUser, null);
                list[i].GetType().GetProperty("Tglsp2d").SetValue(list[i], Tglsp2d, null);
                list[i].GetType().GetProperty("Kdstatus").SetValue(list[i], Kdstatus, null);
                list[i].GetType().GetProperty("Tglvalid").SetValue(list[i], Tglvalid, null);
                list[i].GetType().GetProperty("Tglsko").SetValue(list[i], Tglsko, null);
                list[i].GetType().GetProperty("Idxsko").SetValue(list[i], Idxsko, null);
            }

            return list;
        }

        /// <summary>
        /// Insert Data
        /// </summary>
        /// <returns></returns>
        public new void Insert(string label)
        {
			if (this.GetMode() == "1")
			{
				string keystr = this.Parameter.Key;
				// Splits at most into three parts, so a key "A-B-C-D" gives "A", "B" and "C-D";
				// fewer than three parts throws and is reported as a generic error.
				string[] key = keystr.Split(new Char[] { '-' }, 3);
				try
				{
                    Kdkegunit = key[0];
                    Mtgkey = key[1];
                    Type = key[2];
				}
                catch (Exception) { throw new Exception("Error di Sp2ddetr.Insert(label) line 199 !"); }

				// Only rows of Type "D" may be inserted on this path; any other type is rejected
				// with a message.
				if (Type.Equals("D"))
				{
					base.Insert(label);
				}
				else
					throw (new Exception("Rekening yang anda pilih bukan rincian obyek!"));
			}
			else
			{
				// On this path the whole lookup key is used as the account key.
				this.Mtgkey = this.Parameter.Key;
				base.Insert(label);
			}
		}

        /// <summary>
        /// Update data record
        /// </summary>
        /// <returns></returns>
        public new int Update(string label)
        {
            // The row is written before any validation, so the checks below run against the value
            // that has already been saved.
            int Rs = base.Update(label);

            // Super users skip both validations entirely.
            if (this.AllowSuperUser) return Rs;

			if (Rs > 0)
			{
				// Passing 1 as the second argument turns on the real checks; 0 makes ValidateValue
				// return null.
				Exception x = this.ValidateValue(this.GetAdapter(),1);
				if (x != null)
				{
                    // balikin
                    Sp2ddetrControl origRek = (Sp2ddetrControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];

                    // Rollback: the object stored in the session is the row as it was before
                    // editing, and its Nilai is written back with a second update before the
                    // validation error is rethrown. This is not a transaction, so a failure in
                    // this second update replaces the validation error.
                    this.Nilai = origRek.Nilai;
                    Rs = base.Update(label);
                    throw (x);
                }
				// The total check runs only if the single-value check passed; it uses the same
				// rollback path.
				x = this.ValidateTotal(this.GetAdapter(),1);
				if (x != null)
				{
                    // balikin
                    Sp2ddetrControl origRek = (Sp2ddetrControl)base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];

                    this.Nilai = origRek.Nilai;
                    Rs = base.Update(label);
                    throw (x);
                }
            }
            return Rs;
        }

        /// <summary>
        /// Delete data record
        /// </summary>
        /// <returns></returns>
		public new int Delete(string label)
		{
			// The first character of the account code picks the delete route; an empty or null
			// Kdper throws here.
			string keyDelete = this.Kdper.Substring(0,1);
			if (keyDelete == "5") // BL
				return base.Delete(label);
			else
			{
				// Any other account row is deleted through Sp2ddetbControl, keyed by unit, SP2D
				// number, account key and Nojetra, with the same Nilai.
				Sp2ddetbControl dtr = new Sp2ddetbControl();
				dtr.Unitkey		 = this.Unitkey;
				dtr.Nosp2d		 = this.Nosp2d;
				dtr.Mtgkey		 = this.Mtgkey;
				dtr.Nojetra  	 = this.Nojetra;
				dtr.Nilai 		 = this.Nilai;
                return dtr.Delete("");
			}
		}

        /// <summary>
        /// Get Properties
        /// </summary>
        /// <returns></returns>
		public CoreNET.Common.UI.IProperties GetProperties()
		{
            CoreNET.Common.UI.ViewListProperties p = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
            // The list title ends with the text that ZkodeControl returns for Idxkode.
            p.TitleList = "Rincian SP2D " + ZkodeControl.GetKode(Idxkode);
            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";
            p.FindFields = new string[] { "Kode", "Uraian" };
            // Rows are identified by unit, SP2D number, activity and Nojetra, so the same account
            // can appear once under "21" and once under "23".
            p.PrimaryKeys = new string[] { "Unitkey", "Nosp2d", "Kdkegunit", "Nojetra" };
            p.ReadOnlyFields = new string[] {	"Unitkey", "Kdunit", "Nosp2d", "Idprgrm",
												"Kdkegunit", "Nojetra", "Kdper",  "Nmper", "Tglsp2d", "Tglsko", "AllowSuperUser",
												"Nokontrak" };
			p.AllowNulls = new string[] { "Kddana" };
			p.WidthForm = "80%";
			p.ValidatedCol = 4;

			// A draft SP2D that is not yet validated gets grid mode 6. A validated draft, or a
			// non-draft, gets grid mode 0. Page mode is 22 in every case.
			if (Sp2dControl.ModeDraft(this))
			{
				if(Tglvalid != DateTime.MinValue)
				{
					p.ModePage = 22;
					p.ModeGrid = 0;
				}
				else
				{
					p.ModePage = (this.Kdkegunit != "") ? 22  : 22; // add/edit : edit
					p.ModeGrid = 6;
				}
			}
			else
			{
				p.ModePage = 22;
				p.ModeGrid = 0;
			}

			p.PageEntry = 10;
			p.Footers = new int[] { 0, 2, 1 };

            // Status "24" or "25" adds two more links; SetLinkKey receives the chosen link index
            // n.
            if (this.Kdstatus == "24" || this.Kdstatus == "25")
                p.TitleLinks = new string[] { "Pembebanan", "Potongan", "Pajak" };
            else
                p.TitleLinks = new string[] { "Pembebanan" };

            p.PageEntry = 10;
            p.EntryStyle = 2;

            // Tree keys are set only when GetMode returns "1".
            if (GetMode() == "1")
            {
                p.TreeKeys = new string[] {"Kdkegunit", "Kdper", "Nmper", "Type" };
            }

			// With status "21", the "rekupbl" setting at "Y" and Idxkode 2, the lookup uses the
			// XML name plus "UP", for example "Sp2ddetrUP".
			if(this.Kdstatus == "21" && WebsetControl.GetValset(this.GetAdapter(),"rekupbl").Equals("Y") && this.Idxkode == 2) // up
			{
				p.LookupLabelQuery = base.XMLName + "UP";
			}

            return p;
		}

        /// <summary>
        /// Render and get the list view columns
        /// </summary>
        /// <returns></returns>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
			// Before 2017 the code column is plain text; from 2017 on it is a link.
			if( this.Partahun < 2017 )
				columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
			else
				columns.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }

        /// <summary>
        /// Set Parent Key for Child Field
        /// </summary>
        /// <param name="dc"></param>
        public void SetParamKey(CoreNET.Common.Base.IDataControl dc)
        {
            // Copies unit and stage keys into a child control by reflection. Any failure is
            // swallowed, so a child without one of these properties keeps whatever was set before
            // the failing call.
            try
            {
                dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Set Previous Parameter for Next View
        /// </summary>
        /// <param name="page"></param>
        /// <param name="n"></param>
        public void SetLinkKey(System.Web.HttpContext page, int n)
        {
            // Link 1 maps to Nojetra "21" and every other link to "23"; SetPageKey applies the
            // same rule from the session.
            this.Position = n;
            if (this.Position == 1)
            { this.Nojetra = "21"; }
            else
            { this.Nojetra = "23"; }
        }

        public void SetSelectableValues(DropDownList ddl, string field)
        {
            if (field == "Nmdana")
            {
				// With the "sbdana" setting at "Y", the fund sources offered are only those
				// recorded for this unit, stage, activity and account.
				if( WebsetControl.GetValset(this.GetAdapter(),"sbdana").Equals("Y") )
				{
					SbdanarControl dt = new SbdanarControl();
					dt.Unitkey = this.Unitkey;
					dt.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
					dt.Kdkegunit = this.Kdkegunit;
					dt.Mtgkey = this.Mtgkey;
					IList l = dt.View("All");

					ddl.DataTextField = "Nmdana";
					ddl.DataValueField = "Kddana"; // Kddana
					ddl.DataSource = l;
					ddl.DataBind();
				}
				else
				{
					// Otherwise the full fund source list is offered, unfiltered.
					JdanaControl dt = new JdanaControl();					
					IList l = dt.View("All");

					ddl.DataTextField = "Nmdana";
					ddl.DataValueField = "Kddana"; // Kddana
					ddl.DataSource = l;
					ddl.DataBind();
				}
            }
        }

		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			// Each value is read from the parent record by reflection and cast directly. A missing
			// property throws, and a null DateTime or int value throws on unboxing.
			this.Unitkey		= (string) bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
			this.Kdunit			= (string) bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
			this.Nosp2d			= (string) bo.GetType().GetProperty("Nosp2d").GetValue(bo, null);
			this.Tglsp2d		= (DateTime) bo.GetType().GetProperty("Tglsp2d").GetValue(bo, null);
			this.Kdstatus		= (string) bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
			this.Tglvalid		= (DateTime) bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
			this.Kdkegunit		= (string) bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
			this.Idxsko			= (string) bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
			this.Tglsko			= (DateTime) bo.GetType().GetProperty("Tglsko").GetValue(bo, null);
			this.Idxkode		= (int) bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
			this.Mtgkey			= (string) bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
			this.Nokontrak		= (string) bo.GetType().GetProperty("Nokontrak").GetValue(bo, null);
		}

		/// <summary>
		/// Set Page Variable
		/// </summary>
		/// <param name="page"></param>
		public void SetPageKey(System.Web.HttpContext page)
		{
			try
			{
                // Every step sits in one try block, so the first failure (missing config, missing
                // "kode" or missing session) leaves all later fields unchanged.
                this.Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
                this.Kdtahap = TahapControl.GetTahapan(page);
                this.Idxkode = Int32.Parse(page.Request["kode"]);

                // The same session link value that View reads also sets Position and Nojetra here,
                // so both stay in agreement.
                int n = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);

                this.Position = n;
                this.Nojetra = (n == 1) ? "21" : "23";
            }
            catch (Exception e) { e.ToString(); } // if using splash, belum ada session
		}

		/// <summary>
		/// Validate Value Here and Get Error Message Back
		/// </summary>
		/// <returns></returns>
		public Exception ValidateValue(System.Web.HttpContext page)
		{
			Exception x=null;
			return x;
		}
		//
		public Exception ValidateValue(System.Web.HttpContext page, int i)
        {
			// Checks are skipped for i == 0, for super users, for Idxkode 6, for accounts starting
			// with "7" and for status "21"; in every skipped case null means "valid".
			if(i == 0 || this.AllowSuperUser)
				return null;

			if(this.Idxkode == 6) // up
	        	return null;

        	if(this.Kdper.Substring(0,1) == "7") // gaji
		        return null;
		    
			if (this.Kdstatus == "21")
				return null;

			// A fresh probe control carries only the keys that the stored procedures need, so this
			// instance's other state is not sent.
			Sp2ddetrControl dtr = new Sp2ddetrControl();
			dtr.Unitkey	 = this.Unitkey;
			dtr.Kdkegunit= this.Kdkegunit;
			dtr.Mtgkey	 = this.Mtgkey;
			dtr.Idxkode  = this.Idxkode;
			dtr.Tglsp2d  = this.Tglsp2d;
			dtr.Kdtahap  = this.Kdtahap;
			dtr.Kdper	 = this.Kdper;

			IList tr = null;
			// The "vldspddpa" setting picks the limit source: "1" checks against the DPA, any
			// other value checks against the SPD.
			if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
                tr = dtr.ExecSP("ValidateSp2dRekDpa2");
			else
                tr = dtr.ExecSP("ValidateSp2dRekSpd2");
            if (tr != null)
            {
                // The first result row is read as [limit, realised, remaining]; a negative
                // remainder means this row pushes realisation past the limit.
                object[] o = (object[]) tr[0];
                decimal nilai_dpa = (decimal) o[0];
                decimal realisasi_dpa = (decimal) o[1];
                decimal sisa_dpa = (decimal) o[2];
		
		        // The error's inner exception carries "-1". Amounts use the "###,##0.00" format,
		        // so 1234567.5 shows as "1,234,567.50" under comma grouping.
		        if (sisa_dpa < 0)
				    return (new Exception("Nilai DPA = " + nilai_dpa.ToString("###,##0.00") 
					    + ". Realisasi DPA = " + realisasi_dpa.ToString("###,##0.00") 
					    + ". Nilai rekening " + this.Kdper 
					    + " (" + this.Nilai.ToString("###,##0.00") 
					    + ") melebihi sisa DPA yang belum direalisasikan ("+ sisa_dpa.ToString("###,##0.00") + ")!" , new Exception("-1")));
            }
            else
                return null;
			// tr is cleared so that when the contract check is turned off below, the later test
			// finds null and no contract check runs.
			tr = null;

            if (this.Nokontrak == null) { return null; }

            // "T" turns the contract check off; any other setting value is appended to the
            // procedure name, so "A" calls "ValidateKontrakSp2dA".
            string valkontrak = WebsetControl.GetValset(page, "vldkontrak");
            if (!valkontrak.Equals("T"))
            {
                // The quarter is derived from the SP2D month and is sent with the contract number
                // so the contract balance is checked for that period.
                this.Trw = CoreNET.Common.UI.UtilityUI.GetTriwulan(Tglsp2d.Month);

                dtr.Nokontrak = this.Nokontrak;
                dtr.Trw = this.Trw;

                tr = dtr.ExecSP("ValidateKontrakSp2d" + valkontrak);
            }
			if (tr != null)
			{
                object[] o = (object[])tr[0];
                decimal nilai_kontrak = (decimal)o[0];
                decimal realisasi_kontrak = (decimal)o[1];
                decimal sisa_kontrak = (decimal)o[2];

                if (sisa_kontrak < 0)
                    return (new Exception("Nilai Kontrak = " + nilai_kontrak.ToString("###,##0.00")
                        + ". Realisasi Kontrak = " + realisasi_kontrak.ToString("###,##0.00")
                        + ". Nilai rekening " + this.Kdper
                        + " (" + this.Nilai.ToString("###,##0.00")
                        + ") melebihi sisa Kontrak yang belum direalisasikan (" + sisa_kontrak.ToString("###,##0.00") + ")!", new Exception("-1")));
            }
			return null;
		}

		public Exception ValidateTotal(System.Web.HttpContext page)
		{
			Exception x = null;
			return x;
		}
		public Exception ValidateTotal(System.Web.HttpContext page, int i)
		{
			// Same skip rules as ValidateValue, except that status "21" is not exempt here.
			if(i == 0 || this.AllowSuperUser)
				return null;

			if(this.Idxkode == 6) // up
	        	return null;

        	if(this.Kdper.Substring(0,1) == "7") // gaji
		        return null;

			Exception x = null;
			Sp2ddetrControl dtr = new Sp2ddetrControl();
			dtr.Unitkey	 = this.Unitkey;
			dtr.Idxsko   = this.Idxsko;
			dtr.Idxkode  = this.Idxkode;
			dtr.Tglsko   = this.Tglsko;
			dtr.Kdkegunit= this.Kdkegunit;
			dtr.Mtgkey	 = this.Mtgkey;

			// The SPD balance is looked up by SKO index and date, plus unit, activity and account;
			// the result row has the same [limit, realised, remaining] layout.
			IList tr = dtr.ExecSP("ValidateSp2dTot2");
			object[] o = (object[]) tr[0];
			decimal nilai_spd= (decimal) o[0];
			decimal rea_spd	 = (decimal) o[1];
			decimal sisa_spd = (decimal) o[2];
			
			if (sisa_spd < 0)
			{
				// The message shows the sum of Nilai over the "All" statement for this control,
				// not just this row's amount.
				decimal total = CoreNET.Common.Base.UtilityBO.GetTotal("All", this, "Nilai");
				return (new Exception("Nilai SPD = " + nilai_spd.ToString("###,##0.00") 
					+ ". Realisasi SPD = " + rea_spd.ToString("###,##0.00") 
					+ ". Total nilai yang akan direalisasikan (" + total.ToString("###,##0.00") 
					+ ") melebihi sisa SPD yang belum direalisasikan ("+ sisa_spd.ToString("###,##0.00") + ")!" , new Exception("-1")));
			}

            if (x == null)
            {
                try
                {
                    // Second check: the fund source balance for this unit, fund, activity and
                    // account. Any exception here, including an empty result, is swallowed and the
                    // check passes.
                    Sp2ddetrControl dtr2 = new Sp2ddetrControl();
                    dtr2.Unitkey = this.Unitkey;
                    dtr2.Kddana = this.Kddana;
                    dtr2.Kdkegunit = this.Kdkegunit;
                    dtr2.Mtgkey = this.Mtgkey;

                    tr = dtr2.ExecSP("ValidateSbdanaSp2drRek");

                    o = (object[])tr[0];
                    decimal ra = (decimal)o[0];
                    decimal rsp2d = (decimal)o[1];
                    decimal rsisa = (decimal)o[2];

                    // This error carries no "-1" inner exception, unlike the other validation
                    // errors.
                    if (rsisa < 0)
                        x = new Exception("Nilai Sumberdana (" + rsp2d.ToString("#,##0.00") + ") melebihi Sumber Dana RKA (" + ra.ToString("#,##0.00") + ") !");
                }
                catch (Exception) { }
            }

			return x;
		}
		#endregion
	}
	#endregion

	#region "DETAIL SP2D"
    /// <summary>
    /// A read-only variant: GetProperties turns off page and grid editing, and the code column is
    /// always plain text.
    /// </summary>
    [Serializable]
    public class Sp2ddetrjurControl : Sp2ddetrControl, CoreNET.Common.Base.IDataControlUI
    {
        /// <summary>
        /// Get Properties
        /// </summary>
        /// <returns></returns>
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            // The parent settings are kept except the two modes, which are set to 0, and the
            // footer layout, which is set again.
            CoreNET.Common.UI.ViewListProperties p = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
            p.ModePage = 0;
            p.ModeGrid = 0;
            p.Footers = new int[] { 0, 2, 1 };
            return p;
        }

        /// <summary>
        /// Render and get the list view columns
        /// </summary>
        /// <returns></returns>
        public override DataControlFieldCollection GetColumns()
        {
            // Unlike the parent, there is no year check here; the code column is always text.
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }
    }
    #endregion

	#region "DETAIL SP2D"
	/// <summary>
	/// A variant that lists only "D" rows, shows their net amount across both Nojetra groups and
	/// computes UP amounts from the RKA on insert.
	/// </summary>
	[Serializable]
	public class Sp2ddetkegControl : Sp2ddetrControl, CoreNET.Common.Base.IDataControlUI, CoreNET.Common.Base.IDataControl
	{
		//
		#region "Private Members"
		#endregion

		#region "public members"
		//
		public Sp2ddetkegControl()
		: base()
        {
			// Reusing the parent's XML name makes lookups built from XMLName, such as the "UP"
			// label in the parent GetProperties, resolve to the same "Sp2ddetr" names.
			this.XMLName = "Sp2ddetr";
        }

		/// <summary>
		/// Load Method
		/// </summary>
		/// <param name="label"></param>
		/// <returns></returns>
		public new IList View(string label)
		{
			// Loads through the "Filter" statement with this control as the filter, then keeps
			// only rows of Type "D". Every row must be a Sp2ddetrControl, or the foreach cast
			// throws.
			IList ls = base.View(this.XMLName,"Filter",this);
			System.Collections.ArrayList k = new System.Collections.ArrayList();
			foreach (Sp2ddetrControl d in ls)
			{
				if(d.Type == "D")
                {
                    d.Tglsp2d = this.Tglsp2d;
                    d.Kdstatus = this.Kdstatus;
                    d.Tglvalid = this.Tglvalid;
                    d.Tglsko = this.Tglsko;
                    d.Idxsko = this.Idxsko;

					// For each row, Nilai becomes the "21" total minus the "23" total for the same
					// unit, SP2D and activity. For example, 1,000,000 under "21" and 250,000 under
					// "23" give 750,000.
					Sp2ddetrControl det = new Sp2ddetrControl();
					det.Unitkey	= d.Unitkey;
					det.Nosp2d	= d.Nosp2d;
					det.Kdkegunit=d.Kdkegunit;
					det.Nojetra = "21";
					decimal totUP = CoreNET.Common.Base.UtilityBO.GetTotal("All", det, "Nilai");
					det.Nojetra = "23";						
					decimal totUR = CoreNET.Common.Base.UtilityBO.GetTotal("All", det, "Nilai");
					d.Nilai = totUP - totUR; // update net

					k.Add(d);
				}
			}

			return k;
		}

		/// <summary>
		/// Delete data record
		/// </summary>
		/// <returns></returns>
		public new int Delete(string label)
		{
			// The caller's label is ignored. base.Delete is the parent Delete, so the Kdper
			// first-character routing still applies, with the label "Keg".
			int result = base.Delete("Keg");

			return result;
		}
		/// <summary>
		/// Insert Data
		/// </summary>
		/// <returns></returns>
		public new void Insert(string label)
		{
			// Empty parts are dropped and at most four parts are kept, so "K1--M1-D" gives
			// Kdkegunit "K1", Mtgkey "M1" and Type "D"; fewer than three parts throws.
			string[] key = this.Parameter.Key.Split(new String[] { "-" }, 4, StringSplitOptions.RemoveEmptyEntries);
			this.Kdkegunit = key[0];
			this.Mtgkey = key[1];
			this.Type = key[2];

			if ( this.Type == "D" )
			{
				Exception x = null;

				// A missing session link, or the value "1", means Nojetra "21"; any other value
				// means "23".
				if (this.GetAdapter().Session[ConstantApp.SESSION_LINK3] == null
					|| (string)this.GetAdapter().Session[ConstantApp.SESSION_LINK3] == "1") // UP
				{ this.Nojetra = "21"; }
				else // UR
				{ this.Nojetra = "23"; }

				if (x == null)
				{
                    // Nilai always starts at zero; only Idxkode 6 fills it in before the insert.
                    this.Nilai = 0;

					if(this.Idxkode == 6) // up
					{			
						RkaControl rka = new RkaControl();
						rka.Kdtahap = (string)this.GetAdapter().Session["KDTAHAP"];
						rka.Unitkey = this.Unitkey;
						rka.Mtgkey = this.Mtgkey;
						rka.Kdkegunit = this.Kdkegunit;
						rka.Load("Kdtahap");

						// The RKA amount, rounded to a whole number, is joined with the "prosenup"
						// setting into an expression such as "10000000 * 0.1" and evaluated by
						// ParseEkspresi.
						string ekspresi = rka.Nilai.ToString("0") + " * " + WebsetControl.GetValset(this.GetAdapter(),"prosenup");
						this.Nilai = (decimal)CoreNET.Common.UI.UtilityUI.ParseEkspresi(ekspresi);
						// Unless "validreceh" is "Y", the result is rounded using the digit count
						// from GetMinDigit.
						if (!WebsetControl.GetValset(this.GetAdapter(),"validreceh").Equals("Y"))
						{
							this.Nilai = (decimal)CoreNET.Common.UI.UtilityUI.Round(
									this.Nilai
									, CoreNET.Common.UI.UtilityUI.GetMinDigit(this.Nilai));
						}
					}
					// Goes through the parent Insert, which applies its own key handling before
					// the base insert.
					base.Insert(label);
				}
				else
					throw (x);
			}
			else
				throw (new Exception( "Data yang anda pilih bukan rincian obyek!"));
		}

		/// <summary>
		/// Get Properties
		/// </summary>
		/// <returns></returns>
		public new CoreNET.Common.UI.IProperties GetProperties()
		{
			// Starts from the parent's settings, then replaces titles, keys, modes and the lookup
			// with this list's own values.
			CoreNET.Common.UI.ViewListProperties p = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
            p.TitleList = "Rincian Belanja Langsung";
			p.TitleLinks = new string[] { "Rincian Kegiatan" };
			p.ModeGrid = 0;
			// IsSah on Tglvalid switches the page between mode 22 (validated) and mode 21.
			p.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ? 22 : 21;
			p.EntryStyle = 4;
			p.Footers = new int[] { 0, 2, 1 };
			p.ReadOnlyFields = new string[] { "Unitkey", "Nosp2d", "Kdper", "Nmper", "Nojetra",
												"Idxsko", "Tglsp2d", "Kdtahap",  "Idprgrm", "Nuprgrm" };
			p.PrimaryKeys = new string[] {"Unitkey", "Nosp2d"};
			p.LookupLabelQuery = "Sp2ddetkeg";

			// For Idxkode 6, the parent page is refreshed after changes. In a draft, the grid is
			// editable (mode 2) only until Tglvalid is valid.
			if(this.Idxkode == 6) // UP
			{
				p.RefreshParent = true;
				p.TitleList = "Rincian SPP UP";
				p.TitleLinks = new string[] { "Rincian Kegiatan" }; 

				if (Sp2dControl.ModeDraft(this))
				{
					p.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(Tglvalid) ? 0 : 2;
					p.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(Tglvalid) ? 22 : 21;
				}
				else
				{
					p.ModeGrid = 0;
					p.ModePage = 22 ;
				}
			}
			else
			{			
				// Only these two request ids add the "Pajak" link; a missing or non-numeric "id"
				// makes long.Parse throw.
				if(long.Parse(this.GetAdapter().Request["id"]) == 4100107 || long.Parse(this.GetAdapter().Request["id"]) == 4100207)
					p.TitleLinks = new string[] { "Rincian Belanja Langsung", "Pajak" };

				if (Sp2dControl.ModeDraft(this))
				{
					p.ModeGrid = Talteno.Valid49.Util.CommonMethods.IsSah(Tglvalid) ? 0 : 2;
					p.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(Tglvalid) ? 22 : 21;
				}
				else
				{
					// Non-draft SP2Ds outside Idxkode 6 use page mode 26 with a read-only grid.
					p.ModePage = 26 ;
					p.ModeGrid = 0;
				}
			}

			return p;
		}
		/// <summary>
		/// Render and get the list view columns
		/// </summary>
		/// <returns></returns>
		public override DataControlFieldCollection GetColumns()
		{
			// The code column is always a link here, whatever the year.
			DataControlFieldCollection columns = new DataControlFieldCollection();
			columns.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmper=Uraian",typeof(string)));
			columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
			return columns;
		}

		/// <summary>
		/// These one-argument versions always return null. The two-argument versions inherited from
		/// the parent are the ones that Update calls.
		/// </summary>
		public Exception ValidateTotal(System.Web.HttpContext page)
		{
			Exception x = null;
			return x;
		}
		public Exception ValidateValue(System.Web.HttpContext page)
		{
            Exception x = null;
			return x;
		}

		/// <summary>
		/// Adds the program id and program number to the parent's filter keys; these fields are
		/// read-only in this list.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			this.Idprgrm		= (string) bo.GetType().GetProperty("Idprgrm").GetValue(bo, null);
			this.Nuprgrm		= (string) bo.GetType().GetProperty("Nuprgrm").GetValue(bo, null);
		}
		#endregion

	}
#endregion
}
