/*
 * Manages activity records that sit under a unit (Unitkey) and a program (Idprgrm), with a check
 * that the activity code Nukeg is unique within that pair. Validation runs through
 * GetFieldValidate, which names only Nukeg, and ValidateField, which ignores its index and calls
 * isUnikNukeg; that method queries with a fresh instance and throws on any match. SetFilterKey
 * copies Unitkey and Idprgrm from a parent object so new rows inherit them. Insert fills fixed
 * level and type values, generates Kdkeg_induk, renumbers Nukeg when Sinkron is set, then hands
 * off to the base Insert. Page and grid modes differ for admin and non-admin users.
 */
using System;
using System.Reflection;
using System.Collections;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteno.Valid49.Util;
using CoreNET.Common.BO;

namespace Talteno.Valid49.BO 
{
    [Serializable]
    public class MparkegControl : BaseDataControlUIUniqueFieldEntry
    {
        #region property

        private string _Kdperspektif;
        public string Kdperspektif
        {
            get { return _Kdperspektif; }
            set { _Kdperspektif = value; }
        }

        private string _Nmperspektif;
        public string Nmperspektif
        {
            get { return _Nmperspektif; }
            set { _Nmperspektif = value; }
        }


        private string _Ket;
        public string Ket
        {
            get { return _Ket; }
            set { _Ket = value; }
        }

        private string _Unitkey;
        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        private string _Nmunit;
        public string Nmunit
        {
            get { return _Nmunit; }
            set { _Nmunit = value; }
        }
        private string _Kdunit;
        public string Kdunit
        {
            get { return _Kdunit; }
            set { _Kdunit = value; }
        }

        private string _Nuprgrm;
        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
        }

