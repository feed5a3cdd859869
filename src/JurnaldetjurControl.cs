/*
 * Holds the state of one journal detail grid and turns it into a query choice, a column layout and
 * page settings. SetPageKey stores the trimmed cur_skpkd configuration value in Unitkeypar.
 * SetFilterKey copies Nobukti, Unitkey, Jenis, Idxkode and Kdstatus from the selected header
 * object, and the request id decides which of these it reads. View, GetProperties and GetColumns
 * branch on the values those two calls leave behind, so while Unitkey is still null the
 * Unitkey.Trim() calls throw. View builds its query name from a prefix plus Jenis, chosen by the
 * SESSION_LINK2 session value.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
/// <summary>
/// Summary description for JurnaldetjurControl.
/// </summary>
[Serializable()]
public class JurnaldetjurControl: BaseDataControlUI 
{
	private string _Unitkey;
	/// <summary>
	/// Set from the cur_skpkd setting in SetPageKey. Several branches check whether Unitkey equals
	/// it.
	/// </summary>
	private string _Unitkeypar;
	private string _Norekb;
	private string _Nobukti;
	private string _Nojetra;
	/// <summary>
	/// Starts at 0. JurnaldetdetjurControl.SetPageKey sets it to the SESSION_LINK3 link number.
	/// </summary>
	private int    _Position=0;
	/// <summary>
	/// Stays 0 until SetFilterKey copies it. The tested values 0, 1, 2, 3, 4 and 7 select queries,
	/// tabs and columns.
	/// </summary>
	private int    _Idxkode=0;
	private string _Kdstatus;
	/// <summary>
	/// Empty until SetFilterKey runs, so View then builds bare names such as "Det" or "Pjk".
	/// </summary>
	private string _Jenis="";
	private string _Kdper;
	private string _Nmper;
	private string _Kdkegunit;
	private decimal    _Nilai;
	private decimal    _Nilaik;
	private decimal    _Nilnol;
	private string _Jab_bend;
	private string _Nama;
	private string _Rekbend;
    /// <summary>
    /// Stays 0 unless a View sets it: 1 for request ids starting 504, 2 for 505 or 507, and 3 on
    /// link 4.
    /// </summary>
    private int _Kjenis = 0;

    public string Unitkey
    {
        get { return this._Unitkey; }
        set { this._Unitkey = value; }
    }

    public string Unitkeypar
    {
        get { return this._Unitkeypar; }
        set { this._Unitkeypar = value; }
    }

    public string Norekb
    {
        get { return this._Norekb; }
        set { this._Norekb = value; }
    }

    public string Nobukti
    {
        get { return this._Nobukti; }
        set { this._Nobukti = value; }
    }

    public string Nojetra
    {
        get { return this._Nojetra; }
        set { this._Nojetra = value; }
    }

    public int Position
    {
        get { return this._Position; }
        set { this._Position = value; }
    }

    public int Idxkode
    {
        get { return this._Idxkode; }
        set { this._Idxkode = value; }
    }

    public string Kdstatus
    {
        // Trimming lets a stored value padded with spaces, such as "24 ", still match the "24"
        // comparisons. A null stays null and matches no branch.
        get {
            if (_Kdstatus == null)
                return null;
            return _Kdstatus.Trim(); }
        set { this._Kdstatus = value; }
    }

    public string Jenis
    {
        get { return this._Jenis; }
        set { this._Jenis = value; }
    }

    public string Kdper
    {
        get { return this._Kdper; }
        set { this._Kdper = value; }
    }

    public string Nmper
    {
        get { return this._Nmper; }
        set { this._Nmper = value; }
    }

    public string Kdkegunit
    {
        get { return this._Kdkegunit; }
        set { this._Kdkegunit = value; }
    }

    public decimal Nilai
    {
        get { return this._Nilai; }
        set { this._Nilai = value; }
    }

    public decimal Nilaik
    {
        get { return this._Nilaik; }
        set { this._Nilaik = value; }
    }

    public decimal Nilnol
    {
        get { return this._Nilnol; }
        set { this._Nilnol = value; }
    }

    public string Jab_bend
    {
        get { return this._Jab_bend; }
        set { this._Jab_bend = value; }
    }

    public string Nama
    {
        get { return this._Nama; }
        set { this._Nama = value; }
    }

    public string Rekbend
    {
        get { return this._Rekbend; }
        set { this._Rekbend = value; }
    }

    public int Kjenis
    {
        get { return this._Kjenis; }
        set { this._Kjenis = value; }
    } 

    public IList View(string label)
    {
        // The request id prefix sets Kjenis: 504 gives 1, 505 or 507 gives 2, and anything else
        // keeps the earlier value. Cases 2 and 3 read it below.
        if (GetAdapter().Request["id"].StartsWith("504"))
        {
            Kjenis = 1; 
        }
        if (GetAdapter().Request["id"].StartsWith("505") || GetAdapter().Request["id"].StartsWith("507"))
        {
            Kjenis = 2; 
        }
        IList ListJurdet = null;
        // The SESSION_LINK2 number selects the tab being viewed. A value outside 1 to 4 leaves the
        // result null.
        int intLink = int.Parse(GetAdapter().Session[ConstantApp.SESSION_LINK2].ToString());
        switch (intLink)
        {
            case 1:
                if (Kdstatus == "24" || Kdstatus == "25")
                {
                    // The activity query is used only for a status 24 or 25 entry with Idxkode 2
                    // whose unit differs from Unitkeypar, both trimmed. The break leaves the
                    // switch at once, so the STS and generic lookups are skipped. Example: Jenis
                    // "SP2D", Kdstatus "25", Idxkode 2 and a different unit give "DetSP2DKeg".
                    if (Idxkode == 2 && (Unitkey.Trim() != Unitkeypar.Trim()))
                    {
                        ListJurdet = View("Det" + this.Jenis + "Keg", this);
                        break;
                    }
                }
                // Every other link 1 entry reads DetTransfer if it is STS with Idxkode 0, and
                // otherwise Det plus Jenis.
                if (Idxkode == 0 && Jenis == "STS")
                {
                    ListJurdet = View("DetTransfer", this);
                }
                else
                {
                    ListJurdet = View("Det" + this.Jenis, this);
                }
                
                break;
            case 2:
                // Idxkode 4 is tested before the status, so it reads Pot plus Jenis even when
                // Kdstatus is 12. Example: id 50401, Kdstatus "12", Idxkode 0 and Jenis "TBP" give
                // Kjenis 1 and "DetTBP". The same entry under id 50501 gives "PjkTBP".
                if (Idxkode == 4)
                {
                    ListJurdet = View("Pot" + this.Jenis, this);
                }
                else if (Kdstatus == "12" && Kjenis == 1)
                {
                   ListJurdet = View("Det" + this.Jenis, this);  
                }
                else
                {
                    ListJurdet = View("Pjk" + this.Jenis, this);
                }
                break;
            case 3:
                // Link 3 reads Det only for Idxkode 3 under a 504 id; every other case reads Pjk.
                if (Idxkode == 3 && Kjenis == 1)
                {
                    ListJurdet = View("Det" + this.Jenis, this);
                }
                else
                {
                    ListJurdet = View("Pjk" + this.Jenis, this);
                }
                
                break;
            case 4:
                // Kjenis 3 replaces the prefix value set above for every link 4 query.
                Kjenis = 3;
                if (Kdstatus == "24" && Idxkode == 2)
                {
                    ListJurdet = View("Det" + this.Jenis + "Keg", this);
                }
                else if (Idxkode == 4 && Unitkey.Trim() == Unitkeypar)
                {
                    ListJurdet = View("Pot" + this.Jenis + "Ppkd", this);
                }
                else if (Idxkode == 0 && Jenis == "STS")
                {
                    ListJurdet = View("DetTransfer", this);
                }
                else
                {
                    ListJurdet = View("Det" + this.Jenis, this);
                }    
                break;
        }
        return ListJurdet;
    }
    public IProperties GetProperties()
    {
        // The base settings are adjusted in place. Title, grid mode, edit mode and footers are the
        // same on every branch.
        ViewListProperties properties = (ViewListProperties)base.GetProperties();
        properties.TitleList = "Ayat Jurnal";
        properties.ModeGrid = (int)ViewListProperties.GridModes.BoundFields;
        properties.ModePage = (int)ViewListProperties.PageModes.EditMode;
        properties.Footers = new int[] { 0, 2, 1, 1 };
        
        // Ids 50802, 50803 and 50804 are checked first and get a single Ayat Jurnal tab, whatever
        // Jenis or Kdstatus hold. A non-numeric id makes long.Parse throw.
        if (long.Parse(GetAdapter().Request["id"]) == 50802 || long.Parse(GetAdapter().Request["id"]) == 50804 || long.Parse(GetAdapter().Request["id"]) == 50803)
        {
            properties.TitleLinks = new string[] { "Ayat Jurnal" };
        }
        else if(Jenis == "SP2B")
        {
            properties.TitleLinks = new string[] { "Ayat Jurnal" };
            // PageEntry is set to 10 only here and for status 11 receipts; other branches keep the
            // base value.
            properties.PageEntry = 10;
        }
        else if (Jenis == "TBP" || Jenis == "STS" || Jenis == "SKP")
        {
            // For TBP, STS and SKP entries the tests run in this order: status 11, then Idxkode 1,
            // then the 504 prefix. Example: Jenis "STS", Kdstatus "13", Idxkode 0 and id 50501 end
            // with the single Pengembalian tab.
            if (Kdstatus == "11")
            {
                properties.TitleLinks = new string[] { "Penerimaan" };
                properties.PageEntry = 10;
            }
            else if (Idxkode == 1)
            {
                if (GetAdapter().Request["id"].StartsWith("504"))
                {
                    properties.TitleLinks = new string[] { "BAS PMDN 13/06", "BAS PMDN 64/13"  };  
                }
                else
                {
                    properties.TitleLinks = new string[] { "UYHD" };
                }
            }
            else if (GetAdapter().Request["id"].StartsWith("504"))
            {
                properties.TitleLinks = new string[] { "BAS PMDN 13/06", "BAS PMDN 64/13" }; 
            }
            else
            {
                properties.TitleLinks = new string[] { "Pengembalian" };
            }
            
        }
        else if (Kdstatus == "24" || Kdstatus == "25")
        {
            // Within status 24 or 25, Idxkode 2 gives Pembebanan only when the trimmed Unitkey
            // equals Unitkeypar. Otherwise it gives Rincian Kegiatan plus Pajak.
            if (Idxkode == 2 && Unitkey.Trim() == Unitkeypar)
            {
                properties.TitleLinks = new string[] { "Pembebanan" };
            }
            else if (Idxkode == 2)
            {
                properties.TitleLinks = new string[] { "Rincian Kegiatan", "Pajak" };
            }
            else if (Idxkode == 4)
            {
                // For Idxkode 4 and 3, a 504 id places the two BAS PMDN tabs around the other tabs
                // in place of Pembebanan.
                if (GetAdapter().Request["id"].StartsWith("504"))
                {
                    properties.TitleLinks = new string[] { "BAS PMDN 13/06", "Potongan", "Pajak", "BAS PMDN 64/13" };
                }
                else
                {
                    properties.TitleLinks = new string[] { "Pembebanan", "Potongan", "Pajak" };
                }
            }
            else if (Idxkode == 3)
            { 
                if (GetAdapter().Request["id"].StartsWith("504"))
                {
                    properties.TitleLinks = new string[] { "BAS PMDN 13/06", "Pajak", "BAS PMDN 64/13"  };
                }
                else
                {
                    properties.TitleLinks = new string[] { "Pembebanan", "Pajak" };
                }
            }
            else if (Idxkode == 1)
            {
                properties.TitleLinks = new string[] { "Pembebanan" };
            }
            else if (Idxkode == 7)
            {
                properties.TitleLinks = new string[] { "Pembebanan" }; 
            }
            else if (GetAdapter().Request["id"].StartsWith("504"))
            {
                properties.TitleLinks = new string[] { "BAS PMDN 13/06", "Potongan", "Pajak", "BAS PMDN 64/13" }; 
            }
            else
            {
                properties.TitleLinks = new string[] { "Pembebanan", "Potongan", "Pajak" };
            }
        }
        else if (Kdstatus == "21")
        {
            properties.TitleLinks = new string[] { "Pembebanan" }; 
        }
        else if (Kdstatus == "22" || Kdstatus == "23")
        {
            properties.TitleLinks = new string[] { "Rincian Kegiatan" }; 
        }
        else if (Kdstatus == "35" || Kdstatus == "36")
        {
            properties.TitleLinks = new string[] { "Pajak" }; 
        }
        else if (Jenis=="Bank" || Jenis == "Panjar" || Jenis=="UP")
        {
            properties.TitleLinks = new string[] { "Pembebanan" }; 
        }
        else
        {
            properties.TitleLinks = new string[] { "Pembebanan", "Pajak" }; 
        }

        properties.ReadOnlyFields = new string[] {"Unitkey","Jenis", "Kdstatus", "Idxkode", "Kdkegunit", "Nojetra" };
        return properties;
    }

    public void SetPageKey(HttpContext page)
	{
		// Trimming here lets the later comparisons with a trimmed Unitkey, in View and
		// GetProperties, match a padded configuration value.
		Unitkeypar = PemdaControl.GetConfigVal("cur_skpkd").Trim();
    }

    public void SetFilterKey(BaseBO bo)
	{
		// The base filter runs first. The lines below copy fields from bo by reflection, so a
		// missing property, or a value of the wrong type for the (int) and (string) casts, throws.
		base.SetFilterKey(bo) ;
		// For id 50802, Jenis becomes the literal "1" in place of the header's own Jenis, and
		// Unitkey is not copied.
		if(long.Parse((string)GetAdapter().Request["id"])==50802)
		{
			this.Nobukti = (string)bo.GetType().GetProperty("Nobukti").GetValue(bo,null);
			this.Jenis = "1";
            this.Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
			this.Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo,null);
		}
        else if (long.Parse((string)GetAdapter().Request["id"]) == 50804)
        {
            // Ids 50804 and 50803 copy only Nobukti and Unitkey, leaving Jenis, Idxkode and
            // Kdstatus as they were.
            this.Nobukti = (string)bo.GetType().GetProperty("Nobukti").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
        }
        else if (long.Parse((string)GetAdapter().Request["id"]) == 50803)
        {
            Nobukti = (string)bo.GetType().GetProperty("Nobukti").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
        }
        else
        {
            // Ids starting 504, 507 or 508 take the unit from the header. All others use the
            // cur_skpkd setting untrimmed.
            if (GetAdapter().Request["id"].StartsWith("504") || GetAdapter().Request["id"].StartsWith("507") || GetAdapter().Request["id"].StartsWith("508"))
            {
                Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            }
            else
            {
                Unitkey = PemdaControl.GetConfigVal("cur_skpkd");
            }

            // Prefixes 50408 and 50709 load by SP2B number with fixed Jenis "SP2B" and Kdstatus
            // "44", and Idxkode keeps its earlier value. Example: id 50408 also starts with 504,
            // so Unitkey already came from bo above.
            if (GetAdapter().Request["id"].StartsWith("50408") || GetAdapter().Request["id"].StartsWith("50709"))
            {
                Nobukti = (string)bo.GetType().GetProperty("Nosp2b").GetValue(bo, null);
                Jenis = "SP2B";
                Kdstatus = "44";
            }
            else
            {
                Nobukti = (string)bo.GetType().GetProperty("Nobukti").GetValue(bo, null);
                Jenis = (string)bo.GetType().GetProperty("Jenis").GetValue(bo, null);
                Idxkode = (int)bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
                Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
                // Kdkegunit is optional. A header without it, or with a non-string value, leaves
                // the previous Kdkegunit in place.
                try
                {
                    Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
                }
                catch (Exception)
                {
                    
                }

            }
        }
    }

    public override DataControlFieldCollection GetColumns()
	{
        DataControlFieldCollection columns = new DataControlFieldCollection();
		// Ids 50802 and 50804 always get the Debit and Kredit layout, ahead of the STS test; id
		// 50803 goes on to the later branches.
		if(long.Parse((string)GetAdapter().Request["id"])==50802 || long.Parse((string)GetAdapter().Request["id"])==50804)
		{
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Debit", typeof(decimal), 15));
            columns.Add(Fields.GetTextBoundField("Nilaik=Kredit", typeof(decimal), 15));
        }
        else if (Idxkode == 0 && Jenis=="STS")
        {
            columns.Add(Fields.GetTextBoundField("Norekb=Rekening Koran", typeof(string), 20));
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
        }
        else if ((Kdstatus == "24" || Kdstatus == "25") && Idxkode==2 && Unitkey != Unitkeypar && (string)GetAdapter().Session[ConstantApp.SESSION_LINK] == "1")
		{
			columns.Add(Fields.GetLinkBoundField("Kdper=Kode",typeof(string),15));
			columns.Add(Fields.GetTextBoundField("Nmper=Uraian",typeof(string)));
			columns.Add(Fields.GetTextBoundField("Nilai=Jumlah",typeof(decimal),15));
		}
		else
		{
            columns.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Nilai=Debit", typeof(decimal), 15));
            columns.Add(Fields.GetTextBoundField("Nilaik=Kredit", typeof(decimal), 15));
        }
        return columns;
	}
}
}
