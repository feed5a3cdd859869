/*
 * Holds the detail rows of an SP2B document, where each row ties one SP3B number to a parent SP2B
 * and unit and shows its description and amount. The parent Sp2bControl hands its unit, SP2B
 * number and Tglvalid to SetFilterKey. Delete and GetProperties test the parent's state through
 * Sp2bControl.ModeDraft, and Delete also tests Tglvalid, so SetFilterKey has to run before them.
 * Insert takes the chosen SP3B from Parameter.Key and loads its total and unit into a scratch
 * instance. It copies them into Nilai and Unitkey before the base insert.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.UI;

using Talteno.Valid49.Util;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// <para>[ White Paper ]</para>
    /// <para>Business Object: SP2B (SP2Bdet). Object Class</para>
    /// </summary>
    [Serializable()]
    public class Sp2bdetControl : BaseDataControlUI, IDataControlUI
    {
        #region Properties

        private decimal _Nilai;
        /// <summary>
        /// <para>Field Description: NILAI</para>
        /// </summary> 
        public decimal Nilai
        {
            get { return _Nilai; }
            set { _Nilai = value; }
        }

        private string _Nosp2b;
        /// <summary>
        /// <para>Field Description: NOSP2B</para>
        /// </summary> 
        public string Nosp2b
        {
            get { return _Nosp2b; }
            set { _Nosp2b = value; }
        }

        private string _Nosp3b;
        /// <summary>
        /// <para>Field Description: Nosp3b</para>
        /// </summary> 
        public string Nosp3b
        {
            get { return _Nosp3b; }
            set { _Nosp3b = value; }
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

        /// <summary>
        /// Starts at the default DateTime value, and Delete reads that value as "not yet
        /// validated". SetFilterKey overwrites it with the parent's date.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        /// <summary>
        /// <para>Field Description: Tglvalid</para>
        /// </summary>
        public DateTime Tglvalid
        {
            get { return _Tglvalid; }
            set { _Tglvalid = value; }
        }

        private string _Uraisp3b;
        /// <summary>
        /// <para>Field Description: Uraisp3b</para>
        /// </summary> 
        public string Uraisp3b
        {
            get { return _Uraisp3b; }
            set { _Uraisp3b = value; }
        }

        //Tambahan field. sum dari detil
        private decimal _Tot;
        /// <summary>
        /// <para>Field Description: Tot</para>
        /// </summary> 
        public decimal Tot
        {
            // Filled only by Load("Tot") on the scratch instance in Insert, and read there as the
            // source for Nilai.
            get { return _Tot; }
            set { _Tot = value; }
        }
        #endregion

        /// <summary>
        /// Parameter.Key carries the selected SP3B number. A second instance is loaded under label
        /// "Tot" so that only Tot and Unitkey are copied in, and Nosp2b from SetFilterKey is left
        /// untouched. The base insert then stores the row with those values already set.
        /// </summary>
        public void Insert(string label)
        {
            Nosp3b = base.Parameter.Key;
            Sp2bdetControl c = new Sp2bdetControl();
            // The lookup key is trimmed, but the untrimmed key stays in Nosp3b on this instance.
            c.Nosp3b = Nosp3b.Trim();
            c.Load("Tot");
            Nilai = c.Tot;
            Unitkey = c.Unitkey;

            base.Insert(label);
        }

        public IProperties GetProperties()
        {
            // Starts from the base properties cast to ViewListProperties, then replaces the
            // titles, keys, read-only fields and modes.
            ViewListProperties props = (ViewListProperties)base.GetProperties();

            //Title
            props.TitlePage = "Rincian SP2B";
            props.TitleList = "Rincian SP2B";
            props.TitleFilter = "Pilih parameter di bawah ini ";

            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";

            //Lookup fields
            props.FindFields = new string[] { "Kode", "Uraian" };

            //Primary keys
            props.PrimaryKeys = new string[] { "Nosp2b", "Nosp3b", "Unitkey" };

            //Readonlys
            props.ReadOnlyFields = new string[] { 
                "Nosp2b"
                ,"Nosp3b"
                ,"Unitkey"
                ,"Tglvalid"
            };

            //Other properties
            props.WidthForm = "75%";
            props.PageSize = 20;
            props.EntryStyle = 2;
            props.Footers = new int[] { 0, 2, 1 };

            // The parent's draft state picks the pair: ModeGrid 2 with ModePage 21 in draft mode,
            // otherwise ModeGrid 0 with ModePage 22.
            if (Sp2bControl.ModeDraft(this))
            {
                props.ModeGrid = 2;
                props.ModePage = 21;
            }
            else
            {
                props.ModeGrid = 0;
                props.ModePage = 22;
            }
            return props;
        }

        public void SetPageKey(HttpContext page)
        {
        }

        public void SetPrimaryKey()
        {
        }

        /// <summary>
        /// In draft mode a row is removed only while Tglvalid still holds the default value. A
        /// validated parent throws instead. Outside draft mode nothing is deleted: the base update
        /// with label "Draft" runs and its result is returned.
        /// </summary>
        public int Delete(string label)
        {
            if (Sp2bControl.ModeDraft(this))
            {
                if (this.Tglvalid == new DateTime())
                {
                    return base.Delete(label);
                }
                throw new Exception("Sp2b sudah final! Batalkan finalisasi terlebih dahulu sebelum dihapus!");
            }
            return base.Update("Draft");
        }

        public void DeleteDetil()
        {
            // Fills a fresh instance with only the three key fields. The cast to BaseDataControlUI
            // calls the base Delete instead of the one declared above, so the draft and Tglvalid
            // checks do not apply to this "All" delete.
            Sp2bdetControl ct = new Sp2bdetControl();
            ct.Unitkey = Unitkey;
            ct.Nosp2b = Nosp2b;
            ct.Nosp3b = Nosp3b;
            ((BaseDataControlUI)ct).Delete("All");

        }

        public void SetFilterKey(BaseBO bo)
        {
            /**
             * Hasil dari inherit object must have its own defined class Id
             */

            base.SetFilterKey(bo);
            // Throws InvalidCastException if bo is not an Sp2bControl, and NullReferenceException
            // at Trim if the parent's Unitkey or Nosp2b is null.
            Unitkey = ((Sp2bControl)bo).Unitkey.Trim();
            Nosp2b = ((Sp2bControl)bo).Nosp2b.Trim();
            // Copied so that Delete can refuse rows of a parent that is already validated.
            this.Tglvalid = ((Sp2bControl)bo).Tglvalid;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection col = new DataControlFieldCollection();

            // The SP3B number is the only link column, 20 wide. The description and amount follow
            // as plain text columns.
            col.Add(Fields.GetLinkBoundField("Nosp3b=Nomor SP3B", typeof(string), 20, HorizontalAlign.Left));

            col.Add(Fields.GetTextBoundField("Uraisp3b=Uraian"));
            col.Add(Fields.GetTextBoundField("Nilai", typeof(decimal), 15));

            return col;
        }
    }
}
