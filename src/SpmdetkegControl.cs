/*
 * Extends SpmdetrControl for a grid of Type "D" rows read through the "Filter" query. View keeps
 * only those rows and recomputes each Nilai from two totals. Insert takes the row key from
 * Parameter.Key and picks Nojetra from SESSION_LINK3, and Delete always runs the "Keg" statement.
 * GetProperties starts from SpmdetrControl's settings and replaces the titles, links, read-only
 * fields, footers and page/grid modes; the modes depend on draft state, Tglvalid and the
 * SESSION_LINK2 user group.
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
    public class SpmdetkegControl : SpmdetrControl, IDataControlUI, IDataControl
    {
        #region Property
        #endregion

        #region Method
        public SpmdetkegControl()
        {
            // View and Insert pass XMLName to the base calls, so it must be set before they run.
            this.XMLName = "Spmdetr";
        }

        public IList View(string label)
        {
            // Rows of any Type other than "D" are dropped, so the returned list can be shorter
            // than the query result, or empty.
            IList lc  = base.View(XMLName, "Filter", this);
            ArrayList ar = new ArrayList();
            foreach (SpmdetrControl s in lc)
            {
                if (s.Type == "D")
                {
                    s.Idxsko = this.Idxsko;
                    s.Tglvalid = this.Tglvalid;
                    // A scratch control keyed by the row's Unitkey, Nospm and Kdkegunit is
                    // totalled twice, once for each Nojetra value. Nilai is the "21" total minus
                    // the "23" total: 1,000,000 minus 250,000 gives 750,000, and the result can go
                    // negative.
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
            // The key is expected as Kdkegunit-Mtgkey-Type, e.g. "K1-M2-D". Empty segments are
            // removed, so "K1--D" yields only two parts and key[2] throws
            // IndexOutOfRangeException.
            String[] key = Parameter.Key.Split(new string[]{"-"}, StringSplitOptions.RemoveEmptyEntries );
            this.Kdkegunit = key[0];
            this.Mtgkey = key[1];
            this.Type = key[2];

            if (this.Type == "D")
            {
                Exception ex = null;
                // A missing SESSION_LINK3 counts the same as "1" and gives Nojetra "21" after
                // ValidateValue. Any other value gives "23" and skips validation.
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

            // The label argument is ignored; the "Keg" statement is always used.
            int s  = base.Delete("Keg");
            return s;
        }


        public IProperties GetProperties()
        {
            // base.GetProperties binds to SpmdetrControl.GetProperties, so every value set there
            // stays unless it is replaced below.
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            if (Kdstatus == "22") vlp.TitleList = "Rincian SPM GU";
            else if (Kdstatus == "23") vlp.TitleList = "Rincian SPM TU";
            else vlp.TitleList = "Rincian SPM Belanja Langsung";
            // A missing or non-numeric "id" request value makes long.Parse throw, so this method
            // fails on requests without it. The two listed ids get an extra link.
            if (long.Parse(GetAdapter().Request["id"]) == 4160107 || long.Parse(GetAdapter().Request["id"]) == 4160207)
            {
                vlp.TitleLinks = new string[] { "Rincian Kegiatan", "Pajak" };

            }
            else
            {
                vlp.TitleLinks = new string[] { "Rincian Kegiatan" };
            }

            vlp.ModeGrid = 0 ;
            vlp.ModePage = Talteno.Valid49.Util.CommonMethods.IsSah(this.Tglvalid) ? 
                26 : 
                26;

            vlp.ReadOnlyFields = new String[] { "Unitkey", "Nospm", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tglspm", "Kdtahap"
                                                        ,"Tglvalid"};
            
            vlp.EntryStyle = (int)ViewListProperties.EntryStyles.Overlayed;
            vlp.LookupLabelQuery = "Spmdetkeg";
            // Replaces the four-entry Footers that SpmdetrControl sets.
            vlp.Footers = new int[] { 0, 2, 1 };
           
            // In draft mode, a set Tglvalid forces 26/0 and otherwise the user group decides.
            // Outside draft mode the page is always 26/0.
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
                        // If SESSION_LINK2 is missing or not a number, the parse fails and
                        // userGroup stays at 1.
                        userGroup = int.Parse((string)GetAdapter().Session[ConstantApp.SESSION_LINK2]);
                    }
                    catch (Exception)
                    {
                    }

                    bool ipcek = true;
                    

                    // Group 2 gets page mode 23 with grid 6 and group 1 gets 26/0. Any other group
                    // keeps the 26/0 set earlier in this method.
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
