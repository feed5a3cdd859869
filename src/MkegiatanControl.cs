/*
 * Entry control for kegiatan records whose primary key is Kdkegunit plus Idprgrm, shown to users
 * by the code Nukeg. GetFieldValidate names Nukeg, and ValidateField checks that no other row with
 * the same Unitkey and Idprgrm uses it. SetFilterKey copies Unitkey and Idprgrm from the parent
 * object. Insert fixes Levelkeg to "1" and Type to "D" and draws Kdkegunit from NextkeyControl.
 * When Sinkron is set, Insert also regenerates Nukeg through SetPrimaryKey. MsubkegiatanControl
 * derives from this class and reuses its fields and steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CoreNET.Common.Base;
using System.Web.UI.WebControls;
using CoreNET.Common.UI;
using Talteno.Valid49.BO;
using Talteno.Valid49.Util;
using System.Web;
using CoreNET.Common.BO;
namespace Talteno.Valid49.BO
{
    [Serializable]
    public class MkegiatanControl : BaseDataControlUIUniqueFieldEntry, IDataControlUIUniqueFieldEntry
    {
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

        private string _Kdkegunit;
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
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

        private string _Kdkeg_induk;
        public string Kdkeg_induk
        {
            get { return _Kdkeg_induk; }
            set { _Kdkeg_induk = value; }
        }
        /// <summary>
        /// The index i is ignored; every call runs the same Nukeg check.
        /// </summary>
        public override bool ValidateField(int i)
        {
            return this.isUnikNukeg();
        }
        public override string[] GetFieldValidate()
        {
            return new string[] { "Nukeg" };
        }

        /// <summary>
        /// Copies only Unitkey, Idprgrm and Nukeg onto a fresh instance so the "Nukeg" view filters
        /// on those three, and any row found counts as a clash. An exception from View is swallowed
        /// and leaves retvalue true, so a failing query passes. A clash surfaces as the thrown
        /// exception, which means the method only ever returns true.
        /// </summary>
        private bool isUnikNukeg()
        {
            bool retvalue = true;
            MkegiatanControl mkeg = new MkegiatanControl();
            mkeg.Unitkey = this.Unitkey;
            mkeg.Idprgrm = this.Idprgrm;
            mkeg.Nukeg = this.Nukeg;
           try
            {
                IList rows = mkeg.View("Nukeg");
                retvalue = rows.Count == 0;
            }
            catch (Exception)
            {
            }

           if (!retvalue)
               throw new Exception("Kode Kegiatan harus unik!");

            return retvalue;
        }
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
            p.FindFields = new string[] { "Kode", "Uraian","Perspektif"};
            // The keys are Kdkegunit and Idprgrm, not Nukeg. Nukeg's uniqueness is enforced only
            // by isUnikNukeg.
            p.PrimaryKeys = new string[] {"Kdkegunit", "Idprgrm"};
            p.ReadOnlyFields = new string[]{"Unitkey",
                "Idprgrm",
                "ParentNukeg"
            };
            p.WidthForm = "95%";
            // Kdperspektif and Kdkeg_induk may be left null; the form's perspektif dropdown is
            // therefore optional.
            p.AllowNulls = new string[] { "Kdperspektif","Kdkeg_induk" };



            // ConstantUI.StatusAdmin is a static flag, not instance state. When it is set, the
            // grid is read-only with paging; otherwise the grid shows edit and delete buttons on a
            // ValidStatementOnly page.
            if (ConstantUI.StatusAdmin)
            {
                p.ModePage = ModePageList.ValidOnly;
                p.ModeGrid = ModeGridList.ReadOnlyAndPaging;

            }
            else
            {
                p.ModePage = ModePageList.ValidStatementOnly;
                p.ModeGrid = ModeGridList.ReadOnlyAndEditAndDeleteButton;

            }

            p.EntryStyle = EntryStyle.OneByOne;
            return p;
        }
        
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dc = new DataControlFieldCollection();
            // In FULL mode the code column is a link; in any other mode it is centred plain text.
            if (Talteno.Valid49.Util.Option.Mode == ModeUraianKegiatan.FULL) {
                dc.Add(Fields.GetLinkBoundField("Nukeg=Kode", typeof(string), 10, HorizontalAlign.Center));
            }
            else {
                dc.Add(Fields.GetTextBoundField("Nukeg=Kode", typeof(string), 10, HorizontalAlign.Center));
            }
            dc.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(string)));

            dc.Add(Fields.GetTextBoundField("Type=Tipe", typeof(string), 5, HorizontalAlign.Center));
            dc.Add(Fields.GetTextBoundField("Nmperspektif=Perspektif", typeof(string), 20));

            return dc;
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Idprgrm = (string)bo.GetType().GetProperty("Idprgrm").GetValue(bo,null);
        }
        public void Insert(string label)
        {
            // All of these are assigned before base.Insert so the stored row carries them.
            // Kdkegunit comes from NextkeyControl on every insert, so a value set by the caller is
            // replaced.
            this.Levelkeg = "1";
            this.Type = "D";
            this.Kdkegunit = NextkeyControl.GetNextkey(this);

            // Sinkron is offered only in Modify mode (see GetEntries), so whether Nukeg is
            // regenerated here depends on Sinkron's current value on this instance.
            if (this.Sinkron)
                this.SetPrimaryKey();
            
            base.Insert(label);
        }

        public void SetPrimaryKey()
        {
            // The "frmtkeg" setting picks the length passed to GetNoUrut: "00" gives 2, and any
            // other value gives 3. The remaining arguments are "" and ".".
            if (WebsetControl.GetValset(GetAdapter(), "frmtkeg").Equals("00"))
                GetNoUrut(this, "Nukeg", 2, "", ".");
            else
                GetNoUrut(this, "Nukeg", 3, "", ".");
        }
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();
            row.Add(new ParameterRowTextBox(page, this, "Nukeg=Kode", true, 20));
            row.Add(new ParameterRowMemo(page, this, "Nmkegunit=Uraian", true, 0));
            // The perspektif choices come from JperspektifControl.GetList on a new instance,
            // listed as Kdperspektif and Nmperspektif, with widths 12 and 60.
            ParameterRow pr = new ParameterRow("Kdperspektif=Perspektif", 12, JperspektifControl.GetList(new JperspektifControl()), "Kdperspektif=Nmperspektif", 60);
            row.Add(pr);
            

            // The Sinkron checkbox exists only when editing, so a new record cannot request
            // renumbering from the form.
            if (this.Mode == FormMode.Modify)
                row.Add(new ParameterRowCek("Sinkron=Sinkronisasi", this));

            return row;
        }
    }
}
