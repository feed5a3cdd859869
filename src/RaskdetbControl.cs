/*
 * Holds one detail line of a budget plan entry, keyed by stage, account key, unit key and line
 * key, with a dot-separated code (Kdjabar) that places it in a tree of "H" header and "D" detail
 * rows. Saving a line first derives volume and amount from its expression and rate, then writes
 * the row, then refreshes every header whose code prefixes it. When UpdHeader is set, it also
 * rolls the detail total up into the parent RaskbControl row. Update reads the session's
 * current-object slot to restore a rejected edit, and UpdateParent and Delete write to that same
 * slot, so their order of calls matters. A second class reuses all of this under different page
 * titles.
 */
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using System;
using System.Collections;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using System.Web;

namespace Talteno.Valid49.BO
{
    [Serializable]
	public class RaskdetbControl : BaseDataControlUIUniqueFieldEntry,IDataControlTreeView 
	{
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
		private decimal _Tarif;
        private string _Uraian;
        private string _Kdper;
        private string _Nmstd;
		private string _Hrgsat;
		private string _Flag;
		private bool _UpdHeader;
        private string _Nmdana;
        private string _Kddana;
        /// <summary>
        /// Set to 4 by SetFilterKey; unless SESSION_EXP is set, View returns rows only when it
        /// equals 4.
        /// </summary>
        private int _Reff;
		
		public int Idxkode 
		{
			get { return _Idxkode; }
			set { _Idxkode = value; }
		}

		public string Kdkegunit 
		{
			get { return _Kdkegunit; }
			set { _Kdkegunit = value; }
		}

		public string Kdtahap 
		{
			get { return _Kdtahap; }
			set { _Kdtahap = value; }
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

		public string Unitkey 
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
		}

		public string Ekspresi 
		{
			get { return _Ekspresi; }
			set { _Ekspresi = value; }
		}

		public bool Inclsubtotal 
		{
			get { return _Inclsubtotal; }
			set { _Inclsubtotal = value; }
		}

		public decimal Jumbyek 
		{
			get { return _Jumbyek; }
			set { _Jumbyek = value; }
		}

		public string Kdjabar 
		{
			get { return _Kdjabar; }
			set { _Kdjabar = value; }
		}

		public string Idstdharga 
		{ 
			get { return _Idstdharga; }
			set { _Idstdharga = value; }
		}

		public string Kdnilai 
		{
			get { return _Kdnilai; }
			set { _Kdnilai = value; }
		}

		public string Satuan 
		{
			get { return _Satuan; }
			set { _Satuan = value; }
		}

		public decimal Subtotal 
		{
			get { return _Subtotal; }
			set { _Subtotal = value; }
		}

		public decimal Tarif 
		{
			get { return _Tarif; }
			set { _Tarif = value; }
		}

		public string Type 
		{
			get { return _Type; }
			set { _Type = value; }
		}

		public string Uraian 
		{
			get { return _Uraian; }
			set { _Uraian = value; }
		}

        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        public string Nmstd
        {
            get { return _Nmstd; }
            set
            {
                _Nmstd = value;
                // A null or empty standard name leaves the existing Uraian untouched, so only a
                // non-empty name overwrites the description.
                Uraian = Nmstd == null || Nmstd == "" ? Uraian : Nmstd;
            }
        }

		public string Hrgsat 
		{
			get { return _Hrgsat; }
			set 
			{ 
				_Hrgsat = value;
				try
				{
					// Expects "rate/unit", e.g. "15000/kg" gives Tarif 15000 and Satuan "kg"; dots
					// are swapped for commas before parsing, so the number is read with the
					// current culture's separators.
					string[] har = _Hrgsat.Split(new Char[]{'/'});
					Tarif = decimal.Parse(har[0].Replace(".", ","));
					// With no '/' in the value, Tarif is already set when reading har[1] throws,
					// and the swallowed exception leaves Satuan unchanged; an empty unit part also
					// keeps the old Satuan.
					Satuan = har[1] == "" ? Satuan : har[1];
				}
				catch(Exception){}
			}
		}

		public string Flag 
		{
			get { return _Flag; }
			set { _Flag = value; }
		}

