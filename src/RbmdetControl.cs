/*
 * Holds one detail line of a journal document keyed by Unitkey and Nobm. GetDetil picks a
 * kind-specific subclass from the Jenis code, copies the key fields into it, and that instance
 * runs its own statements for load, insert, update and delete. Load then copies the loaded values
 * back onto this object by reflection. Jenis comes from the form's dropdown, from the account code
 * in LoadData, or is set to "7" by SetPrimaryKey. GetEntries uses Kdbm to decide which Jenis
 * choices and lookups the entry form offers, and Update and Delete rerun the balance check
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
	[global::System.Serializable]
	public class RbmdetControl : BaseDataControlUIEntry
	{
		/// <summary>
		/// Jenis holds the detail-kind code as a string; its default "0" selects RbmdetnControl in
		/// GetDetil.
		/// </summary>
		private string _Jenis=  "0";
		private DateTime _Tglbm=  DateTime.Today;
		private DateTime _Validbm=  DateTime.Today;
		private string _Idxttd;
		private string _Kdbm;
		private string _Nobm;
		private string _Referensi;
		private string _Unitkey;
		private string _Kdpers;
		private string _Nmpers;
		private string _Kdkhusus;
		private string _Oldmtgkey;
		private string _Mtgkey;
		private string _Kdper;
		private string _Nmper;
		private string _Mtglevel;
		private string _Type;
		/// <summary>
		/// Nilai is the only stored amount; Debet and Kredit are views of it selected by Kdpers.
		/// </summary>
		private decimal _Nilai=  0;
		private string _Kdkegunit;
		private string _Nmkegunit;
		private string _Nukeg;
		private string _Kdtahap;
		private string _Kdjur;
		private bool _Pemdaid=  false;

		public string Idxttd
		{
			set { _Idxttd = value; }
			get { return _Idxttd; }
		}

		public string Kdbm
		{
			set { _Kdbm = value; }
			get { return _Kdbm; }
		}

		public string Nobm
		{
			set { _Nobm = value; }
			get { return _Nobm; }
		}

		public string Jenis
		{
			set { _Jenis = value; }
			get { return _Jenis; }
		}

		public string Referensi
		{
			set { _Referensi = value; }
			get { return _Referensi; }
		}

		public DateTime Tglbm
		{
			set { _Tglbm = value; }
			get { return _Tglbm; }
		}

		public string Unitkey
		{
			set { _Unitkey = value; }
			get { return _Unitkey; }
		}

		public DateTime Validbm
		{
			set { _Validbm = value; }
			get { return _Validbm; }
		}

		public string Kdpers
		{
			set { _Kdpers = value; }
			get { return _Kdpers; }
		}

		public string Nmpers
		{
			set { _Nmpers = value; }
			get { return _Nmpers; }
		}

		public string Kdkhusus
		{
			set { _Kdkhusus = value; }
			get { return _Kdkhusus; }
		}

		public string Oldmtgkey
		{
			set { _Oldmtgkey = value; }
			get { return _Oldmtgkey; }
		}

		public string Mtgkey
		{
			set { _Mtgkey = value; }
			get { return _Mtgkey; }
		}

		public string Kdper
		{
			set { _Kdper = value; }
			get { return _Kdper; }
		}

		public string Nmper
		{
			set { _Nmper = value; }
			get { return _Nmper; }
		}

		public string Mtglevel
		{
			set { _Mtglevel = value; }
			get { return _Mtglevel; }
		}

		public string Type
		{
			set { _Type = value; }
			get { return _Type; }
		}

		public decimal Nilai
		{
			set { _Nilai = value; }
			get { return _Nilai; }
		}

		public string Kdkegunit
		{
			set { _Kdkegunit = value; }
			get { return _Kdkegunit; }
		}

		public string Nmkegunit
		{
			set { _Nmkegunit = value; }
			get { return _Nmkegunit; }
		}

		public string Nukeg
		{
			set { _Nukeg = value; }
			get { return _Nukeg; }
		}

		public string Kdtahap
		{
			set { _Kdtahap = value; }
			get { return _Kdtahap; }
		}

		/// <summary>
		/// Reports Nilai only when Kdpers is "D", otherwise 0, and the setter writes Nilai only on
		/// that side. With Kdpers "K" and Nilai 500, Debet reads 0, Kredit reads 500, and assigning
		/// Debet = 300 is ignored.
		/// </summary>
		public decimal Debet
		{
			set
			{
				if (Kdpers == "D")
					_Nilai = value;
			}
			get
			{
				if (Kdpers == "D")
					return _Nilai;
				else
					return 0;
			}
		}

		/// <summary>
		/// Mirror of Debet for Kdpers "K"; any other Kdpers, null included, makes both Debet and
		/// Kredit read 0.
		/// </summary>
		public decimal Kredit
		{
			set
			{
				if (Kdpers == "K")
					_Nilai = value;
			}
			get
			{
				if (Kdpers == "K")
					return _Nilai;
				else
					return 0;
			}
		}

		public string Kdjur
		{
			set { _Kdjur = value; }
			get { return _Kdjur; }
		}

		public bool Pemdaid
		{
			set { _Pemdaid = value; }
			get { return _Pemdaid; }
		}

		/// <summary>
		/// Lists rows through the "All" statement on a fresh instance whose Unitkey and Nobm are
		/// empty strings rather than null.
		/// </summary>
		public static IList ViewAll()
		{
			RbmdetControl dc= new RbmdetControl();
			dc.Unitkey = "";
			dc.Nobm = "";
			IList list= dc.View("All");
			return list;
		}

		public new IList View(string label)
		{
			IList list= base.View(label);
			return list;
		}

		/// <summary>
		/// Passes the "All" list for the current filter and the numeric page id to
		/// Utility49.CekBalance, and returns its Exception value rather than throwing it.
		/// long.Parse throws if the request has no numeric "id".
		/// </summary>
		public Exception ValidateTotal(HttpContext page)
		{
			IList list= base.View("All");
			return Utility49.CekBalance(page, long.Parse(page.Request["id"]), list);
		}

		/// <summary>
		/// True only when the request id is exactly "50504"; GetProperties uses it for the titles
		/// and the grid and page modes.
		/// </summary>
		public bool IsJurnalEliminasi()
		{
			return (GetAdapter().Request["id"] == "50504");
		}

		/// <summary>
		/// Maps Jenis to a subclass: 0 and 7 to RbmdetnControl, 1 and 8 to RbmdetdControl, 2 and 9
		/// to RbmdetrControl, 3 and 4 to RbmdetrtlControl, and 5 to RbmdetbControl.
		/// </summary>
		private RbmdetControl GetDetil(int id)
		{
		    RbmdetControl dc= null;
			switch (id)
			{
				case 0:
					dc = new RbmdetnControl();
					break;
				case 1:
					dc = new RbmdetdControl();
					break;
				case 2:
					dc = new RbmdetrControl();
					break;
				case 3:
				case 4:
					dc = new RbmdetrtlControl();
					break;
				case 5:
					dc = new RbmdetbControl();
					break;
                case 7:
                    dc = new RbmdetnControl();
                    break;
                case 8:
                    dc = new RbmdetdControl();
                    break;
                case 9:
                    dc = new RbmdetrControl();
                    break;
			}
			// Only the six values below reach the kind instance. Any other Jenis, such as 6,
			// leaves dc null, and this first assignment throws NullReferenceException.
			dc.Unitkey = Unitkey;
			dc.Nobm = Nobm;
			dc.Mtgkey = Mtgkey;
			dc.Kdpers = Kdpers;
			dc.Nilai = Nilai;
			dc.Kdkegunit = Kdkegunit;
			return dc;
		}

		public new BaseBO Load(string label)
		{
		    // int.Parse throws on a non-numeric Jenis before any statement runs.
		    RbmdetControl dcDetil= GetDetil(int.Parse(Jenis));
			// The kind's own map: its own Load hands on to this dispatcher again.
			dcDetil.Load(dcDetil.XMLName, label);
			// Jenis is skipped so the chosen kind survives the copy. Debet and Kredit are skipped
			// because they are computed from Nilai and Kdpers, which are copied themselves.
			string[] skip= new string[] { "Jenis", "Debet", "Kredit" };
			string[] fields= dcDetil.GetFields();
		    for (int i= 0; i < fields.Length; i++)
			{
				if (Array.IndexOf(skip,fields[i]) == -1)
				{
					object value= dcDetil.GetType().GetProperty(fields[i]).GetValue(dcDetil, null);
					// A property this type lacks or cannot set is ignored by the empty catch, so
					// the copy goes on field by field.
					try
					{
						GetType().GetProperty(fields[i]).SetValue(this, value, null);
					}
					catch (Exception)
					{
					}
				}
			}
			// The kind instance is returned, while the copied values now sit on this object.
			return dcDetil;
		}

		public new void Insert(string label)
		{
		    // The kind instance carries only the six fields GetDetil copied into it.
		    RbmdetControl dcDetil= GetDetil(int.Parse(Jenis));
			dcDetil.Insert(dcDetil.XMLName, label);
		}

		public new int Update(string label)
		{
		    // The session object is taken as the row before the edit. Its Mtgkey becomes
		    // Oldmtgkey, so the kind's update gets both the old and the new account key. The cast
		    // throws if the session holds another type.
		    RbmdetControl dcOld= (RbmdetControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
		    RbmdetControl dcDetil= GetDetil(int.Parse(Jenis));
			dcDetil.Oldmtgkey = dcOld.Mtgkey;
		    int n= dcDetil.Update(dcDetil.XMLName, label);
			// The balance check runs after the write, over the list as it now stands.
			ValidateTotal(GetAdapter());
			return n;
		}

		public new int Delete(string label)
		{
		    RbmdetControl dcDetil= GetDetil(int.Parse(Jenis));
		    int n= dcDetil.Delete(dcDetil.XMLName, label);
			ValidateTotal(GetAdapter());
			return n;
		}

		public void LoadData()
		{
		    string kode= Kdper.Substring(0, 1);
			kode = ((kode != "5") ? kode : Kdper.Substring(0, 3));
            Jenis = ((kode == "1") ? 0.ToString() : ((kode == "4") ? 1.ToString() : ((kode == "5.1") ? 3.ToString() : ((kode == "5.2") ? 2.ToString() : ((kode == "6") ? 5.ToString() : ((kode == "8") ? 8.ToString() : 9.ToString()))))));
		}

		public override IProperties GetProperties()
		{
			ViewListProperties entry = (ViewListProperties)base.GetProperties();
			entry.TitlePage = (IsJurnalEliminasi() ? "Rincian Jurnal Eliminasi" : "Rincian Bukti Memorial");
			entry.TitleList = (IsJurnalEliminasi() ? "Rincian Jurnal Eliminasi" : "Rincian Bukti Memorial");
			entry.TitleFilter = "Unit Organisasi";
			entry.StatementLabelForDeleteList = "";
			entry.StatementLabelForLoadList = "PK";
			entry.StatementLabelForSaveList = "";
			entry.StatementLabelForViewList = "All";
			// Jenis and Kdkegunit are part of the key, so one Nobm can hold lines of several kinds
			// and activities.
			entry.PrimaryKeys = new string[] { "Unitkey", "Nobm", "Jenis", "Kdkegunit" };
			entry.ReadOnlyFields = new string[] { "Unitkey", "Nobm", "Kdtahap", "Kdbm" };
			entry.WidthForm = "80%";
			// Request id 50301 and the elimination journal share grid mode 6 and page mode 0x17,
			// and every other page gets 0 and 0x1a. long.Parse throws without a numeric id.
			entry.ModeGrid = ((long.Parse(base.GetAdapter().Request["id"]) == 50301L) || IsJurnalEliminasi()) ? (byte)6 : (byte)0;
			entry.ModePage = ((long.Parse(base.GetAdapter().Request["id"]) == 50301L) || IsJurnalEliminasi()) ? (byte)0x17 : (byte)0x1a;
			entry.Footers = new int[] { 0, 2, 1, 1 };
			return entry;
		}

		public override DataControlFieldCollection GetColumns()
		{
		    DataControlFieldCollection columnsEntry= new DataControlFieldCollection();
			columnsEntry.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
			columnsEntry.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
			// Debet and Kredit bind to the computed properties, so each row shows its amount in
			// one column and 0 in the other.
			columnsEntry.Add(Fields.GetTextBoundField("Debet", typeof(decimal), 15));
			columnsEntry.Add(Fields.GetTextBoundField("Kredit", typeof(decimal), 15));
			return columnsEntry;
		}

		/// <summary>
		/// The parent must be a BktmemControl with non-null Unitkey, Nobm and Kdbm, or the cast or
		/// Trim throws. Nilai is reset so a new line starts at zero, and Kdbm later drives
		/// GetEntries.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			Unitkey = ((BktmemControl)bo).Unitkey.Trim();
			Nobm = ((BktmemControl)bo).Nobm.Trim();
			Kdbm = ((BktmemControl)bo).Kdbm.Trim();
			Nilai = 0;
		}

		public void SetFormKey(HttpContext page, object sender)
		{
			// sender must be a DropDownList; its displayed text, not an index, becomes Jenis.
			Jenis = ((DropDownList)sender).Text;
		}

		public void SetPageKey(HttpContext page)
		{
			Kdtahap = TahapControl.GetTahapan(page);
			Kdjur = page.Request["Kode"];
			// The "pemdaid" session value is unboxed directly, so a missing or non-bool entry
			// throws.
			Pemdaid = (bool)page.Session["pemdaid"];
		}

		/// <summary>
		/// Acts only on lookups whose type name contains "Kegunit". When the "userkeg" setting is
		/// "Y" and the user's Groupid is not "1", the lookup gets the user's id and Unituserid,
		/// otherwise both are blank. Any failure, a missing property included, is swallowed, so the
		/// later assignments may be skipped.
		/// </summary>
		public void SetParamKey(IDataControl dc)
		{
			try
			{
				if (dc.GetType().Name.Contains("Kegunit"))
				{
					WebuserControl webuserEntry= (WebuserControl)GetAdapter().Session["DataUser"];
					UserkegControl userkegEntry= new UserkegControl();
					userkegEntry.Userid = ((BaseDataControlUI)webuserEntry).Userid.Trim();
					((BaseDataControl)userkegEntry).Load("PK");
					string userid= ((BaseDataControlUI)webuserEntry).Userid.Trim();
					// A user without a Unituserid passes an empty string instead of null.
					string unituserid= userkegEntry.Unituserid ?? "";
					if (WebsetControl.GetValset(GetAdapter(), "userkeg").Equals("Y") && (webuserEntry.Groupid.Trim() != "1"))
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, userid, null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, unituserid, null);
					}
					else
					{
						dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
						dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
					}
					dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
					dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
				}
			}
			catch (Exception)
			{
			}
		}

		public void SetPrimaryKey()
		{
            // Jenis "7" selects RbmdetnControl in GetDetil, the same kind as "0".
            Jenis = 7.ToString();
		}

		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow arits= new HashTableofParameterRow();
			IList list= new ArrayList();
			// Kdbm "03" or "031" offers seven kinds; values 3 and 4 both resolve to
			// RbmdetrtlControl in GetDetil.
			if ((Kdbm == "03") || (Kdbm == "031"))
			{
                list.Add(new BaseParameter("Estimasi Perubahan SAL", 7.ToString()));
				list.Add(new BaseParameter("Perubahan SAL", 7.ToString()));
				list.Add(new BaseParameter("Pendapatan", 1.ToString()));
				list.Add(new BaseParameter("Belanja Tidak Langsung Non Gaji", 3.ToString()));
				list.Add(new BaseParameter("Belanja Tidak Langsung Gaji", 4.ToString()));
				list.Add(new BaseParameter("Belanja Langsung", 2.ToString()));
				list.Add(new BaseParameter("Pembiayaan", 5.ToString()));
				// The dropdown starts at the current Jenis and is editable only when Mode is 1.
				arits.Add(new ParameterRow("Jenis=Jenis Rekening", 12, list, "Value=Field", 0).SetAllowRefresh(true).SetEditable(Mode == 1).SetValue(Jenis));
				// Only Jenis 2 replaces the account lookup with an activity tree plus a spending
				// lookup.
				if (Jenis == 2.ToString())
				{
					arits.Add(ParameterRowValid49.GetRowLookupKegunitTreeBaru(page, this, false).SetAllowRefresh(true));
					arits.Add(ParameterRowValid49.GetRowLookupBelanja(page, this, false));
				}
				else
					arits.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
			}
			else if ((Kdbm == "11") || (Kdbm == "111"))
			{
				// Kdbm "11" or "111" shows a blank first choice whose value is 7.
				list.Add(new BaseParameter("", 7.ToString()));
				list.Add(new BaseParameter("Neraca", 0.ToString()));
				list.Add(new BaseParameter("Pendapatan LO", 8.ToString()));
				list.Add(new BaseParameter("Beban LO", 9.ToString()));
				arits.Add(new ParameterRow("Jenis=Jenis Rekening", 12, list, "Value=Field", 0).SetAllowRefresh(true).SetEditable(Mode == 1).SetValue(Jenis));
				arits.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
			}
			else if (Kdbm == "12")
			{
                list.Add(new BaseParameter("Neraca", 0.ToString()));
                list.Add(new BaseParameter("Pendapatan", 1.ToString()));
				arits.Add(new ParameterRow("Jenis=Jenis Rekening", 12, list, "Value=Field", 0).SetAllowRefresh(true).SetEditable(Mode == 1).SetValue(Jenis));
				arits.Add(ParameterRowValid49.GetRowLookupMatang(page, this, false));
			}
			// These two rows appear for every Kdbm, and a Kdbm matched by none of the branches
			// gets only these. Kdpers picks whether Nilai shows as Debet or Kredit.
			arits.Add(new ParameterRow("Kdpers=Posisi", 14, BaseDataControl.GetList(new PersaccControl()), "Kdpers=Nmpers", 95));
			arits.Add(new ParameterRowNumeric(page, this, "Nilai", 50));
			return arits;
		}
	}
}
