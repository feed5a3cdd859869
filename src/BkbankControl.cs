/*
 * Manages a bank book record keyed by Unitkey and Nobuku, together with its detail rows and its
 * list, filter and entry screens. Insert saves the header through the base class and then adds one
 * zero-valued BkbankdetControl row with the same key. Delete depends on ModeDraft, which reads the
 * request id. In the two draft ids it removes detail rows and then the header, but only while
 * Tglvalid is unset and no BkubankControl row uses the number. In any other id it saves the record
 * with the "Draft" label instead. SetPageKey and FilterClick copy page state into the properties
 * that the filters and entries read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [ Serializable ]
    public class BkbankControl : BaseDataControlUIEntry
    {
		#region Member and Property
		/* ------- master member and property start here. Don't remove this ---------*/
		private string _Nip;
		private string _Nama;
		private string _Nipnama1;
		private string _Nipnama2;
		private string _Unitkey;
		private string _Kdunit;
		private string _Nmunit;
		private string _Idxttd;
		private string _Kddok;
		private string _Kdstatus;
		private string _Lblstatus;
		private string _Uraistatus;
		private string _Uraian;
		private string _Keybend1;
		private string _Keybend2;
		private string _Nobuku;
		/// <summary>
		/// New records start with today's date as the book date.
		/// </summary>
		private DateTime _Tglbuku = DateTime.Today;
		/// <summary>
		/// MinValue means no validation date. Delete removes a draft record only while this default
		/// is still in place.
		/// </summary>
		private DateTime _Tglvalid = DateTime.MinValue;
		private string _Bend;
		private string _Jns_bend;
	
		public string Nip
		{
			get { return _Nip; }
			set { _Nip = value; }
		}
	
		public string Nama
		{
			get { return _Nama; }
			set { _Nama = value; }
		}
	
		public string Nipnama1
		{
			get { return _Nipnama1; }
			set { _Nipnama1 = value; }
		}
	
		public string Nipnama2
		{
			get { return _Nipnama2; }
			set { _Nipnama2 = value; }
		}
	
		public string Unitkey
		{
			get { return _Unitkey; }
			set { _Unitkey = value; }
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
	
		public string Idxttd
		{
			get { return _Idxttd; }
			set { _Idxttd = value; }
		}
	
		public string Kddok
		{
			get { return _Kddok; }
			set { _Kddok = value; }
		}
	
		public string Kdstatus
		{
			get { return _Kdstatus; }
			set { _Kdstatus = value; }
		}
	
		public string Lblstatus
		{
			get { return _Lblstatus; }
			set { _Lblstatus = value; }
		}
	
		public string Uraistatus
		{
			get { return _Uraistatus; }
			set { _Uraistatus = value; }
		}
	
		public string Uraian
		{
			get { return _Uraian; }
			set { _Uraian = value; }
		}
	
		/// <summary>
		/// Keybend is a second name for Keybend1. Both read and write _Keybend1, so setting one
		/// changes the other, while Keybend2 keeps its own field.
		/// </summary>
		public string Keybend
		{
			get { return _Keybend1; }
			set { _Keybend1 = value; }
		}
	
		public string Keybend1
		{
			get { return _Keybend1; }
			set { _Keybend1 = value; }
		}
	
		public string Keybend2
		{
			get { return _Keybend2; }
			set { _Keybend2 = value; }
		}
	
		public string Nobuku
		{
			get { return _Nobuku; }
			set { _Nobuku = value; }
		}
	
		public DateTime Tglbuku
		{
			get { return _Tglbuku; }
			set { _Tglbuku = value; }
		}
	
		public DateTime Tglvalid
		{
			get { return _Tglvalid; }
			set { _Tglvalid = value; }
		}
	
		public string Bend
		{
			get { return _Bend; }
			set { _Bend = value; }
		}
	
		public string Jns_bend
		{
			get { return _Jns_bend; }
			set { _Jns_bend = value; }
		}
		/* ------- etc member and property start here -------- */
		public static bool ModeDraft( BaseDataControlUI dc )
	    {
		    // ModeDraft reads the id query value of the request behind dc. long.Parse throws when
		    // that value is missing or is not a whole number, so any page that reaches Delete must
		    // carry a numeric id.
		    HttpContext page = dc.GetAdapter();
			long mode = long.Parse( page.Request["id"] );
			// Only the ids 40801 and 41801 count as draft mode. Any other number, for example
			// 40802, makes ModeDraft return false.
			return mode==40801L || mode==41801L;
	    }
		#endregion

		#region Method
	    public void Insert( String label )
	    {
		    // The header is saved first, and the detail row below is then written under the same
		    // Unitkey and Nobuku.
		    base.Insert(label);
		    BkbankdetControl model = new BkbankdetControl();
		    model.Unitkey = this.Unitkey;
		    model.Nobuku = this.Nobuku;
		    try
		    {
		        // Kdstatus is held as a string. A non-numeric value makes int.Parse throw, the
		        // catch swallows it, and the detail row is still inserted without a Nojetra.
		        int kdstatus = int.Parse(this.Kdstatus);
		        // Kdstatus 33 gives Nojetra "31" and 34 gives "32". For example, a book saved with
		        // status 34 gets a detail row with Nojetra "32". Every other code leaves Nojetra
		        // unset.
		        switch (kdstatus)
		        {
		            case 33:
		                model.Nojetra = "31";
		                break;
		            case 34:
		                model.Nojetra = "32";
		                break;
		            default:
		                break;
		        }
		    }
		    catch (Exception)
		    {
		        // mungkin karena inputan bukan integer
		    }
		    // The detail row starts with a zero amount and is inserted with an empty statement
		    // label.
		    model.Nilai = 0;
		    model.Insert("");
	    }
	    
	    public int Delete( String label )
	    {
	        if (ModeDraft(this))
	        {
	            // A book that already has a validation date is never deleted: the else branch
	            // throws instead.
	            if (this.Tglvalid == DateTime.MinValue)
	            {
	                BkubankControl model0 = new BkubankControl();
	                model0.Unitkey = this.Unitkey;
	                model0.Nobukti = this.Nobuku;
	                // Looks up BkubankControl rows whose Nobukti equals this Nobuku within the
	                // same unit, using the "Nobuku" statement label. Any match stops the delete
	                // before anything is removed.
	                IList lst = model0.View("Nobuku", model0);
	                if (lst.Count > 0)
                    {
                        throw new Exception("Buku bank sudah dicatat di BKU!");
                    }
                    // Detail rows are removed first, all of them for this Unitkey and Nobuku
                    // through the "All" label. Only then is the header removed by base.Delete, and
                    // its result is returned.
                    BkbankdetControl model = new BkbankdetControl();
                    model.Unitkey = this.Unitkey;
                    model.Nobuku = this.Nobuku;
                    model.Delete("All");
                    return base.Delete(label);
	            }
	            else
	            {
	                throw new Exception("Buku bank sudah dijurnal!");
	            }
	        }
	        else
	        {
	            BkbankControl model = new BkbankControl();
                model.Nobuku = this.Nobuku;
                model.Unitkey = this.Unitkey;
	            // Outside draft mode no row is removed. The record is updated with the "Draft"
	            // label and that update's result is returned.
	            return base.Update("Draft");
	        }
	    }

	    public void SetPageKey(HttpContext page)
		{
			// Bend and Jns_bend both take the same bend query value.
			Bend = page.Request["bend"];	
			Jns_bend = page.Request["bend"];
		}

		public void FilterClick( object sender )
		{
		    // The sender must be an ImageButton, because any other control makes this cast throw.
		    ImageButton item = (ImageButton)sender;
		    // Only a button whose CommandArgument contains "Unitkey" clears Keybend, Nip and Nama,
		    // so values picked under the previous unit are dropped. Other buttons leave them as
		    // they are.
		    if (item.CommandArgument.Contains("Unitkey"))
			{
				this.Keybend = "";
				this.Nip = "";
				this.Nama = "";
			}
		}
		#endregion	
		#region Interface

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            // title form
            properties.TitlePage = "Pergeseran Uang";
            properties.TitleList = "Pergeseran Uang";
            properties.TitleFilter = "Unit Organisasi";

            // mode query data
            properties.StatementLabelForDeleteList = "";
            // Lists load through the "PK" statement label and view through "All".
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";

            // key primary
            properties.PrimaryKeys = new String[] 
            { 
                "Unitkey", 
                "Nobuku"
            };

            // find
            properties.FindFields = new String[] 
            { 
                "Nomor",
                "Tanggal Buku",
                "Tanggal Valid",
                "Uraian"
            };

            // read only entry
            properties.ReadOnlyFields = new String[] 
            { 
                "Unitkey",
                "Bend",
                "Keybend",
                "Keybend1"
            };

            // mode list
            properties.WidthForm = "80%";
            properties.ModeGrid = (int)BasePage.ModeList.ZERO;
            properties.ModePage = 23;
            // Authentication is forced only when the superuser setting equals "Y" exactly, with
            // case counted. The same result is also copied onto this control's own
            // ForceOtentikasi.
            properties.ForceOtentikasi = WebsetControl.GetValset(this.GetAdapter(), "superuser").Equals("Y");
            this.ForceOtentikasi = properties.ForceOtentikasi;

            // return value
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();
            
            dc.Add( Fields.GetLinkBoundField( "Nobuku=Nomor", typeof(String), 20 ) );
            dc.Add( Fields.GetTextBoundField( "Tglbuku=Tanggal Buku", typeof(DateTime), 12 ) );
            // The Tglvalid column carries the header "Tanggal BKU", while the find fields call it
            // "Tanggal Valid".
            dc.Add( Fields.GetTextBoundField( "Tglvalid=Tanggal BKU", typeof(DateTime), 12 ) );
            dc.Add( Fields.GetTextBoundField( "Lblstatus=Status", typeof(String), 5 ) );
            dc.Add( Fields.GetTextBoundField("Uraian", typeof(String)) );            
            return dc;
        }	

		public HashTableofParameterRow GetFilters( HttpContext page )
		{
		    HashTableofParameterRow hash = new HashTableofParameterRow();
		    hash.Add(ParameterRowValid49.GetRowLookupUnitkey(page, this));
		    // The bend lookup is added after the unit lookup, with refresh allowed and the extra
		    // argument 1.
		    hash.Add(ParameterRowValid49.GetRowLookupBend(page, this).SetAllowRefresh(true), 1);
		    return hash;
		}

        public override HashTableofParameterRow GetEntries( HttpContext page )
        {
            // The Kdstatus row offers the statuses that StattrsControl returns for "Bkbank" and
            // shows Lblstatus, but it cannot be edited. Uraian may be left empty.
            return new HashTableofParameterRow()
                .Add(new ParameterRow( "Kdstatus=Jenis Bukti", 12, StattrsControl.GetList("Bkbank"), "Kdstatus=Lblstatus", 0 ).SetEditable(false))
                .Add(new ParameterRowTextBox( page, this, "Nobuku=Nomor" ))
                .Add(new ParameterRowDate("Tglbuku=Tgl Buku", this))
                .Add(new ParameterRowMemo( page, this, "Uraian", true ).SetAllowEmpty(true));
        }
        #endregion
    }
}
