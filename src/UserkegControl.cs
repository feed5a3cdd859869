/*
 * Holds a row that links a user's unit to a Kdkegunit, Mtgkey and Type entry, with the list,
 * filter and column settings for showing and adding such rows. FilterClick fills Unitkey from the
 * chosen user's web account. Insert copies Unitkey into Unituserid and takes Kdkegunit, Mtgkey and
 * Type from the selected Parameter.Key, not from form fields. SetPageKey copies the session's
 * KDTAHAP value into Kdtahap.
 */
using System;
using System.Web;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Talteno.Valid49.Util;
using System.Web.UI.WebControls;
namespace Talteno.Valid49.BO
{
    [Serializable]
    public class UserkegControl : BaseDataControlUI
    {
        private string _Nama;
        private string _Nip;
        private string _Kdkegunit;
        private string _Nmkegunit;
        private string _Nukeg;
        private string _Mtgkey;
        private string _Idprgrm;
        private string _Nmprgrm;
        private string _Nuprgrm;
        private string _Unitkey;
        private string _Kdunit;
        private string _Nmunit;
        private string _Kdtahap;
        private string _Type;
        /// <summary>
        /// Filled from Unitkey in Insert; one of the three primary-key fields.
        /// </summary>
        private string _Unituserid;
        public string Nama
        {
            get { return _Nama; }
            set { _Nama = value; }
        }
        public string Nip
        {
            get { return _Nip; }
            set { _Nip = value; }
        }
        public string Kdkegunit
        {
            get { return _Kdkegunit; }
            set { _Kdkegunit = value; }
        }
        public string Nmkegunit
        {
            get { return _Nmkegunit; }
            set { _Nmkegunit = value; }
        }
        public string Nukeg
        {
            get { return _Nukeg; }
            set { _Nukeg = value; }
        }
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }
        public string Idprgrm
        {
            get { return _Idprgrm; }
            set { _Idprgrm = value; }
        }
        public string Nmprgrm
        {
            get { return _Nmprgrm; }
            set { _Nmprgrm = value; }
        }
        public string Nuprgrm
        {
            get { return _Nuprgrm; }
            set { _Nuprgrm = value; }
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
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
        }
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public string Unituserid
        {
            get { return _Unituserid; }
            set { _Unituserid = value; }
        }

        /// <summary>
        /// Parameter.Key is expected to be "Kdkegunit-Mtgkey-Type" joined by hyphens. A key with
        /// fewer than three parts saves nothing; a failing insert is passed on to the caller.
        /// </summary>
        public void Insert(string label)
        {
            Unituserid = Unitkey;
            try
            {
                // RemoveEmptyEntries drops empty parts, so "A--B-C" yields A, B, C. A part that
                // itself contains a hyphen shifts the later fields.
                string[] tmp = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                Kdkegunit = tmp[0];
                Mtgkey = tmp[1];
                Type = tmp[2];
                base.Insert(label);
            }
            catch (IndexOutOfRangeException)
            {
            }
        }
        /// <summary>
        /// Admins get ModeGrid 2 and ModePage 21, others 0 and 22. Rows are keyed by Userid,
        /// Kdkegunit and Unituserid, all read-only in the form.
        /// </summary>
        public CoreNET.Common.UI.IProperties GetProperties()
        {
            CoreNET.Common.UI.ViewListProperties barRec = (CoreNET.Common.UI.ViewListProperties)base.GetProperties();
            barRec.TitlePage = "PENGATURAN - User Kegiatan";
            barRec.TitleList = "User Kegiatan";
            barRec.TitleFilter = "User Kegiatan";
            barRec.StatementLabelForDeleteList = "";
            barRec.StatementLabelForLoadList = "PK";
            barRec.StatementLabelForSaveList = "";
            barRec.StatementLabelForViewList = "All";
            barRec.FindFields = new string[] { "Userid" };
            barRec.PrimaryKeys = new string[] { "Userid", "Kdkegunit", "Unituserid" };
            barRec.ReadOnlyFields = new string[] { "Kdkegunit", "Kdunit", "Userid", "Unitkey", "Unituserid" };
            barRec.WidthForm = "95%";
            if (ConstantUI.StatusAdmin)
            {
                barRec.ModeGrid = 2;
                barRec.ModePage = 21;
            }
            else
            {
                barRec.ModeGrid = 0;
                barRec.ModePage = 22;
            }
            barRec.EntryStyle = 4;
            return barRec;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection coll = new DataControlFieldCollection();
            coll.Add(Fields.GetTextBoundField("Nukeg=Kode", typeof(string), 25));
            coll.Add(Fields.GetTextBoundField("Nmkegunit=Uraian", typeof(string)));
            return coll;
        }

        /// <summary>
        /// Offers a single user lookup row with refresh allowed.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow hashRow = new HashTableofParameterRow();
            hashRow.Add(ParameterRowValid49.GetRowLookupUserkeg(page, this).SetAllowRefresh(true));
            return hashRow;
        }

        /// <summary>
        /// Acts only when the clicked button's CommandArgument contains "Userid"; sender must be an
        /// ImageButton for the cast. It loads that user's WebuserControl and copies the trimmed
        /// Unitkey. A null Unitkey makes Trim throw, which is rethrown as a message that the user
        /// has no SKPD attached.
        /// </summary>
        public void FilterClick(object sender)
        {
            if (((ImageButton)sender).CommandArgument.Contains("Userid"))
            {
                WebuserControl ctrlUser = new WebuserControl();
                ctrlUser.Userid = this.Userid;
                ctrlUser.Load("PK");
                try
                {
                    Unitkey = ctrlUser.Unitkey.Trim();
                }
                catch(Exception)
                {
                    throw new Exception("Userid belum dilekatkan dengan SKPD");
                }
            }
        }

        /// <summary>
        /// If the session has no KDTAHAP entry, Kdtahap becomes null.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
             this.Kdtahap = (string)page.Session["KDTAHAP"];
        }
    }
}
