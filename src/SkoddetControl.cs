/*
 * Holds one Mtgkey and Nilai row under a parent SkoControl. SetFilterKey copies in the parent's
 * Unitkey, Idxsko and Tglsko, plus a Tglvalid read by reflection, and SetPageKey takes Kdtahap
 * from the session and sets Idxkode to 1. Insert strips a "-D" suffix from the chosen key and
 * refuses any other suffix. Update saves first, then ValidateValue compares the running total
 * against the DaskdControl total for the same Unitkey, Mtgkey and request "kode". If that check
 * fails, Update saves the session object's Nilai back and throws.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class SkoddetControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		#region Global variable
		/// <summary>
		/// Both dates start at the day the object is built. _Tglvalid starts at DateTime.MinValue
		/// until SetFilterKey replaces it.
		/// </summary>
		private DateTime _Tglskdpa = DateTime.Today;
		private DateTime _Tglsko = DateTime.Today;
		private DateTime _Tglvalid = new DateTime();
		#endregion
		
		#region private string _ Idxdask
		private string _Idxdask;
		public string Idxdask
		{
			set{ _Idxdask=value;}
			get{ return _Idxdask;}
		}
		#endregion
		
		#region private int _ Idxkode
		private int _Idxkode;
		public int Idxkode
		{
			set{ _Idxkode=value;}
			get{ return _Idxkode;}
		}
		#endregion
		
		#region private string _ Idxsko
		private string _Idxsko;
		public string Idxsko
		{
			set{ _Idxsko=value;}
			get{ return _Idxsko;}
		}
		#endregion
		
		#region private string _ Idxttd
		private string _Idxttd;
		public string Idxttd
		{
			set{ _Idxttd=value;}
			get{ return _Idxttd;}
		}
		#endregion
		
		#region private int _ Kd_bulan1
		private int _Kd_bulan1;
		public int Kd_bulan1
		{
			set{ _Kd_bulan1=value;}
			get{ return _Kd_bulan1;}
		}
		#endregion
		
		#region private int _ Kd_bulan2
		private int _Kd_bulan2;
		public int Kd_bulan2
		{
			set{ _Kd_bulan2=value;}
			get{ return _Kd_bulan2;}
		}
		#endregion
		
		#region private string _ Kddsr
		private string _Kddsr;
		public string Kddsr
		{
			set{ _Kddsr=value;}
			get{ return _Kddsr;}
		}
		#endregion
		
		#region private string _ Keybend
		private string _Keybend;
		public string Keybend
		{
			set{ _Keybend=value;}
			get{ return _Keybend;}
		}
		#endregion
		
		#region private string _ Noskdpa
		private string _Noskdpa;
		public string Noskdpa
		{
			set{ _Noskdpa=value;}
			get{ return _Noskdpa;}
		}
		#endregion
		
		#region private string _ Nosko
		private string _Nosko;
		public string Nosko
		{
			set{ _Nosko=value;}
			get{ return _Nosko;}
		}
		#endregion
		
		#region private DateTime _ Tglskdpa
		public DateTime Tglskdpa
		{
			set{ _Tglskdpa=value;}
			get{ return _Tglskdpa;}
		}
		#endregion
		
		#region private DateTime _ Tglsko
		public DateTime Tglsko
		{
			set{ _Tglsko=value;}
			get{ return _Tglsko;}
		}
		#endregion
		
		#region private DateTime _ Tglvalid
		public DateTime Tglvalid
		{
			set{ _Tglvalid=value;}
			get{ return _Tglvalid;}
		}
		#endregion
		
		#region private string _ Unitkey
		private string _Unitkey;
		public string Unitkey
		{
			set{ _Unitkey=value;}
			get{ return _Unitkey;}
		}
		#endregion
		
		#region private string _ Kdunit
		private string _Kdunit;
		public string Kdunit
		{
			set{ _Kdunit=value;}
			get{ return _Kdunit;}
		}
		#endregion
		
		#region private string _ Nmunit
		private string _Nmunit;
		public string Nmunit
		{
			set{ _Nmunit=value;}
			get{ return _Nmunit;}
		}
		#endregion
		
		#region private string _ Kdper
		private string _Kdper;
		public string Kdper
		{
			set{ _Kdper=value;}
			get{ return _Kdper;}
		}
		#endregion
		
		#region private string _ Mtgkey
		private string _Mtgkey;
		public string Mtgkey
		{
			set{ _Mtgkey=value;}
			get{ return _Mtgkey;}
		}
		#endregion
		
		#region private string _ Mtglevel
		private string _Mtglevel;
		public string Mtglevel
		{
			set{ _Mtglevel=value;}
			get{ return _Mtglevel;}
		}
		#endregion
		
		#region private string _ Nmper
		private string _Nmper;
		public string Nmper
		{
			set{ _Nmper=value;}
			get{ return _Nmper;}
		}
		#endregion
		
		#region private decimal _ Nilaidpa
		private decimal _Nilaidpa;
		public decimal Nilaidpa
		{
			set{ _Nilaidpa=value;}
			get{ return _Nilaidpa;}
		}
		#endregion
		
		#region private decimal _ Nilaispdlalu
		private decimal _Nilaispdlalu;
		public decimal Nilaispdlalu
		{
			set{ _Nilaispdlalu=value;}
			get{ return _Nilaispdlalu;}
		}
		#endregion
		
		#region private decimal _ Nilai
		private decimal _Nilai;
		public decimal Nilai
		{
			set{ _Nilai=value;}
			get{ return _Nilai;}
		}
		#endregion

		#region decimal Nilaispdtot
		/// <summary>
		/// Computed as Nilaispdlalu plus Nilai, for example 2,000 + 500 = 2,500. Assignments are
		/// dropped, so the value always follows the two fields.
		/// </summary>
		public decimal Nilaispdtot
		{
			set{ }
			get{ return Nilaispdlalu + Nilai;}
		}
		#endregion
		
		#region private string _ Kdtahap
		private string _Kdtahap;
		public string Kdtahap
		{
			set{ _Kdtahap=value;}
			get{ return _Kdtahap;}
		}
		#endregion
		
		#region private string _ Type
		private string _Type;
		public string Type
		{
			set{ _Type=value;}
			get{ return _Type;}
		}
		#endregion
		
		#region IDataControlUIEntry Members

		public IList View(string label)
		{
			IList result = base.View(label);
			return result;
		}

		/// <summary>
		/// Splits Parameter.Key on "-" and drops empty parts. "123-D" stores Mtgkey "123" and
		/// inserts, "123-X" throws, and a key with no dash is stored whole; parts after the second
		/// are ignored. An empty or all-dash key leaves no parts, so reading the first part throws.
		/// </summary>
		public void Insert(string label)
		{
			string[] mtgkey = base.Parameter.Key.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			if (mtgkey.Length > 1)
            {
				// The second part is trimmed, so "123- D" also passes; the match is
				// case-sensitive, so "d" is refused.
				if (mtgkey[1].Trim().Equals("D"))
				{
					Mtgkey = mtgkey[0];
					base.Insert(label);
				}
				else
				{
					throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
				}
			}
			else
			{
				Mtgkey = mtgkey[0];
				base.Insert(label);
			}
		}

		#endregion

		/// <summary>
		/// Never throws: any error inside is caught and returned, such as a missing or non-numeric
		/// "kode" request value or a missing session object. Update treats such an error the same
		/// as an over-limit total.
		/// </summary>
		public Exception ValidateValue(HttpContext page)
        {
			Exception result = null;
			try
            {
                //Nilai SPD - Nilainya tidak boleh melebihi DPA Pendapatan
                string unitKey = Unitkey;
                DaskdControl objDpa = new DaskdControl();
                objDpa.Unitkey = unitKey;
                objDpa.Kdtahap = (string)page.Session["KDTAHAP"];
                objDpa.Idxkode = int.Parse(page.Request["kode"]);
                objDpa.Mtgkey = Mtgkey;
                decimal totDpa = UtilityBO.GetTotal("Total", objDpa, "Nilai");
				//Validate Total DPA with SPD before
				SkoddetControl objSpd = new SkoddetControl();
				objSpd.Unitkey = unitKey;
				objSpd.Idxsko = Idxsko;
				objSpd.Tglsko = Tglsko;
				objSpd.Mtgkey = Mtgkey;
				decimal totSpd = UtilityBO.GetTotal("Last", objSpd, "Nilai");
				// Equality passes. Example: with totDpa 1,000 and totSpd 700, Nilai 400 is
				// rejected (1,100 > 1,000) but Nilai 300 is accepted.
				if (totSpd + Nilai > totDpa)
					result = new Exception("Total Nilai SPD melebihi Nilai DPA!");
			}
			catch (Exception ex)
            {
				result = ex;
            }
			return result;
        }

        /// <summary>
        /// Saves first and validates afterward, so a rejected value reaches storage before the
        /// Nilai of the session's current object overwrites it in a second save. There is no check
        /// on the first save's result, and every failed validation takes this write-back path.
        /// </summary>
        public int Update(string label)
        {
			bool isSuperUser = false;
			int result = base.Update(label);
			Exception validate = ValidateValue(GetAdapter());
			if (validate != null && !isSuperUser)
			{
				// The session's current object must be a SkoddetControl, or this cast fails before
				// the write-back save.
				SkoddetControl objCurr = (SkoddetControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                Nilai = objCurr.Nilai;
				result = base.Update(label);
				throw new Exception("Update gagal! Nilai total SPD melebihi nilai DPA!");
			}
			return result;
        }

        /// <summary>
        /// Only ModeGrid depends on request "id": "3050101" gives 6, and any other value, including
        /// a missing id, gives 0. ModePage is 26 either way.
        /// </summary>
        public IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "SPD - Pendapatan";
			properties.TitleList = "Rincian SPD Pendapatan";
			properties.TitleFilter = "Rincian SPD Pendapatan";
			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";
			properties.FindFields = new string[]{"Kode","Uraian"};
			properties.ReadOnlyFields = new string[]{"Idxsko","Unitkey","Mtgkey","Kdper","Nmper","Nilaidpa","Nilaispdlalu","Nilaispdtot","Idxkode"};
            properties.WidthForm = "80%";
            switch (GetAdapter().Request["id"])
            {
                case "3050101":
                    properties.ModeGrid = 6;
                    properties.ModePage = 26;
                    break;
                default:
                    properties.ModeGrid = 0;
                    properties.ModePage = 26;
                    break;
            }
            properties.Footers = new int[] { 0, 2, 1, 1, 1, 1 };
			properties.EntryStyle = 4;
			properties.ValidatedCol = 4;
			return properties;
		}

        /// <summary>
        /// The names after "=" are Kode, Uraian and Jumlah; the first two match FindFields.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection fields = new DataControlFieldCollection();
			fields.Add(Fields.GetTextBoundField("Kdper=Kode",typeof(string),10));
			fields.Add(Fields.GetTextBoundField("Nmper=Uraian",typeof(string)));
			fields.Add(Fields.GetTextBoundField("Nilai=Jumlah",typeof(decimal),10));
			return fields;
		}

		/// <summary>
		/// Returns an empty table, so no filter rows are offered.
		/// </summary>
		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow hashParameter = new HashTableofParameterRow();
			return	hashParameter;
		}

		/// <summary>
		/// Tglvalid is read by reflection, so a parent without a public Tglvalid property fails
		/// with a null reference, and one whose value is not a DateTime fails the cast. The later
		/// casts also require the parent to be a SkoControl.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Unitkey = ((SkoControl)bo).Unitkey;
            Idxsko = ((SkoControl)bo).Idxsko;
            Tglsko = ((SkoControl)bo).Tglsko;
        }

		/// <summary>
		/// Kdtahap is null when the session has no "KDTAHAP". Idxkode is always 1 here.
		/// </summary>
		public void SetPageKey(HttpContext page)
		{
			Kdtahap = (string)page.Session["KDTAHAP"];
			Idxkode = 1;
		}

		/// <summary>
		/// All four entries are text boxes, at positions 1 to 4: Idxsko, Mtgkey, Nilai and Unitkey.
		/// </summary>
		public override HashTableofParameterRow GetEntries(HttpContext page)
		{
			HashTableofParameterRow hashParameter = new HashTableofParameterRow();
			hashParameter.Add(new ParameterRowTextBox(page,this,"Idxsko",true,0),1);
			hashParameter.Add(new ParameterRowTextBox(page,this,"Mtgkey",true,0),2);
			hashParameter.Add(new ParameterRowTextBox(page,this,"Nilai",true,0),3);
			hashParameter.Add(new ParameterRowTextBox(page,this,"Unitkey",true,0),4);
			return hashParameter;
		}
	}
}