		public bool UpdHeader 
		{
			get { return _UpdHeader; }
			set { _UpdHeader = value; }
		}

        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }
        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }
        public int Reff
        {
            get { return _Reff; }
            set { _Reff = value; }
        }

		/// <summary>
		/// Without SESSION_EXP, rows are listed only after SetFilterKey has set Reff to 4;
		/// otherwise null is returned.
		/// </summary>
		public new IList View(string label)
		{
            IList res = null;
            if (Utility49.SESSION_EXP)
            {
                res = base.View(label);
                AllowAdd();
            }
            else
            {
                if (Reff == 4)
                {
                    res = base.View(label);
                }
            }
			return res;
		}

		public bool AllowAdd()
		{
			bool result = true;
			// Adding is allowed unless the "subunit" setting is "Y" or bit 4 of Option.Mode is set
			// (e.g. Mode 6, since 6 & 4 = 4). In either of those cases it is allowed only when the
			// "Unitkerja" view for this Kdunit returns no rows.
			if(WebsetControl.GetValset(GetAdapter(), "subunit").Equals("Y") || (Option.Mode & 4) == 4)
			{
				DaftunitControl daftunit		= new DaftunitControl();
				daftunit.Kdunit					= this.Kdunit;
				IList listSub					= daftunit.View("Unitkerja");
				result							= listSub.Count==0;
			}
			return result;
		}

		/// <summary>
		/// Sums Subtotal over the "D" rows of the "All" view, skipping "H" headers. At stage "3",
		/// for non-superusers, it compares that sum with the first value of a stored procedure
		/// chosen by the "rkalra" setting ("2" or "3"). The error is returned, not thrown, so
		/// Update decides what happens; null means the total passes. Example: rows totalling 900
		/// against a limit of 1000 yield an exception quoting the limit.
		/// </summary>
		public Exception ValidateParent(HttpContext page, IDataControl dc)
		{
			Exception exc					= null;
			IList allChild					= base.View("All");
			decimal result					= 0m;
			foreach(RaskdetbControl child in allChild)
			{
				if(child.Type.Trim().Equals("D"))
				{
					result					+=  child.Subtotal;
					
				}
			}

			if(Kdtahap == "3" && !AllowSuperUser)
			{
				if(WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("2"))
				{
					IList list				= ExecSP("ValidateRKAbFromSPD");
					if(list.Count>0)
					{
						decimal spd			= (decimal)list[0];
						if(result<spd)
						{
							exc				= new Exception("Nilai Rekening RKA kurang dari SPD yang sudah diterbitkan ("+spd.ToString("#,##0.00")+")");
						}
					}
				}
				else if(WebsetControl.GetValset(GetAdapter(), "rkalra").Equals("3"))
				{
					IList list				= ExecSP("ValidateRKAbBySP2D");
					if(list.Count>0)
					{
						decimal spd			= (decimal)list[0];
						if(result<spd)
						{
							exc				= new Exception("Nilai Rekening RKA kurang dari SP2D yang sudah diterbitkan ("+spd.ToString("#,##0.00")+")");
						}
					}
				}
			}
			return exc;
		}

		public override bool ValidateField(int i)
		{
			// The index is not used; the only rule is that Kdjabar must be unique, matching the
			// single field GetFieldValidate returns.
			return BaseDataControlUIUniqueFieldEntry.isUnikField(this, "Kdjabar","Kode penjabaran harus unik!");
		}

		public override string[] GetFieldValidate()
		{
			string[] result					= new string[1];
			result[0]						= "Kdjabar";
			return result;
		}

		/// <summary>
		/// For each "H" row whose Kdjabar is a prefix of this row's code (e.g. "1.01." for
		/// "1.01.03."), issues Update("Header") on a fresh control that carries only that header's
		/// key. Because a non-empty label goes straight to base.Update, this does not re-enter the
		/// recalculation and roll-up path.
		/// </summary>
		private void UpdateHeader()
		{
			try
			{
				Parameter					= new ParamaterBO();
				IList allChild				= base.View("All");
				foreach(RaskdetbControl child in allChild)
				{
					if(child.Type.Trim().Equals("H") && Kdjabar.StartsWith(child.Kdjabar))
					{
						try
						{						
							RaskdetbControl r	= new RaskdetbControl(); 
							r.Unitkey			= Unitkey;
							r.Kdtahap			= Kdtahap;
							r.Mtgkey			= Mtgkey;
							r.Kdnilai			= child.Kdnilai;
							r.Kdjabar			= child.Kdjabar;
							r.Jumbyek			= 0m;
							r.Update("Header");
						}
						catch(Exception exc)
						{
							throw exc;
						}
					}
				}
			}
			catch(Exception f)
			{
				throw f;
			}
		}

		/// <summary>
		/// Rolls the sum of "D" subtotals into the parent RaskbControl, which is loaded by unit,
		/// stage and account key.
		/// </summary>
		private void UpdateParent()
		{
			try
			{
				Parameter					= new ParamaterBO();
				IList allChild				= base.View("All");
				decimal result				= 0m;
				foreach(RaskdetbControl child in allChild)
				{
					if(child.Type.Trim().Equals("D"))
					{
						result				+=  child.Subtotal;
					}
				}
			
				RaskbControl parent			= new RaskbControl();
				parent.Unitkey				= Unitkey;
				parent.Kdtahap				= Kdtahap;
				parent.Mtgkey				= Mtgkey;
                parent.Load("PK");

                // The parent's clone from before the change goes into the session's current-object
                // slot before Nilai is altered, replacing whatever was stored there.
                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = parent.Clone();
				parent.Nilai				= result;
				parent.Update("");

                try
                {
                    // At stage "3" a cash-plan procedure is run for the unit and account; any
                    // failure there is ignored, so the saved parent total stands.
                    if(Kdtahap == "3")
                    {
                        Hashtable ht = new Hashtable();
                        ht["Unitkey"] = Unitkey;
                        ht["Mtgkey"] = Mtgkey;
                        Execute(GetAdapter(), "WSP_ANGKASTHP3B", ht);
                    }
                }
                catch (Exception) { }
			}
			catch(Exception f)
			{
				throw f;
			}
		}

		private void HitEkspresi()
		{
			// Subtotal is volume times Tarif, e.g. a parsed volume of 6 with Tarif 1000 gives
			// 6000.
			Jumbyek							= (decimal)UtilityUI.ParseEkspresi(Ekspresi);
			Subtotal						= Jumbyek * Tarif;
		}

		public void Insert (string label)
		{ 
			// Amounts are computed before the insert so the stored row carries them, and headers
			// and parent are refreshed only after the row appears in the "All" view.
			HitEkspresi();
			base.Insert(label);
			UpdateHeader();
			if(UpdHeader)
			{
				UpdateParent();
			}
		}

		public int Update (string label)
		{
            int result = -1;
            // Only the empty label runs the full save; any other label, such as the "Header" used
            // by UpdateHeader, is a plain base update.
            if (label.Equals(""))
            {
                HitEkspresi();
                result = base.Update(label);
                UpdateHeader();
                if (UpdHeader)
                {
                    Exception exc = ValidateParent(GetAdapter(), this);
                    if (null == exc)
                    {
                        UpdateParent();
                    }
                    else
                    {
                        // On a rejected total, the earlier Ekspresi and Tarif are taken from the
                        // session's current object, which must be a RaskdetbControl here. They are
                        // recomputed and saved again before the error is thrown, so the stored row
                        // reverts but the caller still sees the failure.
                        RaskdetbControl previous = (RaskdetbControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                        Ekspresi = previous.Ekspresi;
                        Tarif = previous.Tarif;
                        HitEkspresi();
                        result = base.Update(label);
                        UpdateHeader();
                        throw exc;
                    }
                }
            }
            else
            {
                result = base.Update(label);
            }
            return result;
		}

		public int Delete (string label)
		{
			int result						= -1;
			if(label.Equals(""))
			{
				if(Kdtahap == "3" || Kdtahap == "4")
				{
					if(!AllowSuperUser)
					{
						// At stages "3" and "4", a non-superuser with "lockkdjbr" set to "Y"
						// cannot remove a line. Instead, a clone is stored in the session, then
						// the line's values are blanked and saved, keeping the row and its Kdjabar
						// in place.
						if(WebsetControl.GetValset(HttpContext.Current, "lockkdjbr").Equals("Y"))
						{
							GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = Clone();
							Uraian					= "";
							Jumbyek					= 0;
							Satuan					= "";
							Tarif					= 0;
							Subtotal				= 0;
							Ekspresi				= "";
							Idstdharga				= "";
							result					= base.Update("");
						}
						else
						{
							result					= base.Delete(label);
						}
					}
					else
					{
						result						= base.Delete(label);
					}
				}
				else
				{
					result						= base.Delete(label);
				}
			
			
				// Header refresh and parent roll-up run after both removal and blanking, so totals
				// reflect either outcome.
				UpdateHeader();
				if(UpdHeader)
				{
					UpdateParent();
				}
            }
            else
            {
                result = base.Delete(label);
            }
			return result;
		}		

		public new IProperties GetProperties()
		{
			// Sets titles, keys and statement labels for the grid; the edit modes depend on the
			// "kncrka" setting, the ratification state and the session's KDTAHAP.
			ViewListProperties vlp				= (ViewListProperties)base.GetProperties();
			vlp.TitlePage						= "RKA - Pembiayaan";
			vlp.TitleList						= "Rincian RKA Pembiayaan";
			vlp.TitleFilter						= "";
			vlp.StatementLabelForDeleteList		= "";
			vlp.StatementLabelForLoadList		= "PK";
			vlp.StatementLabelForSaveList		= "";
			vlp.StatementLabelForViewList		= "All";
			vlp.FindFields						= new string[]{"Kode", "Uraian", "Ekspresi", "Satuan", "Tarif", "Jumlah", "Type"};
			vlp.PrimaryKeys						= new string[]{"Kdtahap", "Mtgkey", "Unitkey", "Kdnilai"};
			vlp.ReadOnlyFields					= new string[]{"Kdtahap", "Mtgkey", "Unitkey", "Reff"};
			vlp.WidthForm						= "80%";
			vlp.ForceDelete						= true;
			vlp.ForceEdit						= true;
			if(UpdHeader)
			{
				vlp.RefreshParent				= true;
			}
			if(WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
			{
				// With "kncrka" set to "T", editing becomes modal-only once IsAPBDPerda or this
				// unit's IsSah is true.
				vlp.ModeGrid					= (TahapsahControl.IsAPBDPerda(GetAdapter()))||(RkasahControl.IsSah(Unitkey, GetAdapter()))?ModeGridView.editOnlyModalWindow:ModeGridView.editSelect;
				vlp.ModePage					= (TahapsahControl.IsAPBDPerda(GetAdapter()))||(RkasahControl.IsSah(Unitkey, GetAdapter()))?ModePageView.editOnlyLayar:ModePageView.viewLayarWinBefore;
			}
			else
			{
				// Otherwise, session stages "2" and "4" always force modal-only editing.
				if(GetAdapter().Session["KDTAHAP"].Equals("2") || GetAdapter().Session["KDTAHAP"].Equals("4"))
				{
					vlp.ModeGrid				= ModeGridView.editOnlyModalWindow;
					vlp.ModePage				= ModePageView.editOnlyLayar;
				}
				else
				{
					vlp.ModeGrid				= (TahapsahControl.IsAPBDPerda(GetAdapter()))||(RkasahControl.IsSah(Unitkey, GetAdapter()))?ModeGridView.editOnlyModalWindow:ModeGridView.editSelect;
					vlp.ModePage				= (TahapsahControl.IsAPBDPerda(GetAdapter()))||(RkasahControl.IsSah(Unitkey, GetAdapter()))?ModePageView.editOnlyLayar:ModePageView.viewLayarWinBefore;
				}
			}


			vlp.TitleLinks						= new string[]{"Penjabaran", "Anggaran Kas", "Sumber Dana"};
			vlp.Footers							= new int[]{0, 0, 0, 0, 0, 0, 2, 1};
			if(UpdHeader)
			{
				vlp.RefreshParent				= true;
			}
			vlp.PageEntry						= 10;
			return vlp;
		}

		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection dfc	= new DataControlFieldCollection();
			dfc.Add(Fields.GetTextBoundField("Kdjabar=Kode", typeof(string)));
			dfc.Add(Fields.GetTextBoundField("Uraian", typeof(string)));
            dfc.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(string)));
            dfc.Add(Fields.GetTextBoundField("Ekspresi", typeof(string)));
			dfc.Add(Fields.GetTextBoundField("Jumbyek=Volume", typeof(decimal)));
			dfc.Add(Fields.GetTextBoundField("Satuan", typeof(string)));
			dfc.Add(Fields.GetTextBoundField("Tarif", typeof(decimal)));
			dfc.Add(Fields.GetTextBoundField("Subtotal=Jumlah", typeof(decimal),15));
			dfc.Add(Fields.GetTextBoundField("Type", typeof(string),5, HorizontalAlign.Center));

			return dfc;
		}

		public void SetFilterKey(BaseBO bo)
		{
            // Reff 4 lets View return rows. The key is copied from the parent RaskbControl, so any
            // other BaseBO type fails the cast, and Unitkey is trimmed.
            Reff = 4;
			base.SetFilterKey(bo);
			Mtgkey							= ((RaskbControl)bo).Mtgkey;
			Unitkey							= ((RaskbControl)bo).Unitkey.Trim();
			Kdtahap							= ((RaskbControl)bo).Kdtahap;
		}

		public void SetPageKey(HttpContext page)
		{
            Kdtahap						= TahapControl.GetTahapan(page);
			Flag							= "1";
			// New lines start with UpdHeader off, so the parent roll-up runs only when the user
			// ticks the "Update RKA" checkbox that GetEntries may show.
			UpdHeader						= false;
		}

		public void SetPrimaryKey()
		{
			// A fresh line key comes from NextkeyControl; new lines start as "D" detail rows.
			Kdnilai							= NextkeyControl.GetNextkey(this);
			Type							= "D";
		}
		
		public  override HashTableofParameterRow  GetEntries(HttpContext page)
		{
			// With "kncrka" set to "T", fields are editable unless both IsAPBDPerda and IsSah
			// hold. Without it, session stages "2" and "4" also block edits, and superusers can
			// always edit.
			bool allowEdit					= false;
			if(WebsetControl.GetValset(GetAdapter(), "kncrka").Equals("T"))
			{
				allowEdit					= !(TahapsahControl.IsAPBDPerda(GetAdapter())) || !(RkasahControl.IsSah(Unitkey, GetAdapter()));
			}
			else
			{
				allowEdit					= ((!TahapsahControl.IsAPBDPerda(GetAdapter())) || !(RkasahControl.IsSah(Unitkey, GetAdapter()))) &&
											!GetAdapter().Session["KDTAHAP"].Equals("2") && !GetAdapter().Session["KDTAHAP"].Equals("4");
			}
			allowEdit						= allowEdit || AllowSuperUser;

			bool lockRekening				= WebsetControl.GetValset(page, "lockkdjbr").Equals("Y");
	
			HashTableofParameterRow result	= new HashTableofParameterRow();
			// Kdjabar is never editable at stages "3" or "4"; at other stages, "lockkdjbr" set to
			// "Y" locks it.
			if(Kdtahap == "3" || Kdtahap == "4")
			{
				result.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25)).SetEditable(false));
			}
			else
			{
				result.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Kdjabar=Kode", false, 25)).SetEditable(!lockRekening));
			}

			bool isStdharga				= WebsetControl.IsUseStdHarga(GetAdapter());
			result.Add(((ParameterRow)new ParameterRowMemo(page, this, "Uraian=Uraian", true, 0)).SetEditable(allowEdit));
            result.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Ekspresi", true, 0)).SetEditable(allowEdit));
            result.Add(((ParameterRow)new ParameterRowTextBox(page, this, "Satuan=Satuan", true, 25)).SetEditable(allowEdit));
            result.Add(((ParameterRow)new ParameterRowNumeric(page, this, "Tarif=Tarif", 50)).SetEditable(allowEdit));
			result.Add(new ParameterRow("Type=Tipe", Type, 14, 0).SetEditable(allowEdit));
			result.Add(new ParameterRow("Kddana=Sumber dana", 12, GetListSumberDana(), "Kddana=Nmdana", 0).SetEditable(allowEdit).SetAllowEmpty(true));
			// The roll-up checkbox appears only when "uptdjbr" is "Y" and the user may edit.
			if(WebsetControl.GetValset(GetAdapter(), "uptdjbr").Equals("Y"))
			{
				if (allowEdit)
				{
					result.Add(new ParameterRowCek("UpdHeader=Update RKA", this));
				}
			}
			return result;
		} 

		/// <summary>
		/// Lists funding sources for the same unit and account, at the stage read from the adapter
		/// rather than this row's Kdtahap.
		/// </summary>
		public IList GetListSumberDana()
		{
			SbdanabControl sbdanab	= new SbdanabControl();
            sbdanab.Unitkey = Unitkey;
			sbdanab.Kdtahap			= TahapControl.GetTahapan(GetAdapter());
			sbdanab.Mtgkey			= Mtgkey;
			IList result			= sbdanab.View("All");
			return result;
		}

		public bool AllowChildren()
		{
			return true;
		}

		/// <summary>
		/// New and cleared rows default to detail type "D".
		/// </summary>
		string _Type			= "D";

		/// <summary>
		/// Keys and Kdjabar are kept; setting Nmstd to "" leaves Uraian as just cleared.
		/// </summary>
		private void ClearEntry()
		{
			Uraian					= "";
			Ekspresi				= "";
			Jumbyek					= 0;
			Satuan					= "";
			Tarif					= 0;
			Subtotal				= 0;
			Nmstd					= "";
			Type					= "D";
		}

		public void LoadAddChild(HttpContext page)
		{
			ClearEntry();
			Kdnilai					= NextkeyControl.GetNextkey(this);
			if(AllowChildren())
			{
				// Appends a placeholder segment for a child code, e.g. "1.01." becomes "1.01.XX.".
				Kdjabar				= Kdjabar+"XX.";
			}
			else
			{
				throw new Exception("Tambah anak tidak diperbolehkan!");
			}
		}

		public void LoadAddNode(HttpContext page)
		{
			ClearEntry();
			Kdnilai					= NextkeyControl.GetNextkey(this);
			// Builds a sibling code by cutting the last segment. For "1.01.02.", dropping the
			// final dot gives "1.01.02", the last dot sits at index 4, and the code becomes
			// "1.01." + "XX." = "1.01.XX.". A code with no inner dot, such as "5.", becomes just
			// "XX.".
			string kdtemp = Kdjabar.Substring(0, Kdjabar.Trim().Length-1);
			int pos = kdtemp.LastIndexOf(".");
			Kdjabar					= Kdjabar.Substring(0, pos+1)+"XX.";

		}

		/// <summary>
		/// Turns the tree parent stored in session "PARENT" into an "H" header with placeholder
		/// expression and unit and a zero rate. It then saves it through the full Update("") path,
		/// which recalculates its amounts and refreshes headers.
		/// </summary>
		public void UpdateParent(HttpContext page)
		{
			RaskdetbControl parent	= (RaskdetbControl)page.Session["PARENT"];
			parent.Type				= "H";
			parent.Ekspresi			= "-";
			parent.Satuan			= "-";
			parent.Tarif			= 0;
			parent.Update("");
		}
	}

    [Serializable]
    public class RaskdetbnaControl : RaskdetbControl, IDataControlTreeView
    {
        public RaskdetbnaControl()
        {
            XMLName = "Raskdetb";
        }

        /// <summary>
        /// Keeps the base settings and only swaps the titles, dropping the "Sumber Dana" link.
        /// Because this uses new, a call through a RaskdetbControl reference gets the base version.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            vlp.TitlePage = "RKA - Non Anggaran";
            vlp.TitleList = "Rincian RKA Non Anggaran";
            vlp.TitleLinks = new string[] { "Penjabaran", "Anggaran Kas"};
            return vlp;
        }
    }

}
