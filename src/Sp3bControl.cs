/*
 * Manages an SP3B header through page modes chosen by the prefix of the request id: draft mode for
 * entering and deleting, and final mode for setting the validation date. In final mode Update, and
 * outside draft mode Delete, first look for SP2B detail rows with the same Nosp3b and Unitkey and
 * refuse the change once one exists. GetProperties, GetEntries and GetColumns shape the page to
 * the mode, and DeleteDetil clears the matching Sp3bdet rows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Sp3bControl : BaseDataControlUIEntry
    {
        private string _Nosp3b;
        private DateTime _Tglsp3b;
        private DateTime _Tglvalid;
        private string _Unitkey;
        private string _Unitkey2;
        private string _Kdunit;
        private string _Nmunit;
        private string _Uraisp3b;
        private string _Nip;
        private string _Nama;
        private string _Keybend;
        private string _Jns_bend;
        private string _Bend;

        public string Nosp3b
        {
            get { return _Nosp3b; }
            set { _Nosp3b = value; }
        }

        public DateTime Tglsp3b
        {
            get { return _Tglsp3b; }
            set { _Tglsp3b = value; }
        }

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }

        public string Unitkey2
        {
            get { return _Unitkey2; }
            set { _Unitkey2 = value; }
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


        public string Uraisp3b
        {
            get { return _Uraisp3b; }
            set { _Uraisp3b = value; }
        }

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

        public string Keybend
        {
            get { return _Keybend; }
            set { _Keybend = value; }
        }

        public string Jns_bend
        {
            get { return _Jns_bend; }
            set { _Jns_bend = value; }
        }

        public string Bend
        {
            get { return _Bend; }
            set { _Bend = value; }
        }

        /// <summary>
        /// True when the id starts with the draft prefix; a missing id makes StartsWith run on null
        /// and throw.
        /// </summary>
        public static bool ModeDraft(BaseDataControlUI dc)
        {
            HttpContext page = dc.GetAdapter();
            return page.Request["id"].StartsWith("413080104");
        }

        /// <summary>
        /// Same test with the final prefix; an id matching neither prefix counts as non-draft for
        /// GetProperties and Delete and as non-final for Update and GetEntries.
        /// </summary>
        public static bool ModeFinal(BaseDataControlUI dc)
        {
            HttpContext page = dc.GetAdapter();
            return page.Request["id"].StartsWith("413080204");
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();

            // Every page that is not draft, final or otherwise, gets the approval titles and page
            // mode 22.
            if (ModeDraft(this))
            {
                prop.TitlePage = "Pengajuan SP3B";
                prop.TitleList = "Pengajuan SP3B";
                prop.ModePage = 21;
            }
            else
            {
                prop.TitlePage = "Pengesahan SP3B";
                prop.TitleList = "Pengesahan SP3B";
                prop.ModePage = 22;
            }

            prop.ModeGrid = 6;
            prop.TitleFilter = "Pilih parameter di bawah ini ";

            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";

            prop.FindFields = new string[] { "Kode", "Uraian" };

            // Nosp3b and Unitkey together identify a row, which is why DeleteDetil and the SP2B
            // lookups set both.
            prop.PrimaryKeys = new string[] { "Nosp3b", "Unitkey" };

            prop.ReadOnlyFields = new string[] { "Nosp3b", "Unitkey" };

            prop.WidthForm = "75%";
            prop.PageSize = 20;
            prop.EntryStyle = 1;

            return prop;
        }

        public void DeleteDetil()
        {
            // All Sp3bdet rows for this header are removed with the "All" statement; the header
            // itself is left untouched.
            Sp3bdetControl sp3bdet = new Sp3bdetControl();
            sp3bdet.Unitkey = Unitkey;
            sp3bdet.Nosp3b = Nosp3b;
            sp3bdet.Delete("All");
        }

        public void SetPageKey(HttpContext page)
        {
            // Both fields take the same "bend" request value.
            Bend = page.Request["bend"];
            Jns_bend = page.Request["bend"];
        }

        public void SetPrimaryKey()
        {
        }

        public int Update(string label)
        {
            int ret = 0;
            string lbl = label;
            if (ModeFinal(this))
            {
                // In final mode the validation date may not fall before the submission date: a
                // Tglvalid one day before Tglsp3b throws, while the same day passes.
                if (Tglvalid < Tglsp3b)
                {
                    throw new Exception("Tanggal pengesahaan tidak boleh melebihi tanggal pengajuan SP3B!");
                }
                Sp2bdetControl sp2bdet = new Sp2bdetControl();
                sp2bdet.Nosp3b = Nosp3b;
                sp2bdet.Unitkey = Unitkey;
                // Any SP2B detail row for this number and unit blocks the change.
                IList rows = sp2bdet.View("Nosp3b", sp2bdet);
                if (rows.Count == 0)
                {
                    // The final-mode save always uses the "Sah" statement, whatever label was
                    // passed.
                    ret = base.Update("Sp3b", "Sah");
                }
                else
                {
                    throw new Exception("Persetujuan Tidak bisa dirubah, SP3B ini sudah digunakan di SP2B!");
                }
            }
            else
            {
                // Outside final mode the caller's label picks the statement.
                ret = base.Update("Sp3b", lbl);
            }
            return ret;
        }

        public int Delete(string label)
        {
            if (ModeDraft(this))
            {
                // A draft can be deleted only while Tglvalid is still MinValue; once it is set,
                // the delete throws.
                if (Tglvalid == DateTime.MinValue)
                {
                    return base.Delete(label);
                }
                else
                {
                    throw new Exception("SP3B sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
                }
            }
            else
            {
                // Outside draft mode no row is deleted: if no SP2B row uses this SP3B, the update
                // labelled "Draft" runs instead and its count is returned.
                Sp2bdetControl sp2bdet = new Sp2bdetControl();
                sp2bdet.Nosp3b = Nosp3b;
                sp2bdet.Unitkey = Unitkey;
                IList rows = sp2bdet.View("Nosp3b", sp2bdet);
                if (rows.Count == 0)
                {
                    return base.Update("Draft");
                }
                else
                {
                    throw new Exception("SP3B ini sudah digunakan di SP2B!");
                }
            }
        }

        public HashTableofParameterRow GetFilters(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();
            // The unit lookup comes first, then the bend lookup is added with refresh enabled and
            // a second argument of 1.
            row.Add(ParameterRowValid49.GetRowLookupUnitkeySUB(page, this, false));
            row.Add(ParameterRowValid49.GetRowLookupBend(page, this, false)
                .SetAllowRefresh(true), 1);
            return row;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetLinkBoundField("Nosp3b=Nomor SP3B", typeof(string), 10, HorizontalAlign.Left));
            columns.Add(Fields.GetTextBoundField("Tglsp3b=Tanggal Sp3b", typeof(DateTime), 12));
            columns.Add(Fields.GetTextBoundField("Uraisp3b=Uraian", typeof(string)));
            columns.Add(Fields.GetTextBoundField("Tglvalid=Tanggal Valid", typeof(DateTime), 12));
            return columns;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow row = new HashTableofParameterRow();
            // Date and description are editable only in draft mode, while the number box is always
            // editable.
            bool allowedit = ModeDraft(this);

            row.Add(new ParameterRowTextBox(page, this, "Nosp3b=Nomor", false, 50)
                .SetEditable(true));

            row.Add(new ParameterRowDate("Tglsp3b=Tanggal Sp3b", this)
                .SetEnable(allowedit));
            row.Add(new ParameterRowMemo(page, this, "Uraisp3b=Uraian", true, 0)
                .SetEnable(allowedit));

            // The validation date row appears only in final mode, so it is never offered in draft.
            if (ModeFinal(this))
            {
                row.Add(new ParameterRowDate("Tglvalid=Tanggal Sah", this)
                    .SetEditable(true));
            }
            return row;
        }
    }
}
