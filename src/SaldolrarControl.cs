/*
 * Extends SaldolraControl's list with display details looked up for each row. View loads the base
 * rows and takes the unit from the first row. For each row it then loads the activity, the
 * activity's program and that program's unit to build a combined code, and writes the unit and
 * activity fields back into the row by name. Each row also gets this control's Idxkode and a
 * computed Prosentase. GetProperties only adds RefreshFilter to the base settings.
 */
using System.Reflection;
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Collections;
using System.Collections.Generic;
using CoreNET.Common.UI;
using CoreNET.Common.Base;

namespace Talteno.Valid49.BO
{
    [Serializable]
    public class SaldolrarControl : SaldolraControl, IDataControlUIEntry
    {
        public SaldolrarControl()
        {
            XMLName = "Saldolrar";
        }

        public new IList View(string label)
        {
            IList ILst = base.View(label);
            if (ILst.Count > 0)
            {
                try
                {
                    // The unit is read once, from the first row, and its key, code and name are
                    // then written into every row.
                    string v = (string)ILst[0].GetType().GetProperty("Unitkey").GetValue(ILst[0], null);
                    DaftunitControl dik = new DaftunitControl();
                    dik.Unitkey = v;
                    dik = (DaftunitControl)dik.Load("PK");
                    // Prosentase is Nprognosis × 100 / (Soawal − Soakhir); e.g. Nprognosis 50,
                    // Soawal 300, Soakhir 100 gives 5000 / 200 = 25.
                    for (int index = 0; index < ILst.Count; index++)
                    {
                        ((SaldolraControl)ILst[index]).Idxkode = Idxkode;
                        ((SaldolraControl)ILst[index]).Prosentase = (((SaldolraControl)ILst[index]).Nprognosis * 100) / (((SaldolraControl)ILst[index]).Soawal - ((SaldolraControl)ILst[index]).Soakhir);
                        MkegiatanControl mkg = new MkegiatanControl();
                        string s = (string)ILst[index].GetType().GetProperty("Kdkegunit").GetValue(ILst[index], null);
                        mkg.Kdkegunit = s;
                        mkg = (MkegiatanControl)mkg.Load("PK");
                        MpgrmControl mpg = new MpgrmControl();
                        mpg.Idprgrm = mkg.Idprgrm;
                        mpg = (MpgrmControl)mpg.Load("PK");
                        // Nuprgrm is stored on this control, not on the row, and is overwritten on
                        // each pass.
                        Nuprgrm = mpg.Nuprgrm.Trim();
                        string Kdunitbantu = "";
                        // A program without a unit key gets the prefix "0.00."; otherwise the
                        // prefix is its unit's trimmed Kdunit.
                        if (mpg.Unitkey == null)
                        {
                            Kdunitbantu = "0.00.";
                        }
                        else
                        {
                            DaftunitControl du = new DaftunitControl();
                            du.Unitkey = mpg.Unitkey;
                            du = (DaftunitControl)du.Load("PK");
                            Kdunitbantu = du.Kdunit.Trim();
                        }
                        BaseBO bo = (BaseBO)ILst[index];
                        bo.GetProperty("Unitkey").SetValue(bo, dik.Unitkey.Trim(), null);
                        bo.GetProperty("Kdunit").SetValue(bo, dik.Kdunit.Trim(), null);
                        bo.GetProperty("Nmunit").SetValue(bo, dik.Nmunit.Trim(), null);
                        // A failure while setting these three activity fields skips only them for
                        // that row. A failure anywhere else in the loop ends processing of the
                        // remaining rows. ILst is returned either way.
                        try
                        {
                            bo.GetProperty("Kdkegunit").SetValue(bo, mkg.Kdkegunit.Trim(), null);
                            // Nukeg is a plain concatenation of unit prefix, program code and
                            // activity code, e.g. "0.00." + "15" + "03" gives "0.00.1503".
                            bo.GetProperty("Nukeg").SetValue(bo, Kdunitbantu + Nuprgrm + mkg.Nukeg.Trim(), null);
                            bo.GetProperty("Nmkegunit").SetValue(bo, mkg.Nmkegunit.Trim(), null);
                        }
                        catch (Exception e) { }
                    }
                }
                catch (Exception e)
                {
                }
            }
            return ILst;
        }

        public new IProperties GetProperties()
        {
            ViewListProperties vlp = (ViewListProperties)base.GetProperties();
            // RefreshFilter is the only setting added on top of the base properties.
            vlp.RefreshFilter = true;
            return vlp;
        }
    }
}
