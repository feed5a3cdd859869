/*
 * Provides list and entry screens for Nilai amounts recorded per account and unit, and a subclass
 * that shows them with different labels and titles. Insert accepts only an account key whose part
 * after the hyphen is D, and stores the part before it as Mtgkey. SetPageKey takes the stage code
 * from session. SetParamKey pushes the unit, the stage and, depending on the userkeg setting and
 * the user's group, user restrictions into lookup controls whose type name contains Kegunit.
 * FilterClick clears the activity fields when the unit filter button is used, so an earlier
 * activity selection does not carry over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SaldorlaluControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        private string _Jenis;
        public string Jenis{get{return _Jenis;} set{_Jenis=value;}}
        private string _Kdper;
        public string Kdper{get{return _Kdper;} set{_Kdper=value;}}
        private string _Mtgkey;
        public string Mtgkey{get{return _Mtgkey;} set{_Mtgkey=value;}}
        private string _Nmper;
        public string Nmper{get{return _Nmper;} set{_Nmper=value;}}
        private string _Type;
        public string Type{get{return _Type;} set{_Type=value;}}
        private string _Kdunit;
        public string Kdunit{get{return _Kdunit;} set{_Kdunit=value;}}
        private string _Nmunit;
        public string Nmunit{get{return _Nmunit;} set{_Nmunit=value;}}
        private string _Unitkey;
        public string Unitkey{get{return _Unitkey;} set{_Unitkey=value;}}
        private decimal _Nilai;
        public decimal Nilai{get{return _Nilai;} set{_Nilai=value;}}
        private string _Kdtahap;
        public string Kdtahap{get{return _Kdtahap;} set{_Kdtahap=value;}}
        private string _Nmkegunit;
        public string Nmkegunit{get{return _Nmkegunit;} set{_Nmkegunit=value;}}
        private string _Kdkegunit;
        public string Kdkegunit{get{return _Kdkegunit;} set{_Kdkegunit=value;}}
        private string _Nukeg;
        public string Nukeg{get{return _Nukeg;} set{_Nukeg=value;}}
        
         /// <summary>
         /// Passes straight through to the base View; SallorlaluControl replaces it to use its own
         /// label.
         /// </summary>
         public IList View(string label)
        {
            IList list = base.View(label);
            return list;
        }

        public void Insert(string label)
        {
            // Parameter.Key holds an account key and a level joined by a hyphen. For example,
            // "123-D" gives Mtgkey "123", and because empty parts are dropped, "123--D" gives the
            // same result. A key with no hyphen leaves a single element, so keys[1] throws
            // IndexOutOfRangeException.
            String[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (keys[1].Trim().Equals("D"))
            {
                this.Mtgkey = keys[0];
                base.Insert(label);
            }
            else throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
        }

        /// <summary>
        /// Any failure during update is passed on to the caller.
        /// </summary>
        public int Update(string label)
        {
            int hasil = 0;
            try
            {
                hasil = base.Update(label);
            }
            catch (Exception)
            {
                throw;
            }
            return hasil;
        }

        public void SetPageKey(HttpContext page)
        {
            // A missing KDTAHAP session value leaves Kdtahap null; a non-string value makes the
            // cast throw.
            this.Kdtahap = (String) page.Session["KDTAHAP"];
        }

        public void SetParamKey(IDataControl dc)
        {
            // Any exception is discarded, including the NullReferenceException raised when dc
            // lacks one of the named properties, so dc can be left partly filled.
            try
            {
                // Only controls whose type name contains Kegunit are changed; any other control is
                // left as it is.
                if (dc.GetType().Name.Contains("Kegunit"))
                {
                    WebuserControl webuserControl = (WebuserControl)this.GetAdapter().Session["DataUser"];
                    UserkegControl userkegControl = new UserkegControl();
                    userkegControl.Userid = ((BaseDataControlUI)webuserControl).Userid.Trim();
                    // Loads the user's Userkeg record by primary key to get Unituserid; a null
                    // Unituserid is turned into an empty string.
                    userkegControl.Load("PK");
                    String paramUserid = ((BaseDataControlUI)webuserControl).Userid.Trim();
                    String paramUnituserid = userkegControl.Unituserid == null ? "" : userkegControl.Unituserid;
                    // The user and unit-user restrictions apply only when the userkeg setting is Y
                    // and the user's group id is not 1; otherwise both are set to empty strings.
                    if (WebsetControl.GetValset(this.GetAdapter(),"userkeg").Equals("Y") && !webuserControl.Groupid.Trim().Equals("1"))
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, paramUserid, null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, paramUnituserid, null);
                    }
                    else
                    {
                        dc.GetType().GetProperty("Userid").SetValue(dc, "", null);
                        dc.GetType().GetProperty("Unituserid").SetValue(dc, "", null);
                    }

                    // Unit and stage are copied whichever branch ran, so SetPageKey should run
                    // first for Kdtahap to be filled.
                    dc.GetType().GetProperty("Unitkey").SetValue(dc, Unitkey, null);
                    dc.GetType().GetProperty("Kdunit").SetValue(dc, Kdunit, null);
                    dc.GetType().GetProperty("Kdtahap").SetValue(dc, Kdtahap, null);
                }
            }
            catch (Exception) { }
        }

        public void FilterClick(object sender)
        {
            // Only a filter button whose CommandArgument mentions Kdunit clears the three activity
            // fields; other filter buttons leave them unchanged.
            if (((ImageButton)sender).CommandArgument.Contains("Kdunit"))
            {
                this.Kdkegunit = "";
                this.Nukeg = "";
                this.Nmkegunit = "";
            }
        }
        
        public IProperties GetProperties()
        {
            // No PrimaryKeys are set here, Kdkegunit may be left empty, and the account fields and
            // Unitkey are read-only.
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "Realisasi LRA13 Tahun Lalu - Belanja";
            props.TitleList = "Realisasi LRA13 Tahun Lalu - Belanja";
            props.TitleFilter = "Unit Organisasi";
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";            
            props.FindFields = new string[] { "Kode", "Uraian"};
            props.ReadOnlyFields = new string[] { "Kdper", "Nmper", "Type", "Unitkey", "Mtgkey" };            
            props.Footers = new int[] { 0, 2, 1 };
            props.WidthForm = "80%";
            props.ModeGrid = 6;
            props.ModePage = 23;
            props.EntryStyle = 2;
            props.AllowNulls = new string[] { "Kdkegunit" };
            return props;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection cols = new DataControlFieldCollection();
            cols.Add(Fields.GetTextBoundField("Kdper=Kode",typeof(String),15));				
            cols.Add(Fields.GetTextBoundField("Nmper=Uraian",typeof(String)));				
            cols.Add(Fields.GetTextBoundField("Nilai",typeof(decimal), 20));
            return cols;
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow list = new HashTableofParameterRow();
            ParameterRow p = ParameterRowValid49.GetRowLookupUnitkey(page, this, false);
            list.Add(p.SetAllowRefresh(true));            
            return list;
        }        

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            // Jenis is set to the string 50 every time the entry rows are built, before the
            // account lookup row is created.
            this.Jenis = 50.ToString();
            HashTableofParameterRow list = new HashTableofParameterRow();
            list.Add(ParameterRowValid49.GetRowLookupAllMatangnrc(page,this,false));
            list.Add(new ParameterRowNumeric(page,this,"Nilai",50));            
            return list;
        }
    }

    [Serializable]
    public class SallorlaluControl : SaldorlaluControl, IDataControlUI
    {
        public SallorlaluControl()
        {
            // Uses Saldorlalu as its XMLName, while View and GetProperties change the labels and
            // titles used.
            this.XMLName = "Saldorlalu";
        }

        public IList View(string label)
        {
            // Ignores the label argument and always views with the Lolalu label, passing this
            // control.
            return base.View("Lolalu",this);
        }

        public new IProperties GetProperties()
        {
            ViewListProperties props = (ViewListProperties)base.GetProperties();
            props.TitlePage = "Realisasi LO Tahun Lalu - Belanja";
            props.TitleList = "Realisasi LO Tahun Lalu - Belanja";
            // Keeps every base setting and changes only the titles and LookupLabelQuery.
            props.LookupLabelQuery = "Sallorlalu";
            return props;
        }
    }
}
