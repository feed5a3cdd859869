/*
 * Keeps one account-code record whose Kdper is a dot-separated code such as 4.1.2.01.05., with
 * Mtglevel holding its segment count. On save, ValidateField checks that the code is unique and
 * that IsValidDigit accepts its format against a mask: the built-in 0.0.0.00.00., or the frmtrekr
 * setting for MatangrControl. When the strict setting is on, it also applies ValidateNmper's name
 * rules. On the tree screen, AllowChildren, LoadAddChild and LoadAddNode prefill a new child or
 * sibling code from the same mask, and ClearEntry resets its name and type. UpdateParent saves the
 * session's parent record with Type H, while level-5 records get D.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;

namespace Talteno.Valid49.BO
{
    /// <summary>
    /// Abstract; the mask lookups compare the runtime type with MatangrControl exactly, so only
    /// that class reads frmtrekr and every other subclass uses the built-in mask.
    /// </summary>
    [Serializable()]
    public abstract class MatangControl : BaseDataControlUIUniqueFieldEntry, IDataControlTreeView
    {

        private string _Nmlevel;
        public string Nmlevel
        {
            get { return _Nmlevel; }
            set { _Nmlevel = value; }
        }

        private string _Kdper;
        public string Kdper
        {
            get { return _Kdper; }
            set { _Kdper = value; }
        }

        private string _Mtgkey;
        public string Mtgkey
        {
            get { return _Mtgkey; }
            set { _Mtgkey = value; }
        }

        private string _Mtglevel;
        public string Mtglevel
        {
            get { return _Mtglevel; }
            set { _Mtglevel = value; }
        }

        private string _Nmper;
        public string Nmper
        {
            get { return _Nmper; }
            set { _Nmper = value; }
        }

        /// <summary>
        /// New records start as D until ClearEntry or UpdateParent sets H.
        /// </summary>
        private string _Type = "D";
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Kdkhusus;
        public string Kdkhusus
        {
            get { return _Kdkhusus;}
            set { _Kdkhusus = value; }
        }

        private string _Nmkhusus;
        public string Nmkhusus
        {
            get { return _Nmkhusus; }
            set { _Nmkhusus = value; }
        }

        private decimal _Nlraawal;
        public decimal Nlraawal
        {
            get { return _Nlraawal; }
            set { _Nlraawal = value; }
        }

        private decimal _Nlakawal;
        public decimal Nlakawal
        {
            get { return _Nlakawal; }
            set { _Nlakawal = value; }
        }

        private string _Rekode = "D";
        public string Rekode
        {
            get { return _Rekode; }
            set { _Rekode = value; }
        }

        private string _Infix = "";
        public string Infix
        {
            get { return _Infix; }
            set { _Infix = value; }
        }

        private string _Opsi;
        public string Opsi
        {
            get { return _Opsi; }
            set { _Opsi = value; }
        }

        /// <summary>
        /// ValidateField checks Kdper at index 0 and Nmper at index 1, the same order as these
        /// names.
        /// </summary>
        public override string[] GetFieldValidate()
        {
            return new string[] {"Kdper", "Nmper"};
        }

        /// <summary>
        /// Validasi kode rekening sesuai definisi.
        /// </summary>
        public static bool IsValidDigit(MatangControl Ctrl, HttpContext page)
        {
            return IsValidDigit(Ctrl, page, 2);
        }

        /// <summary>
        /// Splits Kdper on dots and compares each segment with the mask segment at the same index
        /// (default widths 1,1,1,2,2). The code may not have more segments than the mask, each
        /// segment must have the mask segment's width, and the characters compared must be digits.
        /// For example, 4.1.2.01.05. passes and sets Mtglevel to 5, while 4.1.2.1. fails at the
        /// fourth segment because "1" is one wide and "00" is two. Mtglevel is overwritten with the
        /// segment count, but kept when Kdper has no segments.
        /// </summary>
        public static bool IsValidDigit(MatangControl Ctrl, HttpContext page, int idxkode)
        {
            bool result = true;
            try
            {
                string[] rek = Ctrl.Kdper.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                StrurekControl IC = new StrurekControl();
                IList coll = IC.View("All");
                string setFrmt = "0.0.0.00.00.";
                if (Ctrl.GetType() == typeof(MatangrControl))
                    setFrmt = WebsetControl.GetValset(page, "frmtrekr");
                string[] setFrmtSplit = setFrmt.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                result = rek.Length <= setFrmtSplit.Length;

                if(!result)
                    throw new Exception("Struktur rekening untuk kode " + Ctrl.Kdper + " tidak terdefinisi!");

                Ctrl.Mtglevel = rek.Length > 0 ? rek.Length.ToString() : Ctrl.Mtglevel;

                for (int i = 0; i < rek.Length && result != false; i++)
                {
                    string str = setFrmtSplit[i];
                    string req = rek[i];

                    result = req.Length == str.Length;
                    if (result)
                    {
                        for (int j = 0; j < req.Length && result != false; j++)
                        {
                            char xstr = req[j];
                            char xreq = str[j];
                            result = Char.IsDigit(xstr) && Char.IsDigit(xreq);
                        }
                    }

                    if(!result)
                        throw new Exception("Format "+ ((StrurekControl)coll[i]).Nmlevel +" tidak sesuai!");
                }

                result = Ctrl.Mtglevel.Trim().Equals("5") || Ctrl.Mtglevel.Trim().Equals("4");

                // idxkode 0 also accepts level 3; any other value, including the 2 passed by the
                // short overload, accepts only levels 4 and 5.
                if (idxkode == 0) // MatangrControl
                    result = Ctrl.Mtglevel.Trim().Equals("5") || Ctrl.Mtglevel.Trim().Equals("4") || Ctrl.Mtglevel.Trim().Equals("3");
                else
                    result = Ctrl.Mtglevel.Trim().Equals("5") || Ctrl.Mtglevel.Trim().Equals("4");
                
                // A level outside the accepted set is an error only for the standard group; for
                // other users the result is set back to true.
                if (!result)
                {                    
                    if (Utility49.IsStandarGroup(page))
                    {
                        throw new Exception("Hanya rekening objek dan rincian objek yang bisa ditambahkan/diedit!");
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception whose message contains "reference" is replaced by a generic
                // digit-validation message; any other exception, including the format errors
                // above, is rethrown with its own message.
                if (ex.Message.Contains("reference"))
                    throw new Exception("Validasi digit kode rekening gagal!");
                throw ex;
            }

            return result;
        } 

        /// <summary>
        /// Walks every ancestor prefix of Kdper; for example, 4.1.2.01.05. gives 4., 4.1., 4.1.2.
        /// and 4.1.2.01. For each prefix it loads the first matching record and rejects this name
        /// if that ancestor's name, with spaces removed, starts with it. Prefixes under 5.1.8. are
        /// not compared. Level-5 codes then go through the stopword rules below.
        /// </summary>
        public bool ValidateNmper(int n)
        {
            bool result = true;
            string[] kode = this.Kdper.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            MatangControl Ctrl = (MatangControl) this.Clone();
            for (int i = 0; i < kode.Length - 1; i++)
            {
                string item = "";
                for (int j = 0; j <= i; j++)
                {
                    item += kode[j] + ".";
                }
                Ctrl.Kdper = item;
                IList coll1 = Ctrl.View("Kdper");
                // The loaded record replaces Ctrl, so the next prefix is set on that record and
                // looked up through it, not through the clone.
                Ctrl = (MatangControl) coll1[0];
                //in this case - skip validation of uraian 5.1.8.xx
                if (!item.StartsWith("5.1.8."))
                {
                    result &= !Ctrl.Nmper.Replace(" ","").StartsWith(this.Nmper.Replace(" ",""));
                }
                if (!result)
                    throw new Exception("Uraian rekening tidak boleh sama dengan rekening level di atasnya!");                
            }


            // excsw is a ";"-separated list of word=code,code entries, and stopwords is a
            // ";"-separated word list. A stopword found in the lowercased name is rejected for
            // every code when it has no excsw entry. When it has one, it is rejected only if this
            // Kdper is among that entry's codes.
            if (this.Mtglevel == "5")
            {
                ArrayList AlKhusus = new ArrayList();
                ArrayList AlKode = new ArrayList();
                string khusus = WebsetControl.GetValset(this.GetAdapter(), "excsw");
                foreach (string tmp1 in khusus.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] dsp = tmp1.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                    AlKode.Add(dsp[1]);
                    AlKhusus.Add(dsp[0]);
                }

                string tmp = WebsetControl.GetValset(this.GetAdapter(), "stopwords");
                foreach (string a in tmp.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (this.Nmper.ToLower().IndexOf(a) != -1)
                    {
                        n = AlKhusus.IndexOf(a);
                        if (n != -1)
                        {
                            string[] dsp = AlKode[n].ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            if(Array.IndexOf(dsp, this.Kdper) != -1)
                                throw new Exception("Kode rekening " + this.Kdper + " tidak boleh mengandung kata \"" + a + "\"");    
                        }
                        else
                            throw new Exception("Kode rekening " + this.Kdper + " tidak boleh mengandung kata \"" + a + "\"");
                    }
                }
            }
            
            
            return result;
        }

        public override bool ValidateField(int n)
        {
            bool result = true;

            // Index 0 needs a unique Kdper and a format accepted by IsValidDigit's default level
            // rule. Index 1 runs ValidateNmper only when the strict setting is on and otherwise
            // accepts the name.
            switch (n)
            {
                case 0:
                    result = isUnikField(this, "Kdper", "Kode rekening harus unik!") && IsValidDigit(this, GetAdapter());
                    if (!result)
                        throw new Exception("Kode rekening harus unik!");
                    break;
                case 1:
                    if (WebsetControl.IsStrictNmper(GetAdapter()))
                        result = ValidateNmper(n);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Declared with new, so callers holding a base-class reference reach the base version
        /// instead. Standard-group users get the tree page and others a simple entry form. Request
        /// ids starting with 10412 get only the Neraca title link.
        /// </summary>
        public new IProperties GetProperties()
        {
            ViewListProperties Properties = (ViewListProperties)base.GetProperties();

            Properties.TitlePage = "POKOK Rekening Pendapatan";
            Properties.TitleList = "Rekening Pendapatan";
            Properties.TitleFilter = "Rekening Pendapatan";
            Properties.StatementLabelForDeleteList = "";
            Properties.StatementLabelForLoadList = "PK";
            Properties.StatementLabelForSaveList = "";
            Properties.StatementLabelForViewList = "All";
            Properties.FindFields = new string[] { "Kode", "Uraian", "Tipe", "Level" };
            Properties.PrimaryKeys = new string[] { "Mtgkey" };
            Properties.ReadOnlyFields = new string[] { };

            Properties.WidthForm = "95%";

            if (Utility49.IsStandarGroup(GetAdapter()))
            {
                Properties.ModeGrid = OptionModeGrid.PAGING_OF_NONE_ADD_OR_INSERT_COMMAND;
                Properties.ModePage = OptionModePage.TREEVIEW;
            }
            else
            {
                Properties.ModeGrid = OptionModeGrid.PAGING_OF_NONE_ADD_OR_INSERT_COMMAND;
                Properties.ModePage = OptionModePage.SIMPLE_ENTRY;
            }

            Properties.TreeKeys = new string[] { "Mtgkey", "Kdper", "Nmper", "Matangd", "Type" };
            if (GetAdapter().Request["id"].StartsWith("10412"))
                Properties.TitleLinks = new string[] { "Neraca" };
            else
                Properties.TitleLinks = new string[] { "Pendapatan", "Belanja", "Pembiayaan", "Neraca" };

            return Properties;
        }

        public override System.Web.UI.WebControls.DataControlFieldCollection GetColumns()
        {
            System.Web.UI.WebControls.DataControlFieldCollection Columns;
            Columns = new System.Web.UI.WebControls.DataControlFieldCollection();
            Columns.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(string), 12));
            Columns.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(string)));
            Columns.Add(Fields.GetTextBoundField("Type=Tipe", typeof(string), 5, System.Web.UI.WebControls.HorizontalAlign.Center));
            return Columns;
        }

        public void SetPrimaryKey()
        {
            this.Mtgkey = NextkeyControl.GetNextkey(this);
            this.Kdkhusus = "1";
        }

        public override HashTableofParameterRow GetEntries(System.Web.HttpContext page)
        {
            bool disable = true;
            HashTableofParameterRow Entries = new HashTableofParameterRow();
            Entries.Add(new ParameterRowTextBox(page, this, "Kdper=Kode", true, 25));
            Entries.Add(new ParameterRowTextBox(page, this, "Nmper=Uraian", disable, 0));
            // Shows Mtglevel as the matching Nmlevel from the Strurek list and cannot be changed,
            // since IsValidDigit derives Mtglevel from the code.
            ParameterRow pr = new ParameterRow("Mtglevel=Struktur", 12, BaseDataControl.GetList(new StrurekControl()), "Mtglevel=Nmlevel", 60);
            pr.Editable = false;
            pr.Enable = false;
            Entries.Add(pr);
            Entries.Add(new ParameterRow("Type=Type", Type, 14, 0).SetEditable(true));
            return Entries;
        }

        /// <summary>
        /// Level 5 is the last segment of the default mask, so those records are leaves.
        /// </summary>
        public bool AllowChildren()
        {
            return Mtglevel != "5";
        }
        
        /// <summary>
        /// Blanks the name and sets Type from the current Mtglevel: H for any level but 5, D for
        /// level 5. Callers must therefore move Mtglevel to the new record's level first.
        /// </summary>
        private void ClearEntry()
        {
            this.Nmper = "";
            if (Mtglevel != "5")
                this.Type = "H";
            else
                this.Type = "D";
        }

        /// <summary>
        /// Prefills a child of the current record with a new key. The code gains the next level's
        /// mask segment with its zeros turned into X, and Mtglevel rises by one. For example,
        /// 4.1.2. at level 3 takes mask index 3, "00", giving 4.1.2.XX. at level 4 with Type H.
        /// Level-5 records throw instead.
        /// </summary>
        public  void LoadAddChild(System.Web.HttpContext page)
        {
            Mtgkey = NextkeyControl.GetNextkey(this);
            if (AllowChildren())
            {
                //ambil patokan parent
                string setFrmt = "0.0.0.00.00.";
                if (this.GetType() == typeof(MatangrControl))
                    setFrmt = WebsetControl.GetValset(page, "frmtrekr");

                string[] tmp = setFrmt.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                this.Kdper = this.Kdper + tmp[int.Parse(Mtglevel)].Replace("0", "X") + ".";
                int y = int.Parse(Mtglevel) + 1;
                Mtglevel = "" + y;
            }
            else
                throw new Exception("Tambah anak tidak diperbolehkan!");

            this.ClearEntry();
        }

        /// <summary>
        /// Prefills a sibling at the same level with a new key. The last segment of Kdper is
        /// replaced by the X form of the mask segment at index Mtglevel minus 1. From 4.1.2.01. at
        /// level 4, the trailing dot is dropped, the last remaining dot sits at index 5, and the
        /// result is 4.1.2.XX. with Mtglevel unchanged.
        /// </summary>
        public  void LoadAddNode(System.Web.HttpContext page)
        {
            Mtgkey = NextkeyControl.GetNextkey(this);
            //Ambil patokan parent
            string setFrmt = "0.0.0.00.00.";
            if (this.GetType() == typeof(MatangrControl))
                setFrmt = WebsetControl.GetValset(page, "frmtrekr");

            string[] setFrmtSplit = setFrmt.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            string tmp = this.Kdper.Substring(0, this.Kdper.Trim().Length - 1);
            int i = tmp.LastIndexOf(".");
            this.Kdper = this.Kdper.Substring(0, i + 1) + "" + setFrmtSplit[int.Parse(Mtglevel) - 1].Replace("0", "X") + ".";
            this.ClearEntry();
        }

        /// <summary>
        /// Reads the parent record from session key PARENT, makes it the current session object,
        /// and saves it with Type H. Any failure, including a missing parent, is reported as one
        /// generic error.
        /// </summary>
        public void UpdateParent(System.Web.HttpContext page)
        {
            try
            {                
                MatangControl Boro1 = (MatangControl)page.Session["PARENT"];
                page.Session[ConstantApp.SESSION_CURRENT_OBJECT] = Boro1;
                Boro1.Type = "H";
                Boro1.Update("");
            }
            catch (Exception)
            {
                throw new Exception("Error ketika update parent!");
            }
        }
    }
}
