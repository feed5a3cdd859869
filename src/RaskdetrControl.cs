/*
 * Keeps the detail rows under one parent RaskrControl row: it builds their entry form, grid
 * columns and tree actions, and writes them through the base data control. Insert and Update work
 * out Jumbyek from Ekspresi and Subtotal from Jumbyek times Tarif. They then check the rows
 * against the pagu, the realisation and, in stage "3", the issued SPD or SP2D totals, and refresh
 * the "H" rows whose Kdjabar is a prefix of this row's Kdjabar. When UpdHeader is set, they also
 * write the total of the "D" rows into the parent. A failed check is undone: a new row is deleted,
 * or an edited row gets its old Ekspresi and Tarif back from the session's current object, before
 * the exception is rethrown. Web settings read through WebsetControl switch the optional steps.
 */
using System;
using System.Web;
using System.Data;
using System.Collections;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using CoreNET.Common.BO;


using Talteno.Valid49.Util;
using System.Web.UI.WebControls;


namespace Talteno.Valid49.BO
{
	[Serializable]
	public class RaskdetrControl:BaseDataControlUIUniqueFieldEntry,IDataControlTreeView,IDataControlUIUniqueFieldEntry
	{
		/// <summary>
		/// Row kind. "D" rows carry amounts and are the only ones summed in ValidateParent and
		/// UpdateParent. "H" rows are headers, found by Kdjabar prefix in UpdateHeader. New rows
		/// start as "D".
		/// </summary>
		private string _Type = "D";
        private int _Idxkode;

        private string _Kdkegunit;

        private string _Kdtahap;

        private string _Mtgkey;

        private decimal _Nilai;

        private string _Kdunit;
        private string _Nmunit;

        private string _Unitkey;

        private string _Ekspresi;

        private bool _Inclsubtotal;

        private decimal _Jumbyek;

        private string _Kdjabar;

        private string _Idstdharga;

        private string _Kdnilai;

        private string _Satuan;

        private decimal _Subtotal;

        private decimal _Totalrka;

        private decimal _Tarif;

        public int Idxkode
        {
            get { return this._Idxkode; }
            set { this._Idxkode = value; }
        }

        public string Kdkegunit
        {
            get { return this._Kdkegunit; }
            set { this._Kdkegunit = value; }
        }

        public string Kdtahap
        {
            get { return this._Kdtahap; }
            set { this._Kdtahap = value; }
        }

        public string Mtgkey
        {
            get { return this._Mtgkey; }
            set { this._Mtgkey = value; }
        }

        public decimal Nilai
        {
            get { return this._Nilai; }
            set { this._Nilai = value; }
        }

        public string Kdunit
        {
            get
            {
                return _Kdunit;
            }
            set
            {
                _Kdunit = value;
            }
        }

        public string Nmunit
        {
            get
            {
                return _Nmunit;
            }
            set
            {
                _Nmunit = value;
            }
        }

        public string Unitkey
        {
            get
            {
                return _Unitkey;
            }
            set
            {
                _Unitkey = value;
            }
        }

        public string Ekspresi
        {
            get
            {
                return _Ekspresi;
            }
            set
            {
                _Ekspresi = value;
            }
        }

        public bool Inclsubtotal
        {
            get { return this._Inclsubtotal; }
            set { this._Inclsubtotal = value; }
        }

        public decimal Jumbyek
        {
            get
            {
                return _Jumbyek;
            }
            set
            {
                _Jumbyek = value;
            }
        }

        public string Kdjabar
        {
            get
            {
                return _Kdjabar;
            }
            set
            {
                _Kdjabar = value;
            }
        }

        public string Idstdharga
        {
            get
            {
                return _Idstdharga;
            }
            set
            {
                _Idstdharga = value;
            }
        }

        public string Kdnilai
        {
            get
            {
                return _Kdnilai;
            }
            set
            {
                _Kdnilai = value;
            }
        }

        public string Satuan
        {
            get
            {
                return _Satuan;
            }
            set
            {
                _Satuan = value;
            }
        }

        public decimal Subtotal
        {
            get
            {
                return _Subtotal;
            }
            set
            {
                _Subtotal = value;
            }
        }

        public decimal Totalrka
        {
            get
            {
                return _Totalrka;
            }
            set
            {
                _Totalrka = value;
            }
        }

        public decimal Tarif
        {
            get
            {
                return _Tarif;
            }
            set
            {
                _Tarif = value;
            }
        }

        public String Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }

        private string _Uraian;