        private string _Nmprgrm;
        public string Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }

        private string _ParentNukeg;
        public string ParentNukeg
        {
            get { return _ParentNukeg; }
            set { _ParentNukeg = value; }
        }

        private string _Kdkeg_induk;
        public string Kdkeg_induk
        {
            get { return _Kdkeg_induk; }
            set { _Kdkeg_induk = value; }
        }

        private string _Idprgrm;
        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }

        private string _Nmkegunit;
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }

        private string _Nukeg;
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }


        private string _Levelkeg;
        public string Levelkeg
        {
            get { return _Levelkeg; }
            set { _Levelkeg = value; }
        }


        private string _Type;
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        #endregion

        #region model overriding
        /// <summary>
        /// The index i is not used: every field checked goes through the same Nukeg uniqueness
        /// test, which either returns true or throws.
        /// </summary>
        public override bool ValidateField(int i)
        {
            return isUnikNukeg();
        }

        public override string[] GetFieldValidate()
        {
            return new string[] { "Nukeg" };
        }

        /// <summary>
        /// The lookup copies only Unitkey, Idprgrm and Nukeg onto a new instance, so this object's
        /// own fields and state are untouched by the query.
        /// </summary>
        private bool isUnikNukeg()
        {
            bool isUnik = true;
            MparkegControl mpr = new MparkegControl();
            mpr.Unitkey = this.Unitkey;
            mpr.Idprgrm = this.Idprgrm;
            mpr.Nukeg = this.Nukeg;

            // If View throws, the exception is swallowed and isUnik stays true, so a failed lookup
            // lets the code through as unique.
            try
            {
                IList Liste = mpr.View("Nukeg");
                isUnik = Liste.Count == 0;
            }
            catch (Exception)
            {
            }

            // A match never yields false: with Liste.Count of 1, isUnik becomes false and the
            // method throws, so callers see either true or an exception.
            if (!isUnik)
            {
                throw new Exception("Kode Kegiatan harus unik!");
            }
            return isUnik;
        }
        #endregion

        #region "UI Overriding"

        public IProperties GetProperties()
        {
            ViewListProperties p = (ViewListProperties)base.GetProperties();

            p.TitlePage = "POKOK Kegiatan";
            p.TitleList = "Kegiatan";
            p.TitleFilter = "";

            p.StatementLabelForDeleteList = "";
            p.StatementLabelForLoadList = "PK";
            p.StatementLabelForSaveList = "";
            p.StatementLabelForViewList = "All";

            p.FindFields = new string[] { "Kode", "Uraian", "Perspektif" };
            // Kdkeg_induk and Idprgrm form the key; Kdkeg_induk is generated in Insert rather than
            // typed by the user.
            p.PrimaryKeys = new string[] { "Kdkeg_induk", "Idprgrm" };
            p.ReadOnlyFields = new string[] { "Unitkey", "Idprgrm", "Kdkeg_induk" };

            p.WidthForm = "95%";
            // Kdperspektif may be left empty, so the perspective dropdown is optional.
            p.AllowNulls = new string[] { "Kdperspektif" };

            // Admins get a search page with a "new" state and a grid allowing select and view;
            // other users get a list page with the OPAGESTATE_NEW_GRIS state and select only.
            if (ConstantUI.StatusAdmin)
            {
                p.ModePage = 0 | Option.OPAGEMODE_SEARCH | Option.OPAGESTATE_NEW;
                p.ModeGrid = 0 | Option.OSELECT | Option.OVIEW;
            }
            else
            {
                p.ModePage = 0 | Option.OPAGEMODE_LIST | Option.OPAGESTATE_NEW_GRIS;
                p.ModeGrid = 0 | Option.OSELECT;
            }
            p.EntryStyle = 1;


            return p;
        }

        #endregion

        #region GridColumns Overriding

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();

            // Only the code column is a link field; the description column has no width argument.
            columns.Add(Fields.GetLinkBoundField("Nukeg=Kode", typeof(System.String), 10, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(System.String)));
            columns.Add(Fields.GetTextBoundField("Type=Tipe", typeof(System.String), 5, HorizontalAlign.Center));
            columns.Add(Fields.GetTextBoundField("Nmperspektif=Perspektif", typeof(System.String), 20));

            return columns;
        }

        #endregion

        #region Model Overriding

        public void SetFilterKey(BaseBO bo)
        {
             base.SetFilterKey(bo);
            // Both reads use reflection, so bo must expose public Unitkey and Idprgrm properties
            // holding strings. If either property is missing, GetProperty returns null and the
            // call throws NullReferenceException; a non-string value fails the cast.
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Idprgrm = (string)bo.GetType().GetProperty("Idprgrm").GetValue(bo, null);
        }

        public void Insert(string label)
        {
            // Level and type are fixed for every insert from this control: level "1" and type "D".
            Levelkeg = "1";
            Type = "D";
            // The key is generated before SetPrimaryKey and before base.Insert, so both later
            // steps see the new Kdkeg_induk on this object.
            Kdkeg_induk = NextkeyControl.GetNextkey(this);
            // Sinkron is bound to the checkbox that GetEntries adds only when Mode is 1; when it
            // is off, the Nukeg typed by the user is kept unchanged.
            if (Sinkron)
            {
                SetPrimaryKey();
            }
            base.Insert(label);
        }

        public void SetPrimaryKey()
        {
            // The "frmtkeg" setting chooses the number passed to GetNoUrut for Nukeg: "00" gives
            // 2, any other value gives 3. A null setting would throw on the Equals call.
            if (WebsetControl.GetValset(GetAdapter(), "frmtkeg").Equals("00"))
            {
                GetNoUrut(this,"Nukeg",2,"", ".");
            }
            else
            {
                GetNoUrut(this,"Nukeg",3,"", ".");
            }            
        }

        #endregion

        #region Virtual Properties Overriding
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow entries = new HashTableofParameterRow();

            // The code and description rows are created with true as their flag argument, while
            // the perspective row is built separately below.
            entries.Add(new ParameterRowTextBox(page, this, "Nukeg=Kode", true, 20));
            entries.Add(new ParameterRowMemo(page, this, "Nmkegunit=Uraian", true, 0));
            // The perspective dropdown is filled from JperspektifControl's list, storing
            // Kdperspektif and showing Nmperspektif.
            ParameterRow p = new ParameterRow("Kdperspektif=Perspektif", 12, BaseDataControl.GetList(new JperspektifControl()), "Kdperspektif=Nmperspektif", 60);
            entries.Add(p);
            // The Sinkron checkbox appears only in Mode 1, which is the only way the renumbering
            // in Insert can be switched on from the form.
            if (this.Mode == 1)
            {
                entries.Add(new ParameterRowCek("Sinkron=Sinkronisasi", this));
            }

            return entries;
        }
        #endregion
    }
}
