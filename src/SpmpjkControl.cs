/*
 * Holds one line keyed by Unitkey, Nospm and Pjkkey, with Kdpajak, Nmpajak, Rumuspjk and the
 * amount Nilai, plus header values taken from a parent object. SetFilterKey copies Unitkey, Nospm,
 * Kdstatus and Tglvalid from the parent, and SetPageKey reads Idxkode from the "kode" request
 * value. GetProperties uses these values to pick the title, modes and link titles, and View stamps
 * the header values onto every row. Insert computes Nilai by applying the JpajakControl formula to
 * the summed Nilai of four detail controls that share this Nospm and Unitkey. Several steps read
 * or write properties by name through reflection.
 */
using System;
using System.Data .SqlClient ;
using CoreNET.Common .Base ;
using System.Collections ;
using CoreNET.Common.UI;
using CoreNET.Common;
using System.Web;
using Talteno.Valid49.Util;
using Talteno.Valid49.BO ;

namespace Talteno.Valid49.BO
{
	/// <summary>
	///	 Class SpmpjkControl.
	/// </summary>
	[Serializable]
    public class SpmpjkControl : BaseDataControlUIEntry
    { 
		

		#region Properties

		private int _Idxkode ;
		public int Idxkode
		{
			get { return _Idxkode;}
			set {_Idxkode = value;}
		}
		/// <summary>
		/// Tglspm starts as today. Tglvalid starts as DateTime.MinValue, which GetProperties
		/// compares against to tell whether a date was set.
		/// </summary>
		private System.DateTime _Tglspm = System.DateTime.Today ;
		private System.DateTime _Tglvalid = new DateTime () ;



		private string _Idxsko ;
		public string Idxsko
		{
			get { return _Idxsko;}
			set {_Idxsko = value;}
		}
		private string _Idxttd ;
		public string Idxttd
		{
			get { return _Idxttd;}
			set {_Idxttd = value;}
		}
		private string _Kdp3 ;
		public string Kdp3
		{
			get { return _Kdp3;}
			set {_Kdp3 = value;}
		}
		private string _Kdstatus ;
		public string Kdstatus
		{
			get { return _Kdstatus;}
			set {_Kdstatus = value;}
		}
		private string _Keperluan ;
		public string Keperluan
		{
			get { return _Keperluan;}
			set {_Keperluan = value;}
		}
		private string _Ketotor ;
		public string Ketotor
		{
			get { return _Ketotor;}
			set {_Ketotor = value;}
		}
		private string _Keybend ;
		public string Keybend
		{
			get { return _Keybend;}
			set {_Keybend = value;}
		}
		private string _Nokontrak ;
		public string Nokontrak
		{
			get { return _Nokontrak;}
			set {_Nokontrak = value;}
		}
		private string _Noreg ;
		public string Noreg
		{
			get { return _Noreg;}
			set {_Noreg = value;}
		}
		private string _Nospm ;
		public string Nospm
		{
			get { return _Nospm;}
			set {_Nospm = value;}
		}
		private string _Nospp ;
		public string Nospp
		{
			get { return _Nospp;}
			set {_Nospp = value;}
		}
		private string _Penolakan ;
		public string Penolakan
		{
			get { return _Penolakan;}
			set {_Penolakan = value;}
		}
		public System.DateTime Tglspm
		{
			get { return _Tglspm;}
			set { _Tglspm = value;}
		}
		public System.DateTime Tglvalid
		{
			get { return _Tglvalid;}
			set { _Tglvalid = value;}
		}
		private string _Unitkey ;
		public string Unitkey
		{
			get { return _Unitkey;}
			set {_Unitkey = value;}
		}
		private string _Kdpajak;
		public string Kdpajak
		{
			get { return _Kdpajak;}
			set {_Kdpajak = value;}
		}
		private string _Nmpajak;
		public string Nmpajak
		{
			get { return _Nmpajak;}
			set {_Nmpajak = value;}
		}
		private string _Pjkkey ;
		public string Pjkkey
		{
			get { return _Pjkkey;}
			set {_Pjkkey = value;}
		}
		private string _Rumuspjk ;
		public string Rumuspjk
		{
			get { return _Rumuspjk;}
			set {_Rumuspjk = value;}
		}
		private string _Keterangan ;
		public string Keterangan
		{
			get { return _Keterangan;}
			set {_Keterangan = value;}
		}
		private decimal _Nilai ;
		public decimal Nilai
		{
			get { return _Nilai;}
			set {_Nilai = value;}
		}
      
