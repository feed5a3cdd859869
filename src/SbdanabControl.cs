/*
 * Edits Kddana, Nmdana and Nilai rows that sit under one Unitkey, Mtgkey and Kdtahap, on top of
 * BaseDataControlUIEntry. SetFilterKey copies those three keys from a parent RaskbControl or
 * DaskbControl, and later calls rely on them: GetProperties passes Unitkey to RkasahControl.IsSah,
 * and ValidateTotal sends all three to the ValidateSbdanaRekB stored procedure. Update saves
 * through the base class and then checks the total. If the check fails, it writes back the Nilai
 * of the session's current object and throws.
 */
using System;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using CoreNET.Common.Base;
using System.Web;
using System.Collections;

namespace Talteno.Valid49.BO
{
	[Serializable()]
	public class SbdanabControl : BaseDataControlUIEntry, IDataControlUIEntry
	{
		#region Global variable
		DateTime _Tglvalid = new DateTime();
		#endregion

		#region private string _Kddana
		private string _Kddana;
		public string Kddana
		{
			set{ _Kddana=value;}
			get{ return _Kddana;}
		}
		#endregion
		
		#region private string _Nmdana
		private string _Nmdana;
		public string Nmdana
		{
			set{ _Nmdana=value;}
			get{ return _Nmdana;}
		}
		#endregion
		
		#region private string _Kdtahap
		private string _Kdtahap;
		public string Kdtahap
		{
			set{ _Kdtahap=value;}
			get{ return _Kdtahap;}
		}
		#endregion
		
		#region private string _Mtgkey
		private string _Mtgkey;
		public string Mtgkey
		{
			set{ _Mtgkey=value;}
			get{ return _Mtgkey;}
		}
		#endregion
		
		#region private decimal _Nilai
		private decimal _Nilai;
		public decimal Nilai
		{
			set{ _Nilai=value;}
			get{ return _Nilai;}
		}
		#endregion
		
        #region private string _Kdunit
        private string _Kdunit;
        public string Kdunit
        {
            set { _Kdunit = value; }
            get { return _Kdunit; }
        }
        #endregion

		#region private string _Nmunit
		private string _Nmunit;
		public string Nmunit
		{
			set{ _Nmunit=value;}
			get{ return _Nmunit;}
		}
		#endregion
		
		#region private string _Unitkey
		private string _Unitkey;
		public string Unitkey
		{
			set{ _Unitkey=value;}
			get{ return _Unitkey;}
		}
		#endregion
		
		#region private string _Kdper
		private string _Kdper;
		public string Kdper
		{
			set{ _Kdper=value;}
			get{ return _Kdper;}
		}
		#endregion
		
		#region private string _Nmper
		private string _Nmper;
		public string Nmper
		{
			set{ _Nmper=value;}
			get{ return _Nmper;}
		}
		#endregion
		
		#region private DateTime _Tglvalid
		public DateTime Tglvalid
		{
			set{ _Tglvalid=value;}
			get{ return _Tglvalid;}
		}
		#endregion
		
        #region private string _Dok
        private string _Dok;
        public string Dok
        {
            set { _Dok = value; }
            get { return _Dok; }
        }
        #endregion

		#region IDataControlUI Members

		/// <summary>
		/// The comparison is on the exact type, so a subclass of RaskbControl or DaskbControl
		/// matches neither branch. Any other parent leaves Unitkey, Mtgkey and Kdtahap as they were
		/// after the base call.
		/// </summary>
		public void SetFilterKey(BaseBO bo)
		{
			base.SetFilterKey(bo);
			if (bo.GetType() == typeof(RaskbControl))
			{
				Unitkey = ((RaskbControl)bo).Unitkey;
				Mtgkey = ((RaskbControl)bo).Mtgkey;
				Kdtahap = ((RaskbControl)bo).Kdtahap;
			}
			else if (bo.GetType() == typeof(DaskbControl))
			{
                Unitkey = ((DaskbControl)bo).Unitkey;
                Mtgkey = ((DaskbControl)bo).Mtgkey;
                Kdtahap = ((DaskbControl)bo).Kdtahap;
			}
		}

