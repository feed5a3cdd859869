/*
 * Maintains one detail row of a budget breakdown, stored under a dotted hierarchical code
 * (Kdjabar) and typed "H" for header rows or "D" for detail rows. On insert or update, the row's
 * volume is computed from its expression and its subtotal from volume times tariff. The row is
 * saved, and then the sum of detail subtotals is checked against a ceiling from KegunitControl. If
 * the check fails, the save is rolled back and the check's exception is thrown. If it passes,
 * matching header rows are refreshed, the parent DaskrControl total is optionally rewritten, and
 * extra "Sbdana" statements run when a setting allows. Tree-view helpers build placeholder codes
 * for new child or sibling rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using CoreNET.Common.Base;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common;
using CoreNET.Common.UI;
using CoreNET.Common.BO;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{

	[System.Serializable]
	public class DaskdetrControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
	{
		private string _Kdtahap;
		private string _Idxdask;
		private string _Nodask;
		/// <summary>
		/// Defaults to today's date at construction.
		/// </summary>
		private DateTime _Tgldask=DateTime.Today;
		private string _Ketdask;
		private string _Kdkegunit;
		private string _Nukeg;
		private string _Nukegunit;
		private string _Nmkegunit;
		private string _Nmsifat;
		private string _Mtgkey;
		private string _Kddana;
        private string _Nmdana;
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
		private decimal _Tarif;
		/// <summary>
		/// Defaults to "D". GetTotal and the private UpdateParent sum only rows whose trimmed Type
		/// is "D", and UpdateHeader refreshes only rows whose trimmed Type is "H".
		/// </summary>
		private string _Type="D";
		private string _Uraian;
		private string _Kdper;
		private string _Nmstd;
		private string _Hrgsat;
		private string _Idprgrm;
		private string _Nuprgrm;
		private string _Nmprgrm;
		private string _Kdurus;
        private string _Flag;
        private bool _UpdHeader;
		 
		public string Kdtahap{
			get{ return _Kdtahap;}
			set{ _Kdtahap=value;}
		}
		public string Idxdask{
			get{ return _Idxdask;}
			set{ _Idxdask=value;}
		}
		public string Nodask{
			get{ return _Nodask;}
			set{ _Nodask=value;}
		}
		public DateTime Tgldask{
			get{ return _Tgldask;}
			set{ _Tgldask=value;}
		}
		public string Ketdask{
			get{ return _Ketdask;}
			set{ _Ketdask=value;}
		}
		public string Kdkegunit{
			get{ return _Kdkegunit;}
			set{ _Kdkegunit=value;}
		}
		public string Nukeg{
			get{ return _Nukeg;}
			set{ _Nukeg=value;}
		}
		public string Nukegunit{
			get{ return _Nukegunit;}
			set{ _Nukegunit=value;}
		}
		public string Nmkegunit{
			get{ return _Nmkegunit;}
			set{ _Nmkegunit=value;}
		}
		public string Nmsifat{
			get{ return _Nmsifat;}
			set{ _Nmsifat=value;}
		}
		public string Mtgkey{
			get{ return _Mtgkey;}
			set{ _Mtgkey=value;}
		}
		public string Kddana{
			get{ return _Kddana;}
			set{ _Kddana=value;}
		}
		public string Nmdana{
			get{ return _Nmdana;}
			set{ _Nmdana=value;}
		}
		public decimal Nilai{
			get{ return _Nilai;}
			set{ _Nilai=value;}
		}
		public string Kdunit{
			get{ return _Kdunit;}
			set{ _Kdunit=value;}
		}
		public string Nmunit{
			get{ return _Nmunit;}
			set{ _Nmunit=value;}
		}
		public string Unitkey{
			get{ return _Unitkey;}
			set{ _Unitkey=value;}
		}
		public string Ekspresi{
			get{ return _Ekspresi;}
			set{ _Ekspresi=value;}
		}
		public bool Inclsubtotal{
			get{ return _Inclsubtotal;}
			set{ _Inclsubtotal=value;}
		}
		public decimal Jumbyek{
			get{ return _Jumbyek;}
			set{ _Jumbyek=value;}
		}
		public string Kdjabar{
			get{ return _Kdjabar;}
			set{ _Kdjabar=value;}
		}
		public string Idstdharga{
			get{ return _Idstdharga;}
			set{ _Idstdharga=value;}
		}
		public string Kdnilai{
			get{ return _Kdnilai;}
			set{ _Kdnilai=value;}
		}
		public string Satuan{
			get{ return _Satuan;}
			set{ _Satuan=value;}
		}
		public decimal Subtotal{
			get{ return _Subtotal;}
			set{ _Subtotal=value;}
		}
		public decimal Tarif{
			get{ return _Tarif;}
			set{ _Tarif=value;}
		}
		public string Type{
			get{ return _Type;}
			set{ _Type=value;}
		}
		public string Uraian{
			get{ return _Uraian;}
			set{ _Uraian=value;}
		}
		public string Kdper{
			get{ return _Kdper;}
			set{ _Kdper=value;}
		}
		public string Nmstd{
			get{ return _Nmstd;}
			set{ _Nmstd=value;
                // A non-empty Nmstd is copied into Uraian; a null or empty one leaves Uraian as it
                // was. For example, setting Nmstd to "" keeps the current Uraian.
                Uraian = (Nmstd == null || Nmstd == "") ? Uraian : Nmstd;
            }
		}
		public string Hrgsat{
			get{ return _Hrgsat;}
			set{ _Hrgsat=value;}
		}
		public string Idprgrm{
			get{ return _Idprgrm;}
			set{ _Idprgrm=value;}
		}
		public string Nuprgrm{
			get{ return _Nuprgrm;}
			set{ _Nuprgrm=value;}
		}
		public string Nmprgrm{
			get{ return _Nmprgrm;}
			set{ _Nmprgrm=value;}
		}
		public string Kdurus{
			get{ return _Kdurus;}
			set{ _Kdurus=value;}
		}
		public string Flag{
			get{ return _Flag;}
			set{ _Flag=value;}
		}
        public bool UpdHeader{
			get{ return _UpdHeader;}
			set{ _UpdHeader=value;}
		}
        /// <summary>
        /// Starts at DateTime's default value. SetFilterKey copies it from the parent object, and
        /// GetProperties passes it to CommonMethods.IsSah to choose view-only or entry mode.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
		public DateTime Tglvalid{
			get{ return _Tglvalid;}
			set{ _Tglvalid=value;}
		}
        /// <summary>
        /// Starts at 0, so View returns null until Reff is set to 5, as GetTotal and SetFilterKey
        /// do.
        /// </summary>
        private int _Reff = 0;
        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }
        /// <summary>
        /// Forwards to base.View only when Reff is 5 and otherwise returns null. Internal code that
        /// must always see rows (UpdateHeader, UpdateParent) calls base.View directly instead.
        /// </summary>
        public IList View(string label)
        {
            IList obs = null;
            if (Reff == 5)
            {
                obs = base.View(label);
            }
            return obs;
        }
        /// <summary>
        /// An n of -1 skips the check and returns null. Any other value runs the ceiling check on
        /// this instance; Insert and Update pass 0.
        /// </summary>
        public Exception ValidateTotal(HttpContext page, int n)
        {
            if (n == -1) { return null; }
            Exception ex = ValidatePagu(page, this);
            return ex;
        }
        /// <summary>
        /// Reads Unitkey and Kdkegunit by reflection, so dc must expose them as string properties;
        /// a missing property makes GetProperty return null and the call throw here, outside any
        /// try. The ceiling is then fetched for that unit and activity.
        /// </summary>
        public static Exception ValidatePagu(HttpContext page, IDataControl dc)
        {
            KegunitControl cKegunit = new KegunitControl();
            string unitkey = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
            string kdkegunit = (string)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
            string kdtahap = (string)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);

            decimal pagu = KegunitControl.GetPagu(page, unitkey, kdkegunit);
            return ValidatePagu(page, dc, pagu);

        }
        /// <summary>
        /// Builds a blank DaskdetrControl carrying only the four keys as a filter, and has
        /// UtilityBO.GetTotal sum its Subtotal column under the "Pagu" label. Only a strictly
        /// greater total fails: with a ceiling of 1000, a total of 1000 passes and 1000.01 returns
        /// an exception.
        /// </summary>
        public static Exception ValidatePagu(HttpContext page, IDataControl dc, decimal pagu)
        {
            Exception ex = null;
            try
            {
                string unitkey = (string)dc.GetType().GetProperty("Unitkey").GetValue(dc, null);
                string kdkegunit = (string)dc.GetType().GetProperty("Kdkegunit").GetValue(dc, null);
                string idxdask = (string)dc.GetType().GetProperty("Idxdask").GetValue(dc, null);
                string kdtahap = (string)dc.GetType().GetProperty("Kdtahap").GetValue(dc, null);

                DaskdetrControl cDaskdetr = new DaskdetrControl();
                cDaskdetr.Unitkey = unitkey;
                cDaskdetr.Idxdask = idxdask;
                cDaskdetr.Kdtahap = kdtahap;
                cDaskdetr.Kdkegunit = kdkegunit;
                decimal jumlah = UtilityBO.GetTotal("Pagu", cDaskdetr, "Subtotal");
                if (jumlah > pagu)
                {
                    ex = new Exception("Nilai DPA penjabaran melebihi pagu kegiatan (" + pagu.ToString("#,##0.00") + ") !");
                }
            }catch(Exception){
            }
            // Any exception inside the try leaves ex null, so a failed read or total is reported
            // as no error.
            return ex;

        }
		/// <summary>
		/// Ignores i and only checks that Kdjabar is unique, matching the single field listed by
		/// GetFieldValidate.
		/// </summary>
		public override bool ValidateField(int i)
		{
			return BaseDataControlUIUniqueFieldEntry.isUnikField(this, "Kdjabar", "Kode penjabaran harus unik!");
		}
		public override string[] GetFieldValidate()
		{
			return new string[] { "Kdjabar" };
		}
		/// <summary>
		/// Sums Subtotal over the detail rows sharing the given DaskrControl's unit, index,
		/// activity and Mtgkey keys. Reff is set to 5 so View returns rows. For example, rows H/0,
		/// D/200 and D/300 give 500.
		/// </summary>
		public decimal GetTotal(DaskrControl cDask)
		{
			DaskdetrControl cDaskdetr = new DaskdetrControl();
			cDaskdetr.Unitkey = cDask.Unitkey;
			cDaskdetr.Idxdask = cDask.Idxdask;
			cDaskdetr.Kdkegunit = cDask.Kdkegunit;
            cDaskdetr.Mtgkey = cDask.Mtgkey;
            cDaskdetr.Reff = 5;
			IList ar = cDaskdetr.View("All");
			decimal total=0;
			foreach (DaskdetrControl c in ar)
			{
				if (c.Type.Trim().Equals("D"))
				{
					total += c.Subtotal;
				}
			}
			return total;
		}
		/// <summary>
		/// For every "H" row whose Kdjabar is a prefix of this row's code, issues Update("Header")
		/// with that row's Kdnilai and Kdjabar and Jumbyek 0. For example, this code "01.02.03."
		/// matches headers "01." and "01.02.". Each header update has its own catch, so one failure
		/// does not stop the rest.
		/// </summary>
		private void UpdateHeader()
		{
			try
			{
				Parameter = new ParamaterBO();

				DaskdetrControl bc;

				// Uses base.View rather than View, so the Reff gate does not apply here.
				IList ar = base.View("All");
				foreach (DaskdetrControl c in ar)
				{
					if (c.Type.Trim().Equals("H") && this.Kdjabar.StartsWith(c.Kdjabar))
					{
						try
						{
							bc = new DaskdetrControl();
							bc.Unitkey = this.Unitkey;
							bc.Idxdask = this.Idxdask;
							bc.Mtgkey = this.Mtgkey;
							bc.Kdkegunit = this.Kdkegunit;
							bc.Kdnilai = c.Kdnilai;
							bc.Kdjabar = c.Kdjabar;
							bc.Jumbyek = 0;
							bc.Update("Header");
						}
						catch (Exception)
						{
						}
					}

				}
			}catch(Exception){
			}

		}
		/// <summary>
		/// Totals the "D" subtotals and loads the parent DaskrControl by its primary key. It stores
		/// a clone of the parent in the session as the current object before writing the new total
		/// into Nilai and saving. Unlike UpdateHeader, it rethrows any exception to the caller.
		/// </summary>
		private void UpdateParent()
		{
			try
			{
				Parameter = new ParamaterBO();
				IList ar = base.View("All");
				decimal total = 0;
				foreach (DaskdetrControl c in ar)
				{
					if (c.Type.Trim().Equals("D"))
					{
						total += c.Subtotal;
					}
				}
				DaskrControl cDaskR = new DaskrControl();
				cDaskR.Unitkey = this.Unitkey;
				cDaskR.Idxdask = this.Idxdask;
				cDaskR.Mtgkey = this.Mtgkey;
				cDaskR.Kdkegunit = this.Kdkegunit;
				cDaskR.Load("PK");
				// The clone is taken before Nilai changes, so the session holds the parent's state
				// from before this update.
				DaskrControl currentDaskR = (DaskrControl)(cDaskR.Clone());
				GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = currentDaskR;

				cDaskR.Nilai = total;
				cDaskR.Update("");

				
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// Must run before the row is written so the stored Subtotal matches Ekspresi and Tarif.
		/// For example, if the expression evaluates to 12 and Tarif is 2500, Jumbyek becomes 12 and
		/// Subtotal 30000.
		/// </summary>
		private void HitEkspresi()
		{
			Jumbyek=(decimal)CoreNET.Common.UI.UtilityUI.ParseEkspresi(
				Ekspresi);
			Subtotal = Jumbyek * Tarif;
            

		}
		public void Insert(string label)
		{
			
			// The tariff check can throw before anything is written; the volume and subtotal are
			// computed next so the insert stores them.
			ValidateTarif();
			HitEkspresi();
			base.Insert(label);

            // The ceiling check runs after the insert so that the new row's subtotal is already
            // included in the total.
            Exception ex = ValidateTotal(this.GetAdapter(), 0);
            if (ex == null)
            {

                // Header rows are always refreshed after a successful check; the parent total is
                // rewritten only when UpdHeader is set.
                UpdateHeader();
                if (UpdHeader)
                {
                    UpdateParent();
                }

                // When the "sbdnpjbr" setting is "Y", a failing "Sbdana" insert is ignored, and
                // the "Sbdana" update runs either way.
                if (WebsetControl.GetValset(this.GetAdapter(), "sbdnpjbr").Equals("Y"))
                {
                    try
                    {
                        base.Insert("Sbdana");
                    }
                    catch (Exception e) { }

                    base.Update("Sbdana");
                }
            }
            else {
                // Undoes the insert by deleting this row with the default label, then throws the
                // ceiling exception.
                base.Delete("");
                throw ex;
            }
            


		}
		/// <summary>
		/// Only the empty label gets tariff validation, recomputation, the ceiling check and the
		/// follow-up updates; any other label goes straight to base.Update.
		/// </summary>
		public int Update(string label)
		{
            int ret = -1;
			if (label.Equals(""))
			{
				ValidateTarif();
				HitEkspresi();
				ret = base.Update(label);

                Exception ex = ValidateTotal(this.GetAdapter(), 0);
                if (ex == null)
                {
                    UpdateHeader();
                    if (UpdHeader)
                    {
						UpdateParent();
					}
					if (WebsetControl.GetValset(this.GetAdapter(), "sbdnpjbr").Equals("Y"))
					{
						try
						{
							base.Update("Sbdana");
						}
						catch (Exception e) { }
					}
                }
                else
                {
                    // Rolls back by restoring Ekspresi and Tarif from the session's current
                    // object, recomputing and rewriting the row, then throws. That session entry
                    // must be a DaskdetrControl, or the cast throws first.
                    DaskdetrControl cebck = (DaskdetrControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Ekspresi = cebck.Ekspresi;
                    this.Tarif = cebck.Tarif;
                    this.HitEkspresi();
                    ret = base.Update(label);

                    throw ex;
                }
            }
            else
            {
                ret = base.Update(label);
            }
            return ret;
        }
		/// <summary>
		/// Takes the text before the first '/' in Hrgsat and parses it with the current culture
		/// after turning "." into ",". A Tarif above it throws, and a null or empty Hrgsat skips
		/// the check. For example, Hrgsat "1500/pcs" with Tarif 2000 throws.
		/// </summary>
		private void ValidateTarif()
		{
			if (this.Hrgsat != null && this.Hrgsat != "")
			{
				string[] hgsat = this.Hrgsat.Split('/');
				decimal nilai = decimal.Parse(hgsat[0].Replace(".", ","));
				if (this.Tarif > nilai)
				{
					throw new Exception("Tarif tidak boleh melebihi tarif standar!");
				}
			}
		}

        /// <summary>
        /// With the empty label, stage "3" or "4", a user without AllowSuperUser and "lockkdjbr"
        /// set to "Y", the row is not deleted. Instead its content fields are blanked and saved,
        /// which keeps Kdjabar and the keys. Every other combination deletes the row. Header and
        /// parent refreshes follow only for the empty label.
        /// </summary>
        public int Delete(string label) { 

            int ret = -1;
            if (label.Equals("")) 
            {

                if (this.Kdtahap == "3"
                    || this.Kdtahap == "4") 
                {
                    if (!this.AllowSuperUser)
                    {
                        string LOCK_KDJABAR = WebsetControl.GetValset(HttpContext.Current, "lockkdjbr");
                        // bila lock maka set penjabaran menjadi 0
                        if (LOCK_KDJABAR.Equals("Y"))
                        {
                            // Stores a copy of the row as it was before blanking, in the same
                            // session slot the Update rollback reads from.
                            this.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = this.Clone();

                            this.Uraian = "";
                            this.Jumbyek = 0;
                            this.Satuan = "";
                            this.Tarif = 0;
                            this.Subtotal = 0;
                            this.Ekspresi = "";
                            this.Idstdharga = "";
                            ret = base.Update("");
                        }
                        else
                        {
                            ret = base.Delete(label);
                        }
                    }
                    else
                    {
                        ret = base.Delete(label);
                    }
                }
                else
                {
                    ret = base.Delete(label);
                }
                
                
                UpdateHeader();
                if (UpdHeader)
                {
                    UpdateParent();
                }
            }
            else
            {
                ret = base.Delete(label);
            }
            return ret;            
        }
		/// <summary>
		/// Selects statement labels, keys and page behaviour. In draft or shift mode, a Tglvalid
		/// that IsSah accepts locks a user without AllowSuperUser to viewing; otherwise entry and
		/// add are allowed. Outside those modes the page is always view-only.
		/// </summary>
		public IProperties GetProperties()
		{
			ViewListProperties prop = (ViewListProperties)base.GetProperties();
			prop.TitlePage = "DPA - Penjabaran Belanja";
			prop.TitleList = "Rincian DPA Belanja";
			prop.TitleFilter = "";
			
			prop.StatementLabelForDeleteList = "";
			prop.StatementLabelForLoadList = "PK";
			prop.StatementLabelForSaveList = "";
			prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] {"Kode","Uraian","Ekspresi","Satuan","Tarif","Jumlah","Type"};

            // Kdnilai completes the key; SetPrimaryKey, LoadAddChild and LoadAddNode fill it from
            // NextkeyControl.
            prop.PrimaryKeys = new string[] { "Kdtahap", "Mtgkey", "Unitkey", "Kdnilai" };
            prop.ReadOnlyFields = new string[] { "Idxdask","Mtgkey","Unitkey","Kdkegunit","Tglvalid",
                                                "AllowSuperUser","Reff" };


			prop.WidthForm = "80%";
			prop.ForceDelete = true;
			prop.ForceEdit = true;
			prop.EntryStyle = ConstantApp.EntryStyle.POPUP;
            if (SkdaskControl.ModeDraft(this) || SkdaskControl.ModeGeser(this.GetAdapter()))
            {
                prop.ModePage = CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ? ConstantApp.Action.VIEW : ConstantApp.Action.ENTRY;
                prop.ModeGrid = CommonMethods.IsSah(this.Tglvalid) && !this.AllowSuperUser ? ConstantApp.Action.NONE: ConstantApp.Action.ADD;
            }
            else
            {
                prop.ModePage = ConstantApp.Action.VIEW;
                prop.ModeGrid = ConstantApp.Action.NONE;
            }
            
			prop.PageEntry = 10;
			prop.TitleLinks = new string[] { "Penjabaran","Anggaran Kas","Sumber Dana"};

            prop.Footers = new int[] {0,0,0,0,0,0,2,1};
			// RefreshParent depends on the same UpdHeader flag that makes Insert, Update and
			// Delete rewrite the parent DaskrControl total.
			if (this.UpdHeader){
				prop.RefreshParent = true;
			}
			
			return prop;
		}
		/// <summary>
		/// Jumbyek and Subtotal appear here as stored, that is, as HitEkspresi computed them at the
		/// last save.
		/// </summary>
		public override DataControlFieldCollection GetColumns()
		{
            DataControlFieldCollection dc = new DataControlFieldCollection();
            dc.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof(string)));
            dc.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
            dc.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(string)));
            dc.Add(Fields.GetTextBoundField("Ekspresi", typeof(string)));
            dc.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal)));
            dc.Add(Fields.GetTextBoundField("Satuan", typeof(string)));
            dc.Add(Fields.GetTextBoundField("Tarif", typeof(decimal)));
            dc.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal),15));
            dc.Add(Fields.GetTextBoundField("Type", typeof(string),5,HorizontalAlign.Center));
            return dc;
        }
		/// <summary>
		/// Fills only the "Nmdana" dropdown and ignores every other field. Its list uses the
		/// session's current stage from TahapControl rather than this row's Kdtahap.
		/// </summary>
		public void SetSelectableValues(DropDownList ddl, string field)
		{
            if (field == "Nmdana")
            {
                SbdanarControl c = new SbdanarControl();
                c.Unitkey = this.Unitkey;
                c.Kdtahap = TahapControl.GetTahapan(this.GetAdapter());
                c.Kdkegunit = this.Kdkegunit;
                c.Mtgkey = this.Mtgkey;
                IList values = c.View("All");

                ddl.DataTextField = "Nmdana";
                ddl.DataValueField = "Kddana";
                ddl.DataSource = values;
                ddl.DataBind();
            }
		}
        /// <summary>
        /// Reff is set to 5 first, so later View calls on this instance return rows. bo must be a
        /// DaskrControl or the casts throw. Tglvalid is read by reflection and cast to DateTime.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            this.Reff = 5;
            base.SetFilterKey(bo);

            this.Idxdask = ((DaskrControl)bo).Idxdask;
            this.Unitkey = ((DaskrControl)bo).Unitkey;
            this.Kdkegunit = ((DaskrControl)bo).Kdkegunit;
            this.Mtgkey = ((DaskrControl)bo).Mtgkey;
            this.Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }
		/// <summary>
		/// Resets UpdHeader to false, so the parent total is rewritten only if the entry form sets
		/// it again.
		/// </summary>
		public void SetPageKey(HttpContext page)
		{
			
			this.Kdtahap = (string)page.Session["KDTAHAP"];
            this.Flag = "1";
            this.UpdHeader = false;

		}
		/// <summary>
		/// Copies the tariff and unit out of Hrgsat. "1500/kg" gives Tarif 1500 and Satuan "kg",
		/// and "1500/" keeps the current Satuan. A missing '/' or an unparsable number throws
		/// inside the try and is ignored, keeping whatever was already assigned.
		/// </summary>
		public void FilterClick(object sender)
		{
			try
			{
				if (this.Hrgsat != null || this.Hrgsat != "")
				{
					string[] hgsat = this.Hrgsat.Split('/');
					this.Tarif = decimal.Parse(hgsat[0].Replace(".", ","));
					this.Satuan = (hgsat[1] == "") ? this.Satuan : hgsat[1];
				}
				

			}
			catch (Exception ex) {  }
		}
		/// <summary>
		/// Copies Unitkey, Kdunit and Kdtahap into dc by reflection, in that order. A failure on
		/// one property stops the later ones and is ignored.
		/// </summary>
		public void SetParamKey(IDataControl dc)
		{
			try
			{
				dc.GetType().GetProperty("Unitkey").SetValue(dc, this.Unitkey, null);
				dc.GetType().GetProperty("Kdunit").SetValue(dc, this.Kdunit, null);
                dc.GetType().GetProperty("Kdtahap").SetValue(dc, this.Kdtahap, null);
				
			}
			catch (Exception e) { 
            }
			
		}
		public void SetPrimaryKey()
		{
			this.Kdnilai = NextkeyControl.GetNextkey(this);
		}
		/// <summary>
		/// STD_HRG_ON requires both the "stdhargaz" setting and standard pricing to be in use.
		/// MASTER makes Uraian, Satuan, Tarif and the fund source editable when standard pricing is
		/// off or the user has AllowSuperUser. "lockkdjbr" set to "Y" makes the code read-only.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			bool STD_HRG_ON = WebsetControl.GetValset(this.GetAdapter(), "stdhargaz") == "Y" && WebsetControl.IsUseStdHarga(this.GetAdapter());
			bool MASTER = !STD_HRG_ON || this.AllowSuperUser;
            bool LOCK_KDJABAR = WebsetControl.GetValset(page, "lockkdjbr").Equals("Y");

			HashTableofParameterRow htb = new HashTableofParameterRow();
			htb.Add((new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25)).SetEditable(!LOCK_KDJABAR));

            if (WebsetControl.IsUseStdHarga(this.GetAdapter()))
            {
                // The standard-price lookup row is added only when standard pricing is in use, and
                // it may be left empty.
                htb.Add((ParameterRowValid49.GetRowLookupIdstdhargar(page, this, false)).SetAllowEmpty(true));
            }
            
			htb.Add((new ParameterRowMemo(page, this, "Uraian",!STD_HRG_ON,0)).SetEditable(MASTER));
            htb.Add((new ParameterRowTextBox(page,this,"Ekspresi", true, 0)));
            htb.Add((new ParameterRowTextBox(page, this, "Satuan", !STD_HRG_ON, 25)).SetEditable(MASTER));
            htb.Add((new ParameterRowNumeric(page, this, "Tarif", 50)).SetEditable(MASTER));
            htb.Add(new ParameterRow("Type=Tipe", this.Type, 14));
			htb.Add(new ParameterRow("Kddana=Sumber dana", 12, GetListSumberDana(), "Kddana=Nmdana").SetEditable(MASTER).SetAllowEmpty(true));
			// The "Update DPA" checkbox, bound to UpdHeader, appears only when the "dpastrict"
			// setting is "T".
			if (WebsetControl.GetValset(this.GetAdapter(), "dpastrict").Equals("T"))
			{
				htb.Add(new ParameterRowCek("UpdHeader=Update DPA", this));
			}
			return htb;
		}
		/// <summary>
		/// With Kddana set, the "Get" statement narrows the list to that fund; otherwise "All"
		/// returns every fund for the unit, the current stage and the activity.
		/// </summary>
		public IList GetListSumberDana(){
			IList ar = null;
			SbdanakegControl c=new SbdanakegControl();
			c.Unitkey=this.Unitkey;
			c.Kdtahap=TahapControl.GetTahapan(this.GetAdapter());
			c.Kdkegunit=this.Kdkegunit;
			if (!string.IsNullOrEmpty(this.Kddana)){
				c.Kddana=this.Kddana;
				ar=c.View("Get");
			}else{
				ar= c.View("All");
			}			
			return ar;
		}
		public bool AllowChildren()
		{
			return true;
		}
        /// <summary>
        /// Resets the entry fields for a new row and sets Type back to "D". Setting Nmstd to ""
        /// leaves Uraian at the "" just assigned.
        /// </summary>
        private void ClearEntry() 
        {
            Uraian = "";
            Ekspresi = "";
            Jumbyek = 0;
            Satuan = "";
            Tarif = 0;
            Subtotal = 0;
            this.Nmstd = "";
            this.Type = "D";
        
        }
        /// <summary>
        /// Takes a new Kdnilai and appends the placeholder "XX." to the current code, so "01.02."
        /// becomes "01.02.XX.". Kdjabar must end in a dot for the child code to keep the dotted
        /// form.
        /// </summary>
        public void LoadAddChild(HttpContext page)
        {
            ClearEntry();
            
            Kdnilai = NextkeyControl.GetNextkey(this);
            if (AllowChildren())
            {
                Kdjabar = this.Kdjabar + "XX.";
            }
            else
            {
                throw new Exception("Tambah anak tidak diperbolehkan!");
            }
        }
        /// <summary>
        /// Builds a sibling code by dropping the final character, finding the last dot and keeping
        /// everything up to it before appending "XX.". For example, "01.02." gives "01.XX.", and a
        /// dot-free code such as "05" gives "XX.".
        /// </summary>
        public void LoadAddNode(HttpContext page)
        {
            ClearEntry();
            Kdnilai = NextkeyControl.GetNextkey(this);
            string kjbr = this.Kdjabar.Substring(0, this.Kdjabar.Trim().Length - 1);
            int last = kjbr.LastIndexOf(".");
            this.Kdjabar = this.Kdjabar.Substring(0, last + 1) + "XX.";
        }
        /// <summary>
        /// Expects the session's "PARENT" entry to be a DaskdetrControl; a missing entry throws.
        /// The parent is turned into a header row with "-" for Ekspresi and Satuan and a Tarif of
        /// 0, then saved with the empty label.
        /// </summary>
        public void UpdateParent(HttpContext page)
        {
            DaskdetrControl dent = (DaskdetrControl)page.Session["PARENT"];
            dent.Type = "H";
            dent.Ekspresi = "-";
            dent.Satuan = "-";
            dent.Tarif = 0;
            ((BaseDataControlUI)dent).Update("");
        }

	}
}
