/*
 * Manages the detail lines under a TbpControl header, where each line pairs an account key
 * (Mtgkey) with an amount (Nilai) for the header's Unitkey and Notbp. SetFilterKey copies header
 * values, including Kdstatus, which SetPageKey then parses to choose Nojetra, so Nojetra is set
 * only if Kdstatus is already present. Insert accepts only accounts of type D. For two specific
 * request ids, Update compares the amount with the remaining value reported by VALIDATIONSKP
 * before writing. GetProperties and GetColumns set up a three-column list.
 */
namespace Talteno.Valid49.BO
{
    using CoreNET.Common.Base;
    using CoreNET.Common.UI;
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.UI.WebControls;
    using Talteno.Valid49.Util;

    [Serializable]
    public class TbpdetdControl : BaseDataControlUI, IDataControlUI, IDataControl
    {
        /// <summary>
        /// Starts at today, while _Tglvalid stays at DateTime's default, the value GetProperties
        /// compares against.
        /// </summary>
        private DateTime _Tgltbp = DateTime.Today;
        private string _Kdtahap;
        private int _Idxkode;
        private string _Unitkey;
        private string _Notbp;
        private string _Uraitbp;
        private string _Mtgkey;
        private string _Kdper;
        private string _Nmper;
        private string _Nojetra;
        private decimal _Nilai;
        private string _Type;
        private int _Position;
        private DateTime _Tglvalid;
        private string _Kdstatus;
        private string _Noskp;
        private decimal _Nilaiskp;

        public TbpdetdControl()
        {
        }

        public string Kdtahap
        {
            get
            {
                return this._Kdtahap;
            }
            set
            {
                this._Kdtahap = value;
            }
        }

        public int Idxkode
        {
            get
            {
                return this._Idxkode;
            }
            set
            {
                this._Idxkode = value;
            }
        }

        public string Unitkey
        {
            get
            {
                return this._Unitkey;
            }
            set
            {
                this._Unitkey = value;
            }
        }

        public string Notbp
        {
            get
            {
                return this._Notbp;
            }
            set
            {
                this._Notbp = value;
            }
        }

        public DateTime Tgltbp
        {
            get
            {
                return this._Tgltbp;
            }
            set
            {
                this._Tgltbp = value;
            }
        }

        public string Uraitbp
        {
            get
            {
                return this._Uraitbp;
            }
            set
            {
                this._Uraitbp = value;
            }
        }

        public string Mtgkey
        {
            get
            {
                return this._Mtgkey;
            }
            set
            {
                this._Mtgkey = value;
            }
        }

        public string Kdper
        {
            get
            {
                return this._Kdper;
            }
            set
            {
                this._Kdper = value;
            }
        }

        public string Nmper
        {
            get
            {
                return this._Nmper;
            }
            set
            {
                this._Nmper = value;
            }
        }

        public string Nojetra
        {
            get
            {
                return this._Nojetra;
            }
            set
            {
                this._Nojetra = value;
            }
        }

        public decimal Nilai
        {
            get
            {
                return this._Nilai;
            }
            set
            {
                this._Nilai = value;
            }
        }

        public string Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }

        public int Position
        {
            get
            {
                return this._Position;
            }
            set
            {
                this._Position = value;
            }
        }

        public DateTime Tglvalid
        {
            get
            {
                return this._Tglvalid;
            }
            set
            {
                this._Tglvalid = value;
            }
        }

        public string Kdstatus
        {
            get
            {
                return this._Kdstatus;
            }
            set
            {
                this._Kdstatus = value;
            }
        }

        public string Noskp
        {
            get
            {
                return this._Noskp;
            }
            set
            {
                this._Noskp = value;
            }
        }

        public decimal Nilaiskp
        {
            get
            {
                return this._Nilaiskp;
            }
            set
            {
                this._Nilaiskp = value;
            }
        }

        public void Insert(string label)
        {
            // Uses the same key parsing as the Sppdetb line control: the key is split on hyphens
            // with empty parts dropped, the first part becomes Mtgkey and the second becomes Type.
            // Only Type D may be inserted, and fewer than two parts throws
            // IndexOutOfRangeException.
            string[] strArray = base.Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            this.Mtgkey = strArray[0].Trim();
            this.Type = strArray[1].Trim();
            if (!this.Type.Equals("D"))
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
            base.Insert(label);
        }