		/// <summary>
		/// new hides the base GetProperties, so a caller holding a base-class reference gets the
		/// base version. Equals is called directly on Session["KDTAHAP"], so that value must be
		/// present, and Unitkey should already be set for the approval check.
		/// </summary>
		public new IProperties GetProperties()
		{
			ViewListProperties properties = (ViewListProperties)base.GetProperties();
			properties.TitlePage = "Sumber Dana Pembiayaan";
			properties.TitleList = "Sumber Dana";
			properties.TitleFilter = "";
			properties.StatementLabelForDeleteList = "";
			properties.StatementLabelForLoadList = "PK";
			properties.StatementLabelForSaveList = "";
			properties.StatementLabelForViewList = "All";
			properties.FindFields = new string[]{"Kode","Uraian"};
			properties.ReadOnlyFields = new string[]{"Unitkey","Mtgkey","Kdtahap","Kddana","Nmdana"};
			properties.TitleLinks = new string[]{"Penjabaran","Anggaran Kas","Sumber Dana"};
			properties.WidthForm = "80%";
            properties.Footers = new int[] { 0, 2, 1 };
			// Stages "2" and "4" take fixed modes. For any other stage, both modes follow one
			// test, TahapsahControl.IsAPBDPerda or RkasahControl.IsSah for this Unitkey: true
			// gives grid 0 and page 26, false gives grid 6 and page 23. Example: KDTAHAP "1" with
			// both checks false yields 6 and 23.
			if (GetAdapter().Session["KDTAHAP"].Equals("2") || GetAdapter().Session["KDTAHAP"].Equals("4"))
			{
				properties.ModeGrid = 0;
				properties.ModePage = 26;
			}
			else
			{
				properties.ModeGrid = 
					TahapsahControl.IsAPBDPerda(GetAdapter()) || RkasahControl.IsSah(Unitkey,GetAdapter()) ? 0 : 6;
				properties.ModePage = 
					TahapsahControl.IsAPBDPerda(GetAdapter()) || RkasahControl.IsSah(Unitkey,GetAdapter()) ? 26 : 23;
			}
			properties.EntryStyle = 2;
			return properties;
		}

		/// <summary>
		/// The names after "=" are Kode and Uraian, the same names listed in FindFields.
		/// </summary>
		public override DataControlFieldCollection GetColumns()
		{
			DataControlFieldCollection fields = new DataControlFieldCollection();
			fields.Add(Fields.GetTextBoundField("Kddana=Kode",typeof(string), 15));
			fields.Add(Fields.GetTextBoundField("Nmdana=Uraian",typeof(string)));
			fields.Add(Fields.GetTextBoundField("Nilai",typeof(decimal), 15));
			return fields;
		}

		public HashTableofParameterRow GetFilters(HttpContext page)
		{
			HashTableofParameterRow hashParameter = new HashTableofParameterRow();
			hashParameter.Add(ParameterRowValid49.GetRowLookupUnitkey(page,this,false),1);
			return	hashParameter;
		}

		/// <summary>
		/// Returns null when the check passes and an exception object, not thrown, when it fails; n
		/// = -1 skips the check. A fresh SbdanabControl carries only the three keys into
		/// ValidateSbdanaRekB, whose first row must hold three boxed decimals or the casts fail.
		/// </summary>
		public Exception ValidateTotal(HttpContext page, int n)
		{
			if (n == -1) return null;
			Exception result = null;
			SbdanabControl obj = new SbdanabControl();
			obj.Unitkey = Unitkey;
			obj.Kdtahap = Kdtahap;
			obj.Mtgkey = Mtgkey;
			IList list = obj.ExecSP("ValidateSbdanaRekB");
			object[] values = (object[])list[0];
			decimal raskbkode = (decimal)values[0];
			decimal sbdanabkode = (decimal)values[1];
			decimal last = (decimal)values[2];

            // validasi terhadap obyek rekening : apabila nilai sumber dana lebih besar dari nilai obyek rekening maka ditolak
            if (last < 0)
            {
                // Only the sign of the third value decides. The first two only feed the message,
                // formatted with thousands separators and two decimals, so 1500000 prints as
                // 1,500,000.00.
                result = new Exception("Nilai Sumber Dana (" + sbdanabkode.ToString("#,##0.00") + ") melebihi Rekening SKPD (" + raskbkode.ToString("#,##0.00") + ") !");
            }
			return result;
        }

		/// <summary>
		/// AllowSuperUser returns right after the first save. Otherwise the check runs only when
		/// that save returns more than zero, and only after the row is written. A rejected value is
		/// therefore saved first, then replaced by the Nilai of the session's current object and
		/// saved again before the exception leaves; the second save's result is discarded.
		/// </summary>
		public new int Update(string label)
		{
			int result = base.Update(label);
			if (AllowSuperUser)
				return result;
			if (result > 0)
			{
				Exception validate = ValidateTotal(GetAdapter(), 1);
				if (validate != null)
				{
					// The session's current object must be a SbdanabControl, or this cast fails
					// before the write-back save.
					SbdanabControl objCurr = (SbdanabControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
					Nilai = objCurr.Nilai;
					result = base.Update(label);
					throw validate;
				}
			}
			return result;
		}

        /// <summary>
        /// The form fields come in this order: a Kddana=Nmdana picker filled from the JdanaControl
        /// list, then the Mtgkey and Nilai text boxes.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
			HashTableofParameterRow hashParameter = new HashTableofParameterRow();
            hashParameter.Add(new ParameterRow("Kddana=Nmdana", 12, GetList(new JdanaControl()), "Kddana=Nmdana", 0), 1);
            hashParameter.Add(new ParameterRowTextBox(page, this, "Mtgkey", true, 0), 2);
            hashParameter.Add(new ParameterRowTextBox(page, this, "Nilai", true, 0), 3);
            return hashParameter;
        }
        #endregion
    }
}