		#endregion
		

		#region CRUD Method

		/// <summary>
		/// Insert
		/// </summary>
		public void Insert(string label)
		{  
			// Pjkkey comes from Parameter.Key, and the matching JpajakControl is then loaded
			// through its "PK" statement to obtain Rumuspjk. This load sits outside the try, so
			// its exceptions reach the caller.
			this.Pjkkey = Parameter.Key ;
            JpajakControl dcPa = new JpajakControl();
            dcPa.Pjkkey = this.Pjkkey;
            dcPa.Load("PK");
            try
            {

                // Each control receives this line's Nospm and Unitkey and a new BaseParameter
                // through reflection. Every type listed must therefore expose writable properties
                // with those names.
                IDataControl[] dc = {
									new SpmdetdControl(), 
									new SpmdetrControl(), 
                                    new SpmdetrtlControl(), 
                                    new SpmdetbControl(),
                                    new SpmpjkControl()
								};

                decimal jml = 0;
                foreach (IDataControl d in dc)
                {
                    d.GetType().GetProperty("Nospm").SetValue(d, this.Nospm, null);
                    d.GetType().GetProperty("Unitkey").SetValue(d, this.Unitkey, null);
                    d.GetType().GetProperty("Parameter").SetValue(d, new BaseParameter(), null);

                    // The SpmpjkControl entry is left out of the sum. Only the four detail
                    // controls get Nojetra "21" and add their "Total" of "Nilai".
                    if (d.GetType() != typeof(SpmpjkControl))
                    {
                        d.GetType().GetProperty("Nojetra").SetValue(d, "21", null);

                        // Example: totals of 1000, 0, 250 and 0 give jml = 1250.
                        decimal z = UtilityBO.GetTotal("Total", d, "Nilai");
                        jml = jml + z;


                    };
                }
                {
                    decimal z = jml;
                    String rumus = dcPa.Rumuspjk;
                    // Invariant culture keeps "." as the decimal separator, so a value such as
                    // 1250.5 never appears as "1250,5" under a comma culture. Example:
                    // "[NILAI]*10/100" becomes "1250*10/100", which gives a Nilai of 125.
                    rumus = rumus.Replace("[NILAI]", z.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    Nilai = (decimal)(double)UtilityUI.ParseEkspresi(rumus);

                }

            }
            catch (Exception)
            {

            }

            base.Insert(label);
       

		}




        /// <summary>
        /// Refreshes Idxkode from the request. For link index 2 it stores a new JpajakControl in
        /// the session under the second detail-lookup key; any other index only refreshes Idxkode.
        /// </summary>
        public void SetLinkKey(System.Web.HttpContext page, int i)
        {
            this.SetPageKey(page);

            switch (i)
            {
                case 2:

                    JpajakControl dcPj = new JpajakControl();
                    page.Session[ConstantApp.SESSION_OBJECT_FOR_LIST_DETIL_LOOKUP2] = dcPj;

                    break;
            }

        }


     /// <summary>
     /// Copies this control's Tglvalid, Tglspm, Idxsko and Kdstatus onto every row returned by
     /// base.View, so all rows carry the same header values. Each entry type needs writable
     /// properties with these names and types. An empty result is returned unchanged.
     /// </summary>
     public IList View (string label)
        {
            IList entries = base.View(label);
            for (int i = 0; i < entries.Count; i++)
            {


                entries[i].GetType().GetProperty("Tglvalid").SetValue(entries[i], this.Tglvalid, null);
                entries[i].GetType().GetProperty("Tglspm").SetValue(entries[i], this.Tglspm, null);
                entries[i].GetType().GetProperty("Idxsko").SetValue(entries[i], this.Idxsko, null);
                entries[i].GetType().GetProperty("Kdstatus").SetValue(entries[i], this.Kdstatus, null);

            }
            return entries;
        }

		#endregion
		#region UI

		

        /// <summary>
        /// Method to get list view UI properties
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties uiProperties = (ViewListProperties)base.GetProperties();
            uiProperties.TitleFilter = "PAJAK";
            uiProperties.StatementLabelForDeleteList = "";
            uiProperties.StatementLabelForLoadList = "PK";
            uiProperties.StatementLabelForSaveList = "";
            uiProperties.StatementLabelForViewList = "All";
            uiProperties.FindFields = new string[] { "Kode", "Uraian" };
            uiProperties.ReadOnlyFields = new string[] { "Unitkey","Nospm","Kdpajak", "Nmpajak","Kdstatus" };
            uiProperties.WidthForm = "80%";
           uiProperties.Footers = new int[] { 0, 2, 1};
            // Kdstatus "22" and "23" fix the title and use page mode 26 with grid mode 0, whatever
            // the draft state or Tglvalid.
            if (Kdstatus == "22")
            {
                uiProperties.TitleList = "Rincian SPM GU";
                uiProperties.ModePage = 26;
                uiProperties.ModeGrid = 0;
            }
            else if (Kdstatus == "23")
            {
                uiProperties.TitleList = "Rincian SPM TU";
                uiProperties.ModePage = 26;
                uiProperties.ModeGrid = 0;
            }
            
            else
            {
                // For other statuses the title uses ZkodeControl.GetKode for Idxkode. Modes 27/6
                // apply only when AntarbyrControl.ModeDraft is true and either Tglvalid is still
                // the default or AllowSuperUser is set; every other case gets 26/0.
                uiProperties.TitleList = "Rincian SPM " + ZkodeControl.GetKode(this.Idxkode);
                if (AntarbyrControl.ModeDraft(this))
                {
                    if (this.Tglvalid != new DateTime() && !AllowSuperUser)
                    {
                        uiProperties.ModePage = 26;
                        uiProperties.ModeGrid = 0;
                    }
                    else
                    {
                        uiProperties.ModeGrid = 6;
                        uiProperties.ModePage = 27;
                    }
                }
                else
                {
                    uiProperties.ModePage = 26;
                    uiProperties.ModeGrid = 0;
                };
            };

            // The request must carry a numeric "id"; long.Parse throws when it is missing or not a
            // number.
            long id = long.Parse(this.GetAdapter().Request["id"]);
            switch (id)
            {
                // These two page ids get two link titles. All others show "Pembebanan" and
                // "Pajak", with "Potongan" between them when Idxkode is 2 or 4.
                case 4160107:
                case 4160207:
                    uiProperties.TitleLinks = new string[] { "Rincian Kegiatan", "Pajak"  };
                    break;

                default:
                    if (this.Idxkode == 4 || this.Idxkode ==2 )
                    {
                        uiProperties.TitleLinks = new string[] { "Pembebanan", "Potongan","Pajak" };
                    }
                    else
                    {
                        uiProperties.TitleLinks = new string[] { "Pembebanan","Pajak" };
                    };
                break;
            }

            
            uiProperties.PageEntry = 10;
            uiProperties.EntryStyle = 2;

            return uiProperties;

        }