        public int Update(string label)
        {
            // The check runs only when the request id is 402010102 or 402010202. The id must be
            // present and numeric, because otherwise long.Parse throws and the exception
            // propagates out of Update.
            if ((long.Parse(base.GetAdapter().Request["id"]) == 402010102L) || (long.Parse(base.GetAdapter().Request["id"]) == 402010202L))
            {
                SkptbpControl control = new SkptbpControl();
                control.Unitkey = this.Unitkey.Trim();
                control.Noskp = this.Noskp.Trim();
                control.Notbp = this.Notbp.Trim();
                // Unitkey, Noskp and Notbp are trimmed, so none of them may be null.
                IList list = control.ExecSP("VALIDATIONSKP");
                object[] objArray = (object[]) list[0];
                decimal num2 = (decimal) objArray[0];
                decimal num3 = (decimal) objArray[1];
                decimal num4 = (decimal) objArray[2];
                // Unlike the Sppdetb controls, this check runs before the write and compares the
                // remaining value with this line's Nilai. A remaining 1,000.00 against a Nilai of
                // 1,500.00 throws and nothing is saved, while equal values pass.
                if (num4 < this.Nilai)
                {
                    throw new Exception(string.Concat(new object[] { "Nilai TBP = ", num2.ToString("###,##0.00"), ". Realisasi TBP = ", num3.ToString("###,##0.00"), ". Total nilai yang akan direalisasikan (", this.Nilai.ToString("###,##0.00"), ") melebihi sisa SKP yang belum direalisasikan (", num4.ToString("###,##0.00"), ")!" }));
                }
            }
            return base.Update(label);
        }

        public CoreNET.Common.UI.IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties) base.GetProperties();
            properties.TitlePage = "TBP";
            properties.TitleList = "Rincian TBP";
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new string[] { "Kdper", "Nmper", "Notbp", "Unitkey", "Nojetra", "Mtgkey" };
            properties.WidthForm = "80%";
            if (TbpControl.ModeDraft(this))
            {
                // In draft mode the page uses 0x15 and the grid 6 when Tglvalid is still
                // DateTime's default or the tgltbp web setting is "Y". Otherwise, and outside
                // draft mode, they use 0x16 and 0.
                if ((this.Tglvalid == new DateTime()) || WebsetControl.GetValset(base.GetAdapter(), "tgltbp").Equals("Y"))
                {
                    properties.ModePage = 0x15;
                    properties.ModeGrid = 6;
                }
                else
                {
                    properties.ModePage = 0x16;
                    properties.ModeGrid = 0;
                }
            }
            else
            {
                properties.ModePage = 0x16;
                properties.ModeGrid = 0;
            }
            ViewListProperties properties2 = properties;
            // Footers becomes {0, 2, 1}, three entries for the three columns from GetColumns.
            int[] numArray2 = new int[3];
            numArray2[1] = 2;
            numArray2[2] = 1;
            properties2.Footers = numArray2;
            properties.TitleLinks = new string[] { "Penerimaan" };
            properties.PageEntry = 10;
            properties.EntryStyle = 2;
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            // Kode is always a plain text column here, with no link variant.
            fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return fields;
        }

        public void SetFilterKey(BaseBO bo)
        {
            // Casts bo to TbpControl, so any other header type throws InvalidCastException.
            // Besides the keys, it copies Tglvalid for GetProperties and Kdstatus for SetPageKey.
            base.SetFilterKey(bo);
            this.Unitkey = ((TbpControl) bo).Unitkey;
            this.Notbp = ((TbpControl) bo).Notbp;
            this.Noskp = ((TbpControl) bo).Noskp;
            this.Tglvalid = ((TbpControl) bo).Tglvalid;
            this.Kdstatus = ((TbpControl) bo).Kdstatus;
        }

        public void SetPageKey(HttpContext page)
        {
            // The assignments run in order inside one try block that discards exceptions. Idxkode
            // needs a numeric kode query value, Kdtahap comes from the KDTAHAP session entry, and
            // Position comes from the SESSION_LINK2 session string.
            try
            {
                this.Idxkode = int.Parse(page.Request["kode"]);
                this.Kdtahap = (string) page.Session["KDTAHAP"];
                int num = int.Parse((string) page.Session[ConstantApp.SESSION_LINK2]);
                this.Position = num;
                // Kdstatus must already hold a number; null or non-numeric text throws here and
                // leaves Nojetra unchanged. Statuses 11, 15, 16, 60 to 65, 76 and 77 give Nojetra
                // "11" at Position 1 and "13" otherwise, and every other status gives "12".
                switch (int.Parse(this.Kdstatus))
                {
                    case 11:
                    case 15:
                    case 0x10:
                    case 60:
                    case 0x3d:
                    case 0x3e:
                    case 0x3f:
                    case 0x40:
                    case 0x41:
                    case 0x4c:
                    case 0x4d:
                        this.Nojetra = (this.Position == 1) ? "11" : "13";
                        break;

                    default:
                        this.Nojetra = "12";
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
