/*
 * Handles BPK detail lines on the Pendapatan page, listed by code, name and amount. SetFilterKey
 * copies Unitkey, Nobpk, Kdstatus and Tglvalid from the parent BpkControl. GetProperties then uses
 * BpkControl.ModeDraft and Tglvalid to choose between an editable entry grid and a read-only list.
 * SetPageKey adds the stage, an index code from the request and a fixed Nojetra.
 */
using System;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;



namespace Talteno.Valid49.BO
{
	/// <summary>
	/// Page Pendapatan
	/// </summary>
	[Serializable]
	public class BpkdetdControl : BaseDataControlUI
	{
		

		private string _Kdpers;
		private string _Kdtahap;
		private int _Idxkode;		
		private string _Nmper;
		private string _Kdper;		
		private string _Nmjetra;
		private string _Uraibpk;
		private string _Penerima;		
		private DateTime _Tglbpk=DateTime.Today;
		private string _Mtgkey;
		private decimal _Nilai;
		private string _Nobpk;
		private string _Nojetra;
		private string _Unitkey;
		private string _Type;
		private string _Kdstatus;
		private DateTime _Tglvalid;

		public string Kdpers { get => _Kdpers; set => _Kdpers = value; }
		public string Kdtahap { get => _Kdtahap; set => _Kdtahap = value; }
		public int Idxkode { get => _Idxkode; set => _Idxkode = value; }
		public string Nmper { get => _Nmper; set => _Nmper = value; }
		public string Kdper { get => _Kdper; set => _Kdper = value; }
		public string Nmjetra { get => _Nmjetra; set => _Nmjetra = value; }
		public string Uraibpk { get => _Uraibpk; set => _Uraibpk = value; }
		public string Penerima { get => _Penerima; set => _Penerima = value; }
		public DateTime Tglbpk { get => _Tglbpk; set => _Tglbpk = value; }
		public string Mtgkey { get => _Mtgkey; set => _Mtgkey = value; }
		public decimal Nilai { get => _Nilai; set => _Nilai = value; }
		public string Nobpk { get => _Nobpk; set => _Nobpk = value; }
		public string Nojetra { get => _Nojetra; set => _Nojetra = value; }
		public string Unitkey { get => _Unitkey; set => _Unitkey = value; }
		public string Type { get => _Type; set => _Type = value; }
		public string Kdstatus { get => _Kdstatus; set => _Kdstatus = value; }
		public DateTime Tglvalid { get => _Tglvalid; set => _Tglvalid = value; }

		/// <summary>
		/// Editing is allowed only when ModeDraft is true and Tglvalid still holds
		/// default(DateTime); a set Tglvalid or a non-draft parent both give the read-only list.
		/// Within this class only SetFilterKey sets Tglvalid, so the mode reflects the parent only
		/// after that call.
		/// </summary>
		public new IProperties GetProperties()
		{
			ViewListProperties _p=(ViewListProperties)base.GetProperties();
			_p.TitlePage="BPK - BPK Pendapatan";
			_p.TitleList="BPK - BPK Pendapatan";
			_p.TitleFilter="BPK - BPK Pendapatan";
			_p.StatementLabelForDeleteList="";
			_p.StatementLabelForLoadList="PK";
			_p.StatementLabelForSaveList="";
			_p.StatementLabelForViewList="All";
			_p.FindFields=new String[]{"Kode","Uraian"};
			_p.ReadOnlyFields=new String[]{"Unitkey","Nobpk","Kdper","Nmper","Nojetra"};			
			_p.WidthForm = "80%";
			
				
			if (BpkControl.ModeDraft(this) )
			{ 
				BpkControl _bpk=new BpkControl();
				if (this.Tglvalid!=default(DateTime))
				{
					_p.ModePage=ConstantUI.PAGE_LIST;
					_p.ModeGrid=ConstantUI.GRID_VIEW;
				}
				else
				{
					_p.ModePage=ConstantUI.PAGE_ENTRY;
					_p.ModeGrid=ConstantUI.GRID_UPDATE;
				}
			}
			else
			{
				_p.ModePage=ConstantUI.PAGE_LIST;
				_p.ModeGrid=ConstantUI.GRID_VIEW;
			}
			_p.Footers=new int[]{0,2,1};
			_p.EntryStyle=4;

			
			return _p;
		}

		public override DataControlFieldCollection GetColumns()
		{ 
			DataControlFieldCollection f;
			f= new DataControlFieldCollection ();			
			f.Add(Fields.GetTextBoundField("Kdper=Kode",typeof(string),15));
			f.Add(Fields.GetTextBoundField("Nmper=Uraian",typeof(string)));						
			f.Add(Fields.GetTextBoundField("Nilai=Jumlah",typeof(decimal),15));
			return f;
		}

		/// <summary>
		/// No filters are offered, so the list depends on the keys copied from the parent.
		/// </summary>
		public HashTableofParameterRow GetFilters(System.Web.HttpContext page )		
		{
		    HashTableofParameterRow Parameter= new HashTableofParameterRow();
			return Parameter;
		}

		/// <summary>
		/// If the kode request value is missing or not a number, int.Parse throws. The catch then
		/// leaves Idxkode at its prior value and Nojetra unset, while Kdtahap has already been
		/// assigned.
		/// </summary>
		public void SetPageKey(System.Web.HttpContext page) 
		{
			try
			{
               
				this.Kdtahap =TahapControl.GetTahapan(page);
				this.Idxkode=int.Parse(page.Request["kode"]);
				this.Nojetra="21";
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// bo must be a BpkControl or the casts throw; the base filter key is set first.
		/// </summary>
		public void SetFilterKey (BaseBO bo)
		{
			base.SetFilterKey(bo);
			this.Unitkey=((BpkControl)bo).Unitkey;
			this.Nobpk =((BpkControl)bo).Nobpk;
			this.Kdstatus=((BpkControl)bo).Kdstatus;
			this.Tglvalid=((BpkControl)bo).Tglvalid;
		}
	}
}
