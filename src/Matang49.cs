/*
 * Defines account controls built on MatangControl. They cover tree editing and code checks for
 * balance-sheet accounts, thin variants that fix the list statement and titles, a family whose
 * links depend on the request id, and two controls that flag accounts through Kdkhusus. Account
 * codes are dot-separated segments, and the segment count is the level. Segment widths come from
 * the pattern "0.0.0.00.00.00.", except for the exact type MatangrControl, which reads the
 * "frmtrekr" web setting. Each derived GetProperties declared with new calls its base version
 * first and then changes titles and modes.
 */
using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using System.Web.UI;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class MatangnrcControl : MatangControl, IDataControlTreeView
    {
        #region IProperties Members

        /// <summary>
        /// The cast assumes MatangControl returns ViewListProperties and throws otherwise.
        /// </summary>
        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK - Rekening Neraca";
            properties.TitleList = "Rekening Neraca";
            properties.TitleFilter = "Pengguna";
            return properties;
        }
        #endregion

        /// <summary>
        /// Clears the name of a freshly built placeholder and picks its type from the level already
        /// set. Level "5" gets "D", and every other level, including "6", gets "H".
        /// </summary>
        private void ClearEntry()
        {
            this.Nmper = "";
            if (this.Mtglevel != "5")
                this.Type = "H";
            else
                this.Type = "D";
        }

        /// <summary>
        /// Levels are compared as text, so only the exact string "6" blocks children; LoadAddChild
        /// throws when this returns false.
        /// </summary>
        public bool AllowChildren()
        {
            // level 6 tidak bisa menambah anak
            return this.Mtglevel != "6";
        }

        #region IDataControlTreeView Members
        /// <summary>
        /// Turns the record into a child one level deeper. The pattern segment at index Mtglevel is
        /// appended with its zeros replaced by X. Example: Kdper "1.2.3.", Mtglevel "3" gives "XX",
        /// so Kdper becomes "1.2.3.XX.", Mtglevel "4" and Type "H". Mtgkey is replaced before the
        /// level check, even when the exception is thrown.
        /// </summary>
        public void LoadAddChild(HttpContext page)
        {
            Mtgkey = NextkeyControl.GetNextkey(this);
            if (AllowChildren())
            {
                // The default pattern splits into six segments, "0","0","0","00","00","00".
                // Subclasses of MatangrControl do not match the exact-type test and keep this
                // default.
                string otag = "0.0.0.00.00.00.";
                if (this.GetType() == typeof(MatangrControl))
                {
                    otag = WebsetControl.GetValset(page, "frmtrekr");
                }
                string[] level = otag.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

                // Kdper must already end with "." for the new segment to stay separate, and
                // int.Parse throws on a non-numeric Mtglevel.
                Kdper += level[int.Parse(Mtglevel)].Replace("0", "X") + ".";

                int nLevel = int.Parse(Mtglevel) + 1;
                Mtglevel = nLevel.ToString();
            }
            else
            {
                throw new Exception("Tambah anak tidak diperbolehkan!");
            }

            ClearEntry();

        }

        /// <summary>
        /// Turns the record into a sibling at the same level. The last segment of Kdper is swapped
        /// for the X placeholder of pattern segment Mtglevel-1. Example: Kdper "1.2.3.04.",
        /// Mtglevel "4" becomes "1.2.3.XX."; at level 1, "1." becomes "X.".
        /// </summary>
        public void LoadAddNode(HttpContext page)
        {
            Mtgkey = NextkeyControl.GetNextkey(this);
            string otag = "0.0.0.00.00.00.";
		    if(this.GetType()==typeof(MatangrControl))        
		    {
                otag = WebsetControl.GetValset(page, "frmtrekr");
            }
            string[] level = otag.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            // The length comes from the trimmed code, so the trailing "." and any trailing spaces
            // are cut before LastIndexOf. For a one-segment code, lb is -1 and the prefix is
            // empty. An empty Kdper makes Substring throw.
            string str = Kdper.Substring(0, Kdper.Trim().Length - 1);
            int lb = str.LastIndexOf(".");
            Kdper = Kdper.Substring(0, (lb + 1)) + level[int.Parse(Mtglevel) - 1].Replace("0", "X") + ".";
            ClearEntry();
        }

