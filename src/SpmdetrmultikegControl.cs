/*
 * A SpmdetrControl variant under the "Spmdetr" XML name. Nojetra is fixed at "21" after the base
 * page keys are read, and its grid settings replace the inherited title, links, read-only fields
 * and lookup query. Page and grid modes follow the base draft and Tglvalid rules, with the user
 * group read from SESSION_LINK3.
 */
using System;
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
    public class SpmdetrmultikegControl : SpmdetrControl, IDataControlUI, IDataControl
    {
        #region Property
        #endregion

        #region Method
        public SpmdetrmultikegControl()
        {
            this.XMLName = "Spmdetr";
        }

        public new void SetPageKey(HttpContext page)
        {
            try
            {
                // The base call still sets Position from SESSION_LINK2, but Nojetra is then forced
                // to "21" whatever that position is. Because the base swallows its own errors,
                // this line runs even after a partial failure there.
                base.SetPageKey(HttpContext.Current);
                this.Nojetra = "21";
            }
            catch (Exception)
            {
            }
        }

        public new IProperties GetProperties()
        {
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            vlp.TitleList = "Rincian Rekening";
            vlp.TitleLinks = new string[] { "Pembebanan" };
            vlp.ReadOnlyFields = new String[] { "Unitkey", "Nospm", "Kdper", "Nmper", "Nojetra", "Idxsko", "Tglspm", "Kdtahap"
                , "Kdkegunit" , "Tglvalid"
            };
            vlp.LookupLabelQuery = "Spmdetrkeg";
            vlp.EntryStyle = (int)ViewListProperties.EntryStyles.JustOverlayed;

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
                        // A missing or non-numeric SESSION_LINK3 leaves userGroup at 1, which
                        // gives 26/0; group 2 gives 23/6.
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
}
