/*
 * Holds one account detail line of a parent document and configures its list page. SetFilterKey
 * copies the parent's keys into the fields by reflection, choosing which document-number property
 * to read from the request id. SetPageKey, which needs Kdstatus already set, then reads the page's
 * index code, the stage and the session position, and derives Nojetra. GetProperties turns web
 * settings, Kdstatus, Tglvalid and the request id into page and grid modes, tab titles and entry
 * style. Insert accepts only keys whose type part is "D".
 */
using System;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using System.Web.UI.WebControls;

namespace Talteno.Valid49.BO
{
    [Serializable()]
    public class RkmdetControl : BaseDataControlUI
    {
        
        private string _Kdtahap;
        private string _Nmdana;
        private string _Kddana;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Nojetra;
        private string _Nosts;
        private string _Unitkey;
        private int _Idxkode;
        public string Kdper
        {
            get
            {
                return _Kdper;
            }
            set
            {
                _Kdper = value;
            }
        }
        public string Nmper
        {
            get
            {
                return _Nmper;
            }
            set
            {
                _Nmper = value;
            }
        }
        public string Kdpers
        {
            get
            {
                return _Kdpers;
            }
            set
            {
                _Kdpers = value;
            }
        }
        
        private string _Kdper;
        private string _Nmper;
        private string _Kdpers;
        private string _Type;
        private string _Opsi;
        private string _Kdkegunit;
        private string _Idprgrm;
        private string _Nmkegunit;
        private int _Position;
        private string _Kdstatus;
        /// <summary>
        /// Starts as an empty string and is only set by SetFilterKey for request ids 40204 and
        /// 50401.
        /// </summary>
        private string _Jenis = "";
        public string Kdtahap
        {
            get
            {
                return _Kdtahap;
            }
            set
            {
                _Kdtahap = value;
            }
        }
        public string Nmdana
        {
            get { return _Nmdana; }
            set { _Nmdana = value; }
        }
        public string Kddana
        {
            get { return _Kddana; }
            set { _Kddana = value; }
        }
        public string Mtgkey
        {
            get
            {
                return _Mtgkey;
            }
            set
            {
                _Mtgkey = value;
            }
        }
        public decimal Nilai
        {
            get
            {
                return _Nilai;
            }
            set
            {
                _Nilai = value;
            }
        }
        public string Nojetra
        {
            get
            {
                return _Nojetra;
            }
            set
            {
                _Nojetra = value;
            }
        }
        public string Nosts
        {
            get
            {
                return _Nosts;
            }
            set
            {
                _Nosts = value;
            }
        }
        public string Unitkey
        {
            get
            {
                return _Unitkey;
            }
            set
            {
                _Unitkey = value;
            }
        }
        public int Idxkode
        {
            get
            {
                return _Idxkode;
            }
            set
            {
                _Idxkode = value;
            }
        }
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        public string Opsi
        {
            get
            {
                return _Opsi;
            }
            set
            {
                _Opsi = value;
            }
        }
        public string Kdkegunit
        {
            get
            {
                return _Kdkegunit;
            }
            set
            {
                _Kdkegunit = value;
            }
        }
        public string Idprgrm
        {
            get
            {
                return _Idprgrm;
            }
            set
            {
                _Idprgrm = value;
            }
        }
        public string Nmkegunit
        {
            get
            {
                return _Nmkegunit;
            }
            set
            {
                _Nmkegunit = value;
            }
        }
        public int Position
        {
            get
            {
                return _Position;
            }
            set
            {
                _Position = value;
            }
        }
        public string Kdstatus
        {
            get
            {
                return _Kdstatus;
            }
            set
            {
                _Kdstatus = value;
            }
        }
        public string Jenis
        {
            get
            {
                return _Jenis;
            }
            set
            {
                _Jenis = value;
            }
        }
        /// <summary>
        /// The default DateTime (DateTime.MinValue) stands for "no validation date", and
        /// GetProperties and callers compare against new DateTime() to test for it.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        /// <summary>
        /// Defaults to the date the object is constructed; SetFilterKey replaces it with the
        /// parent's value.
        /// </summary>
        private DateTime _Tglsts = System.DateTime.Today;
        private string _Noskp;
        private decimal _Nilaiskp = 0;
        public DateTime Tglvalid
        {
            get
            {
                return _Tglvalid;
            }
            set
            {
                _Tglvalid = value;
            }
        }
        public DateTime Tglsts
        {
            get
            {
                return _Tglsts;
            }
            set
            {
                _Tglsts = value;
            }
        }
        public string Noskp
        {
            get
            {
                return _Noskp;
            }
            set
            {
                _Noskp = value;
            }
        }
        public decimal Nilaiskp
        {
            get
            {
                return _Nilaiskp;
            }
            set
            {
                _Nilaiskp = value;
            }
        }
        public void Insert(string label)
        {
            
            // The key has the form "<Mtgkey>-<Type>"; for example "5101 - D" splits into "5101 "
            // and " D", which are trimmed to Mtgkey "5101" and Type "D". Because empty parts are
            // removed, a key with no dash yields one element and the next-but-one line throws
            // IndexOutOfRangeException.
            string[] arKey = base.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            Mtgkey = arKey[0].Trim();
            Type = arKey[1].Trim();
            
            // The comparison is case-sensitive, so "d" is rejected like any other type, and
            // nothing is inserted in that case.
            if (Type.Equals("D"))
            {
                base.Insert(label);
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
        }
        public IProperties GetProperties()
        {
            // The list loads rows with the "PK" statement and views them with "All"; delete and
            // save labels are left empty.
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "STS - Pendapatan";
            properties.TitleList = "Rincian STS Pendapatan";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new string[] { "Unitkey", "Nosts", "Kdper", "Nmper", "Nojetra", "Tglsts" };
            properties.WidthForm = "80%";
            // When the "tgltbp" setting is "Y", Kdstatus "11" always gives the 22/0 mode pair.
            // Otherwise, under ModePBB with "tglstskbl" set to "T", the pair is 21/6 only while
            // Tglvalid is unset; in all remaining cases it is 21/6.
            if (WebsetControl.GetValset(base.GetAdapter(), "tgltbp").Equals("Y"))
            {
                if (Kdstatus == "11")
                {
                    properties.ModePage = 22;
                    properties.ModeGrid = 0;
                }
                else if (StsControl.ModePBB(this) && WebsetControl.GetValset(base.GetAdapter(), "tglstskbl").Equals("T"))
                {
                    if (Tglvalid == new DateTime())
                    {
                        properties.ModePage = 21;
                        properties.ModeGrid = 6;
                    }
                    else
                    {
                        properties.ModePage = 22;
                        properties.ModeGrid = 0;
                    }
                }
                else
                {
                    properties.ModePage = 21;
                    properties.ModeGrid = 6;
                }
            }
            else if (StsControl.ModeDraft(this))
            {
                if (Tglvalid != new DateTime())
                {
                    properties.ModePage = 22;
                    properties.ModeGrid = 0;
                }
                else if (Kdstatus == "11")
                {
                    properties.ModePage = 22;
                    properties.ModeGrid = 0;
                }
                else if (Int64.Parse(base.GetAdapter().Request["id"]) == 402020104)
                {
                    properties.ModePage = 22;
                    properties.ModeGrid = 4;
                }
                else
                {
                    properties.ModePage = 21;
                    properties.ModeGrid = 6;
                }
            }
            else
            {
                // Neither setting path applies, so the page falls back to the 22/0 pair.
                properties.ModePage = 22;
                properties.ModeGrid = 0;
            }
            properties.Footers = new int[] { 0, 2, 1 };
            //jika dari TBP atau penerimaan
            if (Kdstatus == "11" || Kdstatus == "15")
            {
                properties.TitleLinks = new string[] { "TBP", "Penerimaan" };
                properties.PageEntry = 10;
            }
            else if (Kdstatus == "66")
            {
                properties.TitleLinks = new string[] { "SKP", "Penerimaan" };
                properties.PageEntry = 10;
            }
            else
            {
                properties.TitleLinks = new string[] { "UYHD" };
            }
            //tipe rsk
            if (WebsetControl.GetValset(base.GetAdapter(), "treerek").Equals("Y"))
            {
                Type = "H";
                properties.EntryStyle = 4;
            }
            else
            {
                Type = "D";
                properties.EntryStyle = 2;
            }
            properties.DefaultTabListDetil = 1;
            return properties;
        }
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection columns = new DataControlFieldCollection();
            columns.Add(Fields.GetTextBoundField("Kdper=Kode",typeof(string),15));
            columns.Add(Fields.GetTextBoundField("Nmper=Uraian",typeof(string))); 
            columns.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return columns;
        }
        /// <summary>
        /// The parent object must expose every property read here with matching types; a missing
        /// name makes GetProperty return null, and a wrong type fails the cast.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            // Request id 50501 reads the number from Nobuktikas; ids 40204 and 50401 read Nobukti
            // plus Jenis; every other id reads Nosts.
            if (Int64.Parse(base.GetAdapter().Request["id"]) == 50501)
            {
                Nosts = (string)bo.GetType().GetProperty("Nobuktikas").GetValue(bo, null);
            }
            else if (Int64.Parse(base.GetAdapter().Request["id"]) == 40204 || Int64.Parse(base.GetAdapter().Request["id"]) == 50401)
            {
                Nosts = (string)bo.GetType().GetProperty("Nobukti").GetValue(bo, null);
                Jenis = (string)bo.GetType().GetProperty("Jenis").GetValue(bo, null);
            }
            else
            {
                Nosts = (string)bo.GetType().GetProperty("Nosts").GetValue(bo, null);
            }
            Unitkey = (string)bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            // The stage comes from TahapControl for the current adapter, not from the parent
            // object.
            Kdtahap = TahapControl.GetTahapan(base.GetAdapter());
            Kdstatus = (string)bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            Kdkegunit = (string)bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
            // Unboxing to DateTime requires these parent properties to be DateTime; a null value
            // throws.
            Tglvalid = (DateTime)bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            Tglsts = (DateTime)bo.GetType().GetProperty("Tglsts").GetValue(bo, null);
        }
        /// <summary>
        /// Must run after SetFilterKey, because it parses Kdstatus. Any failure, such as a missing
        /// or non-numeric "kode", a missing session value or a null Kdstatus, is caught silently.
        /// The fields assigned before the failing step keep their new values, and the remaining
        /// steps are skipped.
        /// </summary>
        public void SetPageKey(System.Web.HttpContext page)
        {
            try
            {
                Idxkode = int.Parse(page.Request["kode"]);
                Kdtahap = TahapControl.GetTahapan(page);
                // The session value is cast to string before parsing, so a value stored under
                // another type throws and ends the method through the catch.
                int position = int.Parse((string)page.Session[ConstantApp.SESSION_LINK2]);
                Position = position;
                int stsno = int.Parse(Kdstatus);
                // Statuses 11, 15, 16, 26 and 66 give Nojetra "11"; any other number, for example
                // 12, gives "12".
                if (stsno == 11 || stsno == 15 || stsno == 16 || stsno == 26 || stsno == 66)
                {
                    Nojetra = "11";
                }
                else
                {
                    Nojetra = "12";
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
