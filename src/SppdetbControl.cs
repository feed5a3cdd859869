/*
 * Manages the detail lines under a parent record, where each line ties an account key (Mtgkey) and
 * an amount (Nilai) to the parent's Unitkey, Nospp and related header values. SetPageKey reads
 * request, session and configuration values. SetFilterKey copies header values from the parent
 * object, and View stamps those values onto every loaded row. Insert accepts only accounts of type
 * D, and Delete refuses while linked rows remain. Update saves first, then runs ValidateValue and
 * ValidateTotal against stored-procedure results, and writes the earlier amount back when either
 * check fails. GetProperties and GetColumns configure the list page from the same state.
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
    public class SppdetbControl : BaseDataControlUI, IDataControlUI, IDataControl
    {
        private string _Kdtahap;
        private int _Idxkode;
        private string _Type;
        private string _Kdpers;
        private string _Nmper;
        private string _Kdper;
        private string _Bend;
        private string _Rekode;
        private string _Mtgkey;
        private decimal _Nilai;
        private string _Nojetra;
        private string _Nospp;
        private string _Unitkey;
        private int _Position;
        private string _Kdstatus;
        /// <summary>
        /// Starts at DateTime's default value, unlike the two dates below, which start at today;
        /// GetProperties passes it to CommonMethods.IsSah to pick the page and grid modes.
        /// </summary>
        private DateTime _Tglvalid = new DateTime();
        private string _Idxsko;
        private DateTime _Tglsko = DateTime.Today;
        private DateTime _Tgspp = DateTime.Today;
        private string _Kdkegunit;
        private int _Partahun;

        public SppdetbControl()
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

        public string Kdpers
        {
            get
            {
                return this._Kdpers;
            }
            set
            {
                this._Kdpers = value;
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

        public string Bend
        {
            get
            {
                return this._Bend;
            }
            set
            {
                this._Bend = value;
            }
        }

        public string Rekode
        {
            get
            {
                return this._Rekode;
            }
            set
            {
                this._Rekode = value;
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

        public string Nospp
        {
            get
            {
                return this._Nospp;
            }
            set
            {
                this._Nospp = value;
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

        public string Idxsko
        {
            get
            {
                return this._Idxsko;
            }
            set
            {
                this._Idxsko = value;
            }
        }

        public DateTime Tglsko
        {
            get
            {
                return this._Tglsko;
            }
            set
            {
                this._Tglsko = value;
            }
        }

        public DateTime Tgspp
        {
            get
            {
                return this._Tgspp;
            }
            set
            {
                this._Tgspp = value;
            }
        }

        public string Kdkegunit
        {
            get
            {
                return this._Kdkegunit;
            }
            set
            {
                this._Kdkegunit = value;
            }
        }

        public int Partahun
        {
            get
            {
                return this._Partahun;
            }
            set
            {
                this._Partahun = value;
            }
        }

        /// <summary>
        /// Loads rows through the base View, then copies this control's Tglvalid, Tgspp, Idxsko,
        /// Tglsko and Kdstatus onto each row by reflection, so rows carry the header values
        /// SetFilterKey took from the parent. Every row type must expose writable properties with
        /// these names and types, or the reflection call throws.
        /// </summary>
        public IList View(string label)
        {
            IList microList = base.View(label);
            for (int i = 0; i < microList.Count; i++)
            {
                microList[i].GetType().GetProperty("Tglvalid").SetValue(microList[i], this.Tglvalid, null);
                microList[i].GetType().GetProperty("Tgspp").SetValue(microList[i], this.Tgspp, null);
                microList[i].GetType().GetProperty("Idxsko").SetValue(microList[i], this.Idxsko, null);
                microList[i].GetType().GetProperty("Tglsko").SetValue(microList[i], this.Tglsko, null);
                microList[i].GetType().GetProperty("Kdstatus").SetValue(microList[i], this.Kdstatus, null);
            }
            return microList;
        }

        /// <summary>
        /// Removes the line through the update statement Delsbdana rather than a base delete, and
        /// only when the Mtgspp view finds no rows for this Nospp, Unitkey and Mtgkey; otherwise it
        /// throws and the line stays in place.
        /// </summary>
        public int Delete(string label)
        {
            // The fresh control carries only the three trimmed keys as its query filter, and
            // calling Trim means Nospp, Unitkey and Mtgkey must not be null here.
            SppdetbControl control = new SppdetbControl();
            control.Nospp = this.Nospp.Trim();
            control.Unitkey = this.Unitkey.Trim();
            control.Mtgkey = this.Mtgkey.Trim();
            if (((BaseDataControl) control).View("Mtgspp", control).Count == 0)
            {
                return base.Update("Delsbdana");
            }
            throw new Exception("Hapus Sumber Dana terlebih dahulu!");
        }

        public void Insert(string label)
        {
            // Parameter.Key is split on hyphens with empty parts dropped, so a key such as "X1-D"
            // gives Mtgkey "X1" and Type "D". A key with fewer than two parts throws
            // IndexOutOfRangeException, and any type other than D stops the insert before the base
            // Insert runs.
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
            // Writes first through the base Update, then validates only when a row changed and the
            // user is not a super user.
            int rows = base.Update(label);
            if (base.AllowSuperUser)
            {
                return rows;
            }
            if (rows > 0)
            {
                Exception exception;
                // n is 1 here, because the one-argument overloads pass 0, which makes both checks
                // return null. The per-account check runs first, and the total check is skipped
                // when the per-account check fails.
                if ((exception = this.ValidateValue(base.GetAdapter(), 1)) != null)
                {
                    // On failure, the Nilai of the object stored under SESSION_CURRENT_OBJECT is
                    // copied back and written again before the exception is thrown, so the saved
                    // row returns to that amount.
                    SppdetbControl control1 = (SppdetbControl) base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = control1.Nilai;
                    rows = base.Update(label);
                    throw exception;
                }
                if ((exception = this.ValidateTotal(base.GetAdapter(), 1)) != null)
                {
                    SppdetbControl control2 = (SppdetbControl) base.GetAdapter().Session[ConstantApp.SESSION_CURRENT_OBJECT];
                    this.Nilai = control2.Nilai;
                    rows = base.Update(label);
                    throw exception;
                }
            }
            return rows;
        }

        public CoreNET.Common.UI.IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties) base.GetProperties();
            // ZkodeControl.GetKode(Idxkode) is appended to the list title, so Idxkode must already
            // be set, normally by SetPageKey or SetFilterKey.
            properties.TitleList = "Rincian SPP " + ZkodeControl.GetKode(this.Idxkode);
            properties.TitleFilter = "";
            properties.StatementLabelForDeleteList = "";
            properties.StatementLabelForLoadList = "PK";
            properties.StatementLabelForSaveList = "";
            properties.StatementLabelForViewList = "All";
            properties.FindFields = new string[] { "Kode", "Uraian" };
            properties.ReadOnlyFields = new string[] { "Unitkey", "Nospp", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tglsko", "Tgspp", "Bend", "Idxkode", "Rekode", "Kdstatus", "Kdkegunit", "AllowSuperUser" };
            properties.WidthForm = "80%";
            properties.ValidatedCol = 4;
            // In draft mode the page and grid use 0x15 and 6 until CommonMethods.IsSah accepts
            // Tglvalid, and then switch to 0x16 and 0. Outside draft mode they always use 0x16 and
            // 0.
            if (SppControl.ModeDraft(this))
            {
                properties.ModePage = CommonMethods.IsSah(this.Tglvalid) ? 0x16 : 0x15;
                properties.ModeGrid = CommonMethods.IsSah(this.Tglvalid) ? 0 : 6;
            }
            else
            {
                properties.ModePage = 0x16;
                properties.ModeGrid = 0;
            }
            ViewListProperties properties2 = properties;
            // Footers ends up as {0, 2, 1}, three entries for the three columns GetColumns adds.
            int[] numArray2 = new int[3];
            numArray2[1] = 2;
            numArray2[2] = 1;
            properties2.Footers = numArray2;
            // The second link, Potongan, appears only when Kdstatus is "24" and Bend is "2"; any
            // other combination shows Pembebanan alone.
            if ((this.Kdstatus == "24") && (this.Bend == "2"))
            {
                properties.TitleLinks = new string[] { "Pembebanan", "Potongan" };
            }
            else
            {
                properties.TitleLinks = new string[] { "Pembebanan" };
            }
            properties.PageEntry = 10;
            properties.EntryStyle = 2;
            properties.RefreshParent = true;
            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection fields = new DataControlFieldCollection();
            // Kode is a plain text column when Partahun is below 0x7e1 (2017) or Kdstatus is "21",
            // and a link column otherwise. Partahun stays 0 if SetPageKey fails before setting it,
            // which selects the text column.
            if ((this.Partahun < 0x7e1) || (this.Kdstatus == "21"))
            {
                fields.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(string), 15));
            }
            else
            {
                fields.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 15));
            }
            fields.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            fields.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(decimal), 15));
            return fields;
        }

        /// <summary>
        /// Copies header values from the parent object by property name through reflection, so bo
        /// can be any type that exposes Tglvalid, Unitkey, Nospp, Idxsko, Tglsko, Kdstatus, Tgspp,
        /// Mtgkey, Idxkode and Kdkegunit with these exact types. A missing property gives a
        /// NullReferenceException, and a mismatched type gives an InvalidCastException.
        /// </summary>
        public void SetFilterKey(BaseBO bo)
        {
            base.SetFilterKey(bo);
            this.Tglvalid = (DateTime) bo.GetType().GetProperty("Tglvalid").GetValue(bo, null);
            this.Unitkey = (string) bo.GetType().GetProperty("Unitkey").GetValue(bo, null);
            this.Nospp = (string) bo.GetType().GetProperty("Nospp").GetValue(bo, null);
            this.Idxsko = (string) bo.GetType().GetProperty("Idxsko").GetValue(bo, null);
            this.Tglsko = (DateTime) bo.GetType().GetProperty("Tglsko").GetValue(bo, null);
            this.Kdstatus = (string) bo.GetType().GetProperty("Kdstatus").GetValue(bo, null);
            this.Tgspp = (DateTime) bo.GetType().GetProperty("Tgspp").GetValue(bo, null);
            this.Mtgkey = (string) bo.GetType().GetProperty("Mtgkey").GetValue(bo, null);
            this.Idxkode = (int) bo.GetType().GetProperty("Idxkode").GetValue(bo, null);
            this.Kdkegunit = (string) bo.GetType().GetProperty("Kdkegunit").GetValue(bo, null);
        }

        public void SetPageKey(HttpContext page)
        {
            // The assignments run in order inside one try block that discards any exception, so a
            // failure stops the rest. For example, a missing or non-numeric kode query value
            // leaves Idxkode, Bend, Rekode, Position and Nojetra at their earlier values.
            try
            {
                this.Partahun = int.Parse(PemdaControl.GetConfigVal("cur_thang"));
                this.Kdtahap = TahapControl.GetTahapan(page);
                this.Idxkode = int.Parse(page.Request["kode"]);
                this.Bend = page.Request["bend"];
                // A Bend of "1" gives Rekode "11"; any other value, null included, gives "12".
                this.Rekode = (this.Bend == "1") ? "11" : "12";
                // Position comes from the SESSION_LINK2 session string, and position 1 gives
                // Nojetra "21" while any other position gives "23".
                int num = int.Parse((string) page.Session[ConstantApp.SESSION_LINK2]);
                this.Position = num;
                this.Nojetra = (num == 1) ? "21" : "23";
            }
            catch (Exception)
            {
            }
        }

        public Exception ValidateTotal(HttpContext page)
        {
            return this.ValidateTotal(page, 0);
        }

        public Exception ValidateTotal(HttpContext page, int n)
        {
            // Returns null without checking when n is 0, for super users, when Idxkode is 6 or 4,
            // when Kdper starts with 7, or when Kdstatus is "21". The conditions are evaluated
            // left to right, so Kdper is read only when the earlier ones fail, and at that point
            // it must be a non-empty string.
            if ((((n == 0) || base.AllowSuperUser) || (((this.Idxkode == 6) || (this.Idxkode == 4)) || (this.Kdper.Substring(0, 1) == "7"))) || (this.Kdstatus == "21"))
            {
                return null;
            }
            Exception exception = null;
            SppdetbControl control = new SppdetbControl();
            control.Unitkey = this.Unitkey;
            control.Tglsko = this.Tglsko;
            control.Idxsko = this.Idxsko;
            control.Tgspp = this.Tgspp;
            control.Nospp = this.Nospp;
            control.Kdkegunit = this.Kdkegunit;
            control.Mtgkey = this.Mtgkey;
            // "ValidateSppTot" + 5 names the procedure ValidateSppTot5. The probe control passes
            // the header keys and Mtgkey, and the first row's three decimals are reported as the
            // ceiling value, its realised amount and the remaining amount.
            IList list = control.ExecSP("ValidateSppTot" + 5);
            object[] objArray = (object[]) list[0];
            decimal num2 = (decimal) objArray[0];
            decimal num3 = (decimal) objArray[1];
            decimal num4 = (decimal) objArray[2];
            // The UtilityBO total of Nilai under the All label appears only in the message. The
            // decision rests on the third column alone, so a remaining value of -250.00 fails and
            // 0 passes.
            decimal num5 = CoreNET.Common.Base.UtilityBO.GetTotal("All", this, "Nilai");
            if (num4 < 0M)
            {
                return new Exception("Nilai SPD = " + num2.ToString("###,##0.00") + ". Realisasi SPD = " + num3.ToString("###,##0.00") + ". Total nilai yang akan direalisasikan (" + num5.ToString("###,##0.00") + ") melebihi sisa SPD yang belum direalisasikan (" + num4.ToString("###,##0.00") + ")!", new Exception("-1"));
            }
            return exception;
        }

        public Exception ValidateValue(HttpContext page)
        {
            return this.ValidateValue(page, 0);
        }

        public Exception ValidateValue(HttpContext page, int n)
        {
            // Uses the same skip rules as ValidateTotal, but checks the single account in Kdper
            // and also passes Kdtahap and Idxkode to the procedure.
            if ((((n == 0) || base.AllowSuperUser) || (((this.Idxkode == 6) || (this.Idxkode == 4)) || (this.Kdper.Substring(0, 1) == "7"))) || (this.Kdstatus == "21"))
            {
                return null;
            }
            SppdetbControl control = new SppdetbControl();
            control.Unitkey = this.Unitkey;
            control.Idxsko = this.Idxsko;
            control.Tgspp = this.Tgspp;
            control.Nospp = this.Nospp;
            control.Kdkegunit = this.Kdkegunit;
            control.Mtgkey = this.Mtgkey;
            control.Kdtahap = this.Kdtahap;
            control.Idxkode = this.Idxkode;
            control.Kdper = this.Kdper;
            IList list = null;
            // A vldspddpa web setting of "1" selects ValidateSppRekDpa5, and any other value
            // selects ValidateSppRekSpd5; the error message wording follows the same choice.
            if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
            {
                list = control.ExecSP("ValidateSppRekDpa" + 5);
            }
            else
            {
                list = control.ExecSP("ValidateSppRekSpd" + 5);
            }
            // A null result from ExecSP counts as a pass.
            if (list == null)
            {
                return null;
            }
            object[] objArray = (object[]) list[0];
            decimal num2 = (decimal) objArray[0];
            decimal num3 = (decimal) objArray[1];
            decimal num4 = (decimal) objArray[2];
            // Only a negative remaining value fails. The message quotes this line's Kdper and
            // Nilai, and the inner exception carries "-1".
            if (num4 < 0M)
            {
                if (WebsetControl.GetValset(page, "vldspddpa").Equals("1"))
                {
                    return new Exception("Nilai DPA = " + num2.ToString("###,##0.00") + ". Realisasi DPA = " + num3.ToString("###,##0.00") + ". Nilai rekening " + this.Kdper + " (" + this.Nilai.ToString("###,##0.00") + ") melebihi sisa DPA yang belum direalisasikan (" + num4.ToString("###,##0.00") + ")!", new Exception("-1"));
                }
                return new Exception("Nilai SPD = " + num2.ToString("###,##0.00") + ". Realisasi SPD = " + num3.ToString("###,##0.00") + ". Nilai rekening " + this.Kdper + " (" + this.Nilai.ToString("###,##0.00") + ") melebihi sisa SPD yang belum direalisasikan (" + num4.ToString("###,##0.00") + ")!", new Exception("-1"));
            }
            return null;
        }
    }
}
