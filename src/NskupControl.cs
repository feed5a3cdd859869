/*
 * Binds records of Pagu and Nilai amounts keyed by Unitkey and Kdtahap to list, entry and lookup
 * screens, through three classes that share one set of fields. NskupControl reads its list with
 * the "Pagu" statement. When that read is empty and Kdtahap is "1", it seeds rows with the
 * "InsertPaguSkpd" procedure. NskuppaguControl and NskuppaguDetControl reuse it with "Nskup" as
 * XMLName and supply their own columns, entries and titles. Every save goes through Update, which
 * first reads the session's current object (ConstantApp.SESSION_CURRENT_OBJECT) to fill
 * Prevunitkey, so that object must be stored before any save.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web;

using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;


namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Beyond the stored fields, Prevunitkey carries the Unitkey of the object being edited, and
    /// Unitkeyskpd and Kdunitskpd carry a parent's keys copied in by
    /// NskuppaguDetControl.SetFilterKey.
    /// </summary>
    [Serializable()]
    public class NskupControl : BaseDataControlUIEntry
	{

        #region implemented properti

        private string _Kdtahap; 
		private decimal _Pagu; 
		private decimal _Nilai; 
		/// <summary>
		/// Filled just before a save: by Update from the session object's Unitkey (or from
		/// Unitkeyskpd at level "4"), and by Delete from this object's own Unitkey.
		/// </summary>
		private string _Prevunitkey; 
		private string _Unitkey; 
		private string _Kdunit; 
		private string _Nmunit; 
		/// <summary>
		/// Parsed from the "kode" request value in SetPageKey; the values 3 and 5 select a
		/// different unit lookup in GetEntries.
		/// </summary>
		private int _Idxkode; 
		private string _Unitkeyskpd; 
		private string _Kdunitskpd; 
		/// <summary>
		/// A value of "4" makes Update issue a second save with the "Paguskpd" statement.
		/// </summary>
		private string _Kdlevel; 

        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        public decimal Pagu
        {
            get { return _Pagu; }
            set { _Pagu = value; }
        }

        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        public string Prevunitkey
        {
            get { return _Prevunitkey; }
            set { _Prevunitkey = value; }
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

        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        public string Unitkeyskpd
        {
            get { return _Unitkeyskpd; }
            set { _Unitkeyskpd = value; }
        }

        public string Kdunitskpd
        {
            get { return _Kdunitskpd; }
            set { _Kdunitskpd = value; }
        }

        public string Kdlevel
        {
            get { return _Kdlevel; }
            set { _Kdlevel = value; }
        }

        #endregion

        /// <summary>
        /// Inserts go through Update, so they also need the session's current object and take its
        /// Unitkey as Prevunitkey.
        /// </summary>
        public void Insert(String label)
        {
            this.Update(label);
        }

        public IList View(String label)
        {
           
           
            NskupControl bo = new NskupControl();

            bo.Kdtahap = this.Kdtahap;

            // The label argument is ignored: every call reads with "Pagu", using this object's
            // fields as the filter.
            IList lbo = base.View("Pagu", this);
            // When nothing comes back and Kdtahap is "1", the procedure runs on a fresh object
            // that carries only Kdtahap, and its own result is returned rather than a second read.
            // For any other Kdtahap, the null or empty list is returned as it is.
            if (lbo == null || lbo.Count == 0)
            {
                if (Kdtahap == "1")
                 lbo = bo.ExecSP("InsertPaguSkpd");
            }

            return lbo;
        }

        public void InsertUpdate()
        {
            // Only Unitkey, Nilai, Pagu and Kdtahap are copied, so the "InsertUpdate" procedure
            // sees every other field at its default value.
            NskupControl bo = new NskupControl();

            bo.Unitkey = this.Unitkey;
            bo.Nilai = this.Nilai;
            bo.Pagu = this.Pagu;
            bo.Kdtahap = this.Kdtahap;
            bo.ExecSP("InsertUpdate");
        }

        private void UpdateParent()
        {
            // Recomputes the parent's Pagu as the sum over rows whose Unitkey and Kdunit both trim
            // to empty; for example, two such rows with Pagu 100 and 250 give 350. Any exception
            // raised along the way is caught and discarded.
            try
            {
                Parameter = new ParamaterBO();
                IList lbo = View("All");
                decimal total = 0;
                foreach (NskupControl bo in lbo)
                {
                    if ((String.Concat(bo.Unitkey.Trim() , bo.Kdunit.Trim() )) == "")
                    {
                        total += bo.Pagu;
                    }
                }


                NskuppaguControl bop = new  NskuppaguControl();
                bop.Unitkey = Unitkeyskpd;
                bop.Kdtahap = Kdtahap;
                bop.Load("PK");
                // The clone is stored as the session's current object before saving because Update
                // reads that object to fill Prevunitkey. It is cloned before Pagu is overwritten,
                // so it keeps the loaded value.
                GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT] = bop.Clone();
                bop.Pagu = total;
                bop.Update("");
            }
            catch (Exception)
            {
                
            }
           
        }

        public int Update(String label)
        {

            int ret = 0;
            // The session object must be present and must be an NskupControl or a subclass;
            // otherwise the cast or pbo.Unitkey throws before anything is saved.
            NskupControl pbo = (NskupControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
            this.Prevunitkey = pbo.Unitkey;
            ret = base.Update(label);
                      



            // At level "4", a second save with "Paguskpd" follows. It is keyed by Unitkeyskpd,
            // restores Kdlevel from the session object, and its count replaces the first save's
            // count.
            if (this.Kdlevel == "4")
            { 
                Prevunitkey = this.Unitkeyskpd;
                Kdlevel = pbo.Kdlevel;
                return base.Update("Paguskpd"); 
            }

            return ret; ;
            ;
        }

        public int Delete(String label)
        {
            // Delete calls base.Update with the "Nilai" statement and never uses its label;
            // Prevunitkey ends up as this row's own Unitkey.
            NskupControl bo = new NskupControl();
            bo.Unitkey = Unitkey;
            this.Prevunitkey = bo.Unitkey;
            return base.Update("Nilai");
        }

        public IProperties GetProperties()
        {
           
            ViewListProperties p =(ViewListProperties) base.GetProperties();
            p.TitlePage = "SK UP";
            p.TitleList = "SK UP";
            p.TitleFilter = "Struktur Organisasi";
            p.FindFields = new String[] { "Kode", "Uraian" };
            // Unitkey and Kdtahap together identify a row for loading and saving.
            p.PrimaryKeys = new String[] { "Unitkey", "Kdtahap" };
            p.WidthForm = "80%";

            p.ModeGrid = 4;
            p.ModePage = 26;
            return p;

        }

       
        public override DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection columns = new System.Web.UI.WebControls.DataControlFieldCollection(); 
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdunit=Kode", typeof(string), 15));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmunit=Uraian", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nilai", typeof(decimal),15));
            


           
            return columns;

        }

        public void SetPageKey(HttpContext page)
        {
            // int.Parse throws when "kode" is missing or is not an integer, so the page must
            // always pass it; Kdtahap comes from the "KDTAHAP" session entry.
            this.Idxkode = int.Parse(page.Request["kode"]);
            this.Kdtahap = (String)page.Session["KDTAHAP"];
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow keys = new HashTableofParameterRow();

            // Kode values 3 and 5 build the lookup with the extra flag arguments, and all other
            // values use the shorter overload; both versions allow refresh.
            if (Idxkode == 5 || Idxkode == 3)
                keys.Add(ParameterRowValid49.GetRowLookupUnitkey(page, (IDataControl)this,false,false,true).SetAllowRefresh(true), 1);
            else
                keys.Add(ParameterRowValid49.GetRowLookupUnitkey(page, (IDataControl)this,false).SetAllowRefresh(true), 1);

            // Nilai is the only amount edited here; Pagu is entered through the subclasses.
            keys.Add(new ParameterRowNumeric(page, this, "Nilai", 50 ));
            return keys;
        }

	}

    /// <summary>
    /// Lists Pagu with a link on Kdunit and a non-editable unit lookup. It inherits View and Update
    /// from NskupControl, so the same "Pagu" read and session rules apply.
    /// </summary>
    [Serializable()]
    public class NskuppaguControl : NskupControl
    {
        public NskuppaguControl()
        {
            XMLName = "Nskup";
        }


        public void SetPageKey(HttpContext page)
        {

            // Reads only KDTAHAP, so Idxkode is not set by this method.
            this.Kdtahap = (String)page.Session["KDTAHAP"];
        }

        public override DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection columns = new System.Web.UI.WebControls.DataControlFieldCollection();
            columns.Add(CoreNET.Common.UI.Fields.GetLinkBoundField("Kdunit=Kode", typeof(string), 15));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmunit=Uraian", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Pagu", typeof(decimal), 15));

            return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow keys = new HashTableofParameterRow();
            keys.Add(ParameterRowValid49.GetRowLookupUnitkey(page,(IDataControl)this,true).SetEditable(false));
            keys.Add(new ParameterRowNumeric(page, this, "Pagu", 50));
            return keys;
        }

        /// <summary>
        /// Declared with new, so it applies only when called through this type; a call through an
        /// NskupControl reference gets the "SK UP" titles. The base primary keys Unitkey and
        /// Kdtahap stay in place.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Pagu SKPD";
            p.TitleList = "Pagu SKPD";
            p.TitleFilter = "Struktur Organisasi";
            p.FindFields = new String[] { "Kode", "Uraian","Nilai" };
            
            p.WidthForm = "80%";

            p.ModeGrid = 4;
            p.ModePage = 26;
            p.Footers = new int[] { 0, 2, 1 };
            return p;
        }
    }

    /// <summary>
    /// Detail list under a selected parent. The parent's Unitkey and Kdunit arrive through
    /// SetFilterKey and serve as this list's primary keys.
    /// </summary>
    [Serializable()]
    public class NskuppaguDetControl : NskupControl
    {
        public IList View(String label)
        {
            NskupControl biro = new NskupControl();

            biro.Kdtahap = this.Kdtahap;
            biro.Unitkey = this.Unitkey;

            // Because lbo starts as null, the check always passes. With Kdtahap "1",
            // "InsertPaguSkpd" runs with Kdtahap and Unitkey on every call, before the "Pagudet"
            // read, and its result is discarded.
            IList lbo = null;
            if (lbo == null || lbo.Count == 0)
            {
                if (Kdtahap == "1")
                    lbo = biro.ExecSP("InsertPaguSkpd");
            }



            return base.View("Pagudet", this);
        }


        public NskuppaguDetControl()
        {
            XMLName = "Nskup";

           
        }

        public void SetPageKey(HttpContext page)
        {

            this.Kdtahap = (String)page.Session["KDTAHAP"];
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);

            // Reflection requires the parent to expose string properties named Unitkey and Kdunit;
            // if either is missing, GetProperty returns null and the call throws.
            Unitkeyskpd = (String)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Kdunitskpd = (String)bo.GetType().GetProperty("Kdunit").GetValue(bo, null);
        }

        public void SetPrimaryKey()
        {
        }

        public override DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection columns = new System.Web.UI.WebControls.DataControlFieldCollection();
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Kdunit=Kode", typeof(string), 15));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Nmunit=Uraian", typeof(string)));
            columns.Add(CoreNET.Common.UI.Fields.GetTextBoundField("Pagu", typeof(decimal), 15));

            return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow keys = new HashTableofParameterRow();
            keys.Add(ParameterRowValid49.GetRowLookupUnitkey(page,(IDataControl)this,true).SetEditable(false));
            keys.Add(new ParameterRowNumeric(page, this, "Pagu", 50));

            return keys;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();
            p.TitlePage = "Pagu Unit Kerja";
            p.TitleList = "Pagu Unit Kerja";
            p.TitleFilter = "Struktur Organisasi";
            

            p.FindFields = new String[] { "Uraian", "Nilai" };

            p.PrimaryKeys = new String[] { "Unitkeyskpd","Kdunitskpd" };
            p.WidthForm = "80%";

            p.PageSize = 15;

           p.RefreshParent = true;

            p.ModeGrid = 4;
            p.ModePage = 26;
            p.Footers = new int[] { 0, 2, 1 };
            return p;
        }

        /// <summary>
        /// Being private, this method is bound only by code inside this class; calls from outside
        /// through this type reach NskupControl.Update. It always saves with "Paguskpd" whatever
        /// the label, after taking Prevunitkey from the session object.
        /// </summary>
        private int Update(String label)
        {

            NskupControl ibo = (NskupControl)GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];

            this.Prevunitkey = ibo.Unitkey;
            return base.Update("Paguskpd"); ;
        }
    }
}