#endregion

        #region Validasi

        /// <summary>
        /// For field 0, a false result from either the uniqueness check or the digit check is
        /// reported with the uniqueness message. Field 1 runs ValidateNmper only under the
        /// strict-name setting and ignores its result. So field 1 and any other index return true
        /// unless something throws.
        /// </summary>
        public override bool ValidateField(int n)
        {
            bool strt = true;
            int idxField = n;
            switch (idxField)
            {
                case 0:
                    // Because the call is qualified with MatangControl, it does not reach the
                    // IsValidDigit declared in this class. The && skips the digit check when the
                    // code is not unique.
                    strt = BaseDataControlUIUniqueFieldEntry.isUnikField(this,
                        "Kdper", "Kode rekening harus unik!") &&
                        MatangControl.IsValidDigit(this, base.GetAdapter(), 0);
                    if (!strt)
                        throw new Exception("Kode rekening harus unik!");
                    break;

                case 1:
                    if ((WebsetControl.IsStrictNmper(base.GetAdapter())))
                    {
                        ValidateNmper(n);
                    }
                    break;
            }
            return strt;
        }

        /// <summary>
        /// Checks Ctrl.Kdper against the segment pattern and sets Ctrl.Mtglevel to the segment
        /// count as a side effect. It returns true or throws; it never returns false. Example with
        /// the default pattern: "1.2.3.04.05." gives level "5" and passes, while "1.2.3.4." fails
        /// on the fourth segment because "4" is shorter than "00".
        /// </summary>
        public static new bool IsValidDigit(MatangControl Ctrl, HttpContext page, int idxkode)
        {
            bool valid = true;
            try
            {
                string[] kode = Ctrl.Kdper.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                BaseDataControl strurek = new StrurekControl();
                // The level list only supplies the Nmlevel name for the error message, indexed by
                // segment position.
                IList listLevel = strurek.View("All");
                string otag = "0.0.0.00.00.00.";
                if (Ctrl.GetType() == typeof(MatangrControl))
                {
                    otag = WebsetControl.GetValset(page, "frmtrekr");
                }
                string[] format = otag.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

                valid = kode.Length <= format.Length;
                if (!valid)
                    throw new Exception("Struktur rekening untuk kode " + Ctrl.Kdper + " tidak terdefinisi!");

                // An empty code, or one made only of dots, keeps the existing Mtglevel and skips
                // the segment loop.
                Ctrl.Mtglevel = kode.Length != 0 ? kode.Length.ToString() : Ctrl.Mtglevel;
                for (int i = 0; i < kode.Length && valid; i++)
                {
                    string fmt = format[i];
                    string part = kode[i];
                    valid = part.Length == fmt.Length;
                    if (valid)
                    {
                        for (int j = 0; j < part.Length && valid; j++)
                        {
                            // Both characters must be digits, so a pattern segment holding a
                            // non-digit rejects any code that reaches it.
                            valid = char.IsDigit(part[j]) && char.IsDigit(fmt[j]);
                        }
                    }
                    if (!valid)
                        throw new Exception("Format " + ((StrurekControl)listLevel[i]).Nmlevel + " tidak sesuai!");
                }

                // idxkode 0 admits levels 3 to 5, and any other value admits 5 and 6. Outside
                // these levels only the standard group is stopped; everyone else passes.
                if (idxkode == 0)
                {
                    valid = Ctrl.Mtglevel.Trim().Equals("5") || Ctrl.Mtglevel.Trim().Equals("4") || Ctrl.Mtglevel.Trim().Equals("3");
                }
                else
                {
                    valid = Ctrl.Mtglevel.Trim().Equals("6") || Ctrl.Mtglevel.Trim().Equals("5");
                }
                if (!valid)
                {
                    if (Utility49.IsStandarGroup(page))
                        throw new Exception("Hanya rekening objek dan rincian objek yang bisa ditambahkan/diedit!");
                    valid = true;
                }
            }
            catch (Exception ex)
            {
                // Only messages containing "reference" are replaced by the generic failure
                // message. All other exceptions, including those thrown above, propagate
                // unchanged.
                if (ex.Message.Contains("reference"))
                    throw new Exception("Validasi digit kode rekening gagal!");
                throw;
            }
            return valid;
        }

        #endregion
    }

    /// <summary>
    /// Shares the Matangnrc XML name and always lists with the "Nrclo" statement, whatever label is
    /// passed. View and GetProperties are declared with new, so a call through a MatangnrcControl
    /// reference runs the base versions.
    /// </summary>
    [Serializable]
    public class MatangnrcloControl : MatangnrcControl, IDataControlUIEntry
    {
        public MatangnrcloControl() : base()
        {
            XMLName = "Matangnrc"; 
        }
        public new IList View(string label)
        {
            return base.View("Nrclo"); 
        }

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK - Rekening Utang-Piutang";
            properties.TitleList = "POKOK - Rekening Utang-Piutang";
            properties.TitleFilter = "POKOK";
            properties.ModeGrid = ViewListProperties.SPC;
            properties.ModePage = ViewListProperties.MODE_SELECT;

            return properties;
        }
    }

    /// <summary>
    /// Follows the MatangnrcloControl pattern with the "Nrc2" statement and a single title link.
    /// </summary>
    [Serializable]
    public class Matangnrc2Control : MatangnrcControl, IDataControlUIEntry
    {
        public Matangnrc2Control() : base()
        {
            XMLName = "Matangnrc";
        }
        public new IList View(string label)
        {
            return base.View("Nrc2");
        }
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK - Mapping Aset-Utang";
            properties.TitleList = "Rekening Aset";
            properties.TitleFilter = "POKOK - Mapping Aset-Utang";

            properties.TitleLinks = new string[] { "Rekening Aset" };
            properties.ModeGrid = ViewListProperties.SPC;
            properties.ModePage = ViewListProperties.MODE_SELECT;

            return properties;
        }
    }

    /// <summary>
    /// Follows the MatangnrcloControl pattern with the "Pfk" statement and a single "Rekening PFK"
    /// link.
    /// </summary>
    [Serializable]
    public class MatangpfkControl : MatangnrcControl, IDataControlUIEntry
    {
        public MatangpfkControl() : base()
        {
            XMLName = "Matangnrc";
        }
        public new IList View(string label)
        {
            return base.View("Pfk");
        }
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK - Mapping Utang-PFK";
            properties.TitleList = "Rekening Utang";
            properties.TitleFilter = "POKOK - Mapping Utang";

            properties.TitleLinks = new string[] { "Rekening PFK" };
            properties.ModeGrid = ViewListProperties.SPC;
            properties.ModePage = ViewListProperties.MODE_SELECT;

            return properties;
        }
    }

    /// <summary>
    /// Abstract base whose GetProperties picks the title links from the request id and the entry
    /// style from the "treerek" setting.
    /// </summary>
    [Serializable]
    public abstract class Matang2Control : MatangControl, IDataControlTreeView
    {
        #region IProperties Members

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();

            properties.TitleLinks = new string[] { "Arus Kas Masuk", "Arus Kas Keluar", "Pendanaan & Transitoris" };
            // A prefix of "10403" gives three links and "10411" gives two; any other id keeps the
            // default three. A request without "id" makes StartsWith throw.
            if (base.GetAdapter().Request["id"].StartsWith("10403"))
            {
                properties.TitleLinks = new string[] { "Pendapatan", "Belanja", "Pembiayaan" };
            }
            else if (base.GetAdapter().Request["id"].StartsWith("10411"))
            {
                properties.TitleLinks = new string[] { "Pendapatan", "Belanja" };
            }

            properties.ModePage = ViewListProperties.MODE_SELECT;
            properties.ModeGrid = ViewListProperties.SPC;

            // A value of "Y" gives Opsi "H" with STYLE_ENTRY1PH, and anything else gives Opsi "D"
            // with STYLE_ENTRY1P. MatangppkdControl repeats the same switch.
            if (WebsetControl.GetValset(base.GetAdapter(),"treerek").Equals("Y"))
            {
                this.Opsi = "H";
                properties.EntryStyle = ViewListProperties.STYLE_ENTRY1PH;
            }
            else
            {
                this.Opsi = "D";
                properties.EntryStyle = ViewListProperties.STYLE_ENTRY1P;
            }

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcc = new DataControlFieldCollection();
            dcc.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(String), 12));
            dcc.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            return dcc;
        }

        public override HashTableofParameterRow GetEntries(HttpContext page)
        {
            HashTableofParameterRow dic = new HashTableofParameterRow();
            dic.Add(new ParameterRowTextBox(page, this, "Kdper=Kode", true, 25));
            dic.Add(new ParameterRowTextBox(page, this, "Nmper=Uraian", true, 0));

            // The level is shown from the StrurekControl list by its Nmlevel and is made
            // read-only.
            ParameterRow pr = new ParameterRow("Mtglevel=Struktur", 12, BaseDataControl.GetList(new StrurekControl()), "Mtglevel=Nmlevel", 60);
            pr.Editable = false;

            dic.Add(pr);
            dic.Add(new ParameterRow("Type=Type", Type, 14, 0));
            

            return dic;
        }
        #endregion
    }

    /// <summary>
    /// MatangnrclakControl, MatangnrclraControl and MatangnrcppasControl differ only in type name;
    /// each sets the same three titles on top of Matang2Control's properties.
    /// </summary>
    [Serializable]
    public class MatangnrclakControl : Matang2Control, IDataControlTreeView
    {
        #region IProperties Members

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK Rekening Neraca";
            properties.TitleList = "Rekening Neraca";
            properties.TitleFilter = "Rekening Neraca";
            return properties;
        }
        #endregion
    }

    [Serializable]
    public class MatangnrclraControl : Matang2Control, IDataControlTreeView
    {
        #region IProperties Members

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK Rekening Neraca";
            properties.TitleList = "Rekening Neraca";
            properties.TitleFilter = "Rekening Neraca";
            return properties;
        }
        #endregion
    }

    [Serializable]
    public class MatangnrcppasControl : Matang2Control, IDataControlTreeView
    {
        #region IProperties Members

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK Rekening Neraca";
            properties.TitleList = "Rekening Neraca";
            properties.TitleFilter = "Rekening Neraca";
            return properties;
        }
        #endregion
    }

    /// <summary>
    /// Shows account balances. The grid is in SPC mode with one "Neraca" link, and the columns add
    /// type plus decimal Debet and Kredit to the code and name.
    /// </summary>
    [Serializable]
    public class MatangnrcnControl : MatangnrcControl, IDataControlTreeView
    {
        #region IProperties Members

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "Saldo Neraca";
            properties.TitleList = "Rekening Neraca";
            properties.TitleFilter = "Rekening Neraca";
            properties.ModeGrid = ViewListProperties.SPC;
            properties.TitleLinks = new string[] { "Neraca" };

            return properties;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcc = new DataControlFieldCollection();
            dcc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String)));
            dcc.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            dcc.Add(Fields.GetTextBoundField("Type=Tipe", typeof(String), 5));
            dcc.Add(Fields.GetTextBoundField("Debet", typeof(Decimal), 15));
            dcc.Add(Fields.GetTextBoundField("Kredit", typeof(Decimal), 15));

            return dcc;
        }

        #endregion
    }

    #region PFK-PPKD
    /// <summary>
    /// Flags accounts through Kdkhusus instead of adding or removing rows. Insert marks the chosen
    /// account PPKD and Delete returns it to SKPD, each by updating only the Kdkhusus column.
    /// </summary>
    [Serializable]
    public abstract class MatangppkdControl : MatangControl, IDataControlTreeView
    {
        public const string SKPD = "1";
        public const string PPKD = "2";

        #region IDataControlTreeView Members
        /// <summary>
        /// Parameter.Key is expected as "&lt;Mtgkey&gt;-&lt;Type&gt;", and only type "D" is
        /// accepted. Example: "12-D" updates account 12, while "12-H" throws. A key without "-"
        /// also throws. In both cases Kdkhusus is already PPKD in memory.
        /// </summary>
        public void Insert(string label)
        {
            Kdkhusus = PPKD;
            string[] entry = Parameter.Key.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (entry[1].Trim().Equals("D"))
            {
                Mtgkey = entry[0];
                base.Update("Kdkhusus");
            }
            else
            {
                throw new Exception("Rekening yang anda pilih bukan rincian obyek!");
            }
            
        }

        /// <summary>
        /// Returns base.Update's result and removes no row.
        /// </summary>
        public int Delete(string label)
        {
            Kdkhusus = SKPD;
            return base.Update("Kdkhusus");
        }

        /// <summary>
        /// Presets Kdkhusus to PPKD. GetProperties names "Kdkhusus" as the statement label for the
        /// view list.
        /// </summary>
        public void SetPageKey(HttpContext page)
        {
            Kdkhusus = PPKD;

        }
        #endregion
        #region IProperties Members
        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcc = new DataControlFieldCollection();
            dcc.Add(Fields.GetTextBoundField("Kdper=Kode", typeof(String), 12));
            dcc.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            return dcc;
        }

        public IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK Rekening PPKD";
            properties.TitleList = "Rekening PPKD";
            properties.TitleFilter = "Rekening PPKD";
            properties.StatementLabelForViewList = "Kdkhusus";
            properties.ModePage = ViewListProperties.MODE_EDIT;
            properties.ModeGrid = ViewListProperties.MODE_VIEW;
            if (WebsetControl.GetValset(base.GetAdapter(), "treerek").Equals("Y"))
            {
                this.Opsi = "H";
                properties.EntryStyle = ViewListProperties.STYLE_ENTRY1PH;
            }
            else
            {
                this.Opsi = "D";
                properties.EntryStyle = ViewListProperties.STYLE_ENTRY1P;
            }
            return properties;
        }
        #endregion
    }

    [Serializable]
    public class MatangnrcppkdControl : MatangppkdControl, IDataControlUI
    {
        #region IProperties Members

        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK - Rekening Neraca";
            properties.TitleList = "Rekening PPKD";
            properties.TitleFilter = "";
            return properties;
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Follows the MatangnrcloControl pattern with the "UM" statement and a "Rekening Uang Muka"
    /// link.
    /// </summary>
    [Serializable]
    public class MatangumControl : MatangnrcControl, IDataControlUIEntry
    {
        public MatangumControl() : base()
        {
            XMLName = "Matangnrc";
        }
        public new IList View(string label)
        {
            return base.View("UM");
        }
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK - Mapping Uang Muka-Utang";
            properties.TitleList = "Rekening Uang Muka";
            properties.TitleFilter = "POKOK - Mapping Uang Muka-Utang";

            properties.TitleLinks = new string[] { "Rekening Uang Muka" };
            properties.ModeGrid = ViewListProperties.SPC;
            properties.ModePage = ViewListProperties.MODE_SELECT;

            return properties;
        }
    }

    /// <summary>
    /// Follows the MatangnrcloControl pattern with the "KDP" statement. Its title link text is the
    /// same as MatangumControl's.
    /// </summary>
    [Serializable]
    public class MatangkdpControl : MatangnrcControl, IDataControlUIEntry
    {
        public MatangkdpControl() : base()
        {
            XMLName = "Matangnrc";
        }
        public new IList View(string label)
        {
            return base.View("KDP");
        }
        public new IProperties GetProperties()
        {
            ViewListProperties properties = (ViewListProperties)base.GetProperties();
            properties.TitlePage = "POKOK - Mapping KDP-Belanja Modal";
            properties.TitleList = "Rekening KDP";
            properties.TitleFilter = "POKOK - Mapping KDP-Belanja Modal";

            properties.TitleLinks = new string[] { "Rekening Uang Muka" };
            properties.ModeGrid = ViewListProperties.SPC;
            properties.ModePage = ViewListProperties.MODE_SELECT;

            return properties;
        }
    }
}
