/*
 * Holds one cash-book entry of a unit treasurer as plain settable properties, and defines the grid
 * columns that list such entries. The stored number Nobkuskpd can carry a suffix after a dash.
 * Nobku reads and writes that number as two parts, and the suffix lives in Jab_bend through the
 * Kode alias. Reading Nobku therefore also writes Jab_bend, so the order in which Nobku and Kode
 * are read or set changes the result. The class is abstract, so a derived control must be used in
 * its place.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using ICSharpCode.SharpZipLib.Zip;


using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
	[Serializable]
	public abstract class BkuskpdControl : BaseDataControlUIUniqueFieldEntry
	{		
		/// <summary>
		/// Each instance creates its own BendControl, which derived controls reach through this
		/// protected field.
		/// </summary>
		protected BendControl _cBend = new BendControl();

		private int _Nmr;
		private DateTime _Tgl1 = default(DateTime);
		private DateTime _Tgl2 = default(DateTime);
		private string _Bend;
		private string _Jns_bend;
		private string _Jab_bend;
		private int _Idxkode;
		private string _Idxttd;
		private string _Nobbantu;
		private string _Nobukti;
		private DateTime _Tglkas;
		/// <summary>
		/// Tglbukti and Tglbkuskpd start at today's date, while Tgl1, Tgl2, Tglkas and Tglvalid
		/// keep DateTime.MinValue until set.
		/// </summary>
		private DateTime _Tglbukti = DateTime.Today;
		private DateTime _Tglvalid;
		private string _Unitkey;
		private string _Uraian;
		private string _Keybend;
		private string _Nip;
		private string _Nama;
		private string _Nobkuskpd;
		private DateTime _Tglbkuskpd = DateTime.Today;
		private string _Kdunit;
		private string _Nmunit;
		private decimal _Nilai;
		private string _Jenis = "TBP";
		private string _Nmbkas;
		private string _Kdstatus;
		private string _Lblstatus;
		private decimal _Penerimaan;
		private decimal _Potongan;
		private decimal _Diterima;
		private string _Kdkegunit;
		private string _Nukeg;
		private string _Nmkegunit;
		private string _Kdtahap;
		private int _Flgtgl;
		private int _Jmlhal;
		private int _Jur;
		public int Nmr
		{
			get{ return _Nmr;}
			set{ _Nmr = value;}
		}
		public DateTime Tgl1
		{
			get{ return _Tgl1;}
			set{ _Tgl1 = value;}
		}
		public DateTime Tgl2
		{
			get{ return _Tgl2;}
			set{ _Tgl2 = value;}
		}
		public string Bend
		{
			get{ return _Bend;}
			set{ _Bend = value;}
		}
		public string Jns_bend
		{
			get{ return _Jns_bend;}
			set{ _Jns_bend = value;}
		}
		public string Jab_bend
		{
			get{ return _Jab_bend;}
			set{ _Jab_bend = value;}
		}
		public int Idxkode
		{
			get{ return _Idxkode;}
			set{ _Idxkode = value;}
		}
		public string Idxttd
		{
			get{ return _Idxttd;}
			set{ _Idxttd = value;}
		}
		public string Nobbantu
		{
			get{ return _Nobbantu;}
			set{ _Nobbantu = value;}
		}
		public string Nobukti
		{
			get{ return _Nobukti;}
			set{ _Nobukti = value;}
		}
		public DateTime Tglkas
		{
			get{ return _Tglkas;}
			set{ _Tglkas = value;}
		}
		public DateTime Tglbukti
		{
			get{ return _Tglbukti;}
			set{ _Tglbukti = value;}
		}
		public DateTime Tglvalid
		{
			get{ return _Tglvalid;}
			set{ _Tglvalid = value;}
		}
		public string Unitkey
		{
			get{ return _Unitkey;}
			set{ _Unitkey = value;}
		}
		public string Uraian
		{
			get{ return _Uraian;}
			set{ _Uraian = value;}
		}
		public string Keybend
		{
			get{ return _Keybend;}
			set{ _Keybend = value;}
		}
		public string Nip
		{
			get{ return _Nip;}
			set{ _Nip = value;}
		}
		public string Nama
		{
			get{ return _Nama;}
			set{ _Nama = value;}
		}
		/// <summary>
		/// Kode is another name for Jab_bend and shares its field; Nobku stores the suffix of the
		/// cash-book number here.
		/// </summary>
		public string Kode
		{
			get{ return Jab_bend;}
			set{ Jab_bend = value;}
		}
		public string Nobku
		{
			// Splits the stored number on dashes. For example, "0005-BP" sets Kode to "BP" and
			// returns "0005", and "a-b-c" returns "a" and sets Kode to "b".
			get
			{
				string[] t;
				
				// A null stored number, or one like "12-" that leaves a single part after the
				// split, throws here. The exception is dropped, and the whole stored value (null
				// or "12-") is returned with Kode unchanged.
				try
				{
					if (_Nobkuskpd.Contains("-"))
					{
						t = _Nobkuskpd.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
						Kode = t[1];
						
						return t[0];
					}
				}
				catch (Exception)
				{ }
				
				return _Nobkuskpd;
			}
			set
			{
				// Writing "0005" while Kode is "BP" stores "0005-BP". With Kode null or empty the
				// number is stored as given, so Kode must be set before Nobku to keep the suffix.
				if (Kode != null && Kode != "")
					_Nobkuskpd = value + "-" + Kode;
				else
					_Nobkuskpd = value;
			}
		}
		public string Nobkuskpd
		{
			get{ return _Nobkuskpd;}
			set{ _Nobkuskpd = value;}
		}
		public DateTime Tglbkuskpd
		{
			get{ return _Tglbkuskpd;}
			set{ _Tglbkuskpd = value;}
		}
		public string Kdunit
		{
			get{ return _Kdunit;}
			set{ _Kdunit = value;}
		}
		public string Nmunit
		{
			get{ return _Nmunit;}
			set{ _Nmunit = value;}
		}
		public decimal Nilai
		{
			get{ return _Nilai;}
			set{ _Nilai = value;}
		}
		public string Jenis
		{
			get{ return _Jenis;}
			set{ _Jenis = value;}
		}
		public string Nmbkas
		{
			get{ return _Nmbkas;}
			set{ _Nmbkas = value;}
		}
		public string Kdstatus
		{
			get{ return _Kdstatus;}
			set{ _Kdstatus = value;}
		}
		public string Lblstatus
		{
			get{ return _Lblstatus;}
			set{ _Lblstatus = value;}
		}
		public decimal Penerimaan
		{
			get{ return _Penerimaan;}
			set{ _Penerimaan = value;}
		}
		public decimal Potongan
		{
			get{ return _Potongan;}
			set{ _Potongan = value;}
		}
		public decimal Diterima
		{
			get{ return _Diterima;}
			set{ _Diterima = value;}
		}
		public string Kdkegunit
		{
			get{ return _Kdkegunit;}
			set{ _Kdkegunit = value;}
		}
		public string Nukeg
		{
			get{ return _Nukeg;}
			set{ _Nukeg = value;}
		}
		public string Nmkegunit
		{
			get{ return _Nmkegunit;}
			set{ _Nmkegunit = value;}
		}
		public string Kdtahap
		{
			get{ return _Kdtahap;}
			set { _Kdtahap = value;}
		}
		public int Flgtgl
		{
			get{ return _Flgtgl;}
			set { _Flgtgl = value;}
		}

		public int Jmlhal
		{
			get{ return _Jmlhal;}
			set { _Jmlhal = value;}
		}

		public int Jur
		{
			get { return _Jur; }
			set { _Jur = value; }
		}

		#region IPropertyPage Members

		//Define Fields of Layout to Bind to Source
		public override DataControlFieldCollection GetColumns()
		{
			// The first column is a link bound to Nobku, so the list shows the number without its
			// suffix. The other columns are plain text, and the date columns are centred.
			DataControlFieldCollection oL = new DataControlFieldCollection();

			// Buku Kas
			oL.Add(Fields.GetLinkBoundField("Nobku=No BKU", typeof(string), 20));
			oL.Add(Fields.GetTextBoundField("Tglbkuskpd=Tanggal BKU", typeof(System.DateTime), 12, HorizontalAlign.Center));
			oL.Add(Fields.GetTextBoundField("Jenis=Jenis Bukti", typeof(string), 20));
			oL.Add(Fields.GetTextBoundField("Nobukti=No.Bukti", typeof(string), 20));
			oL.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(System.DateTime), 12, HorizontalAlign.Center));
			oL.Add(Fields.GetTextBoundField("Penerimaan", typeof(decimal), 15));

			return oL;
		}

		#endregion

	}
}