        /// <summary>
        /// Get collumns
        /// </summary>
        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection cols = new System.Web.UI.WebControls.DataControlFieldCollection();
              cols.Add(Fields.GetTextBoundField("Kdpajak=Kode", typeof(string), 10));
              cols.Add(Fields.GetTextBoundField("Nmpajak=Nama", typeof(string)));
               cols.Add(Fields.GetTextBoundField("Nilai", typeof(decimal)));
           
            return cols;
        }




        public void SetPageKey(System.Web.HttpContext page) {
            // int.Parse throws if "kode" is missing or not numeric. GetProperties depends on the
            // Idxkode set here, and SetLinkKey calls this method first.
            this.Idxkode = int.Parse(page.Request["kode"]);
        }

        public void SetFilterKey(BaseBO bo)
        {
            // The parent must expose Unitkey, Nospm and Kdstatus as strings and Tglvalid as a
            // DateTime, or the reflection casts fail.
            base.SetFilterKey(bo);
            this.Unitkey =(string) bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Nospm =(string) bo.GetType().GetProperty("Nospm").GetValue(bo, null);
            this.Kdstatus = (string) bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            this.Tglvalid = (System.DateTime) bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }


        /// <summary>
        /// Get entries field
        /// </summary>
        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            HashTableofParameterRow param = new HashTableofParameterRow();


            // The second Add argument places the Kdpajak lookup before Nilai.
            param.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupKdpajak(page, this, false), 1);

            param.Add(new ParameterRowTextBox(page, this, "Nilai", true, 50), 2);

            return param;
        }

        #endregion

    }
}
