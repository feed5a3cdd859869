/*
 * Holds the detail lines of an SPP, keyed by unit, SPP number and account key Mtgkey. SetFilterKey
 * reads the header values from the parent by reflection, so the parent can be any type with those
 * properties. View then writes those values, plus Kdstatus and AllowSuperUser, onto every returned
 * row, and each row carries the header's state. Insert accepts only account keys whose type part
 * is "D". SetPageKey sets the stage, Idxkode and Nojetra. GetProperties uses Idxkode for the
 * title, and the draft state with Tglvalid for editability.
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
    /// <para>Business Object: SPPDETD (SPPDETDControl). Object Class</para>
    /// </summary>
    [Serializable()]
    public class SppdetdControl : BaseDataControlUI, IDataControlUI
    {
        #region Properties

        private string _Kdtahap;
        /// <summary>
        /// <para>Field Description: KDTAHAP</para>
        /// </summary> 
        public string Kdtahap
        {
            get { return _Kdtahap; }
            set { _Kdtahap = value; }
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

        private string _Nmper;
        /// <summary>
        /// <para>Field Description: NMPER</para>
        /// </summary> 
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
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

        private string _Nospp;
        /// <summary>
        /// <para>Field Description: NOSPP</para>
        /// </summary> 
        public string Nospp
        {
            get { return _Nospp; }
            set { _Nospp = value; }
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

        private string _Type;
        /// <summary>
        /// <para>Field Description: Type</para>
        /// </summary> 
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Kdstatus;
        /// <summary>
        /// <para>Field Description: Kdstatus</para>
        /// </summary> 
        public string Kdstatus
        {
            get { return _Kdstatus; }
            set { _Kdstatus = value; }
        }

        private string _Idxsko;
        /// <summary>
        /// <para>Field Description: Idxsko</para>
        /// </summary> 
        public string Idxsko
        {
            get { return _Idxsko; }
            set { _Idxsko = value; }
        }

        /// <summary>
        /// Defaults to the DateTime default value and is replaced from the parent in SetFilterKey.
        /// CommonMethods.IsSah reads it in GetProperties.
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

        /// <summary>
        /// Starts as today's date until SetFilterKey copies the parent's value.
        /// </summary>
        private DateTime _Tglsko = DateTime.Today;
        /// <summary>
        /// <para>Field Description: Tglsko</para>
        /// </summary>
        public DateTime Tglsko
        {
            get { return _Tglsko; }
            set { _Tglsko = value; }
        }


        /// <summary>
        /// Also defaults to today's date and is overwritten from the parent in the same way as
        /// Tglsko.
        /// </summary>
        private DateTime _Tgspp = DateTime.Today;
        /// <summary>
        /// <para>Field Description: Tgspp</para>
        /// </summary>
        public DateTime Tgspp
        {
            get { return _Tgspp; }
            set { _Tgspp = value; }
        }

        #endregion

        /// <summary>
        /// Each returned row must have writable properties with these six names and matching types.
        /// Otherwise GetProperty returns null and the SetValue call throws NullReferenceException.
        /// An empty result skips the loop and is returned as is.
        /// </summary>
        public IList View(string label)
        {
            IList ret = base.View(label);
            for (int i = 0; i < ret.Count; i++)
            {
                // Copies this instance's values onto every row, so every row in the list shows the
                // same header dates, SKO index and status.
                ret[i].GetType().GetProperty("AllowSuperUser").SetValue(ret[i], AllowSuperUser, null);
                ret[i].GetType().GetProperty("Tglvalid").SetValue(ret[i], Tglvalid, null);
                ret[i].GetType().GetProperty("Tgspp").SetValue(ret[i], Tgspp, null);
                ret[i].GetType().GetProperty("Idxsko").SetValue(ret[i], Idxsko, null);
                ret[i].GetType().GetProperty("Tglsko").SetValue(ret[i], Tglsko, null);
                ret[i].GetType().GetProperty("Kdstatus").SetValue(ret[i], Kdstatus, null);
            }
            return ret;
        }

        /// <summary>
        /// Parameter.Key is split on "-" with empty parts dropped. For example, "5.1.2-D" and
        /// "5.1.2--D" both give Mtgkey "5.1.2" and Type "D", so the row is inserted. "5.1.2-H"
        /// throws. A key without "-" has only one part, so keys[1] throws IndexOutOfRangeException.
        /// Mtgkey and Type are set even when the insert is refused.
        /// </summary>
        public void Insert(string label)
        {
            //Hanya rincian obyek yang disimpan ke database
            //Kelompok dan Jenis hanya bedasarkan data bagan akun
            //Cek apakah rincian obyek?
            string[] keys = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = keys[0].Trim();
            Type = keys[1].Trim();
            if (Type.Equals("D"))
            {
                base.Insert(label);
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
        }

        /// <summary>
        /// Passes straight to the base update and returns its result unchanged.
        /// </summary>
        public int Update(string label)
        {
            int ret = base.Update(label);
            return ret;
        }

        /// <summary>
        /// Returns null for every Idxkode, including 6, so this method never reports a validation
        /// error.
        /// </summary>
        public Exception ValidateValue(HttpContext page)
        {
            if (Idxkode == 6)
            {
                return null;
            }

            return null;
        }

        public IProperties GetProperties()
        {
            // The list title is built from ZkodeControl.GetKode(Idxkode), so it depends on
            // SetPageKey having set Idxkode.
            ViewListProperties props = (ViewListProperties)base.GetProperties();

            //Title
            props.TitleList = "Rincian SPP " + ZkodeControl.GetKode(Idxkode);

            //Labels
            props.StatementLabelForDeleteList = "";
            props.StatementLabelForLoadList = "PK";
            props.StatementLabelForSaveList = "";
            props.StatementLabelForViewList = "All";

            //Lookup fields
            props.FindFields = new string[] { "Kode", "Uraian" };

            //Readonlys
            props.ReadOnlyFields = new string[] { 
                "Unitkey"
                , "Nospp"
                , "Kdper"
                , "Nmper"
                , "Nojetra"
                , "Idxsko"
                , "Tglsko"
                , "Tgspp"
                , "Kdstatus"
                , "AllowSuperUser"
            };

            //Other properties
            props.WidthForm = "80%";

            //Tools
            props.ValidatedCol = 4;

            //Jika dokumen sah, maka tampilan dibuat READ ONLY
            if (SppControl.ModeDraft(this))
            {
                // In draft mode, IsSah(Tglvalid) switches between ModePage 22 with ModeGrid 0 and
                // ModePage 21 with ModeGrid 6. Outside draft mode the pair is always 22 and 0.
                props.ModePage = CommonMethods.IsSah(Tglvalid) ? 22 : 21;
                props.ModeGrid = CommonMethods.IsSah(Tglvalid) ? 0 : 6;
            }
            else
            {
                props.ModePage = 22;
                props.ModeGrid = 0;
            }

            //Footers
            props.Footers = new int[] { 0, 2, 1 };

            props.EntryStyle = 2;

            return props;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection col = new DataControlFieldCollection();
            // The columns are code (15 wide), description and amount (15 wide). None of them is a
            // link or a list.
            col.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            col.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));

            //Manual
            col.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));

            return col;
        }

        public void SetFilterKey(BaseBO bo)
        {
            /**
             * Hasil dari inherit object must have its own defined class Id
             */

            base.SetFilterKey(bo);
            // Each value is read by property name, so a parent without one of these properties
            // throws NullReferenceException. A property of another type throws
            // InvalidCastException. Kdstatus is not copied here.
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            Nospp = (string)bo.GetType().GetProperty("Nospp").GetValue(bo, null);
            Idxsko = (string)bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
            Tglsko = (DateTime)bo.GetType().GetProperty("Tglsko").GetValue(bo, null);
            Tgspp = (DateTime)bo.GetType().GetProperty("Tgspp").GetValue(bo, null);
        }

        public void SetPageKey(HttpContext page)
        {
            /**
             * Hasil dari object akan mengeset Primary Key untuk beberapa data. Biasanya sesuai dari session Userid dan Passw.
             * 
            */
            try
            {
                // GetTahapan runs first, so Kdtahap is set even when "kode" is missing or not
                // numeric. In that case the parse throws, the empty catch hides it, and Idxkode
                // and Nojetra keep their earlier values.
                Kdtahap = TahapControl.GetTahapan(page);
                Idxkode = int.Parse(page.Request["kode"]);
                Nojetra = "21";
            }
            catch (Exception)
            {
            }
        }

    }
}
