/*
 * Backs a list-and-entry page for records keyed by Kdp3 and Unitkey, exposing their columns as
 * properties that the base data control fills and saves. Two settings read through
 * WebsetControl.GetValset switch behavior. When "nokdp3" is "Y", Insert draws a new Kdp3 value
 * before saving. When "phk3unit" is "Y", the view statement becomes "AllUNIT", a unit filter is
 * added and Userid becomes read-only. Update and Delete first reload Jum for the same Kdp3 into a
 * separate instance and throw unless it is zero. The grid, filter and entry layouts come from
 * GetProperties, GetColumns, GetFilters and GetEntries.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Daftphk3Control : BaseDataControlUIEntry, IDataControlUIEntry
    {
        #region Primary Key Fields

        /// <summary>
        /// Forms the record key together with Kdp3, matching the PrimaryKeys declared in
        /// GetProperties as Kdp3 then Unitkey.
        /// </summary>
        private string _Unitkey; // Unit
        public string Unitkey
        {
            get { return this._Unitkey; }
            set { this._Unitkey = value; }
        }

        private string _Kdp3; // Kode
        public string Kdp3
        {
            get { return this._Kdp3; }
            set { this._Kdp3 = value; }
        }
        #endregion // Primary Key Fields

        #region Fields

        private string _Kdunit; // Kode Unit
        public string Kdunit
        {
            get { return this._Kdunit; }
            set { this._Kdunit = value; }
        }

        private string _Nmunit; // Nama Unit
        public string Nmunit
        {
            get { return this._Nmunit; }
            set { this._Nmunit = value; }
        }

        private string _Alamat; // Alamat
        public string Alamat
        {
            get { return this._Alamat; }
            set { this._Alamat = value; }
        }

        private string _Jnsusaha; // Jenis Usaha
        public string Jnsusaha
        {
            get { return this._Jnsusaha; }
            set { this._Jnsusaha = value; }
        }

        private string _Nmbank; // Nama Bank
        public string Nmbank
        {
            get { return this._Nmbank; }
            set { this._Nmbank = value; }
        }

        private string _Nminst; // Instansi
        public string Nminst
        {
            get { return this._Nminst; }
            set { this._Nminst = value; }
        }

        private string _Nmp3; // Nama
        public string Nmp3
        {
            get { return this._Nmp3; }
            set { this._Nmp3 = value; }
        }

        private string _Norcp3; // No.Rekening
        public string Norcp3
        {
            get { return this._Norcp3; }
            set { this._Norcp3 = value; }
        }

        private string _Npwp; // NPWP
        public string Npwp
        {
            get { return this._Npwp; }
            set { this._Npwp = value; }
        }

        private string _Telepon; // Telepon
        public string Telepon
        {
            get { return this._Telepon; }
            set { this._Telepon = value; }
        }

        /// <summary>
        /// Filled by SetPageKey from the session user, and listed as read-only on the form only
        /// when phk3unit is "Y".
        /// </summary>
        private string _Userid; // Userid
        public string Userid
        {
            get { return this._Userid; }
            set { this._Userid = value; }
        }

        /// <summary>
        /// Loaded through the "Jum" statement in Update and Delete; any non-zero value blocks both
        /// operations.
        /// </summary>
        private int _Jum;
        public int Jum
        {
            get { return this._Jum; }
            set { this._Jum = value; }
        }

        #endregion // Fields

        #region Views
        /// <summary>
        /// Only when the nokdp3 setting is "Y" are this record and the field name Kdp3 passed to
        /// GetNoUrut with the "AllInt" statement, before the base insert runs.
        /// </summary>
        public void Insert(String label)
        {
            if (WebsetControl.GetValset(GetAdapter(), "nokdp3").Equals("Y"))
            {
                GetNoUrut(this, "Kdp3", "AllInt");
            }

            base.Insert(label);
        }

        /// <summary>
        /// Reads Jum into a fresh instance keyed only by Kdp3, so loading it leaves this record's
        /// edited values untouched, then copies the count onto this.Jum. Zero lets the base update
        /// run and its return value is passed back; any other count throws before base.Update is
        /// reached.
        /// </summary>
        public int Update(String label)
        {
            int result = 0;
            Daftphk3Control dp3 = new Daftphk3Control();
            dp3.Kdp3 = this.Kdp3;
            
            dp3.Load("Jum");

            this.Jum = dp3.Jum;
            if (this.Jum == 0)
            {
                result = base.Update(label);
            }
            else
            {
                throw new Exception("Rekanan tidak bisa diubah! sudah ada di dokumen SP2D");
            }

            return result;
        }

        /// <summary>
        /// Same guard as Update: a non-zero Jum for this Kdp3 throws before base.Delete, so nothing
        /// is removed in that case.
        /// </summary>
        public int Delete(String label)
        {
            int result = 0;
            Daftphk3Control dp3 = new Daftphk3Control();
            dp3.Kdp3 = this.Kdp3;
            dp3.Load("Jum");

            this.Jum = dp3.Jum;
            if (this.Jum == 0)
            {
                result = base.Delete(label);
            }
            else
            {
                throw new Exception("Rekanan tidak bisa dihapus! sudah ada di dokumen SP2D");
            }

            return result;
        }
        #endregion // Views

        #region Properties

        /// <summary>
        /// With phk3unit set to "Y" the caller's label is ignored and "AllUNIT" is used instead;
        /// otherwise the label reaches the base view unchanged.
        /// </summary>
        public IList View(string label)
        {

            if (WebsetControl.GetValset(GetAdapter(), "phk3unit").Equals("Y"))
            {
                return base.View("AllUNIT");
            }

            return base.View(label);
        }

        /// <summary>
        /// Builds zero, one or two unit lookup filters. One is added when phk3unit is "Y". Another,
        /// with different lookup flags, is added when the session user's trimmed Unitkey equals the
        /// cur_skpkd config value.
        /// </summary>
        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow result = new HashTableofParameterRow();

            if (WebsetControl.GetValset(GetAdapter(), "phk3unit").Equals("Y"))
            {
                // Filter Unit SKPD
                result.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false).SetAllowRefresh(true), 1);

            }

            // Expects the session to hold a WebuserControl under "DataUser"; a failed cast or a
            // null here is not caught, because these lines sit before the try.
            WebuserControl wuc = (WebuserControl)GetAdapter().Session["DataUser"];
            String x = wuc.Userid.Trim();

            try
            {
                if (wuc.Unitkey.Trim() != null && wuc.Unitkey.Trim() == PemdaControl.GetConfigVal("cur_skpkd"))
                {
                    result.Add(Talteno.Valid49.Util.ParameterRowValid49.GetRowLookupUnitkey(page, this, false, false, true).SetAllowRefresh(true), 1);
                }
            }
            catch (Exception e) { }

            return result;
        }

        /// <summary>
        /// Rows load with the "PK" statement and the list uses "All". FindFields holds the column
        /// captions from GetColumns, not property names.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties result = (ViewListProperties)base.GetProperties();
            result.TitlePage = "DAFTAR - Rekanan";
            result.TitleList = "Rekanan";
            result.TitleFilter = "Unit Organisasi";
            result.FindFields = new string[] { "Kode", "Nama", "Instansi", "Telepon" };
            result.StatementLabelForDeleteList = "";
            result.StatementLabelForLoadList = "PK";
            result.StatementLabelForSaveList = "";
            result.StatementLabelForViewList = "All";

            result.PrimaryKeys = new string[] { "Kdp3", "Unitkey" };
            if (WebsetControl.GetValset(GetAdapter(), "phk3unit").Equals("Y"))
            {
                result.ReadOnlyFields = new string[] { "Userid" };
            }
            else
            {
                result.ReadOnlyFields = new string[] { };
            }

            result.WidthForm = "75%";
            result.PageSize = 20;
            result.ModeGrid = ModeGrid.ReadUpdateSortFind;
            result.ModePage = ModePage.ReadOnlyUpdate;
            return result;
        }

        /// <summary>
        /// Each spec is written as "Property=Caption". Only the Kdp3 column is a link field; the
        /// other three are text fields.
        /// </summary>
        public override DataControlFieldCollection GetColumns()
        {
            var result = new DataControlFieldCollection();

            result.Add(Fields.GetLinkBoundField("Kdp3=Kode", typeof(string), 10, HorizontalAlign.Center));
            result.Add(Fields.GetTextBoundField("Nmp3=Nama", typeof(string), 25));
            result.Add(Fields.GetTextBoundField("Nminst=Instansi", typeof(string), 45));
            result.Add(Fields.GetTextBoundField("Telepon=Telepon", typeof(string), 15));

            return result;
        }

        public void SetPrimaryKey()
        {
            try
            {
                bool bDebug = true;
                if (bDebug)
                {
                    GetNoUrut(this, "Kdp3", "AllInt");
                }
            }
            catch (Exception e) { }
        }
        /// <summary>
        /// Stamps the trimmed Userid of the session user onto the record; like GetFilters, it
        /// relies on a "DataUser" session entry.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            WebuserControl wuc = (WebuserControl)GetAdapter().Session["DataUser"];
            this.Userid = wuc.Userid.Trim();
        }

        /// <summary>
        /// Kdp3 gets false as its fourth argument, while every other row gets true. Only Jnsusaha,
        /// Telepon and Alamat are given SetAllowEmpty(true).
        /// </summary>
        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            var result = new HashTableofParameterRow();
            result.Add(new ParameterRowTextBox(page, this, "Kdp3=Kode", false, 20));
            result.Add(new ParameterRowTextBox(page, this, "Nmp3=Nama", true, 90));
            result.Add(new ParameterRowTextBox(page, this, "Nminst=Instansi", true, 90));
            result.Add(new ParameterRowTextBox(page, this, "Npwp=NPWP", true, 60));
            result.Add(new ParameterRowTextBox(page, this, "Jnsusaha=Jenis Usaha", true, 60).SetAllowEmpty(true));
            result.Add(new ParameterRowTextBox(page, this, "Nmbank= Nama Bank", true, 60));
            result.Add(new ParameterRowTextBox(page, this, "Norcp3= No.Rekening", true, 60));
            result.Add(new ParameterRowTextBox(page, this, "Telepon=Telepon", true, 20).SetAllowEmpty(true));
            result.Add(new ParameterRowMemo(page, this, "Alamat=Alamat", true).SetAllowEmpty(true));

            return result;
        }
        #endregion // Properties
    }
}