        public string Uraian
        {
            get
            {
                return _Uraian;
            }
            set
            {
                _Uraian = value;
            }
        }

        private string _Kdper;

        public string Kdper
        {
            get
            {
                return _Kdper;
            }
            set
            {
                _Kdper = value;
            }
        }


        string _Nmstd = null;
        public string Nmstd
        {
            get { return _Nmstd; }
            set 
            {
                _Nmstd = value;
                // A non-empty Nmstd also replaces Uraian. A null or empty one leaves Uraian as it
                // was, so in ClearEntry the earlier Uraian = "" stays in place.
                Uraian = (Nmstd == null || Nmstd == "") ? Uraian : Nmstd;
            }
        }


        string _Hrgsat = null;
        public string Hrgsat
        {
            get { return _Hrgsat; }
            set { _Hrgsat = value; }
        }

        private string _Flag;

        public string Flag
        {
            get
            {
                return _Flag;
            }
            set
            {
                _Flag = value;
            }
        }

        private string _Kddana;

        public string Kddana
        {
            get
            {
                return _Kddana;
            }
            set
            {
                _Kddana = value;
            }
        }

        private string _Nmdana;

        public string Nmdana
        {
            get { return this._Nmdana; }
            set { this._Nmdana = value; }
        }


        private bool _UpdHeader;

        public bool UpdHeader
        {
            get
            {
                return _UpdHeader;
            }
            set
            {
                _UpdHeader = value;
            }
        }

        private int _Position;

