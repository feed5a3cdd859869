/*
 * Holds two SpmdetrControl variants that share the "Spmdetr" XML name. SpmdetrkegControl takes its
 * position and Nojetra from SESSION_LINK3 and reshapes the inherited grid settings, reading its
 * user group from SESSION_LINK3. SpmdetmultikegControl lists only Type "D" rows, with Nilai
 * recomputed as the "21" total minus the "23" total. It inserts from a three-part key, deletes
 * through "Keg" and blocks adding when SESSION_LINK3 is "1"; its user group comes from
 * SESSION_LINK2.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CoreNET.Common;
using CoreNET.Common.Base;
using CoreNET.Common.UI;


namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SpmdetrkegControl : SpmdetrControl, IDataControlUI, IDataControl
    {
        #region Property
        #endregion

        #region Method
        public SpmdetrkegControl()
        {
            // Inherited calls that use XMLName target "Spmdetr".
            this.XMLName = "Spmdetr";
        }

        public new void SetPageKey(HttpContext page)
        {
            try 
            {
                // base.SetPageKey reads the current context rather than page and swallows its own
                // errors. SESSION_LINK3 then replaces the SESSION_LINK2 position: "2" gives
                // Position 2 and Nojetra "23". A missing or non-numeric SESSION_LINK3 leaves the
                // values from the base call.
                base.SetPageKey(HttpContext.Current);
                int n = int.Parse((string)page.Session[ConstantApp.SESSION_LINK3]);
                this.Position = n;
                this.Nojetra = (n == 1 ? "21" : "23");
            }
            catch (Exception) 
            {
            }
        }

        public new IProperties GetProperties()
        {
            // Starts from SpmdetrControl.GetProperties, including its footers and Kdstatus-based
            // lookup. It then replaces the title, links, read-only fields and lookup query.
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            vlp.TitleList = "Rincian Rekening";
            vlp.TitleLinks = new string[] { "Pembebanan" };
            vlp.ReadOnlyFields = new String[] { "Unitkey", "Nospm", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tglspm", "Kdtahap"
                , "Kdkegunit","Tglvalid"
            };
            vlp.LookupLabelQuery = "Spmdetrkeg";
            vlp.EntryStyle = (int)ViewListProperties.EntryStyles.JustOverlayed;

            // The mode rules match the base, but the group comes from SESSION_LINK3, defaulting to
            // 1. Group 2 gets 23/6, group 1 gets 26/0, and any other value keeps the base result.
            if (AntarbyrControl.ModeDraft(this))
            {


                if (Tglvalid != DateTime.MinValue)
                {
                    vlp.ModePage = 26;
                    vlp.ModeGrid = 0;
                }
                else
                {
                    int userGroup = 1;
                    try
                    {
                        userGroup = int.Parse((string)GetAdapter().Session[ConstantApp.SESSION_LINK3]);
                    }
                    catch (Exception)
                    {
                    }

                    bool ipcek = true;
                    

                    switch (userGroup)
                {
                    case 1:
                        if (!ipcek)
                        {
                            vlp.ModePage = 23;
                            vlp.ModeGrid = 6;
                        }
                        else
                        {
                            vlp.ModePage = 26;
                            vlp.ModeGrid = 0;
                        }
                        break;
                    case 2:
                        vlp.ModePage = 23;
                        vlp.ModeGrid = 6;
                        break;
                }
                }
            }
            else
            {
                vlp.ModePage = 26;
                vlp.ModeGrid = 0;
            }


            return vlp;
        }
        
       
        #endregion
    }
    [Serializable]
    public class SpmdetmultikegControl : SpmdetrControl, IDataControlUI, IDataControl
    {
        #region Property
        #endregion

        #region Method
        public SpmdetmultikegControl()
        {
            this.XMLName = "Spmdetr";
        }

        public bool AllowAdd()
        {
            // A missing SESSION_LINK3 counts as not "1", so adding is allowed; only the exact
            // value "1" blocks it.
            string n = (string)GetAdapter().Session[ConstantApp.SESSION_LINK3];
            return n != "1";
        }

        public IList View(string label)
        {
            // Keeps only Type "D" rows and copies Idxsko and Tglvalid from this control. Each
            // row's Nilai becomes the "21" total minus the "23" total for its Unitkey, Nospm and
            // Kdkegunit; 500 minus 120 gives 380.
            IList lc = base.View(XMLName, "Filter", this);
            ArrayList ar = new ArrayList();
            foreach (SpmdetrControl s in lc)
            {
                if (s.Type == "D")
                {
                    s.Idxsko = this.Idxsko;
                    s.Tglvalid = this.Tglvalid;
                    SpmdetrControl sp = new SpmdetrControl();
                    sp.Unitkey = s.Unitkey;
                    sp.Nospm = s.Nospm;
                    sp.Kdkegunit = s.Kdkegunit;
                    sp.Nojetra = "21";
                    decimal up =  UtilityBO.GetTotal(CoreNET.Common.Variables.Constants.QUERY_LABEL_ALL, sp, "Nilai");
                    sp.Nojetra = "23";
                    decimal pd = UtilityBO.GetTotal(CoreNET.Common.Variables.Constants.QUERY_LABEL_ALL, sp, "Nilai");
                    s.Nilai = up - pd;
                    ar.Add(s);
                }
            }
            return ar;
        }

        public override DataControlFieldCollection GetColumns()
        {
            DataControlFieldCollection dcf = new DataControlFieldCollection();
            dcf.Add(Fields.GetLinkBoundField("Kdper=Kode", typeof(String), 15));
            dcf.Add(Fields.GetTextBoundField("Nmper=Uraian", typeof(String)));
            dcf.Add(Fields.GetTextBoundField("Nilai=Jumlah", typeof(Decimal), 15));

            return dcf;
        }

        public Exception ValidateTotal(HttpContext page)
        {
            Exception ex = null;
            return ex;
        }

        public Exception ValidateValue(HttpContext page)
        {
            Exception ex = null;
            return ex;
        }

        public void Insert (string label)
        {
            // The key parts are Kdkegunit, Mtgkey and Type, in that order. If fewer than three
            // remain after empty parts are removed, IndexOutOfRangeException is raised; a Type
            // other than "D" is rejected with an exception.
            String[] key = Parameter.Key.Split(new string[]{"-"}, StringSplitOptions.RemoveEmptyEntries );
            this.Kdkegunit = key[0];
            this.Mtgkey = key[1];
            this.Type = key[2];

            if (this.Type == "D")
            {
                Exception ex = null;
                // A missing or "1" SESSION_LINK3 gives Nojetra "21" after validation; any other
                // value gives "23".
                if (GetAdapter().Session[ConstantApp.SESSION_LINK3] == null || (string)GetAdapter().Session[ConstantApp.SESSION_LINK3] == "1")
                {
                    ex = ValidateValue(GetAdapter());
                    this.Nojetra = "21";
                }
                else
                {
                    this.Nojetra = "23";
                }

                if (ex == null)
                {
                    base.Insert(XMLName, label);
                }
                else
                {
                    throw (ex);
                }
            }
            else
            {
                throw new Exception("Data yang anda pilih bukan rincian obyek!");
            }
        }

        public int Delete(string label)
        {

            // The "Keg" statement is always used and the label argument is ignored.
            int s  = base.Delete("Keg");
            return s;
        }

        public new IProperties GetProperties()
        {
            // base.GetProperties is SpmdetrControl's, so its statement labels, find fields and
            // form width stay. The title, links, read-only fields, lookup and footers are
            // replaced.
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();

            vlp.TitleList = "Rincian SPM Belanja Langsung";

            vlp.TitleLinks = new string[] { "Rincian Kegiatan", "Pajak" };


            vlp.ModeGrid = 0;
            vlp.ModePage =   Utility49.IsSah( this.Tglvalid) ?
                26 :
                26;

            vlp.ReadOnlyFields = new String[] { "Unitkey", "Nospm", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tglspm", "Kdtahap"
                                                        ,"Tglvalid"};

            vlp.EntryStyle = (int)ViewListProperties.EntryStyles.Overlayed;
            vlp.LookupLabelQuery = "Spmdetkeg";
            vlp.Footers = new int[] { 0, 2, 1 };
           
            // Draft with Tglvalid set gives 26/0. Draft without it uses the SESSION_LINK2 group (1
            // when unreadable), where group 2 gets 23/6. Outside draft mode the page is 26/0.
            if (AntarbyrControl.ModeDraft(this))
            {

                
                if (Tglvalid != DateTime.MinValue)
                {
                    vlp.ModePage = 26;
                    vlp.ModeGrid = 0;
                }
                else
                {
                    int userGroup = 1;
                    try
                    {
                        userGroup = int.Parse((string)GetAdapter().Session[ConstantApp.SESSION_LINK2]);
                    }
                    catch (Exception)
                    {
                    }

                    bool ipcek = true;
                    

                    switch (userGroup)
                {
                    case 1:
                        if (!ipcek)
                        {
                            vlp.ModePage = 23;
                            vlp.ModeGrid = 6;
                        }
                        else
                        {
                            vlp.ModePage = 26;
                            vlp.ModeGrid = 0;
                        }
                        break;
                    case 2:
                        vlp.ModePage = 23;
                        vlp.ModeGrid = 6;
                        break;
                }
            }
            }
            else
            {
                vlp.ModePage = 26;
                vlp.ModeGrid = 0;
            }
            return vlp;
        }
        #endregion

    }
}
