/*
 * Backs the SPJ rows listed under a parent Sp3bControl record. SetFilterKey copies the parent's
 * unit, number and validation date, and GetProperties uses that date with the parent's draft mode
 * to pick edit or view mode. Insert takes the SPJ number from Parameter.Key and looks up its unit
 * through PspjControl. It then loads a total for that SPJ and unit and stores it as Nilai before
 * the base insert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Talteno.Valid49.UI;
using CoreNET.Common.Base;
using Talteno.Valid49.Util;
using CoreNET.Common.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class Sp3bdetControl : BaseDataControlUI
    {
        private DateTime _Tglspj = DateTime.Today;
        private DateTime _Tglbuku = DateTime.Today;
        private decimal _Nilai;

        private string _Nosp3b;

        public string Nosp3b
        {
            get { return _Nosp3b; }
            set { _Nosp3b = value; }
        }
        private string _Nospj;

        public string Nospj
        {
            get { return _Nospj; }
            set { _Nospj = value; }
        }
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }
        private string _Unitkey;

        public string Unitkey
        {
            get { return _Unitkey; }
            set { _Unitkey = value; }
        }
        private string _Unitkey2;

        public string Unitkey2
        {
            get { return _Unitkey2; }
            set { _Unitkey2 = value; }
        }
        public DateTime Tglspj
        {
            get { return _Tglspj; }
            set { _Tglspj = value; }
        }

        public DateTime Tglbuku
        {
            get { return _Tglbuku; }
            set { _Tglbuku = value; }
        }
        private string _Keterangan;

        public string Keterangan
        {
            get { return _Keterangan; }
            set { _Keterangan = value; }
        }
        private DateTime _Tglvalid = new DateTime();

        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private decimal _Tot;

        public decimal Tot
        {
            get { return _Tot; }
            set { _Tot = value; }
        }

        /// <summary>
        /// Order matters: Unitkey2 must come from the PspjControl load before the "Tot" load can
        /// use it. A separate Sp3bdetControl carries that load, and only its Tot is copied into
        /// Nilai. If the PspjControl load leaves Unitkey null, Trim throws and nothing is inserted.
        /// </summary>
        public void Insert(String label)
        {
            Nospj = Parameter.Key;
            
            PspjControl pspj = new PspjControl();
            pspj.Nospj = Nospj.Trim();
            pspj.Load("Unit2");
            Unitkey2 = pspj.Unitkey.Trim();

            Sp3bdetControl sp3bdet = new Sp3bdetControl();
            sp3bdet.Unitkey2 = Unitkey2.Trim();
            sp3bdet.Nospj = Nospj.Trim();
            sp3bdet.Load("Tot");
            Nilai = sp3bdet.Tot;

            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            ViewListProperties prop = (ViewListProperties)base.GetProperties();
            prop.TitlePage = "Rincian SPJ";
            prop.TitleList = "Rincian SPJ";
            if (Sp3bControl.ModeDraft(this))
            {
                // IsSah on Tglvalid decides both modes: a validated parent gives a view page and
                // view grid, otherwise an edit page and edit grid.
                prop.ModePage = CommonMethods.IsSah(Tglvalid) ? PageStyles.ViewPage : PageStyles.EditPage;
                prop.ModeGrid = CommonMethods.IsSah(Tglvalid) ? GridStyles.ViewGrid : GridStyles.EditGrid;
            }
            else
            {
                prop.ModeGrid = GridStyles.ViewGrid;
                prop.ModePage = PageStyles.ViewPage;
            }
            prop.TitleFilter = "Pilih parameter di bawah ini ";
            prop.StatementLabelForDeleteList = "";
            prop.StatementLabelForLoadList = "PK";
            prop.StatementLabelForSaveList = "";
            prop.StatementLabelForViewList = "All";
            prop.FindFields = new String[2] { "Kode", "Uraian" };
            prop.PrimaryKeys = new String[3] { "Nosp3b", "Nospj", "Unitkey" };
            prop.ReadOnlyFields = new String[3] { "Nosp3b", "Nospj", "Unitkey" };

            prop.WidthForm = "75%";
            prop.PageSize = 20;
            prop.EntryStyle = EntryStyles.TableView;
            // Four entries, one for each of the four columns from GetColumns.
            prop.Footers = new [] { 0 , 0, 2, 1 };
            return prop;
        }

        /// <summary>
        /// Empty, so nothing is taken from the request for this grid.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
        }

        public void SetPrimaryKey()
        {
        }

        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // The casts assume a Sp3bControl. Both values are trimmed, so a null parent unit or
            // number throws here.
            Unitkey = ((Sp3bControl)bo).Unitkey.Trim();
            Nosp3b = ((Sp3bControl)bo).Nosp3b.Trim();
            // Tglvalid is read by reflection from a property of that name on the filter object. If
            // bo has no such property, GetProperty returns null and the call throws; a
            // non-DateTime value fails the cast.
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            fields.Add(Fields.GetLinkBoundField("Nospj=Nomor SPJ", typeof(String), 20, HorizontalAlign.Left));
            fields.Add(Fields.GetTextBoundField("Keterangan"));
            fields.Add(Fields.GetTextBoundField("Tglspj=Tanggal SPJ", typeof(DateTime), 12));
            fields.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));
            return fields;
        }
    }
}