        public int Position
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
            }
        }

        private int _Reff;

        public int Reff
        {
            get
            {
                return _Reff;
            }
            set
            {
                _Reff = value;
            }
        }

        /// <summary>
        /// Gives rows only in two cases: when Utility49.SESSION_EXP is set, or when Reff is 4, as
        /// set by SetFilterKey and by the pagu check. In every other case it returns null.
        /// </summary>
        public IList View(string label)
        {
            IList rslt = null;
            if (Utility49.SESSION_EXP)
            {
                // The Daftunit view result is not kept; only the call is made, with this row's
                // Kdunit, before the base view is read.
                DaftunitControl daftunit = new DaftunitControl();
                daftunit.Kdunit = this.Kdunit;
                ((BaseDataControl)daftunit).View("Unitkerja");
                rslt = base.View(label);
            }
            else if (Reff == 4)
            {
                rslt = base.View(label);
            }
            return rslt;
        }

        /// <summary>
        /// Returns the failure instead of throwing it, so Update can restore the old values first.
        /// Because Update calls this after base.Update, the total already includes the edited row.
        /// </summary>
        public Exception ValidateParent(HttpContext page, IDataControl dc)
        {
            Exception e = null;
            IList list = base.View("All");
            decimal total = 0;
            // Sums Subtotal over the "D" rows only; "H" rows are skipped. Trim allows padded type
            // codes.
            foreach (RaskdetrControl r in list)
            {
                if (r.Type.Trim().Equals("D"))
                    total += r.Subtotal;
            }

            String tahap = this.Kdtahap;
            // The SPD/SP2D floor applies only to stage "3" and never to a super user. A "rkalra"
            // value other than "2" or "3" skips it.
            if(tahap == "3" && !base.AllowSuperUser)
            {
                string webrkalra = WebsetControl.GetValset(base.GetAdapter(), "rkalra");
                if (webrkalra.Equals("2")) 
                {
                    IList spd = this.ExecSP("ValidateRKArFromSPD");
                    if (spd.Count > 0)
                    {
                        // The stored procedure is expected to return a decimal as its first item.
                        // If it returns no items, the check passes. For example, a total of 900
                        // against an SPD value of 1,000 fails with that value shown as 1,000.00.
                        decimal nilai = (decimal)spd[0];
                        if (total < nilai)
                        {
                            e = new Exception("Nilai Rekening RKA kurang dari SPD yang sudah diterbitkan (" + nilai.ToString("#,##0.00") + ")");
                        }
                    }

                } else if (webrkalra.Equals("3"))
                {
                    IList sp2d = this.ExecSP("ValidateRKArBySP2D");
                    if (sp2d.Count > 0)
                    {
                        decimal nilai = (decimal)sp2d[0];
                        if (total < nilai)
                        {
                            e = new Exception("Nilai Rekening RKA kurang dari SP2D yang sudah diterbitkan (" + nilai.ToString("#,##0.00") + ")");
                        }
                    }

                }
            }

            return e;
        }

        public Exception ValidateTotal(HttpContext page, int n)
        {
            // Passing -1 skips both the pagu check and the realisation check; Insert and Update
            // pass 0.
            if (n == -1) return null;
            Exception e = ValidatePagu(page, this);
            if (e == null)
            {
                //validasi realisasi
                RaskrControl raskr = new RaskrControl();
                raskr.Unitkey = this.Unitkey.Trim();
                raskr.Kdper = this.Kdper.Trim();
                raskr.Kdkegunit = this.Kdkegunit.Trim();
                raskr.Kdtahap = this.Kdtahap.Trim();
                // The result row holds four decimals in a fixed order. Only the last two, the
                // Nrica sum and the realisation sum, are compared. The check fails when the Nrica
                // sum drops below what has already been realised.
                IList result = this.ExecSP("VALIDATIONRKAREALIASASI_REK");
                if (result.Count > 0)
                {
                    object[] objects = (object[])result[0];
                    decimal pagu = (decimal)objects[0];
                    decimal sumRealisasi = (decimal)objects[1];
                    decimal anggaran = (decimal)objects[2];
                    decimal sumNrica = (decimal)objects[3];
                    if (sumNrica < sumRealisasi)
                        e = new Exception("Nilai Rekening melebihi nilai yang sudah direalisasikan!");
                }
            }
            return e;
        }

        /// <summary>
        /// Reads Unitkey, Kdkegunit and Kdtahap by reflection, so any IDataControl with these
        /// string properties can be checked. The pagu comes from KegunitControl.GetPagu and is
        /// passed to the overload below.
        /// </summary>
        public static Exception ValidatePagu(HttpContext page, IDataControl dc)
        {
            new KegunitControl();
            String unitkey = (String)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
            String kdkegunit = (String)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
            String kdtahap = (String)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);
            decimal pagu = KegunitControl.GetPagu(page, unitkey, kdkegunit);
            return ValidatePagu(page, dc, pagu);
        }

        /// <summary>
        /// Sums Subtotal through a fresh RaskdetrControl keyed to the same unit, stage and
        /// activity. Reff is set to 4 so that its View returns rows. If the sum is greater than the
        /// pagu, an exception is returned, for example 1,200 against a pagu of 1,000. Any exception
        /// thrown inside, such as a missing property, makes it return null.
        /// </summary>
        public static Exception ValidatePagu(HttpContext page, IDataControl dc,decimal pagu)
        {
            Exception e = null;
            try
            {
                String unitkey = (String)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
                String kdkegunit = (String)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
                String kdtahap = (String)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);
                RaskdetrControl detr = new RaskdetrControl();
                detr.Unitkey = unitkey;
                detr.Kdtahap = kdtahap;
                detr.Kdkegunit = kdkegunit;
                detr.Reff = 4;
                decimal sum = UtilityBO.GetTotal("Pagu", detr, "Subtotal");
                if (sum > pagu)
                    e = new Exception("Nilai RKA penjabaran melebihi pagu kegiatan (" + pagu.ToString("#,##0.00") + ") !");
            }
            catch (Exception ex) { }
            return e;
        }

        public override bool ValidateField(int i)
        {
            // Uniqueness is checked only on Kdjabar, whatever field index is passed in.
            return isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
        }

        public override string[] GetFieldValidate()
        {
            string[] fields ={ "Kdjabar"   };
            return fields;
        }


        /// <summary>
        /// Rewrites every "H" row whose Kdjabar starts this row's code. For "01.02.03." that is
        /// "01." and "01.02.". Each one is updated under the "Header" label with Jumbyek 0, keyed
        /// by the header's Kdnilai and Kdjabar. Errors for one header or for the whole scan are
        /// ignored, so a failing header does not stop the save.
        /// </summary>
        private void UpdateHeader()
        {
            try
            {
                // Resets Parameter so that View("All") reads every row of the account before the
                // header prefixes are matched.
                base.Parameter = new ParamaterBO();
                IList list = base.View("All");
                foreach (RaskdetrControl r in list)
                {
                    if (r.Type.Trim().Equals("H") && this.Kdjabar.StartsWith(r.Kdjabar))
                    {
                        try
                        {
                            RaskdetrControl headerupd = new RaskdetrControl();
                            headerupd.Unitkey = this.Unitkey;
                            headerupd.Kdtahap = this.Kdtahap;
                            headerupd.Mtgkey = this.Mtgkey;
                            headerupd.Kdkegunit = this.Kdkegunit;
        
                            headerupd.Kdnilai = r.Kdnilai;
                            headerupd.Kdjabar = r.Kdjabar;
                            headerupd.Jumbyek = 0;
                            // headerupd is typed as RaskdetrControl, so this goes through this
                            // class's Update. A non-empty label there goes straight to
                            // base.Update.
                            headerupd.Update("Header");
                        }
                        catch (Exception e) {
                        }
                    }
                }
            }
            catch (Exception e) {
            }
        }

        /// <summary>
        /// Writes the total of the "D" rows into the parent RaskrControl's Nilai. For example,
        /// subtotals of 300 and 700 set Nilai to 1,000. Errors from the total or the parent update
        /// are rethrown to the caller.
        /// </summary>
        private void UpdateParent()
        {
            try
            {
                base.Parameter = new ParamaterBO();
                IList list = base.View("All");
                decimal total = 0;
                foreach (RaskdetrControl r in list)
                {
                    if (r.Type.Trim().Equals("D"))
                        total += r.Subtotal;
                }
                RaskrControl parent = new RaskrControl();
                parent.Unitkey = this.Unitkey;
                parent.Kdtahap = this.Kdtahap;
                parent.Mtgkey = this.Mtgkey;
                parent.Kdkegunit = this.Kdkegunit;
                ((BaseDataControl)parent).Load('P' + "K");
                // The parent is loaded by its "PK" statement, and its unchanged clone is stored as
                // the session's current object before Nilai changes. Afterwards that session slot
                // holds a RaskrControl, not a detail row.
                RaskrControl old_parent = (RaskrControl)((BaseBO)parent).Clone();
                base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = old_parent;
                
                parent.Nilai = total;
                parent.Update("");

                try
                {
                    // Only stage "3" runs the cash-plan procedure for this unit, activity and
                    // account. Any failure there is ignored, so the parent Nilai already written
                    // stays.
                    if (this.Kdtahap == "3")
                    {
                        Hashtable param = new Hashtable();
                        param["Unitkey"] = this.Unitkey;
                        param["Kdkegunit"] = this.Kdkegunit;
                        param["Mtgkey"] = this.Mtgkey;
                        base.Execute(base.GetAdapter(), "WSP_ANGKASTHP3R",param);
                    }
                    
                }
                catch { }

            }
            catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Ekspresi is parsed to a double and converted to decimal. A NaN or infinite result makes
        /// that conversion throw. For example, Jumbyek 6 with Tarif 12,500 gives a Subtotal of
        /// 75,000. Call this after Tarif is final, because Subtotal is not recomputed elsewhere.
        /// </summary>
        private void HitEkspresi()
        {

            this.Jumbyek = (decimal)(double)CoreNET.Common.UI.UtilityUI.ParseEkspresi(this.Ekspresi);
            this.Subtotal = this.Jumbyek * this.Tarif;
        }

        /// <summary>
        /// Steps in order: check Tarif against the standard price, compute the amounts, insert the
        /// row, then check pagu and realisation. These checks query the stored rows, so the row
        /// must be saved first.
        /// </summary>
        public void Insert(string label)
        {
			this.ValidateTarif();
			this.HitEkspresi();
			base.Insert(label);
			Exception e = ValidateTotal(GetAdapter(), 0);

			if (e == null) {
				this.UpdateHeader();
				if (this.UpdHeader) {
					this.UpdateParent();
				}
				// With funding sources by detail enabled, the "Sbdana" insert is tried first, and
				// a failure such as an existing record is ignored. The following update then runs
				// either way, and its errors are not caught.
				if (WebsetControl.GetValset(GetAdapter(),"sbdnpjbr").Equals("Y")) {
					try {
						base.Insert("Sbdana");
					}
					catch (Exception e1){
					}
					base.Update("Sbdana");
				}

			}
			else {
				// A failed pagu or realisation check removes the row just inserted, then rethrows,
				// so no over-limit row remains.
				base.Delete("");
				throw e;
			}
        }

		/// <summary>
		/// Hrgsat holds a standard price, with anything after a '/' ignored. Dots are replaced with
		/// commas before parsing. For "12500/kg" the limit is 12500, so a Tarif of 13000 throws. A
		/// null or empty Hrgsat skips the check.
		/// </summary>
		private void ValidateTarif() {
			string[] hrgsatstr = null ;
			decimal hrgsat = 0 ;
			if (Hrgsat != null && this.Hrgsat != ""){
				hrgsatstr = Hrgsat.Split('/');
				hrgsat = decimal.Parse(hrgsatstr[0].Replace(".",","));
				if (this.Tarif > hrgsat) { 
                            throw new Exception("Tarif tidak boleh melebihi tarif standar!"); 
                }
			}
		}

        /// <summary>
        /// Only the "" label runs the checks and follow-up writes; any other label, such as
        /// "Header" or "Sbdana", is passed straight to the base update. The "" label is expected to
        /// find the row as it was before editing under the session's current-object key.
        /// </summary>
        public int Update(string label)
        {
			int ret = -1;
			if (label.Equals("")) {
				this.ValidateTarif();
				HitEkspresi();
				ret = base.Update(label);
				Exception e = ValidateTotal(GetAdapter(), 0);
				if (e == null) {
					this.UpdateHeader();
					if (this.UpdHeader) {
						Exception e2 = ValidateParent(GetAdapter(),this);
						if (e2 == null)
							this.UpdateParent();
						else {
							// ValidateParent failed after the row was already saved. Ekspresi and
							// Tarif are restored from the session copy, the amounts are recomputed
							// and saved again, and the headers are refreshed before the error is
							// thrown.
							RaskdetrControl bo = (RaskdetrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
							this.Ekspresi = bo.Ekspresi;
							this.Tarif = bo.Tarif;
							HitEkspresi();
							ret = base.Update(label);
							this.UpdateHeader();
							throw e2;
						}
					}
					// The "Sbdana" update runs only after all checks pass, and its failure is
					// ignored.
					if (WebsetControl.GetValset(GetAdapter(), "sbdnpjbr").Equals("Y")) {
						try {
							base.Update("Sbdana");
						}
						catch (Exception e1){
						}
					}

				}
				else {
					// Rolls back a failed pagu or realisation check the same way: old Ekspresi and
					// Tarif, recomputed amounts, save again, then throw.
					RaskdetrControl bo = (RaskdetrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					this.Ekspresi = bo.Ekspresi;
					this.Tarif = bo.Tarif;
					HitEkspresi();
					ret = base.Update(label);
					throw e;
				}
			}
			else
				ret = base.Update(label);
			return ret;
		 }

        /// <summary>
        /// Only the "" label adds the stage lock and the follow-up updates; other labels only call
        /// the base delete.
        /// </summary>
        public int Delete(string label)
        {
			
			int res = -1 ;
			
			if (label.Equals(""))
			{
				// In stages "3" and "4", for a non-super user with "lockkdjbr" set to "Y", the row
				// is not removed. It is saved emptied, so its Kdjabar code stays. A copy of the
				// row before emptying is kept in the session.
				if ((this.Kdtahap == "3" || this.Kdtahap == "4") && !base.AllowSuperUser)
				{
					String lockkdjbr = WebsetControl.GetValset(HttpContext.Current,"lockkdjbr");
					if(lockkdjbr.Equals("Y"))
					{
						base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();                
						this.Uraian = "";
						this.Jumbyek = 0;
						this.Satuan = "";
						this.Tarif = 0;
						this.Subtotal = 0;
						this.Ekspresi = "";
						this.Idstdharga = "";
						res = base.Update("");
					}
					else
					{
						res =  base.Delete(label);
					}
                }
                else
                {
					res =  base.Delete(label);
				}

				// The headers, the funding-source record and, if UpdHeader is set, the parent
				// total are refreshed after either kind of removal.
				this.UpdateHeader();
				if (WebsetControl.GetValset(GetAdapter(),"sbdnpjbr").Equals("Y")) {
					try {
						base.Update("Sbdana");
					}
					catch (Exception e1){
					}
				}
				if (this.UpdHeader) {
					this.UpdateParent();
				}
			}
			else
			{
				res = base.Delete(label);
			}

			return res;
        }

        /// <summary>
        /// Sets titles, keys and page modes for the list page. Kdnilai is part of the primary key
        /// together with the stage, account and unit.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "RKA - Belanja";
            props.TitleList = "Rincian RKA Belanja";
            props.TitleFilter = "";
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";
            props.FindFields = new String[] { "Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type" };
            props.PrimaryKeys = new String[] { "Kdtahap", "Mtgkey", "Unitkey","Kdnilai" };
            props.ReadOnlyFields = new String[] { "Kdkegunit", "Kdtahap", "Mtgkey", "Unitkey", "Idxkode", "Kdper","Kdunit","Reff" };
            props.ForceDelete = true;
            props.ForceEdit = true;

			props.WidthForm = "80%";

			props.AllowNulls = new String[] { "Idstdharga" };

			if (UpdHeader)
				props.RefreshParent = true;
			
			// With "kncrka" set to "T", an APBD-SK stage or an approved unit (RkasahControl.IsSah)
			// shows a preview list. Otherwise the page depends on Listdaft: an empty or missing
			// list opens a new record, and a filled one shows links.
			if (WebsetControl.GetValset(GetAdapter(),"kncrka").Equals("T")) 
            {
                if (TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey, GetAdapter()))
                {
					props.ModeGrid = EnumModeGrid.Edit;
                    props.ModePage = EnumModePage.PreviewBigList;
                }
                else 
                {
                    if (Listdaft != null)
                    {
                        if (Listdaft.Count == 0)
                        {
                            props.ModeGrid = EnumModeGrid.EditNonAux;
                            props.ModePage = EnumModePage.NewRecord;
                        }
                        else
                        {
                            props.ModeGrid = EnumModeGrid.Edit;
                            props.ModePage = EnumModePage.Link;
                        }
                    }
                    else
                    {
                        props.ModeGrid = EnumModeGrid.EditNonAux;
                        props.ModePage = EnumModePage.NewRecord;
                    }

                }
            }
            else 
            {
                // Without "kncrka" set to "T", session stages "1" and "2" also lead to the preview
                // list. Session["KDTAHAP"] must be set, or this throws.
                if ( TahapsahControl.IsAPBDSK(GetAdapter()) || RkasahControl.IsSah(Unitkey,GetAdapter()) ||
					GetAdapter().Session["KDTAHAP"].Equals("1") || GetAdapter().Session["KDTAHAP"].Equals("2")) 
                {
					props.ModeGrid = EnumModeGrid.Edit;
					props.ModePage = EnumModePage.PreviewBigList;
				}else
				{
				    if (Listdaft != null)
                    {
                        if (Listdaft.Count == 0)
                        {
                            props.ModeGrid = EnumModeGrid.EditNonAux;
                            props.ModePage = EnumModePage.NewRecord;
                        }
                        else
                        {
                            props.ModeGrid = EnumModeGrid.Edit;
                            props.ModePage = EnumModePage.Link;
                        }
                    }
                    else
                    {
                        props.ModeGrid = EnumModeGrid.EditNonAux;
                        props.ModePage = EnumModePage.NewRecord;
                    }
				}
            }
            
            props.TitleLinks= new String[] { "Penjabaran", "Anggaran Kas","Sumber Dana" };
			
			if (WebsetControl.GetValset(GetAdapter(),"sbdnpjbr").Equals("Y")) 
			{
                // The footer array has one more entry when GetColumns adds the Nmdana column, so
                // the totals stay aligned with the Subtotal and Type columns.
                props.Footers = new int[] { 0,0,0,0,0,0,2,1 };
            } 
			else 
			{
				props.Footers = new int[] { 0,0,0,0,0,2,1 };
            }
			if (UpdHeader)
				props.RefreshParent = true;

			props.PageEntry = 10;
			return props;
        }

        /// <summary>
        /// The Nmdana column appears only under the same "sbdnpjbr" setting that adds a footer
        /// entry in GetProperties.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection bfs = new DataControlFieldCollection();
            bfs.Add( Fields.GetTextBoundField("Kdjabar=Kode", typeof(string)	));
            bfs.Add( Fields.GetTextBoundField("Uraian"		, typeof(string)	));
			if (WebsetControl.GetValset(GetAdapter(),"sbdnpjbr").Equals("Y")) {
				bfs.Add( Fields.GetTextBoundField("Nmdana=Sumber Dana"		, typeof(string)	));
			}
			bfs.Add( Fields.GetTextBoundField("Ekspresi"	, typeof(string)	));
            bfs.Add( Fields.GetTextBoundField("Jumbyek=Volume"	, typeof(decimal)		));
            bfs.Add( Fields.GetTextBoundField("Satuan"		, typeof(string)	));
            bfs.Add( Fields.GetTextBoundField("Tarif"		, typeof(decimal)		));
            bfs.Add( Fields.GetTextBoundField("Subtotal=Jumlah"	, typeof(decimal)	,15	));
			bfs.Add( Fields.GetTextBoundField("Type"		, typeof(string)	,5 ,HorizontalAlign.Center));
            return bfs;
        }

        /// <summary>
        /// Copies the key fields from the parent, which must be a RaskrControl or the casts throw.
        /// Setting Reff to 4 makes View return rows. Listdaft is shared with the parent, and
        /// GetProperties uses it to choose the page mode.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Reff = 4;
            this.Idxkode = ((RaskrControl)bo).Idxkode;
            this.Unitkey = ((RaskrControl)bo).Unitkey.Trim();
			this.Mtgkey = (String) bo.GetType().GetProperty("Mtgkey").GetValue(bo,null);
			this.Kdtahap = (String) bo.GetType().GetProperty("Kdtahap").GetValue(bo,null);
			this.Kdunit = (String) bo.GetType().GetProperty("Kdunit").GetValue(bo,null);
			this.Kdper = (String) bo.GetType().GetProperty("Kdper").GetValue(bo,null);
			this.Kdkegunit = (String) bo.GetType().GetProperty("Kdkegunit").GetValue(bo,null);
            base.Listdaft = ((BaseDataControlUI)(RaskrControl)bo).Listdaft;
        }

        /// <summary>
        /// New rows take the stage from the session, and UpdHeader starts off, so the parent total
        /// is not rewritten unless the user ticks it.
        /// </summary>
        public void SetPageKey(HttpContext page) 
        {
            this.Kdtahap = (String)page.Session["KDTAHAP"];
            this.Flag = "1";
            this.UpdHeader = false;
        }

        /// <summary>
        /// Passes Unitkey, Kdunit and Kdtahap to a child control by reflection. If a property is
        /// missing, the error is ignored, and any properties already set stay set.
        /// </summary>
        public void SetParamKey(IDataControl dc)
        {
            try
            {
				 dc.GetType().GetProperty("Unitkey").SetValue(dc,this.Unitkey,null);
				 dc.GetType().GetProperty("Kdunit").SetValue(dc,this.Kdunit,null);
				 dc.GetType().GetProperty("Kdtahap").SetValue(dc,this.Kdtahap,null);
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Fills Tarif from the price part of Hrgsat and Satuan from the part after '/', keeping
        /// the old Satuan when that part is empty. If there is no '/', Tarif is still set but
        /// Satuan is not, because the error is swallowed after Tarif is assigned.
        /// </summary>
        public void FilterClick(object sender)
        {
            try
            {
                if(Hrgsat != null || Hrgsat != "")
                {
                    string[] tarifArr = Hrgsat.Split('/');                    
                    this.Tarif = decimal.Parse(tarifArr[0].Replace(".", ","));
                    this.Satuan = tarifArr[1] == "" ? Satuan : tarifArr[1];
                }
            }
            catch (Exception) { }
        }

        public void SetPrimaryKey()
        {
            // A new key comes from NextkeyControl, and the row starts as a "D" detail.
            this.Kdnilai = NextkeyControl.GetNextkey(this);
            this.Type = "D";
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
			if (WebsetControl.GetValset(GetAdapter(),"stdhargaz") == "Y") 
            {
                WebsetControl.IsUseStdHarga(GetAdapter());
            }

			// With "kncrka" set to "T", fields lock only when the stage is APBD Perda and the unit
			// is approved. Otherwise, session stages "2" and "4" also lock them. A super user can
			// always edit.
			bool allowEdit = false;

            if (WebsetControl.GetValset(GetAdapter(),"kncrka").Equals("T")) 
            {
                if (TahapsahControl.IsAPBDPerda(GetAdapter()) && RkasahControl.IsSah(this.Unitkey, GetAdapter()))
                {
                    allowEdit = false;
                }
                else 
                {
                    allowEdit = true;
                }
            }
            else 
            {
                if (!(TahapsahControl.IsAPBDPerda(GetAdapter()) && RkasahControl.IsSah(this.Unitkey, GetAdapter())) &&
                    !GetAdapter().Session["KDTAHAP"].Equals("2") && !GetAdapter().Session["KDTAHAP"].Equals("4"))
                {    
                    allowEdit = true;
                } 
                else
                    allowEdit = false;
            }
            allowEdit = allowEdit || base.AllowSuperUser;

			bool lockdetr = (WebsetControl.GetValset(page,"lockkdjbr").Equals("Y")) ? true : false;

            HashTableofParameterRow rows = new HashTableofParameterRow();


			// Kdjabar is never editable in stages "3" and "4". In other stages it is editable
			// unless "lockkdjbr" is "Y".
			if (this.Kdtahap == "3" || this.Kdtahap == "4")
			{
				rows.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(false));
			}
			else
			{
				rows.Add(new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25).SetEditable(!lockdetr));
			}

			if (WebsetControl.IsUseStdHarga(GetAdapter()))
				rows.Add(ParameterRowValid49.GetRowLookupIdstdhargar(page, this, false).SetAllowEmpty(true));

			rows.Add(new ParameterRowMemo(page, this, "Uraian", allowEdit, 0).SetEditable(allowEdit));
			rows.Add(new ParameterRowTextBox(page, this, "Ekspresi", true, 0).SetEditable(allowEdit));
			rows.Add(new ParameterRowTextBox(page, this, "Satuan", allowEdit, 25).SetEditable(allowEdit));
			rows.Add(new ParameterRowNumeric(page, this, "Tarif",50).SetEditable(allowEdit));
			// Type is shown as a plain row with its current value. It is editable only when
			// allowEdit is true.
			rows.Add(new ParameterRow("Type=Tipe", this.Type, 14, 0).SetEditable(allowEdit));
			if (WebsetControl.GetValset(GetAdapter(),"sbdnpjbr").Equals("Y")) {
				rows.Add(new ParameterRow("Kddana=Sumber dana", 12, GetListSumberDana(), "Kddana=Nmdana", 0).SetEditable(allowEdit).SetAllowEmpty(true));
			}

			if (WebsetControl.GetValset(GetAdapter(),"uptdjbr").Equals("Y")) {
				// The UpdHeader checkbox is offered only when "uptdjbr" is "Y". Without it,
				// UpdHeader keeps the false value set in SetPageKey.
				rows.Add(new ParameterRowCek("UpdHeader=Update RKA", this));
			}

			return rows;
        }

		public IList GetListSumberDana () {
			IList list = null;
			SbdanakegControl sbdana = new SbdanakegControl();
			sbdana.Unitkey = this.Unitkey; 
			// The stage comes from TahapControl for the current adapter, not from this row's
			// Kdtahap.
			sbdana.Kdtahap = TahapControl.GetTahapan(GetAdapter());
			sbdana.Kdkegunit = this.Kdkegunit; 
			// A null or empty Kddana lists all sources; a chosen one narrows the list to it.
			if (!string.IsNullOrEmpty(this.Kddana)) {
				sbdana.Kddana = this.Kddana;
				list = ((BaseDataControl)sbdana).View("Get");
			}
			else {
				list = ((BaseDataControl)sbdana).View("All");
			}
			return list;
		}

        public bool AllowChildren()
        {
            return true;
        }

        /// <summary>
        /// Resets the entry fields for a new sibling or child row. Kdjabar and the key fields are
        /// kept, because the add methods build the new code from Kdjabar.
        /// </summary>
        void ClearEntry()
        {
            this.Uraian = "";
            this.Ekspresi = "";
            this.Jumbyek = 0;
            this.Satuan = "";
            this.Tarif = 0;
            this.Subtotal = 0;

            this.Nmstd = "";
				 
            this.Type = "D";
        }

        /// <summary>
        /// Adds a "XX." placeholder level under the current code, so "01.02." becomes "01.02.XX.".
        /// This relies on Kdjabar ending with a dot.
        /// </summary>
        public void LoadAddChild(HttpContext page)
        {
            this.ClearEntry();
            this.Kdnilai = NextkeyControl.GetNextkey(this);
            if (this.AllowChildren())
                this.Kdjabar += "XX" + ".";
            else
                throw new Exception("Tambah anak tidak diperbolehkan!");
        }

        public void LoadAddNode(HttpContext page)
        {
            this.ClearEntry();
            this.Kdnilai = NextkeyControl.GetNextkey(this);

            // Drops the last character, the trailing dot, and cuts after the previous dot to get a
            // sibling. For "01.02.03.": the trimmed length is 9, result1 is "01.02.03", the last
            // dot is at index 5, and the new code is "01.02.XX.". A Kdjabar that is null or empty
            // throws here.
            string result1 = this.Kdjabar.Substring(0, this.Kdjabar.Trim().Length - 1);
            int index = result1.LastIndexOf(".");
            this.Kdjabar = this.Kdjabar.Substring(0, index + 1) + "XX" + ".";
        }

        /// <summary>
        /// Turns the session's "PARENT" detail row into a header when a child is added under it.
        /// Type becomes "H", which excludes it from the "D" totals. Its Ekspresi and Satuan become
        /// "-" and its Tarif 0. The row is saved through its own "" update path.
        /// </summary>
        public void UpdateParent(HttpContext page)
        {
            RaskdetrControl bo = (RaskdetrControl)page.Session["PARENT"];
            bo.Type				= "H";
            bo.Ekspresi			= "-";
            bo.Satuan			= "-";
            bo.Tarif			= 0;
            ((BaseDataControlUI)bo).Update("");
        }

    }

}// end of namespace
