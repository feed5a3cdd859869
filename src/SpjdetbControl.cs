/*
 * Holds the financing detail lines of an SPJ, keyed by SPJ number, unit and account fields. The
 * parent PspjControl passes its unit, SPJ number and Tglsah through SetFilterKey. SetPageKey fills
 * Idxkode, Kdtahap and Position from the request and session, and fixes Nojetra to "41".
 * GetProperties uses the parent's draft state and Tglsah to decide whether the grid can be edited.
 * GetColumns, SetSelectableValues and GetEntries build the list and entry form, including a fund
 * dropdown that binds Nmdana as text and Kddana as value.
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
    /// <summary>
    /// <para>[ White Paper ]</para>
    /// <para>Business Object: SPJDETB (SPJDETBControl). Object Class</para>
    /// </summary>
    [Serializable()]
    public class SpjdetbControl : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Properties

        private string _Mtgkey;
        /// <summary>
        /// <para>Field Description: MTGKEY</para>
        /// </summary> 
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        private decimal _Nilai;
        /// <summary>
        /// <para>Field Description: NILAI</para>
        /// </summary> 
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        private string _Nojetra;
        /// <summary>
        /// <para>Field Description: NOJETRA</para>
        /// </summary> 
        public string Nojetra
        {
            get { return _Nojetra; }
            set { _Nojetra = value; }
        }

        private string _Nospj;
        /// <summary>
        /// <para>Field Description: NOSPJ</para>
        /// </summary> 
        public string Nospj
        {
            get { return _Nospj; }
            set { _Nospj = value; }
        }

        private string _Unitkey;
        /// <summary>
        /// <para>Field Description: UNITKEY</para>
        /// </summary> 
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Kddana;
        /// <summary>
        /// <para>Field Description: KDDANA</para>
        /// </summary> 
        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }

        private int _Idxkode;
        /// <summary>
        /// <para>Field Description: IDXKODE</para>
        /// </summary> 
        public int Idxkode
        {
            get { return _Idxkode; }
            set { _Idxkode = value; }
        }

        private string _Kdpers;
        /// <summary>
        /// <para>Field Description: KDPERS</para>
        /// </summary> 
        public string Kdpers
        {
            get { return _Kdpers; }
            set { _Kdpers = value; }
        }

        private string _Kdper;
        /// <summary>
        /// <para>Field Description: KDPER</para>
        /// </summary> 
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Nmper;
        /// <summary>
        /// <para>Field Description: NMPER</para>
        /// </summary> 
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        private string _Type;
        /// <summary>
        /// <para>Field Description: TYPE</para>
        /// </summary> 
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Nmdana;
        /// <summary>
        /// <para>Field Description: NMDANA</para>
        /// </summary> 
        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }

        /// <summary>
        /// Defaults to the DateTime default value. GetProperties treats any other value as already
        /// signed off.
        /// </summary>
        private DateTime _Tglsah = new DateTime();
        /// <summary>
        /// <para>Field Description: TGLSAH</para>
        /// </summary> 
        public DateTime Tglsah
        {
            get { return _Tglsah; }
            set { _Tglsah = value; }
        }

        private string _Kdtahap;
        /// <summary>
        /// <para>Field Description: KDTAHAP</para>
        /// </summary> 
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }

        private string _Kdkegunit;
        /// <summary>
        /// <para>Field Description: Kdkegunit</para>
        /// </summary> 
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }

        /// <summary>
        /// Set in SetPageKey from the session link value. It has no other use in this class.
        /// </summary>
        private int _Position;
        /// <summary>
        /// <para>Field Description: Position</para>
        /// </summary> 
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }


        #endregion

        /// <summary>
        /// Only delegates to the base insert. It adds no checks or derived values.
        /// </summary>
        public void Insert(string label)
        {
            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            // Overrides the base properties with titles, the "PK" load label, the "All" view label
            // and the read-only fields. The read-only fields include Nilai, Kdper and Nmper.
            ViewListProperties props = (ViewListProperties)base.GetProperties();

            //Title
            props.TitlePage = "SPJ - Pembiayaan";
            props.TitleList = "Rincian Pembiayaan";
            props.TitleFilter = "Unit Organisasi";

            //Labels
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";

            //Lookup fields
            props.FindFields = new string[] { "Kode", "Uraian" };

            //Readonlys
            props.ReadOnlyFields = new string[] { 
                "Nospj"
                , "Unitkey"
                , "Nojetra"
                , "Idxkode"
                , "Kdper"
                , "Nmper"
                , "Nilai"
            };

            //Other properties
            props.WidthForm = "80%";

            // ModePage is 22 in all three branches. Only ModeGrid changes: it is 4 only when
            // PspjControl.ModeDraft(this) is true and Tglsah still holds the default value. A
            // signed-off draft or a non-draft parent gets ModeGrid 0.
            if (PspjControl.ModeDraft(this))
            {
                if (this.Tglsah != new DateTime())
                {
                    props.ModePage = 22;
                    props.ModeGrid = 0;
                }
                else
                {
                    props.ModePage = 22;
                    props.ModeGrid = 4;
                }
            }
            else
            {
                props.ModePage = 22;
                props.ModeGrid = 0;
            }

            //Footers
            props.Footers = new int[] { 0, 0, 2, 1 };
            // The two link titles line up with the detail pages named "Rincian" and "Pajak".
            props.TitleLinks = new string[] { "Rincian", "Pajak" };

            props.EntryStyle = 1;
            return props;
        }

        public override DataControlFieldCollection GetColumns()
        {
            // There are four columns: code, description, fund and amount. The fund column is a
            // list column showing Nmdana and keyed on Kddana, and SetSelectableValues supplies its
            // choices.
            DataControlFieldCollection col = new DataControlFieldCollection();
            col.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string)));
            col.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));

            //Manual
            col.Add(Fields.GetTextBoundField("Nmdana=Sumber Dana", typeof(string), 15).SetIsList(true).SetKeyField("Kddana"));
            col.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return col;
        }

        /// <summary>
        /// Acts only when field is "Nmdana", and any other field leaves the dropdown untouched.
        /// Both branches bind Nmdana as text and Kddana as value, so either source must expose
        /// those two properties.
        /// </summary>
        public void SetSelectableValues(DropDownList ddl, string field)
        {
            /**
             * Selaku List Header maka ini harus di set di dalam Entry Key to ALL. disesuaikan dengan field yang akan di tampilkan. Dalam hal ini adalah Nmdana.
             * 
            */
            if (field == "Nmdana")
            {
                // When the web setting "sbdana" returns "Y", the funds come from SbdanabControl,
                // filtered by this row's unit, the current stage and Mtgkey. Any other value lists
                // every JdanaControl row unfiltered.
                if (WebsetControl.GetValset(GetAdapter(), "sbdana").Equals("Y"))
                {
                    SbdanabControl c = new SbdanabControl();
                    c.Unitkey = Unitkey;
                    c.Kdtahap = TahapControl.GetTahapan(GetAdapter());
                    c.Mtgkey = Mtgkey;
                    // The cast to BaseDataControl calls the base View with label "All".
                    IList ilist = ((BaseDataControl)c).View("All");
                    ddl.DataTextField = "Nmdana";
                    ddl.DataValueField = "Kddana";
                    ddl.DataSource = ilist;
                    ddl.DataBind();
                }
                else
                {
                    JdanaControl c = new JdanaControl();
                    IList ilist = ((BaseDataControl)c).View("All");
                    ddl.DataTextField = "Nmdana";
                    ddl.DataValueField = "Kddana";
                    ddl.DataSource = ilist;
                    ddl.DataBind();
                }
            }
        }

        /// <summary>
        /// Throws InvalidCastException if bo is not a PspjControl. The values are copied as they
        /// are, without trimming.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            /**
             * Hasil dari inherit object must have its own defined class Id
             */

            base.SetFilterKey(bo);
            Unitkey = ((PspjControl)bo).Unitkey;
            Nospj = ((PspjControl)bo).Nospj;
            // Copied so that GetProperties can tell a signed-off SPJ from an open one.
            Tglsah = ((PspjControl)bo).Tglsah;
        }

        public void SetPageKey(HttpContext page)
        {
            /**
             * Hasil dari object akan mengeset Primary Key untuk beberapa data. Biasanya sesuai dari session Userid dan Passw.
             * 
            */
            try
            {
                // Each step can throw, and the empty catch hides it, so every later assignment is
                // skipped. A non-numeric "kode" such as "abc" leaves all four fields unchanged. A
                // missing session link value makes int.Parse(null) throw after Idxkode and Kdtahap
                // are set, so Position and Nojetra keep their earlier values.
                Idxkode = int.Parse(page.Request["kode"]);
                Kdtahap = (string)page.Session["KDTAHAP"];
                int Link2 = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                Position = Link2;
                Nojetra = "41";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds three entry rows in this order: the account lookup from
        /// ParameterRowValid49.GetRowLookupDaskSpj, an editable fund dropdown, and a text box for
        /// Nilai. The dropdown always lists every JdanaControl row and ignores the "sbdana" setting
        /// used by SetSelectableValues.
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow ht = new HashTableofParameterRow();
            ht.Add(ParameterRowValid49.GetRowLookupDaskSpj(page, this, true));
            ht.Add(new ParameterRow("Kddana=Dana", 12, BaseDataControl.GetList(new JdanaControl()), "Kddana=Nmdana", 40).SetEditable(true));
            ht.Add(new ParameterRowTextBox(page, this, "Nilai", true, 50));
            return ht;
        }
    }
}
